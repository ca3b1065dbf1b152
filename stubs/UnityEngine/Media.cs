// Stand-in for Unity's assets, media and immediate-mode GUI (Texture2D, AudioClip, AudioSource, Animator,
// Camera, GUIStyle, GUI): nothing is rendered or heard. GUI calls are recorded for the frame so the host
// can print the screen, and buttons answer the host's click; AudioSource.Play logs the clip it plays.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A blank placeholder: only its name.</summary>
	public class Texture2D : Object
	{
		public Texture2D(int width, int height) { }
	}

	/// <summary>A silent placeholder: only its name.</summary>
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public void Play() => Debug.Log("AudioSource: playing " + (clip == null ? "nothing" : clip.name) + (loop ? " (loop)" : ""));
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetBool(string name, bool value) => parameters[name] = value;
		public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
		public void SetInteger(string name, int value) => parameters[name] = value;
		public void SetFloat(string name, float value) => parameters[name] = value;
	}

	public class Camera : Behaviour
	{
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public enum ScaleMode { StretchToFill }

	public enum KeyCode { Escape }

	/// <summary>One GUI call of the frame: "texture", "label", "button" or "repeat", its rect and its text or texture name.</summary>
	public class GuiDraw
	{
		public string Kind, Text;
		public Rect Rect;
		public override string ToString() => Kind + " " + Rect + " " + Text;
	}

	public static class GUI
	{
		static void Draw(string kind, Rect r, string text) => Engine.Draws.Add(new GuiDraw { Kind = kind, Rect = r, Text = text });
		static string Name(Object t) => ReferenceEquals(t, null) ? "(none)" : t.name;

		public static void DrawTexture(Rect position, Texture2D image) => Draw("texture", position, Name(image));
		public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) => DrawTexture(position, image);
		public static void Label(Rect position, string text) => Draw("label", position, text);
		public static void Label(Rect position, string text, GUIStyle style) => Label(position, text);
		public static bool Button(Rect position, string text) => Button(position, text, null);

		/// <summary>True for the first button of the frame that holds the host's click, which it uses up, as Unity's event does.</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Draw("button", position, text);
			if (Engine.Click is Vector2 p && position.Contains(p)) { Engine.Click = null; return true; }
			return false;
		}

		/// <summary>True while the host's pointer is held inside it.</summary>
		public static bool RepeatButton(Rect position, string text, GUIStyle style)
		{
			Draw("repeat", position, text);
			return Engine.Pointer is Vector2 p && position.Contains(p);
		}
	}
}
