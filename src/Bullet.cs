/*
 * Drives a slow-motion bullet shot with its own camera. setTargetObject stores the raycast hit and
 * slows time to a twentieth. The launch animation then calls OnAnimationCompleteEvent with 1 to
 * start the flight, and FixedUpdate sets the velocity and moves the camera near the target. A hit
 * on anything under an EnemySoldier-tagged parent goes to TargetHit, which kills the soldier,
 * spawns blood, eases time back to normal and destroys the bullet after a delay. Any other hit
 * destroys it at once, and OnDestroy raises OnBulletDestroy_Event.
 */
using UnityEngine;
using System.Collections;

public class Bullet : MonoBehaviour 
{
	Camera 				cam;
	public GameObject 	targetEnemy;
	/// <summary>
	/// Set once by TargetHit; from then on Update orbits the camera, FixedUpdate stops steering,
	/// and both collision handlers ignore further contacts.
	/// </summary>
	bool 				isDestroyMe = false;

	public event System.Action	OnBulletCollision_Event;
	public event System.Action	OnBulletDestroy_Event;
	public event System.Action  AnimationCompleteEvent;
	public float 		bulletSpeed = 40;
	public float 		time  = 1;
	float 				speed;
	GameObject			headHit ;
	Quaternion 			bulletPreviousRotation;
	public float 		camStopDistance;
	public GameObject 	player ;
	bool 				startBulletMovement = false;
	bool 				startBulletScale = false;
	public GameObject 	bulletMesh;
	
	Component[] 		components;
	int					totalComponents;
	
	GameObject 			prefab_unscaledTimer;
	UnscaledTimer		camTimer;
	
	public GameObject 	bulletTailObject ;
	public ParticleSystem				MuzzleFlash;
	public float		muzzleFlashPlaybackSpeed;
	
	GameObject 			prefab_blood;
	GameObject			Controllers;
	public ParticleSystem				bloodParticle;
	
	Vector3 			scale;
	
	public GameObject	hitSound;
	public GameObject 	hitFleshSound;

	/// <summary>
	/// Raycast result from setTargetObject: its collider sets the facing and receives the blood
	/// effect, and its normal aims the blood.
	/// </summary>
	RaycastHit			hit;
	
	EnemySoldier		enemySoldier;
	void Awake()
	{
		// The collider stays off until the launch animation reports state 1, so the bullet cannot
		// collide before it flies.
		if(transform.GetComponent<BoxCollider>())
			transform.GetComponent<BoxCollider>().enabled = false;
	}
	// Use this for initialization
	void Start () 
	{
		// Child order is fixed: 0 is the spinning mesh, 1 is the camera and 2 is the object
		// TargetHit destroys after three seconds.
		cam = transform.GetChild(1).GetComponent<Camera>();
		cam.transform.localPosition = new Vector3(cam.transform.localPosition.x, 0 , cam.transform.localPosition.z);
		cam.nearClipPlane =  0.04f;
		bulletMesh = transform.GetChild(0).gameObject;
		
		prefab_unscaledTimer = GameObject.FindGameObjectWithTag("UnscaledTimer");
		
		camTimer = CreateUnscaledTimer(2);
		
		// IgnoreLayerCollision changes a global physics setting, so these two layers stop
		// colliding for every object, not only for this bullet.
		Physics.IgnoreLayerCollision(11 , 26);
		
		speed = bulletSpeed;
		scale = transform.GetChild(0).localScale;
		
		hitSound = GameObject.Find("bullethitsound");
		hitFleshSound = GameObject.Find("bulletfleshhitsound");
		
		prefab_blood = GameObject.Find("!FleshSlowImpact");
	}
	
	public void SetControllers(GameObject controllers_)
	{
		Controllers = controllers_;
	}
	
	void Update () {
		if(isDestroyMe)
		{
			// After a hit, the camera keeps looking at the target while the bullet and camera
			// drift and turn a little each frame.
			cam.transform.LookAt(targetEnemy.transform.position);
			transform.Translate(0.005f,0,0);
			transform.Rotate(0,0.1f,0);
			cam.transform.Translate(0.005f, 0.005f, 0);
			cam.transform.Rotate(0, 0.1f, 0);
		}
	}
	void FixedUpdate()
	{
		if(camTimer.Toggle())
		{
		}
		
		
		if(!isDestroyMe)
		{
			
			if(hit.collider != null)
			{
				// Looking at the point mirrored through the bullet turns its local -Z toward the
				// target; example: bullet at 0 and target at z 10 aims at z -10, so -Z points to
				// the target.
				transform.LookAt(2 * transform.position - hit.collider.transform.position);
			}
			transform.GetChild(0).Rotate(0, 0 ,7);	
			
			if(GameConstants.isGamePaused || GameConstants.isGameOver)
			{
				transform.rigidbody.velocity = Vector3.zero;
			}else if(startBulletMovement )
			{
				// Velocity is set again each physics step along local -Z, which the facing above
				// points at the target.
				rigidbody.velocity = transform.TransformDirection(new Vector3(0, 0 , ( - (1*speed) )));
				
				//Apply zoom effect..............................
				if(Vector3.Distance(cam.transform.position,transform.position) < 15 
					&& Vector3.Distance(cam.transform.position, targetEnemy.transform.position) > 50)
				{
					// While close behind the bullet and still over 50 units from the target, the
					// camera moves 0.05 along its own -Z each step.
					cam.transform.Translate(0, 0 , -0.05f);
				}
				
				if(Vector3.Distance(transform.position,targetEnemy.transform.position) < camStopDistance)
				{
					// Inside camStopDistance the camera is unparented and placed exactly
					// camStopDistance from the target; example: distance 30 and stop 10 scale dir
					// by 20, leaving 10.
					speed  = bulletSpeed * 2 ;
					cam.transform.parent = null;
					
					float distance = Vector3.Distance(cam.transform.position, targetEnemy.transform.position);
					if(distance > camStopDistance)
					{
						Vector3 dir = (targetEnemy.transform.position - cam.transform.position);
						dir.Normalize();
						dir *= (distance - camStopDistance) ;
						cam.transform.position += dir;
					}else if(distance < camStopDistance){
						Vector3 dir = (targetEnemy.transform.position - cam.transform.position);
						dir.Normalize();
						// Here distance minus camStopDistance is negative, so the same formula
						// moves the camera away from the target.
						dir *= (distance - camStopDistance);
						cam.transform.position += dir;
					}
				}
				else{
					// With the default bulletSpeed of 40 the bullet flies at 250 until it is
					// within camStopDistance, then at 80.
					speed = bulletSpeed * 6.25f;
					
				}
				bulletTailObject.SetActive(true);
				
			}
			else{
				// Before the launch animation ends, the bullet creeps along -Z at 0.1.
				rigidbody.velocity = transform.TransformDirection(new Vector3(0, 0 , ( - (0.1f) )));
			}
			
			
			
		}
	}
	
	public void showCamera()
	{
		bulletPreviousRotation = transform.rotation;
		
		
	}
	
	public void setTargetObject(RaycastHit hit_)
	{
		hit = hit_;
		targetEnemy = hit.collider.gameObject;
		player = GameObject.FindGameObjectWithTag("Player");
		player.GetComponent<FPSPlayer>().InputComponent.zoomHold = false;
		Time.timeScale = 1/20f; //1 / 20  = 0.05
		MuzzleFlash.playbackSpeed = muzzleFlashPlaybackSpeed;
	}
	
	
	void OnCollisionEnter(Collision collision)
	{
		Debug.Log("Bullet Collided: " + collision.collider.transform.name);
		// Unlike the trigger path, a non-enemy collision here destroys the bullet without raising
		// OnBulletCollision_Event.
		if(!isDestroyMe && FindTagOfParentObject("EnemySoldier", collision.collider))
		{
			TargetHit(collision.collider);
		}else if(!isDestroyMe)
		{
			Destroy(transform.gameObject);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		
		if(!isDestroyMe && FindTagOfParentObject("EnemySoldier", other))
		{
			TargetHit(other);
		}else if(!isDestroyMe)
		{
			if(OnBulletCollision_Event != null)
			{
				Debug.Log("OnBulletCollision");
				OnBulletCollision_Event();
			}
			Destroy(transform.gameObject);
		}
	}
	
	public void TargetHit(Collider collider)
	{
		hitSound.audio.Play();
		hitFleshSound.audio.Play();	
		// Set first, so contacts arriving during the rest of this method or later are ignored.
		isDestroyMe = true;
		transform.rigidbody.isKinematic = true;	
		
		if(bulletTailObject != null)
		{
			bulletTailObject.SetActive(false);
		}
		
		if(targetEnemy)
		{
			
			animation.Stop();
			
			camTimer.StartTimer();
			
				
			// Relies on enemySoldier having been set by FindTagOfParentObject, as both collision
			// handlers do before calling here.
			enemySoldier.Hit(1000);
			
			components = targetEnemy.transform.root.GetComponentsInChildren(typeof(Rigidbody));
			
			totalComponents = components.Length;
			
			bulletMesh.SetActive(false);
			
			if(OnBulletCollision_Event != null)
			{
				Debug.Log("Bullet COllision Event");
				OnBulletCollision_Event();
			}
			
			// WaitForSeconds uses scaled time, so the four seconds last longer in real time while
			// time is slowed.
			StartCoroutine(EnableFiring(4));
			
			GameObject bloodEffect = (GameObject) Instantiate(prefab_blood, targetEnemy.transform.position, Quaternion.identity);	
			bloodEffect.transform.LookAt(Camera.main.transform);
			bloodEffect.transform.position = bulletMesh.transform.position;
			// This rotation overwrites the LookAt above, pointing the effect's forward along the
			// surface normal at the bullet mesh.
			bloodEffect.transform.rotation = Quaternion.FromToRotation(Vector3.forward, hit.normal);
			
			Destroy(bloodEffect, 4);
			
			// Parenting to the hit collider makes the blood follow the body until it is destroyed
			// at four seconds.
			bloodEffect.transform.parent = hit.collider.transform;
		}
		
		Destroy(transform.GetChild(2).gameObject, 3);
		
		MeshRenderer[] meshRenderers = transform.GetComponentsInChildren<MeshRenderer>();
		for(int i = 0 ; i < meshRenderers.Length ; i++)
		{
			Destroy(meshRenderers[i].gameObject, 3);
		}
		
		// The time scale eases to 0.01 over 0.3 real seconds. After 1.4 seconds it goes from 0.3
		// to 1 in 0.05 seconds. ignoretimescale keeps these tweens running while time is almost
		// stopped, and SetTimeScale is called by name, so it must keep that name and signature.
		iTween.ValueTo(transform.gameObject, iTween.Hash("from",Time.timeScale ,"to", 0.01f , "time", 0.3f,"onupdate", "SetTimeScale" , "ignoretimescale", true));
		
		
		iTween.ValueTo(transform.gameObject, iTween.Hash("from",0.3f,"to",1, "delay",1.4f, "time", 0.05f,"onupdate", "SetTimeScale" , "ignoretimescale", true));
		
		if(enemySoldier.deathReason == EnemySoldier.EnemyDeathReason.Headshot)
		{
			// The headshot text is cloned from the first child of HeadshotTextObject; it starts at
			// three times size, shrinks in 0.2 seconds, rises after 0.3, fades after 2 and is
			// destroyed at 3.
			TextMesh prefab 			= GameObject.Find("HeadshotTextObject").transform.GetChild(0).GetComponent<TextMesh>();
			GameObject newTextObject	= (GameObject)Instantiate(prefab.gameObject);
			
			newTextObject.transform.parent 	= prefab.transform.parent ;
			newTextObject.transform.localScale = prefab.transform.localScale * 3;
			newTextObject.transform.localPosition = Vector3.zero;
			newTextObject.SetActive(true);
			Destroy(newTextObject, 3);
			iTween.ScaleTo(newTextObject,iTween.Hash("scale", prefab.transform.localScale * 0.8f, "time" , 0.2f, "easetype", iTween.EaseType.easeInExpo));
			
			iTween.PunchRotation(newTextObject,iTween.Hash("z", 10,"time",1 , "easytype", iTween.EaseType.easeInExpo));
			
			iTween.MoveTo(newTextObject, iTween.Hash("y" , 8f , "islocal" ,true, "delay" , 0.3f, "time", 2f));
			iTween.FadeTo(newTextObject, iTween.Hash("amount" , 0 , "delay" , 2f , "time" , 1f));
			
		}
		
	}
	
	/// <summary>
	/// Walks from the collider up through its parents. The first match also sets enemySoldier as a
	/// side effect, and tagName is trimmed before comparing.
	/// </summary>
	public bool FindTagOfParentObject(string tagName, Collider collider_)
	{
		Transform t = collider_.transform ;
		
		while(t != null)
		{
			if(t.tag == tagName.Trim())
			{
				enemySoldier = t.GetComponent<EnemySoldier>();
				return true;
			}
			t	= t.parent;
		}
		
		return false;
	}
	
	/// <summary>
	/// Target of the iTween onupdate callbacks in TargetHit, which pass each eased value here.
	/// </summary>
	public void SetTimeScale(float value)
	{
		Time.timeScale = value;
	}
	
	public void OnAnimationCompleteEvent (int state)
	{
		// State 1 marks the end of the launch: movement starts, the bullet faces the target, the
		// collider turns on and AnimationCompleteEvent fires; any other state only sets
		// startBulletScale.
		if(state == 1)
		{
			startBulletMovement = true;
			transform.LookAt(2 * transform.position - hit.collider.transform.position );
			if(transform.GetComponent<BoxCollider>())
				transform.GetComponent<BoxCollider>().enabled = true;
			if(AnimationCompleteEvent != null)
			{
				AnimationCompleteEvent();
			}
		}else{
			startBulletScale = true;
		}
	}
	
	public IEnumerator EnableFiring(float time)
	{
		yield return new WaitForSeconds(time);
		if(headHit)
			headHit.transform.position = new Vector3(headHit.transform.position.x, headHit.transform.position.y - 1, headHit.transform.position.z);
		Destroy(transform.gameObject);
	}
	
	/// <summary>
	/// Runs on every destruction path, so subscribers hear of both misses and hits.
	/// </summary>
	void OnDestroy()
	{
		Debug.Log("Bullet Destroyed ");
		if(OnBulletDestroy_Event != null)
		{
			OnBulletDestroy_Event();
		}
	}
	
	UnscaledTimer CreateUnscaledTimer(float delay_)
	{
		GameObject newUnscaledTimer = (GameObject) Instantiate(prefab_unscaledTimer, Vector3.zero, Quaternion.identity);
		// Parenting the timer clone to the bullet means it is destroyed along with the bullet.
		newUnscaledTimer.transform.parent = this.transform;
		UnscaledTimer comp = (UnscaledTimer) newUnscaledTimer.GetComponent("UnscaledTimer");
		comp.SetTimeDuration(delay_);
		
		return comp;
	}
}
