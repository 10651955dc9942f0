// The engine host's part: registers the scenes, runs the player loop and carries out typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Every member is static, so scene registrations and the captured command output live in
/// PlayerLoop and Console rather than in any Host instance; Program calls Boot once before it sends
/// any line to Execute.
/// </summary>
public static class Host
{
	public static void Boot()
	{
		PlayerLoop.Reset();
		// 1f / 30f is about 0.0333 seconds, so a command such as "frames 30" covers one second at
		// this rate.
		PlayerLoop.frameTime = 1f / 30f; // the device's 30 frames a second
		PlayerLoop.AddScene("StartPage", Scenes.StartPage);
		PlayerLoop.AddScene("UISceneSplash", Scenes.Splash);
		PlayerLoop.AddScene("UISceneMain", Scenes.MainMenu);
		PlayerLoop.AddScene("UISceneInfo", Scenes.Info);
		PlayerLoop.AddScene("UISceneOptions", Scenes.Options);
		PlayerLoop.AddScene("UISceneProfile", Scenes.Profile);
		PlayerLoop.AddScene("UISceneRecords", Scenes.Records);
		PlayerLoop.AddScene("UISceneHelp", Scenes.Help);
		PlayerLoop.AddScene("UISceneCredits", Scenes.Credits);
		PlayerLoop.AddScene("UISceneSettings", Scenes.Settings);
		PlayerLoop.AddScene("UISceneRaceSelect", Scenes.RaceSelect);
		PlayerLoop.AddScene("UISceneRaceSetup", Scenes.RaceSetup);
		// Seven scene names, Level1 to Level7, all share the Scenes.Level builder, so every level
		// is built as the same track.
		for (int i = 1; i <= 7; i++) PlayerLoop.AddScene("Level" + i, Scenes.Level);
		PlayerLoop.AddScene("UISceneRaceResults", Scenes.RaceResults);
		// Called last, after all the scene names above are registered.
		PlayerLoop.LoadFirstScene();
	}

	/// <summary>Runs one command; returns everything printed meanwhile, then the command's answer or why it could not be done.</summary>
	public static string Execute(string line)
	{
		// Console.Out is swapped for a StringWriter so that anything the game writes during the
		// command ends up in the returned text; the finally block restores the old writer even
		// when Run throws.
		TextWriter old = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		string answer;
		try { answer = Run(line.Trim()); }
		catch (Exception e) { answer = "error: " + e.GetBaseException().GetType().Name + ": " + e.GetBaseException().Message; }
		finally { Console.SetOut(old); }
		// Run returns null for commands that succeed silently, and then nothing is appended.
		if (!string.IsNullOrEmpty(answer)) output.WriteLine(answer);
		// Trailing line breaks are removed so Program's WriteLine adds exactly one; an empty
		// result makes Program print nothing.
		return output.ToString().TrimEnd('\r', '\n');
	}

	const string Usage = "commands: frames N, tap NAME[#K], slide NAME VALUE, type NAME TEXT, swipe up|down, drag DY, key KEY N, click, load SCENE, show, quit";

	static string Run(string line)
	{
		// A limit of 3 keeps the rest of the line whole in w[2], so "type InputPlayerName Ann Lee"
		// gives w[2] = "Ann Lee".
		string[] w = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		// An empty line yields cmd "" and falls to the unknown-command answer.
		string cmd = w.Length > 0 ? w[0] : "";
		int n;
		float f;
		switch (cmd)
		{
			case "frames":
				// Zero passes this check; only negative or non-numeric counts are refused.
				if (w.Length < 2 || !int.TryParse(w[1], out n) || n < 0) return "frames needs a count";
				PlayerLoop.Frames(n);
				return null;
			case "tap":
			case "slide":
			case "type":
				if (w.Length < 2) return cmd + " needs an object name";
				string why;
				// Find returns null together with a reason, and that reason becomes the answer.
				GameObject go = Find(w[1], out why);
				if (go == null) return why;
				if (cmd == "tap")
				{
					UIControlBase c = go.GetComponent<UIControlBase>();
					return c == null ? w[1] + " has no control" : c.Tap();
				}
				if (cmd == "slide")
				{
					UISlider s = go.GetComponent<UISlider>();
					if (s == null) return w[1] + " is no slider";
					// The invariant culture makes "." the decimal point on every locale, e.g.
					// "slide SliderMusic 0.75".
					if (w.Length < 3 || !float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return "slide needs a value 0..1";
					return s.Slide(f);
				}
				UITextField t = go.GetComponent<UITextField>();
				// With no text after the name, Commit receives an empty string.
				return t == null ? w[1] + " is no text field" : t.Commit(w.Length > 2 ? w[2] : "");
			case "swipe":
				if (w.Length < 2 || (w[1] != "up" && w[1] != "down")) return "swipe up or swipe down";
				FingerGestures.RaiseSwipe(w[1] == "up" ? FingerGestures.SwipeDirection.Up : FingerGestures.SwipeDirection.Down);
				return null;
			case "drag":
				if (w.Length < 2 || !float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return "drag needs a distance";
				FingerGestures.RaiseDrag(f);
				return null;
			case "key":
				KeyCode k;
				// The key name is matched case-insensitively, so "leftarrow" is accepted as
				// LeftArrow.
				if (w.Length < 2 || !Enum.TryParse(w[1], true, out k)) return "key needs a key name, e.g. LeftArrow, RightArrow, UpArrow";
				// w[2] holds everything after the key name, and only its first word is read as the
				// count: "key UpArrow 10" holds UpArrow for 10 frames.
				string[] rest = w.Length > 2 ? w[2].Split(' ') : new string[0];
				if (rest.Length < 1 || !int.TryParse(rest[0], out n) || n < 1) return "key needs a frame count";
				Input.SetKey(k, true);
				// The key is released in finally, so an exception during the frames cannot leave
				// it pressed for later commands.
				try { PlayerLoop.Frames(n); } finally { Input.SetKey(k, false); }
				return null;
			case "load":
				if (w.Length < 2) return "load needs a scene name";
				Application.LoadLevel(w[1]); // as the editor opens a scene that no menu reaches
				// Unlike swipe and drag, load and click each advance one frame before answering.
				PlayerLoop.Frame();
				return null;
			case "click":
				Input.Click();
				PlayerLoop.Frame();
				return null;
			case "show":
				return Show();
			case "quit":
				// Program stops on "quit" before calling Execute; here it is simply accepted, so
				// it does not fall to the unknown-command answer.
				return null;
			default:
				return "unknown command '" + cmd + "'; " + Usage;
		}
	}

	/// <summary>Objects of the scene, depth first, as show prints them.</summary>
	static List<GameObject> Tree()
	{
		List<GameObject> all = new List<GameObject>();
		// Only root objects start a walk; Collect then adds the rest of each tree in pre-order,
		// children by index, including inactive objects and vehicle parts.
		foreach (GameObject go in PlayerLoop.SceneObjects())
			if (go.transform.parent == null) Collect(go, all);
		return all;
	}

	static void Collect(GameObject go, List<GameObject> all)
	{
		all.Add(go);
		for (int i = 0; i < go.transform.childCount; i++) Collect(go.transform.GetChild(i).gameObject, all);
	}

	/// <summary>NAME is the first active object of that name (else the first one); NAME#K the K-th of that name in show's order.</summary>
	static GameObject Find(string spec, out string why)
	{
		string name = spec;
		int k = 0;
		int hash = spec.LastIndexOf('#');
		// The '#' must come after at least one character and be followed by an integer:
		// "ButtonBack#2" gives name "ButtonBack" and k 2, while "Label#x" or "#2" is taken whole
		// as the name. A failed parse leaves k at 0.
		if (hash > 0 && int.TryParse(spec.Substring(hash + 1), out k)) name = spec.Substring(0, hash);
		List<GameObject> found = Tree().FindAll(go => go.name == name);
		why = null;
		if (found.Count == 0) why = "no object " + name + " in " + PlayerLoop.CurrentScene;
		else if (k > found.Count || k < 0) why = "only " + found.Count + " objects named " + name;
		else if (k > 0) return found[k - 1];
		else return found.Find(go => go.activeInHierarchy) ?? found[0];
		// Reached only from the two error branches, with why already set.
		return null;
	}

	static string Show()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append("scene " + PlayerLoop.CurrentScene + ", time " + F(Time.time));
		foreach (GameObject go in PlayerLoop.SceneObjects())
			if (go.transform.parent == null) ShowObject(go, 0, sb);
		return sb.ToString();
	}

	// One line per object; leaf children are folded into their parent's line; inactive objects and vehicles are not opened.
	static void ShowObject(GameObject go, int depth, StringBuilder sb)
	{
		// Each depth level adds two spaces of indent.
		sb.Append('\n').Append(' ', depth * 2).Append(Describe(go, false));
		// An inactive object or a vehicle still gets its own line, but none of its children are
		// listed.
		if (!go.activeSelf || go.GetComponent<VehicleBehaviourScript>() != null) return;
		List<GameObject> inner = new List<GameObject>();
		for (int i = 0; i < go.transform.childCount; i++)
		{
			GameObject c = go.transform.GetChild(i).gameObject;
			// A child that has no children is appended to its parent's line after " | ". A child
			// named Label shows only its text, so an enabled white button reads ButtonBack
			// [button] | "BACK".
			if (c.transform.childCount == 0) sb.Append(" | ").Append(Describe(c, c.name == "Label"));
			else inner.Add(c);
		}
		// Children that have their own children follow the folded leaves, each on its own line one
		// level deeper.
		foreach (GameObject c in inner) ShowObject(c, depth + 1, sb);
	}

	static string Describe(GameObject go, bool textOnly)
	{
		// In text-only mode the name is left out; the TrimStart at the end removes the leading
		// space this leaves.
		StringBuilder sb = new StringBuilder(textOnly ? "" : go.name);
		if (!go.activeSelf) sb.Append(" (inactive)");
		Vector3 scale = go.transform.localScale;
		// Only the x scale is checked, and it shows when it is more than 0.005 away from 1, e.g.
		// 0.5 prints " scale 0.50".
		if (Mathf.Abs(scale.x - 1) > 0.005f) sb.Append(" scale ").Append(F(scale.x));
		UIControlBase control = go.GetComponent<UIControlBase>();
		if (control != null)
		{
			// Any control type not matched here is printed as "button".
			string kind = control is UISlider ? "slider " + F(((UISlider)control).Value)
				: control is UIRadioBtn ? "radio " + (((UIRadioBtn)control).Value ? "on" : "off")
				: control is UITextField ? "field \"" + ((UITextField)control).Text + "\""
				: control is UIListItem ? "item" : "button";
			sb.Append(" [").Append(kind).Append(control.controlIsEnabled ? "" : " disabled").Append(Tone(control.color)).Append(']');
		}
		SpriteText text = go.GetComponent<SpriteText>();
		// Line breaks in the text become spaces so each object stays on one line; null text prints
		// as "".
		if (text != null) sb.Append(" \"").Append((text.Text ?? "").Replace("\n", " ")).Append('"').Append(Tone(text.color));
		UIScrollList list = go.GetComponent<UIScrollList>();
		if (list != null) sb.Append(" [list ").Append(list.Count).Append(" items, scroll ").Append(F(list.ScrollPosition)).Append(']');
		GameStore store = go.GetComponent<GameStore>();
		if (store != null) sb.Append(" [store ").Append(store.IsHidden ? "hidden" : "showing").Append(", y ").Append(F(go.transform.position.y))
			.Append(store.IsPurchaseCompleted ? "" : ", purchase pending").Append(']');
		Camera cam = go.GetComponent<Camera>();
		if (cam != null) sb.Append(" [camera rect ").Append(F(cam.rect.x)).Append(' ').Append(F(cam.rect.y)).Append(' ')
			.Append(F(cam.rect.width)).Append(' ').Append(F(cam.rect.height)).Append(']');
		RaceManagerScript race = go.GetComponent<RaceManagerScript>();
		if (race != null) sb.Append(" [race ").Append(race.raceEnabled ? (race.RaceHasStarted ? "started" : "countdown") : "not enabled")
			.Append(", time ").Append(F(race.TotalRaceTime)).Append(']');
		VehicleBehaviourScript v = go.GetComponent<VehicleBehaviourScript>();
		if (v != null) sb.Append(v.AIControlled ? " [AI" : " [human").Append(", lap ").Append(v.CurrentLap).Append(", place ").Append(v.RacePosition)
			.Append(", speed ").Append(F(v.CurrentSpeed)).Append(v.StunTimer > 0 ? ", stunned" : "").Append(v.NumTurbos > 0 ? ", nitro " + v.NumTurbos : "")
			.Append(", rider ").Append(go.GetComponentsInChildren<Animation>()[0].clip).Append(']');
		return sb.ToString().TrimStart();
	}

	/// <summary>A colour other than white as #RRGGBB, and the alpha when below 1.</summary>
	static string Tone(Color c)
	{
		// Channels at or above 0.995 count as full. Color.yellow (1, 0.92, 0.016) prints "
		// #FFEB04". A transparent white such as (1, 1, 1, 0) prints only " alpha 0.00".
		string tint = c.r < 0.995f || c.g < 0.995f || c.b < 0.995f ? " #" + Hex(c.r) + Hex(c.g) + Hex(c.b) : "";
		return tint + (c.a < 0.995f ? " alpha " + F(c.a) : "");
	}

	static string Hex(float v)
	{
		// The value is clamped to 0..1 before scaling, so 1 gives "FF" and 0.2 gives 51, printed
		// as "33".
		return Mathf.RoundToInt(Mathf.Clamp01(v) * 255).ToString("X2");
	}

	static string F(float v)
	{
		// Two decimals with a "." point on every locale: 1.5 prints "1.50".
		return v.ToString("0.00", CultureInfo.InvariantCulture);
	}
}
