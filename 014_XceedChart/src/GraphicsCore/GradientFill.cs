/*
 * Turns a two-color gradient setting into GDI+ brushes for raster drawing and into SVG gradient
 * markup. Both outputs agree, so the same style and variant give the same direction, corner and
 * color order. GetTextureBrush builds a path gradient for FromCenter and FromCorner and a linear
 * gradient for every other style. GetSVGDefinition writes a radialGradient or a linearGradient in
 * unit-square coordinates. The private helpers IsReversed, GetCorner, GetAngle and GetLinearEnds
 * decode style and variant for both outputs, while Number and GetStop format the SVG values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using Xceed.Chart.GraphicsCore.SVG;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.GraphicsCore
{
	/// <summary>
	/// A two color gradient. The style sets the direction (horizontal bands, vertical bands,
	/// the two diagonals, from a corner, from the centre); the variant sets which color starts
	/// (1: the first, 2: the second), or for the linear styles a there-and-back gradient
	/// (3: first - second - first, 4: second - first - second), or for FromCorner the corner
	/// (1: top left, 2: top right, 3: bottom left, 4: bottom right).
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class GradientFill : FillType
	{
		/// <summary>
		/// Chooses the brush kind: FromCenter and FromCorner give a path or radial gradient, and
		/// any other value gives a linear one.
		/// </summary>
		protected GradientStyle m_nStyle;
		/// <summary>
		/// What the variant means depends on the style; IsReversed and GetCorner read it.
		/// </summary>
		protected GradientVariant m_nVariant;
		protected Color m_BeginColor;
		protected Color m_EndColor;

		public GradientFill( GradientStyle style, GradientVariant variant, Color beginColor, Color endColor )
		{
			m_nStyle = style;
			m_nVariant = variant;
			m_BeginColor = beginColor;
			m_EndColor = endColor;
		}

		/// <summary>
		/// Builds a new brush on each call for a rectangle at the origin; the caller owns it and
		/// must dispose it.
		/// </summary>
		public override Brush GetTextureBrush( Size size )
		{
			// Keeps each side at least 1, so the gradient geometry is never degenerate; for
			// example, a 0x20 request becomes 1x20.
			Rectangle rect = new Rectangle( 0, 0, Math.Max( size.Width, 1 ), Math.Max( size.Height, 1 ) );
			// Only FromCenter uses these swapped colors, because FromCorner and the linear styles
			// handle the variant in their own way.
			Color centerColor = IsReversed() ? m_EndColor : m_BeginColor;
			Color outerColor = IsReversed() ? m_BeginColor : m_EndColor;

			switch( m_nStyle )
			{
				case GradientStyle.FromCenter:
				{
					GraphicsPath path = new GraphicsPath();
					// 0.2072 is about (√2 - 1) / 2, which makes the ellipse's half-axes √2 times
					// the rectangle's halves. For 100x50 the inflation is 20.72 and 10.36, and the
					// ellipse is 141.44x70.72, so the outer color falls exactly on the four
					// corners.
					float fInflateX = rect.Width * 0.2072f;
					float fInflateY = rect.Height * 0.2072f;
					// an ellipse through the corners of the rectangle
					path.AddEllipse( -fInflateX, -fInflateY, rect.Width + 2 * fInflateX, rect.Height + 2 * fInflateY );

					PathGradientBrush brush = new PathGradientBrush( path );
					brush.CenterPoint = new PointF( rect.Width / 2.0f, rect.Height / 2.0f );
					brush.CenterColor = centerColor;
					brush.SurroundColors = new Color[] { outerColor };
					path.Dispose();

					return brush;
				}
				case GradientStyle.FromCorner:
				{
					// Here the variant picks the corner, so colors are never swapped and the begin
					// color always sits at that corner.
					PointF ptCorner = GetCorner( rect );
					// a square around the corner, twice the rectangle's size, so that its edge
					// lies beyond the far corner
					float fRadius = 2 * Math.Max( rect.Width, rect.Height );
					PointF[] arrPoints = new PointF[]
					{
						new PointF( ptCorner.X - fRadius, ptCorner.Y - fRadius ),
						new PointF( ptCorner.X + fRadius, ptCorner.Y - fRadius ),
						new PointF( ptCorner.X + fRadius, ptCorner.Y + fRadius ),
						new PointF( ptCorner.X - fRadius, ptCorner.Y + fRadius )
					};

					PathGradientBrush brush = new PathGradientBrush( arrPoints );
					brush.CenterPoint = ptCorner;
					brush.CenterColor = m_BeginColor;
					brush.SurroundColors = new Color[] { m_EndColor, m_EndColor, m_EndColor, m_EndColor };
					// For a path gradient, blend position 0 is the outline and position 1 is the
					// center. Factors 0, 0, 1 keep the end color over the outer half of the way
					// in, then shade to the begin color over the inner half. For 100x50 the
					// square's half-side is 200, so the shading covers everything within 100
					// pixels of the corner in x and y, which is the whole rectangle.
					Blend blend = new Blend( 3 );
					blend.Factors = new float[] { 0, 0, 1 };
					blend.Positions = new float[] { 0, 0.5f, 1 };
					brush.Blend = blend;

					return brush;
				}
				default:
				{
					// Because the angle is scaled to the rectangle, ±45 follows its diagonals at
					// any aspect ratio; 90 runs top to bottom, giving horizontal bands, and 0 runs
					// left to right.
					LinearGradientBrush brush = new LinearGradientBrush( rect, m_BeginColor, m_EndColor, GetAngle(), true );

					// Variant1 and any other value keep begin-to-end. Variant2 swaps the ends.
					// Variant3 peaks at the middle with the end color and returns to the begin
					// color. Variant4 does the same with the colors swapped.
					if( m_nVariant == GradientVariant.Variant2 )
						brush.LinearColors = new Color[] { m_EndColor, m_BeginColor };
					else if( m_nVariant == GradientVariant.Variant3 )
						brush.SetBlendTriangularShape( 0.5f );
					else if( m_nVariant == GradientVariant.Variant4 )
					{
						brush.LinearColors = new Color[] { m_EndColor, m_BeginColor };
						brush.SetBlendTriangularShape( 0.5f );
					}

					return brush;
				}
			}
		}

		/// <summary>
		/// Native drawing uses the same brush as texture drawing.
		/// </summary>
		public override Brush GetNativeBrush( Size size )
		{
			return GetTextureBrush( size );
		}

		/// <summary>
		/// A fixed size that does not depend on the colors or the style.
		/// </summary>
		public override Size GetBestSize()
		{
			return new Size( 64, 64 );
		}

		/// <summary>
		/// Coordinates lie in the 0..1 square of the shape's bounding box, which is SVG's default
		/// gradient unit, so one definition fits a shape of any size.
		/// </summary>
		public override string GetSVGDefinition( string sId, SVGRenderSettings svgRenderSettings )
		{
			string sElement;

			if( m_nStyle == GradientStyle.FromCenter || m_nStyle == GradientStyle.FromCorner )
			{
				PointF ptCenter;
				string sRadius;
				Color centerColor = m_BeginColor;
				Color outerColor = m_EndColor;

				if( m_nStyle == GradientStyle.FromCenter )
				{
					ptCenter = new PointF( 0.5f, 0.5f );
					// 0.7071 is half the unit square's diagonal, so the circle from the center
					// reaches the corners, just as the ellipse in GetTextureBrush does.
					sRadius = "0.7071";

					if( IsReversed() )
					{
						centerColor = m_EndColor;
						outerColor = m_BeginColor;
					}
				}
				else
				{
					// GetCorner on a 1x1 square gives (0,0), (1,0), (0,1) or (1,1).
					ptCenter = GetCorner( new Rectangle( 0, 0, 1, 1 ) );
					// 1.4142 is the unit square's diagonal, so the circle around the corner
					// reaches the opposite corner.
					sRadius = "1.4142";
				}

				// The focus equals the center, so the rings are concentric.
				sElement = "<radialGradient id = '" + sId + "' cx = '" + Number( ptCenter.X ) + "' cy = '" + Number( ptCenter.Y ) +
					"' r = '" + sRadius + "' fx = '" + Number( ptCenter.X ) + "' fy = '" + Number( ptCenter.Y ) + "'>\r\n";
				sElement += GetStop( 0, centerColor ) + GetStop( 1, outerColor );
				sElement += "</radialGradient>\r\n";
			}
			else
			{
				PointF ptStart, ptEnd;
				GetLinearEnds( out ptStart, out ptEnd );

				sElement = "<linearGradient id = '" + sId + "' x1 = '" + Number( ptStart.X ) + "' y1 = '" + Number( ptStart.Y ) +
					"' x2 = '" + Number( ptEnd.X ) + "' y2 = '" + Number( ptEnd.Y ) + "'>\r\n";

				// The stops follow the variants of GetTextureBrush's linear brush, with 0.5 as the
				// middle stop for the there-and-back variants.
				switch( m_nVariant )
				{
					case GradientVariant.Variant2:
						sElement += GetStop( 0, m_EndColor ) + GetStop( 1, m_BeginColor );
						break;
					case GradientVariant.Variant3:
						sElement += GetStop( 0, m_BeginColor ) + GetStop( 0.5f, m_EndColor ) + GetStop( 1, m_BeginColor );
						break;
					case GradientVariant.Variant4:
						sElement += GetStop( 0, m_EndColor ) + GetStop( 0.5f, m_BeginColor ) + GetStop( 1, m_EndColor );
						break;
					default:
						sElement += GetStop( 0, m_BeginColor ) + GetStop( 1, m_EndColor );
						break;
				}

				sElement += "</linearGradient>\r\n";
			}

			return sElement;
		}

		#region Implementation

		/// <summary>
		/// True for the variants whose gradient starts with the second color.
		/// </summary>
		private bool IsReversed()
		{
			return m_nVariant == GradientVariant.Variant2 || m_nVariant == GradientVariant.Variant4;
		}

		/// <summary>
		/// Degrees are measured clockwise with y pointing down, so -45 runs from bottom left to top
		/// right, matching the ends from GetLinearEnds.
		/// </summary>
		private float GetAngle()
		{
			switch( m_nStyle )
			{
				case GradientStyle.Horizontal:
					return 90;
				case GradientStyle.DiagonalUp:
					return -45;
				case GradientStyle.DiagonalDown:
					return 45;
				default:
					return 0;
			}
		}

		// the ends of the linear gradient in the unit square (SVG objectBoundingBox units)
		private void GetLinearEnds( out PointF ptStart, out PointF ptEnd )
		{
			switch( m_nStyle )
			{
				case GradientStyle.Horizontal:
					ptStart = new PointF( 0, 0 );
					ptEnd = new PointF( 0, 1 );
					break;
				case GradientStyle.DiagonalUp:
					ptStart = new PointF( 0, 1 );
					ptEnd = new PointF( 1, 0 );
					break;
				case GradientStyle.DiagonalDown:
					ptStart = new PointF( 0, 0 );
					ptEnd = new PointF( 1, 1 );
					break;
				default:
					ptStart = new PointF( 0, 0 );
					ptEnd = new PointF( 1, 0 );
					break;
			}
		}

		/// <summary>
		/// Variant1 and any unlisted value give the top left corner. Right and Bottom lie one past
		/// the last pixel, so a 100x50 rectangle's bottom right corner is (100, 50).
		/// </summary>
		private PointF GetCorner( Rectangle rect )
		{
			switch( m_nVariant )
			{
				case GradientVariant.Variant2:
					return new PointF( rect.Right, rect.Top );
				case GradientVariant.Variant3:
					return new PointF( rect.Left, rect.Bottom );
				case GradientVariant.Variant4:
					return new PointF( rect.Right, rect.Bottom );
				default:
					return new PointF( rect.Left, rect.Top );
			}
		}

		/// <summary>
		/// The color's RGB goes into stop-color and its alpha into stop-opacity; for example, alpha
		/// 128 gives 0.502.
		/// </summary>
		private static string GetStop( float fOffset, Color color )
		{
			return "<stop offset = '" + Number( fOffset ) + "' stop-color = '" + CommonFunctions.SVGFormatColorNoAlpha( color ) +
				"' stop-opacity = '" + Number( color.A / 255.0f ) + "'/>\r\n";
		}

		/// <summary>
		/// Writes at most four decimals, no trailing zeros and always a period, whatever the
		/// current culture; for example, 0.70710678 gives "0.7071" and 1 gives "1".
		/// </summary>
		private static string Number( float fValue )
		{
			return fValue.ToString( "0.####", CultureInfo.InvariantCulture );
		}

		#endregion
	}
}
