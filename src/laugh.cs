/*
 * Plays a timed laugh when L is pressed. It locks movement, stops both ambient sounds and steps
 * the idle animation through four laugh clips while laughSound plays. It then restarts HighSound,
 * switches to the lively idle, walk and sprint animations and frees the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ControlFreak2;

public class laugh : MonoBehaviour
{
    public laugh Script;
    public PlayerScriptByWelrerio PlayerController;
    public GameObject Player;
    public AudioSource HighSound;
    public AudioSource LowSound;
    public AudioSource laughSound;
    /// <summary>
    /// Cleared only at the end of Laugh, 13.55 seconds after the key press
    /// (0.4+1.85+1.5+1.7+8+0.1), so L is ignored until then.
    /// </summary>
    bool laughing;
    // Update is called once per frame
    void Update()
    {
        if (CF2Input.GetKeyDown(KeyCode.L) && !laughing)
        {
            StartCoroutine(Laugh());
        }
    }
    IEnumerator Laugh ()
    {
        laughing = true;
        PlayerController.ICanMove = false;
        LowSound.Stop();
        HighSound.Stop();
        yield return new WaitForSeconds(0.4f);
        PlayerController.IdleAnim = "f02_laugh_01";
        laughSound.Play();
        yield return new WaitForSeconds(1.85f);
        PlayerController.IdleAnim = "f02_laugh_02";
        yield return new WaitForSeconds(1.5f);
        PlayerController.IdleAnim = "f02_laugh_03";
        yield return new WaitForSeconds(1.7f);
        PlayerController.IdleAnim = "f02_laugh_04";
        yield return new WaitForSeconds(8f);
        HighSound.Play();
        PlayerController.IdleAnim = "f02_idleLively_00";
        PlayerController.SprintAnim = "f02_newSprint_00";
        PlayerController.WalkAnim = "f02_walkLively_00";
        yield return new WaitForSeconds(0.1f);
        laughSound.Stop();
        PlayerController.ICanMove = true;
        laughing = false;
    }
}
