// Stand-in for TMPro.TMP_Text and TextMeshProUGUI (text package): the shown text and its settings; nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = string.Empty;
        [SerializeField] protected TMP_FontAsset m_fontAsset;
        [SerializeField] protected Material m_sharedMaterial;
        [SerializeField] protected float m_fontSize = 36f;
        [SerializeField] protected float m_fontSizeMin = 18f;
        [SerializeField] protected float m_fontSizeMax = 72f;
        [SerializeField] protected bool m_enableAutoSizing;
        [SerializeField] protected FontStyles m_fontStyle = FontStyles.Normal;
        [SerializeField] protected TextAlignmentOptions m_textAlignment = TextAlignmentOptions.TopLeft;
        [SerializeField] protected TextOverflowModes m_overflowMode = TextOverflowModes.Overflow;
        [SerializeField] protected float m_characterSpacing;
        [SerializeField] protected float m_wordSpacing;
        [SerializeField] protected float m_lineSpacing;
        [SerializeField] protected float m_paragraphSpacing;
        [SerializeField] protected bool m_enableWordWrapping = true;
        [SerializeField] protected bool m_isRichText = true;
        [SerializeField] protected int m_maxVisibleCharacters = 99999;
        [SerializeField] protected int m_maxVisibleLines = 99999;
        [SerializeField] protected Vector4 m_margin;

        public virtual string text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        public TMP_FontAsset font
        {
            get { return m_fontAsset; }
            set { m_fontAsset = value; }
        }

        public virtual Material fontSharedMaterial
        {
            get { return m_sharedMaterial; }
            set { m_sharedMaterial = value; }
        }

        public virtual Material fontMaterial
        {
            get { return m_sharedMaterial; }
            set { m_sharedMaterial = value; }
        }

        public float fontSize
        {
            get { return m_fontSize; }
            set { m_fontSize = value; }
        }

        public float fontSizeMin
        {
            get { return m_fontSizeMin; }
            set { m_fontSizeMin = value; }
        }

        public float fontSizeMax
        {
            get { return m_fontSizeMax; }
            set { m_fontSizeMax = value; }
        }

        public bool enableAutoSizing
        {
            get { return m_enableAutoSizing; }
            set { m_enableAutoSizing = value; }
        }

        public FontStyles fontStyle
        {
            get { return m_fontStyle; }
            set { m_fontStyle = value; }
        }

        public TextAlignmentOptions alignment
        {
            get { return m_textAlignment; }
            set { m_textAlignment = value; }
        }

        public TextOverflowModes overflowMode
        {
            get { return m_overflowMode; }
            set { m_overflowMode = value; }
        }

        public float characterSpacing
        {
            get { return m_characterSpacing; }
            set { m_characterSpacing = value; }
        }

        public float wordSpacing
        {
            get { return m_wordSpacing; }
            set { m_wordSpacing = value; }
        }

        public float lineSpacing
        {
            get { return m_lineSpacing; }
            set { m_lineSpacing = value; }
        }

        public float paragraphSpacing
        {
            get { return m_paragraphSpacing; }
            set { m_paragraphSpacing = value; }
        }

        public bool enableWordWrapping
        {
            get { return m_enableWordWrapping; }
            set { m_enableWordWrapping = value; }
        }

        public bool richText
        {
            get { return m_isRichText; }
            set { m_isRichText = value; }
        }

        public int maxVisibleCharacters
        {
            get { return m_maxVisibleCharacters; }
            set { m_maxVisibleCharacters = value; }
        }

        public int maxVisibleLines
        {
            get { return m_maxVisibleLines; }
            set { m_maxVisibleLines = value; }
        }

        public virtual Vector4 margin
        {
            get { return m_margin; }
            set { m_margin = value; }
        }

        public void SetText(string sourceText)
        {
            text = sourceText;
        }

        /// <summary>The text without rich-text tags.</summary>
        public string GetParsedText()
        {
            return System.Text.RegularExpressions.Regex.Replace(m_text ?? string.Empty, "<[^>]*>", string.Empty);
        }

        public virtual void ForceMeshUpdate()
        {
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
