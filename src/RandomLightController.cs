/*
 * Each frame, this finds the map whose child tagged spawn_collider overlaps the bar's renderer
 * bounds, then tries a random point in a thin strip at the bar's x. If the point lies inside that
 * child's polygon and the timer coroutine has raised isAdd, it spawns one light prefab chosen by
 * score tier. Spawned lights are tracked and destroyed once they scroll past removePosX.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RandomLightController : MonoBehaviour {

	public List<GameObject> lightObjects;

	/// <summary>
	/// Every light spawned by addObject; destroyed entries stay and are skipped by removeObj's null
	/// check.
	/// </summary>
	private List<GameObject> lightsToRemove;
	/// <summary>
	/// Candidate prefabs for the current score tier, rebuilt each frame a valid point is found.
	/// </summary>
	private List<GameObject> lightsToAdd;

	public float randPosMinX = 0.0f;
	public float randPosMaxX = 0.0f;

	public float randPosMinY = 0.0f;
	public float randPosMaxY = 0.0f;

	private Vector2 vec;

	/// <summary>
	/// The spawn strip: x from the bar's position to 0.5 beyond it, and y from -4 to 4.
	/// </summary>
	public static float minX;
	public static float maxX;

	public static float minY = -4.0f;
	public static float maxY = 4.0f;

	/// <summary>
	/// Seconds between isAdd ticks.
	/// </summary>
	private float delayObject = 4.0f;

	private bool flg = true;

	private GameObject curBackground;
	
	public GameObject firstBackground;

	public GameObject barObject;

	private GameObject collisionMap;

	public float removePosX = -10.0f;

	private PolygonCollider2D coll;

	private List<GameObject> _addedMaps;

	/// <summary>
	/// Keeps the last match even in frames where no spawn area overlaps the bar.
	/// </summary>
	private GameObject currentSpawnCollider;

	private bool isAdd;

	private GameObject objectRand;

	private bool isTapped;

	// Use this for initialization
	void Start () {
		lightsToRemove = new List<GameObject>();
		lightsToAdd = new List<GameObject>();
		_addedMaps = new List<GameObject>();

		minX = barObject.transform.position.x;
		maxX = minX + 0.5f;

		StartCoroutine(delayAddLights());
	}


	void Update() {

		generateObjects();
		removeObj();
		
	}

	private IEnumerator delayAddLights() {
		
		while(true) {
			yield return new WaitForSeconds(delayObject);
			
			// Ticks during pause or while the background is still do not count, so no light is
			// queued then.
			if(!BallController.getPauseStat() && BallController.isBgMoving()) {
				isAdd = true;
			}
		}
		
	}

	private void generateObjects() {

		if(MapController.getAddedMaps() != null) {
			_addedMaps = MapController.getAddedMaps();
		}

		if(_addedMaps != null) {
			
			foreach(var addedMap in _addedMaps) {

				// Every map needs a child tagged spawn_collider with a Renderer. The box test
				// against the bar is only coarse; the polygon test below decides the exact point.
				var spawnCollider = findChildObject(addedMap, "spawn_collider");
				var spawnColliderBounds = spawnCollider.GetComponent<Renderer>().bounds;
				
				if(spawnColliderBounds.Intersects(barObject.GetComponent<Renderer>().bounds)){
					currentSpawnCollider = spawnCollider;
				}
			
			}
			
		}
			

		if(currentSpawnCollider != null){
			
			var spawnArea = currentSpawnCollider.GetComponent<PolygonCollider2D>();

			var randX = Random.Range(minX, maxX);
			var randY = Random.Range(minY, maxY);

			vec = new Vector2(randX, randY);


			// A miss spawns nothing this frame; a new point is tried next frame, so a queued light
			// appears on the first frame whose point falls inside the polygon.
			if(spriteBoundWithCollider(spawnArea, vec)){


				int _score = CollisionController.getCurrentScore();
				
				// Tiers pick lightObjects indices: 0–5 uses 0, 6–10 uses 0 or 5, 11–15 uses 5,
				// 16–20 uses 2, 21–25 uses 2 or 4, 26–30 uses 4, 31–40 uses 3, and above 40 uses 1
				// or 3. lightObjects therefore needs at least six prefabs.
				if(_score == 0 || ( _score > 0 && _score <= 5)){
					lightsToAdd.Clear();
					if(!lightsToAdd.Contains(lightObjects[0])) {
						lightsToAdd.Add(lightObjects[0]);
					}
					
				}
				
				if(_score > 5 && _score <= 10){
					lightsToAdd.Clear();
					if(!lightsToAdd.Contains(lightObjects[0]) && !lightsToAdd.Contains(lightObjects[5])) {
						lightsToAdd.Add(lightObjects[0]);
						lightsToAdd.Add(lightObjects[5]);
					}
				}
				
				if(_score > 10 && _score <= 15){
					lightsToAdd.Clear();
					if(!lightsToAdd.Contains(lightObjects[5])) {
						lightsToAdd.Add(lightObjects[5]);
					}
				}
				
				if(_score > 15 && _score <= 20){
					lightsToAdd.Clear();
					if(!lightsToAdd.Contains(lightObjects[2])) {
						lightsToAdd.Add(lightObjects[2]);	
					}
					
				}
				
				if(_score > 20 && _score <= 25){
					lightsToAdd.Clear();
					if(!lightsToAdd.Contains(lightObjects[2]) && !lightsToAdd.Contains(lightObjects[4])) {
						lightsToAdd.Add(lightObjects[2]);	
						lightsToAdd.Add(lightObjects[4]);
					}
				}

				if(_score > 25 && _score <= 30){
					lightsToAdd.Clear();
					if(!lightsToAdd.Contains(lightObjects[4])) {
						lightsToAdd.Add(lightObjects[4]);
					}
				}

				if(_score > 30 && _score <= 40){
					lightsToAdd.Clear();
					if(!lightsToAdd.Contains(lightObjects[3])) {
						lightsToAdd.Add(lightObjects[3]);
					}
				}			

				if(_score > 40){
					lightsToAdd.Clear();
					if(!lightsToAdd.Contains(lightObjects[1]) && !lightsToAdd.Contains(lightObjects[3])) {
						lightsToAdd.Add(lightObjects[1]);
						lightsToAdd.Add(lightObjects[3]);
					}
				}

				// The integer Range excludes its maximum, so with two candidates each is picked
				// with equal chance.
				var rand = Random.Range(0, lightsToAdd.Count);
				var objectRand = lightsToAdd[rand];

				Vector3 v = new Vector3(vec.x, vec.y, 0.0f);

				// Clearing isAdd after a spawn limits each timer tick to one light.
				if(isAdd){
					addObject(objectRand, v);
					isAdd = false;
				}
			}

		}	

	}

	private void addObject(GameObject light, Vector3 pos) {
		
		var obj = Instantiate(light, pos, Quaternion.identity) as GameObject;
		lightsToRemove.Add(obj);
		flg = true;
		
	}

	/// <summary>
	/// Lights move left on their own, so this only checks x against removePosX (default -10) each
	/// frame.
	/// </summary>
	private void removeObj() {

		if(lightsToRemove != null){

			foreach(var light in lightsToRemove) {
			
				if(light != null) {
				
					var lightPos = light.transform.position.x;

					if(lightPos < removePosX) {

							Destroy(light);
					}
				
				}
			}
		}

	}


	private IEnumerator createLight() {
		
		while(true) {
			
			yield return new WaitForSeconds(2f);
			
			if(flg && !BallController.getPauseStat()) {
				while(!spriteBound(vec)) {
					
					float randX = Random.Range(minX, maxX);
					float randY = Random.Range(minY, maxY);
					vec = new Vector2(randX, randY);
					
					if(spriteBound(vec)) {
						flg = false;
						var rand = Random.Range(0, 2);	
						var objectRand = lightObjects[rand];
						
						Vector3 v = new Vector3(vec.x, vec.y, 0.0f);
						addObject(objectRand, v);						
					}

				}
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

	/// <summary>
	/// A null collider counts as a miss, so a spawn child without a PolygonCollider2D never yields
	/// a light.
	/// </summary>
	private bool spriteBoundWithCollider(PolygonCollider2D col, Vector2 p) {
		
		bool b = false;
		
		if(col != null) {
			
			b = col.OverlapPoint(p);
		}
		
		return b;
	}

	
	private IEnumerator addLights() {
		
		while(true) {
			yield return new WaitForSeconds(delayObject);
			
			if(!BallController.getPauseStat()) {
				
				int x = 0;
				
				while(x < 1) {
					var rand = Random.Range(0, 2);	
					var objectRand = lightObjects[rand];
					
					float randX = Random.Range(randPosMinX, randPosMaxX);
					float randY = Random.Range(randPosMinY, randPosMaxY);
					
					Vector3 pos = new Vector3(randX, randY, 0.0f);
					
					addObject(objectRand, pos);
					yield return new WaitForSeconds(delayObject);
					x++;
				}
			}
		}
	}

	
	private IEnumerator addLights(Vector3 vec) {

		while(true) {
			yield return new WaitForSeconds(delayObject);

			var rand = Random.Range(0, 2);	
			var objectRand = lightObjects[rand];
			
			addObject(objectRand, vec);
		}
	}

	/// <summary>
	/// Checks only direct children, compares their tags, and returns the last match or null.
	/// </summary>
	public GameObject findChildObject(GameObject parent, string tag) {
		
		Transform t = parent.transform;
		
		GameObject go = null;
		
		foreach(Transform tr in t) {
			
			if(tr.tag == tag) {
				go = tr.gameObject;
			}
		}
		
		return go;
	}
}
