/*
 * Plays ads through one of two SDKs, picked by the device system language: Japanese devices use
 * IMobileSdkAdsUnityPlugin and all other languages use Google Mobile Ads. Awake prepares the
 * interstitial before Start shows the banner. The static showInterstitial can then be called from
 * other scripts, and it relies on the static interstitial field that requestInterstitial filled.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdController : MonoBehaviour {

	public static BannerView bannerView;
	public static InterstitialAd interstitial;

	private void Awake() {
		requestInterstitial ();
	}
	// Use this for initialization
	private void Start () {
		showBanner ();
	}

	private void showBanner() {
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			// for Japanese
			IMobileSdkAdsUnityPlugin.registerInline (
				"YOUR_PUBLISHER_ID",
				"YOUR_MEDIA_ID",
				"YOUR_BANNER_SPOT_ID"
				);

			// The spot is registered and then started before show is called for it.
			IMobileSdkAdsUnityPlugin.start ("YOUR_BANNER_SPOT_ID");

			// Banner
			IMobileSdkAdsUnityPlugin.show (
				"YOUR_BANNER_SPOT_ID",
				IMobileSdkAdsUnityPlugin.AdType.SmartPhone,
				IMobileSdkAdsUnityPlugin.AdAlignPosition.Center,
				IMobileSdkAdsUnityPlugin.AdValignPosition.Bottom,
				true
				);
		
		} else {
			// other languages
			string adId = "ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_UNIT_ID";
			bannerView = new BannerView (adId, AdSize.SmartBanner, AdPosition.Bottom);
			AdRequest request = new AdRequest.Builder ().Build ();
			bannerView.LoadAd (request);
			bannerView.Show ();
		}
	}

	private void requestInterstitial() {
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			// for Japanese
			IMobileSdkAdsUnityPlugin.registerFullScreen (
				"YOUR_PUBLISHER_ID",
				"YOUR_MEDIA_ID",
				"YOUR_INTERSTITIAL_SPOT_ID"
				);

			IMobileSdkAdsUnityPlugin.start ("YOUR_INTERSTITIAL_SPOT_ID");

		} else {
			// other languages
			string adId = "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_UNIT_ID";
			// The ad is kept in a static field because the static showInterstitial reads it, and
			// it stays null on Japanese devices.
			interstitial = new InterstitialAd (adId);
			AdRequest request = new AdRequest.Builder ().Build ();
			interstitial.LoadAd (request);
		}
	}

	public static void showInterstitial() {
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			// for Japanese
			string spot = "YOUR_INTERSTITIAL_SPOT_ID";
			IMobileSdkAdsUnityPlugin.show (spot);

		} else {
			// other languages
			if (interstitial.IsLoaded ()) {
				interstitial.Show ();
			}
		}
	}
}
