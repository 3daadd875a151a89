using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Fader : MonoBehaviour
{
	public Image faderImage; //image to fade
    /// <summary>
    /// Holds the current alpha between steps and keeps its value across calls.
    /// </summary>
    private float alpha;


    void Start()
    {
        
        //set the image component to the fading image 
        if (GetComponent<Image>())
        {
            faderImage = GetComponent<Image>();
        }
    }

    /// <summary>
    /// Falls back to the Image on this object when none is assigned. The object must be active, or
    /// the coroutine cannot start.
    /// </summary>
    public void ExecuteFading()
    {
        //set the image component to the fading image 
        if (!faderImage && GetComponent<Image>())
        {
            faderImage = GetComponent<Image>();
        }
        StartCoroutine(FadingRoutine());
    }


    //Fader made for blink effect of camera when board object get touched 
	//FadingRoutine - embedded coroutine, isn't called automatically every frame. it is a coroutine that will stop for about 0.05 seconds, increase the alpha value of the image color then continue 
	//loop until the alpha is opaque (=1) 
	IEnumerator FadingRoutine()
	{
		Color col = faderImage.color; //get the image color		
		// Each 0.05 s step adds 0.1, so about 10 steps (about 0.5 s) to opaque. Float rounding can
		// need an extra step, hence the clamp below.
		do
		{
			yield return new WaitForSeconds(0.05f);
            alpha += 0.1f; //increase the alpha slightly
            col = faderImage.color;
            col.a = alpha;
            faderImage.color = col; //update the image color			
		} while (alpha < 1.0f); //repeat until the color is opaque

        alpha = 1.0f;
        col = faderImage.color;
        col.a = alpha;
        faderImage.color = col; //update the image color

        // Holds fully black for 1 second before fading back.
        yield return new WaitForSeconds(1.0f);

        do
        {
            yield return new WaitForSeconds(0.05f);
            alpha -= 0.1f; //decrease the alpha slightly
            col = faderImage.color;
            col.a = alpha;
            faderImage.color = col; //update the image color			
        } while (alpha > 0.0f); //repeat until the color is transparent

        alpha = 0.0f;
        col = faderImage.color;
        col.a = alpha;
        faderImage.color = col; //update the image color

        // Deactivates itself when done, so callers must reactivate the object before fading again.
        gameObject.SetActive(false);

    }
}
