/*
 * Shows a borderless form covering the primary screen whose gray colour is the transparency key,
 * so only a red outline and red grab handles appear over the desktop, marking a capture rectangle
 * held by the panel p. Nine 8-pixel labels on the form act as handles: a press records the mouse
 * point, panel location and size, hides the handles and shows four solid strips; each move
 * recomputes p from the total mouse travel; release rebuilds the handles around the new bounds.
 * After a drag the new bounds go to Program.oMainForm through UpdateCustomResolution, and the main
 * form is placed beside the rectangle. The public ChangeResolution and ReCalculate methods change
 * p without reporting back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FastScreenRecorder
{
    public partial class frmAreaSelection : System.Windows.Forms.Form
    {
        #region User Declarations
        /// <summary>
        /// Holds the selected area; its Bounds are the result exposed through AreaBounds, and its
        /// gray back colour matches the form's transparency key so its interior is see-through.
        /// </summary>
        Panel p = new Panel();

        /// <summary>
        /// Eight edge and corner handles plus a centre move handle; they are children of the form
        /// rather than of p, so they must be repositioned whenever p moves or resizes.
        /// </summary>
        Label lblBottomRight = new Label();
        Label lblTopRight = new Label();
        Label lblTopLeft = new Label();
        Label lblBottomLeft = new Label();
        Label lblBottom = new Label();
        Label lblRight = new Label();
        Label lblTop = new Label();
        Label lblLeft = new Label();
        Label lblCenter = new Label();

        /// <summary>
        /// One-pixel solid strips inside p that replace the dashed outline while a drag is in
        /// progress.
        /// </summary>
        Label lblLeftBorder = new Label();
        Label lblRightBorder = new Label();
        Label lblTopBorder = new Label();
        Label lblBottomBorder = new Label();

        /// <summary>
        /// Mouse position at button press, in the pressed handle's client coordinates; because the
        /// handle is not moved during a drag, e.X minus this value is the total travel since the
        /// press.
        /// </summary>
        Point pStartPoint = new Point();
        /// <summary>
        /// Panel location at press; handles that move the top or left edge add the travel to this
        /// saved value instead of to the current location, so repeated move events do not
        /// accumulate.
        /// </summary>
        Point pPanelStartPoint = new Point();
        /// <summary>
        /// Panel size at press, the base that each move event adds the travel to or subtracts it
        /// from.
        /// </summary>
        Size pCurrentSize = new Size();

        bool inProgress = false;
        /// <summary>
        /// When true, p_Paint draws the dashed outline; when false it clears the panel to the
        /// transparent gray.
        /// </summary>
        bool bShowRect = false;
        /// <summary>
        /// Set on press and cleared on release; every MouseMove handler does nothing while it is
        /// false, so plain hovering over a handle changes nothing.
        /// </summary>
        bool bResizeProgress = false;
        #endregion

        #region Properties
        /// <summary>
        /// Selected rectangle in form client coordinates; the borderless form is given the primary
        /// screen's bounds, so these match primary-screen pixel positions.
        /// </summary>
        public Rectangle AreaBounds
        {
            get { return p.Bounds; }
        }

        #endregion

        #region Drawing Area Selection

        public frmAreaSelection()
        {
            InitializeComponent();

            // Any exception during setup is written to the program's error log and not rethrown;
            // every method here follows the same pattern, logging the method name, the message and
            // this type's name.
            try
            {
                //Set Main Form
                this.WindowState = FormWindowState.Maximized;
                // No border and manual placement let the form take exactly
                // Screen.PrimaryScreen.Bounds in the next lines.
                this.FormBorderStyle = FormBorderStyle.None;
                this.StartPosition = FormStartPosition.Manual;
                this.Bounds = Screen.PrimaryScreen.Bounds;
                this.BackColor = Color.Gray;
                // Pixels painted in the transparency key colour are not drawn, so with a gray
                // background the desktop shows through everywhere except the red outline and
                // handles.
                this.TransparencyKey = Color.Gray;

                //Set Panel
                p.BackColor = Color.Gray;
                p.BorderStyle = BorderStyle.None;
                // Stays hidden until the Load handler sizes it from the Program settings.
                p.Visible = false;
                // Every resize handler clamps its computed width and height against this 120 by
                // 120 minimum before testing the screen edges.
                p.MinimumSize = new Size(120, 120);

                //Bottom Right
                lblBottomRight.BackColor = Color.Red;
                lblBottomRight.Cursor = Cursors.SizeNWSE;
                lblBottomRight.Width = 8;
                lblBottomRight.Height = 8;
                // Positions set here come from p's bounds at construction and the handles start
                // hidden; ShowLabelsAndPosition recomputes them from the real bounds before any
                // are shown. For p at (100,100) sized 640 by 480 this corner handle goes to
                // (732,572), its 8-pixel square ending exactly at the panel corner.
                lblBottomRight.Left = p.Left + p.Width - 8;
                lblBottomRight.Top = p.Top + p.Height - 8;
                lblBottomRight.Visible = false;
                lblBottomRight.MouseDown += new MouseEventHandler(lblBottomRight_MouseDown);
                lblBottomRight.MouseUp += new MouseEventHandler(lblBottomRight_MouseUp);
                lblBottomRight.MouseMove += new MouseEventHandler(lblBottomRight_MouseMove);

                //Top Right
                lblTopRight.BackColor = Color.Red;
                lblTopRight.Cursor = Cursors.SizeNESW;
                lblTopRight.Width = 8;
                lblTopRight.Height = 8;
                lblTopRight.Left = p.Left + p.Width - 8;
                lblTopRight.Top = p.Top;
                lblTopRight.Visible = false;
                lblTopRight.MouseDown += new MouseEventHandler(lblTopRight_MouseDown);
                lblTopRight.MouseUp += new MouseEventHandler(lblTopRight_MouseUp);
                lblTopRight.MouseMove += new MouseEventHandler(lblTopRight_MouseMove);

                //Top Left
                lblTopLeft.BackColor = Color.Red;
                lblTopLeft.Cursor = Cursors.SizeNWSE;
                lblTopLeft.Width = 8;
                lblTopLeft.Height = 8;
                lblTopLeft.Left = p.Left;
                lblTopLeft.Top = p.Top;
                lblTopLeft.Visible = false;
                lblTopLeft.MouseDown += new MouseEventHandler(lblTopLeft_MouseDown);
                lblTopLeft.MouseUp += new MouseEventHandler(lblTopLeft_MouseUp);
                lblTopLeft.MouseMove += new MouseEventHandler(lblTopLeft_MouseMove);

                //Bottom Left
                lblBottomLeft.BackColor = Color.Red;
                lblBottomLeft.Cursor = Cursors.SizeNESW;
                lblBottomLeft.Width = 8;
                lblBottomLeft.Height = 8;
                lblBottomLeft.Left = p.Left;
                lblBottomLeft.Top = p.Top + p.Height - 8;
                lblBottomLeft.Visible = false;
                lblBottomLeft.MouseDown += new MouseEventHandler(lblBottomLeft_MouseDown);
                lblBottomLeft.MouseUp += new MouseEventHandler(lblBottomLeft_MouseUp);
                lblBottomLeft.MouseMove += new MouseEventHandler(lblBottomLeft_MouseMove);

                //Bottom
                lblBottom.BackColor = Color.Red;
                lblBottom.Cursor = Cursors.SizeNS;
                lblBottom.Width = 8;
                lblBottom.Height = 8;
                // Centred horizontally: (640 - 8) / 2 = 316, so for a panel at x = 100 the
                // handle's left is 416 and its middle lies on the panel's vertical centre line.
                lblBottom.Left = p.Left + (p.Width - 8) / 2;
                lblBottom.Top = p.Top + p.Height - 8;
                lblBottom.Visible = false;
                lblBottom.MouseDown += new MouseEventHandler(lblBottom_MouseDown);
                lblBottom.MouseUp += new MouseEventHandler(lblBottom_MouseUp);
                lblBottom.MouseMove += new MouseEventHandler(lblBottom_MouseMove);

                //Right
                lblRight.BackColor = Color.Red;
                lblRight.Cursor = Cursors.SizeWE;
                lblRight.Width = 8;
                lblRight.Height = 8;
                lblRight.Left = p.Left + p.Width - 8;
                lblRight.Top = p.Top + (p.Height - 8) / 2;
                lblRight.Visible = false;
                lblRight.MouseDown += new MouseEventHandler(lblRight_MouseDown);
                lblRight.MouseUp += new MouseEventHandler(lblRight_MouseUp);
                lblRight.MouseMove += new MouseEventHandler(lblRight_MouseMove);

                //Top
                lblTop.BackColor = Color.Red;
                lblTop.Cursor = Cursors.SizeNS;
                lblTop.Width = 8;
                lblTop.Height = 8;
                lblTop.Left = p.Left + (p.Width - 8) / 2;
                lblTop.Top = p.Top;
                lblTop.Visible = false;
                lblTop.MouseDown += new MouseEventHandler(lblTop_MouseDown);
                lblTop.MouseUp += new MouseEventHandler(lblTop_MouseUp);
                lblTop.MouseMove += new MouseEventHandler(lblTop_MouseMove);

                //Left
                lblLeft.BackColor = Color.Red;
                lblLeft.Cursor = Cursors.SizeWE;
                lblLeft.Width = 8;
                lblLeft.Height = 8;
                lblLeft.Left = p.Left;
                lblLeft.Top = p.Top + (p.Height - 8) / 2;
                lblLeft.Visible = false;
                lblLeft.MouseDown += new MouseEventHandler(lblLeft_MouseDown);
                lblLeft.MouseUp += new MouseEventHandler(lblLeft_MouseUp);
                lblLeft.MouseMove += new MouseEventHandler(lblLeft_MouseMove);

                //Center
                lblCenter.BackColor = Color.Red;
                // The centre handle moves the panel without resizing it, which its four-way cursor
                // reflects.
                lblCenter.Cursor = Cursors.SizeAll;
                lblCenter.Width = 8;
                lblCenter.Height = 8;
                lblCenter.Left = p.Left + (p.Width - 8) / 2;
                lblCenter.Top = p.Top + (p.Height - 8) / 2;
                lblCenter.Visible = false;
                lblCenter.MouseDown += new MouseEventHandler(lblCenter_MouseDown);
                lblCenter.MouseUp += new MouseEventHandler(lblCenter_MouseUp);
                lblCenter.MouseMove += new MouseEventHandler(lblCenter_MouseMove);

                //Left Border
                lblLeftBorder.AutoSize = false;
                lblLeftBorder.Width = 1;
                lblLeftBorder.BackColor = Color.Red;
                lblLeftBorder.Left = 0;
                lblLeftBorder.Top = 0;
                lblLeftBorder.Height = p.Height;
                // Anchoring to top, bottom and left keeps the strip on the left edge at full
                // height as p is resized, so the strips need no repositioning during a drag.
                lblLeftBorder.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);

                //Right Border
                lblRightBorder.AutoSize = false;
                lblRightBorder.Width = 1;
                lblRightBorder.BackColor = Color.Red;
                // Placed on the last pixel column; the Right anchor then keeps it there as p's
                // width changes.
                lblRightBorder.Left = p.Width - 1;
                lblRightBorder.Top = 0;
                lblRightBorder.Height = p.Height;
                lblRightBorder.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right);

                //Top Border
                lblTopBorder.AutoSize = false;
                lblTopBorder.Width = p.Width;
                lblTopBorder.BackColor = Color.Red;
                lblTopBorder.Left = 0;
                lblTopBorder.Top = 0;
                lblTopBorder.Height = 1;
                lblTopBorder.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);

                //Bottom Border
                lblBottomBorder.AutoSize = false;
                lblBottomBorder.Width = p.Width;
                lblBottomBorder.BackColor = Color.Red;
                lblBottomBorder.Left = 0;
                lblBottomBorder.Top = p.Height - 1;
                lblBottomBorder.Height = 1;
                lblBottomBorder.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);

                // The strips start hidden; HideLabels shows them when a drag starts and
                // ShowLabelsAndPosition hides them again.
                lblLeftBorder.Visible = false;
                lblRightBorder.Visible = false;
                lblTopBorder.Visible = false;
                lblBottomBorder.Visible = false;

                // The strips are children of p, so their coordinates are relative to the panel,
                // while the handles added below use the form's coordinates.
                p.Controls.Add(lblLeftBorder);
                p.Controls.Add(lblRightBorder);
                p.Controls.Add(lblTopBorder);
                p.Controls.Add(lblBottomBorder);

                //Add Panel
                this.Controls.Add(p);

                //Add Labels
                this.Controls.Add(lblBottomRight);
                this.Controls.Add(lblTopRight);
                this.Controls.Add(lblTopLeft);
                this.Controls.Add(lblBottomLeft);
                this.Controls.Add(lblBottom);
                this.Controls.Add(lblRight);
                this.Controls.Add(lblTop);
                this.Controls.Add(lblLeft);
                this.Controls.Add(lblCenter);
                
                // A cross cursor shows over the form until the Load handler switches to the arrow.
                this.Cursor = Cursors.Cross;
                this.FormClosing += new FormClosingEventHandler(TopForm_FormClosing);
                // The outline is drawn in p_Paint, which checks bShowRect on each repaint.
                p.Paint += new PaintEventHandler(p_Paint);
                // Re-places the main form beside the rectangle whenever the main form reports a
                // size change.
                Program.oMainForm.MainFormSizeChanged += new frmMain.delMainFormSizeChanged(oMainForm_MainFormSizeChanged);
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("frmAreaSelection", ex.Message, this.GetType().Name);
            }
        }

        /// <summary>
        /// Called after the main form changes size, so its placement is recomputed against the
        /// current rectangle with the new main form dimensions.
        /// </summary>
        void oMainForm_MainFormSizeChanged(object sender)
        {
            try
            {
                PositionMainForm();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("oMainForm_MainFormSizeChanged", ex.Message, this.GetType().Name);
            }
        }

        /// <summary>
        /// Draws a 2-pixel dashed red outline along p's edges while bShowRect is true; otherwise
        /// fills the panel with the transparency colour so none of it is visible.
        /// </summary>
        private void p_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                if (bShowRect)
                {
                    // GDI+ scales dash pattern entries by the pen width, so with width 2 this
                    // gives 30-pixel dashes separated by 30-pixel gaps.
                    float[] dashVals = { 15, 15 };
                    Pen oPen = new Pen(Color.Red);
                    oPen.Width = 2;
                    oPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    oPen.DashPattern = dashVals;

                    e.Graphics.DrawLine(oPen, 1, 1, p.Width - 1, 0);
                    e.Graphics.DrawLine(oPen, 0, 0, 1, p.Height - 1);
                    e.Graphics.DrawLine(oPen, p.Width - 1, 1, p.Width - 1, p.Height - 1);
                    e.Graphics.DrawLine(oPen, 0, p.Height - 1, p.Width - 1, p.Height - 1);
                }
                else
                {
                    // Gray equals the form's TransparencyKey, so clearing to it erases an earlier
                    // outline instead of painting a visible fill.
                    e.Graphics.Clear(Color.Gray);
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("p_Paint", ex.Message, this.GetType().Name);
            }
        }

        /// <summary>
        /// Switches to the dragging look: hides all nine handles, turns off the dashed outline and
        /// shows the anchored solid strips, which follow p's edges on their own while the handles
        /// stay hidden at their old spots.
        /// </summary>
        private void HideLabels()
        {
            try
            {
                lblBottomRight.Visible = false;
                lblTopRight.Visible = false;
                lblTopLeft.Visible = false;
                lblBottomLeft.Visible = false;
                lblBottom.Visible = false;
                lblRight.Visible = false;
                lblTop.Visible = false;
                lblLeft.Visible = false;
                lblCenter.Visible = false;
                bShowRect = false;
                lblLeftBorder.Visible = true;
                lblRightBorder.Visible = true;
                lblTopBorder.Visible = true;
                lblBottomBorder.Visible = true;
                // Repaints at once so p_Paint, now with bShowRect false, removes the dashed
                // outline before the first move event.
                p.Refresh();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("HideLabels", ex.Message, this.GetType().Name);
            }
        }

        /// <summary>
        /// Used at the end of every drag, where the new bounds came from the user and must be
        /// reported to the main form.
        /// </summary>
        private void ShowLabelsAndPosition()
        {
            try
            {
                ShowLabelsAndPosition(false);
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("ShowLabelsAndPosition", ex.Message, this.GetType().Name);
            }
        }

        /// <summary>
        /// Restores the resting look after any change to p: dashed outline on, solid strips off,
        /// and handles rebuilt around p unless Program.bFullScreen is set, in which case they stay
        /// hidden and the area cannot be dragged. With bFromMain false the new bounds are also sent
        /// to the main form; the public methods pass true, so they never reach
        /// UpdateCustomResolution.
        /// </summary>
        private void ShowLabelsAndPosition(bool bFromMain)
        {
            try
            {
                bShowRect = true;
                if (!Program.bFullScreen)
                {
                    // Handle coordinates repeat the constructor's formulas but now use p's current
                    // bounds; for p at (100,100) sized 640 by 480 the centre handle lands at
                    // (416,336).
                    lblBottomRight.Left = p.Left + p.Width - 8;
                    lblBottomRight.Top = p.Top + p.Height - 8;
                    lblBottomRight.Visible = true;
                    lblTopRight.Left = p.Left + p.Width - 8;
                    lblTopRight.Top = p.Top;
                    lblTopRight.Visible = true;
                    lblTopLeft.Left = p.Left;
                    lblTopLeft.Top = p.Top;
                    lblTopLeft.Visible = true;
                    lblBottomLeft.Left = p.Left;
                    lblBottomLeft.Top = p.Top + p.Height - 8;
                    lblBottomLeft.Visible = true;
                    lblBottom.Left = p.Left + (p.Width - 8) / 2;
                    lblBottom.Top = p.Top + p.Height - 8;
                    lblBottom.Visible = true;
                    lblRight.Left = p.Left + p.Width - 8;
                    lblRight.Top = p.Top + (p.Height - 8) / 2;
                    lblRight.Visible = true;
                    lblTop.Left = p.Left + (p.Width - 8) / 2;
                    lblTop.Top = p.Top;
                    lblTop.Visible = true;
                    lblLeft.Left = p.Left;
                    lblLeft.Top = p.Top + (p.Height - 8) / 2;
                    lblLeft.Visible = true;
                    lblCenter.Left = p.Left + (p.Width - 8) / 2;
                    lblCenter.Top = p.Top + (p.Height - 8) / 2;
                    lblCenter.Visible = true;

                    lblBottomRight.Visible = true;
                    lblTopRight.Visible = true;
                    lblTopLeft.Visible = true;
                    lblBottomLeft.Visible = true;
                    lblBottom.Visible = true;
                    lblRight.Visible = true;
                    lblTop.Visible = true;
                    lblLeft.Visible = true;
                    lblCenter.Visible = true;
                    // Raising each handle above p in the z-order keeps it visible and clickable
                    // where it overlaps the panel; lblCenter is raised last and ends on top.
                    lblBottomRight.BringToFront();
                    lblTopRight.BringToFront();
                    lblTopLeft.BringToFront();
                    lblBottomLeft.BringToFront();
                    lblBottom.BringToFront();
                    lblRight.BringToFront();
                    lblTop.BringToFront();
                    lblLeft.BringToFront();
                    lblCenter.BringToFront();
                }
                else
                {
                    lblBottomRight.Visible = false;
                    lblTopRight.Visible = false;
                    lblTopLeft.Visible = false;
                    lblBottomLeft.Visible = false;
                    lblBottom.Visible = false;
                    lblRight.Visible = false;
                    lblTop.Visible = false;
                    lblLeft.Visible = false;
                    lblCenter.Visible = false;
                }


                // The dashed outline drawn in p_Paint takes over from the solid drag strips.
                lblLeftBorder.Visible = false;
                lblRightBorder.Visible = false;
                lblTopBorder.Visible = false;
                lblBottomBorder.Visible = false;

                if (!bFromMain)
                {
                    // Raises the main form, then passes it the rectangle's width, height, left and
                    // top in that order.
                    Program.oMainForm.BringToFront();
                    Program.oMainForm.UpdateCustomResolution(p.Width, p.Height, p.Left, p.Top);
                }


                // Placement runs after the bounds are final, and the Refresh repaints p with
                // bShowRect true so the dashed outline appears.
                PositionMainForm();
                p.Refresh();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("ShowLabelsAndPosition", ex.Message, this.GetType().Name);
            }
        }

        /// <summary>
        /// Places Program.oMainForm in the first free band around the rectangle larger than the
        /// main form, testing below, above, right and left in that order, otherwise inside the
        /// rectangle's bottom-right corner. Example: form height 1080, p at (100,100) sized 640 by
        /// 480, main form 400 by 300; space below is 1080 - 580 = 500, more than 300, so the main
        /// form goes to top 580 and left 740 - 400 = 340.
        /// </summary>
        private void PositionMainForm()
        {
            try
            {
                // Free space on each side of p measured within this form: below, right of, above
                // and left of the rectangle.
                int nBottom = this.Height - (p.Top + p.Height);
                int nRight = this.Width - (p.Left + p.Width);
                int nTop = p.Top;
                int nLeft = p.Left;
                
                // The test is strictly greater, so when a gap exactly equals the main form's
                // height the next side is tried.
                if (nBottom > Program.oMainForm.Height)
                {
                    Program.oMainForm.Top = p.Top + p.Height;
                    // Right-aligned with the rectangle; a main form wider than p.Left + p.Width
                    // would get a negative left, which the check below raises to 0.
                    Program.oMainForm.Left = p.Left + p.Width - Program.oMainForm.Width;

                    if (Program.oMainForm.Left < 0)
                    {
                        Program.oMainForm.Left = 0;
                    }
                }
                else if (nTop > Program.oMainForm.Height)
                {
                    // Sits directly above the rectangle, again right-aligned with it.
                    Program.oMainForm.Top = p.Top - Program.oMainForm.Height;
                    Program.oMainForm.Left = p.Left + p.Width - Program.oMainForm.Width;
                    if (Program.oMainForm.Left < 0)
                    {
                        Program.oMainForm.Left = 0;
                    }
                }
                else if (nRight > Program.oMainForm.Width)
                {
                    // Beside the rectangle on the right, with its bottom aligned to the
                    // rectangle's bottom.
                    Program.oMainForm.Top = p.Top + p.Height - Program.oMainForm.Height;
                    Program.oMainForm.Left = p.Left + p.Width;

                    if (Program.oMainForm.Left < 0)
                    {
                        Program.oMainForm.Left = 0;
                    }
                }
                else if (nLeft > Program.oMainForm.Width)
                {
                    Program.oMainForm.Top = p.Top + p.Height - Program.oMainForm.Height;
                    // Ends just left of the rectangle; since this branch requires p.Left to exceed
                    // the main form width, the resulting left is positive.
                    Program.oMainForm.Left = p.Left - Program.oMainForm.Width;
                    if (Program.oMainForm.Left < 0)
                    {
                        Program.oMainForm.Left = 0;
                    }
                }
                else
                {
                    // No side has room, so the main form overlaps the rectangle, 10 pixels in from
                    // its bottom and right edges.
                    Program.oMainForm.Top = p.Top + p.Height - 10 - Program.oMainForm.Height;
                    Program.oMainForm.Left = p.Left + p.Width - 10 - Program.oMainForm.Width;

                    if (Program.oMainForm.Left < 0)
                    {
                        Program.oMainForm.Left = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("PositionMainForm", ex.Message, this.GetType().Name);
            }
        }

        #region Bottom Right
        /// <summary>
        /// Starts a bottom-right resize: records the press point and panel size, captures the mouse
        /// so moves keep arriving while the cursor is outside the 8-pixel handle, and switches to
        /// the dragging look. The other handles' MouseDown handlers take the same steps and also
        /// record the panel location.
        /// </summary>
        private void lblBottomRight_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // e.X and e.Y are relative to the handle label, not to the form.
                pStartPoint = new Point(e.X, e.Y);
                pCurrentSize = p.Size;
                lblBottomRight.Capture = true;
                bResizeProgress = true;
                HideLabels();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblBottomRight_MouseDown", ex.Message, this.GetType().Name);
            }
        }

        /// <summary>
        /// Ends the drag: rebuilds handles and outline around the new bounds and reports them to
        /// the main form, then releases capture and stops move handling. Every handle's MouseUp
        /// works the same way.
        /// </summary>
        private void lblBottomRight_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                ShowLabelsAndPosition();
                lblBottomRight.Capture = false;
                bResizeProgress = false;
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblBottomRight_MouseUp", ex.Message, this.GetType().Name);
            }
        }

        /// <summary>
        /// Changes width and height by the travel since the press while p's top-left corner stays
        /// put. Example: size 640 by 480 at press and travel (50,-20) give 690 by 460. A move whose
        /// result would end past the right or bottom of the primary screen is ignored, leaving p as
        /// the previous event set it.
        /// </summary>
        private void lblBottomRight_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (bResizeProgress)
                {
                    int nDX = e.X - pStartPoint.X;
                    int nDY = e.Y - pStartPoint.Y;

                    Size size = new Size(pCurrentSize.Width + nDX, pCurrentSize.Height + nDY);
                    int nHeight = size.Height;
                    int nWidth = size.Width;

                    // Below the 120-pixel minimum, the screen tests use the minimum instead of the
                    // computed value.
                    if (nHeight < p.MinimumSize.Height)
                    {
                        nHeight = p.MinimumSize.Height;
                    }
                    if (nWidth < p.MinimumSize.Width)
                    {
                        nWidth = p.MinimumSize.Width;
                    }

                    // Every screen test in these handlers uses Screen.PrimaryScreen.Bounds,
                    // confining the rectangle to the primary screen.
                    if (p.Left + nWidth <= Screen.PrimaryScreen.Bounds.Width)
                    {
                        if (p.Top + nHeight <= Screen.PrimaryScreen.Bounds.Height)
                        {
                            p.Size = size;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblBottomRight_MouseMove", ex.Message, this.GetType().Name);
            }
        }
        #endregion

        #region Top Right
        /// <summary>
        /// Same press steps as the bottom-right handle; the saved location matters here because
        /// this handle moves the top edge.
        /// </summary>
        private void lblTopRight_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                pStartPoint = new Point(e.X, e.Y);
                pPanelStartPoint = p.Location;
                pCurrentSize = p.Size;
                lblTopRight.Capture = true;
                bResizeProgress = true;
                HideLabels();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblTopRight_MouseDown", ex.Message, this.GetType().Name);
            }
        }

        private void lblTopRight_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                ShowLabelsAndPosition();
                lblTopRight.Capture = false;
                bResizeProgress = false;
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblTopRight_MouseUp", ex.Message, this.GetType().Name);
            }
        }

        /// <summary>
        /// Moves the top edge with the vertical travel and the right edge with the horizontal
        /// travel, keeping the bottom edge fixed. Example: top 100 and height 480 at press, dragged
        /// up 30 so nDY is -30: height becomes 510 and top 70, the bottom staying at 580.
        /// </summary>
        private void lblTopRight_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (bResizeProgress)
                {
                    int nDX = e.X - pStartPoint.X;
                    int nDY = e.Y - pStartPoint.Y;

                    Size size = new Size(pCurrentSize.Width + nDX, pCurrentSize.Height - nDY);
                    int nHeight = size.Height;
                    int nWidth = size.Width;

                    if (nHeight < p.MinimumSize.Height)
                    {
                        nHeight = p.MinimumSize.Height;
                    }
                    if (nWidth < p.MinimumSize.Width)
                    {
                        nWidth = p.MinimumSize.Width;
                    }

                    // The new top must not go above the screen, the right edge must stay within
                    // the screen width and the bottom within the screen height; a move failing any
                    // test is ignored.
                    if (p.Left + nWidth <= Screen.PrimaryScreen.Bounds.Width && pPanelStartPoint.Y + nDY >= 0)
                    {
                        if (pPanelStartPoint.Y + nDY + nHeight <= Screen.PrimaryScreen.Bounds.Height)
                        {
                            p.Size = size;
                            // Top comes from the location saved at press, so the result depends
                            // only on total travel, not on how many move events arrived.
                            p.Top = pPanelStartPoint.Y + nDY;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblTopRight_MouseMove", ex.Message, this.GetType().Name);
            }
        }
        #endregion

        #region Top Left
        private void lblTopLeft_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                pStartPoint = new Point(e.X, e.Y);
                pPanelStartPoint = p.Location;
                pCurrentSize = p.Size;
                lblTopLeft.Capture = true;
                bResizeProgress = true;
                HideLabels();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblTopLeft_MouseDown", ex.Message, this.GetType().Name);
            }
        }

        private void lblTopLeft_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                ShowLabelsAndPosition();
                lblTopLeft.Capture = false;
                bResizeProgress = false;
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblTopLeft_MouseUp", ex.Message, this.GetType().Name);
            }
        }

        /// <summary>
        /// Moves the top and left edges together while the bottom-right corner stays fixed: width
        /// shrinks by the horizontal travel as left grows by it, and height and top change the same
        /// way. Example: p at (100,100) sized 640 by 480 with travel (-40,-20) becomes (60,80)
        /// sized 680 by 500.
        /// </summary>
        private void lblTopLeft_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (bResizeProgress)
                {

                    int nDX = e.X - pStartPoint.X;
                    int nDY = e.Y - pStartPoint.Y;

                    Size size = new Size(pCurrentSize.Width - nDX, pCurrentSize.Height - nDY);
                    int nHeight = size.Height;
                    int nWidth = size.Width;

                    if (nHeight < p.MinimumSize.Height)
                    {
                        nHeight = p.MinimumSize.Height;
                    }
                    if (nWidth < p.MinimumSize.Width)
                    {
                        nWidth = p.MinimumSize.Width;
                    }

                    // The new left and top must stay on screen, and the far edges, computed from
                    // the clamped sizes, must end within the screen width and height.
                    if (pPanelStartPoint.X + nDX >= 0)
                    {
                        if (pPanelStartPoint.X + nDX + nWidth <= Screen.PrimaryScreen.Bounds.Width && pPanelStartPoint.Y + nDY >= 0)
                        {
                            if (pPanelStartPoint.Y + nDY + nHeight <= Screen.PrimaryScreen.Bounds.Height)
                            {
                                p.Size = size;
                                p.Top = pPanelStartPoint.Y + nDY;
                                p.Left = pPanelStartPoint.X + nDX;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblTopLeft_MouseMove", ex.Message, this.GetType().Name);
            }
        }
        #endregion

        #region Bottom Left
        private void lblBottomLeft_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                pStartPoint = new Point(e.X, e.Y);
                pPanelStartPoint = p.Location;
                pCurrentSize = p.Size;
                lblBottomLeft.Capture = true;
                bResizeProgress = true;
                HideLabels();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblBottomLeft_MouseDown", ex.Message, this.GetType().Name);
            }
        }

        private void lblBottomLeft_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                ShowLabelsAndPosition();
                lblBottomLeft.Capture = false;
                bResizeProgress = false;
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblBottomLeft_MouseUp", ex.Message, this.GetType().Name);
            }
        }

        /// <summary>
        /// Moves the left and bottom edges: width shrinks as the left edge moves right, height
        /// grows with downward travel, and the top stays where it is.
        /// </summary>
        private void lblBottomLeft_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (bResizeProgress)
                {

                    int nDX = e.X - pStartPoint.X;
                    int nDY = e.Y - pStartPoint.Y;

                    Size size = new Size(pCurrentSize.Width - nDX, pCurrentSize.Height + nDY);
                    int nHeight = size.Height;
                    int nWidth = size.Width;

                    if (nHeight < p.MinimumSize.Height)
                    {
                        nHeight = p.MinimumSize.Height;
                    }
                    if (nWidth < p.MinimumSize.Width)
                    {
                        nWidth = p.MinimumSize.Width;
                    }

                    if (pPanelStartPoint.X + nDX >= 0)
                    {
                        if (pPanelStartPoint.X + nDX + nWidth <= Screen.PrimaryScreen.Bounds.Width)
                        {
                            // The bottom is tested from the current top because this handle never
                            // changes the top.
                            if (p.Top + nHeight <= Screen.PrimaryScreen.Bounds.Height)
                            {
                                p.Size = size;
                                p.Left = pPanelStartPoint.X + nDX;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblBottomLeft_MouseMove", ex.Message, this.GetType().Name);
            }
        }
        #endregion

        #region Bottom
        private void lblBottom_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                pStartPoint = new Point(e.X, e.Y);
                pPanelStartPoint = p.Location;
                pCurrentSize = p.Size;
                lblBottom.Capture = true;
                bResizeProgress = true;
                HideLabels();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblBottom_MouseDown", ex.Message, this.GetType().Name);
            }
        }

        private void lblBottom_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                ShowLabelsAndPosition();
                lblBottom.Capture = false;
                bResizeProgress = false;
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblBottom_MouseUp", ex.Message, this.GetType().Name);
            }
        }

        /// <summary>
        /// Only the bottom edge follows the mouse; horizontal travel is ignored and width stays as
        /// it was at press.
        /// </summary>
        private void lblBottom_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (bResizeProgress)
                {
                    int nDY = e.Y - pStartPoint.Y;

                    Size size = new Size(pCurrentSize.Width, pCurrentSize.Height + nDY);
                    int nHeight = size.Height;

                    if (nHeight < p.MinimumSize.Height)
                    {
                        nHeight = p.MinimumSize.Height;
                    }

                    // The top never moves here, so this single bottom-edge test is the only screen
                    // check needed.
                    if (p.Top + nHeight <= Screen.PrimaryScreen.Bounds.Height)
                    {
                        p.Size = size;
                    }
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblBottom_MouseMove", ex.Message, this.GetType().Name);
            }
        }
        #endregion

        #region Right
        private void lblRight_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                pStartPoint = new Point(e.X, e.Y);
                pPanelStartPoint = p.Location;
                pCurrentSize = p.Size;
                lblRight.Capture = true;
                bResizeProgress = true;
                HideLabels();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblRight_MouseDown", ex.Message, this.GetType().Name);
            }
        }

        private void lblRight_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                ShowLabelsAndPosition();
                lblRight.Capture = false;
                bResizeProgress = false;
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblRight_MouseUp", ex.Message, this.GetType().Name);
            }
        }

        /// <summary>
        /// Only the right edge follows the mouse; height stays as at press and only the screen
        /// width is tested.
        /// </summary>
        private void lblRight_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (bResizeProgress)
                {
                    int nDX = e.X - pStartPoint.X;

                    Size size = new Size(pCurrentSize.Width + nDX, pCurrentSize.Height);
                    int nWidth = size.Width;

                    if (nWidth < p.MinimumSize.Width)
                    {
                        nWidth = p.MinimumSize.Width;
                    }

                    if (p.Left + nWidth <= Screen.PrimaryScreen.Bounds.Width)
                    {
                        p.Size = size;
                    }
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblRight_MouseMove", ex.Message, this.GetType().Name);
            }
        }
        #endregion

        #region Top
        private void lblTop_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                pStartPoint = new Point(e.X, e.Y);
                pPanelStartPoint = p.Location;
                pCurrentSize = p.Size;
                lblTop.Capture = true;
                bResizeProgress = true;
                HideLabels();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblTop_MouseDown", ex.Message, this.GetType().Name);
            }
        }

        private void lblTop_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                ShowLabelsAndPosition();
                lblTop.Capture = false;
                bResizeProgress = false;
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblTop_MouseUp", ex.Message, this.GetType().Name);
            }
        }

        /// <summary>
        /// Only the top edge follows the mouse, with the bottom kept fixed: dragging up 30 from top
        /// 100 and height 480 gives top 70 and height 510.
        /// </summary>
        private void lblTop_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (bResizeProgress)
                {
                    int nDY = e.Y - pStartPoint.Y;

                    Size size = new Size(pCurrentSize.Width, pCurrentSize.Height - nDY);
                    int nHeight = size.Height;

                    if (nHeight < p.MinimumSize.Height)
                    {
                        nHeight = p.MinimumSize.Height;
                    }

                    if (pPanelStartPoint.Y + nDY >= 0)
                    {
                        if (pPanelStartPoint.Y + nDY + nHeight <= Screen.PrimaryScreen.Bounds.Height)
                        {
                            p.Size = size;
                            p.Top = pPanelStartPoint.Y + nDY;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblTop_MouseMove", ex.Message, this.GetType().Name);
            }
        }
        #endregion

        #region Left
        private void lblLeft_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                pStartPoint = new Point(e.X, e.Y);
                pPanelStartPoint = p.Location;
                pCurrentSize = p.Size;
                lblLeft.Capture = true;
                bResizeProgress = true;
                HideLabels();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblLeft_MouseDown", ex.Message, this.GetType().Name);
            }
        }

        private void lblLeft_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                ShowLabelsAndPosition();
                lblLeft.Capture = false;
                bResizeProgress = false;
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblLeft_MouseUp", ex.Message, this.GetType().Name);
            }
        }

        /// <summary>
        /// Only the left edge follows the mouse, with the right edge kept fixed: dragging left 40
        /// from left 100 and width 640 gives left 60 and width 680.
        /// </summary>
        private void lblLeft_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (bResizeProgress)
                {
                    int nDX = e.X - pStartPoint.X;

                    Size size = new Size(pCurrentSize.Width - nDX, pCurrentSize.Height);
                    int nWidth = size.Width;

                    if (nWidth < p.MinimumSize.Width)
                    {
                        nWidth = p.MinimumSize.Width;
                    }
                    // The left edge must stay on screen and the right edge, from the clamped
                    // width, within the screen width.
                    if (pPanelStartPoint.X + nDX >= 0)
                    {
                        if (pPanelStartPoint.X + nDX + nWidth <= Screen.PrimaryScreen.Bounds.Width)
                        {
                            p.Size = size;
                            p.Left = pPanelStartPoint.X + nDX;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblLeft_MouseMove", ex.Message, this.GetType().Name);
            }
        }
        #endregion

        #region Center
        /// <summary>
        /// Starts a move of the whole panel, recording the same press state as the resize handles.
        /// </summary>
        private void lblCenter_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                pStartPoint = new Point(e.X, e.Y);
                pPanelStartPoint = p.Location;
                pCurrentSize = p.Size;
                lblCenter.Capture = true;
                bResizeProgress = true;
                HideLabels();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblCenter_MouseDown", ex.Message, this.GetType().Name);
            }
        }

        private void lblCenter_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                ShowLabelsAndPosition();
                lblCenter.Capture = false;
                bResizeProgress = false;
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblCenter_MouseUp", ex.Message, this.GetType().Name);
            }
        }

        /// <summary>
        /// Moves p by the travel since the press without changing its size. Negative left or top is
        /// first raised to 0, so pushing past the top or left screen edge pins the panel there,
        /// while pushing past the right or bottom edge leaves p where the last accepted move put
        /// it. Example: left 100 at press with horizontal travel -150 gives -50, stored as 0.
        /// </summary>
        private void lblCenter_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (bResizeProgress)
                {
                    int nDY = e.Y - pStartPoint.Y;
                    int nDX = e.X - pStartPoint.X;

                    int nLeft = pPanelStartPoint.X + nDX;
                    int nTop = pPanelStartPoint.Y + nDY;
            
                    if( nLeft < 0 )
                    {
                        nLeft = 0;
                    }
                    if( nTop < 0 )
                    {
                        nTop = 0;
                    }

                    if (nLeft + p.Width <= Screen.PrimaryScreen.Bounds.Width)
                    {
                        if (nTop + p.Height <= Screen.PrimaryScreen.Bounds.Height)
                        {
                            p.Left = nLeft;
                            p.Top = nTop;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblCenter_MouseMove", ex.Message, this.GetType().Name);
            }
        }
        #endregion

        /// <summary>
        /// Restores the arrow cursor as the form closes.
        /// </summary>
        private void TopForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Arrow;
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("TopForm_FormClosing", ex.Message, this.GetType().Name);
            }
        }

        /// <summary>
        /// Given a height the main form wants, moves p up by exactly the amount that height would
        /// overrun the bottom of the primary screen; p's height itself is not changed here.
        /// Example: screen height 1080, top 700 and nHeight 480 give 1080 - 1180 = -100, so top
        /// becomes 600. When the height fits, nothing changes and handles are not rebuilt.
        /// </summary>
        public void ReCalculateTopPos(int nHeight)
        {
            try
            {
                int nDelta = Screen.PrimaryScreen.Bounds.Height - ( nHeight + p.Top );

                if( nDelta < 0 )
                {
                    p.Top = p.Top + nDelta;
                    // Passing true rebuilds handles and re-places the main form without sending
                    // the shifted bounds back through UpdateCustomResolution.
                    ShowLabelsAndPosition(true);
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("ReCalculateTopPos", ex.Message, this.GetType().Name);
            }
        }

        /// <summary>
        /// Horizontal counterpart: moves p left by the amount a panel of width nWidth would overrun
        /// the right screen edge, e.g. screen 1920, left 1500 and width 640 give -220, so left
        /// becomes 1280.
        /// </summary>
        public void ReCalculateLeftPos(int nWidth)
        {
            try
            {
                int nDelta = Screen.PrimaryScreen.Bounds.Width - (nWidth + p.Left);

                if (nDelta < 0)
                {
                    p.Left = p.Left + nDelta;
                    ShowLabelsAndPosition(true);
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("ReCalculateLeftPos", ex.Message, this.GetType().Name);
            }
        }

        /// <summary>
        /// Resizes p to the given size while keeping its location, then rebuilds handles and
        /// outline without calling UpdateCustomResolution.
        /// </summary>
        public void ChangeResolution(int nWidth, int nHeight)
        {
            try
            {
                p.Width = nWidth;
                p.Height = nHeight;
                ShowLabelsAndPosition(true);
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("ChangeResolution", ex.Message, this.GetType().Name);
            }
        }

        /// <summary>
        /// Sets size and location in one call; there are no screen-edge tests here, so bounds
        /// outside the screen are applied as given.
        /// </summary>
        public void ChangeResolution(int nWidth, int nHeight, int nTempLeft, int nTempTop)
        {
            try
            {
                p.Width = nWidth;
                p.Height = nHeight;
                p.Left = nTempLeft;
                p.Top = nTempTop;
                ShowLabelsAndPosition(true);
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("ChangeResolution", ex.Message, this.GetType().Name);
            }
        }

        /// <summary>
        /// Rebuilds p from the Program settings: with Program.bFullScreen it covers the whole
        /// primary screen when Program.bWithoutTaskBar is false, or
        /// Screen.PrimaryScreen.WorkingArea, the desktop area not taken by taskbars, when it is
        /// true; otherwise it takes the selected width, height and offsets.
        /// </summary>
        public void ChangeResolution()
        {
            try
            {
                if (Program.bFullScreen)
                {
                    if (!Program.bWithoutTaskBar)
                    {
                        p.Left = 0;
                        p.Top = 0;
                        p.Width = Screen.PrimaryScreen.Bounds.Width;
                        p.Height = Screen.PrimaryScreen.Bounds.Height;
                    }
                    else
                    {
                        p.Left = Screen.PrimaryScreen.WorkingArea.X;
                        p.Top = Screen.PrimaryScreen.WorkingArea.Y;
                        p.Width = Screen.PrimaryScreen.WorkingArea.Width;
                        p.Height = Screen.PrimaryScreen.WorkingArea.Height;
                    }
                }
                else
                {
                    p.Width = Program.nSelectedResWidth;
                    p.Height = Program.nSelectedResHeight;
                    p.Left = Program.nOffSetX;
                    p.Top = Program.nOffsetY;
                }

                ShowLabelsAndPosition(true);
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("ChangeResolution", ex.Message, this.GetType().Name);
            }
        }

        /// <summary>
        /// Sizes and shows the rectangle when the form first loads, following the same rules as the
        /// parameterless ChangeResolution, then rebuilds handles and outline without notifying the
        /// main form.
        /// </summary>
        private void frmAreaSelection_Load(object sender, EventArgs e)
        {
            try
            {
                p.Visible = true;
                p.Width = Program.nSelectedResWidth;
                p.Height = Program.nSelectedResHeight;
                p.Left = Program.nOffSetX;
                p.Top = Program.nOffsetY;

                // Full-screen settings override the size and offsets just assigned.
                if (Program.bFullScreen)
                {
                    if (!Program.bWithoutTaskBar)
                    {
                        p.Left = 0;
                        p.Top = 0;
                        p.Width = Screen.PrimaryScreen.Bounds.Width;
                        p.Height = Screen.PrimaryScreen.Bounds.Height;
                    }
                    else
                    {
                        p.Left = Screen.PrimaryScreen.WorkingArea.X;
                        p.Top = Screen.PrimaryScreen.WorkingArea.Y;
                        p.Width = Screen.PrimaryScreen.WorkingArea.Width;
                        p.Height = Screen.PrimaryScreen.WorkingArea.Height;
                    }
                }

                // w and h take the panel size as loaded; the drag handlers and ChangeResolution
                // methods here do not update them.
                w = p.Width;
                h = p.Height;
                this.DialogResult = DialogResult.OK;
                ShowLabelsAndPosition(true);
                this.Cursor = Cursors.Arrow;
                bShowRect = true;
                Program.ShowWindowsTopMost(this.Handle);

            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("frmAreaSelection_Load", ex.Message, this.GetType().Name);
            }
        }

        public int t;
        public int l;
        public int w;
        public int h;

        #endregion
    }
}
