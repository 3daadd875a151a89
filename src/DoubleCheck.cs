using UnityEngine;


// This script will be attached all doors which open inside.
// This make sure you don't go into another room if you and the door don't collide.

public class DoubleCheck : MonoBehaviour {

    bool counting;

    public GameObject RoomItems;
    bool PlayerEntered;

    /// <summary>
    /// Countdown window in seconds. It is reset to 10 whenever a check ends, so the next
    /// StartCountDown gets a full 10 seconds.
    /// </summary>
    float time = 10.0f;


	void Start () {
      
    }

    /// <summary>
    /// DoorOpenOutside enables this component and then calls this, so the countdown only runs while
    /// the component is enabled.
    /// </summary>
    public void StartCountDown()
    {
        counting = true;
        PlayerEntered = false;
    }

	void Update ()
     {
         // If time is not calculated by countdown, decrease time. Otherwise, count 10 seconds and turn on items and off previous items.  
         if (counting && time > -1.0f)
             time -= Time.deltaTime;

         // If the player has not entered within the window, the room items are switched off and
         // the check disables itself.
         if( PlayerEntered == false && time < 0.0f)
         {
             print("Update Items Off.");
             if (RoomItems != null)
                 RoomItems.SetActive(false);

             counting = false;
             time = 10.0f;
             this.GetComponent<DoubleCheck>().enabled = false;
         }
        
	}

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            PlayerEntered = true;
            // A player arriving within the window leaves the room items on and just ends the
            // check.
            if (time < 0.0f)
            {
                print("Items Off.");
                RoomItems.SetActive(false);
                counting = false;
                time = 10.0f;
                this.GetComponent<DoubleCheck>().enabled = false;

            }
            else if (time > 0.0f)
            {
                print("Items On.");
                counting = false;
                time = 10.0f;
                this.GetComponent<DoubleCheck>().enabled = false;
            }
        }
    }




}
