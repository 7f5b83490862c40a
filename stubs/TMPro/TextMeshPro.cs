// Stand-in for TextMeshPro (text labels): keeps the text; its preferred size comes from the text
// (BLANK_CHAR_WIDTH per character of the longest line, LINE_HEIGHT per line).
using UnityEngine;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft,
        Left,
        Right
    }

    [RequireComponent(typeof(RectTransform))]
    public class TextMeshPro : MonoBehaviour
    {
        public const float BLANK_CHAR_WIDTH = 10f;
        public const float LINE_HEIGHT = 20f;

        [SerializeField] private string mText = "";
        [SerializeField] private TextAlignmentOptions mAlignment = TextAlignmentOptions.TopLeft;

        public string text
        {
            get { return mText; }
            set { mText = value ?? ""; }
        }

        public TextAlignmentOptions alignment
        {
            get { return mAlignment; }
        }

        public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }

        public float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in mText.Split('\n'))
                {
                    longest = Mathf.Max(longest, line.Length);
                }
                return longest * BLANK_CHAR_WIDTH;
            }
        }

        public float preferredHeight
        {
            get { return mText.Length == 0 ? 0f : mText.Split('\n').Length * LINE_HEIGHT; }
        }

        // Text is laid out on demand, so there is no mesh to rebuild.
        public void ForceMeshUpdate()
        {
        }
    }
}
