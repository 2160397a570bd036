using System;
using System.ComponentModel;
using System.Drawing;

namespace Xceed.Chart.GraphicsCore
{
  /// <summary>
  /// The base of the image filters. A filter works on the bitmaps of a FilterContext, reading
  /// SrcBitmap and leaving its result in SrcBitmap (swapping when it wrote to DstBitmap).
  /// </summary>
  [Serializable()]
  public abstract class Filter
  {
    #region Constructors

    public Filter()
    {
    }

    #endregion

    #region Public Methods

    [EditorBrowsable( EditorBrowsableState.Never )]
    public virtual void CreateNonSerializedObjects()
    {
    }

    /// <summary>
    /// The room the filter needs around the image (the result can spread that far).
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Never )]
    public virtual Size GetRequiredExtraBitmapSize()
    {
      return new Size( 0, 0 );
    }

    [EditorBrowsable( EditorBrowsableState.Never )]
    public abstract void ApplyFilter( FilterContext fc );

    [EditorBrowsable( EditorBrowsableState.Never )]
    public virtual ImageFilterType GetFilterType()
    {
      return ImageFilterType.Blur;
    }

    [EditorBrowsable( EditorBrowsableState.Never )]
    public virtual bool Equals( Filter filter )
    {
      return Object.ReferenceEquals( this, filter );
    }

    [EditorBrowsable( EditorBrowsableState.Never )]
    public virtual string GetKey()
    {
      return GetType().Name;
    }

    [EditorBrowsable( EditorBrowsableState.Never )]
    public virtual string GetSVGDefinition( string sId, bool bNested )
    {
      return "";
    }

    [EditorBrowsable( EditorBrowsableState.Never )]
    public virtual bool RequiresBumpMap()
    {
      return false;
    }

    #endregion

    #region Protected Methods

    protected virtual void UpdateMatrices()
    {
    }

    /// <summary>
    /// Fills a one-row or one-column kernel of nRadius * 2 + 1 weights with the profile of the
    /// blur type and normalizes it. bSide1 / bSide2 keep the weights before / after the centre
    /// (a one-sided blur spreads the image towards one side only).
    /// </summary>
    protected void ContructBlurMatrix( BlurType type, int nRadius, bool bSide1, bool bSide2, ref ConvMatrix matrix )
    {
      float[] arrData = matrix.Data;
      int nLength = arrData.Length;
      int nCenter = nLength / 2;
      float fRadius = Math.Max( nCenter, 1 );
      float fSigma = Math.Max( fRadius / 3.0f, 0.5f );

      for( int i = 0; i < nLength; i++ )
      {
        int nDistance = Math.Abs( i - nCenter );
        float fWeight;

        switch( type )
        {
          case BlurType.Linear:
          case BlurType.Proportional:
            fWeight = fRadius + 1 - nDistance;
            break;
          case BlurType.Radial:
            fWeight = (float)Math.Sqrt( ( fRadius + 1 ) * ( fRadius + 1 ) - nDistance * nDistance );
            break;
          case BlurType.Gaussian:
            fWeight = (float)Math.Exp( -( nDistance * nDistance ) / ( 2 * fSigma * fSigma ) );
            break;
          default:
            // Panel, Standard, Rectangular: a box of equal weights
            fWeight = 1;
            break;
        }

        if( ( i < nCenter && !bSide1 ) || ( i > nCenter && !bSide2 ) )
          fWeight = 0;

        arrData[ i ] = fWeight;
      }

      matrix.Normalize();
    }

    /// <summary>
    /// Convolves an alpha plane (one byte a pixel, rows of rectBounds.Width bytes) along its rows
    /// into another; the kernel's result lands at its centre.
    /// </summary>
    protected void ApplyHorzConvolutionToAlphaChannel( ConvMatrix filter, byte[] arrSrc, byte[] arrDst, ref Rectangle rectBounds )
    {
      int nStride = rectBounds.Width;
      int nMatrixWidth = filter.Width;
      int nBoundsWidth = rectBounds.Width - nMatrixWidth;
      float[] arrKernel = filter.Data;

      for( int y = 0; y < rectBounds.Height; y++ )
      {
        int nRow = ( rectBounds.Top + y ) * nStride + rectBounds.Left;

        for( int x = 0; x < nBoundsWidth; x++ )
        {
          float fSum = 0;

          for( int k = 0; k < nMatrixWidth; k++ )
            fSum += arrSrc[ nRow + x + k ] * arrKernel[ k ];

          arrDst[ nRow + x + nMatrixWidth / 2 ] = ClampToByte( fSum );
        }
      }
    }

    /// <summary>
    /// Convolves an alpha plane (one byte a pixel, rows of rectBounds.Width bytes) along its columns
    /// into another; the kernel's result lands at its centre.
    /// </summary>
    protected void ApplyVertConvolutionToAlphaChannel( ConvMatrix filter, byte[] arrSrc, byte[] arrDst, ref Rectangle rectBounds )
    {
      int nStride = rectBounds.Width;
      int nMatrixHeight = filter.Height;
      int nBoundsHeight = rectBounds.Height - nMatrixHeight;
      float[] arrKernel = filter.Data;

      for( int y = 0; y < nBoundsHeight; y++ )
      {
        int nRow = ( rectBounds.Top + y ) * nStride + rectBounds.Left;
        int nDstRow = nRow + ( nMatrixHeight / 2 ) * nStride;

        for( int x = 0; x < rectBounds.Width; x++ )
        {
          float fSum = 0;

          for( int k = 0; k < nMatrixHeight; k++ )
            fSum += arrSrc[ nRow + k * nStride + x ] * arrKernel[ k ];

          arrDst[ nDstRow + x ] = ClampToByte( fSum );
        }
      }
    }

    #endregion

    #region Implementation

    private static byte ClampToByte( float fValue )
    {
      if( fValue < 0 )
        return 0;

      if( fValue > 255 )
        return 255;

      return (byte)fValue;
    }

    #endregion
  }
}
