/* This script for rotation around a object or transform. */
using System;
using UnityEngine;

[Serializable]
public class RotateAroundScript : MonoBehaviour
{
	public Transform earthObject;
	public float speedOfRotation;
	private float speedOfOwnRotation;

    public virtual void Start()
    {
        // The self-spin runs 15 degrees per second faster than the orbit; for example, 10 gives
        // 25.
        speedOfOwnRotation = speedOfRotation + 15f;
    }

    public virtual void Update()
    {
        transform.Rotate(Vector3.forward * Time.deltaTime * speedOfOwnRotation);
        // The orbit turns about the negative forward axis, opposite in sense to the spin above.
        transform.RotateAround(earthObject.position, -transform.forward, Time.deltaTime * speedOfRotation);
    }
}
