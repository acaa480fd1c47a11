/*
 * Runs one scene of the example program as a child dotnet process, writes a script to its standard
 * input and returns everything it printed. Each run gets the data folder it is given or a new
 * temporary one, passed as PERSISTENT_DATA_PATH, and the tests are set to run one at a time.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays a scene in a fresh example host with its own PERSISTENT_DATA_PATH.</summary>
static class Host
{
	public static string NewDir(string prefs = null)
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		if (prefs != null)
			File.WriteAllText(Path.Combine(dir, "PlayerPrefs.json"), prefs);
		return dir;
	}

	public static string Run(string scene, string script, string dir = null)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll") + " " + scene)
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		start.Environment["PERSISTENT_DATA_PATH"] = dir ?? NewDir();
		using (Process p = Process.Start(start))
		{
			p.StandardInput.Write(script);
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			// Any error: line in the output fails the calling test.
			Assert.DoesNotContain("error:", output);
			return output;
		}
	}

	public static string Prefs(string dir)
	{
		return File.ReadAllText(Path.Combine(dir, "PlayerPrefs.json"));
	}

	/// <summary>Each fragment must appear after the one before it.</summary>
	public static void InOrder(string output, params string[] fragments)
	{
		int at = 0;
		foreach (string fragment in fragments)
		{
			int found = output.IndexOf(fragment, at, StringComparison.Ordinal);
			Assert.True(found >= 0, "missing in order: " + fragment + "\n--- output from there:\n" + output.Substring(at));
			// The search resumes past this match, so a fragment listed twice must occur twice.
			at = found + fragment.Length;
		}
	}
}
