/*
 * Describes one extra text item on a tab: the string, a font and color for each visual state, and
 * its top-left offset. The tab's painting picks the font and color that match its current state;
 * if that state's font is null, it uses the normal font and normal color together, and if the
 * normal font is also null, the control's font. Colors start as Color.Empty and fonts as null, so
 * an item with nothing set is drawn in the control's font.
 */
namespace YouTubeDownloader
{
    public class TextSettings
    {
        #region private member variables
        /// <summary>
        /// Starts empty rather than null, so a new item is measured and drawn as no text.
        /// </summary>
        private string m_Text = string.Empty;
        private System.Drawing.Color m_TextNormalColor = System.Drawing.Color.Empty;
        private System.Drawing.Color m_TextHoverColor = System.Drawing.Color.Empty;
        private System.Drawing.Color m_TextDownColor = System.Drawing.Color.Empty;
        private System.Drawing.Color m_TextDisabledColor = System.Drawing.Color.Empty;
        private System.Drawing.Font m_TextNormalFont;
        private System.Drawing.Font m_TextHoverFont;
        private System.Drawing.Font m_TextDownFont;
        private System.Drawing.Font m_TextDisabledFont;
        private float m_TextLeft;
        private float m_TextTop;
        #endregion

        #region public properties
        #region Text
        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }
        #endregion

        #region Fonts
        /// <summary>
        /// Also the fallback for any state whose own font is null; a null here makes the tab use
        /// its own Font.
        /// </summary>
        public System.Drawing.Font TextNormalFont
        {
            get { return m_TextNormalFont; }
            set { m_TextNormalFont = value; }
        }
        public System.Drawing.Font TextHoverFont
        {
            get { return m_TextHoverFont; }
            set { m_TextHoverFont = value; }
        }
        /// <summary>
        /// Used both while the tab is checked and while the mouse button is held on it.
        /// </summary>
        public System.Drawing.Font TextDownFont
        {
            get { return m_TextDownFont; }
            set { m_TextDownFont = value; }
        }
        public System.Drawing.Font TextDisabledFont
        {
            get { return m_TextDisabledFont; }
            set { m_TextDisabledFont = value; }
        }
        #endregion

        #region Colors
        /// <summary>
        /// Used together with TextNormalFont whenever the state font is missing, even if the state
        /// color is set.
        /// </summary>
        public System.Drawing.Color TextNormalColor
        {
            get { return m_TextNormalColor; }
            set { m_TextNormalColor = value; }
        }
        public System.Drawing.Color TextHoverColor
        {
            get { return m_TextHoverColor; }
            set { m_TextHoverColor = value; }
        }
        public System.Drawing.Color TextDownColor
        {
            get { return m_TextDownColor; }
            set { m_TextDownColor = value; }
        }
        public System.Drawing.Color TextDisabledColor
        {
            get { return m_TextDisabledColor; }
            set { m_TextDisabledColor = value; }
        }
        #endregion

        #region Left / top position
        /// <summary>
        /// Offset from the tab's left edge in client pixels; the layout box keeps the full control
        /// size from this point.
        /// </summary>
        public float TextLeft
        {
            get { return m_TextLeft; }
            set { m_TextLeft = value; }
        }
        public float TextTop
        {
            get { return m_TextTop; }
            set { m_TextTop = value; }
        }
        #endregion
        #endregion
    }
}
