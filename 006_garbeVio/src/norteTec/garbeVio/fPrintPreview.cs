/*
 * A modal print-preview window for a MyGridPrintDocument, with controls for printing, page setup,
 * zoom and the starting page. The caller sets the zoom, maximised, header and footer properties,
 * then calls Form_Display. That method attaches the document, wires the handlers, registers header
 * and footer text boxes, applies the zoom and blocks in ShowDialog. The zoom combo box accepts
 * either a percent or a named layout. Both forms are read by
 * PerformPrintPreviewPageColRowCalculation, which handles start-up, resizing and combo box
 * changes. The init_state flag stops the combo box handlers from recalculating while the form is
 * being set up.
 */
namespace garbeVio
{
    using mitaVio;
    using ralbeMex;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using Xceed.Editors;
    using Xceed.Grid;
    using Xceed.UI;

    public class fPrintPreview : Form
    {
        private IContainer components;
        private MyGridPrintDocument _gridPrintDocument;
        /// <summary>
        /// True only while Form_Display is setting up the form.
        /// </summary>
        private bool init_state;
        private bool maximised;
        /// <summary>
        /// A percent value such as 150. Zero or below is replaced with 80 when the form is
        /// displayed.
        /// </summary>
        private int printPreviewZoom;
        private PrintPreviewControl PrintPreviewControl;
        private System.Windows.Forms.PrintPreviewDialog PrintPreviewDialog;
        private ToolTip ToolTip;
        private WinButton btnClose;
        private WinButton btnPrint;
        private PrintPreviewDialog WindowsPrintPreviewDialog;
        private PageSetupDialog m_objPageSetupDlg;
        private PrintDialog m_objPrintDlg;
        private ToolBar ToolBar;
        private Label lblZoom;
        private WinButton btnZoomIn;
        private WinButton btnZoomOut;
        private WinButton btnPageSetup;
        private ComboBox cmbZoom;
        private Label lblPage;
        private NumericUpDown numPage;
        /// <summary>
        /// Empty means no footer or header is drawn. They only take effect if set before
        /// Form_Display.
        /// </summary>
        private string printFooter = string.Empty;
        private string printHeader = string.Empty;

        public fPrintPreview()
        {
            // Both keys are set before InitializeComponent, which creates the Xceed WinButton
            // controls.
            Xceed.Editors.Licenser.LicenseKey = AppSettings.Xceed_Editors_Licence;
            Xceed.Grid.Licenser.LicenseKey = AppSettings.Xceed_Grid_Licence;
            this.InitializeComponent();
        }

        public void Form_Display(MyGridPrintDocument gridPrintDocument)
        {
            // Suppresses the combo box handlers until setup has finished.
            this.init_state = true;
            base.Cursor = Cursors.WaitCursor;
            PrintableTextBox text2 = null;

            try
            {
                this.PrintPreviewControl.Document = gridPrintDocument;
                // Each call attaches a further set of handlers, so this method is meant to run
                // once per form.
                this.Init_Event_Handlers();
                this._gridPrintDocument = gridPrintDocument;
                this._gridPrintDocument.DefaultPageSettings.Landscape = true;
                RectangleF printableArea = this._gridPrintDocument.PageSettings.PrintableArea;
                if (this.printHeader.Length > 0)
                {
                    // The header sits 25 mm from the left and 5 mm from the top in 14 pt bold. The
                    // footer below sits at 280 mm in 10 pt. Both use millimetres because
                    // PrintableTextBox.Print sets that unit.
                    text2 = this.Create_Printable_TextBox(this.printHeader, 25f, 5f, 14f);
                    this._gridPrintDocument.PrintableElements.Add(text2.GetHashCode(), text2);
                }
                if (this.printFooter.Length > 0)
                {
                    text2 = this.Create_Printable_TextBox(this.printFooter, 25f, 280f, 10f);
                    this._gridPrintDocument.PrintableElements.Add(text2.GetHashCode(), text2);
                }

                // For example, a zoom level of 0 becomes 80. The combo box then shows "80%", and
                // the calculation parses that to a control zoom of 0.8, replacing the raw value
                // assigned just before it.
                if (this.printPreviewZoom <= 0)
                {
                    this.printPreviewZoom = 80;
                }
                this.PrintPreviewControl.Zoom = (double)this.printPreviewZoom;
                this.cmbZoom.Text = this.printPreviewZoom.ToString() + "%";
                this.PerformPrintPreviewPageColRowCalculation();
            }
            catch (Exception exception)
            {
                // On failure the form closes without being shown, and the exception does not reach
                // Print.
                base.Cursor = Cursors.Default;
                DialogFunctions.ShowWarningForm(this, "Unable to create a printer preview object:\n\n" + exception.Message, "Create Printer Preview Object");
                base.Close();
                return;
            }
            base.Cursor = Cursors.Default;
            this.init_state = false;
            if (this.maximised)
            {
                base.WindowState = FormWindowState.Maximized;
            }
            // Blocks until the user closes the window.
            base.ShowDialog();
        }
        private void Init_Event_Handlers()
        {
            this.cmbZoom.Validated += new EventHandler(this.cmbZoom_Validated); // add event handlers
            this.cmbZoom.SelectedIndexChanged += new EventHandler(this.cmbZoom_SelectedIndexChanged);
            this.numPage.ValueChanged += new EventHandler(this.numPage_ValueChanged);
            // Each time the window is activated, keyboard focus returns to the zoom box.
            base.Activated += new EventHandler(this.cmbZoom_Focus);
            base.Resize += new EventHandler(this.Form_Resized);
            base.KeyPreview = true;
            base.CancelButton = this.btnClose;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.btnPageSetup.Click += new EventHandler(this.btnPageSetup_Click);
            this.btnZoomOut.Click += new EventHandler(this.btnZoomOut_Click);
            this.btnZoomIn.Click += new EventHandler(this.btnZoomIn_Click);
        }
        private void cmbZoom_Focus(object sender, EventArgs e)
        {
            if (this.cmbZoom.CanFocus)
            {
                this.cmbZoom.Focus();
            }
        }

        private void Form_Resized(object sender, EventArgs e)
        {
            this.PerformPrintPreviewPageColRowCalculation();
        }

        private void cmbZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.init_state)
            {
                this.PerformPrintPreviewPageColRowCalculation();
            }
        }

        private void cmbZoom_Validated(object sender, EventArgs e)
        {
            if (!this.init_state)
            {
                this.PerformPrintPreviewPageColRowCalculation();
            }
        }

        private void numPage_ValueChanged(object sender, EventArgs e)
        {
            // numPage is 1-based and StartPage is 0-based, so the displayed page 1 is StartPage 0.
            this.PrintPreviewControl.StartPage = ((int)this.numPage.Value) - 1;
        }

        /// <summary>
        /// Calculates the page columns and page rows needed to show the correct ammount of printed pages.
        /// </summary>
        private void PerformPrintPreviewPageColRowCalculation()
        {
            // The "%" is stripped first so that "80%" parses as 80. Any text that still does not
            // parse as a number falls through to the named layouts below.
            string input = Regex.Replace(this.cmbZoom.Text, "%", string.Empty);
            double zoom;
            if (double.TryParse(input, out zoom))
            {
                zoom = zoom / 100.0;
                // Percent values are divided by 100 and held to at least 0.02. For example, "1%"
                // becomes 0.01 and is raised to 0.02. This path leaves the current Columns and
                // Rows as they are.
                if (zoom > 0.02)
                {
                    this.PrintPreviewControl.Zoom = zoom;
                }
                else
                {
                    this.PrintPreviewControl.Zoom = 0.02;
                }
            }
            else
            {
                switch (this.cmbZoom.Text)
                {
                    // Shows one page and scales it so its width fills the control. The division is
                    // skipped when the page width is zero, which keeps the previous zoom.
                    case "Auto":
                        this.PrintPreviewControl.Columns = 1;
                        this.PrintPreviewControl.Rows = 1;
                        if (this._gridPrintDocument.PageSettings.Bounds.Width > 0)
                        {
                            this.PrintPreviewControl.Zoom = ((double)this.PrintPreviewControl.Width) / ((double)this._gridPrintDocument.PageSettings.Bounds.Width);
                        }
                        break;

                    // Shows one page at the smaller of the width and height ratios, so the whole
                    // page fits inside the control.
                    case "Page Width":
                        this.PrintPreviewControl.Columns = 1;
                        this.PrintPreviewControl.Rows = 1;
                        this.PrintPreviewControl.Zoom = Math.Min((((double)this.PrintPreviewControl.Width) / ((double)this._gridPrintDocument.PageSettings.Bounds.Width)), (((double)this.PrintPreviewControl.Height) / ((double)this._gridPrintDocument.PageSettings.Bounds.Height)));
                        break;

                    case "100%":
                        this.PrintPreviewControl.Columns = 2;
                        this.PrintPreviewControl.Rows = 1;
                        this.PrintPreviewControl.Zoom = Math.Min((((double)this.PrintPreviewControl.Width) / ((double)this._gridPrintDocument.PageSettings.Bounds.Width)), (((double)this.PrintPreviewControl.Height) / ((double)this._gridPrintDocument.PageSettings.Bounds.Height))) * 0.5;
                        break;

                    // These named layouts set a grid of pages and fit it inside the control. Text
                    // that matches no case leaves the preview unchanged.
                    case "Whole page":
                        this.Set_Preview_Layout(1, 1);
                        break;

                    case "2 Pages":
                    case "Two pages":
                        this.Set_Preview_Layout(2, 1);
                        break;

                    case "Three pages":
                        this.Set_Preview_Layout(3, 1);
                        break;

                    case "4 Pages":
                    case "Four pages":
                        this.Set_Preview_Layout(2, 2);
                        break;

                    case "6 Pages":
                        this.Set_Preview_Layout(3, 2);
                        break;

                    case "8 Pages":
                        this.Set_Preview_Layout(4, 2);
                        break;

                    case "200%":
                        this.PrintPreviewControl.Columns = 2;
                        this.PrintPreviewControl.Rows = 2;
                        this.PrintPreviewControl.Zoom = Math.Min((((double)this.PrintPreviewControl.Width) / ((double)this._gridPrintDocument.PageSettings.Bounds.Width)), (((double)this.PrintPreviewControl.Height) / ((double)this._gridPrintDocument.PageSettings.Bounds.Height))) * 0.5;
                        break;
                }
            }
        }

        /// <summary>
        /// Picks the largest zoom at which columns × rows pages still fit. For example, a control
        /// of 800 × 600 showing two pages of 1100 × 850 across gives min(800/2200, 600/850) ≈
        /// 0.364.
        /// </summary>
        private void Set_Preview_Layout(int columns, int rows)
        {
            this.PrintPreviewControl.Columns = columns;
            this.PrintPreviewControl.Rows = rows;
            this.PrintPreviewControl.Zoom = Math.Min((((double)this.PrintPreviewControl.Width) / (columns * (double)this._gridPrintDocument.PageSettings.Bounds.Width)), (((double)this.PrintPreviewControl.Height) / (rows * (double)this._gridPrintDocument.PageSettings.Bounds.Height)));
        }

        /// <summary>
        /// Values of zero or below are ignored, and positive values are held to at least 0.02, the
        /// same floor as typed percents.
        /// </summary>
        private void Calculate_New_Zoom(double zoom)
        {
            if (zoom > 0.0)
            {
                if (zoom > 0.02)
                {
                    this.PrintPreviewControl.Zoom = zoom;
                }
                else
                {
                    this.PrintPreviewControl.Zoom = 0.02;
                }
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // The print dialog uses the document's own PrinterSettings, so the printer and page
            // range picked there apply to the print. A Win32Exception is ignored and the preview
            // stays open.
            try
            {
                this.m_objPrintDlg.Document = (MyGridPrintDocument)this._gridPrintDocument;
                this.m_objPrintDlg.PrinterSettings = this._gridPrintDocument.PrinterSettings;
                if (this.m_objPrintDlg.ShowDialog() == DialogResult.OK)
                {
                    // StandardPrintController prints without showing a progress dialog.
                    this.PrintPreviewControl.Document.PrintController = new StandardPrintController();
                    this.PrintPreviewControl.Document.Print();
                }
            }
            catch (Win32Exception)
            {
            }
        }

        private void btnPageSetup_Click(object sender, EventArgs e)
        {
            // The dialog edits the document's PageSettings object, which is written back only on
            // OK. The preview is redrawn either way so that it shows the current settings.
            this.m_objPageSetupDlg.PageSettings = this._gridPrintDocument.PageSettings;
            if (this.m_objPageSetupDlg.ShowDialog() == DialogResult.OK)
            {
                this._gridPrintDocument.PageSettings = this.m_objPageSetupDlg.PageSettings;
            }
            this.PrintPreviewControl.InvalidatePreview();
        }

        private void btnZoomIn_Click(object sender, EventArgs e)
        {
            // Each click multiplies the zoom by 1.2, rounded to 4 decimals. For example, 0.8
            // becomes 0.96 and the box shows "96%". Zoom out uses 0.8 instead, so 0.8 becomes
            // 0.64.
            this.Calculate_New_Zoom(Math.Round((double)(this.PrintPreviewControl.Zoom * 1.2), 4));
            this.cmbZoom.Text = (this.PrintPreviewControl.Zoom * 100.0).ToString() + "%";
        }

        private void btnZoomOut_Click(object sender, EventArgs e)
        {
            this.Calculate_New_Zoom(Math.Round((double)(this.PrintPreviewControl.Zoom * 0.8), 4));
            this.cmbZoom.Text = (this.PrintPreviewControl.Zoom * 100.0).ToString() + "%";
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private PrintableTextBox Create_Printable_TextBox(string printablevalue, float X, float Y, float fontSize)
        {
            Font font = base.Font;
            PrintableTextBox box = new PrintableTextBox();
            box.Text = printablevalue;
            // The text keeps the form's font family but is bold and uses the requested size in
            // points.
            box.TextFont = new Font(font.FontFamily.Name, fontSize, FontStyle.Bold);
            box.X = X;
            box.Y = Y;
            return box;
        }

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fPrintPreview));
            this.PrintPreviewControl = new System.Windows.Forms.PrintPreviewControl();
            this.PrintPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
            this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnClose = new Xceed.Editors.WinButton();
            this.btnPrint = new Xceed.Editors.WinButton();
            this.btnZoomIn = new Xceed.Editors.WinButton();
            this.btnZoomOut = new Xceed.Editors.WinButton();
            this.btnPageSetup = new Xceed.Editors.WinButton();
            this.cmbZoom = new System.Windows.Forms.ComboBox();
            this.numPage = new System.Windows.Forms.NumericUpDown();
            this.WindowsPrintPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
            this.m_objPageSetupDlg = new System.Windows.Forms.PageSetupDialog();
            this.m_objPrintDlg = new System.Windows.Forms.PrintDialog();
            this.ToolBar = new System.Windows.Forms.ToolBar();
            this.lblZoom = new System.Windows.Forms.Label();
            this.lblPage = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numPage)).BeginInit();
            this.SuspendLayout();

            this.PrintPreviewControl.AutoZoom = false;
            this.PrintPreviewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PrintPreviewControl.Location = new System.Drawing.Point(0, 32);
            this.PrintPreviewControl.Name = "PrintPreviewControl";
            this.PrintPreviewControl.Size = new System.Drawing.Size(492, 534);
            this.PrintPreviewControl.TabIndex = 109;
            this.PrintPreviewControl.Zoom = 0.30000001192092896D;

            this.PrintPreviewDialog.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.PrintPreviewDialog.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.PrintPreviewDialog.ClientSize = new System.Drawing.Size(400, 300);
            this.PrintPreviewDialog.Enabled = true;
            this.PrintPreviewDialog.Icon = ((System.Drawing.Icon)(resources.GetObject("PrintPreviewDialog.Icon")));
            this.PrintPreviewDialog.Name = "PrintPreviewDialog";
            this.PrintPreviewDialog.Visible = false;

            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnClose.BackgroundImage")));
            this.btnClose.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Image = ((System.Drawing.Image)(resources.GetObject("btnClose.Image")));
            this.btnClose.Location = new System.Drawing.Point(38, 2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(32, 30);
            this.btnClose.TabIndex = 1;
            this.ToolTip.SetToolTip(this.btnClose, "Close");
            this.btnClose.UIStyle = Xceed.UI.UIStyle.System;

            this.btnPrint.BackColor = System.Drawing.SystemColors.Control;
            this.btnPrint.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPrint.BackgroundImage")));
            this.btnPrint.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrint.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint.Image")));
            this.btnPrint.Location = new System.Drawing.Point(2, 2);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(32, 30);
            this.btnPrint.TabIndex = 0;
            this.ToolTip.SetToolTip(this.btnPrint, "Print");
            this.btnPrint.UIStyle = Xceed.UI.UIStyle.System;

            this.btnZoomIn.BackColor = System.Drawing.SystemColors.Control;
            this.btnZoomIn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnZoomIn.BackgroundImage")));
            this.btnZoomIn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnZoomIn.Location = new System.Drawing.Point(146, 2);
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Size = new System.Drawing.Size(42, 30);
            this.btnZoomIn.TabIndex = 4;
            this.btnZoomIn.Text = "+";
            this.ToolTip.SetToolTip(this.btnZoomIn, "+");
            this.btnZoomIn.UIStyle = Xceed.UI.UIStyle.System;

            this.btnZoomOut.BackColor = System.Drawing.SystemColors.Control;
            this.btnZoomOut.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnZoomOut.BackgroundImage")));
            this.btnZoomOut.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomOut.Image")));
            this.btnZoomOut.Location = new System.Drawing.Point(110, 2);
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new System.Drawing.Size(32, 30);
            this.btnZoomOut.TabIndex = 3;
            this.ToolTip.SetToolTip(this.btnZoomOut, "Zoom Out");
            this.btnZoomOut.UIStyle = Xceed.UI.UIStyle.System;

            this.btnPageSetup.BackColor = System.Drawing.SystemColors.Control;
            this.btnPageSetup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPageSetup.BackgroundImage")));
            this.btnPageSetup.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPageSetup.Image = ((System.Drawing.Image)(resources.GetObject("btnPageSetup.Image")));
            this.btnPageSetup.Location = new System.Drawing.Point(74, 2);
            this.btnPageSetup.Name = "btnPageSetup";
            this.btnPageSetup.Size = new System.Drawing.Size(32, 30);
            this.btnPageSetup.TabIndex = 2;
            this.ToolTip.SetToolTip(this.btnPageSetup, "Page Setup");
            this.btnPageSetup.UIStyle = Xceed.UI.UIStyle.System;

            this.cmbZoom.Items.AddRange(new object[] {
            "Auto",
            "Page Width",
            "100%",
            "200%",
            "Whole page",
            "2 Pages",
            "4 Pages",
            "6 Pages",
            "8 Pages",
            "Two pages",
            "Three pages",
            "Four pages"});
            this.cmbZoom.Location = new System.Drawing.Point(242, 5);
            this.cmbZoom.Name = "cmbZoom";
            this.cmbZoom.Size = new System.Drawing.Size(100, 21);
            this.cmbZoom.TabIndex = 5;
            this.cmbZoom.Text = "100%";
            this.ToolTip.SetToolTip(this.cmbZoom, "Zoom amount");
            this.numPage.Location = new System.Drawing.Point(388, 5);
            this.numPage.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numPage.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numPage.Name = "numPage";
            this.numPage.Size = new System.Drawing.Size(48, 20);
            this.numPage.TabIndex = 6;
            this.ToolTip.SetToolTip(this.numPage, "Page No");
            this.numPage.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});

            this.WindowsPrintPreviewDialog.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.WindowsPrintPreviewDialog.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.WindowsPrintPreviewDialog.ClientSize = new System.Drawing.Size(400, 300);
            this.WindowsPrintPreviewDialog.Enabled = true;
            this.WindowsPrintPreviewDialog.Icon = ((System.Drawing.Icon)(resources.GetObject("WindowsPrintPreviewDialog.Icon")));
            this.WindowsPrintPreviewDialog.Name = "WindowsPrintPreviewDialog";
            this.WindowsPrintPreviewDialog.Visible = false;

            this.m_objPageSetupDlg.ShowHelp = true;
            this.m_objPrintDlg.AllowSelection = true;
            this.m_objPrintDlg.AllowSomePages = true;
            this.m_objPrintDlg.ShowHelp = true;

            this.ToolBar.AutoSize = false;
            this.ToolBar.ButtonSize = new System.Drawing.Size(20, 20);
            this.ToolBar.Divider = false;
            this.ToolBar.DropDownArrows = true;
            this.ToolBar.Location = new System.Drawing.Point(0, 0);
            this.ToolBar.Name = "ToolBar";
            this.ToolBar.ShowToolTips = true;
            this.ToolBar.Size = new System.Drawing.Size(492, 32);
            this.ToolBar.TabIndex = 110;

            this.lblZoom.BackColor = System.Drawing.SystemColors.Control;
            this.lblZoom.Location = new System.Drawing.Point(198, 3);
            this.lblZoom.Name = "lblZoom";
            this.lblZoom.Size = new System.Drawing.Size(44, 24);
            this.lblZoom.TabIndex = 124;
            this.lblZoom.Text = "Zoom:";
            this.lblZoom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.lblPage.BackColor = System.Drawing.SystemColors.Control;
            this.lblPage.Location = new System.Drawing.Point(348, 3);
            this.lblPage.Name = "lblPage";
            this.lblPage.Size = new System.Drawing.Size(38, 24);
            this.lblPage.TabIndex = 117;
            this.lblPage.Text = "Page: ";
            this.lblPage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 566);
            this.Controls.Add(this.lblZoom);
            this.Controls.Add(this.btnZoomIn);
            this.Controls.Add(this.btnZoomOut);
            this.Controls.Add(this.btnPageSetup);
            this.Controls.Add(this.cmbZoom);
            this.Controls.Add(this.lblPage);
            this.Controls.Add(this.numPage);
            this.Controls.Add(this.PrintPreviewControl);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.ToolBar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("SPrintForm.Icon")));
            this.Name = "SPrintForm";
            this.Text = "Print Preview";
            ((System.ComponentModel.ISupportInitialize)(this.numPage)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        // Properties
        public int Form_Show_ZoomLevel
        {
            // The percent used by the next Form_Display. Changing it afterwards does not affect an
            // open preview.
            get
            {
                return this.printPreviewZoom;
            }
            set
            {
                this.printPreviewZoom = value;
            }
        }
        public bool Form_Show_Maximised
        {
            get
            {
                return this.maximised;
            }
            set
            {
                this.maximised = value;
            }
        }
        public string Form_Print_Header
        {
            get
            {
                return this.printHeader;
            }
            set
            {
                this.printHeader = value;
            }
        }
        public string Form_Print_Footer
        {
            get
            {
                return this.printFooter;
            }
            set
            {
                this.printFooter = value;
            }
        }
    }
}
