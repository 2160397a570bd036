/*
 * Dialog that creates or edits one user game record of a chosen game type, with buy-in, commission
 * and rebuy amounts, a game, a venue, an icon and rich-text notes. The caller may call
 * SetStartTab, then calls ShowEditor with 0 to add or with a record id to edit; ShowEditor fills
 * the controls while Ctrl_Creating is set and then blocks in ShowDialog. Change handlers set
 * ModuleOK and rebuild the generated name in label1. ModuleUpdate validates, copies the controls
 * into _UserGameDetails, saves it through UserGameServices and records the last values in
 * AppSettings. Form_Closing asks whether to save pending changes, and the caller reads IsCancelled
 * and GetResultMessage afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using mitaVio;
using ralbeMex;
using garreBex;
using cbpApplication;


// AddGame - SngTournaments

public class UserGameForm : System.Windows.Forms.Form
{
   /// <summary>
   /// Owns the tooltip and image list created in InitializeComponent; Dispose releases it.
   /// </summary>
   private System.ComponentModel.IContainer components;
   private Xceed.Editors.WinButton btnOK;
   private Xceed.Editors.WinButton btnCancel;
   private System.Windows.Forms.GroupBox groupBox1;
   private System.Windows.Forms.Label label3;
   /// <summary>
   /// Game list for a new record; in edit mode it is hidden and Game_Label shows the stored game
   /// instead.
   /// </summary>
   private System.Windows.Forms.ComboBox Game_Combo;
   /// <summary>
   /// Venue list for a new record; in edit mode it is hidden and Venue_Label shows the stored venue
   /// instead.
   /// </summary>
   private System.Windows.Forms.ComboBox Venue_Combo;
   private System.Windows.Forms.Label label5;
   private System.Windows.Forms.RichTextBox Tournament_Notes_Textbox;
   private System.Windows.Forms.Label label2;
   private System.Windows.Forms.Label typelabel;
   private System.Windows.Forms.Label label6;
   private System.Windows.Forms.TabControl Main_TabControl;
   private System.Windows.Forms.TabPage BuyInPage;
   private System.Windows.Forms.TabPage NotesPage;
   private System.Windows.Forms.GroupBox groupBox2;
   /// <summary>
   /// Holds the six note buttons; Toolbar_Click tells them apart by their Name values, so renaming
   /// a button breaks its action.
   /// </summary>
   private System.Windows.Forms.Panel Textbox_Toolbar;
   private System.Windows.Forms.ToolTip Main_ToolTip;
   private System.Windows.Forms.Button Save_As_Button;
   private System.Windows.Forms.Button Save_Notes_Button;
   private System.Windows.Forms.Button Undo_Button;
   private System.Windows.Forms.Button Redo_Button;
   private System.Windows.Forms.Button Cut_Button;
   private System.Windows.Forms.Button Copy_Button;
   private System.Windows.Forms.Panel panel2;
   private System.Windows.Forms.PictureBox pictureBox3;
   private System.Windows.Forms.PictureBox pictureBox2;
   private System.Windows.Forms.Label label4;
   /// <summary>
   /// Numeric spinner despite its name; ShowEditor sets two decimal places and a range of 0 to
   /// 1000000.
   /// </summary>
   private System.Windows.Forms.NumericUpDown BuyIn_Textbox;
   private System.Windows.Forms.Label label7;
   private System.Windows.Forms.NumericUpDown Commission_Textbox;
   private System.Windows.Forms.Label label8;
   private System.Windows.Forms.NumericUpDown ReBuy_Textbox;
   /// <summary>
   /// Shows the image from Icons_Image_List picked by _UserGameDetails.IconId, or is hidden when
   /// the id is out of range.
   /// </summary>
   private System.Windows.Forms.PictureBox GameIcon;
   /// <summary>
   /// Indexed directly by IconId in UpdateIcon; the designer sets key names for positions 0 to 25.
   /// </summary>
   private System.Windows.Forms.ImageList Icons_Image_List;
   private System.Windows.Forms.PictureBox ColourBar;
   /// <summary>
   /// Shows the generated record name; ModuleUpdate stores this text as the record's Name.
   /// </summary>
   private System.Windows.Forms.Label label1;
   private Xceed.Editors.WinButton Icon_Button;
   private System.Windows.Forms.Label Game_Label;
   private System.Windows.Forms.Label Venue_Label;

   /// <summary>
   /// True while ShowEditor fills the controls, so the change handlers neither set ModuleOK nor
   /// rebuild the name during loading.
   /// </summary>
   private bool Ctrl_Creating;
   /// <summary>
   /// Read back by IsCancelled: btnCancel_Click sets it true, while ShowEditor and a successful
   /// ModuleUpdate reset it to false.
   /// </summary>
   private bool Updated;
   /// <summary>
   /// Marks unsaved edits; Form_Closing prompts to save only while it is true, and a successful
   /// save clears it so the close after OK does not prompt.
   /// </summary>
   private bool ModuleOK;
   /// <summary>
   /// Tab index selected when ShowEditor opens the dialog; it must be a valid index of
   /// Main_TabControl (0 or 1).
   /// </summary>
   private int _StartTab;
   /// <summary>
   /// Stays empty unless ModuleUpdate succeeds, so an empty result tells the caller nothing was
   /// saved.
   /// </summary>
   private string _ReturnMessage = string.Empty;
   /// <summary>
   /// Record being edited; ShowEditor replaces it with a new object or with the one read by id, and
   /// Id 0 marks a record not yet created.
   /// </summary>
   private garreBex.UserGame _UserGameDetails = new UserGame();
   /// <summary>
   /// Used for a new record's Type and to filter the games loaded into Game_Combo.
   /// </summary>
   private GameType _GameType = GameType.SitAndGo;

   public UserGameForm()
   {
      // The licence key is set before InitializeComponent because that method creates the Xceed
      // buttons.
      Xceed.Editors.Licenser.LicenseKey = AppSettings.Xceed_Editors_Licence;
      InitializeComponent();
   }

   // The same editor for the user games of another type (CashGameRecord, GameEditorForm)
   protected UserGameForm(GameType NewGameType) : this()
   {
      // Runs after the default constructor, so the controls already exist; only the game type
      // differs.
      _GameType = NewGameType;
   }

   /// <summary>
   /// Clean up any resources being used.
   /// </summary>
   protected override void Dispose( bool disposing )
   {
      // Managed components are released only on an explicit Dispose, not from the finalizer path.
      if( disposing )
      {
         if (components != null) 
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserGameForm));
      this.btnOK = new Xceed.Editors.WinButton();
      this.btnCancel = new Xceed.Editors.WinButton();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.Venue_Label = new System.Windows.Forms.Label();
      this.Game_Label = new System.Windows.Forms.Label();
      this.GameIcon = new System.Windows.Forms.PictureBox();
      this.typelabel = new System.Windows.Forms.Label();
      this.Icon_Button = new Xceed.Editors.WinButton();
      this.ColourBar = new System.Windows.Forms.PictureBox();
      this.panel2 = new System.Windows.Forms.Panel();
      this.pictureBox3 = new System.Windows.Forms.PictureBox();
      this.pictureBox2 = new System.Windows.Forms.PictureBox();
      this.label4 = new System.Windows.Forms.Label();
      this.ReBuy_Textbox = new System.Windows.Forms.NumericUpDown();
      this.label7 = new System.Windows.Forms.Label();
      this.Commission_Textbox = new System.Windows.Forms.NumericUpDown();
      this.label8 = new System.Windows.Forms.Label();
      this.BuyIn_Textbox = new System.Windows.Forms.NumericUpDown();
      this.label1 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.Game_Combo = new System.Windows.Forms.ComboBox();
      this.label5 = new System.Windows.Forms.Label();
      this.Venue_Combo = new System.Windows.Forms.ComboBox();
      this.label3 = new System.Windows.Forms.Label();
      this.Tournament_Notes_Textbox = new System.Windows.Forms.RichTextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.Main_TabControl = new System.Windows.Forms.TabControl();
      this.BuyInPage = new System.Windows.Forms.TabPage();
      this.NotesPage = new System.Windows.Forms.TabPage();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.Textbox_Toolbar = new System.Windows.Forms.Panel();
      this.Redo_Button = new System.Windows.Forms.Button();
      this.Undo_Button = new System.Windows.Forms.Button();
      this.Save_As_Button = new System.Windows.Forms.Button();
      this.Copy_Button = new System.Windows.Forms.Button();
      this.Cut_Button = new System.Windows.Forms.Button();
      this.Save_Notes_Button = new System.Windows.Forms.Button();
      this.Main_ToolTip = new System.Windows.Forms.ToolTip(this.components);
      this.Icons_Image_List = new System.Windows.Forms.ImageList(this.components);
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.GameIcon)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ColourBar)).BeginInit();
      this.panel2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ReBuy_Textbox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.Commission_Textbox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.BuyIn_Textbox)).BeginInit();
      this.Main_TabControl.SuspendLayout();
      this.BuyInPage.SuspendLayout();
      this.NotesPage.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.Textbox_Toolbar.SuspendLayout();
      this.SuspendLayout();
      this.btnOK.BackColor = System.Drawing.SystemColors.Control;
      this.btnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(StringTable.bas(1556884878))));
      this.btnOK.Font = new System.Drawing.Font(StringTable.bas(1556885101), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnOK.Location = new System.Drawing.Point(312, 255);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(96, 26);
      this.btnOK.TabIndex = 100;
      this.btnOK.Text = StringTable.bas(1556884826);
      this.btnOK.UIStyle = (Xceed.UI.UIStyle)2;
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
      this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(StringTable.bas(1556884807))));
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Font = new System.Drawing.Font(StringTable.bas(1556885101), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnCancel.Location = new System.Drawing.Point(416, 255);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(96, 26);
      this.btnCancel.TabIndex = 101;
      this.btnCancel.Text = StringTable.bas(1556884759);
      this.btnCancel.UIStyle = (Xceed.UI.UIStyle)2;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      this.groupBox1.Controls.Add(this.Venue_Label);
      this.groupBox1.Controls.Add(this.Game_Label);
      this.groupBox1.Controls.Add(this.GameIcon);
      this.groupBox1.Controls.Add(this.typelabel);
      this.groupBox1.Controls.Add(this.Icon_Button);
      this.groupBox1.Controls.Add(this.ColourBar);
      this.groupBox1.Controls.Add(this.panel2);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this.label6);
      this.groupBox1.Controls.Add(this.Game_Combo);
      this.groupBox1.Controls.Add(this.label5);
      this.groupBox1.Controls.Add(this.Venue_Combo);
      this.groupBox1.Controls.Add(this.label3);
      this.groupBox1.Location = new System.Drawing.Point(4, 0);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(500, 210);
      this.groupBox1.TabIndex = 159;
      this.groupBox1.TabStop = false;
      this.Venue_Label.AccessibleRole = System.Windows.Forms.AccessibleRole.Sound;
      this.Venue_Label.Font = new System.Drawing.Font(StringTable.bas(1556885101), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Venue_Label.Location = new System.Drawing.Point(320, 124);
      this.Venue_Label.Name = "Venue_Label";
      this.Venue_Label.Size = new System.Drawing.Size(314, 17);
      this.Venue_Label.TabIndex = 182;
      this.Venue_Label.Text = "Venue_Label";
      this.Main_ToolTip.SetToolTip(this.Venue_Label, StringTable.bas(1556882093));
      this.Game_Label.AccessibleRole = System.Windows.Forms.AccessibleRole.Sound;
      this.Game_Label.Font = new System.Drawing.Font(StringTable.bas(1556885101), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Game_Label.Location = new System.Drawing.Point(320, 97);
      this.Game_Label.Name = "Game_Label";
      this.Game_Label.Size = new System.Drawing.Size(314, 17);
      this.Game_Label.TabIndex = 181;
      this.Game_Label.Text = "Game_Label";
      this.Main_ToolTip.SetToolTip(this.Game_Label, StringTable.bas(1556884412));
      this.GameIcon.BackColor = System.Drawing.Color.Black;
      this.GameIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.GameIcon.Location = new System.Drawing.Point(170, 96);
      this.GameIcon.Name = "GameIcon";
      this.GameIcon.Size = new System.Drawing.Size(18, 18);
      this.GameIcon.TabIndex = 180;
      this.GameIcon.TabStop = false;
      this.typelabel.Font = new System.Drawing.Font(StringTable.bas(1556885101), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.typelabel.Location = new System.Drawing.Point(60, 96);
      this.typelabel.Name = "typelabel";
      this.typelabel.Size = new System.Drawing.Size(88, 17);
      this.typelabel.TabIndex = 179;
      this.typelabel.Text = StringTable.bas(1556884057);
      this.Icon_Button.BackColor = System.Drawing.SystemColors.Control;
      this.Icon_Button.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.Icon_Button.Font = new System.Drawing.Font(StringTable.bas(1556885101), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Icon_Button.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.bas(1556884042))));
      this.Icon_Button.Location = new System.Drawing.Point(192, 92);
      this.Icon_Button.Name = "Icon_Button";
      this.Icon_Button.Size = new System.Drawing.Size(35, 26);
      this.Icon_Button.TabIndex = 2;
      this.Main_ToolTip.SetToolTip(this.Icon_Button, StringTable.bas(1556883984));
      this.Icon_Button.UIStyle = (Xceed.UI.UIStyle)2;
      this.Icon_Button.Click += new System.EventHandler(this.GameIcon_Click);
      this.ColourBar.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.bas(1556884342))));
      this.ColourBar.Location = new System.Drawing.Point(4, 20);
      this.ColourBar.Name = "ColourBar";
      this.ColourBar.Size = new System.Drawing.Size(46, 44);
      this.ColourBar.TabIndex = 172;
      this.ColourBar.TabStop = false;
      this.panel2.Controls.Add(this.pictureBox3);
      this.panel2.Controls.Add(this.pictureBox2);
      this.panel2.Controls.Add(this.label4);
      this.panel2.Controls.Add(this.ReBuy_Textbox);
      this.panel2.Controls.Add(this.label7);
      this.panel2.Controls.Add(this.Commission_Textbox);
      this.panel2.Controls.Add(this.label8);
      this.panel2.Controls.Add(this.BuyIn_Textbox);
      this.panel2.Location = new System.Drawing.Point(60, 124);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(248, 80);
      this.panel2.TabIndex = 171;
      this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.bas(1556880104))));
      this.pictureBox3.Location = new System.Drawing.Point(188, 32);
      this.pictureBox3.Name = "pictureBox3";
      this.pictureBox3.Size = new System.Drawing.Size(12, 12);
      this.pictureBox3.TabIndex = 165;
      this.pictureBox3.TabStop = false;
      this.Main_ToolTip.SetToolTip(this.pictureBox3, StringTable.bas(1556881993));
      this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.bas(1556892991))));
      this.pictureBox2.Location = new System.Drawing.Point(188, 6);
      this.pictureBox2.Name = "pictureBox2";
      this.pictureBox2.Size = new System.Drawing.Size(12, 12);
      this.pictureBox2.TabIndex = 163;
      this.pictureBox2.TabStop = false;
      this.Main_ToolTip.SetToolTip(this.pictureBox2, StringTable.bas(1556881993));
      this.label4.Font = new System.Drawing.Font(StringTable.bas(1556885101), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label4.Location = new System.Drawing.Point(0, 57);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(98, 17);
      this.label4.TabIndex = 149;
      this.label4.Text = StringTable.bas(1556882423);
      this.ReBuy_Textbox.Font = new System.Drawing.Font(StringTable.bas(1556885101), 8.25F);
      this.ReBuy_Textbox.Location = new System.Drawing.Point(110, 55);
      this.ReBuy_Textbox.Maximum = new decimal(new int[] {
         1000000,
         0,
         0,
         0});
      this.ReBuy_Textbox.Name = "ReBuy_Textbox";
      this.ReBuy_Textbox.Size = new System.Drawing.Size(70, 20);
      this.ReBuy_Textbox.TabIndex = 5;
      this.Main_ToolTip.SetToolTip(this.ReBuy_Textbox, StringTable.bas(1556882423));
      this.label7.Font = new System.Drawing.Font(StringTable.bas(1556885101), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label7.Location = new System.Drawing.Point(0, 31);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(98, 17);
      this.label7.TabIndex = 147;
      this.label7.Text = StringTable.bas(1556882375);
      this.Commission_Textbox.Font = new System.Drawing.Font(StringTable.bas(1556885101), 8.25F);
      this.Commission_Textbox.Location = new System.Drawing.Point(110, 29);
      this.Commission_Textbox.Maximum = new decimal(new int[] {
         1000000,
         0,
         0,
         0});
      this.Commission_Textbox.Name = "Commission_Textbox";
      this.Commission_Textbox.Size = new System.Drawing.Size(70, 20);
      this.Commission_Textbox.TabIndex = 4;
      this.Main_ToolTip.SetToolTip(this.Commission_Textbox, StringTable.bas(1556882375));
      this.label8.Font = new System.Drawing.Font(StringTable.bas(1556885101), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label8.Location = new System.Drawing.Point(0, 5);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(98, 17);
      this.label8.TabIndex = 145;
      this.label8.Text = StringTable.bas(1556882333);
      this.BuyIn_Textbox.Font = new System.Drawing.Font(StringTable.bas(1556885101), 8.25F);
      this.BuyIn_Textbox.Location = new System.Drawing.Point(110, 3);
      this.BuyIn_Textbox.Maximum = new decimal(new int[] {
         1000000,
         0,
         0,
         0});
      this.BuyIn_Textbox.Name = "BuyIn_Textbox";
      this.BuyIn_Textbox.Size = new System.Drawing.Size(70, 20);
      this.BuyIn_Textbox.TabIndex = 3;
      this.Main_ToolTip.SetToolTip(this.BuyIn_Textbox, StringTable.bas(1556882333));
      this.label1.Font = new System.Drawing.Font(StringTable.bas(1556885101), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label1.Location = new System.Drawing.Point(170, 18);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(320, 17);
      this.label1.TabIndex = 144;
      this.label1.Text = "label1";
      this.label6.Font = new System.Drawing.Font(StringTable.bas(1556885101), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label6.Location = new System.Drawing.Point(60, 68);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(98, 17);
      this.label6.TabIndex = 143;
      this.label6.Text = StringTable.bas(1556882271);
      this.Game_Combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.Game_Combo.Font = new System.Drawing.Font(StringTable.bas(1556885101), 8.25F);
      this.Game_Combo.Location = new System.Drawing.Point(170, 40);
      this.Game_Combo.Name = "Game_Combo";
      this.Game_Combo.Size = new System.Drawing.Size(311, 22);
      this.Game_Combo.TabIndex = 0;
      this.label5.Font = new System.Drawing.Font(StringTable.bas(1556885101), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label5.Location = new System.Drawing.Point(60, 42);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(98, 17);
      this.label5.TabIndex = 142;
      this.label5.Text = StringTable.bas(1556882233);
      this.Venue_Combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.Venue_Combo.Font = new System.Drawing.Font(StringTable.bas(1556885101), 8.25F);
      this.Venue_Combo.Location = new System.Drawing.Point(170, 66);
      this.Venue_Combo.Name = "Venue_Combo";
      this.Venue_Combo.Size = new System.Drawing.Size(311, 22);
      this.Venue_Combo.TabIndex = 1;
      this.label3.Font = new System.Drawing.Font(StringTable.bas(1556885101), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label3.Location = new System.Drawing.Point(60, 18);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(98, 17);
      this.label3.TabIndex = 139;
      this.label3.Text = StringTable.bas(1556882195);
      this.Tournament_Notes_Textbox.AutoSize = true;
      this.Tournament_Notes_Textbox.Font = new System.Drawing.Font(StringTable.bas(1556885101), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Tournament_Notes_Textbox.Location = new System.Drawing.Point(4, 38);
      this.Tournament_Notes_Textbox.Name = "Tournament_Notes_Textbox";
      this.Tournament_Notes_Textbox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
      this.Tournament_Notes_Textbox.Size = new System.Drawing.Size(490, 166);
      this.Tournament_Notes_Textbox.TabIndex = 8;
      this.Tournament_Notes_Textbox.Text = string.Empty;
      this.label2.Font = new System.Drawing.Font(StringTable.bas(1556885101), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label2.Location = new System.Drawing.Point(70, 42);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(110, 17);
      this.label2.TabIndex = 164;
      this.label2.Text = StringTable.bas(1556884291);
      this.Main_TabControl.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
      this.Main_TabControl.Controls.Add(this.BuyInPage);
      this.Main_TabControl.Controls.Add(this.NotesPage);
      this.Main_TabControl.Font = new System.Drawing.Font(StringTable.bas(1556885101), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Main_TabControl.Location = new System.Drawing.Point(4, 4);
      this.Main_TabControl.Name = "Main_TabControl";
      this.Main_TabControl.SelectedIndex = 0;
      this.Main_TabControl.Size = new System.Drawing.Size(642, 245);
      this.Main_TabControl.TabIndex = 166;
      this.BuyInPage.BackColor = System.Drawing.SystemColors.Control;
      this.BuyInPage.Controls.Add(this.groupBox1);
      this.BuyInPage.Location = new System.Drawing.Point(4, 26);
      this.BuyInPage.Name = "BuyInPage";
      this.BuyInPage.Padding = new System.Windows.Forms.Padding(3);
      this.BuyInPage.Size = new System.Drawing.Size(634, 215);
      this.BuyInPage.TabIndex = 0;
      this.BuyInPage.Text = StringTable.bas(1556884197);
      this.NotesPage.BackColor = System.Drawing.SystemColors.Control;
      this.NotesPage.Controls.Add(this.groupBox2);
      this.NotesPage.Controls.Add(this.label2);
      this.NotesPage.Location = new System.Drawing.Point(4, 26);
      this.NotesPage.Name = "NotesPage";
      this.NotesPage.Padding = new System.Windows.Forms.Padding(3);
      this.NotesPage.Size = new System.Drawing.Size(634, 215);
      this.NotesPage.TabIndex = 1;
      this.NotesPage.Text = StringTable.bas(1556884291);
      this.groupBox2.Controls.Add(this.Textbox_Toolbar);
      this.groupBox2.Controls.Add(this.Tournament_Notes_Textbox);
      this.groupBox2.Location = new System.Drawing.Point(4, 0);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(500, 210);
      this.groupBox2.TabIndex = 165;
      this.groupBox2.TabStop = false;
      this.Textbox_Toolbar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Textbox_Toolbar.BackgroundImage")));
      this.Textbox_Toolbar.Controls.Add(this.Redo_Button);
      this.Textbox_Toolbar.Controls.Add(this.Undo_Button);
      this.Textbox_Toolbar.Controls.Add(this.Save_As_Button);
      this.Textbox_Toolbar.Controls.Add(this.Copy_Button);
      this.Textbox_Toolbar.Controls.Add(this.Cut_Button);
      this.Textbox_Toolbar.Controls.Add(this.Save_Notes_Button);
      this.Textbox_Toolbar.Location = new System.Drawing.Point(4, 12);
      this.Textbox_Toolbar.Name = "Textbox_Toolbar";
      this.Textbox_Toolbar.Size = new System.Drawing.Size(490, 26);
      this.Textbox_Toolbar.TabIndex = 147;
      this.Redo_Button.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Redo_Button.BackgroundImage")));
      this.Redo_Button.FlatAppearance.BorderSize = 0;
      this.Redo_Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.Redo_Button.Location = new System.Drawing.Point(138, 0);
      this.Redo_Button.Name = "Redo_Button";
      this.Redo_Button.Size = new System.Drawing.Size(26, 26);
      this.Redo_Button.TabIndex = 5;
      this.Redo_Button.TabStop = false;
      this.Main_ToolTip.SetToolTip(this.Redo_Button, StringTable.bas(1556883692));
      this.Redo_Button.UseVisualStyleBackColor = true;
      this.Undo_Button.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Undo_Button.BackgroundImage")));
      this.Undo_Button.FlatAppearance.BorderSize = 0;
      this.Undo_Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.Undo_Button.Location = new System.Drawing.Point(112, 0);
      this.Undo_Button.Name = "Undo_Button";
      this.Undo_Button.Size = new System.Drawing.Size(26, 26);
      this.Undo_Button.TabIndex = 4;
      this.Undo_Button.TabStop = false;
      this.Main_ToolTip.SetToolTip(this.Undo_Button, StringTable.bas(1556883643));
      this.Undo_Button.UseVisualStyleBackColor = true;
      this.Save_As_Button.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Save_As_Button.BackgroundImage")));
      this.Save_As_Button.FlatAppearance.BorderSize = 0;
      this.Save_As_Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.Save_As_Button.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.bas(1556883593))));
      this.Save_As_Button.Location = new System.Drawing.Point(86, 0);
      this.Save_As_Button.Name = "Save_As_Button";
      this.Save_As_Button.Size = new System.Drawing.Size(26, 26);
      this.Save_As_Button.TabIndex = 3;
      this.Save_As_Button.TabStop = false;
      this.Main_ToolTip.SetToolTip(this.Save_As_Button, StringTable.bas(1556883552));
      this.Save_As_Button.UseVisualStyleBackColor = true;
      this.Copy_Button.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Copy_Button.BackgroundImage")));
      this.Copy_Button.FlatAppearance.BorderSize = 0;
      this.Copy_Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.Copy_Button.Image = ((System.Drawing.Image)(resources.GetObject("Copy_Button.Image")));
      this.Copy_Button.Location = new System.Drawing.Point(60, 0);
      this.Copy_Button.Name = "Copy_Button";
      this.Copy_Button.Size = new System.Drawing.Size(26, 26);
      this.Copy_Button.TabIndex = 2;
      this.Copy_Button.TabStop = false;
      this.Main_ToolTip.SetToolTip(this.Copy_Button, StringTable.bas(1556883494));
      this.Copy_Button.UseVisualStyleBackColor = true;
      this.Cut_Button.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Cut_Button.BackgroundImage")));
      this.Cut_Button.FlatAppearance.BorderSize = 0;
      this.Cut_Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.Cut_Button.Location = new System.Drawing.Point(34, 0);
      this.Cut_Button.Name = "Cut_Button";
      this.Cut_Button.Size = new System.Drawing.Size(26, 26);
      this.Cut_Button.TabIndex = 1;
      this.Cut_Button.TabStop = false;
      this.Main_ToolTip.SetToolTip(this.Cut_Button, StringTable.bas(1556883954));
      this.Cut_Button.UseVisualStyleBackColor = true;
      this.Save_Notes_Button.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Save_Notes_Button.BackgroundImage")));
      this.Save_Notes_Button.FlatAppearance.BorderSize = 0;
      this.Save_Notes_Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.Save_Notes_Button.Location = new System.Drawing.Point(8, 0);
      this.Save_Notes_Button.Name = "Save_Notes_Button";
      this.Save_Notes_Button.Size = new System.Drawing.Size(26, 26);
      this.Save_Notes_Button.TabIndex = 0;
      this.Save_Notes_Button.TabStop = false;
      this.Main_ToolTip.SetToolTip(this.Save_Notes_Button, StringTable.bas(1556883904));
      this.Save_Notes_Button.UseVisualStyleBackColor = true;
      this.Icons_Image_List.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("Icons_Image_List.ImageStream")));
      this.Icons_Image_List.TransparentColor = System.Drawing.Color.Transparent;
      this.Icons_Image_List.Images.SetKeyName(0, "");
      this.Icons_Image_List.Images.SetKeyName(1, "");
      this.Icons_Image_List.Images.SetKeyName(2, "");
      this.Icons_Image_List.Images.SetKeyName(3, "");
      this.Icons_Image_List.Images.SetKeyName(4, "");
      this.Icons_Image_List.Images.SetKeyName(5, "");
      this.Icons_Image_List.Images.SetKeyName(6, "");
      this.Icons_Image_List.Images.SetKeyName(7, "");
      this.Icons_Image_List.Images.SetKeyName(8, "");
      this.Icons_Image_List.Images.SetKeyName(9, "");
      this.Icons_Image_List.Images.SetKeyName(10, "");
      this.Icons_Image_List.Images.SetKeyName(11, "");
      this.Icons_Image_List.Images.SetKeyName(12, "");
      this.Icons_Image_List.Images.SetKeyName(13, "");
      this.Icons_Image_List.Images.SetKeyName(14, "");
      this.Icons_Image_List.Images.SetKeyName(15, "");
      this.Icons_Image_List.Images.SetKeyName(16, "");
      this.Icons_Image_List.Images.SetKeyName(17, "");
      this.Icons_Image_List.Images.SetKeyName(18, "");
      this.Icons_Image_List.Images.SetKeyName(19, "");
      this.Icons_Image_List.Images.SetKeyName(20, "");
      this.Icons_Image_List.Images.SetKeyName(21, "");
      this.Icons_Image_List.Images.SetKeyName(22, "");
      this.Icons_Image_List.Images.SetKeyName(23, "");
      this.Icons_Image_List.Images.SetKeyName(24, "");
      this.Icons_Image_List.Images.SetKeyName(25, "");
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Control;
      this.ClientSize = new System.Drawing.Size(517, 288);
      this.Controls.Add(this.Main_TabControl);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.btnCancel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "UserGameForm";
      this.Text = "Add Gui Sng Tournament";
      this.groupBox1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.GameIcon)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ColourBar)).EndInit();
      this.panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ReBuy_Textbox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.Commission_Textbox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.BuyIn_Textbox)).EndInit();
      this.Main_TabControl.ResumeLayout(false);
      this.BuyInPage.ResumeLayout(false);
      this.NotesPage.ResumeLayout(false);
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.Textbox_Toolbar.ResumeLayout(false);
      this.ResumeLayout(false);
   }
   #endregion

   #region public bool IsCancelled()
   /// <summary>
   /// Returns true only after Cancel or Escape went through btnCancel_Click; OK and a closing save
   /// leave it false.
   /// </summary>
   public bool IsCancelled()
   {
      return Updated;
   }
   #endregion

   #region public int GetStartTab()
   /// <summary>
   /// Returns the tab index last set by SetStartTab, 0 by default.
   /// </summary>
   public int GetStartTab()
   {
      return _StartTab;
   }

   /// <summary>
   /// Call before ShowEditor; the value only takes effect there, when it selects the opening tab.
   /// </summary>
   public void SetStartTab(int NormalRT)
   {
      _StartTab = NormalRT;
   }

   #endregion 

   #region public string GetResultMessage()
   /// <summary>
   /// Returns the message built by the last successful ModuleUpdate, or an empty string.
   /// </summary>
   public string GetResultMessage()
   {
      return _ReturnMessage;
   }

   #endregion

   #region public void ShowEditor(int intNormalRT)
   /// <summary>
   /// Opens the dialog modally and returns once it closes; intNormalRT 0 adds a record, a positive
   /// value loads that record for editing, and a negative value loads nothing.
   /// </summary>
   public void ShowEditor(int intNormalRT)
   {
      Cursor = Cursors.WaitCursor;
      // Set before any control is filled so that every SelectedIndexChanged and ValueChanged
      // raised during loading is ignored.
      Ctrl_Creating = true;
      // Event handlers are attached here rather than in the constructor, so each call to
      // ShowEditor attaches them again.
      UIConfiguration();

      // With no venues the form closes before ShowDialog is reached, and the caller gets control
      // back at once.
      if (VenueServices.GetCount() == 0)
      {
         DialogFunctions.ShowInfoMsg(this, "Please enter at least one venue before coming here!");
         Close();
         return;
      }

      BuyIn_Textbox.BackColor	= ColorFunctions.Form_Control_BackColor_Mandatory;
      Commission_Textbox.BackColor	= ColorFunctions.Form_Control_BackColor_Mandatory;
      ReBuy_Textbox.BackColor = ColorFunctions.Form_Control_BackColor_Mandatory;

      // Add mode: starts from an empty record and preloads the combos and amounts from the last
      // saved entry.
      if (intNormalRT == 0)
      {
         Text = "Add Gui Sng Tournament";
         _UserGameDetails = new UserGame();
         _UserGameDetails.Type = _GameType;

         Venues colVenues = VenueServices.ReadAll();
         Games colGames = GameServices.ReadAll(_GameType);
         ComboFunctions.LoadGames(Game_Combo, colGames, AppSettings.Last_Trans_GameId);
         ComboFunctions.LoadVenues(Venue_Combo, colVenues, AppSettings.Last_Trans_VenueId, false);

         Game_Label.Visible = false;
         Venue_Label.Visible = false;
         
         // SelectedValue is null when the game list is empty, so 0 is used and the icon lookup is
         // skipped.
         int i = (Game_Combo.SelectedValue == null) ? 0 : (int)Game_Combo.SelectedValue;
         if (i > 0)
            _UserGameDetails.IconId = GameServices.ReadIconId(i);

         UpdateIcon();

         BuyIn_Textbox.DecimalPlaces = 2;
         BuyIn_Textbox.Minimum = 0;
         BuyIn_Textbox.Maximum = 1000000;
         // Value is set after Minimum and Maximum so a remembered amount is checked against the
         // final range.
         BuyIn_Textbox.Value = (decimal)AppSettings.Last_SitNGo_BuyIn_Amount;
         BuyIn_Textbox.Increment = (decimal)AppSettings.App_Spin_Dollar_Increment;

         Commission_Textbox.DecimalPlaces = 2;
         Commission_Textbox.Minimum = 0;
         Commission_Textbox.Maximum = 1000000;
         Commission_Textbox.Value = (decimal)AppSettings.Last_SitNGo_Commission_Amount;
         Commission_Textbox.Increment = (decimal)AppSettings.App_Spin_Dollar_Increment;

         ReBuy_Textbox.DecimalPlaces = 2;
         ReBuy_Textbox.Minimum = 0;
         ReBuy_Textbox.Maximum = 1000000;
         ReBuy_Textbox.Value = (decimal)AppSettings.Last_SitNGo_ReBuy_Amount;
         ReBuy_Textbox.Increment = (decimal)AppSettings.App_Spin_Dollar_Increment;
      }

      // Edit mode: game and venue are fixed, so labels in the combos' positions replace them.
      if (intNormalRT > 0)
      {
         _UserGameDetails = UserGameServices.Read(intNormalRT);
         UpdateIcon();

         Game_Combo.Visible = false;
         Game_Combo.Enabled = false;
         Game_Label.Left = 170;
         Game_Label.Top = 42;
         Game_Label.Text = _UserGameDetails.Game.Name;

         Venue_Combo.Visible = false;
         Venue_Combo.Enabled = false;
         Venue_Label.Left = 170;
         Venue_Label.Top = 68;
         Venue_Label.Text = _UserGameDetails.Venue.Name;

         label1.Text = _UserGameDetails.Name;
         Text = "Edit Gui Sng Tournament - " + _UserGameDetails.Name;

         BuyIn_Textbox.DecimalPlaces = 2;
         BuyIn_Textbox.Minimum = 0;
         BuyIn_Textbox.Maximum = 1000000;
         BuyIn_Textbox.Value = (decimal)_UserGameDetails.Torn_BuyIn;
         BuyIn_Textbox.Increment = (decimal)AppSettings.App_Spin_Dollar_Increment;

         Commission_Textbox.DecimalPlaces = 2;
         Commission_Textbox.Minimum = 0;
         Commission_Textbox.Maximum = 1000000;
         Commission_Textbox.Value = (decimal)_UserGameDetails.Torn_BuyInCommission;
         Commission_Textbox.Increment = (decimal)AppSettings.App_Spin_Dollar_Increment;

         ReBuy_Textbox.DecimalPlaces = 2;
         ReBuy_Textbox.Minimum = 0;
         ReBuy_Textbox.Maximum = 1000000;
         ReBuy_Textbox.Value = (decimal)_UserGameDetails.Torn_RebuyAmount;
         ReBuy_Textbox.Increment = (decimal)AppSettings.App_Spin_Dollar_Increment;
    
         // Notes are assigned only when present, leaving the box empty for records without notes.
         if (_UserGameDetails.Notes.Length > 0)
            Tournament_Notes_Textbox.Rtf = _UserGameDetails.Notes;
      }
      // Builds the name from the loaded amounts; Ctrl_Creating is still true here, so no change is
      // flagged.
      CreateTournamentName();
      Main_TabControl.SelectedIndex = _StartTab;
      // From here on user edits count as changes; ModuleOK is reset so loading alone never
      // triggers the save prompt.
      Ctrl_Creating = false;
      Updated = false;
      ModuleOK = false;

      Cursor = Cursors.Default;
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MinimizeBox = false;
      this.MaximizeBox = false;
      this.StartPosition = FormStartPosition.CenterParent;
      // Blocks until the form closes; CenterParent here replaces the CenterScreen set in
      // UIConfiguration.
      this.ShowDialog();
   }
   #endregion

   #region private void debugLog(string LogText)
   /// <summary>
   /// Writes only in debug mode, to the file named in AppSettings.
   /// </summary>
   private void debugLog(string LogText)
   {
      if (AppSettings.Application_DebugMode == true)
         FileFunctions.WriteText( AppSettings.Application_DebugFileName, LogText);
      return;
   }
   #endregion

   #region private void CreateTournamentName() 
   /// <summary>
   /// The name comes from the game, the buy-in and the rebuy amount; for example game text "X" with
   /// amounts the helper turns into 20 and 10 gives "X - $20 Gui Sng Plus Re Buy 10".
   /// </summary>
   private void CreateTournamentName() 
   {
      int 
         Amount = StringFunctions.GetInteger(BuyIn_Textbox.Value),
         ReBuyAmount = StringFunctions.GetInteger(ReBuy_Textbox.Value);

      // A new record takes the game from the combo text, a stored record takes the game's
      // ShortName.
      if (_UserGameDetails.Id == 0)
      {
         label1.Text = Game_Combo.Text + " - $" + Amount.ToString() + " Gui Sng Plus Re Buy " + ReBuyAmount.ToString();
      }

      if (_UserGameDetails.Id > 0)
      {
         label1.Text = _UserGameDetails.Game.ShortName + " - $" + Amount.ToString() + " Gui Sng Plus Re Buy " + ReBuyAmount.ToString();
      }
   }
   #endregion

   #region private void UIConfiguration()
   /// <summary>
   /// Wires keyboard, closing and activation handlers, plus change and focus handlers for every
   /// editable control.
   /// </summary>
   private void UIConfiguration()
   {
      this.KeyDown += new KeyEventHandler( this.Form_KeyDown );
      this.Closing += new CancelEventHandler( this.Form_Closing );
      this.Activated += new EventHandler(this.Form_Activated);

      btnCancel.DialogResult = DialogResult.Cancel;
      Main_TabControl.Click += new EventHandler(this.Main_TabControl_Click );

      // KeyPreview lets Form_KeyDown see F1 and Escape before the focused control does.
      this.KeyPreview = true;
      CancelButton = btnCancel;								//Sets cancel button to this button [Cancel]
      StartPosition = FormStartPosition.CenterScreen;		//Sets start position of form at center of screen at run time

      // Changing the game also refreshes the icon and the generated name.
      Game_Combo.SelectedIndexChanged += new EventHandler(this.ModuleChanged_SelectedIndexChanged);
      Game_Combo.Leave += new EventHandler(this.ProcessComboGame);
      Game_Combo.Enter += new EventHandler(this.Form_Combo_EnterSelect);

      Venue_Combo.SelectedIndexChanged += new EventHandler(this.Venue_Combo_SelectedIndexChanged);
      Venue_Combo.Leave += new EventHandler(this.ProcessComboGame);
      Venue_Combo.Enter += new EventHandler(this.Form_Combo_EnterSelect);

      Tournament_Notes_Textbox.TextChanged += new EventHandler(this.Tournament_Notes_Textbox_TextChanged);

      BuyIn_Textbox.Enter += new EventHandler(this.Form_Control_EnterSelect);
      BuyIn_Textbox.Leave += new EventHandler(this.Form_Control_Leave);
      BuyIn_Textbox.MouseUp += new MouseEventHandler(this.BuyIn_Textbox_MouseUp);
      BuyIn_Textbox.ValueChanged += new EventHandler(this.BuyIn_Textbox_ValueChanged);

      Commission_Textbox.Enter += new EventHandler(this.Form_Control_EnterSelect);
      Commission_Textbox.Leave += new EventHandler(this.Form_Control_Leave);
      Commission_Textbox.MouseUp += new MouseEventHandler(this.Commission_Textbox_MouseUp);
      Commission_Textbox.ValueChanged += new EventHandler(this.Commission_Textbox_ValueChanged);

      ReBuy_Textbox.Enter += new EventHandler(this.Form_Control_EnterSelect);
      ReBuy_Textbox.Leave += new EventHandler(this.Form_Control_Leave);
      // ReBuy uses the shared mouse-up handler, which only flags a change.
      ReBuy_Textbox.MouseUp += new MouseEventHandler(this.Form_Control_MouseUp);
      ReBuy_Textbox.ValueChanged += new EventHandler(this.ReBuy_Textbox_ValueChanged);

      Save_As_Button.Click += new EventHandler(this.Toolbar_Click);
      Save_Notes_Button.Click += new EventHandler(this.Toolbar_Click);
      Cut_Button.Click += new EventHandler(this.Toolbar_Click);
      Copy_Button.Click += new EventHandler(this.Toolbar_Click);
      Undo_Button.Click += new EventHandler(this.Toolbar_Click);
      Redo_Button.Click += new EventHandler(this.Toolbar_Click);
   }
   #endregion

   #region private void Form_Control_EnterSelect(object sender, System.EventArgs e)
   /// <summary>
   /// Only wired to the three numeric spinners, since the cast expects a NumericUpDown.
   /// </summary>
   private void Form_Control_EnterSelect(object sender, System.EventArgs e)
   {  
      mitaVio.WinFormFunctions.SetControlEnter((NumericUpDown) sender);
   }
   #endregion

   #region private void Form_Combo_EnterSelect(object sender, System.EventArgs e) 
   private void Form_Combo_EnterSelect(object sender, System.EventArgs e) 
   {  
      WinFormFunctions.SetControlEnter((System.Windows.Forms.ComboBox) sender);
   }
   #endregion

   #region private void Form_Control_Leave(object sender, System.EventArgs e)
   /// <summary>
   /// Pairs with Form_Control_EnterSelect, handing the spinner to the leave helper.
   /// </summary>
   private void Form_Control_Leave(object sender, System.EventArgs e) 
   {
      NumericUpDown TempCtrl = (NumericUpDown) sender;
      mitaVio.WinFormFunctions.SetControlLeave(TempCtrl);
   }
   #endregion

   #region private void ProcessComboGame(object sender, System.EventArgs e) 
   /// <summary>
   /// Shared leave handler for both combos.
   /// </summary>
   private void ProcessComboGame(object sender, System.EventArgs e) 
   {  
      mitaVio.WinFormFunctions.SetControlLeave((System.Windows.Forms.ComboBox) sender);
   }
   #endregion 

   #region private void Toolbar_Click(object sender, EventArgs e)
   /// <summary>
   /// Each note button acts on Tournament_Notes_Textbox through the helper matched by its Name; a
   /// Name not listed does nothing.
   /// </summary>
   private void Toolbar_Click(object sender, EventArgs e)
   {
      Button Button_Pressed = (Button) sender; 
      switch( Button_Pressed.Name )
      {
         case "Undo_Button":
            ClipboardFunctions.TextUndo(Tournament_Notes_Textbox);
            break;

         case "Redo_Button":
            ClipboardFunctions.TextRedo(Tournament_Notes_Textbox);
            break;

         case "Copy_Button":
            ClipboardFunctions.TextCopy(Tournament_Notes_Textbox);
            break;

         case "Cut_Button":
            ClipboardFunctions.TextCut(Tournament_Notes_Textbox);
            break;

         // This button pastes into the notes.
         case "Save_As_Button":
            ClipboardFunctions.TextPaste(Tournament_Notes_Textbox);
            break;

         // This button opens the font helper for the notes.
         case "Save_Notes_Button":
            FontFunctions.TextSetFont(Tournament_Notes_Textbox);
            break;
      }
   }
   #endregion

   #region private void Form_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) 
   private void Form_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) 
   {
      if( e.KeyCode == Keys.F1 )
         ShellFunctions.OpenHelpManual();

      // Escape goes through btnCancel_Click so IsCancelled reports a cancel just as the button
      // does.
      if (e.KeyCode == Keys.Escape)
         btnCancel_Click(null, EventArgs.Empty);
   }
   #endregion

   #region private void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e) 
   /// <summary>
   /// Without pending edits the form just closes; otherwise Yes saves and stays open if saving
   /// fails, No closes without saving, and Cancel keeps the form open.
   /// </summary>
   private void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e) 
   {

      DialogResult drSaveChanges = DialogResult.Cancel;

      if (ModuleOK == true)
      {
         drSaveChanges  = DialogFunctions.ShowYesNoCancelMsg(this, "Save Changes made ?");
         if (drSaveChanges == DialogResult.Yes)
         { 
            bool Updated = ModuleUpdate(); 
            if( Updated == false ) 
            {
               // ModuleUpdate already reported the error, so the form stays open with the edits
               // still marked unsaved.
               e.Cancel = true;
               ModuleOK = true;
            }
            else 
            {
               e.Cancel = false;
               ModuleOK = false;
            }
         }
         else
            if (drSaveChanges == DialogResult.Cancel) { e.Cancel = true; }
      }
      else 
         ModuleOK = false;
   }
   #endregion

   #region private void Form_Activated(object sender, System.EventArgs e) 
   /// <summary>
   /// Reuses the tab click logic to focus the first control of the current tab when the form
   /// becomes active.
   /// </summary>
   private void Form_Activated(object sender, System.EventArgs e) 
   {
      Main_TabControl_Click(null, EventArgs.Empty);
   }
   #endregion

   #region private void Main_TabControl_Click(object sender, EventArgs e)
   /// <summary>
   /// Tab 0 focuses the game list and tab 1 the notes; other indexes change nothing.
   /// </summary>
   private void Main_TabControl_Click(object sender, EventArgs e)
   {
      switch( Main_TabControl.SelectedIndex  )
      {
         case 0: 
            Game_Combo.Focus();
            break;

         case 1: 
            Tournament_Notes_Textbox.Focus();
            break;
      }
   }
   #endregion

   #region private void Venue_Combo_SelectedIndexChanged(object sender, System.EventArgs e) 
   /// <summary>
   /// The venue does not appear in the name, but the change is still flagged and the name rebuilt.
   /// </summary>
   private void Venue_Combo_SelectedIndexChanged(object sender, System.EventArgs e) 
   {
      if (Ctrl_Creating == false)
      {
         ModuleOK = true;
         CreateTournamentName();
      }
   }
   #endregion

   #region private void Tournament_Notes_Textbox_TextChanged(object sender, System.EventArgs e) 
   private void Tournament_Notes_Textbox_TextChanged(object sender, System.EventArgs e)      
   {
      if (Ctrl_Creating == false)
      {
         ModuleOK = true;
      }
   }
   #endregion

   #region private void ModuleChanged_SelectedIndexChanged(object sender, System.EventArgs e) 
   /// <summary>
   /// Reads the new game's icon id and refreshes the icon; a failure in that lookup is only logged,
   /// and the name is still rebuilt.
   /// </summary>
   private void ModuleChanged_SelectedIndexChanged(object sender, System.EventArgs e) 
   {
      if (Ctrl_Creating == false)
      {
         ModuleOK = true;

         int intGameId = (int)Game_Combo.SelectedValue;

         try 
         {
            _UserGameDetails.IconId = GameServices.ReadIconId(intGameId);
            UpdateIcon();
         } 
      
         catch (Exception ex) 
         { 
            debugLog( "Error in ModuleChanged_SelectedIndexChanged(..)" + ex.Message ); 
         }
         CreateTournamentName();
      }
   }

   #endregion

   #region private void BuyIn_Textbox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) 
   /// <summary>
   /// Mouse clicks on the spinner arrows flag a change even when the value ends up the same.
   /// </summary>
   private void BuyIn_Textbox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) 
   {
      if (Ctrl_Creating == false)
      {
         ModuleOK = true;
      }
   }
   #endregion

   #region private void BuyIn_Textbox_ValueChanged(object sender, System.EventArgs e) 
   private void BuyIn_Textbox_ValueChanged(object sender, System.EventArgs e) 
   {
      if (Ctrl_Creating == false)
      {
         ModuleOK = true;
         CreateTournamentName();
      }
   }
   #endregion

   #region private void Commission_Textbox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) 
   private void Commission_Textbox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) 
   {
      if (Ctrl_Creating == false)
      {
         ModuleOK = true;
      }
   }
   #endregion

   #region private void Commission_Textbox_ValueChanged(object sender, System.EventArgs e) 
   private void Commission_Textbox_ValueChanged(object sender, System.EventArgs e) 
   {
      if (Ctrl_Creating == false)
      {
         ModuleOK = true;
         CreateTournamentName();
      }
   }
   #endregion

   #region private void Form_Control_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
   private void Form_Control_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
   {
      if (Ctrl_Creating == false)
      {
         ModuleOK = true;
      }
   }
   #endregion

   #region private void ReBuy_Textbox_ValueChanged(object sender, System.EventArgs e)
   private void ReBuy_Textbox_ValueChanged(object sender, System.EventArgs e)
   {
      if (Ctrl_Creating == false)
      {
         ModuleOK = true;
         CreateTournamentName();
      }
   }
   #endregion

   #region private void btnCancel_Click(object sender, System.EventArgs e) 
   /// <summary>
   /// Sets the cancel marker first; Close then raises Form_Closing, which may still offer to save
   /// pending edits.
   /// </summary>
   private void btnCancel_Click(object sender, System.EventArgs e) 
   {  Updated = true; 
      Close();    
   }
   #endregion

   #region private void btnOK_Click(object sender, System.EventArgs e) 
   /// <summary>
   /// The form closes only after a successful save; on failure it stays open for correction.
   /// </summary>
   private void btnOK_Click(object sender, System.EventArgs e) 
   {   if( ModuleUpdate() == true ) 
      {   Close(); 
      }
   }
   #endregion

   #region private void UpdateIcon()
   /// <summary>
   /// Ids from 1 up to CONST_MAX_ICON_ID show the icon; 0 or any larger id hides it.
   /// </summary>
   private void UpdateIcon()
   {
      if ((_UserGameDetails.IconId > 0) && (_UserGameDetails.IconId <= AppSettings.CONST_MAX_ICON_ID))
      {
         GameIcon.Visible = true;
         GameIcon.BackgroundImage = Icons_Image_List.Images[_UserGameDetails.IconId];
      }
      else
      {
         GameIcon.Visible = false;
      }
   }
   #endregion

   #region private bool ModuleUpdate() 
   /// <summary>
   /// Returns false and leaves the form open when validation fails, no game is chosen for a new
   /// record, or the save throws.
   /// </summary>
   private bool ModuleUpdate() 
   {
      bool Creating = false;

      if (!ValidateAmounts())
      { 
         return false;
      }

      // Only new records need a game from the combo; a stored record keeps its game.
      if (_UserGameDetails.Id == 0 && Game_Combo.SelectedValue == null)
      {
         DialogFunctions.ShowWarningMsg(this, "Game needs to be selected!");
         Main_TabControl.SelectedIndex = 0;
         return false;
      }

      Cursor = Cursors.WaitCursor;

      // Venue and game are taken from the combos only for a new record, so editing never changes
      // them.
      if (_UserGameDetails.Id == 0)
      { 
         Creating = true;
         _UserGameDetails.CreatedDate = DateTime.Now;
         _UserGameDetails.ActiveFlag = false;
         _UserGameDetails.Venue = new Venue();
         _UserGameDetails.Venue.Id = (int)Venue_Combo.SelectedValue;
         _UserGameDetails.Game = new Game();
         _UserGameDetails.Game.Id = (int)Game_Combo.SelectedValue;
      }

      // Saves the generated text from label1 as the name, so the name follows the last
      // CreateTournamentName call.
      _UserGameDetails.Name = label1.Text;
      _UserGameDetails.UpdatedDate = DateTime.Now;
      _UserGameDetails.Campaign = new Campaign();
      _UserGameDetails.Campaign.Id = AppSettings.App_CampaignCtx;
      _UserGameDetails.Campaign.BankRoll.Id = AppSettings.App_BankRollCtx;
      // A null Rtf is stored as an empty string so Notes is never null.
      if (Tournament_Notes_Textbox.Rtf == null)
         _UserGameDetails.Notes = string.Empty;
      else
         _UserGameDetails.Notes = Tournament_Notes_Textbox.Rtf;

      _UserGameDetails.Torn_BuyIn = (double)BuyIn_Textbox.Value;
      _UserGameDetails.Torn_BuyInCommission = (double)Commission_Textbox.Value;
      _UserGameDetails.Torn_RebuyAmount = (double)ReBuy_Textbox.Value;

      // The amounts are remembered for the next new record before the save is tried, so they stay
      // stored even if the save fails.
      AppSettings.Last_SitNGo_BuyIn_Amount = _UserGameDetails.Torn_BuyIn;
      AppSettings.Last_SitNGo_Commission_Amount = _UserGameDetails.Torn_BuyInCommission;
      AppSettings.Last_SitNGo_ReBuy_Amount = _UserGameDetails.Torn_RebuyAmount;

      try
      {
         // Create returns the new id, which turns later saves from this form into updates.
         if (_UserGameDetails.Id == 0)
            _UserGameDetails.Id = UserGameServices.Create(_UserGameDetails);
         else
          UserGameServices.UpdateDetails(_UserGameDetails);
      }

      catch (Exception Err)
      {
         debugLog( "Error in ModuleUpdate(..) " + Err.Message );
         Cursor = Cursors.Default;
         DialogFunctions.ShowWarningMsg(this, "Operation terminated - Error occurred. " + Err.Message);
         btnCancel.Focus();
         return false;
      }

      // Clearing ModuleOK stops Form_Closing from asking again when the form closes after the
      // save.
      ModuleOK = false;
      Updated = false;

      // The message wording differs for a created and an updated record, with the record name in
      // the middle.
      if( Creating )
         _ReturnMessage = StringTable.bas(1556892229) + _UserGameDetails.Name + StringTable.bas(1556884978);
      else
         _ReturnMessage = StringTable.bas(1556892199) + _UserGameDetails.Name + StringTable.bas(1556884978);

      // Publishes the saved record as the current and last used one for other parts of the
      // application.
      AppSettings.App_UserGameCtx = _UserGameDetails.Id;
      AppSettings.Last_DataEntry_Tournament_UserGameId = _UserGameDetails.Id;
      AppSettings.Last_GameType = _UserGameDetails.Type;

      Cursor = Cursors.Default;

      return true;
   }

   #endregion

   #region public bool ValidateAmounts()
   /// <summary>
   /// Buy-in and commission must both be above zero; the rebuy may be zero. On failure it shows the
   /// first tab and focuses the failing spinner.
   /// </summary>
   public bool ValidateAmounts()
   {
      if (BuyIn_Textbox.Value <= 0)
      {
         DialogFunctions.ShowWarningMsg(this, "Buy in amount needs to be entered!");
         Main_TabControl.SelectedIndex = 0;
         BuyIn_Textbox.Focus();
         return false;
      }

      if (Commission_Textbox.Value <= 0)
      {
         DialogFunctions.ShowWarningMsg(this, "Commission amount needs to be entered!");
         Main_TabControl.SelectedIndex = 0;
         Commission_Textbox.Focus();
         return false;
      }

      return true;
   }
   #endregion public bool ValidateAmounts()

   #region private void GameIcon_Click(object sender, System.EventArgs e)
   /// <summary>
   /// Opens the icon picker on the current icon; when ReturnIcon reports false the chosen icon is
   /// applied, shown and flagged as a change.
   /// </summary>
   private void GameIcon_Click(object sender, System.EventArgs e)
   {
      IconPickerForm IconSelectForm = new IconPickerForm();
      IconSelectForm.CurrentIcon(_UserGameDetails.IconId);
      IconSelectForm.AllIcons();
      if (IconSelectForm.ReturnIcon() == false)
      {
         _UserGameDetails.IconId = IconSelectForm.ChosenIcon();
         UpdateIcon();
         ModuleOK = true;
      }
      IconSelectForm = null;
   }
   #endregion
}
