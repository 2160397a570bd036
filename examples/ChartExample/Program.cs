using System;
using System.Windows.Forms;

namespace ChartExample
{
	// The chart library's example: one tab a part of the library.
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			TabControl tabs = new TabControl();
			tabs.Dock = DockStyle.Fill;
			tabs.TabStop = false;	// the focus starts inside the first page, whose keys (Ctrl+N, Ctrl+B) then work at once
			tabs.TabPages.Add( new UIControlsPage() );
			tabs.TabPages.Add( new GraphicsCorePage() );
			tabs.TabPages.Add( new Graphics2DPage() );
			Form form = new Form();
			form.Text = "Xceed.Chart example";
			form.Size = new System.Drawing.Size(900, 650);
			form.Controls.Add(tabs);
			Application.Run(form);
		}
	}
}
