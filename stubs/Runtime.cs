// Stand-in for the Unity engine (not Unity): clock, input, log, rendering and sound with no device,
// and the inspector attributes, with only the members that the game's code calls.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get { return 0.02f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
	}

	public enum KeyCode {
		R
	}

	public static class Input {
		/// <summary>
		/// True in the one frame in which the host pressed the key.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) {
			return Engine.keys.Contains(key);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.WriteLine("Error: " + message);
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) {
		}
	}

	public static class Gizmos {
		public static void DrawWireSphere(Vector3 center, float radius) {
		}
	}

	public static class Application {
		public static void Quit() {
			Engine.QuitRequested = true;
		}
	}

	public class Material {
		private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public void SetColor(string name, Color value) {
			colors[name] = value;
		}

		public Color GetColor(string name) {
			return colors.TryGetValue(name, out Color value) ? value : default(Color);
		}
	}

	public class Renderer : Behaviour {
		private Material instance;

		public Material material {
			get { return instance ?? (instance = new Material()); }
		}
	}

	/// <summary>
	/// No sound device: Play only notes that it played.
	/// </summary>
	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}
	}

	public class PropertyAttribute : Attribute {
	}

	public class SerializeField : Attribute {
	}

	public class HeaderAttribute : PropertyAttribute {
		public HeaderAttribute(string header) {
		}
	}

	public class SpaceAttribute : PropertyAttribute {
		public SpaceAttribute(float height) {
		}
	}

	public class TooltipAttribute : PropertyAttribute {
		public TooltipAttribute(string tooltip) {
		}
	}

	public class RequireComponent : Attribute {
		public RequireComponent(Type requiredComponent) {
		}
	}
}
