/*
 * Runs one round of play: it keeps the score, spawns the next ground and tower when an enemy dies,
 * and moves every Env-tagged object on through its Move script. Pausing, the slow-motion continue
 * offer and replays all work by setting Time.timeScale, while a pausing flag mutes audio each
 * frame. Kills, deaths and continues unlock achievements through the GooglePlayServece found by
 * name in Start, each guarded by a PlayerPrefs flag so it unlocks once per install.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Fabric;



public class GameManger : MonoBehaviour {

	public int Score; 
	public GameObject TowerPfb;
	public GameObject GroundPfb;
	public GameObject Hero;
	public Button playMain;
	public GameObject pauseButton;
	public GameObject audioManager;
	public GameObject playMenu; 
	public GameObject MainMenu; 
	public GameObject ContMenu;
	public GameObject gameOverMenu ;
	public GameObject voidExplosionPfb;
	public Text viewScore;
	public Text scoreValue;
	public Text HighScore;
	public bool adReady;

	private pressStart pressStart;
	private bool pausing;
	/// <summary>
	/// Continues used this run; Weapon raises it after each enemy shot and stops offering a
	/// continue once it reaches 2.
	/// </summary>
	public int NumofCont;
	private GooglePlayServece GooglePlay ;
	/// <summary>
	/// Shares the screenshot saved by Share, rebuilding the same file name from Score under the
	/// persistent data path, so Score must be unchanged between the two calls.
	/// </summary>
	public void post(){
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

		intentObject.Call<AndroidJavaObject>("setAction",intentClass.GetStatic<string>("ACTION_SEND"));

		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + Application.persistentDataPath + "/Score = " + Score + ".jpg");

		intentObject.Call<AndroidJavaObject>("putExtra",intentClass.GetStatic<string>("EXTRA_STREAM"),uriObject);
		intentObject.Call<AndroidJavaObject>("setType","image/jpeg");

		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

		currentActivity.Call("startActivity",intentObject);


	}


	// Use this for initialization
	void Start () {
		GooglePlay = GameObject.Find ("GooglePlay").GetComponent<GooglePlayServece> ();
		this.pressStart = GameObject.Find("Reload").GetComponent<pressStart>();
		this.pressStart.Reenter ();
		// Time.timeScale is not reset by loading a scene, so it is set back to normal speed here.
		Time.timeScale = 1 ;
	}
	public void Rate(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.garverel.clashcannons");
	}
	public void Share() {
		Application.CaptureScreenshot("Score = " + Score + ".jpg");
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		scoreValue.text = Score.ToString();
		// Applied every frame, so AudioListener.pause simply follows the pausing flag set by Pause
		// and unPause.
		if (pausing) {
			AudioListener.pause = true;
		} else {
			AudioListener.pause = false;		}
	}
	public void NewEnemy(){
		Score++;
		playAchivmentsCheck ();
		StartCoroutine (Wait ());
		
		// Ground goes to a fixed spot; the tower x falls in 17.27 to 23.77 (-5.5 + 22.77 to 1 +
		// 22.77) and its y in -6.6 to 2.85.
		Instantiate(GroundPfb, new Vector3(17.77f,-3.69f,0), transform.rotation);	
		Instantiate(TowerPfb, new Vector3(Random.Range(-5.5f, 1f)+22.77f,Random.Range(-6.6f, 2.85f),0), transform.rotation);
		// Every Env-tagged object needs a Move component, because the GetComponent result is used
		// without a check.
		GameObject[] MoveALl = GameObject.FindGameObjectsWithTag("Env");
		foreach (GameObject all in MoveALl)
		{
			Move MoveScript = all.GetComponent<Move>();
			MoveScript.MoveTo();
		}
	}
	public void playAchivmentsCheck(){
		if (!GooglePlay.Logedin) return;
		// GetInt returns 0 for unset keys. The chain unlocks at most one achievement per call, so
		// the first kill only grants achievement 1; a milestone needs Score to equal it exactly,
		// e.g. Score 20 with firstKill set and Kill20 unset unlocks 5.
		if ( PlayerPrefs.GetInt ("firstKill") != 1) {
			GooglePlay.UnlockAchievement (1);
			PlayerPrefs.SetInt ("firstKill", 1);
		} else if ( PlayerPrefs.GetInt ("Kill20") != 1 && Score == 20 ) {
			GooglePlay.UnlockAchievement (5);
			PlayerPrefs.SetInt ("Kill20", 1);	
		} else if ( PlayerPrefs.GetInt ("Kill50") != 1 && Score == 50 ) {
			GooglePlay.UnlockAchievement (6);
			PlayerPrefs.SetInt ("Kill50", 1);	
		} else if ( PlayerPrefs.GetInt ("Kill100") != 1 && Score == 100 ) {
			GooglePlay.UnlockAchievement (7);
			PlayerPrefs.SetInt ("Kill100", 1);	
		} else if ( PlayerPrefs.GetInt ("Kill150") != 1 && Score == 150 ) {
			GooglePlay.UnlockAchievement (8);
			PlayerPrefs.SetInt ("Kill150", 1);	
		} else if ( PlayerPrefs.GetInt ("Kill250") != 1 && Score == 250 ) {
			GooglePlay.UnlockAchievement (9);
			PlayerPrefs.SetInt ("Kill250", 1);	
		} else if ( PlayerPrefs.GetInt ("Kill350") != 1 && Score == 350 ) {
			GooglePlay.UnlockAchievement (10);
			PlayerPrefs.SetInt ("Kill350", 1);	
		} else if ( PlayerPrefs.GetInt ("Kill500") != 1 && Score == 500 ) {
			GooglePlay.UnlockAchievement (11);
			PlayerPrefs.SetInt ("Kill500", 1);
		}
	}



	public void GameOver(){
		// Only a new best is stored and posted; with no saved best, a score of 0 posts nothing.
		if (PlayerPrefs.GetInt ("HighScore") < Score) {
			PlayerPrefs.SetInt ("HighScore", Score);
			GooglePlay.PostScore (Score);
		}
		HighScore.text = "Best " + PlayerPrefs.GetInt ("HighScore").ToString ();
		viewScore.text = "Score " + Score;
		if (GooglePlay.Logedin && PlayerPrefs.GetInt ("FirstDeath") != 1) {
			GooglePlay.UnlockAchievement (2);
			PlayerPrefs.SetInt ("FirstDeath", 1);
			
			
		}
	}
	public void Pause(){
		 
		print ("paused");
		Time.timeScale = 0;
		pausing = true;
	}
	public void Continue(){
		// Slows time rather than stopping it, so play creeps on at 4% speed while the continue
		// menu is shown.
		Time.timeScale = 0.04f;
		print ("Continue??");
		pauseButton.SetActive(false);
		ContMenu.SetActive(true);
	}
	public void notContinue(){
		print ("notContinue");
		ContMenu.SetActive(false);

		Time.timeScale = 1;
	}
	public void ContinuePlaying(){
		if (GooglePlay.Logedin && PlayerPrefs.GetInt ("continue") != 1) {
			GooglePlay.UnlockAchievement (3);
			PlayerPrefs.SetInt ("continue", 1);			
		}
		// NumofCont equals 2 on the second continue of a run, which earns achievement 4.
		if ( NumofCont == 2 && GooglePlay.Logedin && PlayerPrefs.GetInt ("continue2") != 1) {
			GooglePlay.UnlockAchievement (4);
			PlayerPrefs.SetInt ("continue2", 1);			
		}
		
		print ("Watch Video to continue");
		// Expects a live object tagged enemyShoot; it is swapped for a void explosion that is
		// removed after 2 seconds, and the hero is made ready to shoot again.
		GameObject enemyBall = GameObject. FindGameObjectWithTag ("enemyShoot");
		print (enemyBall);
		Time.timeScale = 1;
		GameObject VoidExplosionClone = Instantiate(voidExplosionPfb, enemyBall.transform.position, enemyBall.transform.rotation)as GameObject ;
		VoidExplosionClone.SetActive (true);
		Destroy (enemyBall);
			EventManager.Instance.PostEvent("missBoom", EventAction.PlaySound);
		Destroy (VoidExplosionClone, 2);
		GameObject Hero = GameObject. FindGameObjectWithTag ("Player");
		player HeroPla = Hero.GetComponent<player>();
		HeroPla.GetReady ();
	}
	public void unPause(){
		Time.timeScale = 1;
		pausing = false;
	}

	public void leader(){
		GooglePlay.ShowLeaderboard ();
		print ("leadrBoard");
	}
	public void ShowAchieve(){
		GooglePlay.ShowAchievements ();
		print ("ShowAchieve");
	}
		
	public void rePlay(){
		// Unlike palyAgain, this marks pressStart as first before reloading scene 1.
		this.pressStart.first = true;
		Time.timeScale = 1;
		Application.LoadLevel (1);
		
	}
	public void palyAgain(){
		Time.timeScale = 1;
		Application.LoadLevel (1);
		
	}
	IEnumerator Wait() {
		Animator heroAnim = Hero.GetComponent<Animator>();
		yield return new WaitForSeconds(0.75f);
		heroAnim.SetBool ("IsMoving", true);
		// The stored best changes only in GameOver, so during a run this matches once, on the
		// point that beats it: with a best of 12, Score 13 plays beatScore.
		if (Score == PlayerPrefs.GetInt ("HighScore") + 1) {
			EventManager.Instance.PostEvent("beatScore", EventAction.PlaySound);
			print ("Beat");

		}
	}
}
