using UnityEngine;

/// <summary>
/// The save data. Lives on the "UserData" prefab that OpeningManager instantiates once a run, and
/// keeps every value in PlayerPrefs so it lasts between runs.
/// </summary>
public class UserData : MonoBehaviour
{
	public static UserData Instance;

	// The opening plays on a run's first title only.
	public bool isOpening = true;
	// A pending request to open the store.
	public bool isShop;

	const string CloudRecord = "InAppChapterBuy";

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		// The ad cooldown is set up on the first run and resumed on later ones.
		if (!PlayerPrefs.HasKey("SaveAdsTimeData"))
		{
			GetComponent<AdsTimeData>().Setting();
		}
		else
		{
			GetComponent<AdsTimeData>().TimeStart();
		}
	}

	public static int GetStageClearScore(int stage)
	{
		return PlayerPrefs.GetInt("StageClearScore" + stage);
	}

	public static int GetUserLevel()
	{
		return PlayerPrefs.GetInt("UserLevel", 1);
	}

	public static bool GetUserIsAds()
	{
		return PlayerPrefs.GetInt("UserIsAds", 1) == 1;
	}

	public static void SetUserIsAds(bool isAds)
	{
		PlayerPrefs.SetInt("UserIsAds", isAds ? 1 : 0);
	}

	public static int GetNowChapter()
	{
		return PlayerPrefs.GetInt("NowChapter", 1);
	}

	public static void SetNowChapter(int chapter)
	{
		PlayerPrefs.SetInt("NowChapter", chapter);
	}

	/// <summary>
	/// The highest unlocked chapter.
	/// </summary>
	public static int GetUserChapterBuyList()
	{
		return PlayerPrefs.GetInt("UserChapterBuyList", 1);
	}

	public static void SetUserChapterBuyList(int chapter)
	{
		PlayerPrefs.SetInt("UserChapterBuyList", chapter);
	}

	public static int GetUserStar()
	{
		return PlayerPrefs.GetInt("UserStar");
	}

	/// <summary>
	/// Adds the change to the stars held: -150 spends 150.
	/// </summary>
	public static void SetUserStar(int star)
	{
		PlayerPrefs.SetInt("UserStar", GetUserStar() + star);
	}

	public static void SetInAppChapterBuy(bool isBuy)
	{
		PlayerPrefs.SetInt("InAppChapterBuy", isBuy ? 1 : 0);
	}

	public static int GetUserLanguage()
	{
		return PlayerPrefs.GetInt("UserLanguage");
	}

	public static int GetTitleStartType()
	{
		return PlayerPrefs.GetInt("TitleStartType");
	}

	public static int GetNowStage()
	{
		return PlayerPrefs.GetInt("NowStage");
	}

	public static bool GetReviewCheak()
	{
		return PlayerPrefs.GetInt("ReviewCheak") == 1;
	}

	public static void SetReviewCheak(bool isReview)
	{
		PlayerPrefs.SetInt("ReviewCheak", isReview ? 1 : 0);
	}

	public void GoogleLogin()
	{
		Social.localUser.Authenticate(success => Debug.Log(success ? "Login success" : "Login failed"));
	}

	/// <summary>
	/// Shows the cloud loading overlay; offline it shows the failure at once and gives null.
	/// </summary>
	GoolePlayButtonManager CloudStart(string type)
	{
		GoolePlayButtonManager buttonMgr = FindObjectOfType<GoolePlayButtonManager>();
		buttonMgr.CloudLodingOn(type);
		if (!buttonMgr.CheckNetwork())
		{
			buttonMgr.CloudEventResult(type, false);
			return null;
		}
		return buttonMgr;
	}

	/// <summary>
	/// Saves the in-app chapter purchase to the cloud, with the loading overlay and its result.
	/// </summary>
	public void InAppChapterBuyCloudSave()
	{
		GoolePlayButtonManager buttonMgr = CloudStart("Save");
		if (buttonMgr == null)
		{
			return;
		}
		CloudSave.Save(CloudRecord, PlayerPrefs.GetInt("InAppChapterBuy").ToString(), success => buttonMgr.CloudEventResult("Save", success));
	}

	/// <summary>
	/// Reads the purchase back; a purchase in the cloud grants what InAppChapterBuy grants.
	/// </summary>
	public void CloudLoadButton()
	{
		GoolePlayButtonManager buttonMgr = CloudStart("Load");
		if (buttonMgr == null)
		{
			return;
		}
		CloudSave.Load(CloudRecord, (success, data) =>
		{
			if (success && data == "1")
			{
				SetUserChapterBuyList(Mathf.Max(GetUserChapterBuyList(), 3));
				SetUserIsAds(false);
				SetInAppChapterBuy(true);
			}
			buttonMgr.CloudEventResult("Load", success);
		});
	}
}
