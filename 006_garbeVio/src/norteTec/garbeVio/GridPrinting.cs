/*
 * Extends the Xceed grid print document so that extra printable items can be drawn on top of each
 * grid page, and supplies a helper that opens the grid in a preview window. MyGridPrintDocument
 * keeps its own PageSettings copy and hands it to every page. After the base class renders the
 * grid, it asks each IPrintable in PrintableElements to draw itself. PrintableTextBox is one such
 * item: it places a line of text at millimetre coordinates and swaps a page-number token into the
 * text. Print builds a new document for the grid and passes it to fPrintPreview, which then shows
 * the preview as a modal window.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Xceed.Grid;

namespace garbeVio
{
    public class MyGridPrintDocument : GridPrintDocument
    {
        private IContainer components;
        /// <summary>
        /// Extra items drawn on every page. Only the values are used when printing, so the keys
        /// serve just to tell the entries apart; adding an existing key makes Hashtable.Add throw.
        /// </summary>
        private Hashtable _PrintableElements;

        public MyGridPrintDocument (GridControl grid) : base(grid)
        {
            // The clone is the settings object that this class reads and the PageSettings property
            // replaces. Later changes to DefaultPageSettings do not reach it.
            _PrintDocPageSettings = (PageSettings)base.DefaultPageSettings.Clone();
            _PrintableElements = new Hashtable();
        }

        protected override void Dispose(bool disposing)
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

        #region Component Designer generated code

        /// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        // Properties
        public Hashtable PrintableElements
        {
            get { return _PrintableElements; }
        }

        public PageSettings PageSettings
        {
            get { return _PrintDocPageSettings; }
            set { _PrintDocPageSettings = value; }
        }

        // Methods
        protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
        {
            // Overwriting the page settings before the base call makes every page use the stored
            // settings, so a change from page setup also shows up in the preview and the printout.
            e.PageSettings = _PrintDocPageSettings;
            base.OnQueryPageSettings(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            // The grid is drawn first so the extra items land on top of it. If the base call
            // cancels the page, nothing extra is drawn.
            base.OnPrintPage(e);
            if (!e.Cancel)
            {
                // Hashtable enumeration order is not defined, so overlapping items may be drawn in
                // any order.
                foreach (DictionaryEntry _entrievTmp in _PrintableElements)
                {
                    ((IPrintable)_entrievTmp.Value).Print(this, e);
                }
            }
        }

        // Fields
        private PageSettings _PrintDocPageSettings;
    }

    public class Print
    {
        /// <summary>
        /// Replaced on every preview call; it keeps a reference to the most recently previewed
        /// document.
        /// </summary>
        private MyGridPrintDocument _printDocument;

        public Print()
        {
        }

        public void PrintPreview(GridControl grid)
        {
            // The preview form shows itself with ShowDialog, so this call blocks until the user
            // closes the window. Any exception raised while building the document or the form is
            // shown as a warning instead of being thrown.
            fPrintPreview _frmPrintPreview = new fPrintPreview();
            try
            {
                this._printDocument = new MyGridPrintDocument(grid);
                _frmPrintPreview.Form_Display(this._printDocument);
                _frmPrintPreview = null;
            }
            catch (Exception Exc)
            {
                // The two CR LF pairs leave a blank line between the heading and the exception
                // message.
                mitaVio.DialogFunctions.ShowWarningForm("Printing Error:" + (char)13 + (char)10 + (char)13 + (char)10 + Exc.Message, "Print Grid Error");
            }
            _frmPrintPreview = null;
        }

        public void PrintPreview(GridControl grid, int showZoomLevel, bool showMaximised)
        {
            // The same as the overload above, except the zoom percent and maximised state are set
            // on the form before it is displayed.
            fPrintPreview _frmPrintPreview = new fPrintPreview();
            try
            {
                this._printDocument = new MyGridPrintDocument(grid);
                _frmPrintPreview.Form_Show_Maximised = showMaximised;
                _frmPrintPreview.Form_Show_ZoomLevel = showZoomLevel;
                _frmPrintPreview.Form_Display(this._printDocument);
                _frmPrintPreview = null;
            }
            catch (Exception Exc)
            {
                mitaVio.DialogFunctions.ShowWarningForm("Printing Error:" + (char)13 + (char)10 + (char)13 + (char)10 + Exc.Message, "Print Grid Error");
            }
            _frmPrintPreview = null;
        }
    }

    public interface IPrintable
    {
        void Print(MyGridPrintDocument gridPrintDocument, PrintPageEventArgs e);

    }

    /// <summary>
    /// Draws one line of text at a fixed position on each page it is registered for.
    /// </summary>
    public class PrintableTextBox : IPrintable
    {
        // Fields
        private Font _TextFont = new Font("Verdana", 20f);
        private string _Text = "ixtetor";
        private Brush _DrawingBrush = Brushes.Black;
        /// <summary>
        /// X and Y are in millimetres, because Print switches the page unit before drawing.
        /// </summary>
        private float _X = 50f;
        private float _Y = 50f;

        // Properties
        public Font TextFont
        {
            get { return _TextFont; }
            set { _TextFont = value; }
        }

        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        public Brush DrawingBrush
        {
            get { return _DrawingBrush; }
            set { _DrawingBrush = value; }
        }

        public float X
        {
            get { return _X; }
            set { _X = value; }
        }

        public float Y
        {
            get { return _Y; }
            set { _Y = value; }
        }

        // Methods
        public string SubstituteSpecialCommands(int _pageNumber)
        {
            // An unescaped '{' that does not start a quantifier is read literally by the regex, so
            // this replaces each literal "{PageNum}". For example, "Page {PageNum}" on page 3
            // becomes "Page 3".
            return Regex.Replace(this._Text, "{PageNum}", Convert.ToString(_pageNumber));
        }

        void IPrintable.Print(MyGridPrintDocument gridPrintDocument, PrintPageEventArgs e)
        {
            // This changes the unit of the page's shared Graphics object, so any drawing after
            // this point on the same page also uses millimetres.
            e.Graphics.PageUnit = GraphicsUnit.Millimeter;
            e.Graphics.DrawString(this.SubstituteSpecialCommands(gridPrintDocument.CurrentPageNumber), this._TextFont, this._DrawingBrush, this._X, this._Y);
        }
    }
}
