// Stand-in for the Android Native plug-in (Google Play games, share, notifications, AdMob):
// no device and no Google service here, so each call prints what it was asked.
using System;
using UnityEngine;

// One object per type, made on first use as a scene object named after the type and kept across levels.
public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	static T _instance;

	public static T instance {
		get {
			if (_instance == null) {
				GameObject singleton = new GameObject (typeof (T).Name);
				_instance = (T)singleton.AddComponent (typeof (T));
				DontDestroyOnLoad (singleton);
			}
			return _instance;
		}
	}

	public static T Instance { get { return instance; } }
}

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public class GooglePlayConnectionResult {
	public bool IsSuccess;
	public int code;
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection> {
	public static GPConnectionState State = GPConnectionState.STATE_DISCONNECTED;
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived = delegate { };

	/// <summary>
	/// Reports success at once, inside this call and with no network; the Android Native plug-in
	/// instead connects to Google Play services and raises ActionConnectionResultReceived only when
	/// that attempt ends, possibly with a failure.
	/// </summary>
	public void Connect () {
		Debug.Log ("GooglePlayConnection.Connect()");
		State = GPConnectionState.STATE_CONNECTED;
		ActionConnectionResultReceived (new GooglePlayConnectionResult { IsSuccess = true });
	}

	public void Disconnect () {
		Debug.Log ("GooglePlayConnection.Disconnect()");
		State = GPConnectionState.STATE_DISCONNECTED;
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager> {
	/// <summary>
	/// These only log; the plug-in sends them to Google Play games.
	/// </summary>
	public void UnlockAchievementById (string achievementId) { Debug.Log ("GooglePlayManager.UnlockAchievementById(" + achievementId + ")"); }
	public void SubmitScoreById (string leaderboardId, long score) { Debug.Log ("GooglePlayManager.SubmitScoreById(" + leaderboardId + ", " + score + ")"); }
	public void ShowAchievementsUI () { Debug.Log ("GooglePlayManager.ShowAchievementsUI()"); }
	public void ShowLeaderBoardById (string leaderboardId) { Debug.Log ("GooglePlayManager.ShowLeaderBoardById(" + leaderboardId + ")"); }
	public void ResetAllAchievements () { Debug.Log ("GooglePlayManager.ResetAllAchievements()"); }
}

public class GooglePlusAPI : SA_Singleton<GooglePlusAPI> {
	public void ClearDefaultAccount () { Debug.Log ("GooglePlusAPI.ClearDefaultAccount()"); }
}

public static class AndroidSocialGate {
	public static void StartShareIntent (string caption, string message, string filters) { Debug.Log ("AndroidSocialGate.StartShareIntent(" + caption + ", " + message + ", " + filters + ")"); }
}

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager> {
	int lastId;

	public int ScheduleLocalNotification (string title, string message, int seconds) {
		Debug.Log ("AndroidNotificationManager.ScheduleLocalNotification(" + title + ", " + message + ", " + seconds + ")");
		return ++lastId;
	}

	public void CancelAllLocalNotifications () { Debug.Log ("AndroidNotificationManager.CancelAllLocalNotifications()"); }
}

public static class AN_PoupsProxy {
	public static void showMessage (string title, string message) { Debug.Log ("AN_PoupsProxy.showMessage(" + title + ", " + message + ")"); }
}

public enum GADInAppResolution { RESOLUTION_SUCCESS }

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController> {
	public event Action<string> OnAdInAppRequest = delegate { };

	// What the ad network does when a user taps an in-app-purchase ad.
	public void InAppRequest (string productId) {
		Debug.Log ("AndroidAdMobController.InAppRequest(" + productId + ")");
		OnAdInAppRequest (productId);
	}

	public void RecordInAppResolution (GADInAppResolution resolution) { Debug.Log ("AndroidAdMobController.RecordInAppResolution(" + resolution + ")"); }
}
