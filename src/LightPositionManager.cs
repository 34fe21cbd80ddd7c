using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Spawns a copy of obj every two seconds at a random point inside posObj's polygon collider, with
/// the point drawn from the minX..maxX, minY..maxY box.
/// </summary>
public class LightPositionManager : MonoBehaviour {

	private Vector2 curPosition;
	private Vector2 corPosition;
	private bool contact = false;

	private PolygonCollider2D coll;

	private Vector2[] vectors;

	private bool flg = true;
	private Vector2 vec;

	public float maxX = 0.0f, minX = 0.0f, maxY = 0.0f, minY = 0.0f;

	public GameObject obj;

	public GameObject posObj;

	// Use this for initialization
	void Start () {
		coll = posObj.GetComponent<PolygonCollider2D>();
		StartCoroutine(createLight());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private IEnumerator createLight() {

		while(true) {

			yield return new WaitForSeconds(2f);

			if(flg) {
				// The inner loop retries random points until one lands inside the collider, one try
				// a frame after a miss, so a box that never overlaps the polygon, or a missing coll,
				// cannot freeze the game.
				do {

					float randX = Random.Range(minX, maxX);
					float randY = Random.Range(minY, maxY);
					vec = new Vector2(randX, randY);
					
					if(spriteBound(vec)) {
						// flg stays false only until addObject sets it back, so in practice one
						// light spawns per tick.
						flg = false;
						Vector3 v = new Vector3(vec.x, vec.y, 0.0f);
						addObject(obj, v);
					}
					else
						yield return null;

				} while(!spriteBound(vec));
			}
		}
	}

	private bool spriteBound(Vector2 p) {
		
		bool b = false;
		
		if(coll != null) {
			
			b = coll.OverlapPoint(p);
		}
		
		return b;
	}

	private bool V2Equal(Vector2 vec1, Vector2 vec2) {
		
		bool result = Vector2.SqrMagnitude(vec1 - vec2) < 0.00001f;
		
		Debug.Log("V2Equal : " + result);
		
		return result;
		
	}	

	void OnCollisionEnter2D(Collision2D coll) {
		
	}

	private void addObject(GameObject light, Vector3 pos) {
		
		Instantiate(light, pos, Quaternion.identity);
		flg = true;
		
	}
}
