using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static EnemySoldier.EnemyState;

public class EnemyTests : GameTest {

	static Area Area (string name) {
		return GameObject.Find("Game").GetComponentsInChildren<Area>(true).First(a => a.name == name);
	}

	static EnemySoldier[] Alive (Area a) {
		return Engine.Objects.Select(o => o.GetComponent<EnemySoldier>()).Where(e => e && e.GetArea() == a && !e.isDestroyed).ToArray();
	}

	// A soldier placed under the area's Enemies, as a scene would hold it.
	static EnemySoldier Place (Area a) {
		GameObject s = (GameObject)Object.Instantiate(a.prefab_soldier.gameObject);
		s.transform.parent = a.Enemies;
		s.SetActive(true);
		return s.GetComponent<EnemySoldier>();
	}

	// Level 1 of that type without the tutorial, not yet played.
	static void Mission (string type) {
		TutorialDone();
		Start("Mission", type, "1");
	}

	// Level 1's three story pages, then 2 s of play: the areas start at the dialog's close.
	void Play () {
		Type("wait 1.5", "tap DialogPanel", "tap DialogPanel", "tap DialogPanel", "wait 2");
		Assert.True(GameConstants.isGameStarted);
	}

	[Fact] public void AreaSpawnsAfterItsDelayUpToItsMaxAndBudget () {
		Mission("KILL_ZONE");
		Area a = Area("Area0");
		a.EnemySoldierCreationStartTimeDelay = 3;
		a.MaxSoldierPerArea = 3;
		EnemySoldier sniper = a.Enemies.GetChild(0).GetComponent<EnemySoldier>(), placed = Place(a);
		Play();
		// Not yet at 2 s: the placed soldier has joined the scene's sniper, detached and keeps its own state.
		Assert.Equal(new[] { sniper, placed }, Alive(a));
		Assert.Null(placed.transform.parent);
		Assert.Equal(WalkIdle, placed.enemyState);
		Type("wait 1.1");
		EnemySoldier first = Alive(a).Last();
		Assert.Equal(new Vector3(0, 0, 40), first.transform.position);
		Assert.Equal(StandIdle, first.enemyState);
		// A full spawn interval at the max, then a kill makes room for the budget's last one.
		Type("wait 3");
		Assert.Equal(3, Alive(a).Length);
		first.Hit(1000);
		Type("wait 3.1");
		Assert.Equal(3, Alive(a).Length);
		Alive(a).Last().Hit(1000);
		Type("wait 3.1");
		Assert.Equal(new[] { sniper, placed }, Alive(a));
	}

	[Fact] public void KillsAreRemovedLaterCountedAndOpenTheNextStage () {
		Mission("KILL_ZONE");
		EnemySoldier[] p = { Place(Area("Area0")), Place(Area("Area0")) }, q = { Place(Area("Area1")), Place(Area("Area1")) };
		Play();
		p[0].Hit(1000);
		Type("wait 0.1");
		// Area0's limit was 2: its second kill opens Area1 and the next stage.
		Assert.False(Active("Area1"));
		p[1].Hit(1000);
		Type("wait 0.1");
		Assert.True(Active("Area1"));
		Assert.Equal(1, Find<GameMessageHandler>("Player").levelSubIndex);
		Type("wait 4.7");
		Assert.True(p[0]);
		Type("wait 0.3");
		Assert.False(p[0]);
		q[0].Hit(1000);
		q[1].Hit(1000);
		Type("wait 0.1");
		Assert.Equal(GameConstants.MISSION_STATUS_ENUM.Successfull, GameConstants.MISSION_STATUS);
	}

	[Fact] public void SoldierStandsWalksHoldsWhilePausedAndOnAlertFiresAtThePlayer () {
		Mission("KILL_ZONE");
		Play();
		EnemySoldier s = Alive(Area("Area0")).Last();
		EnemyFireManager fire = s.GetComponent<EnemyFireManager>();
		Transform t = s.transform;
		s.Idle(1);
		Vector3 at = t.position;
		Type("wait 0.9");
		Assert.Equal(StandIdle, s.enemyState);
		Assert.Equal(at, t.position);
		// Then its preset's next normal state: a walk from spot to spot (x -3, then toward 3).
		Type("wait 1.64");
		Assert.Equal(WalkIdle, s.enemyState);
		Assert.Equal(-3, t.position.x, 3);
		Type("wait 0.5");
		at = t.position;
		Assert.InRange(at.x, -2.2f, -1.8f);
		GameConstants.isGamePaused = true;
		Type("wait 0.5");
		Assert.Equal(at, t.position);
		Assert.True(fire.fireTimer.isPaused);
		GameConstants.isGamePaused = false;
		// Alerted, it runs to the area's firing spot, the sniper's high ground (-12, 6, 50), and faces the player.
		s.Alert();
		Type("wait 3");
		Assert.False(fire.fireTimer.isPaused);
		Assert.Equal(RunAndFire, s.enemyState);
		Assert.Equal(new Vector3(-12, 6, 50), t.position);
		Assert.True(Vector3.Angle(t.forward, -t.position) < 1);
		Assert.True(fire.fireStartTimer.isStarted);
		Assert.True(s.animation.IsPlaying("shoot"));
		s.Stop();
		Assert.False(fire.fireStartTimer.isStarted || fire.muzzleFlash.activeSelf);
	}

	// The sniper's hits: MissionEndTests, by play.
	[Fact] public void SoldiersShootThePlayer () {
		Mission("SUPPORT_ZONE");
		Transform prefab = Area("Area1").prefab_soldier;
		prefab.GetComponent<EnemySoldier>().health = 50;
		prefab.GetComponent<EnemyFireManager>().fireStartTimerDelay = 0.5f;
		EnemySoldier placed = Place(Area("Area1"));
		Play();
		Assert.Equal(RegionSelectionScript.Support_enemyHealth, placed.health);
		placed.Hit(1000);
		Type("wait 0.6");
		EnemySoldier s = Alive(Area("Area1"))[0];
		Assert.Equal(RegionSelectionScript.Support_enemyHealth, s.health);
		// 4 s a frame at a time: shots (its muzzle light) and the player's losses.
		FPSPlayer player = Find<FPSPlayer>("Player");
		Light light = s.GetComponent<EnemyFireManager>().muzzleLight.GetComponent<Light>();
		List<float> hits = new List<float>();
		int shots = 0;
		for (int i = 0; i < 200; i++) {
			float health = player.health;
			Type("wait 0.02");
			shots += light.enabled ? 1 : 0;
			if (player.health < health)
				hits.Add(health - player.health);
		}
		Assert.All(hits, d => Assert.Equal(2, d));
		Assert.Equal(player.health / 100, GameObject.Find("HealthFill").transform.localScale.x, 4);
		Assert.InRange(hits.Count, 1, shots / 3);
	}

	[Fact] public void HitKillsAtZeroHealthIntoItsRagdoll () {
		StartMission();
		EnemySoldier s = Alive(Area("Area0"))[0];
		Rigidbody[] parts = s.GetComponentsInChildren<Rigidbody>();
		s.Walk();
		s.Hit(60);
		Assert.False(s.isDestroyed);
		Assert.True(parts.All(r => r.isKinematic));
		s.Hit(40);
		Assert.True(s.isDestroyed);
		Assert.True(parts.All(r => !r.isKinematic));
		Vector3 at = s.transform.position;
		Type("wait 0.5");
		Assert.Equal(at, s.transform.position);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void EscapeIsRemovedAndFailsTheMissionWhenEnabled (bool enabled) {
		Mission("SUPPORT_ZONE");
		Area a = Area("Area1");
		a.isEscapeGameOverEnabled = enabled;
		a.prefab_soldier.GetComponent<StatePreset>().State = new[] { RunOut };
		Play();
		EnemySoldier s = Alive(a)[0];
		// 20 to its runout spot at 6 a second.
		Type("wait 2.7");
		Assert.True(s);
		Assert.Equal(RunOut, s.enemyState);
		Type("wait 0.3");
		Assert.False(s);
		Assert.Equal(enabled ? GameConstants.MISSION_STATUS_ENUM.Failed : GameConstants.MISSION_STATUS_ENUM.Playing, GameConstants.MISSION_STATUS);
	}

	[Fact] public void MissionEndStopsAreasAndTheirSoldiers () {
		StartMission();
		Area a = Area("Area0");
		EnemySoldier s = Alive(a)[0];
		a.HideEnemies();
		Assert.False(s.gameObject.activeSelf);
		a.ShowEnemies();
		Assert.True(s.gameObject.activeSelf);
		s.Alert();
		Type("wait 0.1");
		Timer timer = s.GetComponent<EnemyFireManager>().fireStartTimer;
		Assert.True(timer.isStarted);
		Find<FPSPlayer>("Player").ApplyDamage(100);
		Type("wait 1.1");
		Assert.True(a.isStopped());
		Assert.False(timer.isStarted);
	}
}
