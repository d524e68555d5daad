using UnityEngine;

public class ParticleLayer : MonoBehaviour {

	private ParticleSystem Fire ;
	private Renderer FireRenderer ;
	// Use this for initialization
	void Start () {
		Fire = GetComponent<ParticleSystem>();
		FireRenderer = Fire.GetComponent<Renderer>();
		FireRenderer.sortingLayerName = "foreground";
		FireRenderer.sortingOrder = -1;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
