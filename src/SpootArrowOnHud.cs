/*
 * Turns a HUD arrow toward an attractor on the horizontal plane and blinks its first child's
 * colour. The strong reddish tint shows for the first quarter of each second, and a dim
 * translucent one for the rest.
 */
using UnityEngine;

public class SpootArrowOnHud : MonoBehaviour
{
    public GameObject attractor;

    public GameObject arrow;
    
    // Use this for initialization
    void Start ()
    {
        // Replaces any arrow assigned in the inspector with the first child.
        arrow = gameObject.transform.GetChild(0).gameObject;
    }
    
    // Update is called once per frame
    void Update ()
    {
        if(attractor) transform.LookAt(attractor.transform.position);
        // Keeps only the yaw, so the arrow stays flat even when the target is above or below it.
        transform.rotation = Quaternion.Euler(new Vector3(0, transform.rotation.eulerAngles.y, 0));
        if (Time.time - (int)Time.time < .25f)
        {
            arrow.renderer.material.SetColor("_Color", new Color(1.0f, 0.019607844f, 0.05f, 0.7921569f));
        }
        else
        {
            arrow.renderer.material.SetColor("_Color", new Color(0.2f, 0.3529412f, 0.33f, 0.4f));
        }
    }
}
