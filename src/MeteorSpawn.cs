/*
 * Circles a spawner around the planet and drops a random meteor prefab at its current position
 * every five seconds.
 */
using UnityEngine;

public class MeteorSpawn : MonoBehaviour
{

	public Transform earthObject;
	public float speedOfRotation;
	public GameObject[] meteorObject;

	public float spawnTime;
	// Use this for initialization
	void Start ()
	{
		spawnTime=5;

		// spawnTime is read only here, so later changes do not alter the rate.
		InvokeRepeating("MeteorInstant",Random.Range(1f,2f),spawnTime);
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		speedOfRotation=45;
		transform.RotateAround(earthObject.position,-transform.forward,Time.deltaTime*speedOfRotation);
	
	}

	void MeteorInstant()
	{
		Instantiate(meteorObject[Random.Range(0,meteorObject.Length)],gameObject.transform.position,gameObject.transform.rotation);
	}
}
