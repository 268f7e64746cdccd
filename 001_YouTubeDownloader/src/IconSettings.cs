using System.Drawing;

namespace YouTubeDownloader
{
    /// <summary>
    /// An icon drawn on a TabButton3State or Button3State at IconLeft/IconTop at its own size, one
    /// icon per state. A null hover, down or disabled icon falls back to NormalIcon when painting.
    /// </summary>
    public class IconSettings
    {
        #region private member variables
        private Icon m_NormalIcon;
        private Icon m_HoverIcon;
        private Icon m_DownIcon;
        private Icon m_DisabledIcon;
        private int m_IconLeft;
        private int m_IconTop;
        #endregion

        #region public properties
        #region Icons
        /// <summary>
        /// Icon of the normal state, and of every state that has none of its own.
        /// </summary>
        public Icon NormalIcon
        {
            get { return m_NormalIcon; }
            set { m_NormalIcon = value; }
        }
        /// <summary>
        /// Icon while the mouse is over the button.
        /// </summary>
        public Icon HoverIcon
        {
            get { return m_HoverIcon; }
            set { m_HoverIcon = value; }
        }
        /// <summary>
        /// Icon while the button is pressed (or checked).
        /// </summary>
        public Icon DownIcon
        {
            get { return m_DownIcon; }
            set { m_DownIcon = value; }
        }
        /// <summary>
        /// Icon while the button is disabled.
        /// </summary>
        public Icon DisabledIcon
        {
            get { return m_DisabledIcon; }
            set { m_DisabledIcon = value; }
        }
        #endregion

        #region Left / top position
        /// <summary>
        /// Left edge of the icon in the button's client coordinates.
        /// </summary>
        public int IconLeft
        {
            get { return m_IconLeft; }
            set { m_IconLeft = value; }
        }
        /// <summary>
        /// Top edge of the icon in the button's client coordinates.
        /// </summary>
        public int IconTop
        {
            get { return m_IconTop; }
            set { m_IconTop = value; }
        }
        #endregion
        #endregion
    }
}
