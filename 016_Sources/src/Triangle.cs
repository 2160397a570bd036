/*
 * Draws a triangle that fills its rectangle, with its base along the bottom edge and its apex at
 * the middle of the top edge. The GDI fill, GDI outline and SVG fill methods each rebuild the same
 * three points from m_Rect in the order right-bottom, left-bottom, top-center. GeneratePaths
 * builds the matching closed outline for any given rectangle, and GetIntersectPoint hands that
 * path to ConvexIntersect.
 */
namespace Xceed.Chart.Graphics2D.Shapes {
    using Xceed.Chart.Graphics2D;
    using Xceed.Chart.Geometry;
    using Xceed.Chart.Core;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.ComponentModel;

    [EditorBrowsable( EditorBrowsableState.Never )]
    public class Triangle: AsymmetricShape {

        public Triangle( GraphicsDeviceGDI device ): base( device ) {}

        internal protected override void RenderFilling( ref PaintInfo pi ) {

            // Example: a rectangle at x 10, y 20, 40 wide and 30 high gives the points (50,50),
            // (10,50) and (30,20).
            PointF[] arrPoint = new PointF[ 3 ];

            arrPoint[ 0 ].X = m_Rect.Right;
            arrPoint[ 0 ].Y = m_Rect.Bottom;

            arrPoint[ 1 ].X = m_Rect.Left;
            arrPoint[ 1 ].Y = m_Rect.Bottom;

            arrPoint[ 2 ].X = m_Rect.Left + m_Rect.Width/2;
            arrPoint[ 2 ].Y = m_Rect.Top;

            m_pDevice.m_Graphics.FillPolygon( pi.PaintBrush, arrPoint );
        }

        internal protected override void RenderLines() {

            PointF[] arrPoint = new PointF[ 3 ];

            arrPoint[ 0 ].X = m_Rect.Right;
            arrPoint[ 0 ].Y = m_Rect.Bottom;

            arrPoint[ 1 ].X = m_Rect.Left;
            arrPoint[ 1 ].Y = m_Rect.Bottom;

            arrPoint[ 2 ].X = m_Rect.Left + m_Rect.Width/2;
            arrPoint[ 2 ].Y = m_Rect.Top;

            // DrawPolygon joins the last point back to the first, so three points are enough to
            // stroke all three sides.
            m_pDevice.m_Graphics.DrawPolygon( m_pDevice.m_ActivePen.PrimaryPen, arrPoint );
        }

        /// <summary>
        /// Sends the same polygon to the SVG writer; only the points are passed, not the brush.
        /// </summary>
        internal protected override void RenderFillingSVG( ref PaintInfo pi ) {

            PointF[] arrPoint = new PointF[ 3 ];

            arrPoint[ 0 ].X = m_Rect.Right;
            arrPoint[ 0 ].Y = m_Rect.Bottom;

            arrPoint[ 1 ].X = m_Rect.Left;
            arrPoint[ 1 ].Y = m_Rect.Bottom;

            arrPoint[ 2 ].X = m_Rect.Left + m_Rect.Width/2;
            arrPoint[ 2 ].Y = m_Rect.Top;

            m_pDevice.m_GraphicsSVG.DrawPolygon( arrPoint );
        }

        public override void GeneratePaths(PathArray arrPaths, RectangleF rect) {

            // Asks for a single path; index 0 receives the outline.
            arrPaths.Prepare(1);
            GraphicsPath path = arrPaths[0];

            path.AddLine(rect.Right, rect.Bottom, rect.Left, rect.Bottom);
            path.AddLine(rect.Left, rect.Bottom, rect.X + rect.Width / 2, rect.Top);

            // Closing the figure adds the third side, from the apex back to the right-bottom start
            // point.
            path.CloseAllFigures();
        }

        public override PointF GetIntersectPoint(PointF pt, GraphicsPath path, GRectangle rect) {
            return ConvexIntersect(pt, path, rect, false);
        }
    }
}
