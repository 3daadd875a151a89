using System.Collections;
using System.Collections.Generic;
using UnityEngine;


//This class is attached to all doors. Its makes the door to open when player comes near. Shuts it automatically.
//It updates the items.

public class DoorOpenInside : MonoBehaviour {

    public GameObject RoomItems;

    Animator m_Animator;
    BoxCollider boxcollider;
    Transform outsideObject;
    // Use this for initialization
    void Start () {
        m_Animator = GetComponentInParent<Animator>();
        boxcollider = transform.parent.GetComponentInParent<BoxCollider>();
        // Requires a sibling named Outside under the same parent.
        outsideObject = transform.parent.Find("Outside");


	}
	

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Man"))
        {
            m_Animator.SetBool("inside", true);
            // The Outside trigger is hidden while the door is open so it cannot fire the other
            // way.
            outsideObject.gameObject.SetActive(false);
            StartCoroutine(shutDoor());

            // A solid parent collider would block passage, so it is disabled while the door is
            // open.
            if (!boxcollider.isTrigger)
                boxcollider.enabled = false;
        }
    }

    /// <summary>
    /// Every entry starts another timer. Each one closes the door after 5 seconds, restores the
    /// triggers and hides the room items.
    /// </summary>
    IEnumerator shutDoor()
    {
        yield return new WaitForSeconds(5f);
        m_Animator.SetBool("inside", false);
        outsideObject.gameObject.SetActive(true);
        boxcollider.enabled = true;
        RoomItems.SetActive(false);
    }


}
