/*
 * Lets the user type a registration key, checks it locally, confirms it with a web service, and
 * then stores it. ShowLicenceDialog fills the labels from the current licence state and opens the
 * form modally. Editing the key box, or leaving it, runs get_licence_key_info, and
 * set_LicenceKeyVersion turns its result into visible messages and the Register button's enabled
 * state. Register calls validateLicenceKey against the server and then saves the key. The
 * licenceKey field is shared across these steps, the loading flag mutes the handlers while
 * defaults are written, and callers read cancel and registered after the dialog closes.
 */
using System;
using System.Windows.Forms;
using Xceed.Editors;
using mitaVio;
using ralbeMex;
using cbpApplication;
using garreBex;
using cbpToolWebService;

// form class name
public sealed class LicenceDialog : System.Windows.Forms.Form
{
	#region class variables

	/// <summary>
	/// Set only by get_licence_key_info, and null whenever the last local check failed;
	/// validateLicenceKey and btnOk_Click both read it.
	/// </summary>
	LicenceKey licenceKey = null; // stores the licence key record
	/// <summary>
	/// Starts true so that writing the text box while defaults are set does not fire validation;
	/// ShowLicenceDialog clears it only after every field is filled.
	/// </summary>
	private bool loading = true; // is the form loading?
	/// <summary>
	/// Reset to false on each ShowLicenceDialog call and set by btnCancel_Click, so it reflects
	/// only the latest showing.
	/// </summary>
	private bool cancel = false; // cancel the form?
	/// <summary>
	/// Becomes true only after the server accepts the key and the settings are saved.
	/// </summary>
	private bool registered = false; // was the key registered?

	#endregion

	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Label lblHostName;
	private System.Windows.Forms.ToolTip ttip;
	private System.Windows.Forms.Label lblHountNameLab;
	private System.Windows.Forms.Label lblLicenceApplicationName;
	private Xceed.Editors.WinButton btnOk;
	private System.Windows.Forms.Label lblLicenceTypeName;
	private System.Windows.Forms.Label lblApplicationLab;
	private System.Windows.Forms.GroupBox groupBox;
	private System.Windows.Forms.Label lblLicenceKeyLab;
	private System.Windows.Forms.Label lblLicenceTypeLab;
	private System.Windows.Forms.PictureBox myPictureBox;
	private Xceed.Editors.WinButton btnCancel;
	private System.Windows.Forms.TextBox txtLicenceKey;
	private System.Windows.Forms.Label lblLicenceDateLab;
	private System.Windows.Forms.Label lblStartDateLab;
	private System.Windows.Forms.Label lblHeader;
	private System.Windows.Forms.Label lblMessage;
	private System.Windows.Forms.Label lblErrMsg;

	#region class initializer

	/// <summary>
	/// The Xceed key is assigned before InitializeComponent because that call creates the Xceed
	/// WinButtons.
	/// </summary>
	public LicenceDialog()
	{
		//
		// set the Xceed UI license keys - Required by Xceed Editors for .NET
		//
		Xceed.Editors.Licenser.LicenseKey = AppSettings.Xceed_Editors_Licence;

		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
	}

	#endregion

	#region get_licence_key_info() function

	// attempts to retrieve the licence key from the user's input and system settings
	private bool get_licence_key_info()
	{
		// Never set to true; each early exit returns false, and the success path returns true
		// directly.
		bool status = false; // return value
		licenceKey = null; // clear the licence key record

		// always define as trimmed string
		txtLicenceKey.Text = txtLicenceKey.Text.Trim();

		// can't validate an empty key
		if (txtLicenceKey.Text.Length == 0) { return status; }

		// clear labels
		lblLicenceApplicationName.Text = string.Empty;
		// These labels are cleared only for a non-empty key, so an empty box leaves the previous
		// values on screen.
		lblLicenceDateLab.Text = string.Empty;
		lblHostName.Text = string.Empty;
		lblLicenceTypeName.Text = string.Empty;

		try
		{
			// attempts to validate the input as a licence key
			licenceKey = AppDatabaseOptions.Options_Validate(txtLicenceKey.Text);
		}
		catch (Exception e)
		{
			// show error message on form
			licenceKey = null;
			// The exception message becomes the error text; set_LicenceKeyVersion(false) then
			// makes the label visible.
			lblErrMsg.Text = e.Message;
			return status;
		}

		// check the licence type first
		if (licenceKey.LicenceType != LicenceKey.LICTYPE_REGISTERED_ID)
		{
			// Only keys of the registered type pass; any other type is rejected here.
			licenceKey = null;
			lblErrMsg.Text = "Not a valid registration key.";
			return status;
		}

		// all other items seem valid on this licence key record
		lblLicenceApplicationName.Text = licenceKey.ApplicationName;
		// Shows the current time in LicenceKey.DATETIME_FORMAT, not a date read from the key.
		lblLicenceDateLab.Text = DateTime.Now.ToString(LicenceKey.DATETIME_FORMAT);
		lblHostName.Text = AppDatabaseOptions.GetInfo_HostName();

		// confirm the licence key type and write text descriptor
		if (licenceKey.LicenceType == LicenceKey.LICTYPE_REGISTERED_ID)
			lblLicenceTypeName.Text = LicenceKey.LICTYPE_REGISTERED_NAME;
		else
			lblLicenceTypeName.Text = licenceKey.LicenceType;

		// A true result only enables Register; the key is not checked with the server until
		// Register is clicked.
		return true;
	}

	#endregion

	#region IsRegistered(), IsCancelled() functions

	// returns true if the key was registered
	public bool IsRegistered()
	{
		return registered;
	}

	// sets return value if form is canceled
	public bool IsCancelled()
	{
		return cancel;
	}

	#endregion

	#region initialize() functions

	// sets up form for Carver Business Portal
	private void initialize()
	{
		//
		// binds events to lists
		//
		this.KeyDown   += new System.Windows.Forms.KeyEventHandler(LicenceDialog_KeyDown);
		// Puts focus back on the key box each time the dialog is activated.
		this.Activated += new System.EventHandler(LicenceDialog_Activated);
		txtLicenceKey.Leave += new System.EventHandler(txtLicenceKey_Leave);
		// Leaving the box and typing both run the same local check.
		txtLicenceKey.TextChanged += new System.EventHandler(txtLicenceKey_TextChanged);

		//
		// set defaults
		//
		btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		// KeyPreview lets the form's KeyDown handler see F1 and Escape before the focused control
		// does.
		this.KeyPreview = true;
		this.CancelButton = btnCancel;

		//
		// set form options
		//
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
	}

	#endregion

	#region ShowLicenceDialog() function

	// sets initial form values from stored settings
	public void ShowLicenceDialog()
	{
		// The wait cursor and loading flag cover the state-specific filling below; both are undone
		// only after every branch finishes.
		this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
		loading = true;

		// always set the defaults
		initialize();

		// hide the messages
		lblErrMsg.Visible = false;
		lblHeader.Visible = false;
		lblMessage.Visible = false;

		// set user's input
		if (AppDatabaseOptions.LicenceType == LicenceKey.LicenceTypes.Demo)
		{
			// For a demo licence the type text is joined to the remaining-days text with ", ".
			lblLicenceTypeName.Text = AppDatabaseOptions.GetInfo_LicenceType() + ", " + AppDatabaseOptions.DaysRemainingText;
			lblLicenceApplicationName.Text = string.Empty;
			lblHostName.Text = string.Empty;
			lblLicenceDateLab.Text = string.Empty;
			txtLicenceKey.Text = string.Empty;
			// Register starts disabled in every branch; only set_LicenceKeyVersion(true) enables
			// it, after the user edits the key.
			btnOk.Enabled = false;
		}
		else if (AppDatabaseOptions.LicenceType == LicenceKey.LicenceTypes.Registered)
		{
			lblLicenceTypeName.Text = AppDatabaseOptions.GetInfo_LicenceType();
			lblLicenceApplicationName.Text = AppDatabaseOptions.LicenceKey.ApplicationName;
			lblHostName.Text = AppDatabaseOptions.HostName;
			lblLicenceDateLab.Text = AppDatabaseOptions.GetInfo_LicenceDate().ToString("d");
			// Shows the stored encrypted key; because loading is still true, this assignment does
			// not trigger validation.
			txtLicenceKey.Text = AppDatabaseOptions.LicenceKey.EncryptedKey;
			btnOk.Enabled = false;
		}
		else if (AppDatabaseOptions.LicenceType == LicenceKey.LicenceTypes.Expired)
		{
			lblLicenceTypeName.Text = AppDatabaseOptions.GetInfo_LicenceType();
			lblLicenceApplicationName.Text = AppDatabaseOptions.LicenceKey.ApplicationName;
			lblHostName.Text = AppDatabaseOptions.HostName;
			// An expired licence is marked by a red host name and a visible error line.
			lblHostName.ForeColor = System.Drawing.Color.Red;
			lblLicenceDateLab.Text = AppDatabaseOptions.GetInfo_LicenceDate().ToString("d");
			lblErrMsg.Text = "Your licence has expired - Please contact your software vendor.";
			lblErrMsg.Visible = true;

			txtLicenceKey.Text = AppDatabaseOptions.LicenceKey.EncryptedKey;
			btnOk.Enabled = false;
		}
		else
		{
			lblLicenceTypeName.Text = string.Empty;
			lblLicenceApplicationName.Text = string.Empty;
			lblHostName.Text = string.Empty;
			lblLicenceDateLab.Text = string.Empty;
			txtLicenceKey.Text = string.Empty;
			btnOk.Enabled = false;
		}

		// From here on, edits to the key box are validated.
		loading = false;
		cancel = false;
		txtLicenceKey.Focus();
		this.Cursor = System.Windows.Forms.Cursors.Default;

		//
		// display the form
		//
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MinimizeBox     = false;
		this.MaximizeBox     = false;
		// Replaces the CenterScreen position set in initialize.
		this.StartPosition   = System.Windows.Forms.FormStartPosition.CenterParent;
		// ShowDialog blocks until Close is called, so IsRegistered and IsCancelled are meaningful
		// once this method returns.
		this.ShowDialog();
	}

	#endregion

	#region event functions

	private void LicenceDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
	{
		if (e.KeyCode == System.Windows.Forms.Keys.F1)
		{
			ShellFunctions.OpenHelpManual();
		}

		// Escape goes through btnCancel_Click, so cancel is set before the form closes.
		if (e.KeyCode == System.Windows.Forms.Keys.Escape)
		{
			btnCancel_Click(null, System.EventArgs.Empty);
		}
	}

	private void LicenceDialog_Activated(object sender, System.EventArgs e)
	{
		//
		// set focus
		//
		txtLicenceKey.Focus();
	}
	private void btnOk_Click(object sender, System.EventArgs e)
	{
		// Returns true only when the server reports the key as processed.
		bool status = validateLicenceKey();

		if (!status)
		{
			txtLicenceKey.Focus();
			return;
		}

		if (status)
		{
			// registers the licence key
			AppDatabaseOptions.Options_RegMe(licenceKey);

			// stores the licence key
			AppSettings.App_LicenceKey = licenceKey.EncryptedKey;
			AppSettings.Save();
			AppSettings.Setup_RegistryKey_CBP();
			registered = true;
			this.Close();
		}
	}
	private void btnCancel_Click(object sender, System.EventArgs e)
	{
		cancel = true;
		this.Close();
	}

	private bool validateLicenceKey()
	{
		// can't validate without a key
		if (licenceKey == null) { return false; }

		// Stays empty unless the web service call returns.
		string status = string.Empty;

		this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

		try
		{
			// validates the licence key with the web service
			AppWebService myWebSvr = new AppWebService();
			// The returned status string is compared case-insensitively, via ToUpper on both
			// sides, against three known values.
			status = myWebSvr.KeyValidation(licenceKey.EncryptedKey);
		}
		catch (Exception err)
		{
			// Each exit path resets the cursor first, because the wait cursor was set above.
			this.Cursor = System.Windows.Forms.Cursors.Default;
			DialogFunctions.ShowWarningMsg (this, "An unknown error occurred, " + 
				"please try again. (" + err.Message);
			return false;
		}

		if (status.ToUpper() == AppWebService.WSRETURN_INVALID_KEY.ToUpper())
		{
			this.Cursor = System.Windows.Forms.Cursors.Default;
			DialogFunctions.ShowWarningMsg (this, AppWebService.ERROR_KEY_VALIDATION);
			return false;
		}

		if (status.ToUpper() == AppWebService.WSRETURN_KEY_SUBMITTED.ToUpper())
		{
			this.Cursor = System.Windows.Forms.Cursors.Default;
			DialogFunctions.ShowWarningMsg (this, AppWebService.ERROR_KEY_ALREADY_USED);
			return false;
		}

		if (status.ToUpper() == AppWebService.WSRETURN_PROCESSED.ToUpper())
		{
			this.Cursor = System.Windows.Forms.Cursors.Default;
			DialogFunctions.ShowInfoMsg (this,  AppWebService.SUCCESS_KEY_SUBMIT);
			return true;
		}

		// Any other status falls through to a generic warning and a false result.
		this.Cursor = System.Windows.Forms.Cursors.Default;
		DialogFunctions.ShowWarningMsg (this, "An unknown error occurred, " + 
				"please try again. (" + AppWebService.ERROR_KEY_SUBMIT + ")");
		return false;
	}

	// validate the licence keys - and update the form to reflect
	//  changes in key versions
	private void set_LicenceKeyVersion(bool status)
	{
		// True shows the header and prompt and enables Register; false shows the error line, hides
		// the prompt and disables Register.
		if (status)
		{
			lblErrMsg.Visible     = false;
			lblHeader.Visible     = true;
			lblMessage.Visible    = true;
			btnOk.Enabled        = true;
		}
		else
		{
			lblErrMsg.Visible     = true;
			lblHeader.Visible     = false;
			lblMessage.Visible    = false;
			btnOk.Enabled        = false;
		}
	}
	private void txtLicenceKey_TextChanged(object sender, System.EventArgs e)
	{
		// Ignores changes made while ShowLicenceDialog is writing defaults.
		if (loading) return;
		bool status = get_licence_key_info();
		set_LicenceKeyVersion(status);
	}

	private void txtLicenceKey_Leave(object sender, System.EventArgs e)
	{
		// validate licence types - if it displays - enable the Ok button
		if (loading) return;
		// Re-runs the same check when focus leaves the box.
		bool status = get_licence_key_info();
		set_LicenceKeyVersion(status);
	}

	#endregion

	#region Windows Form's code

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			// components holds the tooltip; it is disposed only on an explicit dispose, never from
			// a finalizer.
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	#region Windows Form Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenceDialog));
		this.lblHostName = new System.Windows.Forms.Label();
		this.lblHountNameLab = new System.Windows.Forms.Label();
		this.lblLicenceApplicationName = new System.Windows.Forms.Label();
		this.ttip = new System.Windows.Forms.ToolTip(this.components);
		this.btnOk = new Xceed.Editors.WinButton();
		this.lblLicenceTypeName = new System.Windows.Forms.Label();
		this.btnCancel = new Xceed.Editors.WinButton();
		this.txtLicenceKey = new System.Windows.Forms.TextBox();
		this.lblLicenceDateLab = new System.Windows.Forms.Label();
		this.lblApplicationLab = new System.Windows.Forms.Label();
		this.groupBox = new System.Windows.Forms.GroupBox();
		this.lblMessage = new System.Windows.Forms.Label();
		this.lblHeader = new System.Windows.Forms.Label();
		this.lblStartDateLab = new System.Windows.Forms.Label();
		this.lblLicenceKeyLab = new System.Windows.Forms.Label();
		this.lblLicenceTypeLab = new System.Windows.Forms.Label();
		this.myPictureBox = new System.Windows.Forms.PictureBox();
		this.lblErrMsg = new System.Windows.Forms.Label();
		this.groupBox.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.myPictureBox)).BeginInit();
		this.SuspendLayout();
		// 
		// lblHostName
		// 
		this.lblHostName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.lblHostName.Location = new System.Drawing.Point(169, 140);
		this.lblHostName.Name = "lblHostName";
		this.lblHostName.Size = new System.Drawing.Size(200, 17);
		this.lblHostName.TabIndex = 196;
		this.lblHostName.Text = "lblHostName";
		this.ttip.SetToolTip(this.lblHostName, "Host Name:");
		// 
		// lblHountNameLab
		// 
		this.lblHountNameLab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.lblHountNameLab.Location = new System.Drawing.Point(60, 140);
		this.lblHountNameLab.Name = "label2";
		this.lblHountNameLab.Size = new System.Drawing.Size(103, 17);
		this.lblHountNameLab.TabIndex = 195;
		this.lblHountNameLab.Text = "Host Name:";
		// 
		// lblLicenceApplicationName
		// 
		this.lblLicenceApplicationName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.lblLicenceApplicationName.Location = new System.Drawing.Point(169, 80);
		this.lblLicenceApplicationName.Name = "lblLicenceApplicationName";
		this.lblLicenceApplicationName.Size = new System.Drawing.Size(200, 17);
		this.lblLicenceApplicationName.TabIndex = 194;
		this.lblLicenceApplicationName.Text = "lblLicenceApplicationName";
		this.ttip.SetToolTip(this.lblLicenceApplicationName, "Carver Business Portal Client");
		// 
		// btnOk
		// 
		this.btnOk.BackColor = System.Drawing.SystemColors.Control;
		this.btnOk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOk.BackgroundImage")));
		this.btnOk.Enabled = false;
		this.btnOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.btnOk.Image = ((System.Drawing.Image)(resources.GetObject("btnOk.Image")));
		this.btnOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.btnOk.Location = new System.Drawing.Point(381, 229);
		this.btnOk.Name = "btnOk";
		this.btnOk.Size = new System.Drawing.Size(114, 26);
		this.btnOk.TabIndex = 200;
		this.btnOk.Text = "Register";
		this.ttip.SetToolTip(this.btnOk, "Click here to save these settings.");
		this.btnOk.UIStyle = Xceed.UI.UIStyle.Office2003;
		this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
		// 
		// lblLicenceTypeName
		// 
		this.lblLicenceTypeName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.lblLicenceTypeName.Location = new System.Drawing.Point(169, 50);
		this.lblLicenceTypeName.Name = "lblLicenceTypeName";
		this.lblLicenceTypeName.Size = new System.Drawing.Size(200, 17);
		this.lblLicenceTypeName.TabIndex = 189;
		this.lblLicenceTypeName.Text = "lblLicenceTypeName";
		this.ttip.SetToolTip(this.lblLicenceTypeName, "Licence Type:");
		// 
		// btnCancel
		// 
		this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
		this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
		this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.btnCancel.Location = new System.Drawing.Point(501, 229);
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.Size = new System.Drawing.Size(114, 26);
		this.btnCancel.TabIndex = 202;
		this.btnCancel.Text = "Close";
		this.ttip.SetToolTip(this.btnCancel, "Close");
		this.btnCancel.UIStyle = Xceed.UI.UIStyle.Office2003;
		this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
		// 
		// txtLicenceKey
		// 
		this.txtLicenceKey.Location = new System.Drawing.Point(169, 18);
		this.txtLicenceKey.Name = "txtLicenceKey";
		this.txtLicenceKey.Size = new System.Drawing.Size(419, 20);
		this.txtLicenceKey.TabIndex = 0;
		this.ttip.SetToolTip(this.txtLicenceKey, "New Key:");
		// 
		// lblLicenceDateLab
		// 
		this.lblLicenceDateLab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.lblLicenceDateLab.Location = new System.Drawing.Point(169, 110);
		this.lblLicenceDateLab.Name = "lblLicenceDateLab";
		this.lblLicenceDateLab.Size = new System.Drawing.Size(372, 17);
		this.lblLicenceDateLab.TabIndex = 198;
		this.lblLicenceDateLab.Text = "lblLicenceDateLab";
		this.ttip.SetToolTip(this.lblLicenceDateLab, "Start Date:");
		// 
		// lblApplicationLab
		// 
		this.lblApplicationLab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.lblApplicationLab.Location = new System.Drawing.Point(60, 80);
		this.lblApplicationLab.Name = "lblLicenceType";
		this.lblApplicationLab.Size = new System.Drawing.Size(103, 17);
		this.lblApplicationLab.TabIndex = 192;
		this.lblApplicationLab.Text = "Licence Name:";
		// 
		// groupBox
		// 
		this.groupBox.Controls.Add(this.lblMessage);
		this.groupBox.Controls.Add(this.lblLicenceDateLab);
		this.groupBox.Controls.Add(this.lblHeader);
		this.groupBox.Controls.Add(this.lblStartDateLab);
		this.groupBox.Controls.Add(this.txtLicenceKey);
		this.groupBox.Controls.Add(this.lblHostName);
		this.groupBox.Controls.Add(this.lblHountNameLab);
		this.groupBox.Controls.Add(this.lblLicenceApplicationName);
		this.groupBox.Controls.Add(this.lblApplicationLab);
		this.groupBox.Controls.Add(this.lblLicenceTypeName);
		this.groupBox.Controls.Add(this.lblLicenceKeyLab);
		this.groupBox.Controls.Add(this.lblLicenceTypeLab);
		this.groupBox.Controls.Add(this.myPictureBox);
		this.groupBox.Location = new System.Drawing.Point(8, 8);
		this.groupBox.Name = "groupBox";
		this.groupBox.Size = new System.Drawing.Size(607, 215);
		this.groupBox.TabIndex = 2003;
		this.groupBox.TabStop = false;
		this.groupBox.TextChanged += new System.EventHandler(this.txtLicenceKey_TextChanged);
		// 
		// lblMessage
		// 
		this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.lblMessage.ForeColor = System.Drawing.Color.Navy;
		this.lblMessage.Location = new System.Drawing.Point(60, 191);
		this.lblMessage.Name = "lblErrMsg";
		this.lblMessage.Size = new System.Drawing.Size(375, 17);
		this.lblMessage.TabIndex = 192;
		this.lblMessage.Text = "Enter Carver Business Portal registration key here:";
		// 
		// lblHeader
		// 
		this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.lblHeader.ForeColor = System.Drawing.Color.Navy;
		this.lblHeader.Location = new System.Drawing.Point(60, 174);
		this.lblHeader.Name = "label6";
		this.lblHeader.Size = new System.Drawing.Size(416, 17);
		this.lblHeader.TabIndex = 191;
		this.lblHeader.Text = "Carver Business Portal - Registration Key Form:";
		// 
		// lblStartDateLab
		// 
		this.lblStartDateLab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.lblStartDateLab.Location = new System.Drawing.Point(60, 110);
		this.lblStartDateLab.Name = "label3";
		this.lblStartDateLab.Size = new System.Drawing.Size(103, 17);
		this.lblStartDateLab.TabIndex = 197;
		this.lblStartDateLab.Text = "Start Date:";
		// 
		// lblLicenceKeyLab
		// 
		this.lblLicenceKeyLab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.lblLicenceKeyLab.Location = new System.Drawing.Point(60, 20);
		this.lblLicenceKeyLab.Name = "label1";
		this.lblLicenceKeyLab.Size = new System.Drawing.Size(103, 17);
		this.lblLicenceKeyLab.TabIndex = 188;
		this.lblLicenceKeyLab.Text = "New Key:";
		// 
		// lblLicenceTypeLab
		// 
		this.lblLicenceTypeLab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.lblLicenceTypeLab.Location = new System.Drawing.Point(60, 50);
		this.lblLicenceTypeLab.Name = "label8";
		this.lblLicenceTypeLab.Size = new System.Drawing.Size(103, 17);
		this.lblLicenceTypeLab.TabIndex = 187;
		this.lblLicenceTypeLab.Text = "Licence Type:";
		// 
		// myPictureBox
		// 
		this.myPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("myPictureBox.Image")));
		this.myPictureBox.Location = new System.Drawing.Point(8, 20);
		this.myPictureBox.Name = "myPictureBox";
		this.myPictureBox.Size = new System.Drawing.Size(40, 40);
		this.myPictureBox.TabIndex = 186;
		this.myPictureBox.TabStop = false;
		// 
		// lblErrMsg
		// 
		this.lblErrMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.lblErrMsg.ForeColor = System.Drawing.Color.Red;
		this.lblErrMsg.Location = new System.Drawing.Point(5, 238);
		this.lblErrMsg.Name = "lblMessage";
		this.lblErrMsg.Size = new System.Drawing.Size(370, 17);
		this.lblErrMsg.TabIndex = 2004;
		this.lblErrMsg.Text = "lblMessage";
		this.lblErrMsg.Visible = false;
		// 
		// LicenceDialog
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(620, 261);
		this.Controls.Add(this.lblErrMsg);
		this.Controls.Add(this.btnOk);
		this.Controls.Add(this.groupBox);
		this.Controls.Add(this.btnCancel);
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.Name = "cbpRegisterForm";
		this.Text = "Register Carver Business Portal";
		this.groupBox.ResumeLayout(false);
		this.groupBox.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.myPictureBox)).EndInit();
		this.ResumeLayout(false);

	}
	#endregion

	#endregion
}
