// Stands in for the Google Mobile Ads plugin (GoogleMobileAds.Api), an ad service that can't be
// had here. Loading succeeds at once; each load and show is printed with its unit id.
using UnityEngine;

namespace GoogleMobileAds.Api {

	public class AdSize {

		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition {
		Bottom
	}

	public class AdRequest {

		public class Builder {

			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class BannerView {

		readonly string adUnitId;
		readonly AdPosition position;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
			this.adUnitId = adUnitId;
			this.position = position;
		}

		public void LoadAd(AdRequest request) {
			Debug.Log("Google banner loaded: " + adUnitId);
		}

		public void Show() {
			Debug.Log("Google banner shown at " + position + ": " + adUnitId);
		}
	}

	public class InterstitialAd {

		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) {
			loaded = true;
			Debug.Log("Google interstitial loaded: " + adUnitId);
		}

		public bool IsLoaded() {
			return loaded;
		}

		public void Show() {
			Debug.Log("Google interstitial shown: " + adUnitId);
		}
	}
}
