/*
 * Drives the hero's cannon: holding the mouse raises the barrel, releasing it launches a
 * cannonball at that angle, and the barrel then swings back to level. ready2Shoot allows one shot
 * per turn, and GetReady reopens it, as GameManger calls it after a continue. A hit by an
 * enemyShoot object ends the game through GameManger.GameOver and swaps the hero for a ragdoll.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using Fabric;



public class player : MonoBehaviour {


	public float shootAngle ;
	public float angleMultiplier;
	private Vector3 weaponAngle = Vector3.zero;
	
	public GameObject weapon ;
	public GameObject cannonBall;
	private Vector2 cannonBallStart ;
	private Rigidbody2D cannonBallShoot ;
	public float shootPower;
	private Vector2 shootDirect;
	public GameObject cannonBallPfb;
	public GameObject heroPfb;
	public GameObject HeroExplosionPfb;
	private Rigidbody HeroDieRB;
	
	private GameObject HeroClone ;
	
	public bool ready2Shoot = true ;
	private Animator heroAnim;
	private float startTime;
	private float journeyAngle ;
	public float speed ;
	private bool startCount;
	
	public GameObject PlayMenu ;
	public GameObject gameOverMenu ;
	private GameManger GameManger;

	
	// Use this for initialization
	void Start ()
	{
		this.GameManger = GameObject.Find("GameMangerOpj").GetComponent<GameManger>();
		startTime = Time.time;
		cannonBallStart = cannonBall.transform.position;
	}
	
	public void GetReady(){
		ready2Shoot = true;
		shootAngle=0;
		heroAnim = GetComponent<Animator> () ;
		heroAnim.SetBool ("IsMoving", false);
		startCount = false;
	}
	/// <summary>
	/// GameOver runs first so the score is saved before the menus switch. Destroy is deferred, so
	/// the object still exists this frame and its transform can place the ragdoll.
	/// </summary>
	public void HeroDies(){
		this.GameManger.GameOver ();
		Destroy (this.gameObject);
		 
		HeroClone = Instantiate(heroPfb, this.gameObject.transform.position, this.gameObject.transform.rotation)as GameObject ;
		
		Rigidbody2D[] Limbs = HeroClone.GetComponentsInChildren<Rigidbody2D> ();
		foreach (Rigidbody2D Limb in Limbs) {
			// Limbs fly left, with x in -0.25 to 0, the opposite way from an enemy's ragdoll.
			Limb.AddForce (new Vector2 (Random.Range(-0.25f,0), Random.Range(-1,1f)) * Random.Range (7f, 12f), ForceMode2D.Impulse);
			Limb.AddTorque (Random.Range (-200f, 200f));		
		}
		GameObject HeroExplosionClone = Instantiate(HeroExplosionPfb, this.gameObject.transform.position, this.gameObject.transform.rotation)as GameObject ;
		HeroExplosionClone.SetActive (true);
		Destroy (HeroExplosionClone, 2);
		print ("lose");
		PlayMenu.SetActive (false);
		gameOverMenu.SetActive (true);
		
	}
	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.tag=="enemyShoot") {
			HeroDies ();
		}
	}
	private bool Fin;
	float returnProgress;
	public void returnAngle(){
	StartCoroutine(Wait());

		
	}
	
	IEnumerator Wait() {
		
			yield return new WaitForSeconds(0.75f);
		Fin = true ;
		
			
	}
	// Update is called once per frame
	void Update ()
	{
		bool Play = PlayMenu.activeSelf;
		// The UI check keeps taps on buttons from charging or firing the cannon.
		if (ready2Shoot && Play && EventSystem.current.currentSelectedGameObject == null)
		{
			if (Input.GetKeyDown(KeyCode.Mouse0))
			{
				shootAngle = 0;
				weapon.transform.eulerAngles = Vector3.zero;
				cannonBall.transform.position = cannonBallStart;
				cannonBall.transform.eulerAngles = Vector3.zero;
			}
			else if (Input.GetKey(KeyCode.Mouse0))
			{
				// The limit is checked before adding, so the angle can pass 90: with a step of 5,
				// 90 becomes 95.
				if (shootAngle <= 90f)
				{
					
					shootAngle = shootAngle + angleMultiplier;
					weaponAngle.z = shootAngle;
					
					weapon.transform.eulerAngles = weaponAngle;
					
					
					
				}
				
				
			}
			else if (Input.GetKeyUp(KeyCode.Mouse0))
			{
				EventManager.Instance.PostEvent("gunShot", EventAction.PlaySound);
					EventManager.Instance.PostEvent("whistle", EventAction.PlaySound);
				returnProgress =0;
				// Abs folds the direction into the up-right quadrant: 45 degrees gives (0.707,
				// 0.707).
				shootDirect.x = Mathf.Abs(Mathf.Cos(Mathf.PI * shootAngle / 180f));
				shootDirect.y = Mathf.Abs(Mathf.Sin(Mathf.PI * shootAngle / 180f));
				GameObject CannonBallClone = Instantiate(cannonBallPfb, cannonBall.transform.position, cannonBall.transform.rotation)as GameObject ;
			
				cannonBallShoot = CannonBallClone.GetComponent<Rigidbody2D>();
				cannonBallShoot.isKinematic = false;
				// Uses the default continuous force mode, applied for this one step only.
				cannonBallShoot.AddForce(shootDirect * shootPower);

				// Wait sets Fin 0.75 seconds later, which starts the barrel's return.
				if (Fin==false) {returnAngle();}
				
				startCount = false;
				ready2Shoot = false;
			}
			
		}
		if (Fin ) {
			// The barrel reaches 0 after 20 frames at 0.05 each, because Lerp clamps at 1; only
			// then is Fin cleared.
			returnProgress += 0.05f ;
			if (weapon.transform.eulerAngles.z != 0) {
				weapon.transform.eulerAngles = new Vector3 (0, 0, Mathf.Lerp (weaponAngle.z, 0 , returnProgress));	
				
			}
			else{
				Fin = false ;
			}
		}		
		
	}
	
}
