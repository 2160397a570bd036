// Stand-in for Xceed.Editors.WinTextBoxBase (Xceed.Editors.dll): a themed box whose text is edited in its
// TextBoxArea, a borderless TextBox that fills the box beside the side buttons. The box's Text, key events and
// focus are those of the TextBoxArea.

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Editors
{
	public class WinTextBoxBase : WinButtonContainerControl
	{
		private TextBox m_TextBoxArea;

		public WinTextBoxBase()
		{
			m_TextBoxArea = new TextBox();
			m_TextBoxArea.BorderStyle = BorderStyle.None;
			m_TextBoxArea.Dock = DockStyle.Fill;
			m_TextBoxArea.TextChanged += new EventHandler(this.TextBoxArea_TextChanged);
			m_TextBoxArea.KeyDown += new KeyEventHandler(this.TextBoxArea_KeyDown);
			m_TextBoxArea.KeyPress += new KeyPressEventHandler(this.TextBoxArea_KeyPress);
			m_TextBoxArea.KeyUp += new KeyEventHandler(this.TextBoxArea_KeyUp);
			Controls.Add(m_TextBoxArea);
			Size = new Size(100, 20);
		}

		public TextBox TextBoxArea
		{
			get { return m_TextBoxArea; }
		}

		public override string Text
		{
			get { return m_TextBoxArea.Text; }
			set { m_TextBoxArea.Text = value; }
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			m_TextBoxArea.Focus();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			m_TextBoxArea.Font = Font;
		}

		private void TextBoxArea_TextChanged(object sender, EventArgs e)
		{
			OnTextChanged(e);
		}

		private void TextBoxArea_KeyDown(object sender, KeyEventArgs e)
		{
			OnKeyDown(e);
		}

		private void TextBoxArea_KeyPress(object sender, KeyPressEventArgs e)
		{
			OnKeyPress(e);
		}

		private void TextBoxArea_KeyUp(object sender, KeyEventArgs e)
		{
			OnKeyUp(e);
		}
	}
}
