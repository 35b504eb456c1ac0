// Stand-in for the Google Play Games leaderboards: nothing is sent; it keeps each leaderboard's best score.
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayServiceController : MonoBehaviour
{
	public Dictionary<string, int> highscores = new Dictionary<string, int>();

	public void SubmitHighscore(int score, string leaderboardId)
	{
		int best;
		if (!highscores.TryGetValue(leaderboardId, out best) || score > best)
			highscores[leaderboardId] = score;
	}
}
