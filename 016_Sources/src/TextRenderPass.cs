/*
 * Separate bit values for the fill, border and shadow passes of text rendering.
 */
using System.ComponentModel;

namespace Xceed.Chart.Graphics2D {
    [EditorBrowsable( EditorBrowsableState.Never )] 
    public enum TextRenderPass {
        PassPaintFill = 0x0001,
        PassPaintBorder = 0x0002,
        PassPaintShadow = 0x0004
    }
}
