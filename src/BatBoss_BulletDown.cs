/*
 * Lowers the object it sits on in two chained tweens and then destroys it: first to y 8 at speed
 * 1, then, through iTween's oncomplete callback, to y 0 at speed 5, whose completion calls
 * DestoryObject.
 */
using UnityEngine;
using System.Collections;

public class BatBoss_BulletDown : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(MoveDownStart());
	}

    private IEnumerator MoveDownStart()
    {
        Hashtable hash = new Hashtable();

        hash.Add("y", 8f);
        hash.Add("speed", 1f);
        hash.Add("easetype", iTween.EaseType.linear);

        hash.Add("oncomplete", "MoveDown2");
        hash.Add("oncompletetarget", gameObject);

        iTween.MoveTo(gameObject, hash);

        yield return 0;
    }

    private void MoveDown2()
    {
        Hashtable hash = new Hashtable();

        hash.Add("y", 0f);
        hash.Add("speed", 5f);
        hash.Add("easetype", iTween.EaseType.linear);

        hash.Add("oncomplete", "DestoryObject");
        hash.Add("oncompletetarget", gameObject);

        iTween.MoveTo(gameObject, hash);
    }

    private void DestoryObject()
    {
        Destroy(gameObject);
    }
}
