/*
 * Picks a shape's rotation: a custom angle, or one of four right-angle turns.
 */
using System.ComponentModel;

namespace Xceed.Chart.Graphics2D {
    [EditorBrowsable( EditorBrowsableState.Never )] 
    public enum ShapeOrientation {
        CustomAngle = 0,
        Deg0 = 1,
        Deg90 = 2,
        Deg180 = 3,
        Deg270 = 4
    }
}
