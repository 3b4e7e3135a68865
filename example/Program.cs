// The host's part: loads the race scene as Unity would, drives buttoninput frame by frame from a file of
// steps, and prints what a player would see after each step. See README.md for the steps.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Keeps the loaded HUD and the touch-to-start choice in statics, so each step works on the scene
/// an earlier step loaded; the tests read and drive this same state.
/// </summary>
public static class Program
{
	// Where the scene puts each GUITexture (pixelInset) and GUIText (pixelOffset) on the 480x320 layout.
	// The buttons that LateUpdate tests never overlap.
	private const string Layout = @"reversebutton 10 10 60 60
racebutton 410 10 60 60
NitroButton 330 10 60 60
PauseButton 430 270 40 40
Resume 170 210 140 40
Restart 170 160 140 40
Retry 20 160 140 40
NextLevel 320 160 140 40
ExitToMainMenu 170 110 140 40
LevelStartButton 90 20 220 70
TransparentScreen 0 0 480 320
paused_title 140 260 200 40
onetwothreego 190 110 100 100
PositionTrackBar 10 80 12 200
CarColor0 12 80 8 8
CarColor1 12 90 8 8
CarColor2 12 100 8 8
CarColor3 12 110 8 8
CarColor4 12 120 8 8
laplabel 10 310
MAINMENU_TEXT 240 130
NEXTLEVEL_TEXT 390 180
PAUSEDTITLE_TEXT 240 280
RESTART_TEXT 240 180
RESUME_TEXT 240 230
RETRY_TEXT 90 180
TOUCHTOSTART_TEXT 200 55
WINNER_TEXT 240 280
PLACE_TEXT 240 250";

	/// <summary>
	/// Null until a race scene loads, and null again once level 0 loads.
	/// </summary>
	public static buttoninput hud;
	/// <summary>
	/// Set by the start step and read when the scene is built, where hud.flag gets its opposite:
	/// "start touch" gives flag false.
	/// </summary>
	private static bool touchToStart;

	public static void Main(string[] args)
	{
		// args[0] is the path of the step file, one step per line.
		Run(File.ReadAllLines(args[0]));
	}

	public static void Run(params string[] steps)
	{
		foreach (string step in steps)
		{
			// A blank line takes no frame and prints nothing.
			if (step.Trim() != "")
			{
				Console.WriteLine("> " + step);
				// RemoveEmptyEntries lets several spaces separate the words.
				Step(step.Split(' ', StringSplitOptions.RemoveEmptyEntries));
				Show();
			}
		}
	}

	private static void Step(string[] word)
	{
		// screen, lang and car only set state and take no frame, so their effect shows once a
		// later start or frame reads it. race, win, lose and tilt break out to one 0.1 s frame so
		// the HUD reacts at once.
		switch (word[0])
		{
			case "screen":
				Screen.width = int.Parse(word[1]);
				Screen.height = int.Parse(word[2]);
				return;
			case "lang":
				PlayerPrefs.SetInt("SelectedLang", int.Parse(word[1]));
				return;
			case "car":
				Constant_Init.selectedColor = int.Parse(word[1]);
				Constant_Init.selectedCharacter = int.Parse(word[2]);
				return;
			case "start":
				touchToStart = word.Length > 1 && word[1] == "touch";
				// LoadLevel only asks for level 1. EndFrame then loads it and builds the scene
				// straight away, with no frame before it.
				Application.LoadLevel(1);
				EndFrame();
				return;
			case "wait":
				// Seconds become 0.1 s frames: "wait 1.9" gives 19 frames and "wait 2" gives 20.
				// The invariant culture keeps the dot as the decimal separator.
				for (int i = (int)Math.Round(float.Parse(word[1], CultureInfo.InvariantCulture) * 10f); i > 0; i--)
				{
					Frame(0.1f);
				}
				return;
			case "tap":
				if (hud != null)
				{
					// Reflection finds the field named by the second word and touches the centre
					// of its inset: PauseButton at 430 270 40 40 gives (450, 290). Before any race
					// loads, hud is null and the tap is a plain frame.
					Rect inset = ((GUITexture)typeof(buttoninput).GetField(word[1]).GetValue(hud)).pixelInset;
					Input.touches = new Touch[] { new Touch { phase = TouchPhase.Began, position = new Vector2(inset.x + inset.width / 2f, inset.y + inset.height / 2f) } };
				}
				Frame(0.1f);
				return;
			case "race":
				Constant_Init.lapCount = int.Parse(word[1]);
				Constant_Init.playerPosition = int.Parse(word[2]);
				Constant_Init.playerCarSpeed = int.Parse(word[3]);
				break;
			case "win":
				Constant_Init.gameState = 1;
				break;
			case "lose":
				Constant_Init.gameState = 2;
				break;
			case "tilt":
				Input.deviceOrientation = Enum.Parse<DeviceOrientation>(word[1]);
				break;
			default:
				throw new ArgumentException("unknown step: " + word[0]);
		}
		Frame(0.1f);
	}

	// One frame in Unity's order. FixedUpdate runs on scaled time, so not while time is frozen. A touch
	// lasts one frame.
	private static void Frame(float seconds)
	{
		if (hud != null && Time.timeScale > 0f)
		{
			hud.FixedUpdate();
		}
		// Coroutines advance before LateUpdate, so LateUpdate sees what they changed in this same
		// frame.
		MonoBehaviour.RunCoroutines(seconds);
		if (hud != null)
		{
			hud.LateUpdate();
		}
		// Cleared only after LateUpdate has tested the touches.
		Input.touches = new Touch[0];
		// A level asked for during this frame, for example by a tapped button, is loaded here.
		EndFrame();
	}

	// A level asked for in the frame loads now: 1 or more is the race scene, 0 the main menu, which is not
	// part of this project.
	private static void EndFrame()
	{
		if (!Application.EndFrame())
		{
			return;
		}
		// The old HUD is dropped first, so a load of level 0 leaves hud null.
		hud = null;
		if (Application.loadedLevel == 0)
		{
			Console.WriteLine("  main menu (level 0): not part of this project, no scene");
			return;
		}
		GameObject car = new GameObject { name = "PlayerCar" };
		// AddComponent first adds the components named in buttoninput's RequireComponent
		// attributes, so the GetComponent calls on this object can find them.
		hud = (buttoninput)car.AddComponent(typeof(buttoninput));
		hud.PlayerCarController = (CarController)car.GetComponent(typeof(CarController));
		// Stock limits: the nitro test expects 60 and 45 while boosted and these again afterward.
		hud.PlayerCarController.maxSpeed = 40f;
		hud.PlayerCarController.maxTorque = 30f;
		hud.flag = !touchToStart;
		// Each public field still null gets a made object. Fields already set, such as
		// PlayerCarController, are kept.
		foreach (FieldInfo field in typeof(buttoninput).GetFields())
		{
			if (field.GetValue(hud) == null)
			{
				field.SetValue(hud, Make(field.FieldType, field.Name));
			}
		}
		hud.NitroButton.texture = hud.nitroFilled;
		// Each line is a field name with four numbers for a GUITexture's inset or two for a
		// GUIText's offset.
		foreach (string line in Layout.Split('\n'))
		{
			string[] word = line.Trim().Split(' ');
			object element = typeof(buttoninput).GetField(word[0]).GetValue(hud);
			if (element is GUITexture texture)
			{
				texture.pixelInset = new Rect(float.Parse(word[1]), float.Parse(word[2]), float.Parse(word[3]), float.Parse(word[4]));
			}
			else
			{
				((GUIText)element).pixelOffset = new Vector2(float.Parse(word[1]), float.Parse(word[2]));
			}
		}
		// Awake and Start run only after every field is filled and placed. Frame(0f) then lets
		// LateUpdate show the first state while taking no time off any WaitForSeconds.
		hud.Awake();
		hud.Start();
		Frame(0f);
	}

	// A scene object named after its field; an array holds a few, nitroFill four refill frames.
	private static object Make(Type type, string name)
	{
		if (type.IsArray)
		{
			// Elements are named after the field plus their index, nitroFill0 to nitroFill3.
			Array array = Array.CreateInstance(type.GetElementType(), name == "nitroFill" ? 4 : 3);
			for (int i = 0; i < array.Length; i++)
			{
				array.SetValue(Make(type.GetElementType(), name + i), i);
			}
			return array;
		}
		// Components get a GameObject of their own; other engine objects, such as textures and
		// fonts, are created directly.
		UnityEngine.Object made = typeof(Component).IsAssignableFrom(type) ? new GameObject { name = name }.AddComponent(type) : (UnityEngine.Object)Activator.CreateInstance(type);
		made.name = name;
		// One named material, so materials[0].GetTexture has a material to look in.
		if (made is Renderer renderer)
		{
			renderer.materials = new Material[] { new Material { name = name } };
		}
		return made;
	}

	private static void Show()
	{
		Console.WriteLine($"  level {Application.loadedLevel}, orientation {Screen.orientation}, timeScale {Time.timeScale}, gameState {Constant_Init.gameState}, gamePaused {Constant_Init.gamePaused}, AdFlag {InstantiateAd.AdFlag}");
		if (hud == null)
		{
			return;
		}
		List<string> shown = new List<string>();
		string labels = "";
		// Fields come in reflection order. Disabled elements are left out, and each shown label
		// adds its text, with line breaks as " | ", and its font's name.
		foreach (FieldInfo field in typeof(buttoninput).GetFields())
		{
			object element = field.GetValue(hud);
			if (element is GUITexture texture && texture.enabled)
			{
				shown.Add(field.Name);
			}
			else if (element is GUIText label && label.enabled)
			{
				shown.Add(field.Name);
				labels += $"\n  {field.Name}: \"{label.text.Replace("\n", " | ")}\" ({label.font.name})";
			}
		}
		Console.WriteLine("  on screen: " + string.Join(" ", shown) + labels);
		CarController car = hud.PlayerCarController;
		// timesPlayed counts Play calls on the HUD object's AudioSource.
		AudioSource clicks = (AudioSource)hud.gameObject.GetComponent(typeof(AudioSource));
		Console.WriteLine($"  countdown {hud.onetwothreego.texture?.name}, nitro button {hud.NitroButton.texture?.name}, positiontrackerlength {Constant_Init.positiontrackerlength}");
		Console.WriteLine($"  car maxSpeed {car.maxSpeed} maxTorque {car.maxTorque}, flames {(hud.nitroAnim1.enableEmission ? "on" : "off")}, car texture {hud.PlayerCarRenderer.materials[0].GetTexture("_MainTex").name}, character texture {hud.CharacterRenderer1.materials[0].GetTexture("_MainTex").name}, clicks {clicks.timesPlayed}");
	}
}
