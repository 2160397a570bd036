// Stand-in for Xceed.Editors.WinButtonContainerControl and ButtonCollection (Xceed.Editors.dll):
// a themed box with a border that holds side buttons along its right edge.

using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xceed.UI;

namespace Xceed.Editors
{
	public class WinButtonContainerControl : ThemedControl
	{
		private ButtonCollection m_SideButtons;

		public WinButtonContainerControl()
		{
			m_SideButtons = new ButtonCollection(this);
			Padding = new Padding(2);
			BackColor = SystemColors.Window;
		}

		public ButtonCollection SideButtons
		{
			get { return m_SideButtons; }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle bounds = ClientRectangle;
			if (UIStyle == UIStyle.WindowsClassic || UIStyle == UIStyle.System)
			{
				ControlPaint.DrawBorder3D(e.Graphics, bounds, Border3DStyle.Sunken);
			}
			else
			{
				using (Pen pen = new Pen(SystemColors.ControlDark))
				{
					e.Graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
				}
			}
			base.OnPaint(e);
		}
	}

	public class ButtonCollection
	{
		private WinButtonContainerControl m_Owner;
		private List<WinButton> m_Buttons = new List<WinButton>();

		internal ButtonCollection(WinButtonContainerControl owner)
		{
			m_Owner = owner;
		}

		// A side button sits at the right edge of its container.
		public void Add(WinButton button)
		{
			m_Buttons.Add(button);
			if (button.Dock == DockStyle.None)
				button.Dock = DockStyle.Right;
			if (button.Parent != m_Owner)
				m_Owner.Controls.Add(button);
		}
	}
}
