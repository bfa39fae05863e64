// Stands in for TextMesh Pro (TMPro): the text components hold the text, colour, font, size and the
// other values set on them. There is no renderer: the layout answers (preferred size, text info)
// are worked out from the characters and the font size alone.
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft,
        TopRight,
        Center
    }

    public class TMP_FontAsset : ScriptableObject
    {
        /// <summary>Fonts searched, in order, for characters this one lacks.</summary>
        public List<TMP_FontAsset> fallbackFontAssets = new List<TMP_FontAsset>();
    }

    public class TMP_ColorGradient : ScriptableObject
    {
    }

    public class TMP_TextInfo
    {
        /// <summary>Characters shown: the text less its rich-text tags.</summary>
        public int characterCount;
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = "";
        [SerializeField] protected TMP_FontAsset m_fontAsset;
        [SerializeField] protected float m_fontSize = 36f;
        [SerializeField] protected TextAlignmentOptions m_textAlignment = TextAlignmentOptions.TopLeft;
        [SerializeField] protected TMP_ColorGradient m_fontColorGradientPreset;
        [SerializeField] protected int m_maxVisibleCharacters = 99999;
        [SerializeField] protected float m_characterSpacing;
        [SerializeField] protected bool m_isRightToLeft;

        public string text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        public void SetText(string sourceText)
        {
            text = sourceText;
        }

        public void SetText(StringBuilder sourceText)
        {
            text = sourceText.ToString();
        }

        public TMP_FontAsset font
        {
            get { return m_fontAsset; }
            set { m_fontAsset = value; }
        }

        public float fontSize
        {
            get { return m_fontSize; }
            set { m_fontSize = value; }
        }

        /// <summary>The colour's alpha.</summary>
        public float alpha
        {
            get { return color.a; }
            set {
                var c = color;
                c.a = value;
                color = c;
            }
        }

        public TextAlignmentOptions alignment
        {
            get { return m_textAlignment; }
            set { m_textAlignment = value; }
        }

        public TMP_ColorGradient colorGradientPreset
        {
            get { return m_fontColorGradientPreset; }
            set { m_fontColorGradientPreset = value; }
        }

        public int maxVisibleCharacters
        {
            get { return m_maxVisibleCharacters; }
            set { m_maxVisibleCharacters = value; }
        }

        /// <summary>Extra space between characters, in hundredths of the font size.</summary>
        public float characterSpacing
        {
            get { return m_characterSpacing; }
            set { m_characterSpacing = value; }
        }

        public bool isRightToLeftText
        {
            get { return m_isRightToLeft; }
            set { m_isRightToLeft = value; }
        }

        public TMP_TextInfo GetTextInfo(string text)
        {
            return new TMP_TextInfo { characterCount = StripTags(text).Replace("\n", "").Length };
        }

        public float preferredWidth => GetPreferredValues().x;

        /// <summary>
        /// Width of the longest line and height of all lines, taking each character as half the font
        /// size wide and each line as the font size high.
        /// </summary>
        public Vector2 GetPreferredValues()
        {
            string[] lines = StripTags(text).Split('\n');
            float width = 0f;
            foreach (string line in lines) {
                float lineWidth = line.Length * fontSize * 0.5f + System.Math.Max(line.Length - 1, 0) * characterSpacing * fontSize / 100f;
                width = System.Math.Max(width, lineWidth);
            }
            return new Vector2(width, lines.Length * fontSize);
        }

        private static string StripTags(string text)
        {
            if (string.IsNullOrEmpty(text)) {
                return "";
            }
            var shown = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++) {
                int close = text[i] == '<' ? text.IndexOf('>', i + 1) : -1;
                if (close > i + 1) {
                    i = close;
                } else {
                    shown.Append(text[i]);
                }
            }
            return shown.ToString();
        }
    }

    /// <summary>A text drawn on a canvas.</summary>
    public class TextMeshProUGUI : TMP_Text
    {
    }

    /// <summary>A text drawn in the world, in a sorting layer.</summary>
    public class TextMeshPro : TMP_Text
    {
        [SerializeField] private int m_sortingLayerID;

        public int sortingLayerID
        {
            get { return m_sortingLayerID; }
            set { m_sortingLayerID = value; }
        }
    }

    public class TMP_InputField : Selectable
    {
        [SerializeField] private string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        /// <summary>Gives the field the keyboard focus; with no keyboard here, nothing follows from it.</summary>
        public void ActivateInputField()
        {
        }
    }
}
