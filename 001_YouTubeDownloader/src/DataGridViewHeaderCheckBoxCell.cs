using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace YouTubeDownloader
{
    /// <summary>
    /// Column header cell with a check box in its middle. A click on the header toggles the check
    /// box, sets the check box of every row in the column to match, and raises CheckedChanged.
    /// The click is taken from the grid's ColumnHeaderMouseClick, which both .NET and Mono raise
    /// (Mono does not pass header clicks to the header cell itself).
    /// </summary>
    public class DataGridViewHeaderCheckBoxCell : DataGridViewColumnHeaderCell
    {
        #region Events
        /// <summary>
        /// Handler of CheckedChanged; sender is the header cell.
        /// </summary>
        public delegate void delCheckedChanged(object sender);

        /// <summary>
        /// Raised after a click on the header has checked or unchecked all rows.
        /// </summary>
        public event delCheckedChanged CheckedChanged;
        #endregion

        #region private member variables
        private bool m_bChecked;
        /// <summary>
        /// The grid whose ColumnHeaderMouseClick is hooked; set when the header is first painted in it.
        /// </summary>
        private DataGridView m_oGrid;
        #endregion

        #region Overrides
        /// <summary>
        /// Paints the header as usual, then the check box centred in it.
        /// </summary>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, formattedValue,
                errorText, cellStyle, advancedBorderStyle, paintParts);
            try
            {
                HookGrid();
                CheckBoxState oState = m_bChecked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal;
                Size oSize = CheckBoxRenderer.GetGlyphSize(graphics, oState);
                Point oLocation = new Point(cellBounds.X + (cellBounds.Width - oSize.Width) / 2,
                    cellBounds.Y + (cellBounds.Height - oSize.Height) / 2);
                CheckBoxRenderer.DrawCheckBox(graphics, oLocation, oState);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region private functions
        /// <summary>
        /// Listens to header clicks of the grid the cell is in now, and no longer to a former one.
        /// </summary>
        private void HookGrid()
        {
            if (m_oGrid == this.DataGridView)
            {
                return;
            }
            if (m_oGrid != null)
            {
                m_oGrid.ColumnHeaderMouseClick -= new DataGridViewCellMouseEventHandler(oGrid_ColumnHeaderMouseClick);
            }
            m_oGrid = this.DataGridView;
            if (m_oGrid != null)
            {
                m_oGrid.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(oGrid_ColumnHeaderMouseClick);
            }
        }

        /// <summary>
        /// A left click on this header toggles the check box, copies it to every row of the column
        /// and raises CheckedChanged.
        /// </summary>
        private void oGrid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Left || e.ColumnIndex != this.ColumnIndex || this.DataGridView == null)
                {
                    return;
                }
                m_bChecked = !m_bChecked;
                this.DataGridView.EndEdit();
                foreach (DataGridViewRow oRow in this.DataGridView.Rows)
                {
                    if (!oRow.IsNewRow)
                    {
                        oRow.Cells[this.ColumnIndex].Value = m_bChecked;
                    }
                }
                this.DataGridView.InvalidateColumn(this.ColumnIndex);
                if (CheckedChanged != null)
                {
                    CheckedChanged(this);
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
