/*
 * Runs a timed boat wave: a coroutine hides the instructions and reveals boats, triggers destroy
 * them in array order, and the level clears at twelve kills or fails when a guard enters.
 */
using UnityEngine;
using System.Collections;

public class BoatMission : MonoBehaviour {

	public GameObject[] Boat;
	public GameObject Instruction;

	private int i;

	void Start () {
		i = 0;
		StartCoroutine (SetBoatsTrue());
	}
	
	// Update is called once per frame
	void Update () {

		if (GameScores.instance.kills == 12) 
		{
			LevelControl.Instance.GameStatusChange(GameStatus.Clear);
		}

	}
	IEnumerator SetBoatsTrue()
	{
		yield return new WaitForSeconds (5f);
		Instruction.SetActive (false);
		yield return new WaitForSeconds (5f);
		Boat [1].SetActive (true);
		yield return new WaitForSeconds (10f);
		Boat [2].SetActive (true);
		yield return new WaitForSeconds (10f);
		Boat [3].SetActive (true);
	}

	void  OnTriggerEnter (Collider col)
	{
		if (col.gameObject.name == "Boat")
		{
			// Destroys by counter, not the colliding object, so boats go in array order.
			Destroy (Boat [i]);
			i += 1;
		}

		if (col.gameObject.name == "SoldierGuard")
		{
			LevelControl.Instance.GameStatusChange(GameStatus.Failed);
		}
	}
}
