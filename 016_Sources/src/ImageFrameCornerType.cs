/*
 * Numbers the four frame corners 0 to 3, top corners before bottom ones and left before right.
 */
using System.ComponentModel;

namespace Xceed.Chart.Graphics2D {
    [EditorBrowsable( EditorBrowsableState.Never )] 
    public enum ImageFrameCornerType {
        LeftTop = 0,
        RightTop = 1,
        LeftBottom = 2,
        RightBottom = 3
    }
}
