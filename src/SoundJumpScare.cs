/*
 * A trigger that plays a clip once when a Player-tagged collider enters, then destroys its own
 * object after ClipLength seconds.
 */
using System.Collections;
using UnityEngine;

public class SoundJumpScare : MonoBehaviour
{
    [SerializeField] private AudioSource audioSource;
    public AudioClip AudioClip;
    public float ClipLength = 1f;

    private void OnTriggerEnter(Collider other)
    {
        // A second entry before the object is destroyed starts another play.
        if (other.CompareTag("Player"))
        {
            StartCoroutine(PlaySound());
        }
    }

    private IEnumerator PlaySound()
    {
        
        audioSource.PlayOneShot(AudioClip);
        
        
        yield return new WaitForSeconds(ClipLength);
        
        Destroy(this.gameObject);
    }
}
