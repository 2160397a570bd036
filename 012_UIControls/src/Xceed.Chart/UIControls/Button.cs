/*
 * A flat, owner-painted button in which mouse, focus and enabled-state events set hover and
 * pressed flags, and the mouse, focus and style handlers then call Refresh. OnPaint clears to the
 * parent's color and calls DrawButton. DrawButton chooses the background by Style, either a filled
 * rectangle with a border drawn by DrawHelper or a horizontal gradient with a path outline from
 * CreatePath, and then draws centered text and the focus rectangle. The pressed look needs both
 * the pressed and the hover flag, so dragging off the button while holding it down shows the
 * normal look again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
	/// <summary>
	/// Summary description for Button.
	/// </summary>
	[ToolboxItem(false), EditorBrowsable(EditorBrowsableState.Never)]
	public partial class Button : System.Windows.Forms.Button
	{
		internal ButtonStyle m_Style;
		internal Border m_Border;
		internal System.Drawing.StringFormat m_Format;
		/// <summary>
		/// While the left button is held, OnMouseMove recomputes this flag from the cursor
		/// position.
		/// </summary>
		internal bool m_bMouseOver;
		internal bool m_bMouseDown;
		internal bool m_bSpacePressed;
		/// <summary>
		/// These two colors serve as the border pens and as the two stops of the Rounded gradient.
		/// </summary>
		internal System.Drawing.Color m_LightColor;
		internal System.Drawing.Color m_DarkColor;

		public Button()
		{
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);

			TabStop = true;
			m_Format = new StringFormat();

			m_Format.LineAlignment = StringAlignment.Center;
			m_Format.Alignment = StringAlignment.Center;
			m_Format.FormatFlags = StringFormatFlags.NoWrap;
			// With HotkeyPrefix.Show, an '&' in Text is drawn as an underline under the next
			// character instead of being printed.
			m_Format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			m_Format.Trimming = StringTrimming.Character;

			m_bMouseOver = false;
			m_bMouseDown = false;
			m_Style = ButtonStyle.Default;
			m_LightColor = SystemColors.ControlLightLight;
			m_DarkColor = SystemColors.ControlDarkDark;
			m_Border = Border.Flat;
		}

		
		protected override void OnLostFocus(EventArgs e)
		{
			// Losing focus clears both flags so the button is not left drawn as hovered or
			// pressed.
			m_bMouseOver = false;
			m_bMouseDown = false;
			Refresh();
			base.OnLostFocus (e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			Refresh();
			base.OnGotFocus (e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			// Clearing to the parent's back color first means areas the Rounded style's path does
			// not cover show the parent's color. Painting needs Parent to be set, or this line
			// throws.
			e.Graphics.Clear (Parent.BackColor);
			
			DrawButton(e.Graphics);
			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			m_bMouseOver = true;
			Refresh();
			base.OnMouseEnter (e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			m_bMouseOver = false;
			Refresh();
			base.OnMouseLeave (e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				m_bMouseDown = true;
				Refresh();
			}
			base.OnMouseDown (e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				m_bMouseDown = false;
				Refresh();
			}
			base.OnMouseUp (e);
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			// Both flags are reset when Enabled changes, but no Refresh is issued here.
			m_bMouseDown = false;
			m_bMouseOver = false;
			base.OnEnabledChanged (e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// Move events during a press keep arriving after the pointer leaves the button, so
				// the hover flag switches off and the pressed look is dropped.
				Point p = PointToClient(Control.MousePosition);
				if (ClientRectangle.Contains(p))
					m_bMouseOver = true;
				else
					m_bMouseOver = false;
				Refresh();
			}

			base.OnMouseMove (e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space)
				m_bSpacePressed = true;

			base.OnKeyDown (e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space)
				m_bSpacePressed = false;

			base.OnKeyUp (e);
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ApplyStyle( ControlStyles style, bool apply )
		{
			SetStyle( style, apply );
		}

		internal void Recreate()
		{
			RecreateHandle();
		}
		
		protected virtual void DrawButton(System.Drawing.Graphics g)
		{
			switch (m_Style)
			{
				case ButtonStyle.Default:
					DrawDefaultButton(g);
					break;
				case ButtonStyle.Rounded:
					DrawRoundedButton(g);
					break;
			}

			Rectangle r = ClientRectangle;
			// The text is shifted only when the button is both pressed and under the pointer.
			DrawText(g, r, ForeColor, m_bMouseDown && m_bMouseOver);

			if (Focused)
			{
				// The focus rectangle is inset 3 pixels from the client edges.
				r.Inflate(-3, -3);
				ControlPaint.DrawFocusRectangle(g, r, ForeColor, BackColor);
			}
		}
		
		protected virtual void DrawText(Graphics g, Rectangle r, Color c, bool offset)
		{
			if (offset)
				r.Offset(1, 1);
			
			SolidBrush b = new SolidBrush(c);

			// A Marlett caption gets one more 1-pixel shift, so when pressed it moves 2 pixels in
			// all.
			if (Font.Name == "Marlett")
				r.Offset(1, 1);


			g.DrawString(Text, Font, b, r, m_Format);
			b.Dispose();
		}

		internal void DrawDefaultButton(Graphics g)
		{
			Color c1 = BackColor;
			// The background is BackColor normally, ControlPaint.Light when hovered, and
			// LightLight when hovered and pressed; both Border cases choose the same color.
			if (m_bMouseOver)
			{
				if (m_bMouseDown)
				{
					switch (m_Border)
					{
						case Border.Flat:
							c1 = ControlPaint.LightLight(BackColor);
							break;
						default:
							c1 = ControlPaint.LightLight(BackColor);
							break;
					}
				}
				else
				{
					c1 = ControlPaint.Light(BackColor);
				}
			}

			g.Clear(c1);

			Pen lightPen = new Pen(m_LightColor);
			Pen darkPen = new Pen(m_DarkColor);
			// Width - 1 and Height - 1 keep the right and bottom border lines inside the client
			// area.
			Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
			DrawHelper.DrawBorder(g, r, m_Border, lightPen, darkPen);
			
			lightPen.Dispose();
			darkPen.Dispose();

		}
		
		internal void DrawRoundedButton(Graphics g)
		{
			LinearGradientBrush br = new 
				LinearGradientBrush(ClientRectangle, m_LightColor, m_DarkColor, LinearGradientMode.Horizontal);

			// When pressed, the gradient is reversed to run from dark to light.
			if (m_bMouseOver && m_bMouseDown)
				br.LinearColors = new Color[]{m_DarkColor, m_LightColor};

			g.FillRectangle(br, ClientRectangle);
			br.Dispose();

			Pen p = new Pen(m_DarkColor);
			Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
			GraphicsPath gp = CreatePath(r);
			g.DrawPath(p, gp);
			gp.Dispose();
			p.Dispose();
		}
		
		
		[DefaultValue(ButtonStyle.Default)]
		public ButtonStyle Style
		{
			get { return m_Style; }
			set
			{
				// Setting the same style again skips the repaint.
				if (m_Style == value)
					return;
				m_Style = value;
				this.Refresh();
			}
		}

		public System.Drawing.Color DarkBorder
		{
			get { return m_DarkColor; }
			set
			{
				m_DarkColor = value;
				Refresh();
			}
		}

		/// <summary>
		/// The designer serializes DarkBorder only when it differs from ControlDarkDark, the value
		/// set in the constructor.
		/// </summary>
		private bool ShouldSerializeDarkBorder()
		{
			return m_DarkColor != SystemColors.ControlDarkDark;
		}

		public System.Drawing.Color LightBorder
		{
			get { return m_LightColor; }
			set
			{
				m_LightColor = value;
				Refresh();
			}
		}

		/// <summary>
		/// The same rule applies to LightBorder against ControlLightLight.
		/// </summary>
		private bool ShouldSerializeLightBorder()
		{
			return m_LightColor != SystemColors.ControlLightLight;
		}

		[DefaultValue(Border.Flat)]
		public Border Border
		{
			get { return m_Border; }
			set
			{
				m_Border = value;
				Refresh();
			}
		}
	}
}
