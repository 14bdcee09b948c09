/*
 * Runs the shaking step. A shake starts either when the device is tilted to 1.5 or more on x or y,
 * or when the button is pressed. Each shake plays the shake sound, wobbles the bottle for 1.5 s
 * and adds one to count. After three shakes the screen reports done, and only once.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// this class sets the 2nd screen of Soda Slush maker screen that shows shaking to the bottle
/// </summary>
public class SSScreen2Manager : MonoBehaviour
{
    public GameObject sodaBottle;
    public AudioSource sodaShakeSFX;
    /// <summary>
    /// Time the last shake finished; LateUpdate accepts a new tilt only more than 1 s later. While
    /// a tilt-started shake runs it is set to infinity, and Time.time minus infinity never exceeds
    /// 1.
    /// </summary>
    private float shakeTime;
    private int count = 0;
    private bool isFinished;


    void Start()
    {
        sodaBottle.GetComponent<Renderer>().material.mainTexture = SodaBottleSelectionScreenScript.instance.bottleTexture[SodaBottleSelectionScreenScript.instance.currentItemIndex];
        shakeTime = Time.time;
    }

    void LateUpdate()
    {
        if ( ( Time.time - shakeTime ) > 1f )
        {
            if ( Mathf.Abs( Input.acceleration.x ) >= 1.5f || ( Mathf.Abs( Input.acceleration.y ) >= 1.5f ) )
            {
                shakeTime = Mathf.Infinity;
                StartCoroutine( ShakeSodaBottle() );
            }
        }
    }

    internal void OnButtonPressed()
    {
        AudioManager.Play( "buttons" );
        // This path leaves shakeTime alone, so a button shake can overlap a tilt shake, and both
        // add to count.
        StartCoroutine( ShakeSodaBottle() );
    }

    IEnumerator ShakeSodaBottle()
    {
        if(sodaShakeSFX)
        {
            if(!sodaShakeSFX.isPlaying)
            {
                sodaShakeSFX.Play();
            }
        }
        iTween.ShakeRotation(sodaBottle, new Vector3(0, 0, 15), 1.5f);
        count++;
        yield return new WaitForSeconds(2f);
        if(sodaShakeSFX)
        {
            if(sodaShakeSFX.isPlaying)
            {
                sodaShakeSFX.Stop();
            }
        }
        shakeTime = Time.time;
        // count goes up when a shake starts but is checked 2 s later, so the third shake ends the
        // screen after its wait.
        if(count >= 3)
        {
            OnScreenDone();
        }
    }

    void OnScreenDone()
    {
        if(isFinished)
        {
            return;
        }
        isFinished = true;
    
        GamePlayCommonGUI.instance.OnScreenDone(false);
    }
}
