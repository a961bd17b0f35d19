// Stands in for the Facebook sign-in and sharing service (a MonoBehaviour in the scene): each call is
// logged, and like, post and share report success through their callback; with offline set (a test's
// own call) they report failure, as with no connection.
using System;
using UnityEngine;

public class FacebookController : MonoBehaviour
{
    public bool offline;

    public void LikeFanPage(Action<bool> onResult)
    {
        Debug.Log("Facebook: like fan page" + (offline ? " failed: no connection" : ""));
        onResult(!offline);
    }

    public void PostScore(Action<bool> onResult)
    {
        Debug.Log("Facebook: post score" + (offline ? " failed: no connection" : ""));
        onResult(!offline);
    }

    public void ShareApplication(Action<bool> onResult)
    {
        Debug.Log("Facebook: share application" + (offline ? " failed: no connection" : ""));
        onResult(!offline);
    }

    public void LogIn()
    {
        Debug.Log("Facebook: log in");
    }
}
