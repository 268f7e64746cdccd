using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
// The recorder compiles the same skin files, so the downloader's copy is named through its alias.
using YouTubeDownloader;

namespace Tests
{
    /// <summary>The skin controls' painting-state rules, through the state images they paint.</summary>
    public class SkinControlTests
    {
        /// <summary>Reaches the protected mouse handlers and OnPaint, as the window would call them.</summary>
        private class TestButton : Button3State
        {
            /// <summary>
            /// Every event shares one args object: one click at (5, 5).
            /// </summary>
            public void Mouse(string sEvent, MouseButtons eButton = MouseButtons.Left)
            {
                MouseEventArgs oArgs = new MouseEventArgs(eButton, 1, 5, 5, 0);
                if (sEvent == "enter") OnMouseEnter(EventArgs.Empty);
                if (sEvent == "leave") OnMouseLeave(EventArgs.Empty);
                if (sEvent == "down") OnMouseDown(oArgs);
                if (sEvent == "up") OnMouseUp(oArgs);
            }

            /// <summary>
            /// Paints into an off-screen bitmap of the control's size, so no shown window is
            /// needed.
            /// </summary>
            public Color PaintedAt(int nX, int nY)
            {
                using (Bitmap oBitmap = new Bitmap(Width, Height))
                {
                    using (Graphics oGraphics = Graphics.FromImage(oBitmap))
                    {
                        OnPaint(new PaintEventArgs(oGraphics, ClientRectangle));
                    }
                    return oBitmap.GetPixel(nX, nY);
                }
            }
        }

        private class TestColorButton : cCustomColorButton
        {
            public Color PaintedAt(int nX, int nY)
            {
                using (Bitmap oBitmap = new Bitmap(Width, Height))
                {
                    using (Graphics oGraphics = Graphics.FromImage(oBitmap))
                    {
                        // Entered before painting, so the hover colour is the one drawn.
                        OnMouseEnter(EventArgs.Empty);
                        OnPaint(new PaintEventArgs(oGraphics, ClientRectangle));
                    }
                    return oBitmap.GetPixel(nX, nY);
                }
            }
        }

        private class TestHeaderCell : DataGridViewHeaderCheckBoxCell
        {
            public void PaintOnce()
            {
                Rectangle oBounds = new Rectangle(0, 0, 40, 20);
                using (Bitmap oBitmap = new Bitmap(40, 20))
                using (Graphics oGraphics = Graphics.FromImage(oBitmap))
                {
                    // Row index -1 paints the cell as a column header.
                    Paint(oGraphics, oBounds, oBounds, -1, DataGridViewElementStates.None, null, null, "",
                        DataGridView.ColumnHeadersDefaultCellStyle, new DataGridViewAdvancedBorderStyle(), DataGridViewPaintParts.All);
                }
            }
        }

        private class TestGrid : DataGridView
        {
            public void ClickHeader(int nColumn)
            {
                // Row index -1 marks a header click; (5, 5) is the point within the cell.
                OnColumnHeaderMouseClick(new DataGridViewCellMouseEventArgs(nColumn, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)));
            }
        }

        /// <summary>
        /// 40 by 20, the buttons' size, so every checked pixel lies on the image.
        /// </summary>
        private static Bitmap Solid(Color oColor)
        {
            Bitmap oBitmap = new Bitmap(40, 20);
            using (Graphics oGraphics = Graphics.FromImage(oBitmap))
            {
                oGraphics.Clear(oColor);
            }
            return oBitmap;
        }

        [Fact]
        public void MouseAndEnabledChooseTheStateImage()
        {
            TestButton oButton = new TestButton { Size = new Size(40, 20), NormalImage = Solid(Color.Red),
                HoverImage = Solid(Color.Lime), DownImage = Solid(Color.Blue), DisabledImage = Solid(Color.Gray) };
            Assert.Equal(Color.Red.ToArgb(), oButton.PaintedAt(2, 2).ToArgb());
            oButton.Mouse("enter");
            Assert.Equal(Color.Lime.ToArgb(), oButton.PaintedAt(2, 2).ToArgb());
            // A right-button press leaves the hover image; only the left button counts as down.
            oButton.Mouse("down", MouseButtons.Right);
            Assert.Equal(Color.Lime.ToArgb(), oButton.PaintedAt(2, 2).ToArgb());
            oButton.Mouse("down");
            oButton.Mouse("leave");
            // Down outlives leaving and wins over hover until the button is released.
            Assert.Equal(Color.Blue.ToArgb(), oButton.PaintedAt(2, 2).ToArgb());
            oButton.Mouse("up");
            // Released after leaving, so the normal image, not hover, is drawn.
            Assert.Equal(Color.Red.ToArgb(), oButton.PaintedAt(2, 2).ToArgb());
            oButton.Mouse("enter");
            // Disabled wins even while the mouse is over the button.
            oButton.Enabled = false;
            Assert.Equal(Color.Gray.ToArgb(), oButton.PaintedAt(2, 2).ToArgb());
        }

        [Fact]
        public void MissingStateImagesFallBackToNormalImage()
        {
            TestButton oButton = new TestButton { Size = new Size(40, 20), NormalImage = Solid(Color.Red) };
            // ImageLeft 20 draws the extra image from x = 20 on, so x = 30 is yellow and x = 2
            // keeps the red normal image; with no down images, down falls back to the normal ones.
            oButton.AdvancedImageSettings.Add(new ImageSettings { ImageNormal = Solid(Color.Yellow), ImageLeft = 20 });
            oButton.Mouse("enter");
            oButton.Mouse("down");
            Assert.Equal(Color.Red.ToArgb(), oButton.PaintedAt(2, 2).ToArgb());
            Assert.Equal(Color.Yellow.ToArgb(), oButton.PaintedAt(30, 2).ToArgb());
        }

        [Fact]
        public void ClickRaisesClickAndLeavesTheButtonUnchecked()
        {
            Button3State oButton = new Button3State();
            int nClicks = 0;
            oButton.Click += delegate { nClicks++; };
            // Checked stays false after a click: the button does not toggle.
            oButton.PerformClick();
            Assert.Equal(1, nClicks);
            Assert.False(oButton.Checked);
        }

        [Fact]
        public void ColorButtonPaintsItsStateColourInsideItsBorder()
        {
            TestColorButton oButton = new TestColorButton { Size = new Size(40, 20), NormalColor = Color.Red,
                HoverColor = Color.Lime, BorderColor = Color.Blue };
            // (10, 10) lies inside the border, (0, 10) on its left edge.
            Assert.Equal(Color.Lime.ToArgb(), oButton.PaintedAt(10, 10).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), oButton.PaintedAt(0, 10).ToArgb());
        }

        [Fact]
        public void CollectionViewsListTheSettingsAsReadOnlyColumns()
        {
            // The column order is the order the collection editors show.
            PropertyDescriptorCollection oImageColumns = new ImageSettingsCollection(new ImageSettingsView()).GetItemProperties(null);
            PropertyDescriptorCollection oIconColumns = new IconSettingsCollection(new IconSettingsView()).GetItemProperties(null);
            Assert.Equal(new[] { "ImageNormal", "ImageHover", "ImageDown", "ImageDisabled", "ImageLeft", "ImageTop" },
                oImageColumns.Cast<PropertyDescriptor>().Select(p => p.Name));
            Assert.Equal(new[] { "NormalIcon", "HoverIcon", "DownIcon", "DisabledIcon", "IconLeft", "IconTop" },
                oIconColumns.Cast<PropertyDescriptor>().Select(p => p.Name));
            // Each column reads through to the settings object it is given.
            Assert.Equal(7, oImageColumns["ImageTop"].GetValue(new ImageSettings { ImageTop = 7 }));
            Assert.True(oIconColumns["IconLeft"].IsReadOnly);
        }

        [Fact]
        public void HeaderCheckBoxChecksEveryRow()
        {
            // No new-row placeholder, whose empty value would fail the All checks below.
            TestGrid oGrid = new TestGrid { AllowUserToAddRows = false };
            DataGridViewCheckBoxColumn oColumn = new DataGridViewCheckBoxColumn();
            TestHeaderCell oCell = new TestHeaderCell();
            int nChanged = 0;
            oCell.CheckedChanged += delegate { nChanged++; };
            oColumn.HeaderCell = oCell;
            oGrid.Columns.Add(oColumn);
            oGrid.Columns.Add("Title", "Title");
            oGrid.Rows.Add(2);
            // The clicks come after one paint, as they would on screen.
            oCell.PaintOnce();
            // A click on another column's header changes nothing.
            oGrid.ClickHeader(1);
            Assert.Equal(0, nChanged);
            oGrid.ClickHeader(0);
            Assert.True(oGrid.Rows.Cast<DataGridViewRow>().All(r => true.Equals(r.Cells[0].Value)));
            oGrid.ClickHeader(0);
            Assert.True(oGrid.Rows.Cast<DataGridViewRow>().All(r => false.Equals(r.Cells[0].Value)));
            // One change per header click on the check box column: on, then off.
            Assert.Equal(2, nChanged);
        }

        [Fact]
        public void CheckedComboShowsTheCheckedItemsJoined()
        {
            CheckedComboBox oCombo = new CheckedComboBox { ValueSeparator = ", " };
            oCombo.Items.Add("en");
            oCombo.Items.Add("de");
            oCombo.Items.Add("fr");
            oCombo.SetItemChecked(0, true);
            oCombo.SetItemChecked(2, true);
            // Checked items are joined in item order with ValueSeparator, whatever order they were
            // checked in.
            Assert.Equal("en, fr", oCombo.Text);
            Assert.Equal(new object[] { "en", "fr" }, oCombo.CheckedItems.Cast<object>());
        }
    }
}
