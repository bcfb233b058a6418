// The headless host: it does the engine's part of starting the game, and no more. It creates the boot
// objects the boot scene would hold, opens the first screen, and runs frames on the stand-in's game
// clock while typed lines stand in for the touch screen and keys:
//   click NAME | type NAME TEXT | drag NAME DX DY | key KEY | wait SECONDS | show | quit
using System;
using System.Globalization;
using UnityEngine;
using Object = UnityEngine.Object;

public static class GameHost
{
	public static void Boot()
	{
		Engine.Reset();
		Keep(new GameObject("GameManager")).AddComponent<GameManager>();
		Keep(new GameObject("PCManager")).AddComponent<PCManager>();
		Spawn("GameDataManager");
		Keep(new GameObject("GamePlayer")).AddComponent<GamePlayer>();
		Spawn("SoundManager");
		Keep(new GameObject("GiftManager")).AddComponent<GiftManager>();
		Keep(new GameObject("SVUIManager")).AddComponent<SVUIManager>();
		Spawn("UIManager");
		SVUIManager.Instance.OpenDialogByName("MainMenu");
		Engine.Run(0.1f);
	}

	static GameObject Keep(GameObject go)
	{
		Object.DontDestroyOnLoad(go);
		return go;
	}

	static void Spawn(string name)
	{
		Keep((GameObject)Object.Instantiate(Resources.Load<GameObject>(name))).name = name;
	}

	// Acts on one typed line, then runs a few frames; false once the game has ended.
	public static bool Execute(string line)
	{
		string[] word = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return true;
		bool found = true;
		KeyCode key;
		switch (word[0])
		{
			case "click": found = UICamera.Click(word[1]); break;
			case "type": found = UICamera.Type(word[1], word.Length > 2 ? word[2] : string.Empty); break;
			case "drag":
				string[] d = word[2].Split(' ');
				found = UICamera.Drag(word[1], new Vector2(float.Parse(d[0], CultureInfo.InvariantCulture), float.Parse(d[1], CultureInfo.InvariantCulture)));
				break;
			case "key":
				if (Enum.TryParse(word[1], out key)) Input.PressKey(key);
				else Console.WriteLine("no key named " + word[1]);
				break;
			case "wait": Engine.Run(float.Parse(word[1], CultureInfo.InvariantCulture)); return !Engine.HasQuit;
			case "show": foreach (string text in UICamera.Screen()) Console.WriteLine(text); return true;
			case "quit": Application.Quit(); return false;
			default: Console.WriteLine("unknown command " + word[0]); return true;
		}
		if (!found) Console.WriteLine("no active object named " + word[1]);
		Engine.Run(0.1f);
		return !Engine.HasQuit;
	}

	public static void Main()
	{
		Boot();
		string line;
		while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
			Execute(line);
		if (!Engine.HasQuit) Application.Quit();
	}
}
