using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace tellaNo
{
	public partial class ctlOutlookTab : UserControl
	{
		private IContainer Icomponent;

		private ImageList imageList1;

		private Panel Panel1;

		private ToolTip ToolTip1;

		private ImageList imageList2;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				IContainer icomponent = this.Icomponent;
				if (icomponent != null)
				{
					icomponent.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.Icomponent = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ctlOutlookTab));
			this.imageList1 = new ImageList(this.Icomponent);
			this.Panel1 = new Panel();
			this.ToolTip1 = new ToolTip(this.Icomponent);
			this.imageList2 = new ImageList(this.Icomponent);
			base.SuspendLayout();
			this.imageList1.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("imageList.ImageStream");
			this.imageList1.TransparentColor = Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "onn");
			this.imageList1.Images.SetKeyName(1, "off");
			this.Panel1.BackgroundImage = (Image)componentResourceManager.GetObject("Panel1.BackgroundImage");
			this.Panel1.Dock = DockStyle.Fill;
			this.Panel1.Location = new Point(0, 0);
			this.Panel1.Name = "Panel1";
			this.Panel1.Size = new Size(300, 24);
			this.Panel1.TabIndex = 1;
			this.imageList2.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("ImageList2.ImageStream");
			this.imageList2.TransparentColor = Color.Transparent;
			this.imageList2.Images.SetKeyName(0, "actv");
			this.imageList2.Images.SetKeyName(1, "norm");
			base.AutoScaleDimensions = new SizeF(6.0F, 13.0F);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.Panel1);
			base.Name = "ctlOutlookTab";
			base.Size = new Size(300, 24);
			base.ResumeLayout(false);
		}
	}
}
