// The engine's part for the game's scripts: it builds the scenes (Scenes.cs), runs frames and takes
// typed commands from standard input, one a line; after each command one frame runs.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program {

	static void Main () {
		Scenes.Register ();
		SceneManager.LoadScene (0);
		Engine.Frame ();
		string line;
		while ((line = Console.ReadLine ()) != null && Run (line))
			Engine.Frame ();
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Runs one command; false when it is quit.
	/// </summary>
	public static bool Run (string line) {
		string[] a = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (a.Length == 0 ? "" : a [0]) {
			case "":
				break;
			case "quit":
				return false;
			case "scene":
				int scene = int.Parse (a [1]);
				if (Scenes.Built.Contains (scene))
					SceneManager.LoadScene (scene);
				else
					Console.WriteLine ("no scene " + a [1] + "; the scenes are " + string.Join (", ", Scenes.Built));
				break;
			case "enter":
			case "exit":
				GameObject who = a.Length > 2 ? Find (a [2]) : GameObject.FindWithTag ("Player");
				Find (a [1])?.SendMessage (a [0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", who?.GetComponent<Collider> ());
				break;
			case "click":
				Engine.StartAwoken ();
				GameObject g = Find (a [1]);
				if (g != null)
					Click (g, a [2], a.Length > 3 ? int.Parse (a [3]) : 0);
				break;
			case "wait":
				for (int i = (int)Math.Round (double.Parse (a [1]) / Engine.deltaTime); i > 0; i--)
					Engine.Frame ();
				break;
			case "fire":
				GameObject target = Find (a [3]);
				if (target != null)
					Fire (int.Parse (a [1]), int.Parse (a [2]), target);
				break;
			case "show":
				foreach (GameObject root in SceneManager.GetActiveScene ().GetRootGameObjects ())
					Show (root.transform, "");
				break;
			default:
				Console.WriteLine ("unknown command " + a [0] + "; the commands are scene, enter, exit, click, wait, fire, show, quit");
				break;
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentOutOfRangeException) {
			Console.WriteLine ("cannot read: " + line);
		}
		return true;
	}

	static GameObject Find (string name) {
		GameObject g = GameObject.Find (name);
		if (g == null)
			Console.WriteLine ("no active object " + name);
		return g;
	}

	/// <summary>
	/// As a button does: calls the public method of the first of the object's components that has it,
	/// with the int argument where it takes one.
	/// </summary>
	static void Click (GameObject g, string method, int argument) {
		foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour> ()) {
			MethodInfo m = b.GetType ().GetMethods ().FirstOrDefault (x => x.Name == method && x.DeclaringType == b.GetType ());
			if (m != null) {
				try {
					m.Invoke (b, m.GetParameters ().Length == 1 ? new object[] { argument } : null);
				} catch (TargetInvocationException e) {
					Debug.LogException (e.InnerException);
				}
				return;
			}
		}
		Console.WriteLine ("no method " + method + " on " + g.name);
	}

	/// <summary>
	/// Character n's loadout l, cast at the target as a caster would: its projectile meets the
	/// target's collider.
	/// </summary>
	public static GameObject Fire (int n, int l, GameObject target) {
		var db = (Projectile_DB)Object.FindObjectOfType (typeof(Projectile_DB));
		Projectile_DB.projectileProperties projectile = db.projectile (n) [l];
		GameObject cast = Object.Instantiate (projectile.ProjectileObj, target.transform.position, Quaternion.identity);
		cast.tag = n == 0 ? "PlayerProjectile" : "EnemyProjectile";
		cast.GetComponent<ProjectileProperty> ().initProjectile (projectile, db.impact (n) [l]);
		cast.SendMessage ("OnTriggerEnter", target.GetComponent<Collider> ());
		return cast;
	}

	static void Show (Transform t, string indent) {
		if (!t.gameObject.activeSelf)
			return;
		Text text = t.GetComponent<Text> ();
		Console.WriteLine (indent + t.gameObject.name + (text ? " \"" + text.text.Replace ("\n", "\\n") + "\"" : ""));
		foreach (Transform child in t)
			Show (child, indent + "  ");
	}
}
