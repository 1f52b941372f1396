/*
 * Holds the parsed stage list, copies saved completion flags onto it, and finds stages by name or
 * finds the first one not yet completed. InitializeStages must run after the list is filled and
 * needs StageProgress to exist in player data. StageData is one stage row with its mission and
 * zombie IDs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class StageDatasManager
{
    public List<StageData> StageList
    {
        get;
        set;
    }
    
    public StageData GetCurrentStage ()
    {
        // Returns the first incomplete stage in list order, or null when all are completed or the
        // list is empty.
        return StageList.Where (x => !x.IsCompleted).FirstOrDefault ();
		}

    
    public StageData GetStageByName(string stageName)
    {
        // Returns the first match when names repeat, and null when none match.
        return StageList.Where(x => x.Name == stageName).FirstOrDefault();
    }

	public void InitializeStages () {
		SetCompleted();
	}


	void SetCompleted () {
		StageProgress stageProgress = PlayerPrefsManager.Instance.PlayerData.StageProgress;
		foreach(StageData stageData in StageList) {
			// Stages with no saved entry keep whatever IsCompleted the parser set.
			if(stageProgress.Progress.ContainsKey(stageData.Name)) {
				StageProgressData spData = stageProgress.Progress[stageData.Name];
				stageData.IsCompleted = spData.IsCompleted;
			}
		}
	}
}

public class StageData
{
    public string Name
    {
        get;
        set;
    }
    
    public string StageType
    {
        get;
        set;
    }

	public bool IsCompleted {
		get;
		set;
	}

    public WeatherType Weather
    {
        get;
        set;
    }
    
	public int ZombiesCount
	{
		get;
		set;
	}
    
    public int StageLength
    {
        get;
        set;
    }
    
    public float TimeLimit
    {
        get;
        set;
    }
    
    public int MissionLocation
    {
        get;
        set;
    }
    
    public List<string> MissionList
    {
        get;
        set;
    }
    
    public List<string> ZombieList
    {
        get;
        set;
    }

	public Dictionary<string, ZombieStats> Zombies {
		get;
		set;
	}
	public Dictionary<string, MissionsData> Missions {
		get;
		set;
	}

	public List<MissionsData> GetStageMissionList () {
		List<MissionsData> missions = new List<MissionsData>();
		foreach (KeyValuePair<string, MissionsData> kvp in Missions) {
			missions.Add(kvp.Value);
		}
		return missions;
	}
}
