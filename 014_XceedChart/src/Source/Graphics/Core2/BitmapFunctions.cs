/*
 * Wraps one GDI+ bitmap with a placement offset and, while it is locked, its BitmapData, and runs
 * raw-pointer pixel operations on it: per-pixel access, fills, block copies, separable and 2D
 * convolutions, alpha masking and merging, grayscale conversion and alpha extraction. LockBits
 * pins the pixels and records Scan0, bytes per pixel and bytes per scanline. The pixel accessors,
 * fills, convolutions, Mask, MergeSubstract and the alpha-array helpers read that state, so the
 * caller locks (normally as 32bppArgb, four bytes B, G, R, A per pixel in memory) and unlocks
 * around them. ScaleImageColorChannel, CopyBitmapData, GetAlphaTextureData and ConvertToGrayScale
 * lock and unlock this bitmap themselves. Two-bitmap operations take this instance as one side and
 * the argument as the other.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.Windows.Forms;
using Debug = System.Diagnostics.Debug;
namespace Xceed.Chart.GraphicsCore
{
  [EditorBrowsable( EditorBrowsableState.Advanced )]
  public partial class BitmapFunctions : IDisposable, ICloneable
  {
		#region Public Members

    public BitmapFunctions()
    {
      Init();
    }

    /// <summary>
    /// Wraps an existing bitmap and takes it over: a later Dispose or Attach disposes it, and only
    /// Detach hands it back undisposed.
    /// </summary>
    public BitmapFunctions( Bitmap bitmap )
    {
      Init();

      m_Bitmap = bitmap;
    }

    /// <summary>
    /// Creates a new blank bitmap of the given size and format, placed at offset (0,0).
    /// </summary>
    public BitmapFunctions( Size size, PixelFormat pixelFormat )
    {
      Init();

      m_Bitmap = new Bitmap( size.Width, size.Height, pixelFormat );
    }

    /// <summary>
    /// Like the size-and-format constructor, but also places the bitmap at ptOffset. Rectangle and
    /// CopyBitmapData use that offset to line bitmaps up in one shared coordinate space.
    /// </summary>
    public BitmapFunctions( Point ptOffset, Size size, PixelFormat pixelFormat )
    {
      Init();

      m_Bitmap = new Bitmap( size.Width, size.Height, pixelFormat );

      m_ptOffset = ptOffset;
    }

    /// <summary>
    /// Width and Height come straight from the wrapped bitmap, so they fail once Dispose or Detach
    /// has set it to null.
    /// </summary>
    public int Width
    {
      get
      {
        return m_Bitmap.Width;
      }
    }

    public int Height
    {
      get
      {
        return m_Bitmap.Height;
      }
    }

    public Bitmap Bitmap
    {
      get
      {
        return m_Bitmap;
      }
    }

    public Point Offset
    {
      get
      {
        return m_ptOffset;
      }
    }

    /// <summary>
    /// Bounds of the bitmap in the shared coordinate space. For example, offset (10,5) with a 20x30
    /// bitmap gives X 10 to 30 and Y 5 to 35. CopyBitmapData intersects two of these to find the
    /// overlap.
    /// </summary>
    public Rectangle Rectangle
    {
      get
      {
        return new Rectangle( m_ptOffset.X, m_ptOffset.Y, m_Bitmap.Width, m_Bitmap.Height );
      }
    }

    /// <summary>
    /// Null unless the bitmap is locked. It is set by LockBits and cleared by UnlockBits.
    /// </summary>
    public BitmapData BitmapData
    {
      get
      {
        return m_BitmapData;
      }
    }

		#endregion

		#region ICloneable Members

    /// <summary>
    /// Makes a shallow copy of every field, then gives the copy its own copy of the bitmap, so
    /// disposing either instance does not dispose the other's bitmap.
    /// </summary>
    public object Clone()
    {
      BitmapFunctions clone = (BitmapFunctions) this.MemberwiseClone();
      clone.m_Bitmap = (Bitmap) m_Bitmap.Clone();

      return clone;
    }

		#endregion

		#region IDisposable Members

    /// <summary>
    /// Unlocks first, so the bitmap is never disposed while locked. After the bitmap is set to
    /// null, a second call does nothing.
    /// </summary>
    public void Dispose()
    {
      if( m_Bitmap != null )
      {
        UnlockBits();
        m_Bitmap.Dispose();
        m_Bitmap = null;
      }
    }

		#endregion

    #region Public Methods

    /// <summary>
    /// Disposes whatever bitmap was wrapped, resets state through Init, then takes over the new
    /// bitmap.
    /// </summary>
    public void Attach( Bitmap bitmap )
    {
      Dispose();

      Init();

      m_Bitmap = bitmap;
    }

    /// <summary>
    /// Unlocks and releases the bitmap without disposing it. The caller owns the returned bitmap,
    /// which is null if nothing was wrapped.
    /// </summary>
    public Bitmap Detach()
    {
      Bitmap bitmap = m_Bitmap;

      if( m_Bitmap != null )
      {
        UnlockBits();
        m_Bitmap = null;
      }

      Init();

      return bitmap;
    }

    /// <summary>
    /// Replaces the bitmap with a blank one of the new size and the same pixel format. Pixel
    /// content is not carried over.
    /// </summary>
    public void ResizeNoCopy( Size newSize )
    {
      Bitmap newBitmap = new Bitmap( newSize.Width, newSize.Height, m_Bitmap.PixelFormat );
      m_Bitmap.Dispose();
      m_Bitmap = newBitmap;
    }

    /// <summary>
    /// Draws the old image scaled into a new bitmap of the new size. When bDisposeOriginal is
    /// false, the old bitmap is only dropped from this instance, so whoever still holds it keeps it
    /// alive.
    /// </summary>
    public void Resize( Size newSize, bool bDisposeOriginal )
    {
      Bitmap newBitmap = new Bitmap( newSize.Width, newSize.Height, m_Bitmap.PixelFormat );

      // The Graphics object is disposed at once after drawing, so its hold on newBitmap ends
      // before the bitmap is stored.
      Graphics graphics = Graphics.FromImage( newBitmap );
      graphics.DrawImage( m_Bitmap, 0, 0, newSize.Width, newSize.Height );
      graphics.Dispose();

      if( bDisposeOriginal )
        m_Bitmap.Dispose();

      m_Bitmap = newBitmap;
    }

    /// <summary>
    /// Pins the whole bitmap for read and write in the requested format and caches what the pixel
    /// accessors need. Only 24bppRgb (3 bytes) and 32bppArgb (4 bytes) set the bytes per pixel; any
    /// other format keeps whatever value was there before.
    /// </summary>
    public void LockBits( PixelFormat pixelFormat )
    {
      switch( pixelFormat )
      {
        case PixelFormat.Format24bppRgb:
          m_nBytesPerPixel = 3;
          break;
        case PixelFormat.Format32bppArgb:
          m_nBytesPerPixel = 4;
          break;
      }

      // Computed from the width alone, not from BitmapData.Stride. For example, 100 pixels at
      // 32bpp gives 400. SetPixel, GetPixel and their variants use this as the row step.
      m_nBytesPerScanline = m_nBytesPerPixel * m_Bitmap.Width;

      m_BitmapData = m_Bitmap.LockBits( new Rectangle( 0, 0, m_Bitmap.Width, m_Bitmap.Height ),
        ImageLockMode.ReadWrite, pixelFormat );

      // Cached for the pixel accessors. It points into the locked buffer, so it is only meaningful
      // until UnlockBits.
      m_pFirstScanLine = m_BitmapData.Scan0;
    }

    /// <summary>
    /// The null check makes repeated calls harmless, which lets Dispose, Detach and the
    /// self-locking methods call it freely.
    /// </summary>
    public void UnlockBits()
    {
      if( m_BitmapData != null )
      {
        m_Bitmap.UnlockBits( m_BitmapData );
        m_BitmapData = null;
      }
    }

    /// <summary>
    /// Redraws the image into a new bitmap of the requested format and disposes the old one.
    /// Nothing happens when the format already matches.
    /// </summary>
    public void ConvertPixelFormat( PixelFormat newPixelFormat )
    {
      if( newPixelFormat == m_Bitmap.PixelFormat )
        return;

      Bitmap newBitmap = new Bitmap( m_Bitmap.Width, m_Bitmap.Height, newPixelFormat );

      Graphics graphics = Graphics.FromImage( newBitmap );
      graphics.DrawImage( m_Bitmap, new Rectangle( 0, 0, m_Bitmap.Width, m_Bitmap.Height ) );
      graphics.Dispose();

      m_Bitmap.Dispose();

      m_Bitmap = newBitmap;
    }

    /// <summary>
    /// Scales one byte of every pixel by nScale/255, for example 200 * 128 / 255 = 100. A scale of
    /// 255 leaves the byte unchanged and 0 clears it. It locks and unlocks by itself, so it is
    /// called while the bitmap is unlocked.
    /// </summary>
    public unsafe void ScaleImageColorChannel( ColorChannel colorChannel, byte nScale )
    {
      LockBits( PixelFormat.Format32bppArgb );

      int nWidth = m_Bitmap.Width;
      int nHeight = m_Bitmap.Height;

      // Walks all pixels as one continuous run and ignores Stride. This relies on 32bppArgb rows
      // being exactly width * 4 bytes with no padding.
      IntPtr pImageCurrAlpha = m_BitmapData.Scan0;
      byte* p_Image8 = (byte*) pImageCurrAlpha;

      // Moves to the chosen byte inside the first 4-byte pixel, then steps 4 bytes at a time so
      // only that byte is touched.
      p_Image8 += GetColorChannelOffset( colorChannel );

      for( int Y = 0; Y < nHeight; Y++ )
      {
        for( int X = 0; X < nWidth; X++ )
        {
          *p_Image8 = (byte)( *p_Image8 * nScale / 255 );
          p_Image8 += 4;
        }
      }

      UnlockBits();
    }

    /// <summary>
    /// Returns a new instance holding a copy of the image in which each pixel is ANDed with the
    /// channel mask, so unselected channels become zero. This instance's bitmap is left as it was.
    /// The caller owns the returned instance and its bitmap.
    /// </summary>
    public unsafe BitmapFunctions GetColorChannelForImage( ColorChannel colorChannel )
    {
      BitmapFunctions newTextureSurface = new BitmapFunctions( (Bitmap) m_Bitmap.Clone() );
      newTextureSurface.LockBits( PixelFormat.Format32bppArgb );

      uint mask = GetMaskFromChannel( colorChannel );

      int nWidth = m_Bitmap.Width;
      int nHeight = m_Bitmap.Height;

      IntPtr pImageCurrAlpha = newTextureSurface.m_BitmapData.Scan0;
      // Each pixel is read as one little-endian uint of the form 0xAARRGGBB, matching the masks
      // from GetMaskFromChannel.
      uint* p_Image32 = (uint*) pImageCurrAlpha;

      for( int Y = 0; Y < nHeight; Y++ )
      {
        for( int X = 0; X < nWidth; X++ )
        {
          *p_Image32 = *p_Image32 & mask;
          p_Image32++;
        }
      }

      newTextureSurface.UnlockBits();

      return newTextureSurface;
    }

    /// <summary>
    /// Writes B, G, R, A bytes at the pixel's address. The address is scanline * y + bytes per
    /// pixel * x; for example, at 32bpp and width 100, pixel (10,2) is at byte 840. It needs a
    /// prior LockBits and does no bounds checking.
    /// </summary>
    public unsafe void SetPixelFC( int nX, int nY, InternalColor color )
    {
      byte* pBits = (byte*) m_pFirstScanLine.ToPointer();

      pBits += m_nBytesPerScanline * nY + m_nBytesPerPixel * nX;
      *pBits++ = (byte) color.B;
      *pBits++ = (byte) color.G;
      *pBits++ = (byte) color.R;
      *pBits++ = (byte) color.A;
    }

    /// <summary>
    /// Reads the four bytes at the pixel's address as B, G, R, A, using the same addressing and
    /// lock requirement as SetPixelFC.
    /// </summary>
    public unsafe InternalColor GetPixelFC( int nX, int nY )
    {
      InternalColor color;

      byte* pBits = (byte*) m_pFirstScanLine.ToPointer();

      pBits += m_nBytesPerScanline * nY + m_nBytesPerPixel * nX;
      color.A = *( pBits + 3 );
      color.R = *( pBits + 2 );
      color.G = *( pBits + 1 );
      color.B = *( pBits + 0 );

      return color;
    }

    /// <summary>
    /// Same layout as SetPixelFC, but takes a System.Drawing.Color.
    /// </summary>
    public unsafe void SetPixel( int nX, int nY, Color color )
    {
      byte* pBits = (byte*) m_pFirstScanLine.ToPointer();

      pBits += m_nBytesPerScanline * nY + m_nBytesPerPixel * nX;
      *pBits++ = color.B;
      *pBits++ = color.G;
      *pBits++ = color.R;
      *pBits++ = color.A;
    }

    /// <summary>
    /// Builds a Color from the stored bytes, reading alpha from offset 3 and the lowest channel
    /// from offset 0.
    /// </summary>
    public unsafe Color GetPixel( int nX, int nY )
    {
      byte* pBits = (byte*) m_pFirstScanLine.ToPointer();
      pBits += m_nBytesPerScanline * nY + m_nBytesPerPixel * nX;

      return Color.FromArgb( *( pBits + 3 ), *( pBits + 2 ), *( pBits + 1 ), *( pBits + 0 ) );
    }

    /// <summary>
    /// Packs the byte at offset 0 into bits 16 to 23, offset 1 into bits 8 to 15 and offset 2 into
    /// bits 0 to 7, leaving alpha out. For example, bytes 0x10, 0x20, 0x30 give 0x102030.
    /// </summary>
    public unsafe int GetPixelInt( int nX, int nY )
    {
      byte* pBits = (byte*) m_pFirstScanLine.ToPointer();
      pBits += m_nBytesPerScanline * nY + m_nBytesPerPixel * nX;
      return ( ( *pBits << 16 ) | ( *( pBits + 1 ) << 8 ) | ( *( pBits + 2 ) ) );
    }

    /// <summary>
    /// Copies whole 32-bit pixels, alpha included, from srcBitmap into the part of this bitmap that
    /// its offset rectangle overlaps. Both bitmaps are locked and unlocked here, so both must be
    /// unlocked when this is called.
    /// </summary>
    public unsafe void CopyBitmapData( BitmapFunctions srcBitmap )
    {
      Rectangle rectIntersect = srcBitmap.Rectangle;
      Rectangle rectBounds = this.Rectangle;

      // With no overlap the method returns before locking anything.
      if( !rectIntersect.IntersectsWith( rectBounds ) )
        return;

      rectIntersect = Rectangle.Intersect( rectIntersect, rectBounds );

      LockBits( PixelFormat.Format32bppArgb );
      srcBitmap.LockBits( PixelFormat.Format32bppArgb );

      // Strides are converted to uint units so the pointer arithmetic below counts whole pixels.
      int nSrcStride = srcBitmap.m_BitmapData.Stride / 4; // 4 is because we have 4 bytes per pixel
      int nDstStride = m_BitmapData.Stride / 4;

      IntPtr pIPSrc = srcBitmap.m_BitmapData.Scan0;
      IntPtr pIPDst = m_BitmapData.Scan0;

      uint* p_SrcBitmapDataAllChannel = (uint*) pIPSrc;
      uint* p_dstDataAllChannel = (uint*) pIPDst;

      // Each bitmap's start pointer is the overlap corner minus that bitmap's own offset. For
      // example, a source at (10,10) and a destination at (0,0) with overlap starting at (10,10)
      // begin at source row 0, column 0 and destination row 10, column 10.
      uint* p_SrcBitmapData = p_SrcBitmapDataAllChannel +
        ( rectIntersect.Top - srcBitmap.Offset.Y ) * nSrcStride +
        ( rectIntersect.Left - srcBitmap.Offset.X );

      uint* p_DstBitmapData = p_dstDataAllChannel +
        ( rectIntersect.Top - Offset.Y ) * nDstStride +
        ( rectIntersect.Left - Offset.X );

      uint* p_Src = p_SrcBitmapDataAllChannel;
      uint* p_Dst = p_dstDataAllChannel;
      int nX, nY;

      // Rows advance by each bitmap's own stride, so the two bitmaps may differ in width.
      for( nY = rectIntersect.Top; nY < rectIntersect.Bottom; nY++ )
      {
        p_Src = p_SrcBitmapData;
        p_Dst = p_DstBitmapData;

        for( nX = rectIntersect.Left; nX < rectIntersect.Right; nX++ )
        {
          *p_Dst++ = *p_Src++;
        }

        p_SrcBitmapData += nSrcStride;
        p_DstBitmapData += nDstStride;
      }

      UnlockBits();
      srcBitmap.UnlockBits();
    }

    /// <summary>
    /// Sets the color bytes of every pixel in rectBounds to the color while keeping each pixel's
    /// alpha byte. For example, color (255,128,0) turns pixel 0x80123456 into 0x80FF8000. The
    /// bitmap must already be locked as 32bpp, and rectBounds is in bitmap pixel coordinates
    /// without the offset. rectBounds is only read.
    /// </summary>
    public unsafe void FastFillNoAlpha( Color color, ref Rectangle rectBounds )
    {
      int* pBits = (int*) m_BitmapData.Scan0.ToPointer();
      int* pPixel;

      int nStride = m_BitmapData.Stride / 4;		// 4 is because we have 4 bytes per pixel

      int nWidth = rectBounds.Width;
      int nHeight = rectBounds.Height;

      pBits += rectBounds.Top * nStride + rectBounds.Left;
      int nColor = ( color.R << 16 ) | ( color.G << 8 ) | color.B;
      // 0xFF000000 does not fit in an int, so it goes through unchecked. ANDing with it clears the
      // three color bytes before the OR.
      int nTemp = unchecked( (int) 0xFF000000 );

      for( int Y = 0; Y < nHeight; Y++ )
      {
        pPixel = pBits;

        for( int X = 0; X < nWidth; X++ )
        {
          *pPixel &= nTemp;
          *pPixel |= nColor;
          pPixel++;
        }

        pBits += nStride;
      }
    }

    /// <summary>
    /// Overwrites every pixel in rectBounds with the full ARGB color. The same lock and coordinate
    /// rules as FastFillNoAlpha apply.
    /// </summary>
    public unsafe void FastFill( Color color, ref Rectangle rectBounds )
    {
      int* pBits = (int*) m_BitmapData.Scan0.ToPointer();
      int* pPixel;

      int nStride = m_BitmapData.Stride / 4;		// 4 is because we have 4 bytes per pixel

      int nWidth = rectBounds.Width;
      int nHeight = rectBounds.Height;

      pBits += rectBounds.Top * nStride + rectBounds.Left;
      // When alpha is 128 or more, the shift sets the sign bit and nColor is negative, but the
      // stored bit pattern is still 0xAARRGGBB.
      int nColor = ( color.A << 24 ) | ( color.R << 16 ) | ( color.G << 8 ) | color.B;

      for( int Y = 0; Y < nHeight; Y++ )
      {
        pPixel = pBits;

        for( int X = 0; X < nWidth; X++ )
        {
          *pPixel++ = nColor;
        }

        pBits += nStride;
      }
    }

    /// <summary>
    /// Runs a vertical 1D kernel of length filter.Height over the alpha byte only and writes the
    /// result into dstBitmap's alpha byte at the window's center row. Both bitmaps must be locked
    /// and share this bitmap's stride, because the destination is addressed with it too.
    /// </summary>
    public unsafe void ApplyVertConvolutionAlpha( ConvMatrix filter, BitmapFunctions dstBitmap, ref Rectangle rectBounds )
    {
      int nSrcStride = m_BitmapData.Stride;

      byte* p_DstBitmapData = (byte*) dstBitmap.m_BitmapData.Scan0.ToPointer();
      byte* p_SrcBitmapData = (byte*) m_BitmapData.Scan0.ToPointer();

      int nMatrixWidth = filter.Height;

      int nBoundsWidth = rectBounds.Width;
      // Only windows that fit fully inside the bounds are computed. For example, a height of 10
      // with a kernel of 3 gives 7 output rows, written at Top+1 to Top+7; the border rows keep
      // their old values.
      int nBoundsHeight = rectBounds.Height - nMatrixWidth;

      // The + 3 picks the alpha byte of each pixel.
      p_SrcBitmapData += rectBounds.Top * nSrcStride + rectBounds.Left * 4 + 3;
      p_DstBitmapData += ( rectBounds.Top + nMatrixWidth / 2 ) * nSrcStride + rectBounds.Left * 4 + 3;

      byte* p_Src, p_Dst, p_Temp;
      float A;
      int X, Y, K;

      fixed( float* ptr = &filter.Data[0] )
      {
        for( Y = 0; Y < nBoundsHeight; Y++ )
        {
          p_Dst = p_DstBitmapData;
          p_Src = p_SrcBitmapData;

          for( X = 0; X < nBoundsWidth; X++ )
          {
            p_Temp = p_Src;
            A = 0.0F;

            for( K = 0; K < nMatrixWidth; K++ )
            {
              A += *p_Temp * ptr[K];
              p_Temp += nSrcStride;
            }

            // The sum is clamped to 0 to 255 and then truncated. For example, kernel [0.25, 0.5,
            // 0.25] over alphas 0, 100 and 200 gives 0 + 50 + 50 = 100.
            if( A < 0.0F )
              A = 0.0F;
            else
              if( A > 255.0F )
                A = 255.0F;

            *p_Dst = (byte) A;

            p_Dst += 4;
            p_Src += 4;
          }

          p_DstBitmapData += nSrcStride;
          p_SrcBitmapData += nSrcStride;
        }
      }
    }

    /// <summary>
    /// Horizontal form of ApplyVertConvolutionAlpha: the kernel of length filter.Width steps 4
    /// bytes along the row, and the result goes to the window's center column. The destination
    /// again uses this bitmap's stride.
    /// </summary>
    public unsafe void ApplyHorzConvolutionAlpha( ConvMatrix filter, BitmapFunctions dstBitmap, ref Rectangle rectBounds )
    {
      int nSrcStride = m_BitmapData.Stride;

      byte* p_DstBitmapData = (byte*) dstBitmap.m_BitmapData.Scan0.ToPointer();
      byte* p_SrcBitmapData = (byte*) m_BitmapData.Scan0.ToPointer();

      int nMatrixWidth = filter.Width;
      int nOffset = filter.Offset;

      int nBoundsWidth = rectBounds.Width - nMatrixWidth;
      int nBoundsHeight = rectBounds.Height;

      p_SrcBitmapData += rectBounds.Top * nSrcStride + rectBounds.Left * 4 + 3;
      // The output column is shifted by half the kernel width, so a kernel of 5 at Left 0 writes
      // its first result at column 2.
      p_DstBitmapData += rectBounds.Top * nSrcStride + ( rectBounds.Left + nMatrixWidth / 2 ) * 4 + 3;

      byte* p_Src, p_Dst, p_Temp;
      float A;
      int X, Y, K;

      fixed( float* ptr = &filter.Data[0] )
      {
        for( Y = 0; Y < nBoundsHeight; Y++ )
        {
          p_Dst = p_DstBitmapData;
          p_Src = p_SrcBitmapData;

          for( X = 0; X < nBoundsWidth; X++ )
          {
            p_Temp = p_Src;
            A = 0.0F;

            for( K = 0; K < nMatrixWidth; K++ )
            {
              A += *p_Temp * ptr[K];
              p_Temp += 4;
            }

            if( A < 0.0F )
              A = 0.0F;
            else
              if( A > 255.0F )
                A = 255.0F;

            *p_Dst = (byte) A;

            p_Dst += 4;
            p_Src += 4;
          }

          p_DstBitmapData += nSrcStride;
          p_SrcBitmapData += nSrcStride;
        }
      }
    }

    /// <summary>
    /// Four-channel vertical convolution. For each pixel it convolves the B, G, R and A bytes in
    /// turn, with the same kernel, clamping and center-row placement as the alpha version. Both
    /// bitmaps must be locked with equal strides.
    /// </summary>
    public unsafe void ApplyVertConvolution( ConvMatrix filter, BitmapFunctions dstBitmap, ref Rectangle rectBounds )
    {
      int nSrcStride = m_BitmapData.Stride;

      byte* p_DstBitmapData = (byte*) dstBitmap.m_BitmapData.Scan0.ToPointer();
      byte* p_SrcBitmapData = (byte*) m_BitmapData.Scan0.ToPointer();

      int nMatrixWidth = filter.Height;

      int nBoundsWidth = rectBounds.Width;
      int nBoundsHeight = rectBounds.Height - nMatrixWidth;

      p_SrcBitmapData += rectBounds.Top * nSrcStride + rectBounds.Left * 4;
      p_DstBitmapData += ( rectBounds.Top + nMatrixWidth / 2 ) * nSrcStride + rectBounds.Left * 4;

      byte* p_Src, p_Dst, p_Temp;
      float A;
      int X, Y, K;

      fixed( float* ptr = &filter.Data[0] )
      {
        for( Y = 0; Y < nBoundsHeight; Y++ )
        {
          p_Dst = p_DstBitmapData;
          p_Src = p_SrcBitmapData;

          for( X = 0; X < nBoundsWidth; X++ )
          {
            p_Temp = p_Src;
            A = 0.0F;

            for( K = 0; K < nMatrixWidth; K++ )
            {
              A += *p_Temp * ptr[K];
              p_Temp += nSrcStride;
            }

            if( A < 0.0F )
              A = 0.0F;
            else
              if( A > 255.0F )
                A = 255.0F;

            *p_Dst++ = (byte) A;

            // After each channel the source moves one byte, so four steps cover one whole pixel,
            // and p_Dst's post-increments keep the two pointers in step.
            p_Src++;

            p_Temp = p_Src;
            A = 0.0F;

            for( K = 0; K < nMatrixWidth; K++ )
            {
              A += *p_Temp * ptr[K];
              p_Temp += nSrcStride;
            }

            if( A < 0.0F )
              A = 0.0F;
            else
              if( A > 255.0F )
                A = 255.0F;

            *p_Dst++ = (byte) A;

            p_Src++;

            p_Temp = p_Src;
            A = 0.0F;

            for( K = 0; K < nMatrixWidth; K++ )
            {
              A += *p_Temp * ptr[K];
              p_Temp += nSrcStride;
            }

            if( A < 0.0F )
              A = 0.0F;
            else
              if( A > 255.0F )
                A = 255.0F;

            *p_Dst++ = (byte) A;

            p_Src++;

            p_Temp = p_Src;
            A = 0.0F;

            for( K = 0; K < nMatrixWidth; K++ )
            {
              A += *p_Temp * ptr[K];
              p_Temp += nSrcStride;
            }

            if( A < 0.0F )
              A = 0.0F;
            else
              if( A > 255.0F )
                A = 255.0F;

            *p_Dst++ = (byte) A;

            p_Src++;
          }

          p_DstBitmapData += nSrcStride;
          p_SrcBitmapData += nSrcStride;
        }
      }
    }

    /// <summary>
    /// Four-channel horizontal convolution. It repeats the same kernel over each of the four bytes
    /// of a pixel, reading neighbours 4 bytes apart, and writes to the center column of the window.
    /// </summary>
    public unsafe void ApplyHorzConvolution( ConvMatrix filter, BitmapFunctions dstBitmap, ref Rectangle rectBounds )
    {
      int nSrcStride = m_BitmapData.Stride;

      byte* p_DstBitmapData = (byte*) dstBitmap.m_BitmapData.Scan0.ToPointer();
      byte* p_SrcBitmapData = (byte*) m_BitmapData.Scan0.ToPointer();

      int nMatrixWidth = filter.Width;
      int nOffset = filter.Offset;

      int nBoundsWidth = rectBounds.Width - nMatrixWidth;
      int nBoundsHeight = rectBounds.Height;

      p_SrcBitmapData += rectBounds.Top * nSrcStride + rectBounds.Left * 4;
      p_DstBitmapData += rectBounds.Top * nSrcStride + ( rectBounds.Left + nMatrixWidth / 2 ) * 4;

      byte* p_Src, p_Dst, p_Temp;
      float A;
      int X, Y, K;

      fixed( float* ptr = &filter.Data[0] )
      {
        for( Y = 0; Y < nBoundsHeight; Y++ )
        {
          p_Dst = p_DstBitmapData;
          p_Src = p_SrcBitmapData;

          for( X = 0; X < nBoundsWidth; X++ )
          {
            p_Temp = p_Src;
            A = 0.0F;

            for( K = 0; K < nMatrixWidth; K++ )
            {
              A += *p_Temp * ptr[K];
              p_Temp += 4;
            }

            if( A < 0.0F )
              A = 0.0F;
            else
              if( A > 255.0F )
                A = 255.0F;

            *p_Dst++ = (byte) A;

            p_Src++;

            p_Temp = p_Src;
            A = 0.0F;

            for( K = 0; K < nMatrixWidth; K++ )
            {
              A += *p_Temp * ptr[K];
              p_Temp += 4;
            }

            if( A < 0.0F )
              A = 0.0F;
            else
              if( A > 255.0F )
                A = 255.0F;

            *p_Dst++ = (byte) A;

            p_Src++;

            p_Temp = p_Src;
            A = 0.0F;

            for( K = 0; K < nMatrixWidth; K++ )
            {
              A += *p_Temp * ptr[K];
              p_Temp += 4;
            }

            if( A < 0.0F )
              A = 0.0F;
            else
              if( A > 255.0F )
                A = 255.0F;

            *p_Dst++ = (byte) A;

            p_Src++;

            p_Temp = p_Src;
            A = 0.0F;

            for( K = 0; K < nMatrixWidth; K++ )
            {
              A += *p_Temp * ptr[K];
              p_Temp += 4;
            }

            if( A < 0.0F )
              A = 0.0F;
            else
              if( A > 255.0F )
                A = 255.0F;

            *p_Dst++ = (byte) A;

            p_Src++;
          }

          p_DstBitmapData += nSrcStride;
          p_SrcBitmapData += nSrcStride;
        }
      }
    }

    /// <summary>
    /// Full 2D convolution of the alpha byte. The kernel is filter.Width by filter.Height, stored
    /// row by row in filter.Data. filter.Offset is added after the sum, and the result is clamped
    /// and written at the window's center pixel in dstBitmap.
    /// </summary>
    public unsafe void ApplyConvolutionAlpha( ConvMatrix filter, BitmapFunctions dstBitmap, ref Rectangle rectBounds )
    {
      int nSrcStride = m_BitmapData.Stride;

      byte* p_DstBitmapData = (byte*) dstBitmap.m_BitmapData.Scan0.ToPointer();
      byte* p_SrcBitmapData = (byte*) m_BitmapData.Scan0.ToPointer();

      int nMatrixWidth = filter.Width;
      int nMatrixHeight = filter.Height;

      int nBoundsWidth = rectBounds.Width - nMatrixWidth;
      int nBoundsHeight = rectBounds.Height - nMatrixHeight;

      int K = 0;
      int X, Y;
      float nOffset = filter.Offset;

      p_SrcBitmapData += rectBounds.Top * nSrcStride + rectBounds.Left * 4 + 3;
      // The destination starts half the kernel down and half the kernel across. For example, a 3x3
      // kernel writes the window starting at (Left, Top) to (Left+1, Top+1).
      p_DstBitmapData += ( rectBounds.Top + nMatrixHeight / 2 ) * nSrcStride + ( rectBounds.Left + nMatrixWidth / 2 ) * 4 + 3;

      byte* p_Src, p_Dst, p_Temp;
      float A;

      fixed( float* ptr = &filter.Data[0] )
      {
        for( Y = 0; Y < nBoundsHeight; Y++ )
        {
          p_Dst = p_DstBitmapData;
          p_Src = p_SrcBitmapData;

          for( X = 0; X < nBoundsWidth; X++ )
          {
            p_Temp = p_Src;
            A = 0.0F;

            for( int Y2 = 0; Y2 < nMatrixHeight; ++Y2 )
            {
              for( K = 0; K < nMatrixWidth; ++K )
              {
                // Casting through int* steps K whole pixels (4 bytes) along the row, and the byte
                // read stays on the alpha lane because p_Temp already points at offset 3.
                A += *(byte*) ( (int*) p_Temp + K ) * ptr[ Y2 * nMatrixWidth + K ];
              }

              p_Temp += nSrcStride;
            }

            A += nOffset;

            if( A < 0.0F )
              A = 0.0F;
            else
              if( A > 255.0F )
                A = 255.0F;

            *p_Dst = (byte) A;

            p_Dst += 4;
            p_Src += 4;
          }

          p_DstBitmapData += nSrcStride;
          p_SrcBitmapData += nSrcStride;
        }
      }
    }

    /// <summary>
    /// Four-channel version of ApplyConvolutionAlpha. The 2D kernel sum, offset, clamp and center
    /// placement are repeated for the B, G, R and A bytes of each pixel, moving source and
    /// destination one byte per channel.
    /// </summary>
    public unsafe void ApplyConvolution( ConvMatrix filter, BitmapFunctions dstBitmap, ref Rectangle rectBounds )
    {
      int nSrcStride = m_BitmapData.Stride;

      byte* p_DstBitmapData = (byte*) dstBitmap.m_BitmapData.Scan0.ToPointer();
      byte* p_SrcBitmapData = (byte*) m_BitmapData.Scan0.ToPointer();

      int nMatrixWidth = filter.Width;
      int nMatrixHeight = filter.Height;

      int nBoundsWidth = rectBounds.Width - nMatrixWidth;
      int nBoundsHeight = rectBounds.Height - nMatrixHeight;

      int K = 0;
      int X, Y;
      float nOffset = filter.Offset;

      p_SrcBitmapData += rectBounds.Top * nSrcStride + rectBounds.Left * 4;
      p_DstBitmapData += ( rectBounds.Top + nMatrixHeight / 2 ) * nSrcStride + ( rectBounds.Left + nMatrixWidth / 2 ) * 4;

      byte* p_Src, p_Dst, p_Temp;
      float A;

      fixed( float* ptr = &filter.Data[0] )
      {
        for( Y = 0; Y < nBoundsHeight; Y++ )
        {
          p_Dst = p_DstBitmapData;
          p_Src = p_SrcBitmapData;

          for( X = 0; X < nBoundsWidth; X++ )
          {
            p_Temp = p_Src;
            A = 0.0F;

            for( int Y2 = 0; Y2 < nMatrixHeight; ++Y2 )
            {
              for( K = 0; K < nMatrixWidth; ++K )
              {
                // Because p_Temp is moved one byte per channel before the int* step, each pass
                // reads the same channel byte from neighbouring pixels.
                A += *(byte*) ( (int*) p_Temp + K ) * ptr[ Y2 * nMatrixWidth + K ];
              }

              p_Temp += nSrcStride;
            }

            A += nOffset;

            if( A < 0.0F )
              A = 0.0F;
            else
              if( A > 255.0F )
                A = 255.0F;

            *p_Dst++ = (byte) A;

            p_Src++;
            p_Temp = p_Src;
            A = 0.0F;

            for( int Y2 = 0; Y2 < nMatrixHeight; ++Y2 )
            {
              for( K = 0; K < nMatrixWidth; ++K )
              {
                A += *(byte*) ( (int*) p_Temp + K ) * ptr[ Y2 * nMatrixWidth + K ];
              }

              p_Temp += nSrcStride;
            }

            A += nOffset;

            if( A < 0.0F )
              A = 0.0F;
            else
              if( A > 255.0F )
                A = 255.0F;

            *p_Dst++ = (byte) A;

            p_Src++;
            p_Temp = p_Src;
            A = 0.0F;

            for( int Y2 = 0; Y2 < nMatrixHeight; ++Y2 )
            {
              for( K = 0; K < nMatrixWidth; ++K )
              {
                A += *(byte*) ( (int*) p_Temp + K ) * ptr[ Y2 * nMatrixWidth + K ];
              }

              p_Temp += nSrcStride;
            }

            A += nOffset;

            if( A < 0.0F )
              A = 0.0F;
            else
              if( A > 255.0F )
                A = 255.0F;

            *p_Dst++ = (byte) A;

            p_Src++;
            p_Temp = p_Src;
            A = 0.0F;

            for( int Y2 = 0; Y2 < nMatrixHeight; ++Y2 )
            {
              for( K = 0; K < nMatrixWidth; ++K )
              {
                A += *(byte*) ( (int*) p_Temp + K ) * ptr[ Y2 * nMatrixWidth + K ];
              }

              p_Temp += nSrcStride;
            }

            A += nOffset;

            if( A < 0.0F )
              A = 0.0F;
            else
              if( A > 255.0F )
                A = 255.0F;

            *p_Dst++ = (byte) A;

            p_Src++;
          }

          p_DstBitmapData += nSrcStride;
          p_SrcBitmapData += nSrcStride;
        }
      }
    }

    /// <summary>
    /// Runs a horizontal kernel over this bitmap's alpha bytes and adds each clamped result onto a
    /// one-byte-per-pixel array at the window's center column. The array is addressed with
    /// rectBounds.Width as its row length and must be large enough for the rows and columns
    /// reached.
    /// </summary>
    public unsafe void ApplyHorzConvolutionToAlphaChannel( ConvMatrix filter, byte[] arrAlphaBitmapData, ref Rectangle rectBounds )
    {
      int nSrcStride = m_BitmapData.Stride;
      int nDstStride = rectBounds.Width;

      fixed( byte* pPtrAlpha = &arrAlphaBitmapData[0] )
      {
        byte* p_SrcBitmapData = (byte*) m_BitmapData.Scan0.ToPointer();
        byte* p_DstBitmapData = pPtrAlpha;

        int nMatrixWidth = filter.Width;

        int nBoundsWidth = rectBounds.Width - nMatrixWidth;
        int nBoundsHeight = rectBounds.Height;

        p_SrcBitmapData += rectBounds.Top * nSrcStride + rectBounds.Left * 4 + 3;
        p_DstBitmapData += rectBounds.Top * nDstStride + rectBounds.Left + ( nMatrixWidth / 2 );

        byte* p_Src, p_Dst, p_Temp;
        float A;
        int X, Y, K;

        fixed( float* ptr = &filter.Data[0] )
        {
          for( Y = 0; Y < nBoundsHeight; Y++ )
          {
            p_Src = p_SrcBitmapData;
            p_Dst = p_DstBitmapData;

            for( X = 0; X < nBoundsWidth; X++ )
            {
              p_Temp = p_Src;
              A = 0.0F;

              for( K = 0; K < nMatrixWidth; K++ )
              {
                A += *p_Temp * ptr[K];
                p_Temp += 4;
              }

              if( A < 0.0F )
                A = 0.0F;
              else
                if( A > 255.0F )
                  A = 255.0F;

              *p_Dst = (byte) ( *p_Dst + (byte) A );
              p_Dst++;
              p_Src += 4;
            }

            p_SrcBitmapData += nSrcStride;
            p_DstBitmapData += nDstStride;
          }
        }
      }
    }

    /// <summary>
    /// Vertical counterpart that writes, rather than adds, each clamped kernel result into the
    /// one-byte-per-pixel array at the window's center row. Rows are again rectBounds.Width bytes
    /// long.
    /// </summary>
    public unsafe void ApplyVertConvolutionToAlphaChannel( ConvMatrix filter, byte[] arrAlphaBitmapData, ref Rectangle rectBounds )
    {
      int nSrcStride = m_BitmapData.Stride;
      int nDstStride = rectBounds.Width;

      fixed( byte* pPtrAlpha = &arrAlphaBitmapData[0] )
      {
        byte* p_SrcBitmapData = (byte*) m_BitmapData.Scan0.ToPointer();
        byte* p_DstBitmapData = pPtrAlpha;

        int nMatrixWidth = filter.Height;
        int nOffset = filter.Offset;

        int nBoundsWidth = rectBounds.Width;
        int nBoundsHeight = rectBounds.Height - nMatrixWidth;

        p_SrcBitmapData += rectBounds.Top * nSrcStride + rectBounds.Left * 4 + 3;
        p_DstBitmapData += ( rectBounds.Top + nMatrixWidth / 2 ) * nDstStride + rectBounds.Left;

        byte* p_Src, p_Dst, p_Temp;
        float A;
        int X, Y, K;

        fixed( float* ptr = &filter.Data[0] )
        {
          for( Y = 0; Y < nBoundsHeight; Y++ )
          {
            p_Src = p_SrcBitmapData;
            p_Dst = p_DstBitmapData;

            for( X = 0; X < nBoundsWidth; X++ )
            {
              p_Temp = p_Src;
              A = 0.0F;

              for( K = 0; K < nMatrixWidth; K++ )
              {
                A += *p_Temp * ptr[K];
                p_Temp += nSrcStride;
              }

              if( A < 0.0F )
                A = 0.0F;
              else
                if( A > 255.0F )
                  A = 255.0F;

              *p_Dst = (byte) A;

              p_Dst++;
              p_Src += 4;
            }

            p_SrcBitmapData += nSrcStride;
            p_DstBitmapData += nDstStride;
          }
        }
      }
    }

    /// <summary>
    /// Sets every pixel in rectBounds to the color's RGB and gives it alpha color.A * (255 - old
    /// alpha) / 255. For example, with color.A 200, old alpha 255 gives 0, old alpha 0 gives 200
    /// and old alpha 128 gives 99. The bitmap must be locked as 32bpp.
    /// </summary>
    public unsafe void ReplaceColorInverted( Color color, Rectangle rectBounds )
    {
      int* pBits = (int*) m_BitmapData.Scan0.ToPointer();
      int* pPixel;

      int nStride = m_BitmapData.Stride / 4;		// 4 is because we have 4 bytes per pixel

      int nWidth = rectBounds.Width;
      int nHeight = rectBounds.Height;

      int nResult;

      int nAlpha = color.A;
      pBits += rectBounds.Top * nStride + rectBounds.Left;
      int nColor = ( color.R << 16 ) | ( color.G << 8 ) | color.B;

      for( int nY = 0; nY < nHeight; nY++ )
      {
        pPixel = pBits;

        for( int nX = 0; nX < nWidth; nX++ )
        {
                        // The right shift of an int copies the sign bit, so masking with 0xFF is
                        // needed to get the old alpha as 0 to 255.
                        nResult = ( *pPixel >> 24 ) & 0x000000FF;
                        nResult = ( nAlpha * ( 255 - nResult ) / 255 ) << 24;
          *pPixel++ = nResult | nColor;
        }

        pBits += nStride;
      }
    }

    /// <summary>
    /// Multiplies this bitmap's alpha by the parameter bitmap's alpha over rectBounds, rounding to
    /// nearest, and leaves the color bytes alone. For example, 128 and 128 give 64. Both bitmaps
    /// must be locked and have this bitmap's stride.
    /// </summary>
    public unsafe void Mask( BitmapFunctions dstBitmap, Rectangle rectBounds )
    {
      int nStride = m_BitmapData.Stride / 4;

      uint* pSrcBits = (uint*) dstBitmap.m_BitmapData.Scan0.ToPointer();
      uint* pDstBits = (uint*) m_BitmapData.Scan0.ToPointer();
      int nWidth = rectBounds.Width;
      int nHeight = rectBounds.Height;
      uint nSrcAlpha, nDstAlpha;

      pDstBits += rectBounds.Top * ( nStride ) + rectBounds.Left;
      pSrcBits += rectBounds.Top * ( nStride ) + rectBounds.Left;

      for( int nY = 0; nY < nHeight; nY++ )
      {
        uint* pSrc = pSrcBits;
        uint* pDst = pDstBits;

        for( int nX = 0; nX < nWidth; nX++ )
        {
          nSrcAlpha = ( *pSrc & 0xFF000000 ) >> 24;
          nDstAlpha = ( *pDst & 0xFF000000 ) >> 24;

          *pDst = ( *pDst & 0x00FFFFFF ) | ( (uint) ( ( (float) ( nDstAlpha * nSrcAlpha ) ) / 255.0F + 0.5F ) << 24 );

          pSrc++;
          pDst++;
        }

        pSrcBits += nStride;
        pDstBits += nStride;
      }
    }

    /// <summary>
    /// Blends the parameter bitmap into this one over rectBounds. Each color byte becomes the
    /// alpha-weighted average of both, and alpha becomes the larger of the two. For example, B 100
    /// at alpha 50 with B 200 at alpha 150 gives (5000 + 30000) / 200 = 175 with alpha 150. Both
    /// bitmaps must be locked and share this stride.
    /// </summary>
    public unsafe void MergeSubstract( BitmapFunctions dstBitmap, ref Rectangle rectBounds )
    {
      int nSrcStride = m_BitmapData.Stride;

      byte* p_DstBitmapData = (byte*) m_BitmapData.Scan0.ToPointer();
      byte* p_SrcBitmapData = (byte*) dstBitmap.m_BitmapData.Scan0.ToPointer();

      int nBoundsWidth = rectBounds.Width;
      int nBoundsHeight = rectBounds.Height;

      p_SrcBitmapData += rectBounds.Top * nSrcStride + rectBounds.Left * 4;
      p_DstBitmapData += rectBounds.Top * nSrcStride + rectBounds.Left * 4;


      byte* p_Src, p_Dst;
      int nSrcAlpha, nDstAlpha, nColorR, nAlphaTotal;

      for( int Y = 0; Y < nBoundsHeight; Y++ )
      {
        p_Src = p_SrcBitmapData;
        p_Dst = p_DstBitmapData;

        for( int X = 0; X < nBoundsWidth; X++ )
        {
          nSrcAlpha = *( p_Src + 3 );
          nDstAlpha = *( p_Dst + 3 );

          // We take a shortcut since we normally expect from one color to another. 
          // We expect that we won't have more than 2 merged color.
          if( nDstAlpha == 0 && nSrcAlpha == 0 )
          {
            *p_Dst = 0;
            p_Dst += 4;
            p_Src += 4;
          }
          else
          {
            // The sum cannot be zero here, because the branch above handles both alphas being
            // zero; that avoids dividing by zero.
            nAlphaTotal = nDstAlpha + nSrcAlpha;

            // Blue
            nColorR = ( *p_Dst * nDstAlpha + *p_Src * nSrcAlpha ) / nAlphaTotal;

            if( nColorR > 255 )
              *p_Dst = (byte) 255;
            else
              *p_Dst = (byte) nColorR;

            p_Dst++;
            p_Src++;
            //Green
            nColorR = ( *p_Dst * nDstAlpha + *p_Src * nSrcAlpha ) / nAlphaTotal;

            if( nColorR > 255 )
              *p_Dst = (byte) 255;
            else
              *p_Dst = (byte) nColorR;

            p_Dst++;
            p_Src++;
            // Red
            nColorR = ( *p_Dst * nDstAlpha + *p_Src * nSrcAlpha ) / nAlphaTotal;

            if( nColorR > 255 )
              *p_Dst = (byte) 255;
            else
              *p_Dst = (byte) nColorR;

            p_Dst++;
            p_Src++;

            // The stored alpha is the larger of the two inputs.
            if( nSrcAlpha > nDstAlpha )
              *p_Dst = (byte) nSrcAlpha;
            else
              *p_Dst = (byte) nDstAlpha;

            p_Dst++;
            p_Src++;
          }
        }

        p_DstBitmapData += nSrcStride;
        p_SrcBitmapData += nSrcStride;
      }
    }

    /// <summary>
    /// Builds a packed array of width * height * 4 bytes. Each pixel is written as the given R, G
    /// and B followed by one byte taken from the bitmap as the fourth byte; for example, a 3x2
    /// bitmap gives 24 bytes. The bitmap is locked as 24bpp here and unlocked before returning.
    /// </summary>
    public unsafe byte[] GetAlphaTextureData( Color rgbColor )
    {
      byte[] destinationImage;
      int nDestinationImageSize;

      byte nR = rgbColor.R;
      byte nG = rgbColor.G;
      byte nB = rgbColor.B;

      // Locking as 24bppRgb also sets bytes per pixel to 3 and the scanline to width * 3, and
      // those values stay cached for the pixel accessors afterwards.
      LockBits( PixelFormat.Format24bppRgb );

      int nStride = m_BitmapData.Stride;

      int nWidth = m_Bitmap.Width;
      int nHeight = m_Bitmap.Height;

      /* The destination image has 8 bits for Red, 8 bits for Green, 8 bits for Blue and 8 bits for Alpha. 
      * That is a total of 4 bytes per pixel. */
      int nSourceLineWidth = nWidth * 4;

      byte* p_SourceImage = (byte*) m_BitmapData.Scan0.ToPointer();

      nDestinationImageSize = nSourceLineWidth * nHeight;

      destinationImage = new byte[nDestinationImageSize];

      byte* p_SourceLinePos, p_ImageLinePos, p_ImageLine;

      /* The src and destination images do not have the same size, because the destination image has R G B ALPHA in btyes
       * The width multiplication by '4' is because of the Red , Green , Blue , Alpha . its 4 channels */

      fixed( byte* pPtrImage = &destinationImage[0] )
      {
        p_ImageLine = pPtrImage;
        byte nAlpha;

        for( int Y = 0; Y < nHeight; Y++ )
        {
          p_SourceLinePos = p_SourceImage;

          p_ImageLinePos = p_ImageLine;

          for( int X = 0; X < nWidth; X++ )
          {
            // In 24bpp memory each pixel is 3 bytes, and the byte at offset 2 of each one is used
            // as the output alpha.
            nAlpha = *( p_SourceLinePos + 2 );

            *p_ImageLinePos++ = nR;
            *p_ImageLinePos++ = nG;
            *p_ImageLinePos++ = nB;
            *p_ImageLinePos++ = nAlpha;

            p_SourceLinePos += 3;
          }

          // The source advances by its padded Stride, while the output advances by exactly width *
          // 4, because the array has no row padding.
          p_SourceImage += nStride;
          p_ImageLine += nSourceLineWidth;
        }

        UnlockBits();
        return destinationImage;
      }
    }

    /// <summary>
    /// Replaces the first three bytes of each pixel with their integer average and leaves alpha
    /// unchanged. For example, 10, 20 and 40 give 23. It locks as 32bppArgb and unlocks by itself.
    /// </summary>
    public unsafe void ConvertToGrayScale()
    {
      LockBits( PixelFormat.Format32bppArgb );

      byte* p_SrcBitmapData = (byte*) m_BitmapData.Scan0.ToPointer();
      byte* p_Src;
      int nStride = m_BitmapData.Stride;

      int nWidth = m_Bitmap.Width;
      int nHeight = m_Bitmap.Height;

      byte Average;

      for( int Y = 0; Y < nHeight; Y++ )
      {
        p_Src = p_SrcBitmapData;

        for( int X = 0; X < nWidth; X++ )
        {
          Average = (byte) ( ( *p_Src + *( p_Src + 1 ) + *( p_Src + 2 ) ) / 3 );

          *p_Src = Average;
          *( p_Src + 1 ) = Average;
          *( p_Src + 2 ) = Average;

          p_Src += 4;
        }

        p_SrcBitmapData += nStride;
      }

      UnlockBits();
    }

    /// <summary>
    /// Copies the alpha byte of each pixel in rectBounds into the one-byte-per-pixel array, using
    /// rectBounds.Width as the array's row length. The bitmap must already be locked as 32bpp.
    /// </summary>
    public unsafe void CopyBitmapDataToAlphaChannel( byte[] arrAlphaBitmapData, ref Rectangle rectBounds )
    {
      int nSrcStride = m_BitmapData.Stride;
      int nDstStride = rectBounds.Width;

      fixed( byte* pPtrAlpha = &arrAlphaBitmapData[0] )
      {
        byte* p_SrcBitmapData = (byte*) m_BitmapData.Scan0.ToPointer();
        byte* p_DstBitmapData = pPtrAlpha;

        int nBoundsWidth = rectBounds.Width;
        int nBoundsHeight = rectBounds.Height;

        p_SrcBitmapData += rectBounds.Top * nSrcStride + rectBounds.Left * 4 + 3;
        p_DstBitmapData += rectBounds.Top * nDstStride + rectBounds.Left;

        byte* p_Src, p_Dst;
        int X, Y;

        for( Y = 0; Y < nBoundsHeight; Y++ )
        {
          p_Src = p_SrcBitmapData;
          p_Dst = p_DstBitmapData;

          for( X = 0; X < nBoundsWidth; X++ )
          {
            *p_Dst = *p_Src;
            p_Dst++;
            p_Src += 4;
          }

          p_SrcBitmapData += nSrcStride;
          p_DstBitmapData += nDstStride;
        }
      }
    }

    /// <summary>
    /// Zeroes array entries wherever the bitmap's alpha at the same pixel is 0, and leaves all
    /// other entries as they are. The array uses the same layout as the other alpha-array helpers.
    /// </summary>
    public unsafe void ClipAlphaFromAlphaChannel( byte[] arrAlphaBitmapData, ref Rectangle rectBounds )
    {
      int nSrcStride = m_BitmapData.Stride;
      int nDstStride = rectBounds.Width;

      fixed( byte* pPtrAlpha = &arrAlphaBitmapData[0] )
      {
        byte* p_SrcBitmapData = (byte*) m_BitmapData.Scan0.ToPointer();
        byte* p_DstBitmapData = pPtrAlpha;

        int nBoundsWidth = rectBounds.Width;
        int nBoundsHeight = rectBounds.Height;

        p_SrcBitmapData += rectBounds.Top * nSrcStride + rectBounds.Left * 4 + 3;
        p_DstBitmapData += rectBounds.Top * nDstStride + rectBounds.Left;

        byte* p_Src, p_Dst;
        int X, Y;

        for( Y = 0; Y < nBoundsHeight; Y++ )
        {
          p_Src = p_SrcBitmapData;
          p_Dst = p_DstBitmapData;

          for( X = 0; X < nBoundsWidth; X++ )
          {
            if( *p_Src == 0 )
              *p_Dst = 0;

            p_Dst++;
            p_Src += 4;
          }

          p_SrcBitmapData += nSrcStride;
          p_DstBitmapData += nDstStride;
        }
      }
    }

		#endregion

		#region Protected Methods

    /// <summary>
    /// Maps a channel to a byte index inside a 4-byte pixel, for use by ScaleImageColorChannel. An
    /// unlisted value falls back to 0.
    /// </summary>
    protected int GetColorChannelOffset( ColorChannel colorChannel )
    {
      switch( colorChannel )
      {
        case ColorChannel.Red:
          return 0;
        case ColorChannel.Green:
          return 1;
        case ColorChannel.Blue:
          return 2;
        case ColorChannel.Alpha:
          return 3;
        default:
          return 0;
      }
    }

    /// <summary>
    /// Treats ColorChannel as bit flags and ORs together the 0xAARRGGBB lane of each one that is
    /// set. For example, Red with Alpha gives 0xFFFF0000. With no flags set the mask is 0, which
    /// clears every pixel in GetColorChannelForImage.
    /// </summary>
    protected uint GetMaskFromChannel( ColorChannel colorChannel )
    {
      uint mask = 0;

      if( ( colorChannel & ColorChannel.Alpha ) != 0 )
        mask |= 0xFF000000;

      if( ( colorChannel & ColorChannel.Blue ) != 0 )
        mask |= 0x000000FF;

      if( ( colorChannel & ColorChannel.Green ) != 0 )
        mask |= 0x0000FF00;

      if( ( colorChannel & ColorChannel.Red ) != 0 )
        mask |= 0x00FF0000;

      return mask;
    }

		#endregion

		#region Protected Members

    /// <summary>
    /// Position of the bitmap in the shared coordinate space used by Rectangle and CopyBitmapData.
    /// </summary>
    protected Point m_ptOffset = new Point( 0, 0 );
    /// <summary>
    /// Set by LockBits and used only for the address math in SetPixel, GetPixel and their variants.
    /// </summary>
    protected int m_nBytesPerPixel = 0;
    protected int m_nBytesPerScanline = 0;
    /// <summary>
    /// Scan0 of the most recent lock. UnlockBits does not reset it, so it is only meaningful while
    /// the lock is held.
    /// </summary>
    protected IntPtr m_pFirstScanLine = new IntPtr( 0 );
    [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
    public BitmapData m_BitmapData = null;
    protected Bitmap m_Bitmap = null;

		#endregion
  }
}
