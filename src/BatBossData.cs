/*
 * Runs the bat boss's body and attacks. It holds the boss HP, the animator, and arrays of prefabs
 * and anchor objects for each attack, and it spawns, tweens and destroys effects with iTween.
 * BatBossManager calls the entry coroutines here, and this class calls back into the manager's
 * ScrollStart and BossAttack when a phase ends, so control passes back and forth between the two.
 * Many steps carry on through iTween "oncomplete" callbacks named by string; they reach private
 * methods here because "oncompletetarget" is this GameObject. StateCount is 0 before the first
 * attack, 1 after it, and 2 once the first two-sided sweep has finished.
 */
using UnityEngine;
using System.Collections;

public class BatBossData : MonoBehaviour {

    /// <summary>
    /// Manager that receives control at the end of attack phases, through ScrollStart and
    /// BossAttack.
    /// </summary>
    public BatBossManager BossMgr;

    public MoveDownFloor _moveDownFloor;

    // UI컨트롤러
    UIController uiConTroller;

    // 보스 애니메이터
    [HideInInspector]
    public Animator aniBoss;

    // 보스 공격패턴 카운터
    public int StateCount;

    // 보스 목숨
    public int bossHP = 100;
    /// <summary>
    /// HP removed per hit, with no clamping. With the defaults 100 and 15, three hits leave 55,
    /// which is the value at or below which the next phase becomes BossAttack(3). Seven hits leave
    /// -5.
    /// </summary>
    public int bossDownHP = 15;

    // 바닥회전에 쓸 변수
    public GameObject[] Attack1Data;
    /// <summary>
    /// [0] is the attack-2 projectile prefab; [1] is both its spawn point and its parent.
    /// </summary>
    public GameObject[] Attack2Data;
    /// <summary>
    /// Sweep targets. The left sweep uses indices 0 to 3 and the right sweep uses 4 down to 1, so
    /// this needs at least five entries.
    /// </summary>
    public GameObject[] Attack2EndPosData;
    /// <summary>
    /// [0] is turned by FloorRotate; [1] and [2] are shown or hidden by its cases.
    /// </summary>
    public GameObject[] Attack3Data;
    /// <summary>
    /// StartAttack3 toggles [0] and [1], BulletStart spawns [2], and [6] is the parent of spawned
    /// bullets.
    /// </summary>
    public GameObject[] Attack4Data;
    /// <summary>
    /// [0] is the crack anchor and parent, [1] and [2] are the two crack prefabs, and [3] is
    /// spawned at and under [4].
    /// </summary>
    public GameObject[] Attack5Data;

    /// <summary>
    /// One-shot request read by Update; setting it plays BossAttackMotion once.
    /// </summary>
    public bool isAttackMotion = false;

    /// <summary>
    /// Sweep side: 0 idle, 1 left, 2 right. It is read when each projectile's tween is built and
    /// again when the last one lands.
    /// </summary>
    private int isAttack2LeftRight = 0;

    // 스테이지 1을 돌리고 있는지 체크하는 변수
    private bool isRotateAttack = false;



	// Use this for initialization
	void Start () 
    {

        StateCount = 0;

        aniBoss = GetComponent<Animator>();
        // Found by object name, so the scene needs an object called "UIController" that carries a
        // UIController component.
        uiConTroller = GameObject.Find("UIController").GetComponent<UIController>();

        uiConTroller.BossHpReSetting();
	}
	
	// Update is called once per frame
	void Update () {
	    
        if (isAttackMotion)
        {
            // Cleared before the coroutine starts, so one request plays the motion exactly once.
            isAttackMotion = false;

            StartCoroutine(BossAttackMotion());
        }
	}



    // 보스 hp표시 시작
    public void BossHpStarting()
    {
        uiConTroller.BossHpStart();
    }



    // 보스 체력감소
    public IEnumerator BossDamaged()
    {
        bossHP -= bossDownHP;

        // UI is reduced by the same amount so the bar stays in step with bossHP.
        uiConTroller.BossHpDownSet(bossDownHP);

        BossHPManager(); 

        Debug.Log(bossHP);

        yield return 0;
    }

    // 보스 체력에 따른 바닥 회전
    public void BossHPManager()
    {
        if (bossHP <= 0)
        {
            // 죽는 이벤트 실행
        }

        // FloorRotate cases 1 and 2 arm this flag. The next hit consumes it and runs case 4, which
        // re-shows Attack3Data[1] and rotates +35 degrees.
        if (isRotateAttack)
        {
            isRotateAttack = false;

            // 2번째 바닥부터 회전 시작
            StartCoroutine(FloorRotate(4));
        }
    }



    // 보스 입장하기
    public IEnumerator BossStartMove()
    {
        // Only y is given, so x and z stay where they are. iTween waits 0.5 s, then moves the boss
        // to y 6.2 at speed 1.
        Hashtable hash = new Hashtable();

        hash.Add("y", 6.2f);
        hash.Add("delay", 0.5f);
        hash.Add("speed", 1f);
        hash.Add("easetype", iTween.EaseType.easeInOutExpo);

        iTween.MoveTo(gameObject, hash);

        yield return 0;
    }



    // 보스가 공격시작하기
    public IEnumerator BossStartAttack()
    {
        // Runs only in the opening state; once StateCount has advanced, calls do nothing.
        if (StateCount == 0)
        {
            // Animation 3 plays for one second, then 1 for the attack, the same pair
            // BossAttackMotion uses.
            aniBoss.SetInteger("AnimationID", 3);
            yield return new WaitForSeconds(1f);

            aniBoss.SetInteger("AnimationID", 1);
            StartAttack1();
        }
    }



    private void StartAttack1()
    {

        // Two copies of Attack1Data[0] start at [1]'s pose and are parented under the anchors [2]
        // and [3]. StartAttack1End then finds each copy as its anchor's first child.
        GameObject EffTemp1 = Instantiate(Attack1Data[0], Attack1Data[1].transform.position, Attack1Data[1].transform.rotation) as GameObject;
        GameObject EffTemp2 = Instantiate(Attack1Data[0], Attack1Data[1].transform.position, Attack1Data[1].transform.rotation) as GameObject;

        EffTemp1.transform.parent = Attack1Data[2].transform;
        EffTemp2.transform.parent = Attack1Data[3].transform;

        // Attack1Data[5] is a 3 s effect at the spawn point; each attack-2 projectile plays it as
        // well.
        GameObject EffTempAttack = Instantiate(Attack1Data[5], Attack1Data[1].transform.position, Attack1Data[1].transform.rotation) as GameObject;
        EffTempAttack.transform.parent = Attack1Data[1].transform;

        Destroy(EffTempAttack, 3f);


        Hashtable hash = new Hashtable();

        hash.Add("position", Attack1Data[2].transform.position);
        hash.Add("delay", 0.1f);
        hash.Add("speed", 2f);
        hash.Add("easetype", iTween.EaseType.linear);

        iTween.MoveTo(EffTemp1, hash);

        Hashtable hash2 = new Hashtable();

        hash2.Add("position", Attack1Data[3].transform.position);
        hash2.Add("delay", 0.1f);
        hash2.Add("speed", 2f);
        hash2.Add("easetype", iTween.EaseType.linear);

        // Only the tween toward [3] carries the callback, so StartAttack1End runs once, when that
        // copy arrives.
        hash2.Add("oncomplete", "StartAttack1End");
        hash2.Add("oncompletetarget", gameObject);

        iTween.MoveTo(EffTemp2, hash2);
    }

    private void StartAttack1End()
    {
        CameraController.SetShake(1f, 0.03f);

        // GetChild(0) relies on each anchor's first child being the copy parented in StartAttack1.
        Destroy(Attack1Data[2].transform.GetChild(0).gameObject);
        Destroy(Attack1Data[3].transform.GetChild(0).gameObject);

        // Impact effects from [4] at both anchors, each destroyed after 2 s.
        GameObject EffTemp1 = Instantiate(Attack1Data[4], Attack1Data[2].transform.position, Attack1Data[2].transform.rotation) as GameObject;
        GameObject EffTemp2 = Instantiate(Attack1Data[4], Attack1Data[3].transform.position, Attack1Data[3].transform.rotation) as GameObject;

        Destroy(EffTemp1, 2f);
        Destroy(EffTemp2, 2f);

        // 바닥 내려오기 시작
        _moveDownFloor.FloorMoveDownStart();
        // The manager takes over from here: it shows HP, enables the switches and scroll, then
        // starts BossAttack(1) 3.5 s later.
        StartCoroutine(BossMgr.ScrollStart());

        // At 1, the first right sweep to end leads to BossAttack(2).
        StateCount = 1;
    }



    /// <summary>
    /// After waiting `time` seconds, fires four projectiles 0.5 s apart, so spawning spans 1.5 s.
    /// The left sweep targets end anchors 0,1,2,3 and the right sweep targets 4,3,2,1.
    /// </summary>
    public IEnumerator StartAttack2(bool isLeft, float time)
    {
        yield return new WaitForSeconds(time);


        if (isLeft)
        {
            // Set before spawning so BossAttack2EffectCreate can tell which index is the sweep's
            // last.
            isAttack2LeftRight = 1;

            for (int i = 0; i < 4; i++)
            {
                StartCoroutine(BossAttack2EffectCreate(i));

                yield return new WaitForSeconds(0.5f);
            }
        }
        else
        {
            isAttack2LeftRight = 2;

            for (int i = 4; i > 0; i--)
            {
                StartCoroutine(BossAttack2EffectCreate(i));

                yield return new WaitForSeconds(0.5f);
            }
        }
    }

    /// <summary>
    /// EndPosCount picks the target anchor. Only the last projectile of a sweep (3 for left, 1 for
    /// right) gets the StartAttack2End callback, so each sweep ends once.
    /// </summary>
    private IEnumerator BossAttack2EffectCreate(int EndPosCount)
    {
        GameObject TempEffect = Instantiate(Attack2Data[0], Attack2Data[1].transform.position, Attack2Data[1].transform.rotation) as GameObject;
        TempEffect.transform.parent = Attack2Data[1].transform;

        GameObject TempEffect3 = Instantiate(Attack1Data[5], Attack1Data[1].transform.position, Attack1Data[1].transform.rotation) as GameObject;
        TempEffect3.transform.parent = Attack1Data[1].transform;

        Destroy(TempEffect3, 3f);

        Hashtable hash = new Hashtable();

        // Speed 3 is constant, so flight time grows with the distance from Attack2Data[1] to the
        // chosen anchor.
        hash.Add("position", Attack2EndPosData[EndPosCount].transform.position);
        hash.Add("speed", 3f);
        hash.Add("easetype", iTween.EaseType.linear);

        // 1 == 왼쪽, 2 == 오른쪽
        if (isAttack2LeftRight == 1)
        {
            if (EndPosCount == 3)
            {
                hash.Add("oncomplete", "StartAttack2End");
                hash.Add("oncompletetarget", gameObject);
            }
        }
        else if (isAttack2LeftRight == 2)
        {
            if (EndPosCount == 1)
            {
                hash.Add("oncomplete", "StartAttack2End");
                hash.Add("oncompletetarget", gameObject);
            }
        }

        iTween.MoveTo(TempEffect, hash);

        yield return 0;
    }

    /// <summary>
    /// A finished left sweep starts the right sweep 2 s later. A finished right sweep picks the
    /// next phase from StateCount and HP. For example, at StateCount 2, bossHP 70 leads to
    /// BossAttack(2) and bossHP 55 leads to BossAttack(3).
    /// </summary>
    private void StartAttack2End()
    {
        if (isAttack2LeftRight == 1)
        {
            // Set back to 0 during the 2 s wait; StartAttack2 sets it again before spawning.
            isAttack2LeftRight = 0;

            StartCoroutine(StartAttack2(false, 2f));
        }
        else if (isAttack2LeftRight == 2)
        {
            isAttack2LeftRight = 0;

            if (StateCount == 1)
            {
                StartCoroutine(BossMgr.BossAttack(2));

                // After the first cycle, later right sweeps use the HP rule below.
                StateCount = 2;
            }
            else if (StateCount == 2)
            {
                if (bossHP > 55)
                {
                    StartCoroutine(BossMgr.BossAttack(2));
                }
                else if (bossHP <= 55)
                {
                    StartCoroutine(BossMgr.BossAttack(3));
                }
            }
        }
    }

    /// <summary>
    /// Attack4Data[0] shows for 1.2 s, then is swapped for [1], which stays on for 1 s while
    /// BulletStart spawns; the whole attack takes 2.2 s.
    /// </summary>
    public IEnumerator StartAttack3()
    {
        Attack4Data[0].SetActive(true);

        yield return new WaitForSeconds(1.2f);

        Attack4Data[1].SetActive(true);
        Attack4Data[0].SetActive(false);

        StartCoroutine(BulletStart());

        yield return new WaitForSeconds(1f);

        Attack4Data[1].SetActive(false);

        yield return 0;
    }

    private IEnumerator BulletStart()
    {
        // The bullet prefab is placed at the attack-1 spawn point but parented under
        // Attack4Data[6].
        GameObject TempEff = Instantiate(Attack4Data[2], Attack1Data[1].transform.position, Attack1Data[1].transform.rotation) as GameObject;
        TempEff.transform.parent = Attack4Data[6].transform;

        yield return 0;
    }

    // 총알 복사()
    private void BulletCopyStart()
    {
        Hashtable hash = new Hashtable();

        hash.Add("position", Attack4Data[4].transform.position);
        hash.Add("speed", 1f);
        hash.Add("easetype", iTween.EaseType.linear);

        iTween.MoveTo(Attack4Data[6].transform.GetChild(0).GetChild(0).gameObject, hash);

        Hashtable hash2 = new Hashtable();

        hash2.Add("position", Attack4Data[5].transform.position);
        hash2.Add("speed", 1f);
        hash2.Add("easetype", iTween.EaseType.linear);
        hash2.Add("oncomplete", "BulletMove");
        hash2.Add("oncompletetarget", gameObject);

        iTween.MoveTo(Attack4Data[6].transform.GetChild(0).GetChild(2).gameObject, hash2);
    }

    private void BulletMove()
    {
        StartCoroutine(BulletsMoveStart());
    }

    private IEnumerator BulletsMoveStart()
    {
        // 생성되는 중 : 0.3
        yield return new WaitForSeconds(0.1f);

        GameObject TempObject = Instantiate(Attack4Data[6].transform.GetChild(0).gameObject, Attack4Data[6].transform.position, Attack4Data[6].transform.rotation) as GameObject;
        TempObject.transform.parent = Attack4Data[6].transform;

        // 생성되는 중 : 0.6
        yield return new WaitForSeconds(0.1f);

        iTween.MoveTo(Attack4Data[6].transform.GetChild(0).gameObject,
            iTween.Hash("x", -9.5f, "speed", 1.2f, "easetype", iTween.EaseType.linear));

        iTween.MoveTo(TempObject,
            iTween.Hash("x", -4.3f, "speed", 1.2f, "easetype", iTween.EaseType.linear, "oncomplete", "BulletsMoveDown", "oncompletetarget", gameObject));

        yield return 0;
    }

    private void BulletsMoveDown()
    {
        iTween.MoveTo(Attack4Data[6].transform.GetChild(0).gameObject,
            iTween.Hash("y", 0f, "speed", 1.2f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Attack4Data[6].transform.GetChild(1).gameObject,
            iTween.Hash("y", 0f, "speed", 1.2f, "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// Timeline from start: the Attack5Data[3] effect spawns at 1 s, cracks appear at 4.5, 6, 7.5,
    /// 9 and 10.5 s, and control returns through BossAttack(4) at 15.5 s.
    /// </summary>
    public IEnumerator StartAttack4()
    {
        aniBoss.SetInteger("AnimationID", 2);

        yield return new WaitForSeconds(1f);

        GameObject EffTemp1 = Instantiate(Attack5Data[3], Attack5Data[4].transform.position, Attack5Data[4].transform.rotation) as GameObject;
        EffTemp1.transform.parent = Attack5Data[4].transform;

        // Raises the boss to y 9.75 after a 0.5 s delay, using the same tween settings as
        // BossStartMove.
        StartCoroutine(BossMoveUp());

        yield return new WaitForSeconds(3.5f);

        CameraController.SetShake(10f, 0.05f);
        StartCoroutine(Attack5EffectStart(1));

        yield return new WaitForSeconds(1.5f);

        StartCoroutine(Attack5EffectStart(2));

        yield return new WaitForSeconds(1.5f);

        StartCoroutine(Attack5EffectStart(1));

        yield return new WaitForSeconds(1.5f);

        StartCoroutine(Attack5EffectStart(2));

        // Snaps the boss to y 0 at once, so BossStartMove 1.5 s later tweens it from 0 back up to
        // 6.2.
        transform.position = new Vector3(transform.position.x, 0f, transform.position.z);

        yield return new WaitForSeconds(1.5f);

        StartCoroutine(Attack5EffectStart(1));

        StartCoroutine(BossStartMove());

        yield return new WaitForSeconds(5f);

        // The manager re-enables the switches and scroll it turned off in BossAttack(3).
        StartCoroutine(BossMgr.BossAttack(4));

        yield return 0;
    }

    private IEnumerator BossMoveUp()
    {
        Hashtable hash = new Hashtable();

        hash.Add("y", 9.75f);
        hash.Add("delay", 0.5f);
        hash.Add("speed", 1f);
        hash.Add("easetype", iTween.EaseType.easeInOutExpo);

        iTween.MoveTo(gameObject, hash);

        yield return 0;
    }

    /// <summary>
    /// EffNum 1 spawns Attack5Data[1] and 2 spawns [2], both under the anchor [0]; any other value
    /// spawns nothing.
    /// </summary>
    private IEnumerator Attack5EffectStart(int EffNum)
    {
        if (EffNum == 1)
        {
            GameObject TempCrack = Instantiate(Attack5Data[1], Attack5Data[0].transform.position, Attack5Data[0].transform.rotation) as GameObject;
            TempCrack.transform.parent = Attack5Data[0].transform;
        }
        else if (EffNum == 2)
        {
            GameObject TempCrack = Instantiate(Attack5Data[2], Attack5Data[0].transform.position, Attack5Data[0].transform.rotation) as GameObject;
            TempCrack.transform.parent = Attack5Data[0].transform;
        }

        yield return 0;
    }

    private void CrackCreate()
    {
        GameObject TempAttack5_1 = Instantiate(Attack5Data[0], Attack5Data[2].transform.position, Attack5Data[2].transform.rotation) as GameObject;
        GameObject TempAttack5_2 = Instantiate(Attack5Data[0], Attack5Data[3].transform.position, Attack5Data[3].transform.rotation) as GameObject;

        TempAttack5_1.transform.parent = transform;
        TempAttack5_2.transform.parent = transform;
    }



    /// <summary>
    /// Animation 3 for one second, then back to 1.
    /// </summary>
    public IEnumerator BossAttackMotion()
    {
        aniBoss.SetInteger("AnimationID", 3);

        yield return new WaitForSeconds(1f);

        aniBoss.SetInteger("AnimationID", 1);

        yield return 0;
    }



    // 바닥 회전하기
    private IEnumerator FloorRotate(int i)
    {
        // Each case shows or hides one Attack3Data part and picks a 35 degree z turn for
        // Attack3Data[0]. Cases 3 and 4 reverse cases 1 and 2: case 1 hides [2] and turns +35,
        // case 3 shows [2] and turns -35.
        Hashtable hash = new Hashtable();

        if (i == 1)
        { 
            isRotateAttack = true;
            Attack3Data[2].SetActive(false);

            hash.Add("z", 35f);
        }
        else if (i == 2)
        {
            isRotateAttack = true;
            Attack3Data[1].SetActive(false);

            hash.Add("z", -35f);
        }
        else if (i == 3)
        {
            Attack3Data[2].SetActive(true);

            hash.Add("z", -35f);
        }
        else if (i == 4)
        {
            Attack3Data[1].SetActive(true);

            hash.Add("z", 35f);
        }



        // 뒤집을 변수 해시테이블에 담기
        hash.Add("delay", 0f);
        hash.Add("speed", 10f);
        hash.Add("easetype", iTween.EaseType.linear);

        // RotateAdd adds to the current rotation, so repeated calls accumulate rather than set an
        // absolute angle.
        iTween.RotateAdd(Attack3Data[0], hash);

        yield return 0;
    }
}
