/*
 * Runs the game without an engine. The arguments pick the start level and the look control, and
 * the screen is fixed at 800 by 480 pixels and 160 dpi. The levels are then registered and
 * started, and each line of standard input is one command. Input commands queue their input and
 * run one frame so it is seen in that frame; frames runs a number of frames; screen prints what
 * the last frame drew and the camera's pose without running a frame. A malformed line is reported
 * on standard error and the loop goes on.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds the levels, then plays input read from standard input, one frame
/// a line, until the input ends or the game quits.
/// Usage: example [LEVEL] [ROTATE] [--no-gyro]   (LEVEL 0 to 3; ROTATE Classic, Accelerometer or gyroscope)
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        int level = 0;
        MSPFps.RotateC rotate = MSPFps.RotateC.Classic;
        foreach (string arg in args)
        {
            // Arguments may come in any order, and a later level number replaces an earlier one. A
            // word that is neither a number nor a RotateC name, matched without regard to case,
            // stops the program with code 2.
            if (arg == "--no-gyro") Host.SetGyroscope(false);
            else if (int.TryParse(arg, out int n)) level = n;
            else if (!Enum.TryParse(arg, true, out rotate))
            {
                Console.Error.WriteLine("usage: example [LEVEL] [Classic|Accelerometer|gyroscope] [--no-gyro]");
                return 2;
            }
        }
        // Set before Begin so the level and its scripts see these sizes from the first frame.
        Host.SetScreen(800, 480, 160);
        Levels.Register(rotate);
        Host.Begin(level);

        string line;
        while (!Host.HasQuit && (line = Console.ReadLine()) != null)
        {
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped; words may be separated by several
            // spaces.
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            try
            {
                if (!Play(w)) Console.Error.WriteLine("unknown input: " + line);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.Error.WriteLine("bad input: " + line);
            }
        }
        return 0;
    }

    static bool Play(string[] w)
    {
        switch (w[0])
        {
            case "frames":
                // frames 0 or a negative count runs nothing, and the count stops early once the
                // game quits; no extra frame follows.
                for (int i = int.Parse(w[1]); i > 0 && !Host.HasQuit; i--) Host.Frame();
                return true;
            // The input commands end in break, so each queues its input and the one Host.Frame
            // below delivers it: touch 0 Began 100 100 is seen in that very frame.
            case "click":
                Host.Click(F(w[1]), F(w[2]));
                break;
            case "key":
                Host.Key(Enum.Parse<KeyCode>(w[1], true));
                break;
            case "touch":
                Host.Touch(int.Parse(w[1]), Enum.Parse<TouchPhase>(w[2], true), F(w[3]), F(w[4]));
                break;
            case "tilt":
                Host.Tilt(new Vector3(F(w[1]), F(w[2]), F(w[3])));
                break;
            case "gyro":
                Host.Gyro(new Quaternion(F(w[1]), F(w[2]), F(w[3]), F(w[4])));
                break;
            case "screen":
                // Lists the OnGUI draws of the last frame that ran; no frame is run here.
                foreach (string drawn in Host.Drawn) Console.WriteLine("  drew " + drawn);
                if (Levels.View)
                    Console.WriteLine("  camera at " + Levels.View.transform.position + " turned " + Levels.View.transform.eulerAngles + " field of view " + Levels.View.fieldOfView.ToString("F1", CultureInfo.InvariantCulture));
                return true;
            default:
                return false;
        }
        Host.Frame();
        return true;
    }

    /// <summary>
    /// Invariant culture makes 0.5 parse the same whatever the machine's locale.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);
}
