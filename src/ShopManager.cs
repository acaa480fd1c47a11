using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
	public Text starText;
	public Text levelText;

	public void ShopDataSetting()
	{
		starText.text = UserData.GetUserStar().ToString();
		levelText.text = UserData.GetUserLevel().ToString();
	}

	/// <summary>
	/// Clears what the shop showed, so the next opening fills it afresh.
	/// </summary>
	public void Reset()
	{
		starText.text = string.Empty;
		levelText.text = string.Empty;
	}
}
