using System;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
	internal partial class PopupWindowShadow
	{
		/// <summary>
		/// The shadow is the popup's rectangle moved by the shadow offset, less what the popup
		/// itself and its caller cover. Rectangles are in screen coordinates; the region is in
		/// the shadow's own.
		/// </summary>
		internal Region CreateShadowRegion()
		{
			Rectangle shadow = m_Parent;
			shadow.Offset( m_iShadowOffset, m_iShadowOffset );

			Region region = new Region( shadow );
			region.Exclude( m_Parent );
			region.Exclude( m_Caller );
			region.Translate( -Bounds.Left, -Bounds.Top );
			return region;
		}
	}
}
