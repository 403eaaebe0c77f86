// Stand-in for UnityEngine's small pieces: Debug, Time, Screen, Application, assets, renderers, particles, audio, animator, GUI (labels kept for the host); other drawing does nothing.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
	}

	public static class Time {
		internal static double _time, _fixedTime, _unscaled, _levelLoad;
		internal static bool _inFixed;

		public static float timeScale { get; set; } = 1;
		public static float time { get { return (float)(_inFixed ? _fixedTime : _time); } }
		public static float fixedTime { get { return (float)_fixedTime; } }
		public static float unscaledTime { get { return (float)_unscaled; } }
		/// <summary>
		/// Fixed at 0.04 s with no setter, where Unity defaults to 0.02 s and lets scripts set it;
		/// deltaTime below is this step times timeScale, not a measured frame time, so at timeScale
		/// 0.5 every frame reports 0.02 s.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.04f; } }
		public static float deltaTime { get { return _inFixed ? fixedDeltaTime : fixedDeltaTime * timeScale; } }
		public static float timeSinceLevelLoad { get { return (float)(_time - _levelLoad); } }
	}

	public static class Screen {
		/// <summary>
		/// Always 1280 by 720 whatever the device, where Unity reports the real screen or window
		/// size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum SystemLanguage { English, Korean }

	public static class Application {
		/// <summary>
		/// Always English here, where Unity reports the device's language.
		/// </summary>
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static int targetFrameRate { get; set; } = -1;
	}

	public static class QualitySettings {
		public static int vSyncCount { get; set; } = 1;
	}

	public class Sprite : Object { }

	public class TextAsset : Object {
		readonly byte[] _bytes;
		internal TextAsset(byte[] bytes) { _bytes = bytes; }
		public byte[] bytes { get { return _bytes; } }
		public string text { get { return new StreamReader(new MemoryStream(_bytes)).ReadToEnd(); } }
	}

	public class AsyncOperation : YieldInstruction { }

	public class Renderer : Behaviour { }

	public class SpriteRenderer : Renderer {
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer {
		Vector3[] _positions = new Vector3[0];
		public int positionCount { get { return _positions.Length; } set { Array.Resize(ref _positions, value); } }
		public void SetPosition(int index, Vector3 position) { _positions[index] = position; }
	}

	public class TrailRenderer : Renderer {
		public void Clear() { }
	}

	public class ParticleSystem : Component {
		bool _playing;
		/// <summary>
		/// Plays until Stop is called: unlike Unity, a system never finishes on its own, so
		/// isStopped stays false after Play.
		/// </summary>
		public bool isStopped { get { return !_playing; } }
		public void Play() { _playing = true; }
		public void Stop() { _playing = false; }
	}

	// A blank clip: a second of silence.
	public class AudioClip : Object {
		internal const double LENGTH = 1;
	}

	// Sends nothing to a device: the clip plays from Play to its end (a looping one until Stop), one-shots beside it.
	public class AudioSource : Behaviour {
		public bool playOnAwake = true;
		public AudioClip clip;
		public bool loop;
		double _end;   // the unscaled time the clip ends
		internal readonly List<KeyValuePair<AudioClip, double>> _shots = new List<KeyValuePair<AudioClip, double>>();   // with their ends

		public bool isPlaying { get { return _end > Time._unscaled; } }
		public void Play() { _end = loop ? double.PositiveInfinity : Time._unscaled + AudioClip.LENGTH; }
		public void PlayOneShot(AudioClip clip) {
			_shots.RemoveAll(s => s.Value <= Time._unscaled);
			_shots.Add(new KeyValuePair<AudioClip, double>(clip, Time._unscaled + AudioClip.LENGTH));
		}
		public void Stop() {
			_end = 0;
			_shots.Clear();
		}
	}

	public class Animator : Behaviour {
		// No clips play here: the one state the scripts drive, a panel's "Visible", shows or hides it at once.
		public void SetBool(string name, bool value) {
			if (name == "Visible") gameObject.SetActive(value);
		}
	}

	public static class Gizmos {
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public enum TextAnchor { UpperLeft }

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI {
		public static void Label(Rect position, string text, GUIStyle style) { EngineHost.Labels.Add(text); }
	}
}
