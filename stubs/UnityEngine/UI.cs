// Plain stand-in for the Unity engine (not Unity): the UI text label.
namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}
}
