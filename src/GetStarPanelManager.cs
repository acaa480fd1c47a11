/*
 * Shows a panel announcing stars gained and hides it on a click or Escape:
 * GetStarPanelSetActive(true, n) opens it and arms Update, which schedules the close 0.2 seconds
 * later.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetStarPanelManager : MonoBehaviour
{
    public GameObject getStarPanel;

    public Text starCount;
    bool isGetStarPanel;
    void Start()
    {
        starCount = getStarPanel.transform.FindChild("Panel").FindChild("StarCount").GetComponent<Text>();
    }
    void Update()
    {
        if (isGetStarPanel)
        {
            if (Input.GetMouseButton(0) || Input.GetKey("escape"))
            {
                Invoke("GetStarPanelActiveOff", 0.2f);
                // Cleared at once so a held button schedules only one close while the delay runs.
                isGetStarPanel = false;
            }
        }
    }
    void GetStarPanelActiveOff()
    {
        isGetStarPanel = false;
        GetStarPanelSetActive(false, 0);
    }
    public void GetStarPanelSetActive(bool isActive, int star)
    {
        if (isActive)
        {
            getStarPanel.SetActive(true);
            starCount.text = ("+" + star.ToString() + "個獲得!");
            isGetStarPanel = true;
        }
        else
        {
            getStarPanel.SetActive(false);
            starCount.text = null;
        }
    }
}
