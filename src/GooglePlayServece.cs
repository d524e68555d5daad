/*
 * Wraps Google Play Games sign-in, achievements, the leaderboard, sharing and local notifications
 * behind one object that survives scene loads. Logedin is the shared gate: the sign-in callbacks
 * and Connected set it, and the achievement and UI calls read it, with the UI calls falling back
 * to SignIn. Callers such as GameManger find this component by the object name GooglePlay.
 */
using UnityEngine;

public class GooglePlayServece : MonoBehaviour {
		

		public bool Logedin;
		private string AchivId;
		private string LeaderboardId = "YOUR_LEADERBOARD_ID";


		// Use this for initialization
		void Start () {
			// Kept across scene loads so the sign-in state held in Logedin is not lost when a
			// level reloads.
			DontDestroyOnLoad(this.gameObject);
			SA_Singleton<AndroidAdMobController>.instance.OnAdInAppRequest += OnInAppRequest;
			
		}

		public void SignIn() {
			// Two separate paths can set Logedin: this Social authenticate callback and the
			// connection result handler registered below.
			Social.localUser.Authenticate((bool success) => {
				if (success) {
					Logedin = true; 
				}
			});
			GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
			SA_Singleton<GooglePlayConnection>.Instance.Connect ();
		}


		private void ActionConnectionResultReceived (GooglePlayConnectionResult result) {
			if(result.IsSuccess) {
				Debug.Log("Connected!");
				Logedin = true;
				
				
			} else {
				Debug.Log("Cnnection failed with code: " + result.code);
				Logedin = false;		
				
			}
		}
		public  void Connected(){
			if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED){
				Logedin = true;
			}else{
				Logedin = false;}
			

		}
		public  void UnlockAchievement(int Num){
			// Only the numbers 1 to 12 map to an id; any other Num keeps the id from the previous
			// call.
			switch (Num)
			{
			case 1:
				AchivId = "YOUR_ACHIEVEMENT_ID_1";
				break;
			case 2:
				AchivId = "YOUR_ACHIEVEMENT_ID_2";
				break;
			case 3:
				AchivId = "YOUR_ACHIEVEMENT_ID_3";
				break;
			case 4:
				AchivId = "YOUR_ACHIEVEMENT_ID_4";
				break;
			case 5:
				AchivId = "YOUR_ACHIEVEMENT_ID_5";
				break;
			case 6:
				AchivId = "YOUR_ACHIEVEMENT_ID_6";
				break;
			case 7:
				AchivId = "YOUR_ACHIEVEMENT_ID_7";
				break;
			case 8:
				AchivId = "YOUR_ACHIEVEMENT_ID_8";
				break;
			case 9:
				AchivId = "YOUR_ACHIEVEMENT_ID_9";
				break;
			case 10:
				AchivId = "YOUR_ACHIEVEMENT_ID_10";
				break;
			case 11:
				AchivId = "YOUR_ACHIEVEMENT_ID_11";
				break;
			case 12:
				AchivId = "YOUR_ACHIEVEMENT_ID_12";
				break;

			}


			if (Logedin) {
				SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById (AchivId);
			}
		}

		public  void PostScore(int Score){
			
			SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById (LeaderboardId, Score);
		}
		
		/// <summary>
		/// When signed out this only starts sign-in and does not open the achievements UI
		/// afterwards, so the player must ask again.
		/// </summary>
		public  void ShowAchievements(){
			if (Logedin) {
				SA_Singleton<GooglePlayManager>.Instance.ShowAchievementsUI ();
				
			} else {
				SignIn();}
		}
		
		public  void ShowLeaderboard(){
			if (Logedin) {
				SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById (LeaderboardId);
			} else {
				SignIn();}
		}
		public  void LogOut(){
			SA_Singleton<GooglePlayConnection>.Instance.Disconnect ();
		}
		
		public  void ClearUser(){
			SA_Singleton<GooglePlusAPI>.Instance.ClearDefaultAccount ();
		}
		public  void DeleteProg4Test(){
			SA_Singleton<GooglePlayManager>.Instance.ResetAllAchievements();
		}
		
		public  void Share(){
			int BestScore = PlayerPrefs.GetInt("HighScore");
			// A saved IsArabic of 1 picks the Arabic message; any other value, including an unset
			// key, picks English.
			if (PlayerPrefs.GetInt("IsArabic") == 1) {
				Debug.Log("Ar");
				AndroidSocialGate.StartShareIntent("السبدير", "جمعت  "+BestScore+" نقطة في لعبة السبيدر \n \n https://play.google.com/store/apps/details?id=com.Telretec.AlSpider", string.Empty);
			}
			else {
				Debug.Log("En");
				AndroidSocialGate.StartShareIntent("AlSpider", "My HighScore is "+BestScore+" in Alspider \n \n https://play.google.com/store/apps/details?id=com.Telretec.AlSpider", string.Empty);
				
			}
			
		}
		public  void CancelALlLocalNotification(){
			SA_Singleton<AndroidNotificationManager>.instance.CancelAllLocalNotifications();
		}
         public void LocalNotification(int Hours, string Messege){
			// The delay is given in seconds: 24 hours schedules the notification 86400 seconds
			// ahead.
			SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification("Clash of Cannons", Messege, Hours * 3600 );
		}
		/// <summary>
		/// Answers every in-app request with a success resolution after showing the product id.
		/// </summary>
		private void OnInAppRequest(string productId) {
			AN_PoupsProxy.showMessage("In App Request", "In App Request for product Id: " + productId + " received");
			SA_Singleton<AndroidAdMobController>.instance.RecordInAppResolution(GADInAppResolution.RESOLUTION_SUCCESS);
		}
}
