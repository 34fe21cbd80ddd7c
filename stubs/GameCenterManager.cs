// Stands in for the Game Center plugin (GameCenterManager), a sign-in service that can't be had
// here: init signs the local player in, and each board keeps the best score reported to it.
using System.Collections.Generic;
using UnityEngine;

public static class GameCenterManager {

	static readonly Dictionary<string, long> boards = new Dictionary<string, long>();

	public static bool IsPlayerAuthenticated { get; set; }

	public static void init() {
		IsPlayerAuthenticated = true;
	}

	public static void ReportScore(long score, string leaderboardId) {
		boards.TryGetValue(leaderboardId, out var best);
		if(score > best)
			boards[leaderboardId] = score;
		Debug.Log("score " + score + " reported to " + leaderboardId);
	}

	public static void ShowLeaderboard(string leaderboardId) {
		boards.TryGetValue(leaderboardId, out var best);
		Debug.Log("leaderboard " + leaderboardId + ": " + best);
	}
}
