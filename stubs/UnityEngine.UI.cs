// Stand-in for the engine's UI components (namespace UnityEngine.UI): what the scripts read and set, kept so
// that a host can show it.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;

		/// <summary>The Image on the button's own object.</summary>
		public Image image
		{
			get { return GetComponent<Image>(); }
		}
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}
