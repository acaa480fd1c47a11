/*
 * Shows an error message picked by child index on a shared error panel. While the panel is open,
 * holding any left-click or pressing escape closes it. Closing hides the panel and every active
 * child, so the next message starts from a clean panel.
 */
using UnityEngine;

public class ErrorPanelManager : MonoBehaviour 
{
	public MainTitleManager mainTitleMgr;
	public GameObject errorPanel;

	bool isErrorPanel = false;

	// Use this for initialization
	void Start () 
	{
		mainTitleMgr = this.GetComponent<MainTitleManager> ();
	}

	void Update()
	{
		if (isErrorPanel) 
		{
			if (Input.GetMouseButton (0) || Input.GetKey ("escape")) 
			{
				// The type argument is not read when isActive is false.
				ErrorPanelSetActive (4, false);
			}
		}
	}

	public void ErrorPanelSetActive(int type, bool isActive)
	{
		if (isActive) 
		{
			isErrorPanel = true;
			errorPanel.SetActive (true);
			// ChapterBuy uses child 0 for too few stars and child 2 for a missing earlier chapter.
			errorPanel.transform.GetChild (type).gameObject.SetActive (true);

		} 
		else 
		{
			errorPanel.SetActive (false);
			for (int i = 0; i < errorPanel.transform.childCount; i++) {
				if (errorPanel.transform.GetChild (i).gameObject.activeSelf) {
					errorPanel.transform.GetChild (i).gameObject.SetActive (false);
				}
			}
			isErrorPanel = false;
		}
	}
}
