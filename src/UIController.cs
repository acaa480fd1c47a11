using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-game UI: the boss HP bar holds the boss's 100 HP.
/// </summary>
public class UIController : MonoBehaviour
{
	public Slider bossHpBar;

	public void BossHpReSetting()
	{
		bossHpBar.value = 100;
		bossHpBar.gameObject.SetActive(false);
	}

	public void BossHpStart()
	{
		bossHpBar.gameObject.SetActive(true);
	}

	public void BossHpDownSet(int hp)
	{
		bossHpBar.value -= hp;
	}
}
