// Stand-in for Fabric's audio: an event posted to the EventManager is printed, not played.
using UnityEngine;

namespace Fabric {

	public enum EventAction { PlaySound, StopSound }

	public class EventManager {
		public static EventManager Instance = new EventManager ();

		public bool PostEvent (string eventName, EventAction eventAction) {
			Debug.Log ("EventManager.PostEvent(" + eventName + ", " + eventAction + ")");
			return true;
		}
	}
}
