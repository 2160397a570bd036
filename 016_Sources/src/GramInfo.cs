/*
 * Plain data struct with inner X and Y radii, a start angle and an edge count, laid out
 * sequentially with 4-byte packing.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Xceed.Chart.Graphics2D.Shapes {
    [EditorBrowsable( EditorBrowsableState.Never ), StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto,Pack=4)]
    public struct GramInfo {
        public float fInnerRX;
        public float fInnerRY;
        public float fStartAngle;
        public int nEdgeCount;
    }
}
