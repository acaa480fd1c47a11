/*
 * Moves a spawned bullet group through three stages, then destroys it. First the whole object goes
 * to the scene anchor Attack4Pos1. Next, the outer grandchildren of children "1" and "2" spread to
 * Attack4Pos2 and Attack4Pos3. Last, both children slide to fixed x values and drop to y 0. Each
 * stage starts from an oncomplete callback on one of child "2"'s tweens, so child "1" is never
 * waited on. The anchors and children are looked up by name in Start.
 */
using UnityEngine;
using System.Collections;

public class BulletsMoving : MonoBehaviour {

    private GameObject pos1, pos2, pos3;

    private GameObject child1, child2;

	// Use this for initialization
	void Start () {
        pos1 = GameObject.Find("Attack4Pos1");
        pos2 = GameObject.Find("Attack4Pos2");
        pos3 = GameObject.Find("Attack4Pos3");

        child1 = transform.FindChild("1").gameObject;
        child2 = transform.FindChild("2").gameObject;

        StartCoroutine(BulletsMoveStart());
	}

    // 총알들 움직이기 시작
    private IEnumerator BulletsMoveStart()
    {
        // 생성되는 중 : 0
        yield return new WaitForSeconds(0.01f);

        Hashtable hash = new Hashtable();

        // The whole group travels to pos1 at speed 2, and arrival starts the spread.
        hash.Add("position", pos1.transform.position);
        hash.Add("speed", 2f);
        hash.Add("easetype", iTween.EaseType.linear);

        hash.Add("oncomplete", "DiffusionStart");
        hash.Add("oncompletetarget", gameObject);

        iTween.MoveTo(gameObject, hash);

        yield return 0;
    }

    // 확산 시작
    private void DiffusionStart()
    {
        // 자식 이름은 2번이며 12시 방향 알려줌
        Diffusion2Start();

        Hashtable hash = new Hashtable();

        hash.Add("position", pos2.transform.position);
        hash.Add("speed", 1f);
        hash.Add("easetype", iTween.EaseType.linear);

        // Grandchildren 0 and 2 of child "1" spread to pos2 and pos3; grandchild 1 stays put.
        iTween.MoveTo(child1.transform.GetChild(0).gameObject, hash);

        Hashtable hash2 = new Hashtable();

        hash2.Add("position", pos3.transform.position);
        hash2.Add("speed", 1f);
        hash2.Add("easetype", iTween.EaseType.linear);

        iTween.MoveTo(child1.transform.GetChild(2).gameObject, hash2);
    }

    private void Diffusion2Start()
    {
        Hashtable hash = new Hashtable();

        hash.Add("position", pos2.transform.position);
        hash.Add("speed", 1f);
        hash.Add("easetype", iTween.EaseType.linear);

        iTween.MoveTo(child2.transform.GetChild(0).gameObject, hash);

        Hashtable hash2 = new Hashtable();

        hash2.Add("position", pos3.transform.position);
        hash2.Add("speed", 1f);
        hash2.Add("easetype", iTween.EaseType.linear);
        // Only this tween of child "2"'s grandchild 2 chains on, so its arrival starts the
        // horizontal stage for both children.
        hash2.Add("oncomplete", "BulletsMoveX");
        hash2.Add("oncompletetarget", gameObject);

        iTween.MoveTo(child2.transform.GetChild(2).gameObject, hash2);
    }

    // 확산이 끝나면 움직이기
    //
    // X로 벽에 도달하기
    private void BulletsMoveX()
    {
        Hashtable hash = new Hashtable();

        // Fixed world x targets: child "1" goes to -9.5 and child "2" to -4.3, both at speed 1.
        hash.Add("x", -9.5f);
        hash.Add("speed", 1f);
        hash.Add("easetype", iTween.EaseType.linear);

        iTween.MoveTo(child1.gameObject, hash);

        Hashtable hash2 = new Hashtable();

        hash2.Add("x", -4.3f);
        hash2.Add("speed", 1f);
        hash2.Add("easetype", iTween.EaseType.linear);
        hash2.Add("oncomplete", "BulletsMoveY");
        hash2.Add("oncompletetarget", gameObject);

        iTween.MoveTo(child2.gameObject, hash2);
    }

    // Y로 바닥에 도달하기
    private void BulletsMoveY()
    {
        Hashtable hash = new Hashtable();

        hash.Add("y", 0f);
        hash.Add("speed", 1f);
        hash.Add("easetype", iTween.EaseType.linear);

        iTween.MoveTo(child1.gameObject, hash);

        Hashtable hash2 = new Hashtable();

        hash2.Add("y", 0f);
        hash2.Add("speed", 1f);
        hash2.Add("easetype", iTween.EaseType.linear);
        // The group is destroyed when child "2" reaches y 0.
        hash2.Add("oncomplete", "BulletDestory");
        hash2.Add("oncompletetarget", gameObject);

        iTween.MoveTo(child2.gameObject, hash2);
    }

    // 다 사용하고나서 파괴
    private void BulletDestory()
    {
        Destroy(gameObject);
    }
}
