/*
 * Sells three upgrades for oil through an immediate-mode GUI panel and turns their levels into
 * values that other scripts read. OnGUI shows or hides the panel. A purchase raises a level or
 * sets falseSatelite, deducts 5000 oil from the manager and closes the panel. Update then maps
 * projectileLevel to cannonSpeed and projectileDistanceLevel to cannonDistance, and it activates
 * falseSatObject once falseSatelite is set.
 */
using System;
using UnityEngine;

[Serializable]
public class UpgradeSystem : MonoBehaviour
{
    public int projectileLevel;
    public int projectileDistanceLevel;
    public int moonspeedLevel;
    public bool falseSatelite;
    public GameManagerSystem manageScript;
    public GameObject falseSatObject;
    public float cannonDistance;
    public int cannonSpeed;
    public int buttonheight = 40;
    public int buttonwidth = 250;
    public GUISkin mySkin;
    public bool isRevealed;
    public AudioClip UpgradeClickSound;
    public AudioClip ClickSound;
    public AudioSource audioC;

    public virtual void Start()
    {
        manageScript = (GameManagerSystem)GameObject.FindGameObjectWithTag("manager").GetComponent(typeof(GameManagerSystem));
        audioC = GetComponent<AudioSource>();
        projectileLevel = 1;
        projectileDistanceLevel = 1;
        falseSatelite = false;
    }

    public virtual void Update()
    {
        // Levels 1, 2 and 3 give speeds 20, 30 and 40, and any other value leaves cannonSpeed
        // unchanged. Purchases stop at level 3.
        if (projectileLevel == 1)
            cannonSpeed = 20;
        else if (projectileLevel == 2)
            cannonSpeed = 30;
        else if (projectileLevel == 3)
            cannonSpeed = 40;

        // The distance equals the level as a float, from 1 to 3.
        if (projectileDistanceLevel == 1)
            cannonDistance = 1f;
        else if (projectileDistanceLevel == 2)
            cannonDistance = 2f;
        else if (projectileDistanceLevel == 3)
            cannonDistance = 3f;

        if (falseSatelite)
        {
            // Nothing in this class clears falseSatelite, so the satellite stays active once
            // bought.
            falseSatObject.active = true;
        }
    }

    public virtual void OnGUI()
    {

        GUI.skin = mySkin;

        // Both buttons share one rectangle 10 pixels above the bottom-left corner, and each branch
        // tests isRevealed, so only one is drawn for a given state.
        if (!isRevealed && GUI.Button(new Rect(0f, Screen.height - buttonheight - 10, buttonwidth, buttonheight), "Show upgrades"))
        {
            isRevealed = true;
            audioC.clip = ClickSound;
            audioC.Play();
        }
        if (isRevealed && GUI.Button(new Rect(0f, Screen.height - buttonheight - 10, buttonwidth, buttonheight), "Hide upgrades"))
        {
            isRevealed = false;
            audioC.clip = ClickSound;
            audioC.Play();
        }

        if (isRevealed)
        {
            GUI.Box(new Rect(Screen.width - buttonwidth - 15, Screen.height / 2 + 70, 260f, 200f), "Upgrades");


            // The button is tested before the oil check, so a click with 5000 oil or less does
            // nothing. The check is strict, so exactly 5000 oil is not enough.
            if (projectileLevel < 3 && GUI.Button(new Rect(Screen.width - buttonwidth - 10, Screen.height / 2 + 100, buttonwidth, buttonheight), "Projectile level: " + projectileLevel.ToString()) && manageScript.oilResources > 5000)
            {
                audioC.clip = UpgradeClickSound;
                audioC.Play();
                isRevealed = false;
                projectileLevel++;
                manageScript.oilResources = manageScript.oilResources - 5000;
            }

            if (projectileDistanceLevel < 3 && GUI.Button(new Rect(Screen.width - buttonwidth - 10, Screen.height / 2 + 150, buttonwidth, buttonheight), "Projectile distance: " + projectileDistanceLevel.ToString()) && manageScript.oilResources > 5000)
            {
                audioC.clip = UpgradeClickSound;
                audioC.Play();
                isRevealed = false;
                projectileDistanceLevel++;
                manageScript.oilResources = manageScript.oilResources - 5000;
            }

            // This is a one-time purchase, and once falseSatelite is true the button is no longer
            // drawn.
            if (!falseSatelite && GUI.Button(new Rect(Screen.width - buttonwidth - 10, Screen.height / 2 + 200, buttonwidth, buttonheight), "False Satellite") && manageScript.oilResources > 5000)
            {
                audioC.clip = UpgradeClickSound;
                audioC.Play();
                isRevealed = false;
                falseSatelite = true;
                manageScript.oilResources = manageScript.oilResources - 5000;
            }


            GUI.Label(new Rect(Screen.width - buttonwidth, Screen.height / 2 + 240, 250f, 150f), "Each upgrade costs 5000 oil");
        }
    }
}
