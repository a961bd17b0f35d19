/*
 * Per-screen camera settings: an id, driving flags, a speed and a start point. CompareTo sorts
 * instances by ascending id. StartPoint returns the current level's start point only when
 * gameplay_camera is set and that level has one; otherwise it returns DefaultStartPosition.
 */
using UnityEngine;
using System;


[ExecuteInEditMode]
public class CameraMenuParametrs : MonoBehaviour, IComparable<CameraMenuParametrs> {
    public float[] cameraDepth;
    public bool preview;

    public int id;


    public bool gameplay_camera = false;
    public bool super_fast_camera = false;


    public bool constantBrake = false;
    public bool constantStearMax = false;

    public bool dontTouchCar = false;

    public bool podMenu = false;


    public Transform DefaultStartPosition;

    public Transform StartPoint
    {
        get
        {
            if (gameplay_camera)
            if (LevelsManager.CurrentLevel.startPoint != null)
                    return LevelsManager.CurrentLevel.startPoint;

            return DefaultStartPosition; 
        }
    }

    public float speed = 1;

    public ContinueMenuControler continueMenuControler;


    void Update()
    {

    }

    public int CompareTo(CameraMenuParametrs other)
    {

        return id.CompareTo(other.id);

    }
}
