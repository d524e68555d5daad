using UnityEngine;
using UnityEngine.UI;
public class fadeIn : MonoBehaviour {

	private Image Btn;
	private Color Alpha;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
