/*
 * The three checks feed one Unlock loop over paired threshold and id arrays. Each id whose
 * threshold is met goes to the plugin's manager, again on every call.
 */
using UnityEngine;

/// <summary>
/// Unlocks each achievement whose threshold the given count reaches; thresholds and ids pair up by index.
/// </summary>
public class GooglePlay_Achievements : MonoBehaviour
{
	public int[] BirdiesThresholds;
	public string[] BirdiesIds;
	public int[] StageThresholds;
	public string[] StageIds;
	public int[] StarsThresholds;
	public string[] StarsIds;
	
	public void Check_Achievement_Birdies(int Birdies)
	{
		Unlock(BirdiesThresholds, BirdiesIds, Birdies);
	}
	
	public void Check_Achievement_Stage(int Stage)
	{
		Unlock(StageThresholds, StageIds, Stage);
	}
	
	public void Check_Achievement_3Stars()
	{
		int Count = 0;
		
		// Counts the levels below HigherLevel whose best is exactly 3 stars: HigherLevel 2 checks
		// only level 1, and a missing value checks nothing.
		for(int Level = 1; Level < PlayerPrefs.GetInt("HigherLevel"); Level++)
		{
			if(PlayerPrefs.GetInt("StarsLevel-" + Level) == 3)
			{
				Count++;
			}
		}
		
		Unlock(StarsThresholds, StarsIds, Count);
	}
	
	void Unlock(int[] Thresholds, string[] Ids, int Count)
	{
		for(int i = 0; i < Thresholds.Length; i++)
		{
			if(Count >= Thresholds[i])
			{
				SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById(Ids[i]);
			}
		}
	}
}
