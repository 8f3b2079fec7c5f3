/*
 * Moves a laser shot along its local x axis at a fixed 60 units per second.
 */
using System;
using UnityEngine;

[Serializable]
public class laserProjectile : MonoBehaviour
{
	public int projSpeed;

    public virtual void Start()
    {
        projSpeed = 60;
    }

    public virtual void Update()
    {
        transform.Translate(Vector3.right * Time.deltaTime * projSpeed);
    }
}
