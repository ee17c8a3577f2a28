using UnityEngine;

public class triggr : MonoBehaviour {

	// Use this for initialization
	void  Start (){
		
	}
	
	// Update is called once per frame
	void  Update (){
		
	}
	void OnTriggerEnter(Collider col) {
		// Only colliders whose object is tagged cube are handled; other objects entering are
		// ignored.
		if(col.gameObject.tag=="cube") {
			
			print ("yeeeeeeeeeee");
		}
	}
}
