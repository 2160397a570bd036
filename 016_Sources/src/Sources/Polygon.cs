/*
 * Draws a closed polygon through m_arrPoints, an array each method reads directly. The constructor
 * leaves it null, so callers must assign it before rendering.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Xceed.Chart.Geometry;
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Graphics2D.Shapes
{
  [System.ComponentModel.EditorBrowsableAttribute( System.ComponentModel.EditorBrowsableState.Never )]
  public class Polygon : ShapeBase
  {
    public PointF[] m_arrPoints;
    
    public Polygon( GraphicsDeviceGDI device )
      : base( device )
    {
      m_arrPoints = null;
    }

    internal override void AddImageMapShape( ImageMap imageMap )
    {
      // The image map gets a copy, so later changes to m_arrPoints do not change a shape already
      // registered.
      imageMap.AddShape( new Geometry.GPolygon( ( PointF[] )m_arrPoints.Clone() ) );
    }

    protected internal override void RenderFilling( ref PaintInfo pi )
    {
      System.Drawing.Graphics graph = m_pDevice.m_Graphics;
      graph.FillPolygon( pi.PaintBrush, m_arrPoints );
    }

    protected internal override void RenderFillingSVG( ref PaintInfo pi )
    {
      m_pDevice.m_GraphicsSVG.DrawPolygon( m_arrPoints );
    }

    protected internal override void RenderLines()
    {
      m_pDevice.m_Graphics.DrawPolygon( m_pDevice.m_ActivePen.PrimaryPen, m_arrPoints );
    }
    
    public override void GeneratePaths( PathArray arrPaths, System.Drawing.RectangleF rect )
    {
      arrPaths.Prepare( 1 );
      // The rect argument is ignored; the path always comes from m_arrPoints.
      arrPaths[ 0 ].AddPolygon( m_arrPoints );
    }
  }
}
