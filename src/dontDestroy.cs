/*
 * Keeps a single dontDestroy object across scene loads. Awake keeps the first instance and
 * destroys later duplicates' GameObjects. The getter searches the scene when nothing has
 * registered yet.
 */
using UnityEngine;

public class dontDestroy : MonoBehaviour {
	
	private static dontDestroy _instance ;
	public static dontDestroy instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = GameObject.FindObjectOfType<dontDestroy>();
				DontDestroyOnLoad(_instance.gameObject);
				
				
			}
			return _instance; 
		}
	}
	
	void Awake()
	{
		if(_instance == null) {
			
			_instance = this;
			DontDestroyOnLoad(this);
		}
		else
		{
			if (this != _instance) {
				Destroy(this.gameObject);
				
			}
		}
		
	}
	public void Play(){
		
	}
}
