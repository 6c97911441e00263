// Stand-in for Unity's UI library (UnityEngine.UI: Graphic, Image, Text, Selectable, Button, Toggle,
// Slider, ScrollRect, LayoutElement) and for UnityEngine's CanvasGroup and Canvas. Unity itself
// cannot be had here: UI state is plain data, nothing is drawn. Fades run on game time.
using System;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        float groupAlpha = 1f;

        public float alpha
        {
            get { return groupAlpha; }
            set { groupAlpha = Math.Clamp(value, 0f, 1f); }
        }
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public sealed class Canvas : Behaviour
    {
        /// <summary>Lays out every live TMP text now, so its text info matches its text.</summary>
        public static void ForceUpdateCanvases()
        {
            foreach (var go in Engine.Objects)
            {
                var text = go.GetComponent<TMPro.TMP_Text>();
                if (text != null)
                {
                    text.ForceMeshUpdate();
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        // CrossFadeAlpha: the faded alpha goes from fadeFrom to fadeTo over fadeDuration seconds of
        // game time (unscaled time when asked) from fadeStart.
        float fadeFrom = 1f, fadeTo = 1f, fadeDuration;
        double fadeStart;
        bool fadeUnscaled;

        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform { get { return transform as RectTransform; } }

        /// <summary>The alpha that CrossFadeAlpha has reached by now (1 when never faded).</summary>
        public float canvasAlpha
        {
            get
            {
                if (fadeDuration <= 0f)
                {
                    return fadeTo;
                }
                double elapsed = (fadeUnscaled ? Time.unscaledTime : Time.time) - fadeStart;
                float t = Math.Clamp((float)(elapsed / fadeDuration), 0f, 1f);
                return fadeFrom + (fadeTo - fadeFrom) * t;
            }
        }

        /// <summary>
        /// Fades toward alpha over duration seconds of game time (unscaled when ignoreTimeScale); a
        /// duration of 0, or an object that is not active, reaches it at once.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = canvasAlpha;
            fadeTo = alpha;
            fadeUnscaled = ignoreTimeScale;
            fadeStart = ignoreTimeScale ? Time.unscaledTime : Time.time;
            fadeDuration = gameObject.activeInHierarchy ? Math.Max(duration, 0f) : 0f;
        }

        /// <summary>Stores a text and tells the host when it changed.</summary>
        protected void SetText(ref string content, string value)
        {
            value = value ?? "";
            if (value == content)
            {
                return;
            }
            content = value;
            Engine.Report("text", Engine.PathOf(gameObject), value);
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Graphic
    {
        string content = "";

        public string text
        {
            get { return content; }
            set { SetText(ref content, value); }
        }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        /// <summary>The Image on the same object (the button's picture).</summary>
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Button : Selectable
    {
    }

    public class Toggle : Selectable
    {
        bool on;

        /// <summary>Called with the new value whenever isOn changes.</summary>
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get { return on; }
            set
            {
                if (value == on)
                {
                    return;
                }
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        float current;

        /// <summary>The handle's place between the ends, 0 to 1.</summary>
        public float normalizedValue
        {
            get { return current; }
            set { current = Math.Clamp(value, 0f, 1f); }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        // (0, 1) is the top left of the content.
        Vector2 position = new Vector2(0f, 1f);

        public Vector2 normalizedPosition
        {
            get { return position; }
            set { position = value; }
        }

        public float verticalNormalizedPosition
        {
            get { return position.y; }
            set { position.y = value; }
        }
    }

    public class LayoutElement : UIBehaviour
    {
        /// <summary>-1 means not set, as in Unity.</summary>
        public float preferredHeight { get; set; } = -1f;
    }
}
