// Stand-in for the Unity engine (not Unity): UnityEvents, the UI components and the scene manager.
using System;

namespace UnityEngine.Events {
	public class UnityEvent<T0> {
		private Action<T0> calls;

		public void AddListener(Action<T0> call) {
			calls += call;
		}

		public void Invoke(T0 arg0) {
			calls?.Invoke(arg0);
		}
	}

	public class UnityEvent<T0, T1> {
		private Action<T0, T1> calls;

		public void AddListener(Action<T0, T1> call) {
			calls += call;
		}

		public void Invoke(T0 arg0, T1 arg1) {
			calls?.Invoke(arg0, arg1);
		}
	}
}

namespace UnityEngine.UI {
	/// <summary>
	/// The value is kept within [minValue, maxValue]; maxValue is 1 until set.
	/// </summary>
	public class Slider : MonoBehaviour {
		private float current, max = 1f;

		public float minValue { get; set; }

		public float maxValue {
			get { return max; }
			set { max = value; this.value = current; }
		}

		public float value {
			get { return current; }
			set { current = Math.Clamp(value, minValue, max); }
		}
	}

	public class Text : MonoBehaviour {
		public string text { get; set; }
	}

	public class Image : MonoBehaviour {
		public float fillAmount { get; set; }
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name { get; internal set; }
	}

	public static class SceneManager {
		public static Scene GetActiveScene() {
			return new Scene { name = Engine.sceneName };
		}

		/// <summary>
		/// The load happens on the next frame.
		/// </summary>
		public static void LoadScene(string sceneName) {
			Engine.sceneToLoad = sceneName;
		}
	}
}
