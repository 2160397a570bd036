/*
 * Blurs a bitmap by running up to two one-dimensional convolution passes, one horizontal and one
 * vertical, and also emits an equivalent SVG Gaussian blur filter. The settings (blur type,
 * half-size, which sides to blur, alpha-only) are the serialized state. The two kernels are
 * derived from those settings and are rebuilt by UpdateMatrices whenever a setting that shapes
 * them changes, and again after deserialization. ApplyFilter reads the current kernels and the
 * alpha flag at apply time and ping-pongs the FilterContext bitmaps, so the blurred image ends up
 * in SrcBitmap.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using Xceed.Chart.Utilities;
using Xceed.Chart.GraphicsCore.SVG;

namespace Xceed.Chart.GraphicsCore
{
  [Serializable()]
  [System.Runtime.InteropServices.ClassInterface( System.Runtime.InteropServices.ClassInterfaceType.AutoDual )]
  public class BlurFilter : Filter
  {
    #region Protected Members

    protected BlurType m_nType;
    protected Size m_Size;
    protected bool m_bBlurLeft;
    protected bool m_bBlurTop;
    protected bool m_bBlurRight;
    protected bool m_bBlurBottom;
    protected bool m_bAlphaChannelOnly;

    /// <summary>
    /// Derived from the settings and never serialized; null means no horizontal pass, either
    /// because Size.Width is 0 or because neither left nor right blurring is on.
    /// </summary>
    [NonSerialized()]
    protected ConvMatrix m_HorzConv;
    /// <summary>
    /// Null when Size.Height is 0 or neither top nor bottom blurring is on, in which case the
    /// vertical pass is skipped.
    /// </summary>
    [NonSerialized()]
    protected ConvMatrix m_VertConv;

    #endregion

    #region Constructors

    public BlurFilter()
    {
      SetParams( BlurType.Linear, new Size( 5, 5 ), false, true, true, true, true );
    }

    public BlurFilter( BlurType type, SizeF size, bool alphaChannelOnly, bool blurLeft, bool blurTop, bool blurRight, bool blurBottom )
    {
      // The float size is truncated toward zero, so 2.7 by 3.2 becomes a 2 by 3 blur.
      SetParams( type, new Size( (int)size.Width, (int)size.Height ), alphaChannelOnly, blurLeft, blurTop, blurRight, blurBottom );
    }

    public BlurFilter( BlurType type, Size size, bool alphaChannelOnly, bool blurLeft, bool blurTop, bool blurRight, bool blurBottom )
    {
      SetParams( type, size, alphaChannelOnly, blurLeft, blurTop, blurRight, blurBottom );
    }

    #endregion

    #region Public Methods

    public void SetParams( BlurType type, Size size, bool alphaChannelOnly, bool blurLeft, bool blurTop, bool blurRight, bool blurBottom )
    {
      m_nType = type;
      m_Size = size;
      m_bAlphaChannelOnly = alphaChannelOnly;
      m_bBlurLeft = blurLeft;
      m_bBlurTop = blurTop;
      m_bBlurRight = blurRight;
      m_bBlurBottom = blurBottom;

      // Must run after all the fields above are set, because the kernels depend on type, size and
      // the four side flags together.
      UpdateMatrices();
    }

    #endregion

    #region Public Properties

    [Category( "Blur" )]
    [Description( "The type of blur convolution to use." )]
    public BlurType Type
    {
      get { return m_nType; }
      set
      {
        m_nType = value;
        UpdateMatrices();
      }
    }

    [Category( "Blur" )]
    [Description( "The size of the horizontal and vertical blur matrices." )]
    public Size Size
    {
      get { return m_Size; }
      set
      {
        m_Size = value;
        UpdateMatrices();
      }
    }

    [Category( "Appearance" )]
    [Description( "When set to true the left corners of the image will be blured." )]
    public bool BlurLeft
    {
      get { return m_bBlurLeft; }
      set
      {
        m_bBlurLeft = value;
        UpdateMatrices();
      }
    }

    [Category( "Appearance" )]
    [Description( "When set to true the top corners of the image will be blured." )]
    public bool BlurTop
    {
      get { return m_bBlurTop; }
      set
      {
        m_bBlurTop = value;
        UpdateMatrices();
      }
    }

    [Category( "Appearance" )]
    [Description( "When set to true the right corners of the image will be blured." )]
    public bool BlurRight
    {
      get { return m_bBlurRight; }
      set
      {
        m_bBlurRight = value;
        UpdateMatrices();
      }
    }

    [Category( "Appearance" )]
    [Description( "When set to true the top corners of the image will be blured." )]
    public bool BlurBottom
    {
      get { return m_bBlurBottom; }
      set
      {
        m_bBlurBottom = value;
        UpdateMatrices();
      }
    }

    [Category( "Appearance" )]
    [Description( "Whether or not to blur the alpha channel or all color channels of the image (ARGB)." )]
    public bool AlphaChannelOnly
    {
      get { return m_bAlphaChannelOnly; }
      // No kernel rebuild is needed here, because the kernels do not depend on this flag;
      // ApplyFilter only reads it to pick the alpha or ARGB convolution calls.
      set { m_bAlphaChannelOnly = value; }
    }

    [EditorBrowsable( EditorBrowsableState.Never )]
    public void InitFromShadow( ShadowBase shadow )
    {
      // Linear is the fallback for any shadow type other than the three blur types matched below.
      BlurType type = BlurType.Linear;
      switch ( shadow.m_nType )
      {
        case ShadowType.LinearBlur:
          type = BlurType.Linear;
          break;
        case ShadowType.RadialBlur:
          type = BlurType.Radial;
          break;
        case ShadowType.GaussianBlur:
          type = BlurType.Gaussian;
          break;
      }

      // A shadow blur always works on alpha only and on all four sides, with the shadow area size
      // truncated to whole pixels.
      SetParams( type, new Size( (int)shadow.m_ShadowArea.Width, (int)shadow.m_ShadowArea.Height ), true, true, true, true, true );
    }

    #endregion

    #region Protected Methods

    [EditorBrowsable( EditorBrowsableState.Never )]
    public override void CreateNonSerializedObjects()
    {
      // Rebuilds the non-serialized kernels, which are null after deserialization until this runs.
      UpdateMatrices();
    }

    [EditorBrowsable( EditorBrowsableState.Never )]
    public override Size GetRequiredExtraBitmapSize()
    {
      // Leaves room for the blur to spread past the image on every side; for example a 5 by 5 blur
      // asks for 22 by 22 extra pixels.
      return new Size( m_Size.Width * 4 + 2, m_Size.Height * 4 + 2 );
    }

    [EditorBrowsable( EditorBrowsableState.Never )]
    public override void ApplyFilter( FilterContext fc )
    {
      if ( m_bAlphaChannelOnly )
      {
        if ( null != m_HorzConv )
        {
          // Each pass reads SrcBitmap and writes DstBitmap, and the Swap that follows makes the
          // result the source of the next pass. OperationalRect is passed by reference, so
          // whatever the call leaves in it is what the next pass and the caller see.
          fc.SrcBitmap.ApplyHorzConvolutionAlpha( m_HorzConv, fc.DstBitmap, ref fc.OperationalRect );
          fc.Swap();
        }

        if ( null != m_VertConv )
        {
          fc.SrcBitmap.ApplyVertConvolutionAlpha( m_VertConv, fc.DstBitmap, ref fc.OperationalRect );
          fc.Swap();
        }
      }
      else
      {
        if ( null != m_HorzConv )
        {
          // Same pass order as the alpha branch, horizontal then vertical, but convolving every
          // channel.
          fc.SrcBitmap.ApplyHorzConvolution( m_HorzConv, fc.DstBitmap, ref fc.OperationalRect );
          fc.Swap();
        }

        if ( null != m_VertConv )
        {
          fc.SrcBitmap.ApplyVertConvolution( m_VertConv, fc.DstBitmap, ref fc.OperationalRect );
          fc.Swap();
        }
      }
    }

    [EditorBrowsable( EditorBrowsableState.Never )]
    public override ImageFilterType GetFilterType()
    {
      return ImageFilterType.Blur;
    }

    [EditorBrowsable( EditorBrowsableState.Never )]
    public override bool Equals( Filter filter )
    {
      // Compares exact runtime types, so an instance of a subclass never equals a BlurFilter.
      if ( filter.GetType() != typeof( BlurFilter ) )
        return false;

      BlurFilter filterBlur = (BlurFilter)filter;

      return ( m_nType == filterBlur.m_nType &&
               m_Size == filterBlur.m_Size &&
               m_bBlurLeft == filterBlur.m_bBlurLeft &&
               m_bBlurTop == filterBlur.m_bBlurTop &&
               m_bBlurRight == filterBlur.m_bBlurRight &&
               m_bBlurBottom == filterBlur.m_bBlurBottom &&
               m_bAlphaChannelOnly == filterBlur.m_bAlphaChannelOnly );
    }

    [EditorBrowsable( EditorBrowsableState.Never )]
    public override string GetKey()
    {
      // The key is built from the same seven settings Equals compares, so filters that compare
      // equal produce the same key.
      KeyCreator keyCreator = new KeyCreator( 0 );

      keyCreator.AddInt( (int)m_nType );
      keyCreator.AddSize( m_Size );
      keyCreator.AddBool( m_bBlurLeft );
      keyCreator.AddBool( m_bBlurTop );
      keyCreator.AddBool( m_bBlurRight );
      keyCreator.AddBool( m_bBlurBottom );
      keyCreator.AddBool( m_bAlphaChannelOnly );

      return keyCreator.GetKeyString();
    }

    public override string GetSVGDefinition( string sId, bool bNested )
    {
      string sSVGDefinition = "";

      // Standalone use wraps the primitive in its own filter element whose region extends 10%
      // beyond the object box on each side, which leaves room for the blur to spread.
      if ( false == bNested )
      {
        SVGFilter.OpenTag( ref sSVGDefinition );
        SVGElement.AddIdAttribute( ref sSVGDefinition, sId );
        SVGFilter.AddFilterUnitAttribute( ref sSVGDefinition, SVGFilterUnits.objectBoundingBox );
        SVGElement.AddPercentDimensionsAttributes( ref sSVGDefinition, -10, -10, 120, 120 );

        SVGElement.CloseOpenTag( ref sSVGDefinition );
      }

      SVGFeGaussianBlur.OpenTag( ref sSVGDefinition );

      // Only the width drives the deviation: with a width of 6 a Gaussian blur gets 2.0 and any
      // other type gets 3.0.
      if ( BlurType.Gaussian == m_nType )
        SVGFeGaussianBlur.AddStdDeviationAttribute( ref sSVGDefinition, m_Size.Width / 3.0F );
      else
        SVGFeGaussianBlur.AddStdDeviationAttribute( ref sSVGDefinition, m_Size.Width / 2.0F );

      // When nested in a larger filter, the output is named sId plus "_Result" so that later
      // primitives can refer to it.
      if ( true == bNested )
        SVGFilter.AddResultAttribute( ref sSVGDefinition, sId + "_Result" );

      SVGElement.CloseEndTag( ref sSVGDefinition );

      if ( false == bNested )
        SVGFilter.CloseTag( ref sSVGDefinition );

      return sSVGDefinition;
    }

    protected override void UpdateMatrices()
    {
      // Horizontal
      if ( m_Size.Width != 0 && ( m_bBlurLeft || m_bBlurRight ) )
      {
        // The kernel spans Width pixels on each side of the centre, so a width of 5 gives an 11 by
        // 1 matrix.
        m_HorzConv = new ConvMatrix( m_Size.Width * 2 + 1, 1 );
        ContructBlurMatrix( m_nType, m_Size.Width, m_bBlurLeft, m_bBlurRight, ref m_HorzConv );
      }
      else
      {
        m_HorzConv = null;
      }
      
      // Vertical
      if ( m_Size.Height != 0 && ( m_bBlurTop || m_bBlurBottom ) )
      {
        // The vertical kernel is 1 column by Height * 2 + 1 rows; a height of 0 leaves it null
        // even if top or bottom blurring is on.
        m_VertConv = new ConvMatrix( 1, m_Size.Height * 2 + 1 );
        ContructBlurMatrix( m_nType, m_Size.Height, m_bBlurTop, m_bBlurBottom, ref m_VertConv );
      }
      else
      {
        m_VertConv = null;
      }
    }

    #endregion
  }
}
