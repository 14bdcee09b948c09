/*
 * Gives static access to prefab references assigned in the inspector, through an instance set in
 * Awake.
 */
using UnityEngine;

public class GamePrefabs : MonoBehaviour
{
	public static GamePrefabs instance;
	
	public GameObject coinParticle;
	public GameObject coinPrefab;
	
	public GameObject enemyDestroyedParticles;
	
	public GameObject dustPrefab;
	
	public GameObject misteryBox;
	
	void Awake() {
		instance = this;
	}
}
