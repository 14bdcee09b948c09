/*
 * Moves the snowman left and right by tap or tilt and runs its melting. The time since game start
 * or the last trigger enter or exit is tracked. When it reaches the length of animation 0 outside
 * the cloud, and the sprite has stopped animating, the state becomes GameOver. Entering the cloud
 * plays the melt backwards from its current position; leaving it restarts animation 0.
 */
using UnityEngine;

public class SnowManScript : MonoBehaviour {
	
	//Snowman speed
	private float snowmanSpeed = 2.0f;

	/// <summary>
	/// Minimum time under the cloud before leaving it restarts animation 0.
	/// </summary>
	private float timeLimit = 0.5f;

	private float leftBorder, rightBorder;
	public PackedSprite snowmanAnimations;
	bool isUnderCloud;

	float startTime;
	public float waitTime;
	float animationMeltLength;
	public static SnowManScript instance;
	public bool snowmanMelted;
	public GameObject tiltdeviceHelp;
	public AudioSource snowmanDriftSFX;

	void Start () {
		instance = this;

		leftBorder = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
		rightBorder = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
		leftBorder  -= transform.localScale.x/2;
		rightBorder += transform.localScale.x/2;
		
		animationMeltLength = snowmanAnimations.animations[0].GetLength();
		
		tiltdeviceHelp.SetActive(false);
	}
	
	public void OnGameStart(){
		Game.gameState = Game.GameState.Playing;
		
		startTime = Time.time;
		snowmanMelted = false;
		isGameFinished = false;
		tiltdeviceHelp.SetActive(true);
	}
	
	void OnTriggerEnter (Collider other) {
		if(Game.gameState != Game.GameState.Playing)
		    return;
		
		startTime = Time.time;
		isUnderCloud = true;
		// Every trigger entry resets the melt clock, but only the object named "Cloud" reverses
		// the animation.
		if(other.name == "Cloud") snowmanAnimations.PlayAnimInReverse("Melt", snowmanAnimations.animations[0].GetCurPosition());
	}
	
	void OnTriggerExit (Collider other) {
		if(Game.gameState != Game.GameState.Playing)
		    return;

		startTime = Time.time;	
		isUnderCloud = false;
		// waitTime still holds last frame's time under the cloud; for example, 0.3 s is below 0.5,
		// so animation 0 is not restarted.
		if(other.name == "Cloud" && waitTime >= timeLimit) snowmanAnimations.PlayAnim(0);
		
	}
	
	void OnSnowManMelted(){	
		// Melting only becomes final once the sprite has finished animating.
		if(snowmanAnimations.IsAnimating()) return;
		
		snowmanMelted = true;
		OnGameFinished();
	}

	bool isGameFinished;
	float direction;
	void Update () {	
		if(Game.gameState != Game.GameState.Playing){
			// Outside play the sprite is stopped and no input or movement is handled.
			if(snowmanAnimations.IsAnimating())	snowmanAnimations.StopAnim();
			
			return;
		}
		
		waitTime = Time.time - startTime;
		if(waitTime >= animationMeltLength && !isUnderCloud) OnSnowManMelted();

		if(Input.GetMouseButtonDown(0)){
			Vector3 clickPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 5));
			clickPosition = new Vector3(clickPosition.x, transform.position.y, 5);
			if(tiltdeviceHelp.activeSelf)	tiltdeviceHelp.SetActive(false);
			
			if(clickPosition.x < transform.position.x){
				snowmanAnimations.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
			    direction = -1;
			}else if(clickPosition.x > transform.position.x){
				snowmanAnimations.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
			    direction = 1;
			}
		}

		// Tilt is read after the tap, so any nonzero tilt overrides a tap direction in the same
		// frame; negative x sets direction 1.
		if(Input.acceleration.x < 0f){		
			if(tiltdeviceHelp.activeSelf)	tiltdeviceHelp.SetActive(false);
			direction = 1;
		    snowmanAnimations.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
		}else if(Input.acceleration.x > 0f){		 
		    if(tiltdeviceHelp.activeSelf)	tiltdeviceHelp.SetActive(false);
			direction = -1;
		    snowmanAnimations.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
		}
	
		transform.Translate(new Vector3(direction*Time.deltaTime*snowmanSpeed, 0, 0));
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, rightBorder, leftBorder), transform.position.y, transform.position.z);
	}

	void OnGameFinished(){
		// Guard so GameOver is set only once per round; OnGameStart clears it.
		if(isGameFinished) return;
		
		isGameFinished = true;		
		Game.gameState = Game.GameState.GameOver;
	}
}
