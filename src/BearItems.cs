/*
 * A collectable bear that plays a pickup sound when taken, removes itself, clears the prompt and
 * takes 10 from the linked enemyController's health; focusing highlights it and shows the key
 * prompt.
 */
using TMPro;
using UnityEngine;

public class BearItems : Collectable
{
    [SerializeField]
    private enemyController enemyController;


    [SerializeField]
    private GameObject BearObject;
    [SerializeField]
    private bool isCollected;

    [SerializeField]
    private AudioSource bearAudioSource;

    [SerializeField]
    private AudioClip PickUpSound;

    public override void OnInteract()
    {
        isCollected = true;
        bearAudioSource.PlayOneShot(PickUpSound);
        Collect();

        TxtMesaj.text = "";
        // Subtracts straight from the public field, so 100 becomes 90 after one bear.
        enemyController.health = enemyController.health - 10f;
    }

    public override void OnFocus()
    {
        ToggleHighLight(true);
        TxtMesaj.text = Controller.instance.interactionKey.ToString() + " tuşuna basarak Ayıcığı alabilirsiniz.";
    }

    public override void OnLosefocus()
    {
        ToggleHighLight(false);
    }
}
