/*
 * Abstract base for chart frames: it holds the border's line properties and leaves viewport setup
 * and key building to subclasses. Clone returns null unless a subclass overrides it, and m_Border
 * is not assigned here.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Xceed.Chart.GraphicsCore
{
	[ClassInterface(  ClassInterfaceType.AutoDual )]
	[Serializable  ( )]
	public abstract class Frame : ICloneable
	{
		#region Public Member Data
		[EditorBrowsable( EditorBrowsableState.Never )]
		public LinePropertiesBase m_Border;
		#endregion Public Member Data	

		#region Abstract Methods
		[EditorBrowsable( EditorBrowsableState.Never )]
		public abstract void ConfigureViewportSettings(GraphicsDeviceBase device, Rectangle rcSurface);

		[EditorBrowsable( EditorBrowsableState.Never )]
		public abstract string GetKey();
		#endregion Abstract Methods
		
		#region ICloneable implementation
		public virtual object Clone()
		{
			return(null);
		}
		#endregion	
	}
}
