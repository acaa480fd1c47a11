// Stand-in for the ad service (UnityEngine.Advertisements): no ad is fetched or shown; Show
// reports the ad as watched to its caller.
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Show(Action onFinished)
		{
			Debug.Log("Ad shown");
			onFinished();
		}
	}
}
