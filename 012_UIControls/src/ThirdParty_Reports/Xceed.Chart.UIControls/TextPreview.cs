/*
 * Shows text in a bordered, scrollable panel through a child Label. Setting Text or resizing runs
 * MeasureLabel, which sizes the label to the client width and the wrapped text height, then sets
 * AutoScrollMinSize so the panel scrolls vertically when the text is taller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
	#region Class TextPreview

	[ToolboxItem(false)]
	public class TextPreview : Panel
	{
		#region Private Members
		internal Label m_Label;

		#endregion Privaye Members

		#region Constructor


		public TextPreview()
		{
			this.SetStyle(ControlStyles.UserPaint|ControlStyles.AllPaintingInWmPaint|ControlStyles.DoubleBuffer|ControlStyles.ResizeRedraw, true);
			this.BorderStyle = BorderStyle.FixedSingle;
			this.BackColor = SystemColors.Info;

			this.m_Label = new System.Windows.Forms.Label();
			this.m_Label.Parent = this;
			this.m_Label.Anchor |= AnchorStyles.Right ;
			this.AutoScroll = true;
		}

		#endregion Constructor

		#region Protected Methods

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			MeasureLabel();
		}

		/// <summary>
		/// Draws nothing itself; the label paints the text.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
		}

		#endregion Protected Methods

		#region Internal Methods

		internal void MeasureLabel()
		{
			Graphics g;
			g = this.CreateGraphics();
			int W, H;
			W = this.ClientRectangle.Width;
			H = this.ClientRectangle.Height;
			SizeF clientSize = new SizeF(W, 10000);

			SizeF measurement = g.MeasureString(this.m_Label.Text, this.m_Label.Font, clientSize);

			this.m_Label.Width = W;
			this.m_Label.Height = (int)Math.Ceiling(measurement.Height);
			// A minimum width of zero means only vertical scrolling can appear.
			this.AutoScrollMinSize = new Size(0, this.m_Label.Height);

			g.Dispose();
		}

		#endregion Internal Methods

		#region Public Properties

		public new string Text
		{
			get { return this.m_Label.Text; }
			set
			{
				this.m_Label.Text = value;
				// The label is measured again so its height and the scroll range match the new
				// text.
				this.MeasureLabel();
			}
		}

		#endregion Public Properties
	}
	#endregion Class TextPreview
}
