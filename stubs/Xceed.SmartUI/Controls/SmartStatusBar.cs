// Stand-in for Xceed.SmartUI.Controls.StatusBar (Xceed.SmartUI.dll): SmartStatusBar and SpringPanel.
// The bar shows its items in a StatusStrip; a SpringPanel is a label that takes the free width and shows its Text.

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.SmartUI.Controls.StatusBar
{
	public class SmartStatusBar : Control, ISupportInitialize
	{
		private StatusStrip m_StatusStrip;
		private SmartItemCollection m_Items;

		public SmartStatusBar(IContainer container)
		{
			if (container != null)
				container.Add(this);

			Dock = DockStyle.Bottom;
			m_StatusStrip = new StatusStrip();
			m_StatusStrip.Dock = DockStyle.Fill;
			m_StatusStrip.SizingGrip = false;
			m_Items = new SmartItemCollection(m_StatusStrip.Items);
			Controls.Add(m_StatusStrip);
		}

		public SmartItemCollection Items
		{
			get { return m_Items; }
		}

		public void BeginInit()
		{
			m_StatusStrip.SuspendLayout();
		}

		public void EndInit()
		{
			m_StatusStrip.ResumeLayout();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			m_StatusStrip.Font = Font;
		}

		protected override void OnBackgroundImageChanged(EventArgs e)
		{
			base.OnBackgroundImageChanged(e);
			m_StatusStrip.BackgroundImage = BackgroundImage;
		}
	}

	public class SpringPanel : SmartItem
	{
		public SpringPanel(string text) : base(new ToolStripStatusLabel(text))
		{
			ToolStripStatusLabel label = (ToolStripStatusLabel)ToolStripItem;
			label.Spring = true;
			label.TextAlign = ContentAlignment.MiddleLeft;
		}
	}
}
