// Stands in for the engine's UI (UnityEngine.UI): a text holds its string; nothing is drawn.

namespace UnityEngine.UI {

	public class Text : Component {

		public string text;
	}
}
