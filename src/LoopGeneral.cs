using UnityEngine;

/// <summary>
/// Stays across scenes on GeneralLoop; holds the last scene that ended and the per-level tables,
/// indexed by level number with index 0 for levels above 1000.
/// </summary>
public class LoopGeneral : MonoBehaviour
{
	public int PreviousScene = -1;
	public int[] AdOnWinPerCentageChange;
	public string[] LevelDescription1;
	public string[] LevelDescription2;
	
	void Start()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	public string Return_LevelDescription()
	{
		int Level = int.Parse(Application.loadedLevelName);
		
		if(Level > 1000)
		{
			Level = 0;
		}
		
		return LevelDescription1[Level] + "|" + LevelDescription2[Level];
	}
}
