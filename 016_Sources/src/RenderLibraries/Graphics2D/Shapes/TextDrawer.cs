/*
 * Lays out and draws text. TextDrawerBase holds the text, its properties and reusable layout
 * objects, plus helpers that split plain text into paragraph lines, expand tabs, shift an anchor
 * by an element's measured size, and paint one element in shadow, fill and border passes.
 * FrameTextDrawer places text inside m_rcPosition. ParseAndMeasure has to run before Render,
 * because measuring decides whether Render draws one line element or a fitted paragraph.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Graphics2D.Shapes
{
  /// <summary>
  /// Summary description for ctTextDrawer.
  /// </summary>
  [EditorBrowsable( EditorBrowsableState.Never )]
  public class TextDrawerBase : BasePrimitive
  {
    public string m_sText;
    public TextBase m_TextProps;
    public TextParagraph m_TextParagraph;
    public TextLine m_TextLine;
    public TextLineElement m_TextLineElement;
    public HTMLParser m_HTMLParser;
    public HTMLParserContext m_HTMLParserContext;
    /// <summary>
    /// Bit flags from TextRenderPass naming the passes the paragraph renderer runs. They are set by
    /// ConvertToParagraph or taken from the HTML parser context.
    /// </summary>
    protected int m_nRequiredTextRenderPasses;
    /// <summary>
    /// Chosen while measuring: false makes Render draw m_TextLineElement alone, true makes it draw
    /// m_TextParagraph.
    /// </summary>
    protected bool m_bRenderAsParagraph;

    /// <summary>
    /// The HTML parser and its context are not created here; they are used only for non-plain text
    /// and must be assigned before measuring such text.
    /// </summary>
    public TextDrawerBase( GraphicsDeviceGDI device ): base( device )
    {
      m_TextLineElement = new TextLineElement();
      m_TextParagraph = new TextParagraph();
      m_TextLine = new TextLine();
    }

    [EditorBrowsable( EditorBrowsableState.Never )]
    public SizeF ParseAndMeasure()
    {
      Graphics g = m_pDevice.m_Graphics;
      // Measuring runs with an identity transform, so sizes come out in untransformed units.
      // Restoring the saved state leaves the caller's transform unchanged.
      GraphicsState state = g.Save();
      g.ResetTransform();
      SizeF sizeF = InternalParseAndMeasure();
      g.Restore( state );
      return sizeF;
    }

    protected virtual SizeF InternalParseAndMeasure()
    {
      return new Size( 0, 0 );
    }


    /// <summary>
    /// Passes run shadow, then fill, then border, so the border lies on top of the fill and the
    /// shadow beneath both. The element is disposed at the end, so it has to be initialised again
    /// before another render.
    /// </summary>
    protected void RenderTextLineElement( ref PointF ptPosition )
    {
      switch( m_TextLineElement.m_StringFormat.Alignment ) {
      case StringAlignment.Near:
        if( m_TextProps.m_Shadow.m_nType != ShadowType.NoShadow )
          m_TextLineElement.RenderNear( TextRenderPass.PassPaintShadow, m_pDevice, ptPosition );
        m_TextLineElement.RenderNear( TextRenderPass.PassPaintFill, m_pDevice, ptPosition );
        if( m_TextProps.m_Border.m_nWidth != 0 )
          m_TextLineElement.RenderNear( TextRenderPass.PassPaintBorder, m_pDevice, ptPosition );
        break;

      case StringAlignment.Center:
        if( m_TextProps.m_Shadow.m_nType != ShadowType.NoShadow )
          m_TextLineElement.RenderCenter( TextRenderPass.PassPaintShadow, m_pDevice, ptPosition );
        m_TextLineElement.RenderCenter( TextRenderPass.PassPaintFill, m_pDevice, ptPosition );
        if( m_TextProps.m_Border.m_nWidth != 0 )
          m_TextLineElement.RenderCenter( TextRenderPass.PassPaintBorder, m_pDevice, ptPosition );
        break;

      case StringAlignment.Far:
        if( m_TextProps.m_Shadow.m_nType != ShadowType.NoShadow )
          m_TextLineElement.RenderFar( TextRenderPass.PassPaintShadow, m_pDevice, ptPosition );
        m_TextLineElement.RenderFar( TextRenderPass.PassPaintFill, m_pDevice, ptPosition );
        if( m_TextProps.m_Border.m_nWidth != 0 )
          m_TextLineElement.RenderFar( TextRenderPass.PassPaintBorder, m_pDevice, ptPosition );
        break;
      }
      m_TextLineElement.Dispose();
    }

    protected void ReplaceTabWithSpaces()
    {
      // Each tab becomes m_nTabSizeInSpaces spaces. With a size of 0, tabs are simply removed.
      char[] chTemp = new char[ m_TextProps.m_nTabSizeInSpaces ];

      for( int i_ = 0 ; i_ < m_TextProps.m_nTabSizeInSpaces ; ++i_ ) {
        chTemp[ i_ ] = ' ';
      }

      string str_ = new string( chTemp );

      m_sText = m_sText.Replace( "\t", str_ );
    }

    protected void ConvertToParagraph()
    {
      // Each newline ends a line, and text after the last newline becomes a final line only if it
      // is non-empty. So a\n\nb gives three lines with an empty middle one, while a\nb\n gives
      // two.
      string s = m_sText;
      int n = s.IndexOf( '\n' );
      SharedFont font = m_pDevice.m_SharedFonts.GetSharedFont( m_TextProps );
      m_TextParagraph.Clear();
      while( n != -1 ) {
        TextLineElement tle = new TextLineElement( s.Substring( 0, n ), font,
            TextFontType.Normal,
            m_TextProps.m_StringFormat, m_TextProps.m_FillEffect,
            m_TextProps.m_Border, m_TextProps.m_Shadow );
        s = s.Substring( n + 1, s.Length - n - 1 );
        TextLine line = new TextLine();
        line.m_arrTextElements.Add( tle );
        m_TextParagraph.m_arrTextElements.Add( line );
        n = s.IndexOf( '\n' );
      }
      if( s.Length != 0 ) {
        TextLineElement tle = new TextLineElement( s, font,
            TextFontType.Normal,
            m_TextProps.m_StringFormat, m_TextProps.m_FillEffect,
            m_TextProps.m_Border, m_TextProps.m_Shadow );
        TextLine line = new TextLine();
        line.m_arrTextElements.Add( tle );
        m_TextParagraph.m_arrTextElements.Add( line );
      }

      // Fill is always required. Border and shadow flags are added only when those effects are
      // enabled.
      m_nRequiredTextRenderPasses = (int)TextRenderPass.PassPaintFill;
      if( m_TextProps.m_Border.m_nWidth != 0 )
        m_nRequiredTextRenderPasses |= (int)TextRenderPass.PassPaintBorder;
      if( m_TextProps.m_Shadow.m_nType != ShadowType.NoShadow )
        m_nRequiredTextRenderPasses |= (int)TextRenderPass.PassPaintShadow;
    }

    /// <summary>
    /// Turns an alignment anchor into the element's top-left corner: centre moves back by half the
    /// size and far by the whole size. For an element 80 wide centred at x=100, X becomes 60.
    /// </summary>
    protected void AlignPointToTextLineElement( ref PointF ptPosition,
        StringAlignment horizontalAlign, StringAlignment verticalAlign )
    {
      switch( horizontalAlign ) {
      case StringAlignment.Center:
        ptPosition.X -= m_TextLineElement.m_Size.Width / 2;
        break;

      case StringAlignment.Far:
        ptPosition.X -= m_TextLineElement.m_Size.Width;
        break;

      // Near is default here
      }
      switch( verticalAlign ) {
      case StringAlignment.Center:
        ptPosition.Y -= m_TextLineElement.m_Size.Height / 2;
        break;

      case StringAlignment.Far:
        ptPosition.Y -= m_TextLineElement.m_Size.Height;
        break;

      // Near is default here
      }
    }
  }

  /// <summary>
  /// Summary description for ctTextDrawer.
  /// </summary>
  [EditorBrowsable( EditorBrowsableState.Never )]
  public class FrameTextDrawer : TextDrawerBase
  {
    public RectangleF m_rcPosition;

    public FrameTextDrawer( GraphicsDeviceGDI device ): base( device )
    { }

    public override void Render()
    {
      SmoothingMode savedSmoothingMode = SmoothingMode.Default;
      // The device brush's wrap mode is forced to Tile while drawing and restored at the end.
      // Smoothing mode is saved and restored only when antialiasing is enabled.
      WrapMode savedWrapModeFill = m_pDevice.m_ActiveBrush.m_StretchWrapMode;

      m_pDevice.m_ActiveBrush.m_StretchWrapMode = WrapMode.Tile;

      StringAlignment horizontalAlign = m_TextProps.m_StringFormat.Alignment;
      StringAlignment verticalAlign = m_TextProps.m_StringFormat.LineAlignment;

      if( m_pDevice.EnableAntialiasing ) {
        savedSmoothingMode = m_pDevice.SmoothingMode;
        m_pDevice.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
      }

      PointF ptPosition = GetAlignedPoint( horizontalAlign, verticalAlign );

      // A single element is shifted to its top-left corner here, while the paragraph gets the raw
      // anchor plus both alignments and disposes itself after the passes.
      if( !m_bRenderAsParagraph ) {
        AlignPointToTextLineElement( ref ptPosition, horizontalAlign, verticalAlign );
        RenderTextLineElement( ref ptPosition );
      }
      else {
        if( ( m_nRequiredTextRenderPasses & (int)TextRenderPass.PassPaintShadow ) != 0 )
          m_TextParagraph.Render( TextRenderPass.PassPaintShadow, m_pDevice, ptPosition, horizontalAlign, verticalAlign );
        m_TextParagraph.Render( TextRenderPass.PassPaintFill, m_pDevice, ptPosition, horizontalAlign, verticalAlign );
        if( ( m_nRequiredTextRenderPasses & (int)TextRenderPass.PassPaintBorder ) != 0 )
          m_TextParagraph.Render( TextRenderPass.PassPaintBorder, m_pDevice, ptPosition, horizontalAlign, verticalAlign );
        m_TextParagraph.Dispose();
      }

      m_pDevice.m_ActiveBrush.m_StretchWrapMode = savedWrapModeFill;

      if( m_pDevice.EnableAntialiasing )
        m_pDevice.SmoothingMode = savedSmoothingMode;
    }


    /// <summary>
    /// For rectangle (10,20,200,50) with both alignments centred, the anchor is (110,45).
    /// </summary>
    protected PointF GetAlignedPoint( StringAlignment horizontalAlign,
        StringAlignment verticalAlign )
    {
      PointF pt = new PointF();

      switch( horizontalAlign ) {
      case StringAlignment.Center:
        pt.X = m_rcPosition.Left + m_rcPosition.Width / 2;
        break;

      case StringAlignment.Far:
        pt.X = m_rcPosition.Right;
        break;

      case StringAlignment.Near:
        pt.X = m_rcPosition.Left;
        break;
      }
      switch( verticalAlign ) {
      case StringAlignment.Center:
        pt.Y = m_rcPosition.Top + m_rcPosition.Height / 2;
        break;

      case StringAlignment.Far:
        pt.Y = m_rcPosition.Bottom;
        break;

      case StringAlignment.Near:
        pt.Y = m_rcPosition.Top;
        break;
      }
      return pt;
    }

    protected override SizeF InternalParseAndMeasure()
    {
      if( m_TextProps.m_bReplaceTabsWithSpaces )
        ReplaceTabWithSpaces();

      SharedFont font = m_pDevice.m_SharedFonts.GetSharedFont( m_TextProps );
      if( m_TextProps.m_nTextType == TextType.PlainText ) {
        // Plain text without newlines is measured as one element first. It falls through to
        // paragraph layout only when it is at least as wide as the rectangle.
        if( m_sText.IndexOf( '\n' ) == -1 ) {
          m_TextLineElement.Init( m_sText, font,
              TextFontType.Normal,
              m_TextProps.m_StringFormat, m_TextProps.m_FillEffect,
              m_TextProps.m_Border, m_TextProps.m_Shadow );
          m_TextLineElement.MeasureSingleLine( m_pDevice.m_Graphics );
          SizeF sizeF = m_TextLineElement.GetTotalSize();
          // Text taller than the rectangle is blanked and a zero size is returned, so Render then
          // draws an empty element.
          if( sizeF.Height > m_rcPosition.Height ) {
            m_TextLineElement.m_sText = "";
            m_TextLineElement.m_fLeadSpace = 0;
            m_TextLineElement.m_fTrailSpace = 0;
            m_bRenderAsParagraph = false;
            return new SizeF( 0, 0 );
          }
          else if( sizeF.Width < m_rcPosition.Width ) {
            m_bRenderAsParagraph = false;
            return sizeF;
          }
        }
        ConvertToParagraph();
      }
      else {
        // Non-plain text goes through the HTML parser, which fills the cleared paragraph and line
        // through the context and sets the render passes.
        m_TextParagraph.Clear();
        m_TextLine.Clear();
        string tabString = new string( ' ', m_TextProps.m_nTabSizeInSpaces );
        m_HTMLParserContext.Init( m_pDevice, font,
            m_TextProps.m_StringFormat, tabString,
            m_TextProps.m_FillEffect,
            m_TextProps.m_Border, m_TextProps.m_Shadow,
            m_TextParagraph, m_TextLine );
        m_HTMLParser.ParseHTML( m_sText, m_HTMLParserContext );
        m_nRequiredTextRenderPasses = (int)m_HTMLParserContext.m_nRequiredTextRenderPasses;
      }
      // Multi-line plain text and parsed text are both fitted into m_rcPosition using the
      // horizontal alignment, and the paragraph's size is reported.
      m_TextParagraph.FitInRectAndMeasure( m_pDevice, m_rcPosition, m_TextProps.m_StringFormat.Alignment );
      m_bRenderAsParagraph = true;
      return m_TextParagraph.m_Size;
    }
  }
}
