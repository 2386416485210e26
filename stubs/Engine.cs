// Stand-in for the engine's object model and frame loop (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform, coroutines): plain state, no renderer and no physics. The host
// and the tests drive the loop through Engine.Frame; a scene is built in code by the builder that the
// host registers with SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

public class Object {
	public string name;
	internal bool destroyed;

	static bool Alive (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }
	// As in the engine, a destroyed object is false and == null.
	public static implicit operator bool (Object o) { return Alive (o); }
	public static bool operator == (Object a, Object b) { return Alive (a) || Alive (b) ? ReferenceEquals (a, b) : true; }
	public static bool operator != (Object a, Object b) { return !(a == b); }
	public override bool Equals (object o) { return ReferenceEquals (this, o); }
	public override int GetHashCode () { return base.GetHashCode (); }

	/// <summary>
	/// Copies a GameObject with its children and components; public fields are copied, and those
	/// that point into the original point into the copy.
	/// </summary>
	public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
		var map = new Dictionary<Object, Object> ();
		// Only a GameObject can be copied in this stub: passing a component fails this cast,
		// whereas Unity's Instantiate copies the component's whole GameObject and returns the
		// copied component.
		GameObject clone = Copy ((GameObject)(Object)original, null, map);
		clone.name += "(Clone)";
		clone.transform.position = position;
		clone.transform.rotation = rotation;
		foreach (var pair in map)
			if (pair.Key is Component && !(pair.Key is Transform))
				foreach (FieldInfo f in pair.Key.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance))
					if (f.DeclaringType != typeof(Object) && f.DeclaringType != typeof(Component)) {
						// Only public fields are carried over; Unity's copy also brings private
						// fields marked [SerializeField].
						object value = f.GetValue (pair.Key);
						if (value is Object o && map.ContainsKey (o))
							value = map [o];
						f.SetValue (pair.Value, value);
					}
		Engine.Awaken (clone);
		return (T)(Object)clone;
	}

	static GameObject Copy (GameObject original, Transform parent, Dictionary<Object, Object> map) {
		var clone = new GameObject (original.name) { tag = original.tag, active = original.active };
		clone.transform.SetParent (parent);
		clone.transform.position = original.transform.position;
		clone.transform.rotation = original.transform.rotation;
		map [original] = clone;
		map [original.transform] = clone.transform;
		foreach (Component c in original.components)
			if (!(c is Transform))
				map [c] = clone.Attach ((Component)Activator.CreateInstance (c.GetType ()));
		foreach (Transform child in original.transform)
			Copy (child.gameObject, clone.transform, map);
		return clone;
	}

	/// <summary>
	/// Removal happens at once and no OnDestroy is called, whereas Unity defers destruction until
	/// after the current Update loop and calls OnDestroy.
	/// </summary>
	public static void Destroy (Object o) {
		if (!o)
			return;
		if (o is GameObject g) {
			g.transform.SetParent (null);
			Engine.Remove (g);
		} else {
			((Component)o).gameObject.components.Remove ((Component)o);
			o.destroyed = true;
		}
	}

	public static void Destroy (Object o, float t) { Engine.Later (t, () => Destroy (o)); }

	public static void DontDestroyOnLoad (Object target) {
		((target as Component)?.gameObject ?? (GameObject)target).kept = true;
	}

	static IEnumerable<Component> Active (Type type) {
		return Engine.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).Where (type.IsInstanceOfType);
	}

	public static Object FindObjectOfType (Type type) { return Active (type).FirstOrDefault (); }

	/// <summary>
	/// The array is of the asked type, so that "as Purchaser[]" works as in the engine.
	/// </summary>
	public static Object[] FindObjectsOfType (Type type) {
		Component[] found = Active (type).ToArray ();
		Array result = Array.CreateInstance (type, found.Length);
		Array.Copy (found, result, found.Length);
		return (Object[])result;
	}
}

public class GameObject : Object {
	public string tag = "Untagged";
	public Transform transform;
	internal bool active = true, kept;
	internal List<Component> components = new List<Component> ();

	public GameObject (string name) {
		this.name = name;
		// Every object gets a RectTransform, so that UI code finds one where it asks for it.
		transform = (Transform)Attach (new RectTransform ());
		Engine.objects.Add (this);
	}

	public GameObject gameObject { get { return this; } }
	public bool activeSelf { get { return active; } }
	public bool activeInHierarchy { get { return !destroyed && active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

	public void SetActive (bool value) {
		active = value;
		Engine.Awaken (this);
	}

	internal Component Attach (Component c) {
		c.gameObject = this;
		components.Add (c);
		return c;
	}

	public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
	public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }

	public T GetComponentInChildren<T> () {
		if (!activeInHierarchy)
			return default(T);
		T found = GetComponent<T> ();
		foreach (Transform child in transform)
			if (found == null)
				found = child.gameObject.GetComponentInChildren<T> ();
		return found;
	}

	/// <summary>
	/// As the engine's scene loading does, unset public fields of List and [Serializable] class types
	/// get new empty values.
	/// </summary>
	public T AddComponent<T> () where T : Component, new () {
		T c = (T)Attach (new T ());
		Engine.Fill (c);
		Engine.Awaken (this);
		return c;
	}

	/// <summary>
	/// A message that no behaviour takes passes silently here; Unity's SendMessage by default logs
	/// an error when there is no receiver.
	/// </summary>
	public void SendMessage (string methodName, object value) {
		foreach (MonoBehaviour b in GetComponents<MonoBehaviour> ())
			Engine.Call (b, methodName, value);
	}

	/// <summary>
	/// Only an exact name matches here; Unity's Find also takes a path of names split by '/'.
	/// </summary>
	public static GameObject Find (string name) { return Engine.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy); }
	/// <summary>
	/// A tag that is not defined gives null here, where Unity throws.
	/// </summary>
	public static GameObject FindWithTag (string tag) { return Engine.objects.FirstOrDefault (g => g.tag == tag && g.activeInHierarchy); }
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform { get { return gameObject.transform; } }
	public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
	public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	public T GetComponentInChildren<T> () { return gameObject.GetComponentInChildren<T> (); }
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool awoken, started;

	public Coroutine StartCoroutine (IEnumerator routine) { return Engine.Start (this, routine, null); }
	public Coroutine StartCoroutine (string methodName) { return Engine.Start (this, (IEnumerator)Engine.Call (this, methodName, null), methodName); }
	public void StopCoroutine (string methodName) { Engine.routines.RemoveAll (r => r.owner == this && r.name == methodName); }
	public static void print (object message) { Debug.Log (message); }
}

public class Coroutine {
	internal MonoBehaviour owner;
	internal IEnumerator routine;
	internal string name;
	internal double resumeAt;
	internal int frame;
}

public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds (float seconds) { this.seconds = seconds; }
}

public class Transform : Component, IEnumerable {
	/// <summary>
	/// Position and rotation are kept in world terms alone, so moving a parent leaves its children
	/// in place, unlike Unity.
	/// </summary>
	public Vector3 position;
	public Quaternion rotation;
	Transform parentTransform;
	List<Transform> children = new List<Transform> ();

	/// <summary>
	/// This is the world rotation, not the rotation relative to the parent as in Unity.
	/// </summary>
	public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
	public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value.x, value.y, value.z); } }

	public Vector3 forward {
		get {
			double x = rotation.eulerAngles.x * Math.PI / 180, y = rotation.eulerAngles.y * Math.PI / 180;
			return new Vector3 ((float)(Math.Sin (y) * Math.Cos (x)), (float)-Math.Sin (x), (float)(Math.Cos (y) * Math.Cos (x)));
		}
	}

	/// <summary>
	/// Angles are added axis by axis, while Unity turns about the object's own axes; the two can
	/// differ once more than one axis is turned.
	/// </summary>
	public void Rotate (Vector3 eulers) { eulerAngles += eulers; }

	public Transform parent { get { return parentTransform; } }

	public void SetParent (Transform p) {
		parentTransform?.children.Remove (this);
		parentTransform = p;
		p?.children.Add (this);
	}

	public int childCount { get { return children.Count; } }
	public Transform GetChild (int index) { return children [index]; }
	public Transform FindChild (string n) { return children.FirstOrDefault (c => c.gameObject.name == n); }
	public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }
}

public class RectTransform : Transform {
	public Vector2 sizeDelta;
}

/// <summary>
/// The frame loop: Start before a behaviour's first frame, FixedUpdate and Update each frame, then
/// coroutines and timers on the loop's own clock. An exception in a script callback is printed and
/// the frame goes on.
/// </summary>
public static class Engine {
	public const float deltaTime = 0.02f;
	internal static List<GameObject> objects = new List<GameObject> ();
	internal static List<Coroutine> routines = new List<Coroutine> ();
	static List<KeyValuePair<double, Action>> timers = new List<KeyValuePair<double, Action>> ();
	static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
	internal static double clock;
	internal static bool loading;
	internal static int pendingScene = -1;
	static int frame;

	public static void Frame () {
		if (pendingScene >= 0) {
			int index = pendingScene;
			pendingScene = -1;
			SceneManager.Load (index);
		}
		frame++;
		StartAwoken ();
		// FixedUpdate runs exactly once per frame here, while Unity runs it zero or more times per
		// frame by its fixed timestep.
		foreach (MonoBehaviour b in Running ())
			if (b.started)
				Call (b, "FixedUpdate", null);
		clock += deltaTime;
		foreach (MonoBehaviour b in Running ())
			if (b.started)
				Call (b, "Update", null);
		foreach (Coroutine c in routines.ToArray ()) {
			if (!c.owner || !c.owner.gameObject.activeInHierarchy)
				routines.Remove (c);
			else if (routines.Contains (c) && c.frame < frame && clock >= c.resumeAt - 1e-6) {
				(c.routine.Current as WWW)?.Wait ();
				Step (c);
			}
		}
		foreach (var timer in timers.Where (t => clock >= t.Key - 1e-6).ToArray ()) {
			timers.Remove (timer);
			try {
				timer.Value ();
			} catch (Exception e) {
				Debug.LogException (e);
			}
		}
	}

	/// <summary>
	/// Start for each behaviour awoken since; as in the engine, a click in the next frame comes after it.
	/// </summary>
	public static void StartAwoken () {
		foreach (MonoBehaviour b in Running ())
			if (b.awoken && !b.started) {
				b.started = true;
				if (Call (b, "Start", null) is IEnumerator routine)
					Start (b, routine, "Start");
			}
	}

	/// <summary>
	/// Ends every object, those kept across loads too, so that a test starts afresh.
	/// </summary>
	public static void Reset () {
		foreach (GameObject g in objects.ToArray ())
			Remove (g);
		routines.Clear ();
		timers.Clear ();
		pendingScene = -1;
		SceneManager.Clear ();
	}

	static IEnumerable<MonoBehaviour> Running () {
		return objects.ToArray ().SelectMany (g => g.GetComponents<MonoBehaviour> ()).Where (b => b.enabled && b.gameObject.activeInHierarchy);
	}

	internal static void Later (double seconds, Action action) { timers.Add (new KeyValuePair<double, Action> (clock + seconds, action)); }

	internal static void Awaken (GameObject g) {
		if (loading)
			return;
		foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour> ())
			if (!b.awoken && g.activeInHierarchy) {
				b.awoken = true;
				Call (b, "Awake", null);
			}
		foreach (Transform child in g.transform)
			if (child.gameObject.activeInHierarchy)
				Awaken (child.gameObject);
	}

	internal static void Remove (GameObject g) {
		g.destroyed = true;
		objects.Remove (g);
		foreach (Component c in g.components)
			c.destroyed = true;
		foreach (Transform child in g.transform)
			Remove (child.gameObject);
	}

	internal static void Fill (object o) {
		foreach (FieldInfo f in o.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			Type t = f.FieldType;
			bool list = t.IsGenericType && t.GetGenericTypeDefinition () == typeof(List<>);
			bool serializable = t.IsClass && t.IsDefined (typeof(SerializableAttribute), false) && !t.IsArray && t != typeof(string) && !typeof(Object).IsAssignableFrom (t);
			if (f.GetValue (o) == null && (list || serializable)) {
				object value = Activator.CreateInstance (t);
				Fill (value);
				f.SetValue (o, value);
			}
		}
	}

	internal static object Call (MonoBehaviour b, string name, object arg) {
		string key = b.GetType ().FullName + "." + name;
		if (!methods.TryGetValue (key, out MethodInfo m))
			methods [key] = m = b.GetType ().GetMethod (name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
		if (m == null || !b)
			return null;
		try {
			return m.Invoke (b, m.GetParameters ().Length == 0 ? null : new [] { arg });
		} catch (TargetInvocationException e) {
			Debug.LogException (e.InnerException);
			return null;
		}
	}

	internal static Coroutine Start (MonoBehaviour owner, IEnumerator routine, string name) {
		var c = new Coroutine { owner = owner, routine = routine, name = name };
		routines.Add (c);
		Step (c);
		return c;
	}

	static void Step (Coroutine c) {
		c.frame = frame;
		bool more;
		try {
			more = c.routine.MoveNext ();
		} catch (Exception e) {
			Debug.LogException (e);
			more = false;
		}
		if (!more) {
			routines.Remove (c);
			return;
		}
		c.resumeAt = clock + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
	}
}
}
