/*
 * Writes SVG markup for basic shapes and text into one StringBuilder, formatting every number with
 * the invariant culture so decimals always use a period. Ellipses, lines, rectangles and polygons
 * each become a single element. Pies smaller than a full turn are built as a GDI+ path, and
 * DrawPath converts that path into SVG path commands. DrawString first sets the font on the
 * device's active SVG font style and applies the style collection, then maps the string format's
 * alignments onto a baseline shift and a text-anchor.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Text;
using System.Globalization;

using Xceed.Chart.GraphicsCore;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.Graphics2D
{
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class GraphicsSVG
	{
		/// <summary>
		/// Markup only accumulates here; nothing in this class clears or reads it back.
		/// </summary>
		internal StringBuilder m_sSVG;
		private GraphicsDeviceGDI m_Device;

		public GraphicsSVG( GraphicsDeviceGDI device )
		{
			m_Device = device;
			m_sSVG = new StringBuilder();
		}

		public void DrawEllipse( RectangleF rcRect )
		{
			// The ellipse's centre and radii come from its bounding rectangle: (10, 20, 40, 30)
			// gives cx 30, cy 35, rx 20, ry 15.
			float a = rcRect.Width / 2;
			float b = rcRect.Height / 2;
			float x = rcRect.Left + a;
			float y = rcRect.Top + b;

			m_sSVG.Append( "<ellipse cx = '" + x.ToString( CultureInfo.InvariantCulture ) );
			m_sSVG.Append( "' cy = '" + y.ToString( CultureInfo.InvariantCulture ) );
			m_sSVG.Append( "' rx = '" + a.ToString( CultureInfo.InvariantCulture ) );
			m_sSVG.Append( "' ry = '" + b.ToString( CultureInfo.InvariantCulture ) );
			m_sSVG.Append( "' />\r\n" );
		}

		public void DrawLine( float fX1, float fY1, float fX2, float fY2 )
		{
			m_sSVG.Append( "<line x1 = '" + fX1.ToString( CultureInfo.InvariantCulture ) );
			m_sSVG.Append( "' y1 = '" + fY1.ToString( CultureInfo.InvariantCulture ) );
			m_sSVG.Append( "' x2 = '" + fX2.ToString( CultureInfo.InvariantCulture ) );
			m_sSVG.Append( "' y2 = '" + fY2.ToString( CultureInfo.InvariantCulture ) );
			m_sSVG.Append( "' />\r\n" );
		}

		public void DrawLine( PointF ptStart, PointF ptEnd )
		{
			m_sSVG.Append( "<line x1 = '" + ptStart.X.ToString( CultureInfo.InvariantCulture ) );
			m_sSVG.Append( "' y1 = '" + ptStart.Y.ToString( CultureInfo.InvariantCulture ) );
			m_sSVG.Append( "' x2 = '" + ptEnd.X.ToString( CultureInfo.InvariantCulture ) );
			m_sSVG.Append( "' y2 = '" + ptEnd.Y.ToString( CultureInfo.InvariantCulture ) );
			m_sSVG.Append( "' />\r\n" );
		}

		public void DrawPie( RectangleF rcRect, float fStartAngle, float fSweepAngle )
		{
			// A sweep of 360 or more becomes a plain ellipse element. Only positive sweeps are
			// checked, so a sweep of -360 still goes through the path.
			if ( fSweepAngle >= 360.0f )
			{
				this.DrawEllipse( rcRect );
			}
			else
			{
				GraphicsPath path = new GraphicsPath();
				path.AddPie( rcRect.Left, rcRect.Top, rcRect.Width, rcRect.Height, fStartAngle, fSweepAngle );
				this.DrawPath( path );

				path.Dispose();
			}
		}

		public void DrawPolygon( PointF[] arrPoints )
		{
			// Points are written as space-separated "x y" pairs: (0,0) and (10,5) give "0 0 10 5
			// ".
			m_sSVG.Append( "<polygon points = '" );

			for ( int i = 0; i < arrPoints.Length; i++ )
			{
				m_sSVG.Append( arrPoints[ i ].X.ToString( CultureInfo.InvariantCulture ) + " " +
					arrPoints[ i ].Y.ToString( CultureInfo.InvariantCulture ) + " " );
			}

			m_sSVG.Append( "' />\r\n" );
		}

		public void DrawPath( GraphicsPath path )
		{
			PathData pathData = path.PathData;

			PointF[] arrPoints = pathData.Points;
			byte[] arrTypes = pathData.Types;

			// Used to access the path point type.
			byte byPathPointType = ( byte )PathPointType.PathTypeMask;
			// Used to access the path point flags.
			byte byPathPointFlags = 0xF8;

			m_sSVG.Append( "<path d = '" );

			// Handle the info for every GraphicsPath point.
			for ( int i = 0; i < arrTypes.Length; ++ i )
			{
				// The low bits of each type byte hold the point kind; the flag bits are masked out
				// here and read separately after the switch.
				PathPointType pathPointType = ( PathPointType )( arrTypes[ i ] & byPathPointType );

				switch ( pathPointType )
				{
					// Start opens a subpath with "M" and Line continues it with "L", each taking
					// one point.
					case PathPointType.Start:
						m_sSVG.Append( "M " + arrPoints[i].X.ToString( CultureInfo.InvariantCulture ) + " " + arrPoints[i].Y.ToString( CultureInfo.InvariantCulture ) );
						break;

					case PathPointType.Line:
						m_sSVG.Append( "L " + arrPoints[i].X.ToString( CultureInfo.InvariantCulture ) + " " + arrPoints[i].Y.ToString( CultureInfo.InvariantCulture ) );
						break;

					// GDI+ stores a cubic Bezier as three consecutive points: two control points
					// and the end point. All three are consumed by one "C" command, and i skips
					// the next two, so the flag check below reads the last of the three.
					case PathPointType.Bezier:
						m_sSVG.Append( "C " + arrPoints[ i ].X.ToString( CultureInfo.InvariantCulture ) + " " +
							arrPoints[ i ].Y.ToString( CultureInfo.InvariantCulture ) + " " +
							arrPoints[ i + 1 ].X.ToString( CultureInfo.InvariantCulture ) + " " +
							arrPoints[ i + 1 ].Y.ToString( CultureInfo.InvariantCulture ) + " " +
							arrPoints[ i + 2 ].X.ToString( CultureInfo.InvariantCulture ) + " " +
							arrPoints[ i + 2 ].Y.ToString( CultureInfo.InvariantCulture ) );
						i += 2;
						break;
				}

				// Check the point's flags.
				PathPointType pathPointFlags = ( PathPointType )( arrTypes[ i ] & byPathPointFlags );
				// A CloseSubpath flag on a point adds "z" after that point's command, closing the
				// current subpath.
				if ( pathPointFlags == PathPointType.CloseSubpath )
					m_sSVG.Append( " z " );
			}

			m_sSVG.Append( "' />\r\n" );
		}

		public void DrawRectangle( float fX, float fY, float fWidth, float fHeight )
		{
			// AppendFormat with the invariant culture formats all four floats, matching the other
			// methods.
			m_sSVG.AppendFormat( CultureInfo.InvariantCulture,
				"<rect x = '{0}' y = '{1}' width = '{2}' height = '{3}'/>\r\n",
				fX,
				fY,
				fWidth,
				fHeight );
		}

		public void DrawRectangle( RectangleF rect )
		{
			m_sSVG.AppendFormat( CultureInfo.InvariantCulture,
				"<rect x = '{0}' y = '{1}' width = '{2}' height = '{3}'/>\r\n",
				rect.Left,
				rect.Top,
				rect.Width,
				rect.Height );
		}

		public void DrawString( string sText, SharedFont sharedFont, PointF ptPoint, StringFormat stringFormat )
		{
			Font font = sharedFont.m_Font;
			// The font style is set and applied before the text element is appended.
			m_Device.m_ActiveFontStyleSVG.SetSharedFont( sharedFont );
			m_Device.m_ActiveStyleCollection.ApplyStyle();

			string sTextAnchor;

			StringAlignment lineAlignment = stringFormat.LineAlignment;

			// SVG places text on its baseline. Near shifts y down by the font's m_fBaseLineOffset,
			// Center shifts it by half, and Far leaves it unchanged. With an offset of 12 and y
			// 100, Near gives 112 and Center gives 106.
			switch ( lineAlignment )
			{
				case StringAlignment.Near:
				{
					ptPoint.Y += sharedFont.m_fBaseLineOffset;
					break;
				}
				case StringAlignment.Center:
				{
					ptPoint.Y += sharedFont.m_fBaseLineOffset / 2;
					break;
				}
				case StringAlignment.Far:
				{
					break;
				}
			}

			sTextAnchor = 
				"x = '" + ptPoint.X.ToString( CultureInfo.InvariantCulture ) +
				"' y = '" + ptPoint.Y.ToString( CultureInfo.InvariantCulture ) + "' ";

			StringAlignment alignment = stringFormat.Alignment;

			// Horizontal alignment maps Near, Far and Center to the SVG text-anchor values start,
			// end and middle.
			switch ( alignment )
			{
				case StringAlignment.Near:
				{
					sTextAnchor += "text-anchor = 'start' ";
					break;
				}
				case StringAlignment.Far:
				{
					sTextAnchor += "text-anchor = 'end' ";
					break;
				}
				case StringAlignment.Center:
				{
					sTextAnchor += "text-anchor = 'middle' ";
					break;
				}
			}

			m_sSVG.Append( "<text " + sTextAnchor + ">\r\n" );

			// Text containing <, > or & is wrapped in CDATA. Any "]]>" inside it is split across
			// two sections so the first section does not end early: "a]]>b" becomes
			// "<![CDATA[a]]]]><![CDATA[>b]]>". Other text is appended as it is.
			if ( sText.IndexOf( '<', 0, sText.Length ) != -1 ||
				sText.IndexOf( '>', 0, sText.Length ) != -1 ||
				sText.IndexOf( '&', 0, sText.Length ) != -1 )
			{
				m_sSVG.Append( "<![CDATA[" );
				m_sSVG.Append( sText.Replace( "]]>", "]]]]><![CDATA[>" ) );
				m_sSVG.Append( "]]>\r\n" );
			}
			else
			{
				m_sSVG.Append( sText );
			}

			m_sSVG.Append( "\r\n</text>\r\n" );
		}
	}
}
