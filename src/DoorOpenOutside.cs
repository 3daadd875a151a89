/*
 * Opens a door when a Man-tagged collider enters this trigger, shows the room's items and starts
 * that room's DoubleCheck countdown. A coroutine closes the door five seconds later. The inside
 * trigger, this trigger and the parent-chain BoxCollider are switched off while the door is open,
 * and shutDoor switches them all back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//This class is attached to all doors. Its makes the door to open when player comes near. Shuts it automatically.
//It updates the items. It enables the double check object.

public class DoorOpenOutside : MonoBehaviour {

    public GameObject RoomItems;
    

    Animator m_Animator;
    BoxCollider boxcollider;
    Transform insideObject;

	// Use this for initialization
	void Start () {
        m_Animator = GetComponentInParent<Animator>();
        boxcollider = transform.parent.GetComponentInParent<BoxCollider>();
        // Assumes the inside trigger is the parent's first child.
        insideObject = transform.parent.GetChild(0);
        
	}
	

    private void OnTriggerEnter(Collider other)
    {
        print("Parent = " + transform.parent.name);
        if (other.gameObject.CompareTag("Man"))
        {
            m_Animator.SetBool("openDoor", true);
            
            insideObject.gameObject.SetActive(false);
            // Switching this trigger off stops repeated entries from starting a second shutDoor
            // while the door is open.
            GetComponent<BoxCollider>().enabled = false;
            RoomItems.SetActive(true);

            GameObject RoomDoubleCheck = RoomItems.transform.Find("DoubleCheck").gameObject;
            // DoubleCheck disables itself once it resolves, so it is re-enabled here; RoomItems
            // needs a direct child named DoubleCheck.
            RoomDoubleCheck.GetComponent<DoubleCheck>().enabled = true;
          
            RoomDoubleCheck.GetComponent<DoubleCheck>().StartCountDown();
          
            StartCoroutine(shutDoor(other.gameObject));

            if (!boxcollider.isTrigger)
                boxcollider.enabled = false;
        }
    }

    IEnumerator shutDoor(GameObject player)
    {
        yield return new WaitForSeconds(2f);
        player.transform.position = Vector3.MoveTowards(player.transform.position, insideObject.position, Time.deltaTime * 2f);
        yield return new WaitForSeconds(3f);
        m_Animator.SetBool("openDoor", false);
        GetComponent<BoxCollider>().enabled = true;
        insideObject.gameObject.SetActive(true);
        boxcollider.enabled = true;
    }



   
}
