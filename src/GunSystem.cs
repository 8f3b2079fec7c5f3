/*
 * Turns an empty build spot into a purchase menu. A tap on this collider opens a box at the tap
 * point, and OnGUI draws buttons that spend oil from GameManagerSystem, spawn the chosen prefab at
 * this spot and remove the spot.
 */
using UnityEngine;

public class GunSystem : MonoBehaviour {


	public Transform buttonObject;
	
	public bool buyMenu;

	public bool buyingEnabled=true;

	private Vector3 boxPos;
	public GameManagerSystem oilScript;
	public InGamePause pauseScript;
	
	public int buttonHeight=40;
	public int buttonWidth=130;

	public GUISkin mySkin;

	public GameObject oilrigObject;
	public GameObject cannonObject;
	public GameObject laserObject;

	
	
	
	// Use this for initialization
	void Start () {

		pauseScript=(InGamePause)GameObject.FindGameObjectWithTag("Pause").GetComponent(typeof(InGamePause));
		oilScript=(GameManagerSystem)GameObject.FindGameObjectWithTag("manager").GetComponent(typeof(GameManagerSystem));
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		

		if(Input.touchCount>0)
		{
			// Any phase but Moved counts, so the menu opens on a Began, Stationary or Ended touch.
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
				// Touch y counts up from the bottom and GUI y down from the top, so it is flipped:
				// on an 800-pixel screen a touch at y 700 puts the box at y 100.
				boxPos.y=Screen.height-Input.GetTouch(0).position.y;
				
				Debug.Log ("Button Clicked");
				if(buyingEnabled)

						buyMenu=true;
					
			}
			}
			}
		}
		
	}
	
	void OnGUI()
	{
		Rect menuRect=new Rect(boxPos.x,boxPos.y,130,170);
		GUI.skin=mySkin;
		
		if(buyMenu)
		{
			
		GUI.Box(menuRect,string.Empty);
			if(GUI.Button(new Rect(boxPos.x+95,boxPos.y+2,30,30),"X"))
				buyMenu=false;
			

			if(GUI.Button(new Rect(boxPos.x+5,boxPos.y+80,buttonWidth,buttonHeight),"OilRig(200)"))
			if(oilScript.oilResources>200)
			{
						Instantiate(oilrigObject,gameObject.transform.position,gameObject.transform.rotation);
						
						buyingEnabled=false;
						buyMenu=false;
						oilScript.oilResources=oilScript.oilResources-200;
						
						// The spot is consumed; the spawned object takes its place and rotation.
						Destroy(gameObject);
	
			}

			if(GUI.Button(new Rect(boxPos.x+5,boxPos.y+35,buttonWidth,buttonHeight),"Gun(100)"))
				if(oilScript.oilResources>100)
				{
					Instantiate(cannonObject,gameObject.transform.position,gameObject.transform.rotation);
					
					buyingEnabled=false;
					buyMenu=false;
					oilScript.oilResources=oilScript.oilResources-100;

					
					
					Destroy(gameObject);
					
				}


			if(GUI.Button(new Rect(boxPos.x+5,boxPos.y+125,buttonWidth,buttonHeight),"Laser(2000)"))
				if(oilScript.oilResources>2000 && oilScript.numberOfLasers<3)
				{
					Instantiate(laserObject,gameObject.transform.position,gameObject.transform.rotation);
					
					buyingEnabled=false;
					buyMenu=false;
					oilScript.numberOfLasers=oilScript.numberOfLasers+1;
					oilScript.oilResources=oilScript.oilResources-2000;
					
					
					
					Destroy(gameObject);
					
				}


			

		}
	}
}
