/*
 * Drifts the cloud sideways during play, flipping its direction and speed on a repeating timer,
 * and shows the snowflakes and restarts the snowfall sound only while the game state is Playing.
 */
using UnityEngine;

public class CloudTranslationScript : MonoBehaviour {
	public float speed = 1.0f;
	private float direction = -1.0f;
	private float leftBorder, rightBorder;
	public GameObject snowFlakes;
	public AudioSource snowFallingSFX;

	// Use this for initialization
	void Start () {
		snowFlakes.SetActive(false);

		leftBorder = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
		rightBorder = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
		leftBorder -= transform.localScale.x/2;
		rightBorder += transform.localScale.x/2;
		
		snowFlakes.SetActive(false);
		// With the int overload the repeat interval is 1, 2 or 3 seconds, fixed once here; each
		// call flips the direction and sets speed to 1 or 2.
		InvokeRepeating("SetDirection", 1.0f, Random.Range(1, 4));
	}
	
	void SetDirection(){
		direction *= -1.0f;
		speed = Random.Range(1, 3);
	}
	
	void Update(){
		if(Game.gameState == Game.GameState.Playing){
			if(!snowFlakes.activeSelf)	snowFlakes.SetActive(true);
			
			transform.position += new Vector3(direction * speed * Time.deltaTime, 0, 0);
			transform.position = new Vector3(Mathf.Clamp(transform.position.x, rightBorder, leftBorder), transform.position.y, 0);
			
			if(snowFallingSFX && !snowFallingSFX.isPlaying){
				snowFallingSFX.Play();
			}
		}else{
			snowFlakes.SetActive(false);
		}
	}
}
