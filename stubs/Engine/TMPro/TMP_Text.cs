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
        [SerializeField] protected TextAlignmentOptions m_textAlignment = TextAlignmentOptions.TopLeft;
        [SerializeField] protected TextOverflowModes m_overflowMode = TextOverflowModes.Overflow;
        [SerializeField] protected float m_characterSpacing;
        [SerializeField] protected float m_paragraphSpacing;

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

        /// <summary>
        /// Here the shared material field is returned and replaced as is. In TextMesh Pro, reading
        /// fontMaterial makes a material instance for this text from the shared one.
        /// </summary>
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

        public float paragraphSpacing
        {
            get { return m_paragraphSpacing; }
            set { m_paragraphSpacing = value; }
        }

        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
