using UnityEngine;
using UnityEngine.Advertisements;

public class StageButtonManager : MonoBehaviour
{
	public MainTitleManager mainTitleMgr;

	/// <summary>
	/// The ads panel's start: an ad plays, then the stage loads.
	/// </summary>
	public void AdsPanelStageStart()
	{
		Advertisement.Show(() =>
		{
			mainTitleMgr.adsPanel.SetActive(false);
			mainTitleMgr.StartCoroutine(mainTitleMgr.InGameSceneSetActive(true));
		});
	}
}
