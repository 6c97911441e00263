// Stand-in for TextMesh Pro (TMPro): TMP_Text and its two components, the text info (line and
// character counts), font assets, the input field and the alignment names. The plug-in cannot be
// had here: nothing is drawn, the layout is a plain model. Each character is fontSize * 0.5 wide and
// each line fontSize * 1.2 high; a line wraps when its characters fill the rect's width.
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft, Top, TopRight, Left, Center, BottomLeft, MidlineLeft, MidlineRight
    }

    public class TMP_FontAsset : UnityEngine.Object
    {
    }

    public class TMP_TextInfo
    {
        /// <summary>Characters of the text without rich-text tags and line breaks.</summary>
        public int characterCount;
        /// <summary>Lines after breaks and wrapping; 0 for an empty text.</summary>
        public int lineCount;
        internal int longestLine;
    }

    public class TMP_Text : Graphic
    {
        static readonly Regex tag = new Regex("<[^<>\n]*>");

        string content = "";
        TMP_TextInfo info;
        string infoText;
        float infoSize, infoWidth;

        public TMP_FontAsset font { get; set; }
        public float fontSize { get; set; } = 36f;
        public TextAlignmentOptions alignment { get; set; }
        public int maxVisibleCharacters { get; set; } = 99999;
        public int maxVisibleLines { get; set; } = 99999;

        public string text
        {
            get { return content; }
            set { SetText(ref content, value); }
        }

        public float alpha
        {
            get { return color.a; }
            set { var c = color; c.a = value; color = c; }
        }

        /// <summary>The layout of the current text, as last built (built now if the text changed).</summary>
        public TMP_TextInfo textInfo
        {
            get
            {
                if (info == null || infoText != content || infoSize != fontSize || infoWidth != Width)
                {
                    ForceMeshUpdate();
                }
                return info;
            }
        }

        float Width { get { return rectTransform == null ? 0f : rectTransform.sizeDelta.x; } }

        /// <summary>Lays out the current text now.</summary>
        public void ForceMeshUpdate()
        {
            infoText = content;
            infoSize = fontSize;
            infoWidth = Width;
            info = Layout(content);
        }

        /// <summary>The layout the given text would have here; the text shown stays as it is.</summary>
        public TMP_TextInfo GetTextInfo(string text)
        {
            return Layout(text ?? "");
        }

        /// <summary>Width and height the current text needs.</summary>
        public Vector2 GetPreferredValues()
        {
            var layout = textInfo;
            return new Vector2(layout.longestLine * fontSize * 0.5f, layout.lineCount * fontSize * 1.2f);
        }

        TMP_TextInfo Layout(string source)
        {
            var result = new TMP_TextInfo();
            string plain = tag.Replace(source, "").Replace("\r", "");
            if (plain.Length == 0)
            {
                return result;
            }
            int perLine = int.MaxValue;
            float width = Width;
            if (width > 0f && fontSize > 0f)
            {
                perLine = Math.Max(1, (int)Math.Floor(width / (fontSize * 0.5f)));
            }
            string[] lines = plain.Split('\n');
            int count = lines.Length;
            if (lines[count - 1].Length == 0)
            {
                count--;   // a closing line break opens no line of its own
            }
            for (int i = 0; i < count; i++)
            {
                int length = lines[i].Length;
                result.characterCount += length;
                result.lineCount += length == 0 ? 1 : (int)(((long)length + perLine - 1) / perLine);
                result.longestLine = Math.Max(result.longestLine, Math.Min(length, perLine));
            }
            return result;
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }

    public class TMP_InputField : Selectable
    {
        string content = "";

        /// <summary>The text object that shows what is typed; may be null.</summary>
        public TextMeshProUGUI textComponent;

        public bool isFocused { get; private set; }

        public string text
        {
            get { return content; }
            set
            {
                content = value ?? "";
                if (textComponent != null)
                {
                    textComponent.text = content;
                }
            }
        }

        /// <summary>Gives the field the keyboard focus, if it can take input.</summary>
        public void ActivateInputField()
        {
            isFocused = interactable && isActiveAndEnabled;
        }

        public void DeactivateInputField()
        {
            isFocused = false;
        }
    }
}
