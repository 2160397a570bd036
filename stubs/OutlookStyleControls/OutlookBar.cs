// Stand-in for OutlookStyleControls.OutlookBar, OutlookBarButton and OutlookBarButtonCollection (ctlOutlookBar.cs):
// a bar of stacked buttons, ButtonHeight high each, drawn in the normal, hover or selected gradient with their image
// and text. A click on an enabled button selects it and raises Click with that button in ButtonClickEventArgs.

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace OutlookStyleControls
{
	public class OutlookBar : Control
	{
		public class ButtonClickEventArgs : EventArgs
		{
			private OutlookBarButton m_SelectedButton;

			public ButtonClickEventArgs(OutlookBarButton selectedButton)
			{
				m_SelectedButton = selectedButton;
			}

			public OutlookBarButton SelectedButton
			{
				get { return m_SelectedButton; }
			}
		}

		public delegate void ButtonClickEventHandler(object sender, ButtonClickEventArgs e);

		private OutlookBarButtonCollection m_Buttons;
		private OutlookBarButton m_SelectedButton;
		private OutlookBarButton m_HoverButton;
		private int m_ButtonHeight = 30;
		private Color m_GradientButtonNormalLight = Color.White;
		private Color m_GradientButtonNormalDark = SystemColors.ControlDark;
		private Color m_GradientButtonHoverLight = Color.White;
		private Color m_GradientButtonHoverDark = Color.Orange;
		private Color m_GradientButtonSelectedLight = Color.White;
		private Color m_GradientButtonSelectedDark = Color.DarkOrange;

		public new event ButtonClickEventHandler Click;

		public OutlookBar()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			m_Buttons = new OutlookBarButtonCollection(this);
		}

		public OutlookBarButtonCollection Buttons
		{
			get { return m_Buttons; }
		}

		public int ButtonHeight
		{
			get { return m_ButtonHeight; }
			set
			{
				m_ButtonHeight = value;
				Invalidate();
			}
		}

		public OutlookBarButton SelectedButton
		{
			get { return m_SelectedButton; }
			set
			{
				m_SelectedButton = value;
				Invalidate();
			}
		}

		public Color GradientButtonNormalLight
		{
			get { return m_GradientButtonNormalLight; }
			set { m_GradientButtonNormalLight = value; Invalidate(); }
		}

		public Color GradientButtonNormalDark
		{
			get { return m_GradientButtonNormalDark; }
			set { m_GradientButtonNormalDark = value; Invalidate(); }
		}

		public Color GradientButtonHoverLight
		{
			get { return m_GradientButtonHoverLight; }
			set { m_GradientButtonHoverLight = value; Invalidate(); }
		}

		public Color GradientButtonHoverDark
		{
			get { return m_GradientButtonHoverDark; }
			set { m_GradientButtonHoverDark = value; Invalidate(); }
		}

		public Color GradientButtonSelectedLight
		{
			get { return m_GradientButtonSelectedLight; }
			set { m_GradientButtonSelectedLight = value; Invalidate(); }
		}

		public Color GradientButtonSelectedDark
		{
			get { return m_GradientButtonSelectedDark; }
			set { m_GradientButtonSelectedDark = value; Invalidate(); }
		}

		// The button under a point of the bar, or null.
		private OutlookBarButton ButtonAt(Point p)
		{
			if (m_ButtonHeight <= 0 || p.Y < 0)
				return null;

			int index = p.Y / m_ButtonHeight;
			if (index < m_Buttons.Count)
				return m_Buttons[index];

			return null;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			OutlookBarButton hover = ButtonAt(e.Location);
			if (hover != m_HoverButton)
			{
				m_HoverButton = hover;
				Invalidate();
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			m_HoverButton = null;
			Invalidate();
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (e.Button != MouseButtons.Left)
				return;

			OutlookBarButton button = ButtonAt(e.Location);
			if (button == null || !button.Enabled)
				return;

			SelectedButton = button;
			OnButtonClick(new ButtonClickEventArgs(button));
		}

		protected virtual void OnButtonClick(ButtonClickEventArgs e)
		{
			if (Click != null)
				Click(this, e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(BackColor);

			for (int i = 0; i < m_Buttons.Count; i++)
			{
				OutlookBarButton button = m_Buttons[i];
				Rectangle r = new Rectangle(0, i * m_ButtonHeight, Width, m_ButtonHeight);
				if (r.Width <= 0 || r.Height <= 0)
					continue;

				Color light = m_GradientButtonNormalLight;
				Color dark = m_GradientButtonNormalDark;
				if (button == m_SelectedButton)
				{
					light = m_GradientButtonSelectedLight;
					dark = m_GradientButtonSelectedDark;
				}
				else if (button == m_HoverButton && button.Enabled)
				{
					light = m_GradientButtonHoverLight;
					dark = m_GradientButtonHoverDark;
				}

				using (LinearGradientBrush brush = new LinearGradientBrush(r, light, dark, LinearGradientMode.Vertical))
				{
					g.FillRectangle(brush, r);
				}
				g.DrawLine(SystemPens.ControlDark, r.Left, r.Bottom - 1, r.Right, r.Bottom - 1);

				int x = 4;
				if (button.Image != null)
				{
					int y = r.Top + (r.Height - button.Image.Height) / 2;
					g.DrawImage(button.Image, x, y, button.Image.Width, button.Image.Height);
					x += button.Image.Width + 4;
				}
				Rectangle textBounds = new Rectangle(x, r.Top, Math.Max(0, r.Width - x), r.Height);
				TextRenderer.DrawText(g, button.Text, Font, textBounds, button.Enabled ? ForeColor : SystemColors.GrayText,
					TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
			}

			base.OnPaint(e);
		}
	}

	public class OutlookBarButton
	{
		private OutlookBar m_Owner;
		private bool m_Enabled = true;
		private Image m_Image;
		private object m_Tag;
		private string m_Text = string.Empty;

		public OutlookBarButton()
		{
		}

		internal OutlookBar Owner
		{
			get { return m_Owner; }
			set { m_Owner = value; }
		}

		public bool Enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; Repaint(); }
		}

		public Image Image
		{
			get { return m_Image; }
			set { m_Image = value; Repaint(); }
		}

		public object Tag
		{
			get { return m_Tag; }
			set { m_Tag = value; }
		}

		public string Text
		{
			get { return m_Text; }
			set { m_Text = value == null ? string.Empty : value; Repaint(); }
		}

		private void Repaint()
		{
			if (m_Owner != null)
				m_Owner.Invalidate();
		}
	}

	public class OutlookBarButtonCollection
	{
		private OutlookBar m_Owner;
		private List<OutlookBarButton> m_Buttons = new List<OutlookBarButton>();

		internal OutlookBarButtonCollection(OutlookBar owner)
		{
			m_Owner = owner;
		}

		public int Count
		{
			get { return m_Buttons.Count; }
		}

		public OutlookBarButton this[int index]
		{
			get { return m_Buttons[index]; }
		}

		public void Add(OutlookBarButton button)
		{
			m_Buttons.Add(button);
			button.Owner = m_Owner;
			m_Owner.Invalidate();
		}

		public void Clear()
		{
			foreach (OutlookBarButton button in m_Buttons)
				button.Owner = null;
			m_Buttons.Clear();
			m_Owner.Invalidate();
		}
	}
}
