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

    public void Swap()
    {
      BitmapFunctions bitmap;
      bitmap = SrcBitmap;
      SrcBitmap = DstBitmap;
      DstBitmap = bitmap;
    }

    #endregion
  }
}
