using System;
using System.Drawing;

namespace Xceed.Chart.Geometry
{
	/// <summary>
	/// An axis-aligned rectangle, the bounds the shapes compute their intersection points against.
	/// </summary>
	public class GRectangle
	{
		public RectangleF m_Rect;

		public GRectangle( RectangleF rect )
		{
			m_Rect = rect;
		}
	}

	/// <summary>
	/// A line segment from one point to another.
	/// </summary>
	public class GLine
	{
		public PointF m_Point1;
		public PointF m_Point2;

		public GLine( PointF pt1, PointF pt2 )
		{
			m_Point1 = pt1;
			m_Point2 = pt2;
		}
	}

	/// <summary>
	/// A closed polygon given by its corner points.
	/// </summary>
	public class GPolygon
	{
		public PointF[] m_arrPoints;

		public GPolygon( PointF[] arrPoints )
		{
			m_arrPoints = arrPoints;
		}
	}
}
