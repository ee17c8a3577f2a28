/*
 * Runs a one-shot death sequence when the static flag MSPFps.isdie42 turns true. Update plays
 * "Daying_on_back", disables the patrol, marine and activation components, starts the stops
 * coroutine and plays the death clip. stops waits 1.2 s, stops the animation, then destroys this
 * object about 0.009 s later.
 */
using UnityEngine;
using System.Collections;

public class status42 : MonoBehaviour {
	public PatrolBehavior patrolBehaviour;
	public MarineTroopHitDownToRun marine;
	public ActivationCodeHitDown activHit;
	public GameObject  model;
	public AudioClip  zombieAttack1;
	public bool checkaudio = true;
	// Use this for initialization
	void  Start (){
		
	}
	
	// Update is called once per frame
	void  Update (){
		if (MSPFps.isdie42) {
			gameObject.animation.Stop("Fire_standing");
			gameObject.animation.Stop("IDLE");
			// PlayMode.StopAll halts every other clip on this Animation, not only the two stopped
			// above.
			animation.Play ("Daying_on_back", PlayMode.StopAll);
			patrolBehaviour.enabled = false;
			marine.enabled = false;
			activHit.enabled = false;
			StartCoroutine (stops ());
			// Resetting the shared flag keeps later frames from re-running this branch.
			MSPFps.isdie42 = false;
			if (checkaudio) {
				PlayAudioClip(zombieAttack1, transform.position, 1.0f);				
				checkaudio = false;
				Invoke("SoliderHitPlayer", 2); 
			}
			
		}
	}
	
	
	IEnumerator  stops (){
		yield return new WaitForSeconds (1.2f);
		gameObject.animation.Stop("Daying_on_back");
		
		yield return new WaitForSeconds (0.009f);
		Destroy (gameObject);
		
		
	}
	void SoliderHitPlayer()
	{
		
		checkaudio = true;
		print ("invoke called");
	}
	void  PlayAudioClip ( AudioClip clip ,   Vector3 position ,   float volume  )
	{
		GameObject go = new GameObject("One shot audio"); go.transform.position = position;
		
		AudioSource source = (AudioSource)go.AddComponent(typeof(AudioSource)); source.clip = clip;
		
		source.volume = volume;
		
		source.minDistance = 20.0f;
		
		source.Play();
		Destroy (go, clip.length);
		audio.PlayOneShot(clip, 2F);
		
	}
}
