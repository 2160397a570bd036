/*
 * Routes chart drawing requests to one of three back ends, chosen by m_nRenderMode. Display draws
 * through a GDI+ Graphics, SVG builds markup through a set of active style objects, and ImageMap
 * records regions in an ImageMap. The activation methods (fill, line, shadow, transform, clip,
 * event sink) switch on that mode and forward to the matching state object, so callers set state
 * first and then draw through the shape primitives built in InitPrimitives. The render entry
 * points swap the render surface, and sometimes the mode, for one Render pass and then restore
 * what they replaced. Render runs OnRender and then drops unused shared brushes, bitmaps and
 * fonts. SVG output is a defs block of shared styles, filters and derived styles, then an optional
 * script block, then the body text gathered in m_GraphicsSVG.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Text;
using System.ComponentModel;

using Xceed.Chart.Graphics2D.Shapes;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.GraphicsCore.SVG;

namespace Xceed.Chart.Graphics2D
{
	[EditorBrowsable( EditorBrowsableState.Never )]
	public partial class GraphicsDeviceGDI: GraphicsDeviceBase
	{
		#region Constants

		internal const int c_nPenCount = 3;

		#endregion

		#region Fields

		/// <summary>
		/// Display-mode drawing state set by the Activate methods; the pen keeps separate settings
		/// per level index, which the line-property methods address through nLevel.
		/// </summary>
		public ActiveBrush m_ActiveBrush;
		public ActivePen m_ActivePen;
		public ActiveShadowBrush m_ActiveShadowBrush;
		public ActiveShadowPen m_ActiveShadowPen;


		/// <summary>
		/// Used by ApplyImageFiltersToBitmap, which calls Adapt on it directly, so it must be
		/// assigned before that method runs.
		/// </summary>
		public Xceed.Chart.GraphicsCore.FilterContext m_FilterContext = null;


		// SVG
		public ActiveStyleCollectionSVG m_ActiveStyleCollection = null;
		/// <summary>
		/// These SVG members are null outside RenderSVGContent: InitSVGRenderingMembers creates
		/// them and ClearSVGRenderingMembers nulls them again. The interactivity and anchor styles
		/// exist only when EnableInteractivity is true, which is why SetEventSink checks that flag
		/// before using them.
		/// </summary>
		public ActiveEntityStyleSVG m_ActiveEntityStyleSVG = null;
		public SVGRenderSettings m_SVGRenderSetting = null;
		public ActiveStrokeStyleSVG m_ActiveStrokeStyleSVG = null;
		public ActiveFillStyleSVG m_ActiveFillStyleSVG = null;
		public ActiveFontStyleSVG m_ActiveFontStyleSVG = null;
		public ActiveRenderStyleSVG m_ActiveRenderStyleSVG = null;
		public ActiveTransformStyleSVG m_ActiveTransformStyleSVG = null;
		public ActiveInteractivityStyleSVG m_ActiveInteractivityStyleSVG = null;
		public ActiveAnchorStyleSVG m_ActiveAnchorStyleSVG = null;

		/// <summary>
		/// Der Graph
		/// </summary>
		public GraphicsSVG m_GraphicsSVG;

		public Matrix m_ClipRegionRotationMatrix = new Matrix();

		public Camera Camera;

		public TextLineDrawer TextLineDrawer;
		public TextDrawer TextDrawer;
		public FrameTextDrawer FrameTextDrawer;

		/// <summary>
		/// Shared caches: Render trims unused entries after every pass, ClearCachedObjects empties
		/// them, Dispose disposes them, and the fonts are rebuilt when the 2D object scale changes.
		/// </summary>
		public SharedObjectCollection	m_SharedBrushes;
		public SlowKeySharedObjectCollection m_SharedBitmaps;
		public SharedFontCollection m_SharedFonts;

		// SVG
		public SharedStylesSVG m_SharedStylesSVG = null;
		/// <summary>
		/// Written into the defs block by RenderSVGContent; the derived styles list holds
		/// ready-made strings that are appended exactly as stored.
		/// </summary>
		public SharedFiltersSVG m_SharedFiltersSVG = null;
		public System.Collections.ArrayList m_DerivedStylesSVG = null;

		/// <summary>
		/// Created by CreateImageMap and also stored in the base m_ImageMap; every ImageMap-mode
		/// branch dereferences it, so CreateImageMap must run before any rendering in that mode.
		/// </summary>
		public ImageMap m_ImageMapGDI = null;

		// Primitives
		public Line Line;
		/// <summary>
		/// All primitives stay null until InitPrimitives runs, which happens on the first Init or
		/// render call made while no render surface exists.
		/// </summary>
		public Polygon Polygon;
		public Pie Pie;
		public RingSegment RingSegment;
		public SmoothEdgeRect SmoothEdgeRect;
		public SmoothEdgeBar SmoothEdgeBar;
		public CutEdgeRect CutEdgeRect;
		public CutEdgeBar CutEdgeBar;
		public Pentagram Pentagram;
		public ChartRectangle Rectangle;
		public Ellipse Ellipse;
		public Diamond Diamond;
		public Triangle Triangle;
		public InvertedTriangle InvertedTriangle;
		public IntersectedTriangle IntersectedTriangle;
		public Cross Cross;
		public DiagonalCross DiagonalCross;
		public PathLine PathLine;
		public TubeElbow TubeElbow;
		public FrameRectangle FrameRectangle;
		public ImageFrameRectangle ImageFrameRectangle;
		public ShapeBase ShapeBase;

		/// <summary>
		/// Subtracted from every Display-mode transform by ResetTransform. m_ShadowGraphicsState
		/// and m_bShadowActivated record whether a shadow projection is in effect in Display and
		/// SVG mode respectively, so the next projection call can undo it.
		/// </summary>
		protected System.Drawing.Point m_ptViewportOrigin;
		protected GraphicsState m_ShadowGraphicsState;
		protected bool m_bShadowActivated;

		#endregion

		//[Property: Public]
		public System.Drawing.Point ViewportOrigin
		{
			get 
			{
				return m_ptViewportOrigin; 
			}
			set 
			{
				m_ptViewportOrigin = value; 
			}
		}

		/// <summary>
		/// Replaces the Graphics used by Display mode without touching the render surface.
		/// </summary>
		public void SetGraphics( Graphics graphics )
		{
			m_Graphics = graphics;
		}

		//[Method: Public]
		public void ActivateFillEffect( FillEffectBase fe )
		{
			// ImageMap mode records only whether a fill is present, through m_bValid; a null fill
			// marks the brush invalid.
			switch( m_nRenderMode )
			{
			case DeviceRenderMode.Display:
				m_ActiveBrush.SetFillEffect( fe );
				break;

			case DeviceRenderMode.SVG:
				m_ActiveFillStyleSVG.SetFillEffect( fe );
				break;

			case DeviceRenderMode.ImageMap:
				m_ActiveBrush.m_bValid = ( fe != null );
				break;
			}
		}

		//[Method: Public]
		public void ActivateLineProperties( Color color, int nWidth, int nPattern, int nFactor, int nLevel )
		{
			switch( m_nRenderMode )
			{
			case DeviceRenderMode.Display:

				// A zero width or zero pattern disables the pen at that level instead of building
				// a pen; for example, width 0 with any color leaves level nLevel invalid.
				if( nWidth == 0 || nPattern == 0 )
				{
					m_ActivePen.SetValid( nLevel, false );
				}
				else
				{
					m_ActivePen.SetLineProperties( color, nWidth, nPattern, nFactor, nLevel );
				}
				break;

			// This overload leaves SVG and ImageMap untouched; only the LinePropertiesBase
			// overload reaches the SVG stroke style.
			case DeviceRenderMode.SVG:
			case DeviceRenderMode.ImageMap:
				break;
			}
		}

		//[Method: Public]
		public void ActivateLineProperties( LinePropertiesBase lp, int nLevel )
		{
			switch( m_nRenderMode )
			{
			case DeviceRenderMode.Display:
				// Same rule as the other overload, plus a null lp also disables the pen at nLevel.
				if( lp != null && lp.m_nWidth != 0 && lp.m_nPattern != 0 )
				{
					m_ActivePen.SetLineProperties( lp.m_Color, lp.m_nWidth, lp.m_nPattern, lp.m_nFactor, nLevel );
				}
				else
				{
					m_ActivePen.SetValid( nLevel, false );
				}
				break;

			case DeviceRenderMode.SVG:
				// Passing null tells the SVG stroke style that level nLevel has no stroke.
				if( lp != null && lp.m_nWidth != 0 && lp.m_nPattern != 0 )
				{
					m_ActiveStrokeStyleSVG.SetLineProperties( lp, nLevel );
				}
				else
				{
					m_ActiveStrokeStyleSVG.SetLineProperties( null, nLevel );
				}
				break;

			case DeviceRenderMode.ImageMap:
				break;
			}
		}

		//[Method: Public]
		public void ActivateShadow( ShadowBase shadow )
		{
			// Passing null removes the projection set by an earlier call, because
			// ActivateShadowProjection restores the saved state before looking at the new shadow.
			switch( m_nRenderMode )
			{
			case DeviceRenderMode.Display:
				m_ActiveShadowBrush.SetShadow( shadow );
				ActivateShadowProjection( shadow );
				break;

			case DeviceRenderMode.SVG:
				m_ActiveFillStyleSVG.SetShadow( shadow );
				// Clears the level 0 stroke so shadow shapes are filled without an outline in SVG.
				m_ActiveStrokeStyleSVG.SetLineProperties( null, 0 );
				ActivateShadowProjection( shadow );
				break;

			case DeviceRenderMode.ImageMap:
				break;
			}
		}

		//[Method: Public]
		public void ActivateShadowPen( ShadowBase shadow )
		{
			switch( m_nRenderMode )
			{
			case DeviceRenderMode.Display:
				m_ActiveShadowPen.m_Shadow = shadow;
				m_ActiveShadowPen.CreatePen();
				ActivateShadowProjection( shadow );
				break;

			case DeviceRenderMode.SVG:
				{
					// SVG shadows are outlined with a width 1 stroke in the shadow color at level
					// 0; unlike the Display branch, no projection is applied here.
					LinePropertiesBase linePropSVG = new LinePropertiesBase( 1, shadow.m_Color );
					m_ActiveStrokeStyleSVG.SetLineProperties( linePropSVG, 0 );
				}
				break;

			case DeviceRenderMode.ImageMap:
				break;
			}
		}

		//[Method: Internal]
		internal void ActivateShadowProjection( ShadowBase shadow )
		{
			switch( m_nRenderMode )
			{
			case DeviceRenderMode.Display:
				// The previous projection is always undone first so that shadow transforms never
				// stack. Restore also discards any transform change made since the matching Save.
				if( m_ShadowGraphicsState != null )
				{
					m_Graphics.Restore( m_ShadowGraphicsState );
					m_ShadowGraphicsState = null;
				}

				if( shadow != null )
				{
					// Both steps are appended, so they act after the existing transform, in device
					// space. For example, offset (3,4) with m_fScale2DObjects 2 and scale (1,1)
					// moves the output by (6,8).
					m_ShadowGraphicsState = m_Graphics.Save();
					m_Graphics.ScaleTransform( shadow.m_Scale.Width, shadow.m_Scale.Height, MatrixOrder.Append );
					m_Graphics.TranslateTransform( shadow.m_Offset.X * m_fScale2DObjects, shadow.m_Offset.Y * m_fScale2DObjects, MatrixOrder.Append );
				}
				break;

			case DeviceRenderMode.SVG:
				// The push here and the pop on the next call are kept balanced by
				// m_bShadowActivated, so at most one shadow matrix is on the SVG stack at a time.
				if( m_bShadowActivated == true )
				{
					m_ActiveTransformStyleSVG.PopMatrix();
					m_bShadowActivated = false;
				}

				if( shadow != null )
				{
					m_ActiveTransformStyleSVG.PushMatrix();
					m_bShadowActivated = true;

					m_ActiveTransformStyleSVG.TranslateTransform( shadow.m_Offset.X * m_fScale2DObjects, shadow.m_Offset.Y * m_fScale2DObjects );
					m_ActiveTransformStyleSVG.ScaleTransform( shadow.m_Scale.Width, shadow.m_Scale.Height );
				}
				break;

			case DeviceRenderMode.ImageMap:
				break;
			}
		}

		//[Method: Public]
		public override bool UnProject( ViewBase view, ref Vector vecViewPoint, ref Vector vecModelPoint )
		{
			PointF ptModel = new PointF();

			// Returns false and leaves vecModelPoint unchanged when the view cannot unproject; z
			// is copied through unchanged.
			if( !view.Unproject( vecViewPoint.x, vecViewPoint.y, ref ptModel ) )
			{
				return false;
			}

			vecModelPoint.x = ptModel.X;
			vecModelPoint.y = ptModel.Y;
			vecModelPoint.z = vecViewPoint.z;

			return true;
		}

		//[Method: Public]
		public override void Project( ViewBase view, ref Vector vecModelPoint, ref Vector vecViewPoint )
		{
			// Only x and y are written; the z of vecViewPoint keeps its previous value.
			PointF ptView = view.Project( vecModelPoint.x, vecModelPoint.y );

			vecViewPoint.x = ptView.X;
			vecViewPoint.y = ptView.Y;
		}

		//[Method: Public]
		public override void ProjectIntRelativeToViewport( ViewBase view, ref Vector vecModelPoint, ref Vector vecViewPoint )
		{
			// Moves the point into viewport coordinates by removing the left and top margins; for
			// example, a projected x of 120 with a left margin of 20 gives 100. The values stay
			// fractional, since nothing is rounded here.
			PointF ptView = view.Project( vecModelPoint.x, vecModelPoint.y );

			vecViewPoint.x = ptView.X - m_CameraViewportMargin.Left;
			vecViewPoint.y = ptView.Y - m_CameraViewportMargin.Top;
		}

		//[Method: Public]
		public override void SetEventSink( IObjectEventSink objectEventSink, int nID )
		{
			// Display mode ignores event sinks; ImageMap stores the sink and ID as the current
			// ones on the image map; SVG passes them to its interactivity and anchor styles only
			// when they were created.
			switch( m_nRenderMode )
			{
			case DeviceRenderMode.Display:
			default:
				break;

			case DeviceRenderMode.ImageMap:
				m_ImageMapGDI.m_CurrentEventSink = objectEventSink;
				m_ImageMapGDI.m_nCurrentSinkID = nID;
				break;

			case DeviceRenderMode.SVG:
				if( m_SVGRenderSetting.EnableInteractivity == true )
				{
					m_ActiveInteractivityStyleSVG.SetEventSink( objectEventSink, nID );
					m_ActiveAnchorStyleSVG.SetEventSink( objectEventSink, nID );
				}
				break;
			}
		}

		//[Method: Public]
		public override void SetEventSinkBackground( IObjectEventSink objectEventSink )
		{
			switch( m_nRenderMode )
			{
			case DeviceRenderMode.Display:
			default:
				break;

			case DeviceRenderMode.ImageMap:
				// The background uses int.MaxValue as its ID, sharing the SetEventSink path.
				this.SetEventSink( objectEventSink, int.MaxValue );
				break;

			case DeviceRenderMode.SVG:
				if( m_SVGRenderSetting.EnableInteractivity == true )
				{
					m_ActiveInteractivityStyleSVG.SetEventSink( objectEventSink, int.MaxValue );
					m_ActiveAnchorStyleSVG.SetEventSink( objectEventSink, int.MaxValue );
				}
				break;
			}
		}

		//[Property: Public]
		public SmoothingMode SmoothingMode
		{
			get 
			{
				// ImageMap mode reports None and the setter ignores it there.
				switch( m_nRenderMode )
				{
				case DeviceRenderMode.Display:
					return m_Graphics.SmoothingMode;

				case DeviceRenderMode.SVG:
					return m_ActiveRenderStyleSVG.SmoothingMode;

				case DeviceRenderMode.ImageMap:
				default:
					return SmoothingMode.None;
				}
			}
			set 
			{
				switch( m_nRenderMode )
				{
				case DeviceRenderMode.Display:
					m_Graphics.SmoothingMode = value;
					break;

				case DeviceRenderMode.SVG:
					m_ActiveRenderStyleSVG.SmoothingMode = value;
					break;

				case DeviceRenderMode.ImageMap:
					break;
				}
			}
		}

		//[Property: Public]
		public TextRenderingHint TextRenderingHint
		{
			get 
			{
				// Goes to m_Graphics in every render mode, so m_Graphics must be set whatever the
				// mode.
				return m_Graphics.TextRenderingHint;
			}
			set 
			{
				m_Graphics.TextRenderingHint = value;
			}
		}

		//[Method: Public]
		public void SetClipRect( RectangleF clipRect )
		{
			// SVG ignores clipping; ImageMap keeps its own clip rectangle.
			switch( m_nRenderMode )
			{
			case DeviceRenderMode.Display:
				m_Graphics.SetClip( clipRect );
				break;

			case DeviceRenderMode.SVG:
				break;

			case DeviceRenderMode.ImageMap:
				m_ImageMapGDI.SetClipRect( clipRect );
				break;
			}
		}

		//[Method: Public]
		public void ResetClipRect()
		{
			switch( m_nRenderMode )
			{
			case DeviceRenderMode.Display:
				m_Graphics.ResetClip();
				break;

			case DeviceRenderMode.SVG:
				break;

			case DeviceRenderMode.ImageMap:
				m_ImageMapGDI.ResetClipRect();
				break;
			}
		}

		//[Method: Public]
		public GraphicsState BeginTransform()
		{
			// Must be paired with EndTransform. In Display mode the returned GraphicsState has to
			// be passed back; SVG and ImageMap return null and push a matrix that EndTransform
			// pops.
			switch( m_nRenderMode )
			{
			case DeviceRenderMode.Display:
				return m_Graphics.Save();

			case DeviceRenderMode.SVG:
				m_ActiveTransformStyleSVG.PushMatrix();

				// nothing to save						
				return null;

			case DeviceRenderMode.ImageMap:
				m_ImageMapGDI.PushMatrix();

				// nothing to save						
				return null;

			default:
				return null;
			}
		}

		//[Method: Public]
		public void EndTransform( GraphicsState state )
		{
			switch( m_nRenderMode )
			{
			case DeviceRenderMode.Display:
				m_Graphics.Restore( state );
				break;

			case DeviceRenderMode.SVG:
				m_ActiveTransformStyleSVG.PopMatrix();
				break;

			case DeviceRenderMode.ImageMap:
				m_ImageMapGDI.PopMatrix();
				break;
			}
		}

		//[Method: Public]
		public void ResetTransform()
		{
			switch( m_nRenderMode )
			{
			case DeviceRenderMode.Display:
				// After a reset, the Display transform shifts by the negated viewport origin; for
				// example, origin (10,5) makes a point at (10,5) draw at device (0,0). SVG and
				// ImageMap do not apply the origin.
				m_Graphics.ResetTransform();

				if( m_ptViewportOrigin.X != 0 || m_ptViewportOrigin.Y != 0 )
				{
					m_Graphics.TranslateTransform( -m_ptViewportOrigin.X, -m_ptViewportOrigin.Y );
				}
				break;

			case DeviceRenderMode.SVG:
				m_ActiveTransformStyleSVG.ResetTransform();
				break;

			case DeviceRenderMode.ImageMap:
				m_ImageMapGDI.ResetTransform();
				break;
			}
		}

		//[Method: Public]
		public void RotateTransform( float fAngle )
		{
			switch( m_nRenderMode )
			{
			case DeviceRenderMode.Display:
				// Prepend makes the rotation act in the current local coordinates, before the
				// existing transform. ImageMap repeats the change on its own matrix and then calls
				// ApplyTransform.
				m_Graphics.RotateTransform( fAngle, MatrixOrder.Prepend );
				break;

			case DeviceRenderMode.SVG:
				m_ActiveTransformStyleSVG.RotateTransform( fAngle );
				break;

			case DeviceRenderMode.ImageMap:
				m_ImageMapGDI.m_CurrentMatrix.Rotate( fAngle, MatrixOrder.Prepend );
				m_ImageMapGDI.ApplyTransform();
				break;
			}
		}

		//[Method: Public]
		public void TranslateTransform( float dx, float dy )
		{
			switch( m_nRenderMode )
			{
			case DeviceRenderMode.Display:
				m_Graphics.TranslateTransform( dx, dy, MatrixOrder.Prepend );
				break;

			case DeviceRenderMode.SVG:
				m_ActiveTransformStyleSVG.TranslateTransform( dx, dy );
				break;

			case DeviceRenderMode.ImageMap:
				m_ImageMapGDI.m_CurrentMatrix.Translate( dx, dy, MatrixOrder.Prepend );
				m_ImageMapGDI.ApplyTransform();
				break;
			}
		}

		//[Method: Public]
		public void ScaleTransform( float sx, float sy )
		{
			switch( m_nRenderMode )
			{
			case DeviceRenderMode.Display:
				m_Graphics.ScaleTransform( sx, sy, MatrixOrder.Prepend );
				break;

			case DeviceRenderMode.SVG:
				m_ActiveTransformStyleSVG.ScaleTransform( sx, sy );
				break;

			case DeviceRenderMode.ImageMap:
				m_ImageMapGDI.m_CurrentMatrix.Scale( sx, sy, MatrixOrder.Prepend );
				m_ImageMapGDI.ApplyTransform();
				break;
			}
		}

		//[Method: Public]
		public static RectangleF RoundRectangle( RectangleF rc )
		{
			// Rounds the edges rather than the size, so adjacent scaled rectangles share edges.
			// For example, x 0.4 and width 1.2 give left 0 and right round(1.6) = 2, so the width
			// is 2, where rounding the width alone would give 1. Math.Round rounds halves to even,
			// so 2.5 becomes 2.
			RectangleF rcOut = new RectangleF( 0, 0, 0, 0 );

			// in case of scaled coords it is better to use this convention
			rcOut.Location = RoundPoint( rc.Location );
			rcOut.Width = (float)System.Math.Round( rc.Right ) - rcOut.Location.X;
			rcOut.Height = (float)System.Math.Round( rc.Bottom ) - rcOut.Location.Y;

			return rcOut;
		}

		//[Method: Public]
		public static PointF RoundPoint( PointF pt )
		{
			return new PointF( (float)System.Math.Round( pt.X ), (float)System.Math.Round( pt.Y ) );
		}

		//[Method: Public]
		public override void Dispose()
		{
			// The shared caches and active objects are disposed without null checks, so they must
			// all exist when Dispose is called.
			base.Dispose();

			if( m_RenderSurface != null )
			{
				m_RenderSurface.Dispose();
				m_RenderSurface = null;
			}

			m_SharedBrushes.Dispose();
			m_SharedBitmaps.Dispose();
			m_SharedFonts.Dispose();

			m_ActiveBrush.Dispose();
			m_ActivePen.Dispose();

			m_ActiveShadowBrush.Dispose();
			m_ActiveShadowPen.Dispose();
		}

		//[Method: Public]
		public override void Init( bool bRenderToBitmap, Control outerControl, Size szDimensions, int nColorDepth, bool bTransparentBackground )
		{
			m_bTransparentBackground = bTransparentBackground;

			// Primitives are created only when no surface exists yet; a later Init disposes the
			// old surface and keeps the existing primitives.
			if( m_RenderSurface == null )
			{
				InitPrimitives();
			}
			else
			{
				m_RenderSurface.Dispose();
			}

			if( bRenderToBitmap )
			{
				// make it in a surface-based way
				m_RenderSurface = new BitmapRenderSurface( this );
			}
			else
			{
				// make the m_RenderSurface a window surface
				m_RenderSurface = new WindowRenderSurface( this );
			}

			((RenderSurface)m_RenderSurface).Init( outerControl, szDimensions, nColorDepth );

			// Clears the image map so that regions from the previous surface are not kept.
			if( m_ImageMap != null )
			{
				m_ImageMap.Clear();			
			}
		}

		//[Method: Public]
		public override void RenderToBitmap( Bitmap bitmap )
		{
			// Detaches the current surface, renders into a surface built on the caller's bitmap,
			// then clears and detaches that surface and reattaches the original one. When no
			// surface existed, primitives are created first because Render draws through them.
			RenderSurface tmpSurface = (RenderSurface) m_RenderSurface;
			BitmapRenderSurface bsurf = new BitmapRenderSurface( this );
			
			if( tmpSurface == null )
			{
				InitPrimitives();
			}
			else
			{
				tmpSurface.DetachFromDevice();
			}

			bsurf.InitFromBitmap( null, bitmap );
			bsurf.AttachToDevice( this );

			Render();

			bsurf.Clear();
			bsurf.DetachFromDevice();

			if( tmpSurface != null )
			{
				tmpSurface.AttachToDevice( this );
			}
		}

		//[Method: Public]
		public override void RenderToGrayBitmap( Bitmap bitmap )
		{
			this.RenderToBitmap( bitmap );

			// Gray conversion happens after the full render, on the finished pixels; Detach then
			// releases the bitmap.
			BitmapFunctions bitmapFuncs = new BitmapFunctions( bitmap );

			bitmapFuncs.ConvertToGrayScale();
			bitmapFuncs.Detach();
		}

		//[Method: Public]
		public override void RenderToBitmapAndLeaveSurface( Bitmap bitmap )
		{
			// Save old surface
			RenderSurface tmpSurface = (RenderSurface) m_RenderSurface;
			// Unlike RenderToBitmap, the bitmap surface stays attached after return and the
			// previous surface is disposed instead of reattached.
			BitmapRenderSurface bsurf = new BitmapRenderSurface( this );

			if( tmpSurface == null )
			{
				InitPrimitives();
			}
			else
			{
				tmpSurface.DetachFromDevice();
			}

			// Create a surface on the bitmap and attach to the device
			bsurf.InitFromBitmap( null, bitmap );
			bsurf.AttachToDevice( this );

			Render();

			// Render to the device is finished, release device resources
			if( tmpSurface != null )
			{
				tmpSurface.Dispose();
			}
		}

		//[Method: Public]
		public override void OnScale2DObjectsChanged()
		{
			// Fonts are rebuilt at the new scale.
			m_SharedFonts.Recreate2DFonts( m_fScale2DObjects );
		}

		//[Method: Public]
		public override void DisposeUnusedObjects()
		{
			m_SharedBitmaps.DisposeUnusedObjects();
			m_SharedFonts.DisposeUnusedObjects();
			m_SharedBrushes.DisposeUnusedObjects();
		}

		//[Method: Public]
		public override void ClearCachedObjects()
		{
			m_SharedBitmaps.Clear();
			m_SharedFonts.Clear();
			m_SharedBrushes.Clear();
		}

		//[Method: Public]
		public override Size GetImageBestSize( FillEffectBase fillEffect )
		{
			// An unknown mode returns 0x0. Display and ImageMap ask the shared brush for the fill;
			// SVG builds a temporary FillType and disposes it after reading its size.
			Size bestSize = new Size( 0, 0 );

			switch( m_nRenderMode )
			{
			case DeviceRenderMode.Display:
			case DeviceRenderMode.ImageMap:
			{
				SharedBrush sharedBrush = m_ActiveBrush.GetSharedBrushFromFillEffect( fillEffect );
				bestSize = sharedBrush.Size;
				break;
			}

			case DeviceRenderMode.SVG:
			{
				FillType fillType = fillEffect.GetFillType();
				bestSize = fillType.GetBestSize();
				fillType.Dispose();
				break;
			}
			}

			return bestSize;
		}

		//[Method: Public]
		public void RenderSVGContent( Size szDimensions, SVGRenderSettings svgRenderSettings, ref StringBuilder sSVG )
		{
			// The mode is saved here and restored right after Render, before the defs and body are
			// written. IncreaseDeviceCounter runs once before and once after the pass.
			DeviceRenderMode tmpRenderMode = m_nRenderMode;

			// Render next one as SVG
			m_nRenderMode = Xceed.Chart.GraphicsCore.DeviceRenderMode.SVG;

			IncreaseDeviceCounter();

			// save old surface
			RenderSurface tmpSurface = (RenderSurface) m_RenderSurface;

			// dummy surface
			Bitmap dummyBitmap = new Bitmap( 1, 1, PixelFormat.Format32bppArgb );
			// A 1x1 bitmap provides a GDI surface, and SurfaceDimensions then reports szDimensions
			// instead of the bitmap's own size.
			BitmapRenderSurface bsurf = new BitmapRenderSurface( this );

			if( tmpSurface == null )
			{
				InitPrimitives();
			}
			else
			{
				tmpSurface.DetachFromDevice();
			}

			bsurf.InitFromBitmap( null, dummyBitmap );
			bsurf.SurfaceDimensions = szDimensions;
			bsurf.AttachToDevice( this );

			InitSVGRenderingMembers( svgRenderSettings );

			// RENDER
			Render();

			// Closes the tags still open in the body before its text is copied out.
			m_ActiveStyleCollection.CloseTags();

			// restore the previous render mode
			m_nRenderMode = tmpRenderMode;

			// append styles, sorted by their unique styles index
			if( m_SharedStylesSVG.Count != 0 ||  m_SharedFiltersSVG.Count != 0 || m_DerivedStylesSVG.Count != 0 )
			{
				// The defs block is written only when at least one of the three lists has entries,
				// in the order styles, filters, derived styles.
				sSVG.Append( "<defs>\r\n" );

				// FIRST the styles
				m_SharedStylesSVG.GetStylesDefinition( ref sSVG );

				// then the filters
				m_SharedFiltersSVG.GetFiltersDefinition( ref sSVG );


				// then the derived styles
				for( int i = 0 ; i < m_DerivedStylesSVG.Count ; i++ )
				{
					sSVG.Append( (string)m_DerivedStylesSVG[i] );
				}

				sSVG.Append( "</defs>\r\n" );
			}

			// We must add the java script 
			// avant l'écriture du m_GraphicsSVG
			if( svgRenderSettings.EmbeddedScript != null && svgRenderSettings.EmbeddedScript.Length > 0 )
			{
				// The script text is wrapped in CDATA and placed before the body.
				sSVG.Append( "<script>\r\n<![CDATA[\r\n" );
				sSVG.Append( svgRenderSettings.EmbeddedScript );	
				sSVG.Append( "]]>\r\n</script>\r\n" );
			}

			// The body text collected during Render comes last.
			sSVG.Append( m_GraphicsSVG.m_sSVG.ToString() );

			// Render to the display has finished, release display resources
			bsurf.Clear();
			bsurf.DetachFromDevice();

			if( tmpSurface != null )
			{
				tmpSurface.AttachToDevice( this );
			}

			// After this, every SVG member is null again, so SVG-mode calls work only inside this
			// method.
			ClearSVGRenderingMembers();

			IncreaseDeviceCounter();
		}

		//[Method: Public]
		public override string RenderSVGDocument( Size szDimensions, SVGRenderSettings svgRenderSettings )
		{
			StringBuilder sSVG = new StringBuilder();

			// Only the viewBox is ever derived from szDimensions; for example, 400x300 gives
			// viewBox='0 0 400 300'.
			if( svgRenderSettings.AddSVGHeader == true )
			{
				// Write header
				sSVG.Append( "<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n"
					+ "<!DOCTYPE svg PUBLIC \"-//W3C//DTD SVG 20001102//EN\"\r\n"
					+ "\"http://www.w3.org/TR/2000/CR-SVG-20001102/DTD/svg-20001102.dtd\">\r\n" );
			}


			// We need to provide a viewBox
			if( svgRenderSettings.Attributes == null )
			{
				sSVG.Append( "<svg viewBox='0 0 " + szDimensions.Width.ToString() + " " + szDimensions.Height.ToString() + "' >\r\n" );
			}
			else
			{
				sSVG.Append( "<svg " );

				// A missing viewBox is written into the caller's Attributes collection itself, so
				// it persists after this call.
				if( svgRenderSettings.Attributes["viewBox"] == null )
				{
					svgRenderSettings.Attributes["viewBox"] = "0 0 " + szDimensions.Width.ToString() + " " + szDimensions.Height.ToString();
				}

				foreach( string attrKey in svgRenderSettings.Attributes.Keys )
				{
					sSVG.Append( attrKey + " = '" + svgRenderSettings.Attributes[attrKey] + "' " );
				}

				sSVG.Append( ">\r\n" );
			}

			RenderSVGContent( szDimensions, svgRenderSettings, ref sSVG );

			// close tag
			sSVG.Append( "</svg>" );

			return sSVG.ToString();
		}

		//Method: Public
		public override void CreateImageMap()
		{
			// One object serves as both m_ImageMapGDI and the base m_ImageMap.
			m_ImageMapGDI = new ImageMap();

			m_ImageMap = m_ImageMapGDI;
		}

		//[Method: Public]
		public override void UpdateImageMap( Size szControlDimensions )
		{
			// Renders one ImageMap pass: the map is reset and the mode is switched. If no surface
			// exists, a temporary 1x1 surface with szControlDimensions is created along with the
			// primitives. Rendering uses a Graphics made for the image map, which is disposed
			// afterwards, and then the mode is restored.
			m_ImageMapGDI.Reset();

			bool bReleaseRenderSurface = false;

			DeviceRenderMode tmpRenderMode = m_nRenderMode;

			// Render next one as image map
			m_nRenderMode = Xceed.Chart.GraphicsCore.DeviceRenderMode.ImageMap;

			if( m_RenderSurface == null )
			{
				// dummy surface
				BitmapRenderSurface bsurf = new BitmapRenderSurface( this );

				bsurf.InitFromBitmap( null,
					new Bitmap( 1, 1, PixelFormat.Format32bppArgb ) );
				bsurf.SurfaceDimensions = szControlDimensions;

				InitPrimitives();

				m_RenderSurface = bsurf;

				bReleaseRenderSurface = true;
			}

			m_Graphics 
				= ((RenderSurface)m_RenderSurface).CreateGraphicsForImageMap();

			Render();

			((RenderSurface) m_RenderSurface).DisposeGraphicsForImageMap( m_Graphics );

			// put back rendermode
			m_nRenderMode = tmpRenderMode;

			// The temporary surface is dropped so the device is left without a surface, as before
			// the call.
			if( bReleaseRenderSurface )
			{
				m_RenderSurface = null;
			}

			// The map is marked valid only after a complete pass.
			m_ImageMapGDI.m_bValid = true;
		}

		//[Method: Public]
		public override RenderDevice GetDeviceType()
		{
			return Xceed.Chart.GraphicsCore.RenderDevice.GDI;
		}

		//[Method: Public]
		public virtual void OnRender()
		{
		}

		//[Method: Public]
		public virtual void InitPrimitives()
		{
			// Every primitive is bound to this device.
			Line = new Line( this );
			Polygon = new Polygon( this );

			Pie = new Pie( this );
			RingSegment = new RingSegment( this );
			SmoothEdgeRect = new SmoothEdgeRect( this );
			SmoothEdgeBar = new SmoothEdgeBar( this );
			CutEdgeRect = new CutEdgeRect( this );
			CutEdgeBar = new CutEdgeBar( this );

			Diamond = new Diamond( this );
			Ellipse	= new Ellipse( this );
			Pentagram = new Pentagram( this );
			Rectangle = new ChartRectangle( this );
			Triangle = new Triangle( this );
			InvertedTriangle = new InvertedTriangle( this );
			IntersectedTriangle = new IntersectedTriangle( this );
			Cross = new Cross( this );
			DiagonalCross = new DiagonalCross( this );
			PathLine = new PathLine( this );
			TubeElbow = new TubeElbow( this );

			FrameRectangle = new FrameRectangle( this );
			ImageFrameRectangle = new ImageFrameRectangle( this );
			ShapeBase = new ShapeBase( this );

			TextLineDrawer = new TextLineDrawer( this );

			TextDrawer = new TextDrawer( this );
			// TextDrawer and FrameTextDrawer share one HTML parser and one parser context, so
			// parse state is shared between them.
			TextDrawer.m_HTMLParser = new HTMLParser();
			TextDrawer.m_HTMLParserContext = new HTMLParserContext();

			FrameTextDrawer = new FrameTextDrawer( this );
			FrameTextDrawer.m_HTMLParser = TextDrawer.m_HTMLParser;
			FrameTextDrawer.m_HTMLParserContext = TextDrawer.m_HTMLParserContext;
		}

		//[Method: Public]
		public override void Render()
		{
			// OnRender is the virtual drawing hook and is empty here; unused cached objects are
			// released after every pass.
			OnRender();

			DisposeUnusedObjects();
		}

		//Method: Internal
		internal void PrepareFilters( ref ImageFiltersCollection filtersCollection, FilterContext filterContext, ref ShapeRenderInfo info, ShapeBase shape )
		{
			// Only the shape's width and height are used, truncated to int; for example, w 10.9
			// becomes 10.
			filterContext.Adapt( new Size( (int)(info.w), (int)(info.h) ),
				filtersCollection.GetMaxRequiredExtraBitmapSize() );
		}

		//[Method: Protected]
		protected void InitSVGRenderingMembers( SVGRenderSettings svgRenderSettings )
		{
			// Init SVG rendering members
			m_GraphicsSVG = new GraphicsSVG( this );
			// Each call builds fresh style objects. The entity style groups render, fill and
			// stroke; the tag collection holds transform, then interactivity and anchor when
			// enabled, then render, font, fill and stroke, in that insertion order.
			m_SVGRenderSetting = svgRenderSettings;

			m_ActiveStrokeStyleSVG = new ActiveStrokeStyleSVG( this );
			m_ActiveFillStyleSVG = new ActiveFillStyleSVG( this );
			m_ActiveFontStyleSVG = new ActiveFontStyleSVG( this );
			m_ActiveRenderStyleSVG = new ActiveRenderStyleSVG( this );
			m_ActiveTransformStyleSVG = new ActiveTransformStyleSVG( this );

			if( m_SVGRenderSetting.EnableInteractivity == true )
			{
				// Values only used if the interact attribute is true
				m_ActiveInteractivityStyleSVG = new ActiveInteractivityStyleSVG( this );
				m_ActiveAnchorStyleSVG = new ActiveAnchorStyleSVG( this );
			}

			m_SharedStylesSVG = new SharedStylesSVG( this );
			m_SharedFiltersSVG = new SharedFiltersSVG( this );
			m_DerivedStylesSVG = new System.Collections.ArrayList();


			m_ActiveEntityStyleSVG = new ActiveEntityStyleSVG( this );
			m_ActiveEntityStyleSVG.m_Styles.Add( m_ActiveRenderStyleSVG );
			m_ActiveEntityStyleSVG.m_Styles.Add( m_ActiveFillStyleSVG );
			m_ActiveEntityStyleSVG.m_Styles.Add( m_ActiveStrokeStyleSVG );


			// Prepare the visual tag style collection
			m_ActiveStyleCollection = new ActiveStyleCollectionSVG( this );

			m_ActiveStyleCollection.m_Styles.Add( m_ActiveTransformStyleSVG );

			if( m_SVGRenderSetting.EnableInteractivity == true )
			{
				m_ActiveStyleCollection.m_Styles.Add( m_ActiveInteractivityStyleSVG );
				m_ActiveStyleCollection.m_Styles.Add( m_ActiveAnchorStyleSVG );
			}

			m_ActiveStyleCollection.m_Styles.Add( m_ActiveRenderStyleSVG );
			m_ActiveStyleCollection.m_Styles.Add( m_ActiveFontStyleSVG );
			m_ActiveStyleCollection.m_Styles.Add( m_ActiveFillStyleSVG );
			m_ActiveStyleCollection.m_Styles.Add( m_ActiveStrokeStyleSVG );
		}

		//[Method: Protected]
		protected void ClearSVGRenderingMembers()
		{
			// Clear the SVG members
			m_GraphicsSVG = null;
			m_SVGRenderSetting = null;
			m_ActiveStrokeStyleSVG = null;
			m_ActiveFillStyleSVG = null;
			m_ActiveFontStyleSVG = null;
			m_ActiveRenderStyleSVG = null;
			m_ActiveTransformStyleSVG = null;
			m_ActiveInteractivityStyleSVG = null;
			m_ActiveAnchorStyleSVG = null;
			m_ActiveEntityStyleSVG = null;
			m_ActiveStyleCollection = null;

			m_SharedStylesSVG = null;
			m_SharedFiltersSVG = null;
			m_DerivedStylesSVG = null;
		}

		//[Method: Internal]
		internal Graphics CreateGraphicsFromImage( Bitmap bitmap )
		{
			// The new Graphics copies the device's smoothing mode so offscreen drawing matches it.
			Graphics graphics = Graphics.FromImage( bitmap );

			graphics.SmoothingMode = m_Graphics.SmoothingMode;

			return graphics;
		}
		
		internal void ApplyImageFiltersToBitmap( ImageFiltersCollection filtersCollection, BitmapFunctions bitmap )
		{
			// Filters the bitmap in place. The context is sized one pixel larger in each direction
			// plus the filters' extra space; for example, 100x50 becomes 101x51 before the extra.
			// The bitmap is copied to OutputRect in the source buffer, filtered with the bits
			// locked, and copied back.
			FilterContext context = m_FilterContext;

			// Prepare the context
			RectangleF rcBitmap = new RectangleF( 
				0,
				0,
				bitmap.Width,
				bitmap.Height );

			RectangleF rcFilterTarget = new RectangleF( 
				0,
				0,
				bitmap.Width + 1,
				bitmap.Height + 1 );

			ShapeRenderInfo info = new ShapeRenderInfo( rcFilterTarget );

			context.Adapt( new Size( (int)(info.w), (int)(info.h) ), filtersCollection.GetMaxRequiredExtraBitmapSize() );

			// Transfer original bitmap to src buffer
			RectangleF rcDraw = new RectangleF( 
				context.OutputRect.Left,
				context.OutputRect.Top,
				bitmap.Width,
				bitmap.Height );

			Graphics graph = Graphics.FromImage( context.SrcBitmap.Bitmap );

			graph.DrawImage( bitmap.Bitmap,
				rcDraw,
				rcBitmap,
				GraphicsUnit.Pixel );

			// The Graphics is disposed before the bits are locked.
			graph.Dispose();

			// Prepare context for generic filters
			context.LockBits();

			filtersCollection.ApplyFilters( context );

			context.UnlockBits();

			// Copy back the result bitmap
			// Destination bitmap
			graph = Graphics.FromImage( bitmap.Bitmap );
			// Clearing to transparent and then using SourceCopy with nearest-neighbor sampling
			// replaces each pixel, alpha included, with the filtered result instead of blending it
			// over the old content.
			graph.Clear( Color.FromArgb( 0, 0, 0, 0 ) );

			graph.InterpolationMode = InterpolationMode.NearestNeighbor;
			graph.CompositingMode = CompositingMode.SourceCopy;
			graph.CompositingQuality = CompositingQuality.AssumeLinear;

			graph.DrawImage( context.SrcBitmap.Bitmap,
				rcBitmap,
				rcDraw,
				GraphicsUnit.Pixel ); ;

			graph.Dispose();
		}
	}
}
