/*
 * Holds per-level mission data indexed by GameConstants.LEVEL_NO. Awake builds fifteen objective
 * texts. Start collects the level start points, one per child transform in order, and builds the
 * step sequences of fifteen missions. Start shows the child for the current level and NextLevel
 * hides it again. GetObjectiveTitle and GetMissionValues read the current level's entries, so
 * LEVEL_NO must be below 15 and below the child count.
 */
using UnityEngine;
using System.Collections;

public class Objectives : MonoBehaviour
{
    public GameObject[] PickPoints;
    private MissionLevels[] missionArray;
    public ArrayList levelsArray;
    private ArrayList objectiveTitles;

    // Use this for initialization
    void Awake()
    {
        // Built in Awake so the texts exist before any other component's Start asks for them.
        objectiveTitles = new ArrayList();

        objectiveTitles.Add("Drive the vehicle to a certain destination.");
        objectiveTitles.Add("Pick up the passenger and drop the passenger to its \ndestination.");
        objectiveTitles.Add("Pick up the passenger refuel the taxi and drop\n\n the passenger to its destination.");
        objectiveTitles.Add("Pick up the passenger \n\ntake the passenger to the shopping mall.");
        objectiveTitles.Add("Pick up the passenger, refuel the vehicle,\n\n drive passenger to shopping mall.");
        objectiveTitles.Add("Pick up the passenger and drop the passenger to the\n\n shopping mall, re fuel the taxi.");
        objectiveTitles.Add("Pick up the passenger from the shopping mall,\n\n re fuel the vehicle and drop the passenger\n\nto its destination.");
        objectiveTitles.Add("Pick up the passenger take the passenger to the shopping mall,\n\n re fuel the vehicle and drop the passenger to its destination.");
        objectiveTitles.Add("Pick up the passenger and drop the passenger\nto its destination,\n\n re fuel the taxi and pick the second passenger from\n shopping mall and drop the passenger to its destination.");
        objectiveTitles.Add("Re fuel the taxi, pick the passenger and then drop \n\nthe passenger to its destination.");
        objectiveTitles.Add("Drive to the workshop for maintenance and then \n\npick the passenger and drop the passenger\nto its destination.");
        objectiveTitles.Add("Repair the taxi from workshop, re fuel the taxi,\n\npick the passenger and drop the passenger\nto its destination.");
        objectiveTitles.Add("Pick up the passenger and drop the passenger\nto the hospital.\n\nPick second passenger and take the passenger \nto the shopping mall.");
        objectiveTitles.Add("Pick up the passenger, re fuel the taxi and take \n the passenger to the shopping mall.\n\nTake the taxi to the workshop and then re fuel the \nvehicle.");
        objectiveTitles.Add("Pick up the passenger and drop the passenger to its \ndestination,\n\nre fuel the taxi and pick the second passenger and drop this \npassenger to the shopping mall, \n\npick up the third passenger drop this passenger\n to the hospital.");
    }

    void Start ()
    {
        levelsArray = new ArrayList();
        //This will have all the different game objects start points(i.e location from where you pickup the passengers)
        int count = transform.childCount;
        // Child i becomes the start point of level i, so the order of the children in the
        // hierarchy decides which level uses which point.
        for (int i=0;i<count;i++)
        {
            Transform childTransform = transform.GetChild(i);
            levelsArray.Add(childTransform);
        }

        // A new array holds only nulls, so each slot gets its own MissionLevels before values are
        // assigned.
        missionArray = new MissionLevels[15];//missionArray[0] will always be tutorial level

        for (int i = 0; i < missionArray.Length; i++)
            missionArray[i] = new MissionLevels();
       //we add levels here
       try
       {
        // Each array is the ordered step sequence that GetMissionValues returns for that level.
        // Mission 14, for example, has seven steps.
        missionArray[0].levelValues=new int[]{1};
        missionArray[1].levelValues=new int[]{1,2};
        missionArray[2].levelValues=new int[]{1,3,2};
        missionArray[3].levelValues = new int[] { 1, 5 };
        missionArray[4].levelValues=new int[]{1,3,5};
        missionArray[5].levelValues=new int[]{1,5,3};
        missionArray[6].levelValues=new int[]{1,3,2};
        missionArray[7].levelValues=new int[]{3,1,2};
        missionArray[8].levelValues=new int[]{1,2,3,1,2};
        missionArray[9].levelValues=new int[]{3,1,2};
        missionArray[10].levelValues=new int[]{4,1,2};
        missionArray[11].levelValues=new int[]{4,3,1,2};
        missionArray[12].levelValues = new int[] { 1,6,1, 5 };
        missionArray[13].levelValues=new int[]{1,3,5,4,3};
        missionArray[14].levelValues=new int[] {1,2,3,1,5,1,6};
              
     }
       catch(System.Exception e)
       {
           // A failure here is only logged. Start then goes on and activates the level start
           // point.
           Debug.Log(e.Message);
       }

        // The cast and index throw if LEVEL_NO is not below the number of children.
        Transform start = (Transform)levelsArray[GameConstants.LEVEL_NO];
        start.gameObject.SetActive(true);//set this start object active
    }

    /// <summary>
    /// Only hides the current start point; LEVEL_NO is not changed here.
    /// </summary>
    public void NextLevel()
    {
        ((Transform)levelsArray[GameConstants.LEVEL_NO]).gameObject.SetActive(false);
    }

    public string GetObjectiveTitle()
    {
        // The "as" cast gives null instead of throwing if the entry is not a string.
        return objectiveTitles[GameConstants.LEVEL_NO] as string;
    }

    public int[] GetMissionValues()
    {
        return missionArray[GameConstants.LEVEL_NO].GetValues();
    }

}
