/*
 * A borderless multi-select list that keeps the items from the first one down to the item under
 * the mouse selected, so the number of selected items follows the pointer. A click hides the
 * parent PopupWindow and passes that selected count to the popup's Command. Mouse activation is
 * refused so that clicking does not activate the list's window, and after each scroll the
 * selection is extended down to the last visible row.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
	/// <summary>
	/// Summary description for AutoSelectListBox.
	/// </summary>

	[EditorBrowsable(EditorBrowsableState.Never)]
	[ToolboxItem(false)]
	public class AutoSelectListBox : ListBox
	{
		
		public AutoSelectListBox()
		{
			SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;

			BorderStyle = BorderStyle.None;
			SetStyle( ControlStyles.Selectable, false);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			int index = IndexFromPoint( e.X, e.Y );
			// When the pointer is over no item, IndexFromPoint returns -1, so SelectItems(0, -1)
			// selects nothing.
			SelectItems(0, index);

			// With index -1 every item is cleared, because the range starts at 0; with index on
			// the last item nothing lies beyond it, so there is nothing to clear.
			if (index <= Items.Count - 2)
				DeselectItems(index + 1, Items.Count - 1);

			base.OnMouseMove (e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (Parent is PopupWindow)
			{
				PopupWindow pw = Parent as PopupWindow;
				// The count is read at click time, before the popup is hidden, and is then passed
				// to Command.
				int count = SelectedItems.Count;
				pw.HidePopupWindow();

				if (pw.Command != null)
					pw.Command.Execute(count);
			}
			
			base.OnMouseDown (e);
		}

		protected override void WndProc(ref Message m)
		{
			const int WM_MOUSEACTIVATE = 0x0021;
			const int WM_VSCROLL = 0x0115;
			const int MA_NOACTIVATE = 3;

			switch (m.Msg)
			{
				case WM_MOUSEACTIVATE:
					// MA_NOACTIVATE tells Windows not to activate this window when it is clicked.
					m.Result = (IntPtr)MA_NOACTIVATE;
					break;

				case WM_VSCROLL:
					base.WndProc (ref m);
					// After the base class scrolls, the item just inside the bottom-left of the
					// display area is the last visible row, and everything up to it is selected.
					Point p = new Point(DisplayRectangle.Left + 1, DisplayRectangle.Bottom - 2);
					int index = IndexFromPoint(p);
					SelectItems(0, index);
					break;

				default:
					base.WndProc (ref m);
					break;
			}
		}

		internal void SelectItems(int start, int end)
		{
			for (int i = start ; i <= end ; i++)
			{
				if (GetSelected(i) == false)
					SetSelected(i, true);   
			}
		}

		internal void DeselectItems(int start, int end)
		{
			for (int i = start ; i <= end ; i++)
			{
				if (GetSelected(i))
					SetSelected(i, false);   
			}
		}
	}
}
