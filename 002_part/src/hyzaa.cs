using UnityEngine;

public class hyzaa : MonoBehaviour {

	// Use this for initialization
	void  Start (){	
	HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID",HeyzapAds.FLAG_NO_OPTIONS);

	}
	
	// Update is called once per frame
	void  Update (){
		
	}

	void OnGUI()
		{
		
		
		// The button takes a fifth of each screen side, placed a fifth in from the top left.
		if (GUI.Button(new Rect(Screen.width*0.2f,Screen.height*0.2f,Screen.width*0.2f,Screen.height*0.2f),"hyzapp"))
		{
		
		
			// The scene change takes effect at the end of the frame, so the next line still runs.
			Application.LoadLevel(0);
			HZInterstitialAd.show("default");
			
		}
		}
}
