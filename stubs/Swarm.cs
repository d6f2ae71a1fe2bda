// Stand-in for the Swarm leaderboard plug-in and its service, not Swarm itself: it prints what it
// is asked to do.
using System;

public static class Swarm
{
	public static void init(int appId, string appAuth)
	{
		Console.WriteLine("Swarm: init " + appId);
	}
}

public static class SwarmLeaderboard
{
	public static void showLeaderboard(int leaderboardId)
	{
		Console.WriteLine("Swarm: show leaderboard " + leaderboardId);
	}

	public static void submitScore(int leaderboardId, float score)
	{
		Console.WriteLine("Swarm: submit score " + score + " to leaderboard " + leaderboardId);
	}
}
