/*
 * Button handlers for moving between screens; each loads a named scene. toReviewPage plays the
 * button sound and then opens a store review URL.
 */
using UnityEngine;

public class MenuController : MonoBehaviour {

		public static int musicFlag = 0;

		void Start () {
		}


		public void toStartScene(){
				
				Application.LoadLevel("StartScene");	
		}

		public void toGameScene(){
				
				Application.LoadLevel("GameScene");	
		}

		public void toHelpScene(){

				Application.LoadLevel("HelpScene");
		}

		public void toMoreGames(){
				
				Application.LoadLevel("MoreGamesScene");
				
		}

		public void toResult(){
				
				Application.LoadLevel("ResultScene");
				
		}

		/// <summary>
		/// The sound is played before OpenURL hands control to the store link.
		/// </summary>
		public void toReviewPage(){
		
				AudioController.playButtonSE();
						Application.OpenURL("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=YOUR_APP_ID&onlyLatestVersion=true&pageNumber=0&sortOrdering=1&type=Purple+Software");
				
		}


		public void toSettingsScene(){
		
		}
}
