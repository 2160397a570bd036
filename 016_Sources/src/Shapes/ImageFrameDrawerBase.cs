/*
 * Draws a picture frame, built from four corner pieces and four edges, around m_Rect onto GDI+
 * graphics or an SVG target. Callers first set the public fields. They then call
 * CreateImageFrameComponents to build the corners and edges, and ConfigureDrawer to link the
 * corners, set the edge percentages for the frame type and fill the component collection. The draw
 * methods depend on that setup, because each one repositions the collection and asks it for paths.
 * Shadow bitmaps are rendered through a ShadingDrawContext and stored in the device's shared
 * bitmap list under a string key built from the frame settings. Several methods swap the device's
 * Graphics and brush wrap mode for a while and restore them afterward.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.ComponentModel;

using Xceed.Chart.Graphics2D;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.Utilities;


namespace Xceed.Chart.Graphics2D.Shapes
{
  [EditorBrowsable( EditorBrowsableState.Never )]
  public partial class ImageFrameDrawerBase
  {
    #region Internal Variables

    /// <summary>
    /// Frame settings read throughout: type, edge percentages, shadow, colors, light effect size
    /// and fill effect. ConfigureDrawer reads the edge percentages, so these must be set before it
    /// runs.
    /// </summary>
    public ImageFrameBase            m_ImageFrameProperties;
    /// <summary>
    /// Supplies the GDI+ and SVG graphics, the active pen, brush and styles, and the shared bitmap
    /// cache. DrawFrameToBitmap and GetCornerBitmap replace its m_Graphics for a while.
    /// </summary>
    public GraphicsDeviceGDI         m_Device;
    /// <summary>
    /// Frame bounds. It is passed by ref to Reposition, so the collection may adjust it before
    /// paths are built.
    /// </summary>
    public RectangleF                m_Rect;
    /// <summary>
    /// Outer boundary of the area filled by DrawBackground and DrawBackgroundSVG.
    /// </summary>
    public RectangleF                m_BackgroundRect;
    /// <summary>
    /// When true, CreatePathsInternal also builds inner paths and the fill paths leave out the
    /// inner area. When false, DrawShadow also fills the inner rectangle. ConfigureDrawer sets it
    /// to true and clears it for the Simple and Thin3D types.
    /// </summary>
    public bool                      m_bExcludeInnerPath;
    /// <summary>
    /// Copied onto the device's ImageFrameRectangle in GetCornerBitmap. ConfigureDrawer leaves it
    /// unchanged.
    /// </summary>
    public bool                      m_bDrawFrameBackground;
    public bool                      m_bDrawShadow;
    /// <summary>
    /// Gates DrawFilling. It is cleared for the SimpleLight and SimpleDark types.
    /// </summary>
    public bool                      m_bDrawFilling;
    public bool                      m_bDrawLightEffect;
    /// <summary>
    /// ConfigureDrawer sets it to true only for the SimpleDark and Thin3DDark types.
    /// </summary>
    public bool                      m_bInvertLightEffect;

    /// <summary>
    /// Holds the eight pieces in clockwise order, starting at the top-left corner. Reposition, path
    /// creation and shading all run through it, and it stays empty until ConfigureDrawer runs.
    /// </summary>
    protected ImageFrameComponentCollection
                                     m_ImageFrameComponents;
    /// <summary>
    /// The four corners are created by CreateImageFrameComponents and cross-linked by
    /// ConfigureDrawer.
    /// </summary>
    protected ImageFrameCorner       m_LeftTopCorner;
    protected ImageFrameCorner       m_RightTopCorner;
    protected ImageFrameCorner       m_LeftBottomCorner;
    protected ImageFrameCorner       m_RightBottomCorner; 
    /// <summary>
    /// Each edge holds the two corners it joins, in clockwise order.
    /// </summary>
    protected ImageFrameEdge         m_TopEdge;
    protected ImageFrameEdge         m_RightEdge;
    protected ImageFrameEdge         m_BottomEdge;
    protected ImageFrameEdge         m_LeftEdge;

    #endregion

    #region Constructor

    /// <summary>
    /// Only the collection is created here. The corners and edges stay null until
    /// CreateImageFrameComponents runs, so calling ConfigureDrawer first throws a
    /// NullReferenceException.
    /// </summary>
    public ImageFrameDrawerBase()
    {
      this.m_ImageFrameComponents = new ImageFrameComponentCollection();
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Draws nothing unless the device has a valid fill style or a valid first stroke style. The
    /// style collection is applied before the paths are drawn, so the SVG paths pick up those
    /// styles.
    /// </summary>
    public void DrawSVG()
    {
      if( m_Device.m_ActiveFillStyleSVG.m_bStyleValid ||
          m_Device.m_ActiveStrokeStyleSVG.m_arrStrokeStyleValid[0] )
      {
        m_Device.m_ActiveStyleCollection.ApplyStyle();
        m_ImageFrameComponents.Reposition( ref m_Rect );
        this.DrawFillingInternalSVG();
      }
    }

    /// <summary>
    /// The filling is painted first, so the light effect lands on top of it.
    /// </summary>
    public void Draw()
    {
      this.DrawFilling();
      this.DrawLightEffect();
    }

    /// <summary>
    /// Outlines the frame with the primary pen and returns early when pen slot 0 is invalid. The
    /// inner outline is drawn only when m_bExcludeInnerPath caused CreatePathsInternal to build it.
    /// </summary>
    public void DrawLines()
    {
      if( !m_Device.m_ActivePen.IsValid( 0 ) )
        return;

      Pen pen = m_Device.m_ActivePen.PrimaryPen;
      Graphics graphics = m_Device.m_Graphics;

      PathArray arrOuterPath = null;
      PathArray arrInnerPath = null;
      this.CreatePathsInternal( ref m_Rect, ref arrOuterPath, ref arrInnerPath );

      foreach( GraphicsPath path in arrOuterPath )
      {
        graphics.DrawPath( pen, path );
      }

      arrOuterPath.Dispose();
      // This stays null when m_bExcludeInnerPath is false, because CreatePathsInternal then never
      // assigns it.
      if( arrInnerPath != null )
      {
        foreach( GraphicsPath path in arrInnerPath )
        {
          graphics.DrawPath( pen, path );
        }

        arrInnerPath.Dispose();
      }
    }

    /// <summary>
    /// Does nothing for ShadowType.None or when the computed shadow bitmap would have zero width or
    /// height. On a cache miss the blurred shadow bitmap is rendered once and stored under its key.
    /// Later calls with the same settings and size reuse it, and the collection draws the corner
    /// and edge pieces from it.
    /// </summary>
    public void DrawShadow()
    {
      ShadowBase shadow = m_ImageFrameProperties.m_Shadow;
      if( shadow.m_nType == ShadowType.None )
        return;

      m_ImageFrameComponents.Reposition( ref m_Rect );

      // The scale and the inflation (the shadow area) set how far the shading spreads beyond each
      // corner before the bitmap size is calculated.
      ShadingDrawContext shadowDrawContext = new ShadingDrawContext();
      shadowDrawContext.m_Scale = shadow.m_Scale;
      shadowDrawContext.m_Inflate = shadow.m_ShadowArea;
      this.PrepareShadingDrawContext( ref shadowDrawContext );

      if( shadowDrawContext.m_szBitmapSize.Width == 0 ||
          shadowDrawContext.m_szBitmapSize.Height == 0 )
      {
        return;
      }
      // The key includes the bitmap size, so frames of different sizes get separate cache entries.
      string sKey = this.CreateShadowBitmapKey( ref shadowDrawContext );
      Bitmap shadowBitmap = this.GetBitmapFromCache( sKey );

      if( shadowBitmap == null )
      {
        shadowBitmap = this.CreateShadingBitmap( ref shadowDrawContext, true, true, sKey );
      }

      // The offset is applied only after the bitmap has been built and keyed, so it reaches
      // DrawShading but not the rendered bitmap.
      shadowDrawContext.Offset( ref shadow.m_Offset );
      m_ImageFrameComponents.DrawShading( m_Device, shadowBitmap, ref shadowDrawContext );

      // When the inner area is not excluded, the inside of the frame also receives the shadow. It
      // is painted as the inner rectangle reported by the context, filled with the device's shadow
      // brush, and an empty or negative rectangle is skipped.
      if( !m_bExcludeInnerPath )
      {
        RectangleF rc = shadowDrawContext.GetInnerPaintRectangle();
        if( rc.Width > 0 &&
            rc.Height > 0 )
        {
          m_Device.m_Graphics.FillRectangle( m_Device.m_ActiveShadowBrush.m_Brush,
                                             rc.Left,
                                             rc.Top,
                                             rc.Width,
                                             rc.Height );
        }
      }
    }

    /// <summary>
    /// Fills the background path with the background color and sets the stroke to no line. These
    /// settings are written into the device's active SVG fill and stroke styles, where they remain
    /// after the call.
    /// </summary>
    public void DrawBackgroundSVG()
    {
      GraphicsPath backgroundPath = this.CreateBackgroundPath();

      // Fill
      m_Device.m_ActiveFillStyleSVG.SetFillColorStyle( m_ImageFrameProperties.m_BackgroundColor );

      // Stroke - no line.
      m_Device.m_ActiveStrokeStyleSVG.SetLineProperties( null, 0 );

      m_Device.m_ActiveStyleCollection.ApplyStyle();
      m_Device.m_GraphicsSVG.DrawPath( backgroundPath );

      backgroundPath.Dispose();
    }

    /// <summary>
    /// The brush and path are created per call and disposed once the fill is done.
    /// </summary>
    public void DrawBackground()
    {
      GraphicsPath backgroundPath = this.CreateBackgroundPath();

      SolidBrush brush = new SolidBrush( m_ImageFrameProperties.m_BackgroundColor );
      m_Device.m_Graphics.FillPath( brush, backgroundPath );
      brush.Dispose();
      backgroundPath.Dispose();
    }

    /// <summary>
    /// Requires CreateImageFrameComponents to have run. It resets the flags to their defaults,
    /// links each corner to its neighbours, gives every corner the outer and inner edge
    /// percentages, and reloads the collection. It then adjusts the corners and edges for the
    /// current frame type, so it must run again whenever the type or percentages change.
    /// </summary>
    public void ConfigureDrawer()
    {
      // default parameters
      this.m_bDrawShadow = true;
      this.m_bDrawLightEffect = true;
      this.m_bDrawFilling = true;
      this.m_bInvertLightEffect = false;
      this.m_bExcludeInnerPath = true;

      // HorzCorner is the corner across the same horizontal side; for example, left-top pairs with
      // right-top. VertCorner is the corner across the same vertical side; for example, left-top
      // pairs with left-bottom.
      m_LeftTopCorner.m_HorzCorner = m_RightTopCorner;
      m_LeftTopCorner.m_VertCorner = m_LeftBottomCorner;

      m_RightTopCorner.m_HorzCorner = m_LeftTopCorner;
      m_RightTopCorner.m_VertCorner = m_RightBottomCorner;

      m_RightBottomCorner.m_HorzCorner = m_LeftBottomCorner;
      m_RightBottomCorner.m_VertCorner = m_RightTopCorner;

      m_LeftBottomCorner.m_HorzCorner = m_RightBottomCorner;
      m_LeftBottomCorner.m_VertCorner = m_LeftTopCorner;

      // The outer percentage goes to m_fTopEdgePercent and the inner one to m_fBottomEdgePercent
      // on all four corners. Some frame types below then set these to zero.
      m_LeftTopCorner.m_fTopEdgePercent = m_ImageFrameProperties.m_fOuterEdgePercent;
      m_LeftTopCorner.m_fBottomEdgePercent = m_ImageFrameProperties.m_fInnerEdgePercent;

      m_RightTopCorner.m_fTopEdgePercent = m_ImageFrameProperties.m_fOuterEdgePercent;
      m_RightTopCorner.m_fBottomEdgePercent = m_ImageFrameProperties.m_fInnerEdgePercent;

      m_LeftBottomCorner.m_fTopEdgePercent = m_ImageFrameProperties.m_fOuterEdgePercent;
      m_LeftBottomCorner.m_fBottomEdgePercent = m_ImageFrameProperties.m_fInnerEdgePercent;

      m_RightBottomCorner.m_fTopEdgePercent = m_ImageFrameProperties.m_fOuterEdgePercent;
      m_RightBottomCorner.m_fBottomEdgePercent = m_ImageFrameProperties.m_fInnerEdgePercent;

      // Clearing first lets the method run repeatedly without adding pieces twice. The order
      // alternates corner and edge clockwise from the top-left.
      m_ImageFrameComponents.Clear();
      m_ImageFrameComponents.Add( m_LeftTopCorner );
      m_ImageFrameComponents.Add( m_TopEdge );
      m_ImageFrameComponents.Add( m_RightTopCorner );
      m_ImageFrameComponents.Add( m_RightEdge );
      m_ImageFrameComponents.Add( m_RightBottomCorner );
      m_ImageFrameComponents.Add( m_BottomEdge );
      m_ImageFrameComponents.Add( m_LeftBottomCorner );
      m_ImageFrameComponents.Add( m_LeftEdge );

      // Frame types without a case keep the defaults above. For example, Tube sets both
      // percentages to zero on the bottom corners only, while InvertedTube does the same on the
      // top corners.
      switch( m_ImageFrameProperties.m_nType )
      {
        case ImageFrameType.SimpleLight:
        {
          this.m_bDrawFilling = false;
          this.m_bExcludeInnerPath = false;
          break;
        }
        case ImageFrameType.SimpleDark:
        {
          this.m_bDrawFilling = false;
          this.m_bInvertLightEffect = true;
          this.m_bExcludeInnerPath = false;
          break;
        }
        case ImageFrameType.Thin3DLight:
        {
          this.m_bExcludeInnerPath = false;
          break;
        }
        case ImageFrameType.Thin3DDark:
        {
          this.m_bInvertLightEffect = true;
          this.m_bExcludeInnerPath = false;
          break;
        }
        case ImageFrameType.Tube:
        {
          m_LeftBottomCorner.m_fTopEdgePercent = 0;
          m_RightBottomCorner.m_fTopEdgePercent = 0;
          m_LeftBottomCorner.m_fBottomEdgePercent = 0;
          m_RightBottomCorner.m_fBottomEdgePercent = 0;
          break;
        }
        case ImageFrameType.InvertedTube:
        {
          m_LeftTopCorner.m_fTopEdgePercent = 0;
          m_RightTopCorner.m_fTopEdgePercent = 0;
          m_LeftTopCorner.m_fBottomEdgePercent = 0;
          m_RightTopCorner.m_fBottomEdgePercent = 0;
          break;
        }
        // Divider sets the right corners' tube widths and inner percentages to zero and turns off
        // the right edge's light effect. Divider2 does the same on the left side.
        case ImageFrameType.Divider:
        {
          m_RightTopCorner.m_TubeSize.Width = 0;
          m_RightBottomCorner.m_TubeSize.Width = 0;
          m_RightTopCorner.m_fBottomEdgePercent = 0;
          m_RightBottomCorner.m_fBottomEdgePercent = 0;
          m_RightEdge.m_bDrawLightEffect = false;
          break;
        }
        case ImageFrameType.Divider2:
        {
          m_LeftTopCorner.m_TubeSize.Width = 0;
          m_LeftBottomCorner.m_TubeSize.Width = 0;
          m_LeftTopCorner.m_fBottomEdgePercent = 0;
          m_LeftBottomCorner.m_fBottomEdgePercent = 0;
          m_LeftEdge.m_bDrawLightEffect = false;
          break;
        }
        // ColonialLight and ColonialDark get identical configuration here.
        case ImageFrameType.ColonialLight:
        {
          this.ConfigureColonialCornerStyle();
          break;
        }
        case ImageFrameType.ColonialDark:
        {
          this.ConfigureColonialCornerStyle();
          break;
        }
        // ColonialPenLight sets both percentages to zero on every corner. ColonialPenDark sets
        // only the outer one to zero, and DirectDraw sets only the inner one to zero.
        case ImageFrameType.ColonialPenLight:
        {
          m_LeftTopCorner.m_fBottomEdgePercent = 0;
          m_RightTopCorner.m_fBottomEdgePercent = 0;
          m_LeftBottomCorner.m_fBottomEdgePercent = 0;
          m_RightBottomCorner.m_fBottomEdgePercent = 0;
          m_LeftTopCorner.m_fTopEdgePercent = 0;
          m_RightTopCorner.m_fTopEdgePercent = 0;
          m_LeftBottomCorner.m_fTopEdgePercent = 0;
          m_RightBottomCorner.m_fTopEdgePercent = 0;
          break;
        }
        case ImageFrameType.ColonialPenDark:
        {
          m_LeftTopCorner.m_fTopEdgePercent = 0;
          m_RightTopCorner.m_fTopEdgePercent = 0;
          m_LeftBottomCorner.m_fTopEdgePercent = 0;
          m_RightBottomCorner.m_fTopEdgePercent = 0;
          break;
        }
        case ImageFrameType.DirectDraw:
        {
          m_LeftTopCorner.m_fBottomEdgePercent = 0;
          m_RightTopCorner.m_fBottomEdgePercent = 0;
          m_LeftBottomCorner.m_fBottomEdgePercent = 0;
          m_RightBottomCorner.m_fBottomEdgePercent = 0;
          break;
        }
      }
    }

    /// <summary>
    /// Each corner is built from its own size plus one of the four creation sizes, assigned in
    /// rotation: top to left-top, right to right-top, bottom to left-bottom and left to
    /// right-bottom. Calling this again replaces every corner and edge, so ConfigureDrawer must
    /// follow to relink them and refill the collection.
    /// </summary>
    public virtual void CreateImageFrameComponents()
    {
      SizeF szLeftTopCorner = new SizeF();
      SizeF szRightTopCorner = new SizeF();
      SizeF szLeftBottomCorner = new SizeF();
      SizeF szRightBottomCorner = new SizeF();
      SizeF szTopCornersCreation = new SizeF();
      SizeF szRightCornersCreation = new SizeF();
      SizeF szBottomCornersCreation = new SizeF();
      SizeF szLeftCornersCreation = new SizeF();

      this.GetCornerSizes( ref szLeftTopCorner,
                           ref szRightTopCorner,
                           ref szLeftBottomCorner,
                           ref szRightBottomCorner,
                           ref szTopCornersCreation,
                           ref szRightCornersCreation,
                           ref szBottomCornersCreation,
                           ref szLeftCornersCreation );

      m_LeftTopCorner = new ImageFrameCorner( ImageFrameCornerType.LeftTop,
                                              szTopCornersCreation,
                                              szLeftTopCorner );
      m_RightTopCorner = new ImageFrameCorner( ImageFrameCornerType.RightTop,
                                               szRightCornersCreation,
                                               szRightTopCorner );
      m_LeftBottomCorner = new ImageFrameCorner( ImageFrameCornerType.LeftBottom,
                                                 szBottomCornersCreation,
                                                 szLeftBottomCorner );
      m_RightBottomCorner = new ImageFrameCorner( ImageFrameCornerType.RightBottom,
                                                  szLeftCornersCreation,
                                                  szRightBottomCorner );

      // create edges
      m_TopEdge = new ImageFrameEdge( ImageFrameEdgeType.Top,
                                      m_LeftTopCorner,
                                      m_RightTopCorner );

      // Edges run clockwise: the top edge from left-top to right-top, the right edge downward, the
      // bottom edge from right to left and the left edge upward.
      m_RightEdge = new ImageFrameEdge( ImageFrameEdgeType.Right,
                                        m_RightTopCorner,
                                        m_RightBottomCorner );

      m_BottomEdge = new ImageFrameEdge( ImageFrameEdgeType.Bottom,
                                         m_RightBottomCorner,
                                         m_LeftBottomCorner );

      m_LeftEdge = new ImageFrameEdge( ImageFrameEdgeType.Left,
                                       m_LeftBottomCorner,
                                       m_LeftTopCorner );
    }

    /// <summary>
    /// The "IBL" prefix keeps light effect keys apart from the "IBS" shadow keys in the shared
    /// cache. The key covers the type, sizes, light and shadow colors, light effect size and bitmap
    /// size. Any new setting that changes the rendered bitmap must be added here, or a cached
    /// bitmap built with other settings will be reused.
    /// </summary>
    public string CreateLightEffectBitmapKey( ref ShadingDrawContext shadingDrawContext )
    {
      KeyCreator keyCreator = new KeyCreator( 0 );

      keyCreator.AddString( "IBL" );
      keyCreator.AddInt( (int)m_ImageFrameProperties.m_nType );
      m_ImageFrameProperties.AddSizesToKey( keyCreator );
      keyCreator.AddColor( m_ImageFrameProperties.m_LightColor );
      keyCreator.AddColor( m_ImageFrameProperties.m_ShadowColor );
      keyCreator.AddInt( m_ImageFrameProperties.m_nLightEffectSize );
      keyCreator.AddSize( shadingDrawContext.m_szBitmapSize );

      return keyCreator.GetKeyString();
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Builds a single blur filter whose extent is the shadow area. OuterDistance maps to a
    /// Rectangular blur and InnerRed to Proportional; InnerDistance and every other type use
    /// Standard.
    /// </summary>
    protected ImageFiltersCollection GetShadowFilter()
    {
      ShadowBase shadow = m_ImageFrameProperties.m_Shadow;
      ImageFiltersCollection arrFilters = new ImageFiltersCollection();

      SizeF szBlurs = shadow.m_ShadowArea;
      BlurType nShadowBlurType;
      switch( shadow.m_nType )
      {
        case ShadowType.InnerDistance:
        {
          nShadowBlurType = BlurType.Standard;
          break;
        }
        case ShadowType.OuterDistance:
        {
          nShadowBlurType = BlurType.Rectangular;
          break;
        }
        case ShadowType.InnerRed:
        {
          nShadowBlurType = BlurType.Proportional;
          break;
        }
        default:
        {
          nShadowBlurType = BlurType.Standard;
          break;
        }
      }

      arrFilters.Add( new BlurFilter( nShadowBlurType, szBlurs, true, true, true, true, true ) );

      return arrFilters;
    }

    /// <summary>
    /// Shadow keys include the frame type, sizes, light effect size, the shadow's own key and the
    /// bitmap size. The frame's light and shadow colors are not part of this key.
    /// </summary>
    protected string CreateShadowBitmapKey( ref ShadingDrawContext shadowDrawContext )
    {
      KeyCreator keyCreator = new KeyCreator( 0 );
      ShadowBase shadow = m_ImageFrameProperties.m_Shadow;

      // Need a string prefix so this call from the base class can differentiate which shadow type was called
      keyCreator.AddString( "IBS" );

      // Add all the information needed to recreate the image frame bitmap
      keyCreator.AddInt( (int)m_ImageFrameProperties.m_nType );
      m_ImageFrameProperties.AddSizesToKey( keyCreator );
      keyCreator.AddInt( m_ImageFrameProperties.m_nLightEffectSize );

      keyCreator.AddKey( shadow.GetKey() );
      keyCreator.AddSize( shadowDrawContext.m_szBitmapSize );

      return keyCreator.GetKeyString();
    }

    /// <summary>
    /// Returns null on a cache miss. On a hit the bitmap comes from the cache entry, and DrawShadow
    /// uses it without disposing it.
    /// </summary>
    protected Bitmap GetBitmapFromCache( string sKey )
    {
      Xceed.Chart.GraphicsCore.SharedBitmap cachedBitmap = (Xceed.Chart.GraphicsCore.SharedBitmap)m_Device.m_SharedBitmaps.GetObjectFromSlowKey( sKey );
      if( cachedBitmap == null )
        return null;

      return cachedBitmap.Bitmap;
    }

    /// <summary>
    /// Renders the frame into a transparent 32-bit buffer of the context's bitmap size. The frame
    /// is drawn inset by half the extra buffer that the corners need, so a blur has room to spread.
    /// Shadow bitmaps are drawn in the shadow color and blurred; other bitmaps are drawn in black
    /// and run through the frame's own filter collection.
    /// </summary>
    protected Bitmap CreateShadingBitmap( ref ShadingDrawContext shadingDrawContext, 
                                          bool bAddToCache, 
                                          bool bShadowBitmap, 
                                          string sKey )
    {
      SizeF szTopLeftCornerBufferNoOffset = shadingDrawContext.GetBufferSizeNoOffset( new SizeF( m_LeftTopCorner.m_Rect.Width, m_LeftTopCorner.m_Rect.Height ) );
      SizeF szBottomRightCornerBufferNoOffset = shadingDrawContext.GetBufferSizeNoOffset( new SizeF( m_RightBottomCorner.m_Rect.Width, m_RightBottomCorner.m_Rect.Height ) );

      BitmapFunctions buffer = new BitmapFunctions( shadingDrawContext.m_szBitmapSize, PixelFormat.Format32bppArgb );
      {
        // Calculate the real rectangle that the blur can apply to
        float fAddLeftBufferSize = ( szTopLeftCornerBufferNoOffset.Width - m_LeftTopCorner.m_Rect.Width ) / 2;
        // Example: a 20x20 top-left corner with a 30x30 buffer gives 5 on the left and top. If the
        // bottom-right also gives 5, a 100x80 bitmap yields rcActual of (5, 5, 90, 70).
        float fAddTopBufferSize = ( szTopLeftCornerBufferNoOffset.Height - m_LeftTopCorner.m_Rect.Height ) / 2;

        float fAddRightBufferSize = ( szBottomRightCornerBufferNoOffset.Width - m_RightBottomCorner.m_Rect.Width ) / 2;
        float fAddBottomBufferSize = ( szBottomRightCornerBufferNoOffset.Height - m_RightBottomCorner.m_Rect.Height ) / 2;

        RectangleF rcActual = new RectangleF( fAddLeftBufferSize,
                                              fAddTopBufferSize,
                                              shadingDrawContext.m_szBitmapSize.Width - fAddLeftBufferSize - fAddRightBufferSize,
                                              shadingDrawContext.m_szBitmapSize.Height - fAddTopBufferSize - fAddBottomBufferSize );

        // If the inset leaves no area, the buffer stays fully transparent and is still returned or
        // cached.
        if( rcActual.Width > 0 &&
            rcActual.Height > 0 )
        {
          if( bShadowBitmap == true )
          {
            ShadowBase shadow = m_ImageFrameProperties.m_Shadow;
            this.DrawFrameToBitmap( buffer.Bitmap,
                                    ref rcActual,
                                    shadow.m_Color );

            // Apply the pre-configured shadow filter
            if( shadow.m_nType != ShadowType.FullShading )
            {
              m_Device.ApplyImageFiltersToBitmap( this.GetShadowFilter(), buffer );

              // For a non-black shadow color, the whole buffer is filled through FastFillNoAlpha
              // with that color at alpha 0, between LockBits and UnlockBits. A pure black shadow
              // skips this step.
              if( shadow.m_Color.R != 0 ||
                  shadow.m_Color.G != 0 ||
                  shadow.m_Color.B != 0 )
              {
                Rectangle rc = new Rectangle( 0, 0, buffer.Width, buffer.Height );
                buffer.LockBits( PixelFormat.Format32bppArgb );
                {
                  buffer.FastFillNoAlpha( Color.FromArgb( 0, shadow.m_Color ), ref rc );
                }
                buffer.UnlockBits();
              }
            }
          }
          else
          {
            this.DrawFrameToBitmap( buffer.Bitmap,
                                    ref rcActual,
                                    Color.Black );
            m_Device.ApplyImageFiltersToBitmap( m_ImageFrameProperties.GetImageFiltersCollection(), buffer );
          }
        }
      }

      // Without caching, the caller takes the detached bitmap and sKey is not used. With caching,
      // the bitmap is wrapped in a SharedBitmap, detached from the buffer and stored under sKey.
      if( bAddToCache == false )
        return buffer.Detach();

      // Create a new object and add it to the shared list
      Xceed.Chart.GraphicsCore.SharedBitmap pSharedBitmap = new Xceed.Chart.GraphicsCore.SharedBitmap( buffer.Bitmap );
      buffer.Detach();
      m_Device.m_SharedBitmaps.AddObject( sKey, pSharedBitmap );

      return pSharedBitmap.Bitmap;
    }

    /// <summary>
    /// The order of steps matters. The four draw rectangles feed CalculateShadowBitmapSize, and the
    /// source rectangles are then cut from that size, so computing them earlier would use a stale
    /// bitmap size.
    /// </summary>
    protected void PrepareShadingDrawContext( ref ShadingDrawContext shadowDrawContext )
    {
      m_LeftTopCorner.GetShadowDrawRect( shadowDrawContext, ref shadowDrawContext.m_rcLeftTopCornerDrawRect );
      m_RightTopCorner.GetShadowDrawRect( shadowDrawContext, ref shadowDrawContext.m_rcRightTopCornerDrawRect );
      m_RightBottomCorner.GetShadowDrawRect( shadowDrawContext, ref shadowDrawContext.m_rcRightBottomCornerDrawRect );
      m_LeftBottomCorner.GetShadowDrawRect( shadowDrawContext, ref shadowDrawContext.m_rcLeftBottomCornerDrawRect );

      shadowDrawContext.CalculateShadowBitmapSize();

      m_LeftTopCorner.GetShadowSrcRect( ref shadowDrawContext.m_rcLeftTopCornerDrawRect, ref shadowDrawContext.m_szBitmapSize, ref shadowDrawContext.m_rcLeftTopCornerSrcRect );
      m_RightTopCorner.GetShadowSrcRect( ref shadowDrawContext.m_rcRightTopCornerDrawRect, ref shadowDrawContext.m_szBitmapSize, ref shadowDrawContext.m_rcRightTopCornerSrcRect );
      m_RightBottomCorner.GetShadowSrcRect( ref shadowDrawContext.m_rcRightBottomCornerDrawRect, ref shadowDrawContext.m_szBitmapSize, ref shadowDrawContext.m_rcRightBottomCornerSrcRect );
      m_LeftBottomCorner.GetShadowSrcRect( ref shadowDrawContext.m_rcLeftBottomCornerDrawRect, ref shadowDrawContext.m_szBitmapSize, ref shadowDrawContext.m_rcLeftBottomCornerSrcRect );
    }

    /// <summary>
    /// Repositions the collection into rcBounds and then builds closed outline paths. Each array is
    /// seeded with one empty path for the collection to append into. arrInnerPaths is assigned only
    /// when m_bExcludeInnerPath is true; otherwise it keeps the value passed in.
    /// </summary>
    protected void CreatePathsInternal( ref RectangleF rcBounds,
                                        ref PathArray arrOuterPaths,
                                        ref PathArray arrInnerPaths )
    {
      // reposition all the paths
      m_ImageFrameComponents.Reposition( ref rcBounds );

      arrOuterPaths = new PathArray();
      arrOuterPaths.Add( new GraphicsPath() );
      m_ImageFrameComponents.CreateOuterPaths( arrOuterPaths, m_Device );
      arrOuterPaths.CloseAllFigures();

      if( m_bExcludeInnerPath )
      {
        arrInnerPaths = new PathArray();
        arrInnerPaths.Add( new GraphicsPath() );
        m_ImageFrameComponents.CreateInnerPaths( arrInnerPaths, m_Device );
        arrInnerPaths.CloseAllFigures();
      }
    }

    /// <summary>
    /// Skipped when filling is turned off or the device has no valid brush.
    /// </summary>
    protected void DrawFilling()
    {
      if( m_bDrawFilling &&
          m_Device.m_ActiveBrush.m_bValid )
      {
        // must first take into account the tube size, size must be increased!!!
        m_ImageFrameComponents.Reposition( ref m_Rect );
        this.DrawFillingInternal( m_Device.m_ActiveBrush.m_Brush );
      }
    }

    /// <summary>
    /// Expects the caller to have repositioned the collection and applied the SVG styles, as
    /// DrawSVG does. m_bExcludeInnerPath decides whether the fill paths leave out the inner area.
    /// </summary>
    protected void DrawFillingInternalSVG()
    {
      PathArray arrPath = new PathArray();
      arrPath.Add( new GraphicsPath() );

      m_ImageFrameComponents.CreateFillPaths( arrPath, m_Device, m_bExcludeInnerPath );

      foreach( GraphicsPath path in arrPath )
      {
        m_Device.m_GraphicsSVG.DrawPath( path );
      }

      arrPath.Dispose();
    }

    /// <summary>
    /// Expects the collection to be positioned already. DrawFilling and DrawFrameToBitmap both
    /// reposition before calling this.
    /// </summary>
    protected void DrawFillingInternal( Brush brush )
    {
      PathArray arrPath = new PathArray();
      arrPath.Add( new GraphicsPath() );

      // create the path
      m_ImageFrameComponents.CreateFillPaths( arrPath, m_Device, m_bExcludeInnerPath );

      foreach( GraphicsPath path in arrPath )
      {
        m_Device.m_Graphics.FillPath( brush, path );
      }

      arrPath.Dispose();
    }

    /// <summary>
    /// CreatePathsInternal is called here for its Reposition into rcBounds, and DrawFillingInternal
    /// then builds fill paths from that layout. The device's Graphics is replaced by one on the
    /// bitmap so the shared fill code draws into it. The original Graphics and wrap mode are
    /// restored afterward.
    /// </summary>
    protected void DrawFrameToBitmap( Bitmap bitmap,
                                      ref RectangleF rcBounds,
                                      Color color )
    {
      Graphics graphics = m_Device.CreateGraphicsFromImage( bitmap );

      PathArray arrOuterPath = null;
      PathArray arrInnerPath = null;
      this.CreatePathsInternal( ref rcBounds, ref arrOuterPath, ref arrInnerPath );

      // now, 2 options, easy, fill with same color and set fill draw to false
      // the exact same process
      Graphics graphicsPrev = m_Device.m_Graphics;
      m_Device.m_Graphics = graphics;

      WrapMode oldWrapMode = m_Device.m_ActiveBrush.m_StretchWrapMode;

      // Anti-aliased edges give the blur and filters a soft outline to work from.
      graphics.SmoothingMode = SmoothingMode.AntiAlias;
      graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
      graphics.PixelOffsetMode = PixelOffsetMode.Half;

      Brush colorBrush = new SolidBrush( color );

      this.DrawFillingInternal( colorBrush );

      colorBrush.Dispose();
      m_Device.m_Graphics = graphicsPrev;
      m_Device.m_ActiveBrush.m_StretchWrapMode = oldWrapMode;

      graphics.Dispose();
    }

    /// <summary>
    /// Returns a bitmap the size of one corner, rounded to the nearest pixel, with the whole frame
    /// rendered through the device's ImageFrameRectangle. The frame is translated so the chosen
    /// corner lands at the origin. It returns null when the rounded width or height is zero, for
    /// example a corner 0.4 wide, since (int)(0.4 + 0.5) is 0.
    /// </summary>
    public Bitmap GetCornerBitmap( ImageFrameCornerType nCornerType,
                                   ref RectangleF rcBounds )
    {
      // generate a small bitmap for the light effect
      // alwyas done at 0,0 and translation will be applied using a matrix
      PointF ptTranslate = new PointF( 0, 0 );
      int ostBitmapWidth = 0;
      int ostBitmapHeight = 0;

      switch( nCornerType )
      {
        case ImageFrameCornerType.LeftTop:
        {
          ptTranslate = new PointF( 0, 0 );
          ostBitmapWidth = (int)( m_LeftTopCorner.m_Rect.Width + 0.5F );
          ostBitmapHeight = (int)( m_LeftTopCorner.m_Rect.Height + 0.5F );
          break;
        }
        case ImageFrameCornerType.RightTop:
        {
          // Example: rcBounds at x 10 with width 200 and a 30-wide right-top corner. The total X
          // shift is -(200 - 30) - 10 = -180, so frame x from 180 to 210 maps to 0 to 30 in the
          // bitmap.
          ptTranslate = new PointF( -( rcBounds.Width - m_RightTopCorner.m_Rect.Width ), 0 );
          ostBitmapWidth = (int)( m_RightTopCorner.m_Rect.Width + 0.5F );
          ostBitmapHeight = (int)( m_RightTopCorner.m_Rect.Height + 0.5F );
          break;
        }
        case ImageFrameCornerType.RightBottom:
        {
          ptTranslate = new PointF( -( rcBounds.Width - m_RightBottomCorner.m_Rect.Width ),
                                    -( rcBounds.Height - m_RightBottomCorner.m_Rect.Height ) );
          ostBitmapWidth = (int)( m_RightBottomCorner.m_Rect.Width + 0.5F );
          ostBitmapHeight = (int)( m_RightBottomCorner.m_Rect.Height + 0.5F );
          break;
        }
        case ImageFrameCornerType.LeftBottom:
        {
          ptTranslate = new PointF( 0, -( rcBounds.Height - m_LeftBottomCorner.m_Rect.Height ) );
          ostBitmapWidth = (int)( m_LeftBottomCorner.m_Rect.Width + 0.5F );
          ostBitmapHeight = (int)( m_LeftBottomCorner.m_Rect.Height + 0.5F );
          break;
        }
      }

      if( ostBitmapWidth == 0 ||
          ostBitmapHeight == 0 )
      {
        return null;
      }

      Bitmap bitmap = new Bitmap( ostBitmapWidth, ostBitmapHeight, PixelFormat.Format32bppArgb );
      Graphics graphics = Graphics.FromImage( bitmap );
      graphics.SmoothingMode = SmoothingMode.None;
      graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
      graphics.PixelOffsetMode = PixelOffsetMode.Half;

      // translate
      graphics.TranslateTransform( ptTranslate.X - rcBounds.Left, ptTranslate.Y - rcBounds.Top );

      // apply fill effect
      Graphics graphicsPrev = m_Device.m_Graphics;
      m_Device.m_Graphics = graphics;
      // These calls change the device's active fill and line settings. Only m_Graphics and the
      // wrap mode are put back below.
      m_Device.ActivateFillEffect( m_ImageFrameProperties.m_FillEffect );
      m_Device.ActivateLineProperties( null, 0 );
      WrapMode oldWrapMode = m_Device.m_ActiveBrush.m_StretchWrapMode;
      m_Device.m_ActiveBrush.m_StretchWrapMode = WrapMode.Tile; // switch to a shifted draw

      // render the corner piece
      m_Device.ImageFrameRectangle.m_bDrawFrameBackground = m_bDrawFrameBackground;
      // A clone is used so that setting the light effect size to zero does not alter this drawer's
      // own properties.
      m_Device.ImageFrameRectangle.m_ImageFrameProperties = (ImageFrameBase)m_ImageFrameProperties.Clone();
      m_Device.ImageFrameRectangle.m_ImageFrameProperties.m_nLightEffectSize = 0; // remove lighteffect size because will be applied later
      m_Device.ImageFrameRectangle.m_Rect = this.m_Rect;
      m_Device.ImageFrameRectangle.m_BackgroundRect = this.m_BackgroundRect;
      m_Device.ImageFrameRectangle.Render();

      m_Device.m_ActiveBrush.m_StretchWrapMode = oldWrapMode;
      m_Device.m_Graphics = graphicsPrev;

      // cleanup
      graphics.Dispose();

      return bitmap;
    }

    /// <summary>
    /// Shared by both Colonial types. It sets the tube widths and inner percentages to zero on all
    /// four corners and turns off the light effect on the left and right edges only.
    /// </summary>
    protected void ConfigureColonialCornerStyle()
    {
      m_LeftTopCorner.m_TubeSize.Width = 0;
      m_RightTopCorner.m_TubeSize.Width = 0;
      m_LeftBottomCorner.m_TubeSize.Width = 0;
      m_RightBottomCorner.m_TubeSize.Width = 0;

      m_LeftTopCorner.m_fBottomEdgePercent = 0;
      m_RightTopCorner.m_fBottomEdgePercent = 0;
      m_LeftBottomCorner.m_fBottomEdgePercent = 0;
      m_RightBottomCorner.m_fBottomEdgePercent = 0;
      m_RightEdge.m_bDrawLightEffect = false;
      m_LeftEdge.m_bDrawLightEffect = false;
    }

    protected GraphicsPath CreateBackgroundPath()
    {
      // Width and height are reduced by one pixel. When that leaves no area, the path holds only
      // the outer rectangle.
      RectangleF rcBackground = new RectangleF( m_Rect.Left, m_Rect.Top, m_Rect.Width, m_Rect.Height );
      rcBackground.Width = (float)( rcBackground.Width - 1F ); // for drawing shift.
      rcBackground.Height = (float)( rcBackground.Height - 1F );

      // The path holds m_BackgroundRect plus the frame's outer outline. With GraphicsPath's
      // default alternate fill mode, points inside both shapes are left unfilled, so only the band
      // between them is painted.
      GraphicsPath backgroundPath = new GraphicsPath();

      // Outer half of frame edges
      backgroundPath.AddLine( m_BackgroundRect.Left, m_BackgroundRect.Top, m_BackgroundRect.Left, m_BackgroundRect.Bottom );
      backgroundPath.AddLine( m_BackgroundRect.Left, m_BackgroundRect.Bottom, m_BackgroundRect.Right, m_BackgroundRect.Bottom );
      backgroundPath.AddLine( m_BackgroundRect.Right, m_BackgroundRect.Bottom, m_BackgroundRect.Right, m_BackgroundRect.Top );
      backgroundPath.AddLine( m_BackgroundRect.Right, m_BackgroundRect.Top, m_BackgroundRect.Left, m_BackgroundRect.Top );

      if( rcBackground.Width > 0 &&
          rcBackground.Height > 0 )
      {
        // This moves the shared components to the shrunken rectangle. Later draw methods
        // reposition them again before use.
        m_ImageFrameComponents.Reposition( ref rcBackground );

        // arrOuterPaths[0] is read below, so the array is created with room for one path for the
        // collection to fill.
        PathArray arrOuterPaths = new PathArray( 1 );
        m_ImageFrameComponents.CreateOuterPaths( arrOuterPaths, m_Device );

        // Inner half of the frame edges
        backgroundPath.AddPath( arrOuterPaths[ 0 ], false );
      }

      return backgroundPath;
    }

    #endregion
  }
}
