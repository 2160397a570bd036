/*
 * Marks the fill pass and the fill-border pass with separate bit values.
 */
using System.ComponentModel;
namespace Xceed.Chart.Graphics2D {
    [EditorBrowsable( EditorBrowsableState.Never )] 
    public enum PaintPass {
        PassPaintFill = 0x0001,
        PassPaintFillBorder = 0x0002
    }
}
