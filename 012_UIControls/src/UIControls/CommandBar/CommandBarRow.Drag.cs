using System;
using System.Windows.Forms;
using System.Drawing;

namespace Xceed.Chart.UIControls
{
	internal partial class CommandBarRow
	{
		/// <summary>
		/// Starts dragging a toolbar by its gripper: it follows the mouse inside its row, or
		/// moves to another row, until the button is released.
		/// </summary>
		internal void ToolBarMouseDown( object sender, MouseEventArgs e )
		{
			ToolBar tb = sender as ToolBar;
			if ( tb == null || e.Button != MouseButtons.Left )
				return;

			m_StartDragPos = new Point( e.X, e.Y );
			tb.Capture = true;
			tb.MouseMove += new MouseEventHandler( this.ToolBarMouseMove );
			tb.MouseUp += new MouseEventHandler( this.ToolBarMouseUp );
		}

		private void ToolBarMouseMove( object sender, MouseEventArgs e )
		{
			ToolBar tb = sender as ToolBar;
			CommandBarRow row = tb.Parent as CommandBarRow;
			if ( row == null || e.Button != MouseButtons.Left )
				return;

			// the toolbar may have moved to another row meanwhile
			row.m_StartDragPos = m_StartDragPos;
			row.MoveToolBar( tb, row.PointToClient( tb.PointToScreen( new Point( e.X, e.Y ) ) ) );
		}

		private void ToolBarMouseUp( object sender, MouseEventArgs e )
		{
			ToolBar tb = sender as ToolBar;
			tb.Capture = false;
			tb.MouseMove -= new MouseEventHandler( this.ToolBarMouseMove );
			tb.MouseUp -= new MouseEventHandler( this.ToolBarMouseUp );
		}
	}
}
