using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



//This class works for teleportation from outside to inside and viceversa. It creates a black background
//on the entry box to tranistion between scenes. Also, changes the view of camera.

public class EnterLawn : MonoBehaviour {

    public Image blackScreen;
    public GameObject kitchen;
    public GameObject lawn;
  
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
           // The object's name picks the direction. Only objects named exactly EnterLawn or
           // EnterHouse do anything.
           if(gameObject.name.Equals("EnterLawn"))
            {
                blackScreen.gameObject.SetActive(true);
                kitchen.SetActive(false);
                lawn.SetActive(true);
                // The first child marks the arrival point on the other side.
                other.gameObject.transform.position = transform.GetChild(0).position;
                StartCoroutine(fadeOut());
            }
           else if (gameObject.name.Equals("EnterHouse"))
            {
                blackScreen.gameObject.SetActive(true);
                kitchen.SetActive(true);
                lawn.SetActive(false);
                other.gameObject.transform.position = transform.GetChild(0).position;
                StartCoroutine(fadeOut());

            }
           
        }
    }



    /// <summary>
    /// The screen stays black for 1 second, fades to transparent over 2 seconds, then is hidden: 3
    /// seconds in all.
    /// </summary>
    IEnumerator fadeOut()
    {
        // An earlier fade left the screen clear, so it is made black again first.
        blackScreen.CrossFadeAlpha(1f, 0f, true);
       
        yield return new WaitForSeconds(1f);



        // The last argument ignores time scale, so the fade still runs when the game is paused.
        blackScreen.CrossFadeAlpha(0.0f, 2f, true);

        yield return new WaitForSeconds(2f);

        blackScreen.gameObject.SetActive(false);
    }
}
