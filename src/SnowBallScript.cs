/*
 * Throws the snowball with a swipe. The press records a world point and time, and the release
 * turns the swipe direction and speed into an impulse. Landing on Ground or Wall freezes the ball
 * and sends it back to its start with a rise-in tween. The script also holds the round score and
 * the shared targetHit flag that KidPopUpScript uses.
 */
using UnityEngine;

public class SnowBallScript : MonoBehaviour {

	Vector3 startPos,endPos;
	public float swipeSpeed;
	float startTime;
	public Rigidbody ball;
	Vector3 ballInitialPosition;
	public TextMesh scoreText;
	internal int score;
	public GameObject snowBurstEffect;

	public static SnowBallScript instance;
	
	void Start ()
	{
		score=0;
		instance=this;
		ballInitialPosition=transform.position;
		// Global gravity, applied to every rigidbody in the scene.
		Physics.gravity=new Vector3(0,-35,0f);
	}

	void OnMouseDown()
	{
		if(Game.gameState!=Game.GameState.Playing)
			return;
		
		// Depth 5 from the camera turns the screen point into a world point.
		startPos=Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,5));
		iTween.Defaults.easeType=iTween.EaseType.easeOutBack;
		startTime=Time.time;
	}

	public static bool targetHit=false;
	void OnMouseUp()
	{
		if(Game.gameState!=Game.GameState.Playing)
			return;

		ball.useGravity=true;
		ball.isKinematic=false;
		targetHit=false;
		endPos=Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,5));
		Vector2 swipeDir=endPos-startPos;
		float swipeTime=Time.time-startTime;
		// Speed in world units per second; 2 units in 0.1 s gives 20, and the clamp below keeps
		// the upward impulse between 20 and 23.
		swipeSpeed=swipeDir.magnitude/swipeTime;
		// Sideways force depends only on direction, up to ±9.
		float xForce=swipeDir.normalized.x*9;

		// A normalized vector has length 1 for any movement and 0 for none, so only a release at
		// the press point is rejected.
		if(swipeDir.normalized.magnitude < 0.2f)
			return;

		ball.AddForce(new Vector3(xForce,Mathf.Clamp(swipeSpeed,20,23),-12),ForceMode.Impulse);
	}

	void OnCollisionEnter(Collision other)
	{
		if(other.gameObject.name=="Ground")
		{
			ball.useGravity=false;
			ball.isKinematic=true;
			transform.position=ballInitialPosition;
			// Animates from 3 units below the start back up to it over 0.5 s.
			iTween.MoveFrom(ball.gameObject,transform.position-new Vector3(0,3,0),0.5f);
		}
		if(other.gameObject.name=="Wall")
		{
			Instantiate(snowBurstEffect,transform.position,Quaternion.identity);
			ball.useGravity=false;
			ball.isKinematic=true;
			transform.position=ballInitialPosition;
			iTween.MoveFrom(ball.gameObject,transform.position-new Vector3(0,3,0),0.5f);

			AudioManager.Play("hit_fail"); 
		}
	}
}
