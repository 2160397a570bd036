using System.Drawing;

namespace Xceed.Chart.Graphics2D.Shapes
{
	public partial class DiagonalCross
	{
		// An X: two bars along the rectangle's diagonals, a sixth of its size thick at the corners.
		public override PointF[] GetPolygonPoints( RectangleF rect )
		{
			float dx = rect.Width / 6, dy = rect.Height / 6;
			float cx = rect.Left + rect.Width / 2, cy = rect.Top + rect.Height / 2;

			return new PointF[] {
				new PointF( rect.Left, rect.Top + dy ), new PointF( rect.Left + dx, rect.Top ), new PointF( cx, cy - dy ),
				new PointF( rect.Right - dx, rect.Top ), new PointF( rect.Right, rect.Top + dy ), new PointF( cx + dx, cy ),
				new PointF( rect.Right, rect.Bottom - dy ), new PointF( rect.Right - dx, rect.Bottom ), new PointF( cx, cy + dy ),
				new PointF( rect.Left + dx, rect.Bottom ), new PointF( rect.Left, rect.Bottom - dy ), new PointF( cx - dx, cy ) };
		}
	}
}
