/*
 * Builds and draws an L-shaped tube bend inside a rectangle, taken from m_Rect or passed in as
 * bounds. GetPath does the core work: it adds the two outer sides of the bend, with an optional
 * rounded outer corner, then the two inner sides set in by the tube thickness, with an optional
 * rounded inner corner, and closes the figure. RenderFilling, RenderLines and GeneratePaths each
 * clamp the tube thickness to the rectangle before calling it. m_nTubeElbowType picks which corner
 * the bend fills, and the two open arm ends face the sides its name lists.
 */
namespace Xceed.Chart.Graphics2D.Shapes {
    using Xceed.Chart.Graphics2D;
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.ComponentModel;

    [EditorBrowsable( EditorBrowsableState.Never )]
    public class TubeElbow: RotatableShape {

        public TubeElbow( GraphicsDeviceGDI device ): base( device ) {}

        #region Shape Methods
        /// <summary>
        /// Tube sizes are clamped before the outline is built, so m_fTubeXSize 150 in a 100-wide
        /// m_Rect draws as 100; the fields themselves keep their stored values.
        /// </summary>
        internal protected override void RenderFilling( ref PaintInfo pi ) {

            // validate the size of the Tube VS the rectangle
            float fTubeXSize = ( m_fTubeXSize>m_Rect.Width )?m_Rect.Width:m_fTubeXSize;
            float fTubeYSize = ( m_fTubeYSize>m_Rect.Height )?m_Rect.Height:m_fTubeYSize;

            GraphicsPath path = new GraphicsPath();
            // m_Rect is passed by ref but only read by GetPath and its helpers.
            GetPath( path, ref m_Rect, fTubeXSize, fTubeYSize );

            m_pDevice.m_Graphics.FillPath( pi.PaintBrush, path );
        }

        /// <summary>
        /// Uses the same clamping and outline as RenderFilling but strokes it with the device's
        /// primary pen, so the border lies on the filled edge.
        /// </summary>
        internal protected override void RenderLines() {

            // validate the size of the Tube VS the rectangle
            float fTubeXSize = ( m_fTubeXSize>m_Rect.Width )?m_Rect.Width:m_fTubeXSize;
            float fTubeYSize = ( m_fTubeYSize>m_Rect.Height )?m_Rect.Height:m_fTubeYSize;

            GraphicsPath path = new GraphicsPath();
            GetPath( path, ref m_Rect, fTubeXSize, fTubeYSize );

            m_pDevice.m_Graphics.DrawPath( m_pDevice.m_ActivePen.PrimaryPen, path );
        }

        public override void GeneratePaths(PathArray arrPaths, RectangleF rect) {
            
            arrPaths.Prepare(1);

            // Prepare has already run, so a zero-width or zero-height rect still leaves one
            // prepared path, just without an elbow outline added.
            if (rect.Width == 0 || rect.Height == 0)
                return;

            // validate the size of the Tube VS the rectangle
            float fTubeXSize = ( m_fTubeXSize>rect.Width )?rect.Width:m_fTubeXSize;
            float fTubeYSize = ( m_fTubeYSize>rect.Height )?rect.Height:m_fTubeYSize;

            // Uses the rect argument rather than m_Rect, so paths can be built for any bounds.
            GetPath( arrPaths[0] as GraphicsPath, ref rect, fTubeXSize, fTubeYSize );
        }
        #endregion


        #region Internal Methods
        /// <summary>
        /// Adds only the two outer sides of the elbow to path and leaves the figure open; the
        /// corner is rounded when the radius derived from m_fTopEdgePercent reaches 1.
        /// </summary>
        internal void GetOuterPath( GraphicsPath path, ref RectangleF rect ) {

            // validate the size of the Tube VS the rectangle
            float fTubeXSize = ( m_fTubeXSize>rect.Width )?rect.Width:m_fTubeXSize;
            float fTubeYSize = ( m_fTubeYSize>rect.Height )?rect.Height:m_fTubeYSize;

            float fMinSize = Math.Min( rect.Width, rect.Height );
            // The radius is a percent of the shorter side, capped at 50: a 100x60 rect at 20
            // percent gives 12, and 80 percent stops at 30, so the 2r arc box (60) still fits.
            float fEdgeSize = fMinSize*Math.Min( m_fTopEdgePercent, 50 )/100;
            float fEdgeSize2 = 2*fEdgeSize;

            // Radii under one unit, including those from zero or negative percents, fall back to a
            // square corner.
            if( fEdgeSize < 1 )
                GetOuterPathRectClockWise( path, ref rect );
            else
                GetOuterPathRoundedClockWise( path, ref rect, fEdgeSize, fEdgeSize2 );
        }


        /// <summary>
        /// Adds only the two inner sides and leaves the figure open; the corner radius comes from
        /// m_fBottomEdgePercent and is then shrunk so it fits beside the tube arms.
        /// </summary>
        internal void GetInnerPath( GraphicsPath path, ref RectangleF rect ) {

            // validate the size of the Tube VS the rectangle
            float fTubeXSize = ( m_fTubeXSize>rect.Width )?rect.Width:m_fTubeXSize;
            float fTubeYSize = ( m_fTubeYSize>rect.Height )?rect.Height:m_fTubeYSize;

            float fMinSize = Math.Min( rect.Width, rect.Height );
            float fEdgeSize = fMinSize*Math.Min( m_fBottomEdgePercent, 50 )/100;

            // Can this edge fit?
            if( (fEdgeSize + fTubeXSize) > rect.Width )
                fEdgeSize = rect.Width - fTubeXSize;

            // The height test runs second, so it wins when both tests apply. Example: a 100x40
            // rect, tube 20 by 30 and 30 percent give 12; the width test passes (32 is at most
            // 100), and the height test cuts it to 10.
            if( (fEdgeSize + fTubeYSize) > rect.Height )
                fEdgeSize = rect.Height - fTubeYSize;

            float fEdgeSize2 = 2*fEdgeSize;

            // A tube as wide or as tall as the rect drives the radius to 0 or below, which selects
            // the square inner corner.
            if( fEdgeSize < 1 )
                GetInnerPathRectCounterClockWise( path, ref rect, fTubeXSize, fTubeYSize );
            else
                GetInnerPathRoundedCounterClockWise(  path, ref rect, fEdgeSize, fEdgeSize2, fTubeXSize, fTubeYSize );
        }


        /// <summary>
        /// Expects tube sizes already clamped to rect. In GDI+, each AddLine or AddArc in an open
        /// figure joins the previous end point, so the outer run's end connects straight to the
        /// inner run's start across one open arm end, and CloseAllFigures joins the inner end back
        /// to the outer start across the other.
        /// </summary>
        internal void GetPath( GraphicsPath path, ref RectangleF rect, float fTubeXSize, float fTubeYSize ) {

            float fMinSize = Math.Min( rect.Width, rect.Height );
            // The outer radius comes from m_fTopEdgePercent and the inner radius from
            // m_fBottomEdgePercent; only the inner one is checked against the tube sizes.
            float fBottomEdgeSize = fMinSize*Math.Min( m_fTopEdgePercent, 50 )/100;
            float fTopEdgeSize = fMinSize*Math.Min( m_fBottomEdgePercent, 50 )/100;

            // Can the bottom edge fit when the tube exists?
            if( (fTopEdgeSize + fTubeXSize) > rect.Width )
                fTopEdgeSize = rect.Width - fTubeXSize;

            if( (fTopEdgeSize + fTubeYSize) > rect.Height )
                fTopEdgeSize = rect.Height - fTubeYSize;

            float fBottomEdgeSizeX2 = 2*fBottomEdgeSize;
            float fTopEdgeSizeX2 = 2*fTopEdgeSize;

            // Outter Path.
            if( fBottomEdgeSize < 1 )
                GetOuterPathRectClockWise( path, ref rect );
            else
                GetOuterPathRoundedClockWise( path, ref rect, fBottomEdgeSize, fBottomEdgeSizeX2 );

            // Inner path.
            if( fTopEdgeSize < 1 )
                GetInnerPathRectCounterClockWise( path, ref rect, fTubeXSize, fTubeYSize );
            else
                GetInnerPathRoundedCounterClockWise(  path, ref rect, fTopEdgeSize, fTopEdgeSizeX2, fTubeXSize, fTubeYSize );

            // Example, TopToLeft with rect 0,0,100,60, tube 20 by 15 and no rounding: (100,0) to
            // (100,60) to (0,60), joined to (0,45) to (80,45) to (80,0), then closed back to
            // (100,0). This gives a 20-wide right arm and a 15-tall bottom arm.
            path.CloseAllFigures();
        }

        #region CounterClockWise on Inner Path.

        /// <summary>
        /// Each case starts on the side where the matching outer run ended and turns at the inner
        /// corner, which is offset from the closed corner by the tube sizes. A type value outside
        /// the four cases adds nothing.
        /// </summary>
        internal void GetInnerPathRectCounterClockWise( GraphicsPath path, ref RectangleF rect, float fTubeXSize, float fTubeYSize ) {

            // NOTE : Because GraphicsPath is added CounterClockWise
            //        now we need to set the end point that way
            //        the fill will work when the path is saved.

            switch( m_nTubeElbowType ) {
                case TubeElbowType.TopToLeft:
                    path.AddLine( rect.Left, rect.Bottom - fTubeYSize, rect.Right - fTubeXSize, rect.Bottom - fTubeYSize );
                    path.AddLine( rect.Right - fTubeXSize, rect.Bottom - fTubeYSize, rect.Right - fTubeXSize, rect.Top );
                    break;

                case TubeElbowType.BottomToRight:
                    path.AddLine( rect.Right, rect.Top + fTubeYSize, rect.Left + fTubeXSize, rect.Top + fTubeYSize );
                    path.AddLine( rect.Left + fTubeXSize, rect.Top + fTubeYSize, rect.Left + fTubeXSize, rect.Bottom );
                    break;

                case TubeElbowType.LeftToBottom:
                    path.AddLine( rect.Right - fTubeXSize, rect.Bottom, rect.Right - fTubeXSize, rect.Top + fTubeYSize );
                    path.AddLine( rect.Right - fTubeXSize, rect.Top + fTubeYSize, rect.Left, rect.Top + fTubeYSize );
                    break;

                case TubeElbowType.RightToTop:
                    path.AddLine( rect.Left + fTubeXSize, rect.Top, rect.Left + fTubeXSize, rect.Bottom - fTubeYSize );
                    path.AddLine( rect.Left + fTubeXSize, rect.Bottom - fTubeYSize, rect.Right, rect.Bottom - fTubeYSize );
                    break;
            }
        }

        /// <summary>
        /// Follows the same runs as the square version, but each line stops one radius short of the
        /// inner corner, and an arc in a 2r box sweeps -90 degrees between the two lines, keeping
        /// the path's direction.
        /// </summary>
        internal void GetInnerPathRoundedCounterClockWise( GraphicsPath path, ref RectangleF rect, float fBottomEdgeSize, float fBottomEdgeSizeX2, float fTubeXSize, float fTubeYSize ) {

            switch( m_nTubeElbowType ) {
                case TubeElbowType.TopToLeft:
                    path.AddLine( rect.Left, rect.Bottom - fTubeYSize, rect.Right - fTubeXSize - fBottomEdgeSize, rect.Bottom - fTubeYSize );
                    // With right 100, bottom 60, tube 20 by 15 and r 5, the line ends at (75,45),
                    // the arc box is (70,35,10,10), and the arc runs from its bottom point (75,45)
                    // to its right point (80,40), where the vertical line resumes.
                    path.AddArc( rect.Right - fTubeXSize - fBottomEdgeSizeX2, rect.Bottom - fTubeYSize - fBottomEdgeSizeX2, fBottomEdgeSizeX2, fBottomEdgeSizeX2, 90, -90 );
                    path.AddLine( rect.Right - fTubeXSize, rect.Bottom - fTubeYSize - fBottomEdgeSize, rect.Right - fTubeXSize, rect.Top );
                    break;

                case TubeElbowType.BottomToRight:
                    path.AddLine( rect.Right, rect.Top + fTubeYSize, rect.Left + fTubeXSize + fBottomEdgeSize, rect.Top + fTubeYSize );
                    path.AddArc( rect.Left + fTubeXSize, rect.Top + fTubeYSize, fBottomEdgeSizeX2, fBottomEdgeSizeX2, 270, -90 );
                    path.AddLine( rect.Left + fTubeXSize, rect.Top + fTubeYSize + fBottomEdgeSize, rect.Left + fTubeXSize, rect.Bottom );
                    break;

                case TubeElbowType.LeftToBottom:
                    path.AddLine( rect.Right - fTubeXSize, rect.Bottom, rect.Right - fTubeXSize, rect.Top + fTubeYSize + fBottomEdgeSize );
                    path.AddArc( rect.Right - fTubeXSize - fBottomEdgeSizeX2, rect.Top + fTubeYSize, fBottomEdgeSizeX2, fBottomEdgeSizeX2, 0, -90 );
                    path.AddLine( rect.Right - fTubeXSize - fBottomEdgeSize, rect.Top + fTubeYSize, rect.Left, rect.Top + fTubeYSize );
                    break;

                case TubeElbowType.RightToTop:
                    path.AddLine( rect.Left + fTubeXSize, rect.Top, rect.Left + fTubeXSize, rect.Bottom - fTubeYSize - fBottomEdgeSize );
                    path.AddArc( rect.Left + fTubeXSize, rect.Bottom - fTubeYSize - fBottomEdgeSizeX2, fBottomEdgeSizeX2, fBottomEdgeSizeX2, 180, -90 );
                    path.AddLine( rect.Left + fTubeXSize + fBottomEdgeSize, rect.Bottom - fTubeYSize, rect.Right, rect.Bottom - fTubeYSize );
                    break;
            }
        }

        #endregion CounterClockWise on Inner Path.

        #region ClockWise on Outter Path.

        /// <summary>
        /// Adds the two outer sides that meet at the elbow's closed corner; for example, TopToLeft
        /// runs down the right side and then left along the bottom.
        /// </summary>
        internal void GetOuterPathRectClockWise( GraphicsPath path, ref RectangleF rect ) {

            switch( m_nTubeElbowType ) {
                case TubeElbowType.TopToLeft:
                    path.AddLine( rect.Right, rect.Top, rect.Right, rect.Bottom );
                    path.AddLine( rect.Right, rect.Bottom, rect.Left, rect.Bottom );
                    break;

                case TubeElbowType.BottomToRight:
                    path.AddLine( rect.Left, rect.Bottom, rect.Left, rect.Top );
                    path.AddLine( rect.Left, rect.Top, rect.Right, rect.Top );
                    break;

                case TubeElbowType.LeftToBottom:
                    path.AddLine( rect.Left, rect.Top, rect.Right, rect.Top );
                    path.AddLine( rect.Right, rect.Top, rect.Right, rect.Bottom );
                    break;

                case TubeElbowType.RightToTop:
                    path.AddLine( rect.Right, rect.Bottom, rect.Left, rect.Bottom );
                    path.AddLine( rect.Left, rect.Bottom, rect.Left, rect.Top );
                    break;
            }
        }

        /// <summary>
        /// Each line stops one radius short of the closed corner, and an arc in that corner's 2r
        /// box sweeps +90 degrees to join them.
        /// </summary>
        internal void GetOuterPathRoundedClockWise( GraphicsPath path, ref RectangleF rect, float fTopEdgeSize, float fTopEdgeSizeX2 ) {

            switch( m_nTubeElbowType ) {
                case TubeElbowType.TopToLeft:
                    path.AddLine( rect.Right, rect.Top, rect.Right, rect.Bottom - fTopEdgeSize );
                    // With rect 0,0,100,60 and r 12, the line ends at (100,48), the arc box is
                    // (76,36,24,24), and the arc runs to (88,60), where the bottom line starts.
                    path.AddArc( rect.Right - fTopEdgeSizeX2, rect.Bottom - fTopEdgeSizeX2, fTopEdgeSizeX2, fTopEdgeSizeX2, 0, 90 );
                    path.AddLine( rect.Right - fTopEdgeSize, rect.Bottom, rect.Left, rect.Bottom );
                    break;

                case TubeElbowType.BottomToRight:
                    path.AddLine( rect.Left, rect.Bottom, rect.Left, rect.Top + fTopEdgeSize );
                    path.AddArc( rect.Left, rect.Top, fTopEdgeSizeX2, fTopEdgeSizeX2, 180, 90 );
                    path.AddLine( rect.Left + fTopEdgeSize, rect.Top, rect.Right, rect.Top );
                    break;

                case TubeElbowType.LeftToBottom:
                    path.AddLine( rect.Left, rect.Top, rect.Right - fTopEdgeSize, rect.Top );
                    path.AddArc( rect.Right - fTopEdgeSizeX2, rect.Top, fTopEdgeSizeX2, fTopEdgeSizeX2, 270, 90 );
                    path.AddLine( rect.Right, rect.Top + fTopEdgeSize, rect.Right, rect.Bottom );
                    break;

                case TubeElbowType.RightToTop:
                    path.AddLine( rect.Right, rect.Bottom, rect.Left + fTopEdgeSize, rect.Bottom );
                    path.AddArc( rect.Left, rect.Bottom - fTopEdgeSizeX2, fTopEdgeSizeX2, fTopEdgeSizeX2, 90, 90 );
                    path.AddLine( rect.Left, rect.Bottom - fTopEdgeSize, rect.Left, rect.Top );
                    break;
            }
        }

        #endregion ClockWise on Outter Path.

        #endregion Internal Methods


        #region Shape Members

        /// <summary>
        /// Thickness of the vertical arm, measured in from the left or right side; clamped to the
        /// rect width at draw time.
        /// </summary>
        public float m_fTubeXSize = 0;
        /// <summary>
        /// Thickness of the horizontal arm, measured in from the top or bottom; clamped to the rect
        /// height at draw time.
        /// </summary>
        public float m_fTubeYSize = 0;
        /// <summary>
        /// Inner corner radius as a percent of the shorter rect side, capped at 50 and then fitted
        /// beside the arms.
        /// </summary>
        public float m_fBottomEdgePercent = 0;
        /// <summary>
        /// Outer corner radius as a percent of the shorter rect side, capped at 50.
        /// </summary>
        public float m_fTopEdgePercent = 0;
        /// <summary>
        /// Chooses the closed corner; the default TopToLeft puts it at the bottom right, open to
        /// the top and left.
        /// </summary>
        public TubeElbowType m_nTubeElbowType = TubeElbowType.TopToLeft;

        #endregion Shape Members
    }
}
