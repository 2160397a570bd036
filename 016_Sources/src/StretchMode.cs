/*
 * Selects whether stretching applies to the width, the height or both.
 */
using System.ComponentModel;

namespace Xceed.Chart.Graphics2D {
    [EditorBrowsable( EditorBrowsableState.Never )] 
    public enum StretchMode {
        Width = 0x0000,
        Height = 0x0001,
        Both = 0x0002,
    }
}
