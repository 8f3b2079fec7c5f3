/*
 * Moves a meteor, tracks its health and settles each collision with the planet, the moon or
 * projectiles. The speed range follows GameManagerSystem.leveldiff each frame, and every outcome
 * writes score or planet health back to that manager.
 */
using UnityEngine;

public class MeteorScript : MonoBehaviour
{

	public GameObject tenXP;
	public GameObject fiveXP;
	public GameObject minusfiveHP;

	private int meteorSpeed;
	public GameObject earthObject;

	public GameObject meteorParticle;

	public GameManagerSystem manageScript;

	public float meteorHealth;

	public int minSpeed;
	public int maxSpeed;
	// Use this for initialization
	void Start ()
	{
		earthObject=GameObject.FindGameObjectWithTag("Planet");

		manageScript=(GameManagerSystem)GameObject.FindGameObjectWithTag("manager").GetComponent(typeof(GameManagerSystem));

		// Float Range includes both ends, so health is 5 to 15.
		meteorHealth=Random.Range(5f,15f);
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		SpeedLevel();

		// Integer Range excludes the max, so level 4 (8 to 12) gives speeds 8 to 11, rerolled
		// every frame.
		meteorSpeed=Random.Range(minSpeed,maxSpeed);
		transform.Translate(Vector3.right*Time.deltaTime*meteorSpeed);
		if(meteorHealth<=0)
		{
			Destroy(Instantiate(meteorParticle,gameObject.transform.position,gameObject.transform.rotation),5);
			Destroy(Instantiate(tenXP,gameObject.transform.position,Quaternion.identity),1);
			// Destroy waits until the frame ends, so the score line below still runs.
			Destroy(gameObject);
			manageScript.score=manageScript.score+10;
		}


	
	}

	public void SpeedLevel ()
	{
		// Levels outside 1 to 10 set nothing and keep the previous or inspector speeds.
		int level=manageScript.leveldiff;
		if(level==10)
		{
			minSpeed=20;
			maxSpeed=24;
		}
		else if(level==9)
		{
			minSpeed=17;
			maxSpeed=21;
		}
		else if (level==8)
		{
			minSpeed=15;
			maxSpeed=19;
		}
		else if(level==7)
		{
			minSpeed=13;
			maxSpeed=17;
		}
		else if (level==6)
		{
			minSpeed=11;
			maxSpeed=15;
		}
		else if(level==5)
		{
			minSpeed=10;
			maxSpeed=14;
		}
		else if (level==4)
		{
			minSpeed=8;
			maxSpeed=12;
		}
		else if (level==3)
		{
			minSpeed=6;
			maxSpeed=10;
		}
		else if (level==2)
		{
			minSpeed=5;
			maxSpeed=9;
		}
		else if (level==1)
		{
			minSpeed=4;
			maxSpeed=8;
		}



	}
	void OnTriggerEnter2D(Collider2D coll)
	{
		


		if(coll.gameObject.tag=="Planet")
		{
			Destroy(Instantiate(meteorParticle,gameObject.transform.position,gameObject.transform.rotation),5);
			Destroy(Instantiate(minusfiveHP,gameObject.transform.position,Quaternion.identity),1);
			Destroy(gameObject);


					// Five per hit, so a planet starting at 100 ends the game after 20 hits.
					manageScript.planetHealth=manageScript.planetHealth-5;
		

		}

		if (coll.gameObject.tag=="Plasma")
		{			
			// Deals 10 to 15 damage, so one hit kills any meteor with 10 health or less; the death
			// is handled in the next Update.
			meteorHealth=meteorHealth-Random.Range(10f,15f);
			Destroy(coll.gameObject);
		}

		if(coll.gameObject.tag=="cannonProjectile")
		{
			Destroy(Instantiate(meteorParticle,gameObject.transform.position,gameObject.transform.rotation),5);		
			// Deals 4 to 8 per hit, so a meteor with 14 health needs two to four cannon hits.
			meteorHealth=meteorHealth-Random.Range(4f,8f);
			Destroy(coll.gameObject);
		}

		if(coll.gameObject.tag=="Moon")
		{
			Destroy(Instantiate(meteorParticle,gameObject.transform.position,gameObject.transform.rotation),5);
			Destroy(Instantiate(fiveXP,gameObject.transform.position,Quaternion.identity),1);
			Destroy(gameObject);
			manageScript.score=manageScript.score+5;
		}

	}
}
