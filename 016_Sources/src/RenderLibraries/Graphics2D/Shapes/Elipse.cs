/*
 * Draws an ellipse that fills m_Rect through GDI or SVG and builds its outline path for a given
 * rectangle. It makes a bump map by computing one quadrant and copying it into the other three,
 * and it answers intersection queries with the ellipse helper.
 */
using System.Drawing;
using System.Windows.Forms;

using System.ComponentModel;
using System.Drawing.Drawing2D;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.Geometry;

namespace Xceed.Chart.Graphics2D.Shapes
{
  /// <summary>
  /// Ellipse CTBaseShape Class
  /// </summary>
  [EditorBrowsable( EditorBrowsableState.Never )]
  public class Ellipse : RotatableShape
  {
    public Ellipse( GraphicsDeviceGDI device ): base( device )
    { }

    protected internal override void RenderFilling( ref PaintInfo pi )
    {
      m_pDevice.m_Graphics.FillEllipse( pi.PaintBrush, m_Rect );
    }

    protected internal override void RenderLines()
    {
      m_pDevice.m_Graphics.DrawEllipse( m_pDevice.m_ActivePen.PrimaryPen,
          m_Rect );
    }

    protected internal override void RenderFillingSVG( ref PaintInfo pi )
    {
      m_pDevice.m_GraphicsSVG.DrawEllipse( m_Rect );
    }

    public override void GeneratePaths( PathArray arrPaths, RectangleF rect )
    {
    	arrPaths.Prepare(1);
    	arrPaths[0].AddEllipse(rect);
    }

    internal override BumpMap GetBumpMap( ref ShapeRenderInfo info )
    {
    	// Adding 0.5 before truncating rounds the sizes to the nearest pixel. cx2 and cy2 are 1
    	// for an odd dimension, so the computed quadrant also covers the centre column or row.
    	int w = (int) (info.w + 0.5f), h = (int) (info.h + 0.5f);
    	BumpMap bm = new BumpMap(w, h);
    	int cx1 = w / 2,
          cy1 = h / 2,
          cx2 = w % 2,
          cy2 = h % 2;
    	int r = (int)(m_fElevation + 0.5f);
    	if(cx1 > cy1)
      { if(r> cy1) r = cy1; }
    	else
      { if(r> cx1) r = cx1; }
    	// This is the bottom-right quadrant, starting at the centre. For w=11 and h=7: cx1=5 and
    	// cy1=3, so rc=(5,3,6,4) covers columns 5-10 and rows 3-6. The copies below place it at
    	// columns 0-5 of rows 3-6, then copy rows 4-6 to rows 0-2, then copy columns 0-5 of that
    	// top strip to columns 5-10.
    	Rectangle rc = new Rectangle(cx1, cy1, cx1+cx2, cy1+cy2);
    	bm.FillRectWithEllipticArc(m_fElevation, rc);
    	bm.CopyFlipXRect(rc, new Point(0, cy1), true);
    	rc = new Rectangle(0, h-cy1, cx1+cx2, cy1);
    	bm.CopyFlipYRect(rc, new Point (0, 0), true);
    	rc = new Rectangle(0, 0, cx1+cx2, cy1);
    	bm.CopyFlipXRect(rc, new Point(cx1, 0), true);
    	return bm;
    }

    public override PointF GetIntersectPoint( PointF pt, GraphicsPath path, GRectangle rect )
    {
      return EllipseIntersect( pt, path, rect );
    }
  }

}
