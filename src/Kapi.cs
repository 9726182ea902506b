/*
 * A door that eases every frame toward an open or closed yaw and flips state when interacted with,
 * playing open, close or locked sounds. While it is focused, it shows a prompt in TxtMesaj that
 * depends on whether it is locked or open.
 */
using UnityEngine;

public class Kapi : Interactable
{ 
    public bool isLocked;
    public bool isOpen;
    public float speed= 3f;
    public float openAngle = 93f;
    /// <summary>
    /// closeAngle defaults to 0, so the closed yaw is 0 unless it is set.
    /// </summary>
    public float closeAngle ;

    [SerializeField] private GameObject DoorObject;
    private RaycastHit hit;
    
    [SerializeField] private AudioSource doorAudioSource;
    [SerializeField] private AudioClip openSound;
    [SerializeField] private AudioClip closeSound;
    [SerializeField] private AudioClip lockedSound;
    [SerializeField] private AudioClip unlockedSound;

    private void RotateDoor()
    {
        Quaternion target;

        if (isOpen)
        {
            target = Quaternion.Euler(transform.eulerAngles.x, openAngle, transform.eulerAngles.z);
        }
        else
        {
            target = Quaternion.Euler(transform.eulerAngles.x, closeAngle, transform.eulerAngles.z);
        }
        // Slerp by speed * deltaTime closes a fraction of the gap each frame, so the door slows
        // near its target; x and z tilt are kept.
        transform.rotation = Quaternion.Slerp(transform.rotation, target, speed * Time.deltaTime);

    }

    private void ToggleDoor()
    {
        // A locked door only plays lockedSound; PickUpKey.UnLock clears isLocked.
        if (!isLocked)    
        {
            if (isOpen)
            {
                isOpen = false;
                doorAudioSource.PlayOneShot(closeSound);
            }
            else
            {
                isOpen = true;
                doorAudioSource.PlayOneShot(openSound);
            }
        }
        else
        {
            doorAudioSource.PlayOneShot(lockedSound);
        }
           
    }

    private void Update()
    {
        RotateDoor();
        
    }

    public override void OnInteract()
    {
            ToggleDoor();
    }

    public override void OnFocus()
    {
        ToggleHighLight(true);

        if (isLocked)
        {
            TxtMesaj.text = "Kapı kilitli. Anahtarı bulmadan açamazsınız.";

        }
        else
        {
            TxtMesaj.text = Controller.instance.interactionKey + " tuşuna basarak kapıyı " + (isOpen ? "kapat" : "aç") +
                            "abilirsiniz.";
        }
    }

    public override void OnLosefocus()
    {
        ToggleHighLight(false);
    }
}
