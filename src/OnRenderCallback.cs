using UnityEngine;

public class OnRenderCallback : MonoBehaviour {

		/// <summary>
		/// Reset in Start and set after a camera renders, so it reads true once the first frame of
		/// the scene is drawn.
		/// </summary>
		public static bool rendered = false;
		void OnPostRender () {
				rendered = true;
		}

		void Start() {
				rendered = false;
		}
	
		// Update is called once per frame
		void Update () {
	
		}
}
