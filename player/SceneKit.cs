using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the game's scenes in code, as Unity would load them from its scene files: the objects,
/// their scripts and the references between them. Art and sound are blank placeholders.
/// Each part of a scene is built in a file of its own; this file holds what they share.
/// </summary>
public static partial class Scenes
{
	static readonly List<GameObject> made = new List<GameObject>();
	static readonly List<Action> later = new List<Action>();

	/// <summary>Builds the named scene; the engine stand-in calls it for every scene load.</summary>
	public static void Build(string scene)
	{
		made.Clear();
		later.Clear();
		switch (scene)
		{
			case "Loading": BuildLoading(); break;
			case "Tools": BuildTools(); break;
			case "Game":
				BuildScreenPrefabs();
				BuildScreens();
				BuildTable();
				break;
			default: throw new ArgumentException("no scene named " + scene);
		}
		foreach (Action wire in later)
			wire();
	}

	/// <summary>A new object in the scene being built, under parent when one is given.</summary>
	static GameObject Obj(string name, GameObject parent = null, string tag = null, int layer = 0)
	{
		GameObject go = new GameObject(name);
		if (parent)
			go.transform.SetParent(parent.transform, false);
		if (tag != null)
			go.tag = tag;
		go.layer = layer;
		made.Add(go);
		return go;
	}

	static GameObject Obj(string name, GameObject parent, Vector3 localPosition)
	{
		GameObject go = Obj(name, parent);
		go.transform.localPosition = localPosition;
		return go;
	}

	static T Add<T>(GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Add<UILabel>(Obj(name, parent));
		label.text = text;
		return label;
	}

	static UISprite Sprite(string name, GameObject parent, string spriteName = "")
	{
		UISprite sprite = Add<UISprite>(Obj(name, parent));
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>A tween that waits until its script enables it, as the scenes' tweens do.</summary>
	static T Tween<T>(GameObject go, float duration = 0.5f) where T : UITweener
	{
		T tween = Add<T>(go);
		tween.duration = duration;
		tween.enabled = false;
		return tween;
	}

	/// <summary>A counter's bounce, which its script plays when the count changes.</summary>
	static TweenScale Bounce(UILabel counter)
	{
		TweenScale bounce = Tween<TweenScale>(counter.gameObject, 0.3f);
		bounce.from = new Vector3(1.3f, 1.3f, 1f);
		return bounce;
	}

	/// <summary>Calls target.method when the tween ends, as a tween's On Finished list does.</summary>
	static void OnFinished(UITweener tween, MonoBehaviour target, string method, params object[] args)
	{
		EventDelegate callback = new EventDelegate(target, method);
		callback.parameters = args;
		tween.AddOnFinished(callback);
	}

	static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false)
	{
		BoxCollider box = Add<BoxCollider>(go);
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>Takes a built object out of the scene and keeps it as a prefab.</summary>
	static GameObject Prefab(GameObject go)
	{
		return Engine.MakePrefab(go);
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	/// <summary>The newest object built with that name, in the scene or a prefab.</summary>
	static GameObject Get(string name)
	{
		for (int i = made.Count - 1; i >= 0; i--)
			if (made[i].name == name)
				return made[i];
		throw new KeyNotFoundException("no object named " + name);
	}

	/// <summary>The newest built object's component of type T, in the scene or a prefab.</summary>
	static T One<T>() where T : Component
	{
		for (int i = made.Count - 1; i >= 0; i--)
		{
			T c = made[i].GetComponent<T>();
			if (c != null)
				return c;
		}
		throw new KeyNotFoundException("no object with " + typeof(T).Name);
	}

	/// <summary>Runs once every part of the scene is built: for references to another part's objects.</summary>
	static void Later(Action wire)
	{
		later.Add(wire);
	}
}
