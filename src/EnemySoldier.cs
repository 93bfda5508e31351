using UnityEngine;

// An area's soldier (tagged "EnemySoldier"): walks or stands until alerted, then follows its
// StatePreset's main states (run and fire, run out and escape); dies into its ragdoll.
public class EnemySoldier : MonoBehaviour {
	public enum EnemyState { WalkIdle, StandIdle, RunAndFire, RunOut }
	public enum EnemyDeathReason { Headshot, BodyShot }

	public EnemyState enemyState = EnemyState.WalkIdle;
	public EnemySoldierType soldierType = EnemySoldierType.SOLDIER;
	public bool isAlerted, isDestroyed, isDestroyEmmediately, isEscapableEnemy;
	public EnemyDeathReason deathReason = EnemyDeathReason.BodyShot;
	public AnimationClip shootAnimation;
	public Collider headCollider;
	public float health = 100, walkSpeed = 2, runSpeed = 6;

	Area area;
	StatePreset preset;
	EnemyFireManager fire;
	Transform target;
	float timeLeft = -1;
	bool held, stopped;

	void Awake () {
		preset = GetComponent<StatePreset> ();
		fire = GetComponent<EnemyFireManager> ();
	}

	public void SetArea (Area a) {
		area = a;
	}

	public Area GetArea () {
		return area;
	}

	public void SetHealth (float h) {
		health = h;
	}

	// Walking and standing are the normal states; an alerted soldier ignores them.
	public void Walk () {
		if (!isAlerted)
			Set (EnemyState.WalkIdle, -1);
	}

	public void Idle (float seconds) {
		if (!isAlerted)
			Set (EnemyState.StandIdle, seconds);
	}

	public void Alert () {
		isAlerted = true;
		Next ();
	}

	void Next () {
		if (isAlerted)
			Set (preset.GetNextState (), preset.GetStateTime ());
		else
			Set (preset.GetNextNormalState (), preset.GetNormalStateTime ());
	}

	// Enters a state for time seconds (negative: no end) and picks where it goes.
	void Set (EnemyState s, float time) {
		StopFiring ();
		enemyState = s;
		timeLeft = time;
		target = s == EnemyState.WalkIdle ? Spot (area.enemyWalkingSpots)
			: s == EnemyState.RunAndFire ? Spot (area.enemyFiringSpots)
			: s == EnemyState.RunOut ? Spot (area.enemyRunoutSpots) : null;
	}

	static Transform Spot (Transform[] spots) {
		return spots != null && spots.Length > 0 ? spots[Random.Range (0, spots.Length)] : null;
	}

	void Update () {
		// Waits for the fire manager's timers (its Start) before acting.
		if (isDestroyed || stopped || (fire && !fire.fireStartTimer))
			return;
		bool hold = GameConstants.isGamePaused || GameConstants.isGameOver;
		if (hold != held) {
			held = hold;
			if (fire) {
				if (hold)
					fire.PauseTimers ();
				else
					fire.ResumeTimers ();
			}
		}
		if (hold)
			return;
		if (timeLeft >= 0 && (timeLeft -= Time.deltaTime) < 0) {
			Next ();
			return;
		}
		if (!target)
			return;
		Vector3 d = target.position - transform.position;
		float step = (enemyState == EnemyState.WalkIdle ? walkSpeed : runSpeed) * Time.deltaTime;
		if (d.magnitude > step) {
			transform.position += d.normalized * step;
			return;
		}
		transform.position = target.position;
		target = null;
		switch (enemyState) {
		case EnemyState.WalkIdle:
			target = Spot (area.enemyWalkingSpots);
			break;
		case EnemyState.RunAndFire:
			transform.LookAt (GameObject.FindGameObjectWithTag ("Player").transform);
			if (fire)
				fire.Begin ();
			break;
		case EnemyState.RunOut:
			stopped = true;
			area.EnemyEscapeCallback ();
			isDestroyEmmediately = true;
			// A mission the escape has ended no longer runs its area's sweep: go at once anyway.
			if (GameConstants.isGameOver)
				Destroy (gameObject);
			break;
		}
	}

	void StopFiring () {
		if (fire && fire.fireStartTimer)
			fire.StopFire ();
	}

	public void Stop () {
		stopped = true;
		target = null;
		StopFiring ();
	}

	public void Hit (float damage) {
		if (isDestroyed)
			return;
		health -= damage;
		if (health > 0)
			return;
		isDestroyed = true;
		Stop ();
		if (animation)
			animation.Stop ();
		foreach (Rigidbody r in GetComponentsInChildren<Rigidbody> ())
			r.isKinematic = false;
	}

	public void CrossFadeAnimation (string name, float fade) {
		if (animation)
			animation.CrossFade (name, fade);
	}
}
