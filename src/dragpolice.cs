/*
 * On a Player-tagged trigger entry, disables LevelManager's RCC and raises the entrant's Rigidbody
 * drag to 10, slowing it.
 */
using UnityEngine;

public class dragpolice : MonoBehaviour {

	public LevelManager lm;

	void Start () {
		lm = FindObjectOfType<LevelManager>();
	}
	
	
	void Update () {
		
	}

	private void OnTriggerEnter(Collider other)
	{   
		//slow down car
		if(other.gameObject.CompareTag ("Player"))
		{
			Debug.Log("drag");
			lm.RCC.enabled = false;
			other.GetComponent<Rigidbody>().drag = 10;
		}
	}
}
