using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Xceed.Chart.Geometry;
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Graphics2D.Shapes
{
	#region Class - BasePrimitive

	/// <summary>
	/// A drawing primitive of a GDI device.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class BasePrimitive
	{
		public GraphicsDeviceGDI m_pDevice;

		public BasePrimitive( GraphicsDeviceGDI device )
		{
			m_pDevice = device;
		}

		public virtual void Render()
		{
		}
	}

	#endregion

	#region Class - PathArray

	/// <summary>
	/// A list of graphics paths (the outline of a shape, one path a figure).
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class PathArray : IEnumerable, IDisposable
	{
		protected ArrayList m_arrPaths = new ArrayList();

		public PathArray()
		{
		}

		public PathArray( int nCount )
		{
			Prepare( nCount );
		}

		public int Count
		{
			get { return m_arrPaths.Count; }
		}

		public GraphicsPath this[ int nIndex ]
		{
			get { return (GraphicsPath)m_arrPaths[ nIndex ]; }
		}

		/// <summary>
		/// Disposes the current paths and makes nCount new empty ones.
		/// </summary>
		public void Prepare( int nCount )
		{
			Dispose();

			for( int i = 0; i < nCount; i++ )
				m_arrPaths.Add( new GraphicsPath() );
		}

		public void Add( GraphicsPath path )
		{
			m_arrPaths.Add( path );
		}

		public void CloseAllFigures()
		{
			foreach( GraphicsPath path in m_arrPaths )
				path.CloseAllFigures();
		}

		public IEnumerator GetEnumerator()
		{
			return m_arrPaths.GetEnumerator();
		}

		public void Dispose()
		{
			foreach( GraphicsPath path in m_arrPaths )
				path.Dispose();

			m_arrPaths.Clear();
		}
	}

	#endregion

	#region Class - ShapeBase

	/// <summary>
	/// A filled and outlined 2D shape in the rectangle m_Rect. Render draws it in the device's render mode:
	/// GDI+ (fill with the active brush, image filters such as lighting through a bitmap, then the outline
	/// with the active pen), SVG (the active SVG styles), or an image map area. RenderShadow draws its
	/// shadow with the active shadow.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class ShapeBase : BasePrimitive
	{
		public RectangleF m_Rect;
		public float m_fElevation;
		public ShapeOrientation m_nOrientation = ShapeOrientation.Deg0;
		public float m_fAngle;

		public ShapeBase( GraphicsDeviceGDI device ) : base( device )
		{
		}

		#region Overridables

		public virtual void GeneratePaths( PathArray arrPaths, RectangleF rect )
		{
			arrPaths.Prepare( 1 );
			arrPaths[ 0 ].AddRectangle( rect );
		}

		internal virtual BumpMap GetBumpMap( ref ShapeRenderInfo info )
		{
			return null;
		}

		public virtual PointF GetIntersectPoint( PointF pt, GraphicsPath path, GRectangle rect )
		{
			return ConvexIntersect( pt, path, rect, false );
		}

		protected internal virtual void RenderFilling( ref PaintInfo pi )
		{
			using( PathArray arrPaths = new PathArray() )
			{
				GeneratePaths( arrPaths, m_Rect );

				foreach( GraphicsPath path in arrPaths )
					m_pDevice.m_Graphics.FillPath( pi.PaintBrush, path );
			}
		}

		protected internal virtual void RenderFillingSVG( ref PaintInfo pi )
		{
			using( PathArray arrPaths = new PathArray() )
			{
				GeneratePaths( arrPaths, m_Rect );

				foreach( GraphicsPath path in arrPaths )
					m_pDevice.m_GraphicsSVG.DrawPath( path );
			}
		}

		protected internal virtual void RenderLines()
		{
			using( PathArray arrPaths = new PathArray() )
			{
				GeneratePaths( arrPaths, m_Rect );
				RenderPathsLines( arrPaths );
			}
		}

		internal virtual void AddImageMapShape( ImageMap imageMap )
		{
			using( PathArray arrPaths = new PathArray() )
			{
				GeneratePaths( arrPaths, m_Rect );

				foreach( GraphicsPath path in arrPaths )
				{
					if( path.PointCount == 0 )
						continue;

					path.Flatten();
					imageMap.AddShape( new GPolygon( path.PathPoints ) );
				}
			}
		}

		#endregion

		#region Render

		public override void Render()
		{
			switch( m_pDevice.m_nRenderMode )
			{
				case DeviceRenderMode.Display:
				case DeviceRenderMode.NoLinearPath:
					RenderGDI();
					break;

				case DeviceRenderMode.SVG:
					RenderSVG();
					break;

				case DeviceRenderMode.ImageMap:
					RenderImageMap();
					break;
			}
		}

		public virtual void RenderShadow()
		{
			bool bLinearPath = ( m_pDevice.m_nRenderMode != DeviceRenderMode.NoLinearPath );

			RenderShadowInternal( bLinearPath );
		}

		public void RenderShadowNoLinearPath()
		{
			RenderShadowInternal( false );
		}

		protected void RenderShadowInternal( bool bLinearPath )
		{
			switch( m_pDevice.m_nRenderMode )
			{
				case DeviceRenderMode.SVG:
					if( m_pDevice.m_ActiveFillStyleSVG.m_bStyleValid == false )
						return;

					BeginOrientation();
					m_pDevice.m_ActiveStyleCollection.ApplyStyle();
					PaintInfo piSVG = new PaintInfo();
					RenderFillingSVG( ref piSVG );
					EndOrientation();
					break;

				case DeviceRenderMode.ImageMap:
					break;

				default:
					if( m_pDevice.m_ActiveShadowBrush.IsValid() == false )
						return;

					BeginOrientation();
					using( PathArray arrPaths = new PathArray() )
					{
						GeneratePaths( arrPaths, m_Rect );

						foreach( GraphicsPath path in arrPaths )
						{
							if( bLinearPath )
								RenderPathShadow( path, ShapeOrientation.Deg0, true );
							else
								RenderPathShadowNoLinearPath( path, ShapeOrientation.Deg0 );
						}
					}
					EndOrientation();
					break;
			}
		}

		/// <summary>
		/// Fills the path with the active brush (and its image filters).
		/// </summary>
		public void RenderPathFilling( GraphicsPath path, ShapeOrientation nShapeOrientation )
		{
			ActiveBrush brush = m_pDevice.m_ActiveBrush;

			if( m_pDevice.m_nRenderMode == DeviceRenderMode.SVG )
			{
				m_pDevice.m_ActiveStyleCollection.ApplyStyle();
				m_pDevice.m_GraphicsSVG.DrawPath( path );
				return;
			}

			if( brush.m_bValid == false || path.PointCount == 0 )
				return;

			RectangleF rcBounds = path.GetBounds();
			ShapeRenderInfo ri = new ShapeRenderInfo( rcBounds );
			PaintInfo pi = new PaintInfo();
			pi.Angle = GetOrientationAngle( nShapeOrientation );

			brush.Calibrate( rcBounds, ref pi, ref ri );

			if( brush.m_FillEffect != null && brush.m_FillEffect.HasImageFilters() )
				RenderFilteredPath( path, pi.PaintBrush, brush.m_FillEffect.m_ImageFiltersCollection );
			else
				m_pDevice.m_Graphics.FillPath( pi.PaintBrush, path );

			pi.Dispose();
		}

		/// <summary>
		/// Draws the path's shadow with the active shadow brush: solid, a linear fade towards the edge
		/// (a path gradient), or blurred (the path drawn into a bitmap and blurred).
		/// </summary>
		public virtual void RenderPathShadow( GraphicsPath path, ShapeOrientation nShapeOrientation, bool bInflate )
		{
			RenderPathShadow( path, true );
		}

		public void RenderPathShadowNoLinearPath( GraphicsPath path, ShapeOrientation nShapeOrientation )
		{
			RenderPathShadow( path, false );
		}

		/// <summary>
		/// Outlines each path with the active pen.
		/// </summary>
		public void RenderPathsLines( PathArray arrPaths )
		{
			if( m_pDevice.m_nRenderMode == DeviceRenderMode.SVG )
			{
				m_pDevice.m_ActiveStyleCollection.ApplyStyle();

				foreach( GraphicsPath path in arrPaths )
					m_pDevice.m_GraphicsSVG.DrawPath( path );

				return;
			}

			if( m_pDevice.m_ActivePen.IsValid( 0 ) == false )
				return;

			foreach( GraphicsPath path in arrPaths )
			{
				if( path.PointCount != 0 )
					m_pDevice.m_Graphics.DrawPath( m_pDevice.m_ActivePen.PrimaryPen, path );
			}
		}

		protected void RenderGDI()
		{
			Graphics g = m_pDevice.m_Graphics;
			ActiveBrush brush = m_pDevice.m_ActiveBrush;

			BeginOrientation();

			if( brush.m_bValid )
			{
				ShapeRenderInfo ri = new ShapeRenderInfo( m_Rect );
				PaintInfo pi = new PaintInfo();

				brush.Calibrate( m_Rect, ref pi, ref ri );

				if( brush.m_FillEffect != null && brush.m_FillEffect.HasImageFilters() )
				{
					using( PathArray arrPaths = new PathArray() )
					{
						GeneratePaths( arrPaths, m_Rect );

						foreach( GraphicsPath path in arrPaths )
							RenderFilteredPath( path, pi.PaintBrush, brush.m_FillEffect.m_ImageFiltersCollection );
					}
				}
				else if( ( pi.PaintPass & (int)PaintPass.PassPaintFillBorder ) != 0 && pi.PaintRegion != null )
				{
					// the image covers part of the shape: the border color around it, the image inside
					PaintInfo piOutside = pi;
					piOutside.PaintBrush = pi.OutsideBrush;
					RenderFilling( ref piOutside );

					Region oldClip = g.Clip;
					g.SetClip( pi.PaintRegion, CombineMode.Intersect );
					RenderFilling( ref pi );
					g.Clip = oldClip;
				}
				else
				{
					RenderFilling( ref pi );
				}

				pi.Dispose();
			}

			if( m_pDevice.m_ActivePen.IsValid( 0 ) )
				RenderLines();

			EndOrientation();
		}

		protected void RenderSVG()
		{
			if( m_pDevice.m_ActiveFillStyleSVG.m_bStyleValid == false && m_pDevice.m_ActiveStrokeStyleSVG.m_arrStrokeStyleValid[ 0 ] == false )
				return;

			BeginOrientation();

			m_pDevice.m_ActiveStyleCollection.ApplyStyle();

			PaintInfo pi = new PaintInfo();
			RenderFillingSVG( ref pi );

			EndOrientation();
		}

		protected void RenderImageMap()
		{
			BeginOrientation();
			AddImageMapShape( m_pDevice.m_ImageMapGDI );
			EndOrientation();
		}

		#endregion

		#region Orientation

		private GraphicsState m_OrientationState;
		private RectangleF m_rcUnrotated;
		private bool m_bOrientationActive;

		/// <summary>
		/// The rotation the orientation asks for; the shape turns about the center of m_Rect.
		/// </summary>
		protected float GetOrientationAngle( ShapeOrientation nOrientation )
		{
			switch( nOrientation )
			{
				case ShapeOrientation.Deg90:
					return 90;
				case ShapeOrientation.Deg180:
					return 180;
				case ShapeOrientation.Deg270:
					return 270;
				case ShapeOrientation.CustomAngle:
					return m_fAngle;
				default:
					return 0;
			}
		}

		/// <summary>
		/// Rotates the device about the shape's center. At 90 and 270 degrees the shape is drawn in the
		/// transposed rectangle, so that once turned it covers m_Rect.
		/// </summary>
		protected void BeginOrientation()
		{
			float fAngle = GetOrientationAngle( m_nOrientation );

			m_bOrientationActive = ( fAngle != 0 );
			if( m_bOrientationActive == false )
				return;

			ShapeRenderInfo ri = new ShapeRenderInfo( m_Rect );

			m_rcUnrotated = m_Rect;
			m_OrientationState = m_pDevice.BeginTransform();
			m_pDevice.TranslateTransform( ri.centerX, ri.centerY );
			m_pDevice.RotateTransform( fAngle );

			if( m_nOrientation == ShapeOrientation.Deg90 || m_nOrientation == ShapeOrientation.Deg270 )
				m_Rect = ri.GetCenteredRectTransposed();
			else
				m_Rect = ri.GetCenteredRect();
		}

		protected void EndOrientation()
		{
			if( m_bOrientationActive == false )
				return;

			m_Rect = m_rcUnrotated;
			m_pDevice.EndTransform( m_OrientationState );
			m_OrientationState = null;
			m_bOrientationActive = false;
		}

		#endregion

		#region Filters and shadows

		/// <summary>
		/// Fills the path into a bitmap, runs the fill effect's image filters (lighting, bevel, glow,
		/// blur) over it and draws the result in place.
		/// </summary>
		protected void RenderFilteredPath( GraphicsPath path, Brush brush, ImageFiltersCollection filters )
		{
			Graphics g = m_pDevice.m_Graphics;

			RenderPathToBitmap( path, 0, delegate( Graphics bitmapGraphics, GraphicsPath devicePath )
			{
				bitmapGraphics.Transform = g.Transform;
				bitmapGraphics.TranslateTransform( -m_rcBitmapArea.X, -m_rcBitmapArea.Y, MatrixOrder.Append );
				bitmapGraphics.FillPath( brush, path );
			}, filters );
		}

		private void RenderPathShadow( GraphicsPath path, bool bLinearPath )
		{
			ActiveShadowBrush shadowBrush = m_pDevice.m_ActiveShadowBrush;
			ShadowBase shadow = shadowBrush.m_Shadow;
			Graphics g = m_pDevice.m_Graphics;

			if( shadow == null || path.PointCount == 0 )
				return;

			switch( shadow.m_nType )
			{
				case ShadowType.LinearBlur:
					if( bLinearPath )
					{
						RectangleF rcBounds = path.GetBounds();
						PaintInfo pi = new PaintInfo();
						shadowBrush.Calibrate( path, new ShapeRenderInfo( rcBounds ), ref pi );
						g.FillPath( shadowBrush.m_PathBrush, path );
						return;
					}
					goto default;

				case ShadowType.RadialBlur:
				case ShadowType.GaussianBlur:
				{
					ImageFiltersCollection filters = new ImageFiltersCollection();
					filters.Add( shadowBrush.m_BlurFilter );
					int nSpread = (int)Math.Ceiling( Math.Max( shadow.m_ShadowArea.Width, shadow.m_ShadowArea.Height ) * m_pDevice.m_fScale2DObjects ) + 2;

					RenderPathToBitmap( path, nSpread, delegate( Graphics bitmapGraphics, GraphicsPath devicePath )
					{
						using( Matrix m = new Matrix() )
						{
							m.Translate( -m_rcBitmapArea.X, -m_rcBitmapArea.Y );
							devicePath.Transform( m );
						}
						bitmapGraphics.FillPath( shadowBrush.m_Brush, devicePath );
					}, filters );
					return;
				}

				default:
					g.FillPath( shadowBrush.m_Brush, path );
					return;
			}
		}

		private delegate void BitmapPainter( Graphics bitmapGraphics, GraphicsPath devicePath );

		private RectangleF m_rcBitmapArea;

		/// <summary>
		/// Paints the path (through painter) into a bitmap covering its device bounds plus nSpread pixels,
		/// applies the filters, and draws the bitmap at that place on the device.
		/// </summary>
		private void RenderPathToBitmap( GraphicsPath path, int nSpread, BitmapPainter painter, ImageFiltersCollection filters )
		{
			Graphics g = m_pDevice.m_Graphics;

			using( GraphicsPath devicePath = (GraphicsPath)path.Clone() )
			{
				using( Matrix transform = g.Transform )
					devicePath.Transform( transform );

				RectangleF rcDevice = devicePath.GetBounds();
				rcDevice.Inflate( nSpread, nSpread );
				m_rcBitmapArea = new RectangleF( (float)Math.Floor( rcDevice.X ), (float)Math.Floor( rcDevice.Y ),
					(float)Math.Ceiling( rcDevice.Width ) + 1, (float)Math.Ceiling( rcDevice.Height ) + 1 );

				if( m_rcBitmapArea.Width < 1 || m_rcBitmapArea.Height < 1 )
					return;

				BitmapFunctions bitmap = new BitmapFunctions( new Size( (int)m_rcBitmapArea.Width, (int)m_rcBitmapArea.Height ), PixelFormat.Format32bppArgb );

				using( Graphics bitmapGraphics = m_pDevice.CreateGraphicsFromImage( bitmap.Bitmap ) )
				{
					bitmapGraphics.Clear( Color.FromArgb( 0, 0, 0, 0 ) );
					painter( bitmapGraphics, devicePath );
				}

				if( filters != null && filters.Count > 0 )
					m_pDevice.ApplyImageFiltersToBitmap( filters, bitmap );

				GraphicsState state = g.Save();
				g.ResetTransform();
				g.DrawImage( bitmap.Bitmap, m_rcBitmapArea.X, m_rcBitmapArea.Y, m_rcBitmapArea.Width, m_rcBitmapArea.Height );
				g.Restore( state );

				Bitmap result = bitmap.Detach();
				result.Dispose();
			}
		}

		#endregion

		#region Intersection

		/// <summary>
		/// The point where the line from the rectangle's center towards pt leaves the rectangle.
		/// </summary>
		public PointF RectangleIntersect( PointF pt, GRectangle rect )
		{
			RectangleF rc = rect.m_Rect;
			PointF ptCenter = new PointF( rc.X + rc.Width / 2, rc.Y + rc.Height / 2 );
			float dx = pt.X - ptCenter.X;
			float dy = pt.Y - ptCenter.Y;

			if( dx == 0 && dy == 0 )
				return ptCenter;

			float t = float.MaxValue;
			if( dx != 0 )
				t = Math.Min( t, ( rc.Width / 2 ) / Math.Abs( dx ) );
			if( dy != 0 )
				t = Math.Min( t, ( rc.Height / 2 ) / Math.Abs( dy ) );

			return new PointF( ptCenter.X + dx * t, ptCenter.Y + dy * t );
		}

		/// <summary>
		/// The point where the line from the rectangle's center towards pt crosses the outline of a convex
		/// path (the first crossing, or the last one with bFarthest).
		/// </summary>
		public PointF ConvexIntersect( PointF pt, GraphicsPath path, GRectangle rect, bool bFarthest )
		{
			return PathIntersect( pt, path, rect, bFarthest );
		}

		/// <summary>
		/// As ConvexIntersect, for a concave outline the line may cross several times: the outermost
		/// crossing is taken unless bNearest.
		/// </summary>
		public PointF ConcaveIntersect( PointF pt, GraphicsPath path, GRectangle rect, bool bNearest )
		{
			return PathIntersect( pt, path, rect, !bNearest );
		}

		public PointF EllipseIntersect( PointF pt, GraphicsPath path, GRectangle rect )
		{
			RectangleF rc = rect.m_Rect;
			float a = rc.Width / 2;
			float b = rc.Height / 2;
			PointF ptCenter = new PointF( rc.X + a, rc.Y + b );
			float dx = pt.X - ptCenter.X;
			float dy = pt.Y - ptCenter.Y;

			if( ( dx == 0 && dy == 0 ) || a == 0 || b == 0 )
				return ptCenter;

			float t = (float)( 1.0 / Math.Sqrt( ( dx * dx ) / ( a * a ) + ( dy * dy ) / ( b * b ) ) );

			return new PointF( ptCenter.X + dx * t, ptCenter.Y + dy * t );
		}

		private PointF PathIntersect( PointF pt, GraphicsPath path, GRectangle rect, bool bFarthest )
		{
			RectangleF rc = rect.m_Rect;
			PointF ptCenter = new PointF( rc.X + rc.Width / 2, rc.Y + rc.Height / 2 );

			using( GraphicsPath flat = (GraphicsPath)path.Clone() )
			{
				flat.Flatten();
				PointF[] arrPoints = flat.PathPoints;
				float fBest = bFarthest ? -1 : float.MaxValue;
				float dx = pt.X - ptCenter.X;
				float dy = pt.Y - ptCenter.Y;

				for( int i = 0; i < arrPoints.Length; i++ )
				{
					PointF p1 = arrPoints[ i ];
					PointF p2 = arrPoints[ ( i + 1 ) % arrPoints.Length ];
					float ex = p2.X - p1.X;
					float ey = p2.Y - p1.Y;
					float fDenom = dx * ey - dy * ex;

					if( fDenom == 0 )
						continue;

					// ray: center + t * d; edge: p1 + u * e
					float t = ( ( p1.X - ptCenter.X ) * ey - ( p1.Y - ptCenter.Y ) * ex ) / fDenom;
					float u = ( ( p1.X - ptCenter.X ) * dy - ( p1.Y - ptCenter.Y ) * dx ) / fDenom;

					if( t < 0 || u < 0 || u > 1 )
						continue;

					if( bFarthest ? t > fBest : t < fBest )
						fBest = t;
				}

				if( fBest < 0 || fBest == float.MaxValue )
					return ptCenter;

				return new PointF( ptCenter.X + dx * fBest, ptCenter.Y + dy * fBest );
			}
		}

		#endregion
	}

	#endregion

	#region Class - RotatableShape

	/// <summary>
	/// A shape that turns with its orientation (Deg0/90/180/270 or a custom angle).
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class RotatableShape : ShapeBase
	{
		public RotatableShape( GraphicsDeviceGDI device ) : base( device )
		{
		}

		/// <summary>
		/// The corners of the shape's outline in rect (a diamond by default).
		/// </summary>
		public virtual PointF[] GetPolygonPoints( RectangleF rect )
		{
			float fMidX = rect.X + rect.Width / 2;
			float fMidY = rect.Y + rect.Height / 2;

			return new PointF[] {
				new PointF( fMidX, rect.Top ),
				new PointF( rect.Right, fMidY ),
				new PointF( fMidX, rect.Bottom ),
				new PointF( rect.Left, fMidY ) };
		}
	}

	#endregion

	#region Class - AsymmetricShape

	/// <summary>
	/// A shape with a direction (a triangle, a pie): its orientation turns it to point up, right, down or left.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class AsymmetricShape : ShapeBase
	{
		public AsymmetricShape( GraphicsDeviceGDI device ) : base( device )
		{
		}
	}

	#endregion

	#region Class - BaseNGram

	/// <summary>
	/// A star polygon with nEdgeCount points inscribed in a rectangle.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class BaseNGram : ShapeBase
	{
		public BaseNGram( GraphicsDeviceGDI device ) : base( device )
		{
		}

		/// <summary>
		/// Adds the star to path: the outer points on the ellipse of rect, the inner points on the ellipse
		/// of radii (fInnerRX, fInnerRY), starting at fStartAngle (radians).
		/// </summary>
		public void CreateNGramPath( GraphicsPath path, ref RectangleF rect, ref GramInfo info )
		{
			int nCount = info.nEdgeCount;
			if( nCount < 2 )
				return;

			float fOuterRX = rect.Width / 2;
			float fOuterRY = rect.Height / 2;
			float fCenterX = rect.X + fOuterRX;
			float fCenterY = rect.Y + fOuterRY;
			double fStep = Math.PI / nCount;
			PointF[] arrPoints = new PointF[ nCount * 2 ];

			for( int i = 0; i < nCount * 2; i++ )
			{
				double fAngle = info.fStartAngle + i * fStep;
				float fRX = ( i % 2 == 0 ) ? fOuterRX : info.fInnerRX;
				float fRY = ( i % 2 == 0 ) ? fOuterRY : info.fInnerRY;

				arrPoints[ i ] = new PointF( fCenterX + (float)( fRX * Math.Cos( fAngle ) ), fCenterY + (float)( fRY * Math.Sin( fAngle ) ) );
			}

			path.AddPolygon( arrPoints );
		}
	}

	#endregion
}
