// Stand-in for Unity's UnityEngine.UI: the three UI components the scripts use, with no drawing.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Toggle : Behaviour
	{
		bool on = true;
		/// <summary>Wired by the scene, as a scene file wires the toggle's event to its handler.</summary>
		public Action<bool> onValueChanged;

		public bool isOn
		{
			get => on;
			set
			{
				if (on == value)
					return;
				on = value;
				onValueChanged?.Invoke(value);
			}
		}
	}
}
