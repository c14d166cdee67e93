// Stand-in for the game-service plugin (its singleton, connection, manager and leaderboard types): keeps the posted state, reaches no service.
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T Instance;

	public static T instance
	{
		get
		{
			if(!Instance)
			{
				GameObject Holder = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(Holder);
				Instance = Holder.AddComponent<T>();
			}
			return Instance;
		}
	}
}

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public enum GPBoardTimeSpan { ALL_TIME }

public enum GPCollectionType { GLOBAL }

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static GPConnectionState state;

	public void connect()
	{
		state = GPConnectionState.STATE_CONNECTED;
	}

	public void disconnect()
	{
		state = GPConnectionState.STATE_DISCONNECTED;
	}
}

public class GPScore
{
	public long score;
}

public class GPLeaderBoard
{
	internal GPScore PlayerScore = new GPScore();

	public GPScore GetCurrentPlayerScore(GPBoardTimeSpan span, GPCollectionType collection)
	{
		// Span and collection are ignored here, giving one score per board, whereas the plugin
		// keeps a score for each time span and collection.
		return PlayerScore;
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	Dictionary<string, GPLeaderBoard> LeaderBoards = new Dictionary<string, GPLeaderBoard>();
	public HashSet<string> UnlockedAchievements = new HashSet<string>();

	public void submitScoreById(string leaderboardId, long score)
	{
		if(!LeaderBoards.ContainsKey(leaderboardId))
		{
			LeaderBoards[leaderboardId] = new GPLeaderBoard();
		}
		LeaderBoards[leaderboardId].PlayerScore.score = score;
	}

	public GPLeaderBoard GetLeaderBoard(string leaderboardId)
	{
		GPLeaderBoard LeaderBoard;
		LeaderBoards.TryGetValue(leaderboardId, out LeaderBoard);
		return LeaderBoard;
	}

	public void UnlockAchievementById(string achievementId)
	{
		UnlockedAchievements.Add(achievementId);
	}
}
