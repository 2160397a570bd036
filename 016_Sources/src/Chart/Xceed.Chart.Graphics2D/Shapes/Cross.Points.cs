using System.Drawing;

namespace Xceed.Chart.Graphics2D.Shapes
{
	public partial class Cross
	{
		// A plus sign: two bars a third of the rectangle thick, crossing at its center.
		public override PointF[] GetPolygonPoints( RectangleF rect )
		{
			float x0 = rect.Left, x1 = rect.Left + rect.Width / 3, x2 = rect.Left + rect.Width * 2 / 3, x3 = rect.Right;
			float y0 = rect.Top, y1 = rect.Top + rect.Height / 3, y2 = rect.Top + rect.Height * 2 / 3, y3 = rect.Bottom;

			return new PointF[] {
				new PointF( x1, y0 ), new PointF( x2, y0 ), new PointF( x2, y1 ), new PointF( x3, y1 ),
				new PointF( x3, y2 ), new PointF( x2, y2 ), new PointF( x2, y3 ), new PointF( x1, y3 ),
				new PointF( x1, y2 ), new PointF( x0, y2 ), new PointF( x0, y1 ), new PointF( x1, y1 ) };
		}
	}
}
