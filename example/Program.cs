// The example host: plays Unity's part for the game's scripts. It builds the scenes (Scenes.cs), loads "Men"
// and runs frames from commands typed on standard input, one a line (see README.md or type "help").
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Printed at start, for an unknown command, and when a command's arguments fail to parse.
	/// </summary>
	const string Help = "commands: hold KEY | release KEY | click N (button N of 'screen') or X Y, then a frame more | press N | press X Y | unpress"
		+ " | run [FRAMES] | screen | state | move X Y Z | quit";

	public static int Main(string[] args)
	{
		// Register comes first because it fills Engine.Scenes with the scene builders, and "Men"
		// is loaded by name from that table. PlayerPrefs.File is also set before any scene loads,
		// so the scripts read the chosen file.
		Scenes.Register();
		// The first argument, if given, names the prefs file. Otherwise game.prefs beside the
		// program is used.
		PlayerPrefs.File = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "game.prefs");
		Debug.Logged += line => Console.WriteLine("log: " + line);
		Engine.LoadScene("Men");
		// One frame runs before the first prompt so that the menu's draw list exists for "screen"
		// and "click N".
		Engine.Frame();
		Console.WriteLine(Help);
		string line;
		// The loop ends on a quit request from the game, at the end of standard input, or when
		// Command returns false for "quit".
		while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
		{
			var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # are skipped, so a piped command script may
			// carry comments.
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			try
			{
				if (!Command(w)) break;
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				// Missing arguments, unparsable numbers and out-of-range indexes print the help
				// and keep the loop going. Any other exception ends the program.
				Console.WriteLine("? " + Help);
			}
		}
		// Only a quit from the game prints this. A "quit" command or the end of input leaves
		// silently.
		if (Application.QuitRequested) Console.WriteLine("The game quit.");
		return 0;
	}

	static bool Command(string[] w)
	{
		switch (w[0])
		{
			// Keys are stored lowercase, so "hold W" and "release w" name the same key.
			case "hold": Input.Held.Add(w[1].ToLowerInvariant()); break;
			case "release": Input.Held.Remove(w[1].ToLowerInvariant()); break;
			case "click": Engine.Click = Point(w); Engine.Frames(2); break;
			// Unlike click, press runs no frame. The pointer stays down at that point through
			// later runs until unpress.
			case "press": Engine.Pointer = Point(w); break;
			case "unpress": Engine.Pointer = null; break;
			case "run": Engine.Frames(w.Length > 1 ? int.Parse(w[1]) : 1); break;
			case "screen": PrintScreen(); break;
			case "state": State(); break;
			case "move":
				// Only the position is set. The Rigidbody's velocity is left as it was.
				var player = GameObject.FindWithTag("Player");
				if (player == null) Console.WriteLine("no player");
				else player.transform.position = new Vector3(float.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3]));
				break;
			case "quit": return false;
			default: Console.WriteLine(Help); break;
		}
		return true;
	}

	/// <summary>A point "X Y", or the middle of button N of the last screen.</summary>
	static Vector2 Point(string[] w)
	{
		// Three or more words are read as X Y. Otherwise w[1] is an index into the last draw list:
		// a button drawn at (100,50 200x40) gives the point (200, 70).
		if (w.Length > 2) return new Vector2(float.Parse(w[1]), float.Parse(w[2]));
		var r = Engine.Draws[int.Parse(w[1])].Rect;
		return new Vector2(r.x + r.width / 2, r.y + r.height / 2);
	}

	static void PrintScreen()
	{
		Console.WriteLine("screen of " + Application.loadedLevelName + ":");
		// ButtonPic texture entries are left out, but every other entry keeps its own index, so
		// the numbers shown are the ones click N takes.
		for (int i = 0; i < Engine.Draws.Count; i++)
			if (Engine.Draws[i].Kind != "texture" || Engine.Draws[i].Text != "ButtonPic") Console.WriteLine("  " + i + ": " + Engine.Draws[i]);
	}

	static void State()
	{
		var player = GameObject.FindWithTag("Player");
		Console.WriteLine("scene " + Application.loadedLevelName + ", MenState " + Stat.MenState + ", AP1 " + Stat.AP1 + ", timeScale " + Time.timeScale);
		Console.WriteLine("HP " + UMHar.PlayerHP + "/" + UMHar.PlayerMaxHP + ", fuel " + UMHar.PlayerMP + "/" + UMHar.PlayerMaxMP + ", exp " + UMHar.CurrentExp);
		Console.WriteLine("coins " + CoinsHandler.CoinsTotal + ", alt coins " + CoinsHandler.AlterCoinsTotal
			+ ", upgrades " + List(CoinsHandler.Item) + ", inventory " + List(UMItems.Item) + ", quests " + List(UMQuests.Quest));
		Console.WriteLine("kills " + Connector.MonsterKilled + ", monsters " + string.Join(", ", GameObject.FindGameObjectsWithTag("Monster")
			.Select(m => m.name + " " + m.GetComponent<Monster>().MonsterHP + "HP at " + m.transform.position)));
		Console.WriteLine("cameras " + string.Join(", ", Engine.SceneObjects.Select(g => g.GetComponent<Camera>()).Where(c => c != null)
			.Select(c => c.name + (c.enabled ? " on" : " off") + (c.transform.parent == null ? "" : " behind " + c.transform.parent.name))));
		Console.WriteLine(player == null ? "no player" : "player at " + player.transform.position + ", speed " + player.GetComponent<Rigidbody>().velocity.magnitude.ToString("F1") + " m/s");
	}

	/// <summary>
	/// Lists only the non-zero entries as index:value. For example {0, 2, 0, 1} prints as [1:2
	/// 3:1], and all zeros print as [].
	/// </summary>
	static string List(int[] values) => "[" + string.Join(" ", values.Select((v, i) => v == 0 ? null : i + ":" + v).Where(s => s != null)) + "]";
}
