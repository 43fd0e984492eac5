// Stand-in for Unity's time, input, application, screen, logging, immediate-mode GUI and its events,
// animation, audio, rendering handles and attributes. Input is what the hosting program feeds for one
// frame; audio plays on no device: what is played is recorded; art is a blank placeholder.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public enum KeyCode { None, Escape, N, P }

	public static class Input
	{
		static readonly List<Touch> touches = new List<Touch>();
		static readonly HashSet<string> keys = new HashSet<string>();

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(string name) { return keys.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key.ToString().ToLowerInvariant()); }
		public static bool anyKeyDown { get { return keys.Count > 0; } }
		public static Vector3 mousePosition { get; private set; }

		/// <summary>A touch for the next frame, at a screen point.</summary>
		public static void FeedTouch(Vector3 screenPoint, TouchPhase phase)
		{
			touches.Add(new Touch { phase = phase, position = screenPoint });
			mousePosition = screenPoint;
		}

		/// <summary>A key pressed down in the next frame, by its name ("escape", "n").</summary>
		public static void FeedKey(string name) { keys.Add(name.ToLowerInvariant()); }

		internal static void Clear()
		{
			touches.Clear();
			keys.Clear();
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>The named scene is built in place of the current one at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.RequestScene(name); }

		public static void Quit()
		{
			Engine.Broadcast("OnApplicationQuit");
			PlayerPrefs.Save();
			Engine.HasQuit = true;
		}

		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	public enum EventType { MouseUp, Repaint, Layout }

	/// <summary>The GUI event that OnGUI is called for: several a frame.</summary>
	public class Event
	{
		public static Event current = new Event();
		public EventType type;
	}

	public static class GUI
	{
		internal static string clicked;

		/// <summary>True in the mouse-up event of the frame in which the button with this text is clicked.</summary>
		public static bool Button(Rect position, string text) { return text == clicked && Event.current.type == EventType.MouseUp; }

		/// <summary>Clicks the button with this text in the next frame.</summary>
		public static void Click(string text) { clicked = text; }
	}

	public static class Handheld
	{
		public static int Vibrations;
		public static void Vibrate() { Vibrations++; }
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets() { }
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		Material material_;
		public bool enabled = true;
		public Material material { get { return material_ ?? (material_ = new Material()); } set { material_ = value; } }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		/// <summary>The names of the clips played, in order: the host prints and clears it.</summary>
		public static readonly List<string> Played = new List<string>();

		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
			if (clip != null)
				Played.Add(clip.name);
		}

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip clip, float volumeScale = 1)
		{
			if (clip != null)
				Played.Add(clip.name);
		}
	}

	/// <summary>Clips are a name, a length and an optional end event (a method sent to the object's scripts).</summary>
	public class Animation : Behaviour
	{
		class Clip { public string name, endEvent; public float length; }

		readonly List<Clip> clips = new List<Clip>();
		Clip current;
		float endAt;

		public string playing { get { return current == null ? null : current.name; } }

		public void AddClip(string name, float length, string endEvent = null)
		{
			clips.Add(new Clip { name = name, length = length, endEvent = endEvent });
		}

		public bool Play() { return clips.Count > 0 && Play(clips[0].name); }

		public bool Play(string name)
		{
			Clip clip = clips.Find(c => c.name == name);
			if (clip == null)
			{
				Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!");
				return false;
			}
			current = clip;
			endAt = Time.time + clip.length;
			return true;
		}

		void Update()
		{
			if (current == null || Time.time + 1e-4f < endAt)
				return;
			Clip done = current;
			current = null;
			if (done.endEvent != null)
				Engine.SendMessage(gameObject, done.endEvent);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	public sealed class ExecuteInEditMode : Attribute { }

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public sealed class HideInInspector : Attribute { }
}
