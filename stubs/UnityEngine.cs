// Stand-in for the host engine, Unity: not Unity and not its code. It holds only the UnityEngine
// members that the scripts in src/ call, worked out from those calls, plus Host, its own frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class MonoBehaviour
	{
		public bool enabled = true;
		public AudioSource audio = new AudioSource();

		public void Invoke(string methodName, float time)
		{
			Host.After(time, () => Host.Call(this, methodName));
		}

		public void StartCoroutine(IEnumerator routine)
		{
			if(routine.MoveNext())
				Host.After(routine.Current is WaitForSeconds wait ? wait.seconds : 0, () => StartCoroutine(routine));
		}
	}

	public class AudioSource { public bool enabled = true; }
	public class AudioClip { }
	public class Texture { public string name; }
	public class GUIStyle { public string name; public int fontSize; }
	public class GUISkin { public GUIStyle[] customStyles; }
	public class Transform { public Vector3 position; }
	public class WaitForSeconds { public float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public enum KeyCode { Escape }
	public enum AndroidActivityIndicatorStyle { Large }

	public class GameObject
	{
		public bool activeSelf { get; private set; } = true;
		public void SetActive(bool value) { activeSelf = value; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static float Distance(Vector3 a, Vector3 b)
		{
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static int GetInt(string key) { return ints.TryGetValue(key, out int value) ? value : 0; }
		/// <summary>
		/// Save writes every stored int as a key=value line to PlayerPrefs.txt in the working
		/// directory, unlike Unity, which keeps prefs in platform storage.
		/// </summary>
		public static void Save() { File.WriteAllLines("PlayerPrefs.txt", ints.Select(pair => pair.Key + "=" + pair.Value)); }
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Gives the exact frame step times timeScale, 0.1 × 1 = 0.1 in the tests, where Unity's
		/// smoothDeltaTime is a smoothed average.
		/// </summary>
		public static float smoothDeltaTime { get { return Host.frameSeconds * timeScale; } }
	}

	public static class Screen { public static int width, height; }
	public static class AudioListener { public static float volume = 1; }
	public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }
	public static class Input { public static bool GetKeyDown(KeyCode key) { return Host.key == key; } }

	public static class GUI
	{
		public static GUISkin skin;
		public static void DrawTexture(Rect position, Texture image) { Host.drawn.Add(image.name); }
		public static void Label(Rect position, string text, GUIStyle style) { Host.drawn.Add("\"" + text + "\""); }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Host.drawn.Add(string.Format("button {0} ({1:0},{2:0} {3:0}x{4:0})", style.name, position.x, position.y, position.width, position.height));
			Vector3? click = Host.click;
			if(click == null || click.Value.x < position.x || click.Value.x > position.x + position.width
				|| click.Value.y < position.y || click.Value.y > position.y + position.height)
				return false;
			Host.click = null;
			return true;
		}
	}

	public static class Application
	{
		public static int loadedLevel;
		public static string loadedLevelName;
		public static void LoadLevel(int index) { Host.nextLevel = index; }
	}

	public static class Handheld
	{
		static AndroidActivityIndicatorStyle style;
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle value) { style = value; }
		/// <summary>
		/// Writes a console line naming the style in place of the spinner Unity shows on handheld
		/// devices.
		/// </summary>
		public static void StartActivityIndicator() { Console.WriteLine("Activity indicator started (" + style + ")"); }
	}

	/// <summary>
	/// The stand-in's own frame loop, in the place of Unity's player. The host sets the build list and
	/// how a scene is built, loads one, gives each frame its key and click, and reads what was drawn.
	/// </summary>
	public static class Host
	{
		public static string[] buildList = new string[0];
		public static Func<string, List<MonoBehaviour>> buildScene;
		public static KeyCode? key;
		public static Vector3? click;
		public static List<string> drawn = new List<string>();
		public static float frameSeconds;
		internal static int nextLevel = -1;
		static List<MonoBehaviour> scene = new List<MonoBehaviour>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static List<KeyValuePair<float, Action>> timers = new List<KeyValuePair<float, Action>>();

		public static void Load(int index)
		{
			Application.loadedLevel = index;
			Application.loadedLevelName = buildList[index];
			scene = buildScene(buildList[index]);
			started.Clear();
			timers.Clear();
			drawn.Clear();
			nextLevel = -1;
		}

		public static void Frame(float seconds)
		{
			frameSeconds = seconds;
			drawn.Clear();
			foreach(MonoBehaviour script in scene.Where(script => script.enabled && started.Add(script)).ToList())
				Call(script, "Start");
			foreach(MonoBehaviour script in scene.Where(script => script.enabled).ToList())
				Call(script, "Update");
			List<KeyValuePair<float, Action>> waiting = timers;
			timers = new List<KeyValuePair<float, Action>>();
			foreach(KeyValuePair<float, Action> timer in waiting)
			{
				// Frame steps such as 0.1 s do not add up exactly in floats, so a hair's breadth counts as due.
				float left = timer.Key - seconds * Time.timeScale;
				if(left <= 0.0001f)
					timer.Value();
				else
					timers.Add(new KeyValuePair<float, Action>(left, timer.Value));
			}
			foreach(MonoBehaviour script in scene.Where(script => script.enabled).ToList())
				Call(script, "OnGUI");
			key = null;
			click = null;
			if(nextLevel >= 0)
				Load(nextLevel);
		}

		internal static void After(float seconds, Action action)
		{
			timers.Add(new KeyValuePair<float, Action>(seconds, action));
		}

		internal static void Call(MonoBehaviour script, string methodName)
		{
			// GetMethod with no binding flags finds public methods only, so a private Start,
			// Update, OnGUI or invoked method is skipped, unlike Unity, which also calls private
			// ones.
			System.Reflection.MethodInfo method = script.GetType().GetMethod(methodName, Type.EmptyTypes);
			if(method != null)
				method.Invoke(script, null);
		}
	}
}
