using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine and the game keep their state in statics, as Unity scripts do: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a blank engine with the example host's scenes, and ends with no script exception logged.</summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Engine.Reset();
		Scenes.Register();
		UnityEngine.Random.InitState(1);
		Stat.AP1 = 0;
		Connector.MonsterRev = 0;
		Array.Clear(UMItems.Item);
		UMSaveLoad.PlacePlayer = false;
		SideCam.FromBehind = false;
	}

	/// <summary>Loads a scene and runs its first frames.</summary>
	protected static void Load(string scene, int frames = 2)
	{
		Engine.LoadScene(scene);
		Engine.Frames(frames);
	}

	/// <summary>Clicks the middle of the button of the last frame whose text starts with this, and runs that frame.</summary>
	protected static void Click(string text) => ClickAt(Engine.Draws.Last(d => d.Kind == "button" && d.Text.StartsWith(text)).Rect);

	protected static void ClickAt(Rect r)
	{
		Engine.Click = new Vector2(r.x + r.width / 2, r.y + r.height / 2);
		Engine.Frame();
	}

	protected static bool Shows(string text) => Engine.Draws.Any(d => d.Text != null && d.Text.StartsWith(text));
	protected static GameObject Player => GameObject.FindWithTag("Player");
	protected static Monster[] Monsters => GameObject.FindGameObjectsWithTag("Monster").Select(m => m.GetComponent<Monster>()).ToArray();
	protected static bool Logged(string text) => Debug.Lines.Any(l => l.Contains(text));

	public void Dispose() => Assert.Empty(Debug.Exceptions);
}
