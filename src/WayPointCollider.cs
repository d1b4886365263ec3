using UnityEngine;
using System.Collections;

public class WayPointCollider : MonoBehaviour
{
	public GameObject Fire;
	void Start () {
	
	}
	

	void Update ()
	{
		if (Fire.activeInHierarchy && !JetScript.blast && !IsInvoking ("PlayerDamage")) {
			// One delayed 10-damage call is queued at a time while the fire burns.
			Invoke ("PlayerDamage", 2f);
		}

	}

	void OnTriggerEnter(Collider col)
	{
		// Only objects tagged "Jet" ignite the waypoint.
		if (col.gameObject.tag == "Jet") {
			Fire.SetActive (true);
			StartCoroutine (StopFire ());
		}
	}

	IEnumerator StopFire()
	{
		yield return new WaitForSeconds (3f);
		Fire.SetActive (false);
	}

	public void PlayerDamage()
	{
		FPSPlayer.instance.ApplyDamage (10f);
	}
}
