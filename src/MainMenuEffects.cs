/*
 * Plays the main menu intro with iTween. The buttons start 3 and 2 units low, while the boy and
 * bird grow and drift over animationDuration and the title slides in from 5 units above. After 30%
 * of the duration, the bird's tweens stop and its random-movement script takes over. Half a second
 * in, the buttons spring back up and the play button spins while two whop sounds play.
 */
using UnityEngine;
using System.Collections;

public class MainMenuEffects : MonoBehaviour {

	public GameObject playButton;
	public GameObject storeButton; 
	public GameObject boy;
	public GameObject bird;
	public GameObject title;
	public AudioSource whopSound;
	public float gap = 0.5f;
	public float delay = 1f;
	
	Vector3 playButtonInitialPos;
	Vector3 storeButtonInitialPos;
	
	public SmoothRandomPosition birdRandomPosScript;
	public SmoothRandomPosition boyRandomPosScript;
	
	public float animationDuration = 15;
	
	void Start () {
	
		playButtonInitialPos = playButton.transform.position;
		playButton.transform.position -= new Vector3(0, 3, 0);
		
		storeButtonInitialPos = storeButton.transform.position;
		storeButton.transform.position -= new Vector3(0, 2, 0);
	
		// iTween.Defaults.easeType is global state, so it is set before each group of tweens and
		// set back to easeOutExpo after the spring moves.
		iTween.Defaults.easeType = iTween.EaseType.easeOutExpo;
		iTween.ScaleTo(boy, boy.transform.localScale * 2.5f, animationDuration);
		iTween.ScaleTo(bird, bird.transform.localScale * 3.5f, animationDuration);
		
		iTween.MoveBy(bird, new Vector3(2.7f, 1f), animationDuration);
		iTween.MoveBy(boy, new Vector3(0.5f, -0), animationDuration);
		
		iTween.MoveFrom(title, new Vector3(0, 5f), animationDuration * 0.4f);
		// With the default duration of 15, this runs 4.5 seconds after Start.
		Invoke("ActivateRandomMovementScript", animationDuration * 0.3f);
		
		StartCoroutine(PlayButtonAnimation());
	}

	void ActivateRandomMovementScript()
	{
			iTween.Stop(bird);
			birdRandomPosScript.enabled = true;
	}

	IEnumerator PlayButtonAnimation()
			
	{
			yield return new WaitForSeconds(0.5f);
			
			iTween.Defaults.easeType = iTween.EaseType.spring;
			iTween.MoveTo(playButton, playButtonInitialPos, 1f);
			iTween.MoveTo(storeButton, storeButtonInitialPos, 1f);
			
			iTween.Defaults.easeType = iTween.EaseType.easeOutExpo;
			// 720 × 2 = 1440 degrees, which is four full turns in one second.
			iTween.RotateAdd(playButton, new Vector3(0, 0, 720 * 2), 1f);
			
			//next lines are sound affects

			yield return new WaitForSeconds(0.2f);
			whopSound.Play();
			
			yield return new WaitForSeconds(0.2f);
			whopSound.Play();
			
	}

}
