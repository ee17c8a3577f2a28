using UnityEngine;
using System;

/// <summary>
/// The touch controls and HUD that MSPFps drives: a move pad at the bottom left, fire, aim and
/// weapon buttons at the right edge, and the rest of the screen's right half to look around.
/// A touch belongs to the zone where it began.
/// </summary>
[Serializable]
public class MSP
{
    public enum GyroAccel { Accelero, Gyro }
    public GyroAccel AccelGyroCtrl;

    //HUD
    public Texture[] LifeCounterGUI;
    public Texture[] CrossHairGUI;
    public GUIObjectClass GUIObject = new GUIObjectClass();
    public bool HideCrossHair;
    public Vector2 HUDPosition;

    //Screen
    public Vector2 ScreenSize;
    public Vector2 HalfScreen;
    public float DPI;

    //Inputs
    public Vector2 Window1InputPad;
    public Vector2 Window2InputSlide;
    public bool WindowFireBtnPressed;
    public bool AimPos;
    public bool WeaponActionEnded;
    public float WeaponTouchDiff;
    public float WeaponTouchPurcentDist;
    public Vector3 Acceleration;
    public Quaternion GyroCoord = Quaternion.identity;

    // Zones in screen pixels, origin at the bottom left
    private Rect PadZone, FireZone, AimZone, WeaponZone, LookZone;
    private float PadRadius;
    private int PadTouch = -1, LookTouch = -1, FireTouch = -1, WeaponTouch = -1;
    private Vector2 PadOrigin, WeaponOrigin;

    public void InitControl()
    {
        ScreenSize = new Vector2(Screen.width, Screen.height);
        HalfScreen = ScreenSize / 2;
        DPI = Screen.dpi;

        // The zones are fractions of the screen, so they fit any resolution.
        PadZone = new Rect(0, 0, ScreenSize.x * 0.4f, ScreenSize.y * 0.5f);
        PadRadius = ScreenSize.y * 0.15f;
        FireZone = new Rect(ScreenSize.x * 0.8f, 0, ScreenSize.x * 0.2f, ScreenSize.y * 0.3f);
        AimZone = new Rect(ScreenSize.x * 0.8f, ScreenSize.y * 0.3f, ScreenSize.x * 0.2f, ScreenSize.y * 0.2f);
        WeaponZone = new Rect(ScreenSize.x * 0.8f, ScreenSize.y * 0.5f, ScreenSize.x * 0.2f, ScreenSize.y * 0.2f);
        LookZone = new Rect(HalfScreen.x, 0, HalfScreen.x, ScreenSize.y);

        // The gyroscope gives no attitude until it is enabled.
        if (AccelGyroCtrl == GyroAccel.Gyro)
        {
            Input.gyro.enabled = true;
        }
    }

    public void Command()
    {
        Window1InputPad = Vector2.zero;
        Window2InputSlide = Vector2.zero;
        WindowFireBtnPressed = false;

        foreach (Touch touch in Input.touches)
        {
            bool held = touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
            if (touch.phase == TouchPhase.Began)
            {
                // The buttons are tested first, as they lie inside the look area.
                if (FireZone.Contains(touch.position))
                {
                    FireTouch = touch.fingerId;
                }
                else if (AimZone.Contains(touch.position))
                {
                    AimPos = !AimPos;
                }
                else if (WeaponZone.Contains(touch.position))
                {
                    WeaponTouch = touch.fingerId;
                    WeaponOrigin = touch.position;
                }
                else if (PadZone.Contains(touch.position))
                {
                    PadTouch = touch.fingerId;
                    PadOrigin = touch.position;
                }
                else if (LookZone.Contains(touch.position))
                {
                    LookTouch = touch.fingerId;
                }
            }

            if (touch.fingerId == PadTouch)
            {
                // The pad's radius gives 1, so the input runs from -1 to 1 on each axis.
                Vector2 Offset = (touch.position - PadOrigin) / PadRadius;
                if (held)
                {
                    Window1InputPad = new Vector2(Mathf.Clamp(Offset.x, -1f, 1f), Mathf.Clamp(Offset.y, -1f, 1f));
                }
                else
                {
                    PadTouch = -1;
                }
            }
            else if (touch.fingerId == LookTouch)
            {
                Window2InputSlide = touch.deltaPosition;
                if (!held) LookTouch = -1;
            }
            else if (touch.fingerId == FireTouch)
            {
                WindowFireBtnPressed = held;
                if (!held) FireTouch = -1;
            }
            else if (touch.fingerId == WeaponTouch)
            {
                // MSPFps clears these once it has acted: over 30 percent switches weapon, less reloads.
                WeaponTouchDiff = Vector2.Distance(touch.position, WeaponOrigin);
                WeaponTouchPurcentDist = (WeaponTouchDiff * 100) / ScreenSize.y;
                if (!held)
                {
                    WeaponActionEnded = true;
                    WeaponTouch = -1;
                }
            }
        }

        if (AccelGyroCtrl == GyroAccel.Accelero)
        {
            Acceleration = Input.acceleration;
        }
        else
        {
            // The device's attitude is right-handed; Unity's frame is left-handed.
            Quaternion Attitude = Input.gyro.attitude;
            GyroCoord = new Quaternion(Attitude.x, Attitude.y, -Attitude.z, -Attitude.w);
        }
    }

    public void OnGUIComponents()
    {
        // GUI coordinates start at the top left, so the crosshair sits at HalfScreen moved by
        // HUDPosition: the point through which MSPFps casts its shot ray.
        float Size = ScreenSize.y * 0.1f;
        GUI.DrawTexture(new Rect(Size * 0.2f, Size * 0.2f, Size * 3, Size), GUIObject.LifeGUI);
        GUI.DrawTexture(new Rect(ScreenSize.x - Size * 3.2f, Size * 0.2f, Size * 3, Size), GUIObject.WeaponGUI);
        if (!HideCrossHair)
        {
            GUI.DrawTexture(new Rect(HalfScreen.x + HUDPosition.x - Size / 2, HalfScreen.y + HUDPosition.y - Size / 2, Size, Size), GUIObject.CrossHairGui);
        }
    }

    [Serializable]
    public class GUIObjectClass
    {
        public Texture LifeGUI;
        public Texture CrossHairGui;
        public Texture WeaponGUI;
    }
}
