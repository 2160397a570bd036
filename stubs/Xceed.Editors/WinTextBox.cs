// Stand-in for Xceed.Editors.WinTextBox (Xceed.Editors.dll): a WinTextBoxBase with a drop-down button;
// a click on that button (or Alt+Down, F4 in the text) opens the box's drop-down.

using System;
using System.Windows.Forms;

namespace Xceed.Editors
{
	public class WinTextBox : WinTextBoxBase
	{
		private WinButton m_DropDownButton;

		public WinButton DropDownButton
		{
			get { return m_DropDownButton; }
			set
			{
				if (m_DropDownButton != null)
					m_DropDownButton.Click -= new EventHandler(this.DropDownButton_Click);
				m_DropDownButton = value;
				if (m_DropDownButton != null)
					m_DropDownButton.Click += new EventHandler(this.DropDownButton_Click);
			}
		}

		// Opens the drop-down; a plain WinTextBox has none.
		protected virtual void OnDropDown()
		{
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (!e.Handled && (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down)))
			{
				e.Handled = true;
				OnDropDown();
			}
		}

		private void DropDownButton_Click(object sender, EventArgs e)
		{
			OnDropDown();
		}
	}
}
