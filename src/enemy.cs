/*
 * Scores an enemy hit by the hero's ball and replaces the enemy with a flung ragdoll and an
 * explosion. When the hero misses, it fires the enemy weapon back.
 */
using UnityEngine;
using Fabric;

public class enemy : MonoBehaviour {
	
	public bool IsDead;
	public GameObject enemyBall ; 
	private BoxCollider2D ballCollider;
	public GameObject weapongo;
	public GameObject EnemyPfb;
	public GameObject EnemyExplosionPfb;	
	private BoxCollider2D offScreenCollider;
	private Rigidbody2D EnemyDieRB;

	private GameManger GameMangerScript;
	// Use this for initialization
	void Start () {
		GameMangerScript =GameObject.Find ("GameMangerOpj").GetComponent<GameManger>();
	}
	
	// Update is called once per frame
	void Update () {

		
		

	}
	void OnCollisionEnter2D(Collision2D coll) {
		// IsDead stops a second hit in the same frame from scoring again, because Destroy only
		// takes effect at the end of the frame.
		if ( (coll.gameObject.tag=="Shoot") && (IsDead == false) ){
			EventManager.Instance.PostEvent("boom", EventAction.PlaySound);
			GameMangerScript.NewEnemy ();
			IsDead = true;
			Destroy (this.gameObject, 0);
			GameObject EnemyClone = Instantiate(EnemyPfb, this.gameObject.transform.position, this.gameObject.transform.rotation)as GameObject ;
			EnemyDieRB = EnemyClone.GetComponent<Rigidbody2D>();
			Rigidbody2D[] Limbs = EnemyClone.GetComponentsInChildren<Rigidbody2D> ();
			foreach (Rigidbody2D Limb in Limbs) {
				// Limbs are pushed right and up or down, with x in 0 to 1 and y in -1 to 1, scaled
				// by 7 to 12.
				Limb.AddForce (new Vector2 (Random.Range(0,1f), Random.Range(-1,1f)) * Random.Range (7f, 12f), ForceMode2D.Impulse);
				Limb.AddTorque (Random.Range (-200f, 200f));		
			}
			Destroy (EnemyClone, 0.75f);
			GameObject EnemyExplosionClone = Instantiate(EnemyExplosionPfb, this.gameObject.transform.position, this.gameObject.transform.rotation)as GameObject ;
			EnemyExplosionClone.SetActive (true);
			Destroy (EnemyExplosionClone, 2);
		}
	}
	public void Kill(){
		GameObject Hero = GameObject. FindGameObjectWithTag ("Player");
		player HeroPla = Hero.GetComponent<player>();
		// Fires back only while this enemy lives and the hero has already shot; sc calls this when
		// a hero ball strikes its object.
		if ( IsDead==false && HeroPla.ready2Shoot == false){
			print (weapongo.name);
 			Weapon seconedweapon = weapongo.GetComponent<Weapon>();
  			seconedweapon.Shoot ();
		}
	}
}
