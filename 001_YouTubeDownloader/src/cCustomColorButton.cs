using System;
using System.Drawing;

namespace YouTubeDownloader
{
    /// <summary>
    /// Flat push button painted in one colour per state with a one-pixel border, and its text
    /// centred on top. It is a Button3State with colour transition on: NormalColor is the back
    /// colour, and Hover/Down/DisabledColor are the state back colours.
    /// </summary>
    public class cCustomColorButton : Button3State
    {
        #region private member variables
        private Color m_BorderColor = Color.Gray;
        #endregion

        #region public properties
        #region Colors
        /// <summary>
        /// Colour of the button when it is not hovered, pressed or disabled.
        /// </summary>
        public Color NormalColor
        {
            get { return this.BackColor; }
            set
            {
                this.BackColor = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Colour while the mouse is over the button.
        /// </summary>
        public Color HoverColor
        {
            get { return this.HoverBackColor; }
            set
            {
                this.HoverBackColor = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Colour while the button is pressed.
        /// </summary>
        public Color DownColor
        {
            get { return this.DownBackColor; }
            set
            {
                this.DownBackColor = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Colour while the button is disabled; its text is then drawn in the grey text colour.
        /// </summary>
        public Color DisabledColor
        {
            get { return this.DisabledBackColor; }
            set
            {
                this.DisabledBackColor = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Colour of the one-pixel border, the same in every state.
        /// </summary>
        public Color BorderColor
        {
            get { return m_BorderColor; }
            set
            {
                try
                {
                    m_BorderColor = value;
                    this.NormalBorderSettings = NewBorder(value);
                    this.HoverBorderSettings = NewBorder(value);
                    this.DownBorderSettings = NewBorder(value);
                    this.DisabledBorderSettings = NewBorder(value);
                    this.Invalidate();
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// Turns colour transition on and sets the default border. Hover and down text keep the
        /// button's ForeColor (Color.Empty falls back to it).
        /// </summary>
        public cCustomColorButton()
        {
            try
            {
                this.UseColorTransition = true;
                this.HoverForecolor = Color.Empty;
                this.DownForecolor = Color.Empty;
                this.DisabledForecolor = SystemColors.GrayText;
                this.BorderColor = m_BorderColor;
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region private functions
        /// <summary>
        /// A border of one pixel on all four sides in oColor.
        /// </summary>
        private static BorderSettings NewBorder(Color oColor)
        {
            BorderSettings oBorder = new BorderSettings();
            oBorder.TopBorderColor = oColor;
            oBorder.BottomBorderColor = oColor;
            oBorder.LeftBorderColor = oColor;
            oBorder.RightBorderColor = oColor;
            oBorder.TopBorderWidth = 1;
            oBorder.BottomBorderWidth = 1;
            oBorder.LeftBorderWidth = 1;
            oBorder.RightBorderWidth = 1;
            return oBorder;
        }
        #endregion
    }
}
