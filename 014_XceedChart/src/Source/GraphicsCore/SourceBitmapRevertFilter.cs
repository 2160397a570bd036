/*
 * Saves and restores the filter context's source bitmap on alternating calls: even calls store a
 * clone, odd calls dispose the current bitmap and put the stored clone back, so the filter must be
 * applied in matched pairs on one instance.
 */
namespace Xceed.Chart.GraphicsCore
{
  using System.ComponentModel;
  using System.Drawing.Imaging;

  [EditorBrowsable( EditorBrowsableState.Never )]
  public class SourceBitmapRevertFilter : Filter
  {
    public SourceBitmapRevertFilter()
      : base()
    {
      this.m_nCounter = 0;
    }

    [EditorBrowsable( EditorBrowsableState.Never )]
    public override void ApplyFilter( FilterContext fc )
    {
      // Either way the bits are released first and taken again as 32bpp ARGB, so later filters
      // find the bitmap locked.
      if( this.m_nCounter % 2 == 0 )
      {
        fc.SrcBitmap.UnlockBits();
        this.m_StoredSrcBitmap = (BitmapFunctions)fc.SrcBitmap.Clone();
        fc.SrcBitmap.LockBits( PixelFormat.Format32bppArgb );
      }
      else
      {
        fc.SrcBitmap.UnlockBits();
        fc.SrcBitmap.Dispose();
        // The restored bitmap stays referenced here until the next even call replaces it with a
        // new clone.
        fc.SrcBitmap = this.m_StoredSrcBitmap;
        fc.SrcBitmap.LockBits( PixelFormat.Format32bppArgb );
      }

      this.m_nCounter++;
    }

    protected int m_nCounter;
    protected BitmapFunctions m_StoredSrcBitmap;
  }
}
