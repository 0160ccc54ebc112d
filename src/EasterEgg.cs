/*
 * Shows the uniform and the first hair at start and hides Hair2 and Body. Any trigger entry shows
 * Hair2 and Body and hides the uniform, Gym, the other hairs and Body2.
 */
using UnityEngine;

public class EasterEgg : MonoBehaviour
{
    public GameObject Uniform;
    public GameObject Gym;
    public GameObject Hair1;
    public GameObject Hair2;
    public GameObject Body;
    public GameObject Hair3;
    public GameObject Body2;
    void Start()
    {
        Uniform.SetActive(true);
        Hair1.SetActive(true);
        Hair2.SetActive(false);
        Body.SetActive(false);
    }

    void OnTriggerEnter()
    {
        Uniform.SetActive(false);
        Gym.SetActive(false);
        Hair1.SetActive(false);
        Hair2.SetActive(true);
        Body.SetActive(true);
        Hair3.SetActive(false);
        Body2.SetActive(false);
    }
}
