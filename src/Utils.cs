/*
 * Loads level data and mission sets from Resources by fixed paths.
 */
using UnityEngine;

public static class Utils {

    private const string _LEVELDATA_PATH = "Levels/";
    private const string _LEVELDATA_ASSET_NAME = "LevelsDataInfo";

    private const string _MISSIONSET_PATH = "Missions/";
    private const string _MISSIONSET_NAME = "Missions_set_";
    #region Public Methods

    public static LevelsData GetLevelData()
    {
        return (LevelsData) Resources.Load(_LEVELDATA_PATH + _LEVELDATA_ASSET_NAME);
    }

    public static MissionSet GetMissionsSet(int missionSetId)
    {
        // Mission set 2 loads Missions/Missions_set_2. A missing asset gives null, and an asset of
        // another type makes the cast throw.
        return (MissionSet)Resources.Load(_MISSIONSET_PATH+_MISSIONSET_NAME+missionSetId);

    }

    #endregion

    #region private

    #endregion

}
