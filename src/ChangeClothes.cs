/*
 * Swaps which outfit object is active, either through the public gymuni and uniform methods or
 * through keys read as a collider leaves the trigger. Each switch shows one of uni or gymuniform
 * and hides BloodyUniform. Entering the trigger shows the two outfit buttons, and leaving hides
 * them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ControlFreak2;

public class ChangeClothes : MonoBehaviour
{
    public PlayerScriptByWelrerio PlayerController;
    public GameObject BloodyUniform;
    public GameObject unibutton;
    public GameObject gymbutton;
    public GameObject gymuniform;
    public GameObject uni;
    void Start()
    {
        
    }

    public void OnTriggerExit(Collider other)
    {
        // R and E are checked only in the frame a collider exits, so a key counts only if it is
        // pressed in that frame. If both are pressed, the E branch runs last and its outfit wins.
        if (CF2Input.GetKeyDown(KeyCode.R))
        {
            uni.SetActive(false);
            gymuniform.SetActive(true);
            BloodyUniform.SetActive(false);
        }
        if (CF2Input.GetKeyDown(KeyCode.E))
        {
            uni.SetActive(true);
            gymuniform.SetActive(false);
            BloodyUniform.SetActive(false);
        }
        gymbutton.SetActive(false);
        unibutton .SetActive(false);
    }
    void OnTriggerEnter (Collider other)
    {
        gymbutton.SetActive(true);
        unibutton.SetActive(true);
    }

    IEnumerator Kill()
    {
        yield return new WaitForSeconds(0.3f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Same effect as the R branch in OnTriggerExit.
    /// </summary>
    public void gymuni()
    {
        uni.SetActive(false);
        gymuniform.SetActive(true);
        BloodyUniform.SetActive(false);
    }
    public void uniform()
    {
        uni.SetActive(true);
        gymuniform.SetActive(false);
        BloodyUniform.SetActive(false);
    }
}
