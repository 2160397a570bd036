// Stand-in for Xceed.Editors.WinDatePicker (Xceed.Editors.dll): a WinTextBox that holds a date. The date shows as
// text (NullDateString while the value is NullDate), is typed in the TextBoxArea (read when Enter is pressed or the
// box is left) or picked in the drop-down calendar, DropDownControl, that the drop-down button opens.

using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Xceed.Editors
{
	public class WinDatePicker : WinTextBox, ISupportInitialize
	{
		private WinCalendar m_DropDownControl;
		private ToolStripDropDown m_DropDown;
		private DateTime m_Value = DateTime.Today;
		private DateTime m_NullDate = DateTime.MinValue;
		private string m_NullDateString = string.Empty;
		private bool m_Initializing;

		public event EventHandler ValueChanged;

		public WinDatePicker()
		{
			m_DropDownControl = new WinCalendar();
			m_DropDownControl.DateClicked += new EventHandler(this.DropDownControl_DateClicked);
			TextBoxArea.Leave += new EventHandler(this.TextBoxArea_Leave);
			ShowValue();
		}

		public WinCalendar DropDownControl
		{
			get { return m_DropDownControl; }
		}

		public DateTime Value
		{
			get { return m_Value; }
			set
			{
				bool changed = value != m_Value;
				m_Value = value;
				ShowValue();
				if (changed && !m_Initializing)
					OnValueChanged(EventArgs.Empty);
			}
		}

		public DateTime NullDate
		{
			get { return m_NullDate; }
			set
			{
				m_NullDate = value;
				ShowValue();
			}
		}

		public string NullDateString
		{
			get { return m_NullDateString; }
			set
			{
				m_NullDateString = value == null ? string.Empty : value;
				ShowValue();
			}
		}

		public void BeginInit()
		{
			m_Initializing = true;
		}

		public void EndInit()
		{
			m_Initializing = false;
		}

		protected virtual void OnValueChanged(EventArgs e)
		{
			if (ValueChanged != null)
				ValueChanged(this, e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
				ReadText();
			base.OnKeyDown(e);
		}

		protected override void OnDropDown()
		{
			ReadText();
			if (m_Value != m_NullDate)
			{
				m_DropDownControl.SelectedDate = m_Value;
				m_DropDownControl.FirstMonth = new DateTime(m_Value.Year, m_Value.Month, 1);
			}

			if (m_DropDown == null)
			{
				ToolStripControlHost host = new ToolStripControlHost(m_DropDownControl);
				host.AutoSize = false;
				host.Margin = Padding.Empty;
				host.Padding = Padding.Empty;
				m_DropDown = new ToolStripDropDown();
				m_DropDown.Padding = Padding.Empty;
				m_DropDown.Items.Add(host);
			}
			m_DropDownControl.Font = Font;
			m_DropDownControl.Size = m_DropDownControl.GetPreferredSize(Size.Empty);
			m_DropDown.Items[0].Size = m_DropDownControl.Size;
			m_DropDown.Show(this, new Point(0, Height));
		}

		// Shows the value as text: the NullDateString for the NullDate, else the short date.
		private void ShowValue()
		{
			if (m_Value == m_NullDate && m_NullDateString.Length > 0)
				TextBoxArea.Text = m_NullDateString;
			else
				TextBoxArea.Text = m_Value.ToString("d", CultureInfo.CurrentCulture);
		}

		// Takes the typed text as the value: empty or the NullDateString is the NullDate, a date is the date;
		// anything else puts the value back.
		private void ReadText()
		{
			string text = TextBoxArea.Text.Trim();
			DateTime typed;

			if (text.Length == 0 || text == m_NullDateString)
				Value = m_NullDate;
			else if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out typed))
				Value = typed;
			else
				ShowValue();
		}

		private void TextBoxArea_Leave(object sender, EventArgs e)
		{
			ReadText();
		}

		private void DropDownControl_DateClicked(object sender, EventArgs e)
		{
			if (m_DropDown != null)
				m_DropDown.Close();
			Value = m_DropDownControl.SelectedDate;
			TextBoxArea.Focus();
		}
	}
}
