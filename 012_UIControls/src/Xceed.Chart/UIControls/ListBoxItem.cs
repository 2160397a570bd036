using System;
using System.ComponentModel;
using System.Drawing;

namespace Xceed.Chart.UIControls
{
	/// <summary>
	/// An item of the owner-drawn ListBox: text, image and the object it stands for.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class ListBoxItem
	{
		internal string m_Text;
		internal System.Drawing.Color m_BackColor;
		internal System.Drawing.Image m_Image;
		internal int m_iImageIndex;
		internal object m_Param;

		public ListBoxItem(string text)
		{
			m_Text = text;
			m_BackColor = SystemColors.Window;
			m_iImageIndex = -1;
		}

		public override string ToString()
		{
			return m_Text;
		}
	}
}
