// Stand-in for the Unity engine's UI (no registry serves it): the UI components the menu uses,
// holding their state only. No rendering and no events.
namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
		public Sprite sprite { get; set; }
	}

	public class Text : MonoBehaviour { }

	public class Toggle : MonoBehaviour
	{
		public bool isOn { get; set; } = true;
	}
}
