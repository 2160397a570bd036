/*
 * List that stores every added object as a ListBoxItem with the window background colour.
 */
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
	[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
	public class SubItemCollection: ArrayList
	{
		public SubItemCollection(){}

		//OVERRIDES
		new public int Add( object o )
		{
			return base.Add( ConvertObject( o ) );
		}

		//METHODS
		internal ListBoxItem ConvertObject( object o )
		{
			// The check is for the exact type. An item of this type is changed in place and kept,
			// while a subclass instance gets wrapped like any other object. A null argument throws
			// here.
			if( o.GetType() == typeof( ListBoxItem ) )
			{
				(( ListBoxItem )o).m_BackColor = SystemColors.Window;
				return o as ListBoxItem;
			}

			// The wrapper shows the object's ToString text and keeps the object itself in m_Param.
			ListBoxItem item = new ListBoxItem( o.ToString() );
			item.m_Param = o;
			item.m_BackColor = SystemColors.Window;
			return item;

		}
	}
}
