/*
 * Reacts to the static MSPFps.isdie11 flag by running a one-off death. It plays the die clip with
 * every other clip stopped, disables the patrol, MarineTroopHitDownToRun and ActivationCodeHitDown
 * components, and plays a positional sound. The stops coroutine destroys the object after roughly
 * 1.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class status11 : MonoBehaviour {
    public PatrolBehavior patrolBehaviour;
    public MarineTroopHitDownToRun marine;
    public ActivationCodeHitDown activHit;
    
    public GameObject model;    
    public AudioClip zombieAttack1;    
    /// <summary>
    /// Set false when the death sound plays and back to true by SoliderHitPlayer two seconds later,
    /// so the sound cannot repeat within that window.
    /// </summary>
    public bool checkaudio = true;    
    
	// Use this for initialization    
	void Start () {
	   
	}
	
	// Update is called once per frame
	void Update () {
	    
        if(MSPFps.isdie11){
            
            gameObject.animation.Stop("attack1");
            gameObject.animation.Stop("idle");
            
            animation.Play("die", PlayMode.StopAll);
            
            patrolBehaviour.enabled = false;
            marine.enabled = false;
            activHit.enabled = false;     
            
            StartCoroutine(stops());
            // Cleared here so the death branch is entered once per raise.
            MSPFps.isdie11 = false;
            
        if(checkaudio == true){
            PlayAudioClip(zombieAttack1,transform.position,1f);
            checkaudio = false;
            Invoke("SoliderHitPlayer",2);
         }
      }

    }
    
    IEnumerator stops()
    {       
        yield return new WaitForSeconds(1.2f);
        gameObject.animation.Stop("die");
        yield return new WaitForSeconds(.009f);
        Destroy(gameObject);
    }    
    
    void SoliderHitPlayer(){
        checkaudio = true;
        print("invoke called");
    }
    void PlayAudioClip(AudioClip clip,Vector3 position,float volume)
    {
        GameObject g = new GameObject("One shot audio");
        g.transform.position=position;
        AudioSource asource = g.AddComponent<AudioSource>();
        asource.clip=clip;
        asource.volume = volume;
        asource.minDistance=20;
        asource.Play();
        // Removes the detached sound object once the clip has had time to finish, even if this
        // object is already gone.
        Destroy(g, clip.length);
        // A second playback of the clip through this object's own AudioSource, scaled by 2.
        audio.PlayOneShot(clip,2);        
    }
    
    
}
