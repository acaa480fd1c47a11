// Stand-in for the sign-in and achievements service behind Unity's Social API (UnityEngine):
// sign-in succeeds whenever the network is reachable; unlocks are kept for this run.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Social
	{
		static readonly List<string> unlocked = new List<string>();
		public static readonly LocalUser localUser = new LocalUser();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			bool success = localUser.authenticated;
			if (success && progress >= 100.0 && !unlocked.Contains(achievementID))
				unlocked.Add(achievementID);
			callback(success);
		}

		public static void ShowAchievementsUI()
		{
			Debug.Log(localUser.authenticated ? "Achievements: " + string.Join(", ", unlocked) : "Achievements: not signed in");
		}
	}

	public class LocalUser
	{
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = Application.internetReachability != NetworkReachability.NotReachable;
			callback(authenticated);
		}
	}
}
