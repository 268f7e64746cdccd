using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace YouTubeDownloader
{
    /// <summary>
    /// Combo box whose drop-down is a checked list. The items and their check marks live in that
    /// list; the combo's text shows the checked items joined by ValueSeparator. DropDownClosed is
    /// raised when the checked list closes.
    /// </summary>
    public class CheckedComboBox : ComboBox
    {
        #region private member variables
        /// <summary>
        /// The checked list shown in the drop-down; it holds the items.
        /// </summary>
        private CheckedListBox m_oList = new CheckedListBox();
        private ToolStripDropDown m_oDropDown = new ToolStripDropDown();
        private string m_ValueSeparator = ", ";
        /// <summary>
        /// Set while the checked list closes, so that only that close raises DropDownClosed and
        /// not the close of the combo's own (empty) list.
        /// </summary>
        private bool m_bListClosing;
        #endregion

        #region public members
        /// <summary>
        /// The form that holds the combo, set by that form. Stored for callers only.
        /// </summary>
        public Form oParentform;

        /// <summary>
        /// When true, one click on an item toggles its check mark.
        /// </summary>
        public bool CheckOnClick
        {
            get { return m_oList.CheckOnClick; }
            set { m_oList.CheckOnClick = value; }
        }

        /// <summary>
        /// Text put between the checked items in the combo's text.
        /// </summary>
        public string ValueSeparator
        {
            get { return m_ValueSeparator; }
            set { m_ValueSeparator = value; }
        }

        /// <summary>
        /// The items of the checked list.
        /// </summary>
        public new CheckedListBox.ObjectCollection Items
        {
            get { return m_oList.Items; }
        }

        /// <summary>
        /// The checked items, in list order.
        /// </summary>
        public CheckedListBox.CheckedItemCollection CheckedItems
        {
            get { return m_oList.CheckedItems; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Puts the checked list in a drop-down that closes when the user clicks elsewhere.
        /// </summary>
        public CheckedComboBox()
        {
            try
            {
                m_oList.BorderStyle = BorderStyle.None;
                m_oList.IntegralHeight = false;
                m_oList.ItemCheck += new ItemCheckEventHandler(m_oList_ItemCheck);
                ToolStripControlHost oHost = new ToolStripControlHost(m_oList);
                oHost.Margin = Padding.Empty;
                oHost.Padding = Padding.Empty;
                oHost.AutoSize = false;
                m_oDropDown.Padding = Padding.Empty;
                m_oDropDown.AutoSize = false;
                m_oDropDown.Items.Add(oHost);
                m_oDropDown.Closed += new ToolStripDropDownClosedEventHandler(m_oDropDown_Closed);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region public functions
        /// <summary>
        /// Checks or unchecks the item at nIndex; the combo's text follows.
        /// </summary>
        public void SetItemChecked(int nIndex, bool bChecked)
        {
            m_oList.SetItemChecked(nIndex, bChecked);
        }
        #endregion

        #region Event overrides
        /// <summary>
        /// The list shows the items' DisplayMember, as the combo would.
        /// </summary>
        protected override void OnDisplayMemberChanged(EventArgs e)
        {
            base.OnDisplayMemberChanged(e);
            try
            {
                m_oList.DisplayMember = this.DisplayMember;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the checked list below the combo, as wide as the combo and up to
        /// MaxDropDownItems rows high.
        /// </summary>
        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            try
            {
                m_oList.Font = this.Font;
                int nRows = Math.Max(1, Math.Min(m_oList.Items.Count, this.MaxDropDownItems));
                System.Drawing.Size oSize = new System.Drawing.Size(this.Width, nRows * m_oList.ItemHeight + 4);
                m_oList.Size = oSize;
                m_oDropDown.Items[0].Size = oSize;
                m_oDropDown.Size = oSize;
                this.BeginInvoke(new MethodInvoker(ShowList));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Raises DropDownClosed only when the checked list closes.
        /// </summary>
        protected override void OnDropDownClosed(EventArgs e)
        {
            if (m_bListClosing)
            {
                base.OnDropDownClosed(e);
            }
        }
        #endregion

        #region private functions
        /// <summary>
        /// Closes the combo's own list and shows the checked list under the combo.
        /// </summary>
        private void ShowList()
        {
            try
            {
                this.DroppedDown = false;
                m_oDropDown.Show(this, 0, this.Height);
                // Mono's host can leave the list lower than the drop-down's top.
                m_oList.Location = System.Drawing.Point.Empty;
                m_oList.Focus();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Raises DropDownClosed once the checked list has closed.
        /// </summary>
        private void m_oDropDown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            try
            {
                m_bListClosing = true;
                OnDropDownClosed(EventArgs.Empty);
            }
            catch (Exception)
            {
            }
            finally
            {
                m_bListClosing = false;
            }
        }

        /// <summary>
        /// Sets the combo's text to the checked items as they are once this check change is done
        /// (ItemCheck comes before the list changes).
        /// </summary>
        private void m_oList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            try
            {
                List<string> oTexts = new List<string>();
                for (int nIndex = 0; nIndex < m_oList.Items.Count; nIndex++)
                {
                    bool bChecked = nIndex == e.Index ? e.NewValue == CheckState.Checked : m_oList.GetItemChecked(nIndex);
                    if (bChecked)
                    {
                        oTexts.Add(m_oList.GetItemText(m_oList.Items[nIndex]));
                    }
                }
                this.Text = string.Join(m_ValueSeparator, oTexts.ToArray());
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
