// Stand-in for the rest of the Unity engine the game touches: Input, Screen and Application (set by the host),
// level loading requests, Resources.Load from the game's Resources folder, Debug, the built-in components
// (Camera, Renderer, Animation, AudioSource, ParticleEmitter), the device (audio, movies, URLs print what they
// would do), iPhoneKeyboard and the ExecuteInEditMode script attribute.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		RightShift = 303, LeftShift = 304, Mouse0 = 323
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
	}

	/// <summary>Input as the host sets it: held keys, a click (mouse button 0 and one touch), the accelerometer.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>(), s_down = new HashSet<KeyCode>();
		static bool s_click;

		public static Vector3 acceleration { get; set; }

		/// <summary>Holds or releases a key; GetKeyDown is true for the rest of the frame it starts.</summary>
		public static void SetKey(KeyCode key, bool held)
		{
			if (held) { if (s_held.Add(key)) s_down.Add(key); }
			else s_held.Remove(key);
		}

		/// <summary>A tap: for the next frame, mouse button 0 is down and there is one touch that began.</summary>
		public static void Click() { s_click = true; }

		public static bool GetKey(KeyCode key) { return s_held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_click; }

		public static Touch[] touches
		{
			get
			{
				if (!s_click) return new Touch[0];
				return new[] { new Touch { phase = TouchPhase.Began } };
			}
		}

		internal static void EndFrame()
		{
			s_down.Clear();
			s_click = false;
		}

		internal static void Reset()
		{
			s_held.Clear();
			EndFrame();
			acceleration = Vector3.zero;
		}
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Screen
	{
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
		public static ScreenOrientation orientation { get; } = ScreenOrientation.LandscapeLeft;
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		/// <summary>Loads the scene at the end of the frame (an unknown name prints "[scene] no scene NAME").</summary>
		public static void LoadLevel(string name) { PlayerLoop.RequestLoad(name); }
		public static void LoadLevel(int index) { PlayerLoop.RequestLoad(index, index.ToString()); }
		public static AsyncOperation LoadLevelAsync(string name) { return PlayerLoop.RequestLoad(name); }

		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get; } = RuntimePlatform.OSXPlayer;
		public static string persistentDataPath { get; set; } =
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MotocrossGame");
		public static string dataPath { get; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static void OpenURL(string url) { Debug.Log("[device] open URL " + url); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public override string ToString() { return text; }
	}

	public class AudioClip : Object { }

	/// <summary>Assets from the Resources folder beside the program: text files as TextAsset, other files as blank AudioClips.</summary>
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		/// <summary>The file named path, or path plus one extension, that makes an asset of the type; null if none.</summary>
		public static Object Load(string path, Type type)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string folder = Path.GetDirectoryName(full), file = Path.GetFileName(full);
			List<string> files = new List<string>();
			if (File.Exists(full)) files.Add(full);
			if (Directory.Exists(folder))
				foreach (string f in Directory.GetFiles(folder, file + ".*"))
					if (Path.GetFileNameWithoutExtension(f) == file) files.Add(f);
			foreach (string f in files)
			{
				string ext = Path.GetExtension(f).ToLowerInvariant(), name = Path.GetFileNameWithoutExtension(f);
				Object asset = ext == ".json" || ext == ".txt" || ext == ".xml"
					? new TextAsset { name = name, text = File.ReadAllText(f) }
					: (Object)new AudioClip { name = name };
				if (type.IsInstanceOfType(asset)) return asset;
			}
			return null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public class Camera : Behaviour
	{
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public Color backgroundColor { get; set; }

		/// <summary>rect in pixels of the Screen.</summary>
		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MeshRenderer : Renderer { }

	public class AnimationState
	{
		public float time, length = 1;
	}

	/// <summary>Named states created on demand; nothing is drawn here, so CrossFade only names the clip playing.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!m_states.TryGetValue(name, out s)) m_states[name] = s = new AnimationState();
				return s;
			}
		}

		public string clip;

		public void CrossFade(string name)
		{
			clip = name;
		}
	}

	/// <summary>The speaker is a device: playing prints "[audio] play NAME volume 0.50" (" loop" when looping).</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }

		public void Play()
		{
			if (clip == null) return;
			isPlaying = true;
			Say(clip, volume, loop);
		}

		public void Stop()
		{
			if (!isPlaying) return;
			isPlaying = false;
			Debug.Log("[audio] stop " + (clip != null ? clip.name : ""));
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
		{
			if (clip != null) Say(clip, volume, false, " at " + position);
		}

		static void Say(AudioClip clip, float volume, bool loop, string where = "")
		{
			Debug.Log("[audio] play " + clip.name + " volume " + volume.ToString("F2", CultureInfo.InvariantCulture) + (loop ? " loop" : "") + where);
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; }
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
	public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			return PlayFullScreenMovie(path, bgColor, controlMode, FullScreenMovieScalingMode.AspectFit);
		}

		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Debug.Log("[device] play movie " + path);
			return true;
		}
	}

	public static class iPhoneKeyboard
	{
		public static bool autorotateToPortrait = true;
		public static bool autorotateToPortraitUpsideDown = true;
		public static bool autorotateToLandscapeLeft = true;
		public static bool autorotateToLandscapeRight = true;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
