/*
 * A modal dialog that collects a bank roll's name, memo, start date, starting balance and notes,
 * then creates the record through cbpApplication.BankRollServices.Create. A caller runs EditEntry,
 * which wires the event handlers, fills in defaults and shows the dialog; once it closes, IsSaved
 * and GetId report whether the create succeeded and which id came back. Three flags work together:
 * blnDataChanged mutes change tracking while the form fills its own controls, blnFormDataChanged
 * records user edits so that closing asks to save, and blnFormOK is set only by a successful Save.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ralbeMex;
using garreBex;
using cbpDateFunctions = mitaVio.DateFunctions;
using cbpDialogFunctions = mitaVio.DialogFunctions;
using cbpFileFunctions = mitaVio.FileFunctions;
using cbpStringFunctions = mitaVio.StringFunctions;
using cbpWinFormFunctions = mitaVio.WinFormFunctions;


/// <summary>
/// This form is used for entering and editing a bank roll.
/// </summary>
public sealed class BankRollEntryForm : System.Windows.Forms.Form {
	//---------------------------------
	// Private variables.
	//---------------------------------
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.RichTextBox RTBComments;
	private System.Windows.Forms.ToolTip tp;
	private System.Windows.Forms.TextBox TBAmount;
	private System.Windows.Forms.Label lb9;
	private System.Windows.Forms.Label lb19;
	private System.Windows.Forms.Label lb20;
	private System.Windows.Forms.PictureBox PictureBox1;
	private System.Windows.Forms.Panel Panel1;
	private System.Windows.Forms.Label Label2;
	private System.Windows.Forms.Label lb2;
	private System.Windows.Forms.Label lb3;
	private System.Windows.Forms.Label lb5;
	private System.Windows.Forms.TextBox TBMemo;
	private System.Windows.Forms.PictureBox PictureBox2;
	private Xceed.Editors.WinDatePicker DPStartDate;
	private Xceed.Editors.WinButton BTNAdd;
	private Xceed.Editors.WinButton BTNCancel;
	private Xceed.Editors.WinButton BTNOK;
	private System.Windows.Forms.TextBox TBFirstName;
	private System.Windows.Forms.Panel PNLCenter;

	/// <summary>
	/// The record that Save fills from the controls; its Id takes the value returned by Create,
	/// replacing anything set through SetId.
	/// </summary>
	private BankRoll cBankRoll = new BankRoll();

	/// <summary>
	/// True only while EditEntry writes default values, so the change handlers ignore those writes.
	/// </summary>
	private bool blnDataChanged;
	/// <summary>
	/// Set to true by a successful Save, and to false by EditEntry and BTNCancel_Click.
	/// </summary>
	private bool blnFormOK;
	/// <summary>
	/// Set by the change handlers for user edits; frm_Closing checks it to decide whether to ask
	/// about saving.
	/// </summary>
	private bool blnFormDataChanged;


	/// <summary>
	/// Constructor.
	/// </summary>
	public BankRollEntryForm() {
		//---------------------------------
		// Required to init Xceed license.
		//---------------------------------
		Xceed.Editors.Licenser.LicenseKey = AppSettings.Xceed_Editors_Licence;

		InitializeComponent();
	}


	/// <summary>
	/// This function clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing) {
		if (disposing) {
			if (components != null) {
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}


	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() {
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BankRollEntryForm));
		this.RTBComments = new System.Windows.Forms.RichTextBox();
		this.TBAmount = new System.Windows.Forms.TextBox();
		this.lb9 = new System.Windows.Forms.Label();
		this.lb19 = new System.Windows.Forms.Label();
		this.lb20 = new System.Windows.Forms.Label();
		this.PictureBox1 = new System.Windows.Forms.PictureBox();
		this.Panel1 = new System.Windows.Forms.Panel();
		this.Label2 = new System.Windows.Forms.Label();
		this.lb2 = new System.Windows.Forms.Label();
		this.lb3 = new System.Windows.Forms.Label();
		this.lb5 = new System.Windows.Forms.Label();
		this.tp = new System.Windows.Forms.ToolTip(this.components);
		this.TBMemo = new System.Windows.Forms.TextBox();
		this.PictureBox2 = new System.Windows.Forms.PictureBox();
		this.DPStartDate = new Xceed.Editors.WinDatePicker();
		this.BTNAdd = new Xceed.Editors.WinButton();
		this.BTNOK = new Xceed.Editors.WinButton();
		this.BTNCancel = new Xceed.Editors.WinButton();
		this.TBFirstName = new System.Windows.Forms.TextBox();
		this.PNLCenter = new System.Windows.Forms.Panel();
		((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).BeginInit();
		this.Panel1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.PictureBox2)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.DPStartDate)).BeginInit();
		((System.Windows.Forms.Control)(this.DPStartDate)).SuspendLayout();
		this.PNLCenter.SuspendLayout();
		this.SuspendLayout();
		// 
		// RTBComments
		// 
		this.RTBComments.AcceptsTab = true;
		this.RTBComments.AutoSize = true;
		this.RTBComments.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.RTBComments.Location = new System.Drawing.Point(8, 144);
		this.RTBComments.Name = "RTBComments";
		this.RTBComments.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
		this.RTBComments.Size = new System.Drawing.Size(420, 68);
		this.RTBComments.TabIndex = 4;
		this.RTBComments.Text = "";
		this.tp.SetToolTip(this.RTBComments, "Enter up to 50 characters in this field");
		// 
		// TBAmount
		// 
		this.TBAmount.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.TBAmount.Location = new System.Drawing.Point(130, 96);
		this.TBAmount.MaxLength = 10;
		this.TBAmount.Name = "TBAmount";
		this.TBAmount.Size = new System.Drawing.Size(100, 21);
		this.TBAmount.TabIndex = 3;
		this.TBAmount.WordWrap = false;
		this.tp.SetToolTip(this.TBAmount, "Enter an amount");
		// 
		// lb9
		// 
		this.lb9.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lb9.Location = new System.Drawing.Point(8, 14);
		this.lb9.Name = "lb9";
		this.lb9.Size = new System.Drawing.Size(110, 17);
		this.lb9.TabIndex = 55;
		this.lb9.Text = "Bank Roll Name";
		// 
		// lb19
		// 
		this.lb19.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lb19.Location = new System.Drawing.Point(24, 284);
		this.lb19.Name = "lb19";
		this.lb19.Size = new System.Drawing.Size(116, 14);
		this.lb19.TabIndex = 138;
		this.lb19.Text = "Required fields";
		this.tp.SetToolTip(this.lb19, "Required fields");
		// 
		// lb20
		// 
		this.lb20.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lb20.Location = new System.Drawing.Point(8, 98);
		this.lb20.Name = "lb20";
		this.lb20.Size = new System.Drawing.Size(110, 17);
		this.lb20.TabIndex = 54;
		this.lb20.Text = "Amount";
		// 
		// PictureBox1
		// 
		this.PictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("PictureBox1.Image")));
		this.PictureBox1.Location = new System.Drawing.Point(4, 12);
		this.PictureBox1.Name = "PictureBox1";
		this.PictureBox1.Size = new System.Drawing.Size(16, 16);
		this.PictureBox1.TabIndex = 134;
		this.PictureBox1.TabStop = false;
		// 
		// Panel1
		// 
		this.Panel1.BackColor = System.Drawing.Color.White;
		this.Panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Panel1.BackgroundImage")));
		this.Panel1.Controls.Add(this.PictureBox1);
		this.Panel1.Controls.Add(this.Label2);
		this.Panel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.Panel1.ImeMode = System.Windows.Forms.ImeMode.Off;
		this.Panel1.Location = new System.Drawing.Point(0, 0);
		this.Panel1.Name = "Panel1";
		this.Panel1.Size = new System.Drawing.Size(714, 46);
		this.Panel1.TabIndex = 139;
		// 
		// Label2
		// 
		this.Label2.BackColor = System.Drawing.Color.Transparent;
		this.Label2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.Label2.ForeColor = System.Drawing.Color.White;
		this.Label2.Location = new System.Drawing.Point(24, 12);
		this.Label2.Name = "Label2";
		this.Label2.Size = new System.Drawing.Size(675, 26);
		this.Label2.TabIndex = 1;
		this.Label2.Text = "Use this screen to enter a new bank roll";
		// 
		// lb2
		// 
		this.lb2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lb2.Location = new System.Drawing.Point(8, 70);
		this.lb2.Name = "lb2";
		this.lb2.Size = new System.Drawing.Size(110, 17);
		this.lb2.TabIndex = 20;
		this.lb2.Text = "Start Date";
		// 
		// lb3
		// 
		this.lb3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lb3.Location = new System.Drawing.Point(8, 42);
		this.lb3.Name = "lb3";
		this.lb3.Size = new System.Drawing.Size(110, 17);
		this.lb3.TabIndex = 49;
		this.lb3.Text = "Memo";
		// 
		// lb5
		// 
		this.lb5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lb5.Location = new System.Drawing.Point(8, 126);
		this.lb5.Name = "lb5";
		this.lb5.Size = new System.Drawing.Size(110, 17);
		this.lb5.TabIndex = 33;
		this.lb5.Text = "Club";
		// 
		// TBMemo
		// 
		this.TBMemo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.TBMemo.Location = new System.Drawing.Point(130, 40);
		this.TBMemo.MaxLength = 50;
		this.TBMemo.Name = "TBMemo";
		this.TBMemo.Size = new System.Drawing.Size(100, 21);
		this.TBMemo.TabIndex = 1;
		this.TBMemo.WordWrap = false;
		this.tp.SetToolTip(this.TBMemo, "Enter a short description");
		// 
		// PictureBox2
		// 
		this.PictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("PictureBox2.Image")));
		this.PictureBox2.Location = new System.Drawing.Point(8, 284);
		this.PictureBox2.Name = "PictureBox2";
		this.PictureBox2.Size = new System.Drawing.Size(14, 14);
		this.PictureBox2.TabIndex = 137;
		this.PictureBox2.TabStop = false;
		this.tp.SetToolTip(this.PictureBox2, "Required field");
		// 
		// DPStartDate
		// 
		((System.Windows.Forms.Control)(this.DPStartDate)).Controls.Add(this.BTNAdd);
		((Xceed.Editors.WinTextBox)(this.DPStartDate)).DropDownButton = this.BTNAdd;
		((System.Windows.Forms.Control)(this.DPStartDate.DropDownControl)).Controls.Add(this.DPStartDate.DropDownControl.MonthHeader.PreviousButton);
		((System.Windows.Forms.Control)(this.DPStartDate.DropDownControl)).Controls.Add(this.DPStartDate.DropDownControl.MonthHeader.NextButton);
		((System.Windows.Forms.Control)(this.DPStartDate.DropDownControl)).Controls.Add(this.DPStartDate.DropDownControl.MonthHeader.TitleButton);
		this.DPStartDate.DropDownControl.FirstMonth = new System.DateTime(2006, 5, 1, 0, 0, 0, 0);
		this.DPStartDate.DropDownControl.Margins = new Xceed.Editors.Margins(1, 1, 1, 17);
		this.DPStartDate.DropDownControl.MonthHeader.Height = 17;
		this.DPStartDate.DropDownControl.SelectedDate = new System.DateTime(2006, 5, 24, 0, 0, 0, 0);
		((System.Windows.Forms.Control)(this.DPStartDate.DropDownControl)).TabIndex = 0;
		this.DPStartDate.DropDownControl.WeekDaysHeader.Font = ((System.Drawing.Font)(new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)))));
		((System.Windows.Forms.Control)(this.DPStartDate)).Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		((System.Windows.Forms.Control)(this.DPStartDate)).Location = new System.Drawing.Point(130, 68);
		((System.Windows.Forms.Control)(this.DPStartDate)).Name = "DPStartDate";
		((Xceed.Editors.WinButtonContainerControl)(this.DPStartDate)).SideButtons.Add(this.BTNAdd);
		((System.Windows.Forms.Control)(this.DPStartDate)).Size = new System.Drawing.Size(100, 20);
		((System.Windows.Forms.Control)(this.DPStartDate)).TabIndex = 2;
		((System.Windows.Forms.Control)(((Xceed.Editors.WinTextBoxBase)(this.DPStartDate)).TextBoxArea)).Name = "";
		((System.Windows.Forms.Control)(((Xceed.Editors.WinTextBoxBase)(this.DPStartDate)).TextBoxArea)).TabIndex = 0;
		((Xceed.Editors.WinTextBoxBase)(this.DPStartDate)).TextBoxArea.Text = "24/05/2006";
		this.tp.SetToolTip(this.DPStartDate, "Enter a date");
		this.DPStartDate.Value = new System.DateTime(2006, 5, 24, 0, 0, 0, 0);
		// 
		// BTNAdd
		// 
		((System.Windows.Forms.Control)(this.BTNAdd)).BackColor = System.Drawing.SystemColors.Control;
		this.BTNAdd.ButtonType = new Xceed.Editors.ButtonType(((Xceed.Editors.ButtonBackgroundImageType)(2)), ((Xceed.Editors.ButtonImageType)(41)));
		((Xceed.UI.ThemedControl)(this.BTNAdd)).CanSelect = false;
		((System.Windows.Forms.Control)(this.BTNAdd)).CausesValidation = false;
		this.BTNAdd.Dock = System.Windows.Forms.DockStyle.Right;
		((System.Windows.Forms.Control)(this.BTNAdd)).ForeColor = System.Drawing.SystemColors.ControlText;
		((System.Windows.Forms.Control)(this.BTNAdd)).Location = new System.Drawing.Point(81, 0);
		((System.Windows.Forms.Control)(this.BTNAdd)).Name = "BTNAdd";
		((System.Windows.Forms.Control)(this.BTNAdd)).Size = new System.Drawing.Size(17, 18);
		((System.Windows.Forms.Control)(this.BTNAdd)).TabIndex = 1;
		// 
		// BTNOK
		// 
		((System.Windows.Forms.Control)(this.BTNOK)).BackColor = System.Drawing.SystemColors.Control;
		((System.Windows.Forms.Control)(this.BTNOK)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BTNOK.BackgroundImage")));
		((System.Windows.Forms.Control)(this.BTNOK)).Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		((System.Windows.Forms.Control)(this.BTNOK)).Location = new System.Drawing.Point(226, 281);
		((System.Windows.Forms.Control)(this.BTNOK)).Name = "BTNOK";
		((System.Windows.Forms.Control)(this.BTNOK)).Size = new System.Drawing.Size(96, 26);
		((System.Windows.Forms.Control)(this.BTNOK)).TabIndex = 134;
		((System.Windows.Forms.Control)(this.BTNOK)).Text = "OK";
		this.tp.SetToolTip(this.BTNOK, "OK");
		((Xceed.UI.ThemedControl)(this.BTNOK)).UIStyle = ((Xceed.UI.UIStyle)(2));
		this.BTNOK.Click += new System.EventHandler(this.BTNOK_Click);
		// 
		// BTNCancel
		// 
		((System.Windows.Forms.Control)(this.BTNCancel)).BackColor = System.Drawing.SystemColors.Control;
		((System.Windows.Forms.Control)(this.BTNCancel)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BTNCancel.BackgroundImage")));
		this.BTNCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		((System.Windows.Forms.Control)(this.BTNCancel)).Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		((System.Windows.Forms.Control)(this.BTNCancel)).Location = new System.Drawing.Point(330, 281);
		((System.Windows.Forms.Control)(this.BTNCancel)).Name = "BTNCancel";
		((System.Windows.Forms.Control)(this.BTNCancel)).Size = new System.Drawing.Size(96, 26);
		((System.Windows.Forms.Control)(this.BTNCancel)).TabIndex = 135;
		((System.Windows.Forms.Control)(this.BTNCancel)).Text = "Cancel";
		this.tp.SetToolTip(this.BTNCancel, "Cancel");
		((Xceed.UI.ThemedControl)(this.BTNCancel)).UIStyle = ((Xceed.UI.UIStyle)(2));
		this.BTNCancel.Click += new System.EventHandler(this.BTNCancel_Click);
		// 
		// TBFirstName
		// 
		this.TBFirstName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.TBFirstName.Location = new System.Drawing.Point(130, 12);
		this.TBFirstName.MaxLength = 255;
		this.TBFirstName.Name = "TBFirstName";
		this.TBFirstName.Size = new System.Drawing.Size(300, 21);
		this.TBFirstName.TabIndex = 0;
		this.TBFirstName.WordWrap = false;
		this.tp.SetToolTip(this.TBFirstName, "Bank Roll Name");
		// 
		// PNLCenter
		// 
		this.PNLCenter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		this.PNLCenter.Controls.Add(this.RTBComments);
		this.PNLCenter.Controls.Add(this.TBAmount);
		this.PNLCenter.Controls.Add(this.TBFirstName);
		this.PNLCenter.Controls.Add(this.lb9);
		this.PNLCenter.Controls.Add(this.lb20);
		this.PNLCenter.Controls.Add(this.DPStartDate);
		this.PNLCenter.Controls.Add(this.lb2);
		this.PNLCenter.Controls.Add(this.lb3);
		this.PNLCenter.Controls.Add(this.TBMemo);
		this.PNLCenter.Controls.Add(this.lb5);
		this.PNLCenter.Location = new System.Drawing.Point(-4, 44);
		this.PNLCenter.Name = "PNLCenter";
		this.PNLCenter.Size = new System.Drawing.Size(572, 220);
		this.PNLCenter.TabIndex = 136;
		// 
		// BankRollEntryForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(438, 319);
		this.Controls.Add(this.lb19);
		this.Controls.Add(this.Panel1);
		this.Controls.Add(this.PictureBox2);
		this.Controls.Add(this.BTNOK);
		this.Controls.Add(this.BTNCancel);
		this.Controls.Add(this.PNLCenter);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.Name = "BankRollEntryForm";
		this.Text = "BankRollEntryForm";
		((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).EndInit();
		this.Panel1.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.PictureBox2)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.DPStartDate)).EndInit();
		((System.Windows.Forms.Control)(this.DPStartDate)).ResumeLayout(false);
		this.PNLCenter.ResumeLayout(false);
		this.PNLCenter.PerformLayout();
		this.ResumeLayout(false);

	}


	/// <summary>
	/// This function returns the Id.
	/// </summary>
	public int GetId() {
		// After a successful Save this is the id returned by Create; otherwise it is whatever
		// SetId or the BankRoll default left there.
		return cBankRoll.Id;
	}


	/// <summary>
	/// This function sets the Id.
	/// </summary>
	public void SetId(int intId) {
		cBankRoll.Id = intId;
	}


	/// <summary>
	/// This function is used to get the form's OK (OK/Cancel) status.
	/// </summary>
	public bool IsSaved() {
		// The caller reads this after ShowDialog returns, from EditEntry, to learn whether the
		// bank roll was created.
		return this.blnFormOK;
	}


	/// <summary>
	/// This function loads the form.
	/// </summary>
	public void EditEntry() {
		this.Cursor = Cursors.WaitCursor;

		// Raised before the defaults below are assigned, so the TextChanged and ValueChanged
		// handlers they fire do not count as edits.
		this.blnDataChanged = true;

		//---------------------------------
		// Event handlers.
		//---------------------------------
		InitEventHandlers();

		// The null date and its display string are both set to now, so an empty picker shows today
		// rather than a blank.
		this.DPStartDate.NullDateString = cbpDateFunctions.GetDateString(DateTime.Now);
		this.DPStartDate.NullDate = DateTime.Now;
		this.DPStartDate.Value = DateTime.Now;

		this.TBAmount.Text = "0.00";

		// All flags are reset after seeding, so only edits made after the dialog opens mark the
		// form as changed.
		this.blnDataChanged = false;
		this.blnFormDataChanged = false;
		this.blnFormOK = false;
		this.Cursor = Cursors.Default;
		// Blocks until the form closes; the closing prompt and any save both happen before this
		// returns.
		this.ShowDialog();
	}


	private void WriteDebugMessage(string strMessage) {
		// Writes only when debug mode is on; Save's error path uses it to log the exception
		// message.
		if (AppSettings.Application_DebugMode) {
			cbpFileFunctions.WriteText(AppSettings.Application_DebugFileName, strMessage);
		}
	}


	/// <summary>
	/// This function initializes the event handlers.
	/// </summary>
	private void InitEventHandlers() {
		//---------------------------------
		// Form.
		//---------------------------------
		this.KeyDown += new KeyEventHandler(this.frm_KeyDown);
		// The save prompt runs on every close path, including BTNCancel_Click, Escape and the
		// window's close box.
		this.Closing += new System.ComponentModel.CancelEventHandler(this.frm_Closing);
		this.Activated += new System.EventHandler(this.Form_Activated);
		// Lets the form's KeyDown see F1 before the focused control does.
		this.KeyPreview = true;
		this.CancelButton = this.BTNCancel;
		this.StartPosition = FormStartPosition.CenterScreen;

		//---------------------------------
		// Controls data changed handlers.
		//---------------------------------
		this.TBFirstName.KeyDown += new KeyEventHandler(this.tb_KeyDown);
		// Each field follows the same pattern: a change handler marks the form as changed, Enter
		// and Leave call the shared highlight helpers, and the Enter key acts as OK.
		this.TBFirstName.TextChanged += new EventHandler(this.frm_DataChanged);
		this.TBFirstName.Leave += new EventHandler(this.tb_Leave);
		this.TBFirstName.Enter += new EventHandler(this.tb_Enter);

		this.TBMemo.KeyDown += new KeyEventHandler(this.TBMemo_KeyDown);
		this.TBMemo.TextChanged += new EventHandler(this.TBMemo_DataChanged);
		this.TBMemo.Leave += new EventHandler(this.TBMemo_Leave);
		this.TBMemo.Enter += new EventHandler(this.TBMemo_Enter);

		this.DPStartDate.KeyDown += new KeyEventHandler(this.dp_KeyDown);
		this.DPStartDate.ValueChanged += new EventHandler(this.dp_ValueChanged);
		this.DPStartDate.Leave += new EventHandler(this.dp_Leave);
		this.DPStartDate.Enter += new EventHandler(this.dp_Enter);

		this.TBAmount.KeyDown += new KeyEventHandler(this.TBAmount_KeyDown);
		// Keystrokes are filtered as they are typed, so only characters that IsKey_Double accepts
		// reach the amount box.
		this.TBAmount.KeyPress += new KeyPressEventHandler(this.TBAmount_KeyPress);
		this.TBAmount.TextChanged += new EventHandler(this.TBAmount_DataChanged);
		this.TBAmount.Leave += new EventHandler(this.TBAmount_Leave);
		this.TBAmount.Enter += new EventHandler(this.TBAmount_Enter);

		// The comments box only tracks changes; it has no KeyDown handler, so Enter stays inside
		// the rich text box.
		this.RTBComments.TextChanged += new EventHandler(this.RTBComments_DataChanged);
	}


	/// <summary>
	/// This function executes the frm_FormKeyDown event.
	/// </summary>
	private void frm_KeyDown(object sender, KeyEventArgs e) {
		if (e.KeyCode == Keys.F1) {
			MessageBox.Show (this, "This form is used for entering, editing and deleting a bank roll.\r\nRequired fields are identified by *.\r\n\r\nTo save the data in this form click OK.\r\n\r\nTo store the data in this form without quiting the form click Add New after you have clicked OK.\r\n\r\nTo quit this form click Cancel. If you have added or made changes to the data in this form, it will prompt you to save the changes.");
		}
	}


	/// <summary>
	/// Yes saves and lets the form close only if Save succeeds; if Save fails, closing is cancelled
	/// and the flag stays set, so the next close asks again. Cancel keeps the form open, and No
	/// discards the edits. For example, if the user edits the name, clicks Cancel and answers Yes,
	/// Save sets blnFormOK, so IsSaved returns true.
	/// </summary>
	private void frm_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
		// Stays Cancel when nothing changed; it is only read inside the changed branch.
		DialogResult drSave = DialogResult.Cancel;

		//---------------------------------
		// Check if the user has entered new data or has made any changes.
		//---------------------------------
		if (this.blnFormDataChanged) {
			drSave = cbpDialogFunctions.ShowYesNoCancelMsg(this, "The data has changed. Do you want to save the changes?");
			if (drSave == DialogResult.Yes) {
				bool blnOK = Save();
				//---------------------------------
				// Check if there are missing values!
				//---------------------------------
				if (blnOK) {
					e.Cancel = false;
					this.blnFormDataChanged = false;
				}
				else {
					e.Cancel = true;
					this.blnFormDataChanged = true;
				}
			}
			else if (drSave == DialogResult.Cancel) {
				e.Cancel = true;
			}
			else {
				this.blnFormDataChanged = false;
			}
		}
		else {
			this.blnFormDataChanged = false;
		}
	}


	private void Form_Activated(object sender, System.EventArgs e) {
		// Runs on every activation, so focus returns to the name box whenever the dialog regains
		// focus.
		this.TBFirstName.Focus();
	}


	private void frm_DataChanged(object sender, System.EventArgs e) {
		if (!this.blnDataChanged) {
			this.blnFormDataChanged = true;
		}
	}


	private void tb_Enter(object sender, System.EventArgs e) {
		cbpWinFormFunctions.SetControlEnter(this.TBFirstName);
	}


	private void tb_Leave(object sender, EventArgs e) {
		cbpWinFormFunctions.SetControlLeave(this.TBFirstName);
	}


	private void tb_KeyDown(object sender, KeyEventArgs e) {
		if (e.KeyCode == Keys.Enter) {
			// The sender passed on is the text box, which BTNOK_Click ignores.
			this.BTNOK_Click(sender, System.EventArgs.Empty);
		}
	}


	private void TBMemo_DataChanged(object sender, EventArgs e) {
		if (!this.blnDataChanged) {
			this.blnFormDataChanged = true;
		}
	}


	private void TBMemo_Enter(object sender, EventArgs e) {
		cbpWinFormFunctions.SetControlEnter(this.TBMemo);
	}


	private void TBMemo_Leave(object sender, EventArgs e) {
		cbpWinFormFunctions.SetControlLeave(this.TBMemo);
	}


	private void TBMemo_KeyDown(object sender, KeyEventArgs e) {
		if (e.KeyCode == Keys.Enter) {
			this.BTNOK_Click(sender, System.EventArgs.Empty);
		}
	}


	private void dp_ValueChanged(object sender, EventArgs e) {
		if (!this.blnDataChanged) {
			this.blnFormDataChanged = true;
		}
	}


	private void dp_Enter(object sender, EventArgs e) {
		cbpWinFormFunctions.SetControlEnter(this.DPStartDate);
	}


	private void dp_Leave(object sender, EventArgs e) {
		cbpWinFormFunctions.SetControlLeave(this.DPStartDate);
	}


	private void dp_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
		if (e.KeyCode == Keys.Enter) {
			this.BTNOK_Click(sender, System.EventArgs.Empty);
		}
	}


	private void TBAmount_Enter(object sender, EventArgs e) {
		cbpWinFormFunctions.SetControlEnter(this.TBAmount);
	}


	private void TBAmount_Leave(object sender, EventArgs e) {
		cbpWinFormFunctions.SetControlLeave(this.TBAmount);

		//---------------------------------
		// Format the entered value nicely.
		//---------------------------------
		this.TBAmount.Text = cbpStringFunctions.GetDouble(this.TBAmount.Text).ToString("0.00");
	}


	private void TBAmount_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
		if (e.KeyCode == Keys.Enter) {
			this.BTNOK_Click(sender, System.EventArgs.Empty);
		}
	}


	private void TBAmount_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
		// Setting Handled to true drops any keystroke that IsKey_Double rejects.
		e.Handled = !cbpWinFormFunctions.IsKey_Double(this.TBAmount, e.KeyChar);
	}


	private void TBAmount_DataChanged(object sender, EventArgs e) {
		if (!this.blnDataChanged) {
			this.blnFormDataChanged = true;
		}
	}


	private void RTBComments_DataChanged(object sender, EventArgs e) {
		if (!this.blnDataChanged) {
			this.blnFormDataChanged = true;
		}
	}


	private void BTNCancel_Click(object sender, EventArgs e) {
		// Close still raises frm_Closing, which may ask to save and can set blnFormOK back to
		// true.
		this.blnFormOK = false;
		this.Close();
	}


	private void BTNOK_Click(object sender, EventArgs e) {
		// On failure the form stays open; Save has already shown a warning or moved focus.
		if (Save()) {
			this.Close();
		}
	}


	/// <summary>
	/// Validates first, copies the controls into cBankRoll (the memo box feeds Code and the
	/// comments box feeds Notes), then creates the record. Any exception is logged and shown and
	/// false is returned, leaving blnFormOK unchanged.
	/// </summary>
	private bool Save() {
		if (!CheckRequiredFields()) {
			return false;
		}

		cBankRoll.Name = this.TBFirstName.Text;
		cBankRoll.Code = this.TBMemo.Text;
		cBankRoll.StartDate = this.DPStartDate.Value;
		cBankRoll.Start_Balance = cbpStringFunctions.GetDouble(this.TBAmount.Text);
		cBankRoll.Notes = this.RTBComments.Text;

		try {
			this.Cursor = Cursors.WaitCursor;
			// The id that Create returns becomes the record's Id, which GetId then reports.
			cBankRoll.Id = cbpApplication.BankRollServices.Create(cBankRoll);
		}
		catch (Exception ex) {
			WriteDebugMessage("BankRollEntryForm.Save: " + ex.Message);
			cbpDialogFunctions.ShowWarningMsg(this, "Error saving the bank roll: " + ex.Message);
			return false;
		}
		finally {
			// Restores the cursor on both the success path and the error path.
			this.Cursor = Cursors.Default;
		}

		this.blnFormOK = true;
		// Cleared so that the Close following a successful OK does not ask about saving again.
		this.blnFormDataChanged = false;
		return true;
	}


	/// <summary>
	/// This function checks if the user has entered the minimum requirements.
	/// </summary>
	public bool CheckRequiredFields() {
		bool rt = false;

		// Trimming writes the cleaned text back into the boxes, so the user sees it and Save uses
		// it.
		this.TBFirstName.Text = this.TBFirstName.Text.Trim();
		this.TBMemo.Text = this.TBMemo.Text.Trim();
		this.TBAmount.Text = this.TBAmount.Text.Trim();

		// The name is the only field that blocks saving; focus moves to it so the user can correct
		// it.
		if (cbpStringFunctions.IsStringEmpty(this.TBFirstName.Text)) {
			cbpDialogFunctions.ShowWarningMsg(this, "Please enter a bank roll name.");
			this.TBFirstName.Focus();
			return rt;
		}

		if (cbpStringFunctions.IsStringEmpty(this.TBAmount.Text)) {
			// A blank amount, such as "   " after trimming, is replaced with "0.00" instead of
			// being rejected.
			this.TBAmount.Text = "0.00";
		}

		return true;

	} // End CheckRequiredFields.

} // End BankRollEntryForm.
