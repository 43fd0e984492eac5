/*
 * Drives the game from text. Main installs Scenes.Build as the scene builder, loads the scene
 * named by the first argument (or Loading), runs one frame, then hands each line of standard input
 * to Run until the engine reports quit or input ends. Run turns a command into an engine event: a
 * touch, a key, a message, a contact or a pause broadcast. It then steps one frame of FrameStep
 * seconds, though show, wait, quit and the network switches return before that step. Replies are
 * printed only when they are non-empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the game: builds the first scene and runs frames, taking a player's commands from standard
/// input, one a line (see README). What the engine would deliver (touches, keys, button clicks,
/// contacts, pause) is delivered from those commands.
/// </summary>
public static class Program
{
	/// <summary>
	/// Seconds per simulated frame, so wait counts frames in these steps: one second is 20 frames.
	/// </summary>
	public const float FrameStep = 0.05f;

	public static int Main(string[] args)
	{
		Engine.SceneBuilder = Scenes.Build;
		Engine.LoadScene(args.Length > 0 ? args[0] : "Loading");
		// The first frame runs before any input, so the first command meets a scene that has
		// already had one frame.
		Engine.Step(FrameStep);
		string line;
		while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
		{
			string reply = Run(line);
			if (reply.Length > 0)
				Console.WriteLine(reply);
		}
		return 0;
	}

	/// <summary>Carries out one command, then lets its frame run; returns what the player is told.</summary>
	public static string Run(string line)
	{
		// Runs of spaces collapse, so extra spacing between words is harmless. Blank lines and
		// lines starting with # return an empty reply without stepping a frame.
		string[] word = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0 || word[0].StartsWith("#"))
			return "";
		switch (word[0])
		{
			case "tap":
				GameObject slot = GameObject.FindGameObjectWithTag("Instantiate_Position");
				if (!slot || !Camera.main)
					return "no coin slot in view";
				// The touch lands in its Ended phase at the coin slot's position as the main
				// camera projects it onto the screen.
				Input.FeedTouch(Camera.main.WorldToScreenPoint(slot.transform.position), TouchPhase.Ended);
				break;
			case "key":
				Input.FeedKey(Arg(word, 1));
				break;
			case "click":
			case "open":
				GameObject target = Named(Arg(word, 1));
				if (!target)
					return "no object named " + Arg(word, 1);
				Collider button = target.GetComponent<Collider>();
				// Only click refuses a disabled collider; open activates the object whatever state
				// its collider is in.
				if (button != null && !button.enabled && word[0] == "click")
					return word[1] + " is disabled";
				// click sends the message named by the third word, or OnClick when there is none,
				// with each later word turned by Value into an int, float or object. For example,
				// "click Shop Buy 3 2.5" passes 3 and 2.5f to Buy.
				if (word[0] == "open")
					target.SetActive(true);
				else if (!Engine.SendMessage(target, word.Length > 2 ? word[2] : "OnClick", word.Skip(3).Select(Value).ToArray()))
					return "nothing on " + word[1] + " answers " + (word.Length > 2 ? word[2] : "OnClick");
				break;
			case "enter":
			case "hit":
			case "leave":
				GameObject obj = Named(Arg(word, 1));
				GameObject[] tagged = GameObject.FindGameObjectsWithTag(Arg(word, 2));
				if (!obj || tagged.Length == 0)
					return !obj ? "no object named " + word[1] : "no object tagged " + Arg(word, 2);
				// With several tagged objects, the last one listed is used. One without a collider
				// gets a BoxCollider, so the message always carries a collider.
				GameObject item = tagged[tagged.Length - 1];
				Collider collider = item.GetComponent<Collider>() ?? item.AddComponent<BoxCollider>();
				if (word[0] == "enter")
					Engine.SendMessage(obj, "OnTriggerEnter", collider);
				else
					Engine.SendMessage(obj, word[0] == "hit" ? "OnCollisionEnter" : "OnCollisionExit", new Collision(collider));
				break;
			case "gui":
				GUI.Click(string.Join(" ", word.Skip(1)));
				break;
			case "wait":
				// A missing or non-numeric argument makes float.Parse throw. The 1e-4 margin keeps
				// float drift from adding a step: "wait 0.1" runs two frames and stops with t near
				// 0.1. The loop also stops on quit, and no further frame follows.
				float seconds = float.Parse(Arg(word, 1), CultureInfo.InvariantCulture);
				for (float t = 0; t < seconds - 1e-4f && !Engine.HasQuit; t += FrameStep)
					Engine.Step(FrameStep);
				return "";
			case "pause":
			case "resume":
				Engine.Broadcast("OnApplicationPause", word[0] == "pause");
				break;
			case "quit":
				Application.Quit();
				return "";
			case "online":
			case "offline":
				Application.internetReachability = word[0] == "online" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
				return "";
			case "show":
				return Show();
			default:
				return "unknown command " + word[0];
		}
		// Every command that breaks out of the switch ends with exactly one frame, run after the
		// command's event has been fed in.
		Engine.Step(FrameStep);
		return "";
	}

	static string Arg(string[] word, int i) { return i < word.Length ? word[i] : ""; }

	/// <summary>A number, or the scene object of that name.</summary>
	static object Value(string text)
	{
		// int is tried first, so "3" arrives as an int and "3.0" as a float. Anything else is
		// looked up by name and may come back null.
		if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
			return i;
		if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
			return f;
		return Named(text);
	}

	/// <summary>The newest scene object with that name, active ones first.</summary>
	public static GameObject Named(string name)
	{
		GameObject found = null;
		// A later match replaces the current one unless it is inactive while the current one is
		// active. The result is therefore the last active match or, when none is active, the last
		// match.
		foreach (GameObject go in Engine.Objects)
			if (go.name == name && (!found || go.activeInHierarchy || !found.activeInHierarchy))
				found = go;
		return found;
	}

	/// <summary>
	/// Gives slash-joined names from the root down, e.g. UIRoot/QuestUI for an object QuestUI under
	/// UIRoot.
	/// </summary>
	static string Path(Transform t) { return t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name; }

	/// <summary>The screen: every shown label not faded out, and the sounds played since the last look.</summary>
	static string Show()
	{
		List<string> lines = new List<string> { "[" + Engine.SceneName + "]" };
		foreach (GameObject go in Engine.Objects)
		{
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.enabled && label.alpha > 0 && go.activeInHierarchy && !string.IsNullOrEmpty(label.text))
				lines.Add(Path(go.transform) + ": " + label.text);
		}
		if (AudioSource.Played.Count > 0)
			lines.Add("sounds: " + string.Join(", ", AudioSource.Played));
		// Clearing here makes each show report only the sounds played since the previous show.
		AudioSource.Played.Clear();
		return string.Join(Environment.NewLine, lines);
	}
}
