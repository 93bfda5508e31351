/*
 * Holds one mission's step values; GetLevelValue gives -1 when unset and throws on a bad index.
 */
using UnityEngine;

public class MissionLevels {

    public int[] levelValues;

    public int[] GetValues()
    {
        return levelValues;
    }
    public int GetLevelValue(int index)
    {
        if (levelValues != null)
        {
            return levelValues[index];
        }
        return -1;
    }
}
