/*
 * List of Tab objects for a TabStrip that rearranges the strip after each Add or Remove once the
 * strip has a parent. SetIndex reorders a tab without triggering that rearrangement.
 */
using System.Collections;

namespace Xceed.Chart.UIControls
{
	internal class TabCollection: ArrayList
	{
		internal TabStrip 		m_TabStrip;
		internal bool			m_bUpdateParent;

		internal TabCollection( TabStrip strip )
		{
			m_TabStrip = strip;
			m_bUpdateParent = true;
		}

		//METHODS
		public int Add( Tab tab )
		{
			int iIndex = base.Add( tab );
			if( m_TabStrip.Parent != null )
				m_TabStrip.ArrangeTabs();
			return iIndex;
		}

		public void Remove( Tab tab )
		{
			base.Remove( tab );
			// SetIndex clears m_bUpdateParent so that its Remove does not rearrange.
			if( !m_bUpdateParent )
				return;
			// With no tabs left there is nothing to arrange, and the strip is only repainted.
			if( Count == 0 )
			{
				m_TabStrip.Refresh();
				return;
			}
			if( m_TabStrip.Parent != null )
				m_TabStrip.ArrangeTabs();
		}

		//PROPERTIES
		public Tab this[ int index ]
		{
			// Entries that are not Tab come back as null.
			get{ return base[ index ] as Tab; }
		}

		//INTERNAL METHODS
		internal void SetIndex( Tab tab, int newIndex )
		{
			if( tab == null )
				return;
			int oldIndex = IndexOf( tab );
			if( oldIndex == -1 )
				return;
			//move the tab to the new index
			m_bUpdateParent = false;
			Remove( tab );
			Insert( newIndex, tab );
			m_bUpdateParent = true;
		}
	}
}
