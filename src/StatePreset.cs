/*
 * Holds two state sequences for the EnemySoldier on this object: a combat list (State with
 * StateTime) and a normal list (NormalState with NormalStateTime), each with its own cursor. Each
 * GetNext call returns the entry at its cursor and advances the cursor. The matching time getter
 * returns the duration of that same entry, so call it after GetNext.
 */
using System;
using UnityEngine;

[Serializable]
public class StatePreset : MonoBehaviour
{
	public EnemySoldier.EnemyState[] State = { EnemySoldier.EnemyState.RunAndFire };
	public EnemySoldier.EnemyState[] NormalState = { EnemySoldier.EnemyState.StandIdle };

	public float[] NormalStateTime = {5f};

	private int normalIndex = 0;
	private int normalTimeIndex = 0;

	public bool normalStateLooping = true;

	public float xx;
	public float yy;

	public float[] StateTime;

	void Awake()
	{
		for(int i = 0; i < State.Length; i++)
		{
			// Any RunOut entry anywhere in the combat list marks the soldier as escapable.
			if(State[i] == EnemySoldier.EnemyState.RunOut)
			{
				transform.GetComponent<EnemySoldier>().isEscapableEnemy = true;
			}
		}
	}

	void Start()
	{
		if (StateTime.Length < State.Length)
		{
			Debug.LogError(transform.name + "-StatePreset.cs {StateTime.Length < State.Length}  ");
		}
	}
	
	private int index = 0;
	
	private int timeIndex = 0;

	public bool looping;
	
	public EnemySoldier.EnemyState GetNextState()
	{
		EnemySoldier.EnemyState nextState = State[index];

		timeIndex = index;

		index++;
		
		// Without looping the cursor stays on the last entry, so with three states the calls
		// return entries 0, 1, 2, 2, 2.
		if (!looping)
			index = Mathf.Clamp(index, 0, State.Length - 1);

		else if (index >= State.Length)
		{
			index = 0;
		}
		return nextState;
	}

	public float GetStateTime()
	{
		return StateTime[timeIndex];
	}

	public EnemySoldier.EnemyState GetNextNormalState()
	{
		EnemySoldier.EnemyState nextState = NormalState[normalIndex];
		
		normalTimeIndex = normalIndex;
		
		normalIndex++;
		
		if (!normalStateLooping)
			normalIndex = Mathf.Clamp(normalIndex, 0, NormalState.Length - 1);
		
		else if (normalIndex >= NormalState.Length)
		{
			normalIndex = 0;
		}
		return nextState;
	}

	public float GetNormalStateTime()
	{
		return NormalStateTime[normalTimeIndex];
	}
}
