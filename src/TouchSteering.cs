/*
 * Turns touches and device tilt into steering, gas, brake and handbrake values held in this
 * singleton's public fields. Each Update first resets the per-frame inputs and eases steering back
 * toward zero. It then raycasts every touch against layer 12, and OnTouch routes each hit by its
 * collider tag to gas, reverse or handbrake, or steering. The control mode id is stored in
 * PlayerPrefs; Start loads it, and ChangeMode switches between tilt and button steering and
 * toggles the matching scene objects. The decaying values gas_pressed and velocity0_lerped decide
 * when to reverse and which Setup_RDB_Buttons state to show.
 */
using UnityEngine;

//Просто определяет, куда повернуть, и как сильно газануть
//Для упрощения - нажатие по горице вверх - полный газ, по горизонтали - влево-вправо руля
//После - считать отклонйение на источнике управления
public class TouchSteering : SingletonBehaviour<TouchSteering>
{
    public Transform steeringWheel;
    public Transform gasPedal;
    public Transform turnLeftButton;
    public Transform turnRightButton;
    public Transform gasMin;
    public Transform gasMax;

    //only for mode 1
    public bool buttonSteering;
    public float steerValue;
    public float gasValue;
    public float breakValue;
    public float handBreakValue;
    public float cameraRotation;
    public ExtraTimeButton extraTimeButton;

    //Управление мышкой для 1 режима:
    public Transform arrowMin;
    public Transform arrowMax;
    private int direction;
    public float angle;
    private Rect touchZone;
    private Vector2 wheelCenter;
    private Vector2 startPosition;
    private Vector2 lastPosition;
    private Vector2 touchPosition;
    private Vector2 relativePosition;
    private Vector2 desiredPosition;
    private Vector2 lastRelativePosition;
    private Vector2 tmpPosition;
    private bool steering;
    private Ray ray;
    private RaycastHit hit;
    public float buttonSteerValue;
    public FingerPrint gasPedal_fingerPrint;

    /// <summary>
    /// Static, so Save and Load work without an instance. 0 selects tilt steering and 1 button
    /// steering.
    /// </summary>
    public static int id;

    public Transform arrowControls;

    public Camera parentCamera;

    private int activeTouch = -1;

    public float maxAngle = 540;
    private float rotationSpeed = 90;
    /// <summary>
    /// Rate per second for the turn buttons. At 3, holding a button for about a third of a second
    /// moves steering from 0 to 1, before the centering pull in Update.
    /// </summary>
    private float steeringWheelRotationSpeed = 3;

    public bool stearingOn = true;

    //0-3 автомат, 4-группа с кнопкой назад, 5-7 книклатч
    public GameObject[] Objects_for_Acceleration_Mode;
    public GameObject[] Objects_for_Button_Mode;


    /// <summary>
    /// When true, tilt input is blended into steering and drives the colors of the two accel
    /// prints.
    /// </summary>
    private bool accel = true;

    public Color gas100;
    public Color gas50;
    public Color gas0;
    public float gas_pressed;

    public Renderer leftAccelPrint;
    public Renderer rightAccelPrint;
    public Color AccelPrintColor;

    /// <summary>
    /// Set to 1 while forward speed is 0.8 or more; otherwise it eases toward -1, so it stays
    /// positive for a short time after the car slows.
    /// </summary>
    public float velocity0_lerped = -1;

    void Awake()
    {
        if (parentCamera == null)
        {
            parentCamera = Camera.main;
        }
    }

    public static void Save()
    {
        PlayerPrefs.SetInt("control_md", id);
    }

    public static void Load()
    {
        id = PlayerPrefs.GetInt("control_md", 0);
    }

    // Use this for initialization
    void Start()
    {
        GuiManager.instance.Setup_RDB_Buttons(0);

        Load();
        ChangeMode();
    }

    /// <summary>
    /// Must run after id is loaded. The object arrays are enabled only for ids 0 and 1, so any
    /// other id leaves all of them inactive and keeps the previous steering flags.
    /// </summary>
    public void ChangeMode()
    {
        if (id == 0)
        {
            ChangeToAccelSteering();
        }

        if (id == 1)
        {
            ChangeToButtonSteering();
        }

        foreach (var item in Objects_for_Button_Mode)
        {
            item.SetActive(id == 1);
        }

        foreach (var item in Objects_for_Acceleration_Mode)
        {
            item.SetActive(id == 0);
        }
    }
    public void ChangeToButtonSteering()
    {
        accel = false;
        buttonSteering = true;
    }

    public void ChangeToAccelSteering()
    {
        accel = true;
        buttonSteering = false;
    }

    //полный газ назад
    void Reverse()
    {
        gasValue = 0.5f;
        SingletonBehaviour<CarMain>.Instance.reverse = true;
    }
    //нажали на газовую педаль - рассчитать силу нажатия и записать ее
    void ComputeGasValue(Vector3 point)
    {
        //нажали слишком глубоко - полный газ вперед для гэпа
        float distanceToMin = Vector3.Distance(hit.point, gasMin.position);
        // Touches are measured against the pedal length between gasMin and gasMax. A touch farther
        // from gasMin than that length is past gasMax and gives full gas plus handbrake. A touch
        // within that length of gasMax gives partial gas. Any other touch sets nothing, so gas
        // stays at the 0 set by Update.
        float distanceToMax = Vector3.Distance(hit.point, gasMax.position);
        float minMax = Vector3.Distance(gasMin.position, gasMax.position);
        if (distanceToMin > minMax)
        {
            SingletonBehaviour<CarMain>.Instance.reverse = false;
            gasValue = 1.0f;
            handBreakValue = 1.0f;

            gas_pressed = 1;
            GuiManager.instance.Setup_RDB_Buttons(2);
            gasPedal_fingerPrint.OnTouch(gas100, hit.point);
        }
        else if (distanceToMax < minMax)
        {
            SingletonBehaviour<CarMain>.Instance.reverse = false;
            gasValue = Mathf.Clamp(distanceToMin / minMax, 0, 1);
            // Cosine easing: halfway gives (1 - cos 1.57) / 2 ≈ 0.5, but a quarter gives about
            // 0.15, so presses near gasMin change gas slowly.
            gasValue = (1 - Mathf.Cos(gasValue * 3.14f)) / 2;

            gas_pressed = 1;
            GuiManager.instance.Setup_RDB_Buttons(2);
            Color col = gas100;
            // The fingerprint uses gas0 at 0 and gas50 at 0.5, then blends toward gas100 at 1.
            if (gasValue > 0.5f)
            {
                col = Color.Lerp(gas50, gas100, (gasValue - 0.5f) * 2);
            }
            else
            {
                col = Color.Lerp(gas0, gas50, (gasValue) * 2);
            }
            gasPedal_fingerPrint.OnTouch(col, hit.point);
        }
    }

    void ComputeStearValue(Vector3 point)
    {
        steering = true;
        Vector3 centerPos = (arrowMax.position + arrowMin.position) * 0.5f;
        float sign = 0;
        // sign is +1 when the point is nearer arrowMax. Dividing the distance from the midpoint by
        // half the arrow length gives a value from -1 to 1. The fourth power softens the center:
        // halfway from the center to arrowMax gives 0.5^4 = 0.0625. The result replaces
        // buttonSteerValue rather than adding to it.
        if (Vector3.Distance(point, arrowMin.position) > Vector3.Distance(point, arrowMax.position)) sign = 1.0f; else sign = -1.0f;
        float maxDist = Vector3.Distance(arrowMin.position, centerPos);
        float pntDist = Vector3.Distance(point, centerPos) * sign / maxDist;
        float val = Mathf.Clamp(pntDist, -1, 1);
        val = sign * Mathf.Pow(Mathf.Abs(val), 4);
        buttonSteerValue = val;
    }

    //действие при нажатии
    void OnTouch()
    {
        // The early return keeps a gas touch from also acting as handbrake or steering.
        if (hit.transform.tag == "gasPedal")
        {
            ComputeGasValue(hit.point);
            return;
        }
        if (hit.transform.tag == "rdb")
        {
            // Reverses only when the car has been slow for a while, gas has not been pressed
            // recently, and forward speed is under 0.8. Otherwise the button works as a handbrake.
            if ((velocity0_lerped < 0.8f) && (gas_pressed < 0.5f) && (CurrentCar.carControl.forwardSpeed < 0.8f))
            {
                Reverse();
            }
            else
            {
                handBreakValue = 1.0f;
            }
        }
        if (hit.transform.tag == "handBreak")
        {
            handBreakValue = 1.0f;
        }
        if (buttonSteering)
        {
            if (hit.transform.tag == "turnLeft")
            {
                steering = true;
                // Each frame a turn button is held, steering moves by rate × deltaTime and is
                // clamped to -1..1.
                buttonSteerValue -= steeringWheelRotationSpeed * Time.deltaTime;
                buttonSteerValue = Mathf.Clamp(buttonSteerValue, -1, 1);
            }
            else
               if (hit.transform.tag == "turnRight")
            {
                steering = true;
                buttonSteerValue += steeringWheelRotationSpeed * Time.deltaTime;
                buttonSteerValue = Mathf.Clamp(buttonSteerValue, -1, 1);
            }
            else
                if (hit.transform.tag == "arrowControls")
            {
                ComputeStearValue(hit.point);
            }
        }
    }

    void OnNoTouch()
    {
    }


    // Update is called once per frame
    void Update()
    {
        float centeringRate = 5;
        // handBreakValue still holds last frame's value here, before the reset below, so centering
        // is weaker while the handbrake is held.
        if (handBreakValue > 0) centeringRate = 0.3f;

        // These are cleared every frame and set again only by touches processed below, so lifting
        // a finger drops the input at once.
        gasValue = 0;
        breakValue = 0;
        handBreakValue = 0;
        buttonSteerValue = Mathf.Lerp(buttonSteerValue, 0, Time.deltaTime * centeringRate);

        if (accel)
        {
            // In tilt mode, steering chases the tilt input at rate 20, much faster than the
            // centering pull.
            buttonSteerValue = Mathf.Clamp(Mathf.Lerp(buttonSteerValue, SingletonBehaviour<AccleSteering>.Instance.horizontalinput, Time.deltaTime * 20), -1, 1);
        }

        // When gameplay steering is off, centering and tilt still run, but touches, speed tracking
        // and button states are skipped.
        if (!SingletonBehaviour<GameplayManager>.Instance.stearing) return;

        //пришли в состояние с нажатой педалью - проверка на рдб
        gas_pressed = Mathf.Lerp(gas_pressed, -1, 10 * Time.deltaTime);


        foreach (Touch touch in Input.touches)
        {
            ray = parentCamera.ScreenPointToRay(touch.position);
            // Only layer 12 colliders within 50 units are hit.
            if (Physics.Raycast(ray, out hit, 50, 1 << 12))
            {
                OnTouch();
            }
        }

        // Scales steering by the car's steerMax: 70 gives a factor of 1.0, and 35 gives 0.9 + 0.1
        // × 0.5 = 0.95.
        buttonSteerValue *= (0.9f + 0.1f * CurrentCar.carControl.steerMax / 70.0f);//в этом режиме стандартные автомобили отключают плавный поворот

        steerValue = buttonSteerValue;


        if (CurrentCar.carControl.forwardSpeed < 0.8f)
        {
            velocity0_lerped = Mathf.Lerp(velocity0_lerped, -1, 5.5f * Time.deltaTime);
        }
        else
        { velocity0_lerped = 1; }

        // Button state changes only once gas has been released long enough. It is 0 when
        // velocity0_lerped has fallen below 0 and speed is under 0.1, and 1 otherwise.
        if (gas_pressed < 0)
        {
            if ((velocity0_lerped < 0) && (CurrentCar.carControl.forwardSpeed < 0.1f))
            {
                GuiManager.instance.Setup_RDB_Buttons(0);
            }
            else
            {
                GuiManager.instance.Setup_RDB_Buttons(1);
            }
        }

        if (accel)
        {
            // The left print brightens with negative tilt and the right with positive tilt;
            // clamping keeps the other side black.
            leftAccelPrint.material.SetColor("_TintColor", Color.Lerp(Color.black, AccelPrintColor, Mathf.Clamp01(-SingletonBehaviour<AccleSteering>.Instance.horizontalinput)));
            rightAccelPrint.material.SetColor("_TintColor", Color.Lerp(Color.black, AccelPrintColor, Mathf.Clamp01(SingletonBehaviour<AccleSteering>.Instance.horizontalinput)));
        }

    }

    /// <summary>
    /// Gives the side of targetDir relative to fwd around up as +1 or -1, or 0 when the dot product
    /// is exactly zero, as with parallel vectors.
    /// </summary>
    private float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
    {
        Vector3 perp = Vector3.Cross(fwd, targetDir);
        float dir = Vector3.Dot(perp, up);

        if (dir > 0)
        {
            return 1f;
        }
        else if (dir < 0)
        {
            return -1f;
        }
        else
        {
            return 0f;
        }
    }
}
