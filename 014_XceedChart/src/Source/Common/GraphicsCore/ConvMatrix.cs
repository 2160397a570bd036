/*
 * Holds a rectangular grid of float weights, stored row by row, plus an integer offset, and uses
 * them to convolve one 8-bit channel of 32-bit pixels. Callers size the grid through the
 * constructors or SetDimensions, fill it via Data, optionally Normalize it, then call ConvPixel
 * for each output pixel.
 */
using System;

namespace Xceed.Chart.GraphicsCore
{
  [System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
  public class ConvMatrix
  {
    #region Public Members

    public int Offset;

    #endregion

    #region Private Members

    private float[] m_arrData;
    private int m_nHeight;
    private int m_nWidth;

    #endregion

    #region Constructors

    public ConvMatrix( int nWidth, int nHeight )
    {
      // Width becomes the column count and height the row count, so (11, 1) is one row of 11
      // weights.
      SetDimensions( nHeight, nWidth );
      Offset = 0;
    }

    public ConvMatrix( int nWidth, int nHeight, float[] arrData )
    {
      Offset = 0;

      m_arrData = new float[ arrData.Length ];
      arrData.CopyTo( m_arrData, 0 );

      m_nHeight = nHeight;
      m_nWidth = nWidth;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// pSrc must point at the top-left pixel of the kernel window; for each row it reads the first
    /// byte of each of Width 4-byte pixels, then steps down one stride.
    /// </summary>
    public unsafe int ConvPixel( IntPtr pSrc, int nStride )
    {
      float fPixel = 0;

      byte* pRow = (byte*)(void*)pSrc;
      int nIndex = 0;

      for ( int y = 0; y < m_nHeight; y++ )
      {
        for ( int x = 0; x < m_nWidth; x++ )
        {
          // step by 32-bit pixels, read the first byte of each
          fPixel += ( *(byte*)( (Int32*)pRow + x ) ) * m_arrData[ nIndex++ ];
        }
        //  advance source pointer by source stride
        pRow = pRow + nStride;
      }

      // The weighted sum plus Offset is clamped to 0..255 and truncated, so 255.9 returns 255 and
      // -3 returns 0.
      fPixel += Offset;

      if ( fPixel < 0 )
        fPixel = 0;

      if ( fPixel > 255 )
        fPixel = 255;

      return (int)fPixel;
    }

    public void Normalize()
    {
      int n;
      int nLength = m_arrData.Length;
      float fSum = 0.0f;

      for ( n = 0; n < nLength; n++ )
        fSum += m_arrData[ n ];

      // After this the weights sum to 1; if they summed to 0, the float division makes every entry
      // NaN or infinite.
      for ( n = 0; n < nLength; n++ )
        m_arrData[ n ] = m_arrData[ n ] / fSum;
    }

    public void SetDimensions( int nRows, int nCols )
    {
      int nDimensions = nRows * nCols;

      m_arrData = new float[ nDimensions ];

      m_nHeight = nRows;
      m_nWidth = nCols;

      for ( int nIndex = 0; nIndex < nDimensions; nIndex++ )
        m_arrData[ nIndex ] = 0;
    }

    #endregion

    #region Public Properties

    public int Height
    {
      get { return m_nHeight; }
    }

    public int Width
    {
      get { return m_nWidth; }
    }

    public int XOrigin
    {
      // Index of the centre column; an 11-wide kernel gives 5, and an even width of 4 gives 1.
      get { return ( m_nWidth - 1 ) / 2; }
    }

    public int YOrigin
    {
      get { return ( m_nHeight - 1 ) / 2; }
    }

    public float[] Data
    {
      get { return m_arrData; }
    }

    #endregion
  }
}
