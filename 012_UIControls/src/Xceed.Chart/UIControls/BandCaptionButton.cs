/*
 * Paints the caption button of a Band. The background is a vertical gradient, lighter when the
 * parent Band is expanded and lighter again under the mouse. On it go a raised or sunken border,
 * an optional 16 pixel image, the text and an up or down arrow. The image comes from the ImageList
 * of the PanelBar two levels up, looked up by m_iImageIndex.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
	/// <summary>
	/// The caption of a Band: image from the PanelBar's image list, text, and an
	/// expanded or collapsed look.
	/// </summary>
	[ToolboxItem(false), EditorBrowsable(EditorBrowsableState.Never)]
	internal class BandCaptionButton : Button
	{
		internal ToolTip m_ToolTip;
		internal int m_iImageIndex;

		public BandCaptionButton()
		{
			// The caption cannot take focus, so clicking it leaves focus where it was.
			SetStyle(ControlStyles.Selectable, false);
			TabStop = false;
			m_iImageIndex = -1;
			m_ToolTip = new ToolTip();
			m_Format.Alignment = StringAlignment.Near;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				m_ToolTip.Dispose();
			base.Dispose(disposing);
		}

		protected override void DrawButton(Graphics g)
		{
			Band band = Parent as Band;
			bool expanded = band != null && band.m_State == BandState.Expanded;
			Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);

			Color back = expanded ? ControlPaint.Light(SystemColors.Control) : SystemColors.Control;
			if (m_bMouseOver)
				back = ControlPaint.LightLight(back);
			LinearGradientBrush br = new LinearGradientBrush(ClientRectangle, ControlPaint.LightLight(back), back, LinearGradientMode.Vertical);
			g.FillRectangle(br, ClientRectangle);
			br.Dispose();

			Pen lightPen = new Pen(m_LightColor);
			Pen darkPen = new Pen(SystemColors.ControlDark);
			// Sunken only while the button is pressed and the pointer is still over it.
			DrawHelper.DrawBorder(g, r, (m_bMouseDown && m_bMouseOver) ? Border.Sunken : Border.Raised, lightPen, darkPen);
			lightPen.Dispose();
			darkPen.Dispose();

			// Text starts 4 pixels in and stops 16 pixels short of the right edge, clear of the
			// arrow centred at Width - 12; an image shifts it a further 20 pixels right.
			Rectangle rText = new Rectangle(4, 0, Width - 20, Height);
			Image image = GetImage();
			if (image != null)
			{
				Rectangle rImage = new Rectangle(4, (Height - 16) / 2, 16, 16);
				DrawHelper.DrawImage(g, image, rImage, 0, 0, !Enabled, false);
				rText.X += 20;
				rText.Width -= 20;
			}

			DrawText(g, rText, ForeColor, false);

			// arrow: up when expanded, down when collapsed
			int x = Width - 12, y = Height / 2;
			Point[] arrow = expanded
				? new Point[] { new Point(x - 4, y + 2), new Point(x + 4, y + 2), new Point(x, y - 2) }
				: new Point[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 2) };
			g.FillPolygon(SystemBrushes.ControlText, arrow);
		}

		internal Image GetImage()
		{
			// An index of -1 means no image.
			if (m_iImageIndex < 0 || Parent == null)
				return null;
			PanelBar bar = Parent.Parent as PanelBar;
			if (bar == null || bar.m_ImageList == null || m_iImageIndex >= bar.m_ImageList.Images.Count)
				return null;
			return bar.m_ImageList.Images[m_iImageIndex];
		}
	}
}
