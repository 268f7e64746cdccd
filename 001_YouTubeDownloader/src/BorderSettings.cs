using System.Drawing;

namespace YouTubeDownloader
{
    /// <summary>
    /// Colour and width of each of the four border lines a TabButton3State or Button3State draws
    /// for one state. A width of 0 draws no line on that side.
    /// </summary>
    public class BorderSettings
    {
        #region private member variables
        private Color m_TopBorderColor = Color.Empty;
        private Color m_BottomBorderColor = Color.Empty;
        private Color m_LeftBorderColor = Color.Empty;
        private Color m_RightBorderColor = Color.Empty;
        private int m_TopBorderWidth;
        private int m_BottomBorderWidth;
        private int m_LeftBorderWidth;
        private int m_RightBorderWidth;
        #endregion

        #region public properties
        #region Colors
        /// <summary>
        /// Colour of the line along the top edge.
        /// </summary>
        public Color TopBorderColor
        {
            get { return m_TopBorderColor; }
            set { m_TopBorderColor = value; }
        }
        /// <summary>
        /// Colour of the line along the bottom edge.
        /// </summary>
        public Color BottomBorderColor
        {
            get { return m_BottomBorderColor; }
            set { m_BottomBorderColor = value; }
        }
        /// <summary>
        /// Colour of the line along the left edge.
        /// </summary>
        public Color LeftBorderColor
        {
            get { return m_LeftBorderColor; }
            set { m_LeftBorderColor = value; }
        }
        /// <summary>
        /// Colour of the line along the right edge.
        /// </summary>
        public Color RightBorderColor
        {
            get { return m_RightBorderColor; }
            set { m_RightBorderColor = value; }
        }
        #endregion

        #region Widths
        /// <summary>
        /// Width in pixels of the top line; 0 draws none.
        /// </summary>
        public int TopBorderWidth
        {
            get { return m_TopBorderWidth; }
            set { m_TopBorderWidth = value; }
        }
        /// <summary>
        /// Width in pixels of the bottom line; 0 draws none.
        /// </summary>
        public int BottomBorderWidth
        {
            get { return m_BottomBorderWidth; }
            set { m_BottomBorderWidth = value; }
        }
        /// <summary>
        /// Width in pixels of the left line; 0 draws none.
        /// </summary>
        public int LeftBorderWidth
        {
            get { return m_LeftBorderWidth; }
            set { m_LeftBorderWidth = value; }
        }
        /// <summary>
        /// Width in pixels of the right line; 0 draws none.
        /// </summary>
        public int RightBorderWidth
        {
            get { return m_RightBorderWidth; }
            set { m_RightBorderWidth = value; }
        }
        #endregion
        #endregion
    }
}
