using UnityEngine;

public class ParrentTo : MonoBehaviour
{
	public GameObject _parent;

	// Use this for initialization
	void Start () 
	{
		// Reparents at start. _parent must be assigned.
		transform.parent = _parent.transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
