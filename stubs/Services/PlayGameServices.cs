// Stand-in for the Prime31 Google Play Game Services plug-in. It never asks a network: nobody is
// ever signed in, a sign-in attempt fails, and the calls that need a signed-in player do nothing.
namespace Prime31
{
	public static class PlayGameServices
	{
		public static bool isSignedIn()
		{
			return false;
		}

		public static void authenticate()
		{
			UnityEngine.Debug.Log("PlayGameServices.authenticate: sign-in failed (stand-in), still signed out");
		}

		public static void signOut()
		{
			UnityEngine.Debug.Log("PlayGameServices.signOut: signed out");
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification = true)
		{
			UnityEngine.Debug.Log("PlayGameServices.unlockAchievement " + achievementId + ": not signed in, nothing unlocked");
		}

		public static void submitScore(string leaderboardId, long score, string scoreTag = "")
		{
			UnityEngine.Debug.Log("PlayGameServices.submitScore " + leaderboardId + " " + score + ": not signed in, nothing submitted");
		}

		public static void showLeaderboard(string leaderboardId)
		{
			UnityEngine.Debug.Log("PlayGameServices.showLeaderboard " + leaderboardId + ": not signed in, nothing shown");
		}

		public static void showAchievements()
		{
			UnityEngine.Debug.Log("PlayGameServices.showAchievements: not signed in, nothing shown");
		}
	}
}
