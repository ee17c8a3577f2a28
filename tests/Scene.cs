using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in and the scripts keep static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a level of the example as the example joins it, on a fresh settings file, and drives it
/// frame by frame with the stand-in's input, keeping what it prints.
/// </summary>
public abstract class Scene : IDisposable
{
    protected readonly StringWriter Output = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

    protected Scene()
    {
        Console.SetOut(Output);
        Host.PrefsPath = prefs;
        Host.SetScreen(800, 480, 160);
        Host.SetPlatform(RuntimePlatform.Android);
        Host.SetGyroscope(true);
        Host.Tilt(Vector3.zero);
        Menu.isQuit = false;
        MarineTroopHitDownToRun.ismuzzle = false;
        status2.counter = status4.counter = 0;
        status2.ischeck = false;
        foreach (FieldInfo flag in typeof(MSPFps).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(bool)))
            flag.SetValue(null, false);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    protected void Begin(int level, MSPFps.RotateC rotate = MSPFps.RotateC.Classic)
    {
        Levels.Register(rotate);
        Host.Begin(level);
    }

    protected void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.Frame();
    }

    protected void Seconds(float seconds) => Frames((int)Math.Round(seconds / Host.FrameTime));

    protected void Click(float x, float y)
    {
        Host.Click(x, y);
        Host.Frame();
    }

    protected void Touch(int id, TouchPhase phase, float x, float y)
    {
        Host.Touch(id, phase, x, y);
        Host.Frame();
    }

    // A touch from one point to another, lifted there.
    protected void Drag(int id, float x, float y, float toX, float toY)
    {
        Touch(id, TouchPhase.Began, x, y);
        if (toX != x || toY != y) Touch(id, TouchPhase.Moved, toX, toY);
        Touch(id, TouchPhase.Ended, toX, toY);
    }

    // The game level's zones, in screen pixels.
    protected void Fire(int frames)
    {
        Touch(1, TouchPhase.Began, 700, 50);
        Frames(frames - 2);
        Touch(1, TouchPhase.Ended, 700, 50);
    }
    protected void Slide(float dx, float dy) => Drag(2, 600, 240, 600 + dx, 240 + dy);
    protected void TapAim() => Drag(3, 700, 190, 700, 190);
    protected void TapWeapon() => Drag(4, 700, 280, 700, 280);
    protected void SwipeWeapon() => Drag(4, 700, 280, 700, 100);

    protected MSPFps Player => GameObject.Find("Player").GetComponent<MSPFps>();
    protected MSPFps.WeaponClass Rifle => Player.WeaponList[0];
    protected MSP Controls => Player.MSPControl;
    protected Camera View => Levels.View;
    protected string Printed => Output.ToString();
    protected string Drawn => string.Join("\n", Host.Drawn);
}
