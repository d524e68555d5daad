/*
 * Aims the enemy cannon at the hero each physics step. When Shoot is called it fires a ball after
 * 0.75 seconds, then decides whether the player may still be offered a continue.
 */
using UnityEngine;
using System.Collections;
using Fabric;

public class Weapon : MonoBehaviour {

		private Vector3 playerPos;
	private float weaponAngle;
	private Vector3 targetDir;
	private BoxCollider2D ballCollider ;	
	public GameObject Ball ;
	public GameObject BallPfb;
	private Rigidbody2D ballShoot; 
	public float shootPower;
	
	public GameManger GameManger;
	 private GooglePlayServece GooglePlay ;
	// Use this for initialization
	void Start () {
		

	}

	
	// Update is called once per frame
	void Update () {
		
	}

	void FixedUpdate(){
		if (GameObject.FindGameObjectWithTag ("Player") != null) {
			playerPos = GameObject.FindGameObjectWithTag ("Player").transform.position;
			targetDir = playerPos - gameObject.transform.position;
			Vector3 leftDir=new Vector3 (-1, 0, 0);
			// Vector3.Angle is unsigned (0 to 180), so a hero above or below the line gets the
			// same rotation; a hero straight to the left gives 0.
			weaponAngle = Vector3.Angle (targetDir, leftDir);
			gameObject.transform.eulerAngles = new Vector3(0, 0, weaponAngle);	
		}
		
	}	
	
	
	IEnumerator Wait() {
		yield return new WaitForSeconds(0.75f);
		GameObject BallClone = Instantiate (BallPfb, Ball.transform.position, Ball.transform.rotation) as GameObject;
		EventManager.Instance.PostEvent("gunShot", EventAction.PlaySound);
		ballShoot = BallClone.GetComponent<Rigidbody2D> ();
		ballShoot.isKinematic = false;
		// targetDir is not normalized, so the impulse grows with the distance to the hero.
		ballShoot.AddForce (new Vector2 (targetDir.x, targetDir.y) * shootPower, ForceMode2D.Impulse);
		yield return new WaitForSeconds(0.05f);
		this.GameManger = GameObject.Find("GameMangerOpj").GetComponent<GameManger>();
		GooglePlay = GameObject.Find("GooglePlay").GetComponent<GooglePlayServece>();
		// The first two shots of a run each use up a continue and ask for an ad; later shots close
		// the continue menu.
		if (this.GameManger.NumofCont < 2) {
			this.GameManger.NumofCont++;
			GameObject unityAds = GameObject. FindGameObjectWithTag ("UnityAdsExample");
			UnityAdsExample checkAD = unityAds.GetComponent<UnityAdsExample>();
			checkAD.checkAd ();
		}
		else {
			this.GameManger.notContinue ();
			
		}
	}	
	public void Shoot() {
		StartCoroutine(Wait());

	}	
}
