/*
 * Declares the controls and state of a transaction entry dialog with a type selector, an amount
 * field, a date picker and a note box. As in the other dialogs, the constructor installs the Xceed
 * license before building the controls, and Dispose frees the component container and then the
 * base form.
 */
using System.Windows.Forms;
using ralbeMex;
using garreBex;
using Umbrae.Windows.Forms;
using Xceed.Editors;

public partial class TransactionForm : Form
{
	private System.ComponentModel.IContainer components = null;
        private Xceed.Editors.WinButton btnSave;
        private Xceed.Editors.WinButton btnCancel;
        private System.Windows.Forms.TabControl tbcTransaction;
        private System.Windows.Forms.TabPage tbpInput;
        private System.Windows.Forms.TabPage tbpPreview;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.GroupBox grbEdit;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.ComboBox cbxType;
        private System.Windows.Forms.Label lblAmount;
        private System.Windows.Forms.NumericUpDown nudAmount;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.Label lblInforSave;
        private System.Windows.Forms.PictureBox pibTransaction;
        private System.Windows.Forms.GroupBox grbInforSaving;
        private System.Windows.Forms.Panel pnlInfor;
        private System.Windows.Forms.Button btnSaving;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnSaveAs;
        private System.Windows.Forms.Button btnNew;
        private System.Windows.Forms.RichTextBox rtxNote;
        private Umbrae.Windows.Forms.DateTimeSlicker dtsDate;
        /// <summary>
        /// These three flags have no initializer, so they start false, the same values other
        /// dialogs write out explicitly.
        /// </summary>
        private bool _ExistSaving;
        private bool _LoadData;
        private bool _isClick;
        private int _nRow = 0;
        /// <summary>
        /// This stays null until a transaction is assigned. _editing below starts as an empty
        /// string, so it is never null.
        /// </summary>
        private Transaction _currentTransaction;
        private string _editing = string.Empty;
        public TransactionForm()
        {
            // The license must be set before InitializeComponent creates the Xceed buttons, or
            // they are built without it.
            Licenser.LicenseKey = AppSettings.Xceed_Editors_Licence;
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            // When nothing was registered, components remains null, so both conditions are
            // required before calling Dispose on it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
}
