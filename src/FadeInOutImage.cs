/*
 * Fades the alpha of the Image on this GameObject between 0 and 1, by AlpCount per frame, while
 * keeping its red, green and blue. Start and ReSetting make it fully transparent. StartFadeIn and
 * StartFadeOut stop any fade still held in MyCoroutine before starting their own, so only one fade
 * runs at a time and a new one continues from the current alpha.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FadeInOutImage : MonoBehaviour
{
	Image              MyImage;
	/// <summary>
	/// Handle of the running fade, kept so the next start call can stop it.
	/// </summary>
	Coroutine          MyCoroutine;
    /// <summary>
    /// Alpha change per frame. At 0.013, a fade from 0 to 1 takes about 77 frames, since 77 steps
    /// give 1.001.
    /// </summary>
    public float       AlpCount = 0.013f;
	//==================================================
	void Start() 
    {
        MyImage = GetComponent<Image>();
        MyCoroutine = null;
        MyImage.color = new Color( MyImage.color.r, MyImage.color.g , MyImage.color.b , 0 );
    }
    //==================================================
    public void ReSetting()
    {
        // Lets ReSetting work when it is called before Start has cached the Image.
        if( MyImage == null )
		{
			MyImage = GetComponent<Image>();
		}
		MyImage.color = new Color( MyImage.color.r, MyImage.color.g , MyImage.color.b , 0 );
    }
    //==================================================
    public void StartFadeIn()
    {
        // Nothing happens when the image is already fully opaque.
        if( MyImage.color.a != 1 )
        {
            if( MyCoroutine != null )
                StopCoroutine( MyCoroutine );
            MyCoroutine = StartCoroutine( FadeIn() );
        } 
    }
    //==================================================
    public void StartFadeOut()
    {
        if( MyImage.color.a != 0 )
        {
            if( MyCoroutine != null )
                StopCoroutine( MyCoroutine );
            MyCoroutine = StartCoroutine( FadeOut() );
        }
    }
    //==================================================
    IEnumerator FadeIn()
    {
        Color color = MyImage.color;
        float i = color.a;
        while(i < 1)
        {
            color = new Color( color.r , color.g , color.b , i );
            MyImage.color = color;
            // Waits one frame between steps.
            yield return  0;
            i += AlpCount;
            
        }
        // Sets alpha to exactly 1, because the last step can overshoot it.
        MyImage.color = new Color( color.r , color.g , color.b , 1 );
    }
    IEnumerator FadeOut()
    {
        Color color = MyImage.color;
        float i = color.a;
        while(i > 0)
        {
            color = new Color( color.r , color.g , color.b , i);
            MyImage.color = color;
            yield return 0;
            i -= AlpCount;
        }
        // Sets alpha to exactly 0, because the last step can undershoot it.
        MyImage.color = new Color( color.r , color.g , color.b , 0 );
        
    }
    //==================================================
}
