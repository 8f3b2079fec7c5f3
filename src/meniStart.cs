/*
 * Starts the game: a touch beginning on this object's collider loads scene index 1, the same scene
 * the Restart button reloads.
 */
using UnityEngine;

public class meniStart : MonoBehaviour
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
					// Only the nearest collider along the ray is tested.
					if(hit.collider==gameObject.GetComponent<Collider>())
						{
							Debug.Log ("Button Clicked");
							Application.LoadLevel(1);
						}
					}
				
			}
		}
	
	}
}
