/*
 * Declares the controls and editing state of a Windows Forms dialog that edits a game entry. The
 * constructor sets the Xceed editors license key first and only then builds the controls. Dispose
 * releases the shared component container before the base form tears itself down.
 */
using System.Windows.Forms;
using ralbeMex;
using garreBex;
using Xceed.Editors;

public sealed partial class GameEditForm : Form
{
	/// <summary>
	/// Of the three flags, only _ExistSaving starts false; the other two start true. Any read
	/// before the first assignment sees that mix, not the all-false default.
	/// </summary>
	private bool _ExistSaving = false;
        private bool _GuildExist = true;
        private bool _SubGuildExist = true;
        /// <summary>
        /// There is no initializer, so this is null until a game is assigned and must be checked
        /// before use.
        /// </summary>
        private Game _currentGame;
        private string _guildEditing = string.Empty;
        /// <summary>
        /// Components registered with this container are released together in Dispose. It stays
        /// null when nothing is registered.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Xceed.Editors.WinButton btnSave;
        private Xceed.Editors.WinButton btnCancel;
        private System.Windows.Forms.TabControl tabGuildDlg;
        private System.Windows.Forms.TabPage tpgEdit;
        private System.Windows.Forms.GroupBox grbEdit;
        private System.Windows.Forms.ComboBox cbxCountry;
        private System.Windows.Forms.Label lblCountry;
        private System.Windows.Forms.TextBox txtLanguageName;
        private System.Windows.Forms.TextBox txtGuildName;
        private System.Windows.Forms.Label lblLanguage;
        private System.Windows.Forms.Label lblGuildNameEN;
        private System.Windows.Forms.PictureBox picGuild;
        private System.Windows.Forms.TabPage tpgPreview;
        private System.Windows.Forms.ToolTip toolTip;
	private System.Windows.Forms.GroupBox grbInforSaving;
	private System.Windows.Forms.Panel pnlInfor;
	private System.Windows.Forms.Button btnSaving;
	private System.Windows.Forms.Button btnDelete;
	private System.Windows.Forms.Button btnAdd;
	private System.Windows.Forms.Button btnEdit;
	private System.Windows.Forms.Button btnSaveAs;
	private System.Windows.Forms.Button btnNew;
	private System.Windows.Forms.RichTextBox rtxFileName;
	private Xceed.Editors.WinButton btnRoute;
	private System.Windows.Forms.Label lblInforSave;
	private System.Windows.Forms.ImageList imlIcon;
        private PictureBox pibExistGuild;
        private TextBox txtGuildCode;
        private Label label1;
        private Label label2;
        public GameEditForm()
        {
            // The key is assigned before InitializeComponent so it is already in place when the
            // Xceed WinButton controls are created there. Setting it afterwards would leave those
            // controls created without a license.
            Licenser.LicenseKey = AppSettings.Xceed_Editors_Licence;
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose (disposing is true). The
            // null check covers a form that never created a container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // This runs unconditionally and last, so the form's own handle and child controls are
            // released even when there is no container.
            base.Dispose(disposing);
        }
}
