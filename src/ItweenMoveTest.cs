/*
 * Moves this object along an iTween path by a normalized percentage, adding finalSpeed each frame
 * while the mission is running. It can optionally turn to look a little way ahead on the path.
 * Start chooses the path: support-zone missions take the first child path whose area index matches
 * the current level, and journey missions take the path named PathName. Either way, that path's
 * speed becomes the per-frame step and the object is placed at its starting percentage. SetSpeed
 * changes the step later.
 */
using UnityEngine;

public class ItweenMoveTest : MonoBehaviour 
{
	
	 Vector3[] path;
	public Transform PlayerMovementPathObject;
	/// <summary>
	/// This is the position along the path as a fraction, from 0 at the start to 1 at the end.
	/// </summary>
	public float percentage=.5f;
	[HideInInspector]
	public float speed=.00004f;
	public float finalSpeed;
	public bool move;
	public string PathName=string.Empty;
	public bool RestrictAxisY = true;
	public bool isLookAtTarget;
	public Vector3  lookAtRotationAxis = new Vector3(1,1,1);
	
	public Transform SupportMissionPathObject;
	
	// Use this for initialization
	void Start () 
	{
		if(GameConstants.SELECTED_MISSION_TYPE== GameConstants.MISSION_TYPE.SUPPORT_ZONE )
		{
			int noSupportMissionMovementPath= SupportMissionPathObject.childCount, levelNo= GameConstants.LEVEL_NO;
			for(int i=0;i<noSupportMissionMovementPath ;i++ )
			{
				if(SupportMissionPathObject.GetChild(i).GetComponent<iTweenPath>().isAreaIndexFound(levelNo))
				{
					
					SupportMissionPathObject.GetChild(i).gameObject.SetActive(true);
					
					path = iTweenPath.GetPath(SupportMissionPathObject.GetChild(i).GetComponent<iTweenPath>().pathName);
					
					PlayerMovementPathObject =SupportMissionPathObject.GetChild(i);
					
					speed = PlayerMovementPathObject.GetComponent<iTweenPath>().speed;
					
					// The mouse look is reset to the chosen path's rotation, so the view starts
					// aligned with that path.
					transform.GetComponent<FPSPlayer>().MouseLookComponent.ResetRotationAngles(PlayerMovementPathObject.rotation);
					
					break;
				}
			}
		}
		else
		if(GameConstants.SELECTED_MISSION_TYPE== GameConstants.MISSION_TYPE.JOURNEY)
		{
			path = iTweenPath.GetPath(PathName);
			PlayerMovementPathObject =GameObject.Find(PathName).transform;
			
			speed = PlayerMovementPathObject.GetComponent<iTweenPath>().speed;
		}
		
		// finalSpeed is the value actually added each frame. Both Start and SetSpeed keep it equal
		// to speed.
		finalSpeed =speed;
		
		if(RestrictAxisY)
		iTween.PutOnPath(transform.gameObject, path,percentage,iTween.RestrictAxis.Y);
		else
		iTween.PutOnPath(transform.gameObject, path,percentage);
			
	}
	
	
	public float GetPercentage()
	{
		return percentage;	
	}
	
	public void SetSpeed(float speed_)
	{
		speed = speed_;
		finalSpeed = speed;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!move)
		{
			return;
		}
		if(!GameConstants.isGamePaused && !GameConstants.isGameOver && GameConstants.MISSION_STATUS== GameConstants.MISSION_STATUS_ENUM.RUNNING)
		{
		
			// Clamping before placement keeps the object at an end once it reaches it. The step is
			// per frame, not per second: a step of 0.001 from 0.5 takes 500 frames to reach 1.
			percentage= Mathf.Clamp01(percentage);
			
			if(RestrictAxisY)
			   iTween.PutOnPath(transform.gameObject, path,percentage,iTween.RestrictAxis.Y);
			else
				iTween.PutOnPath(transform.gameObject, path,percentage);
			
			percentage+=finalSpeed;
		}
			// The look-ahead point is 0.1 further along the path fraction. It is computed even
			// while the game is paused or over.
			Vector3 lookPos= iTween.PointOnPath(path,percentage+.1f);
			
			if(isLookAtTarget)
			{
				// A zero in lookAtRotationAxis replaces that coordinate with this object's own.
				// This stops the look from turning about that axis; for example, (1,0,1) keeps the
				// gaze level.
				if(lookAtRotationAxis.x==0)
				lookPos=new Vector3(transform.position.x, lookPos.y, lookPos.z);
				
				if(lookAtRotationAxis.y==0)
				lookPos=new Vector3(lookPos.x,transform.position.y, lookPos.z);
				
				if(lookAtRotationAxis.z==0)
				lookPos=new Vector3(lookPos.x,lookPos.y, transform.position.z);
				
			   transform.LookAt(lookPos);
			}
	}
}
