/*
 * Snapshots one row for serialization: its index among the parent's controls (-1 with no parent),
 * its visibility, its layout, and a ToolBarState for each toolbar in child order.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
	/// <summary>
	/// Summary description for CommandBarRowState.
	/// </summary>
	[Serializable()]
	internal class CommandBarRowState
	{
		internal ArrayList m_arrToolBars;
		internal int m_iRowIndex;
		internal bool m_bVisible;
		internal RowLayout m_Layout;

		internal CommandBarRowState( CommandBarRow row )
		{
			if ( row.Parent != null )
				m_iRowIndex = row.Parent.Controls.IndexOf( row );
			else
				m_iRowIndex = -1;

			m_bVisible = row.Visible;
			m_Layout = row.m_Layout;

			m_arrToolBars = new ArrayList();

			foreach( ToolBar tb in row.Controls )
			{
				ToolBarState tbs = new ToolBarState( tb );
				m_arrToolBars.Add( tbs );
			}

		}
	}
}
