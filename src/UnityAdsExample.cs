/*
 * Asks the ad service whether an ad is ready, stores the answer on the GameManger, then continues
 * or declines.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsExample : MonoBehaviour {

	public void checkAd(){
		GameManger GameManger = GameObject.Find ("GameMangerOpj").GetComponent<GameManger> ();
		GameManger.adReady = Advertisement.IsReady ();
		if (GameManger.adReady) {
			GameManger.Continue ();
		} else {
			GameManger.notContinue ();
		}
	}
}
