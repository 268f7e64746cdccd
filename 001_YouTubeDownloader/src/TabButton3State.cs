/*
 * Draws a radio-button-based tab entirely by hand, choosing one visual state per paint (disabled,
 * down, hover or normal) and using that state's image, font, fore color, back color and border,
 * with normal-state or control values as fallbacks. The mouse overrides keep the state in bit
 * flags on the tab and on an optional close button and invalidate the control. OnPaint then reads
 * those flags together with Enabled and Checked and draws in a fixed order: background, images,
 * borders, image and icon collections, close button, main text, extra texts, and the animated
 * image. The state flags are the only state shared between input handling and painting, so every
 * handler that changes them must invalidate for the change to appear.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace YouTubeDownloader
{
    /// <summary>
    /// Being a RadioButton, checking one tab clears its siblings in the same container, and Checked
    /// is drawn as the down state.
    /// </summary>
    public class TabButton3State : RadioButton
    {
        #region private member variables

        #region Left/Right image used for resizable button
        /// <summary>
        /// Left and right edge images for the three-part layout; they are read only when both
        /// ResizableButton and ThreePartImage are true.
        /// </summary>
        private Image m_LeftNormalImage;
        private Image m_LeftHoverImage;
        private Image m_LeftDownImage;
        private Image m_LeftDisabledImage;
        private Image m_RightNormalImage;
        private Image m_RightHoverImage;
        private Image m_RightDownImage;
        private Image m_RightDisabledImage;
        /// <summary>
        /// When true, a resizable button draws separate left and right edge images and tiles the
        /// state image only in the space between them.
        /// </summary>
        private bool m_ThreePartImage;
        #endregion

        #region BorderSettings
        /// <summary>
        /// One border per state, drawn only when UseColorTransition is true; a state whose border
        /// is null uses the normal border at paint time.
        /// </summary>
        private BorderSettings m_NormalBorderSettings = new BorderSettings();
        private BorderSettings m_HoverBorderSettings = new BorderSettings();
        private BorderSettings m_DownBorderSettings = new BorderSettings();
        private BorderSettings m_DisabledBorderSettings = new BorderSettings();
        #endregion

        #region ImageSettings
        /// <summary>
        /// Background images per state; a null hover, down or disabled image falls back to
        /// m_NormalImage.
        /// </summary>
        private Image m_NormalImage;
        private Image m_HoverImage;
        private Image m_DownImage;
        private Image m_DisabledImage;
        #endregion

        #region Text Settings
        /// <summary>
        /// Hot tracking text fonts and colors
        /// </summary>
        private System.Drawing.Font m_HoverFont;
        /// <summary>
        /// A null state font falls back to the control's Font when painting.
        /// </summary>
        private System.Drawing.Font m_DownFont;
        private System.Drawing.Font m_DisabledFont;
        /// <summary>
        /// These colors start as White rather than Empty, so the fall back to ForeColor in OnPaint
        /// happens only if one is set to Color.Empty.
        /// </summary>
        private System.Drawing.Color m_HoverForecolor = System.Drawing.Color.White;
        private System.Drawing.Color m_DownForecolor = System.Drawing.Color.White;
        private System.Drawing.Color m_DisabledForecolor = System.Drawing.Color.White;
        /// <summary>
        /// Text origin in client pixels, applied only when the matching m_UseTextLeft or
        /// m_UseTextTop flag is set; otherwise the origin is 0.
        /// </summary>
        private float m_TextLeft;
        private float m_TextTop;
        private bool m_UseTextLeft;
        private bool m_UseTextTop;
        #endregion

        #region Button State setting
        /// <summary>
        /// Combined with |= and &amp;= ~ as bit flags, so Hover and Down can be set at the same
        /// time; Down wins when painting.
        /// </summary>
        protected eButtonState m_ButtonState = eButtonState.Normal;
        #endregion

        #region Close Button settings
        /// <summary>
        /// To store the inner button settings
        /// </summary>
        private InnerButton m_CloseButton = new InnerButton();
        #endregion

        #region Button Id
        /// <summary>
        /// Only stored and returned here; nothing in this class reads it.
        /// </summary>
        private int m_ControlId;
        #endregion

        #region Text Width-Height
        /// <summary>
        /// When the Use flags are off, the text layout box is the full control size; when on, the
        /// stored width or height replaces it.
        /// </summary>
        private bool m_UseTextWidth;
        private bool m_UseTextHeight;
        private bool m_WrapText;
        private float m_TextWidth;
        private float m_TextHeight;
        #endregion

        #region BackGround Color Settings
        /// <summary>
        /// Turns on the per-state back colors and the borders; when false, the background is always
        /// BackColor and no borders are drawn.
        /// </summary>
        private bool m_UseColorTransition;
        private Color m_HoverBackColor = Color.Black;
        private Color m_DownBackColor = Color.Black;
        private Color m_DisabledBackColor = Color.Black;
        /// <summary>
        /// Left null until a property getter creates them; OnPaint reads these fields directly and
        /// skips any collection that is null or empty.
        /// </summary>
        private IconSettingsCollection m_AdvancedIconSettings;
        private TextSettingsCollection m_AdvancedTextSettings;
        private ImageSettingsCollection m_AdvancedImageSettings;

        #endregion

        #region Animation
        /// <summary>
        /// The image driven by ImageAnimator, where it is drawn, and the handler registered for
        /// frame changes, which StopAnimation needs in order to unregister.
        /// </summary>
        private Image m_ImageToAnimate;
        private System.Drawing.Size m_AnimatedImageSize;
        private Point m_AnimatedImageLoc;
        private EventHandler m_EventHandler;
        #endregion

        #region Loading / size settings
        /// <summary>
        /// Only stored and returned; this class never reads it.
        /// </summary>
        private bool m_LoadingComplete;
        /// <summary>
        /// Switches painting from a single unscaled image at the origin to a tiled fill across the
        /// width.
        /// </summary>
        private bool m_ResizableButton;
        #endregion

        #region Components
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// A single tooltip shared by SetTabToolTip and by the close-button hover text in
        /// OnMouseMove.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip1;
        #endregion
        #endregion

        #region public properties
        #region Image Visible Mode
        public bool ThreePartImage
        {
            // This setter and most others below do not invalidate, so a change appears only at the
            // next repaint.
            get { return m_ThreePartImage; }
            set { m_ThreePartImage = value; }
        }
        #endregion

        #region Left/Right Image Properties
        public Image LeftNormalImage
        {
            get { return m_LeftNormalImage; }
            set { m_LeftNormalImage = value; }
        }
        public Image LeftHoverImage
        {
            get { return m_LeftHoverImage; }
            set { m_LeftHoverImage = value; }
        }
        public Image LeftDownImage
        {
            get { return m_LeftDownImage; }
            set { m_LeftDownImage = value; }
        }
        public Image LeftDisabledImage
        {
            get { return m_LeftDisabledImage; }
            set { m_LeftDisabledImage = value; }
        }
        public Image RightNormalImage
        {
            get { return m_RightNormalImage; }
            set { m_RightNormalImage = value; }
        }
        public Image RightHoverImage
        {
            get { return m_RightHoverImage; }
            set { m_RightHoverImage = value; }
        }
        public Image RightDownImage
        {
            get { return m_RightDownImage; }
            set { m_RightDownImage = value; }
        }
        public Image RightDisabledImage
        {
            get { return m_RightDisabledImage; }
            set { m_RightDisabledImage = value; }
        }
        #endregion

        #region CloseButtonClicked event
        /// <summary>
        /// Raised from OnClick in place of the normal click when the click lands inside the close
        /// button's bounds.
        /// </summary>
        public event System.EventHandler CloseButtonClicked;
        #endregion

        #region Button size setting
        public bool ResizableButton
        {
            get { return m_ResizableButton; }
            set { m_ResizableButton = value; }
        }
        #endregion

        #region Loading Complete setting
        public bool LoadingComplete
        {
            // Only stored and returned; this class never reads it.
            get { return m_LoadingComplete; }
            set { m_LoadingComplete = value; }
        }
        #endregion

        #region UseColorTransition setting
        public bool UseColorTransition
        {
            // Read in OnPaint for the background color and for whether borders are drawn at all.
            get { return m_UseColorTransition; }
            set { m_UseColorTransition = value; }
        }
        #endregion

        #region Border Settings
        /// <summary>
        /// Disabled border settings
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public BorderSettings DisabledBorderSettings
        {
            // Setting this replaces the instance; a null value makes painting fall back to
            // NormalBorderSettings.
            get { return m_DisabledBorderSettings; }
            set { m_DisabledBorderSettings = value; }
        }
        /// <summary>
        /// Down border settings
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public BorderSettings DownBorderSettings
        {
            get { return m_DownBorderSettings; }
            set { m_DownBorderSettings = value; }
        }
        /// <summary>
        /// Hover border settings
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public BorderSettings HoverBorderSettings
        {
            get { return m_HoverBorderSettings; }
            set { m_HoverBorderSettings = value; }
        }
        /// <summary>
        /// Normal border settings
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public BorderSettings NormalBorderSettings
        {
            get { return m_NormalBorderSettings; }
            set { m_NormalBorderSettings = value; }
        }
        #endregion

        #region Icon, Text and Image 
        /// <summary>
        /// Icon settings collection, contains icon for each state and its position
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public IconSettingsCollection AdvancedIconSettings
        {
            get
            {
                // The collection is created on first read, so a caller can always add to it; until
                // then OnPaint skips it.
                if (m_AdvancedIconSettings == null)
                {
                    m_AdvancedIconSettings = new IconSettingsCollection(new IconSettingsView());
                }
                return m_AdvancedIconSettings;
            }
            set
            {
                m_AdvancedIconSettings = value;
            }
        }
        /// <summary>
        /// Text settings, contains text and its posititon
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public TextSettingsCollection AdvancedTextSettings
        {
            get
            {
                if (m_AdvancedTextSettings == null)
                {
                    m_AdvancedTextSettings = new TextSettingsCollection(new TextSettingsView());
                }
                return m_AdvancedTextSettings;
            }
            set
            {
                m_AdvancedTextSettings = value;
            }
        }
        /// <summary>
        /// Image Settings
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public ImageSettingsCollection AdvancedImageSettings
        {
            get
            {
                // Marked for content serialization, so the designer writes the items of this
                // collection rather than assigning a new one.
                if (m_AdvancedImageSettings == null)
                {
                    m_AdvancedImageSettings = new ImageSettingsCollection(new ImageSettingsView());
                }
                return m_AdvancedImageSettings;
            }
            set
            {
                m_AdvancedImageSettings = value;
            }
        }
        /// <summary>
        /// Hot tracking back color
        /// </summary>
        public Color HoverBackColor
        {
            // Used only while UseColorTransition is true; setting it to Color.Empty makes that
            // state use BackColor.
            get { return m_HoverBackColor; }
            set
            {
                m_HoverBackColor = value;
            }
        }
        /// <summary>
        /// Down back color
        /// </summary>
        public Color DownBackColor
        {
            get { return m_DownBackColor; }
            set
            {
                m_DownBackColor = value;
            }
        }
        /// <summary>
        /// Disabled back color
        /// </summary>
        public Color DisabledBackColor
        {
            get { return m_DisabledBackColor; }
            set
            {
                m_DisabledBackColor = value;
            }
        }

        public bool UseTextTop
        {
            get { return m_UseTextTop; }
            set
            {
                // Unlike most setters here, this one and the text-position setters below repaint
                // at once.
                m_UseTextTop = value;
                this.Invalidate();
            }
        }
        public bool UseTextLeft
        {
            get { return m_UseTextLeft; }
            set
            {
                // Also switches horizontal alignment of the main text from centered to
                // left-aligned in OnPaint.
                m_UseTextLeft = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Disabled fore color
        /// </summary>
        public Color DisabledForecolor
        {
            get { return m_DisabledForecolor; }
            set
            {
                // Applied when Enabled is false; the other state colors are ignored in that case.
                m_DisabledForecolor = value;
            }
        }
        /// <summary>
        /// Down fore color
        /// </summary>
        public Color DownForecolor
        {
            get { return m_DownForecolor; }
            set
            {
                m_DownForecolor = value;
            }
        }
        /// <summary>
        /// Hot tracking fore color
        /// </summary>
        public Color HoverForecolor
        {
            get { return m_HoverForecolor; }
            set
            {
                m_HoverForecolor = value;
            }
        }

        /// <summary>
        /// Disabled font
        /// </summary>
        public System.Drawing.Font DisabledFont
        {
            get { return m_DisabledFont; }
            set
            {
                // A null font here makes disabled text use the control's Font.
                m_DisabledFont = value;
            }
        }
        /// <summary>
        /// Down font
        /// </summary>
        public System.Drawing.Font DownFont
        {
            get { return m_DownFont; }
            set
            {
                m_DownFont = value;
            }
        }
        /// <summary>
        /// Hot tracking font
        /// </summary>
        public System.Drawing.Font HoverFont
        {
            get { return m_HoverFont; }
            set
            {
                m_HoverFont = value;
            }
        }

        /// <summary>
        /// Image to be shown when control is in Disabled state
        /// </summary>
        public Image DisabledImage
        {
            get { return m_DisabledImage; }
            // A null value makes the disabled state show NormalImage.
            set { m_DisabledImage = value; }
        }
        /// <summary>
        /// Image to be shown when control is in Down state
        /// </summary>
        public Image DownImage
        {
            get { return m_DownImage; }
            set { m_DownImage = value; }
        }
        /// <summary>
        /// Image to be shown when control is in Hover state
        /// </summary>
        public Image HoverImage
        {
            get { return m_HoverImage; }
            set { m_HoverImage = value; }
        }
        /// <summary>
        /// Image to be shown when control is in Normal state
        /// </summary>
        public Image NormalImage
        {
            get { return m_NormalImage; }
            set { m_NormalImage = value; }
        }

        /// <summary>
        /// Text Top position
        /// </summary>
        public float TextTop
        {
            get { return m_TextTop; }
            set
            {
                // Takes effect only when UseTextTop is true, and it also turns off automatic
                // vertical centering of the text.
                m_TextTop = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// When UseTextLeft=true it sets the text left position
        /// </summary>
        public float TextLeft
        {
            get { return m_TextLeft; }
            set
            {
                // Used as the x origin of the text box; with UseTextLeft on, the text is also
                // aligned to the left of that box.
                m_TextLeft = value;
                this.Invalidate();
            }
        }
        #endregion

        #region Button Id
        public int ControlId
        {
            get { return m_ControlId; }
            set { m_ControlId = value; }
        }
        #endregion

        #region Close Button settings
        /// <summary>
        /// To access the close button settings and its GUI / properties
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public InnerButton CloseButton
        {
            // Replacing the instance resets its state flags; setting it to null disables both the
            // drawing and the hit testing of the close button.
            get { return m_CloseButton; }
            set { m_CloseButton = value; }
        }
        #endregion

        #region Text Width-Height
        public bool UseTextHeight
        {
            // When true, TextHeight replaces the control height as the height of the text layout
            // box.
            get { return m_UseTextHeight; }
            set { m_UseTextHeight = value; }
        }
        public bool UseTextWidth
        {
            get { return m_UseTextWidth; }
            set { m_UseTextWidth = value; }
        }
        public float TextWidth
        {
            // Read only when UseTextWidth is true; it limits the width used for measuring,
            // wrapping and trimming.
            get { return m_TextWidth; }
            set { m_TextWidth = value; }
        }
        public float TextHeight
        {
            get { return m_TextHeight; }
            set { m_TextHeight = value; }
        }
        public bool WrapText
        {
            // When false, NoWrap is added so the text stays on one line and is trimmed with an
            // ellipsis at the box edge.
            get { return m_WrapText; }
            set { m_WrapText = value; }
        }
        #endregion
        #endregion

        #region Constructor
        public TabButton3State()
        {
            // Creates the container and tooltip before anything else can use toolTip1.
            InitializeComponent();
            // OnPaint clears and redraws the whole surface on every invalidate, and double
            // buffering keeps that from flickering.
            this.DoubleBuffered = true;

            // Keeps rendering consistent with the GDI+ Graphics.MeasureString and DrawString calls
            // that OnPaint uses for layout.
            this.UseCompatibleTextRendering = true;
        }
        #endregion

        #region Event Overrides
        #region  OnPaint
        /// <summary>
        /// Builds the whole appearance itself without calling the base painter, except when a step
        /// throws, in which case it hands over to the base RadioButton painting.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            try
            {
                #region Variable declarations

                #region Member Image variables
                // Each value starts null or Empty and is filled in only by the state branch that
                // matches, so the normal state always reaches the fallbacks below.
                Image imgToDraw = null;

                Font tempFont = this.Font;
                System.Drawing.Color tempForeColor = System.Drawing.Color.Empty;

                BorderSettings tempBorder = null;

                System.Drawing.Color tempBackColor = System.Drawing.Color.Empty;
                #endregion

                #region Drawing variables
                float textX = 0;
                float textY = 0;

                #endregion

                eButtonState state = eButtonState.Normal;
                #endregion

                #region Apply normal ,  hover , down override settings
                // Picks the state in this order: disabled if not Enabled, else down if Checked or
                // the Down flag is set, else hover if the Hover flag is set, else normal.
                if (this.Enabled)
                {
                    // Checked is tested first, so a selected tab shows the down look even with no
                    // mouse over it.
                    if (this.Checked)
                    {
                        //Apply Down Settings
                        imgToDraw = m_DownImage;
                        tempFont = m_DownFont;
                        tempForeColor = m_DownForecolor;
                        tempBorder = m_DownBorderSettings;
                        tempBackColor = m_DownBackColor;
                        state = eButtonState.Down;
                    }
                    else if ((m_ButtonState & eButtonState.Down) == eButtonState.Down)
                    {
                        //Apply Down Settings
                        imgToDraw = m_DownImage;
                        tempFont = m_DownFont;
                        tempForeColor = m_DownForecolor;
                        tempBorder = m_DownBorderSettings;
                        tempBackColor = m_DownBackColor;
                        state = eButtonState.Down;
                    }
                    else if ((m_ButtonState & eButtonState.Hover) == eButtonState.Hover)
                    {
                        //Apply Hover settings
                        imgToDraw = m_HoverImage;
                        tempFont = m_HoverFont;
                        tempForeColor = m_HoverForecolor;
                        tempBorder = m_HoverBorderSettings;
                        tempBackColor = m_HoverBackColor;
                        state = eButtonState.Hover;
                    }
                }
                else
                {
                    //Apply Disabled settings
                    imgToDraw = m_DisabledImage;
                    // The disabled branch ignores hover and down flags entirely.
                    tempFont = m_DisabledFont;
                    tempForeColor = m_DisabledForecolor;
                    tempBorder = m_DisabledBorderSettings;
                    tempBackColor = m_DisabledBackColor;
                    state = eButtonState.Disabled;
                }
                #endregion

                #region Set null values to defalult settings/informations
                // First we check if the non normal properties are set so if any is null is set normal values
                if (tempForeColor == System.Drawing.Color.Empty)
                {
                    tempForeColor = this.ForeColor;
                }
                if (tempFont == null)
                {
                    tempFont = this.Font;
                }
                // Reached for the normal state and for any state whose own image is null; the
                // image can still be null if NormalImage is unset.
                if (imgToDraw == null)
                {
                    imgToDraw = this.m_NormalImage;
                }
                if (tempBorder == null)
                {
                    tempBorder = this.m_NormalBorderSettings;
                }
                if (tempBackColor == System.Drawing.Color.Empty)
                {
                    tempBackColor = this.BackColor;
                }
                // Runs after the Empty check, so without transitions any chosen state back color
                // is discarded in favor of BackColor.
                if (!m_UseColorTransition)
                {
                    tempBackColor = this.BackColor;
                }
                #endregion

                #region Text left top positions
                // Without these flags the text box starts at (0, 0) and spans the control.
                if (m_UseTextLeft)
                {
                    textX = m_TextLeft;
                }
                if (m_UseTextTop)
                {
                    textY = m_TextTop;
                }
                #endregion

                // 1. Erase BaseControl (Clear)
                pevent.Graphics.Clear(tempBackColor);

                #region Draw Settings
                #region Resizable button draw operations
                // Worked example: width 120 with a 10-pixel left image and a 12-pixel right image
                // leaves a 98-pixel center strip starting at x = 10.
                if (m_ResizableButton)
                {
                    int iLeftImageWidth = 0;
                    int iRightImageWidth = 0;

                    // With ThreePartImage false, both edge widths stay 0 and the center fill
                    // covers the whole width.
                    if (m_ThreePartImage)
                    {
                        Image imgLeft = null;
                        Image imgRight = null;

                        #region Set the left / right images
                        // The normal state has no case, so both images stay null and take the
                        // normal edge images below.
                        switch (state)
                        {
                            case eButtonState.Hover:
                                imgLeft = m_LeftHoverImage;
                                imgRight = m_RightHoverImage;

                                break;
                            case eButtonState.Down:
                                imgLeft = m_LeftDownImage;
                                imgRight = m_RightDownImage;

                                break;
                            case eButtonState.Disabled:
                                imgLeft = m_LeftDisabledImage;
                                imgRight = m_RightDisabledImage;

                                break;
                        }

                        if (imgLeft == null)
                        {
                            imgLeft = m_LeftNormalImage;
                        }

                        if (imgRight == null)
                        {
                            imgRight = m_RightNormalImage;
                        }

                        if (imgLeft != null)
                        {
                            // Edge images are drawn at their own size; only their widths are used
                            // to size the center strip.
                            pevent.Graphics.DrawImageUnscaled(imgLeft, 0, 0);
                            iLeftImageWidth = imgLeft.Width;
                        }

                        if (imgRight != null)
                        {
                            iRightImageWidth = imgRight.Width;
                            // Right-aligned by subtracting its own width from the control width.
                            pevent.Graphics.DrawImageUnscaled(imgRight, this.Width - iRightImageWidth, 0);
                        }

                        #endregion
                    }

                    System.Drawing.Imaging.ImageAttributes imgAttributes = new System.Drawing.Imaging.ImageAttributes();
                    // Becomes negative if the two edge images are wider than the control together.
                    int iNewWidth = this.Width - iLeftImageWidth - iRightImageWidth;

                    // The state image repeats horizontally and vertically across the strip instead
                    // of being stretched.
                    using (TextureBrush centerBrush = new TextureBrush(imgToDraw, System.Drawing.Drawing2D.WrapMode.Tile))
                    {
                        pevent.Graphics.FillRectangle(centerBrush, iLeftImageWidth, 0, iNewWidth, this.Height);
                    }
                }
                else
                {
                    // A single image drawn at its own size at the origin; any part beyond the
                    // control is clipped.
                    if (imgToDraw != null)
                    {
                        pevent.Graphics.DrawImageUnscaled(imgToDraw, 0, 0);
                    }
                }
                #endregion

                #region  Border Draw operations
                // Each side is drawn only when its width is positive, so a width of 0 turns off
                // that edge.
                if (m_UseColorTransition)
                {
                    if (tempBorder.LeftBorderWidth > 0)
                    {
                        pevent.Graphics.DrawLine(new Pen(tempBorder.LeftBorderColor, tempBorder.LeftBorderWidth), 0, 0, 0, this.Height);
                    }

                    if (tempBorder.TopBorderWidth > 0)
                    {
                        pevent.Graphics.DrawLine(new Pen(tempBorder.TopBorderColor, tempBorder.TopBorderWidth), 0, 0, this.Width, 0);
                    }

                    if (tempBorder.RightBorderWidth > 0)
                    {
                        // Moving the line left by the border width keeps the stroke at the right
                        // edge inside the control.
                        pevent.Graphics.DrawLine(new Pen(tempBorder.RightBorderColor, tempBorder.RightBorderWidth), this.Width - tempBorder.RightBorderWidth, 0, this.Width - tempBorder.RightBorderWidth, this.Height);
                    }

                    if (tempBorder.BottomBorderWidth > 0)
                    {
                        // Same inward offset as the right border, measured from the bottom edge.
                        pevent.Graphics.DrawLine(new Pen(tempBorder.BottomBorderColor, tempBorder.BottomBorderWidth), 0, this.Height - tempBorder.BottomBorderWidth, this.Width, this.Height - tempBorder.BottomBorderWidth);
                    }
                }
                #endregion

                #region Draw Images
                // Each item picks its image with the same state order as the background, then
                // falls back to ImageNormal.
                if (m_AdvancedImageSettings != null && m_AdvancedImageSettings.Count > 0)
                {
                    foreach (ImageSettings iconSetting in this.m_AdvancedImageSettings)
                    {
                        Image imgToDrawHere = null;
                        if (this.Enabled)
                        {
                            if (Checked)
                            {
                                imgToDrawHere = iconSetting.ImageDown;
                            }
                            else if ((m_ButtonState & eButtonState.Down) == eButtonState.Down)
                            {
                                imgToDrawHere = iconSetting.ImageDown;
                            }
                            else if ((m_ButtonState & eButtonState.Hover) == eButtonState.Hover)
                            {
                                imgToDrawHere = iconSetting.ImageHover;
                            }
                        }
                        else
                        {
                            imgToDrawHere = iconSetting.ImageDisabled;
                        }

                        if (imgToDrawHere == null)
                        {
                            imgToDrawHere = iconSetting.ImageNormal;
                        }
                        // Drawn at its own size at the item's ImageLeft and ImageTop offsets in
                        // client pixels.
                        pevent.Graphics.DrawImageUnscaled(imgToDrawHere, iconSetting.ImageLeft, iconSetting.ImageTop);
                    }
                }
                #endregion

                #region Draw Icons
                // The same state selection as the images, applied to icons, with NormalIcon as the
                // fallback.
                if (m_AdvancedIconSettings != null && m_AdvancedIconSettings.Count > 0)
                {
                    foreach (IconSettings iconSetting in this.m_AdvancedIconSettings)
                    {
                        Icon icnToDrawHere = null;
                        if (this.Enabled)
                        {
                            if (Checked)
                            {
                                icnToDrawHere = iconSetting.DownIcon;
                            }
                            else if ((m_ButtonState & eButtonState.Down) == eButtonState.Down)
                            {
                                icnToDrawHere = iconSetting.DownIcon;
                            }
                            else if ((m_ButtonState & eButtonState.Hover) == eButtonState.Hover)
                            {
                                icnToDrawHere = iconSetting.HoverIcon;
                            }
                        }
                        else
                        {
                            icnToDrawHere = iconSetting.DisabledIcon;
                        }

                        if (icnToDrawHere == null)
                        {
                            icnToDrawHere = iconSetting.NormalIcon;
                        }
                        // The target rectangle takes the icon's own size, so the icon is drawn
                        // without scaling.
                        pevent.Graphics.DrawIconUnstretched(icnToDrawHere, new Rectangle(iconSetting.IconLeft, iconSetting.IconTop, icnToDrawHere.Width, icnToDrawHere.Height));
                    }
                }
                #endregion

                #region Draw Close Button
                #region Close Image dEtails
                // Drawn after images and icons and before any text, so text can cover it.
                if (m_CloseButton != null && m_CloseButton.ShowButton)
                {
                    Image imgClose = null;
                    // Down takes priority over Hover, and there is no disabled image for the close
                    // button.
                    if ((m_CloseButton.ButtonState & eButtonState.Down) == eButtonState.Down)
                    {
                        imgClose = m_CloseButton.DownImage;
                    }
                    else if ((m_CloseButton.ButtonState & eButtonState.Hover) == eButtonState.Hover)
                    {
                        imgClose = m_CloseButton.HoverImage;
                    }
                    if (imgClose == null)
                    {
                        imgClose = m_CloseButton.NormalImage;
                    }

                    // Drawn unscaled at the top-left of Bounds; the size of Bounds affects only
                    // hit testing.
                    pevent.Graphics.DrawImageUnscaled(imgClose, m_CloseButton.Bounds.Left, m_CloseButton.Bounds.Top);
                }
                #endregion
                #endregion Close Image Details

                #region Draw Text
                // The layout box defaults to the full client size and shrinks only through the Use
                // flags.
                float textWidth = this.Width;
                float textHeight = this.Height;

                if (m_UseTextWidth)
                {
                    textWidth = m_TextWidth;
                }
                if (m_UseTextHeight)
                {
                    textHeight = m_TextHeight;
                }

                // Then we draw the text
                StringFormat strFormat = new StringFormat();
                // Centered by default; left alignment applies only with UseTextLeft.
                strFormat.Alignment = StringAlignment.Center;
                if (m_UseTextLeft)
                {
                    strFormat.Alignment = StringAlignment.Near;
                }
                strFormat.LineAlignment = StringAlignment.Near;
                // Text that does not fit ends with an ellipsis.
                strFormat.Trimming = StringTrimming.EllipsisCharacter;


                strFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces; // Adding this flag will contain the "space" when text linebreaks on space

                int charactersFitted = 0;
                int linesFilled = 0;
                // Measures first so the format can be adjusted below before the actual draw.
                pevent.Graphics.MeasureString(this.Text, tempFont,
                    new SizeF(textWidth, textHeight), strFormat,
                    out charactersFitted, out linesFilled);

                // Sets the text to the middle of control if single liner 
                // unless UseTextTop = true
                if (!m_UseTextTop)
                {
                    // Worked example: "Videos" has length 6; if all 6 characters fit, the text is
                    // centered vertically, while if only 4 fit it stays top-aligned.
                    if (this.Text.Length <= charactersFitted)
                    {
                        strFormat.LineAlignment = StringAlignment.Center;
                    }
                }

                // keeps the 1 liner if more line(s) than "linesFilled" then we place ... 
                if (linesFilled > 1)
                {
                    // LineLimit shows only whole lines that fit, so a partly visible last line is
                    // dropped rather than cut through.
                    strFormat.FormatFlags |= StringFormatFlags.LineLimit;
                }

                if (!m_WrapText)
                {
                    // Single-line mode overrides the measured result above and always centers
                    // vertically unless a fixed top is set.
                    strFormat.FormatFlags |= StringFormatFlags.NoWrap;
                    if (!m_UseTextTop)
                    {
                        strFormat.LineAlignment = StringAlignment.Center;
                    }
                }

                // Drawn in the chosen state font and fore color inside the box set up above.
                pevent.Graphics.DrawString(this.Text, tempFont, new SolidBrush(tempForeColor), new RectangleF(textX, textY, textWidth, textHeight), strFormat);

                #endregion

                #region Advanced Text Settings
                // Extra text items drawn over the main text, each in its own font and color chosen
                // by state.
                if (m_AdvancedTextSettings != null && m_AdvancedTextSettings.Count > 0)
                {
                    foreach (TextSettings txtSetting in m_AdvancedTextSettings)
                    {
                        Font fontTemp = null;
                        System.Drawing.Color colTemp = System.Drawing.Color.Transparent;

                        if (this.Enabled)
                        {
                            if (Checked)
                            {
                                fontTemp = txtSetting.TextDownFont;
                                colTemp = txtSetting.TextDownColor;
                            }
                            else if ((m_ButtonState & eButtonState.Down) == eButtonState.Down)
                            {
                                fontTemp = txtSetting.TextDownFont;
                                colTemp = txtSetting.TextDownColor;
                            }
                            else if ((m_ButtonState & eButtonState.Hover) == eButtonState.Hover)
                            {
                                fontTemp = txtSetting.TextHoverFont;
                                colTemp = txtSetting.TextHoverColor;
                            }
                        }
                        else
                        {
                            fontTemp = txtSetting.TextDisabledFont;
                            colTemp = txtSetting.TextDisabledColor;
                        }

                        // Font and color fall back as a pair, so a state's color is used only when
                        // that state's font is set.
                        if (fontTemp == null)
                        {
                            fontTemp = txtSetting.TextNormalFont;
                            colTemp = txtSetting.TextNormalColor;
                        }

                        // If the normal font is also null, the control's Font is used while the
                        // color stays the normal color.
                        if (fontTemp == null)
                        {
                            fontTemp = this.Font;
                        }

                        // Then we draw the text
                        StringFormat strFormat1 = new StringFormat();
                        strFormat1.Alignment = StringAlignment.Near;
                        strFormat1.LineAlignment = StringAlignment.Near;
                        // Extra texts are trimmed at a character boundary with no ellipsis.
                        strFormat1.Trimming = StringTrimming.Character;

                        strFormat1.FormatFlags = StringFormatFlags.MeasureTrailingSpaces; // Adding this flag will contain the "space" when text linebreaks on space

                        int charactersFitted1 = 0;
                        int linesFilled1 = 0;
                        // Measured against the full control size, not against the space left after
                        // TextLeft and TextTop.
                        pevent.Graphics.MeasureString(txtSetting.Text, fontTemp,
                            new SizeF(this.Width, this.Height), strFormat1,
                            out charactersFitted1, out linesFilled1);

                        // keeps the 1 liner if more line(s) than "linesFilled" then we place ... 
                        if (linesFilled1 > 1)
                        {
                            strFormat1.FormatFlags |= StringFormatFlags.LineLimit;
                        }

                        // The box starts at the item's offset but keeps the full control size, so
                        // text running past the right or bottom edge is clipped.
                        pevent.Graphics.DrawString(txtSetting.Text, fontTemp, new SolidBrush(colTemp), new RectangleF(txtSetting.TextLeft, txtSetting.TextTop, this.Width, this.Height), strFormat1);
                    }
                }
                #endregion

                #region Handle the animation

                // Drawn last, so the animated image appears above everything else.
                if (m_ImageToAnimate != null)
                {
                    // Advances the frame of every image registered with ImageAnimator before the
                    // current frame is drawn.
                    ImageAnimator.UpdateFrames();

                    pevent.Graphics.DrawImageUnscaled(m_ImageToAnimate, m_AnimatedImageLoc);

                }
                #endregion

                #endregion
            }
            catch (Exception)
            {
                // Any exception in the custom painting leaves the normal RadioButton appearance
                // for this paint only.
                base.OnPaint(pevent);
            }

        }
        #endregion

        #region OnEnabledChanged
        protected override void OnEnabledChanged(EventArgs e)
        {
            // Enabled changes which state OnPaint picks, so the control must repaint.
            base.OnEnabledChanged(e);
            try
            {
                // Then any other repaing after the enabled setting changed.
                this.Invalidate();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region OnMouseEnter
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            try
            {
                // Only the Hover bit is added, so a Down bit that is already set stays as it is.
                m_ButtonState |= eButtonState.Hover;

                // Then repaints the control
                this.Invalidate();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region OnMouseDown
        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            // Only the left button changes state; other buttons are passed to the base class with
            // no visual effect.
            base.OnMouseDown(mevent);
            try
            {
                // Set the state of the button to down
                if (mevent.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    if (m_CloseButton != null && m_CloseButton.ShowButton)
                    {
                        // mevent.Location is in client coordinates, so Bounds must be given in the
                        // tab's client coordinates as well.
                        if (m_CloseButton.Bounds.Contains(mevent.Location))
                        {
                            // A press on the close button marks only the close button as down,
                            // leaving the tab's own look unchanged.
                            m_CloseButton.ButtonState |= eButtonState.Down;
                        }
                        else
                        {
                            m_ButtonState |= eButtonState.Down;
                        }
                    }
                    else
                    {
                        m_ButtonState |= eButtonState.Down;
                    }
                    // Then repaints the control
                    this.Invalidate();
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region OnMouseLeave
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            try
            {
                // Down is left set here, so dragging out while pressed keeps the down look until
                // the mouse button is released.
                m_ButtonState &= ~eButtonState.Hover;

                // Then repaints the control
                this.Invalidate();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region OnMouseUp
        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            try
            {
                // Set the state of the button to normal
                if (mevent.Button == System.Windows.Forms.MouseButtons.Left) // Only checks for the left button
                {
                    if (m_CloseButton != null && m_CloseButton.ShowButton)
                    {
                        // Both Down bits are cleared on release, whichever part was pressed.
                        m_CloseButton.ButtonState &= ~eButtonState.Down;
                    }

                    m_ButtonState &= ~eButtonState.Down;

                    // Then repaints the control
                    this.Invalidate();
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region OnMouseMove
        protected override void OnMouseMove(MouseEventArgs mevent)
        {
            // Tracks hover for the close button only; the tab's own hover comes from OnMouseEnter
            // and OnMouseLeave.
            base.OnMouseMove(mevent);
            if (m_CloseButton != null && m_CloseButton.ShowButton)
            {
                if (m_CloseButton.Bounds.Contains(mevent.Location))
                {
                    // Acts only when the hover bit changes, so moving inside the bounds does not
                    // repaint or reshow the tooltip.
                    if ((m_CloseButton.ButtonState & eButtonState.Hover) != eButtonState.Hover)
                    {
                        m_CloseButton.ButtonState |= eButtonState.Hover;

                        // Then repaints the control
                        this.Invalidate();

                        toolTip1.Hide(this);
                        // Hide is called first so the tooltip shows fresh, 20 pixels below the
                        // cursor.
                        toolTip1.Show(m_CloseButton.ToolTipText, this, mevent.X, mevent.Y + 20);
                    }
                }
                else
                {
                    if ((m_CloseButton.ButtonState & eButtonState.Hover) == eButtonState.Hover)
                    {
                        m_CloseButton.ButtonState &= ~eButtonState.Hover;

                        // Then repaints the control
                        this.Invalidate();

                        // Hiding here also hides any tooltip set through SetTabToolTip, because
                        // both use toolTip1.
                        toolTip1.Hide(this);
                    }
                }
            }
        }
        #endregion

        #region OnCheckedChanged
        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            try
            {
                // Checked selects the down look in OnPaint, so the tab must redraw when it
                // changes.
                this.Invalidate();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region OnClick
        protected override void OnClick(EventArgs e)
        {
            // Hit-tests the current cursor position, converted to client coordinates, because the
            // click event carries no location.
            if (m_CloseButton != null && m_CloseButton.ShowButton)
            {
                if (m_CloseButton.Bounds.Contains(this.PointToClient(Control.MousePosition)))
                {
                    // A close click raises only CloseButtonClicked; base.OnClick is skipped, so
                    // the tab is not checked and Click is not raised.
                    if (this.CloseButtonClicked != null)
                        this.CloseButtonClicked(this, e);
                }
                else
                {
                    base.OnClick(e);
                }
            }
            else
            {
                base.OnClick(e);
            }
        }
        #endregion
        #endregion

        #region public functions
        /// <summary>
        /// Attaches hover text to the whole tab through the same toolTip1 that the close button
        /// uses.
        /// </summary>
        public void SetTabToolTip(string sTooltip)
        {
            try
            {
                this.toolTip1.SetToolTip(this, sTooltip);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Animation
        /// <summary>
        /// Registers OnFrameChanged with ImageAnimator; each frame change invalidates the control,
        /// and OnPaint advances and draws the frame at oPoint.
        /// </summary>
        public void AnimateImage(Image img, Point oPoint)
        {
            try
            {
                this.m_ImageToAnimate = img;
                this.m_AnimatedImageLoc = oPoint;
                // The handler is kept in a field so StopAnimation can unregister the same delegate
                // instance.
                m_EventHandler = new System.EventHandler(OnFrameChanged);
                ImageAnimator.Animate(m_ImageToAnimate, m_EventHandler);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Unregisters the handler and clears the fields, so OnPaint no longer draws the animated
        /// image.
        /// </summary>
        public void StopAnimation()
        {
            try
            {
                ImageAnimator.StopAnimate(m_ImageToAnimate, m_EventHandler);
                m_ImageToAnimate = null;
                m_EventHandler = null;
            }
            catch (Exception)
            {
            }
        }

        private void OnFrameChanged(Object sender, EventArgs oArgs)
        {
            try
            {
                // Repainting is what makes OnPaint call UpdateFrames and draw the next frame.
                this.Invalidate();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // The container owns toolTip1, so disposing it also disposes the tooltip.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tooltip is created inside the container so that Dispose releases it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region Inner classes
        /// <summary>
        /// A plain data holder for the close button; the owning tab hit-tests it, updates its flags
        /// and draws it.
        /// </summary>
        public class InnerButton
        {
            #region Member variables
            /// <summary>
            /// Hit area in the owning tab's client coordinates; its top-left corner is also where
            /// the image is drawn.
            /// </summary>
            private System.Drawing.Rectangle m_Bounds;
            private System.Drawing.Image m_NormalImage;
            private System.Drawing.Image m_HoverImage;
            private System.Drawing.Image m_DownImage;
            private bool m_ShowButton;
            /// <summary>
            /// Bit flags set and cleared by the owning tab's mouse handlers; Down beats Hover when
            /// drawing.
            /// </summary>
            private eButtonState m_ButtonState = eButtonState.Normal;
            /// <summary>
            /// Shown 20 pixels below the cursor when the pointer enters Bounds.
            /// </summary>
            private string m_ToolTipText = string.Empty;
            #endregion

            #region Public properties
            public string ToolTipText
            {
                get
                {
                    return m_ToolTipText;
                }
                set
                {
                    m_ToolTipText = value;
                }
            }

            public eButtonState ButtonState
            {
                get { return m_ButtonState; }
                set { m_ButtonState = value; }
            }

            public bool ShowButton
            {
                // When false, the close button is neither drawn nor hit-tested, and every click
                // goes to the tab.
                get { return m_ShowButton; }
                set { m_ShowButton = value; }
            }
            #region Images
            public System.Drawing.Image DownImage
            {
                get { return m_DownImage; }
                set { m_DownImage = value; }
            }

            public System.Drawing.Image HoverImage
            {
                get { return m_HoverImage; }
                set { m_HoverImage = value; }
            }

            public System.Drawing.Image NormalImage
            {
                get { return m_NormalImage; }
                set { m_NormalImage = value; }
            }
            #endregion

            public System.Drawing.Rectangle Bounds
            {
                get { return m_Bounds; }
                set { m_Bounds = value; }
            }
            #endregion
        }
        #endregion
    }
}
