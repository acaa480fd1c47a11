/*
 * Lowers the left and right floor pieces to y 0 with iTween. Both sides run in parallel, and the
 * pieces on each side start in turn, 0.3 s apart.
 */
using UnityEngine;
using System.Collections;

public class MoveDownFloor : MonoBehaviour {

    // 0~2 왼쪽
    public GameObject[] LeftFloors;

    // 3~5 오른쪽
    public GameObject[] RightFloors;

    // 바닥 내려오기 시작
    public void FloorMoveDownStart()
    {
        // Both coroutines start in the same frame and run independently of each other.
        StartCoroutine(LeftFloorsDown());
        StartCoroutine(RightFloorsDown());
    }

    



    public IEnumerator LeftFloorsDown()
    {
        for (int i = 0; i < LeftFloors.Length; i++)
        {
            Hashtable hash = new Hashtable();

            hash.Add("y", 0);
            hash.Add("delay", 0f);
            hash.Add("speed", 3f);
            hash.Add("easetype", iTween.EaseType.easeInCubic);

            iTween.MoveTo(LeftFloors[i], hash);

            // Staggered starts: with three floors on a side, the third begins 0.6 s after the
            // first. Each tween uses speed 3 with easeInCubic.
            yield return new WaitForSeconds(0.3f);
        }
    }

    public IEnumerator RightFloorsDown()
    {
        for (int i = 0; i < RightFloors.Length; i++)
        {
            Hashtable hash = new Hashtable();

            hash.Add("y", 0);
            hash.Add("delay", 0f);
            hash.Add("speed", 3f);
            hash.Add("easetype", iTween.EaseType.easeInCubic);

            iTween.MoveTo(RightFloors[i], hash);

            yield return new WaitForSeconds(0.3f);
        }
    }


}
