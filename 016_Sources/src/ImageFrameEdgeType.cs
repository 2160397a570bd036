/*
 * Numbers the four frame edges 0 to 3 in the order left, top, right, bottom.
 */
using System.ComponentModel;

namespace Xceed.Chart.Graphics2D {
    [EditorBrowsable( EditorBrowsableState.Never )] 
    public enum ImageFrameEdgeType {
        Left = 0,
        Top = 1,
        Right = 2,
        Bottom = 3,
    }
}
