// The engine's part: builds the calculator's scene in code, wired as the Inspector would wire it,
// runs the frame loop and turns typed commands into the clicks of the scene's buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Scene {
	static readonly string[] imageNames = { "soundOn", "soundOff", "effect", "fight", "animal", "plus", "minus", "multi", "div" };

	public Text display;
	public GridLayoutGroup grid;
	public Toggle toggle;
	public Slider slider;
	public btn_fade fade;
	public PuchController calc;
	public GameContoroller game;
	private Image[] images;

	/// <summary>Destroys the earlier load's objects, but those kept by DontDestroyOnLoad, then builds the scene and runs Awake and Start.</summary>
	public static Scene Load (int width = 1080, int height = 1920) {
		Screen.width = width;
		Screen.height = height;
		GameObject.live.RemoveAll (g => !g.kept);
		int kept = GameObject.live.Count;
		Scene s = new Scene ();
		s.display = Add<Text> ("Display", "display");
		s.display.text = "0";
		Add<RectTransform> ("InputArea", "inputArea");
		s.grid = Add<GridLayoutGroup> ("NumberButtons", "numberBtn");
		s.grid.cellSize = new Vector2 (203, 203);
		s.toggle = Add<Toggle> ("MainSoundBtn", "MainSoundBtn");
		s.toggle.isOn = true;
		s.images = imageNames.Select (n => Add<Image> (n, null)).ToArray ();
		s.fade = Add<btn_fade> ("ButtonFade", null);
		s.fade.image = s.images.Take (5).ToArray ();
		s.fade.num_image = s.images.Skip (5).ToArray ();
		SoundManager sound = Add<SoundManager> ("SoundManager", "SoundManager");
		sound.BGM = new[] { Clip ("bgm0", 10) };
		sound.SE = new[] { Clip ("click", 1) };
		sound.Fight = Enumerable.Range (0, 17).Select (i => Clip ("fight" + i, 1)).ToArray ();
		sound.Animal = Enumerable.Range (0, 17).Select (i => Clip ("animal" + i, 1)).ToArray ();
		s.slider = Add<Slider> ("Slider", null);
		sliderScript slide = s.slider.gameObject.AddComponent<sliderScript> ();
		slide.btnFade = s.fade.gameObject;
		s.calc = Add<PuchController> ("Calculator", null);
		s.calc.DisplayText = s.display;
		s.calc.btnFade = s.fade.gameObject;
		s.calc.slscipt = slide;
		s.game = Add<GameContoroller> ("GameController", null);
		MonoBehaviour[] loaded = Scripts (GameObject.live.Skip (kept));
		Send (loaded, "Awake");
		Send (loaded.Where (m => GameObject.live.Contains (m.gameObject)), "Start");
		return s;
	}

	/// <summary>Runs one input line: each token's click and a frame, then one second of frames, then prints the screen.</summary>
	public void Line (string line) {
		string[] tokens = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < tokens.Length; i++) {
			string token = tokens [i];
			string arg = (token == "slider" || token == "wait") && i + 1 < tokens.Length ? tokens [++i] : null;
			Guard (() => Click (token, arg));
			Frame ();
		}
		Wait (1);
		Console.WriteLine ("display: " + display.text + " | lit: " + string.Join (" ", images.Where (m => m.color.a == 1).Select (m => m.gameObject.name)));
	}

	void Click (string token, string arg) {
		switch (token) {
		case "+": calc.plus_click (token); calc.btn_click (); break;
		case "-": calc.minus_click (token); calc.btn_click (); break;
		case "*": calc.multi_click (token); calc.btn_click (); break;
		case "/": calc.div_click (token); calc.btn_click (); break;
		case ".": calc.dottClick (token); break;
		case "=": calc.equal_click (); break;
		case "C": calc.claerClick (); break;
		case "mute":
			toggle.isOn = !toggle.isOn;
			fade.mainSoundbtn (toggle.gameObject);
			break;
		case "slider": slider.value = float.Parse (arg); break;
		case "wait": Wait (float.Parse (arg)); break;
		default:
			if (token.Length != 1 || !char.IsDigit (token [0])) {
				throw new ArgumentException ("unknown command " + token);
			}
			calc.numberClick (token);
			break;
		}
	}

	void Wait (float seconds) {
		for (int f = 0; f < seconds * 60; f++) {
			Frame ();
		}
	}

	void Frame () {
		Time.deltaTime = 1f / 60;
		Time.time += Time.deltaTime;
		MonoBehaviour[] scripts = Scripts (GameObject.live);
		Send (scripts, "Update");
		Send (scripts, "OnGUI");
	}

	static T Add<T> (string name, string tag) where T : Component, new () {
		return new GameObject (name) { tag = tag }.AddComponent<T> ();
	}

	static AudioClip Clip (string name, float length) {
		return new AudioClip { name = name, length = length };
	}

	static MonoBehaviour[] Scripts (IEnumerable<GameObject> objects) {
		return objects.SelectMany (g => g.components).OfType<MonoBehaviour> ().ToArray ();
	}

	/// <summary>Calls a message such as Update on each script that has it, by name, as the engine does.</summary>
	static void Send (IEnumerable<MonoBehaviour> scripts, string message) {
		foreach (MonoBehaviour m in scripts) {
			MethodInfo method = m.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				Guard (() => method.Invoke (m, null));
			}
		}
	}

	/// <summary>Writes an exception from a script or a click to standard error, and goes on.</summary>
	static void Guard (Action action) {
		try {
			action ();
		} catch (Exception e) {
			if (e is TargetInvocationException) {
				e = e.InnerException;
			}
			Console.Error.WriteLine ("error: " + e.GetType ().Name + ": " + e.Message);
		}
	}
}
