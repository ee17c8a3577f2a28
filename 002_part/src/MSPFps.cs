/*
 * Drives a first-person player on a CharacterController from touch, accelerometer or gyroscope
 * input that an MSP instance gathers each frame. Start picks the rotation mode, builds a helper
 * transform chain when the gyroscope is used, initialises MSPControl, and seeds health, clip and
 * bullet counters from the lengths of the GUI texture arrays. Each Update then calls
 * MSPControl.Command, moves the player, rotates it by the chosen mode, and runs
 * OthersPlayerControl. OthersPlayerControl raycasts through the crosshair, fires, starts reloads,
 * switches weapons and sways the arms and HUD. Shooting sets public static flags that other
 * scripts can read, and UpdateGUI turns the counters into texture indices that MSPControl draws in
 * OnGUI.
 */
using System.Collections;
using UnityEngine;
using System;
/// <summary>
/// Start fetches this component and MovePlayer calls Move on it every frame, so the attribute
/// guarantees it exists.
/// </summary>
[RequireComponent(typeof(CharacterController))]

public class MSPFps : MonoBehaviour
{
    /// <summary>
    /// Start turns this into Classic when Accelerometer is not chosen and the gyroscope is either
    /// not chosen or not supported by the device.
    /// </summary>
    public RotateC RotateControl;
    public float AccelerometerSensibility = 1.5f;
    /// <summary>
    /// Divided by 270 and added to the raw acceleration x. The default 135 gives an offset of 0.5,
    /// so a reading of x = -0.5 yields InputY = 0 and that tilt is the neutral pitch.
    /// </summary>
    public float AccelAngleCorrector = 135f;

    /// <summary>
    /// Slerp fraction applied once per frame: at 0.1 the helper transform covers 10% of the
    /// remaining angle to the gyro attitude each frame.
    /// </summary>
    public float GyroSmooth = 0.1f;

    [SerializeField]
    public MSP MSPControl = new MSP();
    //General
    public float Sensitivity = 1.5f;
    private Vector3 moveDirection = Vector3.zero;
    public float speed = 10.0f;
    public float gravity = 8.0f;
    /// <summary>
    /// Scaled by Sensitivity * 0.01 and divided by MSPControl.DPI in RotatePlayer. At the defaults
    /// and a DPI of 300 that is 2000 * 1.5 * 0.01 / 300 = 0.1 degrees per unit of slide.
    /// </summary>
    private float sensitivityX = 2000f;
    private float sensitivityY = 900f;
    /// <summary>
    /// Pitch limits used by the touch and accelerometer modes; the gyroscope mode writes the camera
    /// pitch directly and is not clamped.
    /// </summary>
    private float minimumY = -60f;
    private float maximumY = 60f;
    /// <summary>
    /// Accumulated pitch and yaw offsets. Only pitch is clamped; yaw grows without bound and is
    /// added to originalRotation.
    /// </summary>
    private float rotationY = 0;
    private float rotationX = 0;
    /// <summary>
    /// Body yaw at Start, so rotationX is measured from the player's initial facing.
    /// </summary>
    private float originalRotation;
    private Transform myTransform;
    public GameObject Blood;
    public GameObject Sparkle;
    public Transform AxeArms;
    /// <summary>
    /// Also serves as a 1-based index: UpdateGUI shows LifeCounterGUI[Health - 1], so Health must
    /// stay between 1 and the array length.
    /// </summary>
    private int Health;
    public Transform PlayerCam;


    private int BulletGUI;

    private RaycastHit hit;
    /// <summary>
    /// Lerp speed for the arms' local position. Shoot raises it to 10 while a shot fires and sets
    /// it back to 8 between shots.
    /// </summary>
    private float ZsmoothVal = 8.0f;
    private CharacterController controller;
    /// <summary>
    /// Target local offsets for the arms. AxeYPos carries the shot kick and AxeYCoef the vertical
    /// sway, and the two are summed when the target is built.
    /// </summary>
    private float AxeXPos, AxeYPos, AxeZPos, AxeYCoef;
    /// <summary>
    /// HUD offsets in pixels. The Max values are fixed in Start as percentages of
    /// MSPControl.ScreenSize, and GUIPosY2 holds the vertical shot kick.
    /// </summary>
    private float GUIPosX, GUIPosXMax, GUIPosY, GUIPosYMax, GUIPosY2, GUIPosY2Max;
    /// <summary>
    /// Latest rotation input, which SlideGUIandArms reads to sway the arms. The gyroscope path does
    /// not write these.
    /// </summary>
    private float InputX, InputY;
    private float MaxHealth, MaxClip;
    private Vector3 move;

    //weapon
    public float TimeBeforeHitAgain = 2.0f;
    public Renderer Weapon1R;
    public Renderer Weapon2R;
    public Renderer Arm1R;
    public Renderer Arm2R;
    /// <summary>
    /// Target pitch of the arms in degrees: 30 while switching weapon, 7.5 while reloading, 0
    /// otherwise.
    /// </summary>
    private float Inclin;
    /// <summary>
    /// Countdown in seconds after damage. OthersPlayerControl decrements it and snaps it to 0 once
    /// it goes negative, because Hit only applies damage when it equals exactly 0.
    /// </summary>
    private float TBHA;
    /// <summary>
    /// Multiplier on rotation input set by SlideGUIandArms: 1 normally, 0.5 while aiming. It is 0
    /// until the first SlideGUIandArms call, so the first frame applies no rotation.
    /// </summary>
    private float RotateCoef;
    /// <summary>
    /// Holds one of the WeaponList entries, and the code compares it by reference to tell which
    /// weapon is active.
    /// </summary>
    private WeaponClass CurrentWeapon;
    [SerializeField]
    public WeaponClass[] WeaponList;
    private bool reload;
    /// <summary>
    /// -1 sets every bit of the mask, so by default the aim raycast tests all layers.
    /// </summary>
    public LayerMask collisionLayers = -1;
    /// <summary>
    /// Angle of the muzzle flash around its forward axis. It advances 90 degrees per shot, giving
    /// 135, 225, 315 and so on from the initial 45.
    /// </summary>
    private int muzzleRotate = 45;


    /// <summary>
    /// Set when a collider tagged "barrel" is shot. This class never sets it back to false.
    /// </summary>
    public static bool isbarrel = false;

    /// <summary>
    /// Static flags shared by every instance and readable from other scripts. Shoot sets isdieN
    /// when the hit collider is tagged "enemyN", and this class never resets any of them.
    /// </summary>
    public static bool isdie = false;
    public static bool isdie1 = false;
    public static bool isdie2 = false;
    public static bool isdie3 = false;
    public static bool isdie4 = false;
    public static bool isdie5 = false;
    public static bool isdie6 = false;
    public static bool isdie7 = false;
    public static bool isdie8 = false;
    public static bool isdie9 = false;
    public static bool isdie10 = false;
    public static bool isdie11 = false;
    public static bool isdie12 = false;
    public static bool isdie13 = false;
    public static bool isdie14 = false;
    public static bool isdie15 = false;
    public static bool isdie16 = false;
    public static bool isdie17 = false;
    public static bool isdie18 = false;
    public static bool isdie19 = false;
    public static bool isdie20 = false;
    public static bool isdie21 = false;
    public static bool isdie22 = false;
    public static bool isdie23 = false;
    public static bool isdie24 = false;
    public static bool isdie25 = false;
    public static bool isdie26 = false;
    public static bool isdie27 = false;
    public static bool isdie28 = false;
    public static bool isdie29 = false;
    public static bool isdie30 = false;
    public static bool isdie31 = false;
    public static bool isdie32 = false;
    public static bool isdie33 = false;
    public static bool isdie34 = false;
    public static bool isdie35 = false;
    public static bool isdie36 = false;
    public static bool isdie37 = false;
    public static bool isdie38 = false;
    public static bool isdie39 = false;
    public static bool isdie40 = false;
    public static bool isdie41 = false;
    public static bool isdie42 = false;
    public static bool isdie43 = false;
    public static bool isdie44 = false;





    /// <summary>
    /// Created only in gyroscope mode, so RotatePlayerbyGyroscope depends on Start having taken
    /// that branch.
    /// </summary>
    private Transform Fakecam;
    /// <summary>
    /// Chooses the MSP sensor mode before MSPControl.InitControl runs, then sizes the counters.
    /// WeaponList must hold at least one entry, and only WeaponList[0] has its counters set here.
    /// </summary>
    void Start()
    {
        if (RotateControl == RotateC.Accelerometer)
        {
            MSPControl.AccelGyroCtrl = MSP.GyroAccel.Accelero;
        }
        else if (RotateControl == RotateC.gyroscope && SystemInfo.supportsGyroscope)
        {
            MSPControl.AccelGyroCtrl = MSP.GyroAccel.Gyro;
            //Creation of Fakecam for gyroscope
            GameObject FakecamGO = new GameObject("FakeCam4Gyro");
            Fakecam = FakecamGO.transform;
            // A newly created GameObject has no parent, so PC_Parent is null and camGrandParent
            // ends up at the scene root.
            Transform PC_Parent = Fakecam.parent;
            GameObject CamParent = new GameObject("camParent");
            CamParent.transform.position = Fakecam.position;
            Fakecam.parent = CamParent.transform;
            GameObject CamGrandParent = new GameObject("camGrandParent");
            CamGrandParent.transform.position = Fakecam.position;
            CamParent.transform.parent = CamGrandParent.transform;
            CamGrandParent.transform.parent = PC_Parent;
            CamParent.transform.eulerAngles = new Vector3(90, 90, 0);
        }
        else
        {
            RotateControl = RotateC.Classic;
        }
        // Keeps the screen from dimming, since tilt and gyro play can go long stretches without a
        // touch.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        MSPControl.InitControl();

        controller = GetComponent<CharacterController>();
        originalRotation = transform.rotation.eulerAngles.y;

        myTransform = transform;

        CurrentWeapon = WeaponList[0];

        // Health starts at full: with 5 life textures, Health and MaxHealth are 5 and the texture
        // shown is index 4.
        MaxHealth = Health = MSPControl.LifeCounterGUI.Length;
        // One fewer clip than textures, leaving texture 0 for "no clips". With 4 textures the
        // weapon gets 3 clips and bulletleft = 3 * bulletperClip.
        CurrentWeapon.NbClip = CurrentWeapon.MaxNbrClip = CurrentWeapon.WeaponBulletGUI.Length - 1;
        CurrentWeapon.bulletleft = (int)CurrentWeapon.NbClip * CurrentWeapon.bulletperClip;
        // Sway and kick limits as percentages of screen size: on a 1000 by 800 screen, GUIPosXMax
        // = 15, GUIPosYMax = 9.6 and GUIPosY2Max = 52.8.
        GUIPosXMax = (1.5f * MSPControl.ScreenSize.x) / 100;
        GUIPosYMax = (1.2f * MSPControl.ScreenSize.y) / 100;
        GUIPosY2Max = (6.6f * MSPControl.ScreenSize.y) / 100;
        // The magazine is filled on top of the reserve held in bulletleft.
        CurrentWeapon.bulletinMagasine = CurrentWeapon.bulletperClip;
        UpdateGUI(GUIComponent.Init);
    }

    void Update()
    {
        // Runs first so that movement, rotation and firing all read this frame's input.
        MSPControl.Command();

        MovePlayer();
        switch (RotateControl)
        {
            case RotateC.Classic:
                RotatePlayer();
                break;

            case RotateC.Accelerometer:
                RotatePlayerbyAccelerometer();
                break;
            case RotateC.gyroscope:
                RotatePlayerbyGyroscope();
                break;
        }
        OthersPlayerControl();



    }

    void RotatePlayerbyGyroscope()
    {
        // Eases Fakecam toward the raw gyro attitude instead of snapping to it, smoothing sensor
        // jitter.
        Fakecam.localRotation = Quaternion.Slerp(Fakecam.localRotation, MSPControl.GyroCoord, GyroSmooth);

        // Yaw is applied to the body and pitch to the camera. Fakecam's roll is dropped.
        transform.rotation = Quaternion.Euler(0, Fakecam.eulerAngles.y, 0);
        PlayerCam.localRotation = Quaternion.Euler(Fakecam.eulerAngles.x, 0, 0);
    }

    void RotatePlayerbyAccelerometer()
    {
        // Example with the default 135: AngleCorr = 0.5, and Acceleration = (-0.3, 0.2) gives
        // InputX = -0.2 and InputY = -0.2, so each frame rotationX and rotationY each change by
        // -0.2 * RotateCoef * 1.5 = -0.3 when not aiming.
        float AngleCorr = AccelAngleCorrector / 270;
        InputX = -MSPControl.Acceleration.y;
        InputY = -(AngleCorr + MSPControl.Acceleration.x);
        rotationX += InputX * RotateCoef * AccelerometerSensibility;
        rotationY += InputY * RotateCoef * AccelerometerSensibility;

        rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

        // A fixed 0.1 Slerp per frame smooths the turn, so how fast the view catches up depends on
        // the frame rate.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, originalRotation + rotationX, 0), 0.1f);
        PlayerCam.localRotation = Quaternion.Slerp(PlayerCam.localRotation, Quaternion.Euler(-rotationY, 0, 0), 0.1f);
    }

    void RotatePlayer()
    {
        // The slide is converted to degrees per DPI so that the same physical swipe distance turns
        // the view by a similar amount on different screens.
        InputX = MSPControl.Window2InputSlide.x * ((sensitivityX * Sensitivity * 0.01f) / MSPControl.DPI);
        InputY = MSPControl.Window2InputSlide.y * ((sensitivityY * Sensitivity * 0.01f) / MSPControl.DPI);
        rotationX += InputX * RotateCoef;
        rotationY += InputY * RotateCoef;

        rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, originalRotation + rotationX, 0), 0.1f);
        PlayerCam.localRotation = Quaternion.Slerp(PlayerCam.localRotation, Quaternion.Euler(-rotationY, 0, 0), 0.1f);
    }

    void MovePlayer()
    {
        // 0.7071 is 1/sqrt(2), so a pad input of (1, 1) becomes a vector of length 1 and diagonal
        // movement is no faster. The factor applies whenever both axes are non-zero, so (0.5, 0.5)
        // is also scaled down.
        float NoDiago = (MSPControl.Window1InputPad.x != 0f && MSPControl.Window1InputPad.y != 0f) ? 0.7071f : 1f;
        moveDirection = myTransform.TransformDirection(new Vector3(MSPControl.Window1InputPad.x * NoDiago, 0, MSPControl.Window1InputPad.y * NoDiago));
        moveDirection *= speed;
        // A constant downward term applied every frame, not an accumulated velocity, so the player
        // always descends at gravity units per second.
        moveDirection.y -= gravity;
        controller.Move(moveDirection * Time.smoothDeltaTime);

    }

    void OthersPlayerControl()
    {
        // Aims the ray through the screen centre shifted by the HUD sway, so shots follow the
        // crosshair. The y offset is subtracted, so a positive HUDPosition.y moves the ray down
        // the screen.
        Ray ray = PlayerCam.camera.ScreenPointToRay(new Vector3(MSPControl.HalfScreen.x + MSPControl.HUDPosition.x, MSPControl.HalfScreen.y - MSPControl.HUDPosition.y, 0));
        // When nothing is hit, hit.collider is null, which Shoot checks before reading tags.
        Physics.Raycast(ray, out hit, 1000f, collisionLayers.value);

        if (MSPControl.WindowFireBtnPressed && CurrentWeapon.bulletinMagasine > 0) //ControlShoot
        {
            Shoot();
        }
        else
        {
            // With the trigger released or the magazine empty, the flash is hidden and the recoil
            // offsets are cleared.
            if (CurrentWeapon.Muzzle && CurrentWeapon.Muzzle.enabled)
            {
                CurrentWeapon.Muzzle.enabled = false;
                AxeZPos = 0f; GUIPosY2 = 0f; AxeYPos = 0f;
            }


        }

        // The reload flag stops a new coroutine from starting every frame during the two-second
        // wait, when the magazine is still 0.
        if (CurrentWeapon.bulletinMagasine == 0 && !reload && CurrentWeapon.firearms && CurrentWeapon.bulletleft > 0)
        {  //Auto reload when bulletinMag == 0
            MSPControl.AimPos = false;
            StartCoroutine(Reload());
        }

        SlideGUIandArms();

        // A weapon-button gesture is acted on once, after WeaponActionEnded. A drag over 30
        // percent switches weapon unless reloading or aiming, a shorter one reloads a firearm, and
        // anything else is just cleared.
        if (MSPControl.WeaponTouchPurcentDist > 30 && MSPControl.WeaponActionEnded && !reload && !MSPControl.AimPos)
        {
            Inclin = 30.0f;
            WeaponButtonControl();

            // Resetting the gesture state keeps the same gesture from triggering again on the next
            // frame.
            MSPControl.WeaponTouchDiff = MSPControl.WeaponTouchPurcentDist = 0f;
            MSPControl.WeaponActionEnded = false;
        }
        else if (MSPControl.WeaponTouchPurcentDist < 30 && MSPControl.WeaponActionEnded && !reload)
        {
            if (CurrentWeapon.firearms && CurrentWeapon.bulletleft > 0)
            {
                MSPControl.AimPos = false;
                StartCoroutine(Reload());
            }
            MSPControl.WeaponTouchDiff = MSPControl.WeaponTouchPurcentDist = 0f;
            MSPControl.WeaponActionEnded = false;
        }
        else if (MSPControl.WeaponActionEnded)
        {
            MSPControl.WeaponTouchDiff = MSPControl.WeaponTouchPurcentDist = 0f;
            MSPControl.WeaponActionEnded = false;
        }
        // Weapons that are not firearms cannot stay in aim mode.
        if (!CurrentWeapon.firearms && MSPControl.AimPos)
        {
            MSPControl.AimPos = !MSPControl.AimPos;
        }

        // Counts down the damage cooldown set by Hit.
        if (TBHA > 0)
        {
            TBHA -= Time.deltaTime;
        }
        else if (TBHA < 0)
        {
            TBHA = 0;
        }


        // The arms reach a 30-degree tilt only during a switch. At that lowered point the visible
        // weapon and arm renderers are swapped, and Inclin goes back to 0 so the arms rise again.
        if (AxeArms.localRotation == Quaternion.Euler(30, 0, 0))
        {
            if (CurrentWeapon == WeaponList[0])
            {
                Weapon1R.enabled = true;
                Weapon2R.enabled = false;
                Arm1R.enabled = true;
            }
            else
            {
                Weapon1R.enabled = false;
                Weapon2R.enabled = true;
                Arm1R.enabled = false;
            }
            Inclin = 0;
        }
    }

    void OnGUI()
    {
        MSPControl.OnGUIComponents();
    }

    /// <summary>
    /// Only firearms do anything here. A shot fires once more than fireRate seconds have passed
    /// since the last one: with fireRate 0.1 and a last shot at 5.0, the next fires after 5.1.
    /// </summary>
    void Shoot()
    {
        if (CurrentWeapon.firearms)
        {

            if (Time.time > CurrentWeapon.nextFireTime + CurrentWeapon.fireRate)
            {
                CurrentWeapon.bulletinMagasine--;
                // Kicks the arms up and back, speeds up their Lerp, and kicks the HUD, and
                // SlideGUIandArms eases all of these back.
                ZsmoothVal = 10f;
                AxeYPos = 0.04f;
                GUIPosY2 = GUIPosY2Max;
                AxeZPos = -0.1f;

                // A shot at the sky has no collider under the crosshair and hits nothing.
                if (hit.collider != null)
                {
                // Each tag test is independent, but a collider has a single tag, so at most one
                // branch runs per shot.
                if (hit.collider.tag == "Terrain")
                {
                    hit.collider.SendMessage("Hit", CurrentWeapon.WeaponPower, SendMessageOptions.DontRequireReceiver);
                    Instantiate(Sparkle, hit.point, Quaternion.identity);
                }

                if(hit.collider.tag == "barrel")
                {
                    isbarrel = true;
                }



                // For tags enemy1 through enemy26, a hit also sends Hit with the weapon power to
                // the collider and spawns Blood at the impact point.
                if (hit.collider.tag == "enemy1")
                {
                    isdie1 = true;
                    hit.collider.SendMessage("Hit", CurrentWeapon.WeaponPower, SendMessageOptions.DontRequireReceiver);
                    Instantiate(Blood, hit.point, Quaternion.identity);
                }

                if (hit.collider.tag == "enemy2")
                {
                    isdie2 = true;
                    hit.collider.SendMessage("Hit", CurrentWeapon.WeaponPower, SendMessageOptions.DontRequireReceiver);
                    Instantiate(Blood, hit.point, Quaternion.identity);
                }
                 

                if (hit.collider.tag == "enemy3")
                {
                    isdie3 = true;
                    hit.collider.SendMessage("Hit", CurrentWeapon.WeaponPower, SendMessageOptions.DontRequireReceiver);
                    Instantiate(Blood, hit.point, Quaternion.identity);
                }

                if (hit.collider.tag == "enemy4")
                {
                    isdie4 = true;
                    hit.collider.SendMessage("Hit", CurrentWeapon.WeaponPower, SendMessageOptions.DontRequireReceiver);
                    Instantiate(Blood, hit.point, Quaternion.identity);
                }

                    if (hit.collider.tag == "enemy5")
                {
                    isdie5 = true;
                    hit.collider.SendMessage("Hit", CurrentWeapon.WeaponPower, SendMessageOptions.DontRequireReceiver);
                    Instantiate(Blood, hit.point, Quaternion.identity);
                }

                if (hit.collider.tag == "enemy6")
                {
                    isdie6 = true;
                    hit.collider.SendMessage("Hit", CurrentWeapon.WeaponPower, SendMessageOptions.DontRequireReceiver);
                    Instantiate(Blood, hit.point, Quaternion.identity);
                }

                if (hit.collider.tag == "enemy7")
                {
                    isdie7 = true;
                    hit.collider.SendMessage("Hit", CurrentWeapon.WeaponPower, SendMessageOptions.DontRequireReceiver);
                    Instantiate(Blood, hit.point, Quaternion.identity);
                }

                if (hit.collider.tag == "enemy8")
                {
                    isdie8 = true;
                    hit.collider.SendMessage("Hit", CurrentWeapon.WeaponPower, SendMessageOptions.DontRequireReceiver);
                    Instantiate(Blood, hit.point, Quaternion.identity);
                }

                if (hit.collider.tag == "enemy9")
                {
                    isdie9 = true;
                    hit.collider.SendMessage("Hit", CurrentWeapon.WeaponPower, SendMessageOptions.DontRequireReceiver);
                    Instantiate(Blood, hit.point, Quaternion.identity);
                }

                if (hit.collider.tag == "enemy10")
                {
                    isdie10 = true;
                    hit.collider.SendMessage("Hit", CurrentWeapon.WeaponPower, SendMessageOptions.DontRequireReceiver);
                    Instantiate(Blood, hit.point, Quaternion.identity);
                }

                if (hit.collider.tag == "enemy11")
                {
                    isdie11 = true;
                    hit.collider.SendMessage("Hit", CurrentWeapon.WeaponPower, SendMessageOptions.DontRequireReceiver);
                    Instantiate(Blood, hit.point, Quaternion.identity);
                }

                if (hit.collider.tag == "enemy12")
                {
                    isdie12 = true;
                    hit.collider.SendMessage("Hit", CurrentWeapon.WeaponPower, SendMessageOptions.DontRequireReceiver);
                    Instantiate(Blood, hit.point, Quaternion.identity);
                }

                if (hit.collider.tag == "enemy13")
                {
                    isdie13 = true;
                    hit.collider.SendMessage("Hit", CurrentWeapon.WeaponPower, SendMessageOptions.DontRequireReceiver);
                    Instantiate(Blood, hit.point, Quaternion.identity);
                }

                if (hit.collider.tag == "enemy14")
                {
                    isdie14 = true;
                    hit.collider.SendMessage("Hit", CurrentWeapon.WeaponPower, SendMessageOptions.DontRequireReceiver);
                    Instantiate(Blood, hit.point, Quaternion.identity);
                }

                if (hit.collider.tag == "enemy15")
                {
                    isdie15 = true;
                    hit.collider.SendMessage("Hit", CurrentWeapon.WeaponPower, SendMessageOptions.DontRequireReceiver);
                    Instantiate(Blood, hit.point, Quaternion.identity);
                }

                if (hit.collider.tag == "enemy16")
                {
                    isdie16 = true;
                    hit.collider.SendMessage("Hit", CurrentWeapon.WeaponPower, SendMessageOptions.DontRequireReceiver);
                    Instantiate(Blood, hit.point, Quaternion.identity);
                }

                if (hit.collider.tag == "enemy17")
                {
                    isdie17 = true;
                    hit.collider.SendMessage("Hit", CurrentWeapon.WeaponPower, SendMessageOptions.DontRequireReceiver);
                    Instantiate(Blood, hit.point, Quaternion.identity);
                }

                if (hit.collider.tag == "enemy18")
                {
                    isdie18 = true;
                    hit.collider.SendMessage("Hit", CurrentWeapon.WeaponPower, SendMessageOptions.DontRequireReceiver);
                    Instantiate(Blood, hit.point, Quaternion.identity);
                }

                if (hit.collider.tag == "enemy19")
                {
                    isdie19 = true;
                    hit.collider.SendMessage("Hit", CurrentWeapon.WeaponPower, SendMessageOptions.DontRequireReceiver);
                    Instantiate(Blood, hit.point, Quaternion.identity);
                }

                if (hit.collider.tag == "enemy20")
                {
                    isdie20 = true;
                    hit.collider.SendMessage("Hit", CurrentWeapon.WeaponPower, SendMessageOptions.DontRequireReceiver);
                    Instantiate(Blood, hit.point, Quaternion.identity);
                }

                if (hit.collider.tag == "enemy21")
                {
                    isdie21 = true;
                    hit.collider.SendMessage("Hit", CurrentWeapon.WeaponPower, SendMessageOptions.DontRequireReceiver);
                    Instantiate(Blood, hit.point, Quaternion.identity);
                }

                if (hit.collider.tag == "enemy22")
                {
                    isdie22 = true;
                    hit.collider.SendMessage("Hit", CurrentWeapon.WeaponPower, SendMessageOptions.DontRequireReceiver);
                    Instantiate(Blood, hit.point, Quaternion.identity);
                }

                if (hit.collider.tag == "enemy23")
                {
                    isdie23 = true;
                    hit.collider.SendMessage("Hit", CurrentWeapon.WeaponPower, SendMessageOptions.DontRequireReceiver);
                    Instantiate(Blood, hit.point, Quaternion.identity);
                }

                if (hit.collider.tag == "enemy24")
                {
                    isdie24 = true;
                    hit.collider.SendMessage("Hit", CurrentWeapon.WeaponPower, SendMessageOptions.DontRequireReceiver);
                    Instantiate(Blood, hit.point, Quaternion.identity);
                }

                if (hit.collider.tag == "enemy25")
                {
                    isdie25 = true;
                    hit.collider.SendMessage("Hit", CurrentWeapon.WeaponPower, SendMessageOptions.DontRequireReceiver);
                    Instantiate(Blood, hit.point, Quaternion.identity);
                }

                if (hit.collider.tag == "enemy26")
                {
                    isdie26 = true;
                    hit.collider.SendMessage("Hit", CurrentWeapon.WeaponPower, SendMessageOptions.DontRequireReceiver);
                    Instantiate(Blood, hit.point, Quaternion.identity);
                }

                // For tags enemy27 through enemy44, only the static flag is set: no Hit message is
                // sent and no Blood is spawned.
                if (hit.collider.tag == "enemy27")
                {
                    isdie27 = true;
                }

                if (hit.collider.tag == "enemy28")
                {
                    isdie28 = true;
                }

                if (hit.collider.tag == "enemy29")
                {
                    isdie29 = true;
                }

                if (hit.collider.tag == "enemy30")
                {
                    isdie30 = true;
                }

                if (hit.collider.tag == "enemy31")
                {
                    isdie31 = true;
                }

                if (hit.collider.tag == "enemy32")
                {
                    isdie32 = true;
                }

                if (hit.collider.tag == "enemy33")
                {
                    isdie33 = true;
                }

                if (hit.collider.tag == "enemy34")
                {
                    isdie34 = true;
                }

                if (hit.collider.tag == "enemy35")
                {
                    isdie35 = true;
                }

                if (hit.collider.tag == "enemy36")
                {
                    isdie36 = true;
                }

                if (hit.collider.tag == "enemy37")
                {
                    isdie37 = true;
                }

                if (hit.collider.tag == "enemy38")
                {
                    isdie38 = true;
                }

                if (hit.collider.tag == "enemy39")
                {
                    isdie39 = true;
                }

                if (hit.collider.tag == "enemy40")
                {
                    isdie40 = true;
                }

                if (hit.collider.tag == "enemy41")
                {
                    isdie41 = true;
                }

                if (hit.collider.tag == "enemy42")
                {
                    isdie42 = true;
                }

                if (hit.collider.tag == "enemy43")
                {
                    isdie43 = true;
                }

                if (hit.collider.tag == "enemy44")
                {
                    isdie44 = true;
                }
                }







                // Refreshes the crosshair texture that shows how full the magazine is.
                UpdateGUI(GUIComponent.Bullet);
                if (CurrentWeapon.Muzzle)
                {
                    CurrentWeapon.Muzzle.enabled = true;
                }
                audio.PlayOneShot(CurrentWeapon.shootSound);
                // Turns the flash a quarter turn each shot so that consecutive flashes look
                // different.
                muzzleRotate += 90;
                if (CurrentWeapon.Muzzle)
                    CurrentWeapon.Muzzle.gameObject.transform.localRotation = Quaternion.AngleAxis(muzzleRotate, Vector3.forward);
                // Records this shot's time, which the fireRate check above measures from.
                CurrentWeapon.nextFireTime = Time.time;
            }
            else
            {
                // While the trigger is held between shots, the flash is hidden and the kick
                // offsets reset, so sustained fire alternates the flash and recoil.
                if (CurrentWeapon.Muzzle)
                {
                    CurrentWeapon.Muzzle.enabled = false;
                }
                GUIPosY2 = 0.0f; AxeYPos = 0.0f;
                AxeZPos = 0.0f;
                ZsmoothVal = 8f;
            }



        }
        else
        {

        }

    }

    /// <summary>
    /// Example: magazine 3, bulletperClip 10, bulletleft 20. The leftover rounds return to the
    /// reserve (23) and the magazine empties; after 2 seconds the magazine is 10 and the reserve
    /// 13, so NbClip is 1.3 and the clip texture index is 2. A full magazine skips straight to
    /// clearing the flags.
    /// </summary>
    IEnumerator Reload()
    {
        reload = true;
        Inclin = 7.5f;
        if (CurrentWeapon.bulletinMagasine < CurrentWeapon.bulletperClip)
        {
            CurrentWeapon.bulletleft += (int)CurrentWeapon.bulletinMagasine;
            // Emptying the magazine during the wait keeps Shoot from firing mid-reload.
            CurrentWeapon.bulletinMagasine = 0f;
            // When the reserve holds exactly one clip, either branch gives the same result: a full
            // magazine and an empty reserve.
            if (CurrentWeapon.bulletleft > CurrentWeapon.bulletperClip)
            {
                yield return new WaitForSeconds(2.0f);
                CurrentWeapon.bulletinMagasine = CurrentWeapon.bulletperClip;
                CurrentWeapon.bulletleft -= CurrentWeapon.bulletperClip;
            }
            else
            {
                yield return new WaitForSeconds(2.0f);
                CurrentWeapon.bulletinMagasine = CurrentWeapon.bulletleft;
                CurrentWeapon.bulletleft = 0;
            }
            // A fractional clip count, which UpdateGUI rounds up, so any partial clip still shows
            // as a clip.
            CurrentWeapon.NbClip = (float)CurrentWeapon.bulletleft / (float)CurrentWeapon.bulletperClip;
            UpdateGUI(GUIComponent.Clip);
        }
        reload = false;
        UpdateGUI(GUIComponent.Bullet);
        Inclin = 0f;
    }

    /// <summary>
    /// Toggles between WeaponList[0] and WeaponList[1]. Moving to 1 hides the crosshair and shows
    /// its texture 0, and moving back to 0 restores the crosshair and its clip texture.
    /// </summary>
    void WeaponButtonControl()
    {
        if (CurrentWeapon == WeaponList[0])
        {
            CurrentWeapon = WeaponList[1];
            MSPControl.HideCrossHair = true;
            MSPControl.GUIObject.WeaponGUI = (Texture)CurrentWeapon.WeaponBulletGUI.GetValue(0);
        }
        else if (CurrentWeapon == WeaponList[1])
        {
            CurrentWeapon = WeaponList[0];
            MSPControl.HideCrossHair = false;
            UpdateGUI(GUIComponent.Clip);
        }
    }

    public void Hit(int power)
    {
        // Damage is applied only while Health is above 1 and no hit cooldown is running. Health
        // stops at 1, the first life texture.
        if (Health > 1 && TBHA == 0)
        {
            // Example: Health 5 and power 10 give -5, which the next line raises to 1.
            Health -= power;
            if (Health < 1) Health = 1;
            UpdateGUI(GUIComponent.Health);
            TBHA = TimeBeforeHitAgain;
        }

    }

    private enum GUIComponent { Health, Bullet, Clip, Init };
    /// <summary>
    /// Maps counters to texture indices. Life uses Health - 1, and clips use the rounded-up NbClip.
    /// The crosshair uses bulletinMagasine * 10 / bulletperClip rounded up, so CrossHairGUI needs
    /// 11 entries (0 to 10).
    /// </summary>
    void UpdateGUI(GUIComponent GUICpnt)
    {
        switch (GUICpnt)
        {
            case GUIComponent.Init:
                MSPControl.GUIObject.LifeGUI = (Texture)MSPControl.LifeCounterGUI.GetValue(Health - 1);
                MSPControl.GUIObject.CrossHairGui = (Texture)MSPControl.CrossHairGUI.GetValue(10);
                MSPControl.GUIObject.WeaponGUI = (Texture)CurrentWeapon.WeaponBulletGUI.GetValue(Mathf.CeilToInt(CurrentWeapon.NbClip));
                break;
            case GUIComponent.Health:
                MSPControl.GUIObject.LifeGUI = (Texture)MSPControl.LifeCounterGUI.GetValue(Health - 1);
                break;
            case GUIComponent.Bullet:
                // The magazine is a float, so the division is not truncated: 7 of 30 rounds gives
                // 2.33, which rounds up to index 3.
                MSPControl.GUIObject.CrossHairGui = (Texture)MSPControl.CrossHairGUI.GetValue(Mathf.CeilToInt((CurrentWeapon.bulletinMagasine * 10) / (CurrentWeapon.bulletperClip)));
                break;
            case GUIComponent.Clip:
                // Keeps the index from going negative.
                if (CurrentWeapon.NbClip <= 0f) CurrentWeapon.NbClip = 0f;
                MSPControl.GUIObject.WeaponGUI = (Texture)CurrentWeapon.WeaponBulletGUI.GetValue(Mathf.CeilToInt(CurrentWeapon.NbClip));
                break;
        }
    }

    /// <summary>
    /// Sways the arms and HUD in the turn direction once the input passes a threshold, and
    /// recenters them when the input is exactly zero. Then, depending on the aim state, it eases
    /// the field of view, arm pose and HUD and sets RotateCoef.
    /// </summary>
    void SlideGUIandArms()
    {
        if (InputX < -1.5f)
        {
            if (AxeArms.localPosition.x > -0.02f)
            {
                AxeXPos = -0.02f;
                GUIPosX = -GUIPosXMax;
            }
        }
        else if (InputX > 1.5f)
        {
            if (AxeArms.localPosition.x < 0.02f)
            {
                AxeXPos = 0.02f;
                GUIPosX = GUIPosXMax;
            }
        }
        else if (InputX == 0.0f) //RecenterGUI
        {
            // Recentering starts only when the input is exactly 0 and the arms are near a sway
            // limit; smaller offsets keep their current target.
            if (AxeArms.localPosition.x > 0.019f || AxeArms.localPosition.x < -0.019f)
            {
                GUIPosX = 0.0f;
                AxeXPos = 0f;
            }
        }

        // The vertical sway is inverted relative to the input: InputY below -1 pushes the arms up
        // by 0.009 and moves the HUD down.
        if (InputY < -1f)
        {
            if (AxeArms.localPosition.y > -0.009f)
            {
                AxeYCoef = 0.009f;
                GUIPosY = GUIPosYMax;
            }
        }
        else if (InputY > 1f)
        {
            if (AxeArms.localPosition.y < 0.009f)
            {
                AxeYCoef = -0.009f;
                GUIPosY = -GUIPosYMax;
            }
        }
        else if (InputY == 0)  //RecenterGUI
        {
            if (AxeArms.localPosition.y > 0.008f || AxeArms.localPosition.y < -0.008f)
            {
                GUIPosY = 0;
                AxeYCoef = 0f;
            }
        }

        if (!MSPControl.AimPos)
        {
            // Only a field of view below 42 is eased back up to 42; a wider one is left as it is.
            if (PlayerCam.camera.fieldOfView < 42)
            {
                PlayerCam.camera.fieldOfView = Mathf.Lerp(PlayerCam.camera.fieldOfView, 42f, 0.1f);
            }
            AxeArms.localPosition = Vector3.Lerp(AxeArms.localPosition, new Vector3(AxeXPos, AxeYPos + AxeYCoef, AxeZPos), Time.deltaTime * ZsmoothVal); //ControlShoot
            // Shot kick (GUIPosY2) and vertical sway (GUIPosY) share the HUD's y axis, so a shot
            // moves the HUD up by up to GUIPosY2Max pixels.
            MSPControl.HUDPosition = Vector2.Lerp(MSPControl.HUDPosition, new Vector2(GUIPosX, -GUIPosY2 + GUIPosY), Time.deltaTime * 4);
            AxeArms.localRotation = Quaternion.Slerp(AxeArms.localRotation, Quaternion.Euler(Inclin, 0, 0), 0.1f);
            RotateCoef = 1.0f;

            // The crosshair comes back only for firearms, so the weapon at WeaponList[1] keeps it
            // hidden when it is not a firearm.
            if (MSPControl.HideCrossHair && CurrentWeapon.firearms)
            {
                MSPControl.HideCrossHair = !MSPControl.HideCrossHair;
            }
        }
        else if (MSPControl.AimPos && !reload && CurrentWeapon.firearms)
        {
            // Aiming narrows the view to 34, moves the arms to the weapon's aim pose, recenters
            // the HUD and halves rotation speed. It is skipped while reloading.
            if (PlayerCam.camera.fieldOfView > 34)
            {
                PlayerCam.camera.fieldOfView = Mathf.Lerp(PlayerCam.camera.fieldOfView, 34f, 0.1f);
            }
            // Half of the shot's backward kick is kept while aiming.
            AxeArms.localPosition = Vector3.Lerp(AxeArms.localPosition, new Vector3(CurrentWeapon.AimPosition.x, AxeYPos + CurrentWeapon.AimPosition.y, AxeZPos / 2 + CurrentWeapon.AimPosition.z), Time.deltaTime * ZsmoothVal); //ControlShoot
            MSPControl.HUDPosition = Vector2.Lerp(MSPControl.HUDPosition, Vector2.zero, Time.deltaTime * 4);
            AxeArms.localRotation = Quaternion.Slerp(AxeArms.localRotation, Quaternion.Euler(CurrentWeapon.AimAngle, 0, 0), 0.1f);
            RotateCoef = 0.5f;
            if (!MSPControl.HideCrossHair)
            {
                MSPControl.HideCrossHair = !MSPControl.HideCrossHair;
            }
        }
    }

    /// <summary>
    /// HealthUp adds 10 up to MaxHealth and destroys the pickup. BulletUp adds one clip's rounds if
    /// the rounded-up clip count is below MaxNbrClip: NbClip 1.3 (shown as 2) below 3 becomes 2.3.
    /// The BulletUp object is not destroyed here.
    /// </summary>
    void OnTriggerEnter(Collider Obj)
    {
        if (Obj.tag == "enemy1")
        {
        }

        if (Obj.tag == "HealthUp")
        {
            int temp = Health + 10;
            if (temp > MaxHealth)
            {
                Health = (int)Mathf.Round(MaxHealth);
            }
            else
            {
                Health = temp;
            }
            UpdateGUI(GUIComponent.Health);
            Destroy(Obj.gameObject);
        }
        else if (Obj.tag == "BulletUp")
        {
            if (Mathf.CeilToInt(CurrentWeapon.NbClip) < CurrentWeapon.MaxNbrClip)
            {
                CurrentWeapon.NbClip++;
                CurrentWeapon.bulletleft += CurrentWeapon.bulletperClip;
                UpdateGUI(GUIComponent.Clip);
            }
        }
    }

    /// <summary>
    /// Per-weapon settings. The NonSerialized fields are not saved with the component and start
    /// from their initializers at runtime, so Start sets the counters for WeaponList[0] and
    /// AimPosition always keeps its default.
    /// </summary>
    [Serializable]
    public class WeaponClass
    {
        public bool firearms;
        public float fireRate;
        public int bulletperClip;
        public int WeaponPower;
        [NonSerialized]
        public int MaxNbrClip;
        [NonSerialized]
        public float NbClip;
        [NonSerialized]
        public int bulletleft;
        [NonSerialized]
        public float nextFireTime = 0.0f;
        [NonSerialized]
        public float bulletinMagasine = 0.0f;

        public Renderer Muzzle;
        public AudioClip shootSound;

        [NonSerialized]
        public Vector3 AimPosition = new Vector3() { x = -0.1615f, y = -0.044f, z = -0.45f };
        /// <summary>
        /// 358.57 degrees is a pitch of about -1.43 degrees, used as the arms' tilt target while
        /// aiming.
        /// </summary>
        public float AimAngle = 358.5694f;
        public Texture[] WeaponBulletGUI;
    }

    /// <summary>
    /// Selects which method Update uses to rotate the player.
    /// </summary>
    public enum RotateC { Classic, Accelerometer, gyroscope }

}
