/*
 * Turns a mouse swipe on the ball into one bowling throw, slides the camera along the lane behind
 * it, and acts on the first meaningful collision. A pin hit pauses play and asks the prize popup
 * to open two seconds later. Landing on the ground while playing reloads the scene after one
 * second. The shared Game.gameState gates input, so OnGameStart must set Playing before swipes
 * count.
 */
using UnityEngine;

public class BowlingScript : MonoBehaviour {

	Vector3 startPos;
	Vector3 endPos;
	public float swipeSpeed;
	float startTime;
	public Rigidbody ball;
	Vector3 ballInitialPosition;
	public static BowlingScript instance;
	Camera followCam;
	Vector3 initialCamPosition;
	
	public AudioSource pinSFX;
	public AudioSource ballSFX;

	
	Vector2 swipeVector;
	
	bool shouldFollow;
	
	// Use this for initialization
	void Start () {
		instance=this;
		Game.gameState=Game.GameState.Start;
		// The rest spot is 3 units below the start, and OnGameStart drops the ball there and
		// tweens it back up.
		ballInitialPosition=transform.position-new Vector3(0,3,0);
		Physics.gravity=new Vector3(0,-25,0);
		followCam=GameObject.Find("MainCamera").GetComponent<Camera>();
		initialCamPosition=followCam.transform.position;
	}

	internal void OnGameStart() {
		Game.gameState=Game.GameState.Playing;
		transform.position=ballInitialPosition;
		iTween.MoveTo(ball.gameObject,transform.position+new Vector3(0,3,0),0.5f);
	}
	
	void OnMouseDown(){
		if(Game.gameState!=Game.GameState.Playing)
			return;

		startPos =  Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,5f));
		// Changes the tween library's global default easing, so later tweens anywhere use it too.
		iTween.Defaults.easeType=iTween.EaseType.easeOutBack;
		startTime=Time.time;
	}
	
	void OnMouseUp()
	{
		if(Game.gameState!=Game.GameState.Playing)
			return;

		// Physics is enabled before the tap check below, so even a tap releases the ball under
		// gravity.
		ball.useGravity = true;
		ball.isKinematic = false;
		
		endPos =  Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,5f));
		
		swipeVector=endPos-startPos;	//Calculating swipe vector
		float swipeTime = Time.time-startTime; //Calculating swiping time
		
		swipeSpeed=swipeVector.magnitude/swipeTime; //here we get the speed of the swipe
		
		float swipeLeftRightForceX = swipeVector.normalized.x*60;
		
		// A normalized vector has length 1, or 0 for a near-zero swipe, so this only rejects taps.
		if(swipeVector.normalized.magnitude < 0.5f)
			return;
		// Example: a straight rightward swipe gives x 60, clamped to 50; lift is the swipe speed
		// clamped to 1..5; the forward impulse is always 210.
		ball.AddForce(new Vector3(Mathf.Clamp(swipeLeftRightForceX,-50,50),Mathf.Clamp(swipeSpeed,1,5),210f),ForceMode.Impulse);
		
		shouldFollow = true;
		
		if(ballSFX && !ballSFX.isPlaying)
			ballSFX.Play();
	}
	
	void OnCollisionEnter(Collision other)
	{
		
		shouldFollow = false;
		followCam.transform.position = initialCamPosition;
		if(other.gameObject.name=="Bowling Pin")
		{
			if(pinSFX)
				pinSFX.Play();
			Game.gameState = Game.GameState.Pause;
			if(!BowlingPrizesScript.instance.isPrizePopActive)
				BowlingPrizesScript.instance.Invoke("ShowPrizePopup",2.0f);
		}
		//if ball goes out of alley
		else if(other.gameObject.name=="Ground" && Game.gameState==Game.GameState.Playing)
		{
			print("Ball out of alley");
			if(ballSFX && ballSFX.isPlaying)
				ballSFX.Stop();
			Invoke("ResetLevel",1);
		}
	}

	internal void ResetLevel() {
		Game.gameState=Game.GameState.Start;
		Application.LoadLevel(Application.loadedLevel);
	}
	
	void LateUpdate()
	{
		// Keeps the camera 10 units behind on z, clamped between its start z and -2; with a start
		// of -15 and the ball at z 12, the result 2 is held at -2.
		followCam.transform.position = new Vector3( followCam.transform.position.x, followCam.transform.position.y, Mathf.Clamp(transform.position.z-10,initialCamPosition.z,-2));
	}

}
