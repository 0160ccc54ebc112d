/*
 * At start, hides the kill button, the seven NPC objects and knife, and shows knife1. Any object
 * entering the trigger reverses all of this.
 */
using UnityEngine;

public class PickUP1 : MonoBehaviour
{
    public GameObject killbutton;
    public GameObject knife;
    public GameObject knife1;
    public GameObject NPC1;
    public GameObject NPC2;
    public GameObject NPC3;
    public GameObject NPC4;
    public GameObject NPC5;
    public GameObject NPC6;
    public GameObject NPC7;
    void Start()
    {
        killbutton.SetActive(false);
        NPC1.SetActive(false);
        NPC2.SetActive(false);
        NPC3.SetActive(false);
        NPC4.SetActive(false);
        NPC5.SetActive(false);
        NPC6.SetActive(false);
        NPC7.SetActive(false);
        knife1.SetActive(true);
        knife.SetActive(false);
    }
    /// <summary>
    /// Later entries run this again and give the same result.
    /// </summary>
    void OnTriggerEnter ()
    {
        killbutton.SetActive(true);
        NPC1.SetActive(true);
        NPC2.SetActive(true);
        NPC3.SetActive(true);
        NPC4.SetActive(true);
        NPC5.SetActive(true);
        NPC6.SetActive(true);
        NPC7.SetActive(true);
        knife1.SetActive(false);
        knife.SetActive(true);
    }
}
