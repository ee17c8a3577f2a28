/*
 * Plays this object's death when the static MSPFps.isdie2 flag is raised: the die clip plays, the
 * patrol, MarineTroopHitDownToRun and ActivationCodeHitDown components are disabled, and a
 * positional sound plays. After about 1.2 seconds the stops coroutine destroys the object,
 * increments the shared counter and sets ischeck. It also clears MarineTroopHitDownToRun.ismuzzle
 * 0.9 seconds after it sees that flag set.
 */
using UnityEngine;
using System.Collections;

public class status2 : MonoBehaviour {
    public PatrolBehavior patrolBehaviour;
    public MarineTroopHitDownToRun marine;
    public ActivationCodeHitDown activHit;
    
    public GameObject model;
    public GameObject muzzleflash;
    
    
    /// <summary>
    /// Static, so one count is shared by every status2 instance; each stops run that reaches its
    /// end adds one.
    /// </summary>
    public static int counter = 0;
    public static bool ischeck = false;
    
    public AudioClip zombieAttack1;    
    public bool checkaudio = true;

    
	void Start () {
	   
	}
	
	// Update is called once per frame
	void Update () {
	    
        // Every frame the flag stays true starts another delayss; the first one to finish clears
        // the flag.
        if(MarineTroopHitDownToRun.ismuzzle){
            StartCoroutine (delayss());
         }

        if(MSPFps.isdie2){
            
            gameObject.animation.Stop("attack1");
            gameObject.animation.Stop("idle");
            
            animation.Play("die", PlayMode.StopAll);
            
            patrolBehaviour.enabled = false;
            marine.enabled = false;
            activHit.enabled = false;     
            
            StartCoroutine(stops());
            // Cleared at once so the death branch runs once per raise.
            MSPFps.isdie2 = false;
            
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
        // Destroy takes effect only at the end of the frame, so these lines still run. Nothing in
        // this class resets ischeck.
        counter++;
        ischeck = true;
    }
    IEnumerator delayss()
    {
        yield return new WaitForSeconds(.9f);
        
        MarineTroopHitDownToRun.ismuzzle = false;
        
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
        Destroy(g, clip.length);
        // Plays the clip again through the attached AudioSource at volume scale 2, alongside the
        // detached copy.
        audio.PlayOneShot(clip,2);
        
    }
}
