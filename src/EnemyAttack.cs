/*
 * Runs an enemy's gun. Fire shoots at most once per shootingDelay seconds while bullets remain,
 * and starts the Reload coroutine once the clip is empty and the animation controller is unlocked.
 * FireOneShot spends a bullet and raycasts from the forward transform, damaging only a collider
 * tagged Player. Reload locks the animation controller until the clip is refilled.
 */
using UnityEngine;
using System.Collections;

public class EnemyAttack : MonoBehaviour
{
	public LayerMask mask=3;
	public float attackRange = 50.0f;
	public float damage = 60.0f;
	public float shootingDelay = 0.83f;
	public ParticleEmitter bulletTracer; // drag and drop to prefab.
	
	public Transform Player;
	public AudioClip fireSound;
	public AudioClip reloadSound;
	
	public float bulletsLeft = 30;
	public float bulletsperclip = 30;
	
	private float lastShootingTime = 0;

	public Transform forward;
	bool reloading;
	AnimationController anim;
	public GameObject muzzle;
	bool isFirstFire = true;

	// Use this for initialization
	void Start () {
	// A Player set in the inspector is kept; otherwise the object tagged Player is looked up once
	// here.
	Player = Player == null ? GameObject.FindGameObjectWithTag("Player").transform : Player;
	
	anim = GetComponent<AnimationController>();
	}
	
	public void Fire(bool sniper = false)
	{
		if(!sniper)
		{		
	  	 	// The first call only starts the clock, so the first shot comes a full delay later:
	  	 	// with shootingDelay 0.83 and a first call at 5.0 s, calls before 5.83 s do nothing.
	  	 	if(isFirstFire)
	  	 	{
	  	 		lastShootingTime = Time.time;
	  	 		isFirstFire = false;
	  	 	}
			if(Time.time - lastShootingTime >= shootingDelay && bulletsLeft>0)
			{ // fire at defined rate 
				lastShootingTime = Time.time;
				muzzle.SetActive(true);
				FireOneShot();
				
				// MuzzleOff is invoked by name, so renaming it stops the muzzle being hidden 0.1 s
				// later.
				Invoke("MuzzleOff",0.1f);
			}	
			else if(bulletsLeft<=0 && !anim.locked)	// out of ammo ?
			{
				// Started by name; the reloading flag in Reload drops repeated starts.
				StartCoroutine("Reload");
			}	
		}
		else
		{
			if(isFirstFire)
	  	 	{
	  	 		lastShootingTime = Time.time;
	  	 		isFirstFire = false;
	  	 	}
			if(Time.time - lastShootingTime >= shootingDelay && bulletsLeft>0)
			{ // fire at defined rate 
				lastShootingTime = Time.time;
				muzzle.SetActive(true);
				FireOneShot();
				
				Invoke("MuzzleOff",0.1f);
			}
			else if(bulletsLeft<=0 && !anim.locked)	// out of ammo ?
			{
				StartCoroutine("Reload");
			}
		}			  
	}
	
	IEnumerator Reload()
	{
		if(reloading)
			yield break;
		
		reloading = true;
		anim.UpdateAnimation(AnimationType.reload);
		anim.locked = true;
		if(reloadSound!=null)
			PlaySound.PlayClipAtPoint(reloadSound,transform.position,1);	
		yield return new WaitForSeconds(2.2f);
			bulletsLeft = bulletsperclip;
			// Resetting the clock makes the first shot after a reload wait a further
			// shootingDelay.
			lastShootingTime = Time.time;
			anim.locked = false;	
			reloading = false;
	}
	
	public void FireOneShot()
	{
		anim.UpdateAnimation(AnimationType.fire);		
				
		if(fireSound!=null)
			PlaySound.PlayClipAtPoint(fireSound,transform.position,1);
		
		// take away 1 bullet....
		bulletsLeft--;
		 		
		// The bullet is already spent, so misses still use ammo.
		RaycastHit hit;
		
		// The ray runs along the forward transform's axis, up to attackRange, only against layers
		// in mask.
		if (Physics.Raycast (forward.position, forward.forward, out hit, attackRange,mask)) 
		{
			Debug.DrawLine(forward.position, hit.point,Color.red); 
			if(hit.collider.tag == "Player")
			{
				EmitFireParticle();
				// Damage applied here is a fixed 10, and the tracer is emitted only on a
				// Player-tagged hit.
				hit.collider.gameObject.GetComponent<FPSPlayer>().ApplyDamage(10f);
			}
		}
	}	
	
	void EmitFireParticle()
	{
		// we have assigned prefab in inspector & using that current prefab
		bulletTracer.Emit();
	}
	
	void MuzzleOff()
    {
    	muzzle.SetActive(false);
    }
    
    void RayCastDetection() // not used...
	{
		RaycastHit hit;
		Physics.Raycast (transform.position, transform.forward, out hit);
		Vector3 inDirection = hit.point - transform.position;
		Vector3 reflectionDirection =  Vector3.Reflect(inDirection, hit.normal );	
		
		Debug.DrawLine(transform.position, hit.point,Color.green); 
		Debug.DrawRay(hit.point, reflectionDirection,Color.red); 
	}
}
