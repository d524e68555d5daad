using UnityEngine;

public class sc : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// A blocked player shot is removed, and an enemy answers with its own shot.
	/// </summary>
	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.tag=="Shoot") {
			Destroy (coll.gameObject);
			GameObject.FindObjectOfType<enemy>().Kill ();
		}
	}
}
