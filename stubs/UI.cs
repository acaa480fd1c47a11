// Stand-in for Unity's UI components (UnityEngine.UI): what they hold, nothing drawn.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Color color = Color.white;
	}

	public class RawImage : Behaviour
	{
		public Color color = Color.white;
	}

	public class InputField : Behaviour
	{
		public string text;
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}
