// Stand-in for the Unity engine's art, sound, animation and immediate-mode GUI. Art is a named blank
// placeholder; what a player would see or hear is written to standard output.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float minDistance = 1;

        public void Play() => PlayOneShot(clip, volume);
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1);
        // As in Unity, a disabled source plays nothing and says so.
        public void PlayOneShot(AudioClip clip, float volumeScale) =>
            Host.Say(enabled ? "sound " + clip?.name + " from " + name : "Can not play a disabled audio source");
        internal override void EnabledChanged() => Host.Say("audio of " + name + (enabled ? " on" : " off"));
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Animation : Behaviour
    {
        public bool Play(string animation, PlayMode mode)
        {
            Host.Say(name + " plays animation " + animation);
            return true;
        }
        public void Stop(string name) { }
    }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class Renderer : Behaviour
    {
        internal override void EnabledChanged() => Host.Say(name + (enabled ? " shown" : " hidden"));
    }

    public class GUIStyle
    {
        public string name = "";
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles = new GUIStyle[0];
    }

    // Coordinates with the origin at the top left. A button is true in the frame whose mouse click
    // falls inside it; the first button drawn under the click takes it.
    public static class GUI
    {
        public static GUISkin skin;

        public static void DrawTexture(Rect position, Texture image) => Host.drawn.Add(image?.name + " " + position);
        public static bool Button(Rect position, Texture image, GUIStyle style) => Host.Button(position, "button " + image?.name);
        public static bool Button(Rect position, string text, GUIStyle style) => Host.Button(position, "button " + (text != "" ? "\"" + text + "\"" : "(" + style?.name + ")"));
        public static bool Button(Rect position, string text) => Button(position, text, null);
    }
}
