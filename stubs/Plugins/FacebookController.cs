// Stands in for the Facebook sign-in and sharing service (a MonoBehaviour in the scene): each call is
// logged, and like, post and share report success through their callback.
using System;
using UnityEngine;

public class FacebookController : MonoBehaviour
{
    public void LikeFanPage(Action<bool> onResult)
    {
        Debug.Log("Facebook: like fan page");
        onResult(true);
    }

    public void PostScore(Action<bool> onResult)
    {
        Debug.Log("Facebook: post score");
        onResult(true);
    }

    public void ShareApplication(Action<bool> onResult)
    {
        Debug.Log("Facebook: share application");
        onResult(true);
    }

    public void LogIn()
    {
        Debug.Log("Facebook: log in");
    }
}
