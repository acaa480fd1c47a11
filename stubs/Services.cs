// Stand-in for the Unity engine's services (UnityEngine): Application, Input fed by the host,
// PlayerPrefs kept in a JSON file, JsonUtility, audio, Animator, Rigidbody and Collider.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>Switched by the host's "net on|off".</summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static string persistentDataPath
		{
			// Read from the PERSISTENT_DATA_PATH environment variable, else the working directory;
			// Unity instead gives a fixed folder per application.
			get { return Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Directory.GetCurrentDirectory(); }
		}

		/// <summary>
		/// Only prints the address, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

		public static AsyncOperation LoadLevelAsync(string name) { return new AsyncOperation(name); }
	}

	public static class Input
	{
		static bool held, wasHeld;
		static string key;
		public static Vector3 mousePosition;

		/// <summary>The host sets the state of the next frame.</summary>
		public static void Feed(bool mouseHeld, Vector3 position, string keyName)
		{
			wasHeld = held;
			held = mouseHeld;
			mousePosition = position;
			key = keyName;
		}

		/// <summary>
		/// Only button 0 is fed by the host, so any other button reads false here, unlike Unity.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
		public static bool GetKey(string name) { return key == name; }
	}

	/// <summary>Kept in PlayerPrefs.json in Application.persistentDataPath: numbers are ints, the rest strings.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, object> Data
		{
			get
			{
				if (data == null)
				{
					data = new Dictionary<string, object>();
					if (File.Exists(FilePath))
						foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)))
							data[pair.Key] = pair.Value.ValueKind == JsonValueKind.Number ? (object)pair.Value.GetInt32() : pair.Value.GetString();
				}
				return data;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return Data.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object value;
			return Data.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetInt(string key, int value) { Data[key] = value; }
		public static void SetString(string key, string value) { Data[key] = value; }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Data, new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
		}
	}

	/// <summary>Public fields only, as Unity's serializer.</summary>
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute, isPlaying;
		/// <summary>
		/// Only marks the source as playing when it has a clip; no sound is made, unlike Unity.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, int> integers = new Dictionary<string, int>();
		public string state, trigger;
		public void SetInteger(string name, int value) { integers[name] = value; }
		public void SetTrigger(string name) { trigger = name; }
		public void Play(string stateName) { state = stateName; }
		public void Stop() { state = null; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collider : Component { }
}
