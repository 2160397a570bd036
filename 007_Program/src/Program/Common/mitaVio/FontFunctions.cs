/*
 * Wraps the Windows Forms font dialog and the style flags of a RichTextBox selection. GetFontName
 * shows a dialog without effects or colour and returns only the chosen family name. TextSetFont
 * applies a full dialog choice, both font and colour, to the current selection. The bold, italic
 * and underline toggles read all three flags from the selection font, flip one, and pass all three
 * to TextSetFontStyle, which rebuilds the font with that style set. Methods that change a
 * selection then return focus to the control when it can take it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace mitaVio
{
    public class FontFunctions
    {
        public FontFunctions()
        {
        }

        /// <summary>
        /// Returns an empty string when the user cancels, so callers should treat empty as no
        /// choice. The Font constructor used here reads defaultFontSize in points.
        /// </summary>
        public static string GetFontName(string defaultFontName, int defaultFontSize)
        {
            string fontName = string.Empty;

            FontDialog fontDlg = new FontDialog();
            fontDlg.FontMustExist = true;
            fontDlg.ShowEffects = false;
            fontDlg.ShowColor = false;
            fontDlg.ShowApply = false;
            fontDlg.ScriptsOnly = false;
            fontDlg.Font = new Font(defaultFontName, defaultFontSize, FontStyle.Regular);

            if (fontDlg.ShowDialog() == DialogResult.OK)
            {
                // Size and style picked in the dialog are dropped; only the family name leaves
                // this method.
                fontName = fontDlg.Font.FontFamily.Name;
            }
            fontDlg = null;

            return fontName;
        }

        // RichTextBox methods
        public static void TextSetFont(System.Windows.Forms.RichTextBox ctl)
        {
            FontDialog fontDlg = new FontDialog();
            fontDlg.FontMustExist = true;
            fontDlg.ShowEffects = true;
            fontDlg.ShowColor = true;
            fontDlg.ShowApply = false;
            fontDlg.ScriptsOnly = false;
            // Seeds the dialog with the selection's current font and colour so the user starts
            // from the existing formatting.
            fontDlg.Font = ctl.SelectionFont;
            fontDlg.Color = ctl.SelectionColor;

            if (fontDlg.ShowDialog() == DialogResult.OK)
            {
                ctl.SelectionFont = fontDlg.Font;
                ctl.SelectionColor = fontDlg.Color;
            }
            fontDlg = null;
            if (ctl.CanFocus == true) { ctl.Focus(); }
        }

        public static void TextSetFontBold(System.Windows.Forms.RichTextBox ctl)
        {
            // SelectionFont is null when the selection spans more than one font, and the toggle
            // then does nothing.
            if (ctl.SelectionFont == null) { return; }
            bool fontUnderLine = ctl.SelectionFont.Underline;
            bool fontItalic = ctl.SelectionFont.Italic;
            bool fontBold = ctl.SelectionFont.Bold;
            // Only bold is flipped and the other two flags are kept. For example, a bold italic
            // selection becomes italic only.
            if (fontBold == true) { fontBold = false; } else { fontBold = true; }
            TextSetFontStyle(ctl, fontBold, fontItalic, fontUnderLine);
            if (ctl.CanFocus == true) { ctl.Focus(); }
        }

        public static void TextSetFontItalic(System.Windows.Forms.RichTextBox ctl)
        {
            if (ctl.SelectionFont == null) { return; }
            bool fontUnderLine = ctl.SelectionFont.Underline;
            bool fontItalic = ctl.SelectionFont.Italic;
            bool fontBold = ctl.SelectionFont.Bold;
            if (fontItalic == true) { fontItalic = false; } else { fontItalic = true; }
            TextSetFontStyle(ctl, fontBold, fontItalic, fontUnderLine);
            if (ctl.CanFocus == true) { ctl.Focus(); }
        }

        public static void TextSetFontUnderline(System.Windows.Forms.RichTextBox ctl)
        {
            if (ctl.SelectionFont == null) { return; }
            bool fontUnderLine = ctl.SelectionFont.Underline;
            bool fontItalic = ctl.SelectionFont.Italic;
            bool fontBold = ctl.SelectionFont.Bold;
            if (fontUnderLine == true) { fontUnderLine = false; } else { fontUnderLine = true; }
            TextSetFontStyle(ctl, fontBold, fontItalic, fontUnderLine);
            if (ctl.CanFocus == true) { ctl.Focus(); }
        }

        /// <summary>
        /// Builds a new Font from the selection font with exactly the requested flags. The checks
        /// run from the most flags set to the fewest, and each branch returns. For example,
        /// bold=true, italic=false, underline=true fails the first three checks and matches
        /// Bold|Underline. Each branch passes a fixed style, so a Strikeout on the current font is
        /// not kept.
        /// </summary>
        public static void TextSetFontStyle(System.Windows.Forms.RichTextBox ctl, bool fontBold, bool fontItalic, bool fontUnderLine)
        {
            if (fontBold == false && fontItalic == false && fontUnderLine == false)
            {
                // With no flag set, Regular clears every style from the selection.
                ctl.SelectionFont = new Font(ctl.SelectionFont, FontStyle.Regular);
                return;
            }
            if (fontBold == true && fontUnderLine == true && fontItalic == true)
            {
                ctl.SelectionFont = new Font(ctl.SelectionFont, FontStyle.Bold | FontStyle.Italic | FontStyle.Underline);
                return;
            }

            if (fontBold == true && fontItalic == true)
            {
                ctl.SelectionFont = new Font(ctl.SelectionFont, FontStyle.Bold | FontStyle.Italic);
                return;
            }

            if (fontBold == true && fontUnderLine == true)
            {
                ctl.SelectionFont = new Font(ctl.SelectionFont, FontStyle.Bold | FontStyle.Underline);
                return;
            }

            if (fontItalic == true && fontUnderLine == true)
            {
                ctl.SelectionFont = new Font(ctl.SelectionFont, FontStyle.Italic| FontStyle.Underline);
                return;
            }

            if (fontBold == true)
            {
                ctl.SelectionFont = new Font(ctl.SelectionFont, FontStyle.Bold);
                return;
            }
            if (fontItalic == true)
            {
                ctl.SelectionFont = new Font(ctl.SelectionFont, FontStyle.Italic);
                return;
            }
            if (fontUnderLine == true)
            {
                ctl.SelectionFont = new Font(ctl.SelectionFont, FontStyle.Underline);
                return;
            }
        }
    }
}
