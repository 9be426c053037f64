// The typed commands of the start, one a line: frames, tap, press, pause, resume, sleep, show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
	public const float FrameTime = 1f / 60f;

	public static void Run(string line)
	{
		string[] w = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0]) {
			case "frames": Frames(int.Parse(w[1]), w.Length > 2 ? Num(w[2]) : FrameTime); break;
			case "tap": Host.Tap(Num(w[1]), Num(w[2])); Host.Frame(FrameTime); break;
			case "press": Press(w[1], w[2], w.Length > 3 ? string.Join(" ", w, 3, w.Length - 3) : null); break;
			case "pause": Host.Pause(); break;
			case "resume": Host.Resume(); break;
			case "sleep": System.Threading.Thread.Sleep((int)(Num(w[1]) * 1000)); break;
			case "show": Console.Write(Show()); break;
			default: throw new ArgumentException("unknown command " + w[0]);
		}
	}

	public static void Frames(int n, float dt = FrameTime)
	{
		for (int i = 0; i < n; i++) Host.Frame(dt);
	}

	static float Num(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// What a wired UI button does: SendMessage(method, value) to the object at the path, the value read as the
	// receiver's parameter type. A button wired to GameObject.SetActive sets the object's active flag. A shop row's
	// grey image covers its button, so a Buy there is the cover's click: CreateTarineText ("Not enough!").
	public static void Press(string path, string method, string value)
	{
		GameObject go = Resolve(path);
		BuildListNode row = go.GetComponent<BuildListNode>();
		if (method == "Buy" && row != null && row.buttonGray.enabled) method = "CreateTarineText";
		if (method == "SetActive") {
			go.SetActive(bool.Parse(value));
			return;
		}
		if (value == null) {
			go.SendMessage(method);
			return;
		}
		object arg = value;
		foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour>()) {
			foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (m.Name != method || m.GetParameters().Length != 1) continue;
				Type t = m.GetParameters()[0].ParameterType;
				arg = t.IsEnum ? Enum.Parse(t, value) : t == typeof(string) ? value : Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
			}
		}
		go.SendMessage(method, arg);
	}

	// A slash path of names from the scene root; a number picks a child by index.
	public static GameObject Resolve(string path)
	{
		string[] parts = path.Split('/');
		Transform t = null;
		foreach (GameObject root in Host.Roots) {
			if (root.name == parts[0]) { t = root.transform; break; }
		}
		for (int i = 1; t != null && i < parts.Length; i++) {
			int index;
			t = int.TryParse(parts[i], out index) ? (index < t.childCount ? t.GetChild(index) : null) : t.Find(parts[i]);
		}
		if (t == null) throw new ArgumentException("no object " + path);
		return t.gameObject;
	}

	// The screen as far as a console shows it: every shown text, the rows' grey and "!" marks, and what is open.
	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GameObject root in Host.Roots) Walk(root.transform, root.name, sb);
		foreach (string name in new[] { "Canvas", "MenuCreateObj" }) {
			sb.Append(name + " has:");
			Transform t = GameObject.Find(name).transform;
			for (int i = 0; i < t.childCount; i++) {
				if (t.GetChild(i).gameObject.activeSelf) sb.Append(" " + t.GetChild(i).name);
			}
			sb.AppendLine();
		}
		sb.AppendLine("SheepGrp has " + GameObject.Find("SheepGrp").transform.childCount + " sheep");
		return sb.ToString();
	}

	static void Walk(Transform t, string path, StringBuilder sb)
	{
		if (!t.gameObject.activeInHierarchy) return;
		Text text = t.GetComponent<Text>();
		if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) sb.AppendLine(path + ": " + text.text.Replace("\n", " "));
		Image image = t.GetComponent<Image>();
		if (image != null && image.enabled && Array.IndexOf(new[] { "AdsSheep", "FeverIcon", "TenseiPanel" }, t.name) >= 0) sb.AppendLine(path + ": shown");
		if (t.GetComponent<SmokeEffect>() != null && t.GetComponent<Renderer>().enabled) sb.AppendLine(path + ": shown");
		BuildListNode node = t.GetComponent<BuildListNode>();
		if (node != null) sb.AppendLine(path + ":" + (node.buttonGray.enabled ? " grey" : " buyable") + (node.markImageObj.enabled ? " !" : ""));
		for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i), path + "/" + (t.GetComponent<buildContent>() != null ? i.ToString() : t.GetChild(i).name), sb);
	}
}
