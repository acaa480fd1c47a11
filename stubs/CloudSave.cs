// Stand-in for the saved-games cloud service: one named record a file, kept as
// cloud-NAME.txt in Application.persistentDataPath; it refuses when nobody is signed in.
using System;
using System.IO;
using UnityEngine;

public static class CloudSave
{
	static string FilePath(string record) { return Path.Combine(Application.persistentDataPath, "cloud-" + record + ".txt"); }

	public static void Save(string record, string data, Action<bool> callback)
	{
		if (!Social.localUser.authenticated)
		{
			callback(false);
			return;
		}
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(FilePath(record), data);
		callback(true);
	}

	public static void Load(string record, Action<bool, string> callback)
	{
		if (!Social.localUser.authenticated || !File.Exists(FilePath(record)))
			callback(false, null);
		else
			callback(true, File.ReadAllText(FilePath(record)));
	}
}
