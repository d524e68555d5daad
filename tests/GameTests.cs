/*
 * End-to-end tests that launch the game as a separate dotnet process, script it through standard
 * input and assert on the text it prints. Run gives each game a new temporary directory with its
 * own PlayerPrefs.txt. Status picks the status lines the game prints at start and after each
 * command, and Count tallies occurrences of a piece of output. Multi-line constants such as Kill
 * and Death expand into several commands, so they shift the Status indexes that later asserts rely
 * on.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

public class GameTests {

	// Three commands each: a shot that hits the enemy (and the scene scrolls on), a shot that misses.
	const string Kill = "fire 10\nhit Shoot Enemy\nwait 2", Miss = "fire 10\nhit Shoot Offscreen\nwait 1";
	/// <summary>
	/// Two commands, so Death moves later Status indexes by two. EnemyBallKillsTheHero expects it
	/// to end on gameOverMenu with the hero gone.
	/// </summary>
	const string Death = "GameMangerOpj notContinue\nhit enemyShoot Player";

	// Runs the start in a fresh working directory holding those PlayerPrefs, feeds it the commands, and returns what it printed.
	static string Run (string prefs, params string[] commands) {
		// A new temporary directory for every run, so PlayerPrefs.txt and screenshot files written
		// by one test never reach another.
		string dir = Directory.CreateTempSubdirectory ().FullName;
		// An empty prefs string still writes the file. Lines without '=' are skipped when it is
		// read, so the game starts with no keys.
		File.WriteAllText (Path.Combine (dir, "PlayerPrefs.txt"), prefs);
		// Runs the assembly that holds GameManger through the dotnet host, with the temporary
		// directory as its working directory.
		ProcessStartInfo start = new ProcessStartInfo ("dotnet", typeof (GameManger).Assembly.Location) { WorkingDirectory = dir, RedirectStandardInput = true, RedirectStandardOutput = true };
		using (Process game = Process.Start (start)) {
			// Commands are joined by newlines, so each newline inside Kill, Miss or Death also
			// ends a separate command.
			game.StandardInput.Write (string.Join ("\n", commands));
			// Closing stdin marks the end of the script, and ReadToEnd then blocks until the game
			// closes its output.
			game.StandardInput.Close ();
			return game.StandardOutput.ReadToEnd ();
		}
	}

	// The status line printed at start (0) and after each command (1, 2, ...).
	static string Status (string output, int index) {
		// The index counts status lines, not commands, and ElementAt throws if the game printed
		// fewer. In EnemyBallKillsTheHero, index 10 is reached by start 0, SignIn 1, play 2, Kill
		// 3 to 5, Miss 6 to 8 and Death 9 to 10.
		return output.Split ('\n').Where (l => l.StartsWith ("scoreValue=")).ElementAt (index);
	}

	static int Count (string output, string text) {
		// Splitting on a string gives one more piece than there are occurrences: "aXbX".Split("X")
		// has 3 pieces and counts 2.
		return output.Split (text).Length - 1;
	}

	[Fact]
	public void AimFireAndHit () {
		// Status 0 comes at start, 1 after play, 2 after fire 20, 3 after the hit and 4 after the
		// wait.
		string output = Run ("", "play", "fire 20", "hit Shoot Enemy", "wait 2");
		Assert.Contains ("menus=MainMenu ", Status (output, 0));
		Assert.Contains ("menus=playMenu,pauseButton ", Status (output, 1));
		Assert.Contains ("hero=busy angle=40", Status (output, 2));
		Assert.Contains ("EventManager.PostEvent(gunShot, PlaySound)", output);
		Assert.Contains ("EventManager.PostEvent(boom, PlaySound)", output);
		Assert.StartsWith ("scoreValue=1 ", Status (output, 3));
		Assert.Contains ("hero=ready angle=0", Status (output, 4));
	}

	[Fact]
	public void KillAchievementIsSentOnceWhenSignedIn () {
		string output = Run ("", "GooglePlay SignIn", "play", Kill, Kill);
		Assert.Equal (1, Count (output, "UnlockAchievementById(YOUR_ACHIEVEMENT_ID_1)"));
	}

	[Fact]
	public void KillAchievementRules () {
		// Sign-in comes after the first kill, followed by 19 more kills, 20 in all. Achievement 5
		// must be printed after the last status line showing score 19.
		string output = Run ("", new[] { "play", Kill, "GooglePlay SignIn" }.Concat (Enumerable.Repeat (Kill, 19)).ToArray ());
		Assert.Equal (1, Count (output, "UnlockAchievementById(YOUR_ACHIEVEMENT_ID_1)"));
		Assert.Equal (1, Count (output, "UnlockAchievementById(YOUR_ACHIEVEMENT_ID_5)"));
		Assert.True (output.IndexOf ("YOUR_ACHIEVEMENT_ID_5") > output.LastIndexOf ("scoreValue=19 "));
	}

	[Fact]
	public void MissMakesTheEnemyFireBackAndOffersTheContinue () {
		string output = Run ("", "play", "fire 10", "hit Shoot Offscreen", "wait 1");
		// One fire command, yet two gunShot posts are expected; the test name ties the second to
		// the enemy firing back.
		Assert.Equal (2, Count (output, "PostEvent(gunShot, PlaySound)"));
		Assert.Contains ("timeScale=0.04 menus=playMenu,ContMenu ", Status (output, 4));
	}

	[Fact]
	public void ContinueAfterTheAd () {
		string output = Run ("", "GooglePlay SignIn", "play", Miss, "GameMangerOpj ContinuePlaying");
		Assert.Contains ("EventManager.PostEvent(missBoom, PlaySound)", output);
		Assert.Contains ("UnlockAchievementById(YOUR_ACHIEVEMENT_ID_3)", output);
		Assert.Matches ("timeScale=1 .* hero=ready", Status (output, 6));
	}

	[Fact]
	public void SecondContinueUnlocksItsAchievementAndTheThirdMissGetsNoOffer () {
		string output = Run ("", "GooglePlay SignIn", "play", Miss, "GameMangerOpj ContinuePlaying", Miss, "GameMangerOpj ContinuePlaying", Miss);
		Assert.Contains ("UnlockAchievementById(YOUR_ACHIEVEMENT_ID_4)", output);
		Assert.Equal (2, Count (output, "Continue??"));
		// Index 13 is start 0, SignIn 1, play 2, then three Miss blocks of three lines each, with
		// a ContinuePlaying after each of the first two, ending at 13.
		Assert.Contains ("timeScale=1 menus=playMenu ", Status (output, 13));
	}

	[Fact]
	public void ContinueAndDeathWhileSignedOutAreUnlockedAfterSignIn () {
		// The continue and the death happen first while signed out and again after sign-in, yet
		// each achievement must be sent only once.
		string output = Run ("", "play", Miss, "GameMangerOpj ContinuePlaying", Miss, Death, "GooglePlay SignIn", "GameMangerOpj palyAgain", Miss, "GameMangerOpj ContinuePlaying", Miss, Death);
		Assert.Equal (1, Count (output, "UnlockAchievementById(YOUR_ACHIEVEMENT_ID_3)"));
		Assert.Equal (1, Count (output, "UnlockAchievementById(YOUR_ACHIEVEMENT_ID_2)"));
	}

	[Fact]
	public void DeclineTheContinue () {
		string output = Run ("", "play", Miss, "GameMangerOpj notContinue");
		Assert.Contains ("timeScale=1 menus=playMenu hero=busy", Status (output, 5));
	}

	[Fact]
	public void EnemyBallKillsTheHero () {
		string output = Run ("", "GooglePlay SignIn", "play", Kill, Miss, Death);
		Assert.Contains ("viewScore=\"Score 1\" HighScore=\"Best 1\" timeScale=1 menus=gameOverMenu hero=gone", Status (output, 10));
		Assert.Contains ("GooglePlayManager.SubmitScoreById(YOUR_LEADERBOARD_ID, 1)", output);
		Assert.Contains ("GooglePlayManager.UnlockAchievementById(YOUR_ACHIEVEMENT_ID_2)", output);
	}

	[Fact]
	public void GameOverBelowTheBestKeepsItAndTheFirstDeathIsNotUnlockedAgain () {
		// A saved best of 5 and FirstDeath=1 are in PlayerPrefs.txt before the game starts.
		string output = Run ("HighScore=5\nFirstDeath=1", "GooglePlay SignIn", "play", Miss, Death);
		Assert.Contains ("viewScore=\"Score 0\" HighScore=\"Best 5\"", Status (output, 7));
		Assert.DoesNotContain ("SubmitScoreById", output);
		Assert.DoesNotContain ("YOUR_ACHIEVEMENT_ID_2", output);
	}

	[Fact]
	public void PauseAndResume () {
		string output = Run ("", "play", "GameMangerOpj Pause", "GameMangerOpj unPause");
		Assert.Contains ("timeScale=0 ", Status (output, 2));
		Assert.Contains ("timeScale=1 ", Status (output, 3));
		Assert.Contains ("AudioListener.pause = True", output);
		Assert.Contains ("AudioListener.pause = False", output);
	}

	[Fact]
	public void ReplayToTheMainMenuThenStraightIntoPlay () {
		string output = Run ("", "play", Kill, Miss, Death, "GameMangerOpj rePlay", "GameMangerOpj palyAgain", Miss, Death);
		// Index 10 follows rePlay: play 1, Kill 2 to 4, Miss 5 to 7, Death 8 to 9. Index 11
		// follows palyAgain, which goes straight into play, as pressStart.Reenter does on later
		// entries.
		Assert.Contains ("scoreValue=0 viewScore=\"\" HighScore=\"\" timeScale=1 menus=MainMenu hero=ready", Status (output, 10));
		Assert.Contains ("menus=playMenu,pauseButton ", Status (output, 11));
		Assert.Contains ("viewScore=\"Score 0\" HighScore=\"Best 1\"", Status (output, 16));
	}

	[Fact]
	public void LeaderboardAndAchievementsSignInFirst () {
		// leader is sent twice but ShowLeaderBoardById is expected once, with Connected! printed
		// along the way.
		string output = Run ("", "GameMangerOpj leader", "GameMangerOpj leader", "GameMangerOpj ShowAchieve");
		Assert.Contains ("Connected!", output);
		Assert.Equal (1, Count (output, "GooglePlayManager.ShowLeaderBoardById(YOUR_LEADERBOARD_ID)"));
		Assert.Contains ("GooglePlayManager.ShowAchievementsUI()", output);
	}

	[Fact]
	public void Rate () {
		Assert.Contains ("Application.OpenURL(https://play.google.com/store/apps/details?id=com.garverel.clashcannons)", Run ("", "GameMangerOpj Rate"));
	}

	[Fact]
	public void ShareScreenshotIntentAndBestScore () {
		string output = Run ("", "play", Kill, Miss, Death, "GameMangerOpj Share", "GameMangerOpj post", "GooglePlay Share");
		Assert.Contains ("Application.CaptureScreenshot(Score = 1.jpg)", output);
		Assert.Matches ("android.net.Uri.parse\\(file:///.+/Score = 1\\.jpg\\)", output);
		Assert.Contains ("com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent)", output);
		Assert.Contains ("My HighScore is 1 in Alspider", output);
	}

	[Fact]
	public void ShareTheBestScoreInArabic () {
		Assert.Contains ("جمعت  3 نقطة", Run ("HighScore=3\nIsArabic=1", "GooglePlay Share"));
	}

	[Fact]
	public void Account () {
		string output = Run ("", "GooglePlay SignIn", "GooglePlay LogOut", "GooglePlay Connected", "GameMangerOpj ShowAchieve", "GooglePlay ClearUser", "GooglePlay DeleteProg4Test");
		Assert.Contains ("GooglePlayConnection.Disconnect()", output);
		Assert.DoesNotContain ("ShowAchievementsUI", output);
		Assert.Contains ("GooglePlusAPI.ClearDefaultAccount()", output);
		Assert.Contains ("GooglePlayManager.ResetAllAchievements()", output);
	}

	[Fact]
	public void Notifications () {
		string output = Run ("", "GooglePlay LocalNotification 2 Come back", "GooglePlay CancelALlLocalNotification");
		Assert.Contains ("AndroidNotificationManager.ScheduleLocalNotification(Clash of Cannons, Come back, 7200)", output);
		Assert.Contains ("AndroidNotificationManager.CancelAllLocalNotifications()", output);
	}

	[Fact]
	public void InAppRequestFromAnAdIsAnswered () {
		string output = Run ("", "AndroidAdMobController InAppRequest coins");
		Assert.Contains ("AN_PoupsProxy.showMessage(In App Request, In App Request for product Id: coins received)", output);
		Assert.Contains ("AndroidAdMobController.RecordInAppResolution(RESOLUTION_SUCCESS)", output);
	}

	[Fact]
	public void BackKeyQuits () {
		// Escape comes before play, so no playMenu in the output means play was never acted on.
		Assert.DoesNotContain ("playMenu", Run ("", "escape", "play"));
	}
}
