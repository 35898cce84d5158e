// Stand-in for the Play Games sign-in service (GooglePlayGames): it shows no board and signs nobody
// in; it prints the leaderboard that it would show.
namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		public void ShowLeaderboardUI(string leaderboardId) => System.Console.WriteLine("leaderboard: " + leaderboardId);
	}
}
