/*
 * Handles the jet target: the first JetHurt call spawns the Jet prefab at this object's pose,
 * hides this object, stops the waypoint's fire, and clears the level.
 */
using UnityEngine;
using System.Collections;

public class JetScript : MonoBehaviour
{
	public static JetScript instance;
	public GameObject Jet;
	public GameObject WayPoint;
	public GameObject instruct;
	/// <summary>
	/// Static so WayPointCollider can stop queueing player damage once the jet is blasted.
	/// </summary>
	public static bool blast;

	void Awake()
	{

		instance = this;
	}

	void Start()
	{
		blast = false;
		StartCoroutine (InstructionFalse ());
	}


	void Update()
	{


	}

	public void JetHurt()
	{
		if (!blast) {
			blast = true;
		
			Debug.Log ("Workedd");
			GameObject blastingeffect = Instantiate (Jet, gameObject.transform.position, gameObject.transform.rotation) as GameObject;

			gameObject.SetActive (false);
			WayPoint.GetComponent<WayPointCollider> ().enabled = false;
			Destroy (blastingeffect, 5);
			// Destroy still removes this object after five seconds, even though it is already
			// inactive.
			Destroy (gameObject, 5);
			LevelControl.Instance.GameStatusChange (GameStatus.Clear);
		}
	}

	IEnumerator InstructionFalse()
	{
		yield return new WaitForSeconds (2f);
		instruct.SetActive (false);
	}
}
