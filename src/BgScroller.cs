/*
 * On each physics step, copies BallController's background speed and, unless paused or stopped,
 * moves this transform left by speed × step, for example 3 × 0.02 = 0.06 units.
 */
using UnityEngine;

public class BgScroller : MonoBehaviour {

    public static float scrollSpeed = 2.5f;

    private Transform bgTransform;
    void Start () {
	    bgTransform = transform;
	}
	
    void FixedUpdate () {
        scrollSpeed = BallController.getBgSpeed();

        if(!BallController.getPauseStat() && BallController.isBgMoving())
            bgTransform.Translate(Vector3.left * Time.deltaTime *  scrollSpeed );
	}

    
 
    public static void setMovingSpeed()
    {
    }

    public static void increaseSpeed()
    {
    }

    public static float getMovingSpeed()
    {
        

        return scrollSpeed;
    }


}
