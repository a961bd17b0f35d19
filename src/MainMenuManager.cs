/*
 * Singleton that switches menu cameras through CameraManager and notifies listeners through
 * EventDispatcherMainMenu. Awake publishes the instance; Start loads the main menu and pushes the
 * score to subscribers. ChangeMenu and Back keep a five-slot history of screen ids in prev.
 * Loading the main menu, tutorial or summary screen clears that history to zeros.
 */
using UnityEngine;



public class MainMenuManager : MonoBehaviour {


    public GameObject StartPoint;


    public CameraMenuParametrs MainMenu;    
    public CameraMenuParametrs StartMenu;
    public CameraMenuParametrs Garage;


    public CameraMenuParametrs Store;


    public Camera QuitMenu;

    static MainMenuManager _instance;


    /// <summary>
    /// Screen history: oldest at index 0, current at index 4; 0 marks an empty slot.
    /// </summary>
    int[] prev = new int[5];

    void Awake()
    {
        _instance = this;

       
    }

    void Start()
    {

        LoadMainMenu();

        EventDispatcherMainMenu.UpdateScore();
    }


    public static bool IsInLoadingScreen
    {
        get
        {
            if (CameraManager.instance.currentCamera == CameraManager.instance.loadingCamera) return true;
            return false;
        }
    }
    public static bool IsInMainMenu
    {
        get
        {
            if (CameraManager.instance.currentCamera == CameraManager.instance.main_menu_home) return true;
            return false;
        }
    }

    void ZeroPrev()
    {
        for (int i = 0; i < 5; i++)
        {
            prev[i] = 0;
        }
    }

    public static MainMenuManager instance
    {
        get { return _instance; }
    }


    public void LoadMainMenu()
    {
        
        // Gameplay is switched off and its flag cleared before the main menu cameras are set up.
        SingletonBehaviour<GameplayManager>.Instance.TurnOffGameplay();
        SingletonBehaviour<GameplayManager>.Instance.gameplayOn = false;

        ZeroPrev();

        CameraManager.instance.SetupForMainMenu();
    }

    public void ChangeToTutorial()
    {

        ZeroPrev();

        CameraManager.instance.ChangeToTutorialCamera();
    }

    public void LoadSummaryScreen()
    {
        SingletonBehaviour<GameplayManager>.Instance.gameplayOn = false;

        ZeroPrev();

        CameraManager.instance.SetupForSummaryScreen();
    }

    public void CloseMainMenu()
    {
        MainMenu.gameObject.SetActive(false);
    }

    public void ChangeMenu(int id)
    {

        // Shifts every entry one slot left and appends the new id: [0,0,0,2,5] with id 7 becomes
        // [0,0,2,5,7].
        prev[0] = 0;
        for (int i = 0; i < 4; i++)
        {
            prev[i] = prev[i + 1];
        }

        prev[4] = id;

        // The camera switches before listeners are told, so Show handlers run with the new camera
        // active.
        CameraManager.instance.ChangeCamera(id, false);

        EventDispatcherMainMenu.Instance.OnShow(id);
    }

    /// <summary>
    /// Goes to prev[3], the screen before the current one, then shifts the history right. The
    /// current entry is overwritten and slot 0 becomes screen 0.
    /// </summary>
    public void Back()
    {

        // A screen that repeats the one before it falls back to screen 0. From [0,0,2,5,7], Back
        // goes to 5 and leaves [0,0,0,2,5].
        if (prev[3] == prev[2]) prev[3] = 0;

        CameraManager.instance.ChangeCamera(prev[3], false);

        EventDispatcherMainMenu.Instance.OnShow(prev[3]);
        for (int i = 4; i > 0; i--)
        {
            prev[i] = prev[i - 1];
        }
        prev[0] = 0;
    }

    void Update()
    {
        
    }

   
}
