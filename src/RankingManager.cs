/*
 * Start initialises Game Center. Showing the leaderboard and reporting a score both use
 * leaderBoardId and act only when the player is authenticated.
 */
using UnityEngine;

public class RankingManager : MonoBehaviour {

		public static string leaderBoardId = "rinka_leaderboard";

		void Start () {

				GameCenterManager.init ();
		}


		/// <summary> 
		///leaderbordIDを指定し、
		/// ゲームセンターのリーダーボードを表示する	
		/// </summary>
		public void showLeaderboardUI(){

				AudioController.playButtonSE();

				if (GameCenterManager.IsPlayerAuthenticated) {

						GameCenterManager.ShowLeaderboard (leaderBoardId);

				} else {
						// Unauthenticated players get a native alert instead of the leaderboard.
						iOSNativeWrapper.showSimpleNativeAlert ("player not logged in");
				}
		}
		
		/// <summary>
		/// When the player is not authenticated, the score is dropped without notice.
		/// </summary>
		public void reportScore(int score){
				
				if (GameCenterManager.IsPlayerAuthenticated) {
						
						GameCenterManager.ReportScore (score, leaderBoardId);
						
				}
		}

		/// <summary>
		/// サインアップ後のコールバック
		/// </summary>
		/// <param name="message">Message.</param>
		private void SignupWithBaseNameCallback(string message){
				
				Debug.Log(message);
				
		}
}
