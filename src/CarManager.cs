using UnityStandardAssets.Cameras;
using UnityEngine;

/// <summary>
/// Loads the chosen car from Resources, attaches the shared weapon and effect objects, wires up the
/// camera, health and collision references, and times the stage.
/// </summary>
public class CarManager : MonoBehaviour
{
    /* Paths for Resources.Load */
    private const string CARS_PATH = "Prefabs/New Vehicles/FinalVehicles/";
    private const string COMMON_VEHICLE_OBJECTS_PATH = "Prefabs/New Vehicles/FinalVehicles/VehicleCommonObjects";

    /* Stores the PlayerPref CarData instance for caching */
    private CarData carData;

    AutoCam autoCam;

    public DamageType weaponType;
    public SideWeaponType sideWeaponType;
    public WheelWeaponType wheelWeaponType;

    public bool forceDebug;


    /* Encapsulated Vars */
    public GameObject CurrentCar { get; private set; }

    private float stageTimer;
    private bool updateTimer;
    public string elapsedTime;

    RCCCarControllerV2[] carControllers;
    RCCCarControllerV2 currentCarController;

    CarCustoms carCustoms;


    //Singelton
    private static CarManager _instance;

    public Renderer carRenderer;
    public Renderer mainWeaponRenderer;
    public Renderer sideWeaponRenderer;

    public PathLine[] pathLines;

    [SerializeField]
    private Transform[] startPoints;

    /// <summary>
    /// On first use it finds the first CarManager in the scene and caches it. It returns null if
    /// the scene has none.
    /// </summary>
    public static CarManager Instance
    {
        get
        {
            //Check if instance is null and find if null
            if (_instance == null)
                _instance = (CarManager)FindObjectOfType(typeof(CarManager));
            //Return the shared instance
            return _instance;
        }
    }

    void Start()
    {
    }

    /* CarController */
    public void SetUpCar()
    {
        /* Procedure for build-time */
        InitializeCarData();

        // Needs carData from the step above. If no prefab matches CarName, this returns null and
        // leaves CurrentCar unset.
        currentCarController = GetVehicle();
        // The cars SwitchCar chooses among.
        carControllers = FindObjectsOfType<RCCCarControllerV2>();

        // This runs before the camera and reference setup, because both of them read from
        // VehicleCommonObjects.Instance.
        InitializeWeaponsAndCommonObjects();
        InitializeCamera();
        InitializeReferences();
        // Zeroes the rotation relative to the chosen start point, so the car faces along that
        // point's forward.
        currentCarController.transform.localEulerAngles = Vector3.zero;
        // Adding the Audio Listener to the current vehicle
        currentCarController.gameObject.AddComponent(typeof(AudioListener));
    }
    
    private void InitializeCarData()
    {
        // The PlayerPrefsManager.Instance gets the initial PlayerData from the bootstrap
        carData = PlayerPrefsManager.Instance.PlayerData.CarData;
    }

    private void InitializeWeaponsAndCommonObjects()
    {
        /* Common objects can be weapons for the car like the gun, or flame emitter, or missile emitter */
        /* Common objects can also be electirc effects or turret animators */
        GameObject commonVehicleObjects = (GameObject)Resources.Load(COMMON_VEHICLE_OBJECTS_PATH);
        
        // If the common-objects prefab is missing, the weapons, weapon sounds, side weapon and
        // indicator target are all skipped.
        if (commonVehicleObjects != null)
        {
            // Instantiating the VehicleCommonObjects
            GameObject go = Instantiate(commonVehicleObjects);
            // Parent the VehicleCommonObjects to the Current Vehicle
            go.transform.parent = currentCarController.transform;
            // Reset the localPosition of VehicleCommonObjects to serve as a base pivot to make further edits in the inspector
            go.transform.localPosition = Vector3.zero;


            // Initializes the main weapons and the effects and the other stuff like soundclips and debris
            VehicleCommonObjects.Instance.SetWeapon(carData.CurrentPrimaryWeapon);

            // Loads the audioclips of the weapon
            static_audiomanager.getInstance.LoadAudioClips(GetWeaponAudioPaths(carData.CurrentPrimaryWeapon), AudioClipType.SFX);

            // An empty name or "none" means no side weapon, the same rule as InitializeSideWeapon.
            if (!string.IsNullOrEmpty(carData.CurrentSideWeapon) && carData.CurrentSideWeapon != "none")
            {
                // Loads the audioclips of the weapon
                static_audiomanager.getInstance.LoadAudioClips(GetWeaponAudioPaths(carData.CurrentSideWeapon), AudioClipType.SFX);
            }

            InitializeSideWeapon();

            // Sets the current vehicle as the target of the targetdirection indicator
            IndicatorFollow.Instance.SetTarget(currentCarController.transform);
        }
    }

    private void InitializeSideWeapon()
    {
        string sideWeaponName = carData.CurrentSideWeapon;
        // An empty name or "none" means no side weapon is fitted.
        if (string.IsNullOrEmpty(sideWeaponName) || sideWeaponName.Equals("none"))
        {
            return;
        }

        VehicleCommonObjects.Instance.SetSideWeapon(sideWeaponName);
    }


    /// <summary>
    /// Copies effect references from the common objects into the health and front-collision
    /// singletons.
    /// </summary>
    private void InitializeReferences()
    {
        VehicleHealth.Instance.smokeEffects = VehicleCommonObjects.Instance.smokeEffects;
        VehicleHealth.Instance.fireEffects = VehicleCommonObjects.Instance.fireEffects;

        VehicleHealth.Instance.Exploder = VehicleCommonObjects.Instance.VehicleExplosionEffect;
        VehicleHealth.Instance.fire = VehicleCommonObjects.Instance.VehicleFireEffect;

        VehicleFrontCollision.Instance.CollisionEffect = VehicleCommonObjects.Instance.BumpEffect;
    }

    /// <summary>
    /// Uses the first AutoCam in the scene. The pivot is initialized before it becomes the AutoCam
    /// target, so its camera and rigidbody are set by then.
    /// </summary>
    private void InitializeCamera()
    {
        // for the automatic camera
        autoCam = (AutoCam)FindObjectOfType(typeof(AutoCam));

        /* For Camera Manipulations */
        CarCameraTarget cct = VehicleCommonObjects.Instance.CameraPivot;

        // The camera effects follow the current car
        CameraEffects.GetInstance.target = CurrentCar.transform;

        // Setting the target of the Camera Controller script as the CarCameraTarget,
        // it is the pivot between the current vehicle and the camera
        cct.InitializeCarCamera();
        
        // Sets the target of the Automatic Camera
        autoCam.SetTarget(cct.transform);
    }

    /// <summary>
    /// The stage timer only advances between InitializeCar and stopTimer.
    /// </summary>
    void Update()
    {
        if (updateTimer)
            stageTimer += Time.deltaTime;


        // Releasing the H key completes the stage at once.
        if (Input.GetKeyUp(KeyCode.H))
            StageDataHolder.Instance.StageCompleted();
    }

    /// <summary>
    /// The name must match a DamageType member exactly, case included. Otherwise Enum.Parse throws.
    /// </summary>
    public void SetWeaponType(string weaponName)
    {
        weaponType = (DamageType)System.Enum.Parse(typeof(DamageType), weaponName);
    }

    public void SetSideWeaponType(string weaponName)
    {
        // A null name keeps the previous side weapon. Any other name must match a SideWeaponType
        // member or Enum.Parse throws.
        if (weaponName == null) return;


        sideWeaponType = (SideWeaponType)System.Enum.Parse(typeof(SideWeaponType), weaponName);
    }

    /// <summary>
    /// Throws on a null name or on a name outside WheelWeaponType.
    /// </summary>
    public void SetWheelWeaponType(string weaponName)
    {
        wheelWeaponType = (WheelWeaponType)System.Enum.Parse(typeof(WheelWeaponType), weaponName);
    }

    /// <summary>
    /// Tutorial visuals.
    /// </summary>
    public void ResetPathLines()
    {
       foreach(PathLine p in pathLines)
        {
            p.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Finds CarCustoms on the current car on first use and caches it.
    /// </summary>
    public void ApplyCarHitMaterial()
    {
        if(carCustoms != null)
        carCustoms.ApplyHitShader();
        else
        {
            carCustoms = CurrentCar.GetComponent<CarCustoms>();
            carCustoms.ApplyHitShader();
        }
    }

    public void ToggleOutline(bool toggle)
    {
        if (carCustoms != null)
        {
            carCustoms.ToggleOutlineShader(toggle);
        }
        else
        {
            carCustoms = CurrentCar.GetComponent<CarCustoms>();
            carCustoms.ToggleOutlineShader(toggle);
        }

    }

    /// <summary>
    /// Starts the stage timer and applies the chosen weapons. Only the timer starts when the car
    /// has no CarCustoms.
    /// </summary>
    public void InitializeCar()
    {

        updateTimer = true;
        // Set Car Render..
        carCustoms = CurrentCar.GetComponent<CarCustoms>();

        if (carCustoms != null)
        {
            string wp = carData.CurrentPrimaryWeapon;
            string sideWp = carData.CurrentSideWeapon;
            string wheelWp = carData.CurrentWheel;

            // forceDebug applies the inspector enum values instead of the saved choices. Passing
            // them through ToString and Parse leaves them unchanged.
            if (forceDebug)
            {
                SetWeaponType(weaponType.ToString());
                SetSideWeaponType(sideWeaponType.ToString());
                SetWheelWeaponType(wheelWeaponType.ToString());

                carCustoms.SetWeapon(weaponType);
                carCustoms.SetSideWeapon(sideWeaponType);
                carCustoms.SetWheelWeapon(wheelWeaponType);

                return;
            }

            // Saved names must be exact enum member names, or parsing throws here.
            SetWeaponType(wp);
            SetSideWeaponType(sideWp);
            SetWheelWeaponType(wheelWp);

            carCustoms.SetWeapon(weaponType);
            carCustoms.SetSideWeapon(sideWeaponType);
            carCustoms.SetWheelWeapon(wheelWeaponType);

            carRenderer = carCustoms.CarRenderer;


        }

    }

    RCCCarControllerV2 GetVehicle()
    {
        // CarName must match a prefab name under CARS_PATH.
        GameObject car = (GameObject)Resources.Load(CARS_PATH + carData.CarName);
        // The int max is exclusive, so every start point can be picked.
        Transform newStart = startPoints[Random.Range(0, startPoints.Length)];
        RCCCarControllerV2 rcc = null;

        if (car != null)
        {
            GameObject go = Instantiate(car);

            // The car becomes a child of the start point and is placed exactly on it.
            go.transform.parent = newStart;
            go.transform.localPosition = Vector3.zero;
            CurrentCar = go;
            rcc = go.GetComponent<RCCCarControllerV2>();

        }

        // This is null when the prefab is missing or has no RCCCarControllerV2.
        return rcc;
    }
    public void AdjustVehicleDirection(Vector3 direction)
    {
        CurrentCar.transform.LookAt(direction);
    }
    /// <summary>
    /// Hides every controller, then shows the one whose GameObject name matches. If no name
    /// matches, every car stays hidden and CurrentCar keeps its old value.
    /// </summary>
    public void SwitchCar(string vehicleName)
    {
        for (int u = 0; u < carControllers.Length; u++)
        {
            carControllers[u].gameObject.SetActive(false);
        }
        for (int i = 0; i < carControllers.Length; i++)
        {
            if (carControllers[i].gameObject.name == vehicleName)
            {
                carControllers[i].gameObject.SetActive(true);
                carControllers[i].mobileController = true;
                CurrentCar = carControllers[i].gameObject;
                carCustoms = CurrentCar.GetComponent<CarCustoms>();
                break;
            }
        }

        InitializeCar();
    }

    public void stopTimer()
    {
        updateTimer = false;
        // Formats the time as minutes:seconds. For example, 125.7 s gives 2:05.
        int minutes = Mathf.FloorToInt(stageTimer / 60F);
        int seconds = Mathf.FloorToInt(stageTimer - minutes * 60);
        elapsedTime = string.Format("{0:0}:{1:00}", minutes, seconds);
    }

    /// <summary>
    /// Returns null for any weapon name not listed here.
    /// </summary>
    string[] GetWeaponAudioPaths(string weaponName)
    {
        switch (weaponName)
        {
            case "Gatling":
                return new string[] { "AudioSFX/gatling_long" };
            case "TeslaCoil":
                return new string[] { "AudioSFX/tesla_atk", "AudioSFX/tesla_idl" };
            case "Laser":
                return new string[] { "AudioSFX/Laser", "AudioSFX/Laser" };
            case "Flamethrower":
                return new string[] { "AudioSFX/flamethrower_loop", "AudioSFX/flamethrower_loop", "AudioSFX/fire_effect" };
            case "MissileLauncher":
                return new string[] { "AudioSFX/missilelauncher_1", "AudioSFX/missilelauncher_2" };
            case "Gravity":
                return new string[] { "AudioSFX/gravity_atk", "AudioSFX/gravity_idl" };
            default:
                return null;
        }
    }
}
