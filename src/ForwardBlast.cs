using UnityEngine;

/// <summary>
/// Flies along its local right and is removed 3 seconds after it first updates.
/// </summary>
public class ForwardBlast : MonoBehaviour {


	public int shipSpeed=50;
	// Use this for initialization
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {

		transform.Translate(Vector3.right*Time.deltaTime*shipSpeed);
		// Called every frame, but the object still goes away 3 seconds after the first call.
		Destroy(gameObject,3);

	
	}
}
