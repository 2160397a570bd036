/*
 * A modal dialog that loads the application's user settings from the static AppSettings properties
 * into spinners, date-format combos, a grid font picker and MyStats checkboxes, and writes them
 * back when the user saves. ShowSettings fills the controls, wires the event handlers through
 * AddEvents and then blocks in ShowDialog. Mouse releases on the spinners and combos set a
 * pending-changes flag. WinForm_Closing reads that flag to offer saving before the form goes away.
 * The caller reads IsCancelled and GetResultMessage after ShowSettings returns.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using mitaVio;
using cbpApplication;
using ralbeMex;

using Xceed.Editors;

public sealed partial class SettingsForm : System.Windows.Forms.Form
{
    #region Constructors and Destructors
    /// <summary>
    /// The Xceed licence key is assigned before InitializeComponent, because that method creates
    /// the Xceed WinButton controls.
    /// </summary>
    public SettingsForm()
    {
        Licenser.LicenseKey = AppSettings.Xceed_Editors_Licence;
        InitializeComponent();
    }
    #endregion

    #region Public Functions
    /// <summary>
    /// Returns bolOK_Selected, which the Cancel path sets to true and a successful save sets to
    /// false. So true means the dialog was cancelled and not saved afterwards.
    /// </summary>
    public bool IsCancelled()
    {
        return this.bolOK_Selected;
    }

    /// <summary>
    /// Holds "Program settings were saved." only after buildDataItems succeeds; otherwise it keeps
    /// its initial empty string.
    /// </summary>
    public string GetResultMessage()
    {
        return this.strOK_Message;
    }

    /// <summary>
    /// Call once per instance; it does the loading and then shows the form modally, returning only
    /// after the form closes.
    /// </summary>
    public void ShowSettings()
    {
        this.Cursor = Cursors.WaitCursor;
        // While this flag is true, the MouseUp handlers do not mark pending changes.
        this.bolLoadingForm = true;

        this.Text = AppDatabaseOptions.LicenceKey.ApplicationName + " - Program Settings";

        // Handlers are attached before the controls are filled, so the loading flag is what keeps
        // setup from counting as a user edit.
        AddEvents();

        // play session spinners
        this.cbpNumericUpDownMinuteIncrement.DecimalPlaces = 0;
        // Minimum and Maximum are set before Value because NumericUpDown throws
        // ArgumentOutOfRangeException for a value outside its range. The stored setting must
        // therefore lie in 1..60.
        this.cbpNumericUpDownMinuteIncrement.Minimum = 1;
        this.cbpNumericUpDownMinuteIncrement.Maximum = 60;
        this.cbpNumericUpDownMinuteIncrement.Value = AppSettings.App_Spin_Minutes_Increment;
        // Each arrow click moves the value by 5, for example 1 to 6 to 11. The value is still
        // clamped at 60.
        this.cbpNumericUpDownMinuteIncrement.Increment = 5;

        this.cbpNumericUpDownDollarIncrement.DecimalPlaces = 0;
        this.cbpNumericUpDownDollarIncrement.Minimum = 1;
        this.cbpNumericUpDownDollarIncrement.Maximum = 1000;
        this.cbpNumericUpDownDollarIncrement.Value = AppSettings.App_Spin_Dollar_Increment;
        this.cbpNumericUpDownDollarIncrement.Increment = 10;

        // grid font size
        this.cbpNumericUpDownGridFont.DecimalPlaces = 0;
        // The stored grid font size must lie between 6 and 12, or assigning Value throws.
        this.cbpNumericUpDownGridFont.Minimum = 6;
        this.cbpNumericUpDownGridFont.Maximum = 12;
        this.cbpNumericUpDownGridFont.Value = AppSettings.App_Grid_FontSize;
        this.cbpNumericUpDownGridFont.Increment = 1;

        // date formats
        mitaVio.ComboFunctions.LoadDateFormats(this.cbpComboBoxChartDates, AppSettings.App_DateFormat_Chart);
        mitaVio.ComboFunctions.LoadDateFormats(this.cbpComboBoxFormDates, AppSettings.App_DateFormat_Form);
        mitaVio.ComboFunctions.LoadDateFormats(this.cbpComboBoxGridDates, AppSettings.App_DateFormat_Grid);

        // grid font name
        this.strGridFont = AppSettings.App_Grid_FontName;
        // The text box is read-only. The name changes only through cbpButtonGridFont_Click, which
        // updates both strGridFont and this box.
        this.cbpTextBoxGridFont.Text = this.strGridFont;

        // mystats
        this.cbpCheckBoxMyStats.Checked = AppSettings.App_MyStats_Enabled;
        this.cbpCheckBoxTotal_WinLoss.Checked = AppSettings.App_MyStats_Total_WinLoss;
        this.cbpCheckBoxTotal_CashIn.Checked = AppSettings.App_MyStats_Total_CashIn;
        this.cbpCheckBoxTotal_CashOut.Checked = AppSettings.App_MyStats_Total_CashOut;
        this.cbpCheckBoxTotal_Plays.Checked = AppSettings.App_MyStats_Total_TimesPlayed;
        this.cbpCheckBoxTotal_Hours.Checked = AppSettings.App_MyStats_Total_MinutesPlayed;
        this.cbpCheckBoxWinLoss_Ave.Checked = AppSettings.App_MyStats_WinLoss_Ave;
        this.cbpCheckBoxWinLoss_StdDev.Checked = AppSettings.App_MyStats_WinLoss_StdDev;
        this.cbpCheckBoxWinLoss_HourStdDev.Checked = AppSettings.App_MyStats_WinLoss_HourStdDev;
        this.cbpCheckBoxWinLoss_HourRate.Checked = AppSettings.App_MyStats_WinLoss_HourRate;
        this.cbpCheckBoxWinLoss_Ratio.Checked = AppSettings.App_MyStats_WinLoss_Ratio;
        this.cbpCheckBoxWinLoss_ROI.Checked = AppSettings.App_MyStats_WinLoss_ROI;

        // Opening on the General tab makes the Activated handler focus the minute spinner.
        this.cbpTabs.SelectedIndex = 0;

        // reset
        this.bolLoadingForm = false;
        // Both flags are cleared after loading so the dialog starts with no unsaved edits and is
        // not marked as cancelled.
        this._bolPendingChanges = false;
        this.bolOK_Selected = false;

        this.Cursor = Cursors.Default;

        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MinimizeBox = false;
        this.MaximizeBox = false;
        this.StartPosition = FormStartPosition.CenterParent;

        // ShowDialog blocks here until Close runs and WinForm_Closing lets the close go ahead.
        this.ShowDialog();
    }

    #endregion

    #region Private Sub Routines

    /// <summary>
    /// Writes a line to the debug file only when Application_DebugMode is on.
    /// </summary>
    private void FormDebugWrite(string sMessage)
    {
        // if winform log is on, log some messages regarding form operations
        if (AppSettings.Application_DebugMode == true)
        {
            FileFunctions.WriteText(AppSettings.Application_DebugFileName, sMessage);
        }
    }

    private void AddEvents()
    {
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WinForm_KeyDown);
        this.Closing += new System.ComponentModel.CancelEventHandler(this.WinForm_Closing);
        this.Activated += new System.EventHandler(this.WinForm_Activated);
        this.cbpCancel.DialogResult = DialogResult.Cancel;
        // KeyPreview lets the form's KeyDown see F1 and Escape before the focused child control
        // gets them.
        this.KeyPreview = true;
        // With CancelButton set, Escape also activates cbpCancel, in addition to the Escape branch
        // in WinForm_KeyDown.
        this.CancelButton = this.cbpCancel;
        this.StartPosition = FormStartPosition.CenterParent;

        this.cbpNumericUpDownMinuteIncrement.Enter += new System.EventHandler(this.NumericUpDown_Enter);
        this.cbpNumericUpDownMinuteIncrement.MouseUp += new System.Windows.Forms.MouseEventHandler(this.UserControl_MouseUp);
        this.cbpNumericUpDownMinuteIncrement.Leave += new System.EventHandler(this.NumericUpDown_Leave);

        this.cbpNumericUpDownDollarIncrement.Enter += new System.EventHandler(this.NumericUpDown_Enter);
        this.cbpNumericUpDownDollarIncrement.MouseUp += new System.Windows.Forms.MouseEventHandler(this.UserControl_MouseUp);
        this.cbpNumericUpDownDollarIncrement.Leave += new System.EventHandler(this.NumericUpDown_Leave);

        this.cbpNumericUpDownGridFont.Enter += new System.EventHandler(this.NumericUpDown_Enter);
        this.cbpNumericUpDownGridFont.MouseUp += new System.Windows.Forms.MouseEventHandler(this.UserControl_MouseUp);
        this.cbpNumericUpDownGridFont.Leave += new System.EventHandler(this.NumericUpDown_Leave);

        this.cbpComboBoxChartDates.Enter += new System.EventHandler(this.ComboControl_Enter);
        this.cbpComboBoxChartDates.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ComboControl_MouseUp);
        this.cbpComboBoxChartDates.Leave += new System.EventHandler(this.ComboControl_Leave);

        this.cbpComboBoxFormDates.Enter += new System.EventHandler(this.ComboControl_Enter);
        this.cbpComboBoxFormDates.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ComboControl_MouseUp);
        this.cbpComboBoxFormDates.Leave += new System.EventHandler(this.ComboControl_Leave);

        this.cbpComboBoxGridDates.Enter += new System.EventHandler(this.ComboControl_Enter);
        this.cbpComboBoxGridDates.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ComboControl_MouseUp);
        this.cbpComboBoxGridDates.Leave += new System.EventHandler(this.ComboControl_Leave);

        // A tab click calls the EventArgs overload of WinForm_KeyDown, which moves focus to the
        // first control of the newly selected tab.
        this.cbpTabs.Click += new System.EventHandler(this.WinForm_KeyDown);

    }

    private void WinForm_KeyDown(Object sender, System.EventArgs e)
    {
        // Index 0 is General and 1 is MyStats. Any other index leaves focus where it is.
        switch (this.cbpTabs.SelectedIndex)
        {
            case 0:   // general
                this.cbpNumericUpDownMinuteIncrement.Focus();
                break;
            case 1:   // mystats
                this.cbpCheckBoxMyStats.Focus();
                break;
        }
    }


    /// <summary>
    /// Handles the form's key presses. F1 opens the help manual and Escape goes through the same
    /// path as the Cancel button.
    /// </summary>
    private void WinForm_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
    {
        // has any key else return
        if (e.KeyCode > 0)
        {
            if (e.KeyCode == Keys.F1)
            {
                // show the help manual
                ShellFunctions.OpenHelpManual();
            }

            // if ESC, then cancel
            if (e.KeyCode == Keys.Escape)
            {
                cbpCancelButton_Click(null, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Only the No answer falls through to close without saving. Yes saves and closes unless saving
    /// fails. Cancel keeps the dialog open.
    /// </summary>
    private void WinForm_Closing(System.Object sender, System.ComponentModel.CancelEventArgs e)
    {
        System.Windows.Forms.DialogResult dlgResult = DialogResult.Cancel;

        // check if any changes
        // -------------------------------------------------
        if (this._bolPendingChanges == true)
        {
            // save changes?
            dlgResult = mitaVio.DialogFunctions.ShowYesNoCancelMsg(this, "Changes were made to options !" + Environment.NewLine 
                + Environment.NewLine
                + "Save changes before closing ?");

            // yes save and close
            if (dlgResult == DialogResult.Yes)
            {
                // do save
                bool result = buildDataItems();

                // save to file
                // -------------------
                if (result == false)
                {
                    // cancel the event and stay open
                    e.Cancel = true;
                    // The save failed, so the flag stays set and the next close attempt asks the
                    // user again.
                    this._bolPendingChanges = true;
                    return;
                }

                // ok save et and close
                e.Cancel = false;
                // For example, after Cancel and then Yes, buildDataItems sets bolOK_Selected back
                // to false, so IsCancelled reports false.
                this._bolPendingChanges = false;
                return;
            }
            else if (dlgResult == DialogResult.Cancel)  // no cancel and close
            {
                // Choosing Cancel in the prompt aborts the close, and the edits stay pending.
                e.Cancel = true;
                return;
            }
        }

        // reset
        this._bolPendingChanges = false;
    }

    /// <summary>
    /// Each activation refocuses the first control of the current tab.
    /// </summary>
    private void WinForm_Activated(object sender, System.EventArgs e)
    {
        WinForm_KeyDown(null, EventArgs.Empty);
    }

    private void NumericUpDown_Leave(System.Object sender, System.EventArgs e)
    {
        NumericUpDown ctl = (NumericUpDown)sender;
        mitaVio.WinFormFunctions.SetControlLeave(ctl);
    }

    private void NumericUpDown_Enter(System.Object sender, System.EventArgs e)
    {
        NumericUpDown ctl = (NumericUpDown)sender;
        mitaVio.WinFormFunctions.SetControlEnter(ctl);
    }

    /// <summary>
    /// Only mouse releases on the spinners and date combos set this flag. Checkbox clicks, keyboard
    /// edits and font picks do not set it.
    /// </summary>
    private void UserControl_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
    {
        // flag
        if (!this.bolLoadingForm == true)
        {
            this._bolPendingChanges = true;
        }
    }

    private void ComboControl_Leave(System.Object sender, System.EventArgs e)
    {
        ComboBox ctl = (ComboBox)sender;
        mitaVio.WinFormFunctions.SetControlLeave(ctl);
    }

    private void ComboControl_Enter(System.Object sender, System.EventArgs e)
    {
        ComboBox ctl = (ComboBox)sender;
        mitaVio.WinFormFunctions.SetControlEnter(ctl);
    }

    private void ComboControl_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
    {
        // flag
        if (!this.bolLoadingForm == true)
        {
            this._bolPendingChanges = true;
        }
    }

    /// <summary>
    /// Marks the result as cancelled before Close. Close still runs WinForm_Closing, so pending
    /// edits are offered for saving.
    /// </summary>
    private void cbpCancelButton_Click(System.Object sender, System.EventArgs e)
    {
        this.bolOK_Selected = true;
        this.Close();
    }

    /// <summary>
    /// After a save, _bolPendingChanges is false, so the Closing handler closes without prompting.
    /// </summary>
    private void cbpOkayButton_Click(System.Object sender, System.EventArgs e)
    {
        // call save options - will send message

        if (buildDataItems() == true)
        {
            //if no error, close form
            this.Close();
        }
    }


    /// <summary>
    /// Copies every control value into AppSettings, sets the result message and clears both flags.
    /// It returns false only if ValidateSettings rejects the values, and in that case nothing is
    /// written.
    /// </summary>
    private bool buildDataItems()
    {
        // return value
        if (this.ValidateSettings() == false)
        {
            return false;
        }

        // build user settings
        AppSettings.App_Spin_Minutes_Increment = (int)this.cbpNumericUpDownMinuteIncrement.Value;
        // The spinners use DecimalPlaces 0, so the decimal-to-int cast drops nothing.
        AppSettings.App_Spin_Dollar_Increment = (int)this.cbpNumericUpDownDollarIncrement.Value;
        AppSettings.App_Grid_FontSize = (int)this.cbpNumericUpDownGridFont.Value;
        AppSettings.App_Grid_FontName = this.strGridFont;
        // A null SelectedValue casts to null; a value that is not a string would throw
        // InvalidCastException.
        AppSettings.App_DateFormat_Chart = (string)this.cbpComboBoxChartDates.SelectedValue;
        AppSettings.App_DateFormat_Form = (string)this.cbpComboBoxFormDates.SelectedValue;
        AppSettings.App_DateFormat_Grid = (string)this.cbpComboBoxGridDates.SelectedValue;

        AppSettings.App_MyStats_Enabled = this.cbpCheckBoxMyStats.Checked;
        AppSettings.App_MyStats_Total_WinLoss = this.cbpCheckBoxTotal_WinLoss.Checked;
        AppSettings.App_MyStats_Total_CashIn = this.cbpCheckBoxTotal_CashIn.Checked;
        AppSettings.App_MyStats_Total_CashOut = this.cbpCheckBoxTotal_CashOut.Checked;
        AppSettings.App_MyStats_Total_TimesPlayed = this.cbpCheckBoxTotal_Plays.Checked;
        AppSettings.App_MyStats_Total_MinutesPlayed = this.cbpCheckBoxTotal_Hours.Checked;
        AppSettings.App_MyStats_WinLoss_Ave = this.cbpCheckBoxWinLoss_Ave.Checked;
        AppSettings.App_MyStats_WinLoss_StdDev = this.cbpCheckBoxWinLoss_StdDev.Checked;
        AppSettings.App_MyStats_WinLoss_HourStdDev = this.cbpCheckBoxWinLoss_HourStdDev.Checked;
        AppSettings.App_MyStats_WinLoss_HourRate = this.cbpCheckBoxWinLoss_HourRate.Checked;
        AppSettings.App_MyStats_WinLoss_Ratio = this.cbpCheckBoxWinLoss_Ratio.Checked;
        AppSettings.App_MyStats_WinLoss_ROI = this.cbpCheckBoxWinLoss_ROI.Checked;

        this.strOK_Message = "Program settings were saved.";

        // reset
        this._bolPendingChanges = false;

        // Clearing this flag makes IsCancelled return false even if Cancel was clicked before the
        // save prompt.
        this.bolOK_Selected = false;

        return true;
    }

    /// <summary>
    /// Returns true as written, so buildDataItems always proceeds to write the settings.
    /// </summary>
    public bool ValidateSettings()
    {
        // ok
        return true;
    }

    #endregion

    #region Private Shared Sub Routines
    #endregion

    #region Private Functions
    #endregion

    #region Private Shared Functions
    #endregion

    #region Private Variables
    /// <summary>
    /// Despite its name, bolOK_Selected is true after a cancel, and IsCancelled returns it.
    /// </summary>
    private bool bolOK_Selected = false;
    private bool bolLoadingForm = false;
    private bool _bolPendingChanges = false;

    /// <summary>
    /// strGridFont holds the chosen font name separately from the text box, and buildDataItems
    /// saves it.
    /// </summary>
    private string strGridFont = string.Empty;
    private string strOK_Message = string.Empty;

    #endregion

    #region Button Routines

    /// <summary>
    /// The local strGridFont shadows the field. GetFontName receives the current name and the
    /// spinner's size and returns a name.
    /// </summary>
    private void cbpButtonGridFont_Click(System.Object sender, System.EventArgs e)
    {
        // gets the font name
        string strGridFont = mitaVio.FontFunctions.GetFontName(this.strGridFont, (int)this.cbpNumericUpDownGridFont.Value);

        // valid font name?
        if (strGridFont.Length > 0)
        {
            // An empty result keeps the previous font name.
            this.strGridFont = strGridFont;
            this.cbpTextBoxGridFont.Text = this.strGridFont;
        }
    }

    #endregion

}
