// Stands in for the engine (UnityEngine): renderers, sprites, materials, textures, the camera, the
// animator and audio sources. Nothing is drawn or heard; they keep the state the scripts read.

namespace UnityEngine {

	public abstract class Renderer : Component {

		public abstract Bounds bounds { get; }
	}

	public class SpriteRenderer : Renderer {

		public Sprite sprite;
		Material _material;

		public Material material {
			get { return _material ?? (_material = new Material()); }
		}

		public override Bounds bounds {
			get { return Bounds.around(transform, sprite == null ? new Vector3(0, 0, 0) : sprite.bounds.size); }
		}
	}

	public class Sprite : Object {

		public Bounds bounds { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) {
			return new Sprite { bounds = new Bounds(new Vector3(0, 0, 0), new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)) };
		}
	}

	public class Material : Object {

		public Color color = Color.white;
	}

	public enum TextureFormat {
		RGB24
	}

	public class Texture2D : Object {

		public int width, height;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
		}

		// There is no screen to read: the texture stays blank.
		public void ReadPixels(Rect source, int destX, int destY) {
		}

		public void Apply() {
		}
	}

	/// <summary>
	/// Marks an object as a camera: its behaviours get OnPostRender at the end of each frame.
	/// </summary>
	public class Camera : Component {
	}

	public class Animator : Component {
	}

	public struct AnimatorStateInfo {
	}

	public abstract class StateMachineBehaviour : Object {

		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		}

		public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		}
	}

	public class AudioSource : Component {

		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}
}
