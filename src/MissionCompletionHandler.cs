/*
 * Ends a level when its mission goal is met. Start picks a coroutine by name from levelCounter.
 * Missions 1 and 4 check every 0.1 seconds until no enemy in Enemies is left, then call
 * MissionComplete. When `trigger` is set, the player entering this object's trigger collider also
 * completes the mission. MissionComplete sends the instruction ID up the hierarchy and moves
 * LevelControl to Clear.
 */
using UnityEngine;
using System.Collections;

public class MissionCompletionHandler : MonoBehaviour {
    public Instruction inst;
    public GameObject[] Enemies;
    public int levelCounter = 1;
    public bool trigger = false;
	// Use this for initialization
	void Start () {
        // The name is built from levelCounter, so 4 starts Mission_4. A value with no matching
        // method starts no mission.
        StartCoroutine("Mission_"+levelCounter);
	}
	
	// first mission
    public IEnumerator Mission_1() {
        bool keepRunning = true;
        int count;
        while (keepRunning)
        {
            count = 0;
            foreach (GameObject enemy in Enemies)
            {
                // A destroyed or unassigned entry tests false. An empty array counts 0 and
                // completes after a single 0.1 second wait.
                if (enemy)
                    count++;
            }
            if (count <= 0)
                keepRunning = false;
            yield return new WaitForSeconds(0.1f);
        }
        MissionComplete();        
    }

    /// <summary>
    /// Missions 2 and 3 wait once and end without calling MissionComplete, so only the trigger can
    /// finish them.
    /// </summary>
    public IEnumerator Mission_2()
    {        
        yield return new WaitForSeconds(0.1f);
    }
    public IEnumerator Mission_3()
    {
        yield return new WaitForSeconds(0.1f);
    }
    public IEnumerator Mission_4()
    {
        bool keepRunning = true;
        int count;
        while (keepRunning)
        {
            count = 0;
            foreach (GameObject enemy in Enemies)
            {
                if (enemy)
                    count++;
            }
            if (count <= 0)
                keepRunning = false;
            yield return new WaitForSeconds(0.1f);
        }
        MissionComplete();        
    }

    public void MissionComplete()
    {
        // The message goes up from the parent of the GHQCommunication instance; if nothing
        // receives it, no error is raised.
        GHQCommunication.instance.transform.parent.SendMessageUpwards("ShowInstruction", inst.instructionID, SendMessageOptions.DontRequireReceiver);
        // Going through defaultStatus first means the Clear request differs from the current state
        // even when the state was already Clear, so the guard does not drop it.
        LevelControl.Instance.GameStatusChange(GameStatus.defaultStatus);
        LevelControl.Instance.GameStatusChange(GameStatus.Clear);
    }

    void OnTriggerEnter(Collider col) {
        if (col.tag == "Player" && trigger==true)
        {
            MissionComplete();
        }
    }
}
