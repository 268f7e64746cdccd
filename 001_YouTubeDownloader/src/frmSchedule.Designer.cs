namespace YouTubeDownloader
{
    partial class frmSchedule
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSchedule));
            BorderSettings borderSettings1 = new BorderSettings();
            BorderSettings borderSettings2 = new BorderSettings();
            BorderSettings borderSettings3 = new BorderSettings();
            BorderSettings borderSettings4 = new BorderSettings();
            this.panelschButton = new System.Windows.Forms.Panel();
            this.lblNextSchedule = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.schTypeHeading = new System.Windows.Forms.Label();
            this.panelschDateTime = new System.Windows.Forms.Panel();
            this.lblStartDate = new System.Windows.Forms.Label();
            this.dtStartDate = new System.Windows.Forms.DateTimePicker();
            this.lblEndTime = new System.Windows.Forms.Label();
            this.lblStartTime = new System.Windows.Forms.Label();
            this.dtEndTime = new System.Windows.Forms.DateTimePicker();
            this.dtStartTime = new System.Windows.Forms.DateTimePicker();
            this.panelschTypeWeekly = new System.Windows.Forms.Panel();
            this.chkAll = new System.Windows.Forms.CheckBox();
            this.chkWednesday = new System.Windows.Forms.CheckBox();
            this.chkThursday = new System.Windows.Forms.CheckBox();
            this.chkFriday = new System.Windows.Forms.CheckBox();
            this.chkSaturday = new System.Windows.Forms.CheckBox();
            this.chkTuesday = new System.Windows.Forms.CheckBox();
            this.chkMonday = new System.Windows.Forms.CheckBox();
            this.chkSunday = new System.Windows.Forms.CheckBox();
            this.PanelschType = new System.Windows.Forms.Panel();
            this.schTypeNone = new System.Windows.Forms.RadioButton();
            this.schTypeOnce = new System.Windows.Forms.RadioButton();
            this.schTypeWeekly = new System.Windows.Forms.RadioButton();
            this.schTypeDaily = new System.Windows.Forms.RadioButton();
            this.lblHeading = new System.Windows.Forms.Label();
            this.lblNotAvailable = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.lblScheduleHeading = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.btnClose = new Button3State();
            this.panelschButton.SuspendLayout();
            this.panelschDateTime.SuspendLayout();
            this.panelschTypeWeekly.SuspendLayout();
            this.PanelschType.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelschButton
            // 
            this.panelschButton.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelschButton.Controls.Add(this.lblNextSchedule);
            this.panelschButton.Controls.Add(this.btnCancel);
            this.panelschButton.Controls.Add(this.btnSave);
            resources.ApplyResources(this.panelschButton, "panelschButton");
            this.panelschButton.Name = "panelschButton";
            // 
            // lblNextSchedule
            // 
            resources.ApplyResources(this.lblNextSchedule, "lblNextSchedule");
            this.lblNextSchedule.ForeColor = System.Drawing.Color.DarkBlue;
            this.lblNextSchedule.Name = "lblNextSchedule";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // schTypeHeading
            // 
            resources.ApplyResources(this.schTypeHeading, "schTypeHeading");
            this.schTypeHeading.Name = "schTypeHeading";
            // 
            // panelschDateTime
            // 
            this.panelschDateTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelschDateTime.Controls.Add(this.lblStartDate);
            this.panelschDateTime.Controls.Add(this.dtStartDate);
            this.panelschDateTime.Controls.Add(this.lblEndTime);
            this.panelschDateTime.Controls.Add(this.lblStartTime);
            this.panelschDateTime.Controls.Add(this.dtEndTime);
            this.panelschDateTime.Controls.Add(this.dtStartTime);
            resources.ApplyResources(this.panelschDateTime, "panelschDateTime");
            this.panelschDateTime.Name = "panelschDateTime";
            // 
            // lblStartDate
            // 
            resources.ApplyResources(this.lblStartDate, "lblStartDate");
            this.lblStartDate.Name = "lblStartDate";
            // 
            // dtStartDate
            // 
            resources.ApplyResources(this.dtStartDate, "dtStartDate");
            this.dtStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtStartDate.Name = "dtStartDate";
            // 
            // lblEndTime
            // 
            resources.ApplyResources(this.lblEndTime, "lblEndTime");
            this.lblEndTime.Name = "lblEndTime";
            // 
            // lblStartTime
            // 
            resources.ApplyResources(this.lblStartTime, "lblStartTime");
            this.lblStartTime.Name = "lblStartTime";
            // 
            // dtEndTime
            // 
            this.dtEndTime.Checked = false;
            resources.ApplyResources(this.dtEndTime, "dtEndTime");
            this.dtEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtEndTime.Name = "dtEndTime";
            this.dtEndTime.ShowCheckBox = true;
            this.dtEndTime.ShowUpDown = true;
            // 
            // dtStartTime
            // 
            resources.ApplyResources(this.dtStartTime, "dtStartTime");
            this.dtStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtStartTime.Name = "dtStartTime";
            this.dtStartTime.ShowUpDown = true;
            // 
            // panelschTypeWeekly
            // 
            this.panelschTypeWeekly.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelschTypeWeekly.Controls.Add(this.chkAll);
            this.panelschTypeWeekly.Controls.Add(this.chkWednesday);
            this.panelschTypeWeekly.Controls.Add(this.chkThursday);
            this.panelschTypeWeekly.Controls.Add(this.chkFriday);
            this.panelschTypeWeekly.Controls.Add(this.chkSaturday);
            this.panelschTypeWeekly.Controls.Add(this.chkTuesday);
            this.panelschTypeWeekly.Controls.Add(this.chkMonday);
            this.panelschTypeWeekly.Controls.Add(this.chkSunday);
            resources.ApplyResources(this.panelschTypeWeekly, "panelschTypeWeekly");
            this.panelschTypeWeekly.Name = "panelschTypeWeekly";
            // 
            // chkAll
            // 
            resources.ApplyResources(this.chkAll, "chkAll");
            this.chkAll.Name = "chkAll";
            this.chkAll.UseVisualStyleBackColor = true;
            this.chkAll.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chkAll_MouseClick);
            // 
            // chkWednesday
            // 
            resources.ApplyResources(this.chkWednesday, "chkWednesday");
            this.chkWednesday.Name = "chkWednesday";
            this.chkWednesday.UseVisualStyleBackColor = true;
            this.chkWednesday.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chkSunday_MouseClick);
            // 
            // chkThursday
            // 
            resources.ApplyResources(this.chkThursday, "chkThursday");
            this.chkThursday.Name = "chkThursday";
            this.chkThursday.UseVisualStyleBackColor = true;
            this.chkThursday.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chkSunday_MouseClick);
            // 
            // chkFriday
            // 
            resources.ApplyResources(this.chkFriday, "chkFriday");
            this.chkFriday.Name = "chkFriday";
            this.chkFriday.UseVisualStyleBackColor = true;
            this.chkFriday.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chkSunday_MouseClick);
            // 
            // chkSaturday
            // 
            resources.ApplyResources(this.chkSaturday, "chkSaturday");
            this.chkSaturday.Name = "chkSaturday";
            this.chkSaturday.UseVisualStyleBackColor = true;
            this.chkSaturday.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chkSunday_MouseClick);
            // 
            // chkTuesday
            // 
            resources.ApplyResources(this.chkTuesday, "chkTuesday");
            this.chkTuesday.Name = "chkTuesday";
            this.chkTuesday.UseVisualStyleBackColor = true;
            this.chkTuesday.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chkSunday_MouseClick);
            // 
            // chkMonday
            // 
            resources.ApplyResources(this.chkMonday, "chkMonday");
            this.chkMonday.Name = "chkMonday";
            this.chkMonday.UseVisualStyleBackColor = true;
            this.chkMonday.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chkSunday_MouseClick);
            // 
            // chkSunday
            // 
            resources.ApplyResources(this.chkSunday, "chkSunday");
            this.chkSunday.Name = "chkSunday";
            this.chkSunday.UseVisualStyleBackColor = true;
            this.chkSunday.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chkSunday_MouseClick);
            // 
            // PanelschType
            // 
            this.PanelschType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanelschType.Controls.Add(this.schTypeNone);
            this.PanelschType.Controls.Add(this.schTypeOnce);
            this.PanelschType.Controls.Add(this.schTypeWeekly);
            this.PanelschType.Controls.Add(this.schTypeDaily);
            resources.ApplyResources(this.PanelschType, "PanelschType");
            this.PanelschType.Name = "PanelschType";
            // 
            // schTypeNone
            // 
            resources.ApplyResources(this.schTypeNone, "schTypeNone");
            this.schTypeNone.Checked = true;
            this.schTypeNone.Name = "schTypeNone";
            this.schTypeNone.TabStop = true;
            this.schTypeNone.UseVisualStyleBackColor = true;
            this.schTypeNone.CheckedChanged += new System.EventHandler(this.schTypeNone_CheckedChanged);
            // 
            // schTypeOnce
            // 
            resources.ApplyResources(this.schTypeOnce, "schTypeOnce");
            this.schTypeOnce.Name = "schTypeOnce";
            this.schTypeOnce.UseVisualStyleBackColor = true;
            this.schTypeOnce.CheckedChanged += new System.EventHandler(this.schTypeOnce_CheckedChanged);
            // 
            // schTypeWeekly
            // 
            resources.ApplyResources(this.schTypeWeekly, "schTypeWeekly");
            this.schTypeWeekly.Name = "schTypeWeekly";
            this.schTypeWeekly.UseVisualStyleBackColor = true;
            this.schTypeWeekly.CheckedChanged += new System.EventHandler(this.schTypeWeekly_CheckedChanged);
            // 
            // schTypeDaily
            // 
            resources.ApplyResources(this.schTypeDaily, "schTypeDaily");
            this.schTypeDaily.Name = "schTypeDaily";
            this.schTypeDaily.UseVisualStyleBackColor = true;
            this.schTypeDaily.CheckedChanged += new System.EventHandler(this.schTypeDaily_CheckedChanged);
            // 
            // lblHeading
            // 
            resources.ApplyResources(this.lblHeading, "lblHeading");
            this.lblHeading.ForeColor = System.Drawing.Color.DarkBlue;
            this.lblHeading.Name = "lblHeading";
            // 
            // lblNotAvailable
            // 
            resources.ApplyResources(this.lblNotAvailable, "lblNotAvailable");
            this.lblNotAvailable.ForeColor = System.Drawing.Color.DarkBlue;
            this.lblNotAvailable.Name = "lblNotAvailable";
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.Black;
            this.panel5.Controls.Add(this.lblScheduleHeading);
            this.panel5.Controls.Add(this.panel6);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // lblScheduleHeading
            // 
            resources.ApplyResources(this.lblScheduleHeading, "lblScheduleHeading");
            this.lblScheduleHeading.BackColor = System.Drawing.Color.Transparent;
            this.lblScheduleHeading.ForeColor = System.Drawing.Color.White;
            this.lblScheduleHeading.Name = "lblScheduleHeading";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.btnClose);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // btnClose
            // 
            this.btnClose.ControlId = 0;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClose.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings1.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings1.BottomBorderWidth = 0;
            borderSettings1.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings1.LeftBorderWidth = 0;
            borderSettings1.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings1.RightBorderWidth = 0;
            borderSettings1.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings1.TopBorderWidth = 0;
            this.btnClose.DisabledBorderSettings = borderSettings1;
            this.btnClose.DisabledFont = null;
            this.btnClose.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnClose.DisabledImage = null;
            this.btnClose.DownBackColor = System.Drawing.Color.Empty;
            borderSettings2.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings2.BottomBorderWidth = 0;
            borderSettings2.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings2.LeftBorderWidth = 0;
            borderSettings2.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings2.RightBorderWidth = 0;
            borderSettings2.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings2.TopBorderWidth = 0;
            this.btnClose.DownBorderSettings = borderSettings2;
            this.btnClose.DownFont = null;
            this.btnClose.DownForecolor = System.Drawing.Color.Empty;
            this.btnClose.DownImage = YouTubeDownloader.Properties.Resources.close_d;
            this.btnClose.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings3.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings3.BottomBorderWidth = 0;
            borderSettings3.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings3.LeftBorderWidth = 0;
            borderSettings3.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings3.RightBorderWidth = 0;
            borderSettings3.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings3.TopBorderWidth = 0;
            this.btnClose.HoverBorderSettings = borderSettings3;
            this.btnClose.HoverFont = null;
            this.btnClose.HoverForecolor = System.Drawing.Color.Empty;
            this.btnClose.HoverImage = YouTubeDownloader.Properties.Resources.close_h;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.LeftDisabledImage = null;
            this.btnClose.LeftDownImage = null;
            this.btnClose.LeftHoverImage = null;
            this.btnClose.LeftNormalImage = null;
            this.btnClose.Name = "btnClose";
            borderSettings4.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings4.BottomBorderWidth = 0;
            borderSettings4.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings4.LeftBorderWidth = 0;
            borderSettings4.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings4.RightBorderWidth = 0;
            borderSettings4.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings4.TopBorderWidth = 0;
            this.btnClose.NormalBorderSettings = borderSettings4;
            this.btnClose.NormalImage = YouTubeDownloader.Properties.Resources.close_n;
            this.btnClose.ResizableButton = false;
            this.btnClose.RightDisabledImage = null;
            this.btnClose.RightDownImage = null;
            this.btnClose.RightHoverImage = null;
            this.btnClose.RightNormalImage = null;
            this.btnClose.TextHeight = 0F;
            this.btnClose.TextLeft = 0F;
            this.btnClose.TextTop = 0F;
            this.btnClose.TextWidth = 0F;
            this.btnClose.ThreePartImage = false;
            this.btnClose.UseColorTransition = false;
            this.btnClose.UseCompatibleTextRendering = true;
            this.btnClose.UseDefaultAppearance = false;
            this.btnClose.UseTextHeight = false;
            this.btnClose.UseTextLeft = false;
            this.btnClose.UseTextTop = false;
            this.btnClose.UseTextWidth = false;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.WrapText = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmSchedule
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.lblNotAvailable);
            this.Controls.Add(this.lblHeading);
            this.Controls.Add(this.schTypeHeading);
            this.Controls.Add(this.PanelschType);
            this.Controls.Add(this.panelschTypeWeekly);
            this.Controls.Add(this.panelschDateTime);
            this.Controls.Add(this.panelschButton);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSchedule";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.frmSchedule_Load);
            this.panelschButton.ResumeLayout(false);
            this.panelschDateTime.ResumeLayout(false);
            this.panelschTypeWeekly.ResumeLayout(false);
            this.panelschTypeWeekly.PerformLayout();
            this.PanelschType.ResumeLayout(false);
            this.PanelschType.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelschButton;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label schTypeHeading;
        private System.Windows.Forms.Panel panelschDateTime;
        private System.Windows.Forms.Panel panelschTypeWeekly;
        private System.Windows.Forms.CheckBox chkWednesday;
        private System.Windows.Forms.CheckBox chkThursday;
        private System.Windows.Forms.CheckBox chkFriday;
        private System.Windows.Forms.CheckBox chkSaturday;
        private System.Windows.Forms.CheckBox chkTuesday;
        private System.Windows.Forms.CheckBox chkMonday;
        private System.Windows.Forms.CheckBox chkSunday;
        private System.Windows.Forms.DateTimePicker dtStartTime;
        private System.Windows.Forms.DateTimePicker dtEndTime;
        private System.Windows.Forms.Panel PanelschType;
        private System.Windows.Forms.RadioButton schTypeNone;
        private System.Windows.Forms.RadioButton schTypeOnce;
        private System.Windows.Forms.RadioButton schTypeWeekly;
        private System.Windows.Forms.RadioButton schTypeDaily;
        private System.Windows.Forms.Label lblEndTime;
        private System.Windows.Forms.Label lblStartTime;
        private System.Windows.Forms.Label lblStartDate;
        private System.Windows.Forms.DateTimePicker dtStartDate;
        private System.Windows.Forms.Label lblHeading;
        private System.Windows.Forms.Label lblNextSchedule;
        private System.Windows.Forms.CheckBox chkAll;
        private System.Windows.Forms.Label lblNotAvailable;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label lblScheduleHeading;
        private System.Windows.Forms.Panel panel6;
        private Button3State btnClose;
    }
}
