/*
 * Drifts and optionally spins this object only while Game.gameState is Playing. Once a second it
 * picks a new direction, with x and y each in [-1, 1], and a new spin factor. The spin factor is
 * an integer from -6 to 5 because the int overload of Random.Range leaves out its upper bound.
 * Position is clamped and z is forced to 0.
 */
using UnityEngine;

public class RandomSpaceMovement : MonoBehaviour {

	private const float maxCooldown=1;
	private float refreshCooldown;

	private Vector3 moveVector;

	[Range(1,10)]
	public float changeTime;

	public float maxX;
	public float minX;
	public float maxY;
	public float minY;

	public bool shouldRandomRotate;

	float rotationDirection;
	[Range(0,10)]
	public float rotateSpeed;

	[Range(1,5)]
	public float translateSpeed;

	// Use this for initialization
	void Start () 
	{
		moveVector=Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () 
	{


		if(Game.gameState!=Game.GameState.Playing)
			return;

		refreshCooldown-=Time.deltaTime;
	

		// refreshCooldown starts at 0, so a direction is chosen on the first playing frame.
		if(refreshCooldown<0)
		{
			moveVector.x = Random.Range(-1,1f);
			moveVector.y = Random.Range(-1,1f);
			refreshCooldown=maxCooldown;

			rotationDirection=Random.Range(-6,6);
		}

		if(shouldRandomRotate)
			transform.Rotate(new Vector3(0,0,rotationDirection *rotateSpeed*Time.deltaTime));

		transform.position+=moveVector*Time.deltaTime*translateSpeed;


		transform.position=new Vector3(Mathf.Clamp(transform.position.x,minX,maxX),
		                               Mathf.Clamp(transform.position.y,minY,maxY),0);

	}
}
