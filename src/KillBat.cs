/*
 * Runs a scripted kill on one NPC. When the player is closer than Distance and presses F, Kill
 * freezes the player, turns both characters to face each other, and disables the NPC's
 * AIWalkingTest and NavMeshAgent. After 0.35 seconds it plays paired animations, sounds and blood
 * effects. After 5.5 more it sets the post-kill animations, enables Drag and Move, and disables
 * this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ControlFreak2;

public class KillBat : MonoBehaviour
{
    public KillBat Script;
    public AIWalkingTest ScriptLol;
    public UnityEngine.AI.NavMeshAgent Navegation;
    public GameObject Move;
    public PlayerScriptByWelrerio PlayerController;
    public GameObject Player;
    public Animation NPCAnim;
    public GameObject NPC;
    public GameObject BloodParticle;
    public GameObject BloodyUniform;
    public GameObject Drag;
    public AudioSource HighSound;
    public AudioSource LowSound;
    public Animator NPCAnimator;
    [Range(0.5f, 10.0f)]
    public float Distance;
    public AudioSource KnifeSound;
    /// <summary>
    /// Set at the start of Kill and never cleared, so F can start the kill only once.
    /// </summary>
    bool killing;
    // Update is called once per frame
    void Update()
    {
         if (Vector3.Distance(Player.transform.position, NPC.transform.position) < Distance)
            {
                if (CF2Input.GetKeyDown(KeyCode.F) && !killing)
                    {
                        StartCoroutine(Kill());
                    }
                    
            }
    }

    IEnumerator Kill()
    {
        killing = true;
        NPCAnimator.enabled = true;
        NPCAnim.enabled = true;
        PlayerController.ICanMove = false;
        NPC.transform.LookAt(Player.transform);
        ScriptLol.enabled = false;
        Navegation.enabled = false;
        Player.transform.LookAt(NPC.transform);
        yield return new WaitForSeconds(0.35f);
        LowSound.Play();
        HighSound.Stop();
        PlayerController.IdleAnim = "f02_batLowSanityA_00";
        NPC.GetComponent<Animation>().Play("f02_batLowSanityB_00");
        BloodParticle.SetActive(true);
        KnifeSound.Play();
        BloodyUniform.SetActive(true);
        yield return new WaitForSeconds(5.5f);
        Drag.SetActive(true);
        PlayerController.IdleAnim = "f02_snapIdle_00";
        PlayerController.WalkAnim = "f02_snapWalk_00";
        PlayerController.SprintAnim = "f02_sixRun_00";
        Move.SetActive(true);
        BloodParticle.SetActive(true);
        // Disabling the component stops Update but not this coroutine. The coroutine still
        // restores movement 0.8 seconds later and turns off the NPC's Animator and Animation after
        // another 0.8.
        this.enabled = false;
        yield return new WaitForSeconds(0.8f);
        PlayerController.ICanMove = true;
        yield return new WaitForSeconds(0.8f);
        NPCAnimator.enabled = false;
        NPCAnim.enabled = false;
    }
}
