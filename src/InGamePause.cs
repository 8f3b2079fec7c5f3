/*
 * Pauses the game when its collider is tapped and shows a Resume and Quit menu while paused. Other
 * scripts read isPaused to ignore input, and Update turns the flag into Time.timeScale each frame.
 */
using UnityEngine;

public class InGamePause : MonoBehaviour
{

	public bool isPaused;
	public GUISkin mySkin;

	public AudioClip buttonClick;
	public AudioSource audioC;
	public GameManagerSystem manageScript;
	// Use this for initialization
	void Start () {
		audioC=GetComponent<AudioSource>();
		manageScript=(GameManagerSystem)GameObject.FindGameObjectWithTag("manager").GetComponent(typeof(GameManagerSystem));
	}
	
	// Update is called once per frame
	void Update () {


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
				audioC.clip=buttonClick;
				audioC.Play();
				Debug.Log ("Button Clicked");
				isPaused=true;


			}
		}

		}



		
			
	}

		// Runs every frame, so Resume takes effect on the next Update; once the game is over, the
		// scale set by GameManagerSystem is left alone.
		if(isPaused==true)
			Time.timeScale=0;
		else if(!manageScript.isGameFinished)
			Time.timeScale=1;
	
		}

	void OnGUI()
	{
		
		GUI.skin=mySkin;
		
		if(isPaused)
		{
			GUI.Box(new Rect((Screen.width/2)-150,(Screen.height/2)-100,300,130),string.Empty);
			
			if(GUI.Button(new Rect((Screen.width/2)-130,(Screen.height/2)-90,260,50),"Resume"))
				{
				audioC.clip=buttonClick;
				audioC.Play();
				isPaused=false;
			}

			if(GUI.Button(new Rect((Screen.width/2)-130,(Screen.height/2)-30,260,50),"Quit"))
			{
				audioC.clip=buttonClick;
				audioC.Play();
				// Clearing the flag lets the next Update restore time if the application keeps
				// running, as Application.Quit does nothing in the editor.
				isPaused=false;
				Application.Quit();
			}
		}
	}
}
