/*
 * Collects shared SVG style definitions and appends each one's definition text to a caller's
 * StringBuilder in fast-key order. An empty collection appends nothing.
 */
using System . Text ;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.GraphicsCore . Primitives ;
using Xceed.Chart.GraphicsCore . SVG ;
namespace Xceed.Chart.Graphics2D
{
	/// <summary>
	/// Summary description for SharedStylesSVG.
	/// </summary>
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
	public class SharedStylesSVG : SharedObjectCollection
	{
		public SharedStylesSVG( GraphicsDeviceBase device ): base( device )
		{
		}
		public void GetStylesDefinition( ref StringBuilder sSVG )
		{
			if( m_arrFastKeyToObject.Count == 0 )
				return;
			SharedDefSVG obj;
			int nCounter;
			for( nCounter=0 ; nCounter < m_arrFastKeyToObject.Count ; nCounter++ )
			{
				// Every stored object must be a SharedDefSVG, or this cast throws.
				obj = (SharedDefSVG) m_arrFastKeyToObject.GetByIndex( nCounter );
				sSVG.Append( obj.m_sDefinition );
			}
		}
	
	}
}
