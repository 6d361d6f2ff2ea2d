// Stand-ins for the engine's UI types (see shared/engine.md): each holds what the scripts set and
// read back; nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1);

        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Image : Graphic
    {
        float fill = 1;

        /// <summary>Clamped to 0..1.</summary>
        public float fillAmount
        {
            get => fill;
            set => fill = Mathf.Clamp01(value);
        }
    }

    public class InputField : Behaviour
    {
        string value;

        public Text textComponent;
        public bool interactable = true;
        public int caretPosition;

        /// <summary>Also shows the text in the field's text component.</summary>
        public string text
        {
            get => value;
            set
            {
                this.value = value;
                if (textComponent != null)
                    textComponent.text = value;
            }
        }

        public void ActivateInputField()
        {
        }
    }

    public class Slider : Behaviour
    {
    }
}
