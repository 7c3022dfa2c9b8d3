/*
 * Main subscribes Level.Load to scene loads and a flag setter to Application.quitting, asks for
 * Level1, and steps one frame so the pending load builds the scene before any command. Each later
 * line is split on spaces. axis holds an input value until changed, press feeds a button to the
 * next step, wait steps frames, and show prints a line per named object. Anything else gets a
 * usage line, and a blank line is skipped.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Does the engine's part: loads Level1, then reads commands, one a line, until the input ends or the game quits.
public static class Program {
	static bool quit;

	public static void Main() {
		SceneManager.sceneLoaded += Level.Load;
		Application.quitting += () => {
			Console.WriteLine("The game quit.");
			quit = true;
		};
		SceneManager.LoadScene("Level1");
		Engine.Step();
		string line;
		while(!quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string command = words.FirstOrDefault();
			if(command == "axis" && words.Length == 3 && Number(words[2], out float value)) {
				Input.SetAxis(words[1], value);
			} else if(command == "press" && words.Length == 2) {
				Input.PressButton(words[1]);
			} else if(command == "wait" && words.Length == 2 && Number(words[1], out float seconds)) {
				// Seconds become frames of 0.02 s, rounded: wait 0.5 runs 25 steps. A quit raised
				// during a step ends the wait early.
				for(int i = 0; i < Math.Round(seconds / Time.fixedDeltaTime) && !quit; i++) {
					Engine.Step();
				}
			} else if(command == "show" && words.Length > 1) {
				foreach(string name in words.Skip(1)) {
					Console.WriteLine(Show(name));
				}
			} else if(command != null) {
				Console.WriteLine($"Not understood: {line} (commands: axis NAME VALUE, press NAME, wait SECONDS, show NAME...)");
			}
		}
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same on every machine; "0,5" is refused.
	/// </summary>
	static bool Number(string word, out float value) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

	static string Show(string name) {
		// When several objects share a name, only the first is shown.
		GameObject o = Engine.Objects.FirstOrDefault(g => g.name == name);
		if(o == null) {
			return $"{name}: not in the scene";
		}
		Transform t = o.transform;
		string line = $"{name}: position {t.position} rotation {t.rotation.eulerAngles} scale {t.localScale} " + (o.activeInHierarchy ? "active" : "inactive");
		if(o.GetComponent<MeshRenderer>()?.material is Material material) {
			line += $", material {material.name}";
		}
		string text = o.GetComponent<TextMesh>()?.text ?? o.GetComponent<Text>()?.text;
		if(text != null) {
			line += $", text {text}";
		}
		if(o.GetComponent<ParticleSystem>() is ParticleSystem particles) {
			line += particles.isPlaying ? ", particles playing" : ", particles stopped";
		}
		if(o.GetComponent<Collider>() is Collider collider) {
			line += collider.enabled ? ", collider on" : ", collider off";
		}
		return $"t={Time.time:F2} {line}";
	}
}
