// Stand-in for the Unity engine (objects, components, coroutines, time, input, GUI): plain state, no
// rendering, physics or audio. Player is the frame loop that the engine runs and that the example and
// tests drive.
namespace UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

public class Object
{
	internal bool dead;
	public static implicit operator bool(Object o) => o is not null && !o.dead;
	public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
	public static bool operator !=(Object a, Object b) => !(a == b);
	/// <summary>
	/// Destroys at once and marks only this object; Unity destroys after the current frame, and
	/// destroying a GameObject there also destroys its components and children.
	/// </summary>
	public static void Destroy(Object o) { o.dead = true; if (o is Component c) c.gameObject.comps.Remove(c); }
}

public class GameObject : Object
{
	internal List<Component> comps = new();
	public string name;
	public bool active = true;
	public Transform transform;
	public GameObject(string name = null) { this.name = name; Player.all.Add(this); transform = AddComponent<Transform>(); }
	public Renderer renderer => GetComponent<Renderer>();
	public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; comps.Add(c); Player.Call(c, "Awake"); return c; }
	public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
	public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
	public T[] GetComponentsInChildren<T>() => comps.OfType<T>().Concat(transform.kids.SelectMany(k => k.gameObject.GetComponentsInChildren<T>())).ToArray();
	/// <summary>
	/// Finds inactive objects too, whereas Unity's Find returns only active ones.
	/// </summary>
	public static GameObject Find(string name) => Player.all.Find(g => g.name == name);
	public static GameObject CreatePrimitive(PrimitiveType type) { var g = new GameObject(type.ToString()); g.AddComponent<MeshRenderer>(); return g; }
}

public class Component : Object
{
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
	public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
	public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
}

public class Behaviour : Component
{
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
	internal bool started;
	public Coroutine StartCoroutine(IEnumerator routine) => new(routine);
	public static void print(object message) => Console.WriteLine(message);
}

public class Transform : Component
{
	internal List<Transform> kids = new();
	Transform up;
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;
	public Vector3 localScale = Vector3.one;
	public Transform parent
	{
		get => up;
		set { var p = position; var r = rotation; up?.kids.Remove(this); up = value; up?.kids.Add(this); position = p; rotation = r; }
	}
	public Vector3 position
	{
		get => up ? up.position + up.rotation * localPosition : localPosition;
		set => localPosition = up ? Quaternion.Inverse(up.rotation) * (value - up.position) : value;
	}
	public Quaternion rotation
	{
		get => up ? up.rotation * localRotation : localRotation;
		set => localRotation = up ? Quaternion.Inverse(up.rotation) * value : value;
	}
	public Transform root => up ? up.root : this;
	public Transform Find(string name) => kids.Find(k => k.gameObject.name == name);
	public void Rotate(Vector3 eulers) => localRotation *= Quaternion.Euler(eulers);
}

public class Coroutine
{
	readonly IEnumerator routine;
	float wait;
	internal bool done;
	internal Coroutine(IEnumerator routine) { this.routine = routine; Step(); if (!done) Player.coroutines.Add(this); }
	void Step() { done = !routine.MoveNext(); wait = (routine.Current as WaitForSeconds)?.seconds ?? 0; }
	internal void Resume() { if (routine.Current is Coroutine c ? c.done : (wait -= Time.deltaTime) <= 0) Step(); }
}

public class WaitForSeconds
{
	internal float seconds;
	public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Time
{
	public static float deltaTime, timeScale = 1, realtimeSinceStartup;
}

public class Camera : Behaviour
{
	/// <summary>
	/// Takes the first active object with an enabled Camera, whereas Unity picks the camera tagged
	/// MainCamera.
	/// </summary>
	public static Camera main => Player.all.Where(g => g.active).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
}

public static class Debug
{
	public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
	public static bool isEditor;
	public static string loadedLevelName;
	public static void OpenURL(string url) => Console.WriteLine(url);
	/// <summary>
	/// Only records the name; unlike Unity, nothing is unloaded or loaded.
	/// </summary>
	public static void LoadLevel(string name) => loadedLevelName = name;
}

public enum KeyCode { None, Return, Space }

public static class Input
{
	public static bool GetKeyDown(KeyCode key) => Player.keys.Contains(key);
}

public static class GUI
{
	public static bool Button(Rect r, string text) => Player.click is (float x, float y) && x >= r.x && y >= r.y && x < r.x + r.width && y < r.y + r.height;
}

/// <summary>The engine's frame loop: a fixed 1/60 s a frame.</summary>
public static class Player
{
	internal static List<GameObject> all = new();
	internal static List<Coroutine> coroutines = new();
	internal static HashSet<KeyCode> keys = new();
	internal static (float, float)? click;

	internal static void Call(object target, string method) => target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(target, null);

	static MonoBehaviour[] Live() => all.Where(g => g.active).SelectMany(g => g.comps.OfType<MonoBehaviour>()).Where(b => b.enabled).ToArray();

	public static void Frame()
	{
		var running = coroutines.ToArray();
		Time.deltaTime = Time.timeScale / 60;
		// Real time here is not a clock: it grows by exactly 1/60 s a frame, paused or not.
		Time.realtimeSinceStartup += 1 / 60f;
		foreach (var b in Live()) if (!b.started) { b.started = true; Call(b, "Start"); }
		foreach (var method in new[] { "Update", "LateUpdate", "OnGUI" }) foreach (var b in Live()) Call(b, method);
		// Coroutines resume after OnGUI, whereas Unity resumes a yield null after Update, before
		// LateUpdate.
		foreach (var c in running) c.Resume();
		coroutines.RemoveAll(c => c.done);
		keys.Clear();
		click = null;
	}

	public static void Run(float seconds) { for (int i = (int)(seconds * 60); i > 0; i--) Frame(); }
	public static void Press(KeyCode key) => keys.Add(key);
	public static void Click(float x, float y) => click = (x, y);

	public static void Clear()
	{
		foreach (var g in all) { g.dead = true; g.comps.ForEach(c => c.dead = true); }
		all.Clear();
		coroutines.Clear();
		Time.timeScale = 1;
		Time.realtimeSinceStartup = 0;
		Application.isEditor = false;
		Application.loadedLevelName = null;
	}
}
