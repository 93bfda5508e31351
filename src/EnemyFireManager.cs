/*
 * Drives an enemy soldier's gunfire. Begin starts a warm-up timer, then Update alternates firing
 * and resting phases and fires raycast shots at the tagged Player during firing phases. The
 * soldier's area holds a firingSoldiersCount that goes up when a firing phase starts and down when
 * it ends or when StopFire cuts it short. Start must run before Begin or Update, since it creates
 * the three timers and caches the soldier and audio source.
 */
using System;
using UnityEngine;

public class EnemyFireManager : MonoBehaviour
{
		private bool isFiring = false;
        private bool lookAtPlayer = false;
		private bool isReady = false;
		/// <summary>
		/// True only during a firing phase, so StopFire and the sniper path know whether
		/// firingSoldiersCount still holds this soldier's increment.
		/// </summary>
		private bool isStartedFiring;
		
		public float fireStartTimerDelay = 3.0f;
		public float burstTimerDelay = 0.1f;
		public float fireTimerDelay = 1.0f;
		public float fireTimeDuration = 2.0f;
		public float warningTime = 3.0f;

		public Timer fireStartTimer;
		public Timer burstTimer;
		public Timer fireTimer;
				
		public AudioClip fire_audioclip;
		
		private AudioSource audio_source;
		
		public GameObject muzzleFlash;
		public GameObject muzzleLight;
		private Color muzzleFlashTintColor;
		public GameObject PlayerObject;
		private EnemySoldier soldier;
		private GameObject muzzlePosition;
		private RaycastHit hit;
		
		void Start()
		{
				fireStartTimer = CreateTimer(fireStartTimerDelay);
				burstTimer = CreateTimer(burstTimerDelay);
				
				fireTimer = CreateTimer(fireTimerDelay);
				
				soldier = transform.GetComponent<EnemySoldier>();
				
				PlayerObject = GameObject.FindGameObjectWithTag("Player");

				audio_source = gameObject.AddComponent<AudioSource>();
				audio_source.clip = fire_audioclip;
				
				audio_source.volume = 0.1f;
				
				audio_source.maxDistance = 1000;
				
				audio_source.loop = false;
				audio_source.playOnAwake = false;
				audio_source.Stop();
								
				muzzleFlashTintColor = new Color(1, 1, 1, 0.0f);
				
				muzzleFlash.renderer.material.color = muzzleFlashTintColor;
				// Multiplies only x and y by 3, leaving z as it was.
				muzzleFlash.transform.localScale = new Vector3 (muzzleFlash.transform.localScale.x * 3, muzzleFlash.transform.localScale.y * 3, muzzleFlash.transform.localScale.z);				
		}
		
		public void Begin()
		{			
				fireStartTimer.StartTimer();
				soldier.CrossFadeAnimation(soldier.shootAnimation.name, 0.3f);
				lookAtPlayer = true;
				
				muzzleLight.SetActive(true);
				muzzleFlash.SetActive(true);
		}
		
		public void Resume()
		{
            Begin();
		}
		
		public void StopFire()
		{
                StopTimers();
                // The decrement is guarded so the area count drops only if this soldier added to
                // it.
                Hide();
                lookAtPlayer = false;
                if (isStartedFiring)
                {
                        soldier.GetArea().firingSoldiersCount--;
                        isStartedFiring = false;
                }
		}
		
		void Update()
		{
				// Frozen frames skip everything below, including the flash fade and all timer
				// checks.
				if (soldier.isDestroyed || GameConstants.isGameOver || GameConstants.isGamePaused)
				{
						return;
				}
                muzzleFlash.renderer.material.SetColor("_TintColor", muzzleFlashTintColor);
                // The light is switched off every frame and back on only on a frame with a hit, so
                // each shot lights it for one frame.
                muzzleLight.GetComponent<Light>().enabled = false;
                

                if (isReady && lookAtPlayer)
                {
                        transform.LookAt(PlayerObject.transform);
                }
				
                // The flash fades by 0.05 alpha per frame, so full alpha 1.0 reaches 0 in about 20
                // frames. Any value at or below 0 is clamped back to 0.
                if (muzzleFlashTintColor.a > 0)
                {
                        muzzleFlashTintColor = new Color(1, 1, 1, muzzleFlash.renderer.material.color.a -0.05f);
                }
                else 
                {
                        muzzleFlashTintColor = new Color(1, 1, 1, 0.0f);
                }
				
				muzzleFlash.renderer.material.color = muzzleFlashTintColor;
				
				// When the warm-up ends, the burst and phase timers start, and isReady lets the
				// soldier turn to face the player.
				if (fireStartTimer.Toggle())
				{
						fireStartTimer.Stop();
						
						burstTimer.StartTimer();
						fireTimer.StartTimer();
						
						isReady = true;
				}

				// Each time fireTimer toggles, the phase flips and the timer's length is swapped.
				// With the defaults, a 2.0 firing phase alternates with a 1.0 rest.
				if (fireTimer.Toggle())
				{
						isStartedFiring = !isStartedFiring;
						
						if (isStartedFiring)
						{
								soldier.GetArea().firingSoldiersCount++;
								fireTimer.SetTimeDuration(fireTimeDuration);
						}
						else
						{
								soldier.GetArea().firingSoldiersCount--;
								fireTimer.SetTimeDuration(fireTimerDelay);
						}
						
						// The count is clamped so it never goes below zero.
						if (soldier.GetArea().firingSoldiersCount < 0)
						{
								soldier.GetArea().firingSoldiersCount = 0;
						}
				}
		
				if (isStartedFiring && burstTimer.Toggle())
				{
						Vector3 from = new Vector3(transform.position.x, transform.position.y + 4, transform.position.z);
						
						float distanceToPlayer = Vector3.Distance(GameObject.FindGameObjectWithTag("Player").transform.position, from);
						// The ray starts 4 units above the soldier and is capped at the player's
						// distance, so a shot lands only if the Player-tagged collider is the
						// first thing hit.
						if (Physics.Raycast(from, GameObject.FindGameObjectWithTag("Player").transform.position - from, out hit, distanceToPlayer))
						{
								if (hit.collider.tag == "Player")
								{
										muzzleFlashTintColor = new Color(1, 1, 1, 1.0f);
										muzzleFlash.transform.Rotate(0, 0, UnityEngine.Random.Range(0,360));
	
										muzzleLight.GetComponent<Light>().enabled = true;
										// The integer overload of Random.Range excludes its upper
										// bound, so intensity is 6 or 7.
										muzzleLight.GetComponent<Light>().intensity = UnityEngine.Random.Range(6, 8);
																				
										audio_source.PlayOneShot(fire_audioclip);
										
										// A sniper deals 20 damage in one shot, then ends its
										// firing phase and restarts both the warm-up and phase
										// timers.
										if (soldier.soldierType == EnemySoldierType.SNIPER)
										{
												var player = GameObject.FindGameObjectWithTag("Player").GetComponent<FPSPlayer>();
												player.ApplyDamage(20.0f);
												
												burstTimer.Stop();
												fireTimer.ResetTimer();
												fireTimer.StartTimer();
												
												fireStartTimer.ResetTimer();
												fireStartTimer.StartTimer();
												
												isStartedFiring = false;
												soldier.GetArea().firingSoldiersCount--;
										}
										
										else
										{
												// Range(0, 10) returns 0 to 9, so only 8 or 9 pass,
												// giving a 2-in-10 chance of 2 damage per shot.
												if (UnityEngine.Random.Range(0, 10) > 7)
												{
														var player = GameObject.FindGameObjectWithTag("Player").GetComponent<FPSPlayer>();
														player.ApplyDamage(2.0f);
												}
										}
								}
						}
				}
		}
		
		public void PauseTimers()
		{
				fireStartTimer.pause();
				fireTimer.pause();
				burstTimer.pause();
		}
		
		public void ResumeTimers()
		{
				fireStartTimer.resume();
				fireTimer.resume();
				burstTimer.resume();
		}
		
		public void StopTimers()
		{
				fireStartTimer.Stop();
				fireTimer.Stop();
				burstTimer.Stop();
		}
		
		public void Hide()
		{
				muzzleLight.SetActive(false);
				muzzleFlash.SetActive(false);
		}
		
		private Timer CreateTimer(float delay_)
		{
				GameObject timerPrefab = GameObject.FindGameObjectWithTag("Timer");
				GameObject clone = (GameObject) Instantiate (timerPrefab, Vector3.zero, Quaternion.identity);
				// Clearing the tag stops later FindGameObjectWithTag("Timer") lookups from
				// returning this clone.
				clone.tag = "Untagged";
				
				Timer timer = (Timer) clone.GetComponent("Timer");
				timer.SetTimeDuration(delay_);
				
				return timer;
		}
}
