/*
 * Slides the object left once MoveTo is called. After a 0.75 s delay, Update translates it about
 * 17.77 units while the "move" sound plays, then stops the sound. Once it is at or past x = -17,
 * it is destroyed and the player is readied.
 */
using UnityEngine;
using System.Collections;
using Fabric;

public class Move : MonoBehaviour {


	public bool IsMoving ;
	public float MoveSpeed ;
	public GameObject hero ;
	private float Xpos ;
	private Animator heroAnim;
	private int score ;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (IsMoving) {
			// Moving continues while x stays within 17.77 of the start. For example, starting from
			// 0 it stops once x drops below -17.77.
			if (transform.position.x >= Xpos-17.77f) {
				transform.Translate(new Vector3(-MoveSpeed, 0, 0) *Time.deltaTime);
				return;
			}
				}
		if (IsMoving) {
			EventManager.Instance.PostEvent("move", EventAction.StopSound);
			IsMoving = false;
				}
		if (transform.position.x <= -17) {
			// Destruction is deferred to the end of the frame, so the player lookup below still
			// runs.
			Destroy(this.gameObject);

			GameObject Hero = GameObject. FindGameObjectWithTag ("Player");
			player HeroPla = Hero.GetComponent<player>();
			HeroPla.GetReady ();
		}  
	}
	public void MoveTo(){
		Xpos = transform.position.x;
		StartCoroutine (Wait ());

		
		
	}
		
	IEnumerator Wait() {
		yield return new WaitForSeconds(0.75f);
		IsMoving = true;
		EventManager.Instance.PostEvent("move", EventAction.PlaySound);
	}
}
