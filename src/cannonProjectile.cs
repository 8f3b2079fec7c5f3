/*
 * Moves a cannon shot along its local x axis at the cannonSpeed read from UpgradeSystem when the
 * shot spawns, so later upgrades change only new shots.
 */
using System;
using UnityEngine;

[Serializable]
public class cannonProjectile : MonoBehaviour
{
	public int projSpeed;
	public UpgradeSystem upgradeScript;

    public virtual void Start()
    {
        upgradeScript = (UpgradeSystem)GameObject.FindGameObjectWithTag("manager").GetComponent(typeof(UpgradeSystem));
        projSpeed = upgradeScript.cannonSpeed;
    }

    public virtual void Update()
    {
        transform.Translate(Vector3.right * Time.deltaTime * projSpeed);
    }
}
