/*
 * Snapshots a command bar's dock style and a CommandBarRowState for each row in child order, so
 * each list index matches a row position; every child of the bar must be a CommandBarRow.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
	/// <summary>
	/// Summary description for CommandBarState.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), Serializable()]
	public class CommandBarState
	{
		internal ArrayList m_arrRows;
		internal DockStyle m_DockStyle;

		internal CommandBarState( CommandBar bar )
		{
			m_DockStyle = bar.Dock;
			m_arrRows = new ArrayList();

			foreach(CommandBarRow row in bar.Controls)
			{
				CommandBarRowState cbrs = new CommandBarRowState( row );
				m_arrRows.Add( cbrs );
			}
		}
	}
}
