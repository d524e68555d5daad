using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

public class GameTests {

	// Runs the start in a fresh working directory holding those PlayerPrefs, feeds it the commands, and returns what it printed.
	static string Run (string prefs, params string[] commands) {
		string dir = Directory.CreateTempSubdirectory ().FullName;
		File.WriteAllText (Path.Combine (dir, "PlayerPrefs.txt"), prefs);
		ProcessStartInfo start = new ProcessStartInfo ("dotnet", typeof (GameManger).Assembly.Location) { WorkingDirectory = dir, RedirectStandardInput = true, RedirectStandardOutput = true };
		using (Process game = Process.Start (start)) {
			game.StandardInput.Write (string.Join ("\n", commands));
			game.StandardInput.Close ();
			return game.StandardOutput.ReadToEnd ();
		}
	}

	// The status line printed at start (0) and after each command (1, 2, ...).
	static string Status (string output, int index) {
		return output.Split ('\n').Where (l => l.StartsWith ("scoreValue=")).ElementAt (index);
	}

	[Fact]
	public void AimFireAndHit () {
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
	public void MissMakesTheEnemyFireBackAndOffersTheContinue () {
		string output = Run ("", "play", "fire 10", "hit Shoot Offscreen", "wait 1");
		Assert.Equal (2, output.Split ("PostEvent(gunShot, PlaySound)").Length - 1);
		Assert.Contains ("timeScale=0.04 menus=playMenu,ContMenu ", Status (output, 4));
	}

	[Fact]
	public void EnemyBallKillsTheHero () {
		string output = Run ("", "GooglePlay SignIn", "play", "fire 10", "hit Shoot Enemy", "wait 2", "fire 10", "hit Shoot Offscreen", "wait 1", "GameMangerOpj notContinue", "hit enemyShoot Player");
		Assert.Contains ("viewScore=\"Score 1\" HighScore=\"Best 1\" timeScale=1 menus=gameOverMenu hero=gone", Status (output, 10));
		Assert.Contains ("GooglePlayManager.SubmitScoreById(YOUR_LEADERBOARD_ID, 1)", output);
		Assert.Contains ("GooglePlayManager.UnlockAchievementById(YOUR_ACHIEVEMENT_ID_2)", output);
	}

	[Fact]
	public void InAppRequestFromAnAdIsAnswered () {
		string output = Run ("", "AndroidAdMobController InAppRequest coins");
		Assert.Contains ("AN_PoupsProxy.showMessage(In App Request, In App Request for product Id: coins received)", output);
		Assert.Contains ("AndroidAdMobController.RecordInAppResolution(RESOLUTION_SUCCESS)", output);
	}

	[Fact]
	public void ShareScreenshotIntentAndBestScore () {
		string output = Run ("", "play", "fire 10", "hit Shoot Enemy", "wait 2", "fire 10", "hit Shoot Offscreen", "wait 1", "GameMangerOpj notContinue", "hit enemyShoot Player", "GameMangerOpj Share", "GameMangerOpj post", "GooglePlay Share");
		Assert.Contains ("Application.CaptureScreenshot(Score = 1.jpg)", output);
		Assert.Contains ("com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent)", output);
		Assert.Contains ("My HighScore is 1 in Alspider", output);
	}
}
