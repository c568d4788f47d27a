// Stand-in for Unity's UI components (UnityEngine.UI): the fields the game's scripts read and write.
namespace UnityEngine.UI {

	public class Text : Component {
		public string text = "";
	}

	public class Image : Component {
		public Sprite overrideSprite;
	}

	public class Button : Component {
		public bool interactable = true;
		public Image image => GetComponent<Image> ();
	}
}
