/*
 * Gives each text setting that can change its own bit, with None meaning that nothing changed.
 */
using System.ComponentModel;

namespace Xceed.Chart.Graphics2D {
    [EditorBrowsable( EditorBrowsableState.Never )] 
    public enum ParserContextChange {
        None = 0,
        Font = 0x0001,
        StringFormat = 0x0002,
        FillEffect = 0x0004,
        Border = 0x0008,
        Shadow = 0x0010,
        FontType = 0x0020,
        ListStyle = 0x0040,
        ListNumber = 0x0080,
    }
}
