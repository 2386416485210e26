// Stand-in for the engine's value types, plain components and static services that src/ calls
// (Vector2, Vector3, Quaternion, Color, Sprite, Collider, Rigidbody, Animator, ParticleSystem,
// MeshRenderer, Physics, Random, Mathf, Time, Debug, Application, HeaderAttribute, UI Text and Image):
// plain state, with no physics and no renderer.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;
	public Vector2 (float x, float y) { this.x = x; this.y = y; }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
	public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
}

/// <summary>
/// A rotation kept as its Euler angles, each within 0 to 360 degrees.
/// </summary>
public struct Quaternion {
	public Vector3 eulerAngles;
	public static Quaternion identity { get { return new Quaternion (); } }
	static float Wrap (float a) { return a - 360 * (float)Math.Floor (a / 360); }
	public static Quaternion Euler (float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3 (Wrap (x), Wrap (y), Wrap (z)) }; }
}

public struct Color {
	public float r, g, b, a;
	public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color white { get { return new Color (1, 1, 1); } }
	public static Color red { get { return new Color (1, 0, 0); } }
	public static Color grey { get { return new Color (0.5f, 0.5f, 0.5f); } }
}

/// <summary>
/// Art is blank here: a sprite is only its name.
/// </summary>
public class Sprite : Object {
	public Sprite (string name) { this.name = name; }
}

public class HeaderAttribute : Attribute {
	public HeaderAttribute (string header) { }
}

public class Collider : Component { }

public class Rigidbody : Component {
	public Vector3 velocity;
}

public class Animator : Behaviour {
	internal List<string> triggers = new List<string> ();
	public void SetTrigger (string name) { triggers.Add (name); }
}

public class ParticleSystem : Component {
	public bool isPlaying { get; private set; }
	public void Play () { isPlaying = true; }
	public void Stop () { isPlaying = false; }
}

public class Renderer : Component {
	public bool enabled = true;
}

public class MeshRenderer : Renderer { }

/// <summary>
/// No collisions happen here (the host calls the triggers); ignored pairs are only remembered.
/// </summary>
public static class Physics {
	static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)> ();
	public static void IgnoreCollision (Collider a, Collider b) { ignored.Add ((a, b)); ignored.Add ((b, a)); }
	public static bool GetIgnoreCollision (Collider a, Collider b) { return ignored.Contains ((a, b)); }
}

public static class Random {
	static System.Random random = new System.Random ();
	/// <summary>The maximum is excluded.</summary>
	public static int Range (int min, int max) { return max > min ? random.Next (min, max) : min; }
	/// <summary>The maximum is included.</summary>
	public static float Range (float min, float max) { return min + (max - min) * (random.Next (0x1000001) / (float)0x1000000); }
}

public static class Mathf {
	public static float Round (float f) { return (float)Math.Round (f); }
	public static float Pow (float f, float p) { return (float)Math.Pow (f, p); }
}

public static class Time {
	/// <summary>The loop's own clock stands for the real one; no other app takes the foreground here.</summary>
	public static float realtimeSinceStartup { get { return (float)Engine.clock; } }
}

public static class Debug {
	public static void Log (object message) { Console.WriteLine (message); }
	/// <summary>Prints the exception and the first place of its trace outside the framework.</summary>
	public static void LogException (Exception e) {
		string where = (e.StackTrace ?? "").Split ('\n').Select (l => l.Trim ()).FirstOrDefault (l => !l.StartsWith ("at System.")) ?? "";
		Console.WriteLine (e.GetType ().Name + ": " + e.Message + " " + where);
	}
}

public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer }

public static class Application {
	public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
	/// <summary>There is no browser here: the address is printed.</summary>
	public static void OpenURL (string url) { Console.WriteLine ("OpenURL " + url); }
}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
		public Color color = Color.white;
	}
}
