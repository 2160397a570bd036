using System;
using System.ComponentModel;
using System.Drawing;

namespace Xceed.Chart.UIControls
{
	/// <summary>
	/// The items of the owner-drawn ListBox; every object added is held as a ListBoxItem.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class ListBoxItemCollection : System.Windows.Forms.ListBox.ObjectCollection
	{
		internal SubItemCollection m_Converter;

		public ListBoxItemCollection(ListBox owner) : base(owner)
		{
			m_Converter = new SubItemCollection();
		}

		public new int Add(object item)
		{
			return base.Add(m_Converter.ConvertObject(item));
		}

		public new void Insert(int index, object item)
		{
			base.Insert(index, m_Converter.ConvertObject(item));
		}

		public new ListBoxItem this[int index]
		{
			get { return base[index] as ListBoxItem; }
			set { base[index] = m_Converter.ConvertObject(value); }
		}
	}
}
