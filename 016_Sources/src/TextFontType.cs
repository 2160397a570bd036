/*
 * Selects normal, superscript or subscript placement for text, with values 0 to 2.
 */
using System.ComponentModel;

namespace Xceed.Chart.Graphics2D {
    [EditorBrowsable( EditorBrowsableState.Never )] 
    public enum TextFontType {
        Normal,
        SuperScript,
        SubScript
    }
}
