/*
 * Holds mission rows as a list and looks them up by position or by a set of IDs. The list is
 * filled by CSV parsing in StageSelectManager, and MissionsData holds one row's fields.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MissionDatasManager
{
    public List<MissionsData> MissionDatas
    {
        get;
        set;
    }

    public MissionsData GetMissionByIndex(int index)
    {
        // Indexes the list directly, so an out-of-range index throws.
        return MissionDatas[index];
    }

	public List<MissionsData> GetAllMissionsByStage ( List<string> missionIDs) {
		// Result keeps list order, not missionIDs order; unknown IDs are skipped and every row
		// sharing an ID is returned.
		return MissionDatas.Where (x => missionIDs.Contains (x.ID)).ToList ();
	}
}

public class MissionsData
{
    public string ID
    {
        get;
        set;
    }
    
    public string Category
    {
        get;
        set;
    }
    
    public List<string> Description
    {
        get;
        set;
    }    
    
    public string MissionType
    {
        get;
        set;
    }
    
    public int RequiredKills
    {
        get;
        set;
    }
    
    public int MissionLocation
    {
        get;
        set;
    }
    
    public float TimeLimit
    {
        get;
        set;
    }
    
    public float Reward
    {
        get;
        set;
    }
    
    public CurrencyType RewardType
    {
        get;
        set;
    }
    

}
