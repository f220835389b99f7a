// Stands in for the TextMeshPro package: a text label and an input field.
using UnityEngine;
using UnityEngine.Events;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class TMP_InputField : MonoBehaviour
    {
        public int characterLimit;
        public UnityEvent<string> onValueChanged = new();
        string current = "";

        // Text longer than a characterLimit above 0 is cut to it; listeners hear only a real change.
        public string text
        {
            get => current;
            set
            {
                string v = characterLimit > 0 && value.Length > characterLimit ? value[..characterLimit] : value;
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
