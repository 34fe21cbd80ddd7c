using UnityEngine;

public class AmbientScroller : MonoBehaviour {

	private Transform thisTransform;

	public static float scrollSpeed = 0.8f;

	// Use this for initialization
	private void Start () {
		thisTransform = transform;
	}

	// Update is called once per frame
	void FixedUpdate () {

		// The speed is copied every step so getMovingSpeed reports BallController's current value.
		scrollSpeed = BallController.getAmbientSpeed ();

		if (!BallController.getPauseStat ()) {

			if(BallController.isBgMoving()){
				// move
				thisTransform.Translate(Vector3.left * Time.deltaTime * scrollSpeed);
			}

		}
	}

	// getter
	public static float getMovingSpeed(){
		return scrollSpeed;
	}
}
