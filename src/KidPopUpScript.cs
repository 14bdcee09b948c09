/*
 * Runs one kid's hide-and-pop cycle as two coroutines that restart each other. PopUpKid places the
 * kid at a random X at ground level, waits a random delay, enables the collider and tweens upward.
 * PopDownKid waits, tweens down, disables the collider and starts PopUpKid again. The cycle waits
 * out a pause and ends only when PopUpKid finds the state neither Playing nor Pause. A snowball
 * trigger scores one hit per throw and sends the kid down early in place of the pending pop-down.
 */
using UnityEngine;
using System.Collections;

public class KidPopUpScript : MonoBehaviour
{
	[SerializeField] float minWait;
	[SerializeField] float maxWait;
	[SerializeField] float duration;
	public GameObject hitTexture;
	public GameObject hitSplat;
	public Texture2D[] whackTextures;

	public GameObject snowBurstEffect;

	public SnowFightGUIScript gameguiscript;

	float popUpTime;

	void Start()
	{
		hitTexture.SetActive(false);
		hitSplat.SetActive(false);
	}
	
	IEnumerator PopUpKid()
	{
		// The toy screen's pause holds the cycle until the round resumes.
		while(Game.gameState == Game.GameState.Pause)
			yield return null;
		if(Game.gameState != Game.GameState.Playing)
			yield break;
		
        hitTexture.SetActive(false);
		hitSplat.SetActive(false);

		// X is spread over -4 to 4; the raised height is 2.1 to 2.4.
		float x = Random.Range(-4f, 4f);
		float y = 2f + Random.Range(0.1f, 0.4f);
		
		transform.position = new Vector3(x, 0f, transform.position.z);
		
		yield return new WaitForSeconds(Random.Range(minWait, maxWait));

		// The collider is on only while the kid is up, so hidden kids cannot be hit.
		GetComponent<Collider>().enabled = true;
		popUpTime=Time.time;

		TweenPosition.Begin(gameObject, 0.5f, new Vector3(transform.position.x, y, transform.position.z));
		duration = Random.Range(1.5f, 3.5f);
		StartCoroutine("PopDownKid", duration);
    }
    IEnumerator PopDownKid(float _duration)
    {
		yield return new WaitForSeconds(_duration);

		TweenPosition.Begin(gameObject, 0.2f, new Vector3(transform.position.x, 0f, transform.position.z));

		// Waits past the 0.2 s tween before disabling the collider.
		yield return new WaitForSeconds(0.5f);

		GetComponent<Collider>().enabled = false;
		
		StartCoroutine(PopUpKid());
    }
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "SnowBall")
		{
			// targetHit is shared by all kids and cleared on each throw, so one snowball scores at
			// most one point.
			if(SnowBallScript.targetHit)
				return;

			SnowBallScript.targetHit=true;

			GetComponent<Collider>().enabled = false;

			hitTexture.GetComponent<Renderer>().material.mainTexture=whackTextures[Random.Range(0,whackTextures.Length)];
			// Random tilt of -45 to 44 degrees; the integer Range excludes 45.
			hitTexture.transform.rotation=Quaternion.Euler(new Vector3(0,180,Random.Range(-45,45)));
			hitTexture.SetActive(true);
			hitSplat.SetActive(true);
			Instantiate(snowBurstEffect,transform.position,Quaternion.identity);
			// The hit replaces the pending pop-down, so the kid keeps a single cycle.
			StopCoroutine("PopDownKid");
			StartCoroutine("PopDownKid", 0.2f);

			SnowBallScript.instance.score++;
			gameguiscript.UpdateScoreText(SnowBallScript.instance.score);
			AudioManager.Play("snowball_hit");
		}
	}

	internal void StartSpawning ()
	{
		StartCoroutine(PopUpKid());
	}

}
