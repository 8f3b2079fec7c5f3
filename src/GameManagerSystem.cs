/*
 * Holds the shared game state that other scripts read and change: planet health, score, oil, laser
 * count and difficulty level. Update derives the game-over flag and the level from these each
 * frame, and OnGUI draws them.
 */
using UnityEngine;


public class GameManagerSystem : MonoBehaviour
{
	public int oilResources;

	public int score;

	public int planetHealth;

	public int leveldiff;


	public GUISkin mySkin;

	public int myHighScore;



	public int numberOfLasers;

	public bool isGameFinished;
	// Use this for initialization
	void Start ()
	{
	
		planetHealth=100;

		oilResources=300;

		score=0;

		leveldiff=1;

		numberOfLasers=0;
	
		// Adds one oil per second, starting after one second; the timing follows scaled time, so
		// pausing stops it.
		InvokeRepeating("AddMoney",1,1);


	}
	
	// Update is called once per frame
	void Update ()
	{
		myHighScore=PlayerPrefs.GetInt("HighScore");




		if(planetHealth<=0)
			isGameFinished=true;
		else
			isGameFinished=false;

		if(isGameFinished)
		{
			// Set near zero rather than zero; InGamePause restores full speed only while
			// isGameFinished is false.
			Time.timeScale=0.000001f;
		
		if(score>myHighScore)					
			PlayerPrefs.SetInt ("HighScore",score);
	
		}

		// Thresholds are strict: a score of 12500 gives level 6, and scores of 1000 or less set
		// nothing, leaving the value from Start.
		if(score>30000)
			leveldiff=10;
		else if(score>25000)
			leveldiff=9;
		else if(score>20000)
			leveldiff=8;
		else if(score>15000)
			leveldiff=7;
		else if(score>12000)
			leveldiff=6;
		else if(score>10000)
			leveldiff=5;
		else if(score>5000)
			leveldiff=4;
		else if(score>3000)
			leveldiff=3;
		else if (score>1000)
			leveldiff=2;
		
	}

	void AddMoney()
	{
		oilResources=oilResources+1;
	}

	void OnGUI()
	{
		GUI.skin=mySkin;

		GUI.Label(new Rect(10,10,400,30),"Planet sustainability: "+planetHealth);

				GUI.Label(new Rect(10,40,400,30),"Score: "+score);
				GUI.Label(new Rect(10,70,400,30),"High score: "+ myHighScore);

				GUI.Label(new Rect(10,100,400,30),"Oil: "+oilResources);

				GUI.Label(new Rect(10,130,400,30),"Number of lasers: "+numberOfLasers+"/3");

				if(isGameFinished)
				{
					GUI.Box(new Rect((Screen.width/2)-100,(Screen.height/2)-40,200,80),"Game Over");

					// Reloads scene index 1.
					if(GUI.Button(new Rect((Screen.width/2)-90,(Screen.height/2),180,30),"Restart"))
						Application.LoadLevel(1);
				}

	}
}
