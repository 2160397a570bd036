// Stand-in for Xceed.SmartUI.SmartItem, SmartItemCollection, SmartItemClickEventArgs and SmartItemClickEventHandler
// (Xceed.SmartUI.dll): the items of the menu and status bars. Each item shows as a ToolStripItem of its bar.

using System;
using System.Windows.Forms;

namespace Xceed.SmartUI
{
	public class SmartItemClickEventArgs : EventArgs
	{
	}

	public delegate void SmartItemClickEventHandler(object sender, SmartItemClickEventArgs e);

	public abstract class SmartItem
	{
		private ToolStripItem m_ToolStripItem;

		protected SmartItem(ToolStripItem toolStripItem)
		{
			m_ToolStripItem = toolStripItem;
		}

		public string Text
		{
			get { return m_ToolStripItem.Text; }
			set { m_ToolStripItem.Text = value; }
		}

		// The ToolStripItem that shows this item.
		protected internal ToolStripItem ToolStripItem
		{
			get { return m_ToolStripItem; }
		}
	}

	// The items of a bar or of a menu: adding an item shows its ToolStripItem there.
	public class SmartItemCollection
	{
		private ToolStripItemCollection m_ToolStripItems;

		protected internal SmartItemCollection(ToolStripItemCollection toolStripItems)
		{
			m_ToolStripItems = toolStripItems;
		}

		public void Add(SmartItem item)
		{
			m_ToolStripItems.Add(item.ToolStripItem);
		}

		public void AddRange(SmartItem[] items)
		{
			foreach (SmartItem item in items)
				Add(item);
		}
	}
}
