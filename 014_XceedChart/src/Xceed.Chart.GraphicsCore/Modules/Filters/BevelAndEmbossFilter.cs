/*
 * Applies a bevel, emboss or pillow-emboss look to 32-bit bitmaps, and also emits an equivalent
 * SVG filter chain. ApplyFilter blurs the source alpha channel with a separable kernel, a
 * horizontal pass and then a vertical one, held in m_HorzConv and m_VertConv. One of four pixel
 * routines then samples that blurred plane twice, shifted both ways along Angle by Depth pixels,
 * and mixes highlight, shadow and the faded original into the destination. The kernels depend on
 * Soften and BlurType and are not serialized, so UpdateMatrices must rebuild them whenever those
 * change or after deserialization. GetSVGDefinition reproduces the effect with a Gaussian blur,
 * colored and offset copies of the blurred alpha, and composites.
 */
namespace Xceed.Chart.GraphicsCore
{
  using System;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.ComponentModel;
  using Xceed.Chart.Utilities;
  using Xceed.Chart.GraphicsCore.SVG;

  /// <summary>
  /// Holds eight user-visible settings plus two derived convolution kernels; Equals and GetKey both
  /// cover exactly those eight settings, so a new setting has to be added to both to keep caching
  /// and comparison consistent.
  /// </summary>
  [System.Runtime.InteropServices.ClassInterface( System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch )]
  [Serializable]
  public class BevelAndEmbossFilter : Filter
  {
    //
    // constructor
    //
    public BevelAndEmbossFilter( BevelType bevelType, float angle, int depth, int soften, BlurType blurType, int originalOpacity, Color highlightColor, Color shadowColor )
    {
      m_nBevelType = bevelType;
      m_fAngle = angle;
      m_nDepth = depth;
      m_nSoften = soften;
      m_nBlurType = blurType;
      m_nOriginalOpacity = originalOpacity;
      m_LightColor = highlightColor;
      m_ShadowColor = shadowColor;

      // ApplyFilter needs the kernels to exist, and they depend only on soften and blurType.
      UpdateMatrices();
    }

    //
    // default constructor
    //
    public BevelAndEmbossFilter()
    {
      // Defaults are an inner bevel with depth 5, soften 5 (an 11-tap kernel), a white highlight,
      // a black shadow and the original fully opaque.
      m_nBevelType = BevelType.Inner;
      m_fAngle = 45;
      m_nDepth = 5;
      m_nSoften = 5;
      m_nBlurType = BlurType.Linear;
      m_nOriginalOpacity = 100;
      m_LightColor = Color.White;
      m_ShadowColor = Color.Black;

      UpdateMatrices();
    }

    //
    // properties
    //
    [Description( "The type of bevel effect to generate." )]
    [Category( "Appearance" )]
    public BevelType BevelType
    {
      get
      {
        return m_nBevelType;
      }
      set
      {
        m_nBevelType = value;
      }
    }

    [Category( "Size" )]
    [Description( "The angle of offset." )]
    public float Angle
    {
      get
      {
        return m_fAngle;
      }
      set
      {
        m_fAngle = value;
        UpdateMatrices();
      }
    }

    [Category( "Size" )]
    [Description( "The depth of the bevel effect, affects the distance between the highlight and shadow shapes offset across the direction specified in 'Angle'." )]
    public int Depth
    {
      get
      {
        return m_nDepth;
      }
      set
      {
        // No kernel rebuild is needed here, because depth only changes where the blurred plane is
        // sampled (GetOffsetSize) and how wide the processed margin is.
        m_nDepth = value;
      }
    }

    [Description( "Blur amount of the bevel shapes." )]
    [Category( "Blur" )]
    public int Soften
    {
      get
      {
        return m_nSoften;
      }
      set
      {
        m_nSoften = value;
        // Soften sets the kernel radius, so both kernels are rebuilt; 0 or less yields a
        // single-tap kernel.
        UpdateMatrices();
      }
    }

    [Description( "The type of the blur to use." )]
    [Category( "Blur" )]
    public BlurType BlurType
    {
      get
      {
        return m_nBlurType;
      }
      set
      {
        m_nBlurType = value;
        // The kernel shape comes from the blur type, so a change rebuilds both kernels.
        UpdateMatrices();
      }
    }

    [Description( "Fades out the original image leaving only the bevel effect." )]
    [Category( "Appearance" )]
    public int OriginalOpacity
    {
      get
      {
        return m_nOriginalOpacity;
      }
      set
      {
        // Kept within 0..100 because the pixel routines scale the original's weight by value/100;
        // e.g. 150 is stored as 100 and -5 as 0.
        m_nOriginalOpacity = value;
        if( m_nOriginalOpacity > 100 )
          m_nOriginalOpacity = 100;
        if( m_nOriginalOpacity < 0 )
          m_nOriginalOpacity = 0;
      }
    }

    /// <summary>
    /// Its alpha scales the highlight weight per pixel and its RGB is mixed into the output; in SVG
    /// output it fills a color matrix.
    /// </summary>
    [Category( "Appearance" )]
    [Description( "The light color of the contour." )]
    public Color LightColor
    {
      get
      {
        return m_LightColor;
      }
      set
      {
        m_LightColor = value;
      }
    }

    [Category( "Appearance" )]
    [Description( "The shadow color of the contour." )]
    public Color ShadowColor
    {
      get
      {
        return m_ShadowColor;
      }
      set
      {
        m_ShadowColor = value;
      }
    }

    //
    // Methods
    //
    [EditorBrowsable( EditorBrowsableState.Never )]
    public override void CreateNonSerializedObjects()
    {
      // The kernels are marked NonSerialized, so after deserialization they are absent until this
      // call rebuilds them from the restored Soften and BlurType.
      UpdateMatrices();
    }

    [EditorBrowsable( EditorBrowsableState.Never )]
    public override Size GetRequiredExtraBitmapSize()
    {
      // The pixel loops write depth+soften pixels beyond each side of the output rectangle; this
      // reserves four times that margin plus 2 per dimension, e.g. depth 5 and soften 5 give 42 x
      // 42.
      int requiredSize = (int)( m_nDepth + m_nSoften );
      return new Size( requiredSize * 4 + 2, requiredSize * 4 + 2 );
    }

    [EditorBrowsable( EditorBrowsableState.Never )]
    public override void ApplyFilter( FilterContext fc )
    {
      // Both planes hold one byte per pixel of the operational rectangle: srcBlur receives the
      // horizontally blurred alpha, and dstBlur receives the vertical pass over it.
      byte[] srcBlur = new byte[ fc.OperationalRect.Width * fc.OperationalRect.Height ];
      byte[] dstBlur = new byte[ fc.OperationalRect.Width * fc.OperationalRect.Height ];

      // Only the alpha channel is blurred; the color channels are read later straight from the
      // source bitmap.
      fc.SrcBitmap.ApplyHorzConvolutionToAlphaChannel( m_HorzConv, srcBlur, ref fc.OperationalRect );
      ApplyVertConvolutionToAlphaChannel( m_VertConv, srcBlur, dstBlur, ref fc.OperationalRect );

      // Each routine reads SrcBitmap and dstBlur and writes DstBitmap; a BevelType not listed here
      // writes nothing, but Swap still runs.
      switch( m_nBevelType )
      {
        case BevelType.Inner:
        {
          ApplyInnerBevel( fc.SrcBitmap, fc.DstBitmap, fc.OperationalRect, fc.OutputRect, dstBlur );
          break;
        }
        case BevelType.Outer:
        {
          ApplyOuterBevel( fc.SrcBitmap, fc.DstBitmap, fc.OperationalRect, fc.OutputRect, dstBlur );
          break;
        }
        case BevelType.Emboss:
        {
          ApplyEmboss( fc.SrcBitmap, fc.DstBitmap, fc.OperationalRect, fc.OutputRect, dstBlur );
          break;
        }
        case BevelType.PillowEmboss:
        {
          ApplyPillowEmboss( fc.SrcBitmap, fc.DstBitmap, fc.OperationalRect, fc.OutputRect, dstBlur );
          break;
        }
      }

      // Runs once the destination has been filled, whichever branch ran.
      fc.Swap();
    }

    [EditorBrowsable( EditorBrowsableState.Never )]
    public override ImageFilterType GetFilterType()
    {
      return ImageFilterType.BevelAndEmboss;
    }

    [EditorBrowsable( EditorBrowsableState.Never )]
    public override bool Equals( Filter filter )
    {
      // Requires an exact type match, so an instance of a derived class never compares equal, even
      // with identical settings.
      if( filter.GetType() != typeof( BevelAndEmbossFilter ) )
        return false;

      BevelAndEmbossFilter beFilter = (BevelAndEmbossFilter)filter;

      // Compares all eight settings, the float angle by exact equality; the kernels derive from
      // Soften and BlurType, so they need no separate comparison.
      return ( m_nBevelType == beFilter.m_nBevelType &&
        m_fAngle == beFilter.m_fAngle &&
        m_nDepth == beFilter.m_nDepth &&
        m_nSoften == beFilter.m_nSoften &&
        m_nBlurType == beFilter.m_nBlurType &&
        m_nOriginalOpacity == beFilter.m_nOriginalOpacity &&
        m_LightColor == beFilter.m_LightColor &&
        m_ShadowColor == beFilter.m_ShadowColor );
    }

    [EditorBrowsable( EditorBrowsableState.Never )]
    public override string GetKey()
    {
      // Adds the same eight settings that Equals compares, in a fixed order; reordering these
      // calls changes every key produced.
      KeyCreator keyCreator = new KeyCreator( 0 );

      keyCreator.AddInt( (int)m_nBevelType );
      keyCreator.AddFloat( m_fAngle );
      keyCreator.AddInt( m_nDepth );
      keyCreator.AddInt( m_nSoften );
      keyCreator.AddInt( (int)m_nBlurType );
      keyCreator.AddInt( m_nOriginalOpacity );
      keyCreator.AddColor( m_LightColor );
      keyCreator.AddColor( m_ShadowColor );

      return keyCreator.GetKeyString();
    }

    /// <summary>
    /// When bNested is false the primitives are wrapped in a complete filter element with id sId
    /// and finished by a merge of the final result. When it is true only the primitives are
    /// returned, and the final image stays in the primitive named sId_Result for the enclosing
    /// filter. Intermediate result names are prefixed with sId so that chains sharing one filter
    /// element do not collide.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Never )]
    public override string GetSVGDefinition( string sId, bool bNested )
    {
      string sSVG = "";

      string sBlurredGraphic = sId + "_BlurAlpha";
      string sLightGraphic = sId + "_Light";
      string sShadowGraphic = sId + "_Shadow";

      if( !bNested )
      {
        SVGFilter.OpenTag( ref sSVG );
        SVGElement.AddIdAttribute( ref sSVG, sId );
        SVGFilter.AddFilterUnitAttribute( ref sSVG, SVGFilterUnits.objectBoundingBox );
        // The filter region reaches 10% beyond the object's bounding box on every side, leaving
        // room for the shifted light and shadow that fall outside the shape.
        SVGElement.AddPercentDimensionsAttributes( ref sSVG, -10.0f, -10.0f, 120.0f, 120.0f );
        SVGElement.CloseOpenTag( ref sSVG );
      }

      // The whole source graphic is blurred, but the color matrices that follow read only its
      // alpha.
      SVGFeGaussianBlur.OpenTag( ref sSVG );
      SVGFilter.AddInAttribute( ref sSVG, "SourceGraphic" );
      SVGFilter.AddResultAttribute( ref sSVG, sBlurredGraphic );
      // E.g. Soften 5 gives a standard deviation of 5/3, about 1.67.
      SVGFeGaussianBlur.AddStdDeviationAttribute( ref sSVG, m_nSoften / 3.0f );
      SVGElement.CloseEndTag( ref sSVG );

      // Leaves the light copy shifted against the offset and the shadow copy shifted along it,
      // xor-combined into sLightGraphic, which the branches below use; sShadowGraphic is only an
      // intermediate.
      CreateLightAndShadowGraphicSVG( ref sSVG, sBlurredGraphic, sLightGraphic, sShadowGraphic, m_LightColor, m_ShadowColor );

      switch( m_nBevelType )
      {
        // Inner lays the light/shadow pair over the source and then clips it to the source alpha
        // with 'in', so nothing shows outside the shape; the second composite reads and overwrites
        // the same result name.
        case BevelType.Inner:
        {
          SVGFeComposite.OpenTag( ref sSVG );
          SVGFilter.AddInAttribute( ref sSVG, sLightGraphic );
          SVGFeComposite.AddIn2Attribute( ref sSVG, "SourceGraphic" );
          SVGFeComposite.AddOperatorAttribute( ref sSVG, "over" );
          SVGFilter.AddResultAttribute( ref sSVG, sId + "_Result" );
          SVGElement.CloseEndTag( ref sSVG );

          SVGFeComposite.OpenTag( ref sSVG );
          SVGFilter.AddInAttribute( ref sSVG, sId + "_Result" );
          SVGFeComposite.AddIn2Attribute( ref sSVG, "SourceAlpha" );
          SVGFeComposite.AddOperatorAttribute( ref sSVG, "in" );
          SVGFilter.AddResultAttribute( ref sSVG, sId + "_Result" );
          SVGElement.CloseEndTag( ref sSVG );
          break;
        }
        // Outer lays the source over the pair, so the pair shows only where the source is
        // transparent, and no clip follows.
        case BevelType.Outer:
        {
          SVGFeComposite.OpenTag( ref sSVG );
          SVGFilter.AddInAttribute( ref sSVG, "SourceGraphic" );
          SVGFeComposite.AddIn2Attribute( ref sSVG, sLightGraphic );
          SVGFeComposite.AddOperatorAttribute( ref sSVG, "over" );
          SVGFilter.AddResultAttribute( ref sSVG, sId + "_Result" );
          SVGElement.CloseEndTag( ref sSVG );
          break;
        }
        // Emboss is the same as Inner without the clip, so the pair shows both on the shape and
        // around it.
        case BevelType.Emboss:
        {
          SVGFeComposite.OpenTag( ref sSVG );
          SVGFilter.AddInAttribute( ref sSVG, sLightGraphic );
          SVGFeComposite.AddIn2Attribute( ref sSVG, "SourceGraphic" );
          SVGFeComposite.AddOperatorAttribute( ref sSVG, "over" );
          SVGFilter.AddResultAttribute( ref sSVG, sId + "_Result" );
          SVGElement.CloseEndTag( ref sSVG );
          break;
        }
        // Pillow emboss builds a second pair with the colors swapped for the outside ring,
        // composites and clips the first pair as in Inner, then adds the outer pair on top.
        case BevelType.PillowEmboss:
        {
          string sOuterLightGraphic = sId + "_OuterLight";
          string sOuterShadowGraphic = sId + "_OuterShadow";
          CreateLightAndShadowGraphicSVG( ref sSVG, sBlurredGraphic, sOuterLightGraphic, sOuterShadowGraphic, m_ShadowColor, m_LightColor );

          SVGFeComposite.OpenTag( ref sSVG );
          SVGFilter.AddInAttribute( ref sSVG, sLightGraphic );
          SVGFeComposite.AddIn2Attribute( ref sSVG, "SourceGraphic" );
          SVGFeComposite.AddOperatorAttribute( ref sSVG, "over" );
          SVGFilter.AddResultAttribute( ref sSVG, sId + "_Result" );
          SVGElement.CloseEndTag( ref sSVG );

          SVGFeComposite.OpenTag( ref sSVG );
          SVGFilter.AddInAttribute( ref sSVG, sId + "_Result" );
          SVGFeComposite.AddIn2Attribute( ref sSVG, "SourceAlpha" );
          SVGFeComposite.AddOperatorAttribute( ref sSVG, "in" );
          SVGFilter.AddResultAttribute( ref sSVG, sId + "_Result" );
          SVGElement.CloseEndTag( ref sSVG );

          SVGFeComposite.OpenTag( ref sSVG );
          SVGFilter.AddInAttribute( ref sSVG, sId + "_Result" );
          SVGFeComposite.AddIn2Attribute( ref sSVG, sOuterLightGraphic );
          SVGFeComposite.AddOperatorAttribute( ref sSVG, "arithmetic" );
          // With the arithmetic operator the result is k1*in*in2 + k2*in + k3*in2 + k4, so these
          // values give the plain sum of the clipped inner result and the outer pair, clamped by
          // SVG to 0..1.
          sSVG += "k1='0' k2='1' k3='1' k4='0' ";
          SVGFilter.AddResultAttribute( ref sSVG, sId + "_Result" );
          SVGElement.CloseEndTag( ref sSVG );

          break;
        }
      }
      
      // Only a standalone filter gets the closing merge; a nested caller reads sId_Result itself.
      if( !bNested )
      {
        SVGFeMerge.OpenTag( ref sSVG );
        SVGFeMerge.AddMergeNode( ref sSVG, sId + "_Result" );
        SVGFeMerge.CloseTag( ref sSVG );

        SVGFilter.CloseTag( ref sSVG );
      }
      return sSVG;
    }

    /// <summary>
    /// Walks the output rectangle grown by depth+soften on each side and, for each 32-bit pixel,
    /// samples the blurred alpha plane at two points shifted by GetOffsetSize in opposite
    /// directions. Inside the shape, where a shifted sample falls on weaker blur, that side's color
    /// shows: the lower sample drives the highlight and the upper sample drives the shadow. The
    /// original keeps whatever alpha the two bevel weights leave, scaled by OriginalOpacity.
    /// </summary>
    protected unsafe void ApplyInnerBevel( BitmapFunctions srcBitmap, BitmapFunctions dstBitmap, Rectangle rectBounds, Rectangle rectOutputRect, byte[] pSrcBlur )
    {
      Size blurSize = GetOffsetSize();

      // Pins the blur plane so the raw pointers stay valid while the loops run.
      fixed( byte* srcBlur = &pSrcBlur[ 0 ] )
      {
        int stride = srcBitmap.m_BitmapData.Stride;

        /* unsafe */
        byte* dst = (byte*)(void*)dstBitmap.m_BitmapData.Scan0;
        byte* src = (byte*)(void*)srcBitmap.m_BitmapData.Scan0;
        byte* lowerBlur;    // lower right blur plane
        byte* upperBlur;    // upper left blur plane

        // The routine also writes this margin around the output rectangle, since the blur and the
        // shift spread the effect past the shape's edges.
        int offset = m_nDepth + m_nSoften;
        int sizeX = rectOutputRect.Width + offset * 2;
        int sizeY = rectOutputRect.Height + offset * 2;

        byte* tdst;
        byte* tsrc;
        byte* tupperBlur;
        byte* tlowerBlur;
        int x, y;

        int upperAlpha, lowerAlpha;
        int total;
        int PixelSizeInBlur, regionWidth;

        if( pSrcBlur == null )
        {
          regionWidth = stride;

          lowerBlur = src;
          upperBlur = src;
          PixelSizeInBlur = 4;
        }
        else
        {
          // The plane built by ApplyFilter has one byte per pixel and rows rectBounds.Width long,
          // so the blur pointers step by 1 per column and by this width per row, while the bitmap
          // pointers step by 4 and by stride.
          regionWidth = rectBounds.Width;

          lowerBlur = srcBlur;
          upperBlur = srcBlur;
          PixelSizeInBlur = 1;
        }

        // Both blur pointers start at the same corner as the bitmap pointers, shifted by the
        // offset in opposite directions: lowerBlur by (-w,-h) and upperBlur by (+w,+h). E.g. an
        // offset of (3,3) makes lowerBlur read three pixels up and left of each pixel, and
        // upperBlur three pixels down and right.
        lowerBlur += ( rectOutputRect.Top - ( m_nDepth + blurSize.Height ) - m_nSoften ) * regionWidth + ( rectOutputRect.Left - ( m_nDepth + blurSize.Width ) - m_nSoften );
        upperBlur += ( rectOutputRect.Top - ( m_nDepth - blurSize.Height ) - m_nSoften ) * regionWidth + ( rectOutputRect.Left - ( m_nDepth - blurSize.Width ) - m_nSoften );

        // The bitmap pointers start at the top-left of the grown rectangle; each pixel is 4 bytes,
        // stored B, G, R, A as the writes below show.
        src += ( rectOutputRect.Top - offset ) * stride + ( rectOutputRect.Left - offset ) * 4;
        dst += ( rectOutputRect.Top - offset ) * stride + ( rectOutputRect.Left - offset ) * 4;

        // The color channels are unpacked once, outside the loops.
        int highlightAlpha = m_LightColor.A;
        int highlightR = m_LightColor.R;
        int highlightG = m_LightColor.G;
        int highlightB = m_LightColor.B;

        int shadowAlpha = m_ShadowColor.A;
        int shadowR = m_ShadowColor.R;
        int shadowG = m_ShadowColor.G;
        int shadowB = m_ShadowColor.B;

        for( y = 0; y < sizeY; y++ )
        {
          tdst = dst;
          tsrc = src;
          tupperBlur = upperBlur;
          tlowerBlur = lowerBlur;

          for( x = 0; x < sizeX; x++ )
          {
            // Measures how far each shifted sample lies outside the blurred shape, from 0 deep
            // inside to 255 fully outside.
            lowerAlpha = 255 - ( *tlowerBlur );
            upperAlpha = 255 - ( *tupperBlur );

            // The original keeps the alpha the two bevel sides do not claim, floored at 0; e.g.
            // source alpha 255 with samples 200 and 255 leaves 255 - 55 - 0 = 200.
            total = ( *( tsrc + 3 ) ) - lowerAlpha - upperAlpha;
            if( total < 0 )
              total = 0;

            float fContourOpacity = *( tsrc + 3 ) / 255.0f;

            // The bevel weights are recomputed scaled by the source alpha and by each color's own
            // alpha, which confines the bevel to the shape; continuing the example with opaque
            // colors gives lowerAlpha 55 and upperAlpha 0.
            lowerAlpha = (int)( fContourOpacity * ( ( 255 - ( *tlowerBlur ) ) * highlightAlpha ) / 255.0f );
            upperAlpha = (int)( fContourOpacity * ( ( 255 - ( *tupperBlur ) ) * shadowAlpha ) / 255.0f );

            // OriginalOpacity 0 removes the original completely, leaving only the bevel.
            total = (int)( total * m_nOriginalOpacity / 100.0f );

            // The output color is a weighted average: source color weighted by total, highlight by
            // lowerAlpha and shadow by upperAlpha, divided by their sum. In the example the sum is
            // 255, so blue becomes (srcB*200 + 55*highlightB)/255.
            int dstAlpha = lowerAlpha + upperAlpha + total;

            // A zero sum would divide by zero, so in that case only alpha is set to 0, and the
            // destination's color bytes are left as they were.
            if( dstAlpha != 0 )
            {
              *tdst = (byte)( ( *tsrc * total + lowerAlpha * highlightB + upperAlpha * shadowB ) / dstAlpha );
              *( tdst + 1 ) = (byte)( ( *( tsrc + 1 ) * total + lowerAlpha * highlightG + upperAlpha * shadowG ) / dstAlpha );
              *( tdst + 2 ) = (byte)( ( *( tsrc + 2 ) * total + lowerAlpha * highlightR + upperAlpha * shadowR ) / dstAlpha );

              // Clamped only after the color division, which needs the unclamped sum as its
              // divisor; the three weights together can exceed 255.
              if( dstAlpha > 255 )
                dstAlpha = 255;

              *( tdst + 3 ) = (byte)dstAlpha;
            }
            else
              *( tdst + 3 ) = 0;

            // The bitmap pointers advance one 4-byte pixel and the blur pointers one plane entry.
            tsrc += 4;
            tdst += 4;

            tupperBlur += PixelSizeInBlur;
            tlowerBlur += PixelSizeInBlur;
          }

          // Rows advance by stride for the bitmaps, which may include padding, and by regionWidth
          // for the plane.
          dst += stride;
          src += stride;

          upperBlur += regionWidth;
          lowerBlur += regionWidth;
        }
      }
      /* end unsafe */
    }

    /// <summary>
    /// Same walk and sampling as ApplyInnerBevel, but with the two shift directions exchanged and
    /// the effect confined to where the source is transparent. Here each blur sample directly gives
    /// its color's weight, so shifted copies of the blurred shape appear around it as highlight and
    /// shadow, while the original keeps its own alpha times OriginalOpacity.
    /// </summary>
    protected unsafe void ApplyOuterBevel( BitmapFunctions srcBitmap, BitmapFunctions dstBitmap, Rectangle rectBounds, Rectangle rectOutputRect, byte[] pSrcBlur )
    {
      Size blurSize = GetOffsetSize();

      fixed( byte* srcBlur = &pSrcBlur[ 0 ] )
      {
        int stride = srcBitmap.m_BitmapData.Stride;

        /* unsafe */
        byte* dst = (byte*)(void*)dstBitmap.m_BitmapData.Scan0;
        byte* src = (byte*)(void*)srcBitmap.m_BitmapData.Scan0;
        byte* lowerBlur;    // lower right blur plane
        byte* upperBlur;    // upper left blur plane

        int offset = m_nDepth + m_nSoften;
        int sizeX = rectOutputRect.Width + offset * 2;
        int sizeY = rectOutputRect.Height + offset * 2;

        byte* tdst;
        byte* tsrc;
        byte* tupperBlur;
        byte* tlowerBlur;
        int x, y;

        int upperAlpha, lowerAlpha;
        int total;
        int PixelSizeInBlur, regionWidth;

        if( pSrcBlur == null )
        {
          regionWidth = stride;

          lowerBlur = src;
          upperBlur = src;
          PixelSizeInBlur = 4;
        }
        else
        {
          regionWidth = rectBounds.Width;

          lowerBlur = srcBlur;
          upperBlur = srcBlur;
          PixelSizeInBlur = 1;
        }

        // The signs are reversed from ApplyInnerBevel: lowerBlur is shifted by (+w,+h) and
        // upperBlur by (-w,-h).
        lowerBlur += ( rectOutputRect.Top - ( m_nDepth - blurSize.Height ) - m_nSoften ) * regionWidth + ( rectOutputRect.Left - ( m_nDepth - blurSize.Width ) - m_nSoften );
        upperBlur += ( rectOutputRect.Top - ( m_nDepth + blurSize.Height ) - m_nSoften ) * regionWidth + ( rectOutputRect.Left - ( m_nDepth + blurSize.Width ) - m_nSoften );

        src += ( rectOutputRect.Top - offset ) * stride + ( rectOutputRect.Left - offset ) * 4;
        dst += ( rectOutputRect.Top - offset ) * stride + ( rectOutputRect.Left - offset ) * 4;

        int highlightAlpha = m_LightColor.A;
        int highlightR = m_LightColor.R;
        int highlightG = m_LightColor.G;
        int highlightB = m_LightColor.B;

        int shadowAlpha = m_ShadowColor.A;
        int shadowR = m_ShadowColor.R;
        int shadowG = m_ShadowColor.G;
        int shadowB = m_ShadowColor.B;

        for( y = 0; y < sizeY; y++ )
        {
          tdst = dst;
          tsrc = src;
          tupperBlur = upperBlur;
          tlowerBlur = lowerBlur;

          for( x = 0; x < sizeX; x++ )
          {
            // The weight falls to 0 where the source is opaque; e.g. a fully transparent pixel
            // with lower sample 128 and an opaque highlight gets lowerAlpha 128 and total 0, which
            // is pure highlight at alpha 128.
            float fContourOpacity = ( 255 - *( tsrc + 3 ) ) / 255.0f;

            lowerAlpha = (int)( fContourOpacity * ( ( *tlowerBlur ) * highlightAlpha ) / 255.0f );
            upperAlpha = (int)( fContourOpacity * ( ( *tupperBlur ) * shadowAlpha ) / 255.0f );
            // Uses integer arithmetic, so e.g. alpha 255 at 50% gives 127.
            total = ( ( *( tsrc + 3 ) ) * m_nOriginalOpacity / 100 );

            int dstAlpha = lowerAlpha + upperAlpha + total;

            if( dstAlpha != 0 )
            {
              *tdst = (byte)( ( *tsrc * total + lowerAlpha * highlightB + upperAlpha * shadowB ) / dstAlpha );
              *( tdst + 1 ) = (byte)( ( *( tsrc + 1 ) * total + lowerAlpha * highlightG + upperAlpha * shadowG ) / dstAlpha );
              *( tdst + 2 ) = (byte)( ( *( tsrc + 2 ) * total + lowerAlpha * highlightR + upperAlpha * shadowR ) / dstAlpha );

              if( dstAlpha > 255 )
                dstAlpha = 255;

              *( tdst + 3 ) = (byte)dstAlpha;
            }
            else
              *( tdst + 3 ) = 0;

            tsrc += 4;
            tdst += 4;

            tupperBlur += PixelSizeInBlur;
            tlowerBlur += PixelSizeInBlur;
          }

          dst += stride;
          src += stride;

          upperBlur += regionWidth;
          lowerBlur += regionWidth;
        }
      }
      /* end unsafe */
    }

    /// <summary>
    /// Same walk and sampling as ApplyOuterBevel. The original fades where the two shifted samples
    /// differ, and the highlight and shadow fill the alpha the faded original leaves free, so they
    /// can appear both on the shape and around it.
    /// </summary>
    protected unsafe void ApplyEmboss( BitmapFunctions srcBitmap, BitmapFunctions dstBitmap, Rectangle rectBounds, Rectangle rectOutputRect, byte[] pSrcBlur )
    {
      Size blurSize = GetOffsetSize();

      fixed( byte* srcBlur = &pSrcBlur[ 0 ] )
      {
        int stride = srcBitmap.m_BitmapData.Stride;

        /* unsafe */
        byte* dst = (byte*)(void*)dstBitmap.m_BitmapData.Scan0;
        byte* src = (byte*)(void*)srcBitmap.m_BitmapData.Scan0;
        byte* lowerBlur;    // lower right blur plane
        byte* upperBlur;    // upper left blur plane

        int offset = m_nDepth + m_nSoften;
        int sizeX = rectOutputRect.Width + offset * 2;
        int sizeY = rectOutputRect.Height + offset * 2;

        byte* tdst;
        byte* tsrc;
        byte* tupperBlur;
        byte* tlowerBlur;
        int x, y;

        int upperAlpha, lowerAlpha;
        int total;
        int PixelSizeInBlur, regionWidth;

        if( pSrcBlur == null )
        {
          regionWidth = stride;

          lowerBlur = src;
          upperBlur = src;
          PixelSizeInBlur = 4;
        }
        else
        {
          regionWidth = rectBounds.Width;

          lowerBlur = srcBlur;
          upperBlur = srcBlur;
          PixelSizeInBlur = 1;
        }

        lowerBlur += ( rectOutputRect.Top - ( m_nDepth - blurSize.Height ) - m_nSoften ) * regionWidth + ( rectOutputRect.Left - ( m_nDepth - blurSize.Width ) - m_nSoften );
        upperBlur += ( rectOutputRect.Top - ( m_nDepth + blurSize.Height ) - m_nSoften ) * regionWidth + ( rectOutputRect.Left - ( m_nDepth + blurSize.Width ) - m_nSoften );

        src += ( rectOutputRect.Top - offset ) * stride + ( rectOutputRect.Left - offset ) * 4;
        dst += ( rectOutputRect.Top - offset ) * stride + ( rectOutputRect.Left - offset ) * 4;

        int highlightAlpha = m_LightColor.A;
        int highlightR = m_LightColor.R;
        int highlightG = m_LightColor.G;
        int highlightB = m_LightColor.B;

        int shadowAlpha = m_ShadowColor.A;
        int shadowR = m_ShadowColor.R;
        int shadowG = m_ShadowColor.G;
        int shadowB = m_ShadowColor.B;

        for( y = 0; y < sizeY; y++ )
        {
          tdst = dst;
          tsrc = src;
          tupperBlur = upperBlur;
          tlowerBlur = lowerBlur;

          for( x = 0; x < sizeX; x++ )
          {
            float opacity;

            // Opacity is 1 minus the absolute difference of the samples; e.g. samples 255 and 155
            // give 155/255.
            if( ( *tlowerBlur ) > ( *tupperBlur ) )
              opacity = ( 255 - ( ( *tlowerBlur ) - ( *tupperBlur ) ) ) / 255.0f;
            else
              opacity = ( 255 - ( ( *tupperBlur ) - ( *tlowerBlur ) ) ) / 255.0f;

            // Continuing the example with source alpha 255, the original keeps 155.
            total = (int)( opacity * ( *( tsrc + 3 ) ) );

            // The bevel may use only what the original leaves, here 100/255, so an opaque
            // highlight sampled at 255 gets about 100 and an opaque shadow sampled at 155 gets
            // about 60.
            opacity = ( 255 - total ) / 255.0f;

            lowerAlpha = (int)( opacity * ( ( *tlowerBlur ) * highlightAlpha / 255.0f ) );
            upperAlpha = (int)( opacity * ( ( *tupperBlur ) * shadowAlpha / 255.0f ) );

            // Applied after the bevel weights have been derived, so fading the original does not
            // enlarge the bevel.
            total = (int)( total * m_nOriginalOpacity / 100.0f );

            int dstAlpha = lowerAlpha + upperAlpha + total;

            if( dstAlpha != 0 )
            {
              *tdst = (byte)( ( *tsrc * total + lowerAlpha * highlightB + upperAlpha * shadowB ) / dstAlpha );
              *( tdst + 1 ) = (byte)( ( *( tsrc + 1 ) * total + lowerAlpha * highlightG + upperAlpha * shadowG ) / dstAlpha );
              *( tdst + 2 ) = (byte)( ( *( tsrc + 2 ) * total + lowerAlpha * highlightR + upperAlpha * shadowR ) / dstAlpha );

              if( dstAlpha > 255 )
                dstAlpha = 255;

              *( tdst + 3 ) = (byte)dstAlpha;
            }
            else
              *( tdst + 3 ) = 0;

            tsrc += 4;
            tdst += 4;

            tupperBlur += PixelSizeInBlur;
            tlowerBlur += PixelSizeInBlur;
          }

          dst += stride;
          src += stride;

          upperBlur += regionWidth;
          lowerBlur += regionWidth;
        }
      }
      /* end unsafe */
    }

    /// <summary>
    /// Combines the inner and outer behaviors. On opaque source pixels the weights come from the
    /// inverted samples, as in ApplyInnerBevel; on transparent ones they come from the direct
    /// samples, as in ApplyOuterBevel; the two are blended by source alpha. The samples are shifted
    /// as in ApplyOuterBevel.
    /// </summary>
    protected unsafe void ApplyPillowEmboss( BitmapFunctions srcBitmap, BitmapFunctions dstBitmap, Rectangle rectBounds, Rectangle rectOutputRect, byte[] pSrcBlur )
    {
      Size blurSize = GetOffsetSize();

      fixed( byte* srcBlur = &pSrcBlur[ 0 ] )
      {
        int stride = srcBitmap.m_BitmapData.Stride;

        /* unsafe */
        byte* dst = (byte*)(void*)dstBitmap.m_BitmapData.Scan0;
        byte* src = (byte*)(void*)srcBitmap.m_BitmapData.Scan0;
        byte* lowerBlur;    // lower right blur plane
        byte* upperBlur;    // upper left blur plane

        int offset = m_nDepth + m_nSoften;
        int sizeX = rectOutputRect.Width + offset * 2;
        int sizeY = rectOutputRect.Height + offset * 2;

        byte* tdst;
        byte* tsrc;
        byte* tupperBlur;
        byte* tlowerBlur;
        int x, y;

        int upperAlpha, lowerAlpha;
        int total;
        int PixelSizeInBlur, regionWidth;

        if( pSrcBlur == null )
        {
          regionWidth = stride;

          lowerBlur = src;
          upperBlur = src;
          PixelSizeInBlur = 4;
        }
        else
        {
          regionWidth = rectBounds.Width;

          lowerBlur = srcBlur;
          upperBlur = srcBlur;
          PixelSizeInBlur = 1;
        }

        lowerBlur += ( rectOutputRect.Top - ( m_nDepth - blurSize.Height ) - m_nSoften ) * regionWidth + ( rectOutputRect.Left - ( m_nDepth - blurSize.Width ) - m_nSoften );
        upperBlur += ( rectOutputRect.Top - ( m_nDepth + blurSize.Height ) - m_nSoften ) * regionWidth + ( rectOutputRect.Left - ( m_nDepth + blurSize.Width ) - m_nSoften );

        src += ( rectOutputRect.Top - offset ) * stride + ( rectOutputRect.Left - offset ) * 4;
        dst += ( rectOutputRect.Top - offset ) * stride + ( rectOutputRect.Left - offset ) * 4;

        int highlightAlpha = m_LightColor.A;
        int highlightR = m_LightColor.R;
        int highlightG = m_LightColor.G;
        int highlightB = m_LightColor.B;

        int shadowAlpha = m_ShadowColor.A;
        int shadowR = m_ShadowColor.R;
        int shadowG = m_ShadowColor.G;
        int shadowB = m_ShadowColor.B;

        for( y = 0; y < sizeY; y++ )
        {
          tdst = dst;
          tsrc = src;
          tupperBlur = upperBlur;
          tlowerBlur = lowerBlur;

          for( x = 0; x < sizeX; x++ )
          {
            lowerAlpha = 255 - ( *tlowerBlur );
            upperAlpha = 255 - ( *tupperBlur );

            total = *( tsrc + 3 ) - lowerAlpha - upperAlpha;
            if( total < 0 )
              total = 0;

            float fContourOpacity = ( *( tsrc + 3 ) ) / 255.0f;
            float fContourTransparency = 1 - fContourOpacity;

            // Blends the inner weight (inverted sample) and the outer weight (direct sample) by
            // source alpha; e.g. at source alpha 128 each contributes about half.
            lowerAlpha = (int)( ( fContourOpacity * ( lowerAlpha * highlightAlpha ) + fContourTransparency * ( ( *tlowerBlur ) * highlightAlpha ) ) / 255.0f );
            upperAlpha = (int)( ( fContourOpacity * ( upperAlpha * shadowAlpha ) + fContourTransparency * ( ( *tupperBlur ) * shadowAlpha ) ) / 255.0f );

            // Scales the original's share by OriginalOpacity, as in the other routines, after the
            // bevel weights are set.
            total = (int)( total * m_nOriginalOpacity / 100.0f );

            int dstAlpha = lowerAlpha + upperAlpha + total;

            // Here upperAlpha weights the highlight color and lowerAlpha the shadow color, the
            // reverse of the other three routines.
            if( dstAlpha != 0 )
            {
              *tdst = (byte)( ( *tsrc * total + upperAlpha * highlightB + lowerAlpha * shadowB ) / dstAlpha );
              *( tdst + 1 ) = (byte)( ( *( tsrc + 1 ) * total + upperAlpha * highlightG + lowerAlpha * shadowG ) / dstAlpha );
              *( tdst + 2 ) = (byte)( ( *( tsrc + 2 ) * total + upperAlpha * highlightR + lowerAlpha * shadowR ) / dstAlpha );

              if( dstAlpha > 255 )
                dstAlpha = 255;

              *( tdst + 3 ) = (byte)dstAlpha;
            }
            else
              *( tdst + 3 ) = 0;

            tsrc += 4;
            tdst += 4;

            tupperBlur += PixelSizeInBlur;
            tlowerBlur += PixelSizeInBlur;
          }

          dst += stride;
          src += stride;

          upperBlur += regionWidth;
          lowerBlur += regionWidth;
        }
      }
      /* end unsafe */
    }

    protected Size GetBlurSize()
    {
      return new Size( m_nSoften, m_nSoften );
    }

    /// <summary>
    /// Returns the shift vector: the cosine and sine of the converted Angle times Depth, each
    /// truncated toward zero, so components of about 3.5 become 3 and negative values stay
    /// negative. Both the pixel routines and the SVG offsets use it.
    /// </summary>
    protected Size GetOffsetSize()
    {
      return new Size( (int)( Math.Cos( CommonFunctions.Degree2Rad( m_fAngle ) ) * m_nDepth ), (int)( Math.Sin( CommonFunctions.Degree2Rad( m_fAngle ) ) * m_nDepth ) );
    }

    /// <summary>
    /// Builds a row kernel and a column kernel of 2*Soften+1 taps each, e.g. 11x1 and 1x11 for
    /// Soften 5; ApplyFilter runs them one after the other, costing 2n taps per pixel instead of
    /// n*n.
    /// </summary>
    protected override void UpdateMatrices()
    {
      // Soften 0 would already give one tap, and a negative value a size below one, so this branch
      // covers both with a single-tap kernel.
      if( m_nSoften <= 0 )
      {
        //just create the identy matrix in this case
        m_HorzConv = new ConvMatrix( 1, 1 );
        m_HorzConv.Data[ 0 ] = 1;

        m_VertConv = new ConvMatrix( 1, 1 );
        m_VertConv.Data[ 0 ] = 1;
      }
      else
      {
        // E.g. Soften 3 gives 7 taps, centered with 3 on each side.
        int matrixSize = m_nSoften * 2 + 1;

        m_HorzConv = new ConvMatrix( matrixSize, 1 );
        ContructBlurMatrix( m_nBlurType, m_nSoften, true, true, ref m_HorzConv );

        m_VertConv = new ConvMatrix( 1, matrixSize );
        ContructBlurMatrix( m_nBlurType, m_nSoften, true, true, ref m_VertConv );
      }
    }

    /// <summary>
    /// Colors the blurred alpha twice, once per color, shifts the light copy by minus the offset
    /// and the shadow copy by plus it, then xor-composites them so that where they overlap each
    /// cancels the other by its alpha; the result overwrites sLightGraphic. PillowEmboss calls this
    /// a second time with the colors swapped to build its outer ring.
    /// </summary>
    protected void CreateLightAndShadowGraphicSVG( ref string sSVG, string sBlurredGraphic, string sLightGraphic, string sShadowGraphic, Color lightColor, Color shadowColor )
    {
      Size offset = GetOffsetSize();
      SVGFeColorMatrix.OpenTag( ref sSVG );
      SVGFeColorMatrix.AddMatrixAttribute( ref sSVG, GetColorConversionValue( lightColor ) );
      SVGFilter.AddInAttribute( ref sSVG, sBlurredGraphic );
      SVGFilter.AddResultAttribute( ref sSVG, sLightGraphic );
      SVGElement.CloseEndTag( ref sSVG );

      SVGFeOffset.OpenTag( ref sSVG );
      SVGFilter.AddInAttribute( ref sSVG, sLightGraphic );
      SVGFilter.AddResultAttribute( ref sSVG, sLightGraphic );
      // Results reuse their input names, so a later reference to a name reads the most recent
      // primitive that produced it.
      SVGFeOffset.AddOffsetAttribute( ref sSVG, -offset.Width, -offset.Height );
      SVGElement.CloseEndTag( ref sSVG );

      SVGFeColorMatrix.OpenTag( ref sSVG );
      SVGFeColorMatrix.AddMatrixAttribute( ref sSVG, GetColorConversionValue( shadowColor ) );
      SVGFilter.AddInAttribute( ref sSVG, sBlurredGraphic );
      SVGFilter.AddResultAttribute( ref sSVG, sShadowGraphic );
      SVGElement.CloseEndTag( ref sSVG );

      SVGFeOffset.OpenTag( ref sSVG );
      SVGFilter.AddInAttribute( ref sSVG, sShadowGraphic );
      SVGFilter.AddResultAttribute( ref sSVG, sShadowGraphic );
      SVGFeOffset.AddOffsetAttribute( ref sSVG, offset.Width, offset.Height );
      SVGElement.CloseEndTag( ref sSVG );

      SVGFeComposite.OpenTag( ref sSVG );
      SVGFilter.AddInAttribute( ref sSVG, sShadowGraphic );
      SVGFeComposite.AddIn2Attribute( ref sSVG, sLightGraphic );
      SVGFeComposite.AddOperatorAttribute( ref sSVG, "xor" );
      SVGFilter.AddResultAttribute( ref sSVG, sLightGraphic );
      SVGElement.CloseEndTag( ref sSVG );
    }

    /// <summary>
    /// Builds the 20 values of an SVG 4x5 color matrix, row by row for R, G, B and A, where the
    /// fifth entry of each row is a constant added to the output. The RGB rows hold only that
    /// constant, so every pixel takes the color's RGB. The alpha row scales input alpha by
    /// values[18] and adds values[19]; for an opaque color these are 1 and 0, so the blurred alpha
    /// passes through as the shape.
    /// </summary>
    protected string GetColorConversionValue( Color color )
    {
      float[] values = new float[ 20 ];
      for( int i = 0; i < values.Length; i++ )
      {
        values[ i ] = 0;
      }
      // E.g. R 255 gives a red constant of 1, and R 0 gives 0.
      values[ 4 ] = ( (float)color.R ) / 255;
      values[ 9 ] = ( (float)color.G ) / 255;
      values[ 14 ] = ( (float)color.B ) / 255;
      values[ 18 ] = ( (float)color.A ) / 255;
      values[ 19 ] = 1 - ( (float)color.A ) / 255;

      return SVGNumList.Format( values );
    }

    //
    // Members
    //
    protected BevelType m_nBevelType;
    /// <summary>
    /// Direction of the light/shadow shift, converted by CommonFunctions.Degree2Rad inside
    /// GetOffsetSize.
    /// </summary>
    protected float m_fAngle;
    /// <summary>
    /// Length of the shift in pixels; also part of the depth+soften margin.
    /// </summary>
    protected int m_nDepth;
    /// <summary>
    /// Blur radius; the kernels have 2*Soften+1 taps.
    /// </summary>
    protected int m_nSoften;
    protected BlurType m_nBlurType;
    /// <summary>
    /// A percentage, kept within 0..100 when set through the property.
    /// </summary>
    protected int m_nOriginalOpacity;
    protected Color m_LightColor;
    protected Color m_ShadowColor;

    /// <summary>
    /// Derived from Soften and BlurType and not serialized; UpdateMatrices rebuilds both kernels.
    /// </summary>
    [NonSerialized]
    protected ConvMatrix m_HorzConv;
    [NonSerialized]
    protected ConvMatrix m_VertConv;
  }
}
