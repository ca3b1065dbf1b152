// The host's side of the stand-in engine (no Unity counterpart that the scripts call): scene builders,
// the frame loop, the recorded GUI and the host's pointer. It plays the part of Unity's player loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Builders of the scenes by name; Application.LoadLevel runs one.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		internal static List<GameObject> Objects = new List<GameObject>();
		internal static int SceneNumber;
		internal static string PendingLevel;

		/// <summary>The host's click for the next frame, in GUI coordinates (y down); a button uses it up.</summary>
		public static Vector2? Click;
		/// <summary>Where the host's pointer is held down, for RepeatButton.</summary>
		public static Vector2? Pointer;
		/// <summary>What GUI drew in the last frame.</summary>
		public static List<GuiDraw> Draws = new List<GuiDraw>();

		/// <summary>The objects of the running scene, prefabs left out.</summary>
		public static IEnumerable<GameObject> SceneObjects => Objects.Where(g => g.InScene).ToList();
		internal static IEnumerable<GameObject> Active() => SceneObjects.Where(g => g.activeInHierarchy);

		/// <summary>Keeps a GameObject out of the scene: nothing finds or runs it until it is instantiated.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.prefab = true;
			return go;
		}

		/// <summary>Destroys the running scene and builds the named one.</summary>
		public static void LoadScene(string name)
		{
			PendingLevel = null;
			SceneNumber++;
			Objects = new List<GameObject>();
			Application.loadedLevelName = name;
			if (!Scenes.TryGetValue(name, out var build)) throw new ArgumentException("No scene named " + name);
			build();
		}

		/// <summary>Back to a blank start: no scene, no saved values, no log, no input.</summary>
		public static void Reset()
		{
			SceneNumber++;
			Objects = new List<GameObject>();
			PendingLevel = null;
			Application.loadedLevelName = "";
			Application.QuitRequested = false;
			Time.timeScale = 1;
			PlayerPrefs.File = null;
			PlayerPrefs.DeleteAll();
			Debug.Lines.Clear();
			Debug.Exceptions.Clear();
			Input.Held.Clear();
			Click = Pointer = null;
			Draws = new List<GuiDraw>();
		}

		/// <summary>
		/// One frame: Awake for new components of active objects, Start for those not started, Update,
		/// Rigidbody motion, LateUpdate, OnGUI, then a pending level load.
		/// </summary>
		public static void Frame()
		{
			Time.deltaTime = Time.timeScale / 60f;
			List<Component> live;
			while ((live = Live().Where(c => !c.awoken).ToList()).Count > 0)
				foreach (var c in live) { c.awoken = true; Call(c, "Awake"); }
			foreach (var c in Live().Where(c => !c.started).ToList())
				if (Runs(c)) { c.started = true; Call(c, "Start"); }
			Step("Update");
			foreach (var rb in Live().OfType<Rigidbody>().ToList()) rb.transform.position += rb.velocity * Time.deltaTime;
			Step("LateUpdate");
			Draws = new List<GuiDraw>();
			Step("OnGUI");
			Click = null;
			if (PendingLevel != null) LoadScene(PendingLevel);
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++) Frame();
		}

		static IEnumerable<Component> Live() => Active().SelectMany(g => g.components).Where(c => c.Alive).ToList();
		static bool Runs(Component c) => c.Alive && c.gameObject.activeInHierarchy && !(c is Behaviour b && !b.enabled);
		static void Step(string method)
		{
			foreach (var c in Live().Where(c => c.started).ToList())
				if (Runs(c)) Call(c, method);
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static void Call(Component c, string name)
		{
			if (!(c is MonoBehaviour)) return;
			var key = (c.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null) Invoke(c, m, null);
		}

		/// <summary>As in Unity, an exception in one script is logged and the frame goes on.</summary>
		internal static void Invoke(Component c, MethodInfo m, object[] args)
		{
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
		}
	}
}
