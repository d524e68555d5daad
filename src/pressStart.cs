using UnityEngine;

public class pressStart : MonoBehaviour {

	public bool first = true;

	// Called by GameManger.Start on each entry of the level: the main menu on the first, straight into play after that.
	public void Reenter(){
		if (first) {
			first = false;
		} else {
			GameObject.Find ("GameMangerOpj").GetComponent<GameManger> ().playMain.onClick.Invoke ();
		}
	}
}
