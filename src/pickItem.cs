using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;


//This class allows the player to pick(pickupItem) and place(placeItem) objects when it is close at a specific place. 
//It is used when player has to change a tattered pillow with a new one or there is spider net which can be removed.
//It also requirePosition so that player is moved to a given position.

public class pickItem : MonoBehaviour {
    public GameObject item;
	/// <summary>
	/// Indexed by gameplay.count, so it needs one button per skin index in use.
	/// </summary>
	public Button[] pickup;

    /// <summary>
    /// Limits the inspector value to 1 or 2. It is passed unchanged to PlayerMovement.
    /// </summary>
    [Range(1, 2)]
    public int m_Animation;

    /// <summary>
    /// Flags are checked in order pickupItem, placeItem, throwParticles, and only the first true
    /// one acts.
    /// </summary>
    public bool placeItem;  //  the picking up  item and placing item are different
    public bool pickupItem;
    public bool throwParticles;
    public bool requirePosition;

    PlayerMovementListener listener;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))  //  player enters
        {
            if (pickupItem) //   it is one of the pickableItem
            {
                // The entering player object must carry a PlayerMovement component.
                listener = other.gameObject.GetComponent<PlayerMovement>();
                listener.ItemToPickUp(item, m_Animation);

                // The first child's position is passed as the spot the player is moved to.
                if(requirePosition)
                {
                    // calling a position for specific items
                    listener.PlayerPosition(transform.GetChild(0).position);
                }

				// Shows the action button belonging to the current skin.
				pickup [gameplay.count].gameObject.SetActive (true);

            }
            else if (placeItem)     //it is a placeable item
            {
                listener = other.gameObject.GetComponent<PlayerMovement>();
                // Every branch except a plain pickup reads the first child's position, so this
                // object needs a child.
                listener.PlaceItem(transform.GetChild(0).position,m_Animation);
                pickup [gameplay.count].gameObject.SetActive (true);
            }
            else if (throwParticles)        //  the particles are thown in this case
            {
                listener = other.gameObject.GetComponent<PlayerMovement>();
                listener.ThrowParticles(gameObject ,transform.GetChild(0).position, m_Animation);
                pickup[gameplay.count].gameObject.SetActive (true);
            }
        }

    }

	
}
