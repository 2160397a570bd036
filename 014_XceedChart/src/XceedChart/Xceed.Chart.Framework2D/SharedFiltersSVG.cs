/*
 * Holds shared SVG definition objects and appends their definition text to a caller's
 * StringBuilder, in the collection's index order.
 */
using System . Text ;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.GraphicsCore . Primitives ;
using Xceed.Chart.GraphicsCore . SVG ;
namespace Xceed.Chart.Graphics2D
{
	/// <summary>
	/// Summary description for SharedFiltersSVG.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class SharedFiltersSVG : SlowKeySharedObjectCollection
	{
		public SharedFiltersSVG( GraphicsDeviceBase device ): base( device)
		{
		}
		public void GetFiltersDefinition( ref StringBuilder sSVG )
		{
			SharedDefSVG obj;
			int nCounter;
			for( nCounter=0 ; nCounter <Count ; nCounter++ )
			{
				// Each stored item must be a SharedDefSVG, or this cast throws
				// InvalidCastException.
				obj = (SharedDefSVG) GetByIndex( nCounter );
				sSVG.Append( obj.m_sDefinition );
			}
		}
		
	}
}
