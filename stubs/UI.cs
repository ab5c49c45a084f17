// Stand-in for Unity's UI components (not Unity's code): they keep what the game sets; nothing is
// drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(0.2f, 0.2f, 0.2f);
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Button : Behaviour
    {
        public bool IsActive() { return isActiveAndEnabled; }
    }

    public class Slider : Behaviour
    {
        float m_value;

        public float maxValue = 1f;

        /// <summary>
        /// Kept within 0 and maxValue.
        /// </summary>
        public float value
        {
            get { return m_value; }
            set { m_value = System.Math.Clamp(value, 0f, maxValue); }
        }
    }
}
