using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

using Xceed.Chart.GraphicsCore;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.Graphics2D
{
	/// <summary>
	/// Serves as basic class for each 2D rendering surface. Provides the interface and
	/// default behaviour.
	/// </summary>
    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    public class RenderSurface : RenderSurfaceBase
    {
		protected GraphicsDeviceGDI m_DeviceGDI;

		/// <summary>
        /// Constructs the rendersurface.
        /// </summary>
        /// <param name="device">The graphics device to which this rendersurface is attached to.</param>
        public RenderSurface( GraphicsDeviceGDI device ) : base( device )
        {
			m_DeviceGDI = device;
        }

		/// <summary>
		/// The base surface provides no Graphics for image maps and returns null.
		/// BitmapRenderSurface overrides this.
		/// </summary>
		public virtual Graphics CreateGraphicsForImageMap()
		{
			return null;
		}

		public virtual void DisposeGraphicsForImageMap( Graphics graphics )
		{
		}

		/// <summary>
		/// No-op in the base. BitmapRenderSurface overrides it to link the device's Graphics and
		/// render surface to itself.
		/// </summary>
		public virtual void AttachToDevice( GraphicsDeviceGDI device )
		{
		}

		public virtual void DetachFromDevice()
		{
		}
    }
}
