// Stand-in for Xceed.UI.ThemedControl (Xceed.UI.dll): a control that paints itself in a UIStyle.
// Callers set UIStyle and CanSelect on it (WinButton, WinDatePicker derive from it).

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Xceed.UI
{
	public class ThemedControl : Control
	{
		private UIStyle m_UIStyle = UIStyle.System;

		public ThemedControl()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		public UIStyle UIStyle
		{
			get { return m_UIStyle; }
			set
			{
				m_UIStyle = value;
				Invalidate(true);
			}
		}

		// Control.CanSelect is read-only; here it can be set (a button that must not take the focus).
		public new bool CanSelect
		{
			get { return base.CanSelect; }
			set
			{
				SetStyle(ControlStyles.Selectable, value);
				TabStop = value;
			}
		}

		// Fills a face in the style: flat for classic and System, a vertical gradient for the XP and Office looks.
		protected void PaintFace(Graphics g, Rectangle bounds, bool hot, bool pressed)
		{
			if (bounds.Width <= 0 || bounds.Height <= 0)
				return;

			Color light;
			Color dark;
			switch (m_UIStyle)
			{
				case UIStyle.WindowsXP:
					light = Color.White;
					dark = Color.FromArgb(214, 208, 197);
					break;
				case UIStyle.Office2003:
					light = Color.FromArgb(227, 239, 255);
					dark = Color.FromArgb(135, 173, 228);
					break;
				case UIStyle.Office2010Blue:
					light = Color.FromArgb(240, 245, 252);
					dark = Color.FromArgb(200, 218, 240);
					break;
				default:
					light = BackColor;
					dark = BackColor;
					break;
			}
			if (hot)
			{
				light = Color.FromArgb(255, 244, 204);
				dark = Color.FromArgb(255, 208, 145);
			}
			if (pressed)
			{
				Color c = light;
				light = dark;
				dark = c;
			}

			using (LinearGradientBrush brush = new LinearGradientBrush(bounds, light, dark, LinearGradientMode.Vertical))
			{
				g.FillRectangle(brush, bounds);
			}
		}

		// Draws the border in the style.
		protected void PaintBorder(Graphics g, Rectangle bounds, bool pressed)
		{
			if (bounds.Width <= 0 || bounds.Height <= 0)
				return;

			if (m_UIStyle == UIStyle.WindowsClassic || m_UIStyle == UIStyle.System)
			{
				ControlPaint.DrawBorder3D(g, bounds, pressed ? Border3DStyle.Sunken : Border3DStyle.Raised);
				return;
			}

			Color border = m_UIStyle == UIStyle.WindowsXP ? Color.FromArgb(0, 60, 116) : Color.FromArgb(59, 97, 156);
			using (Pen pen = new Pen(border))
			{
				g.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
			}
		}
	}
}
