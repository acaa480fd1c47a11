/*
 * Drives the title scene through MainTitleState, switching UI panels between title, loading,
 * chapter and shop views and starting the Main scene load. Public coroutines sequence the private
 * show/hide helpers, and each helper sets nowState when showing. Update polls Escape every frame
 * and, in the chapter or shop state, steps back one view, with a one-second lockout between
 * presses. TitleStartType1 is the resume path: it may open the review prompt, plays title music,
 * shows loading and lands in the chapter view.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public enum MainTitleState
{
    TITLE = 0,
    LOADING = 1,
    CHAPTER = 2,
    SHOP = 3,
}
public class MainTitleManager : MonoBehaviour 
{
    //ステートで管理する

    public GameObject[] t_SettingUIPanel;
    public GameObject t_LoadingUIPanel;
    public GameObject t_ChpterAnimationPanel;
    public GameObject t_ChpterUIPanel;
    public GameObject[] t_ShopUIPanel;
    public GameObject getStarPanel;
    public GameObject adsPanel;
    public GameObject adsErrorPanel;
    public GameObject reviewPanel;

    CouponManager couponMgr;

    public float loadingTime;
    public MainTitleState nowState;

    public bool isStoreUIPanel;

    public AudioClip titleBGM;

    /// <summary>
    /// Gate for the back key: false during the one second after a handled press, then restored by
    /// BackButtonDelay through Invoke.
    /// </summary>
    bool backButtonDelay = true;

    void Start()
    {
        couponMgr = GetComponent<CouponManager>();
    }
    void Update()
    {
        AndroidBackButtonCheck();
    }
    void AndroidBackButtonCheck()
    {
        if (!backButtonDelay)
        {
            return;
        }
        // Escape is ignored while the store, star or ad-error panel is showing, so a press does
        // not change views behind those overlays.
        if (Input.GetKey("escape") && !isStoreUIPanel && !getStarPanel.activeSelf && !adsErrorPanel.activeSelf)
        {
            if (nowState == MainTitleState.CHAPTER)
            {
                backButtonDelay = false;
                Invoke("BackButtonDelay", 1f);
                // An open ads panel is closed and its first child shown, second hidden, so this
                // press only dismisses the ad and keeps the chapter view.
                if (adsPanel.activeSelf)
                {
                    adsPanel.SetActive(false);
                    adsPanel.transform.GetChild(0).gameObject.SetActive(true);
                    adsPanel.transform.GetChild(1).gameObject.SetActive(false);
                    return;
                }
                StartCoroutine(ChpterPanelSetActive(false));
            }
            else if (nowState == MainTitleState.SHOP)
            {
                backButtonDelay = false;
                Invoke("BackButtonDelay", 1f);
                // Leaving the shop returns to the chapter view, not the title.
                StartCoroutine(ShopPanelSetActive(false));
                GetComponent<ShopManager>().Reset();
            }
        }
    }
    void BackButtonDelay()
    {
        backButtonDelay = true;
    }
    /// <summary>
    /// Chooses the start path from the stored UserData title start type: 0 shows the title panels,
    /// 1 runs TitleStartType1, and 2 does nothing here.
    /// </summary>
    public void TitleStartType(int type)
    {
    
        if (UserData.GetTitleStartType() == 0)
        {
            
            TitleObjrctSetActive(true);
        }
        else if (UserData.GetTitleStartType() == 1)
        {
            StartCoroutine(TitleStartType1());

        }
        else if (UserData.GetTitleStartType() == 2)
        {

        }
    }
    public void TitleObjrctSetActive(bool isActive)
    {
        if (isActive)
        {
            nowState = MainTitleState.TITLE;
            t_SettingUIPanel[0].SetActive(true);
            t_SettingUIPanel[1].SetActive(true);
        }
        else
        {
            t_SettingUIPanel[0].SetActive(false);
            t_SettingUIPanel[1].SetActive(false);
        }
    }
    /// <summary>
    /// Showing also sets the LOADING state and starts the tip routine of the panel's
    /// LoadingTipRandom component.
    /// </summary>
    void LodingSetActive(bool isActive)
    {
        
        if (isActive)
        {
            nowState = MainTitleState.LOADING;
            t_LoadingUIPanel.SetActive(true);
            t_LoadingUIPanel.GetComponent<LoadingTipRandom>().LodaingTipTextRandomStart();
        }
        else
        {
            t_LoadingUIPanel.SetActive(false);
        }
    }
    /// <summary>
    /// Showing sets CHAPTER, re-enables the RawImage and its Animator that hiding disabled, and
    /// asks ChapterManager to play its animation.
    /// </summary>
    void ChpterSetActive(bool isActive)
    {
        if (isActive)
        {
            nowState = MainTitleState.CHAPTER;
            t_ChpterAnimationPanel.SetActive(true);
            t_ChpterAnimationPanel.transform.FindChild("RawImage").GetComponent<RawImage>().enabled = true;
            t_ChpterAnimationPanel.transform.FindChild("RawImage").GetComponent<Animator>().enabled = true;
            GetComponent<ChapterManager>().PlayAnimate();
            t_ChpterUIPanel.SetActive(true);
        }
        else
        {
   
            t_ChpterAnimationPanel.transform.FindChild("RawImage").GetComponent<Animator>().enabled = false;
            t_ChpterAnimationPanel.transform.FindChild("RawImage").GetComponent<Animator>().Stop();
            t_ChpterAnimationPanel.transform.FindChild("RawImage").GetComponent<RawImage>().enabled = false;

            t_ChpterAnimationPanel.SetActive(false);
            t_ChpterUIPanel.SetActive(false);
            // Hiding the chapter view also resets the coupon count to zero.
            couponMgr.coupon01_GetCount = 0;
        }
    }
    void ShopSetActive(bool isActive)
    {
        if (isActive)
        {
            nowState = MainTitleState.SHOP;
            t_ShopUIPanel[0].SetActive(true);
            t_ShopUIPanel[1].SetActive(true);
            GetComponent<ShopManager>().ShopDataSetting();
        }
        else
        {
            
            t_ShopUIPanel[0].SetActive(false);
            t_ShopUIPanel[1].SetActive(false);
        }
    }
    /// <summary>
    /// Loads Main asynchronously; once progress reaches 0.7, activation is held back, and it is
    /// allowed again only after a fixed three-second wait. Passing false does nothing.
    /// </summary>
    IEnumerator InGameSetActive(bool isActive)
    {
        if (isActive)
        {
            AsyncOperation async = Application.LoadLevelAsync("Main");
            while (true)
            {
                if (async.progress >= 0.7f)
                {
                    async.allowSceneActivation = false;
                    break;
                }
                yield return null;
            }
            yield return new WaitForSeconds(3);
            async.allowSceneActivation = true;
        }
    }
    /// <summary>
    /// Opening hides the title, shows loading for loadingTime seconds, then runs
    /// ChapterManager.Setting before the chapter view appears; closing resets the chapter UI and
    /// shows the title after 0.2 seconds.
    /// </summary>
    public IEnumerator ChpterPanelSetActive(bool isActive)
    {
        if (isActive)
        {
            TitleObjrctSetActive(false);
            LodingSetActive(true);
            yield return new WaitForSeconds(loadingTime);
            LodingSetActive(false);
            GetComponent<ChapterManager>().Setting();
            ChpterSetActive(true);
        }
        else
        {
            GetComponent<ChapterManager>().ChpterUIReseting();
            ChpterSetActive(false);
            yield return new WaitForSeconds(0.2f);
            TitleObjrctSetActive(true);
        }
    
    }
    public IEnumerator ShopPanelSetActive(bool isActive)
    {
        if (isActive)
        {
            ShopSetActive(true);
            // The shop replaces the chapter view; opening it also calls
            // AchievementsManager.BuySkinAchievements.
            ChpterSetActive(false);
            AchievementsManager.BuySkinAchievements();
        }
        else
        {
            ShopSetActive(false);
            ChpterSetActive(true);
        }
        yield return 0;
    }
    /// <summary>
    /// Always shows loading and hides the chapter view; only true starts the Main scene load.
    /// </summary>
    public IEnumerator InGameSceneSetActive(bool isActive)
    {
        LodingSetActive(true);
        ChpterSetActive(false);
        if (isActive)
        {
            StartCoroutine(InGameSetActive(true));
        }
        yield return 0;
    }

    public IEnumerator TitleStartType1()
    {

        // The review panel opens only if the review check is unset and the current stage is 2, 5,
        // 10 or 16 with a clear score above zero; for example stage 5 with score 3 opens it, stage
        // 6 never does.
        if (!UserData.GetReviewCheak())
        {
            if (UserData.GetNowStage() == 2)
            {
                if (UserData.GetStageClearScore(2) > 0)
                {
                    reviewPanel.SetActive(true);
                }
            }
            else if (UserData.GetNowStage() == 5)
            {
                if (UserData.GetStageClearScore(5) > 0)
                {
                    reviewPanel.SetActive(true);
                }
            }
            else if (UserData.GetNowStage() == 10)
            {
                if (UserData.GetStageClearScore(10) > 0)
                {
                    reviewPanel.SetActive(true);
                }
            }
            else if (UserData.GetNowStage() == 16)
            {
                if (UserData.GetStageClearScore(16) > 0)
                {
                    reviewPanel.SetActive(true);
                }
            }
        }

        NewSoundMgr.instance.PlayBgm(titleBGM);

        LodingSetActive(true);
        yield return new WaitForSeconds(loadingTime);
        LodingSetActive(false);

        // Starts ChapterManager's chapter count routine for the saved chapter, passing 0f as its
        // second argument, before the chapter view is shown.
        StartCoroutine(GetComponent<ChapterManager>().ChapterCountSetActive(UserData.GetNowChapter(), 0f));

        ChpterSetActive(true);
        
        // A pending isShop flag opens the store panel over the chapter view once and is then
        // cleared, so later resumes land on the chapter view.
        if (UserData.Instance.isShop)
        {
            GetComponent<StoreManager>().StorePanelSetActive(true);
            UserData.Instance.isShop = false;
        }
    }

}
