using System;
using System.Collections;
using System.ComponentModel;

namespace Xceed.Chart.UIControls
{
	/// <summary>
	/// The bands of a PanelBar; adding or removing a band adds it to or removes it from the bar.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class BandCollection : ArrayList
	{
		internal PanelBar m_PanelBar;

		public BandCollection(PanelBar panelBar)
		{
			m_PanelBar = panelBar;
		}

		public int Add(Band band)
		{
			int i = base.Add(band);

			if (!m_PanelBar.Controls.Contains(band))
				m_PanelBar.Controls.Add(band);

			m_PanelBar.ArrangeBands();
			return i;
		}

		public void Remove(Band band)
		{
			base.Remove(band);
			m_PanelBar.Controls.Remove(band);
			m_PanelBar.ArrangeBands();
		}

		public bool Contains(Band band)
		{
			return base.Contains(band);
		}

		public new Band this[int index]
		{
			get { return base[index] as Band; }
		}
	}
}
