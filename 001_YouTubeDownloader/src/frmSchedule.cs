/*
 * Edits the application's single scheduled download and keeps it in two stores: a Windows Task
 * Scheduler task and a Schedule key under the current user's registry. The constructor localizes
 * the controls, and Load calls LoadSettings to rebuild the form from the registry values. Changing
 * the schedule type always runs ResetControls, which clears the inputs and enables only the fields
 * that type uses. Save checks the Task Scheduler service and the inputs, then SaveSchedule either
 * deletes the task and key or registers a new task and writes matching values. Both LoadSettings
 * and SaveSchedule work out the next run time for display and close the form afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Management;
using System.Xml.XPath;
using Microsoft.Win32;

using Microsoft.Win32.TaskScheduler;

namespace YouTubeDownloader
{
    public partial class frmSchedule : Form
    {
        /// <summary>
        /// Each handler catches its own exceptions and hands the method name and message to this
        /// logger instead of letting them reach the user.
        /// </summary>
        cErrorLog oErrorLog = new cErrorLog();

        /// <summary>
        /// Builds the controls, sets up logging, then replaces designer text with resource strings
        /// for the selected language and adjusts fonts or positions for Hindi, Turkish and Polish.
        /// </summary>
        public frmSchedule()
        {
            // Must run first, because every control assigned below is created here; before it they
            // are null.
            InitializeComponent();

            //Set class name for Error handling
            oErrorLog.ClassName = "frmSchedule";
            // Logging follows the program-wide switch, so Write calls may do nothing when logging
            // is turned off.
            oErrorLog.DisableLogging = Program.DisableLogging;

            //Set data in controls as per language selected

            //Form Controls
            this.Text = YouTubeDownloader.Properties.Resources.Schedule_Title;
            // Each caption comes from the resource strings, so the same form shows whichever
            // language the program has loaded.
            lblHeading.Text = YouTubeDownloader.Properties.Resources.Schedule_Heading;

            schTypeHeading.Text = YouTubeDownloader.Properties.Resources.Schedule_TypeHeading;
            schTypeNone.Text = YouTubeDownloader.Properties.Resources.Schedule_None;
            schTypeOnce.Text = YouTubeDownloader.Properties.Resources.Schedule_Once;
            schTypeDaily.Text = YouTubeDownloader.Properties.Resources.Schedule_Daily;
            schTypeWeekly.Text = YouTubeDownloader.Properties.Resources.Schedule_Weekly;

            lblStartDate.Text = YouTubeDownloader.Properties.Resources.Schedule_Startdate;
            lblStartTime.Text = YouTubeDownloader.Properties.Resources.Schedule_starttime;
            lblEndTime.Text = YouTubeDownloader.Properties.Resources.Schedule_endtime;

            chkAll.Text = YouTubeDownloader.Properties.Resources.Schedule_Alldays;
            chkSunday.Text = YouTubeDownloader.Properties.Resources.Schedule_Sunday;
            chkMonday.Text = YouTubeDownloader.Properties.Resources.Schedule_Monday;
            chkTuesday.Text = YouTubeDownloader.Properties.Resources.Schedule_Tuesday;
            chkWednesday.Text = YouTubeDownloader.Properties.Resources.Schedule_Wednesday;
            chkThursday.Text = YouTubeDownloader.Properties.Resources.Schedule_Thursday;
            chkFriday.Text = YouTubeDownloader.Properties.Resources.Schedule_Friday;
            chkSaturday.Text = YouTubeDownloader.Properties.Resources.Schedule_Saturday;

            btnCancel.Text = YouTubeDownloader.Properties.Resources.Schedule_Cancel;
            btnSave.Text = YouTubeDownloader.Properties.Resources.Schedule_Save;

            lblNextSchedule.Text = YouTubeDownloader.Properties.Resources.Main_lblScheduleStatusText;

            // The header label reuses the window title, because the designer removes the native
            // title bar (FormBorderStyle None).
            lblScheduleHeading.Text = YouTubeDownloader.Properties.Resources.Schedule_Title;
           
            //Set font for Hindi
            if (Program.sLanguageCode == "hi")
            {
                //set font for controls
                lblHeading.Font = new Font(lblHeading.Font.FontFamily, 15.0F, lblHeading.Font.Style, GraphicsUnit.Pixel);
                // For Hindi, each label, radio, checkbox and button gets a 15-pixel font in its
                // current family and style, so only the size changes.
                schTypeHeading.Font = new Font(schTypeHeading.Font.FontFamily, 15.0F, schTypeHeading.Font.Style, GraphicsUnit.Pixel);
                schTypeNone.Font = new Font(schTypeNone.Font.FontFamily, 15.0F, schTypeNone.Font.Style, GraphicsUnit.Pixel);
                schTypeOnce.Font = new Font(schTypeOnce.Font.FontFamily, 15.0F, schTypeOnce.Font.Style, GraphicsUnit.Pixel);
                schTypeDaily.Font = new Font(schTypeDaily.Font.FontFamily, 15.0F, schTypeDaily.Font.Style, GraphicsUnit.Pixel);
                schTypeWeekly.Font = new Font(schTypeWeekly.Font.FontFamily, 15.0F, schTypeWeekly.Font.Style, GraphicsUnit.Pixel);

                lblStartDate.Font = new Font(lblStartDate.Font.FontFamily, 15.0F, lblStartDate.Font.Style, GraphicsUnit.Pixel);
                lblStartTime.Font = new Font(lblStartTime.Font.FontFamily, 15.0F, lblStartTime.Font.Style, GraphicsUnit.Pixel);
                lblEndTime.Font = new Font(lblEndTime.Font.FontFamily, 15.0F, lblEndTime.Font.Style, GraphicsUnit.Pixel);

                chkAll.Font = new Font(chkAll.Font.FontFamily, 15.0F, chkAll.Font.Style, GraphicsUnit.Pixel);
                chkSunday.Font = new Font(chkSunday.Font.FontFamily, 15.0F, chkSunday.Font.Style, GraphicsUnit.Pixel);
                chkMonday.Font = new Font(chkMonday.Font.FontFamily, 15.0F, chkMonday.Font.Style, GraphicsUnit.Pixel);
                chkTuesday.Font = new Font(chkTuesday.Font.FontFamily, 15.0F, chkTuesday.Font.Style, GraphicsUnit.Pixel);
                chkWednesday.Font = new Font(chkWednesday.Font.FontFamily, 15.0F, chkWednesday.Font.Style, GraphicsUnit.Pixel);
                chkThursday.Font = new Font(chkThursday.Font.FontFamily, 15.0F, chkThursday.Font.Style, GraphicsUnit.Pixel);
                chkFriday.Font = new Font(chkFriday.Font.FontFamily, 15.0F, chkFriday.Font.Style, GraphicsUnit.Pixel);
                chkSaturday.Font = new Font(chkSaturday.Font.FontFamily, 15.0F, chkSaturday.Font.Style, GraphicsUnit.Pixel);

                btnCancel.Font = new Font(btnCancel.Font.FontFamily, 15.0F, btnCancel.Font.Style, GraphicsUnit.Pixel);
                btnSave.Font = new Font(btnSave.Font.FontFamily, 15.0F, btnSave.Font.Style, GraphicsUnit.Pixel);

                lblNotAvailable.Font = new Font(lblNotAvailable.Font.FontFamily, 15.0F, lblNotAvailable.Font.Style, GraphicsUnit.Pixel);

                lblNextSchedule.Font = new Font(lblNextSchedule.Font.FontFamily, 15.0F, lblNextSchedule.Font.Style, GraphicsUnit.Pixel);
            }
            else if (Program.sLanguageCode == "tr")
            {
                // Only the "all days" checkbox shrinks to 10 pixels for Turkish, presumably
                // because its caption is the longest.
                chkAll.Font = new Font(chkAll.Font.FontFamily, 10.0F, chkAll.Font.Style, GraphicsUnit.Pixel);
            }
            else if (Program.sLanguageCode == "pl")
            {
                // For Polish, the Once radio and the four day checkboxes in the second column move
                // to fixed left offsets, overriding the designer layout.
                schTypeOnce.Left = 90;

                chkWednesday.Left = 106;
                chkThursday.Left = 106;
                chkFriday.Left = 106;
                chkSaturday.Left = 106;
            }
        }

        //Button controls

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Checks run in this order and stop at the first failure: service running, a Once
            // start not in the past, end time not before start time, and at least one weekday for
            // Weekly. Each failure shows a message and leaves the form open so the user can
            // correct it.
            try
            {
                //Check if schedule service is running, then only save schedule
                if (IsServiceRunning("Schedule") == false)
                {
                    // IsServiceRunning also returns false when the service cannot be queried, so a
                    // lookup error is reported the same way as a stopped service.
                    MessageBox.Show(YouTubeDownloader.Properties.Resources.Schedule_ServiceNotRunning,
                        Program.sApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Only Once needs a future start; Daily and Weekly may begin on a past date
                // because the trigger simply repeats from there.
                if (schTypeOnce.Checked == true)
                {
                    // The date comes from one picker and the time from the other. Example: a date
                    // picker showing today and a time picker showing 09:00:00 at 10:00 gives today
                    // 09:00, which is earlier than now and is rejected. Milliseconds are dropped
                    // here.
                    if (new DateTime(dtStartDate.Value.Year, 
                        dtStartDate.Value.Month, dtStartDate.Value.Day, dtStartTime.Value.Hour,
                        dtStartTime.Value.Minute, dtStartTime.Value.Second) < DateTime.Now)
                    {
                        MessageBox.Show(YouTubeDownloader.Properties.Resources.Schedule_StartTimeLess, 
                            Program.sApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                // The end-time picker has its own checkbox; when it is unchecked there is no end
                // time and this check is skipped.
                if (dtEndTime.Checked == true)
                {
                    // Only the times of day are compared, so an end of 01:00 with a start of 22:00
                    // is rejected even though it could mean the next morning.
                    if (dtEndTime.Value.TimeOfDay < dtStartTime.Value.TimeOfDay)
                    {
                        MessageBox.Show(YouTubeDownloader.Properties.Resources.Schedule_EndTimeLess, 
                            Program.sApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                // The check reads the seven day boxes directly, not chkAll, because chkAll only
                // mirrors them.
                if (schTypeWeekly.Checked == true)
                {
                    // Every one of the seven day boxes must be unchecked for the message to show;
                    // a single checked day passes.
                    if (chkFriday.Checked == false && chkMonday.Checked == false && 
                        chkSaturday.Checked == false && chkSunday.Checked == false && 
                        chkThursday.Checked == false && chkTuesday.Checked == false && chkWednesday.Checked == false)
                    {
                        MessageBox.Show(YouTubeDownloader.Properties.Resources.Schedule_SelectOneDay, Program.sApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                // Its return value is ignored; SaveSchedule shows its own messages and closes the
                // form itself on success.
                SaveSchedule();
            }
            catch (Exception oException)
            {
                // Any unexpected error in the checks or the save is only logged; the user sees no
                // message and the form stays open.
                oErrorLog.Write("btnSave_Click", oException.Message);
            }
        }

        //Save schedule
        private bool SaveSchedule()
        {
            // Set to true only after the task is registered and the registry written; every early
            // return or exception leaves it false.
            bool bReturn = false;

            int nScheduleType = 0;
            // -1 marks a missing value; LoadSettings skips any value equal to -1, and for EndTime
            // that leaves the end-time checkbox unchecked.
            long nLongDate = -1;
            long nStartTime = -1;
            long nEndTime = -1; 
            int nDaysOfWeek = 0;

            try
            {
                // Full tick counts of the picker values are stored. LoadSettings rebuilds DateTime
                // values from them and uses only the date part of StartDate and the time part of
                // StartTime.
                nLongDate = dtStartDate.Value.Ticks;
                nStartTime = dtStartTime.Value.Ticks;
                if (dtEndTime.Checked == true)
                {
                    // The end time is saved only when its checkbox is on; otherwise -1 goes to the
                    // registry. It is not added to the task trigger.
                    nEndTime = dtEndTime.Value.Ticks;
                }
                // The TaskService connection is disposed when this block ends, on success, early
                // return or exception.
                using (TaskService ts = new TaskService())
                {
                    // None is handled as a delete: the task and the registry key are removed and
                    // no new task is built.
                    if (schTypeNone.Checked == true)
                    {
                        //Delete schedule, if set already
                        try
                        {
                            // Failures are ignored so that choosing None still works when no task
                            // with this name exists.
                            ts.RootFolder.DeleteTask(Program.sScheduleName);
                        }
                        catch (Exception) { }
                        //Delete existing keys from Registry
                        DeleteScheduleFromRegistry();

                        // The deletion message is followed by a second line from another resource
                        // string, joined by a newline.
                        MessageBox.Show(YouTubeDownloader.Properties.Resources.Schedule_Deleted + Environment.NewLine
                            + YouTubeDownloader.Properties.Resources.Schedule_DownloadManual, Program.sApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // Close is called before the status update, but the return below still
                        // runs, so the shared status is reset either way.
                        this.Close();
                        // The shared status goes back to the default text, which the rest of the
                        // program can read after the form closes.
                        Program.sScheduleStatus = YouTubeDownloader.Properties.Resources.Main_lblScheduleStatusText;
                        // Returns false to mean no schedule was created, even though the deletion
                        // succeeded.
                        return false;
                    }

                    // Create new task with trigger
                    TaskDefinition td = ts.NewTask();
                    // The author and description identify the task in Task Scheduler; the
                    // description is the product name plus "_Schedule".
                    td.RegistrationInfo.Author = Program.sApplicationProduct;
                    td.RegistrationInfo.Description = Application.ProductName + "_Schedule";
                    // Without this the task would not start while the computer runs on battery.
                    td.Settings.DisallowStartIfOnBatteries = false;   //Enable schedule to start even on batteries

                    // When the trigger fires, the task starts this same executable with the single
                    // argument "Fastsch".
                    ExecAction action = new ExecAction(Application.ExecutablePath, "Fastsch", string.Empty);
                    td.Actions.Add(action);

                    // Exactly one trigger is added, chosen by the checked radio; nScheduleType
                    // records the choice as 1, 2 or 3 for the registry, and None (0) has already
                    // returned above.
                    Trigger trigger = null;
                    if (schTypeOnce.Checked == true)        //Once
                    {
                        nScheduleType = 1;
                        // A time trigger fires once at StartBoundary, which joins the chosen date
                        // with the chosen time, milliseconds included.
                        trigger = Trigger.CreateTrigger(TaskTriggerType.Time);
                        ((TimeTrigger)trigger).StartBoundary = new DateTime(dtStartDate.Value.Year,
                            dtStartDate.Value.Month, dtStartDate.Value.Day, dtStartTime.Value.Hour, dtStartTime.Value.Minute,
                            dtStartTime.Value.Second, dtStartTime.Value.Millisecond);
                        td.Triggers.Add(trigger);
                    }
                    else if (schTypeDaily.Checked == true)      //Daily
                    {
                        nScheduleType = 2;
                        trigger = Trigger.CreateTrigger(TaskTriggerType.Daily);
                        ((DailyTrigger)trigger).StartBoundary = new DateTime(dtStartDate.Value.Year,
                            dtStartDate.Value.Month, dtStartDate.Value.Day, dtStartTime.Value.Hour, dtStartTime.Value.Minute,
                            dtStartTime.Value.Second, dtStartTime.Value.Millisecond);
                        ((DailyTrigger)trigger).DaysInterval = 1;
                        // DaysInterval 1 makes the trigger repeat every day from StartBoundary.
                        td.Triggers.Add(trigger);
                    }
                    else if (schTypeWeekly.Checked == true)         //Weekly
                    {
                        nScheduleType = 3;
                        // The weekly trigger starts at the same joined date and time and then runs
                        // only on the days in its DaysOfWeek mask.
                        trigger = Trigger.CreateTrigger(TaskTriggerType.Weekly);
                        ((WeeklyTrigger)trigger).StartBoundary = new DateTime(dtStartDate.Value.Year,
                            dtStartDate.Value.Month, dtStartDate.Value.Day, dtStartTime.Value.Hour, dtStartTime.Value.Minute,
                            dtStartTime.Value.Second, dtStartTime.Value.Millisecond);
                        // When chkAll is checked, the library's all-days value is used directly
                        // and the individual boxes are not read.
                        if (chkAll.Checked == true)
                        {
                            ((WeeklyTrigger)trigger).DaysOfWeek = DaysOfTheWeek.AllDays;
                        }
                        else
                        {
                            // Each checked box ORs its day flag into this mask. Example: Monday
                            // and Friday checked give a mask holding just those two bits, so the
                            // trigger fires on those two days only.
                            int daysofweek = 0;
                            if (chkFriday.Checked == true)
                            {

                                // The Int16 casts fit the 16-bit flag type; the day flags all fit
                                // in that width.
                                daysofweek = (Int16)daysofweek | (Int16)DaysOfTheWeek.Friday;
                            }
                            if (chkMonday.Checked == true)
                            {
                                daysofweek = (Int16)daysofweek | (Int16)DaysOfTheWeek.Monday;
                            }
                            if (chkTuesday.Checked == true)
                            {
                                daysofweek = (Int16)daysofweek | (Int16)DaysOfTheWeek.Tuesday;
                            }
                            if (chkWednesday.Checked == true)
                            {
                                daysofweek = (Int16)daysofweek | (Int16)DaysOfTheWeek.Wednesday;
                            }
                            if (chkThursday.Checked == true)
                            {
                                daysofweek = (Int16)daysofweek | (Int16)DaysOfTheWeek.Thursday;
                            }
                            if (chkSaturday.Checked == true)
                            {
                                daysofweek = (Int16)daysofweek | (Int16)DaysOfTheWeek.Saturday;
                            }
                            if (chkSunday.Checked == true)
                            {
                                daysofweek = (Int16)daysofweek | (Int16)DaysOfTheWeek.Sunday;
                            }
                            ((WeeklyTrigger)trigger).DaysOfWeek = (DaysOfTheWeek)(Int16)daysofweek;
                        }
                        ((WeeklyTrigger)trigger).WeeksInterval = 1;
                        // WeeksInterval 1 repeats every week; the trigger is added only after its
                        // days are set.
                        td.Triggers.Add(trigger);
                        // The mask is read back from the trigger, so it equals the all-days value
                        // when chkAll was used and the ORed bits otherwise; the next-run search
                        // and the registry both use it.
                        nDaysOfWeek = (int)((WeeklyTrigger)trigger).DaysOfWeek;
                    }
                    // Register task.
                    ts.RootFolder.RegisterTaskDefinition(Program.sScheduleName, td);

                    // The registry is written only after registration succeeds; if registration
                    // throws, the registry keeps its old values and the form stays open.
                    SaveScheduleInRegistry(nScheduleType, nLongDate, nStartTime, nEndTime, nDaysOfWeek);

                    //Update next schedule statu as per entry in Registry
                    bReturn = true;
                    // The default status text stays on the label when no future run can be shown,
                    // as with a Once time that has already passed.
                    lblNextSchedule.Text = YouTubeDownloader.Properties.Resources.Main_lblScheduleStatusText;
                    // Start date joined with start time, seconds kept and milliseconds dropped;
                    // the branches below turn it into the next run shown to the user.
                    DateTime dtStart = new DateTime(dtStartDate.Value.Year,
                            dtStartDate.Value.Month, dtStartDate.Value.Day, dtStartTime.Value.Hour, dtStartTime.Value.Minute,
                            dtStartTime.Value.Second);
                    // A Once schedule shows its start only while it is still in the future.
                    if (schTypeOnce.Checked == true)        //Once
                    {
                        // Using <= means a start equal to the current moment is still shown.
                        if (DateTime.Now <= dtStart)
                        {
                            lblNextSchedule.Text = dtStart.ToString("dd/MM/yyyy hh:mm:ss tttt");
                        }
                    }
                    else if (schTypeDaily.Checked == true)      //Daily
                    {
                        // A future start date is shown as is; otherwise the next run is today at
                        // the start time, or tomorrow if that time has already passed today.
                        if (DateTime.Now > dtStart)
                        {
                            // Example: start date last week at 09:00 and now 14:00 gives today
                            // 09:00, which the next check moves to tomorrow 09:00.
                            dtStart = new DateTime(DateTime.Now.Year, DateTime.Now.Month,
                                DateTime.Now.Day, dtStartTime.Value.Hour, dtStartTime.Value.Minute, dtStartTime.Value.Second);
                            // Comparing times of day decides between today and tomorrow; at 08:00
                            // with a 09:00 start, today 09:00 is kept.
                            if (DateTime.Now.TimeOfDay > dtStart.TimeOfDay)
                            {
                                dtStart = dtStart.AddDays(1);
                            }
                        }
                        lblNextSchedule.Text = dtStart.ToString("dd/MM/yyyy hh:mm:ss tttt");
                    }
                    else if (schTypeWeekly.Checked == true)         //Weekly
                    {
                        // The first candidate is found as for Daily: the start itself if in the
                        // future, else the next time the start time of day comes round.
                        if (DateTime.Now > dtStart)
                        {
                            dtStart = new DateTime(DateTime.Now.Year, DateTime.Now.Month,
                                DateTime.Now.Day, dtStartTime.Value.Hour, dtStartTime.Value.Minute, dtStartTime.Value.Second);
                            if (DateTime.Now.TimeOfDay > dtStart.TimeOfDay)
                            {
                                dtStart = dtStart.AddDays(1);
                            }
                        }

                        // With all days selected the first candidate is already a run day, so no
                        // search is needed.
                        if (nDaysOfWeek != (Int16)DaysOfTheWeek.AllDays)
                        {
                            // Checks the candidate and the six days after it and takes the first
                            // whose weekday bit is in the mask. Example: candidate Thursday 09:00
                            // with Monday and Friday selected; Thursday fails and Friday 09:00 is
                            // taken.
                            for (int nI = 0; nI < 7; nI++)
                            {
                                DateTime dtTemp = dtStart.AddDays(nI);
                                int nDay = -1;
                                switch (dtTemp.DayOfWeek)
                                {
                                    case DayOfWeek.Friday:
                                        nDay = (int)DaysOfTheWeek.Friday;
                                        break;
                                    case DayOfWeek.Monday:
                                        nDay = (int)DaysOfTheWeek.Monday;
                                        break;
                                    case DayOfWeek.Saturday:
                                        nDay = (int)DaysOfTheWeek.Saturday;
                                        break;
                                    case DayOfWeek.Sunday:
                                        nDay = (int)DaysOfTheWeek.Sunday;
                                        break;
                                    case DayOfWeek.Thursday:
                                        nDay = (int)DaysOfTheWeek.Thursday;
                                        break;
                                    case DayOfWeek.Tuesday:
                                        nDay = (int)DaysOfTheWeek.Tuesday;
                                        break;
                                    case DayOfWeek.Wednesday:
                                        nDay = (int)DaysOfTheWeek.Wednesday;
                                        break;
                                }
                                // nDay always gets one of the seven day flags because the switch
                                // covers every DayOfWeek, so this test is true only for a selected
                                // day.
                                if ((nDaysOfWeek & nDay) == nDay)
                                {
                                    dtStart = dtTemp;
                                    break;
                                }
                            }
                        }
                        // The format gives day, month and year, then a 12-hour time with the AM/PM
                        // designator.
                        lblNextSchedule.Text = dtStart.ToString("dd/MM/yyyy hh:mm:ss tttt");
                    }

                    // The shared status is updated so the rest of the program can show the same
                    // next run after the form closes.
                    Program.sScheduleStatus = lblNextSchedule.Text;

                    MessageBox.Show(YouTubeDownloader.Properties.Resources.Schedule_Created, Program.sApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // The form closes only after the success message is dismissed; bReturn is
                    // already true here.
                    this.Close();
                }
            }
            catch (Exception oException)
            {
                // A failure here, for example while registering the task, is only logged; no
                // message is shown and the form stays open.
                oErrorLog.Write("SaveSchedule", oException.Message);
            }
            // True only when the task was registered and the status was updated.
            return bReturn;
        }

        //Delete Schedule settings from Registry
        private void DeleteScheduleFromRegistry()
        {
            // Opened writable because a subkey below it will be deleted; a null result skips the
            // whole delete.
            RegistryKey rkApp = Registry.CurrentUser.OpenSubKey("Software", true);
            RegistryKey rkParentApp = null;
            try
            {

                if (rkApp != null)
                {
                    // Only the program's own key is opened, and only to delete its Schedule child;
                    // if the program key is missing, nothing happens.
                    rkParentApp = rkApp.OpenSubKey(Program.sRegistrySubLocation, true);
                    if (rkParentApp != null)
                    {
                        //Open location for schedule
                        try
                        {
                            // Deleting a missing subtree throws, so the error is swallowed and
                            // None still succeeds when nothing was saved before.
                            rkParentApp.DeleteSubKeyTree("Schedule");
                        }
                        catch (Exception) { }

                        // Setting the field to null after closing keeps the finally block from
                        // closing the same key twice.
                        rkParentApp.Close();
                        rkParentApp = null;
                    }
                }
            }
            catch (Exception oException)
            {
                oErrorLog.Write("DeleteScheduleFromRegistry", oException.Message);
            }
            finally
            {
                // The finally block closes whichever keys are still open, so an exception between
                // opening and closing does not leave handles behind.
                if (rkParentApp != null)
                {
                    rkParentApp.Close();
                    rkParentApp = null;
                }
                if (rkApp != null)
                {
                    rkApp.Close();
                    rkApp = null;
                }
            }
        }

        //Save Schedule settings into Registry
        private void SaveScheduleInRegistry(int nScheduleType, long nLongDate, long nStartTime, long nEndTime, int nDaysOfWeek)
        {
            // HKCU\Software is opened for writing; if it cannot be opened, nothing is written and
            // no error is logged.
            RegistryKey rkApp = Registry.CurrentUser.OpenSubKey("Software", true);
            RegistryKey rkParentApp = null;
            try
            {

                if (rkApp != null)
                {
                    // CreateSubKey creates the program key and its Schedule child when they are
                    // missing, and opens them when they exist, so the first save and later saves
                    // follow the same path.
                    rkParentApp = rkApp.CreateSubKey(string.Format("{0}\\Schedule", Program.sRegistrySubLocation));
                    if (rkParentApp != null)
                    {
                        // These five value names are the ones LoadSettings reads back; renaming
                        // one here breaks loading.
                        rkParentApp.SetValue("ScheduleType", nScheduleType);
                        // The tick counts are stored as-is; LoadSettings reads them with
                        // Convert.ToInt64, which accepts the value in the form the registry
                        // returns it.
                        rkParentApp.SetValue("StartDate", nLongDate);
                        rkParentApp.SetValue("StartTime", nStartTime);
                        rkParentApp.SetValue("EndTime", nEndTime);
                        rkParentApp.SetValue("DaysOfWeek", nDaysOfWeek);
                        // Closed and set to null here so the finally block does not close it
                        // again.
                        rkParentApp.Close();
                        rkParentApp = null;
                    }
                }
            }
            catch (Exception oException)
            {
                // A failed write is only logged; SaveSchedule has already registered the task and
                // will still report success.
                oErrorLog.Write("SaveScheduleInRegistry", oException.Message);
            }
            finally
            {
                if (rkParentApp != null)
                {
                    rkParentApp.Close();
                    rkParentApp = null;
                }
                if (rkApp != null)
                {
                    rkApp.Close();
                    rkApp = null;
                }
            }
        }

        //Check whether schedule service is running or not
        private bool IsServiceRunning(string sServiceName)
        {
            // Anything but a confirmed Running status, including an exception, ends as false.
            bool bReturn = false;
            try
            {
                // The name passed in is "Schedule", which is the service name of the Windows Task
                // Scheduler service.
                ServiceController sc = new ServiceController(sServiceName);
                // Reading Status throws when no service has that name; the catch below logs it and
                // the result stays false.
                switch (sc.Status)
                {
                    case ServiceControllerStatus.Running:
                        bReturn = true;
                        break;
                    case ServiceControllerStatus.Stopped:
                    case ServiceControllerStatus.StopPending:
                    case ServiceControllerStatus.Paused:
                    case ServiceControllerStatus.ContinuePending:
                    // The listed states and any other status all fall through to false, so paused
                    // or starting services also block saving.
                    default:
                        bReturn = false;
                        break;
                }
            }
            catch (Exception oException)
            {
                // A failure to query the service is logged and then treated as not running.
                oErrorLog.Write("IsServiceRunning", oException.Message);
            }
            return bReturn;
        }

        //Loads settings
        public bool LoadSettings()
        {
            // Never set to true anywhere below, so callers get false whether or not loading
            // worked.
            bool bReturn = false;
            // Opened read-only because loading only reads; if the key cannot be opened, the form
            // keeps its designer defaults.
            RegistryKey rkApp = Registry.CurrentUser.OpenSubKey("Software");
            RegistryKey rkParentApp = null;
            try
            {
                int nScheduleType = 0;
                // -1 matches the value SaveSchedule writes for "not set"; such values, and missing
                // ones, leave the picker unchanged.
                Int64 nLongDate = -1;
                Int64 nStartTime = -1;
                Int64 nEndTime = -1;
                int nDaysOfWeek = 0;

                if (rkApp != null)
                {
                    // A missing Schedule key means no schedule was ever saved, and the form stays
                    // on None.
                    rkParentApp = rkApp.OpenSubKey(string.Format("{0}\\Schedule", Program.sRegistrySubLocation));
                    if (rkParentApp != null)
                    {
                        // ScheduleType 1, 2 or 3 selects Once, Daily or Weekly; a missing or
                        // unknown value falls back to None.
                        object objValue = rkParentApp.GetValue("ScheduleType");
                        if (objValue != null)
                        {
                            nScheduleType = Convert.ToInt32(objValue);
                        }
                        // The radio must be set before the pickers and day boxes: checking it
                        // raises CheckedChanged, and ResetControls clears the end-time checkbox
                        // and every day box.
                        switch (nScheduleType)
                        {
                            case 1:      //Once
                                schTypeOnce.Checked = true;
                                break;
                            case 2:      //Daily
                                schTypeDaily.Checked = true;
                                break;
                            case 3:      //Weekly
                                schTypeWeekly.Checked = true;
                                break;
                            default:
                                schTypeNone.Checked = true;
                                break;
                        }
                        // The day mask is only read here; the boxes are set at the end, after any
                        // ResetControls call has run.
                        objValue = rkParentApp.GetValue("DaysOfWeek");
                        if (objValue != null)
                        {
                            nDaysOfWeek = Convert.ToInt32(objValue);
                        }

                        objValue = rkParentApp.GetValue("StartDate");
                        if (objValue != null)
                        {
                            nLongDate = Convert.ToInt64(objValue);
                        }
                        // Assigning ticks rebuilds the full saved value, but only its date part is
                        // used later.
                        if (nLongDate != -1)
                        {
                            // A saved value outside the picker's MinDate–MaxDate range would throw
                            // here and end loading through the catch.
                            dtStartDate.Value = new DateTime(nLongDate);
                        }
                        objValue = rkParentApp.GetValue("StartTime");
                        if (objValue != null)
                        {
                            nStartTime = Convert.ToInt64(objValue);
                        }
                        if (nStartTime != -1)
                        {
                            // Only the time of day from this value is used when building the next
                            // run.
                            dtStartTime.Value = new DateTime(nStartTime);
                        }
                        objValue = rkParentApp.GetValue("EndTime");
                        if (objValue != null)
                        {
                            nEndTime = Convert.ToInt64(objValue);
                        }
                        if (nEndTime != -1)
                        {
                            // The checkbox is turned on before the value is assigned, so the
                            // restored end time shows as active.
                            dtEndTime.Checked = true;
                            dtEndTime.Value = new DateTime(nEndTime);
                        }
                        else
                        {
                            dtEndTime.Checked = false;
                        }

                        //Update next schedule statu as per entry in Registry
                        lblNextSchedule.Text = YouTubeDownloader.Properties.Resources.Main_lblScheduleStatusText;
                        // Built the same way as in SaveSchedule, so both report the same next run
                        // for the same settings.
                        DateTime dtStart = new DateTime(dtStartDate.Value.Year,
                                dtStartDate.Value.Month, dtStartDate.Value.Day, dtStartTime.Value.Hour, dtStartTime.Value.Minute,
                                dtStartTime.Value.Second);
                        // Same next-run rules as SaveSchedule; re-checking the radio does nothing
                        // more, since it is already checked and no CheckedChanged is raised.
                        switch (nScheduleType)
                        {
                            case 1:      //Once
                                // A past Once start leaves the default status text on the label.
                                schTypeOnce.Checked = true;
                                if (DateTime.Now <= dtStart)
                                {
                                    lblNextSchedule.Text = dtStart.ToString("dd/MM/yyyy hh:mm:ss tttt");
                                }
                                break;
                            case 2:      //Daily
                                schTypeDaily.Checked = true;
                                // Example: start date in the past, start time 09:00 and now 08:30
                                // gives today 09:00; at 09:30 it becomes tomorrow 09:00.
                                if (DateTime.Now > dtStart)
                                {
                                    dtStart = new DateTime(DateTime.Now.Year, DateTime.Now.Month,
                                        DateTime.Now.Day, dtStartTime.Value.Hour,
                                        dtStartTime.Value.Minute, dtStartTime.Value.Second);
                                    if (DateTime.Now.TimeOfDay > dtStart.TimeOfDay)
                                    {
                                        dtStart = dtStart.AddDays(1);
                                    }
                                }
                                lblNextSchedule.Text = dtStart.ToString("dd/MM/yyyy hh:mm:ss tttt");
                                break;
                            case 3:      //Weekly
                                schTypeWeekly.Checked = true;
                                // The first candidate is picked as for Daily; the loop below then
                                // moves it forward to the first selected weekday within seven
                                // days.
                                if (DateTime.Now > dtStart)
                                {
                                    dtStart = new DateTime(DateTime.Now.Year, DateTime.Now.Month,
                                        DateTime.Now.Day, dtStartTime.Value.Hour, dtStartTime.Value.Minute,
                                        dtStartTime.Value.Second);
                                    if (DateTime.Now.TimeOfDay > dtStart.TimeOfDay)
                                    {
                                        dtStart = dtStart.AddDays(1);
                                    }
                                }
                                // A mask equal to the all-days value skips the search, because any
                                // candidate day is a run day.
                                if (nDaysOfWeek != (Int16)DaysOfTheWeek.AllDays)
                                {
                                    for (int nI = 0; nI < 7; nI++)
                                    {
                                        DateTime dtTemp = dtStart.AddDays(nI);
                                        int nDay = -1;
                                        switch (dtTemp.DayOfWeek)
                                        {
                                            case DayOfWeek.Friday:
                                                nDay = (int)DaysOfTheWeek.Friday;
                                                break;
                                            case DayOfWeek.Monday:
                                                nDay = (int)DaysOfTheWeek.Monday;
                                                break;
                                            case DayOfWeek.Saturday:
                                                nDay = (int)DaysOfTheWeek.Saturday;
                                                break;
                                            case DayOfWeek.Sunday:
                                                nDay = (int)DaysOfTheWeek.Sunday;
                                                break;
                                            case DayOfWeek.Thursday:
                                                nDay = (int)DaysOfTheWeek.Thursday;
                                                break;
                                            case DayOfWeek.Tuesday:
                                                nDay = (int)DaysOfTheWeek.Tuesday;
                                                break;
                                            case DayOfWeek.Wednesday:
                                                nDay = (int)DaysOfTheWeek.Wednesday;
                                                break;
                                        }
                                        // A mask of 0 matches no day, so after seven tries the
                                        // candidate date stays as it was.
                                        if ((nDaysOfWeek & nDay) == nDay)
                                        {
                                            dtStart = dtTemp;
                                            break;
                                        }
                                    }
                                }
                                lblNextSchedule.Text = dtStart.ToString("dd/MM/yyyy hh:mm:ss tttt");
                                break;
                            default:
                                schTypeNone.Checked = true;
                                // Unknown or zero types show the default status text and leave
                                // None selected.
                                lblNextSchedule.Text = YouTubeDownloader.Properties.Resources.Main_lblScheduleStatusText;
                                break;
                        }

                        // Runs last so that no later ResetControls call clears the restored boxes;
                        // a mask of 0, saved for every non-weekly type, leaves them as they are.
                        if (nDaysOfWeek > 0)
                        {
                            // The all-days value checks chkAll and all seven day boxes in one
                            // chained assignment.
                            if (nDaysOfWeek == (Int16)DaysOfTheWeek.AllDays)
                            {
                                chkAll.Checked = chkSunday.Checked = chkMonday.Checked = chkTuesday.Checked =
                                    chkWednesday.Checked = chkThursday.Checked = chkFriday.Checked = chkSaturday.Checked = true;
                            }
                            else
                            {
                                // Each box is checked when its day bit is set. Example: a mask of
                                // Monday and Friday checks only those two boxes and leaves chkAll
                                // off.
                                chkMonday.Checked = ((Int16)nDaysOfWeek & (Int16)DaysOfTheWeek.Monday) == (Int16)DaysOfTheWeek.Monday;
                                chkTuesday.Checked = ((Int16)nDaysOfWeek & (Int16)DaysOfTheWeek.Tuesday) == (Int16)DaysOfTheWeek.Tuesday;
                                chkWednesday.Checked = ((Int16)nDaysOfWeek & (Int16)DaysOfTheWeek.Wednesday) == (Int16)DaysOfTheWeek.Wednesday;
                                chkThursday.Checked = ((Int16)nDaysOfWeek & (Int16)DaysOfTheWeek.Thursday) == (Int16)DaysOfTheWeek.Thursday;
                                chkFriday.Checked = ((Int16)nDaysOfWeek & (Int16)DaysOfTheWeek.Friday) == (Int16)DaysOfTheWeek.Friday;
                                chkSaturday.Checked = ((Int16)nDaysOfWeek & (Int16)DaysOfTheWeek.Saturday) == (Int16)DaysOfTheWeek.Saturday;
                                chkSunday.Checked = ((Int16)nDaysOfWeek & (Int16)DaysOfTheWeek.Sunday) == (Int16)DaysOfTheWeek.Sunday;

                                // chkAll is also checked when every day bit is set one by one,
                                // matching what the click handlers would show.
                                if (chkFriday.Checked == true && chkMonday.Checked == true &&
                                    chkSaturday.Checked == true && chkSunday.Checked == true &&
                                    chkThursday.Checked == true && chkTuesday.Checked == true && chkWednesday.Checked == true)
                                {
                                    chkAll.Checked = true;
                                }
                                else
                                {
                                    chkAll.Checked = false;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception oException)
            {
                // A bad registry value, such as one the pickers refuse, is logged and loading
                // stops wherever it failed.
                oErrorLog.Write("LoadSettings", oException.Message);
            }
            finally
            {
                // Closes the keys on every path, including exceptions thrown partway through
                // loading.
                if (rkParentApp != null)
                {
                    rkParentApp.Close();
                    rkParentApp = null;
                }
                if (rkApp != null)
                {
                    rkApp.Close();
                    rkApp = null;
                }
            }
            return bReturn;
        }

        //Cancel button
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without saving; changes made on the form are dropped, and the registry and
            // task stay as they were.
            this.Close();
        }

        //Enable and disable controls as per radio button selection
        private void schTypeOnce_CheckedChanged(object sender, EventArgs e)
        {
            // Each radio change goes through ResetControls, so the enabled fields always match the
            // selected type.
            ResetControls();
        }

        /// <summary>
        /// RadioButtons raise CheckedChanged both when they are checked and when they are
        /// unchecked, so one click can run ResetControls twice; the result is the same.
        /// </summary>
        private void schTypeDaily_CheckedChanged(object sender, EventArgs e)
        {
            ResetControls();
        }

        private void schTypeWeekly_CheckedChanged(object sender, EventArgs e)
        {
            ResetControls();
        }

        private void schTypeNone_CheckedChanged(object sender, EventArgs e)
        {
            ResetControls();
        }

        //Enable and disable controls
        private void ResetControls()
        {
            // Clears and disables everything first, then enables only what the selected type
            // needs, so switching types never leaves old day choices or an end time behind.
            try
            {
                // The chained assignment gives the label and its picker the same state in one
                // statement.
                lblStartDate.Enabled = dtStartDate.Enabled = false;
                lblStartTime.Enabled = dtStartTime.Enabled = false;
                // Unchecking the end-time picker here is why LoadSettings restores the end time
                // only after the radio is set.
                lblEndTime.Enabled = dtEndTime.Enabled = dtEndTime.Checked = false;
                chkSunday.Enabled = chkSunday.Checked = false;
                chkMonday.Enabled = chkMonday.Checked = false;
                chkTuesday.Enabled = chkTuesday.Checked = false;
                chkWednesday.Enabled = chkWednesday.Checked = false;
                chkThursday.Enabled = chkThursday.Checked = false;
                chkFriday.Enabled = chkFriday.Checked = false;
                chkSaturday.Enabled = chkSaturday.Checked = false;
                chkAll.Enabled = chkAll.Checked = false;
                // None leaves every field disabled; Once, Daily and Weekly enable the date,
                // start-time and end-time fields.
                if (schTypeNone.Checked == false)
                {
                    if (schTypeOnce.Checked == true)            //Once
                    {
                        lblStartDate.Enabled = dtStartDate.Enabled = lblStartTime.Enabled = dtStartTime.Enabled =
                            lblEndTime.Enabled = dtEndTime.Enabled = true;
                    }
                    else if (schTypeDaily.Checked == true)      //Daily
                    {
                        lblStartDate.Enabled = dtStartDate.Enabled = lblStartTime.Enabled = dtStartTime.Enabled =
                            lblEndTime.Enabled = dtEndTime.Enabled = true;
                    }
                    else if (schTypeWeekly.Checked == true)          //Weekly
                    {
                        lblStartDate.Enabled = dtStartDate.Enabled = lblStartTime.Enabled = dtStartTime.Enabled =
                            lblEndTime.Enabled = dtEndTime.Enabled = true;
                        // Only Weekly enables chkAll and the seven day boxes; they were unchecked
                        // above, so the user starts with no day chosen.
                        chkAll.Enabled = chkSunday.Enabled = chkMonday.Enabled = chkTuesday.Enabled =
                            chkWednesday.Enabled = chkThursday.Enabled = chkFriday.Enabled = chkSaturday.Enabled = true;
                    }
                }
            }
            catch (Exception oException)
            {
                oErrorLog.Write("ResetControls", oException.Message);
            }
        }

        //Select/unselect All check box
        private void chkSunday_MouseClick(object sender, MouseEventArgs e)
        {
            // Wired to the MouseClick of all seven day boxes; by the time it runs the clicked box
            // already shows its new state.
            try
            {
                // chkAll is checked only when all seven days are checked; unchecking any single
                // day clears it.
                if (chkFriday.Checked == true && chkMonday.Checked == true &&
                    chkSaturday.Checked == true && chkSunday.Checked == true && 
                    chkThursday.Checked == true && chkTuesday.Checked == true && chkWednesday.Checked == true)
                {
                    chkAll.Checked = true;
                }
                else
                {
                    chkAll.Checked = false;
                }
            }
            catch (Exception oException)
            {
                oErrorLog.Write("chkSunday_MouseClick", oException.Message);
            }
        }

        //Select/unselect all other week days control
        private void chkAll_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Copies chkAll's new state to all seven days, so clicking it selects or clears
                // the whole week in one step.
                chkFriday.Checked = chkMonday.Checked = chkSaturday.Checked = chkSunday.Checked =
                    chkThursday.Checked = chkTuesday.Checked = chkWednesday.Checked = chkAll.Checked;
            }
            catch (Exception oException)
            {
                oErrorLog.Write("chkAll_MouseClick", oException.Message);
            }
        }

        //On form load
        private void frmSchedule_Load(object sender, EventArgs e)
        {
            try
            {
                // Settings are loaded on Load rather than in the constructor, after the language
                // adjustments and before the form is shown.
                LoadSettings();
                // When the program is not registered, the saved schedule is still shown but cannot
                // be changed.
                if (Program.bRegistered == false)
                {
                    // Disabling the panel disables Save and Cancel together; the header close
                    // button stays usable.
                    panelschButton.Enabled = false;
                    lblNotAvailable.Text = YouTubeDownloader.Properties.Resources.Main_NotAvailable;
                    lblNotAvailable.Visible = true;
                }
            }
            catch (Exception oException)
            {
                oErrorLog.Write("frmSchedule_Load", oException.Message);
            }
        }

        /// <summary>
        /// The header close button acts like Cancel and closes without saving.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception oException)
            {
                oErrorLog.Write("btnClose_Click", oException.Message);
            }
        }
    }
}
