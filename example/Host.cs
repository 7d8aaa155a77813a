using System;
using System.Globalization;
using System.Linq;
using Entity.Player;
using UnityEngine;

/// <summary>
/// Does Unity's part: loads the scene "Main", runs frames, and turns command lines into the
/// player's input and the physics engine's contacts. Each command but frames, mine and quit runs
/// one frame after it.
/// </summary>
public class Host {
	public Host() {
		Engine.Scenes["Main"] = MainScene.Build;
		Engine.Start("Main");
		Engine.Frame();
	}

	/// <summary>
	/// Runs one command; false once the game has quit.
	/// </summary>
	public bool Execute(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : "";
		try {
			ShipController ship = Find("Ship").GetComponent<ShipController>();
			switch(command) {
				case "frames":
					Frames(int.Parse(words[1]));
					return true;
				case "mine":
					for(int i = int.Parse(words[1]); i > 0; i--) {
						ship.MineOrTransfer();
						Engine.Frame();
					}
					ship.StopMineOrTransfer();
					return true;
				case "quit":
					UnityEngine.Object.FindObjectOfType<ApplicationManager>().Quit();
					return !Engine.QuitRequested;
				case "fire":
					ship.FireWeaponOne();
					break;
				case "touch":
				case "leave":
					ship.gameObject.SendMessage(command == "touch" ? "OnTriggerEnter" : "OnTriggerExit", Find(words[1]).GetComponent<Collider>());
					break;
				case "hit":
					GameObject a = Find(words[1]), b = Find(words[2]);
					var speed = new Vector3(0, 0, Number(words[3]));
					a.SendMessage("OnCollisionEnter", new Collision { gameObject = b, relativeVelocity = speed });
					b.SendMessage("OnCollisionEnter", new Collision { gameObject = a, relativeVelocity = speed });
					break;
				case "move":
					ship.transform.position = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
					break;
				case "key":
					Engine.Press(Enum.Parse<KeyCode>(words[1]));
					break;
				case "toggle":
					Find(words[1]).GetComponent<ActiveStateToggler>().ToggleActive();
					break;
				default:
					Console.WriteLine("unknown command: " + line);
					return true;
			}
		} catch(Exception e) {
			Console.WriteLine("skipped: " + line + " (" + e.Message + ")");
			return true;
		}
		Engine.Frame();
		return true;
	}

	public void Frames(int count) {
		for(int i = 0; i < count; i++) {
			Engine.Frame();
		}
	}

	/// <summary>
	/// One line of what the screen shows.
	/// </summary>
	public string Screen() {
		var hud = Find("PlayerStatusPanel").GetComponent<PlayerStatusPanel>();
		var fuel = Find("MotherStatusPanel").GetComponent<MotherStatusPanel>().fuelSlider;
		Color area = Find("TransferArea").GetComponent<Renderer>().material.GetColor("_Color");
		bool dead = Find("MessagePanel").transform.GetChild(0).gameObject.activeSelf;
		return string.Format(CultureInfo.InvariantCulture,
			"hull {0}/{1} | cargo {2} {3} | fuel {4}/{5} | transfer area {6} | progress {7:F2} | death message {8} | asteroids {9} | shots {10}",
			hud.hullSlider.value, hud.hullSlider.maxValue, hud.txtCargoCapacity.text, hud.txtCargoCapacityTotal.text,
			fuel.value, fuel.maxValue, area.Equals(MainScene.TransferOnColor) ? "on" : "off", hud.circularProgressBar.image.fillAmount,
			dead ? "shown" : "hidden", Engine.Objects.Count(go => go.tag == Tags.Asteroid), Engine.Objects.Count(go => go.GetComponent<Projectile>() != null));
	}

	/// <summary>
	/// Any object of the scene by name, active or not, as a button or a contact would name it.
	/// </summary>
	public static GameObject Find(string name) {
		return Engine.Objects.FirstOrDefault(go => go.name == name) ?? throw new ArgumentException("no object named " + name);
	}

	private static float Number(string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
}
