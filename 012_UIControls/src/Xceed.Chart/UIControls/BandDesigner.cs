using System;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Xceed.Chart.UIControls
{
	/// <summary>
	/// Design-time support of a Band: it hosts any control but another band, and its place
	/// and size are set by its PanelBar.
	/// </summary>
	internal class BandDesigner : ParentControlDesigner
	{
		public override bool CanParent(Control control)
		{
			return !(control is Band);
		}

		public override SelectionRules SelectionRules
		{
			get { return SelectionRules.Visible; }
		}

		protected override void PreFilterProperties(IDictionary props)
		{
			props.Remove("Dock");
			props.Remove("Location");
			props.Remove("Size");
			props.Remove("Anchor");
			base.PreFilterProperties(props);
		}
	}
}
