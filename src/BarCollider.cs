/*
 * Stores in static fields, shared by every instance, the tag of the latest trigger or collision
 * this object enters or stays in, and the object itself when the tag is stage. Other tags leave
 * the stored object unchanged.
 */
using UnityEngine;

public class BarCollider : MonoBehaviour {
	public static string _tag;
	public static GameObject gObj;
	void OnTriggerEnter2D(Collider2D other)
	{
		_tag = other.gameObject.tag;
		if(_tag == "stage")
			gObj = other.gameObject;
	}

	void OnCollisionEnter2D( Collision2D coll ) 
	{
		_tag = coll.gameObject.tag ;
		if(_tag== "stage")
			gObj = coll.gameObject;
	}

	void OnCollisionStay2D( Collision2D collisionInfo ) 
	{
		_tag = collisionInfo.gameObject.tag ;
		if(_tag== "stage")
			gObj = collisionInfo.gameObject;
	}


	public static string getTag()
	{
		return _tag;
	}

	public static GameObject getObject()
	{
		return gObj;
	}
}
