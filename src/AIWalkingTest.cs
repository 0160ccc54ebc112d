/*
 * Drives a NavMeshAgent toward the Point object every frame. When this object's trigger meets a
 * collider tagged PointIn, it turns MyStudent to Point's rotation and, after 0.35 seconds, plays
 * the InPointAnimation clip on MyStudent's Animation component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class AIWalkingTest : MonoBehaviour
{
    public GameObject Point;
    public string IdleAnimation;
    public string InPointAnimation;
    public string WalkAnimation;
    public string SprintAnimation;
    public Transform MyStudent;
    
    /// <summary>
    /// Filled in Start and used every Update, so the GameObject needs a NavMeshAgent component.
    /// </summary>
    NavMeshAgent TheAgent;
    
    void Start()
    {
        TheAgent = GetComponent<NavMeshAgent>();
    }

    
    void Update()
    {
        // The destination is set again every frame, so moving Point at runtime redirects the
        // agent.
        TheAgent.SetDestination(Point.transform.position);
    }
    void OnTriggerEnter (Collider prompttrigger)
    {
        if (prompttrigger.CompareTag("PointIn"))
            {
                MyStudent.transform.localRotation = Point.transform.rotation;
                StartCoroutine(InPoint());
            }
    }

    void OnTriggerExit(Collider prompttrigger) 
    {
        if (prompttrigger.CompareTag("PointIn"))
        {
            
        }
    }
    IEnumerator InPoint ()
    {
        Debug.Log("Wow!");
        yield return new WaitForSeconds(0.35f);
        MyStudent.transform.localRotation = Point.transform.rotation;
        MyStudent.GetComponent<Animation>().Play(InPointAnimation);
    }
}
