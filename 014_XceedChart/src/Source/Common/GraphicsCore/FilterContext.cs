/*
 * Carries a source and destination 32bpp ARGB bitmap between filter passes, along with the
 * rectangle holding the image and the rectangle the filters work on. Adapt sizes and clears both
 * bitmaps, filters write Src into Dst and call Swap, and LockBits and UnlockBits must bracket
 * pixel access on both.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Xceed.Chart.GraphicsCore
{
  [System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
  public class FilterContext : IDisposable
  {
    #region Public Members

    public BitmapFunctions SrcBitmap;
    public BitmapFunctions DstBitmap;
    public Rectangle OutputRect;
    public Rectangle OperationalRect;

    #endregion

    #region Constructors

    public FilterContext()
    {
    }
    #endregion

    #region Destructors

    #region IDispose

    public void Dispose()
    {
      // Assumes both bitmaps exist, which holds once Adapt has run.
      SrcBitmap.Dispose();
      DstBitmap.Dispose();
    }

    #endregion

    #endregion

    #region Public Methods

    public void LockBits()
    {
      SrcBitmap.LockBits( PixelFormat.Format32bppArgb );
      DstBitmap.LockBits( PixelFormat.Format32bppArgb );
    }

    public void UnlockBits()
    {
      SrcBitmap.UnlockBits();
      DstBitmap.UnlockBits();
    }

    /// <summary>
    /// Makes both bitmaps size + extra, cleared, with the image area (OutputRect) centred in them
    /// and the filters working on the whole of them (OperationalRect).
    /// </summary>
    public void Adapt( Size size, Size extra )
    {
      // With size 100 by 50 and extra 22 by 22, both bitmaps become 122 by 72.
      Size bitmapSize = new Size( size.Width + extra.Width, size.Height + extra.Height );

      SrcBitmap = AdaptBitmap( SrcBitmap, bitmapSize );
      DstBitmap = AdaptBitmap( DstBitmap, bitmapSize );

      // Half the extra on each side places the image at (11, 11) in the example above; odd extras
      // leave the spare pixel on the right or bottom.
      OutputRect = new Rectangle( extra.Width / 2, extra.Height / 2, size.Width, size.Height );
      OperationalRect = new Rectangle( 0, 0, bitmapSize.Width, bitmapSize.Height );
    }

    public void Swap()
    {
      BitmapFunctions bitmap;
      bitmap = SrcBitmap;
      SrcBitmap = DstBitmap;
      DstBitmap = bitmap;
    }

    #endregion

    #region Implementation

    private static BitmapFunctions AdaptBitmap( BitmapFunctions bitmap, Size size )
    {
      // A missing wrapper or bitmap is replaced; a bitmap of the wrong size is unlocked first and
      // then resized in place.
      if( bitmap == null || bitmap.Bitmap == null )
        bitmap = new BitmapFunctions( size, PixelFormat.Format32bppArgb );
      else if( bitmap.Width != size.Width || bitmap.Height != size.Height )
      {
        bitmap.UnlockBits();
        bitmap.ResizeNoCopy( size );
      }

      // Clearing to fully transparent black runs in every case, so padding and any reused bitmap
      // start empty before filtering.
      using( Graphics graphics = Graphics.FromImage( bitmap.Bitmap ) )
        graphics.Clear( Color.FromArgb( 0, 0, 0, 0 ) );

      return bitmap;
    }

    #endregion
  }
}
