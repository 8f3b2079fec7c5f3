using UnityEngine;

[System.Serializable]
public class ButtonRegister : MonoBehaviour
{
    /// <summary>
    /// Assigned in the Inspector; unassigned slots stay null.
    /// </summary>
    public GameObject field1;
    public GameObject field2;
    public GameObject field3;

    // Use this for initialization
    public virtual void Start () {
    
    }
    
    // Update is called once per frame
    public virtual void Update () {
    
    }
    
    /// <summary>
    /// Unity calls this only when the click hits this object's collider; without a collider nothing
    /// logs.
    /// </summary>
    public virtual void OnMouseDown() => Debug.Log("Button is clicked!");
}
