using UnityEngine;

/// <summary>
/// Sets a flag while a touch on this object's collider is held, so turrets fire only when the tap
/// lands on the background.
/// </summary>
// Runs before the turrets, which read the flag on the frame a touch begins.
[DefaultExecutionOrder(-1)]
public class BackgroundLocator : MonoBehaviour 
{
	public bool backgroundCheck;

	private Vector3 boxPos;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		foreach(Touch touch in Input.touches)
		{
		if(touch.phase == TouchPhase.Began)
		{
			Ray ray=Camera.main.ScreenPointToRay(touch.position);
			RaycastHit hit;

		
		if(Physics.Raycast (ray,out hit))
		{
			Debug.Log (" You just hit " + hit.collider.gameObject.name);
			if(hit.collider==gameObject.GetComponent<Collider>())
			{
				Debug.Log ("Button Clicked");
				backgroundCheck=true;


			}
		}

		}
		
		// Any touch ending clears the flag, even one that began elsewhere.
		if(touch.phase == TouchPhase.Ended)
			backgroundCheck=false;
		
	}
	}

	void OnGUI()
	{
		
	}

}
