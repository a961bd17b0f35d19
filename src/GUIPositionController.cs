using UnityEngine;

[ExecuteInEditMode()]
[AddComponentMenu("GUI/GUIPositionController")]
public class GUIPositionController : MonoBehaviour {
	
	//Nodify the Pivot object we should be observing when manipulating hud elements
	public GameObject parent;
	public Vector3 PositionOffset = Vector3.zero;
	
	// Use this for initialization
	void Start () 
	{
        // Start reads parent without a null check, so parent must be assigned. The first placement
        // is one unit in front of the parent and ignores PositionOffset.
        Vector3 pos = parent.transform.position;
        pos += parent.transform.forward;
        transform.position = pos;
		//first relink all hud elements, if it had been lost
		HudElementController[] hudelemcontrols = GetComponentsInChildren<HudElementController>();
		
		//and then update it's position
		foreach (HudElementController control in hudelemcontrols)
		{
			control.UpdateElement();
		}
		
		//to tell the hudcontroller - where to point at
		SetControllerPosition();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// Position first, then reparent. Setting transform.parent keeps the world pose, so the
	/// computed placement becomes the local offset.
	/// </summary>
	public void SetControllerPosition()
	{
		UpdateController();
		transform.parent = parent.transform;
	}
	
	public void UpdateController()
	{
		if(parent != null)
		{
			Vector3 relativePosition = parent.transform.position;
            relativePosition += parent.transform.forward;
            // Offset is in the parent's axes. Example: (0.2, -0.1, 0) lands at parent + forward +
            // 0.2 right - 0.1 up.
            relativePosition += PositionOffset.x * parent.transform.right + PositionOffset.y * parent.transform.up + PositionOffset.z * parent.transform.forward;
			
			transform.position = relativePosition;
			
			// Looking at a point behind itself makes this object's forward match the parent's
			// forward, with the parent's up kept.
			transform.LookAt(transform.position - parent.transform.forward, parent.transform.up);
		}
	}
}
