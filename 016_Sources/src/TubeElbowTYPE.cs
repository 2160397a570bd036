/*
 * Names the four bend types by the two sides where the tube's arms open.
 */
using System.ComponentModel;
namespace Xceed.Chart.Graphics2D {
    [EditorBrowsable( EditorBrowsableState.Never )] 
    public enum TubeElbowType {
        TopToLeft,
        BottomToRight,
        LeftToBottom,
        RightToTop
    }
}
