/*
 * Shows a modal dialog that creates a new expense transaction or edits an existing one, covering
 * amount, expense type, payee, date and rich-text notes. A caller uses ShowForNewExpense, or
 * ShowForEditExpense with a record id. Each one raises InitCallCtx while it fills the controls, so
 * the change handlers do not mark the form dirty, and then calls ShowDialog. The Save button and
 * the unsaved-changes prompt on closing both send the work to GenericNew when no transaction was
 * loaded and to GenericSave otherwise; each of these runs IsValid first. After a successful save,
 * the last expense, payee and transaction id are written back to the application settings, and the
 * caller reads the outcome through IsCancelled and GetStatusMessage.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Editors;
using Xceed.SmartUI;

/// <summary>
/// Sealed dialog form; each Show method configures it and then blocks in ShowDialog until the user
/// closes it.
/// </summary>
public sealed class ExpenseEntryForm : Form
// This is the expenses transaction detail add/update window - ExpenseEntryForm
{
    #region Windows Form Designer

    /// <summary>
    /// Container that owns the tooltip component; it is released in Dispose.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private Xceed.Editors.WinButton btnOK;
    private Xceed.Editors.WinButton btnCancel;
    private System.Windows.Forms.ToolTip tips;
    private System.Windows.Forms.TabControl tabDetail;
    private System.Windows.Forms.TabPage tabGeneral;
    private System.Windows.Forms.TabPage tabNotes;
    private System.Windows.Forms.GroupBox grpTransaction;
    private System.Windows.Forms.ComboBox cboExpense;
    private System.Windows.Forms.Label lblExpenses;
    private System.Windows.Forms.Label lblTransactionDate;
    private System.Windows.Forms.ComboBox cboVenue;
    private System.Windows.Forms.Label lblVenue;
    /// <summary>
    /// Amount spinner; ShowForNewExpense and ShowForEditExpense reset its decimals, range and
    /// increment each time, so the designer maximum is only a starting value.
    /// </summary>
    private System.Windows.Forms.NumericUpDown txtExpense;
    private System.Windows.Forms.Label lblExpenseInfo;
    private System.Windows.Forms.Label lblDateInfo;
    private System.Windows.Forms.PictureBox picTransaction;
    private System.Windows.Forms.GroupBox grpDescription;
    private System.Windows.Forms.Panel pnlTools;
    private System.Windows.Forms.Button btnUndo;
    private System.Windows.Forms.Button btnRedo;
    private System.Windows.Forms.Button btnCopy;
    private System.Windows.Forms.Button btnPaste;
    private System.Windows.Forms.Button btnCut;
    private System.Windows.Forms.Button btnFont;
    private System.Windows.Forms.RichTextBox txtNotes;
    /// <summary>
    /// Date picker with a checkbox; its value is read only through DatePickerFunctions.GetDateTime
    /// and GetDate when saving.
    /// </summary>
    private Umbrae.Windows.Forms.DateTimeSlicker txtExpDate;


    /// <summary>
    /// Builds the control tree and its layout. Every font uses cbpApplication.cApp.gAppSysFont as
    /// read at construction. Only the Save and Cancel clicks are wired here; the data and toolbar
    /// events are attached later in SetFormDefaults.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExpenseEntryForm));
        this.btnOK = new Xceed.Editors.WinButton();
        this.btnCancel = new Xceed.Editors.WinButton();
        this.tips = new System.Windows.Forms.ToolTip(this.components);
        this.btnUndo = new System.Windows.Forms.Button();
        this.btnRedo = new System.Windows.Forms.Button();
        this.btnCopy = new System.Windows.Forms.Button();
        this.btnPaste = new System.Windows.Forms.Button();
        this.btnCut = new System.Windows.Forms.Button();
        this.btnFont = new System.Windows.Forms.Button();
        this.tabDetail = new System.Windows.Forms.TabControl();
        this.tabGeneral = new System.Windows.Forms.TabPage();
        this.grpTransaction = new System.Windows.Forms.GroupBox();
        this.txtExpDate = new Umbrae.Windows.Forms.DateTimeSlicker();
        this.cboExpense = new System.Windows.Forms.ComboBox();
        this.lblExpenses = new System.Windows.Forms.Label();
        this.lblTransactionDate = new System.Windows.Forms.Label();
        this.cboVenue = new System.Windows.Forms.ComboBox();
        this.lblVenue = new System.Windows.Forms.Label();
        this.txtExpense = new System.Windows.Forms.NumericUpDown();
        this.lblExpenseInfo = new System.Windows.Forms.Label();
        this.lblDateInfo = new System.Windows.Forms.Label();
        this.picTransaction = new System.Windows.Forms.PictureBox();
        this.tabNotes = new System.Windows.Forms.TabPage();
        this.grpDescription = new System.Windows.Forms.GroupBox();
        this.pnlTools = new System.Windows.Forms.Panel();
        this.txtNotes = new System.Windows.Forms.RichTextBox();
        this.tabDetail.SuspendLayout();
        this.tabGeneral.SuspendLayout();
        this.grpTransaction.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this.txtExpense).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.picTransaction).BeginInit();
        this.tabNotes.SuspendLayout();
        this.grpDescription.SuspendLayout();
        this.pnlTools.SuspendLayout();
        this.SuspendLayout();
        // 
        // btnOK
        // 
        this.btnOK.BackColor = System.Drawing.SystemColors.Control;
        this.btnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOK.BackgroundImage")));
        this.btnOK.Font = new System.Drawing.Font(cbpApplication.cApp.gAppSysFont, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnOK.Location = new System.Drawing.Point(312, 192);
        this.btnOK.Name = "btnOK";
        this.btnOK.Size = new System.Drawing.Size(96, 26);
        this.btnOK.TabIndex = 100;
        this.btnOK.Text = "&Save";
        this.btnOK.UIStyle = Xceed.UI.UIStyle.WindowsXP;
        this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
        // 
        // btnCancel
        // 
        this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
        this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Font = new System.Drawing.Font(cbpApplication.cApp.gAppSysFont, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnCancel.Location = new System.Drawing.Point(412, 192);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(96, 26);
        this.btnCancel.TabIndex = 102;
        this.btnCancel.Text = "&Cancel";
        this.btnCancel.UIStyle = Xceed.UI.UIStyle.WindowsXP;
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        // 
        // btnUndo
        // 
        this.btnUndo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnUndo.BackgroundImage")));
        this.btnUndo.FlatAppearance.BorderSize = 0;
        this.btnUndo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnUndo.Location = new System.Drawing.Point(138, 0);
        this.btnUndo.Name = "btnUndo";
        this.btnUndo.Size = new System.Drawing.Size(26, 26);
        this.btnUndo.TabIndex = 5;
        this.btnUndo.TabStop = false;
        this.tips.SetToolTip(this.btnUndo, "undo deleted text");
        this.btnUndo.UseVisualStyleBackColor = true;
        // 
        // btnRedo
        // 
        this.btnRedo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRedo.BackgroundImage")));
        this.btnRedo.FlatAppearance.BorderSize = 0;
        this.btnRedo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnRedo.Location = new System.Drawing.Point(112, 0);
        this.btnRedo.Name = "btnRedo";
        this.btnRedo.Size = new System.Drawing.Size(26, 26);
        this.btnRedo.TabIndex = 4;
        this.btnRedo.TabStop = false;
        this.tips.SetToolTip(this.btnRedo, "redo undone text");
        this.btnRedo.UseVisualStyleBackColor = true;
        // 
        // btnCopy
        // 
        this.btnCopy.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCopy.BackgroundImage")));
        this.btnCopy.FlatAppearance.BorderSize = 0;
        this.btnCopy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnCopy.Image = ((System.Drawing.Image)(resources.GetObject("btnCopy.Image")));
        this.btnCopy.Location = new System.Drawing.Point(86, 0);
        this.btnCopy.Name = "btnCopy";
        this.btnCopy.Size = new System.Drawing.Size(26, 26);
        this.btnCopy.TabIndex = 3;
        this.btnCopy.TabStop = false;
        this.tips.SetToolTip(this.btnCopy, "copy selected text to clipboard");
        this.btnCopy.UseVisualStyleBackColor = true;
        // 
        // btnPaste
        // 
        this.btnPaste.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPaste.BackgroundImage")));
        this.btnPaste.FlatAppearance.BorderSize = 0;
        this.btnPaste.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnPaste.Image = ((System.Drawing.Image)(resources.GetObject("btnPaste.Image")));
        this.btnPaste.Location = new System.Drawing.Point(60, 0);
        this.btnPaste.Name = "btnPaste";
        this.btnPaste.Size = new System.Drawing.Size(26, 26);
        this.btnPaste.TabIndex = 2;
        this.btnPaste.TabStop = false;
        this.tips.SetToolTip(this.btnPaste, "paste selected text from clipboard");
        this.btnPaste.UseVisualStyleBackColor = true;
        // 
        // btnCut
        // 
        this.btnCut.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCut.BackgroundImage")));
        this.btnCut.FlatAppearance.BorderSize = 0;
        this.btnCut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnCut.Location = new System.Drawing.Point(34, 0);
        this.btnCut.Name = "btnCut";
        this.btnCut.Size = new System.Drawing.Size(26, 26);
        this.btnCut.TabIndex = 1;
        this.btnCut.TabStop = false;
        this.tips.SetToolTip(this.btnCut, "cut selected text to clipboard");
        this.btnCut.UseVisualStyleBackColor = true;
        // 
        // btnFont
        // 
        this.btnFont.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnFont.BackgroundImage")));
        this.btnFont.FlatAppearance.BorderSize = 0;
        this.btnFont.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnFont.Location = new System.Drawing.Point(8, 0);
        this.btnFont.Name = "btnFont";
        this.btnFont.Size = new System.Drawing.Size(26, 26);
        this.btnFont.TabIndex = 0;
        this.btnFont.TabStop = false;
        this.tips.SetToolTip(this.btnFont, "select font type, size, color");
        this.btnFont.UseVisualStyleBackColor = true;
        // 
        // tabDetail
        // 
        this.tabDetail.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
        this.tabDetail.Controls.Add(this.tabGeneral);
        this.tabDetail.Controls.Add(this.tabNotes);
        this.tabDetail.Font = new System.Drawing.Font(cbpApplication.cApp.gAppSysFont, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.tabDetail.Location = new System.Drawing.Point(0, 2);
        this.tabDetail.Name = "tabDetail";
        this.tabDetail.SelectedIndex = 0;
        this.tabDetail.Size = new System.Drawing.Size(642, 184);
        this.tabDetail.TabIndex = 162;
        // 
        // tabGeneral
        // 
        this.tabGeneral.BackColor = System.Drawing.SystemColors.Control;
        this.tabGeneral.Controls.Add(this.grpTransaction);
        this.tabGeneral.Location = new System.Drawing.Point(4, 26);
        this.tabGeneral.Name = "tabGeneral";
        this.tabGeneral.Padding = new System.Windows.Forms.Padding(3);
        this.tabGeneral.Size = new System.Drawing.Size(634, 154);
        this.tabGeneral.TabIndex = 0;
        this.tabGeneral.Text = "GENERAL";
        // 
        // grpTransaction
        // 
        this.grpTransaction.Controls.Add(this.txtExpDate);
        this.grpTransaction.Controls.Add(this.cboExpense);
        this.grpTransaction.Controls.Add(this.lblExpenses);
        this.grpTransaction.Controls.Add(this.lblTransactionDate);
        this.grpTransaction.Controls.Add(this.cboVenue);
        this.grpTransaction.Controls.Add(this.lblVenue);
        this.grpTransaction.Controls.Add(this.txtExpense);
        this.grpTransaction.Controls.Add(this.lblExpenseInfo);
        this.grpTransaction.Controls.Add(this.lblDateInfo);
        this.grpTransaction.Controls.Add(this.picTransaction);
        this.grpTransaction.Location = new System.Drawing.Point(4, 0);
        this.grpTransaction.Name = "grpTransaction";
        this.grpTransaction.Size = new System.Drawing.Size(500, 150);
        this.grpTransaction.TabIndex = 159;
        this.grpTransaction.TabStop = false;
        // 
        // txtExpDate
        // 
        this.txtExpDate.Location = new System.Drawing.Point(184, 65);
        this.txtExpDate.Name = "txtExpDate";
        this.txtExpDate.ShowCheckBox = true;
        this.txtExpDate.Size = new System.Drawing.Size(120, 20);
        this.txtExpDate.TabIndex = 2;
        this.txtExpDate.Value = new System.DateTime(2009, 5, 7, 16, 10, 4, 328);
        // 
        // cboExpense
        // 
        this.cboExpense.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cboExpense.Font = new System.Drawing.Font(cbpApplication.cApp.gAppSysFont, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cboExpense.Location = new System.Drawing.Point(184, 13);
        this.cboExpense.Name = "cboExpense";
        this.cboExpense.Size = new System.Drawing.Size(200, 22);
        this.cboExpense.TabIndex = 0;
        // 
        // lblExpenses
        // 
        this.lblExpenses.Font = new System.Drawing.Font(cbpApplication.cApp.gAppSysFont, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblExpenses.Location = new System.Drawing.Point(62, 15);
        this.lblExpenses.Name = "lblExpenses";
        this.lblExpenses.Size = new System.Drawing.Size(110, 17);
        this.lblExpenses.TabIndex = 146;
        this.lblExpenses.Text = "expenses *";
        // 
        // lblTransactionDate
        // 
        this.lblTransactionDate.Font = new System.Drawing.Font(cbpApplication.cApp.gAppSysFont, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblTransactionDate.ForeColor = System.Drawing.Color.Blue;
        this.lblTransactionDate.Location = new System.Drawing.Point(396, 96);
        this.lblTransactionDate.Name = "lblTransactionDate";
        this.lblTransactionDate.Size = new System.Drawing.Size(90, 17);
        this.lblTransactionDate.TabIndex = 144;
        this.lblTransactionDate.Text = "Exp. Date (blue)";
        // 
        // cboVenue
        // 
        this.cboVenue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cboVenue.Font = new System.Drawing.Font(cbpApplication.cApp.gAppSysFont, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cboVenue.Location = new System.Drawing.Point(184, 91);
        this.cboVenue.Name = "cboVenue";
        this.cboVenue.Size = new System.Drawing.Size(200, 22);
        this.cboVenue.TabIndex = 3;
        // 
        // lblVenue
        // 
        this.lblVenue.Font = new System.Drawing.Font(cbpApplication.cApp.gAppSysFont, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblVenue.Location = new System.Drawing.Point(62, 93);
        this.lblVenue.Name = "lblVenue";
        this.lblVenue.Size = new System.Drawing.Size(110, 17);
        this.lblVenue.TabIndex = 143;
        this.lblVenue.Text = "payee";
        // 
        // txtExpense
        // 
        this.txtExpense.Font = new System.Drawing.Font(cbpApplication.cApp.gAppSysFont, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.txtExpense.Location = new System.Drawing.Point(184, 39);
        this.txtExpense.Maximum = new decimal(new int[] {
                                                            1000000,
                                                            0,
                                                            0,
                                                            0});
        this.txtExpense.Name = "txtExpense";
        this.txtExpense.Size = new System.Drawing.Size(120, 20);
        this.txtExpense.TabIndex = 1;
        // 
        // lblExpenseInfo
        // 
        this.lblExpenseInfo.Font = new System.Drawing.Font(cbpApplication.cApp.gAppSysFont, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblExpenseInfo.Location = new System.Drawing.Point(62, 41);
        this.lblExpenseInfo.Name = "lblExpenseInfo";
        this.lblExpenseInfo.Size = new System.Drawing.Size(110, 17);
        this.lblExpenseInfo.TabIndex = 141;
        this.lblExpenseInfo.Text = "amount *";
        // 
        // lblDateInfo
        // 
        this.lblDateInfo.Font = new System.Drawing.Font(cbpApplication.cApp.gAppSysFont, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblDateInfo.Location = new System.Drawing.Point(62, 67);
        this.lblDateInfo.Name = "lblDateInfo";
        this.lblDateInfo.Size = new System.Drawing.Size(110, 17);
        this.lblDateInfo.TabIndex = 139;
        this.lblDateInfo.Text = "date *";
        // 
        // picTransaction
        // 
        this.picTransaction.Image = ((System.Drawing.Image)(resources.GetObject("picTransaction.Image")));
        this.picTransaction.Location = new System.Drawing.Point(8, 12);
        this.picTransaction.Name = "picTransaction";
        this.picTransaction.Size = new System.Drawing.Size(40, 40);
        this.picTransaction.TabIndex = 134;
        this.picTransaction.TabStop = false;
        // 
        // tabNotes
        // 
        this.tabNotes.BackColor = System.Drawing.SystemColors.Control;
        this.tabNotes.Controls.Add(this.grpDescription);
        this.tabNotes.Location = new System.Drawing.Point(4, 26);
        this.tabNotes.Name = "tabNotes";
        this.tabNotes.Padding = new System.Windows.Forms.Padding(3);
        this.tabNotes.Size = new System.Drawing.Size(634, 154);
        this.tabNotes.TabIndex = 1;
        this.tabNotes.Text = "NOTES";
        // 
        // grpDescription
        // 
        this.grpDescription.Controls.Add(this.pnlTools);
        this.grpDescription.Controls.Add(this.txtNotes);
        this.grpDescription.Location = new System.Drawing.Point(4, 0);
        this.grpDescription.Name = "grpDescription";
        this.grpDescription.Size = new System.Drawing.Size(500, 150);
        this.grpDescription.TabIndex = 160;
        this.grpDescription.TabStop = false;
        // 
        // pnlTools
        // 
        this.pnlTools.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlTools.BackgroundImage")));
        this.pnlTools.Controls.Add(this.btnUndo);
        this.pnlTools.Controls.Add(this.btnRedo);
        this.pnlTools.Controls.Add(this.btnCopy);
        this.pnlTools.Controls.Add(this.btnPaste);
        this.pnlTools.Controls.Add(this.btnCut);
        this.pnlTools.Controls.Add(this.btnFont);
        this.pnlTools.Location = new System.Drawing.Point(4, 12);
        this.pnlTools.Name = "pnlTools";
        this.pnlTools.Size = new System.Drawing.Size(490, 26);
        this.pnlTools.TabIndex = 148;
        // 
        // txtNotes
        // 
        this.txtNotes.AutoSize = true;
        this.txtNotes.Font = new System.Drawing.Font(cbpApplication.cApp.gAppSysFont, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.txtNotes.Location = new System.Drawing.Point(4, 38);
        this.txtNotes.Name = "txtNotes";
        this.txtNotes.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
        this.txtNotes.Size = new System.Drawing.Size(490, 106);
        this.txtNotes.TabIndex = 10;
        this.txtNotes.Text = "";
        // 
        // frmExpDetail
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.ClientSize = new System.Drawing.Size(517, 224);
        this.Controls.Add(this.tabDetail);
        this.Controls.Add(this.btnOK);
        this.Controls.Add(this.btnCancel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "frmExpDetail";
        this.Text = "Create Expense";
        this.tabDetail.ResumeLayout(false);
        this.tabGeneral.ResumeLayout(false);
        this.grpTransaction.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.txtExpense)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.picTransaction)).EndInit();
        this.tabNotes.ResumeLayout(false);
        this.grpDescription.ResumeLayout(false);
        this.grpDescription.PerformLayout();
        this.pnlTools.ResumeLayout(false);
        this.ResumeLayout(false);
 
    }
    #endregion

    // Private and Public property and classes
    private int myTabMemory;
    
    // Transaction instance variables
    private bool InitCallCtx = false;
    /// <summary>
    /// True after the Cancel path or a failed load in edit mode; a successful save sets it back to
    /// false.
    /// </summary>
    private bool NoSaveCtx = false;
    /// <summary>
    /// Set by the change handlers only while InitCallCtx is false; frmTranDetail_Closing checks it
    /// to decide whether to ask about saving.
    /// </summary>
    private bool FormDirtyCtx = false;
    /// <summary>
    /// Null in create mode and the loaded record in edit mode; this null test alone decides between
    /// GenericNew and GenericSave.
    /// </summary>
    private garreBex.Transaction transactionCtx;
    /// <summary>
    /// Stays empty until GenericNew or GenericSave succeeds, which then sets it to the status line
    /// returned by GetStatusMessage.
    /// </summary>
    private string completionTextCtx = string.Empty;

    // Return number of selected tab (for mem between posting)
    public int GetSelectedTab()
    {return myTabMemory;}

    // Set tab value from previous posting (for mem)
    public void SetSelectedTab(int value)
    {myTabMemory = value;}

    // Return whether the window was closed without saving
    public bool IsCancelled()
    {return NoSaveCtx;}

    // Return the message describing the saved transaction
    public string GetStatusMessage()
    {return completionTextCtx;}


    /// <summary>
    /// The Xceed licence key is assigned before InitializeComponent, because that method constructs
    /// the Xceed WinButtons.
    /// </summary>
    public ExpenseEntryForm()
    // Standard constructor
    {
        Xceed.Editors.Licenser.LicenseKey = ralbeMex.AppSettings.Xceed_Editors_Licence;
        
        // Required for Windows Form Designer support
        InitializeComponent();
    }

    #region "Dispose"

    /// <summary>
    /// Disposes the component container (the tooltips) only on an explicit dispose, then lets the
    /// base form release its controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    // Overrides dispose to clean up the component list.
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }
    #endregion
 
    #region "InitPage"

    /// <summary>
    /// Create mode: transactionCtx stays null, so both Save and the close prompt go to GenericNew.
    /// </summary>
    public void ShowForNewExpense()
    {
        this.Cursor = Cursors.WaitCursor;
        // Suppresses dirty marking while the date, amount and combo selections below raise their
        // change events.
        InitCallCtx = true;

        // Set Form
        this.Text = "Create Expense";

        // Set Initial Page Load
        SetFormDefaults();

        // Load the transaction defaults
        mitaVio.DatePickerFunctions.SetupCtl(this.txtExpDate, DateTime.Now);

        // Amount runs from 0 to 1,000,000 with two decimals, and the spin step comes from the
        // application settings.
        this.txtExpense.DecimalPlaces = 2;
        this.txtExpense.Minimum = 0;
        this.txtExpense.Maximum = 1000000;
        this.txtExpense.Value = 0;
        this.txtExpense.Increment = (decimal)ralbeMex.AppSettings.App_Spin_Dollar_Increment;

        // Load the expense descriptions
        garreBex.Expenses myExpenses = cbpApplication.ExpenseServices.ReadAll();
        // Preselects the expense type that was saved most recently, as GenericNew and GenericSave
        // store it in Last_Trans_ExpenseId.
        mitaVio.ComboFunctions.LoadExpenses(this.cboExpense, myExpenses, ralbeMex.AppSettings.Last_Trans_ExpenseId);

        // Load the venue descriptions
        garreBex.Venues myVenues = cbpApplication.VenueServices.ReadAll();
        // Preselects the payee that was saved most recently; that setting changes only when a save
        // had a payee.
        mitaVio.ComboFunctions.LoadVenues(this.cboVenue, myVenues, ralbeMex.AppSettings.Last_Trans_VenueId, true);        

        // Select the first page is the tabs are in different order from display order
        tabDetail.SelectedIndex = 0;

        // Loading is done, so user edits from here on mark the form dirty and the cancel flag
        // starts out clear.
        InitCallCtx = false;
        FormDirtyCtx = false;
        NoSaveCtx = false;

        this.Cursor = Cursors.Default;
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MinimizeBox = false;
        this.MaximizeBox = false;
        this.StartPosition = FormStartPosition.CenterParent;

        // Blocks until the form closes; the caller then reads IsCancelled and GetStatusMessage.
        this.ShowDialog();
    }
    /// <summary>
    /// Edit mode: loads the record into transactionCtx, so both Save and the close prompt go to
    /// GenericSave.
    /// </summary>
    public void ShowForEditExpense(int recordId)
    {
        this.Cursor = Cursors.WaitCursor;
        InitCallCtx = true;

        try
        {
           // Load the transaction
           transactionCtx = cbpApplication.TransactionServices.Read(recordId);
        }
        catch (Exception e)
        {
            // If the read fails, the error is logged and shown, the cancel flag is set, and the
            // method returns without showing the dialog.
            WriteToDebugFile(cbpError.DefaultStartupMessage + e.Message);
            this.Cursor = Cursors.Default;
            mitaVio.DialogFunctions.ShowWarningMsg(this, cbpError.DefaultStartupMessage + e.Message);
            NoSaveCtx = true;
            return;
        }

        // Set Form
        this.Text = "Update Expense";
        
        // Set Initial Page Load
        SetFormDefaults();

        // Load the transaction defaults
        mitaVio.DatePickerFunctions.SetupCtl(this.txtExpDate, transactionCtx.UpdatedDate);

        // The date picker was seeded from UpdatedDate above; the amount spinner gets the same
        // range as in create mode.
        this.txtExpense.DecimalPlaces = 2;
        this.txtExpense.Minimum = 0;
        this.txtExpense.Maximum = 1000000;
        // The stored double is cast to decimal. A value outside 0 to 1,000,000 makes NumericUpDown
        // throw ArgumentOutOfRangeException, so stored amounts must stay within that range.
        this.txtExpense.Value =   (decimal)transactionCtx.ExpenseAmount;
        this.txtExpense.Increment = (decimal)ralbeMex.AppSettings.App_Spin_Dollar_Increment;

        // Load the expense descriptions
        garreBex.Expenses myExpenses = cbpApplication.ExpenseServices.ReadAll();
        mitaVio.ComboFunctions.LoadExpenses(this.cboExpense, myExpenses, transactionCtx.Expense.Id);

        // Load the venue descriptions
        garreBex.Venues myVenues = cbpApplication.VenueServices.ReadAll();
        // A transaction saved without a payee has a null Venue; selection 0 is passed to
        // LoadVenues in that case.
        if (transactionCtx.Venue != null)
        {
            mitaVio.ComboFunctions.LoadVenues(this.cboVenue, myVenues, transactionCtx.Venue.Id, true);
        }
        else
        {
            mitaVio.ComboFunctions.LoadVenues(this.cboVenue, myVenues, 0, true);
        }

        // Load the notes
        if (transactionCtx.Notes.Length > 0)
        {this.txtNotes.Rtf = transactionCtx.Notes;}

        // Select the page where we were previously
        tabDetail.SelectedIndex = myTabMemory;

        InitCallCtx = false;
        FormDirtyCtx = false;
        NoSaveCtx = false;

        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MinimizeBox = false;
        this.MaximizeBox = false;
        this.StartPosition = FormStartPosition.CenterParent;

        this.Cursor = Cursors.Default;

        this.ShowDialog();
    }


    /// <summary>
    /// Attaches the form and control handlers and sets up the keyboard behaviour; each Show method
    /// calls it once before filling the controls.
    /// </summary>
    private void SetFormDefaults()
    {
        // Standarize Form attributes here!
        this.KeyDown    += new System.Windows.Forms.KeyEventHandler(this.frmTranDetail_KeyDown);
        // The closing handler holds the unsaved-changes prompt, so every close path runs through
        // it.
        this.Closing    += new System.ComponentModel.CancelEventHandler(this.frmTranDetail_Closing);
        this.Activated  += new System.EventHandler(this.frmTranDetail_Activated);

        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        // KeyPreview lets the form's KeyDown see F1 and Escape before the focused control handles
        // them.
        this.KeyPreview = true;
        this.CancelButton = this.btnCancel;
        this.StartPosition = FormStartPosition.CenterScreen;
        
        // Standarize Control attributes here!
        this.txtExpense.Enter += new System.EventHandler(this.txtExpense_Enter);
        // The amount spinner marks the form dirty on mouse-up, not on a value-change event.
        this.txtExpense.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FormData_MouseUp);
        this.txtExpense.Leave += new System.EventHandler(this.txtExpense_Leave);
        this.cboExpense.SelectedIndexChanged += new System.EventHandler(this.cboExpense_SelectedIndexChanged);
        this.cboExpense.Leave += new System.EventHandler(this.cboExpense_Leave);
        this.cboExpense.Enter += new System.EventHandler(this.cboExpense_Enter);
        this.cboVenue.SelectedIndexChanged += new System.EventHandler(this.cboVenue_SelectedIndexChanged);
        this.cboVenue.Leave += new System.EventHandler(this.txtExpenseVenue_Leave);
        this.cboVenue.Enter += new System.EventHandler(this.txtExpenseVenue_Enter);
        this.txtExpDate.ValueChanged += new System.EventHandler(this.txtTranDate_ValueChanged);
        this.txtExpDate.Leave += new System.EventHandler(this.txtTranDate_Leave);
        this.txtExpDate.Enter += new System.EventHandler(this.txtTranDate_Enter);
        this.txtNotes.TextChanged += new System.EventHandler(this.txtDescription_TextChanged);

        // Clicking a tab moves focus to the first field on the selected page.
        this.tabDetail.Click += new System.EventHandler(this.FormData_Click);
        // All six toolbar buttons share ToolControl_Click, which tells them apart by the control's
        // Name.
        this.btnRedo.Click += new System.EventHandler(this.ToolControl_Click);
        this.btnPaste.Click += new System.EventHandler(this.ToolControl_Click);
        this.btnCopy.Click += new System.EventHandler(this.ToolControl_Click);
        this.btnCut.Click += new System.EventHandler(this.ToolControl_Click);
        this.btnFont.Click += new System.EventHandler(this.ToolControl_Click);
        this.btnUndo.Click += new System.EventHandler(this.ToolControl_Click);
    }
    #endregion


    #region "WriteToDebugFile"

    /// <summary>
    /// Appends the line to the configured debug file only when debug mode is on; otherwise it does
    /// nothing.
    /// </summary>
    private void WriteToDebugFile(string textLine)
    {
        if (ralbeMex.AppSettings.Application_DebugMode)
        {
            mitaVio.FileFunctions.WriteText(ralbeMex.AppSettings.Application_DebugFileName, textLine) ;
        }
    }
    #endregion


    # region Data Events

    /// <summary>
    /// Tab 0 focuses the expense combo and tab 1 the notes box; any other index leaves focus where
    /// it is.
    /// </summary>
    private void FormData_Click(object sender, EventArgs e)
    {
        switch (tabDetail.SelectedIndex)
        {
            case 0:
                this.cboExpense.Focus();
                break;
            case 1:
                this.txtNotes.Focus();
                break;
        }
    }

    /// <summary>
    /// F1 opens the help manual; Escape goes through the same path as the Cancel button.
    /// </summary>
    private void frmTranDetail_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
        if (e.KeyCode == Keys.F1) 
        {
            mitaVio.ShellFunctions.OpenHelpManual();
        }

        if ( e.KeyCode == Keys.Escape )
        {
            btnCancel_Click ( null, EventArgs.Empty ) ;
        }
    }

    /// <summary>
    /// When the form is dirty, the user gets Yes/No/Cancel. Yes saves: a failure keeps the form
    /// open and dirty, and success lets it close. Cancel stops the close. No falls through and
    /// closes without saving. A clean form closes with no prompt.
    /// </summary>
    private void frmTranDetail_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
        System.Windows.Forms.DialogResult Answer = DialogResult.Cancel;
        if (FormDirtyCtx)
        {
            Answer = mitaVio.DialogFunctions.ShowYesNoCancelMsg(this, cbpMessage.CloseSaveMessage);
            if (Answer == System.Windows.Forms.DialogResult.Yes)
            {
                // A null transactionCtx means create mode, so the prompt saves through the same
                // path the Save button would take.
                bool myAnswer = (transactionCtx == null) ? GenericNew() : GenericSave();
                if (myAnswer == false)
                {
                    e.Cancel = true;
                    FormDirtyCtx = true;
                    return;
                }
                else
                {
                    e.Cancel = false;
                    FormDirtyCtx = false;
                    return;
                }
            }
            else if (Answer == System.Windows.Forms.DialogResult.Cancel)
            {
                e.Cancel = true;
                return;
            }
        }
        // Reached when the form was clean or the answer was No; clearing the flag stops any later
        // close from prompting again.
        FormDirtyCtx = false;
    }

    /// <summary>
    /// Each activation, including the first show, moves focus to the first field of the current
    /// tab.
    /// </summary>
    private void frmTranDetail_Activated(object sender, EventArgs e)
    {
        FormData_Click(null, EventArgs.Empty);
    }

    private void txtExpenseVenue_Enter(object sender, EventArgs e)
    {
        mitaVio.WinFormFunctions.SetControlEnter(this.cboVenue);
    }

    private void txtExpenseVenue_Leave(object sender, EventArgs e)
    {
        mitaVio.WinFormFunctions.SetControlLeave(this.cboVenue);
    }

    /// <summary>
    /// Selection changes count as edits only after loading finishes, because the loads themselves
    /// fire this event.
    /// </summary>
    private void cboVenue_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (!InitCallCtx)
        {FormDirtyCtx = true;}
    }

    private void cboExpense_Enter(object sender, EventArgs e)
    {
        mitaVio.WinFormFunctions.SetControlEnter(this.cboExpense);
    }

    private void cboExpense_Leave(object sender, EventArgs e)
    {
        mitaVio.WinFormFunctions.SetControlLeave(this.cboExpense);
    }

    private void cboExpense_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (!InitCallCtx)
        {FormDirtyCtx = true;}
    }

    private void txtTranDate_ValueChanged(object sender, EventArgs e)
    {
        if (!InitCallCtx)
        {FormDirtyCtx = true;}
    }

    private void txtTranDate_Enter(object sender, EventArgs e)
    {
        mitaVio.WinFormFunctions.SetControlEnter(this.txtExpDate); ;
    }

    private void txtTranDate_Leave(object sender, EventArgs e)
    {
        mitaVio.WinFormFunctions.SetControlLeave(this.txtExpDate); ;
    }

    private void txtExpense_Leave(object sender, EventArgs e)
    {
        mitaVio.WinFormFunctions.SetControlLeave(this.txtExpense);
    }

    private void txtExpense_Enter(object sender, EventArgs e)
    {
        mitaVio.WinFormFunctions.SetControlEnter(this.txtExpense);
    }

    /// <summary>
    /// Shared mouse-up handler, attached only to the amount spinner.
    /// </summary>
    private void FormData_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if (!InitCallCtx)
        {FormDirtyCtx = true;}
    }

    private void txtDescription_TextChanged(object sender, EventArgs e)
    {
        if (!InitCallCtx)
        {
            FormDirtyCtx = true;
        }
    }

    # endregion

    # region Command Buttons

    /// <summary>
    /// Sets the cancel flag before closing. If the user then answers Yes to the prompt and the save
    /// succeeds, the save resets the flag, so IsCancelled reports false.
    /// </summary>
    private void btnCancel_Click(object sender, System.EventArgs e)
    {
        NoSaveCtx = true;
        this.Close();
    }

    /// <summary>
    /// The form closes only when the save succeeds. The save clears FormDirtyCtx, so the closing
    /// handler does not prompt again.
    /// </summary>
    private void btnOK_Click(object sender, System.EventArgs e)
    {
        if (transactionCtx == null)
        {
            if (GenericNew())
            {
                this.Close();
            }
            return;
        }

        if (transactionCtx != null)
        {
            if (GenericSave())
            {
                this.Close();
            }
        }
    }

    # endregion

    # region Save

    /// <summary>
    /// Builds a new Transaction from the controls and creates it through TransactionServices. It
    /// returns false when validation or the create fails, so the callers keep the form open.
    /// </summary>
    private bool GenericNew()
    // Creates a new expense transaction from the form data
    {
        if (!IsValid())
        {return false;}

        // A payee id of 0 or less means no payee; the venue is then stored as null.
        int venueId = (int)this.cboVenue.SelectedValue;
        int expenseId = (int)this.cboExpense.SelectedValue;

        garreBex.Transaction myTransaction = new garreBex.Transaction();
        // Bankroll and campaign come from the application context settings, not from the form.
        myTransaction.Campaign.BankRoll.Id = ralbeMex.AppSettings.App_BankRollCtx;
        myTransaction.Campaign.Id = ralbeMex.AppSettings.App_CampaignCtx;
        myTransaction.Type = garreBex.TransactionType.Expense;
        // The created and updated timestamps both take the picker's date and time; DateEnquiry
        // takes the date part through GetDate.
        myTransaction.CreatedDate = mitaVio.DatePickerFunctions.GetDateTime(this.txtExpDate);
        myTransaction.UpdatedDate = mitaVio.DatePickerFunctions.GetDateTime(this.txtExpDate);
        myTransaction.DateEnquiry = mitaVio.DatePickerFunctions.GetDate(this.txtExpDate);
        myTransaction.ExpenseAmount = (double)this.txtExpense.Value;
        myTransaction.Expense = new garreBex.Expense();
        myTransaction.Expense.Id = expenseId;
        if (venueId > 0)
        {
            myTransaction.Venue = new garreBex.Venue();
            myTransaction.Venue.Id = venueId;
        }
        else
        {
            myTransaction.Venue = null;
        }

        // Notes are stored as RTF, the format ShowForEditExpense writes back into the rich text
        // box.
        if (this.txtNotes.Rtf == null)
        {myTransaction.Notes = string.Empty;}
        else
        {myTransaction.Notes = this.txtNotes.Rtf;}

        try
        {
            this.Cursor = Cursors.WaitCursor;
            // Create returns the new record id, which is written back so that App_TransactionCtx
            // can record it below.
            myTransaction.Id = cbpApplication.TransactionServices.Create(myTransaction);
        }
        catch (Exception e)
        {
            WriteToDebugFile("GenericNew: " + e.Message);
            this.Cursor = Cursors.Default;
            mitaVio.DialogFunctions.ShowWarningMsg(this, "Unable to save the expense: " + e.Message);
            // After a failure the focus moves to Cancel; the form stays open and stays dirty.
            this.btnCancel.Focus();
            return false;
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }

        // Remember the last selections
        if (venueId > 0)
        {ralbeMex.AppSettings.Last_Trans_VenueId = venueId;}
        // The expense is always remembered, but the payee only when one was chosen, so a save with
        // no payee keeps the previous payee default.
        ralbeMex.AppSettings.Last_Trans_ExpenseId = expenseId;
        ralbeMex.AppSettings.App_TransactionCtx = myTransaction.Id;

        // The status text is the fixed prefix plus the amount formatted by GetDoubleString;
        // FormDirtyCtx and NoSaveCtx are cleared so closing goes ahead with no prompt.
        completionTextCtx = "Expense created: " + mitaVio.StringFunctions.GetDoubleString(myTransaction.ExpenseAmount);
        FormDirtyCtx = false;
        NoSaveCtx = false;
        return true;
    }

    /// <summary>
    /// Changes the loaded transactionCtx in place and sends it to Update. CreatedDate, Type and
    /// campaign are left as they were loaded; Expense and Venue are replaced by new objects that
    /// carry only their ids.
    /// </summary>
    private bool GenericSave()
    // Updates the loaded expense transaction from the form data
    {
        if (!IsValid())
        {return false;}

        int venueId = (int)this.cboVenue.SelectedValue;
        int expenseId = (int)this.cboExpense.SelectedValue;

        transactionCtx.UpdatedDate = mitaVio.DatePickerFunctions.GetDateTime(this.txtExpDate);
        transactionCtx.DateEnquiry = mitaVio.DatePickerFunctions.GetDate(this.txtExpDate);
        transactionCtx.ExpenseAmount = (double)this.txtExpense.Value;
        transactionCtx.Expense = new garreBex.Expense();
        transactionCtx.Expense.Id = expenseId;
        if (venueId > 0)
        {
            transactionCtx.Venue = new garreBex.Venue();
            transactionCtx.Venue.Id = venueId;
        }
        else
        {
            transactionCtx.Venue = null;
        }

        if (this.txtNotes.Rtf == null)
        {transactionCtx.Notes = string.Empty;}
        else
        {transactionCtx.Notes = this.txtNotes.Rtf;}

        try
        {
            this.Cursor = Cursors.WaitCursor;
            // If Update throws, the fields already changed in memory stay changed, so a later Save
            // sends the current form values again.
            cbpApplication.TransactionServices.Update(transactionCtx);
        }
        catch (Exception e)
        {
            WriteToDebugFile("GenericSave: " + e.Message);
            this.Cursor = Cursors.Default;
            mitaVio.DialogFunctions.ShowWarningMsg(this, "Unable to save the expense: " + e.Message);
            this.btnCancel.Focus();
            return false;
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }

        // Remember the last selections
        if (venueId > 0)
        {ralbeMex.AppSettings.Last_Trans_VenueId = venueId;}
        ralbeMex.AppSettings.Last_Trans_ExpenseId = expenseId;
        // Records the edited record's id as the current transaction context, the same as after a
        // create.
        ralbeMex.AppSettings.App_TransactionCtx = transactionCtx.Id;

        completionTextCtx = "Expense updated: " + mitaVio.StringFunctions.GetDoubleString(transactionCtx.ExpenseAmount);
        FormDirtyCtx = false;
        NoSaveCtx = false;
        return true;
    }

    # endregion

    # region Format Toolbox

    /// <summary>
    /// Sends each toolbar click to the matching clipboard or font helper on the notes box; an
    /// unknown button name does nothing.
    /// </summary>
    private void ToolControl_Click(object sender, EventArgs e)
    {
        Control senderButton = (Control)sender;
        switch (senderButton.Name)
        {
            case "btnUndo":
                mitaVio.ClipboardFunctions.TextUndo(this.txtNotes);
                break;
            case "btnRedo":
                mitaVio.ClipboardFunctions.TextRedo(this.txtNotes);
                break;
            case "btnCopy":
                mitaVio.ClipboardFunctions.TextCopy(this.txtNotes);
                break;
            case "btnPaste":
                mitaVio.ClipboardFunctions.TextPaste(this.txtNotes);
                break;
            case "btnCut":
                mitaVio.ClipboardFunctions.TextCut(this.txtNotes);
                break;
            case "btnFont":
                mitaVio.FontFunctions.TextSetFont(this.txtNotes);
                break;
        }
    }
    #endregion


    #region Implement IsValid

    /// <summary>
    /// Only the expense type and the amount are checked. No selection, or an amount of 0.00, shows
    /// a warning, switches to the General tab and returns false before any data is read.
    /// </summary>
    public bool IsValid()
    // Checks for form validity
    {
       if (this.cboExpense.SelectedValue == null)
       {
           mitaVio.DialogFunctions.ShowWarningMsg(this, "Please select an expense!");
           tabDetail.SelectedIndex = 0;
           return false;
       }
       // The spinner's minimum is 0, so this rejects exactly a zero amount; 0.01 is the smallest
       // value that passes.
       if (this.txtExpense.Value <= 0)
       {
           mitaVio.DialogFunctions.ShowWarningMsg(this, "Please enter the amount of the expense!");
           tabDetail.SelectedIndex = 0;
           this.txtExpense.Focus();
           return false;
       }
       return true;
    }
    # endregion
}
