using UnityEngine;

/// <summary>
/// Moves floating score text upward at 7 units a second.
/// </summary>
public class FontFloat : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.transform.Translate (Vector3.up * 7 * Time.deltaTime);
	
	}
}
