// Stand-in for the Unity engine: the UI components the scripts set (Text, Image, Slider).
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class Slider : Behaviour
    {
        float min, max = 1f, current;
        public float maxValue { get => max; set { max = value; this.value = current; } }
        /// <summary>Kept between minValue and maxValue.</summary>
        public float value { get => current; set => current = System.Math.Clamp(value, min, max); }
        public float normalizedValue => max == min ? 0 : (current - min) / (max - min);
    }
}
