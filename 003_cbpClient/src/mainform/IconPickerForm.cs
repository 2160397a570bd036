/*
 * Declares the controls of an icon picker dialog: a grid of twenty-four picture boxes, a
 * selected-icon picture, a preview picture, a title and an image list, along with selection state.
 * The constructor installs the Xceed license before building the controls, and Dispose releases
 * the component container and then the form.
 */
using System.Windows.Forms;
using ralbeMex;
using Xceed.Editors;

public sealed partial class IconPickerForm : Form
{
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pibSelected;
        private System.Windows.Forms.GroupBox grbIcons;
        private System.Windows.Forms.PictureBox pibIcon1;
        private System.Windows.Forms.PictureBox pibIcon2;
        private System.Windows.Forms.PictureBox pibIcon3;
        private System.Windows.Forms.PictureBox pibIcon4;
        private System.Windows.Forms.PictureBox pibIcon5;
        private System.Windows.Forms.PictureBox pibIcon6;
        private System.Windows.Forms.PictureBox pibIcon7;
        private System.Windows.Forms.PictureBox pibIcon8;
        private System.Windows.Forms.PictureBox pibIcon9;
        private System.Windows.Forms.PictureBox pibIcon10;
        private System.Windows.Forms.PictureBox pibIcon11;
        private System.Windows.Forms.PictureBox pibIcon12;
        private System.Windows.Forms.PictureBox pibIcon13;
        private System.Windows.Forms.PictureBox pibIcon14;
        private System.Windows.Forms.PictureBox pibIcon15;
        private System.Windows.Forms.PictureBox pibIcon16;
        private System.Windows.Forms.PictureBox pibIcon17;
        private System.Windows.Forms.PictureBox pibIcon18;
        private System.Windows.Forms.PictureBox pibIcon19;
        private System.Windows.Forms.PictureBox pibIcon20;
        private System.Windows.Forms.PictureBox pibIcon21;
        private System.Windows.Forms.PictureBox pibIcon22;
        private System.Windows.Forms.PictureBox pibIcon23;
        private System.Windows.Forms.PictureBox pibIcon24;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.PictureBox pibPreview;
        private System.Windows.Forms.ImageList imlIcon;
        /// <summary>
        /// No initializers, so all three flags start false and _selectedIndex starts at zero until
        /// assigned.
        /// </summary>
        private bool _ExistSaving;
        private bool _LoadData;
        private bool _isClick;
        private int _selectedIndex;
        /// <summary>
        /// The only field here with an explicit non-default starting value.
        /// </summary>
        private int _iconLimit = 25;
        public IconPickerForm()
        {
            // The key is set before InitializeComponent builds the controls, matching the order
            // used by every dialog here.
            Licenser.LicenseKey = AppSettings.Xceed_Editors_Licence;
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose and only when a container exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base form then disposes its handle and children, whether or not a container was
            // present.
            base.Dispose(disposing);
        }
}
