/*
 * Spawns NumberOfNPC text objects in Start. Each one shows a single yellow "@" at size 96,
 * centered at the world origin, rendered either by TextMeshPro or by the legacy TextMesh component
 * depending on SpawnType. Both paths use the same glyph, size, color and centering and differ only
 * in the text component.
 */
using UnityEngine;

namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {
        /// <summary>
        /// Only the value 0 selects TextMeshPro; every other value takes the legacy TextMesh
        /// branch.
        /// </summary>
        public int SpawnType = 0;   // 0 for TMP & 1 for Legacy

        public int NumberOfNPC = 12;
        /// <summary>
        /// Read only by the legacy branch, which needs both its material and the font itself, so it
        /// must be assigned whenever SpawnType is not 0.
        /// </summary>
        public Font TheFont;


        void Awake()
        {
        }


        void Start()
        {
            // Every object is placed at (0,0,0), so with the default of 12 all twelve copies are
            // drawn on top of each other.
            for (int i = 0; i < NumberOfNPC; i++)
            {
                if (SpawnType == 0)
                {
                    GameObject new_text = new GameObject();
                    new_text.transform.position = new Vector3(0, 0, 0);

                    TextMeshPro m_text = new_text.AddComponent<TextMeshPro>();
                    m_text.alignment = TextAlignmentOptions.Center;
                    m_text.fontSize = 96;
                    m_text.text = "@";
                    m_text.color = new Color32(255, 255, 0, 255);
                }
                else
                {
                    GameObject new_text = new GameObject();
                    new_text.transform.position = new Vector3(0, 0, 0);

                    TextMesh m_textMesh = new_text.AddComponent<TextMesh>();
                    // The renderer's material is set to the font's own material so the glyph atlas
                    // matches the font assigned on the next line.
                    m_textMesh.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    m_textMesh.font = TheFont;
                    m_textMesh.anchor = TextAnchor.MiddleCenter;
                    m_textMesh.fontSize = 96;
                    m_textMesh.color = new Color32(255, 255, 0, 255);
                    m_textMesh.text = "@";
                }
            }
        }
    }
}
