// Stand-in for the engine's PlayerPrefs, SceneManager and WWW. PlayerPrefs are kept as JSON in the file
// that PLAYERPREFS_PATH names (by default PlayerPrefs.json in the working folder). A scene is built by
// the builder that the host registers. WWW makes a real HTTP GET at the scheme and host that WWW_HOST
// gives (e.g. http://127.0.0.1:8000), keeping the path of the URL asked for; without WWW_HOST it fails.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine {

public static class PlayerPrefs {
	class Store {
		public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int> ();
		public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float> ();
		public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string> ();
	}

	static Store store;
	static string Path { get { return Environment.GetEnvironmentVariable ("PLAYERPREFS_PATH") ?? "PlayerPrefs.json"; } }
	static Store S { get { return store ??= File.Exists (Path) ? JsonSerializer.Deserialize<Store> (File.ReadAllText (Path)) : new Store (); } }

	public static int GetInt (string key) { S.ints.TryGetValue (key, out int v); return v; }
	public static float GetFloat (string key) { S.floats.TryGetValue (key, out float v); return v; }
	/// <summary>As in the engine, a missing key gives the default value, by default "".</summary>
	public static string GetString (string key, string defaultValue = "") { return S.strings.TryGetValue (key, out string v) ? v : defaultValue; }
	public static void SetInt (string key, int value) { S.ints [key] = value; }
	public static void SetFloat (string key, float value) { S.floats [key] = value; }
	public static void SetString (string key, string value) { S.strings [key] = value; }
	public static bool HasKey (string key) { return S.ints.ContainsKey (key) || S.floats.ContainsKey (key) || S.strings.ContainsKey (key); }
	public static void DeleteKey (string key) { S.ints.Remove (key); S.floats.Remove (key); S.strings.Remove (key); }
	public static void DeleteAll () { store = new Store (); }
	public static void Save () { File.WriteAllText (Path, JsonSerializer.Serialize (S, new JsonSerializerOptions { WriteIndented = true })); }
}

public class WWW : IDisposable {
	static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds (10) };
	string url;
	bool done;
	public string text, error;

	public WWW (string url) { this.url = url; }

	/// <summary>The shared client holds the connection, so there is nothing of this download to release.</summary>
	public void Dispose () { }

	/// <summary>
	/// Downloads once; a coroutine that yields this resumes after it.
	/// </summary>
	internal void Wait () {
		if (done)
			return;
		done = true;
		string host = Environment.GetEnvironmentVariable ("WWW_HOST");
		try {
			if (string.IsNullOrEmpty (host))
				throw new HttpRequestException ("no server here for " + url + " (WWW_HOST is not set)");
			text = client.GetStringAsync (host.TrimEnd ('/') + new Uri (url).PathAndQuery).GetAwaiter ().GetResult ();
		} catch (Exception e) {
			error = e.Message;
		}
	}
}
}

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Single, Additive }

	public struct Scene {
		public int buildIndex;

		public GameObject[] GetRootGameObjects () { return Engine.objects.FindAll (g => g.transform.parent is null).ToArray (); }
	}

	public static class SceneManager {
		/// <summary>Builds scene N in code; the host registers it.</summary>
		public static Action<int> sceneBuilder;
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		static int active = -1;

		public static Scene GetActiveScene () { return new Scene { buildIndex = active }; }

		/// <summary>As in the engine, the scene changes at the start of the next frame.</summary>
		public static void LoadScene (int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }

		internal static void Load (int index) {
			foreach (GameObject g in Engine.objects.ToArray ())
				if (g.transform.parent is null && !g.kept)
					Object.Destroy (g);
			active = index;
			Engine.loading = true;
			try {
				sceneBuilder (index);
			} finally {
				Engine.loading = false;
			}
			foreach (GameObject g in GetActiveScene ().GetRootGameObjects ())
				Engine.Awaken (g);
			sceneLoaded?.Invoke (GetActiveScene (), LoadSceneMode.Single);
		}

		internal static void Clear () {
			sceneLoaded = null;
			active = -1;
		}
	}
}
