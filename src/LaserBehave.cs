/*
 * Works like the cannon turret: taps on the background rotate it toward the finger and fire, and a
 * tap on the laser itself swaps it back for its buy object. It also holds GameManagerSystem to
 * keep the shared laser count in step.
 */
using UnityEngine;

public class LaserBehave : MonoBehaviour
{
	public Vector3 finger_pos;
	public Transform transProjectile;
	
	public GameObject projectile;

	
	
	private Vector3 object_pos;
	private float angle;
	
	private Transform target;
	
	private Vector3 boxPos;
	public GameObject buyObject;

	public BackgroundLocator backCheckScript;
	public InGamePause pauseScript;
	public GameManagerSystem oilScript;
	// Use this for initialization
	void Start () 
		
	{

		target = this.transform;
		
		pauseScript=(InGamePause)GameObject.FindGameObjectWithTag("Pause").GetComponent(typeof(InGamePause));
		backCheckScript=(BackgroundLocator)GameObject.FindGameObjectWithTag("Background").GetComponent(typeof(BackgroundLocator));
		oilScript=(GameManagerSystem)GameObject.FindGameObjectWithTag("manager").GetComponent(typeof(GameManagerSystem));
	}
	
	// Update is called once per frame
	void Update ()
	{


		if(Input.touchCount>0)
		{
			// Any phase but Moved passes, so a held, still touch on the laser counts as a tap.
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
					
					// Tapping the laser swaps it back for the buy object and frees its place under the cap.
					Instantiate(buyObject,gameObject.transform.position,Quaternion.identity);
					oilScript.numberOfLasers=oilScript.numberOfLasers-1;

					// Destroy takes effect at frame end, so NewRotationWithFinger below still runs
					// this frame.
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
		// Only a tap whose first ray hit is the background collider sets this flag, so a tap on
		// the laser or another collider does not fire.
		if(backCheckScript.backgroundCheck==true && !pauseScript.isPaused)
		{
			if(touch.phase==TouchPhase.Began )
			{
				finger_pos=Input.GetTouch(0).position;
				finger_pos.z=5;
				object_pos= Camera.main.WorldToScreenPoint(target.position);
				finger_pos.x= finger_pos.x - object_pos.x;
				finger_pos.y= finger_pos.y - object_pos.y;
				// Degrees counterclockwise from screen right: a finger 100 pixels left of the
				// laser at the same height gives Atan2(0,-100), which is 180.
				angle= Mathf.Atan2 (finger_pos.y , finger_pos.x) * Mathf.Rad2Deg;
				
				transform.rotation=Quaternion.AngleAxis(angle, Vector3.forward);
				gameObject.transform.rotation=transform.rotation;
				// Laser shots live a fixed 4 seconds, while cannon shots take their lifetime from
				// UpgradeSystem.
				Destroy(Instantiate(projectile, transProjectile.transform.position, transProjectile.transform.rotation),4);
			}
		}
		}
		
	}
}
