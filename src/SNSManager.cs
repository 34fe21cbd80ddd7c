/*
 * Share-button handlers. Each plays the button sound and asks the native wrapper whether the
 * target app is installed; if it is not, an alert is shown in Japanese or English. Twitter and
 * Facebook posts go through the social manager created in Start, and LINE receives the message by
 * opening its URL scheme.
 */
using UnityEngine;
using System;

public class SNSManager : MonoBehaviour {

		/// <summary>
		/// Static and reassigned in every Start, so the last SNSManager to start supplies the
		/// instance; posting before any Start has run has no manager.
		/// </summary>
		public static IOSSocialManager _socialManager;

		String msg;

		// Use this for initialization
		void Start () {
				
				_socialManager = new IOSSocialManager();

		}

		/// <summary>
		/// Twitterに投稿するメッセージページを開く
		/// </summary>
		public void postTwitterMessage(){
		
				AudioController.playButtonSE();

				if (iOSNativeWrapper.checkAppInstalled("twitter")) {
						// Outside settings, a screen capture is attached with the message; inside
						// settings, only the text is sent.
						if(!HUDContoller.isInSettings){
								_socialManager.TwitterPost(GameUtils.getSocialMessage(), GameUtils.getScreenTexture());
						}else{
								_socialManager.TwitterPost(GameUtils.getSocialMessage());
						}
				} else {
						// Only a Japanese system language gets the Japanese alert; every other
						// language gets the English one.
						if (Application.systemLanguage == SystemLanguage.Japanese) {
								iOSNativeWrapper.showSimpleNativeAlert("このアプリはインストールされていません。");
						}else{
								iOSNativeWrapper.showSimpleNativeAlert("please install the application");
						}
				}
		}

		/// <summary>
		/// Facebookに投稿するメッセージページを開く
		/// </summary>
		public void postFacebookMessage(){
		
				AudioController.playButtonSE();

				if (iOSNativeWrapper.checkAppInstalled("fb")) {
						if(!HUDContoller.isInSettings){
								_socialManager.FacebookPost(GameUtils.getSocialMessage(), GameUtils.getScreenTexture());
						}else{
								_socialManager.FacebookPost(GameUtils.getSocialMessage());
						}
				} else {
						if(Application.systemLanguage == SystemLanguage.Japanese) {
								iOSNativeWrapper.showSimpleNativeAlert("このアプリはインストールされていません。");
						}else{
								iOSNativeWrapper.showSimpleNativeAlert("please install the application");
						}
				}
		}


		/// <summary>
		/// ＬＩＮＥに投稿するメッセージページを開く
		/// </summary>
		public void sendLineMessage(){
		
				AudioController.playButtonSE();

				if (iOSNativeWrapper.checkAppInstalled("line")) {
						
						// The message is URL-escaped so spaces, reserved and non-ASCII characters
						// survive inside the URL path.
						Application.OpenURL("line://msg/text/" + WWW.EscapeURL(GameUtils.getSocialMessage()));
						
				} else {
						if(Application.systemLanguage == SystemLanguage.Japanese) {
								iOSNativeWrapper.showSimpleNativeAlert("このアプリはインストールされていません。");
						}else{
								iOSNativeWrapper.showSimpleNativeAlert("please install the application");
						}
				}
		}
}
