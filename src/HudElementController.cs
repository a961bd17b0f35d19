using UnityEngine;

[ExecuteInEditMode()]
[AddComponentMenu("Utilities/HudElementController")]
public class HudElementController : MonoBehaviour {
	
	//Nodify the Pivot object we should be observing when manipulating hud elements
	public Transform ParentObject;
	
	//so it could tell us it's position and distance
	public Camera parentCamera;
	
	//if we should stick to the size of the object
	public bool IsHeightRelative;
	public bool IsWidthRelative;
	public bool IsScreenAligned;
	public enum BorderPart
	{
		LeftBottom,LeftMiddle,LeftTop,
		TopMiddle,RightTop,RightMiddle,
		RightBottom,BottomMiddle
	}
	public BorderPart AlignPosition;
	
	public Vector3 ObjectRelativeOffset = Vector3.zero;
	public Vector3 ScreenPositionOffset = Vector3.zero;
	public float WidthScale = 1.0f;
	public float HeightScale = 1.0f;
	public float Zdistance = 0.8f;
	public float ZdistanceOffset;
	
	//this value will be used to check, if objects was updated before the camera rendred
	public bool Updated = false;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void UpdateElement()
	{
        // Zdistance is recomputed on every update, so the inspector value is overwritten. The
        // element sits ZdistanceOffset past the near clip plane, and parentCamera must be set.
        Zdistance = parentCamera.nearClipPlane + ZdistanceOffset;
		
		//align object to the screen or to the object itself
		if(IsScreenAligned)
		{
			// Screen alignment takes priority over pinning. When not screen-aligned and with no
			// ParentObject, the position is left unchanged.
			transform.position = AlignToScreen();
		}
		else
		{
			if(ParentObject != null) 
			transform.position = PinToObject();
		}
	}
	
	//(Get the screen relative position and return global position)
	Vector3 AlignToScreen()
	{
		Vector3 tempPosition = Vector3.zero;
		
		// Viewport coordinates run from (0,0) bottom-left to (1,1) top-right. z is the world
		// distance from the camera.
		switch(AlignPosition)
		{
			case BorderPart.LeftBottom:
			tempPosition = new Vector3(0.0f,0.0f,Zdistance);
			break;
			
			case BorderPart.LeftMiddle:
			tempPosition = new Vector3(0.0f,0.5f,Zdistance);
			break;
			
			case BorderPart.LeftTop:
			tempPosition = new Vector3(0.0f,1.0f,Zdistance);
			break;
			
			case BorderPart.TopMiddle:
			tempPosition = new Vector3(0.5f,1.0f,Zdistance);
			break;
			
			case BorderPart.RightTop:
			tempPosition = new Vector3(1.0f,1.0f,Zdistance);
			break;
			
			case BorderPart.RightMiddle:
			tempPosition = new Vector3(1.0f,0.5f,Zdistance);
			break;
			
			case BorderPart.RightBottom:
			tempPosition = new Vector3(1.0f,0.0f,Zdistance);
			break;
			
			case BorderPart.BottomMiddle:
			tempPosition = new Vector3(0.5f,0.0f,Zdistance);
			break;
		}
		
		// The offset is in viewport units and its z adds to Zdistance. Example: RightTop with
		// offset (-0.1, -0.1, 0) lands at viewport (0.9, 0.9).
		tempPosition = parentCamera.ViewportToWorldPoint(tempPosition + ScreenPositionOffset);

		return tempPosition;
	}
	
	//(Get the screen relative position and return global position)
	Vector3 PinToObject()
	{
		Vector3 tempPosition = Vector3.zero;
		
		// Without a renderer, tempPosition stays zero, so the element goes to the world origin
		// plus the offset.
		if(ParentObject.renderer != null)
		{
			Bounds objbounds = ParentObject.renderer.bounds;
			
			float objwidth = objbounds.size.x;
			float objheight = objbounds.size.y;
			
			//calculate position relative to parent
			tempPosition = ParentObject.position;
			
			//calculate offset relative to parent
			if(IsWidthRelative) tempPosition += ParentObject.transform.right * objwidth * WidthScale;
			// Example: an object 2 units tall with HeightScale 0.5 moves the element 1 unit along
			// the parent's up.
			if(IsHeightRelative) tempPosition += ParentObject.transform.up * objheight * HeightScale;
		}
		
		// The offset is turned by this element's own transform, not by the parent's.
		return tempPosition + transform.localToWorldMatrix.MultiplyVector(ObjectRelativeOffset);
	}
}
