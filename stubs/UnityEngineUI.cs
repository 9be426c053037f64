// Stands in for the Unity engine's UI: Text, Image and Slider hold their state; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;

		internal override void CopyFrom(Component src, Dictionary<object, object> map)
		{
			base.CopyFrom(src, map);
			text = ((Text)src).text;
			color = ((Text)src).color;
		}
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;

		internal override void CopyFrom(Component src, Dictionary<object, object> map)
		{
			base.CopyFrom(src, map);
			sprite = ((Image)src).sprite;
			color = ((Image)src).color;
		}
	}

	// value is held within [minValue, maxValue]
	public class Slider : MonoBehaviour
	{
		float min, max = 1, val;

		public float minValue { get { return min; } set { min = value; this.value = val; } }
		public float maxValue { get { return max; } set { max = value; this.value = val; } }
		/// <summary>
		/// Setting value here raises no change event, while Unity's Slider invokes onValueChanged
		/// when the value changes.
		/// </summary>
		public float value { get { return val; } set { val = Mathf.Clamp(value, min, max); } }

		internal override void CopyFrom(Component src, Dictionary<object, object> map)
		{
			base.CopyFrom(src, map);
			Slider s = (Slider)src;
			min = s.min;
			max = s.max;
			val = s.val;
		}
	}
}
