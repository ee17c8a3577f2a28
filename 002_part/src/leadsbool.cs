/*
 * Starts an app-tracker session on load with auto-rotation enabled, and draws one button that
 * loads scene 1 and then loads the cached "inapp" module.
 */
using UnityEngine;

public class leadsbool : MonoBehaviour {

	// Use this for initialization
	void  Start (){
	AppTrackerAndroid. loadModuleToCache("inapp");
			Screen.orientation = ScreenOrientation.AutoRotation;
			AppTrackerAndroid.startSession("YOUR_LEADBOLT_API_KEY");
		
		
	}
	
	// Update is called once per frame
	void  Update (){
		
	}

	void OnGUI()
		{
		
		
		if (GUI.Button(new Rect(Screen.width*0.2f,Screen.height*0.2f,Screen.width*0.2f,Screen.height*0.2f),"leadbolt"))
		{
		
		
			Application.LoadLevel(1);
			AppTrackerAndroid.loadModule("inapp");
			
		}
		}
}
