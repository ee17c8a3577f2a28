/*
 * Draws a main menu with immediate-mode GUI. Music and sound on/off settings are saved in
 * PlayerPrefs as the strings "True" and "False". Start normalises those settings. Update applies
 * the music setting to the attached audio source every frame. OnGUI draws the buttons and writes
 * the settings when one is clicked. Escape switches to a quit confirmation view, which has its own
 * quit and back buttons.
 */
using UnityEngine;
using System.Collections;

[System.Serializable()]
public class Menu : MonoBehaviour
{
    public Texture title;
    public Texture musicOnText;
    public Texture musicOffText;
    public Texture texSoundOn;
    public Texture texSoundOff;
    public Texture texQuit;
    public Texture background;
    public Texture soundPop;
    public Texture closebuttondialog;
    public GUISkin mySkin;
    public GameObject textur;
    /// <summary>
    /// Screen size is read once, when the component is created, so these values do not follow later
    /// resolution changes. The title rectangle reads Screen.width and Screen.height directly
    /// instead.
    /// </summary>
    float SW = Screen.width;
    float SH = Screen.height;
    bool soundSetting = false;
    /// <summary>
    /// Static, so the quit view state is shared by every Menu instance and is kept across scene
    /// loads.
    /// </summary>
    public static bool isQuit = false;
    public AudioClip buttonClick;
    public bool closeDialog = true;
    public Texture download;

    public void onModuleFailedEvent ()
    {
        loadDisplayAd();
    }
    
    public void loadDisplayAd ()
    {

    }
    
    public void Start ()
     {    
         // GetString returns an empty string for a missing key, which falls into the else branch.
         // A first run therefore stores "True", and any value other than "False" is also reset to
         // "True".
         if(PlayerPrefs.GetString("MusicOn") == "False")
         {
            PlayerPrefs.SetString("MusicOn", "False");
            PlayerPrefs.Save();
         }
         else     
         {
            PlayerPrefs.SetString("MusicOn", "True");
            PlayerPrefs.Save();
         }
         
         if(PlayerPrefs.GetString("SoundOn") == "False")
         {
            PlayerPrefs.SetString("SoundOn", "False");
            PlayerPrefs.Save();
         }
         else
         {
            PlayerPrefs.SetString("SoundOn", "True");
            PlayerPrefs.Save();
         }
         
          LoadMyResources();
     }
     
     
     public void Update ()
     {
        // The legacy rigidbody and audio shortcuts require a Rigidbody and an AudioSource on this
        // same object.
        rigidbody.constraints = RigidbodyConstraints.None;
        if(Input.GetKeyDown(KeyCode.Escape))
           isQuit = !isQuit;
           
        // The music setting is read from PlayerPrefs on every frame, so switching it off in OnGUI
        // takes effect on the next frame.
        if(PlayerPrefs.GetString("MusicOn") == "True")
        {
            AudioListener.volume = 1;
            audio.enabled = true;
        }
        
        if(PlayerPrefs.GetString("MusicOn") == "False")
            audio.enabled = false;
     }
     
     
     public void OnGUI()
     {
   
     GUI.skin = mySkin;

 GUI.DrawTexture(new Rect(Screen.width * 0.4f, Screen.height * 0.01f, Screen.width * 0.6f, Screen.height * 0.6f), title);     

  GUI.DrawTexture(new Rect(SW * 0.01f, SH * 0.1f, SW * 0.4f, SH * 0.56f), background);

// Only one of the two views is drawn each frame: the main menu while isQuit is false, the quit
// confirmation while it is true.
if(!isQuit)
{
 if(PlayerPrefs.GetString("MusicOn") == "True")
        {
            // GUI.Button draws the button and returns true on the frame it is clicked. The texture
            // shown reflects the current setting, so the button switches it to the opposite value.
            if(GUI.Button(new Rect(SW * 0.1f, SH * 0.43f, SW * 0.18f, SH * 0.17f), musicOnText, mySkin.customStyles[0]))
            {
                 PlayerPrefs.SetString("MusicOn", "False");
                 PlayerPrefs.Save();
            }
        }
        else
        {
            // The click sound plays only when a setting is switched on. Switching it off saves
            // without a sound. The music source, off until now, is switched on first, as a
            // disabled source plays nothing.
            if(GUI.Button(new Rect(SW * 0.1f, SH * 0.43f, SW * 0.18f, SH * 0.17f), musicOffText, mySkin.customStyles[0]))
            {
                  audio.enabled = true;
                  audio.PlayOneShot (buttonClick, 2);
                  PlayerPrefs.SetString("MusicOn", "True");
                  PlayerPrefs.Save();
            }
        }
        
        
      if(PlayerPrefs.GetString("SoundOn") == "True")
        {
            if(GUI.Button(new Rect(SW * 0.1f, SH * 0.6f, SW * 0.18f, SH * 0.17f), texSoundOn, mySkin.customStyles[0]))
            {
                 PlayerPrefs.SetString("SoundOn", "False");
                 PlayerPrefs.Save();
            }
        }
        else
        {
            if(GUI.Button(new Rect(SW * 0.1f, SH * 0.6f, SW * 0.18f, SH * 0.17f), texSoundOff, mySkin.customStyles[0]))
            {
                  audio.PlayOneShot (buttonClick, 2);
                  PlayerPrefs.SetString("SoundOn", "True");
                  PlayerPrefs.Save();
            }
        }
              
              
              
if(closeDialog)
{ 
    // After one click closeDialog stays false, so this button is not drawn again while the
    // component exists.
    if(GUI.Button(new Rect(SW * 0.73f, SH * 0.21f, SW * 0.04f, SH * 0.06f), "", mySkin.customStyles[0]) )
    {
        closeDialog = false;
        soundSetting = false;
    } 
}

  
    // The button styles are chosen by index into the skin's customStyles array, so the skin must
    // define at least five custom styles.
    if(GUI.Button(new Rect(SW * 0.05f, SH * 0.15f, SW * 0.3f, SH * 0.3f), "",mySkin.customStyles[4]) )
    {

    // Starts the loading indicator before the synchronous load of build scene 1.
    StartCoroutine(Load());
       Application.LoadLevel(1);
   audio.PlayOneShot (buttonClick, 2);
   }
    
    if(GUI.Button(new Rect(SW * 0.05f, SH * 0.4f, SW * 0.3f, SH * 0.3f), "", mySkin.customStyles[3]))
    {
        audio.PlayOneShot (buttonClick, 2);   
        // Outside the Windows editor, this opens the store page in the platform's browser.
        if(Application.platform != RuntimePlatform.WindowsEditor)
              Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
     }       

} // isQuit
  else
{
    // In the confirmation buttons, the width and height are both scaled from SH, unlike the other
    // buttons.
    GUI.DrawTexture(new Rect(SW * 0.25f, SH * 0.3f, SW * 0.5f, SH * 0.421f), texQuit);

    if(GUI.Button(new Rect(SW * 0.27f, SH * 0.618f, SH * 0.125f, SH * 0.065f), "", mySkin.customStyles[0]) )
         Application.Quit();
        
    if(GUI.Button(new Rect(SW * 0.65f, SH * 0.62f, SH * 0.125f, SH * 0.065f), "", mySkin.customStyles[0]) )
         isQuit = false;

         print("Yes button clicked");
}

      }
   
   public void LoadMyResources()
   {
   
   }
   
   
/// <summary>
/// Shows the large handheld loading indicator. WaitForSeconds(0) lets the coroutine end after
/// yielding once.
/// </summary>
public IEnumerator Load () {
   Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
    Handheld.StartActivityIndicator();
    yield return new WaitForSeconds(0);
}
}
