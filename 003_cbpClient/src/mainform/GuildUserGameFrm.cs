/*
 * Declares the controls and state of a dialog that pairs a game with a user. It offers two combo
 * boxes, three numeric values, a note box and several status pictures. The constructor sets the
 * Xceed license before creating the controls, and Dispose releases the component container and
 * then the form. Unlike the other edit dialogs, this one creates its current record object up
 * front rather than leaving it null.
 */
using System.Windows.Forms;
using ralbeMex;
using garreBex;
using Xceed.Editors;

public sealed partial class UserGameForm2 : Form
{
        /// <summary>
        /// The flags start false explicitly and _nRow starts at zero. These are the same values the
        /// fields would get without initializers.
        /// </summary>
        private bool _ExistSaving = false;
        private bool _LoadData = false;
        private bool _isClick = false;
	private int _nRow = 0;
        private System.ComponentModel.IContainer components = null;
        private Xceed.Editors.WinButton btnSave;
        private Xceed.Editors.WinButton btnCancel;
        private System.Windows.Forms.GroupBox grbEdit;
        private System.Windows.Forms.Label lblGame;
        private System.Windows.Forms.ComboBox cbxGame;
        private System.Windows.Forms.ComboBox cbxUser;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.RichTextBox rtxNote;
        private System.Windows.Forms.Label lblNote;
        private System.Windows.Forms.Label lblInfo1;
        private System.Windows.Forms.Label lblInfo2;
        private System.Windows.Forms.TabControl tbcGuildUserGame;
        private System.Windows.Forms.TabPage tbpInput;
        private System.Windows.Forms.TabPage tbpPreview;
        private System.Windows.Forms.GroupBox grbInforSaving;
        private System.Windows.Forms.Panel pnlInfor;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button btnSaving;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnSaveAs;
        private System.Windows.Forms.Button btnNew;
        private System.Windows.Forms.Panel pnlValues;
        private System.Windows.Forms.PictureBox pibValues;
        private System.Windows.Forms.PictureBox pibValuesStatus;
        private System.Windows.Forms.Label lblValue1;
        private System.Windows.Forms.NumericUpDown nudValue1;
        private System.Windows.Forms.Label lblValue2;
        private System.Windows.Forms.NumericUpDown nudValue2;
        private System.Windows.Forms.Label lblValue3;
        private System.Windows.Forms.NumericUpDown nudValue3;
        private System.Windows.Forms.PictureBox pibIcon;
        private System.Windows.Forms.ImageList imlIcon;
        private System.Windows.Forms.PictureBox pibExistUserGame;
        private System.Windows.Forms.Label lblInforSave;
        /// <summary>
        /// btnSelect is an Xceed WinButton like btnSave and btnCancel, so it also depends on the
        /// license key being set before InitializeComponent runs.
        /// </summary>
        private Xceed.Editors.WinButton btnSelect;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// The field starts as an empty string rather than null, so string operations on it need no
        /// null guard before its first assignment.
        /// </summary>
        private string _editing = string.Empty;
        /// <summary>
        /// The UserGame is created at construction, so this field is non-null from the start. Code
        /// that reads it before a record is loaded gets a fresh object, not a null reference.
        /// </summary>
        private UserGame _currentUserGame = new UserGame();
        public UserGameForm2()
        {
            // The key is set before InitializeComponent because the Xceed buttons built there must
            // find it already in place.
            Licenser.LicenseKey = AppSettings.Xceed_Editors_Licence;
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            // Only an explicit dispose touches managed components, and only when a container was
            // actually created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base form disposes its handle and child controls whether or not a container
            // existed.
            base.Dispose(disposing);
        }
}
