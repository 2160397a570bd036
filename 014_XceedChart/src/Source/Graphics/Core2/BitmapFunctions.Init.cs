using System;
using System.Drawing;

namespace Xceed.Chart.GraphicsCore
{
  public partial class BitmapFunctions
  {
    /// <summary>
    /// Resets the members: no bitmap, no locked bits, no offset.
    /// </summary>
    protected void Init()
    {
      m_Bitmap = null;
      m_BitmapData = null;
      m_ptOffset = new Point( 0, 0 );
      m_nBytesPerPixel = 0;
      m_nBytesPerScanline = 0;
      m_pFirstScanLine = IntPtr.Zero;
    }
  }
}
