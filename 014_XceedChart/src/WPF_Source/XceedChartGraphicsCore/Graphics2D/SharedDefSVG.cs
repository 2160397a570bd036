/*
 * Holds an id, a reference and a definition string for one shared definition, cached like any
 * other shared object.
 */
using System.ComponentModel;

using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Graphics2D
{
	#region SharedDefSVG

	[EditorBrowsable( EditorBrowsableState.Never )]
	public class SharedDefSVG : SharedObject
	{
		public string m_sId;
		public string m_sReference;
		public string m_sDefinition;

		public SharedDefSVG()
		{
		}
	}

	#endregion SharedDefSVG
}
