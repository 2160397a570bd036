/*
 * Places the corners of an image frame in its bounds and builds their outline arcs;
 * ImageFrameComponentCollection then fits each edge between the two corners next to it and
 * assembles the frame's outer and inner outlines from all components. Reposition has to run before
 * any path is created, since the paths are built from each m_Rect. Every component appends to
 * arrPaths[0] in collection order, so that order decides how the outline runs. Shading is drawn
 * per corner from rectangles that ShadingDrawContext already holds.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Graphics2D.Shapes
{
  /// <summary>
  /// A corner of an image frame: a rectangle of m_CornerSize at its corner of the frame's bounds. The frame
  /// band there is m_TubeSize thick; the outer outline is rounded with a radius of m_fTopEdgePercent of the
  /// band, the inner outline with m_fBottomEdgePercent.
  /// </summary>
  [EditorBrowsable( EditorBrowsableState.Never )]
  public class ImageFrameCorner : ImageFrameComponent
  {
    /// <summary>
    /// Every switch here treats any value other than LeftTop, RightTop and RightBottom as
    /// LeftBottom.
    /// </summary>
    public ImageFrameCornerType m_nType;
    public SizeF m_TubeSize;
    public SizeF m_CornerSize;
    /// <summary>
    /// The percentages scale a radius linearly: with a 20 by 30 corner rectangle, 50 gives an outer
    /// radius of 20 * 50 / 100 = 10.
    /// </summary>
    public float m_fTopEdgePercent;
    public float m_fBottomEdgePercent;
    public ImageFrameCorner m_HorzCorner;
    public ImageFrameCorner m_VertCorner;

    /// <summary>
    /// Both edge percentages start at 0, so a new corner is square until they are set.
    /// </summary>
    public ImageFrameCorner( ImageFrameCornerType nType, SizeF szTubeSize, SizeF szCornerSize )
    {
      m_nType = nType;
      m_TubeSize = szTubeSize;
      m_CornerSize = szCornerSize;
    }

    public override void RepositionCorner( ref RectangleF rcBounds )
    {
      // Clamping to half the bounds keeps opposite corners from overlapping: a 40 by 40 corner in
      // 60 by 100 bounds becomes 30 by 40.
      float fWidth = Math.Min( m_CornerSize.Width, rcBounds.Width / 2 );
      float fHeight = Math.Min( m_CornerSize.Height, rcBounds.Height / 2 );

      switch( m_nType )
      {
        case ImageFrameCornerType.LeftTop:
          m_Rect = new RectangleF( rcBounds.Left, rcBounds.Top, fWidth, fHeight );
          break;
        case ImageFrameCornerType.RightTop:
          m_Rect = new RectangleF( rcBounds.Right - fWidth, rcBounds.Top, fWidth, fHeight );
          break;
        case ImageFrameCornerType.RightBottom:
          m_Rect = new RectangleF( rcBounds.Right - fWidth, rcBounds.Bottom - fHeight, fWidth, fHeight );
          break;
        default:
          m_Rect = new RectangleF( rcBounds.Left, rcBounds.Bottom - fHeight, fWidth, fHeight );
          break;
      }
    }

    public override void Inflate( SizeF size )
    {
      // RectangleF.Inflate grows each side by size, so the width increases by twice size.Width.
      m_Rect.Inflate( size );
    }

    // The outer corner point and the arc that rounds it.
    public override void CreateOuterPaths( PathArray arrPaths, GraphicsDeviceGDI device )
    {
      PointF ptCorner = GetOuterCorner();
      // The outer radius comes from the corner rectangle, the inner one from the band thickness.
      float fRadius = Math.Min( m_Rect.Width, m_Rect.Height ) * m_fTopEdgePercent / 100.0f;

      AddCornerArc( arrPaths[ 0 ], ptCorner, fRadius, false );
    }

    // The inner corner point (the bounds less the band) and its arc.
    public override void CreateInnerPaths( PathArray arrPaths, GraphicsDeviceGDI device )
    {
      PointF ptCorner = GetInnerCorner();
      // With a band of 8 by 12 and 50 percent, the inner radius is 8 * 50 / 100 = 4.
      float fRadius = Math.Min( m_TubeSize.Width, m_TubeSize.Height ) * m_fBottomEdgePercent / 100.0f;

      AddCornerArc( arrPaths[ 0 ], ptCorner, fRadius, true );
    }

    public override void DrawShading( GraphicsDeviceBase device, Bitmap bitmapShading, ref ShadingDrawContext shadingDrawContext )
    {
      RectangleF rcDraw;
      RectangleF rcSrc;

      switch( m_nType )
      {
        case ImageFrameCornerType.LeftTop:
          rcDraw = shadingDrawContext.m_rcLeftTopCornerDrawRect;
          rcSrc = shadingDrawContext.m_rcLeftTopCornerSrcRect;
          break;
        case ImageFrameCornerType.RightTop:
          rcDraw = shadingDrawContext.m_rcRightTopCornerDrawRect;
          rcSrc = shadingDrawContext.m_rcRightTopCornerSrcRect;
          break;
        case ImageFrameCornerType.RightBottom:
          rcDraw = shadingDrawContext.m_rcRightBottomCornerDrawRect;
          rcSrc = shadingDrawContext.m_rcRightBottomCornerSrcRect;
          break;
        default:
          rcDraw = shadingDrawContext.m_rcLeftBottomCornerDrawRect;
          rcSrc = shadingDrawContext.m_rcLeftBottomCornerSrcRect;
          break;
      }

      // A draw rectangle of half a pixel or less in either direction draws nothing.
      if( rcDraw.Width <= 0.5f || rcDraw.Height <= 0.5f )
        return;

      ( (GraphicsDeviceGDI)device ).m_Graphics.DrawImage( bitmapShading, rcDraw, rcSrc, GraphicsUnit.Pixel );
    }

    /// <summary>
    /// The corner's rectangle grown outwards by the shading's inflate (on the two outer sides).
    /// </summary>
    public void GetShadowDrawRect( ShadingDrawContext shadingDrawContext, ref RectangleF rcDraw )
    {
      float fInflateX = shadingDrawContext.m_Inflate.Width;
      float fInflateY = shadingDrawContext.m_Inflate.Height;

      // Only the two outer sides move: m_Rect (10, 10, 20, 20) with an inflate of (4, 4) at
      // LeftTop becomes (6, 6, 24, 24); at RightBottom it becomes (10, 10, 24, 24).
      rcDraw = m_Rect;
      rcDraw.Width += fInflateX;
      rcDraw.Height += fInflateY;

      if( m_nType == ImageFrameCornerType.LeftTop || m_nType == ImageFrameCornerType.LeftBottom )
        rcDraw.X -= fInflateX;
      if( m_nType == ImageFrameCornerType.LeftTop || m_nType == ImageFrameCornerType.RightTop )
        rcDraw.Y -= fInflateY;
    }

    /// <summary>
    /// Where the corner's draw rectangle lies in a shading bitmap of szBitmap (at the bitmap's own corner).
    /// </summary>
    public void GetShadowSrcRect( ref RectangleF rcDraw, ref Size szBitmap, ref RectangleF rcSrc )
    {
      float fX = 0;
      float fY = 0;

      // Right corners take the right end of the bitmap: a bitmap 100 wide and a draw width of 24
      // give x = 76.
      if( m_nType == ImageFrameCornerType.RightTop || m_nType == ImageFrameCornerType.RightBottom )
        fX = szBitmap.Width - rcDraw.Width;
      if( m_nType == ImageFrameCornerType.LeftBottom || m_nType == ImageFrameCornerType.RightBottom )
        fY = szBitmap.Height - rcDraw.Height;

      rcSrc = new RectangleF( fX, fY, rcDraw.Width, rcDraw.Height );
    }

    private PointF GetOuterCorner()
    {
      switch( m_nType )
      {
        case ImageFrameCornerType.LeftTop:
          return new PointF( m_Rect.Left, m_Rect.Top );
        case ImageFrameCornerType.RightTop:
          return new PointF( m_Rect.Right, m_Rect.Top );
        case ImageFrameCornerType.RightBottom:
          return new PointF( m_Rect.Right, m_Rect.Bottom );
        default:
          return new PointF( m_Rect.Left, m_Rect.Bottom );
      }
    }

    private PointF GetInnerCorner()
    {
      PointF pt = GetOuterCorner();
      bool bLeft = ( m_nType == ImageFrameCornerType.LeftTop || m_nType == ImageFrameCornerType.LeftBottom );
      bool bTop = ( m_nType == ImageFrameCornerType.LeftTop || m_nType == ImageFrameCornerType.RightTop );

      // Moves the outer corner inwards by the band: LeftTop at (0, 0) with a band of (8, 6) gives
      // (8, 6), while right and bottom corners subtract instead.
      pt.X += bLeft ? m_TubeSize.Width : -m_TubeSize.Width;
      pt.Y += bTop ? m_TubeSize.Height : -m_TubeSize.Height;

      return pt;
    }

    // The outline runs clockwise: left top, right top, right bottom, left bottom. The inner outline
    // rounds towards the inside of the frame, i.e. the arc center lies outside the inner rectangle.
    private void AddCornerArc( GraphicsPath path, PointF ptCorner, float fRadius, bool bInner )
    {
      // A zero-length line still puts the corner point into the outline, so the figure keeps its
      // sharp corner.
      if( fRadius <= 0 )
      {
        path.AddLine( ptCorner, ptCorner );
        return;
      }

      float fDiameter = 2 * fRadius;

      if( bInner )
      {
        // The inner arc's circle is centered on the inner corner point and sweeps -90 degrees; for
        // LeftTop it runs from the point below the corner (90) to the point right of it (0),
        // following the clockwise run of the outline.
        float fStart = m_nType == ImageFrameCornerType.LeftTop ? 90 : m_nType == ImageFrameCornerType.RightTop ? 180 : m_nType == ImageFrameCornerType.RightBottom ? 270 : 0;
        path.AddArc( ptCorner.X - fRadius, ptCorner.Y - fRadius, fDiameter, fDiameter, fStart, -90 );
        return;
      }

      // The outer arc's bounding square sits inside the corner, so the arc touches both sides:
      // LeftTop at (0, 0) with radius 5 uses box (0, 0, 10, 10) and runs from (0, 5) at 180
      // degrees to (5, 0) at 270.
      switch( m_nType )
      {
        case ImageFrameCornerType.LeftTop:
          path.AddArc( ptCorner.X, ptCorner.Y, fDiameter, fDiameter, 180, 90 );
          break;
        case ImageFrameCornerType.RightTop:
          path.AddArc( ptCorner.X - fDiameter, ptCorner.Y, fDiameter, fDiameter, 270, 90 );
          break;
        case ImageFrameCornerType.RightBottom:
          path.AddArc( ptCorner.X - fDiameter, ptCorner.Y - fDiameter, fDiameter, fDiameter, 0, 90 );
          break;
        default:
          path.AddArc( ptCorner.X, ptCorner.Y - fDiameter, fDiameter, fDiameter, 90, 90 );
          break;
      }
    }
  }

  /// <summary>
  /// The components of an image frame in outline order (left top corner, top edge, right top corner,
  /// right edge, right bottom corner, bottom edge, left bottom corner, left edge).
  /// </summary>
  [EditorBrowsable( EditorBrowsableState.Never )]
  public class ImageFrameComponentCollection
  {
    /// <summary>
    /// Items must stay in outline order, since Reposition takes each edge's neighbours by index.
    /// </summary>
    protected ArrayList m_arrComponents = new ArrayList();

    public ImageFrameComponentCollection()
    {
    }

    public int Count
    {
      get { return m_arrComponents.Count; }
    }

    public ImageFrameComponent this[ int nIndex ]
    {
      get { return (ImageFrameComponent)m_arrComponents[ nIndex ]; }
    }

    public void Add( ImageFrameComponent component )
    {
      m_arrComponents.Add( component );
    }

    public void Clear()
    {
      m_arrComponents.Clear();
    }

    // Places the corners in the bounds, then each edge in the band between its two neighbours.
    public void Reposition( ref RectangleF rcBounds )
    {
      // Every component is placed in this first pass, so each corner has its rectangle before the
      // edges read them.
      foreach( ImageFrameComponent component in m_arrComponents )
        component.RepositionCorner( ref rcBounds );

      int nCount = m_arrComponents.Count;
      for( int i = 0; i < nCount; i++ )
      {
        ImageFrameComponent component = (ImageFrameComponent)m_arrComponents[ i ];
        // With fewer than three components the wrapped neighbours would be the edge itself or one
        // corner twice, so edges keep their first-pass rectangle.
        if( component is ImageFrameCorner || nCount < 3 )
          continue;

        // Indices wrap, so the first component's near neighbour is the last one.
        RectangleF rcNear = ( (ImageFrameComponent)m_arrComponents[ ( i + nCount - 1 ) % nCount ] ).m_Rect;
        RectangleF rcFar = ( (ImageFrameComponent)m_arrComponents[ ( i + 1 ) % nCount ] ).m_Rect;

        // Neighbours that differ more in Left than in Top lie side by side, so the edge is
        // horizontal: LeftTop (0, 0, 10, 10) and RightTop (90, 0, 10, 10) give LTRB (10, 0, 90,
        // 10); otherwise it is vertical, so RightTop and RightBottom (90, 90, 10, 10) give LTRB
        // (90, 10, 100, 90).
        if( Math.Abs( rcNear.Top - rcFar.Top ) < Math.Abs( rcNear.Left - rcFar.Left ) )
          component.m_Rect = RectangleF.FromLTRB( Math.Min( rcNear.Right, rcFar.Right ), rcNear.Top, Math.Max( rcNear.Left, rcFar.Left ), rcNear.Bottom );
        else
          component.m_Rect = RectangleF.FromLTRB( rcNear.Left, Math.Min( rcNear.Bottom, rcFar.Bottom ), rcNear.Right, Math.Max( rcNear.Top, rcFar.Top ) );

        // RepositionEdge runs only once m_Rect has its new value.
        component.RepositionEdge();
      }
    }

    public void CreateOuterPaths( PathArray arrPaths, GraphicsDeviceGDI device )
    {
      foreach( ImageFrameComponent component in m_arrComponents )
        component.CreateOuterPaths( arrPaths, device );
    }

    public void CreateInnerPaths( PathArray arrPaths, GraphicsDeviceGDI device )
    {
      foreach( ImageFrameComponent component in m_arrComponents )
        component.CreateInnerPaths( arrPaths, device );
    }

    // The band between the outer and the inner outline (or the whole outer outline).
    public void CreateFillPaths( PathArray arrPaths, GraphicsDeviceGDI device, bool bExcludeInnerPath )
    {
      CreateOuterPaths( arrPaths, device );
      // The outer figure is closed first, so the inner figure added next starts as a second figure
      // of the same path.
      arrPaths[ 0 ].CloseFigure();

      if( bExcludeInnerPath )
      {
        // With the path's default alternate fill mode, the inner figure inside the outer one is
        // left unfilled, leaving just the band.
        arrPaths[ 0 ].StartFigure();
        CreateInnerPaths( arrPaths, device );
        arrPaths[ 0 ].CloseFigure();
      }
    }

    public void DrawShading( GraphicsDeviceGDI device, Bitmap bitmapShading, ref ShadingDrawContext shadingDrawContext )
    {
      // Each component, edges included, gets the same context, and every corner picks its own pair
      // of rectangles from it.
      foreach( ImageFrameComponent component in m_arrComponents )
        component.DrawShading( device, bitmapShading, ref shadingDrawContext );
    }
  }
}
