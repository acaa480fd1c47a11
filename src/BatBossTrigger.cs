using UnityEngine;

public class BatBossTrigger : MonoBehaviour {

    // 매니저에게 명령
    public BatBossManager bossManager;

    // 발동 유무
    public bool isOnTrigger = true;



    void OnTriggerEnter(Collider other)
    {
        // The latch makes the boss entrance start only on the player's first entry.
        if (isOnTrigger && other.CompareTag("Player"))
        {
            isOnTrigger = false;

            // 보스가 나타나고 HP가 표시되면
            StartCoroutine(bossManager.BossStartState());
        }
    }
}
