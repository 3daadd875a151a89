/*
 * Picks this object's renderer material once at start from gameplay.count: 0, 1 and 2 map to the
 * three assigned materials, and any other value leaves the material unchanged.
 */
using UnityEngine;

public class InAppSinglePlayerController : MonoBehaviour {

    public Material firstChoice;
    public Material SecondChoice;
    public Material ThirdChoice;

	// Use this for initialization
	void Start ()
    {
		if(gameplay.count == 0)
        {
            gameObject.GetComponent<Renderer>().material = firstChoice;
        }
        else if(gameplay.count == 1)
        {
            gameObject.GetComponent<Renderer>().material = SecondChoice;
            
        }
        else if(gameplay.count == 2)
        {
            gameObject.GetComponent<Renderer>().material = ThirdChoice;
           
        }
    }
}
