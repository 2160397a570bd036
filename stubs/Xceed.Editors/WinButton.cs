// Stand-in for Xceed.Editors.WinButton (Xceed.Editors.dll): a themed push button. It is an IButtonControl, so a form
// takes it as CancelButton/AcceptButton; a click sets the form's DialogResult when the button has one, then raises Click.

using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.UI;

namespace Xceed.Editors
{
	public class WinButton : ThemedControl, IButtonControl
	{
		private DialogResult m_DialogResult = DialogResult.None;
		private Image m_Image;
		private ContentAlignment m_ImageAlign = ContentAlignment.MiddleCenter;
		private ButtonType m_ButtonType;
		private bool m_IsDefault;
		private bool m_Hot;
		private bool m_Pressed;

		public WinButton()
		{
			SetStyle(ControlStyles.StandardClick | ControlStyles.Selectable, true);
			SetStyle(ControlStyles.StandardDoubleClick, false);
			Size = new Size(75, 23);
		}

		public DialogResult DialogResult
		{
			get { return m_DialogResult; }
			set { m_DialogResult = value; }
		}

		public Image Image
		{
			get { return m_Image; }
			set
			{
				m_Image = value;
				Invalidate();
			}
		}

		public ContentAlignment ImageAlign
		{
			get { return m_ImageAlign; }
			set
			{
				m_ImageAlign = value;
				Invalidate();
			}
		}

		public ButtonType ButtonType
		{
			get { return m_ButtonType; }
			set
			{
				m_ButtonType = value;
				Invalidate();
			}
		}

		public void NotifyDefault(bool value)
		{
			m_IsDefault = value;
			Invalidate();
		}

		public void PerformClick()
		{
			if (Enabled && Visible)
				OnClick(EventArgs.Empty);
		}

		protected override void OnClick(EventArgs e)
		{
			Form form = FindForm();
			if (form != null && m_DialogResult != DialogResult.None)
				form.DialogResult = m_DialogResult;

			base.OnClick(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			Invalidate();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			m_Hot = true;
			Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			m_Hot = false;
			m_Pressed = false;
			Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				m_Pressed = true;
				Invalidate();
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			m_Pressed = false;
			Invalidate();
			base.OnMouseUp(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space)
			{
				m_Pressed = true;
				Invalidate();
			}
			base.OnKeyDown(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space && m_Pressed)
			{
				m_Pressed = false;
				Invalidate();
				PerformClick();
			}
			base.OnKeyUp(e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle bounds = ClientRectangle;
			bool hot = m_Hot && Enabled;

			if (BackgroundImage == null)
				PaintFace(g, bounds, hot, m_Pressed);
			PaintBorder(g, bounds, m_Pressed);
			if (m_IsDefault)
			{
				using (Pen pen = new Pen(SystemColors.Highlight))
				{
					g.DrawRectangle(pen, bounds.X + 1, bounds.Y + 1, bounds.Width - 3, bounds.Height - 3);
				}
			}

			if (m_ButtonType != null && m_ButtonType.ImageType == ButtonImageType.DropDown)
			{
				Color arrow = Enabled ? ForeColor : SystemColors.GrayText;
				int x = bounds.Width / 2;
				int y = bounds.Height / 2 - 1;
				using (SolidBrush brush = new SolidBrush(arrow))
				{
					g.FillPolygon(brush, new Point[] { new Point(x - 4, y - 1), new Point(x + 4, y - 1), new Point(x, y + 3) });
				}
			}

			if (m_Image != null)
			{
				Point p = AlignImage(m_Image.Size, bounds);
				if (Enabled)
					g.DrawImage(m_Image, p.X, p.Y, m_Image.Width, m_Image.Height);
				else
					ControlPaint.DrawImageDisabled(g, m_Image, p.X, p.Y, BackColor);
			}

			if (Text.Length > 0)
			{
				TextFormatFlags flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine;
				Rectangle textBounds = bounds;
				if (m_Pressed)
					textBounds.Offset(1, 1);
				TextRenderer.DrawText(g, Text, Font, textBounds, Enabled ? ForeColor : SystemColors.GrayText, flags);
			}

			if (Focused && ShowFocusCues)
				ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(bounds, -3, -3));

			base.OnPaint(e);
		}

		private Point AlignImage(Size size, Rectangle bounds)
		{
			int x;
			int y;
			int margin = 4;

			switch (m_ImageAlign)
			{
				case ContentAlignment.TopLeft:
				case ContentAlignment.MiddleLeft:
				case ContentAlignment.BottomLeft:
					x = bounds.Left + margin;
					break;
				case ContentAlignment.TopRight:
				case ContentAlignment.MiddleRight:
				case ContentAlignment.BottomRight:
					x = bounds.Right - margin - size.Width;
					break;
				default:
					x = bounds.Left + (bounds.Width - size.Width) / 2;
					break;
			}

			switch (m_ImageAlign)
			{
				case ContentAlignment.TopLeft:
				case ContentAlignment.TopCenter:
				case ContentAlignment.TopRight:
					y = bounds.Top + margin;
					break;
				case ContentAlignment.BottomLeft:
				case ContentAlignment.BottomCenter:
				case ContentAlignment.BottomRight:
					y = bounds.Bottom - margin - size.Height;
					break;
				default:
					y = bounds.Top + (bounds.Height - size.Height) / 2;
					break;
			}

			return new Point(x, y);
		}
	}
}
