using UnityEngine;

/// <summary>
/// No logic; Unity still calls its empty Start and Update.
/// </summary>
public class Enviro : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
