/*
 * Declares the controls and state of a dialog that records a transaction against a user's game
 * entry. It has labels for both records, eight numeric amount fields, six summary labels, a date
 * picker and status labels. The constructor sets the Xceed license before building the controls.
 * Dispose frees the component container and then the base form. Both the user-game and the
 * transaction fields start null, and the bool and int fields take their default values, so every
 * piece of editing state has to be assigned before it is read.
 */
using System.Windows.Forms;
using ralbeMex;
using garreBex;
using Umbrae.Windows.Forms;
using Xceed.Editors;

public partial class UserGameTransactionForm : Form
{
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox grbEdit;
        private System.Windows.Forms.Label lblUserGame;
        private System.Windows.Forms.Label lblUserGameValue;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Label lblTransaction;
        private System.Windows.Forms.Label lblTransactionValue;
        private System.Windows.Forms.GroupBox grbInforSaving;
        private System.Windows.Forms.Panel pnlInfor;
        private System.Windows.Forms.Button btnSaving;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnSaveAs;
        private System.Windows.Forms.Button btnNew;
        private System.Windows.Forms.RichTextBox rtxFileName;
        private Xceed.Editors.WinButton btnSave;
        private Xceed.Editors.WinButton btnCancel;
        private System.Windows.Forms.TabControl tbcTransaction;
        private System.Windows.Forms.TabPage tbpInput;
        private System.Windows.Forms.TabPage tbpPreview;
        private System.Windows.Forms.Panel pnlAmounts;
        private System.Windows.Forms.Label lblAmount1;
        private System.Windows.Forms.NumericUpDown nudAmount1;
        private System.Windows.Forms.Label lblAmount2;
        private System.Windows.Forms.NumericUpDown nudAmount2;
        private System.Windows.Forms.Label lblAmount3;
        private System.Windows.Forms.NumericUpDown nudAmount3;
        private System.Windows.Forms.Label lblAmount4;
        private System.Windows.Forms.NumericUpDown nudAmount4;
        private System.Windows.Forms.Label lblAmount5;
        private System.Windows.Forms.NumericUpDown nudAmount5;
        private System.Windows.Forms.Label lblAmount6;
        private System.Windows.Forms.NumericUpDown nudAmount6;
        private System.Windows.Forms.Label lblAmount7;
        private System.Windows.Forms.NumericUpDown nudAmount7;
        private System.Windows.Forms.Label lblAmount8;
        private System.Windows.Forms.NumericUpDown nudAmount8;
        private System.Windows.Forms.Panel pnlSummary;
        private System.Windows.Forms.Label lblSummary1;
        private System.Windows.Forms.Label lblSummary2;
        private System.Windows.Forms.Label lblSummary3;
        private System.Windows.Forms.Label lblSummary4;
        private System.Windows.Forms.Label lblSummary5;
        private System.Windows.Forms.Label lblSummary6;
        private Umbrae.Windows.Forms.DateTimeSlicker dtsTransactionDate;
        private System.Windows.Forms.Label lblTransactionDate;
        private System.Windows.Forms.PictureBox pibTransaction;
        private System.Windows.Forms.Label lblNote;
        private System.Windows.Forms.Label lblStatus;
        /// <summary>
        /// None of these has an initializer, so the flags start false and _nRow starts at zero.
        /// </summary>
        private bool _ExistSaving;
        private bool _LoadData;
        private bool _isClick;
        private int _nRow;
        /// <summary>
        /// Both record fields start null, unlike UserGameForm2, which creates its UserGame eagerly.
        /// Code in this form must assign them, or check for null, before dereferencing them.
        /// </summary>
        private UserGame _currentUserGame;
        private Transaction _currentTransaction;
        /// <summary>
        /// An empty string, not null, so comparisons and concatenations are safe before the first
        /// assignment.
        /// </summary>
        private string _editing = string.Empty;
        public UserGameTransactionForm()
        {
            // Assigned before InitializeComponent so the Xceed WinButton controls created there
            // see the key. Reordering these two lines would create the buttons before the license
            // is set.
            Licenser.LicenseKey = AppSettings.Xceed_Editors_Licence;
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            // When disposing is false, managed objects must not be touched, and components may be
            // null if nothing was registered. Both cases skip this call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // This always runs last, so the form's own resources are freed even when the container
            // step is skipped.
            base.Dispose(disposing);
        }
}
