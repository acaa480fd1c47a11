/*
 * Handles the UI buttons for cloud save and load, sign-in and the review prompt, and passes the
 * actual work to UserData.Instance and GoolePlayManager. Showing or hiding the cloud panel also
 * mutes or unmutes the _3dLamp audio. A cloud operation is meant to open the loading panel with
 * CloudLodingOn, report its outcome with CloudEventResult and close with CloudLodingOff. All three
 * work on the loading panel's first child: its child 0 is shown while busy, child 1 holds the
 * result Text and child 2 is shown together with the result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GoolePlayButtonManager : MonoBehaviour
{
    public GameObject[] Objects;
    public Text SavedText;
    public Text LoadedText;
    public GameObject cloudPanel;
    public GameObject cloudSavePanel;
    public GameObject cloudLoadPanel;
    public GameObject cloudLoadingPanel;
    /// <summary>
    /// CloudLodingOn writes the save or load progress wording into this label. Any other type
    /// string leaves its previous text in place.
    /// </summary>
    public Text save_load;
    public GameObject _3dLamp;
    private bool isRank = true;
    public GameObject reviewPanel;

    private void Update()
    {
    }

    // クラウドのパネルのアクセサ
    public void CloudPanelSetActive(bool isActive)
    {
        if (isActive == true)
        {
            cloudPanel.SetActive(true);
            // The lamp's AudioSource stays muted while the cloud panel is open. If _3dLamp has no
            // AudioSource, GetComponent returns null and this line throws.
            _3dLamp.GetComponent<AudioSource>().mute = true;
        }
        else
        {
            cloudPanel.SetActive(false);
            _3dLamp.GetComponent<AudioSource>().mute = false;
        }
    }

    // クラウドのセーブパネルのアクセサ
    public void CloudSavePanelSetActive(bool isActive)
    {
        if (isActive == true)
        {
            cloudSavePanel.SetActive(true);
        }
        else
        {
            cloudSavePanel.SetActive(false);
        }
    }

    // クラウドのロードパネルのアクセサ
    public void CloudLoadPanelSetActive(bool isActive)
    {
        if (isActive == true)
        {
            cloudLoadPanel.SetActive(true);
        }
        else
        {
            cloudLoadPanel.SetActive(false);
        }
    }

    /// <summary>
    /// クラウドセーブボタンの処理(cloudSavePanel)
    /// </summary>
    public void CloudSaveButton()
    {
        //clooudSavePanel、CloudPanelを非表示にしてから、クラウドにデータを渡す
        CloudSavePanelSetActive(false);
        // Both panels are hidden before the UserData call, so the cloud UI is already closed and
        // the lamp unmuted while the save is carried out.
        CloudPanelSetActive(false);
        UserData.Instance.InAppChapterBuyCloudSave();
    }

    /// <summary>
    /// クラウドロードボタンの処理(cloudLoadPanel)
    /// </summary>
    public void CloudLoadButton()
    {
        //CloudLoadPanelとCloudPanelを非表示にしてから、クラウドデータをロードする
        CloudLoadPanelSetActive(false);
        CloudPanelSetActive(false);
        UserData.Instance.CloudLoadButton();
    }

    /// <summary>
    /// googleplaylogin時のボタン
    /// </summary>
    public void OnBoard()
    {
        // GoolePlayManager.ShowActivet is always called first. Sign-in starts only when no local
        // user is authenticated, so pressing the button again after login does not sign in a
        // second time.
        GoolePlayManager.ShowActivet();
        if (!Social.localUser.authenticated)
        {
            UserData.Instance.GoogleLogin();
        }
    }

    /// <summary>
    /// ネットワークにつながっているかチェックする
    /// </summary>
    public bool CheckNetwork()
    {
        // A LAN or Wi-Fi connection and a mobile data connection both count as connected, and
        // NotReachable returns false. This only reports which route is available, not whether a
        // server can actually be reached.
        return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ||
            Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork;
    }

    /// <summary>
    /// ローディング処理
    /// </summary>
    public void CloudLodingOn(string type)
    {
        cloudLoadingPanel.SetActive(true);
        cloudLoadingPanel.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        // type is compared case-sensitively with Save and Load. Any other value still shows the
        // panel and the busy indicator but leaves save_load unchanged.
        if (type == "Save")
        {
            save_load.text = "セーブ中";
        }
        else if (type == "Load")
        {
            save_load.text = "ロード中";
        }
    }

    /// <summary>
    ///  ローディング終了アニメーション
    /// </summary>
    public void CloudEventResult(string type, bool success)
    {
        // The busy indicator is swapped for the result objects. The message is set only for Save
        // or Load, so any other type shows child 1 with whatever text it held before.
        cloudLoadingPanel.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        cloudLoadingPanel.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
        cloudLoadingPanel.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);

        if (type == "Save")
        {
            if (success)
            {
                cloudLoadingPanel.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = "セーブ成功!";
            }
            else
            {
                cloudLoadingPanel.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = "セーブ失敗…";
            }
        }
        else if (type == "Load")
        {
            if (success)
            {
                cloudLoadingPanel.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = "ロード成功!";
            }
            else
            {
                cloudLoadingPanel.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = "ロード失敗…";
            }
        }
    }

    public void CloudLodingOff()
    {
        // The result text is emptied, so that a later result with an unknown type shows nothing
        // stale. Child 0 is left hidden here, and CloudLodingOn turns it back on.
        cloudLoadingPanel.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = string.Empty;
        cloudLoadingPanel.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
        cloudLoadingPanel.transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
        cloudLoadingPanel.SetActive(false);
    }

    IEnumerator LodingAnimation()
    {
        yield return new WaitForSeconds(1);
    }

    public void ReviewButton()
    {
        //ネットがつながっていないとき
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // With no connection the panel stays open and the review flag is left unset, so the
            // player can try again.
            return;
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.lightgame");
        // The flag is set as soon as the store page opens, whether or not a review is actually
        // written.
        UserData.SetReviewCheak(true);
        reviewPanel.SetActive(false);
    }

    public void NoneReviewButton()
    {
        // Dismissing the panel hides it without setting the review flag.
        reviewPanel.SetActive(false);
    }

    public void ReviewPanelOn()
    {
        reviewPanel.SetActive(true);

    }
}
