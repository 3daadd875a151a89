using System.Collections;
using System.Collections.Generic;
using UnityEngine;
//This class is different from DoorOpenInside because there is a separate double check for the room items. In this case, it 
//also turns of the previous door items and turns on the next door items.

public class InnerDoorOpenInside : MonoBehaviour {

    public GameObject previousRoomItems;
    public GameObject nextRoomItems;

    public GameObject dCheck;
    public GameObject innerDCheck;

    Animator m_Animator;
    BoxCollider boxcollider;
    Transform outsideObject;
    // Use this for initialization
    void Start()
    {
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
            outsideObject.gameObject.SetActive(false);
            // Passing inward switches from the outer double check to the inner one.
            dCheck.SetActive(false);
            innerDCheck.SetActive(true);
            // The next room's items are optional. When null, nothing is switched on.
            if (nextRoomItems != null)
                nextRoomItems.SetActive(true);

            StartCoroutine(shutDoor());

            if (!boxcollider.isTrigger)
                boxcollider.enabled = false;
        }
    }

    /// <summary>
    /// After 5 seconds the door closes, the triggers return and the previous room's items are
    /// hidden if set.
    /// </summary>
    IEnumerator shutDoor()
    {
        yield return new WaitForSeconds(5f);
        m_Animator.SetBool("inside", false);
        outsideObject.gameObject.SetActive(true);
        boxcollider.enabled = true;
        if (previousRoomItems != null)
            previousRoomItems.SetActive(false);
    }


}
