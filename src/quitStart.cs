/*
 * Quits the application when a touch begins on this object's collider; only the first collider the
 * ray hits counts.
 */
using UnityEngine;

public class quitStart : MonoBehaviour
{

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
							// Has no effect in the editor.
							Application.Quit();
					}
				}

		}
		}
	
	}
}
