using System;
using System.Collections;

namespace Xceed.Chart.UIControls
{
	/// <summary>
	/// Base collection of the UI controls: raises ObjectAdded, with the added object as sender.
	/// </summary>
	[Serializable]
	public class CollectionWithEvents : CollectionBase
	{
		[field: NonSerialized]
		public event EventHandler ObjectAdded;

		protected override void OnInsertComplete( int index, object value )
		{
			base.OnInsertComplete( index, value );

			if( ObjectAdded != null )
				ObjectAdded( value, EventArgs.Empty );
		}
	}
}
