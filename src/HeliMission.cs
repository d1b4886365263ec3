/*
 * Runs a helicopter fight: twenty seconds after Start the helicopter's fire switches on and drains
 * player health, until HeliHurt calls empty the health image and the helicopter falls, explodes
 * and clears the level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HeliMission : MonoBehaviour
{
	public static HeliMission instance;
	public GameObject HeliFire;
	public GameObject Instruction;
	public GameObject HeliImg;
	public GameObject HeliCopter;
	public GameObject Explosion;
	void Start ()
	{
		instance = this;
		StartCoroutine (SetFireTrue ());
	}
	

	void Update ()
	{
		// The damage is applied every frame, so the rate of drain depends on frame rate.
		if (HeliFire.activeInHierarchy) {
			FPSPlayer.instance.ApplyDamage (1f);
		}
	}

	IEnumerator SetFireTrue()
	{
		yield return new WaitForSeconds (5f);
		Instruction.SetActive (false);
		yield return new WaitForSeconds (15f);
		HeliFire.SetActive (true);

	}

	public void HeliHurt()
	{
		// Each call removes 0.005, so a bar starting at a fill of 1 empties after 200 calls.
		HeliImg.GetComponent<Image> ().fillAmount -= 0.005f;
		if (HeliImg.GetComponent<Image> ().fillAmount <= 0) {
			Explosion.SetActive (true);
			HeliFire.SetActive (false);
			HeliCopter.GetComponent<Rigidbody> ().isKinematic = false;
			HeliCopter.GetComponent<Rigidbody> ().useGravity = true;
			StartCoroutine (ExplosionFalse());
		}
	}

	IEnumerator ExplosionFalse()
	{
		yield return new WaitForSeconds (1f);
		Explosion.SetActive (false);
		// Turning the explosion off and then on again restarts it.
		Explosion.SetActive (true);

		LevelControl.Instance.GameStatusChange(GameStatus.Clear);
	}
}
