using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace YouTubeDownloader
{
    /// <summary>
    /// Push-button form of TabButton3State: the same state images, caps, borders, back colours,
    /// fonts and text layout, painted by TabButton3State. It never becomes checked, so it keeps
    /// no Down look after a click, buttons in one container do not uncheck each other, and a
    /// click only raises Click.
    /// </summary>
    public class Button3State : TabButton3State
    {
        #region private member variables
        /// <summary>
        /// When true, the button is painted as a standard push button instead of with its images.
        /// </summary>
        private bool m_UseDefaultAppearance;
        #endregion

        #region public properties
        /// <summary>
        /// When true, the button is painted as a standard push button in its current state, and
        /// the image, colour and border settings are not used.
        /// </summary>
        public bool UseDefaultAppearance
        {
            get { return m_UseDefaultAppearance; }
            set
            {
                m_UseDefaultAppearance = value;
                this.Invalidate();
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// AutoCheck is off so that a click does not check the button; the button appearance is
        /// what the base radio button paints if TabButton3State's painting fails.
        /// </summary>
        public Button3State()
        {
            try
            {
                this.AutoCheck = false;
                this.Appearance = System.Windows.Forms.Appearance.Button;
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region OnCheckedChanged
        /// <summary>
        /// A push button never stays checked: Mono's radio button checks itself on a click even
        /// with AutoCheck off, so a check is undone here before Click is raised.
        /// </summary>
        protected override void OnCheckedChanged(EventArgs e)
        {
            try
            {
                if (this.Checked)
                {
                    this.Checked = false;
                    return;
                }
            }
            catch (Exception)
            {
            }
            base.OnCheckedChanged(e);
        }
        #endregion

        #region OnPaint
        /// <summary>
        /// Paints as TabButton3State does, or, with UseDefaultAppearance, as a standard push button
        /// that is disabled, pressed, hot or normal by the same state rules.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            if (!m_UseDefaultAppearance)
            {
                base.OnPaint(pevent);
                return;
            }
            try
            {
                PushButtonState oState = PushButtonState.Normal;
                if (!this.Enabled)
                {
                    oState = PushButtonState.Disabled;
                }
                else if ((m_ButtonState & eButtonState.Down) == eButtonState.Down)
                {
                    oState = PushButtonState.Pressed;
                }
                else if ((m_ButtonState & eButtonState.Hover) == eButtonState.Hover)
                {
                    oState = PushButtonState.Hot;
                }
                pevent.Graphics.Clear(this.BackColor);
                ButtonRenderer.DrawButton(pevent.Graphics, this.ClientRectangle, this.Text, this.Font, this.Focused, oState);
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
