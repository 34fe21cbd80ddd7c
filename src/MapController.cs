/*
 * Keeps a chain of scrolling map instances alive. Start sorts the inspector list into easy, normal
 * and hard pools by name, spawns the first listed map, then spawns an easy map just to its right.
 * Each physics step watches the oldest instance, and once its x reaches -43 or less it is
 * destroyed and a map from a score-chosen pool is appended after the newest one. The static
 * addedMaps and mapToGetCollider hold this state for other classes to read.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapController : MonoBehaviour {

		Vector3 defaultPosition;
		Vector3 nextStartPosition;
		GameObject curMap;
		GameObject nextMap;

		bool isHardMapsMixed;

		float startXPoint = 93.56f;
		/// <summary>
		/// X at or below which the oldest map instance is destroyed and replaced.
		/// </summary>
		float endOfMapPosition = -43f;

		float curMapPositionX;
		Vector3 newMapPosition;

		public Sprite caveSprite;

		int mapRand;
		
		public List<GameObject> mapList;

		public List<GameObject> easyMaps;
		public List<GameObject> normalMaps;
		public List<GameObject> hardMaps;

		Vector3 newPosition;

		/// <summary>
		/// Spawned instances in scroll order: index 0 is the oldest and the last entry is the
		/// newest, which new maps are placed after.
		/// </summary>
		public static List<GameObject> addedMaps;

		/// <summary>
		/// Re-armed by addMap and cleared after a removal, so each removal is paired with exactly
		/// one append.
		/// </summary>
		bool rm_flg = true;

		float bgStartingXPos = 42.0f;
		float bgEndingXPos = -26.1f;

		public static GameObject mapToGetCollider;

		public static GameObject mapToDelete;

		// Use this for initialization
		void Start () {
			initMapList();
			addedMaps = new List<GameObject>();
			
			nextStartPosition = new Vector3(startXPoint, 0.0f, 0.0f);
			defaultPosition = new Vector3(25.3f, 0.0f, 0.0f);

			int rand = Random.Range(0, mapList.Count);
			// Starts at 1, so easyMaps[0] is never picked here, and the easy pool needs at least
			// two maps.
			int randomRand = Random.Range(1, easyMaps.Count);

			// Always the first inspector entry, whatever its difficulty.
			curMap = mapList[0];
			nextMap = easyMaps[randomRand];

			addMap(curMap, defaultPosition);

			if(addedMaps != null && addedMaps.Count > 0){

				var spriteWidth = caveSprite.bounds.size.x;
				var lastMapPos = addedMaps[addedMaps.Count - 1].transform.position;
				// Overlaps the seam slightly: with a sprite width of 68 and the first map at 25.3,
				// the next map goes to 25.3 + 67.997 = 93.297.
				newPosition = new Vector3(lastMapPos.x + (spriteWidth - 0.003f), 0.0f, 0.0f);
			}
			
			addMap(nextMap, newPosition);
		}

		void FixedUpdate() {

			if(addedMaps != null){

				// Relies on the list being non-empty; Start leaves two maps, and each removal is
				// followed by one append.
				mapToDelete = addedMaps[0];
				string tag = mapToDelete.tag;
				curMapPositionX = mapToDelete.transform.position.x;

				int _score = CollisionController.getCurrentScore();

				if(addedMaps != null && addedMaps.Count > 0){

					var spriteWidth = caveSprite.bounds.size.x;
					var lastMapPos = addedMaps[addedMaps.Count - 1].transform.position;
					// Recomputed every step so the append point follows the newest map as it
					// scrolls; the overlap here is 0.033, not the 0.003 used in Start.
					newPosition = new Vector3(lastMapPos.x + (spriteWidth - 0.033f), 0.0f, 0.0f);

				}

				if(rm_flg && curMapPositionX <= endOfMapPosition){
						
						Destroy(mapToDelete);
						addedMaps.RemoveAt(0);
						rm_flg = false;
						
						// Score tiers: up to 15 is easy, 16–30 normal, 31–40 hard, and above 40
						// hard with extra stages mixed in; a score of 35 picks from hardMaps.
						if(_score <= 15){
							mapRand = Random.Range(0, easyMaps.Count);
							addMap(easyMaps[mapRand], newPosition);

							Debug.Log("score is less");
						}	
						else if(_score > 15 && _score <= 30){
							mapRand = Random.Range(0, normalMaps.Count);
							addMap(normalMaps[mapRand], newPosition);
						}
						else if(_score > 30 && _score <= 40){
							mapRand = Random.Range(0, hardMaps.Count);
							addMap(hardMaps[mapRand], newPosition);
						}
						else if(_score > 40){

							// The flag keeps mixStages from adding the same maps again on later
							// spawns.
							if(!isHardMapsMixed){
								mixStages();
								isHardMapsMixed = true;
							}

							mapRand = Random.Range(0, hardMaps.Count);
							addMap(hardMaps[mapRand], newPosition);
						}
				}
			}	

			if(addedMaps != null && addedMaps.Count > 0){

					foreach(GameObject mapX in addedMaps) {
							
						float mapXPos = mapX.transform.position.x;
							
						// When several maps lie inside the window, the last one in list order
						// wins; when none does, the previous value is kept.
						if(mapXPos < bgStartingXPos && mapXPos > bgEndingXPos) {
								mapToGetCollider = mapX;
						}	
					}
			}
		}

		/// <summary>
		/// Copies maps whose names contain the listed stage substrings into hardMaps; they also
		/// stay in normalMaps.
		/// </summary>
		private void mixStages(){

			foreach(var map in mapList) {
				
				var mapName = map.name;
				
				if(mapName.Contains("stage_normal_3")
				   || mapName.Contains("stage_normal_4") 
				   || mapName.Contains("stage_normal_6")) {
					
					hardMaps.Add(map);
				}	
			}
		
		}

		/// <summary>
		/// Replaces the pool lists, so any pools set in the inspector are discarded. A name can
		/// match several words and land in several pools; the case-sensitive Contains means a name
		/// with none of them is only used as mapList[0].
		/// </summary>
		private void initMapList() {
				
				isHardMapsMixed = false;

				easyMaps = new List<GameObject>();
				normalMaps = new List<GameObject>();
				hardMaps = new List<GameObject>();

				foreach(var map in mapList) {

						var mapName = map.name;

						if(mapName.Contains("easy")) {
								
							easyMaps.Add(map);
						}
						
						if(mapName.Contains("normal")) {
								
							normalMaps.Add(map);
						}

						if(mapName.Contains("hard")) {
								
							hardMaps.Add(map);
						}
				}
		}

		private void addMap(GameObject map, Vector3 pos) {

			var obj = Instantiate(map, pos, Quaternion.identity) as GameObject;
			addedMaps.Add(obj);
			rm_flg = true;

		}

		/// <summary>
		/// Null until some map has entered the window between -26.1 and 42.
		/// </summary>
		public static GameObject getCurrentBackground() {
				return mapToGetCollider;
		}

		public static List<GameObject> getAddedMaps() {
				return addedMaps;
		}
}
