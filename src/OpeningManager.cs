/*
 * Drives startup. It creates the UserData object once per run, plays a logo and then a timed
 * opening story on the first launch, and otherwise skips straight to loading. Skipping, the escape
 * key and the end of the story all go through SkipOpenning to LodingStart, which stops the story
 * and hands over to the title screen. The static flags survive scene reloads. Because of this, the
 * UserData object is created once, and the 5-second loading screen appears only the first time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class OpeningManager : MonoBehaviour 
{
	public GameObject userData;
	public GameObject openingSystem;
	public MainTitleManager titleSystem;
	public GameObject playGroundLogo;
	public MediaPlayerCtrl scrMedia;
	public AudioClip[] openingSounds;
	public ConnectStory _connectStory;
	public GameObject openingUI;
	public GameObject openingVideoPanel;
	public GameObject loding;
	public static bool isLogo = true;
	private bool isBackButton;
	private static bool OnUserData = true;
	private static bool isloding = true;

	void Start () 
	{
		if(OnUserData)
		{
			GameObject userDataObj = (GameObject)Instantiate (userData);
			userDataObj.name = "UserData";
			OnUserData = false;
		}

		// Clearing isOpening means a later Start takes the skip path.
		if (isLogo && UserData.Instance.isOpening) 
		{
			// The logo appears at 0.5 s, the story starts at 4.5 s, and its coroutine waits a
			// further 0.5 s.
			Invoke ("playGroundLogoStart", 0.5f);
			UserData.Instance.isOpening = false;
		}
		else
		{
			Invoke ("SkipOpenning", 0.3f);
		}
	}

	void Update () 
	{
		if (isBackButton) 
		{
			if (Input.GetKey ("escape"))
			{
				// Escape only skips after OpeningStory has set isBackButton, and only while the
				// opening system is active.
				if (openingSystem.activeSelf)
				{
					SkipOpenning();
				}
			}
		}
	}
		
	void playGroundLogoStart()
	{
		playGroundLogo.SetActive (true);
		Invoke ("OpeningStoryStart", 4f);
	}

	void LodingStart()
	{
		// Loading starts once: neither the back key nor the opening story starts the title again.
		isBackButton = false;
		// Stops OpeningStory so its own final SkipOpenning call cannot run a second time.
		StopAllCoroutines ();
		NewSoundMgr.instance.PlayBgm (null);
		NewSoundMgr.instance.PlaySingle (null);
		NewSoundMgr.instance.PlayBgm (openingSounds[4]);
		// The first load shows the loading object for 5 s. Later loads call TitleStart
		// immediately.
		if (isloding) 
		{
			isloding = false;
			loding.SetActive (true);
			Invoke ("TitleStart", 5.0f);
		} 
		else 
		{
			TitleStart ();
		}
	}

	void OpeningStoryStart()
	{
		if(isLogo)
		{
			isLogo = false;
			playGroundLogo.SetActive (false);
		}
			
		StartCoroutine (OpeningStory()); 
	}

	void OpeningVideoStart()
	{
		scrMedia.Play ();
	}
			
	void TitleStart()
	{
		openingSystem.SetActive(false);
		// Hides the opening and passes the saved start type to the title manager.
		titleSystem.TitleStartType(UserData.GetTitleStartType());
		loding.SetActive (false);
	}

	public void SkipOpenning()
	{
		LodingStart ();
		Debug.Log ("로딩 테스트");
	}

	IEnumerator OpeningStory()
	{
		yield return new WaitForSeconds (0.5f);
		NewSoundMgr.instance.PlayBgm (openingSounds[0]);
		_connectStory.OpenningStart = true;
		openingUI.SetActive(true);
		openingVideoPanel.SetActive(true);
		Invoke ("OpeningVideoStart", 1f);
		isBackButton = true;
		// The waits after this add up to 21+6+6+20+6.8+11+9 = 79.8 s, so the story skips itself
		// about 80.3 s after it starts. openingSounds[3] plays six times along the way.
		yield return new WaitForSeconds (21f);

		NewSoundMgr.instance.PlaySingle (openingSounds[3]);
		yield return new WaitForSeconds (6f);

		NewSoundMgr.instance.PlaySingle (openingSounds[3]);
		yield return new WaitForSeconds (6f);

		NewSoundMgr.instance.PlaySingle (openingSounds[3]);
		yield return new WaitForSeconds (20f);

		NewSoundMgr.instance.PlaySingle (openingSounds[3]);
		yield return new WaitForSeconds (6.8f);

		NewSoundMgr.instance.PlaySingle (openingSounds[3]);
		yield return new WaitForSeconds (11f);

		NewSoundMgr.instance.PlaySingle (openingSounds[3]);
		yield return new WaitForSeconds (9f);

		SkipOpenning();
	}
}
