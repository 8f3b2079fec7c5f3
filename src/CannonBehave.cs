/*
 * Aims a turret at background taps and fires, and swaps the turret back for its buy object when
 * the turret itself is tapped. Start finds the shared upgrade, pause and background scripts by
 * tag. Update checks for a tap on this collider first, then calls NewRotationWithFinger, which
 * fires only while the BackgroundLocator flag is set and the game is not paused.
 */
using UnityEngine;

public class CannonBehave : MonoBehaviour 
{
	public Vector3 finger_pos;
	public Transform transProjectile;
	
	public GameObject projectile;
	
	private Vector3 object_pos;
	private float angle;

	private Transform target;

	public UpgradeSystem upgradeScript;

	private Vector3 boxPos;
	public GameObject buyObject;
	public BackgroundLocator backCheckScript;
	public InGamePause pauseScript;
	// Use this for initialization
	void Start () 
	
	{
		target = this.transform;

		upgradeScript=(UpgradeSystem)GameObject.FindGameObjectWithTag("manager").GetComponent(typeof(UpgradeSystem));
		pauseScript=(InGamePause)GameObject.FindGameObjectWithTag("Pause").GetComponent(typeof(InGamePause));
		backCheckScript=(BackgroundLocator)GameObject.FindGameObjectWithTag("Background").GetComponent(typeof(BackgroundLocator));
	}
	
	// Update is called once per frame
	void Update ()
	{


		if(Input.touchCount>0)
		{
			// Any phase but Moved passes, so a Began, Stationary or Ended touch can trigger the
			// swap below.
			if(Input.GetTouch(0).phase != TouchPhase.Moved)
			{
				Ray ray=Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit;
				
				
				if(Physics.Raycast (ray,out hit))
				{					
			Debug.Log (" You just hit " + hit.collider.gameObject.name);
			if(hit.collider==gameObject.GetComponent<Collider>() && !pauseScript.isPaused)
			{
				boxPos.x=Input.GetTouch(0).position.x;
				boxPos.y=Screen.height-Input.GetTouch(0).position.y;				
				Debug.Log ("Button Clicked");
				Instantiate(buyObject,gameObject.transform.position,Quaternion.identity);
				// Destroy is deferred to the end of the frame, so NewRotationWithFinger below
				// still runs this frame.
				Destroy(gameObject);


			}
			}
			}
		}
		NewRotationWithFinger ();

	}

	void NewRotationWithFinger()
	{
		foreach(Touch touch in Input.touches)
		{
		if(backCheckScript.backgroundCheck==true && !pauseScript.isPaused)
		{
		if(touch.phase==TouchPhase.Began)
		{
			finger_pos=Input.GetTouch(0).position;
			finger_pos.z=5;
			object_pos= Camera.main.WorldToScreenPoint(target.position);
			finger_pos.x= finger_pos.x - object_pos.x;
			finger_pos.y= finger_pos.y - object_pos.y;
			// Angle from the turret's screen position to the finger, in degrees: a finger at
			// (600,400) and a turret at (500,300) give Atan2(100,100), which is 45.
			angle= Mathf.Atan2 (finger_pos.y , finger_pos.x) * Mathf.Rad2Deg;
			
			transform.rotation=Quaternion.AngleAxis(angle, Vector3.forward);
			gameObject.transform.rotation=transform.rotation;
			// The projectile lives for upgradeScript.cannonDistance seconds and is then destroyed.
			Destroy(Instantiate(projectile, transProjectile.transform.position, transProjectile.transform.rotation), upgradeScript.cannonDistance);				
		}		
		}
		}
	}
}
