using UnityEngine;

/// <summary>
/// Achievements through the sign-in service.
/// </summary>
public class GoolePlayManager : MonoBehaviour
{
	public static void UnLock(string id)
	{
		Social.ReportProgress(id, 100.0, success => Debug.Log("UnLock " + id + (success ? " success" : " failed")));
	}

	public static void ShowActivet()
	{
		Social.ShowAchievementsUI();
	}
}
