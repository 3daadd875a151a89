using UnityEngine;
//This script is attached to all AICars and limits their movement to create a traffic effect for single player or 
//to create a traffic accident effect for Hide and Seek.
//It is disabled when it will be required move by player in case of single player.
public class dragthis : MonoBehaviour {

    	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	private void OnTriggerEnter(Collider other)
	{   
		//slow down car
		if(other.gameObject.CompareTag ("Player"))
		{
			// The collider is turned off first so this fires once. High drag plus a disabled AI
			// controller leave the car slowing to a halt.
			GetComponent<BoxCollider>().enabled = false;
			GetComponent<Rigidbody>().drag = 15;
			GetComponent<RCC_AICarController>().enabled = false;
		}
	}

}
