/*
 * Reveals a string one character at a time, then calls a method by name on another script. The
 * static Scroll adds this component to the text's game object and starts it. ScrollTo clears the
 * text and stores the callback. The coroutine shows the first i+1 characters, waits gap seconds,
 * and repeats. The sound plays only during the reveal.
 */
using UnityEngine;
using System.Collections;

public class ScrollStringScript : MonoBehaviour {

	AudioSource scrollAudio;
	MonoBehaviour scriptToInvoke;
	string methodToInvoke;
	
	string tempString = string.Empty;

	// Use this for initialization
	void Start () {
		
	}


	float letterGap;
	float tempScore;
	TextMesh textMesh;
	string completeString;
	
	internal void ScrollTo(TextMesh text,string _completeString,float gap,AudioSource scrollSound,MonoBehaviour _scriptToInvoke,string _methodToInvoke)
	{
		scriptToInvoke = _scriptToInvoke;
		methodToInvoke = _methodToInvoke;

		scrollAudio = scrollSound;
		textMesh = text;
		completeString = _completeString;
		// tempString is still empty at this point, so the text starts blank.
		textMesh.text = tempString;
		letterGap = gap;
		StartCoroutine(_ScrollText());
	}

	IEnumerator _ScrollText()
	{
		if(scrollAudio!=null)
			scrollAudio.Play();

		int i = 0;
		// For an empty string the loop is skipped, and the callback runs right after the sound
		// starts and stops.
		while (i < completeString.Length)
		{
			// For "Hi" the text shows "H" and then "Hi", with gap seconds after each.
			tempString = completeString.Substring(0, i+1);
			textMesh.text = tempString;

			yield return new WaitForSeconds(letterGap);
			i++;
		}

		if(scrollAudio!=null)
			scrollAudio.Stop();

		scriptToInvoke.Invoke(methodToInvoke,0);
	}

	public static void Scroll(TextMesh text,string completeString, float gap, AudioSource scrollSound,MonoBehaviour scriptToInvoke,string methodToInvoke)
	{
		text.gameObject.AddComponent<ScrollStringScript>();

		text.GetComponent<ScrollStringScript>().ScrollTo(text,completeString,gap,scrollSound,scriptToInvoke,methodToInvoke);
	}
}
