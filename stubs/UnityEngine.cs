// Stand-in for the Unity engine: the members that the game's scripts call, and a player loop that the
// example drives. No rendering and no physics: objects hold their state, and PlayerLoop calls the
// scripts as Unity does (Awake, OnEnable, Start, Update, coroutines, Destroy at the end of a frame).
using System.Globalization;
using System.Reflection;

namespace UnityEngine;

#pragma warning disable 660, 661
public class Object {
	public string name;
	internal bool destroyed;

	// A destroyed object counts as null, as the scripts expect.
	public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
	public static bool operator !=(Object a, Object b) => !(a == b);
	public static implicit operator bool(Object o) => o != null;

	// Copies the object with its components (field values copied) and its children.
	public static T Instantiate<T>(T original) where T : Object {
		var copy = ((GameObject)(Object)original).Copy();
		copy.name += "(Clone)";
		copy.Refresh();
		return (T)(Object)copy;
	}

	public static void Destroy(Object o) {
		if (o) PlayerLoop.doomed.Add(o);
	}

	internal virtual void Kill() { }
}

public class GameObject : Object {
	internal List<Component> components = new();
	public Transform transform;
	public bool activeSelf { get; private set; } = true;

	public GameObject() : this("GameObject") { }
	public GameObject(string name) {
		this.name = name;
		components.Add(transform = new Transform { gameObject = this, name = name });
		PlayerLoop.roots.Add(transform);
	}

	public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

	public void SetActive(bool value) {
		activeSelf = value;
		Refresh();
	}

	public T AddComponent<T>() where T : Component, new() {
		var c = new T { gameObject = this, name = name };
		components.Add(c);
		Refresh();
		return c;
	}

	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	public T GetComponentInChildren<T>() => GetComponent<T>() ?? transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

	// Calls the named method on every script of this object, as Unity's SendMessage does.
	public void SendMessage(string method, object value) {
		foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(method, value);
	}

	public static GameObject Find(string name) => PlayerLoop.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

	// Calls Awake, OnEnable and OnDisable on this object and its children where their state changed.
	internal void Refresh() {
		if (PlayerLoop.loading) return;
		foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Sync();
		foreach (var t in transform.children.ToList()) t.gameObject.Refresh();
	}

	internal GameObject Copy() {
		var copy = new GameObject(name) { activeSelf = activeSelf };
		copy.transform.localPosition = transform.localPosition;
		copy.transform.rotation = transform.rotation;
		foreach (var c in components.Where(c => c is not Transform)) {
			var k = c.Copy();
			k.gameObject = copy;
			copy.components.Add(k);
		}
		foreach (var t in transform.children) t.gameObject.Copy().transform.Attach(copy.transform);
		return copy;
	}

	internal override void Kill() {
		if (destroyed) return;
		foreach (var t in transform.children.ToList()) t.gameObject.Kill();
		destroyed = true;
		foreach (var c in components.ToList()) c.Kill();
		transform.Attach(null);
		PlayerLoop.roots.Remove(transform);
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
	public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

	internal Component Copy() {
		var k = (Component)MemberwiseClone();
		if (k is MonoBehaviour m) m.awoken = m.live = m.started = false;
		return k;
	}

	internal override void Kill() {
		destroyed = true;
		(this as MonoBehaviour)?.Sync();
		gameObject.components.Remove(this);
	}
}

public class Transform : Component {
	Transform _parent;
	internal List<Transform> children = new();
	public Vector3 localPosition;
	public Quaternion rotation;

	public Transform parent {
		get => _parent;
		set {
			Attach(value);
			gameObject.Refresh();
		}
	}

	internal void Attach(Transform value) {
		(_parent is null ? PlayerLoop.roots : _parent.children).Remove(this);
		_parent = value;
		(value is null ? PlayerLoop.roots : value.children).Add(this);
	}

	public int childCount => children.Count;
	public Transform GetChild(int index) => children[index];
	public void Rotate(float x, float y, float z) => rotation.euler += new Vector3(x, y, z);
}

public class Behaviour : Component {
	bool _enabled = true;
	public bool enabled {
		get => _enabled;
		set {
			_enabled = value;
			(this as MonoBehaviour)?.Sync();
		}
	}
}

public class MonoBehaviour : Behaviour {
	internal bool awoken, live, started;

	public void StartCoroutine(System.Collections.IEnumerator routine) => new PlayerLoop.Routine { owner = this, it = routine }.Resume();

	internal void Sync() {
		if (PlayerLoop.loading) return;
		bool active = !destroyed && gameObject.activeInHierarchy;
		if (active && !awoken) {
			awoken = true;
			Call("Awake");
		}
		if (active && enabled != live) {
			live = enabled;
			Call(live ? "OnEnable" : "OnDisable");
		} else if (!active && live) {
			live = false;
			Call("OnDisable");
		}
	}

	internal void Call(string method, params object[] args) =>
		GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
}

// The example's side of the engine: it loads a scene, then plays one frame at a time.
public static class PlayerLoop {
	internal static List<Transform> roots = new();
	internal static List<Object> doomed = new();
	static List<Routine> routines = new();
	internal static bool loading;
	static int frame;

	// Every object of the scene, parents before their children.
	public static IEnumerable<GameObject> Objects => roots.ToList().SelectMany(Tree);
	static IEnumerable<GameObject> Tree(Transform t) => t.children.ToList().SelectMany(Tree).Prepend(t.gameObject);

	// Replaces the scene with the objects that build makes, then wakes them.
	public static void Load(string level, Action build) {
		foreach (var t in roots.ToList()) t.gameObject.Kill();
		Application.loadedLevelName = level;
		Application.levelToLoad = null;
		loading = true;
		build();
		loading = false;
		foreach (var t in roots.ToList()) t.gameObject.Refresh();
	}

	// One frame of 0.02 s of game time, times Time.timeScale.
	public static void Frame() {
		frame++;
		Time.time += Time.deltaTime;
		var scripts = Objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		foreach (var b in scripts.Where(b => b.live && !b.started)) {
			b.started = true;
			b.Call("Start");
		}
		foreach (var b in scripts.Where(b => b.live)) b.Call("Update");
		foreach (var r in routines.ToList()) r.Step();
		foreach (var o in doomed.ToList()) o.Kill();
		doomed.Clear();
		Input.EndFrame();
	}

	internal class Routine {
		public MonoBehaviour owner;
		public System.Collections.IEnumerator it;
		int since;
		float wake;

		public void Resume() {
			routines.Remove(this);
			if (!it.MoveNext()) return;
			since = frame;
			wake = it.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			routines.Add(this);
		}

		// A wait for seconds counts game time; a wait for the fixed update resumes next frame while time runs.
		public void Step() {
			if (owner.destroyed || !owner.gameObject.activeInHierarchy) routines.Remove(this);
			else if (since < frame && (it.Current is WaitForFixedUpdate ? Time.timeScale > 0 : Time.time >= wake - 0.0001f)) Resume();
		}
	}
}

public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds(float seconds) => this.seconds = seconds;
}
public class WaitForFixedUpdate { }

public class TextMesh : Component { public string text = ""; }
public class Rigidbody : Component { }
public class ParticleSystem : Component { }
public class Collider : Component {
	public Rigidbody attachedRigidbody {
		get {
			for (var t = transform; t is not null; t = t.parent) if (t.GetComponent<Rigidbody>() is { } r) return r;
			return null;
		}
	}
}
public class Material : Object { public Vector2 mainTextureOffset; }
public class AudioClip : Object { }

// Prints what plays, as there is no sound here.
public class AudioSource : Behaviour {
	public AudioClip clip;
	public bool loop;
	public void Play() => Console.WriteLine("music: " + clip.name + (loop ? " (looping)" : ""));
	public void PlayOneShot(AudioClip sound) => Console.WriteLine("sound: " + sound.name);
}
public static class AudioListener { public static bool pause; }

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public override string ToString() => FormattableString.Invariant($"({x:0.#####}, {y:0.#####})");
}
public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero => new(0, 0, 0);
	public static Vector3 down => new(0, -1, 0);
	public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
}
// Holds only the turns made with Rotate: nothing here renders a rotation.
public struct Quaternion {
	internal Vector3 euler;
	public static Quaternion identity => default;
}

public static class Physics { public static Vector3 gravity = new(0, -9.81f, 0); }
public static class Time {
	public static float timeScale = 1, time;
	public static float deltaTime => 0.02f * timeScale;
	public static float fixedDeltaTime => 0.02f;
}
public static class Screen {
	public static int width => 1920;
	public static int height => 1080;
}
public static class Random {
	static System.Random random = new();
	public static int Range(int min, int max) => random.Next(min, max);
}
public static class Debug {
	public static void Log(object message) => Console.WriteLine(message);
}

public static class Application {
	public static string loadedLevelName;
	// The level asked for this frame; the example loads it once the frame is over.
	public static string levelToLoad;
	public static void LoadLevel(string name) => levelToLoad = name;
}

public static class Resources {
	static Dictionary<string, Object> assets = new();

	public static void Add(string path, Object asset) {
		assets[path] = asset;
		if (asset is GameObject g) PlayerLoop.roots.Remove(g.transform);
	}

	// A path with no asset gives a blank placeholder, as missing art does.
	public static T Load<T>(string path) where T : Object, new() {
		if (!assets.TryGetValue(path, out var asset)) Add(path, asset = new T { name = path });
		return (T)asset;
	}
}

public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow, W, A, S, D }

// The keyboard, the pads and the input manager's buttons and axes: what the example holds down this frame.
public static class Input {
	static Dictionary<string, float> now = new(), before = new();

	// Words such as "UpArrow", "PauseKeyboard", "pad1.A" or "HorizontalK1=-1".
	public static void Hold(IEnumerable<string> words) {
		now = new();
		foreach (var w in words) {
			var parts = w.Split('=');
			now[parts[0]] = parts.Length > 1 ? float.Parse(parts[1], CultureInfo.InvariantCulture) : 1;
		}
	}

	internal static void EndFrame() => before = new(now);
	internal static bool Held(string name) => now.ContainsKey(name);
	static bool Down(string name) => Held(name) && !before.ContainsKey(name);

	public static bool GetKey(KeyCode key) => Held(key.ToString());
	public static bool GetKeyDown(KeyCode key) => Down(key.ToString());
	public static bool GetButtonDown(string button) => Down(button);
	public static float GetAxis(string axis) => now.GetValueOrDefault(axis);
}
