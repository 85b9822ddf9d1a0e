// Stand-in for UnityEngine.UI: the widgets keep the state the scripts set and read; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float _fillAmount = 1f;
        public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
    }

    public class Slider : Behaviour
    {
        float _value;
        public float minValue = 0f;
        public float maxValue = 1f;
        public float value { get { return _value; } set { _value = Mathf.Clamp(value, minValue, maxValue); } }
    }

    public class Toggle : Behaviour
    {
        public bool isOn = true;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
