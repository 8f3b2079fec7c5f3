/*
 * Orbits earthObject while spinning the other way at the same rate. When planetHealth is under 300
 * at startup, it repeatedly clones shipObj at its current position and rotation.
 */
using System;
using Random = UnityEngine.Random;
using UnityEngine;

[Serializable]
public class RotateShip : MonoBehaviour
{
	public Transform earthObject;
	public float speedOfRotation;
	private float speedOfOwnRotation;
	public GameManagerSystem manageScript;
	public GameObject shipObj;

    public virtual void Start()
    {
        speedOfOwnRotation = speedOfRotation;
        manageScript = (GameManagerSystem)GameObject.FindGameObjectWithTag("manager").GetComponent(typeof(GameManagerSystem));
        if (manageScript.planetHealth < 300)
        {
            // The int overload returns 5 to 9, and the interval is picked once, so every spawn
            // uses it.
            InvokeRepeating("SpawnerShip", 0f, Random.Range(5, 10));
        }
    }

    public virtual void Update()
    {
        transform.Rotate(-Vector3.forward * Time.deltaTime * speedOfRotation);
        transform.RotateAround(earthObject.position, transform.forward, Time.deltaTime * speedOfRotation);
    }

    public virtual void SpawnerShip()
    {
        Instantiate(shipObj, gameObject.transform.position, gameObject.transform.rotation);
    }
}
