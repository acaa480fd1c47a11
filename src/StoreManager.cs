using UnityEngine;

public class StoreManager : MonoBehaviour
{
	/// <summary>
	/// Shows or hides the store panel; the back key reads isStoreUIPanel.
	/// </summary>
	public void StorePanelSetActive(bool isActive)
	{
		GetComponent<ChapterManager>().storeUIPanel.SetActive(isActive);
		GetComponent<MainTitleManager>().isStoreUIPanel = isActive;
	}
}
