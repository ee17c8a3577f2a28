/*
 * Keeps one enemy alive at each of five named spawn points. Start places one clone of each prefab.
 * Update treats a destroyed clone as a death and schedules a respawn four seconds later. The
 * matching TopEnemyInvoke method creates the new clone and re-arms that slot. Each slot has its
 * own prefab, instance reference and flag, and no slot affects another.
 */
using UnityEngine;

[System.Serializable()]
public class EnemySpawner : MonoBehaviour
{
    public GameObject enemy1;
    public GameObject enemy2;
    public GameObject enemy3;
    public GameObject enemy4;
    public GameObject enemy5;
    /// <summary>
    /// Unity's overloaded == reports a destroyed object as null, so these references become null
    /// once their enemy is destroyed, and Update reads that as a death.
    /// </summary>
    GameObject enemyIns1;
    GameObject enemyIns2;
    GameObject enemyIns3;
    GameObject enemyIns4;
    GameObject enemyIns5;
    /// <summary>
    /// A flag is true while no respawn is pending for its slot. Update clears it when it schedules
    /// a respawn, and the matching TopEnemyInvoke sets it again.
    /// </summary>
    public bool startInsEnemy1 = true;
    public bool startInsEnemy2 = true;
    public bool startInsEnemy3 = true;
    public bool startInsEnemy4 = true;
    public bool startInsEnemy5 = true;
    public bool startInsEnemy6 = true;
    public bool startInsEnemy7 = true;
    public bool startInsEnemy8 = true;
    public void Start ()
    {
        // Spawn points are looked up by name on every spawn. If no object with that name exists,
        // Find returns null and reading .transform throws.
        enemyIns1 = (GameObject) Instantiate(enemy1, GameObject.Find("Enemy_Origin_pt1").transform.position, Quaternion.identity);
        enemyIns2 = (GameObject) Instantiate(enemy2, GameObject.Find("Enemy_Origin_pt2").transform.position, Quaternion.identity);
        enemyIns3 = (GameObject) Instantiate(enemy3, GameObject.Find("Enemy_Origin_pt3").transform.position, Quaternion.identity);
        enemyIns4 = (GameObject) Instantiate(enemy4, GameObject.Find("Enemy_Origin_pt4").transform.position, Quaternion.identity);
        enemyIns5 = (GameObject) Instantiate(enemy5, GameObject.Find("Enemy_Origin_pt5").transform.position, Quaternion.identity);
    }
    
    public void Update ()
    {
        // Trace: enemy 1 dies at time t, so the flag is cleared and a respawn is queued for t+4.
        // During those four seconds the reference is still null, but the cleared flag stops the
        // call from being queued again each frame.
        if(enemyIns1 == null && startInsEnemy1)
        {
            // Invoke calls the method by its string name, so renaming a TopEnemyInvoke method
            // without updating this string stops the respawn without any compile error.
            Invoke("TopEnemyInvoke1", 4);
            startInsEnemy1 = false;
        }
        if(enemyIns2 == null && startInsEnemy2)
        {
            Invoke("TopEnemyInvoke2", 4);
            startInsEnemy2 = false;
        }
        if(enemyIns3 == null && startInsEnemy3)
        {
            Invoke("TopEnemyInvoke3", 4);
            startInsEnemy3 = false;
        }
        if(enemyIns4 == null && startInsEnemy4)
        {
            Invoke("TopEnemyInvoke4", 4);
            startInsEnemy4 = false;
        }
        if(enemyIns5 == null && startInsEnemy5)
        {
            Invoke("TopEnemyInvoke5", 4);
            startInsEnemy5 = false;
        }
    }
    
    public void TopEnemyInvoke1 ()
    {
        // Replaces the null reference with the new clone before re-arming the flag, so the next
        // Update sees a live enemy and does not queue a respawn.
        enemyIns1 = (GameObject) Instantiate(enemy1, GameObject.Find("Enemy_Origin_pt1").transform.position, Quaternion.identity);
        startInsEnemy1 = true;
    }
    
    public void TopEnemyInvoke2 ()
    {
        enemyIns2 = (GameObject) Instantiate(enemy2, GameObject.Find("Enemy_Origin_pt2").transform.position, Quaternion.identity);
        startInsEnemy2 = true;
    }
    
    public void TopEnemyInvoke3 ()
    {
        enemyIns3 = (GameObject) Instantiate(enemy3, GameObject.Find("Enemy_Origin_pt3").transform.position, Quaternion.identity);
        startInsEnemy3 = true;
    }
    
    public void TopEnemyInvoke4 ()
    {
        enemyIns4 = (GameObject) Instantiate(enemy4, GameObject.Find("Enemy_Origin_pt4").transform.position, Quaternion.identity);
        startInsEnemy4 = true;
    }
    
    public void TopEnemyInvoke5 ()
    {
        enemyIns5 = (GameObject) Instantiate(enemy5, GameObject.Find("Enemy_Origin_pt5").transform.position, Quaternion.identity);
        startInsEnemy5 = true;
    }
}
