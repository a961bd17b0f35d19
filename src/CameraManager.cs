using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Moves the main camera between the screens (CameraMenuParametrs, looked up by id) and puts the
/// current car on the screen's start point.
/// </summary>
public class CameraManager : MonoBehaviour
{
    public static CameraManager instance;

    public List<CameraMenuParametrs> cameras = new List<CameraMenuParametrs>();

    public CameraMenuParametrs currentCamera;
    public CameraMenuParametrs loadingCamera;
    public CameraMenuParametrs main_menu_home;
    public CameraMenuParametrs summaryCamera;
    public CameraMenuParametrs tutorialCamera;
    public CameraMenuParametrs gameplayCamera;

    void Awake()
    {
        instance = this;
        // The game opens on the loading screen.
        currentCamera = loadingCamera;
    }

    /// <summary>
    /// With showScreen set, the screen's listeners are told to show it too. MainMenuManager passes
    /// false, since it raises that event itself.
    /// </summary>
    public void ChangeCamera(int id, bool showScreen)
    {
        currentCamera = cameras.Find((c) => c.id == id);

        Camera.main.transform.position = currentCamera.transform.position;
        Camera.main.transform.rotation = currentCamera.transform.rotation;

        if (!currentCamera.dontTouchCar)
            SetupCar();

        if (showScreen)
            EventDispatcherMainMenu.Instance.OnShow(id);
    }

    /// <summary>
    /// Puts the current car, at rest, on the current screen's start point: the level's start in
    /// gameplay, the screen's own place in the menus.
    /// </summary>
    public void SetupCar()
    {
        Transform start = currentCamera.StartPoint;
        CurrentCar.transform.position = start.position;
        CurrentCar.transform.rotation = start.rotation;
        CurrentCar.rigidBody.velocity = Vector3.zero;
    }

    public void SetupForMainMenu()
    {
        ChangeCamera(main_menu_home.id, true);
    }

    public void ChangeToTutorialCamera()
    {
        ChangeCamera(tutorialCamera.id, true);
    }

    public void SetupForSummaryScreen()
    {
        ChangeCamera(summaryCamera.id, true);
    }
}
