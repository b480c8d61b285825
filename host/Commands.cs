// The host's typed commands: tap, type, back, key, alert, photo, wait, show, ball, quit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class GameHost
{
	// A script's exception inside a command is reported, as Unity logs it, and the session goes on.
	public static string Execute(string line)
	{
		try { return Run(line); }
		catch (Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			string at = e.StackTrace?.Split('\n').FirstOrDefault(l => l.Contains(" in ")) ?? "";
			Engine.Settle();
			return e.GetType().Name + ": " + e.Message + "\n" + at.Trim();
		}
	}

	static string Run(string line)
	{
		line = (line ?? "").Trim();
		int sp = line.IndexOf(' ');
		string cmd = sp < 0 ? line : line.Substring(0, sp), arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
		string result;
		switch (cmd)
		{
			case "": return "";
			case "tap":
				result = Control(arg, out var c) ?? (Shown(c.gameObject) && c.GetComponent<Collider>() is not Collider { enabled: false } && c.Tap() ? "tapped " + arg : arg + " is hidden or disabled");
				break;
			case "type":
				int s2 = arg.IndexOf(' ');
				string path = s2 < 0 ? arg : arg.Substring(0, s2);
				result = Control(path, out var f) ?? (f is UITextField tf ? Typed(tf, s2 < 0 ? "" : arg.Substring(s2 + 1)) : path + " is not a text field");
				break;
			case "back":
				// an open native alert takes the back key, as on Android
				if (EtceteraAndroidManager.CancelAlert()) result = "alert cancelled";
				else { Engine.PressKey(KeyCode.Escape); result = "back"; }
				break;
			case "key":
				if (!Enum.TryParse(arg, true, out KeyCode k)) return "no key " + arg;
				Engine.PressKey(k);
				result = "key " + k;
				break;
			case "alert":
				result = EtceteraAndroidManager.AnswerAlert(arg) ? "alert answered " + arg : "no open alert with button " + arg;
				break;
			case "photo":
				result = EtceteraAndroidManager.AnswerPhoto(arg) ? "photo " + arg : "no open photo chooser";
				break;
			case "wait":
				if (!float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float secs)) return "wait SECONDS";
				Engine.Run(secs);
				result = "waited " + secs + " s";
				break;
			case "show":
				Engine.Settle();
				return Show(arg);
			case "ball":
				result = Ball(arg);
				break;
			case "quit":
				Engine.Quit();
				return "bye";
			default:
				return "commands: tap PATH | type PATH TEXT | back | key NAME | alert LABEL | photo FILE | wait SECONDS | show [PATH] | ball OUTCOME | quit";
		}
		Engine.EndOfFrame(); // input is handled inside a frame: what it destroyed is gone before the next one
		Engine.Settle();
		return result;
	}

	// Stands in for the ball-by-ball play, which these files don't hold: 0-6 runs off the bat, W or W1-W5 a wicket of
	// that type, wd a wide, nb a no-ball. The game's GameModel does everything after the outcome.
	static string Ball(string outcome)
	{
		int runs = 0, wicket = 0;
		bool extra = outcome == "wd" || outcome == "nb";
		if (!extra && !(outcome.StartsWith("W") && int.TryParse(outcome.Length == 1 ? "1" : outcome.Substring(1), out wicket) && wicket >= 1 && wicket <= 5)
			&& !(int.TryParse(outcome, out runs) && runs >= 0 && runs <= 6))
			return "ball 0-6 | W | W1-W5 | wd | nb";
		var model = GameObject.Find("GUIContainer")?.GetComponent<GameModel>();
		return model != null && model.BallCompleted(runs, wicket, extra ? outcome : "") ? "ball " + outcome : "no ball in play";
	}

	static string Typed(UITextField field, string text)
	{
		if (!Shown(field.gameObject) || !field.controlIsEnabled) return field.name + " is hidden or disabled";
		field.TypeText(text);
		return "typed into " + field.name;
	}

	static string Control(string path, out AutoSpriteControlBase control)
	{
		control = null;
		var go = GameObject.Find(path);
		if (go == null) return "not found: " + path;
		control = go.GetComponent<AutoSpriteControlBase>();
		return control == null ? path + " is not a control" : null;
	}

	// Texts of the visible controls under PATH: active, not hidden, renderer on, and no object on the way up moved to
	// CONTROLLER.HIDEPOS or off-screen (as the screens hide themselves: HideMe moves them away).
	static string Show(string under)
	{
		var sb = new StringBuilder("scene: " + SceneManager.GetActiveScene().name + "\n");
		if (EtceteraAndroidManager.OpenAlert is string alert) sb.Append("alert: ").Append(Flat(alert)).Append('\n');
		var roots = Engine.Roots.ToArray();
		if (under.Length > 0)
		{
			var top = GameObject.Find(under);
			if (top == null) return sb + "not found: " + under;
			roots = Reached(top.transform.parent) ? new[] { top } : new GameObject[0];
		}
		foreach (var r in roots) List(r, sb);
		return sb.ToString().TrimEnd();
	}

	static void List(GameObject g, StringBuilder sb)
	{
		if (!Placed(g)) return;
		if (Drawn(g))
		{
			if (g.GetComponent<SpriteText>() is SpriteText st && !st.IsHidden()) sb.Append(Path(g)).Append("  \"").Append(Flat(st.Text)).Append("\"\n");
			else if (g.GetComponent<AutoSpriteControlBase>() is AutoSpriteControlBase c && !c.IsHidden())
			{
				sb.Append(Path(g)).Append("  [").Append(c.GetType().Name);
				if (c is UIStateToggleBtn t && t.StateName != null) sb.Append(' ').Append(t.StateName);
				if (c is UIRadioBtn rb && rb.Value) sb.Append(" on");
				if (!c.controlIsEnabled) sb.Append(" disabled");
				sb.Append(']');
				if (!string.IsNullOrEmpty(c.Text)) sb.Append("  \"").Append(Flat(c.Text)).Append('"');
				sb.Append('\n');
			}
		}
		foreach (Transform ch in g.transform) List(ch.gameObject, sb);
	}

	// Show's rule, which tap and type keep too: every object on the way up placed, and the object itself drawn.
	static bool Placed(GameObject g) => g.activeInHierarchy && !OffScreen(g.transform);
	static bool Drawn(GameObject g) => g.GetComponent<Renderer>() is not Renderer r || r.enabled;
	static bool Reached(Transform t) => t == null || Placed(t.gameObject) && Reached(t.parent);
	static bool Shown(GameObject g) => Reached(g.transform) && Drawn(g) && !(g.GetComponent<AutoSpriteControlBase>() is AutoSpriteControlBase c && c.IsHidden());

	static string Flat(string s) => (s ?? "").Replace("\n", "\\n");

	static bool OffScreen(Transform t)
	{
		var p = t.localPosition;
		return p == CONTROLLER.HIDEPOS || Math.Abs(p.x) >= 3000 || Math.Abs(p.y) >= 3000 || (Math.Abs(p.x) >= 1000 && Math.Abs(p.y) >= 1000);
	}

	static string Path(GameObject g) => g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;

}
