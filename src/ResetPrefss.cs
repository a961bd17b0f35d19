/*
 * A menu button whose Start, Update and OnTouch are empty, so touching it does nothing.
 */
using UnityEngine;

public class ResetPrefss : MenuButton
{
   

    void Start()
    {

    

    }
    void Update()
    {
      
    }

    public override void OnTouch()
    {

    }
}
