/*
 * Start waits one frame, then raises AfterStart if any handler is subscribed, so handlers run
 * after the scene's first frame.
 */
using UnityEngine;
using System.Collections;

public class OnLevelLoadCallback : MonoBehaviour {

		public delegate void OnLoadScene();
		
		public static event OnLoadScene AfterStart;
		
		IEnumerator Start () {
				
				yield return  null;
				
				if(AfterStart != null) {
						
						AfterStart.Invoke();
				}
		}
}
