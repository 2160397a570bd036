using System.Drawing;
using Xceed.Chart.GraphicsCore.Primitives;
using Xceed.Chart.Utilities;
namespace Xceed.Chart.GraphicsCore
{
	/// <summary>
	/// Used to represent a backplane in the chart.  This object needs to be scaleable ( within limits ),
	/// for this reason X and Y placement coordinate are expressed as a percentage of a parent ( usually a graph )
	/// and width and height coordinates are expressed in percentages as well.  There are additional options that
	/// have limited scaleing capabilities expressed as drawing increments.
	/// Used for 2D and 3D.
	/// </summary>
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
	public abstract class BackplaneRendererBase
	{
		protected GraphicsDeviceBase m_Device;
		public abstract void Render( BackplaneBase backplane , RectangleF rcBounds , float fZ , bool bRotated );
		public abstract void RenderNoInflate( BackplaneBase backplane , RectangleF rcBounds , float fZ , bool bRotated );

		public BackplaneRendererBase()
		{
		}
		/// <summary>
		/// Inflates rcBounds in place by the backplane's inflate size times the 2D object scale,
		/// half on each side; an inflate width of 4 at scale 2 widens the rectangle by 8 in total.
		/// Since rcBounds is passed by reference, the caller's rectangle changes too.
		/// </summary>
		protected RectangleF GetInflatedBounds( BackplaneBase backplane  , ref RectangleF rcBounds )
		{
			rcBounds.Inflate( (backplane.m_Inflate.Width * m_Device.m_fScale2DObjects ) / 2.0F , (backplane.m_Inflate.Height * m_Device.m_fScale2DObjects )/ 2.0F );
			return CommonFunctions.RoundRectangle( ref rcBounds );
		}
	}
}
