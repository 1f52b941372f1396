/*
 * Holds rank thresholds and answers level, rank-name and next or previous target-point questions
 * for a score. Every lookup walks Ranks in list order, so the results match the thresholds only
 * when the list is sorted ascending by PointsRequired.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class RankData
{
	
	public RankData ()
	{
		
	}
	
	public string RankName { get; set; }
	
	public int PointsRequired { get; set; }
}

public class Rankings
{
	public Rankings ()
	{
		
	}
	
	public List<RankData> Ranks { get; set; }
	
	/// <summary>
	/// The level counts every threshold the score reaches, and the name is the last one reached.
	/// With thresholds 0, 100 and 250 and a score of 120, the level is 2 and the name is the second
	/// rank's. The title and level are also pushed to OnScreenManager.
	/// </summary>
	public string GetPlayerRank (int score, bool withLevel = false)
	{
		string playerRank = string.Empty;
		int rank = 0;
		foreach (RankData rData in Ranks) {
			if (score >= rData.PointsRequired) {
				rank++;
				playerRank = rData.RankName;
			}
		}
		//sets text
		OnScreenManager.instance.SetTitle (playerRank.ToUpper());
		OnScreenManager.instance.SetLevel ("Lvl:"+rank.ToString());
		return "Lvl. " + rank + " " + playerRank.ToUpper ();
	}
	
	public int GetTargetPoint (int score)
	{
		int targetPoint = 0;
		foreach (RankData rData in Ranks) {
			// Returns the first threshold strictly above the score, or 0 once the score has
			// reached the last one.
			if (score < rData.PointsRequired) {
				targetPoint = rData.PointsRequired;
				break;
			}
			
		}
		
		return targetPoint;
	}
	
	public int GetPreviousTargetPoint (int score)
	{
		int targetPoint = 0;
		foreach (RankData rData in Ranks) {
			// Uses a strict comparison, so a score exactly on a threshold returns the threshold
			// before it.
			if (score > rData.PointsRequired) {
				targetPoint = rData.PointsRequired;
			}
			
		}
		
		return targetPoint;
	}
	
	public string GetNextRank (int score)
	{
		string nRank = string.Empty;
		
		foreach (RankData rData in Ranks) {
			if (score < rData.PointsRequired) {
				nRank = rData.RankName;
				break;
			}
			
		}
		return nRank.ToUpper ();
	}
	
	public int GetMaxScore ()
	{
		// Reads the last entry, so an empty Ranks list throws.
		return Ranks [Ranks.Count - 1].PointsRequired;
	}
}
