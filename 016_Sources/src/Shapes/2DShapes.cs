/*
 * Provides GDI+ shapes with rounded corners and the classes that lay out and draw text.
 * SmoothEdgeBar and SmoothEdgeRect build a closed GraphicsPath of elliptical arcs. That path is
 * filled, outlined, passed to the SVG device or handed out through GeneratePaths, and a plain
 * rectangle is used when no rounding applies. TextDrawer first measures through
 * InternalParseAndMeasure, which keeps the text as one TextLineElement or builds a paragraph, and
 * Render then draws whichever form was chosen. TextLine holds a row of TextLineElements plus an
 * optional bullet on a shared baseline, and can wrap itself into rows that fit a rectangle.
 * TextLineDrawer draws one element anchored inside a rectangle by its string alignment.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.ComponentModel;
using System.Collections;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.Graphics2D.Text;


namespace Xceed.Chart.Graphics2D.Shapes
{
  // Bar whose top and/or bottom corners are rounded into quarter ellipses. Their width comes from
  // m_fEdgePercent of the bar width, and each edge can be switched off on its own.
  [EditorBrowsable(EditorBrowsableState.Never)]
  #region Class - SmoothEdgeBar
  public class SmoothEdgeBar : CutEdgeBar
  {
    public SmoothEdgeBar( GraphicsDeviceGDI device ) : base ( device )
    {
    }

    /// <summary>
    /// A zero percent or two disabled edges would give no rounding, so a plain rectangle is filled;
    /// otherwise the arc path is built and filled, and the using block disposes it.
    /// </summary>
    protected override internal void RenderFilling( ref PaintInfo pi )
    {
      if( m_fEdgePercent == 0 || ( m_bHasTopEdge == false && m_bHasBottomEdge == false ) )
      {
        m_pDevice.m_Graphics.FillRectangle( pi.PaintBrush, m_Rect );
        return;
      }

      using( GraphicsPath path = new GraphicsPath() )
      {
        GetPath( path, m_Rect );

        m_pDevice.m_Graphics.FillPath( pi.PaintBrush, path );
      }
    }

    /// <summary>
    /// Uses the same rectangle-or-path rule as RenderFilling, so the outline traces the filled
    /// shape.
    /// </summary>
    protected override internal void RenderLines()
    {
      if( m_fEdgePercent == 0 || ( m_bHasTopEdge == false && m_bHasBottomEdge == false ) )
      {
        m_pDevice.m_Graphics.DrawRectangle( m_pDevice.m_ActivePen.PrimaryPen, m_Rect.X, m_Rect.Y, m_Rect.Width, m_Rect.Height );
        return;
      }

      using( GraphicsPath path = new GraphicsPath() )
      {
        GetPath( path, m_Rect );
        m_pDevice.m_Graphics.DrawPath( m_pDevice.m_ActivePen.PrimaryPen, path );
      }
    }

    /// <summary>
    /// SVG output makes the same choice between a plain rectangle and the rounded path.
    /// </summary>
    protected override internal void RenderFillingSVG( ref PaintInfo pi )
    {
      if( m_fEdgePercent == 0 || ( m_bHasTopEdge == false && m_bHasBottomEdge == false ) )
      {
        m_pDevice.m_GraphicsSVG.DrawRectangle( m_Rect );
        return;
      }

      using( GraphicsPath path = new GraphicsPath() )
      {
        GetPath( path, m_Rect );
        m_pDevice.m_GraphicsSVG.DrawPath( path );

      }
    }

    /// <summary>
    /// Always prepares exactly one path; for a zero width or height it returns with that path left
    /// empty, so callers still get one entry.
    /// </summary>
    public override void GeneratePaths( PathArray arrPaths, RectangleF rect )
    {
      arrPaths.Prepare( 1 );
      if( rect.Width == 0 || rect.Height == 0 )
        return;

      if( m_fEdgePercent == 0 || ( m_bHasTopEdge == false && m_bHasBottomEdge == false ) )
      {
        arrPaths[ 0 ].AddRectangle( rect );
      }
      else
      {
        GetPath( arrPaths[ 0 ], rect );
      }
    }

    /// <summary>
    /// Appends one closed figure to path. Bottom corners come first, then top corners, and a
    /// straight line stands in for each disabled edge.
    /// </summary>
    private void GetPath( GraphicsPath path, RectangleF rect )
    {

      float fLeft = rect.Left;
      float fRight = rect.Right;
      float fBottom = rect.Bottom;
      float fTop = rect.Top;
      // The edge size is capped at 50 percent of the width so the left and right arcs can at most
      // meet; e.g. width 40 at 25 percent gives 10.
      float fEdgeSize = rect.Width * Math.Min( m_fEdgePercent, 50 )/100;
      float fTopEdgeSize = m_bHasTopEdge ? fEdgeSize : 0;
      float fBottomEdgeSize = m_bHasBottomEdge ? fEdgeSize : 0;

      // Edges that would overlap vertically are shrunk: a single edge takes the full height and
      // two edges share it equally. E.g. height 15 with two 10-high edges gives 7.5 each.
      if( fTopEdgeSize + fBottomEdgeSize > rect.Height )
      {
        if( fTopEdgeSize == 0 )
          fBottomEdgeSize = rect.Height;
        else if( fBottomEdgeSize == 0 )
          fTopEdgeSize = rect.Height;
        else
          fBottomEdgeSize = fTopEdgeSize = rect.Height/2;
      }

      // AddArc takes the bounding box of the whole ellipse, so the quarter-arc sizes are doubled
      // into diameters; 10 becomes a 20-wide box.
      fEdgeSize *= 2;

      fTopEdgeSize *= 2;
      fBottomEdgeSize *= 2;

      // Arcs run clockwise in screen coordinates from the bottom-right corner round to the
      // top-right one, and the path joins each new arc to the previous point with a line.
      if( m_bHasBottomEdge)
      {
        path.AddArc( fRight-fEdgeSize, fBottom-fBottomEdgeSize, fEdgeSize, fBottomEdgeSize, 0, 90 );
        path.AddArc( fLeft, fBottom-fBottomEdgeSize, fEdgeSize, fBottomEdgeSize, 90, 90 );
      }
      else
      {
        path.AddLine( fRight, fBottom, fLeft, fBottom );
      }

      if( m_bHasTopEdge )
      {
        path.AddArc( fLeft, fTop, fEdgeSize, fTopEdgeSize, 180, 90 );
        path.AddArc( fRight-fEdgeSize, fTop, fEdgeSize, fTopEdgeSize, 270, 90 );
      }
      else
      {
        path.AddLine( fLeft, fTop, fRight, fTop );
      }

      // Closing the figure draws the right side, from the end of the top-right arc back to the
      // start of the bottom-right one.
      path.CloseAllFigures();
    }
  }

  #endregion

  // Rectangle with all four corners rounded by arcs whose box size comes from CalcEdgeRectSize; it
  // also builds a bump map of the same shape.
  [EditorBrowsableAttribute( EditorBrowsableState.Never )]
  #region Class - SmoothEdgeRect
  public class SmoothEdgeRect : CutEdgeRect
  {
    public SmoothEdgeRect( GraphicsDeviceGDI device ) : base ( device )
    {
    }

    /// <summary>
    /// A zero percent means square corners, so a plain rectangle is filled.
    /// </summary>
    protected override internal void RenderFilling( ref PaintInfo pi )
    {
      if( m_fEdgePercent == 0 )
      {
        m_pDevice.m_Graphics.FillRectangle( pi.PaintBrush, m_Rect );
        return;
      }

      using( GraphicsPath path = new GraphicsPath() )
      {
        GetPath( path, m_Rect);

        m_pDevice.m_Graphics.FillPath( pi.PaintBrush, path );
      }
    }

    /// <summary>
    /// Outlines with the same zero-percent rule as RenderFilling.
    /// </summary>
    protected override internal void RenderLines()
    {
      if( m_fEdgePercent == 0 )
      {
        m_pDevice.m_Graphics.DrawRectangle( m_pDevice.m_ActivePen.PrimaryPen, m_Rect.X, m_Rect.Y, m_Rect.Width, m_Rect.Height );
        return;
      }

      using( GraphicsPath path = new GraphicsPath() )
      {
        GetPath( path, m_Rect );
        m_pDevice.m_Graphics.DrawPath( m_pDevice.m_ActivePen.PrimaryPen, path );
      }
    }

    /// <summary>
    /// SVG output follows the same rectangle-or-path choice.
    /// </summary>
    protected override internal void RenderFillingSVG( ref PaintInfo pi )
    {
      if( m_fEdgePercent == 0 )
      {
        m_pDevice.m_GraphicsSVG.DrawRectangle( m_Rect );
        return;
      }

      using( GraphicsPath path = new GraphicsPath() )
      {
        GetPath( path, m_Rect );
        m_pDevice.m_GraphicsSVG.DrawPath( path );

      }
    }

    /// <summary>
    /// Same single-path contract as SmoothEdgeBar.GeneratePaths: one path, left empty for a
    /// zero-size rect.
    /// </summary>
    public override void GeneratePaths( PathArray arrPaths, RectangleF rect )
    {
      arrPaths.Prepare( 1 );
      if( rect.Width == 0 || rect.Height == 0 )
        return;

      if( m_fEdgePercent == 0 )
      {
        arrPaths[ 0 ].AddRectangle( rect );
      }
      else
      {
        GetPath( arrPaths[ 0 ], rect );
      }
    }

    /// <summary>
    /// Builds the bump map in whole pixels. The straight edge strips come first, then the interior,
    /// then one corner arc that is mirrored into the other three corners.
    /// </summary>
    internal override BumpMap GetBumpMap( ref ShapeRenderInfo info )
    {
      // Sizes are rounded to the nearest pixel, e.g. 20.6 becomes 21.
      int nWidth = (int)( info.w + 0.5f );
      int nHeight = (int)( info.h + 0.5f );

      BumpMap bumpMap = new BumpMap( nWidth, nHeight );

      // The cast applies before the halving, so the diameter is rounded and then halved with
      // integer division: 21.3 becomes 21, giving a radius of 10.
      int nCornerRadius = (int)( 0.5f + CalcEdgeRectSize(  nWidth, nHeight ) ) / 2;

      Rectangle rect;

      // Top strip between the two top corners, one radius tall, filled top to bottom and then
      // mirrored vertically into the bottom strip.
      rect = new Rectangle( nCornerRadius, 0, (int)( nWidth - 2 * nCornerRadius ), (int)( nCornerRadius ) );
      bumpMap.FillBumMapRectTopToBottom( rect, m_fElevation, true );
      bumpMap.CopyFlipYRect( rect, new Point( nCornerRadius, (int)( nHeight - nCornerRadius ) ), true );

      // Left strip between the two left corners, mirrored horizontally into the right strip.
      rect = new Rectangle( 0, nCornerRadius, (int)( nCornerRadius ), (int)( nHeight - 2 * nCornerRadius ) );
      bumpMap.FillBumMapRectLeftToRight( rect, m_fElevation, true );
      bumpMap.CopyFlipXRect( rect, new Point( (int)( nWidth - nCornerRadius ), nCornerRadius ), true );

      // The interior takes a vector with only z set to 1, at the shape's elevation.
      Vector4D v = new Vector4D();
      v.x = 0;
      v.y = 0;
      v.z = 1;
      v.t = m_fElevation;

      bumpMap.FillRectWithVector( new Rectangle( nCornerRadius, nCornerRadius, nWidth - 2 * nCornerRadius, nHeight- 2 * nCornerRadius ), ref v );

      // The bottom-right corner is generated first. Each of the next three copies mirrors the
      // corner made just before it, so their order matters: bottom-left comes from bottom-right,
      // top-left from bottom-left and top-right from top-left.
      bumpMap.FillRectWithCircleArc( m_fElevation, new Point( (int)( nWidth - nCornerRadius ), (int)( nHeight - nCornerRadius ) ), (int)( nCornerRadius ) );

      rect = new Rectangle( nWidth - nCornerRadius, nHeight - nCornerRadius, nCornerRadius, nCornerRadius );
      bumpMap.CopyFlipXRect( rect, new Point( 0, nHeight - nCornerRadius ), true );
      rect = new Rectangle( 0, nHeight - nCornerRadius, nCornerRadius, nCornerRadius );
      bumpMap.CopyFlipYRect( rect, new Point( 0, 0 ), true );
      rect = new Rectangle( 0, 0, nCornerRadius, nCornerRadius );
      bumpMap.CopyFlipXRect( rect, new Point( nWidth - nCornerRadius, 0 ), true );

      return bumpMap;
    }

    /// <summary>
    /// CalcEdgeRectSize serves as the box size of each arc, so it is the corner diameter. The arcs
    /// run clockwise from the bottom-right corner, and CloseAllFigures adds the final right-side
    /// line.
    /// </summary>
    private void GetPath( GraphicsPath path, RectangleF rect )
    {
      float fEdgeSize = CalcEdgeRectSize( rect.Width, rect.Height );

      path.AddArc( rect.Right-fEdgeSize, rect.Bottom-fEdgeSize, fEdgeSize, fEdgeSize, 0, 90 );
      path.AddArc( rect.Left,            rect.Bottom-fEdgeSize, fEdgeSize, fEdgeSize, 90, 90 );
      path.AddArc( rect.Left,            rect.Top, fEdgeSize, fEdgeSize, 180, 90 );
      path.AddArc( rect.Right-fEdgeSize, rect.Top, fEdgeSize, fEdgeSize, 270, 90 );

      path.CloseAllFigures();
    }
  }

  #endregion

  // Draws a text label at m_Position, either as one line or as a paragraph, depending on what
  // InternalParseAndMeasure decided.
  [EditorBrowsableAttribute( EditorBrowsableState.Never )]
  #region Class - TextDrawer
  public class TextDrawer : TextDrawerBase
  {
    /// <summary>
    /// Anchor point; the string format's horizontal and vertical alignments decide which part of
    /// the text sits on it.
    /// </summary>
    public PointF m_Position;

    public TextDrawer( GraphicsDeviceGDI device ) : base( device )
    {
    }

    /// <summary>
    /// InternalParseAndMeasure must have run first, because m_bRenderAsParagraph and the text
    /// content come from it. Device settings changed here are put back at the end.
    /// </summary>
    public override void Render()
    {
      SmoothingMode nOldSmoothingMode = SmoothingMode.Default;
      TextRenderingHint nOldRenderingHint = TextRenderingHint.SystemDefault;

      // The brush wrap mode is switched to Tile while drawing and restored afterwards.
      System.Drawing.Drawing2D.WrapMode nOldWrapMode = m_pDevice.m_ActiveBrush.m_StretchWrapMode;

      m_pDevice.m_ActiveBrush.m_StretchWrapMode = System.Drawing.Drawing2D.WrapMode.Tile;

      StringAlignment nHorzAlignment = m_TextProps.m_StringFormat.Alignment;
      StringAlignment nVertAlignment = m_TextProps.m_StringFormat.LineAlignment;

      // Smoothing mode and text hint are saved and replaced only when antialiasing is enabled, and
      // they are restored under the same test.
      if( m_pDevice.EnableAntialiasing )
      {
        nOldSmoothingMode = m_pDevice.SmoothingMode;
        nOldRenderingHint = m_pDevice.m_Graphics.TextRenderingHint;
        m_pDevice.SmoothingMode = SmoothingMode.AntiAlias;
        m_pDevice.TextRenderingHint = TextRenderingHint.SystemDefault;
      }

      if( m_bRenderAsParagraph == false)
      {
        // A copy is aligned, so m_Position itself stays the unaligned anchor for the next render.
        PointF ptPosition = m_Position;

        AlignPointToTextLineElement( ref ptPosition, nHorzAlignment, nVertAlignment );

        RenderTextLineElement( ref ptPosition );
      }
      else
      {
        // Passes run in the order shadow, fill, border, so each one draws over the one before.
        // Fill always runs, and the other two run only when their bit is set in
        // m_nRequiredTextRenderPasses.
        if( ( this.m_nRequiredTextRenderPasses & (int)TextRenderPass.PassPaintShadow ) != 0 )
        {
          m_TextParagraph.Render( TextRenderPass.PassPaintShadow, m_pDevice, m_Position, nHorzAlignment, nVertAlignment );
        }

        m_TextParagraph.Render( TextRenderPass.PassPaintFill, m_pDevice, m_Position, nHorzAlignment, nVertAlignment );

        if( ( m_nRequiredTextRenderPasses & (int)TextRenderPass.PassPaintBorder ) != 0 )
        {
          m_TextParagraph.Render( TextRenderPass.PassPaintBorder, m_pDevice, m_Position, nHorzAlignment, nVertAlignment );
        }

        m_TextParagraph.Dispose();
      }

      m_pDevice.m_ActiveBrush.m_StretchWrapMode = nOldWrapMode;

      if( m_pDevice.EnableAntialiasing )
      {
        m_pDevice.SmoothingMode = nOldSmoothingMode;
        m_pDevice.TextRenderingHint = nOldRenderingHint;
      }
    }

    /// <summary>
    /// Returns the text size and sets m_bRenderAsParagraph for Render. Plain text without a newline
    /// stays a single TextLineElement, plain text with newlines is converted to a paragraph, and
    /// any other text type goes through the HTML parser into m_TextParagraph.
    /// </summary>
    protected override SizeF InternalParseAndMeasure()
    {
      // Tabs are replaced before anything is measured, so the measured widths include the
      // substituted spaces.
      if( m_TextProps.m_bReplaceTabsWithSpaces )
        this.ReplaceTabWithSpaces();

      SharedFont sharedFont = m_pDevice.m_SharedFonts.GetSharedFont( m_TextProps );

      if( m_TextProps.m_nTextType == TextType.Plain )
      {
        // Single-line case: the element is measured on its own and the paragraph is not touched.
        if( m_sText.IndexOf( '\n' ) == -1 )
        {
          m_TextLineElement.Init(
            m_sText,
            sharedFont,
            TextFontType.Normal,
            m_TextProps.m_StringFormat,
            m_TextProps.m_FillEffect,
            m_TextProps.m_Border,
            m_TextProps.m_Shadow );

          m_TextLineElement.MeasureSingleLine( m_pDevice.m_Graphics );
          m_bRenderAsParagraph =false;
          return m_TextLineElement.GetTotalSize();
        }

        this.ConvertToParagraph();
      }
      else
      {
        m_TextParagraph.Clear();
        m_TextLine.Clear();

        // E.g. a tab size of 4 gives the parser a substitute of four spaces.
        string sTabSubstitute = new string( ' ', m_TextProps.m_nTabSizeInSpaces );

        m_HTMLParserContext.Init(
          m_pDevice,
          sharedFont,
          m_TextProps.m_StringFormat,
          sTabSubstitute,
          m_TextProps.m_FillEffect,
          m_TextProps.m_Border,
          m_TextProps.m_Shadow,
          m_TextParagraph,
          m_TextLine );

        m_HTMLParser.ParseHTML( m_sText, m_HTMLParserContext );
        // The parser reports which shadow and border passes the markup needs, and Render reads
        // this mask.
        m_nRequiredTextRenderPasses = (int)m_HTMLParserContext.m_nRequiredTextRenderPasses;
      }

      // Both the converted plain text and the parsed markup end here and are measured as a
      // paragraph.
      m_TextParagraph.Measure( m_pDevice.m_Graphics );
      m_bRenderAsParagraph = true;

      return m_TextParagraph.m_Size;
    }
  }

  #endregion

  // Base for elements that hold a list of child TextElements; disposing it disposes each child but
  // leaves them in the list.
  [EditorBrowsableAttribute( EditorBrowsableState.Never )]
  #region Class - TextElementCollection
  public class TextElementCollection : TextElement
  {
    public ArrayList m_arrTextElements;

    public TextElementCollection()
    {
      m_arrTextElements = new ArrayList();
    }

    public override void Dispose()
    {
      foreach( TextElement element in m_arrTextElements )
      {
        element.Dispose();
      }
    }
  }

  #endregion

  // One row of TextLineElements sharing a baseline, with an optional bullet in front. It measures
  // and draws the row and can wrap it into several rows that fit a rectangle.
  [EditorBrowsableAttribute( EditorBrowsableState.Never )]
  #region Class - TextLine
  public class TextLine : TextElementCollection
  {
    /// <summary>
    /// Optional bullet drawn at the start of the row; its font's baseline offset also sets a floor
    /// for the row's baseline.
    /// </summary>
    public Bullet m_Bullet;

    public TextLine()
    {
    }

    /// <summary>
    /// The public Measure always re-measures each element before sizing the row.
    /// </summary>
    public override void Measure( Graphics g )
    {
      MeasureInternal( g, true );
    }

    /// <summary>
    /// Empties the elements and the bullet so the same object can be refilled; TextDrawer clears it
    /// before the HTML parser fills it.
    /// </summary>
    public void Clear()
    {
      m_arrTextElements.Clear();
      m_Bullet = null;
    }

    /// <summary>
    /// Draws left to right, starting from ptPosition as the row's top-left corner. The baseline
    /// sits at the top plus the largest baseline offset, truncated to a whole pixel, and each
    /// element is raised by its own font's offset so all baselines meet. E.g. top 100, max offset
    /// 12 and element offset 9 put the element at y 103.
    /// </summary>
    public void RenderNear( TextRenderPass renderPass, GraphicsDeviceGDI device, PointF ptPosition )
    {
      int nElementCount = m_arrTextElements.Count;

      float fY = (int)( ptPosition.Y + this.GetMaxBaselineOffset() );

      // The bullet is drawn even when the row has no elements.
      if( m_Bullet != null)
      {
        m_Bullet.RenderNear( renderPass, device, new PointF( ptPosition.X, fY - m_Bullet.m_Font.m_fBaseLineOffset ) );
        ptPosition.X += m_Bullet.GetTotalWidth();
      }

      if( nElementCount == 0 )
        return;

      TextLineElement element;
      float fTextFontBaseOffsetY;
      float fTempOffset;

      float fAccumBaseLineOffsetY = 0;

      for( int i = 0; i < nElementCount; i++ )
      {
        element = (TextLineElement)m_arrTextElements[ i ];
        fTextFontBaseOffsetY = element.m_Font.m_fBaseLineOffset;
        // this is for super script and subscript only
        // This variable is "seeded" with the accumulated offset,
        // in the equivalent of calling Measure with bMeasureItems=true.
        // Then, once the Super- and Sub-scripting TextFonts starts,
        // it uses it as its current offset until it ends.
        if( element.m_TextFontType == TextFontType.SuperScript || element.m_TextFontType == TextFontType.SubScript )
        {
          // E.g. two script elements in a row with accumulated offsets 3 and 2 are shifted by 3
          // and 5; the next normal element resets the sum to 0.
          fAccumBaseLineOffsetY += element.m_fAccumBaseLineOffset;
          fTempOffset = fTextFontBaseOffsetY + fAccumBaseLineOffsetY;
          fTextFontBaseOffsetY = fTempOffset;
        }
        else
        {
          fAccumBaseLineOffsetY = 0;
        }
        element.RenderNear( renderPass, device, new PointF( ptPosition.X, fY - fTextFontBaseOffsetY ) );
        ptPosition.X += element.GetTotalWidth();
      }
    }

    /// <summary>
    /// Lays the row out exactly as RenderNear does but asks each element to draw centered; the
    /// bullet is still drawn with RenderNear.
    /// </summary>
    public void RenderCenter( TextRenderPass renderPass, GraphicsDeviceGDI device, PointF ptPosition )
    {
      int nElementCount = m_arrTextElements.Count;

      float fY = (int)( ptPosition.Y + this.GetMaxBaselineOffset() );

      if( m_Bullet != null )
      {
        m_Bullet.RenderNear( renderPass, device, new PointF( ptPosition.X, fY - m_Bullet.m_Font.m_fBaseLineOffset ) );
        ptPosition.X += m_Bullet.GetTotalWidth();
      }

      if( nElementCount == 0 )
        return;

      TextLineElement element;
      float fTextFontBaseOffsetY;
      float fTempOffset;

      float fAccumBaseLineOffsetY = 0;

      for( int i = 0; i < nElementCount; i++ )
      {
        element = (TextLineElement)m_arrTextElements[ i ];
        fTextFontBaseOffsetY = element.m_Font.m_fBaseLineOffset;
        // this is for super script and subscript only
        // This variable is "seeded" with the accumulated offset,
        // in the equivalent of calling Measure with bMeasureItems=true.
        // Then, once the Super- and Sub-scripting TextFonts starts,
        // it uses it as its current offset until it ends.
        if( element.m_TextFontType == TextFontType.SuperScript || element.m_TextFontType == TextFontType.SubScript )
        {
          fAccumBaseLineOffsetY += element.m_fAccumBaseLineOffset;
          fTempOffset = fTextFontBaseOffsetY + fAccumBaseLineOffsetY;
          fTextFontBaseOffsetY = fTempOffset;
        }
        else
        {
          fAccumBaseLineOffsetY = 0;
        }
        element.RenderCenter( renderPass, device, new PointF( ptPosition.X, fY - fTextFontBaseOffsetY ) );
        ptPosition.X += element.GetTotalWidth();
      }
    }


    /// <summary>
    /// Here ptPosition.X is the right end of the row. Elements are walked from last to first, each
    /// one is moved left by its width before drawing, and the bullet is drawn last at the far left.
    /// </summary>
    public void RenderFar( TextRenderPass renderPass, GraphicsDeviceGDI device, PointF ptPosition )
    {
      int nElementCount = this.m_arrTextElements.Count;

      float fY = ptPosition.Y + this.GetMaxBaselineOffset();

      TextLineElement element;
      float fTextFontBaseOffsetY;
      float fTempOffset;

      float fAccumBaseLineOffsetY = 0;

      for( int i = nElementCount - 1; i >= 0; i-- )
      {
        element = (TextLineElement)m_arrTextElements[ i ];
        fTextFontBaseOffsetY = element.m_Font.m_fBaseLineOffset;
        // this is for super script and subscript only
        // This variable is "seeded" with the accumulated offset,
        // in the equivalent of calling Measure with bMeasureItems=true.
        // Then, once the Super- and Sub-scripting TextFonts starts,
        // it uses it as its current offset until it ends.
        if( element.m_TextFontType == TextFontType.SuperScript || element.m_TextFontType == TextFontType.SubScript )
        {
          fAccumBaseLineOffsetY += element.m_fAccumBaseLineOffset;
          fTempOffset = fTextFontBaseOffsetY + fAccumBaseLineOffsetY;
          fTextFontBaseOffsetY = fTempOffset;
        }
        else
        {
          fAccumBaseLineOffsetY = 0;
        }
        ptPosition.X -= element.GetTotalWidth();
        element.RenderFar( renderPass, device, new PointF( ptPosition.X, fY - fTextFontBaseOffsetY ) );
      }

      if( m_Bullet != null )
      {
        ptPosition.X -= this.m_Bullet.GetTotalWidth();
        m_Bullet.RenderFar( renderPass, device, new PointF( ptPosition.X, fY - m_Bullet.m_Font.m_fBaseLineOffset ) );
      }
    }

    /// <summary>
    /// Wraps this row into rows no wider than rcPosition and appends them to parentCollection while
    /// their total height fits rcPosition.Height. The returned height can include a row that did
    /// not fit and was left out. Only the first row keeps the bullet, because AddNewTextLine starts
    /// later rows without one.
    /// </summary>
    public float FitInRectAndMeasure(
      GraphicsDeviceGDI device,
      RectangleF rcPosition,
      ArrayList parentCollection,
      StringAlignment horzAlignment )
    {
      // No elements? Add ourself, return our height as current height
      if( m_arrTextElements.Count == 0 )
      {
        parentCollection.Add( this );
        return m_Size.Height;
      }

      int i;

      float fCurrentWidth = 0;
      TextLineElement element;
      TextLine pCurrentTextLine = new TextLine();
      pCurrentTextLine.m_Bullet = this.m_Bullet;

      Graphics graphics = device.m_Graphics;

      float fCurrentHeight = 0;

      float fMaxWidth = rcPosition.Width;
      float fMaxHeight = rcPosition.Height;

      // The bullet's width is counted up front, so the first row has less room for text.
      if( m_Bullet != null)
      {
        this.m_Bullet.Measure( graphics );
        fCurrentWidth = this.m_Bullet.GetTotalWidth();
      }

      // Each space becomes an element of its own, which gives break points between words.
      this.SplitElementsWithLeadAndTrailSpace( graphics );


      for( i = 0; i < this.m_arrTextElements.Count; i++ )
      {
        element = (TextLineElement)m_arrTextElements[ i ];

        // The comparison is strict, so an element that exactly fills the remaining width goes to
        // the split branch. E.g. with a max of 100, widths 60 and 30 fit (90), but a following 50
        // does not.
        if( fCurrentWidth + element.GetTotalWidth() < fMaxWidth )
        {
          fCurrentWidth += element.GetTotalWidth();
          pCurrentTextLine.m_arrTextElements.Add( element );
        }
        else if( fCurrentWidth + element.m_fLeadSpace > fMaxWidth )
        {
          //we break here because we went overboard with the lead space.
          //if it doesn't fit, the fit will be handled in the next round
          // but if it is alone, it will go forever, so we need to send it
          // as an element of its own, to be able to break it later down
          // on it's own
          if( element.m_fLeadSpace > fMaxWidth )
          {
            // A lead space wider than the whole rectangle gets a row of its own, holding an empty
            // element exactly fMaxWidth wide.
            TextLine pz = new TextLine();
            pz.m_arrTextElements.Add( element.CreateEmptyTextLineElement( fMaxWidth, 0 ) );
            pz.MeasureInternal( graphics, false );
            fCurrentHeight += pz.m_Size.Height;

            if( fCurrentHeight > fMaxHeight )
            {
              break; //can't display anymore, leave
            }
            else
            {
              parentCollection.Add( pz );
            }
          }

          // The lead space is dropped and the current row is closed; the loop then goes on to the
          // next element without revisiting this one.
          element.m_fLeadSpace = 0;
          pCurrentTextLine = AddNewTextLine( pCurrentTextLine, ref fCurrentHeight, fMaxHeight, parentCollection, graphics );

          if( pCurrentTextLine == null )
            break;
          fCurrentWidth = 0;
        }
        else
        {
          TextLineElement splitElement = null;

          // Splitting at a word boundary is only tried when the element contains a space.
          if( element.m_sText.IndexOf( ' ' ) != -1 )
            splitElement = element.SplitWord( fMaxWidth - fCurrentWidth, graphics );

          // if that fail, and we have no elements added in this TextLine, try to fit letter by letter

          if( splitElement == null && pCurrentTextLine.m_arrTextElements.Count == 0 )
          {
            // With an empty row and no bullet, the element is cut by width, and failing that its
            // first letter alone is taken, so each round makes progress. When a bullet takes up
            // room, the row is closed instead and, through the i-- below, the element is retried
            // at full width.
            if( fCurrentWidth == 0 )
            {
              splitElement = element.Split( fMaxWidth - fCurrentWidth, device.m_Graphics );
              if( splitElement == null )
                splitElement = element.SplitFirstLetter( graphics );
            }
            else
            {
              fCurrentWidth = 0;
              pCurrentTextLine = AddNewTextLine( pCurrentTextLine, ref fCurrentHeight, fMaxHeight, parentCollection, graphics );

              if( pCurrentTextLine == null )
                break;
            }
          }

          // We need to split, because the element can't fit
          if( splitElement != null )
          {
            pCurrentTextLine.m_arrTextElements.Add( splitElement );
            fCurrentWidth += splitElement.GetTotalWidth();
            element.Measure( graphics ); //necessary because one element might not have a trail space here
            element.m_fLeadSpace = 0;
          }

          // The row is closed in every split case, and i-- makes the loop revisit the element,
          // which now holds the remainder.
          pCurrentTextLine = AddNewTextLine( pCurrentTextLine, ref fCurrentHeight, fMaxHeight, parentCollection, graphics );

          if( pCurrentTextLine == null )
            break;
          fCurrentWidth = 0;
          // Revisit last one, since there will probably be something
          // left over once fitted in this one
          i--;
        }
      }

      // The last open row is added only if it still fits in the height.
      if( pCurrentTextLine != null && pCurrentTextLine.m_arrTextElements.Count > 0 )
      {
        // Note:  It's up to the CALLER of this method to use the current height to adjust
        // our total size, as it is this class that better knows how to measure vertically

        pCurrentTextLine.MeasureInternal( graphics, false );
        fCurrentHeight += pCurrentTextLine.m_Size.Height;

        if( fCurrentHeight <= fMaxHeight )
        {
          parentCollection.Add( pCurrentTextLine );
        }
      }

      return fCurrentHeight;
    }

    /// <summary>
    /// Moves each element's lead and trail space into empty elements of that width, placed before
    /// and after it; e.g. " ab " becomes [lead, ab, trail]. The i++ steps move past the inserted
    /// elements so they are not visited again.
    /// </summary>
    protected void SplitElementsWithLeadAndTrailSpace( Graphics graphics )
    {
      for( int i = 0; i < m_arrTextElements.Count; i++ )
      {
        TextLineElement element = (TextLineElement) m_arrTextElements[ i ];

        element.Measure( graphics );

        // we just move the spaces to their own TextLineElement so that we can break
        // the text properly
        if( element.m_fLeadSpace != 0 )
        {
          m_arrTextElements.Insert( i, element.CreateEmptyTextLineElement( element.m_fLeadSpace, 0 ) );
          element.m_fLeadSpace = 0;
          i++;
        }

        // we just move the spaces to their own TextLineElement so that we can break
        // the text properly
        if( element.m_fTrailSpace != 0 )
        {
          m_arrTextElements.Insert( i + 1, element.CreateEmptyTextLineElement( element.m_fTrailSpace, 0 ) );
          element.m_fTrailSpace = 0;
          i++;
        }
      }
    }

    /// <summary>
    /// Sets m_Size to the row's width and height. When bMeasureItems is false, the elements' cached
    /// sizes are used as they stand. The first loop is where elements get measured, and the second
    /// computes the size.
    /// </summary>
    protected void MeasureInternal( System.Drawing.Graphics g, bool bMeasureItems )
    {

      if( m_arrTextElements.Count != 0)
      {
        float fWidth = 0;
        float fHeight = 0;
        float fLargestHeight = 0;

        int nElementCount = m_arrTextElements.Count;
        SizeF sizeTextElement;
        TextLineElement element;
        float fLastTrailSpace = 0;

        for( int i = 0 ; i < nElementCount ; ++i )
        {
          element = (TextLineElement)m_arrTextElements[ i ];

          // We need this for multiline strings, to get the max height and max width
          // we need to actually measure
          if( bMeasureItems )
            element.Measure( g );

          sizeTextElement = element.m_Size;

          if( sizeTextElement.Height > fHeight )
            fHeight = sizeTextElement.Height;

          fWidth += sizeTextElement.Width + element.m_fLeadSpace + element.m_fTrailSpace;

          fLastTrailSpace = element.m_fTrailSpace;
        }
        // take away the last trail space
        fWidth -= fLastTrailSpace;

        SizeF sizeOverall = new SizeF( fWidth, fHeight );

        fWidth = 0;
        fHeight = 0;
        fLargestHeight = 0;
        fLastTrailSpace = 0;

        float fElementHeight, fTextFontTopOffset;
        float fMaxBaselineOffsetY = this.GetMaxBaselineOffset();

        float fAccumBaseLineOffsetY = 0;

        // compute the size
        for( int i = 0 ; i < nElementCount ; ++i )
        {
          element = (TextLineElement)m_arrTextElements[ i ];

          fTextFontTopOffset = element.m_Font.m_fBaseLineOffset;
          // this is for super script and subscript only
          // This variable is "seeded" with the accumulated offset,
          // in the equivalent of calling Measure with bMeasureItems=true.
          // Then, once the Super- and Sub-scripting TextFonts starts,
          // it uses it as its current offset until it ends.
          if( element.m_TextFontType == TextFontType.SuperScript || element.m_TextFontType == TextFontType.SubScript )
          {
            fAccumBaseLineOffsetY += element.m_fAccumBaseLineOffset;
            fTextFontTopOffset += fAccumBaseLineOffsetY;
          }
          else
          {
            fAccumBaseLineOffsetY = 0;
          }

          // Height is counted from the row top to each element's bottom: max baseline offset 12,
          // element offset 9 and element height 14 give 17. The largest such value becomes the row
          // height.
          fElementHeight = fMaxBaselineOffsetY - fTextFontTopOffset + element.m_Size.Height;

          if( fLargestHeight < fElementHeight )
            fLargestHeight = fElementHeight;

          fWidth += element.m_Size.Width + element.m_fLeadSpace + element.m_fTrailSpace;

          fLastTrailSpace = element.m_fTrailSpace;
        }

        fWidth -= fLastTrailSpace;

        // Width is the sum of element widths plus their spaces, minus the last element's trail
        // space.
        m_Size.Width = fWidth;
        m_Size.Height= fLargestHeight;
      }
      else
      {
        m_Size.Width = 0;
        m_Size.Height= 0;
      }

      if( m_Bullet != null )
      {
        if( bMeasureItems )
          m_Bullet.Measure( g );
        // Calculate the size. Recalculating everything because even if the measuring occured,
        // the size of the bullet might have been set in a different way. In this case, the cached
        // size would not be recalculated.

        m_Size.Width += m_Bullet.m_Size.Width;
        if( m_Size.Height < m_Bullet.m_Size.Height )
          m_Size.Height = m_Bullet.m_Size.Height;
      }

    }

    /// <summary>
    /// Measures the finished row from cached sizes and adds its height to fCurrentHeight, even when
    /// that overflows. Once the total passes fMaxHeight it returns null without adding the row;
    /// otherwise it adds the row and returns a new empty row with no bullet.
    /// </summary>
    protected TextLine AddNewTextLine(
      TextLine currentTextLine,
      ref float fCurrentHeight,
      float fMaxHeight,
      ArrayList parentCollection,
      Graphics graphics )
    {
      currentTextLine.MeasureInternal( graphics, false );
      fCurrentHeight += currentTextLine.m_Size.Height;

      if( fCurrentHeight > fMaxHeight )
        return null;

      parentCollection.Add( currentTextLine );

      return new TextLine();
    }

    /// <summary>
    /// Returns the largest baseline offset over the bullet and all elements, with script elements
    /// counting their accumulated shift; the result is 0 when there is neither. RenderNear,
    /// RenderCenter, RenderFar and MeasureInternal all place the baseline with it.
    /// </summary>
    protected float GetMaxBaselineOffset()
    {
      TextLineElement element;
      float fMaxBaselineOffsetY = 0;
      float fAccumBaseLineOffsetY; //part of Super- and SubScript handling.

      if( m_Bullet != null )
        fMaxBaselineOffsetY = m_Bullet.m_Font.m_fBaseLineOffset;

      float fTextFontMaxBaseLineOffsetY;
      fAccumBaseLineOffsetY = 0;
      int nElementCount = m_arrTextElements.Count;

      for( int i = 0 ; i < nElementCount ; ++i )
      {
        element = (TextLineElement)m_arrTextElements[ i ];
        fTextFontMaxBaseLineOffsetY = element.m_Font.m_fBaseLineOffset;
        // this is for super script and subscript only
        // This variable is "seeded" with the accumulated offset,
        // in the equivalent of calling Measure with bMeasureItems=true.
        // Then, once the Super- and Sub-scripting TextFonts starts,
        // it uses it as its current offset until it ends.
        if( element.m_TextFontType == TextFontType.SuperScript || element.m_TextFontType == TextFontType.SubScript )
        {
          fAccumBaseLineOffsetY += element.m_fAccumBaseLineOffset;
          fTextFontMaxBaseLineOffsetY += fAccumBaseLineOffsetY;
        }
        else
        {
          fAccumBaseLineOffsetY = 0;
        }

        if( fTextFontMaxBaseLineOffsetY > fMaxBaselineOffsetY )
          fMaxBaselineOffsetY = fTextFontMaxBaseLineOffsetY;
      }

      return fMaxBaselineOffsetY;
    }
  }

  #endregion

  // Shape that draws a single TextLineElement inside m_Rect, anchored by the element's string
  // format; its outline comes from the glyph path.
  [EditorBrowsableAttribute( EditorBrowsableState.Never )]
  #region Class - TextLineDrawer
  public class TextLineDrawer : ShapeBase
  {
    public TextLineElement m_TextLineElement;

    public TextLineDrawer( GraphicsDeviceGDI device ) : base ( device )
    {
    }

    /// <summary>
    /// Empty text draws nothing. The anchor inside m_Rect follows both alignments with a one-pixel
    /// margin: for X 10 and width 52, Center gives 10 + 25 + 1 = 36, the middle, and Far gives 10 +
    /// 50 + 1 = 61, one pixel inside the right edge.
    /// </summary>
    protected override internal void RenderFillingSVG( ref PaintInfo pi )
    {

      if( m_TextLineElement.m_sText.Length == 0 )
        return;

      PointF ptPosition = new PointF();

      switch( m_TextLineElement.m_StringFormat.Alignment )
      {
        case StringAlignment.Center:
          {
            ptPosition.X = m_Rect.X + ( m_Rect.Width - 2 ) / 2;
            break;
          }
        case StringAlignment.Far:
          {
            ptPosition.X = m_Rect.X + ( m_Rect.Width - 2 );
            break;
          }
        case StringAlignment.Near:
          {
            ptPosition.X = m_Rect.X;
            break;
          }
      }


      switch( m_TextLineElement.m_StringFormat.LineAlignment )
      {
        case StringAlignment.Center:
          {
            ptPosition.Y = m_Rect.Y + ( m_Rect.Height - 2 ) / 2;
            break;
          }
        case StringAlignment.Far:
          {
            ptPosition.Y = m_Rect.Y + ( m_Rect.Height - 2 );
            break;
          }
        case StringAlignment.Near:
          {
            ptPosition.Y = m_Rect.Y;
            break;
          }
      }

      ptPosition.X += 1;
      ptPosition.Y += 1;

      m_pDevice.m_GraphicsSVG.DrawString( m_TextLineElement.m_sText, m_TextLineElement.m_Font, ptPosition, m_TextLineElement.m_StringFormat );
    }

    /// <summary>
    /// Uses the same anchor rules as RenderFillingSVG, drawing with the GDI+ font and the paint
    /// brush.
    /// </summary>
    protected override internal void RenderFilling( ref PaintInfo pi )
    {
      if( m_TextLineElement.m_sText.Length == 0 )
        return;

      PointF ptPosition = new PointF();

      switch( m_TextLineElement.m_StringFormat.Alignment )
      {
        case StringAlignment.Center:
        {
          ptPosition.X = m_Rect.X + ( m_Rect.Width - 2 ) / 2;
          break;
        }
        case StringAlignment.Far:
        {
          ptPosition.X = m_Rect.X + ( m_Rect.Width - 2 );
          break;
        }
        case StringAlignment.Near:
        {
          ptPosition.X = m_Rect.X;
          break;
        }
      }


      switch( m_TextLineElement.m_StringFormat.LineAlignment )
      {
        case StringAlignment.Center:
        {
          ptPosition.Y = m_Rect.Y + ( m_Rect.Height - 2 ) / 2;
          break;
        }
        case StringAlignment.Far:
        {
          ptPosition.Y = m_Rect.Y + ( m_Rect.Height - 2 );
          break;
        }
        case StringAlignment.Near:
        {
          ptPosition.Y = m_Rect.Y;
          break;
        }
      }

      ptPosition.X += 1;
      ptPosition.Y += 1;

      m_pDevice.m_Graphics.DrawString( m_TextLineElement.m_sText, m_TextLineElement.m_Font.m_Font, pi.PaintBrush, ptPosition, m_TextLineElement.m_StringFormat );
    }

    /// <summary>
    /// Outlines the glyph path from GeneratePaths with the active pen; the temporary PathArray is
    /// disposed afterwards.
    /// </summary>
    protected override internal void RenderLines()
    {
      PathArray arrPaths = new PathArray( 1 );
      this.GeneratePaths( arrPaths, m_Rect );

      m_pDevice.m_Graphics.DrawPath( m_pDevice.m_ActivePen.PrimaryPen, arrPaths[ 0 ] );

      arrPaths.Dispose();
    }

    /// <summary>
    /// Builds the glyph outline as one path, anchored by the same alignment switches as the fill
    /// methods, and leaves it empty for empty text.
    /// </summary>
    public override void GeneratePaths( PathArray arrPaths, RectangleF rect )
    {
      arrPaths.Prepare( 1 );

      string sText = m_TextLineElement.m_sText;
      if( sText.Length == 0 )
        return;

      if( m_TextLineElement.m_sText.Length == 0 )
        return;

      PointF ptPosition = new PointF();

      switch( m_TextLineElement.m_StringFormat.Alignment )
      {
        case StringAlignment.Center:
          {
            ptPosition.X = m_Rect.X + ( m_Rect.Width - 2 ) / 2;
            break;
          }
        case StringAlignment.Far:
          {
            ptPosition.X = m_Rect.X + ( m_Rect.Width - 2 );
            break;
          }
        case StringAlignment.Near:
          {
            ptPosition.X = m_Rect.X;
            break;
          }
      }


      switch( m_TextLineElement.m_StringFormat.LineAlignment )
      {
        case StringAlignment.Center:
          {
            ptPosition.Y = m_Rect.Y + ( m_Rect.Height - 2 ) / 2;
            break;
          }
        case StringAlignment.Far:
          {
            ptPosition.Y = m_Rect.Y + ( m_Rect.Height - 2 );
            break;
          }
        case StringAlignment.Near:
          {
            ptPosition.Y = m_Rect.Y;
            break;
          }
      }

      Font font = m_TextLineElement.m_Font.m_Font;

      // The font size is passed in pixels as the em size, together with the font's family and
      // style.
      arrPaths[ 0 ].AddString( sText, font.FontFamily, (int)(font.Style), m_TextLineElement.m_Font.m_fFontSizeInPixels, ptPosition, m_TextLineElement.m_StringFormat );
    }

    /// <summary>
    /// In NoLinearPath render mode the shadow uses the no-linear-path routine; other modes use the
    /// base shadow.
    /// </summary>
    public override void RenderShadow()
    {
      if( m_pDevice.m_nRenderMode == DeviceRenderMode.NoLinearPath )
      {
        this.RenderShadowNoLinearPath();
        return;
      }
      base.RenderShadow();
    }

    /// <summary>
    /// Path shadows always use the no-linear-path routine, whatever the render mode.
    /// </summary>
    public override void RenderPathShadow( GraphicsPath path, ShapeOrientation nShapeOrientation, bool bInflate )
    {
      this.RenderPathShadowNoLinearPath( path, nShapeOrientation );
    }
  }

  #endregion
}
