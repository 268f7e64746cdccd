using System.Drawing;

namespace YouTubeDownloader
{
    /// <summary>
    /// An extra image drawn on a TabButton3State or Button3State at ImageLeft/ImageTop, one image
    /// per state. A null hover, down or disabled image falls back to ImageNormal when painting.
    /// </summary>
    public class ImageSettings
    {
        #region private member variables
        private Image m_ImageNormal;
        private Image m_ImageHover;
        private Image m_ImageDown;
        private Image m_ImageDisabled;
        /// <summary>
        /// Position in the button's client coordinates; the image is drawn unscaled from here.
        /// </summary>
        private int m_ImageLeft;
        private int m_ImageTop;
        #endregion

        #region public properties
        #region Images
        /// <summary>
        /// Image of the normal state, and of every state that has none of its own.
        /// </summary>
        public Image ImageNormal
        {
            get { return m_ImageNormal; }
            set { m_ImageNormal = value; }
        }
        /// <summary>
        /// Image while the mouse is over the button.
        /// </summary>
        public Image ImageHover
        {
            get { return m_ImageHover; }
            set { m_ImageHover = value; }
        }
        /// <summary>
        /// Image while the button is pressed (or checked).
        /// </summary>
        public Image ImageDown
        {
            get { return m_ImageDown; }
            set { m_ImageDown = value; }
        }
        /// <summary>
        /// Image while the button is disabled.
        /// </summary>
        public Image ImageDisabled
        {
            get { return m_ImageDisabled; }
            set { m_ImageDisabled = value; }
        }
        #endregion

        #region Left / top position
        /// <summary>
        /// Left edge of the image in the button.
        /// </summary>
        public int ImageLeft
        {
            get { return m_ImageLeft; }
            set { m_ImageLeft = value; }
        }
        /// <summary>
        /// Top edge of the image in the button.
        /// </summary>
        public int ImageTop
        {
            get { return m_ImageTop; }
            set { m_ImageTop = value; }
        }
        #endregion
        #endregion
    }
}
