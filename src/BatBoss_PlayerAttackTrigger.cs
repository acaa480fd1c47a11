/*
 * A floor switch that the player lights by entering its trigger. isSwitchOn, which BatBossManager
 * polls, blocks re-entry until SwitchOff clears it. SwitchOff runs after 8 s, unless the manager
 * cancels the timer and calls it itself. OnOffEffect[0] is the lit visual and [1] the unlit one.
 */
using UnityEngine;
using System.Collections;

public class BatBoss_PlayerAttackTrigger : MonoBehaviour {

    public enum LeftRight
    {
        LEFT, RIGHT
    }

    public LeftRight option;

    public GameObject[] OnOffEffect;

    public bool isSwitchOn = false;

    void Start () {
    }

    void Update () {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player") && isSwitchOn == false)
        {
            isSwitchOn = true;
            SwitchOn();

            // Started by name so that StopCoroutine("SwitchExit") can cancel it.
            StartCoroutine("SwitchExit");
        }
    }

    public IEnumerator SwitchExit()
    {
        yield return new WaitForSeconds(8f);
        SwitchOff();
        Debug.Log("qwdqwdqwdqdwqwdaaaa");
    }

    public void SwitchOn()
    {
        OnOffEffect[0].SetActive(true);
        OnOffEffect[1].SetActive(false);
    }

    public void SwitchOff()
    {
        OnOffEffect[0].SetActive(false);
        OnOffEffect[1].SetActive(true);

        isSwitchOn = false;
    }
}
