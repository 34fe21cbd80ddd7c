/*
 * Handles the ball's contacts. Entering an orb trigger destroys the orb, adds to a static score
 * and pulses a scale sprite, while a wall trigger ends the run with a death effect. The results
 * live in static fields that BallController reads on each physics step: the termination flag, the
 * last tag and the score. The shrink tween is fetched when pausing.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class CollisionController : MonoBehaviour {

	private bool isScaled = false;

	
	public static bool contact = false;
	public static string collisionTag = null;
	public static int _score;
	public static bool _terminate = false;
	public GameObject scaleObject;
	public bool inScale = false;
	public bool isRestart = false;
	public static Tween scaleDownTween;
	public static Tween scaleUpTween;
	public GameObject deathAnimator;
	public GameObject ballObj;
	bool isPaused = false;



	void Start () 
	{
		
	}

  void Update()
  {
  }


	/// <summary>
	/// Sets termination first, so BallController stops the background and keeps the body kinematic.
	/// The field is replaced by the spawned copy, which is destroyed after one second.
	/// </summary>
	private void deathAnimation(){

		_terminate = true;

		AudioController.playTerminateSE();

		Vector3  ballPos =	ballObj.transform.position;
		
		deathAnimator  = Instantiate(deathAnimator,ballPos,Quaternion.identity) as GameObject;

		ballObj.SetActive(false);

		if(deathAnimator)
			Destroy(deathAnimator,1f );


	}

	/// <summary>
	/// Solid collisions only record the tag and the contact; scoring and death come from triggers.
	/// </summary>
	void OnCollisionEnter2D (Collision2D coll)
	{
		CollisionController.collisionTag = coll.gameObject.tag;
		CollisionController.contact = true;
	}


	bool flg = true;
	/// <summary>
	/// Points per orb: 1 until the score passes 10,000,000, then 10,000,000. At exactly 10,000,000
	/// it stays 1, and the next orb takes the score to 10,000,001 and switches the step.
	/// </summary>
	int scoreRange = 1;
	void OnTriggerEnter2D(Collider2D other) {

		var gObj = other.gameObject;
		CollisionController.contact = true;
		CollisionController.collisionTag = gObj.tag;
	

		if(
           collisionTag  == "enemy"       ||
           collisionTag  == "enemy_orange" || 
           collisionTag  == "enemy_green"  ||
           collisionTag  == "enemy_red"    || 
           collisionTag  == "enemy_blue"   || 
           collisionTag  == "enemy_pink"   || 
           collisionTag  == "enemy_yellow"
           )
			{
				Destroy(gObj);
				scaleUp();
				contact = false;
				_score += scoreRange;
				if(_score > 10000000){
					scoreRange = 10000000;
				}

                AudioController.playOrbColSE();

				
			}
			// Checked after the orb list; a wall trigger starts the death sequence.
			if(collisionTag == "wall")
			{
				deathAnimation();

			}

	}

	IEnumerator delayTerminate()
	{
		

		yield return new WaitForSeconds(1f);
	}


	/// <summary>
	/// Grows to 1.5 over 2s, then shrinks to 0.1 over 10s by chaining through OnComplete. The pulse
	/// of an earlier orb is stopped first, so only this one drives the scale.
	/// </summary>
	public void scaleUp()
	{
		BallController.changeColorFlg(true);

		scaleObject.transform.DOKill();
		scaleUpTween = scaleObject.transform.DOScale(new Vector3(1.5f,1.5f,1.5f),2f);
		
	
		scaleUpTween.OnComplete(scaleDown);
		

		if(scaleUpTween.IsPlaying())
		{
			scaleUpTween.Restart();
		}

	}
	

	public void scaleDown()
	{
		
		
		scaleDownTween = scaleObject.transform.DOScale(new Vector3(0.1f,0.1f,0.1f),10f);

		
		scaleDownTween.OnComplete(onScaleDownComplete);
		
		if(scaleDownTween.IsPlaying())
		{
	       scaleDownTween.Restart();
			
		}
    
	}

	public void onScaleDownComplete()
	{
		inScale = false;

	}


	public static bool isGameTerminated()
	{
		return _terminate;
	}
	
	
	public static void setGametermination(bool b)
	{
		_terminate = b;

	}

	public static string getCollisionTag()
	{
		return collisionTag;
	}

	public static bool isContacted()
	{
		return contact;
	}

	public static int getCurrentScore()
	{
		return _score;
	}


    public static Tween getDownTween()
    {
        return scaleDownTween;

    }
}
