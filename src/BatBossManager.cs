/*
 * Sequences the bat boss encounter and the player's counterattack. BatBossTrigger starts
 * BossStartState, BatBossData calls back into ScrollStart and BossAttack, and BossAttack picks the
 * next phase from its number and BatBossData's HP. Update watches the two floor switches and fires
 * one PlayerAttack each time both are on together; that attack damages the boss through
 * BossDamaged. The four PlayerData objects found in Start are the controls that PlayerControllOff
 * and PlayerControllOn switch.
 */
using UnityEngine;
using System.Collections;

public class BatBossManager : MonoBehaviour {

    // 라이트, 조이스틱 등...
    public GameObject[] PlayerData;

    public BatBossData batBoss;

    // 맵 스크롤
    public MoveScroll ScrollMgr;

    // 바닥스위치들
    public BatBoss_PlayerAttackTrigger[] PlayerAttackTrigger;

    // 라이트가 내려오는 채집기
    public GameObject PlayerTriggers;

    // 플레이어 공격발동 이펙트
    public GameObject[] PlayerAttackData;

    public bool isRandomAttack = false;

    /// <summary>
    /// Re-arm flag: it is cleared when an attack fires and set again only after a switch is off.
    /// </summary>
    private bool isTriggerOn = true;

	// Use this for initialization
	void Start () {

        // Replaces any array set in the inspector. Each lookup is by name and must find its
        // object.
        PlayerData = new GameObject[4];

        PlayerData[0] = GameObject.Find("Lamp");
        PlayerData[1] = GameObject.Find("BrightenOnButton");
        PlayerData[2] = GameObject.Find("RightTo");
        PlayerData[3] = transform.FindChild("PlayerAttackEffect").gameObject;

	}
	
	// Update is called once per frame
	void Update () {

        if (PlayerTriggers.activeSelf)
        {
            // Both switches must be on in the same frame. The attack fires on the first such
            // frame, then waits until at least one switch turns off.
            if (PlayerAttackTrigger[0].isSwitchOn && PlayerAttackTrigger[1].isSwitchOn)
            {
                if (isTriggerOn)
                {
                    isTriggerOn = false;

                    Debug.Log("Player 공격!!!!!!!!!!!!!!!!!!!!!!!!!!");
                    StartCoroutine(PlayerAttack());
                }
            }
            else
            {
                isTriggerOn = true;
            }
        }
	}



    // 공격하기
    private IEnumerator PlayerAttack()
    {
        PlayerData[3].SetActive(true);

        StartCoroutine(PlayerAttackEffectCreate());

        // Cancels each switch's 8 s auto-off, which was started by name. The switches then stay
        // lit until SwitchOff 1.5 s later, which also re-arms Update.
        PlayerAttackTrigger[0].StopCoroutine("SwitchExit");
        PlayerAttackTrigger[1].StopCoroutine("SwitchExit");

        yield return new WaitForSeconds(1.5f);

        PlayerAttackTrigger[0].SwitchOff();
        PlayerAttackTrigger[1].SwitchOff();

        yield return new WaitForSeconds(2f);

        PlayerData[3].SetActive(false);

        yield return 0;
    }



    //======================================================================================
    //=== 보스관련 매니저
    public IEnumerator BossStartState()
    {
        Debug.Log("박쥐보스 시작");

        // The player is frozen for the entrance; ScrollStart gives control back.
        PlayerControllOff();

        StartCoroutine(batBoss.BossStartMove());

        // The 3 s wait covers the 0.5 s tween delay plus the rise to y 6.2.
        yield return new WaitForSeconds(3f);

        StartCoroutine(batBoss.BossStartAttack());

        yield return 0;
    }



    public IEnumerator ScrollStart()
    {
        batBoss.BossHpStarting();

        yield return new WaitForSeconds(1.5f);

        // Switches are live from here; BossAttack(3) hides them again for attack 4.
        PlayerTriggers.SetActive(true);

        ScrollMgr.isStartScroll = true;

        PlayerControllOn();

        yield return new WaitForSeconds(2f);

        StartCoroutine(BossAttack(1));

        yield return 0;
    }



    /// <summary>
    /// Phase 1 starts a left sweep at once. Phase 2 runs StartAttack3 twice, 3 s apart, and after 8
    /// s in total moves on by HP. Phase 3 starts attack 4 and stops the switches and scroll; phase
    /// 4 turns them back on.
    /// </summary>
    public IEnumerator BossAttack(int i)
    {
        if (i == 1)
        {
            StartCoroutine(batBoss.StartAttack2(true, 0f));
        }
        else if (i == 2)
        {
            yield return new WaitForSeconds(1f);

            StartCoroutine(batBoss.StartAttack3());

            yield return new WaitForSeconds(3f);

            StartCoroutine(batBoss.StartAttack3());

            yield return new WaitForSeconds(4f);

            // For example, HP 70 loops back to phase 1 and HP 55 moves to phase 3.
            if (batBoss.bossHP > 55 && !isRandomAttack)
            {
                StartCoroutine(BossAttack(1));
            }
            else if (batBoss.bossHP <= 55 && !isRandomAttack)
            {
                StartCoroutine(BossAttack(3));
            }
            else if (isRandomAttack)
            { 
            // 랜덤으로 배치하기
            }
        }
        else if (i == 3)
        {
            StartCoroutine(batBoss.StartAttack4());

            PlayerTriggers.SetActive(false);
            ScrollMgr.isStopScroll = true;
        }
        else if (i == 4)
        {
            PlayerTriggers.SetActive(true);
            ScrollMgr.isStartScroll = true;
        }
        else if (isRandomAttack)
        {
            // 랜덤으로 배치하기
        }

        yield return 0;
    }



    /// <summary>
    /// Timeline from the switch press: the effect spawns at 0.8 s, damage lands at 1.8 s, and the
    /// hit effect is off again at 2.8 s.
    /// </summary>
    private IEnumerator PlayerAttackEffectCreate()
    {
        yield return new WaitForSeconds(0.8f);

        GameObject TempEffect = Instantiate(PlayerAttackData[0], PlayerAttackData[1].transform.position, PlayerAttackData[1].transform.rotation) as GameObject;
        TempEffect.transform.parent = PlayerAttackData[1].transform;

        Destroy(TempEffect, 2f);

        batBoss.aniBoss.SetInteger("AnimationID", 5);

        yield return new WaitForSeconds(1f);

        StartCoroutine(batBoss.BossDamaged());

        PlayerAttackData[2].SetActive(true);

        batBoss.aniBoss.SetInteger("AnimationID", 1);

        yield return new WaitForSeconds(1f);

        PlayerAttackData[2].SetActive(false);

        yield return 0;
    }

    //======================================================================================
    #region 조이스틱ON/OFF

    private void PlayerControllOff()
    {
        PlayerData[0].GetComponent<LampMoveManager>().JoystickIng = false;
        // Zeroing velocity stops the lamp at once instead of letting it drift while input is off.
        PlayerData[0].GetComponent<Rigidbody>().velocity = Vector3.zero;

        PlayerData[1].SetActive(false);
        PlayerData[2].SetActive(false);

        // Puts the joystick pad back at its centre so it is not left displaced when controls
        // return.
        PlayerData[2].transform.GetChild(0).FindChild("JoyStick").FindChild("Pade").gameObject.transform.localPosition = Vector3.zero;
    }

    private void PlayerControllOn()
    {
        PlayerData[0].GetComponent<LampMoveManager>().JoystickIng = true;
        PlayerData[1].SetActive(true);
        PlayerData[2].SetActive(true);
    }
    #endregion
    //======================================================================================
}
