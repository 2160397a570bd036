/*
 * Static helpers for Xceed grids fall into three groups: cell formatters that set a cell's value,
 * alignment, font and colour; column setup methods that configure a named existing column's title,
 * width, visibility, order and format; and readers and selectors that work with the current or
 * selected row. Negative numbers are coloured with ColorFunctions.Grid_Cell_ForeColor_Negative and
 * other numbers with Grid_Cell_ForeColor_Numbers, while number and time text comes from
 * StringFunctions. Most readers find the current row by scanning SelectedRows for the first row
 * whose IsSelected is true. ContextCurrentRowSave or ContextCurrentRowSaveValue store a key string
 * in grid.Tag, and ContextCurrentRowRestore later reads that Tag to reselect the row holding that
 * key, so a save has to run before the grid is reloaded and the restore after it. Parent and child
 * lookups treat an integer key column as a numbered sequence and step one below or one above the
 * selected row's key.
 */
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Mail;

namespace mitaVio
{
    /// <summary>
    /// All members are static and keep no state of their own; the only state they share between
    /// calls is grid.Tag, written by the context-menu save methods and read by the restore.
    /// </summary>
    public class GridFunctions
    {
        public GridFunctions()
        {}
        #region Columns and Cells Functions
        /// <summary>
        /// Zero or negative widths are ignored, so the column keeps its current width; e.g. a width
        /// of 0 leaves a 120-pixel column at 120.
        /// </summary>
        public static void Set_Column_Width(Xceed.Grid.Column gridColumn, int width)
        {
            if (width > 0)
            {
                gridColumn.Width = width;
            }
        }

        /// <summary>
        /// Stores the double itself rather than text, so how it is displayed is left to the column;
        /// the colour is chosen by sign, with 0 counted as non-negative.
        /// </summary>
        public static void FormatCellPercentage(Xceed.Grid.Cell cell, double value)
        {
            // Any exception from the cell is swallowed, as in every formatter here, so a failed
            // format can leave the cell partly updated with no signal to the caller.
            try
            {
                cell.Value = value;
                cell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                if (value < 0)
                {
                    cell.ForeColor = ColorFunctions.Grid_Cell_ForeColor_Negative;
                }
                else
                {
                    cell.ForeColor = ColorFunctions.Grid_Cell_ForeColor_Numbers;
                }
            }
            catch{}
        }//FormatCellPercentage

        /// <summary>
        /// Turns a fraction into percentage text: 0.125 is scaled to 12.5 before
        /// StringFunctions.GetRatioString formats it, and the cell then holds that string rather
        /// than a number.
        /// </summary>
        public static void FormatCellPercentage2(Xceed.Grid.Cell cell, double value)
        {
            double val = 0;
            try
            {
                val = value * 100.0;
                cell.Value = StringFunctions.GetRatioString(val);
                cell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                // The colour test uses the unscaled value; multiplying by 100 keeps the sign, so
                // the colour is the same either way.
                if (value < 0)
                {
                    cell.ForeColor = ColorFunctions.Grid_Cell_ForeColor_Negative;
                }
                else
                {
                    cell.ForeColor = ColorFunctions.Grid_Cell_ForeColor_Numbers;
                }
            }
            catch { }
        }//FormatCellPercentage2

        /// <summary>
        /// Only negative values get a colour here; zero or positive values leave whatever ForeColor
        /// the cell already had, which matters when a cell is reformatted after its value changes
        /// sign.
        /// </summary>
        public static void FormatCellDouble(Xceed.Grid.Cell cell, double value)
        {
            try
            {
                cell.Value = StringFunctions.GetDoubleString(value);
                cell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                if (value < 0)
                {
                    cell.ForeColor = ColorFunctions.Grid_Cell_ForeColor_Negative;
                }
            }
            catch { }
        }//FormatCellDouble

        /// <summary>
        /// Same text and alignment as FormatCellDouble, but non-negative values are also reset to
        /// the numbers colour, so a cell that was negative before does not keep the negative
        /// colour.
        /// </summary>
        public static void FormatCellDouble2(Xceed.Grid.Cell cell, double value)
        {
            try
            {
                cell.Value = StringFunctions.GetDoubleString(value);
                cell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                if (value < 0)
                {
                    cell.ForeColor = ColorFunctions.Grid_Cell_ForeColor_Negative;
                }
                else
                {
                    cell.ForeColor = ColorFunctions.Grid_Cell_ForeColor_Numbers;
                }
            }
            catch { }
        }//FormatCellDouble2

        /// <summary>
        /// Builds a new Font from the application grid font name on every call, with the style
        /// chosen from the two flags; fontSize is in points because the Font(string, float,
        /// FontStyle) constructor is used.
        /// </summary>
        public static void FormatCellString(Xceed.Grid.Cell cell, string text, Xceed.Grid.HorizontalAlignment horAlignment, bool fontBold, bool fontUnderline, int fontSize)
        {
            try
            {
                cell.Value = text;
                cell.HorizontalAlignment = horAlignment;
                // fontUnderline != false is simply fontUnderline being true; the four branches
                // cover the four flag combinations, e.g. bold true and underline false gives
                // FontStyle.Bold alone.
                if (fontBold && fontUnderline != false)
                {
                    //both
                    cell.Font = new System.Drawing.Font(ralbeMex.AppSettings.App_Grid_FontName, fontSize, FontStyle.Bold | FontStyle.Underline);
                }
                else if (fontBold && fontUnderline == false)
                {
                    //bold only
                    cell.Font = new System.Drawing.Font(ralbeMex.AppSettings.App_Grid_FontName, fontSize, FontStyle.Bold);
                }
                else if (fontBold == false && fontUnderline != false)
                {
                    //underline only
                    cell.Font = new System.Drawing.Font(ralbeMex.AppSettings.App_Grid_FontName, fontSize, FontStyle.Underline);
                }
                else
                {
                    //regular
                    cell.Font = new System.Drawing.Font(ralbeMex.AppSettings.App_Grid_FontName, fontSize, FontStyle.Regular);
                }
            }
            catch { }
        }//FormatCellString

        /// <summary>
        /// Stores the raw number and sets only the colour; unlike the other numeric formatters it
        /// does not set the horizontal alignment.
        /// </summary>
        public static void FormatCellCurrency(Xceed.Grid.Cell cell, double value)
        {
            try
            {
                cell.Value = value;
                if (value < 0)
                {
                    cell.ForeColor = ColorFunctions.Grid_Cell_ForeColor_Negative;
                }
                else
                {
                    cell.ForeColor = ColorFunctions.Grid_Cell_ForeColor_Numbers;
                }
            }
            catch { }
        }//FormatCellCurrency

        /// <summary>
        /// Stores value.ToString() with the default format, e.g. 1500 becomes "1500" with no group
        /// separator, whereas FormatCellInteger stores the int itself.
        /// </summary>
        public static void FormatCellInteger2(Xceed.Grid.Cell cell, int value)
        {
            try
            {
                cell.Value = value.ToString();
                cell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                cell.ForeColor = ColorFunctions.Grid_Cell_ForeColor_Numbers;
            }
            catch { }
        }//FormatCellInteger2

        /// <summary>
        /// Integers get no negative colour: every value, including a negative one, is shown in the
        /// numbers colour.
        /// </summary>
        public static void FormatCellInteger(Xceed.Grid.Cell cell, int value)
        {
            try
            {
                cell.Value = value;
                cell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                cell.ForeColor = ColorFunctions.Grid_Cell_ForeColor_Numbers;
            }
            catch { }
        }//FormatCellInteger

        /// <summary>
        /// Passes value to StringFunctions.GetHoursString and stores the returned text; negative
        /// values are not given the negative colour.
        /// </summary>
        public static void FormatCellMinutes(Xceed.Grid.Cell cell, int value)
        {
            try
            {
                cell.Value = StringFunctions.GetHoursString(value);
                cell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                cell.ForeColor = ColorFunctions.Grid_Cell_ForeColor_Numbers;
            }
            catch { }
        }//FormatCellMinutes

        /// <summary>
        /// Body is identical to FormatCellMinutes.
        /// </summary>
        public static void FormatCellMinutes2(Xceed.Grid.Cell cell, int value)
        {
            try
            {
                cell.Value = StringFunctions.GetHoursString(value);
                cell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                cell.ForeColor = ColorFunctions.Grid_Cell_ForeColor_Numbers;
            }
            catch { }
        }//FormatCellMinutes2
        #endregion

        #region Grid Functions
        /// <summary>
        /// Brackets both clears with BeginInit and EndInit so the two collections change within one
        /// initialization pass; fixed footer rows are removed as well as data rows, and either
        /// collection may be null, which the checks allow for.
        /// </summary>
        public static void ClearGrid(Xceed.Grid.GridControl grid)
        {
            try
            {
                grid.BeginInit();
                if (grid.FixedFooterRows != null)
                {
                    grid.FixedFooterRows.Clear();
                }
                if (grid.DataRows != null)
                {
                    grid.DataRows.Clear();
                }
                grid.EndInit();
            }
            catch { }
        }

        /// <summary>
        /// Flips a bool column on the first selected row by parsing the cell's text with
        /// bool.Parse, so the cell must hold True or False in any case; there is no try here, so a
        /// null value or other text raises an exception to the caller.
        /// </summary>
        public static void ToggleCheckBoxValue(Xceed.Grid.GridControl grid, string columnName)
        {
            bool cVal = false;
            foreach (Xceed.Grid.CellRow cr in grid.SelectedRows)
            {
                if (cr.IsSelected)
                {
                    cVal = bool.Parse(cr.Cells[columnName].Value.ToString());
                    cr.BeginEdit();
                    if (cVal == true)
                    {
                        cr.Cells[columnName].Value = false;
                    }
                    else
                    {
                        cr.Cells[columnName].Value = true;
                    }
                    cr.EndEdit();
                    // Only the first selected row is toggled, even when several rows are selected.
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the position, within the first selected row's Cells, of the cell whose IsCurrent
        /// is true; 0 is returned for the first column and also when nothing is selected or no cell
        /// is current, so callers cannot tell these cases apart.
        /// </summary>
        public static int GetCurrentColumnIndex(Xceed.Grid.GridControl grid)
        {
            int num = 0;
            foreach (Xceed.Grid.CellRow cr in grid.SelectedRows)
            {
                if (cr.IsSelected)
                {
                    // The inner break stops at the first current cell and the outer break stops
                    // after the first selected row, whether or not a current cell was found.
                    for (int x = 0; x < cr.Cells.Count; x++)
                    {
                        if (cr.Cells[x].IsCurrent == true)
                        {
                            num = x;
                            break;
                        }
                    }
                    break;
                }
            }
            return num;
        }//GetCurrentColumnIndex

        /// <summary>
        /// Reads the named cell of the first selected row as text, or string.Empty when no row is
        /// selected; there is no try, so an unknown column name or a null value raises an exception
        /// to the caller.
        /// </summary>
        public static string GetCurrentCellString(Xceed.Grid.GridControl grid, string columnName)
        {
            string text = string.Empty;
            foreach (Xceed.Grid.CellRow cr in grid.SelectedRows)
            {
                if (cr.IsSelected)
                {
                    text = cr.Cells[columnName].Value.ToString();
                    break;
                }
            }
            return text;
        }

        /// <summary>
        /// Positional twin of the overload above, indexing Cells by number, with the same absence
        /// of a try block.
        /// </summary>
        public static string GetCurrentCellString(Xceed.Grid.GridControl grid, int columnNum)
        {
            string text = string.Empty;
            foreach (Xceed.Grid.CellRow cr in grid.SelectedRows)
            {
                if (cr.IsSelected)
                {
                    text = cr.Cells[columnNum].Value.ToString();
                    break;
                }
            }
            return text;
        }//GetCurrentCellString

        /// <summary>
        /// Works on a row the caller already holds, without checking selection; -1 stands for any
        /// failure, such as a null value, an unknown column or text that is not an integer: "12"
        /// gives 12, while "12.5" or "" gives -1, the same as a cell that really holds -1.
        /// </summary>
        public static int GetCurrentCellInteger(Xceed.Grid.CellRow cr, string columnName)
        {
            int num = -1;
            try
            {
                num = int.Parse(cr.Cells[columnName].Value.ToString());
            }
            catch
            {
                num = -1;
            }
            return num;
        }//GetCurrentCellInteger

        /// <summary>
        /// Row-based string reader that returns string.Empty instead of throwing, so an empty cell
        /// and a null or unreadable one look the same.
        /// </summary>
        public static string GetCurrentCellString(Xceed.Grid.CellRow cr, string columnName)
        {
            string text = string.Empty;
            try
            {
                text = cr.Cells[columnName].Value.ToString();
            }
            catch
            {
                text = string.Empty;
            }
            return text;
        }//GetCurrentCellString

        /// <summary>
        /// Unlike the other grid readers this one does not test IsSelected: it tries each row in
        /// SelectedRows in order and returns the first value that parses, so a bad value in one row
        /// falls through to the next; -1 if none parse or nothing is selected.
        /// </summary>
        public static int GetCurrentCellInteger(Xceed.Grid.GridControl grid, int columnNum)
        {
            int num = -1;
            foreach (Xceed.Grid.CellRow cr in grid.SelectedRows)
            {
                try
                {
                    num = int.Parse(cr.Cells[columnNum].Value.ToString());
                    break;
                }
                catch
                {
                    num = -1;
                }
            }
            return num;
        }//GetCurrentCellInteger

        /// <summary>
        /// Tests IsSelected and, like the positional overload, moves on to the next selected row
        /// when parsing fails; e.g. selected rows holding "x" then "7" give 7, and "x" alone gives
        /// -1.
        /// </summary>
        public static int GetCurrentCellInteger(Xceed.Grid.GridControl grid, string columnName)
        {
            int num = -1;
            foreach (Xceed.Grid.CellRow cr in grid.SelectedRows)
            {
                if (cr.IsSelected)
                {
                    try
                    {
                        num = int.Parse(cr.Cells[columnName].Value.ToString());
                        break;
                    }
                    catch
                    {
                        num = -1;
                    }
                }
            }
            return num;
        }//GetCurrentCellInteger

        /// <summary>
        /// double.Parse uses the current culture, so "1,5" reads as 1.5 only where the comma is the
        /// decimal separator; 0.0 is returned on failure or with no selection, the same as a real
        /// zero.
        /// </summary>
        public static double GetCurrentCellDouble(Xceed.Grid.GridControl grid, string columnName)
        {
            double num = 0.0;
            foreach (Xceed.Grid.CellRow cr in grid.SelectedRows)
            {
                if (cr.IsSelected)
                {
                    try
                    {
                        num = double.Parse(cr.Cells[columnName].Value.ToString());
                        break;
                    }
                    catch
                    {
                        num = 0.0;
                    }
                }
            }
            return num;
        }//GetCurrentCellDouble

        /// <summary>
        /// false means a stored false, no selection, or text that bool.Parse rejects; a failure
        /// falls through to the next selected row, as in the integer readers.
        /// </summary>
        public static bool GetCurrentCellBoolean(Xceed.Grid.GridControl grid, string columnName)
        {
            bool val = false;
            foreach (Xceed.Grid.CellRow cr in grid.SelectedRows)
            {
                if (cr.IsSelected)
                {
                    try
                    {
                        val = bool.Parse(cr.Cells[columnName].Value.ToString());
                        break;
                    }
                    catch
                    {
                        val = false;
                    }
                }
            }
            return val;
        }//GetCurrentCellBoolean

        /// <summary>
        /// Positional twin of the boolean reader above.
        /// </summary>
        public static bool GetCurrentCellBoolean(Xceed.Grid.GridControl grid, int columnNum)
        {
            bool val = false;
            foreach (Xceed.Grid.CellRow cr in grid.SelectedRows)
            {
                if (cr.IsSelected)
                {
                    try
                    {
                        val = bool.Parse(cr.Cells[columnNum].Value.ToString());
                        break;
                    }
                    catch
                    {
                        val = false;
                    }
                }
            }
            return val;
        }//GetCurrentCellBoolean

        /// <summary>
        /// Scans every data row and keeps the last value greater than 0, but a row that fails to
        /// parse resets the result to 0 and later rows may set it again; e.g. 3, 0, 5 gives 5, then
        /// 3, -2 gives 3, and 3, "x" gives 0.
        /// </summary>
        public static int GetLastRowCellInteger(Xceed.Grid.GridControl grid, string columnName)
        {
            int num = 0;
            int count = 0;
            foreach (Xceed.Grid.CellRow cr in grid.DataRows)
            {
                try
                {
                    count = int.Parse(cr.Cells[columnName].Value.ToString());
                    if (count > 0)
                    {
                        num = count;
                    }
                }
                catch
                {
                    num = 0;
                }
            }
            return num;
        }//GetLastRowCellInteger

        /// <summary>
        /// Takes the key of the first selected row and returns columnName from the data row whose
        /// key is one less; e.g. a selected key of 5 looks up the row keyed 4. With no selection
        /// the key stays 0, so the row keyed -1 is sought. Returns -1 when no row matches or when
        /// any key or value fails to parse, including rows scanned before the match.
        /// </summary>
        public static int GetParentCellInteger(Xceed.Grid.GridControl grid, string columnKeyName, string columnName)
        {
            int pKey = 0;
            int myKey = 0;
            int count = 0;
            int num = -1;
            foreach (Xceed.Grid.CellRow cr in grid.SelectedRows)
            {
                if (cr.IsSelected)
                {
                    try
                    {
                        pKey = int.Parse(cr.Cells[columnKeyName].Value.ToString());
                        break;
                    }
                    catch
                    {
                        return -1;
                    }
                }
            }
            // Only an exact key of pKey - 1 matches; if the keys skip that number, the result
            // stays -1.
            myKey = pKey - 1;
            foreach (Xceed.Grid.CellRow cr in grid.DataRows)
            {
                try
                {
                    count = int.Parse(cr.Cells[columnKeyName].Value.ToString());
                    if (count == myKey)
                    {
                        // A value that does not parse here falls into the same catch and also
                        // gives -1.
                        num = int.Parse(cr.Cells[columnName].Value.ToString());
                        break;
                    }
                }
                catch
                {
                    return -1;
                }
            }
            return num;
        }//GetParentCellInteger

        /// <summary>
        /// String version of GetParentCellInteger: same key search, but string.Empty for no match
        /// or any parse failure, so an empty parent cell and a missing parent look the same.
        /// </summary>
        public static string GetParentCellString(Xceed.Grid.GridControl grid, string columnKeyName, string columnName)
        {
            int pKey = 0;
            int myKey = 0;
            int count = 0;
            string num = string.Empty;
            foreach (Xceed.Grid.CellRow cr in grid.SelectedRows)
            {
                if (cr.IsSelected)
                {
                    try
                    {
                        pKey = int.Parse(cr.Cells[columnKeyName].Value.ToString());
                        break;
                    }
                    catch
                    {
                        return string.Empty;
                    }
                }
            }
            myKey = pKey - 1;
            foreach (Xceed.Grid.CellRow cr in grid.DataRows)
            {
                try
                {
                    count = int.Parse(cr.Cells[columnKeyName].Value.ToString());
                    if (count == myKey)
                    {
                        num = cr.Cells[columnName].Value.ToString();
                        break;
                    }
                }
                catch
                {
                    return string.Empty;
                }
            }
            return num;
        }//GetParentCellString

        /// <summary>
        /// Mirror of GetParentCellInteger that looks one key above: a selected key of 5 reads the
        /// row keyed 6, and with no selection key 1 is sought.
        /// </summary>
        public static int GetChildCellInteger(Xceed.Grid.GridControl grid, string columnKeyName, string columnName)
        {
            int pKey = 0;
            int myKey = 0;
            int count = 0;
            int num = -1;
            foreach (Xceed.Grid.CellRow cr in grid.SelectedRows)
            {
                if (cr.IsSelected)
                {
                    try
                    {
                        pKey = int.Parse(cr.Cells[columnKeyName].Value.ToString());
                        break;
                    }
                    catch
                    {
                        return -1;
                    }
                }
            }
            myKey = pKey + 1;
            foreach (Xceed.Grid.CellRow cr in grid.DataRows)
            {
                try
                {
                    count = int.Parse(cr.Cells[columnKeyName].Value.ToString());
                    if (count == myKey)
                    {
                        num = int.Parse(cr.Cells[columnName].Value.ToString());
                        break;
                    }
                }
                catch
                {
                    return -1;
                }
            }
            return num;
        }//GetChildCellInteger

        /// <summary>
        /// String version of GetChildCellInteger, returning string.Empty on no match or any parse
        /// failure.
        /// </summary>
        public static string GetChildCellString(Xceed.Grid.GridControl grid, string columnKeyName, string columnName)
        {
            int pKey = 0;
            int myKey = 0;
            int count = 0;
            string num = string.Empty;
            foreach (Xceed.Grid.CellRow cr in grid.SelectedRows)
            {
                if (cr.IsSelected)
                {
                    try
                    {
                        pKey = int.Parse(cr.Cells[columnKeyName].Value.ToString());
                        break;
                    }
                    catch
                    {
                        return string.Empty;
                    }
                }
            }
            myKey = pKey + 1;
            foreach (Xceed.Grid.CellRow cr in grid.DataRows)
            {
                try
                {
                    count = int.Parse(cr.Cells[columnKeyName].Value.ToString());
                    if (count == myKey)
                    {
                        num = cr.Cells[columnName].Value.ToString();
                        break;
                    }
                }
                catch
                {
                    return string.Empty;
                }
            }
            return num;
        }//GetChildCellString

        /// <summary>
        /// Configures an existing column found by mappingName; none of the setup methods add
        /// columns or catch errors, so a name not in grid.Columns raises an exception. The "C"
        /// specifier shows the value in the current culture's currency format.
        /// </summary>
        public static void Setup_Grid_CurrencyColumn(Xceed.Grid.GridControl grid, string mappingName, string title, string ctlFormat, string nullText, int width, bool isVisible, int visibleIndex)
        {
            grid.Columns[mappingName].Title = title;
            grid.Columns[mappingName].NullText = nullText;
            grid.Columns[mappingName].Width = width;
            grid.Columns[mappingName].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
            grid.Columns[mappingName].Visible = isVisible;
            grid.Columns[mappingName].VisibleIndex = visibleIndex;
            grid.Columns[mappingName].FormatSpecifier = @"C";
        }//Setup_Grid_CurrencyColumn

        /// <summary>
        /// Same settings as the GridControl overload, applied to a DetailGrid's columns.
        /// </summary>
        public static void Setup_Grid_CurrencyColumn(Xceed.Grid.DetailGrid grid, string mappingName, string title, string ctlFormat, string nullText, int width, bool isVisible, int visibleIndex)
        {
            grid.Columns[mappingName].Title = title;
            grid.Columns[mappingName].NullText = nullText;
            grid.Columns[mappingName].Width = width;
            grid.Columns[mappingName].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
            grid.Columns[mappingName].Visible = isVisible;
            grid.Columns[mappingName].VisibleIndex = visibleIndex;
            grid.Columns[mappingName].FormatSpecifier = @"C";
        }//Setup_Grid_CurrencyColumn

        /// <summary>
        /// "P1" multiplies by 100 and appends the culture's percent sign with one decimal, so a
        /// stored 0.125 shows as 12.5 with a percent sign, the exact spacing depending on culture.
        /// </summary>
        public static void Setup_Grid_PercentageColumn(Xceed.Grid.GridControl grid, string mappingName, string title, string ctlFormat, string nullText, int width, bool isVisible, int visibleIndex)
        {
            grid.Columns[mappingName].Title = title;
            grid.Columns[mappingName].NullText = nullText;
            grid.Columns[mappingName].Width = width;
            grid.Columns[mappingName].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
            grid.Columns[mappingName].Visible = isVisible;
            grid.Columns[mappingName].VisibleIndex = visibleIndex;
            grid.Columns[mappingName].FormatSpecifier = @"P1";
        }//Setup_Grid_PercentageColumn

        /// <summary>
        /// Unlike the GridControl overload, the quoted '%' is a literal, so nothing is multiplied:
        /// a stored 12.5 shows as 12.5% and 1234.5 as 1,234.5%, which means values here must
        /// already be in percent.
        /// </summary>
        public static void Setup_Grid_PercentageColumn(Xceed.Grid.DetailGrid grid, string mappingName, string title, string ctlFormat, string nullText, int width, bool isVisible, int visibleIndex)
        {
            grid.Columns[mappingName].Title = title;
            grid.Columns[mappingName].NullText = nullText;
            grid.Columns[mappingName].Width = width;
            grid.Columns[mappingName].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
            grid.Columns[mappingName].Visible = isVisible;
            grid.Columns[mappingName].VisibleIndex = visibleIndex;
            grid.Columns[mappingName].FormatSpecifier = @"#,0.0#'%'";
        }//Setup_Grid_PercentageColumn

        /// <summary>
        /// Sets no FormatSpecifier, unlike the currency and percentage setups, and always aligns
        /// right.
        /// </summary>
        public static void Setup_Grid_IntegerColumn(Xceed.Grid.GridControl grid, string mappingName, string title, string ctlFormat, string nullText, int width, bool isVisible, int visibleIndex)
        {
            grid.Columns[mappingName].Title = title;
            grid.Columns[mappingName].NullText = nullText;
            grid.Columns[mappingName].Width = width;
            grid.Columns[mappingName].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
            grid.Columns[mappingName].Visible = isVisible;
            grid.Columns[mappingName].VisibleIndex = visibleIndex;
        }//Setup_Grid_IntegerColumn

        /// <summary>
        /// DetailGrid twin of the integer column setup.
        /// </summary>
        public static void Setup_Grid_IntegerColumn(Xceed.Grid.DetailGrid grid, string mappingName, string title, string ctlFormat, string nullText, int width, bool isVisible, int visibleIndex)
        {
            grid.Columns[mappingName].Title = title;
            grid.Columns[mappingName].NullText = nullText;
            grid.Columns[mappingName].Width = width;
            grid.Columns[mappingName].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
            grid.Columns[mappingName].Visible = isVisible;
            grid.Columns[mappingName].VisibleIndex = visibleIndex;
        }//Setup_Grid_IntegerColumn

        /// <summary>
        /// Each call builds its own DateTimeFormatInfo whose ShortDatePattern comes from
        /// AppSettings.App_DateFormat_Grid, and the "d" specifier then renders dates with that
        /// pattern instead of the machine's culture; the provider's other fields keep the invariant
        /// defaults of a new DateTimeFormatInfo.
        /// </summary>
        public static void Setup_Grid_DateTimeColumn(Xceed.Grid.GridControl grid, string mappingName, string title, string ctlFormat, string nullText, int width, Xceed.Grid.HorizontalAlignment horAlignment, bool isVisible, int visibleIndex)
        {
            DateTimeFormatInfo myFormater = new DateTimeFormatInfo();
            myFormater.ShortDatePattern = ralbeMex.AppSettings.App_DateFormat_Grid;
            grid.Columns[mappingName].Title = title;
            grid.Columns[mappingName].NullText = nullText;
            grid.Columns[mappingName].Width = width;
            grid.Columns[mappingName].HorizontalAlignment = horAlignment;
            grid.Columns[mappingName].Visible = isVisible;
            grid.Columns[mappingName].VisibleIndex = visibleIndex;
            grid.Columns[mappingName].FormatSpecifier = @"d";
            grid.Columns[mappingName].FormatProvider = myFormater;
        }//Setup_Grid_DateTimeColumn

        /// <summary>
        /// DetailGrid twin of the date column setup.
        /// </summary>
        public static void Setup_Grid_DateTimeColumn(Xceed.Grid.DetailGrid grid, string mappingName, string title, string ctlFormat, string nullText, int width, Xceed.Grid.HorizontalAlignment horAlignment, bool isVisible, int visibleIndex)
        {
            DateTimeFormatInfo myFormater = new DateTimeFormatInfo();
            myFormater.ShortDatePattern = ralbeMex.AppSettings.App_DateFormat_Grid;
            grid.Columns[mappingName].Title = title;
            grid.Columns[mappingName].NullText = nullText;
            grid.Columns[mappingName].Width = width;
            grid.Columns[mappingName].HorizontalAlignment = horAlignment;
            grid.Columns[mappingName].Visible = isVisible;
            grid.Columns[mappingName].VisibleIndex = visibleIndex;
            grid.Columns[mappingName].FormatSpecifier = @"d";
            grid.Columns[mappingName].FormatProvider = myFormater;
        }//Setup_Grid_DateTimeColumn

        /// <summary>
        /// Like the integer setup but with a caller-chosen alignment instead of always right.
        /// </summary>
        public static void Setup_Grid_TextColumn(Xceed.Grid.GridControl grid, string mappingName, string title, string ctlFormat, string nullText, int width, Xceed.Grid.HorizontalAlignment horAlignment, bool isVisible, int visibleIndex)
        {
            grid.Columns[mappingName].Title = title;
            grid.Columns[mappingName].NullText = nullText;
            grid.Columns[mappingName].Width = width;
            grid.Columns[mappingName].HorizontalAlignment = horAlignment;
            grid.Columns[mappingName].Visible = isVisible;
            grid.Columns[mappingName].VisibleIndex = visibleIndex;
        }//Setup_Grid_TextColumn

        public static void Setup_Grid_TextColumn(Xceed.Grid.DetailGrid grid, string mappingName, string title, string ctlFormat, string nullText, int width, Xceed.Grid.HorizontalAlignment horAlignment, bool isVisible, int visibleIndex)
        {
            grid.Columns[mappingName].Title = title;
            grid.Columns[mappingName].NullText = nullText;
            grid.Columns[mappingName].Width = width;
            grid.Columns[mappingName].HorizontalAlignment = horAlignment;
            grid.Columns[mappingName].Visible = isVisible;
            grid.Columns[mappingName].VisibleIndex = visibleIndex;
        }//Setup_Grid_TextColumn

        /// <summary>
        /// The same GridComboBox instance is assigned as both editor and viewer; NullText is not
        /// set here, unlike the text setup.
        /// </summary>
        public static void Setup_Grid_ComboColumn(Xceed.Grid.GridControl grid, Xceed.Grid.Editors.GridComboBox combo, string mappingName, string title, int width, Xceed.Grid.HorizontalAlignment horAlignment, bool isVisible, int visibleIndex)
        {
            grid.Columns[mappingName].CellEditor = combo;
            grid.Columns[mappingName].CellViewer = combo;
            grid.Columns[mappingName].Title = title;
            grid.Columns[mappingName].Width = width;
            grid.Columns[mappingName].HorizontalAlignment = horAlignment;
            grid.Columns[mappingName].Visible = isVisible;
            grid.Columns[mappingName].VisibleIndex = visibleIndex;
        }//Setup_Grid_ComboColumn

        /// <summary>
        /// Uses the one GridCheckBox as both editor and viewer, as the combo setup does.
        /// </summary>
        public static void Setup_Grid_CheckboxColumn(Xceed.Grid.GridControl grid, Xceed.Grid.Editors.GridCheckBox check, string mappingName, string title, int width, Xceed.Grid.HorizontalAlignment horAlignment, bool isVisible, int visibleIndex)
        {
            grid.Columns[mappingName].CellEditor = check;
            grid.Columns[mappingName].CellViewer = check;
            grid.Columns[mappingName].Title = title;
            grid.Columns[mappingName].Width = width;
            grid.Columns[mappingName].HorizontalAlignment = horAlignment;
            grid.Columns[mappingName].Visible = isVisible;
            grid.Columns[mappingName].VisibleIndex = visibleIndex;
        }//Setup_Grid_CheckboxColumn

        /// <summary>
        /// Only a viewer is set, a new GridImageBox on each call, and no editor is assigned here.
        /// </summary>
        public static void Setup_Grid_BitmapColumn(Xceed.Grid.GridControl grid, string mappingName, string title, int width, Xceed.Grid.HorizontalAlignment horAlignment, bool isVisible, int visibleIndex)
        {
            grid.Columns[mappingName].CellViewer = new Xceed.Grid.Editors.GridImageBox();
            grid.Columns[mappingName].Title = title;
            grid.Columns[mappingName].Width = width;
            grid.Columns[mappingName].HorizontalAlignment = horAlignment;
            grid.Columns[mappingName].Visible = isVisible;
            grid.Columns[mappingName].VisibleIndex = visibleIndex;
        }//Setup_Grid_BitmapColumn
        #endregion

        #region Context Menu - Current Cell Restore
        /// <summary>
        /// Stores the selected row's key as a string in grid.Tag for ContextCurrentRowRestore. Tag
        /// is cleared before each selected row is tried, so if every read fails Tag is null and a
        /// restore falls back to the first row; with no selected row Tag keeps its earlier value.
        /// </summary>
        public static void ContextCurrentRowSave(Xceed.Grid.GridControl grid, string columnName)
        {
            foreach (Xceed.Grid.CellRow cr in grid.SelectedRows)
            {
                if (cr.IsSelected)
                {
                    grid.Tag = null;
                    try
                    {
                        grid.Tag = cr.Cells[columnName].Value.ToString();
                        break;
                    }
                    catch
                    {}
                }
            }
        }//ContextCurrentRowSave

        /// <summary>
        /// Clears the selection and stores a caller-supplied key, for when the row to reselect is
        /// known without one being selected; the value must match the ToString form of the cells
        /// that ContextCurrentRowRestore compares, e.g. "42" for an int key of 42.
        /// </summary>
        public static void ContextCurrentRowSaveValue(Xceed.Grid.GridControl grid, string cellValue)
        {
            grid.SelectedRows.Clear();
            grid.Tag = cellValue;
        }//ContextCurrentRowSaveValue

        /// <summary>
        /// Matches rows by comparing each cell's text with the saved Tag, so keys compare as
        /// strings: "42" matches an int 42 but "042" does not. A null or empty Tag makes the first
        /// data row current, if there is one, and leaves selection untouched.
        /// </summary>
        public static void ContextCurrentRowRestore(Xceed.Grid.GridControl grid, string columnName)
        {
            int num = 0;
            string text = string.Empty;
            if (grid.Tag != null)
            {
                text = grid.Tag.ToString();
            }
            if (text.Length == 0)
            {
                if (grid.DataRows.Count > 0)
                {
                    grid.CurrentRow = grid.DataRows[0];
                }
                return;
            }
            foreach (Xceed.Grid.CellRow cr in grid.DataRows)
            {
                // Rows are deselected as the scan passes them; because of the break, rows after
                // the match keep their previous selection, and with no match every row ends
                // deselected and CurrentRow is unchanged.
                cr.IsSelected = false;
                try
                {
                    //select appropriate row
                    if (cr.Cells[columnName].Value.ToString() == text)
                    {
                        // num counts the rows scanned so far, so DataRows[num] is the matching row
                        // cr itself.
                        grid.CurrentRow = grid.DataRows[num];
                        cr.IsSelected = true;
                        break;
                    }
                }
                catch
                {
                    // A cell that cannot be read ends the restore at once, leaving the earlier
                    // rows deselected and CurrentRow unchanged by this call.
                    return;
                }
                num++;
            }
        }//ContextCurrentRowRestore
        #endregion

        #region Select Grid Row
        /// <summary>
        /// Makes the row whose column holds columnValue current and selected, falling back to the
        /// first data row. Values of 0 or less skip the search entirely, so the first row is used
        /// and the other rows keep their selection.
        /// </summary>
        public static void Select_GridRow(Xceed.Grid.GridControl grid, string columnName, int columnValue)
        {
            bool found = false;
            int num = 0;
            if (columnValue > 0)
            {
                // The scan does not stop at a match: each non-matching row is deselected, every
                // match stays selected, and the last match becomes CurrentRow; e.g. two rows
                // holding 7 both end selected, with the second one current.
                foreach (Xceed.Grid.CellRow cr in grid.DataRows)
                {
                    cr.IsSelected = false;
                    if (StringFunctions.GetInteger(cr.Cells[columnName].Value) == columnValue)
                    {
                        grid.CurrentRow = grid.DataRows[num];
                        cr.IsSelected = true;
                        found = true;
                    }
                    num++;
                }
            }
            num = 0;
            // Fallback when nothing matched or columnValue was not positive; the loop with break
            // only takes the first row if one exists, so an empty grid is left as it is.
            if (found == false)
            {
                foreach (Xceed.Grid.CellRow cr in grid.DataRows)
                {
                    grid.CurrentRow = grid.DataRows[num];
                    cr.IsSelected = true;
                    break;
                }
            }
        }//Select_GridRow
        #endregion
    }//end class
}//end namespace
