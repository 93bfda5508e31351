/*
 * Runs one zone's enemy soldiers. Start optionally loads a spawn budget, then InitializeArea
 * builds five spot lists from Spots, registers and starts the soldiers already under Enemies, and
 * starts a cloned Timer. Each Update may spawn a soldier from prefab_soldier when the timer fires
 * and the area is under its cap, then removes soldiers flagged as destroyed. It counts
 * totalEnemyKillLimit down and asks GameLevelManager to enable the next area on the last kill.
 * Stop halts the timer and every live tracked soldier and drops them from the list.
 */
using UnityEngine;
using System.Collections;

public class Area : MonoBehaviour 
{
	
	public EnemyLimit				enemyLimitType = EnemyLimit.InfiniteEnemies ;
	public int						areaIndex;
	public int						totalEnemyKillLimit;
	/// <summary>
	/// Spawn budget, used only in LimitToTotalKillTarget mode, where Start copies
	/// totalEnemyKillLimit into it.
	/// </summary>
	private int			 			enemyCreationCount = 0;
	public bool						isEscapeGameOverEnabled = true;   //whether to consider enemy escape as game over
	
	public Transform 				Spots;
	public Transform				Enemies;
	public Transform[]				enemyCreationSpots;
	public Transform[]		 		enemyWalkingSpots;
	public Transform[]		 		enemyFiringSpots;
	public Transform[]		 		enemyHidingSpots;
	public Transform[]		 		enemyRunoutSpots;
	private Timer					enemySoldierCreationTimer;
	/// <summary>
	/// Preplaced soldiers count toward this cap too, because they share totalSoldiers with spawned
	/// ones.
	/// </summary>
	public int  					MaxSoldierPerArea = 2;
	
	
	public Transform				prefab_soldier;
	
	public int						MaxSoldiersFiringAtOnce;
	public int						MaxSoldiersFiringCount;
	
	public float					EnemySoldierCreationStartTimeDelay;
	public float					MinEnemyCreationTimeDelay;
	public float					MaxEnemyCreationTimeDelay;
	public int						firingSoldiersCount;
	
	public bool						areaIsOnAlert;
	public bool						canEnemyHide = true;
	public bool						detachEnemyFromParent = true;
	
	public NavigationSytem			selectedNavigationSystem;
	public Transform				ParentObject;
	
	public EnemySoldier.EnemyState					enemyDefaultState = EnemySoldier.EnemyState.WalkIdle;
	
	private ArrayList 				totalSoldiers;
	private GameLevelManager		gameManager ;
	private GamePlay				GamePlayComponent;
	public bool						stopped = false;
	
	public GameObject[]			 	EnvironmentObjects;
	
	//ENUMS
	public  enum NavigationSytem
	{
		NavigationMesh,
		HoMove,
		ITween
	}
	
	public enum EnemyLimit
	{
		LimitToTotalKillTarget,
		InfiniteEnemies
	}

	void Awake()
	{
		if(ParentObject)
		{
		}
	}
	public bool isStopped()
	{
		return stopped;
	}
	
	void Start () 
	{
		if(enemyLimitType == EnemyLimit.LimitToTotalKillTarget)
		{
			// Example: a limit of 5 allows five spawns from Update; preplaced soldiers do not use
			// up this budget.
			enemyCreationCount = totalEnemyKillLimit;
		}
		
		InitializeArea ();
	}
	
	void InitializeArea()
	{
		GamePlayComponent = GameObject.FindGameObjectWithTag("Player").GetComponent<GamePlay>();
		// Child order under Spots decides each list: creation, walking, firing, hiding, then
		// runout, so Spots needs at least five children.
		FillSpots (ref enemyCreationSpots, Spots.GetChild (0));
		FillSpots (ref enemyWalkingSpots, Spots.GetChild (1));
		FillSpots (ref enemyFiringSpots, Spots.GetChild (2));
		FillSpots (ref enemyHidingSpots, Spots.GetChild (3));
		FillSpots (ref enemyRunoutSpots, Spots.GetChild (4));
		
		if(EnvironmentObjects != null)
		{
			for(int i = 0; i < EnvironmentObjects.Length; i++)
			{
				EnvironmentObjects[i].SetActive(true);
			}
		}
		
		totalSoldiers = new ArrayList ();
		// The first spawn waits EnemySoldierCreationStartTimeDelay; Update re-rolls every later
		// interval.
		enemySoldierCreationTimer = CreateTimer (EnemySoldierCreationStartTimeDelay);
		enemySoldierCreationTimer.StartTimer ();
		enemySoldierCreationTimer.transform.name = "enemySoldierCreationTimer (Clone)";
		gameManager = GameObject.Find("Game").GetComponent<GameLevelManager>();
		for(int i = 0; i < Enemies.childCount; i++)
		{
			totalSoldiers.Add(Enemies.GetChild(i).gameObject);
			EnemySoldier e = Enemies.GetChild(i).GetComponent<EnemySoldier>();
			e.SetArea(this);
			if(GameConstants.SELECTED_MISSION_TYPE == GameConstants.MISSION_TYPE.SUPPORT_ZONE)
			{
				e.SetHealth(RegionSelectionScript.Support_enemyHealth);
			}
		}
		
		for(int i = 0; i < totalSoldiers.Count; i++)
		{
			GameObject s = ((GameObject)totalSoldiers[i]);
			
			if(detachEnemyFromParent)
				s.transform.parent = null;
			else
			{
				if(s.transform.parent != Enemies)
				s.transform.parent = Enemies;
			}

			// A soldier is alerted if its own flag is set or the whole area is on alert.
			if(s.GetComponent<EnemySoldier>().isAlerted || areaIsOnAlert)
			{
				s.GetComponent<EnemySoldier>().Alert();
			}

			// Preplaced soldiers start from their own enemyState, while spawned ones use
			// enemyDefaultState; states other than these two get no start call.
			switch(s.GetComponent<EnemySoldier>().enemyState)
			{
			case EnemySoldier.EnemyState.WalkIdle :  s.GetComponent<EnemySoldier>().Walk();
				break;
			case EnemySoldier.EnemyState.StandIdle : s.GetComponent<EnemySoldier>().Idle(0);
				break;
			}
		}
		
		for(int i = 0; i < Enemies.childCount; i++)
		{
			if(detachEnemyFromParent)
				(Enemies.GetChild(i)).gameObject.SetActive(false);
		}
	}
	
	public void HideEnemies()
	{
		for(int i = 0; i < totalSoldiers.Count; i++)
		{	
			GameObject go = ((GameObject)totalSoldiers[i]);
			go.SetActive(false);
		}

	}
	
	public void ShowEnemies()
	{
		for(int i = 0; i < totalSoldiers.Count; i++)
		{
			GameObject go = ((GameObject)totalSoldiers[i]);
			go.SetActive(true);
		}
	}
	
	
	void FillSpots(ref Transform[] pathsArray, Transform targetParent)
	{
		int childCount = targetParent.childCount;
		pathsArray = new Transform[childCount];
		for(int i = 0; i < childCount; i++)
		{
			pathsArray[i] = targetParent.GetChild(i);
		}
	}
	
	public void EnemyEscapeCallback ()
	{
		if(isEscapeGameOverEnabled)
					transform.root.GetComponent<GameLevelManager>().EnemyEscapeCallback();
	}
	// Update is called once per frame
	void Update () 
	{		
		// Neither spawning nor removing destroyed soldiers runs before the game starts, while it
		// is paused or over, or after the mission has succeeded.
		if(GameConstants.isGameOver || GameConstants.isGamePaused || GameConstants.MISSION_STATUS == GameConstants.MISSION_STATUS_ENUM.Successfull || !GameConstants.isGameStarted )
		return ;
		
		
		// Toggle is called every frame, because it comes first in the condition; the cap is
		// checked only after it.
		if(enemySoldierCreationTimer.Toggle() && totalSoldiers.Count < MaxSoldierPerArea)
		{
			if(enemyLimitType == EnemyLimit.LimitToTotalKillTarget)
			{
				// With the budget spent this return also ends the frame early, so the removal loop
				// below does not run that frame.
				if(enemyCreationCount <= 0)
				{
					return;
				}else{
					enemyCreationCount--;
				}
			}
			
			
			// The next interval is picked between the min and max delays; for floats, both ends
			// can be chosen.
			enemySoldierCreationTimer.SetTimeDuration(Random.Range(MinEnemyCreationTimeDelay, MaxEnemyCreationTimeDelay));
			
			// The int Random.Range excludes its upper bound, so any spot index it gives is valid;
			// enemyCreationSpots must not be empty.
			GameObject go_soldier = (GameObject)Instantiate(prefab_soldier.gameObject, enemyCreationSpots[Random.Range(0, enemyCreationSpots.Length)].position, Quaternion.identity);	
			if(go_soldier.transform.parent != Enemies && !detachEnemyFromParent)
			{
				go_soldier.transform.parent = Enemies;
			}
			go_soldier.SetActive(true);
			go_soldier.GetComponent<EnemySoldier>().SetArea(this);
			totalSoldiers.Add(go_soldier);
			
			EnemySoldier enemySoldier = go_soldier.GetComponent<EnemySoldier>();
			
			if(GameConstants.SELECTED_MISSION_TYPE == GameConstants.MISSION_TYPE.SUPPORT_ZONE)
			{
				enemySoldier.SetHealth(RegionSelectionScript.Support_enemyHealth);
			}
			
			if(enemySoldier.isAlerted || areaIsOnAlert)
			{
				enemySoldier.Alert();
			}
			
			switch(enemyDefaultState)
			{
			case EnemySoldier.EnemyState.WalkIdle :  enemySoldier.Walk();
				break;
			case EnemySoldier.EnemyState.StandIdle : enemySoldier.Idle(0);
				break;

			}

		}
		
		
		// Removing inside this forward loop shifts the next entry into index i, so that soldier is
		// checked on the next frame.
		for(int i = 0; i < totalSoldiers.Count; i++)
		{
			GameObject s = ((GameObject)totalSoldiers[i]);
			
			if(s.GetComponent<EnemySoldier>().isDestroyed)
			{
				totalSoldiers.Remove(s);
				// The five-second delay leaves the body in the scene after the soldier is removed
				// from the list.
				Destroy(s,5);
				// Example: with a limit of 3, the first two kills lower it to 1 and the third
				// enables the next area; a limit of 1 or less does so on every kill.
				if(totalEnemyKillLimit > 1)
				{
					totalEnemyKillLimit--;
				}
				else
				{
					gameManager.EnableNextArea(false);
					gameManager.gameMessageHandler.ShowNextMessage();
				}
				
				GamePlayComponent.EnemyOnDestroyCallback();
			}
			else if(s.GetComponent<EnemySoldier>().isDestroyEmmediately)
			{
				totalSoldiers.Remove(s);
				Destroy(s);
				
				GamePlayComponent.EnemyOnDestroyCallback();
				
				if(totalEnemyKillLimit > 1)
				{
					totalEnemyKillLimit--;
				}
				else
				{
					gameManager.gameMessageHandler.ShowNextMessage();
					gameManager.EnableNextArea(false);
				}
			}
		}
	}
	
	public void Stop()
	{
		enemySoldierCreationTimer.Stop();
		stopped = true;
		// Iterating backward keeps Remove from shifting entries that have not been visited yet.
		for(int i = totalSoldiers.Count - 1; i >= 0; i--)
		{	
			GameObject s = ((GameObject)totalSoldiers[i]);
			if(s)
			{
				totalSoldiers.Remove(s);
				s.GetComponent<EnemySoldier>().Stop();
				// Soldiers that are not destroyed are stopped and dropped from the list but stay
				// in the scene.
				if(s.GetComponent<EnemySoldier>().isDestroyed)
				{
					Destroy(s,5);
				}
			}
		}
	}
	
	Timer CreateTimer(float delay_)
	{
		// The object tagged Timer is the template that is cloned for each new timer.
		GameObject prefab_timer = GameObject.FindGameObjectWithTag("Timer");
		
		GameObject newTimer = (GameObject) Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
		// Untagging the clone keeps later lookups by the Timer tag returning the template
		// rather than a clone.
		newTimer.tag = "Untagged";
		Timer comp = (Timer) newTimer.GetComponent("Timer");
		comp.SetTimeDuration(delay_);
		
		return comp;
	}
}
