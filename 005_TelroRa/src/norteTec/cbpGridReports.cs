/*
 * Builds read-only Xceed grids that lay out three reports: a bank roll summary, a transaction
 * ledger and a per-game summary. Each public report method follows the same order. It sets up a
 * new GridControl with string columns, reads data through the service classes (wrapping any
 * failure in an exception whose message starts with a fixed prefix), then adds fixed header rows
 * for an optional embedded image and a dated headline. It then adds data rows between BeginInit
 * and EndInit and finally sets column widths and positions. The private helpers create the header,
 * spacer, rule and data rows and share the static font sizes and row heights.
 */
using System;
using System.Text;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using garreBex;
using cbpApplication;
using mitaVio;
using ralbeMex;

using Xceed.Grid;
using Xceed.UI;

namespace norteTec
{
    /// <summary>
    /// Keeps no per-report state apart from the public static sizes below. Every report builds a
    /// fresh grid and fresh locals, so calls do not affect each other except through those shared
    /// settings.
    /// </summary>
    public static class GridReports
    {
        /// <summary>
        /// Point size passed to FormatCellString for every label, detail and total cell in all
        /// three reports. These fields are public and writable, so a change affects every grid
        /// built afterwards.
        /// </summary>
        public static int FONTSIZE_ROW = 7;
        /// <summary>
        /// Bold point size used only by Add_FixedHeaderRow_AsHeading; the reports' dated headline
        /// uses the larger size below instead.
        /// </summary>
        public static int FONTSIZE_HEADING = 10;
        /// <summary>
        /// Bold point size for the title row and the justified heading row, which is the row every
        /// report uses for its headline.
        /// </summary>
        public static int FONTSIZE_BIGHEADING = 12;

        /// <summary>
        /// Height in pixels of the heading, title and justified heading rows in the fixed header
        /// area.
        /// </summary>
        public static int ROWHEIGHT_HEADING = 30;
        /// <summary>
        /// Height in pixels of each label, detail and total row the reports add through
        /// Add_DataRow_Standard; spacer and rule rows pass their own heights.
        /// </summary>
        public static int ROWHEIGHT_GRIDLINE = 18;
        #region Private Functions
        /// <summary>
        /// Loads an embedded manifest resource of the executing assembly as an image. It returns
        /// null when no resource has the given name or when any step throws, so callers treat the
        /// header image as optional and skip it on null.
        /// </summary>
        private static Image GetImage_FromResource(string resourceName)
        {
            Image img = null;
            try
            {
                System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                // GetManifestResourceStream returns null rather than throwing when the name is not
                // found, which is why the null check follows.
                System.IO.Stream stream = assembly.GetManifestResourceStream(resourceName);

                if (stream != null)
                {
                    Bitmap bitmap = null;
                    // An image from Image.FromStream keeps reading its stream for as long as it
                    // lives. The pixels are therefore copied into a new Bitmap, which stays usable
                    // after the source is disposed here and the stream is closed below.
                    using (Image source = Image.FromStream(stream))
                    {
                        bitmap = new Bitmap(source);
                    }
                    if (bitmap != null)
                    {
                        img = bitmap; 
                    }
                    bitmap = null;
                    // Closing the stream is possible only because the returned bitmap is a copy
                    // that no longer depends on it.
                    stream.Close();
                    stream = null;
                }
            }
            catch
            {
                // Any exception, such as resource data that is not a valid image format, turns
                // into a null result, so a bad resource never stops a report from being built.
                img = null;
            }

            return (img);
        }

        /// <summary>
        /// Adds a fixed header row that shows the given image as its background. The row is made
        /// exactly as tall as the image in pixels, and Stretch scales the image across the row,
        /// anchored middle left.
        /// </summary>
        private static void Add_FixedHeaderRow_AsImage(Xceed.Grid.GridControl grid, Image image)
        {
            Xceed.Grid.TextRow txtRow = new Xceed.Grid.TextRow();
            txtRow.Height = image.Height;
            txtRow.BackgroundImage = image;
            txtRow.BackgroundImageAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            txtRow.BackgroundImageStyle = Xceed.Grid.ImageStyle.Stretch;

            grid.FixedHeaderRows.Add(txtRow);
        }
        /// <summary>
        /// Adds a left-aligned bold heading row of ROWHEIGHT_HEADING pixels at FONTSIZE_HEADING.
        /// The font family comes from grid.Font, so the grid's font must already be set; each
        /// report does this in its setup section before adding any header rows.
        /// </summary>
        private static void Add_FixedHeaderRow_AsHeading(Xceed.Grid.GridControl grid, string text)
        {
            Xceed.Grid.TextRow txtRow = new Xceed.Grid.TextRow();
            txtRow.Height = ROWHEIGHT_HEADING;
            txtRow.BackColor = System.Drawing.Color.White;
            txtRow.ForeColor = System.Drawing.Color.Black;
            txtRow.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
            txtRow.Font = new Font(grid.Font.FontFamily.Name, FONTSIZE_HEADING, System.Drawing.FontStyle.Bold);
            txtRow.Text = text;

            grid.FixedHeaderRows.Add(txtRow);
        }
        /// <summary>
        /// Adds an empty white fixed header row used only as vertical spacing; the reports add a
        /// 4-pixel one directly below the header image.
        /// </summary>
        private static void Add_FixedHeaderRow_AsSpace(Xceed.Grid.GridControl grid, int height)
        {
            Xceed.Grid.TextRow txtRow = new Xceed.Grid.TextRow();
            txtRow.Height = height;
            txtRow.BackColor = System.Drawing.Color.White;
            txtRow.ForeColor = System.Drawing.Color.Black;
            txtRow.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
            txtRow.Text = string.Empty ;

            grid.FixedHeaderRows.Add(txtRow);
        }

        /// <summary>
        /// Appends an empty white data row of the given height and commits it at once with EndEdit.
        /// The reports use height 0 for the first row and 8 for gaps between blocks.
        /// </summary>
        private static void Add_DataRow_AsSpace(Xceed.Grid.GridControl grid, int height)
        {
            Xceed.Grid.DataRow dr = grid.DataRows.AddNew();
            dr.Height = height;
            dr.BackColor = System.Drawing.Color.White;
            dr.ForeColor = System.Drawing.Color.Black;
            dr.EndEdit();
        }
        /// <summary>
        /// Appends a black data row with no text. At height 2 it draws the horizontal rules that
        /// frame title, label, detail and total blocks. Like the plain spacer, it is committed
        /// immediately.
        /// </summary>
        private static void Add_DataRow_AsSpace_ColorCrement(Xceed.Grid.GridControl grid, int height)
        {
            Xceed.Grid.DataRow dr = grid.DataRows.AddNew();
            dr.Height = height;
            dr.BackColor = System.Drawing.Color.Black;
            dr.EndEdit();
        }
        /// <summary>
        /// Adds a centered bold title row at FONTSIZE_BIGHEADING. It is otherwise built like the
        /// left-aligned heading row and also takes its font family from grid.Font.
        /// </summary>
        private static void Add_FixedHeaderRow_AsTitle(Xceed.Grid.GridControl grid, string text)
        {
            Xceed.Grid.TextRow txtRow = new Xceed.Grid.TextRow();
            txtRow.Height = ROWHEIGHT_HEADING;
            txtRow.BackColor = System.Drawing.Color.White;
            txtRow.ForeColor = System.Drawing.Color.Black;
            txtRow.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            txtRow.Font = new Font(grid.Font.FontFamily.Name, FONTSIZE_BIGHEADING, System.Drawing.FontStyle.Bold);
            txtRow.Text = text;

            grid.FixedHeaderRows.Add(txtRow);
        }
        /// <summary>
        /// Adds a black fixed header row with no text, the header-area counterpart of the data-row
        /// rule. A TextRow is not put into edit mode, so no EndEdit is needed.
        /// </summary>
        private static void Add_FixedHeaderRow_AsSpace_ColorCrement(Xceed.Grid.GridControl grid, int height)
        {
            Xceed.Grid.TextRow txtRow = new Xceed.Grid.TextRow();
            txtRow.Height = height;
            txtRow.BackColor = System.Drawing.Color.Black;

            grid.FixedHeaderRows.Add(txtRow);
        }
        /// <summary>
        /// Builds the same row as the title row but with the alignment chosen by the caller. Every
        /// report calls it with Left for the headline, which joins a report label and the current
        /// time.
        /// </summary>
        private static void Add_FixedHeaderRow_AsHeading_justified(Xceed.Grid.GridControl grid, string text, Xceed.Grid.HorizontalAlignment horizontalAlign)
        {
            Xceed.Grid.TextRow txtRow = new Xceed.Grid.TextRow();
            txtRow.Height = ROWHEIGHT_HEADING;
            txtRow.BackColor = System.Drawing.Color.White;
            txtRow.ForeColor = System.Drawing.Color.Black;
            txtRow.HorizontalAlignment = horizontalAlign;
            txtRow.Font = new Font(grid.Font.FontFamily.Name, FONTSIZE_BIGHEADING, System.Drawing.FontStyle.Bold);
            txtRow.Text = text;

            grid.FixedHeaderRows.Add(txtRow);
        }
        /// <summary>
        /// Appends a white data row of the given height and returns it still open for editing. The
        /// caller fills its cells and must call EndEdit itself, unlike the spacer and rule helpers,
        /// which commit their rows immediately.
        /// </summary>
        private static Xceed.Grid.DataRow Add_DataRow_Standard(Xceed.Grid.GridControl grid, int height)
        {
            Xceed.Grid.DataRow dr = grid.DataRows.AddNew();
            dr.Height = height;
            dr.BackColor = System.Drawing.Color.White;
            dr.ForeColor = System.Drawing.Color.Black;

            return (dr);
        }
        /// <summary>
        /// Works like Add_DataRow_Standard but also gives the whole row a font of the grid's family
        /// at the given size, bold when cellfontbold is true and regular otherwise. The row is
        /// likewise returned uncommitted.
        /// </summary>
        private static Xceed.Grid.DataRow Add_DataRow_Custom(Xceed.Grid.GridControl grid, int height, int cellfontsize, bool cellfontbold)
        {
            Xceed.Grid.DataRow dr = grid.DataRows.AddNew();
            dr.Height = height;
            dr.BackColor = System.Drawing.Color.White;
            dr.ForeColor = System.Drawing.Color.Black;
            if (cellfontbold)
            {
                dr.Font = new Font(grid.Font.FontFamily.Name, cellfontsize, System.Drawing.FontStyle.Bold);
            }
            else
            {
                dr.Font = new Font(grid.Font.FontFamily.Name, cellfontsize, System.Drawing.FontStyle.Regular);
            }
            return (dr);
        }
        #endregion
        #region Public Report Functions

        /// <summary>
        /// Builds the bank roll report for one campaign, date range and venue. It has up to four
        /// sections (deposits, withdrawals, expenses and game sessions), each with its own
        /// subtotal, and ends with a balance row. A section with no transactions is left out
        /// entirely, and its total stays 0 in the balance.
        /// </summary>
        public static Xceed.Grid.GridControl Get_BankRoll_Report(int rptCampaignId, DateTime rptStartDate, DateTime rptFinishDate, int rptVenueId)
        {
            // Reused for every row the method fills; it always refers to the row added most
            // recently.
            Xceed.Grid.DataRow dr = null;

            Transactions transDeposits = null;
            Transactions transWithdrawals = null;
            Transactions transExpenses = null;
            Transactions transSessions = null;
            string rptHeadLine = string.Empty;

            // Session totals, summed over game transactions only; the ROI and hourly rate totals
            // are derived from them after the session loop.
            double total_cashin = 0.0;
            double total_cashout = 0.0;
            double total_winloss = 0.0;
            double total_roi = 0.0;
            double total_hourrate = 0.0;

            // Section totals that feed the final balance; each stays 0 when its section is
            // skipped.
            double total_deposits = 0.0;
            double total_withdrawals = 0.0;
            double total_expenses = 0.0;
            int total_minutesplayed = 0;

            // Never reassigned in this method, so the CashIn, CashOut and HourRate columns that
            // receive it always get true here.
            bool canHideVenues = true;
            #region Grid Setup

            Xceed.Grid.GridControl grid = new Xceed.Grid.GridControl();

            grid.BorderStyle = BorderStyle.None;
            grid.ReadOnly = true;
            grid.CanSelect = true;
            grid.BackColor = Color.White;
            grid.RowSelectorPane.Visible = false;
            // The header and row helpers take their font family from grid.Font, so it is set
            // before any row is added.
            grid.Font = new Font(AppSettings.App_Grid_FontName, AppSettings.App_Grid_FontSize, System.Drawing.FontStyle.Regular);
            grid.GridLineBackColor = Color.White;
            // Grid lines are the same white as the background, so the only visible separators are
            // the black rule rows the report adds itself.
            grid.GridLineColor = Color.White;
            // Add Columns
            grid.Columns.Add(new Xceed.Grid.Column(NameTable.DataField_Grid_DateEntered, typeof(string)));
            // Every column is typed string, so amounts enter the grid as text already formatted by
            // StringFunctions. Cells are found by these NameTable field names later on. The
            // Expense column holds the transaction type, expense name or game name, depending on
            // the section.
            grid.Columns.Add(new Xceed.Grid.Column(NameTable.DataField_Grid_Venue, typeof(string)));
            grid.Columns.Add(new Xceed.Grid.Column(NameTable.DataField_Grid_Expense, typeof(string)));
            grid.Columns.Add(new Xceed.Grid.Column(NameTable.DataField_Grid_CashIn, typeof(string)));
            grid.Columns.Add(new Xceed.Grid.Column(NameTable.DataField_Grid_CashOut, typeof(string)));
            grid.Columns.Add(new Xceed.Grid.Column(NameTable.DataField_Grid_WinLoss, typeof(string)));
            grid.Columns.Add(new Xceed.Grid.Column(NameTable.DataField_Grid_ROI, typeof(string)));
            grid.Columns.Add(new Xceed.Grid.Column(NameTable.DataField_Grid_HourRate, typeof(string)));

            #endregion
            #region Read Data
            try
            {
                // The four reads use the same campaign, dates and venue and differ only in
                // transaction type, one read per report section.
                transDeposits = TransactionServices.ReadAll2(rptCampaignId, TransactionType.Deposit, rptStartDate, rptFinishDate, rptVenueId);
                transWithdrawals = TransactionServices.ReadAll2(rptCampaignId, TransactionType.Withdraw, rptStartDate, rptFinishDate, rptVenueId);
                transExpenses = TransactionServices.ReadAll2(rptCampaignId, TransactionType.Expense, rptStartDate, rptFinishDate, rptVenueId);
                transSessions = TransactionServices.ReadAll2(rptCampaignId, TransactionType.Game, rptStartDate, rptFinishDate, rptVenueId);

                if (rptVenueId > 0)
                {
                    VenueServices.ReadName(rptVenueId);
                }
            }
            catch (Exception ex)
            {
                // Only the caught exception's message is carried, appended to the NameTable
                // prefix. The thrown type is the base Exception whatever failed.
                throw new Exception(NameTable.Grid_Message_Error_Data + ex.Message);
            }
            #endregion
            #region Header
            // Clearing first leaves the header with only the rows added below.
            grid.FixedHeaderRows.Clear();
            // When the image resource cannot be loaded, both the image row and its 4-pixel spacer
            // are left out, and the headline becomes the first header row.
            Image img_Heading = GetImage_FromResource(NameTable.imagePath_GridImage);
            if (img_Heading != null)
            {
                Add_FixedHeaderRow_AsImage(grid, img_Heading);
                Add_FixedHeaderRow_AsSpace(grid, 4);
            }
            // The headline shows when the report was generated, formatted with the grid date
            // format, not the requested date range.
            rptHeadLine = NameTable.Grid_Header_Heading_ReportDateTime + DateTime.Now.ToString(AppSettings.App_DateFormat_Grid);
            Add_FixedHeaderRow_AsHeading_justified(grid, rptHeadLine, Xceed.Grid.HorizontalAlignment.Left);
            #endregion
            #region Data
            // All data rows are added between BeginInit and EndInit; EndInit is called inside the
            // Total block after the last row.
            grid.BeginInit();
            // Zero-height first data row, added before any section.
            Add_DataRow_AsSpace(grid, 0);
            // Deposits
            if (transDeposits != null && transDeposits.Items.Count > 0)
            {
                // Section title row. Only section title rows pass true for both flags of
                // FormatCellString; column label and total rows pass true only for the first, and
                // detail rows pass false for both.
                dr = Add_DataRow_Standard(grid, ROWHEIGHT_GRIDLINE);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_DateEntered], NameTable.Grid_DataLabel_Deposits, Xceed.Grid.HorizontalAlignment.Left, true, true, FONTSIZE_ROW);
                dr.EndEdit();

                // A black 2-pixel rule followed by an 8-pixel gap separates the section title from
                // its column labels.
                Add_DataRow_AsSpace_ColorCrement(grid, 2);
                Add_DataRow_AsSpace(grid, 8);

                // Column label row. Deposits use only Date, Location, Category and Amount; the
                // other label cells get empty text so the whole row keeps one formatting.
                dr = Add_DataRow_Standard(grid, ROWHEIGHT_GRIDLINE);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_DateEntered], NameTable.Grid_DataLabel_Date, Xceed.Grid.HorizontalAlignment.Left, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_Venue], NameTable.Grid_DataLabel_Location, Xceed.Grid.HorizontalAlignment.Left, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_Expense], NameTable.Grid_DataLabel_Category, Xceed.Grid.HorizontalAlignment.Left, true, false, FONTSIZE_ROW);
                // The Amount label sits over the CashIn column, which holds each deposit's amount
                // below.
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashIn], NameTable.Grid_DataLabel_Amount, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashOut], string.Empty, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_WinLoss], string.Empty, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_ROI], string.Empty, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_HourRate], string.Empty, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
                dr.EndEdit();

                Add_DataRow_AsSpace_ColorCrement(grid, 2);

                // One detail row per deposit, with UpdatedDate supplying the date cell.
                foreach (Transaction transDeposit in transDeposits.Items)
                {
                    total_deposits = total_deposits + transDeposit.DepositAmount;
                    
                    dr = Add_DataRow_Standard(grid, ROWHEIGHT_GRIDLINE);
                    dr.Cells[NameTable.DataField_Grid_DateEntered].Value = transDeposit.UpdatedDate.ToString(AppSettings.App_DateFormat_Grid);
                    // For deposits the category cell shows the transaction type's display name.
                    dr.Cells[NameTable.DataField_Grid_Expense].Value = Transaction.GetTypeNameString(transDeposit.Type);
                    // Venue is optional; without one, the location cell is left unset.
                    if (transDeposit.Venue != null)
                    {
                        dr.Cells[NameTable.DataField_Grid_Venue].Value = StringFunctions.GetString(transDeposit.Venue.Name, string.Empty);
                    }
                    GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashIn], StringFunctions.GetDoubleString(transDeposit.DepositAmount), Xceed.Grid.HorizontalAlignment.Right, false, false, FONTSIZE_ROW);

                    dr.EndEdit();
                }

                // Subtotal row. For example, deposits of 250 and 100 give total_deposits 350,
                // written bold in the CashIn column under the amounts.
                dr = Add_DataRow_Standard(grid, ROWHEIGHT_GRIDLINE);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_DateEntered], NameTable.Grid_DataLabel_Total, Xceed.Grid.HorizontalAlignment.Left, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashIn], StringFunctions.GetDoubleString(total_deposits), Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
                dr.EndEdit();
                // Two 8-pixel gaps end every section before the next title or the balance.
                Add_DataRow_AsSpace(grid, 8);
                Add_DataRow_AsSpace(grid, 8);
            }
            // Withdrawals
            if (transWithdrawals != null && transWithdrawals.Items.Count > 0)
            {
                // Withdrawals use the same layout as deposits, with WithdrawAmount in the CashIn
                // column and the type name as category.
                dr = Add_DataRow_Standard(grid, ROWHEIGHT_GRIDLINE);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_DateEntered], NameTable.Grid_DataLabel_Withdrawals, Xceed.Grid.HorizontalAlignment.Left, true, true, FONTSIZE_ROW);
                dr.EndEdit();

                Add_DataRow_AsSpace_ColorCrement(grid, 2);
                Add_DataRow_AsSpace(grid, 8);

                dr = Add_DataRow_Standard(grid, ROWHEIGHT_GRIDLINE);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_DateEntered], NameTable.Grid_DataLabel_Date, Xceed.Grid.HorizontalAlignment.Left, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_Venue], NameTable.Grid_DataLabel_Location, Xceed.Grid.HorizontalAlignment.Left, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_Expense], NameTable.Grid_DataLabel_Category, Xceed.Grid.HorizontalAlignment.Left, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashIn], NameTable.Grid_DataLabel_Amount, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashOut], string.Empty, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_WinLoss], string.Empty, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_ROI], string.Empty, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_HourRate], string.Empty, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
                dr.EndEdit();

                Add_DataRow_AsSpace_ColorCrement(grid, 2);

                foreach (Transaction transWithdrawal in transWithdrawals.Items)
                {
                    // Summed for the subtotal and subtracted in the final balance.
                    total_withdrawals = total_withdrawals + transWithdrawal.WithdrawAmount;

                    dr = Add_DataRow_Standard(grid, ROWHEIGHT_GRIDLINE);
                    dr.Cells[NameTable.DataField_Grid_DateEntered].Value = transWithdrawal.UpdatedDate.ToString(AppSettings.App_DateFormat_Grid);
                    dr.Cells[NameTable.DataField_Grid_Expense].Value = Transaction.GetTypeNameString(transWithdrawal.Type);
                    if (transWithdrawal.Venue != null)
                    {
                        dr.Cells[NameTable.DataField_Grid_Venue].Value = StringFunctions.GetString(transWithdrawal.Venue.Name, string.Empty);
                    }
                    GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashIn], StringFunctions.GetDoubleString(transWithdrawal.WithdrawAmount), Xceed.Grid.HorizontalAlignment.Right, false, false, FONTSIZE_ROW);

                    dr.EndEdit();
                }
                dr = Add_DataRow_Standard(grid, ROWHEIGHT_GRIDLINE);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_DateEntered], NameTable.Grid_DataLabel_Total, Xceed.Grid.HorizontalAlignment.Left, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashIn], StringFunctions.GetDoubleString(total_withdrawals), Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
                dr.EndEdit();
                Add_DataRow_AsSpace(grid, 8);
                Add_DataRow_AsSpace(grid, 8);
            }
            // Expenses
            if (transExpenses != null && transExpenses.Items.Count > 0)
            {
                // Expenses use the same layout, except that the category cell shows the expense's
                // own name instead of the type name.
                dr = Add_DataRow_Standard(grid, ROWHEIGHT_GRIDLINE);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_DateEntered], NameTable.Grid_DataLabel_Expenses, Xceed.Grid.HorizontalAlignment.Left, true, true, FONTSIZE_ROW);
                dr.EndEdit();

                Add_DataRow_AsSpace_ColorCrement(grid, 2);
                Add_DataRow_AsSpace(grid, 8);

                dr = Add_DataRow_Standard(grid, ROWHEIGHT_GRIDLINE);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_DateEntered], NameTable.Grid_DataLabel_Date, Xceed.Grid.HorizontalAlignment.Left, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_Venue], NameTable.Grid_DataLabel_Location, Xceed.Grid.HorizontalAlignment.Left, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_Expense], NameTable.Grid_DataLabel_Category, Xceed.Grid.HorizontalAlignment.Left, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashIn], NameTable.Grid_DataLabel_Amount, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashOut], string.Empty, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_WinLoss], string.Empty, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_ROI], string.Empty, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_HourRate], string.Empty, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
                dr.EndEdit();

                Add_DataRow_AsSpace_ColorCrement(grid, 2);

                foreach (Transaction transExpense in transExpenses.Items)
                {
                    // Summed for the subtotal and subtracted in the final balance.
                    total_expenses = total_expenses + transExpense.ExpenseAmount;

                    dr = Add_DataRow_Standard(grid, ROWHEIGHT_GRIDLINE);
                    dr.Cells[NameTable.DataField_Grid_DateEntered].Value = transExpense.UpdatedDate.ToString(AppSettings.App_DateFormat_Grid);
                    // The category is the linked expense's name, passed through
                    // StringFunctions.GetString with an empty-string fallback.
                    dr.Cells[NameTable.DataField_Grid_Expense].Value = StringFunctions.GetString(transExpense.Expense.Name, string.Empty);
                    if (transExpense.Venue != null)
                    {
                        dr.Cells[NameTable.DataField_Grid_Venue].Value = StringFunctions.GetString(transExpense.Venue.Name, string.Empty);
                    }
                    GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashIn], StringFunctions.GetDoubleString(transExpense.ExpenseAmount), Xceed.Grid.HorizontalAlignment.Right, false, false, FONTSIZE_ROW);

                    dr.EndEdit();
                }

                dr = Add_DataRow_Standard(grid, ROWHEIGHT_GRIDLINE);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_DateEntered], NameTable.Grid_DataLabel_Total, Xceed.Grid.HorizontalAlignment.Left, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashIn], StringFunctions.GetDoubleString(total_expenses), Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
                dr.EndEdit();
                Add_DataRow_AsSpace(grid, 8);
                Add_DataRow_AsSpace(grid, 8);
            }
            // Sessions
            if (transSessions != null && transSessions.Items.Count > 0)
            {
                // Sessions are the only section that fills every column: game name, cash in, cash
                // out, win/loss, ROI and hourly rate.
                dr = Add_DataRow_Standard(grid, ROWHEIGHT_GRIDLINE);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_DateEntered], NameTable.Grid_DataLabel_Sessions, Xceed.Grid.HorizontalAlignment.Left, true, true, FONTSIZE_ROW);
                dr.EndEdit();

                Add_DataRow_AsSpace_ColorCrement(grid, 2);
                Add_DataRow_AsSpace(grid, 8);

                dr = Add_DataRow_Standard(grid, ROWHEIGHT_GRIDLINE);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_DateEntered], NameTable.Grid_DataLabel_Date, Xceed.Grid.HorizontalAlignment.Left, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_Venue], NameTable.Grid_DataLabel_Location, Xceed.Grid.HorizontalAlignment.Left, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_Expense], NameTable.Grid_DataLabel_GameName, Xceed.Grid.HorizontalAlignment.Left, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashIn], NameTable.Grid_DataLabel_CashIn, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashOut], NameTable.Grid_DataLabel_CashOut, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_WinLoss], NameTable.Grid_DataLabel_WinLoss, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_ROI], NameTable.Grid_DataLabel_ROI, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_HourRate], NameTable.Grid_DataLabel_WinLossRate, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
                dr.EndEdit();

                Add_DataRow_AsSpace_ColorCrement(grid, 2);

                // All four session totals are summed while each session's detail row is added.
                foreach (Transaction transSession in transSessions.Items)
                {
                    total_cashin = total_cashin + transSession.CashIn;
                    total_cashout = total_cashout + transSession.CashOut;
                    total_winloss = total_winloss + transSession.WinLoss;
                    // Minutes are summed as an integer and used only for the total hourly rate.
                    total_minutesplayed = total_minutesplayed + transSession.MinutesPlayed;

                    dr = Add_DataRow_Standard(grid, ROWHEIGHT_GRIDLINE);
                    dr.Cells[NameTable.DataField_Grid_DateEntered].Value = transSession.UpdatedDate.ToString(AppSettings.App_DateFormat_Grid);
                    // In this section the Expense column holds the game name.
                    dr.Cells[NameTable.DataField_Grid_Expense].Value = StringFunctions.GetString(transSession.UserGame.Name, string.Empty);
                    if (transSession.Venue != null)
                    {
                        dr.Cells[NameTable.DataField_Grid_Venue].Value = StringFunctions.GetString(transSession.Venue.Name, string.Empty);
                    }
                    GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashIn], StringFunctions.GetDoubleString(transSession.CashIn), Xceed.Grid.HorizontalAlignment.Right, false, false, FONTSIZE_ROW);
                    GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashOut], StringFunctions.GetDoubleString(transSession.CashOut), Xceed.Grid.HorizontalAlignment.Right, false, false, FONTSIZE_ROW);
                    GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_WinLoss], StringFunctions.GetDoubleString(transSession.WinLoss), Xceed.Grid.HorizontalAlignment.Right, false, false, FONTSIZE_ROW);
                    // The stored ROI is multiplied by 100 before formatting, so a ratio of 0.25 is
                    // passed as 25.
                    GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_ROI], StringFunctions.GetRatioString(transSession.WinLoss_ROI * 100), Xceed.Grid.HorizontalAlignment.Right, false, false, FONTSIZE_ROW);
                    GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_HourRate], StringFunctions.GetDoubleString(transSession.WinLoss_HourRate), Xceed.Grid.HorizontalAlignment.Right, false, false, FONTSIZE_ROW);

                    dr.EndEdit();
                }
                // Total ROI is recomputed from the summed cash in and cash out, not averaged from
                // per-session ROI values, so larger sessions weigh more.
                total_roi = MitaVios.CalculateROI(total_cashin, total_cashout);
                // The net amount passed for the hourly rate is cash out minus cash in. For
                // example, cash in 300 and cash out 360 over 90 minutes pass 60 and 90.
                total_hourrate = MitaVios.CalculateWinLossHourRate((total_cashout - total_cashin), total_minutesplayed);

                dr = Add_DataRow_Standard(grid, ROWHEIGHT_GRIDLINE);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_DateEntered], NameTable.Grid_DataLabel_Total, Xceed.Grid.HorizontalAlignment.Left, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashIn], StringFunctions.GetDoubleString(total_cashin), Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashOut], StringFunctions.GetDoubleString(total_cashout), Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
                // The win/loss total adds each session's stored WinLoss, while the rate above is
                // computed from cash out minus cash in.
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_WinLoss], StringFunctions.GetDoubleString(total_winloss), Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_ROI], StringFunctions.GetRatioString(total_roi * 100), Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_HourRate], StringFunctions.GetDoubleString(total_hourrate), Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);

                dr.EndEdit();
                Add_DataRow_AsSpace(grid, 8);
                Add_DataRow_AsSpace(grid, 8);
            }
            // Total
            {
                // The balance adds deposits and session win/loss and subtracts withdrawals and
                // expenses. For example, deposits 500, win/loss -120, withdrawals 200 and expenses
                // 30 give (500 - 120) - (200 + 30) = 150. A skipped section adds 0.
                double rptBalance = (total_deposits + total_winloss) - (total_withdrawals + total_expenses);
                Add_DataRow_AsSpace(grid, 8);
                Add_DataRow_AsSpace(grid, 8);

                Add_DataRow_AsSpace_ColorCrement(grid, 2);
                dr = Add_DataRow_Standard(grid, ROWHEIGHT_GRIDLINE);
                // The balance label goes in the Venue column and its value in the CashIn column,
                // so it lines up with the section amounts above.
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_Venue], NameTable.Grid_DataLabel_Balance, Xceed.Grid.HorizontalAlignment.Left, true, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashIn], StringFunctions.GetDoubleString(rptBalance), Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);

                Add_DataRow_AsSpace_ColorCrement(grid, 2);

                dr.EndEdit();

                // Closes the BeginInit batch; the column setup below runs only after every row
                // exists.
                grid.EndInit();
            }
            #endregion
            #region Columns
            // Sets the width and position of each column. Indices 0 to 7 follow the order the
            // columns were added, and the widths sum to 860 pixels. CashIn, CashOut and HourRate
            // receive canHideVenues as their flag; the others pass true.
            GridFunctions.Setup_Grid_TextColumn(grid, NameTable.DataField_Grid_DateEntered, string.Empty, string.Empty, string.Empty, 80, Xceed.Grid.HorizontalAlignment.Left, true, 0);
            GridFunctions.Setup_Grid_TextColumn(grid, NameTable.DataField_Grid_Venue, string.Empty, string.Empty, string.Empty, 130, Xceed.Grid.HorizontalAlignment.Left, true, 1);
            GridFunctions.Setup_Grid_TextColumn(grid, NameTable.DataField_Grid_Expense, string.Empty, string.Empty, string.Empty, 230, Xceed.Grid.HorizontalAlignment.Left, true, 2);
            GridFunctions.Setup_Grid_TextColumn(grid, NameTable.DataField_Grid_CashIn, string.Empty, string.Empty, string.Empty, 80, Xceed.Grid.HorizontalAlignment.Left, canHideVenues, 3);
            GridFunctions.Setup_Grid_TextColumn(grid, NameTable.DataField_Grid_CashOut, string.Empty, string.Empty, string.Empty, 80, Xceed.Grid.HorizontalAlignment.Left, canHideVenues, 4);
            GridFunctions.Setup_Grid_TextColumn(grid, NameTable.DataField_Grid_WinLoss, string.Empty, string.Empty, string.Empty, 80, Xceed.Grid.HorizontalAlignment.Left, true, 5);
            GridFunctions.Setup_Grid_TextColumn(grid, NameTable.DataField_Grid_ROI, string.Empty, string.Empty, string.Empty, 90, Xceed.Grid.HorizontalAlignment.Left, true, 6);
            GridFunctions.Setup_Grid_TextColumn(grid, NameTable.DataField_Grid_HourRate, string.Empty, string.Empty, string.Empty, 90, Xceed.Grid.HorizontalAlignment.Left, canHideVenues, 7);

            grid.Visible = true;
            #endregion
            return (grid);
        }

        /// <summary>
        /// Builds a single ledger of the current campaign's transactions, chosen by the view state
        /// in AppSettings.OutlookBar_TreeView_BankRollCtx. It adds one row per transaction with a
        /// running win/loss total, then one totals row. The view decides the headline, the
        /// transaction type filter and canHideVenues.
        /// </summary>
        public static Xceed.Grid.GridControl GetReport_Transactions()
        {
            Xceed.Grid.GridControl grid = new Xceed.Grid.GridControl();
            Xceed.Grid.DataRow dr = null;
            Transactions transactions = null;
            string rptHeadLine = string.Empty;
            // runningTotalWinLoss and runningWinLoss are both increased by the same adjusted
            // WinLoss, so they always hold equal values; runningWinLoss fills the Total cell of
            // each row.
            double runningTotalWinLoss = 0.0;
            double runningTotalCashIn = 0.0;
            // These sum CashIn and CashOut over every listed transaction, whatever its type.
            double runningTotalCashOut = 0.0;
            double runningWinLoss = 0.0;
            double total_roi = 0.0;
            double total_hourrate = 0.0;

            int total_minutesplayed = 0;
            // These sum game transactions only and feed the total ROI and hourly rate.
            double total_cashin = 0.0;
            double total_cashout = 0.0;

            // Set to false in the deposit, expense and withdrawal views and passed as the flag for
            // the CashIn, CashOut, ROI and HourRate columns.
            bool canHideVenues = true;
            // Read once at the start, so the report reflects the tree view selection at the moment
            // of the call.
            TreeView_ViewState viewContext = AppSettings.OutlookBar_TreeView_BankRollCtx;

            #region Grid Setup
            grid.BorderStyle = BorderStyle.None;
            grid.ReadOnly = true;
            grid.CanSelect = true;
            grid.BackColor = Color.White;
            grid.RowSelectorPane.Visible = false;
            grid.Font = new Font(AppSettings.App_Grid_FontName, AppSettings.App_Grid_FontSize, System.Drawing.FontStyle.Regular);
            grid.GridLineBackColor = Color.White;
            grid.GridLineColor = Color.White;
            // Add Columns
            grid.Columns.Add(new Xceed.Grid.Column(NameTable.DataField_Grid_DateEntered, typeof(string)));
            grid.Columns.Add(new Xceed.Grid.Column(NameTable.DataField_Grid_Venue, typeof(string)));
            grid.Columns.Add(new Xceed.Grid.Column(NameTable.DataField_Grid_Expense, typeof(string)));
            grid.Columns.Add(new Xceed.Grid.Column(NameTable.DataField_Grid_CashIn, typeof(string)));
            grid.Columns.Add(new Xceed.Grid.Column(NameTable.DataField_Grid_CashOut, typeof(string)));
            grid.Columns.Add(new Xceed.Grid.Column(NameTable.DataField_Grid_WinLoss, typeof(string)));
            // An extra Total column, placed between WinLoss and ROI, carries the running win/loss.
            grid.Columns.Add(new Xceed.Grid.Column(NameTable.DataField_Grid_Total, typeof(string)));
            grid.Columns.Add(new Xceed.Grid.Column(NameTable.DataField_Grid_ROI, typeof(string)));
            grid.Columns.Add(new Xceed.Grid.Column(NameTable.DataField_Grid_HourRate, typeof(string)));
            #endregion
            #region Read Data
            try
            {
                // The All view passes TransactionType.Null as the type filter, and each other view
                // passes its own type. Every read uses AppSettings.App_CampaignCtx and 0 as its
                // first two arguments.
                if (viewContext == TreeView_ViewState.Transaction_All)
                {
                    canHideVenues = true;
                    rptHeadLine = NameTable.Grid_Header_Heading_FinancialSummaryReport + DateTime.Now.ToString(AppSettings.App_DateFormat_Grid);
                    transactions = TransactionServices.ReadAll2(AppSettings.App_CampaignCtx, 0, TransactionType.Null);
                }
                else if (viewContext == TreeView_ViewState.Transaction_Game)
                {
                    canHideVenues = true;
                    rptHeadLine = NameTable.Grid_Header_Heading_SessionsReport + DateTime.Now.ToString(AppSettings.App_DateFormat_Grid);
                    transactions = TransactionServices.ReadAll2(AppSettings.App_CampaignCtx, 0, TransactionType.Game);
                }
                else if (viewContext == TreeView_ViewState.Transaction_Deposit)
                {
                    // The deposit, expense and withdrawal views set canHideVenues to false, unlike
                    // the All and Game views.
                    canHideVenues = false;
                    rptHeadLine = NameTable.Grid_Header_Heading_DepositsReport + DateTime.Now.ToString(AppSettings.App_DateFormat_Grid);
                    transactions = TransactionServices.ReadAll2(AppSettings.App_CampaignCtx, 0, TransactionType.Deposit);
                }
                else if (viewContext == TreeView_ViewState.Transaction_Expense)
                {
                    canHideVenues = false;
                    rptHeadLine = NameTable.Grid_Header_Heading_ExpensesReport + DateTime.Now.ToString(AppSettings.App_DateFormat_Grid);
                    transactions = TransactionServices.ReadAll2(AppSettings.App_CampaignCtx, 0, TransactionType.Expense);
                }
                else if (viewContext == TreeView_ViewState.Transaction_Withdraw)
                {
                    canHideVenues = false;
                    rptHeadLine = NameTable.Grid_Header_Heading_WithdrawalsReport + DateTime.Now.ToString(AppSettings.App_DateFormat_Grid);
                    transactions = TransactionServices.ReadAll2(AppSettings.App_CampaignCtx, 0, TransactionType.Withdraw);
                }
            }
            catch (Exception ex)
            {
                // As in the bank roll report, only the caught message is kept, after the NameTable
                // prefix.
                throw new Exception(NameTable.Grid_Message_Error_Data + ex.Message);
            }
            #endregion
            #region Header
            grid.FixedHeaderRows.Clear();
            Image img_Heading = GetImage_FromResource(NameTable.imagePath_GridImage);
            if (img_Heading != null)
            {
                Add_FixedHeaderRow_AsImage(grid, img_Heading);
                Add_FixedHeaderRow_AsSpace(grid, 4);
            }
            // The headline is the view's report label followed by the generation time.
            Add_FixedHeaderRow_AsHeading_justified(grid, rptHeadLine, Xceed.Grid.HorizontalAlignment.Left);
            #endregion
            #region Data
            grid.BeginInit();
            // Unlike the bank roll report, this ledger has one shared column label row for all
            // transaction types.
            Add_DataRow_AsSpace(grid, 0);
            dr = Add_DataRow_Standard(grid, ROWHEIGHT_GRIDLINE);
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_DateEntered], NameTable.Grid_DataLabel_Date, Xceed.Grid.HorizontalAlignment.Left, true, false, FONTSIZE_ROW);
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_Venue], NameTable.Grid_DataLabel_Location, Xceed.Grid.HorizontalAlignment.Left, true, false, FONTSIZE_ROW);
            // The category column holds the type name for deposits and withdrawals, the expense
            // name for expenses and the game name for sessions.
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_Expense], NameTable.Grid_DataLabel_Category, Xceed.Grid.HorizontalAlignment.Left, true, false, FONTSIZE_ROW );
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashIn], NameTable.Grid_DataLabel_CashIn, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashOut], NameTable.Grid_DataLabel_CashOut, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_WinLoss], NameTable.Grid_DataLabel_WinLoss, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_Total], NameTable.Grid_DataLabel_WinLossTotal, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_ROI], NameTable.Grid_DataLabel_ROI, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_HourRate], NameTable.Grid_DataLabel_WinLossRate, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
            dr.EndEdit();
            Add_DataRow_AsSpace_ColorCrement(grid, 2);
            Add_DataRow_AsSpace(grid, 8);

            // Rows follow the order in which ReadAll2 returns the transactions, and the running
            // total accumulates in that same order.
            foreach (Transaction trans in transactions.Items)
            {
                dr = Add_DataRow_Standard(grid, ROWHEIGHT_GRIDLINE);
                if (trans.Type == TransactionType.Deposit)
                {
                    // Deposits, expenses and withdrawals have their amount folded into WinLoss on
                    // the Transaction object in the collection itself. For example, a deposit of
                    // 100 with WinLoss 0 ends with WinLoss 100, which is then shown and added to
                    // the running totals.
                    trans.WinLoss = trans.WinLoss + trans.DepositAmount;
                    dr.Cells[NameTable.DataField_Grid_Expense].Value = Transaction.GetTypeNameString(trans.Type);
                }
                else if (trans.Type == TransactionType.Expense)
                {
                    dr.Cells[NameTable.DataField_Grid_Expense].Value = StringFunctions.GetString(trans.Expense.Name);
                    // An expense lowers WinLoss by its amount; an expense of 30 turns WinLoss 0
                    // into -30.
                    trans.WinLoss = trans.WinLoss - trans.ExpenseAmount;
                }
                else if (trans.Type == TransactionType.Withdraw)
                {
                    // A withdrawal lowers WinLoss by the amount withdrawn, in the same way as an
                    // expense.
                    trans.WinLoss = trans.WinLoss - trans.WithdrawAmount;
                    dr.Cells[NameTable.DataField_Grid_Expense].Value = Transaction.GetTypeNameString(trans.Type);
                }
                else if (trans.Type == TransactionType.Game)
                {
                    // Game sessions keep their own WinLoss and are the only rows that add to the
                    // totals used for ROI and hourly rate.
                    dr.Cells[NameTable.DataField_Grid_Expense].Value = StringFunctions.GetString(trans.UserGame.Name);
                    total_cashin = total_cashin + trans.CashIn;
                    total_cashout = total_cashout + trans.CashOut;
                    total_minutesplayed = total_minutesplayed + trans.MinutesPlayed;
                }

                // Running example: a deposit of 100 and then a session with WinLoss -40 show
                // running values of 100 and then 60.
                runningTotalWinLoss = runningTotalWinLoss + trans.WinLoss;
                runningTotalCashIn = runningTotalCashIn + trans.CashIn;
                runningTotalCashOut = runningTotalCashOut + trans.CashOut;
                runningWinLoss = (runningWinLoss + trans.WinLoss);
                dr.Cells[NameTable.DataField_Grid_DateEntered].Value = trans.UpdatedDate.ToString(AppSettings.App_DateFormat_Grid);
                // A missing venue gives an explicitly empty location cell.
                if (trans.Venue == null)
                {
                    dr.Cells[NameTable.DataField_Grid_Venue].Value = string.Empty;
                }
                else
                {
                    dr.Cells[NameTable.DataField_Grid_Venue].Value = StringFunctions.GetString(trans.Venue.Name, string.Empty);
                }
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashIn], StringFunctions.GetDoubleString(trans.CashIn), Xceed.Grid.HorizontalAlignment.Right, false, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashOut], StringFunctions.GetDoubleString(trans.CashOut), Xceed.Grid.HorizontalAlignment.Right, false, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_WinLoss], StringFunctions.GetDoubleString(trans.WinLoss), Xceed.Grid.HorizontalAlignment.Right, false, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_Total], StringFunctions.GetDoubleString(runningWinLoss), Xceed.Grid.HorizontalAlignment.Right, false, false, FONTSIZE_ROW);
                // Per-row ROI is multiplied by 100 before formatting, as in the other reports, and
                // the hourly rate is taken as stored on the transaction.
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_ROI], StringFunctions.GetRatioString(trans.WinLoss_ROI * 100), Xceed.Grid.HorizontalAlignment.Right, false, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_HourRate], StringFunctions.GetDoubleString(trans.WinLoss_HourRate), Xceed.Grid.HorizontalAlignment.Right, false, false, FONTSIZE_ROW);
                dr.EndEdit();
            }

            // A rule separates the detail rows from the totals row.
            Add_DataRow_AsSpace_ColorCrement(grid, 2);

            // The total ROI and rate use game sessions only. For example, cash in 300 and cash out
            // 360 over 90 minutes pass 300 and 360 to CalculateROI, and 60 and 90 to
            // CalculateWinLossHourRate.
            total_roi = MitaVios.CalculateROI(total_cashin, total_cashout);
            total_hourrate = MitaVios.CalculateWinLossHourRate(total_cashout - total_cashin, total_minutesplayed);

            // In the totals row the date and venue cells are set empty and the category cell is
            // left unset; amount cells are formatted with the first flag true.
            dr = Add_DataRow_Standard(grid, ROWHEIGHT_GRIDLINE);
            dr.Cells[NameTable.DataField_Grid_DateEntered].Value = string.Empty;
            dr.Cells[NameTable.DataField_Grid_Venue].Value = string.Empty;
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashIn], StringFunctions.GetDoubleString(runningTotalCashIn), Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashOut], StringFunctions.GetDoubleString(runningTotalCashOut), Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_WinLoss], StringFunctions.GetDoubleString(runningTotalWinLoss), Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
            // The Total column repeats the final running value, which equals the win/loss total
            // beside it.
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_Total], StringFunctions.GetDoubleString(runningWinLoss), Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_ROI], StringFunctions.GetRatioString(total_roi * 100), Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_HourRate], StringFunctions.GetDoubleString(total_hourrate), Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
            dr.EndEdit();
            
            Add_DataRow_AsSpace_ColorCrement(grid, 2);
            grid.EndInit();
            #endregion
            #region Columns
            // Nine columns at indices 0 to 8, in the order they were added, with widths summing to
            // 885 pixels.
            GridFunctions.Setup_Grid_TextColumn(grid, NameTable.DataField_Grid_DateEntered, string.Empty, string.Empty, string.Empty, 80, Xceed.Grid.HorizontalAlignment.Left, true, 0);
            GridFunctions.Setup_Grid_TextColumn(grid, NameTable.DataField_Grid_Venue, string.Empty, string.Empty, string.Empty, 130, Xceed.Grid.HorizontalAlignment.Left, true, 1);
            GridFunctions.Setup_Grid_TextColumn(grid, NameTable.DataField_Grid_Expense, string.Empty, string.Empty, string.Empty, 150, Xceed.Grid.HorizontalAlignment.Left, true, 2);
            GridFunctions.Setup_Grid_TextColumn(grid, NameTable.DataField_Grid_CashIn, string.Empty, string.Empty, string.Empty, 85, Xceed.Grid.HorizontalAlignment.Left, canHideVenues, 3);
            GridFunctions.Setup_Grid_TextColumn(grid, NameTable.DataField_Grid_CashOut, string.Empty, string.Empty, string.Empty, 85, Xceed.Grid.HorizontalAlignment.Left, canHideVenues, 4);
            GridFunctions.Setup_Grid_TextColumn(grid, NameTable.DataField_Grid_WinLoss, string.Empty, string.Empty, string.Empty, 85, Xceed.Grid.HorizontalAlignment.Left, true, 5);
            GridFunctions.Setup_Grid_TextColumn(grid, NameTable.DataField_Grid_Total, string.Empty, string.Empty, string.Empty, 90, Xceed.Grid.HorizontalAlignment.Left, true, 6);
            GridFunctions.Setup_Grid_TextColumn(grid, NameTable.DataField_Grid_ROI, string.Empty, string.Empty, string.Empty, 90, Xceed.Grid.HorizontalAlignment.Left, canHideVenues, 7);
            GridFunctions.Setup_Grid_TextColumn(grid, NameTable.DataField_Grid_HourRate, string.Empty, string.Empty, string.Empty, 90, Xceed.Grid.HorizontalAlignment.Left, canHideVenues, 8);

            grid.Visible = true;
            #endregion

            return (grid);

        }

        /// <summary>
        /// Builds a per-game report from UserGame records chosen by the stored tree view state.
        /// Each game gets one row of totals, time played, ROI, hourly rate and standard deviation.
        /// The closing totals row comes from a separately read Statistics object rather than being
        /// summed from the rows.
        /// </summary>
        public static Xceed.Grid.GridControl GetReport_Games()
        {
            Xceed.Grid.GridControl grid = new Xceed.Grid.GridControl();
            Xceed.Grid.DataRow dr = null;
            UserGames usergames = null;
            Statistics stats = null;
            string rptHeadLine = string.Empty;
            // Read once, as in the ledger report; it selects the game type used for the list, the
            // statistics and the headline.
            TreeView_ViewState viewContext = AppSettings.OutlookBar_TreeView_BankRollCtx;

            #region Grid Setup
            grid.BorderStyle = BorderStyle.None;
            grid.ReadOnly = true;
            grid.CanSelect = true;
            grid.BackColor = Color.White;
            grid.RowSelectorPane.Visible = false;
            grid.Font = new Font(AppSettings.App_Grid_FontName, AppSettings.App_Grid_FontSize, System.Drawing.FontStyle.Regular);
            grid.GridLineBackColor = Color.White;
            grid.GridLineColor = Color.White;
            // Add Columns
            grid.Columns.Add(new Xceed.Grid.Column(NameTable.DataField_Grid_DateEntered, typeof(string)));
            grid.Columns.Add(new Xceed.Grid.Column(NameTable.DataField_Grid_Venue, typeof(string)));
            grid.Columns.Add(new Xceed.Grid.Column(NameTable.DataField_Grid_GameName, typeof(string)));
            grid.Columns.Add(new Xceed.Grid.Column(NameTable.DataField_Grid_CashIn, typeof(string)));
            grid.Columns.Add(new Xceed.Grid.Column(NameTable.DataField_Grid_CashOut, typeof(string)));
            grid.Columns.Add(new Xceed.Grid.Column(NameTable.DataField_Grid_WinLoss, typeof(string)));
            grid.Columns.Add(new Xceed.Grid.Column(NameTable.DataField_Grid_TimeBet, typeof(string)));
            grid.Columns.Add(new Xceed.Grid.Column(NameTable.DataField_Grid_ROI, typeof(string)));
            grid.Columns.Add(new Xceed.Grid.Column(NameTable.DataField_Grid_HourRate, typeof(string)));
            // Ten columns; time played and standard deviation appear only in this report.
            grid.Columns.Add(new Xceed.Grid.Column(NameTable.DataField_Grid_StdDev, typeof(string)));
            #endregion
            #region Read Data
            try
            {
                // Each view filters ReadAll2 by its game type, GameType.Null for all types,
                // together with the search dates and venue in AppSettings.
                if (viewContext == TreeView_ViewState.UserGame_All)
                {
                    rptHeadLine = NameTable.Grid_Header_Heading_UserGameReport + DateTime.Now.ToString(AppSettings.App_DateFormat_Grid);
                    usergames = UserGameServices.ReadAll2(GameType.Null, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId);
                    // With search enabled, the statistics use the same game type, dates and venue
                    // as the list. Otherwise they are read by StatisticsType alone, without the
                    // date and venue filters that ReadAll2 still receives.
                    if (AppSettings.App_Search_Enabled)
                    {
                        stats = StatisticsServices.Read(GameType.Null, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId);
                    }
                    else
                    {
                        stats = StatisticsServices.Read(StatisticsType.AllTypes);
                    }
                }
                else if (viewContext == TreeView_ViewState.UserGame_Ring)
                {
                    // Type-specific headlines start with the game type's display name, followed by
                    // the common report label and the generation time.
                    rptHeadLine = Game.GetTypeNameString(GameType.Ring) + NameTable.Grid_Header_Heading_UserGameReport + DateTime.Now.ToString(AppSettings.App_DateFormat_Grid);
                    usergames = UserGameServices.ReadAll2(GameType.Ring, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId);
                    if (AppSettings.App_Search_Enabled)
                    {
                        stats = StatisticsServices.Read(GameType.Ring, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId);
                    }
                    else
                    {
                        stats = StatisticsServices.Read(StatisticsType.Ring);
                    }
                }
                else if (viewContext == TreeView_ViewState.UserGame_Tournament)
                {
                    rptHeadLine = Game.GetTypeNameString(GameType.Tournament) + NameTable.Grid_Header_Heading_UserGameReport + DateTime.Now.ToString(AppSettings.App_DateFormat_Grid);
                    usergames = UserGameServices.ReadAll2(GameType.Tournament, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId);
                    if (AppSettings.App_Search_Enabled)
                    {
                        stats = StatisticsServices.Read(GameType.Tournament, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId);
                    }
                    else
                    {
                        stats = StatisticsServices.Read(StatisticsType.Tournament);
                    }
                }
                else if (viewContext == TreeView_ViewState.UserGame_Table)
                {
                    rptHeadLine = Game.GetTypeNameString(GameType.Table) + NameTable.Grid_Header_Heading_UserGameReport + DateTime.Now.ToString(AppSettings.App_DateFormat_Grid);
                    usergames = UserGameServices.ReadAll2(GameType.Table, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId);
                    if (AppSettings.App_Search_Enabled)
                    {
                        stats = StatisticsServices.Read(GameType.Table, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId);
                    }
                    else
                    {
                        stats = StatisticsServices.Read(StatisticsType.Table);
                    }
                }
                else if (viewContext == TreeView_ViewState.UserGame_SitNGo)
                {
                    rptHeadLine = Game.GetTypeNameString(GameType.SitAndGo) + NameTable.Grid_Header_Heading_UserGameReport + DateTime.Now.ToString(AppSettings.App_DateFormat_Grid);
                    usergames = UserGameServices.ReadAll2(GameType.SitAndGo, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId);
                    if (AppSettings.App_Search_Enabled)
                    {
                        stats = StatisticsServices.Read(GameType.SitAndGo, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId);
                    }
                    else
                    {
                        stats = StatisticsServices.Read(StatisticsType.SitAndGo);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(NameTable.Grid_Message_Error_Data + ex.Message);
            }
            #endregion
            #region Header
            grid.FixedHeaderRows.Clear();
            Image img_Heading = GetImage_FromResource(NameTable.imagePath_GridImage);
            if (img_Heading != null)
            {
                Add_FixedHeaderRow_AsImage(grid, img_Heading);
                Add_FixedHeaderRow_AsSpace(grid, 4);
            }
            // The headline is always the last fixed header row, with or without the image above
            // it.
            Add_FixedHeaderRow_AsHeading_justified(grid, rptHeadLine, Xceed.Grid.HorizontalAlignment.Left);
            #endregion
            #region Data
            grid.BeginInit();
            // Zero-height first data row, followed by the column labels, a rule and an 8-pixel
            // gap, as in the other reports.
            Add_DataRow_AsSpace(grid, 0);
            dr = Add_DataRow_Standard(grid, ROWHEIGHT_GRIDLINE);
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_DateEntered], NameTable.Grid_DataLabel_Date, Xceed.Grid.HorizontalAlignment.Left, true, false, FONTSIZE_ROW);
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_Venue], NameTable.Grid_DataLabel_Location, Xceed.Grid.HorizontalAlignment.Left, true, false, FONTSIZE_ROW);
            // Here the game name has its own column instead of reusing the Expense column.
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_GameName], NameTable.Grid_DataLabel_GameName, Xceed.Grid.HorizontalAlignment.Left, true, false, FONTSIZE_ROW);
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashIn], NameTable.Grid_DataLabel_CashIn, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashOut], NameTable.Grid_DataLabel_CashOut, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_WinLoss], NameTable.Grid_DataLabel_WinLoss, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_TimeBet], NameTable.Grid_DataLabel_Time, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_ROI], NameTable.Grid_DataLabel_ROI, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_HourRate], NameTable.Grid_DataLabel_WinLossRate, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_StdDev], NameTable.Grid_DataLabel_WinLossStdDev, Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);

            dr.EndEdit();
            Add_DataRow_AsSpace_ColorCrement(grid, 2);
            Add_DataRow_AsSpace(grid, 8);

            // One row per game. Values come from each UserGame's precomputed totals and nothing is
            // accumulated here, which is why the totals row depends entirely on stats.
            foreach (UserGame usergame in usergames.Items)
            {
                dr = Add_DataRow_Standard(grid, ROWHEIGHT_GRIDLINE);
                
                dr.Cells[NameTable.DataField_Grid_DateEntered].Value = usergame.UpdatedDate.ToString(AppSettings.App_DateFormat_Grid);
                dr.Cells[NameTable.DataField_Grid_Venue].Value = StringFunctions.GetString(usergame.Venue.Name, string.Empty);
                dr.Cells[NameTable.DataField_Grid_GameName].Value = StringFunctions.GetString(usergame.Name, string.Empty);
                // Cells are found by field name, so filling StdDev before ROI does not change the
                // column order; that order is fixed in the Columns section.
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashIn], StringFunctions.GetDoubleString(usergame.Total_CashIn), Xceed.Grid.HorizontalAlignment.Right, false, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashOut], StringFunctions.GetDoubleString(usergame.Total_CashOut), Xceed.Grid.HorizontalAlignment.Right, false, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_WinLoss], StringFunctions.GetDoubleString(usergame.Total_WinLoss), Xceed.Grid.HorizontalAlignment.Right, false, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_StdDev], StringFunctions.GetDoubleString(usergame.WinLoss_StdDev), Xceed.Grid.HorizontalAlignment.Right, false, false, FONTSIZE_ROW);
                // ROI is multiplied by 100 before formatting, so 0.25 is shown from 25.
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_ROI], StringFunctions.GetRatioString(usergame.WinLoss_ROI * 100), Xceed.Grid.HorizontalAlignment.Right, false, false, FONTSIZE_ROW);
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_HourRate], StringFunctions.GetDoubleString(usergame.WinLoss_HourRate), Xceed.Grid.HorizontalAlignment.Right, false, false, FONTSIZE_ROW);
                // Time played is passed to GetHoursString as a total number of minutes.
                GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_TimeBet], StringFunctions.GetHoursString(usergame.Total_MinutesPlayed), Xceed.Grid.HorizontalAlignment.Right, false, false, FONTSIZE_ROW);

                dr.EndEdit();
            }

            Add_DataRow_AsSpace_ColorCrement(grid, 2);

            // The totals row is filled from the Statistics read, so its figures need not equal a
            // sum of the rows listed above.
            dr = Add_DataRow_Standard(grid, ROWHEIGHT_GRIDLINE);
            dr.Cells[NameTable.DataField_Grid_DateEntered].Value = string.Empty;
            dr.Cells[NameTable.DataField_Grid_Venue].Value = string.Empty;
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashIn], StringFunctions.GetDoubleString(stats.Total_CashIn), Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_CashOut], StringFunctions.GetDoubleString(stats.Total_CashOut), Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_WinLoss], StringFunctions.GetDoubleString(stats.Total_WinLoss), Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_StdDev], StringFunctions.GetDoubleString(stats.WinLoss_StdDev), Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
            // The overall ROI is multiplied by 100 before formatting, the same as the per-game
            // cells.
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_ROI], StringFunctions.GetRatioString(stats.WinLoss_ROI * 100), Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_HourRate], StringFunctions.GetDoubleString(stats.WinLoss_HourRate), Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);
            GridFunctions.FormatCellString(dr.Cells[NameTable.DataField_Grid_TimeBet], StringFunctions.GetHoursString(stats.Total_MinutesPlayed), Xceed.Grid.HorizontalAlignment.Right, true, false, FONTSIZE_ROW);

            dr.EndEdit();

            Add_DataRow_AsSpace_ColorCrement(grid, 2);
            grid.EndInit();

            #endregion
            #region Columns
            // Unlike the other two reports, every amount column here gets Right alignment and the
            // flag true. Widths sum to 955 pixels over indices 0 to 9.
            GridFunctions.Setup_Grid_TextColumn(grid, NameTable.DataField_Grid_DateEntered, string.Empty, string.Empty, string.Empty, 80, Xceed.Grid.HorizontalAlignment.Left, true, 0);
            GridFunctions.Setup_Grid_TextColumn(grid, NameTable.DataField_Grid_Venue, string.Empty, string.Empty, string.Empty, 130, Xceed.Grid.HorizontalAlignment.Left, true, 1);
            GridFunctions.Setup_Grid_TextColumn(grid, NameTable.DataField_Grid_GameName, string.Empty, string.Empty, string.Empty, 150, Xceed.Grid.HorizontalAlignment.Left, true, 2);
            GridFunctions.Setup_Grid_TextColumn(grid, NameTable.DataField_Grid_CashIn, string.Empty, string.Empty, string.Empty, 85, Xceed.Grid.HorizontalAlignment.Right, true, 3);
            GridFunctions.Setup_Grid_TextColumn(grid, NameTable.DataField_Grid_CashOut, string.Empty, string.Empty, string.Empty, 85, Xceed.Grid.HorizontalAlignment.Right, true, 4);
            GridFunctions.Setup_Grid_TextColumn(grid, NameTable.DataField_Grid_WinLoss, string.Empty, string.Empty, string.Empty, 85, Xceed.Grid.HorizontalAlignment.Right, true, 5);
            GridFunctions.Setup_Grid_TextColumn(grid, NameTable.DataField_Grid_TimeBet, string.Empty, string.Empty, string.Empty, 70, Xceed.Grid.HorizontalAlignment.Right, true, 6);
            GridFunctions.Setup_Grid_TextColumn(grid, NameTable.DataField_Grid_ROI, string.Empty, string.Empty, string.Empty, 90, Xceed.Grid.HorizontalAlignment.Right, true, 7);
            GridFunctions.Setup_Grid_TextColumn(grid, NameTable.DataField_Grid_HourRate, string.Empty, string.Empty, string.Empty, 90, Xceed.Grid.HorizontalAlignment.Right, true, 8);
            GridFunctions.Setup_Grid_TextColumn(grid, NameTable.DataField_Grid_StdDev, string.Empty, string.Empty, string.Empty, 90, Xceed.Grid.HorizontalAlignment.Right, true, 9);

            #endregion
            return (grid);
        }
        #endregion
    }
}
