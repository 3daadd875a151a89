/*
 * Runs the same door cycle as DoorOpenOutside for doors between rooms. A Man-tagged entry opens
 * the door, turns dCheck on and innerDCheck off, and can show the next room's items and start
 * their DoubleCheck countdown. After five seconds it closes the door and hides the previous room's
 * items.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InnerDoorOpenOutside : MonoBehaviour
{

    public GameObject previousRoomItems;
    public GameObject nextRoomItems;

    public GameObject dCheck;
    public GameObject innerDCheck;

    Animator m_Animator;
    BoxCollider boxcollider;
    Transform insideObject;

    // Use this for initialization
    void Start()
    {
        m_Animator = GetComponentInParent<Animator>();
        boxcollider = transform.parent.GetComponentInParent<BoxCollider>();
        insideObject = transform.parent.GetChild(0);

    }


    private void OnTriggerEnter(Collider other)
    {
        print("Parent = " + transform.parent.name);
        if (other.gameObject.CompareTag("Man"))
        {
            m_Animator.SetBool("openDoor", true);

            insideObject.gameObject.SetActive(false);
            GetComponent<BoxCollider>().enabled = false;
            dCheck.SetActive(true);
            innerDCheck.SetActive(false);
            // nextRoomItems may be unset; then no room is shown and no countdown starts, but the
            // door still opens.
            if (nextRoomItems != null)
            {
                nextRoomItems.SetActive(true);
                GameObject RoomDoubleCheck = nextRoomItems.transform.Find("DoubleCheck").gameObject;
                RoomDoubleCheck.GetComponent<DoubleCheck>().enabled = true;

                RoomDoubleCheck.GetComponent<DoubleCheck>().StartCountDown();
            }
            StartCoroutine(shutDoor(other.gameObject));

            // Only a solid door collider is disabled, so the walker can pass through; a trigger
            // collider is left alone, and shutDoor re-enables it in both cases.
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
        // Previous items are hidden only after the 2 + 3 second wait, once the door has closed.
        if (previousRoomItems != null)
            previousRoomItems.SetActive(false);
    }




}
