using System.Drawing;

namespace Xceed.Chart.Graphics2D
{
  public partial class ActivePen
  {
    // Construction: one pen a line level, all invalid until line properties are set.
    public ActivePen( GraphicsDeviceGDI device ) : base(device)
    {
      m_arrPen = new Pen[ GraphicsDeviceGDI.c_nPenCount ];
      m_arrPenValid = new bool[ GraphicsDeviceGDI.c_nPenCount ];
      m_arrLineDescription = new LineDescription[ GraphicsDeviceGDI.c_nPenCount ];

      // Each slot gets a black pen up front, so no slot of m_arrPen is null after construction.
      for( int i = 0; i < GraphicsDeviceGDI.c_nPenCount; i++ )
        m_arrPen[i] = new Pen( Color.Black );
    }
  }
}
