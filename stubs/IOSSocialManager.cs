// Stands in for the phone's share sheets (IOSSocialManager), a device that can't be had here:
// each post is printed with its text and the size of its image, where one is given.
using UnityEngine;

public class IOSSocialManager {

	public void TwitterPost(string text, Texture2D image = null) {
		post("Twitter", text, image);
	}

	public void FacebookPost(string text, Texture2D image = null) {
		post("Facebook", text, image);
	}

	static void post(string service, string text, Texture2D image) {
		Debug.Log(service + " post: " + text + (image == null ? "" : " [image " + image.width + "x" + image.height + "]"));
	}
}
