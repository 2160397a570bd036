/*
 * Renders a rectangular image frame by handing the work to one ImageFrameDrawerBase, which is
 * created with the device. Each render entry point first calls InitDrawer. InitDrawer copies the
 * current rectangle, background rectangle, background flag and frame properties into the drawer
 * and rebuilds its components, so changes to these fields take effect on the next render. GDI
 * drawing switches the graphics to antialiasing and related modes for the duration and restores
 * them afterwards. SVG output goes through the drawer's SVG methods. Hit-test paths are a plain
 * rectangle.
 */
using Xceed.Chart.Geometry;
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Graphics2D.Shapes
{
  [System.ComponentModel.EditorBrowsableAttribute( System.ComponentModel.EditorBrowsableState.Never )]
  public class ImageFrameRectangle : ShapeBase
  {
    public bool m_bDrawFrameBackground;
    public System.Drawing.RectangleF m_BackgroundRect;
    public Xceed.Chart.GraphicsCore.ImageFrameBase m_ImageFrameProperties;

    /// <summary>
    /// This shape owns the drawer; it is created once in the constructor and reconfigured on every
    /// render call.
    /// </summary>
    public ImageFrameDrawerBase m_ImageFrameDrawer;

    public ImageFrameRectangle( GraphicsDeviceGDI device )
      : base( device )
    {
      m_ImageFrameDrawer = new ImageFrameDrawerBase();
      m_ImageFrameDrawer.m_Device = device;
    }

    protected internal override void RenderFillingSVG( ref PaintInfo pi )
    {
      InitDrawer();

      m_ImageFrameDrawer.DrawSVG();
    }

    protected internal override void RenderFilling( ref PaintInfo pi )
    {
      InitDrawer();

      // The current modes are saved so they can be restored after Draw; otherwise the shared
      // graphics and active brush would keep the frame's settings for shapes drawn later.
      System.Drawing.Drawing2D.SmoothingMode originalSM  = m_pDevice.m_Graphics.SmoothingMode;
      System.Drawing.Drawing2D.InterpolationMode originalI     = m_pDevice.m_Graphics.InterpolationMode;
      System.Drawing.Drawing2D.PixelOffsetMode originalPOM     = m_pDevice.m_Graphics.PixelOffsetMode;
      System.Drawing.Drawing2D.WrapMode originalWrap = m_pDevice.m_ActiveBrush.m_StretchWrapMode;

      m_pDevice.m_Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
      m_pDevice.m_Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
      m_pDevice.m_Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
      // While the frame is drawn, images are scaled with nearest-neighbour sampling at a
      // half-pixel offset, and brush images are tiled.
      m_pDevice.m_ActiveBrush.m_StretchWrapMode = System.Drawing.Drawing2D.WrapMode.Tile;

      m_ImageFrameDrawer.Draw();

      m_pDevice.m_Graphics.SmoothingMode = originalSM;
      m_pDevice.m_Graphics.InterpolationMode = originalI;
      m_pDevice.m_Graphics.PixelOffsetMode = originalPOM;
      m_pDevice.m_ActiveBrush.m_StretchWrapMode = originalWrap;

    }

    protected internal override void RenderLines()
    {
      InitDrawer();

      System.Drawing.Drawing2D.SmoothingMode originalSM = m_pDevice.m_Graphics.SmoothingMode;

      m_pDevice.m_Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

      m_ImageFrameDrawer.DrawLines();

      m_pDevice.m_Graphics.SmoothingMode = originalSM;

    }
    /// <summary>
    /// In GDI mode the shadow is skipped when no valid shadow brush is set; in any other mode it is
    /// skipped when the active SVG fill style is invalid.
    /// </summary>
    public override void RenderShadow()
    {
      if( m_pDevice.m_nRenderMode == DeviceRenderMode.GDI )
      {
        if( m_pDevice.m_ActiveShadowBrush.IsValid() == false )
          return;

        InitDrawer();
        m_ImageFrameDrawer.DrawShadow();
      }
      else
      {
        if( m_pDevice.m_ActiveFillStyleSVG.m_bStyleValid == false )
          return;

        InitDrawer();
        m_ImageFrameDrawer.DrawSVG();
      }
    }

    /// <summary>
    /// Does nothing unless m_bDrawFrameBackground is set; otherwise it picks the GDI or the SVG
    /// background by render mode.
    /// </summary>
    public void DrawBackground()
    {
      if( m_bDrawFrameBackground == false )
        return;

      InitDrawer();

      if( m_pDevice.m_nRenderMode == DeviceRenderMode.GDI )
        m_ImageFrameDrawer.DrawBackground();
      else
        m_ImageFrameDrawer.DrawBackgroundSVG();
    }

    public override void GeneratePaths( PathArray arrPaths, System.Drawing.RectangleF rect )
    {
      // The path is built from the rect argument, not from m_Rect.
      arrPaths.Prepare( 1 );
      arrPaths[0].AddRectangle( rect );
    }

    /// <summary>
    /// Must run before every drawer call, because the drawer holds no state of its own between
    /// calls. Its components are created before ConfigureDrawer runs.
    /// </summary>
    protected void InitDrawer()
    {
      m_ImageFrameDrawer.m_bDrawFrameBackground = m_bDrawFrameBackground;
      m_ImageFrameDrawer.m_ImageFrameProperties  = m_ImageFrameProperties;
      m_ImageFrameDrawer.m_Rect = m_Rect;
      m_ImageFrameDrawer.m_BackgroundRect = m_BackgroundRect;

      m_ImageFrameDrawer.CreateImageFrameComponents();
      m_ImageFrameDrawer.ConfigureDrawer();
    }
  }
}
