// The host: plays the part of Unity's player. It loads LoginScene, runs frames and passes the
// player's input from stdin, one command a line (see README.md).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Parsing numbers with the invariant culture makes "0.5" read the same under any system
	/// locale.
	/// </summary>
	static readonly CultureInfo C = CultureInfo.InvariantCulture;

	public static int Main(string[] args) => Run(args, Console.In);

	/// <summary>Options: --prefs FILE, --screen WxH, --seed N, --offline.</summary>
	public static int Run(string[] args, TextReader commands)
	{
		// These defaults are set before the options are read, so any option below overrides them.
		PlayerPrefs.path = "prefs.json";
		UnityEngine.Random.seed = 1;
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				// Each option with a value takes the following argument as that value and skips
				// over it with ++i.
				case "--prefs": PlayerPrefs.path = args[++i]; break;
				case "--seed": UnityEngine.Random.seed = int.Parse(args[++i]); break;
				case "--offline": iPhoneSettings.internetReachability = iPhoneNetworkReachability.NotReachable; break;
				case "--screen":
					// For example, "--screen 800x600" gives a width of 800 and a height of 600.
					string[] wh = args[++i].Split('x');
					Screen.width = int.Parse(wh[0]);
					Screen.height = int.Parse(wh[1]);
					break;
				// An unknown option ends the run with exit code 2, before any scene loads.
				default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
			}
		}
		Scenes.Register();
		Engine.LoadLevel("LoginScene");
		string line;
		// Reading stops at the end of the input, when the engine asks to quit, or when Execute
		// returns false on "quit".
		while (!Engine.quitRequested && (line = commands.ReadLine()) != null)
		{
			// Bad numbers, enum names or missing words in one command print a message, and the
			// next line still runs.
			try { if (!Execute(line.Trim())) break; }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("bad command: " + line);
			}
		}
		return 0;
	}

	static float F(string s) => float.Parse(s, C);

	/// <summary>A screen point given with its origin top left, as input reports it (bottom left).</summary>
	static Vector2 In(string x, string y) => new Vector2(F(x), Screen.height - F(y));

	static bool Execute(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # do nothing.
		if (w.Length == 0 || w[0].StartsWith("#")) return true;
		switch (w[0])
		{
			case "frames":
				for (int n = int.Parse(w[1]); n > 0 && !Engine.quitRequested; n--) Engine.Frame();
				break;
			case "wait":
				// The 1e-4 tolerance keeps float rounding from adding an extra frame: "wait 1" at
				// time 2 runs frames until the time reaches 2.9999.
				for (float end = Time.time + F(w[1]); Time.time < end - 1e-4f && !Engine.quitRequested;) Engine.Frame();
				break;
			case "sleep":
				Time.Suspend(F(w[1]));
				break;
			case "click":
			{
				Vector2 p = In(w[1], w[2]);
				FrameInput now = Engine.Next(0);
				// guiClick keeps the unflipped top-left coordinates, while the mouse and touch use
				// the flipped point.
				now.guiClick = new Vector2(F(w[1]), F(w[2]));
				now.mouseDown = true;
				now.mousePosition = p;
				now.touches = now.touches.Append(new Touch { position = p, phase = TouchPhase.Began }).ToArray();
				// Began goes into Next(0)'s input and Ended into Next(1)'s, so the press and the
				// release are given separately.
				FrameInput after = Engine.Next(1);
				after.touches = after.touches.Append(new Touch { position = p, phase = TouchPhase.Ended }).ToArray();
				break;
			}
			case "touch":
			{
				var phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), w[1], true);
				Vector2 p = In(w[2], w[3]);
				FrameInput now = Engine.Next(0);
				now.mousePosition = p;
				// Because of |=, a Began touch sets mouseDown, and any other phase leaves an
				// earlier setting as it was.
				now.mouseDown |= phase == TouchPhase.Began;
				now.touches = now.touches.Append(new Touch { position = p, deltaPosition = new Vector2(F(w[4]), -F(w[5])), phase = phase }).ToArray();
				break;
			}
			case "pinch":
			{
				// Finger one moves by (-DX, -DY), finger two by (DX, DY): apart when finger two lies
				// further along (DX, DY).
				var d = new Vector2(F(w[5]), -F(w[6]));
				FrameInput now = Engine.Next(0);
				now.mousePosition = In(w[1], w[2]);
				// This replaces any touches already queued for that input instead of appending to
				// them.
				now.touches = new[]
				{
					new Touch { fingerId = 0, position = In(w[1], w[2]), deltaPosition = d * -1f, phase = TouchPhase.Moved },
					new Touch { fingerId = 1, position = In(w[3], w[4]), deltaPosition = d, phase = TouchPhase.Moved },
				};
				break;
			}
			case "type":
				// This takes the rest of the raw line after the first space, so spaces inside the
				// text are kept.
				Engine.Next(0).typed = w.Length > 1 ? line.Substring(line.IndexOf(' ') + 1) : "";
				break;
			case "key":
				// Key names are matched without regard to case.
				Engine.Next(0).keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
				break;
			case "tilt":
				Input.acceleration = new Vector3(F(w[1]), F(w[2]), F(w[3]));
				break;
			case "offline":
				iPhoneSettings.internetReachability = iPhoneNetworkReachability.NotReachable;
				break;
			case "online":
				iPhoneSettings.internetReachability = iPhoneNetworkReachability.ReachableViaWiFiNetwork;
				break;
			case "scene":
				Engine.LoadLevel(w[1]);
				break;
			case "show":
				Show();
				break;
			case "prefs":
				foreach (var p in PlayerPrefs.All) Console.WriteLine(p.Key + " = " + p.Value);
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("unknown command: " + w[0]);
				break;
		}
		return true;
	}

	/// <summary>Prints what the last frame drew, then the world's texts and enabled colliders with
	/// the screen point (origin top left) where a tap would hit them.</summary>
	static void Show()
	{
		Console.WriteLine("-- " + Engine.loadedLevel + ", frame " + Engine.frameCount + ", time " + Time.time.ToString("0.00", C));
		foreach (DrawCall call in GUI.drawn) Console.WriteLine(call);
		Camera cam = Camera.main;
		foreach (GameObject go in Engine.Objects.ToList())
		{
			if (go.GetComponent<TextMesh>() is TextMesh mesh) Console.WriteLine("text " + PathOf(go.transform) + " \"" + mesh.text + "\"");
			if (cam != null && go.GetComponent<BoxCollider>() is BoxCollider box && box.enabled)
			{
				Vector3 s = cam.WorldToScreenPoint(box.transform.TransformPoint(box.center));
				// y is flipped back to the top-left origin, so a "click" at the printed point
				// lands on the collider's centre.
				Console.WriteLine("collider " + PathOf(go.transform) + " tag " + go.tag + " at " + Math.Round(s.x) + " " + Math.Round(Screen.height - s.y));
			}
		}
	}

	/// <summary>
	/// Builds a slash-joined name from the root down, for example "Main Camera/gun".
	/// </summary>
	static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
}
