/*
 * Each physics step reads the scroll speed and, while unpaused, with the background moving and the
 * game running, shifts this object left by speed times delta time.
 */
using UnityEngine;

public class RandomLightMover : MonoBehaviour {

	public static float movingSpeed;

	void FixedUpdate () {

		movingSpeed = BgScroller.getMovingSpeed();

		if(!BallController.getPauseStat() && BallController.isBgMoving() && !CollisionController.isGameTerminated()) {

			moveObject();
		}
	}


	private void moveObject() {
		transform.Translate(Vector3.left * Time.deltaTime * movingSpeed);
	}
}
