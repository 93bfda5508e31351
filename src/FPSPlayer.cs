using UnityEngine;

// The player (on the Player object): health, scope zoom and the fire that launches the bullet camera.
public class FPSPlayer : MonoBehaviour {
	public float health = 100;
	public GameObject bulletPrefab;
	public bool zoomed, wasZoomed, enableUseGravity = true;
	[HideInInspector] public InputControl InputComponent;
	[HideInInspector] public SmoothMouseLook MouseLookComponent;

	float maxHealth;
	bool lastHold;
	Bullet bullet;
	Camera bulletCamera;
	PlayerGUI gui;

	void Awake () {
		maxHealth = health;
		gui = GetComponent<PlayerGUI> ();
		InputComponent = GetComponent<InputControl> ();
		MouseLookComponent = GameObject.FindGameObjectWithTag ("FPSCamera").GetComponent<SmoothMouseLook> ();
	}

	void Update () {
		if (rigidbody)
			rigidbody.useGravity = enableUseGravity;
		// zoomHold flips on a zoom tap; a zoom taken away from outside (a story page clears zoomed,
		// the bullet clears zoomHold) stays away until the next tap.
		bool hold = InputComponent.zoomHold;
		if (hold != lastHold)
			zoomed = lastHold = hold;
		else if (!zoomed)
			InputComponent.zoomHold = lastHold = false;
		if (zoomed && !wasZoomed && GamePlay.Tutorial (10)) {
			GameConstants.TUTORIAL_TAG = 11;
			gui.ButtonClickEventsForTutorial ();
		}
		wasZoomed = zoomed;
		if (Camera.main)
			Camera.main.fieldOfView = zoomed ? 20 : 60;
	}

	public void ApplyDamage (float damage) {
		if (health <= 0)
			return;
		health -= damage;
		gui.DecreaseHealth (damage / maxHealth);
		if (health <= 0)
			GetComponent<GamePlay> ().Fail (0);
	}

	public void Fire () {
		if (!GamePlay.Running () || bullet)
			return;
		if (GamePlay.Tutorial (11)) {
			GameConstants.TUTORIAL_TAG = 12;
			gui.ButtonClickEventsForTutorial ();
		}
		Ray ray = Camera.main.ViewportPointToRay (new Vector3 (0.5f, 0.5f, 0));
		RaycastHit hit;
		if (!Physics.Raycast (ray, out hit))
			return;
		EnemySoldier s = null;
		for (Transform t = hit.collider.transform; t != null && s == null; t = t.parent)
			s = t.GetComponent<EnemySoldier> ();
		if (s == null || s.isDestroyed)
			return;
		s.deathReason = hit.collider == s.headCollider ? EnemySoldier.EnemyDeathReason.Headshot : EnemySoldier.EnemyDeathReason.BodyShot;
		// Oriented as Bullet aims itself: its local -Z toward the struck part.
		GameObject b = (GameObject)Instantiate (bulletPrefab, ray.origin, Quaternion.LookRotation (ray.origin - hit.collider.transform.position));
		b.SetActive (true);
		bullet = b.GetComponent<Bullet> ();
		// Child 1, the follow camera, which the bullet lets go of near the target.
		bulletCamera = b.transform.GetChild (1).GetComponent<Camera> ();
		bullet.setTargetObject (hit);
		bullet.SetControllers (gui.Controllers);
		gui.SetControlsActive (false);
		// Its launch clip (played on activation) sends OnAnimationCompleteEvent(1) to start the flight.
		bullet.OnBulletDestroy_Event += BulletGone;
	}

	void BulletGone () {
		// The view comes back to the player's camera.
		if (bulletCamera)
			Destroy (bulletCamera.gameObject);
		if (GamePlay.Running ()) {
			// A bullet that met anything else left time slowed.
			Time.timeScale = 1;
			gui.SetControlsActive (true);
		}
	}
}
