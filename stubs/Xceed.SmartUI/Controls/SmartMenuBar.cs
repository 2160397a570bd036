// Stand-in for Xceed.SmartUI.Controls.MenuBar (Xceed.SmartUI.dll): SmartMenuBar, MainMenuItem, MenuItem and
// SeparatorMenuItem. The bar shows its main items in a MenuStrip; each main item drops down its menu items, which
// show the image ItemsImageList holds at their ImageIndex; a click on a menu item raises its Click with the item as sender.

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.SmartUI.Controls.MenuBar
{
	public class SmartMenuBar : Control, ISupportInitialize
	{
		private MenuStrip m_MenuStrip;
		private SmartItemCollection m_Items;
		private ImageList m_ItemsImageList;
		private global::Xceed.SmartUI.UIStyle.UIStyle m_UIStyle;

		public SmartMenuBar(IContainer container)
		{
			if (container != null)
				container.Add(this);

			Dock = DockStyle.Top;
			m_MenuStrip = new MenuStrip();
			m_MenuStrip.Dock = DockStyle.Fill;
			m_MenuStrip.ItemAdded += new ToolStripItemEventHandler(this.MenuStrip_ItemAdded);
			m_Items = new SmartItemCollection(m_MenuStrip.Items);
			Controls.Add(m_MenuStrip);
			UIStyle = global::Xceed.SmartUI.UIStyle.UIStyle.Office2003;
		}

		public SmartItemCollection Items
		{
			get { return m_Items; }
		}

		public ImageList ItemsImageList
		{
			get { return m_ItemsImageList; }
			set
			{
				m_ItemsImageList = value;
				m_MenuStrip.ImageList = value;
				SetupMenus();
			}
		}

		public global::Xceed.SmartUI.UIStyle.UIStyle UIStyle
		{
			get { return m_UIStyle; }
			set
			{
				m_UIStyle = value;
				// In this stub the value is only stored, and every UIStyle gives the same
				// Professional rendering, unlike Xceed SmartUI, where UIStyle sets the bar's look.
				m_MenuStrip.RenderMode = ToolStripRenderMode.Professional;
			}
		}

		public void BeginInit()
		{
			m_MenuStrip.SuspendLayout();
		}

		public void EndInit()
		{
			m_MenuStrip.ResumeLayout();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			m_MenuStrip.Font = Font;
			SetupMenus();
		}

		protected override void OnBackgroundImageChanged(EventArgs e)
		{
			base.OnBackgroundImageChanged(e);
			m_MenuStrip.BackgroundImage = BackgroundImage;
		}

		// The drop-down menus take the bar's images and font.
		private void SetupMenus()
		{
			foreach (ToolStripItem item in m_MenuStrip.Items)
			{
				ToolStripMenuItem menu = item as ToolStripMenuItem;
				if (menu != null)
				{
					menu.DropDown.ImageList = m_ItemsImageList;
					menu.DropDown.Font = Font;
				}
			}
		}

		private void MenuStrip_ItemAdded(object sender, ToolStripItemEventArgs e)
		{
			SetupMenus();
		}
	}

	public class MainMenuItem : SmartItem
	{
		private SmartItemCollection m_Items;

		public MainMenuItem(string text) : base(new ToolStripMenuItem(text))
		{
			m_Items = new SmartItemCollection(((ToolStripMenuItem)ToolStripItem).DropDownItems);
		}

		public SmartItemCollection Items
		{
			get { return m_Items; }
		}
	}

	public class MenuItem : SmartItem
	{
		public event SmartItemClickEventHandler Click;

		public MenuItem() : base(new ToolStripMenuItem())
		{
			ToolStripItem.Click += new EventHandler(this.ToolStripItem_Click);
		}

		public int ImageIndex
		{
			get { return ToolStripItem.ImageIndex; }
			set { ToolStripItem.ImageIndex = value; }
		}

		public Image Image
		{
			get { return ToolStripItem.Image; }
			set { ToolStripItem.Image = value; }
		}

		public object Tag
		{
			get { return ToolStripItem.Tag; }
			set { ToolStripItem.Tag = value; }
		}

		public bool Enabled
		{
			get { return ToolStripItem.Enabled; }
			set { ToolStripItem.Enabled = value; }
		}

		protected virtual void OnClick(SmartItemClickEventArgs e)
		{
			if (Click != null)
				Click(this, e);
		}

		private void ToolStripItem_Click(object sender, EventArgs e)
		{
			OnClick(new SmartItemClickEventArgs());
		}
	}

	public class SeparatorMenuItem : SmartItem
	{
		public SeparatorMenuItem() : base(new ToolStripSeparator())
		{
		}
	}
}
