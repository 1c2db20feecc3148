/*
 * Gathers the player's input each frame into public flags and axis values that other components
 * read, and can also walk the player to a chosen point with a NavMeshAgent. Awake fills Sniper
 * with the Guns whose PlayerPrefs status is purchased or equiped, then picks the active index from
 * a stored gun name. Each Update first runs CharacterMove, which turns the agent's desired
 * velocity into move values, then adds stick input and reads look and fire input. UI handlers set
 * flags such as zoomHold, crouchHold, proneHold and the weapon-select presses directly, and Update
 * overwrites some of them every frame.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public class InputControl : MonoBehaviour {
    FPSPlayer FPSPlayerComponent;
    FPSRigidBodyWalker ref_FPSRigidBody;

    [HideInInspector]
    public bool fireHold;
    [HideInInspector]
    public bool firePress;
    [HideInInspector]
    public bool reloadPress;
    [HideInInspector]
    public bool fireModePress;

    [HideInInspector]
    public bool jumpHold;
    [HideInInspector]
    public bool jumpPress;

    [HideInInspector]
    public bool crouchHold;

    [HideInInspector]
    public bool proneHold;

    [HideInInspector]
    public bool sprintHold;

    [HideInInspector]
    public bool zoomHold;
    [HideInInspector]
    public bool zoomPress;

    [HideInInspector]
    public bool leanLeftHold;

    [HideInInspector]
    public bool leanRightHold;
    
    [HideInInspector]
    public bool useHold;
    [HideInInspector]
    public bool usePress;
    [HideInInspector]
    public bool usePressUp;

    [HideInInspector]
    public bool toggleCameraHold;
    [HideInInspector]
    public bool toggleCameraDown;



    [HideInInspector]
    public bool grenadeHold;

    [HideInInspector]
    public bool deadzonePress;

    [HideInInspector]
    public bool meleePress;

    [HideInInspector]
    public bool flashlightPress;

    [HideInInspector]
    public bool holsterPress;

    [HideInInspector]
    public bool dropPress;

    [HideInInspector]
    public bool bulletTimePress;

    [HideInInspector]
    public bool moveHold;
    [HideInInspector]
    public bool movePress;

    [HideInInspector]
    public bool throwHold;

    [HideInInspector]
    public bool helpPress;

    [HideInInspector]
    public bool menuPress;

    [HideInInspector]
    public bool pausePress;

    [HideInInspector]
    public bool selectNextPress;
    [HideInInspector]
    public bool selectPrevPress;
    [HideInInspector]
    public bool selectGrenPress;
    [HideInInspector]
    public bool selectWeap1Press;
    [HideInInspector]
    public bool selectWeap2Press;
    [HideInInspector]
    public bool selectWeap3Press;
    [HideInInspector]
    public bool selectWeap4Press;
    [HideInInspector]
    public bool selectWeap5Press;
    [HideInInspector]
    public bool selectWeap6Press;
    [HideInInspector]
    public bool selectWeap7Press;
    [HideInInspector]
    public bool selectWeap8Press;
    [HideInInspector]
    public bool selectWeap9Press;
    [HideInInspector]
    public bool selectWeap0Press;

    [HideInInspector]
    public float mouseWheel;

    [HideInInspector]
    public float deadzone = 0.25f;

    [HideInInspector]
    public bool leftHold;
    [HideInInspector]
    public bool rightHold;
    [HideInInspector]
    public bool forwardHold;
    [HideInInspector]
    public bool backHold;

    /// <summary>
    /// Move values written by CharacterMove while the agent is walking, and zeroed on arrival;
    /// Update adds moveInput to them to form moveX and moveY.
    /// </summary>
    [HideInInspector]
    public float moveXButton;
    [HideInInspector]
    public float moveYButton;

    Vector2 moveInput;
    Vector2 lookInput;

    [HideInInspector]
    public float moveX;
    [HideInInspector]
    public float moveY;
    [HideInInspector]
    public float lookX;
    [HideInInspector]
    public float lookY;

    [HideInInspector]
    public bool xboxDpadLeftHold;
    [HideInInspector]
    public bool xboxDpadRightHold;
    [HideInInspector]
    public bool xboxDpadUpHold;
    [HideInInspector]
    public bool xboxDpadDownHold;

    [HideInInspector]
    public bool xboxDpadLeftPress;
    [HideInInspector]
    public bool xboxDpadRightPress;
    [HideInInspector]
    public bool xboxDpadUpPress;
    [HideInInspector]
    public bool xboxDpadDownPress;

    bool xbdpLstate;
    bool xbdpRstate;
    bool xbdpUstate;
    bool xbdpDstate;
    public CameraControl cameraconroller;

    /// <summary>
    /// Sniper holds the owned subset of Guns, in Guns order, and activeGunIndex indexes into
    /// Sniper, not Guns.
    /// </summary>
    public List<WeaponBehavior> Guns;
    public List<WeaponBehavior> Sniper;
    public GameObject WeaponSwitcherButton;

    public int activeGunIndex;
    private int sniperGunNo = -1;
    public string CurrentGunName = "non";

    public UnityEngine.AI.NavMeshAgent navMeshAgent;
    private Transform DestPoint;
    public AudioClip[] MovingSound;

    private AudioSource audioSource;
    public GameObject thisObject;

    void Awake()
    {
        thisObject = gameObject;
        // The AudioSource is added at runtime so that SetPlayerDest has somewhere to play
        // MovingSound.
        audioSource = thisObject.AddComponent<AudioSource>();

        FPSPlayerComponent = GetComponent<FPSPlayer>();

        ref_FPSRigidBody = GetComponent<FPSRigidBodyWalker>();

        if (cameraconroller == null)
        {
            cameraconroller = FindObjectOfType<CameraControl>();
        }

        navMeshAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();



        // Marks the M1911 entry as purchased on every start, so if a gun object has that name in
        // Guns it always ends up in Sniper.
        PlayerPrefs.SetString("M1911_status", "purchased");

        for (var i = 0; i < Guns.Count; i++)
        {
            // Sniper is appended to, not cleared, so any entries assigned in the Inspector stay
            // ahead of the ones added here.
            if (PlayerPrefs.GetString(Guns[i].gameObject.name + "_status").Equals("purchased") || PlayerPrefs.GetString(Guns[i].gameObject.name + "_status").Equals("equiped"))
            {
                Sniper.Add(Guns[i]);
            }
        }

        UpdateGunIndex();
        zoomHold = false;
        // Sprint starts on, and CharacterMove sets the walker's sprintActive while walking a path.
        sprintHold = true;
    }

    /// <summary>
    /// Matches the name stored under Rifle_CurrentGunName against Sniper. If names repeat, the last
    /// match wins. With no match, activeGunIndex and CurrentGunName keep their previous values,
    /// which are "non" and 0 at start.
    /// </summary>
    public void UpdateGunIndex()
    {
        for (var i = 0; i < Sniper.Count; i++)
        {
            if (PlayerPrefs.GetString("Rifle_CurrentGunName").Equals(Sniper[i].gameObject.name))
            {
                CurrentGunName = Sniper[i].gameObject.name;
                print("CurrentGunName" + CurrentGunName);
                print("GunIndex" + i);
                activeGunIndex = i;
            }
        }
    }

    public string GetGunName()
    {
        return CurrentGunName;
    }

    /// <summary>
    /// Same search as UpdateGunIndex but only returns the index, or -1 when the stored name matches
    /// nothing in Sniper.
    /// </summary>
    private int CurrentGunNo()
    {
        int no = -1;
        for (var i = 0; i < Sniper.Count; i++)
        {
            if (PlayerPrefs.GetString("Rifle_CurrentGunName").Equals(Sniper[i].gameObject.name))
            {
                no = i;
            }
        }

        return no;
    }

    /// <summary>
    /// Advances and wraps. With three entries and an index of 2, the index becomes 3, which is
    /// greater than 2, so it resets to 0. It needs at least one entry in Sniper to index.
    /// </summary>
    public string GetNextGunNumber()
    {
        activeGunIndex++;

        if (activeGunIndex > Sniper.Count - 1)
        {
            activeGunIndex = 0;
        }

        print("Number" + activeGunIndex);
        CurrentGunName = Sniper[activeGunIndex].gameObject.name;

        return CurrentGunName;
    }

    /// <summary>
    /// The last destination accepted, so that a repeated request for the same point does nothing.
    /// </summary>
    private Transform tempTransform;
    [HideInInspector]
    public bool changePoint = false;

    /// <summary>
    /// point must be non-null because Equals is called on it, and MovingSound must have an entry.
    /// Random.Range with ints excludes the upper bound, so n lies between 0 and Length-1.
    /// </summary>
    public void SetPlayerDest(Transform point)
    {

        if (point.Equals(tempTransform))
        {
            return;
        }

        tempTransform = point;
        changePoint = true;

        // Zoom is dropped when a walk starts.
        if (zoomHold)
        {
            zoomHold = false;
        }

        int n = UnityEngine.Random.Range(0, MovingSound.Length);
        audioSource.PlayOneShot(MovingSound[n]);
        navMeshAgent.Resume();
        DestPoint = point;
        navMeshAgent.SetDestination(DestPoint.position);
    }

    /// <summary>
    /// Needs SetPlayerDest to have set changePoint; otherwise it only keeps an enabled agent
    /// stopped.
    /// </summary>
    public void CharacterMove()
    {
        if (changePoint)
        {
            if (navMeshAgent.remainingDistance > 1.0f)
            {
                ref_FPSRigidBody.sprintActive = true;

                Vector3 worldDeltaPosition = navMeshAgent.desiredVelocity;

                // Converting to local space makes x strafe and z forward. With the player facing
                // world +X and a desired velocity of (0,0,3), local x is -3 (strafe left) and
                // local z is 0.
                worldDeltaPosition = transform.InverseTransformDirection(worldDeltaPosition);

                moveXButton = worldDeltaPosition.x;
                moveYButton = worldDeltaPosition.z;

                lookX = worldDeltaPosition.x;
                lookY = worldDeltaPosition.y;
            }
            else
            {
                // Once within 1 unit of the destination, movement is zeroed and the agent stopped.
                // proneHold gets the same 0.05 s pulse as Prone, and changePoint is cleared so the
                // next SetPlayerDest starts a new walk.
                moveXButton = 0f;
                moveYButton = 0f;

                navMeshAgent.Stop();
                proneHold = true;
                StartCoroutine("changeState");
                changePoint = false;
            }
        }
        else
        {
            if (navMeshAgent.enabled)
            {
                navMeshAgent.Stop();
            }
        }
    }


    void Update ()
    {
        if(FPSPlayerComponent!=null && !FPSPlayerComponent.restarting)
        {
            // Runs before moveX and moveY are summed, so this frame's path steering is included.
            CharacterMove();

            moveX = moveXButton + moveInput.x;
            moveY = moveYButton + moveInput.y;

            // While walking, the look values written by CharacterMove are kept instead of pointer
            // look.
            if (!changePoint)
            {
                lookX = ETCInput.GetAxis("Mouse X") + AccelerateInput(lookInput.x);
                lookY = ETCInput.GetAxis("Mouse Y") + AccelerateInput(lookInput.y);
            }

            if (CrossPlatformInputManager.GetButton("Fire"))
            {
                fireHold = true;
            }
            else
            {
                fireHold = false;
            }

            firePress = CrossPlatformInputManager.GetButtonDown("Fire");
            mouseWheel = Input.GetAxis("Mouse Scroll Wheel");
            selectNextPress = Input.GetButtonDown("Select Next Weapon");
            selectPrevPress = Input.GetButtonDown("Select Previous Weapon");
            selectGrenPress = Input.GetButtonDown("Select Next Grenade");
        }
        else
        {
            // Only fire is released while restarting or without an FPSPlayer. Every other flag
            // keeps its last value.
            fireHold = false;
        }
    }

    private bool isThirdPerson;
    public GameObject ZoomImage;
    public GameObject[] ScopeObject;
    public WeaponBehavior ref_WeaponBehavior;
    public Camera WeaponCamera;
    private float StoreFarFlipView;

    int isZoom = 1;

    /// <summary>
    /// The toggle is refused during a reload or while isThirdPerson is set.
    /// </summary>
    public void Zooming()
    {
        if (!FPSPlayerComponent.IronsightsComponent.reloading && !isThirdPerson)
        {
            zoomHold = !zoomHold;
        }
    }

    public void SwitchZoom()
    {
    }

    public void ToggleZoom()
    {
    }

   /// <summary>
   /// Update reassigns selectNextPress from the input manager every frame, so a value set here
   /// lasts only until this component's next Update.
   /// </summary>
   public void SwithcWeapon(bool check)
    {
        Debug.Log("Switch = " + check);
        selectNextPress = check;
    }
    public void GernadeFire(bool Fire)
    {
        
        grenadeHold = Fire;
       
    }

    /// <summary>
    /// Stopping before starting restarts the 0.05 s timer, so repeated taps give one pulse that
    /// ends 0.05 s after the last tap.
    /// </summary>
    public void Prone()
    {
        proneHold = true;
        StopCoroutine("changeState");
        StartCoroutine("changeState");
    }

    IEnumerator changeState()
    {
        yield return new WaitForSeconds(0.05f);
        proneHold = false;
    }

    public void CrouchAction()
    {
        if (crouchHold)
        {
            crouchHold = false;
        }
        else
        {
            crouchHold = true;
        }
    }
    /// <summary>
    /// All select flags are cleared first, so at most one is true afterwards. Any index outside 1
    /// to 9, including 0, leaves all of them false.
    /// </summary>
    public void ChangeWeapon(int index)
    {
        RemoveAllWeapons();

        if(index == 1)
        {
            selectWeap1Press = true;
        }
        else if(index == 2)
        {
            selectWeap2Press = true;
        }
        else if (index == 3)
        {
            selectWeap3Press = true;
        }
        else if (index == 4)
        {
            selectWeap4Press = true;
        }
        else if (index == 5)
        {
            selectWeap5Press = true;
        }
        else if (index == 6)
        {
            selectWeap6Press = true;
        }
        else if (index == 7)
        {
            selectWeap7Press = true;
        }
        else if (index == 8)
        {
            selectWeap8Press = true;
        }
        else if (index == 9)
        {
            selectWeap9Press = true;
        }
        
    }
    public void RemoveAllWeapons()
    {
       
        selectWeap1Press = false;
        selectWeap2Press = false;
        selectWeap3Press = false;
        selectWeap4Press = false;
        selectWeap5Press = false;
        selectWeap6Press = false;
        selectWeap7Press = false;
        selectWeap8Press = false;
        selectWeap9Press = false;
        selectWeap0Press = false;
    }
    /// <summary>
    /// Sets forwardHold and sprintHold. No method here clears forwardHold.
    /// </summary>
    public void MoveFarward()
    {
        Debug.Log("Move MFr Move");
        forwardHold = true;
        sprintHold = true;
    }
    /// <summary>
    /// Curves the look stick while keeping its sign: 0.25 times 4 cancels, leaving input times its
    /// absolute value, scaled to frame time. At 60 fps an input of 0.5 gives 0.25, and -0.5 gives
    /// -0.25.
    /// </summary>
    float AccelerateInput(float input)
    {
        float f = 0.25f * input * (Mathf.Abs(input) * 4.0f) * Time.smoothDeltaTime * 60.0f;
        return f;
    }
}
