// Stands in for the i-mobile ads plugin (IMobileSdkAdsUnityPlugin), an ad service that can't be
// had here. A spot shows once it is registered and started; each step is printed with its spot id.
using System.Collections.Generic;
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin {

	public enum AdType {
		SmartPhone
	}

	public enum AdAlignPosition {
		Center
	}

	public enum AdValignPosition {
		Bottom
	}

	static readonly HashSet<string> registered = new HashSet<string>();
	static readonly HashSet<string> started = new HashSet<string>();

	public static void registerInline(string publisherId, string mediaId, string spotId) {
		registered.Add(spotId);
		Debug.Log("i-mobile inline registered: " + spotId);
	}

	public static void registerFullScreen(string publisherId, string mediaId, string spotId) {
		registered.Add(spotId);
		Debug.Log("i-mobile full screen registered: " + spotId);
	}

	public static void start(string spotId) {
		if(registered.Contains(spotId))
			started.Add(spotId);
	}

	public static void show(string spotId) {
		Debug.Log(started.Contains(spotId) ? "i-mobile full screen shown: " + spotId : "i-mobile spot not started: " + spotId);
	}

	public static void show(string spotId, AdType type, AdAlignPosition align, AdValignPosition valign, bool iconView) {
		Debug.Log(started.Contains(spotId) ? "i-mobile banner shown at " + align + " " + valign + ": " + spotId : "i-mobile spot not started: " + spotId);
	}
}
