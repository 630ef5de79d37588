// The host's part: starts the game at level 0, runs the frames and reads typed input, one command a
// line, from standard input or the file named as the argument; `show` prints the screen.
using System;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Play
{
	/// <summary>
	/// Reads commands until a command sets Host.QuitRequested, the input ends, or a line reads
	/// "quit" after trimming. The flag is tested before each read, so a command that requests
	/// quitting ends the loop without consuming another line.
	/// </summary>
	public static void Main(string[] args)
	{
		// The game starts before any input is read, so the first command already finds the level-0
		// roots in Host.Roots.
		Start();
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string line;
		while(!Host.QuitRequested && (line = input.ReadLine()) != null && line.Trim() != "quit")
		{
			Console.Write(Command(line));
		}
	}

	public static void Start()
	{
		Host.Reset();
		Levels.Register();
		Host.LoadLevel(0);
	}

	/// <summary>Runs one typed command and returns what it prints.</summary>
	public static string Command(string line)
	{
		// At most three words are split off, and the third keeps the rest of the line. So "type
		// Form/Name two words" gives "type", "Form/Name" and "two words" as the typed text.
		string[] words = line.Trim().Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0)
			return string.Empty;
		switch(words[0])
		{
		case "frames":
			// The count is required: "frames" alone, or followed by a non-number, throws instead
			// of printing a message.
			Host.Frames(int.Parse(words[1]));
			return string.Empty;
		case "touch":
			Host.Touch();
			return string.Empty;
		case "tap":
			// Takes everything after "tap " instead of the second word, so a path whose names
			// contain spaces can be tapped; "tap Menu/Start Game" gives the path "Menu/Start
			// Game".
			return Tap(Find(line.Trim().Substring(4)));
		case "call":
			return Call(words[1], words.Length > 2 ? Find(words[2]) : null);
		case "type":
			return Type(Find(words[1]), words.Length > 2 ? words[2] : string.Empty);
		case "drag":
			return Drag(Find(words[1]), words.Length > 2 ? Find(words[2]) : null);
		case "show":
			return Show();
		}
		return "unknown command: " + words[0] + "\n";
	}

	/// <summary>An active root object by name, then the path below it.</summary>
	public static GameObject Find(string path)
	{
		// Splits once, on the first slash. The first part names the root and the rest goes whole
		// to Transform.Find as a path below it, so "Menu/Panel/OK" looks up root "Menu" and then
		// "Panel/OK". Among roots with the same name, only the first active one is searched.
		string[] parts = path.Trim().Split(new char[] { '/' }, 2);
		GameObject root = Host.Roots.Find(go => go.activeSelf && go.name == parts[0]);
		if(root == null || parts.Length == 1)
			return root;
		Transform t = root.transform.Find(parts[1]);
		return t == null ? null : t.gameObject;
	}

	static string Tap(GameObject target)
	{
		if(target == null || !target.activeInHierarchy)
			return "nothing to tap there\n";
		// Buttons run in component order. A disabled one ends the tap at once, so buttons before
		// it have already fired, while later buttons and every UIEventTrigger do not.
		foreach(UIButton button in target.GetComponents<UIButton>())
		{
			if(!button.isEnabled)
				return "the button is disabled\n";
			EventDelegate.Execute(button.onClick);
		}
		foreach(UIEventTrigger trigger in target.GetComponents<UIEventTrigger>())
			EventDelegate.Execute(trigger.onClick);
		return string.Empty;
	}

	/// <summary>Drops the item on the target, which takes it in, as NGUI's drag and drop does.</summary>
	static string Drag(GameObject item, GameObject target)
	{
		if(item == null || target == null)
			return "nothing to drag there\n";
		// Only the parent changes; no drag or drop handler runs.
		item.transform.parent = target.transform;
		return string.Empty;
	}

	/// <summary>
	/// The handler is written "ScriptType.Method". Only components on active roots themselves are
	/// searched, not their children. The first script whose type name matches decides: if it lacks
	/// the method, the answer is "no handler" even when another root holds one.
	/// </summary>
	static string Call(string handler, GameObject argument)
	{
		string[] parts = handler.Split('.');
		foreach(GameObject root in Host.Roots.ToArray())
		{
			if(!root.activeInHierarchy)
				continue;
			foreach(MonoBehaviour script in root.GetComponents<MonoBehaviour>())
			{
				if(script.GetType().Name != parts[0])
					continue;
				MethodInfo method = script.GetType().GetMethod(parts[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if(method == null)
					return "no handler " + handler + "\n";
				// A method without parameters is called with none. Any other method gets the found
				// object as its one argument, or null when none was named.
				method.Invoke(script, method.GetParameters().Length == 0 ? null : new object[] { argument });
				return string.Empty;
			}
		}
		return "no script " + parts[0] + "\n";
	}

	/// <summary>Enters text as the player would: the input's value and the label it shows.</summary>
	static string Type(GameObject target, string text)
	{
		if(target == null)
			return "no input there\n";
		// The label child is set too, so `show`, which prints UILabel text, reflects the typed
		// value at once.
		target.GetComponent<UIInput>().value = text;
		Transform label = target.transform.Find("Label");
		if(label != null && label.GetComponent<UILabel>() != null)
			label.GetComponent<UILabel>().text = text;
		return string.Empty;
	}

	public static string Show()
	{
		StringBuilder screen = new StringBuilder();
		foreach(GameObject root in Host.Roots)
		{
			if(root.activeSelf)
				Show(root.transform, 0, screen);
		}
		return screen.ToString();
	}

	/// <summary>
	/// Writes one line per object, indented two spaces per depth, then its active children
	/// depth-first. A root "Menu" with a child "Title" whose label reads "Hi" prints "Menu" and
	/// then "  Title \"Hi\"".
	/// </summary>
	static void Show(Transform t, int depth, StringBuilder screen)
	{
		screen.Append(new string(' ', depth * 2)).Append(t.name);
		// Only the first UILabel and the first UISprite are shown. Label newlines are escaped so
		// each object stays on one line.
		UILabel label = t.gameObject.GetComponents<UILabel>().Length > 0 ? t.gameObject.GetComponents<UILabel>()[0] : null;
		if(label != null && !string.IsNullOrEmpty(label.text))
			screen.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
		UISprite[] sprites = t.gameObject.GetComponents<UISprite>();
		if(sprites.Length > 0 && !string.IsNullOrEmpty(sprites[0].spriteName))
			screen.Append(" [").Append(sprites[0].spriteName).Append(']');
		screen.Append('\n');
		for(int i = 0; i < t.childCount; i++)
		{
			// An inactive child is skipped along with its whole subtree, as Show() skips inactive
			// roots.
			if(t.GetChild(i).gameObject.activeSelf)
				Show(t.GetChild(i), depth + 1, screen);
		}
	}
}
