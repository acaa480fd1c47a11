/*
 * Runs the chapter-select screen, which pages through four chapters with swipes or buttons and
 * lets the player unlock chapters by spending stars or through an in-app purchase. The current
 * chapter (1 to 4) is saved to UserData before ChapterCountSetActive runs. That coroutine reads it
 * back, hides the other chapters, waits, then shows the chosen chapter. If the chapter is not yet
 * bought, it dims the background and shows a lock. isButton blocks paging while the coroutine
 * waits. isSwipe stops one swipe from turning more than one page until the coroutine or
 * swipeOnDelay sets it again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ChapterManager : MonoBehaviour 
{
	private MainTitleManager mainTitleMgr;
	private ErrorPanelManager errorMgr;
	private CouponManager couponMgr;
	public GameObject chapterBackGround;
	private Animator ani_chapterBackGround;
	/// <summary>
	/// Ranges from 1 to 4. chapterObjects is indexed by chapter-1 and rockObjcets by chapter-2,
	/// since chapter 1 has no lock.
	/// </summary>
	public int nowChapterCount;
	public GameObject[] chapterObjects;
	public GameObject[] rockObjcets;
	/// <summary>
	/// Index 1 is hidden on chapter 1 and index 0 on chapter 4. Chapters 2 and 3 each turn one of
	/// them back on.
	/// </summary>
	public GameObject[] RightLeftButton;
	public AudioClip chapterPagingSound;
	public AnySwipe anySwipe;
	public GameObject storeUIPanel;
	public StageButtonManager[] stageStart;
	public GameObject adsPanel;
	public AudioClip[] sounds;

	/// <summary>
	/// False while ChapterCountSetActive is waiting, so RightButton and LeftButton ignore presses
	/// during a page turn.
	/// </summary>
	private bool isButton = true;
	public bool isSwipe = true;
	// Use this for initialization

	void Awake()
	{
		couponMgr = this.GetComponent<CouponManager>();
		mainTitleMgr = this.GetComponent<MainTitleManager> ();
		errorMgr = this.GetComponent<ErrorPanelManager> ();
		ani_chapterBackGround = chapterBackGround.GetComponent<Animator> ();
		anySwipe = this.GetComponent<AnySwipe> ();
	}

	void Update()
	{
		// Swipes are read only in the CHAPTER state, while swiping is allowed, and while the store
		// and ads panels are both hidden.
		if(mainTitleMgr.nowState == MainTitleState.CHAPTER) 
		{
			if (isSwipe) 
			{
				if(anySwipe.IsSwiped())
				{
					if(!storeUIPanel.activeSelf && !adsPanel.activeSelf)
					{
						// A rightward swipe pages back and is refused on chapter 1. A leftward
						// swipe pages forward and is refused on chapter 4. isSwipe is cleared
						// first so the same gesture cannot turn a second page.
						if(anySwipe.CheckForSwipe(Vector2.right) && nowChapterCount != 1)
						{
							isSwipe = false;
							LeftButton();
						}
						else if(anySwipe.CheckForSwipe(-Vector2.right) && nowChapterCount != 4)
						{
							isSwipe = false;
							RightButton();
						}
					}
				}
			}
		}
	}


	public void ShopUIPanelOn()
	{
		isSwipe = false;
		StartCoroutine (mainTitleMgr.ShopPanelSetActive (true));
		NewSoundMgr.instance.PlaySingle (sounds [0]);
	}

	/// <summary>
	/// Resets to chapter 1, saves it and shows it with no delay.
	/// </summary>
	public void Setting()
	{
		nowChapterCount = 1;
		UserData.SetNowChapter (1);
		StartCoroutine (ChapterCountSetActive (nowChapterCount, 0f));
	}

	/// <summary>
	/// Shows both arrow buttons and hides all three locks without changing which chapter object is
	/// visible.
	/// </summary>
	public void ChpterUIReseting()
	{
		RightLeftButton [0].SetActive (true);
		RightLeftButton [1].SetActive (true);

		rockObjcets [0].SetActive (false);
		rockObjcets [1].SetActive (false);
		rockObjcets [2].SetActive (false);
	}

	public void RightButton()
	{
		if (!isButton)
			return;
		
		nowChapterCount ++; 
		// Saved before the coroutine starts, because ChapterCountSetActive reloads nowChapterCount
		// from UserData.GetNowChapter.
		UserData.SetNowChapter (nowChapterCount);

		StartCoroutine (ChapterCountSetActive (nowChapterCount, 1f));
		// The animator's Now parameter is zero-based: chapter 3 sets it to 2.
		ani_chapterBackGround.SetInteger ("Now", nowChapterCount-1);
		NewSoundMgr.instance.PlaySingle (chapterPagingSound);
	}

	public void LeftButton()
	{
		if (!isButton)
			return;
		
		nowChapterCount --; 
		UserData.SetNowChapter (nowChapterCount);
		StartCoroutine (ChapterCountSetActive (nowChapterCount, 1f));
		ani_chapterBackGround.SetInteger ("Now", nowChapterCount - 1);
		NewSoundMgr.instance.PlaySingle (chapterPagingSound);
	}

	public IEnumerator ChapterCountSetActive(int chapter, float time)
	{
		// The stored value replaces the field, while the chapter argument picks the branch.
		nowChapterCount= UserData.GetNowChapter ();
		// Each branch hides the other chapters and locks, waits time seconds (1 when paging, 0
		// from Setting and purchases), then shows its chapter and sets isButton and isSwipe back
		// to true.
		if (chapter == 1) 
		{
			isButton = false;
			RightLeftButton [1].SetActive (false);
			chapterObjects [1].SetActive (false);
			chapterObjects [2].SetActive (false);
			chapterObjects [3].SetActive (false);
			rockObjcets [0].SetActive (false);
			rockObjcets [1].SetActive (false);
			rockObjcets [2].SetActive (false);

			yield return new WaitForSeconds (time);
			chapterObjects [0].SetActive (true);
			chapterBackGround.GetComponent<RawImage>().color = Color.white;
			isButton = true;
			isSwipe = true;
		} 
		else if (chapter == 2) 
		{
			// Only the chapter 2 branch resets coupon01_GetCount to 0.
			couponMgr.coupon01_GetCount = 0;
			isButton = false;
			RightLeftButton [1].SetActive (true);
			chapterObjects [0].SetActive (false);
			chapterObjects [2].SetActive (false);
			chapterObjects [3].SetActive (false);
			rockObjcets [1].SetActive (false);
			rockObjcets [2].SetActive (false);

			yield return new WaitForSeconds (time);
			chapterObjects [1].SetActive (true);
			chapterBackGround.GetComponent<RawImage>().color = Color.white;
			// Below the chapter number means locked. For example, a stored value of 2 on chapter 3
			// fails 2 < 3 at the check below, so the background gets alpha 0.2, StageButton is
			// hidden and rockObjcets[1] is shown.
			if (UserData.GetUserChapterBuyList () < 2) {
				// Vector4 converts implicitly to Color as (r, g, b, a).
				chapterBackGround.GetComponent<RawImage>().color =new Vector4(1f,1f,1f,0.2f);
				chapterObjects [1].transform.FindChild ("StageButton").gameObject.SetActive (false);
				rockObjcets [0].SetActive (true);
			} else {
				chapterObjects [1].transform.FindChild ("StageButton").gameObject.SetActive (true);
			}
			isButton = true;
			isSwipe = true;
		} 
		else if (chapter == 3) 
		{

			isButton = false;
			RightLeftButton [0].SetActive (true);
			chapterObjects [0].SetActive (false);
			chapterObjects [1].SetActive (false);
			chapterObjects [3].SetActive (false);
			rockObjcets [0].SetActive (false);
			rockObjcets [2].SetActive (false);

			yield return new WaitForSeconds (time);
			chapterObjects [2].SetActive (true);
			chapterBackGround.GetComponent<RawImage>().color = Color.white;
			if (UserData.GetUserChapterBuyList () < 3) {
				chapterBackGround.GetComponent<RawImage>().color =new Vector4(1f,1f,1f,0.2f);
				chapterObjects [2].transform.FindChild ("StageButton").gameObject.SetActive (false);
				rockObjcets [1].SetActive (true);
			} else {
				chapterObjects [2].transform.FindChild ("StageButton").gameObject.SetActive (true);
			}
			isButton = true;
			isSwipe = true;
		} 
		else if (chapter == 4) 
		{
			isButton = false;
			RightLeftButton [0].SetActive (false);
			chapterObjects [0].SetActive (false);
			chapterObjects [1].SetActive (false);
			chapterObjects [2].SetActive (false);
			rockObjcets [0].SetActive (false);
			rockObjcets [1].SetActive (false);
			yield return new WaitForSeconds (time);

			chapterObjects [3].SetActive (true);
			chapterBackGround.GetComponent<RawImage>().color = Color.white;
			if (UserData.GetUserChapterBuyList () < 4) {
				chapterBackGround.GetComponent<RawImage>().color =new Vector4(1f,1f,1f,0.2f);
				chapterObjects [3].transform.FindChild ("StageButton").gameObject.SetActive (false);
				rockObjcets [2].SetActive (true);
			} else {
				chapterObjects [3].transform.FindChild ("StageButton").gameObject.SetActive (true);
			}
			isButton = true;
			isSwipe = true;
		}
	}

	/// <summary>
	/// Enables the animator and plays the state "Ch" plus the chapter, for example "Ch3". Swiping
	/// is re-enabled 0.1 s later.
	/// </summary>
	public void PlayAnimate() {
		ani_chapterBackGround.enabled =true;
		string sb ="Ch";
		sb += nowChapterCount.ToString ();
		ani_chapterBackGround.SetInteger ("Now", nowChapterCount-1);
		ani_chapterBackGround.Play (sb);
		// Invoke looks the method up by name, so renaming swipeOnDelay means it is never called,
		// with no compile error.
		Invoke ("swipeOnDelay", 0.1f);
	}

	void swipeOnDelay()
	{
		isSwipe = true;
	}

	/// <summary>
	/// Chapter 2 costs 150 stars and has no prerequisite. Chapters 3 and 4 cost 200 and need the
	/// stored value to be at least chapter-1, otherwise error panel child 2 is shown. Too few stars
	/// shows child 0.
	/// </summary>
	public void ChapterBuy(int chapter)
	{
		if (chapter == 2) 
		{
			if (UserData.GetUserStar () >= 150)
			{
				// The negative amount is passed straight to SetUserStar.
				UserData.SetUserStar (-150);
				UserData.SetUserChapterBuyList(2);
				// Redraws the current chapter with no wait. The lock and StageButton lines below
				// it apply at once, before the coroutine's post-wait part runs.
				StartCoroutine (ChapterCountSetActive (nowChapterCount, 0f));
				rockObjcets [0].SetActive (false);
				chapterObjects [1].transform.FindChild ("StageButton").gameObject.SetActive (true);
				NewSoundMgr.instance.PlaySingle (sounds[1]);
			}

			else if (UserData.GetUserStar () < 150)
			{
				errorMgr.ErrorPanelSetActive (0, true);
			}
		}

		if (chapter == 3) 
		{
			if (UserData.GetUserChapterBuyList () < 2) 
			{
				errorMgr.ErrorPanelSetActive (2, true);
			}
			else
			{
				if (UserData.GetUserChapterBuyList () >= 2) 
				{
					if (UserData.GetUserStar () >= 200) 
					{
						UserData.SetUserStar (-200);
						UserData.SetUserChapterBuyList(3);
						StartCoroutine (ChapterCountSetActive (nowChapterCount, 0f));
						rockObjcets [1].SetActive (false);
						chapterObjects [2].transform.FindChild ("StageButton").gameObject.SetActive (true);
						NewSoundMgr.instance.PlaySingle (sounds[1]);
					}
	
					else if (UserData.GetUserStar () < 200) 
					{
						errorMgr.ErrorPanelSetActive (0, true);
					}
				}
			}
		}

		if (chapter == 4) 
		{
			if (UserData.GetUserChapterBuyList () < 3) 
			{
				errorMgr.ErrorPanelSetActive (2, true);
			}
			else
			{
				if (UserData.GetUserChapterBuyList () >= 3) 
				{
					if (UserData.GetUserStar () >= 200) 
					{
						UserData.SetUserStar (-200);
						UserData.SetUserChapterBuyList(4);
						StartCoroutine (ChapterCountSetActive (nowChapterCount, 0f));
						rockObjcets [2].SetActive (false);
						chapterObjects [3].transform.FindChild ("StageButton").gameObject.SetActive (true);
						NewSoundMgr.instance.PlaySingle (sounds[1]);
					}

					else if (UserData.GetUserStar () < 200) 
					{
						errorMgr.ErrorPanelSetActive (0, true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Clears the ads flag both before and after storing buy value 3 and the in-app flag. It then
	/// unlocks the chapter on screen. On chapter 3, for example, this hides rockObjcets[1] and
	/// shows chapterObjects[2]'s StageButton.
	/// </summary>
	public void InAppChapterBuy()
	{
		if (UserData.GetUserIsAds ())
		{
			UserData.SetUserIsAds(false);
		}
		UserData.SetUserChapterBuyList(3);
		UserData.SetInAppChapterBuy (true);

		if (UserData.GetUserIsAds ())
		{
			UserData.SetUserIsAds(false);
		}

		StartCoroutine (ChapterCountSetActive (nowChapterCount, 0f));
		rockObjcets [(nowChapterCount-2)].SetActive (false);
		chapterObjects [nowChapterCount-1].transform.FindChild ("StageButton").gameObject.SetActive (true);
		NewSoundMgr.instance.PlaySingle (sounds[1]);
	}

	public void AdsPanelStageStartButton()
	{
		// stageStart is indexed by chapter-1, the same as chapterObjects.
		stageStart [nowChapterCount-1].AdsPanelStageStart();
	}

	/// <summary>
	/// Swaps the ads panel's first child for its second.
	/// </summary>
	public void NoneAdsButton()
	{
		adsPanel.transform.GetChild (0).gameObject.SetActive (false);
		adsPanel.transform.GetChild (1).gameObject.SetActive (true);
	}
}
