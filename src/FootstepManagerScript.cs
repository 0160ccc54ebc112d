/*
 * Plays one clip picked at random from _audioClips as a one-shot whenever a collider tagged
 * FootstepCollider enters the trigger.
 */
using UnityEngine;

public class FootstepManagerScript : MonoBehaviour
{
    [SerializeField]
    AudioClip[] _audioClips;
    [SerializeField]
    AudioSource _audioSource;
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("FootstepCollider") )
        {
            _audioSource.PlayOneShot(_audioClips[Random.Range(0, _audioClips.Length)]);
        }

        
    }
}
