/*
 * Pays 3 oil per second into the manager's oilResources. When the first touch's ray hits this
 * object's own collider and the game is not paused, it replaces the object with buyObject at the
 * same position.
 */
using System;
using UnityEngine;

[Serializable]
public class OilrigScript : MonoBehaviour
{
	public GameManagerSystem oilScript;
	private Vector3 boxPos;
	public GameObject buyObject;
	public InGamePause pauseScript;

    public virtual void Start()
    {
        // The one-second delay lets Update assign oilScript before AddMoney first uses it.
        InvokeRepeating("AddMoney", 1f, 1f);
    }

    public virtual void Update()
    {
        oilScript = (GameManagerSystem)GameObject.FindGameObjectWithTag("manager").GetComponent(typeof(GameManagerSystem));
        pauseScript = (InGamePause)GameObject.FindGameObjectWithTag("Pause").GetComponent(typeof(InGamePause));
        if (Input.touchCount > 0)
        {
            // Any phase except Moved counts, so a still or ending touch also triggers the
            // purchase.
            if (Input.GetTouch(0).phase != TouchPhase.Moved)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    Debug.Log(" You just hit " + hit.collider.gameObject.name);
                    if (hit.collider == gameObject.GetComponent<Collider>() && !pauseScript.isPaused)
                    {
                        boxPos.x = Input.GetTouch(0).position.x;
                        boxPos.y = Screen.height - Input.GetTouch(0).position.y;
                        Debug.Log("Button Clicked");
                        Instantiate(buyObject, gameObject.transform.position, Quaternion.identity);
                        Destroy(gameObject);
                    }
                }
            }
        }
    }

    public virtual void AddMoney()
    {
        oilScript.oilResources = oilScript.oilResources + 3;
    }
}
