/*
 * Maps a board name to its id by index; an unknown name gives string.Empty.
 */
using UnityEngine;

public class GooglePlay_Leaderboards : MonoBehaviour
{
	public string[] Names;
	public string[] Ids;
	
	public string ReturnGP_Id(string Name)
	{
		int Index = System.Array.IndexOf(Names, Name);
		
		if(Index < 0)
		{
			return string.Empty;
		}
		
		return Ids[Index];
	}
}
