using System;
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Graphics2D
{
	public partial class GraphicsDeviceGDI
	{
		#region Construction

		/// <summary>
		/// Creates the device's active brushes and pens, shared object caches, filter context, camera and
		/// background renderer. The primitives are created by Init or by the first render.
		/// </summary>
		public GraphicsDeviceGDI()
		{
			m_ActiveBrush = new ActiveBrush( this );
			m_ActivePen = new ActivePen( this );
			m_ActiveShadowBrush = new ActiveShadowBrush( this );
			m_ActiveShadowPen = new ActiveShadowPen( this );

			m_FilterContext = new FilterContext();

			m_SharedBrushes = new SharedObjectCollection( this );
			m_SharedBitmaps = new SlowKeySharedObjectCollection( this );
			m_SharedFonts = new SharedFontCollection( this );

			Camera = new Camera( this );

			BackgroundRenderer = new BackgroundRendererGDI( this );
		}

		#endregion
	}
}
