// Stands in for the phone's native calls (iOSNativeWrapper), a device that can't be had here:
// alerts are printed, and the phone holds no app until the host installs one.
using System.Collections.Generic;
using UnityEngine;

public static class iOSNativeWrapper {

	static readonly HashSet<string> installed = new HashSet<string>();

	public static void installApp(string scheme) {
		installed.Add(scheme);
	}

	public static void showSimpleNativeAlert(string message) {
		Debug.Log("alert: " + message);
	}

	public static bool checkAppInstalled(string scheme) {
		return installed.Contains(scheme);
	}
}
