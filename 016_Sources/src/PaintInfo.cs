/*
 * Groups the angle, scaling flag, pass number, brushes and region that a single paint call reads.
 */
namespace Xceed.Chart.Graphics2D {
    using System;
    using System.Drawing;
    using System.ComponentModel;

    [EditorBrowsable( EditorBrowsableState.Never )] 
    public struct PaintInfo: IDisposable {

        public float Angle;
        public bool InvertScaling;
        public int PaintPass;
        public Brush PaintBrush;
        public Region PaintRegion;
        public Brush OutsideBrush;
        #region IDisposable
        /// <summary>
        /// Releases only PaintRegion and nulls it, so a second call does nothing; the brushes are
        /// not disposed here, and since this is a struct, other copies keep their own reference to
        /// the region.
        /// </summary>
        public void Dispose() {
            if( PaintRegion != null ) {
                PaintRegion.Dispose();
                PaintRegion = null;
            }
        }
        #endregion IDisposable
    }
}
