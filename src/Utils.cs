using UnityEngine;

public static class Utils {

    private const string _LEVELDATA_PATH = "Levels/";
    private const string _LEVELDATA_ASSET_NAME = "LevelsDataInfo";

    private const string _MISSIONSET_PATH = "Missions/";
    private const string _MISSIONSET_NAME = "Missions_set_";
    #region Public Methods public 

    /// <summary>
    /// Loads "Levels/LevelsDataInfo" from a Resources folder. A missing asset gives null, and an
    /// asset of another type makes the cast throw.
    /// </summary>
    public static LevelsData GetLevelData()
    {
        object obj = Resources.Load(_LEVELDATA_PATH + _LEVELDATA_ASSET_NAME);
        LevelsData data = (LevelsData) obj;

        return data;
    }

    public static MissionSet GetMissionsSet(int missionSetId)
    {
        // The id is appended to the name: 2 loads "Missions/Missions_set_2".
        object obj = Resources.Load(_MISSIONSET_PATH+_MISSIONSET_NAME+missionSetId);
        MissionSet data = (MissionSet)obj;

        return data;

    }

    #endregion

    #region private

    #endregion

}
