// Stand-in for the leaderboard and achievement service: calls are printed, scores and unlocked
// achievements are kept for the run.
using System.Collections.Generic;
using UnityEngine;

public static class AdMobLeaderBoard
{
	public const string LEADERBOARD_ID = "leaderboard_map";
}

public static class OnlineManager
{
	public static readonly Dictionary<string, int> scores = new Dictionary<string, int>();
	public static readonly List<string> achievements = new List<string>();

	public static void RankShow(string leaderboardId) { Player.Print("leaderboard shown: " + leaderboardId); }

	public static void RankSubmitScore(string leaderboardId, int score)
	{
		scores[leaderboardId] = score;
		Player.Print("score submitted: " + leaderboardId + " " + score);
	}

	public static void UnlockAchievement(string achievementId)
	{
		if (!achievements.Contains(achievementId)) achievements.Add(achievementId);
		Player.Print("achievement unlocked: " + achievementId);
	}
}
