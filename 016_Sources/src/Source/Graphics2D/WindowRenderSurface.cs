/*
 * Paints the device's scene and overlay straight onto the control's paint Graphics in OnPaint.
 * Resizing follows the control and repaints it. Attaching sets the device's back reference to this
 * surface; detaching clears it along with the device's Graphics.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Graphics2D
{
	/// <summary>
	/// A render surface that draws the scene straight onto its control each time the control paints
	/// (no cached bitmap; see <see cref="BitmapRenderSurface"/> for the double-buffered one).
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class WindowRenderSurface : RenderSurface
	{
		public WindowRenderSurface( GraphicsDeviceGDI device ) : base( device )
		{
		}

		public override System.Drawing.Graphics CreateGraphicsForImageMap()
		{
			// Once the control has a handle, it supplies the Graphics. Otherwise a 1 x 1 bitmap is
			// kept in m_ImageMapBitmap until DisposeGraphicsForImageMap releases it.
			if( OuterControl != null && OuterControl.IsHandleCreated )
				return OuterControl.CreateGraphics();

			m_ImageMapBitmap = new Bitmap( 1, 1 );
			return Graphics.FromImage( m_ImageMapBitmap );
		}

		public override void DisposeGraphicsForImageMap( System.Drawing.Graphics graphics )
		{
			if( graphics != null )
				graphics.Dispose();

			if( m_ImageMapBitmap != null )
			{
				m_ImageMapBitmap.Dispose();
				m_ImageMapBitmap = null;
			}
		}

		public override void Refresh()
		{
			if( OuterControl != null )
				OuterControl.Invalidate();
		}

		public override void Dispose()
		{
			base.DetachFromControlEvents();
		}

		public override void AttachToDevice( GraphicsDeviceGDI device )
		{
			m_DeviceGDI = device;
			m_DeviceGDI.m_RenderSurface = this;
		}

		public override void DetachFromDevice()
		{
			// The device's Graphics is cleared too, so the detached device holds nothing from this
			// surface.
			m_DeviceGDI.m_Graphics = null;
			m_DeviceGDI.m_RenderSurface = null;
			m_DeviceGDI = null;
		}

		public override void OnPaint( object sender, PaintEventArgs e )
		{
			// Painting is skipped when the surface has no area or no device is attached.
			if( ( this.SurfaceDimensions.Width == 0 ) || ( this.SurfaceDimensions.Height == 0 ) || m_DeviceGDI == null )
				return;

			// The device's previous Graphics is restored afterwards, so the paint event's Graphics
			// is not kept past this call.
			Graphics oldGraphics = m_DeviceGDI.m_Graphics;

			m_DeviceGDI.SetGraphics( e.Graphics );
			m_DeviceGDI.Render();
			m_DeviceGDI.RenderOverlay();
			m_DeviceGDI.SetGraphics( oldGraphics );
		}

		public override void OnResize( object sender, System.EventArgs e )
		{
			Control c = ( Control )sender;

			// The surface takes the control's size; Invalidate(false) repaints the control without
			// its child controls.
			SurfaceDimensions = c.Size;
			OuterControl.Invalidate( false );

			base.OnResize( sender, e );
		}

		private Bitmap m_ImageMapBitmap = null;
	}
}
