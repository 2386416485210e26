using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Shared set-up: each test starts with no objects, no saved keys and no server, and loads its scenes
/// through the host's builders and commands, as a player's session does.
/// </summary>
public abstract class GameTest {

	protected GameTest () {
		Environment.SetEnvironmentVariable ("PLAYERPREFS_PATH", Path.Combine (Path.GetTempPath (), "game-tests-prefs.json"));
		Environment.SetEnvironmentVariable ("WWW_HOST", null);
		Engine.Reset ();
		PlayerPrefs.DeleteAll ();
		LevelProperties.levelSetting = null;
		AdWatchLimit.adWatched = 0;
		UnityEngine.Purchasing.UnityPurchasing.pays = false;
		typeof(Purchaser).GetField ("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
		Scenes.Register ();
	}

	/// <summary>A host command, then the frame that the host runs after it.</summary>
	protected static void Run (string command) {
		Program.Run (command);
		Engine.Frame ();
	}

	protected static void Load (int scene) {
		Run ("scene " + scene);
		Engine.Frame ();
	}

	/// <summary>Any object of the scene by name, shown or hidden.</summary>
	protected static GameObject Obj (string name) {
		return Engine.objects.Find (g => g.name == name);
	}

	protected static T Get<T> (string name) {
		return Obj (name).GetComponent<T> ();
	}

	protected static bool Shown (string name) {
		return GameObject.Find (name) != null;
	}

	protected static int Count (string name) {
		return Engine.objects.Count (g => g.name == name);
	}

	/// <summary>What the game prints while the action runs.</summary>
	protected static string Printed (Action action) {
		TextWriter console = Console.Out;
		var output = new StringWriter ();
		Console.SetOut (output);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	/// <summary>Serves stubs/www, as the README's python server does, and points WWW_HOST at it.</summary>
	protected static HttpListener Serve () {
		string root = AppContext.BaseDirectory;
		while (!Directory.Exists (Path.Combine (root, "stubs", "www")))
			root = Path.GetDirectoryName (root);
		var tcp = new TcpListener (IPAddress.Loopback, 0);
		tcp.Start ();
		string host = "http://127.0.0.1:" + ((IPEndPoint)tcp.LocalEndpoint).Port;
		tcp.Stop ();
		var http = new HttpListener ();
		http.Prefixes.Add (host + "/");
		http.Start ();
		new Thread (() => {
			while (http.IsListening) {
				try {
					HttpListenerContext c = http.GetContext ();
					string file = Path.Combine (root, "stubs", "www", Uri.UnescapeDataString (c.Request.Url.AbsolutePath).TrimStart ('/'));
					c.Response.StatusCode = File.Exists (file) ? 200 : 404;
					if (File.Exists (file))
						c.Response.OutputStream.Write (File.ReadAllBytes (file));
					c.Response.Close ();
				} catch (Exception) {
				}
			}
		}) { IsBackground = true }.Start ();
		Environment.SetEnvironmentVariable ("WWW_HOST", host);
		return http;
	}
}
