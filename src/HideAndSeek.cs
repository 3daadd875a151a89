using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

//This Script is attached to all objects that has the ability to catch player in Hide and Seek. When player enters in range
//disable the seek button for other objects and enables it for this. On clicking seek play the player's push animation and update the
//player count.
public class HideAndSeek : MonoBehaviour {

    public Button Seek;
    public AudioClip catching;
	
    Collider col;
    AudioSource audioSource;
    GameObject Player;
    UnityAction Click;

	// Use this for initialization
	void Start ()
    {
        audioSource = GetComponentInParent<AudioSource>();  //  audio 
        col = GetComponent<BoxCollider>();                  //  box collider
        foreach (PlayerMovement players in FindObjectsOfType<PlayerMovement>())
        {
            if (players.gameObject.activeInHierarchy)
            {
                Player = players.gameObject;
            }
        }

        Player = GameObject.FindGameObjectWithTag("Player");
    }

    public void gotCought()
    {
        Player.GetComponent<Animator>().Play("Push");
        GetComponent<Animator>().SetBool("seeked", true);
        // A static count shared by every catchable object.
        LevelObjectsController.mPeople++;
        
       // The button keeps the delegate it was given in OnTriggerEnter, so this only changes Click
       // itself.
       Click -= SendObject;

    }
 
    private void OnTriggerEnter(Collider other) 
	{
		if (other.gameObject.CompareTag("Player") )  //  the player enters range
        {
            // The Seek button is shared. Clearing listeners another object added means a click
            // catches only this one.
            Seek.onClick.RemoveAllListeners();

            Click += SendObject;
            Seek.onClick.AddListener(Click);


            Seek.gameObject.SetActive(true);

        }
	}

    private void OnTriggerExit(Collider other) 
	{
        if (other.gameObject.CompareTag("Player")) // if player exits turn off the seek button
        {
            // Leaving range drops this object's listener and hides the shared button.
            Seek.onClick.RemoveAllListeners();
            Click -= SendObject;
            Seek.gameObject.SetActive(false);
        }

    }

    private void SendObject()
    {
        // The collider goes off first so the player cannot enter again and catch this object
        // twice.
        col.enabled = false;

        audioSource.PlayOneShot(catching, 0.7F);
        Seek.gameObject.SetActive(false);

        gotCought();
    }


}
