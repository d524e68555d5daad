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
		if ( (coll.gameObject.tag=="Shoot") && (IsDead == false) ){
			EventManager.Instance.PostEvent("boom", EventAction.PlaySound);
			GameMangerScript.NewEnemy ();
			IsDead = true;
			Destroy (this.gameObject, 0);
			GameObject HeroClone = Instantiate(EnemyPfb, this.gameObject.transform.position, this.gameObject.transform.rotation)as GameObject ;
			EnemyDieRB = HeroClone.GetComponent<Rigidbody2D>();
			Rigidbody2D[] HeroY = HeroClone.GetComponentsInChildren<Rigidbody2D> ();
			foreach (Rigidbody2D Limb in HeroY) {
				Limb.AddForce (new Vector2 (Random.Range(0,1f), Random.Range(-1,1f)) * Random.Range (7f, 12f), ForceMode2D.Impulse);
				Limb.AddTorque (Random.Range (-200f, 200f));		
			}
			Destroy (HeroClone, 0.75f);
			GameObject HeroExplosionClone = Instantiate(EnemyExplosionPfb, this.gameObject.transform.position, this.gameObject.transform.rotation)as GameObject ;
			HeroExplosionClone.SetActive (true);
			Destroy (HeroExplosionClone, 2);
		}
	}
	public void Kill(){
		GameObject Hero = GameObject. FindGameObjectWithTag ("Player");
		player HeroPla = Hero.GetComponent<player>();
		if ( IsDead==false && HeroPla.ready2Shoot == false){
			print (weapongo.name);
 			Weapon seconedweapon = weapongo.GetComponent<Weapon>();
  			seconedweapon.Shoot ();
		}
	}
}
