// Stand-in for Xceed.Editors.WinCalendar, MonthHeader, WeekDaysHeader and Margins (Xceed.Editors.dll): the month
// calendar a WinDatePicker drops down. The month header holds the previous/next buttons and a title button (which
// goes back to the month of today); under it the week days, then six weeks of days. A click on a day selects it.

using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Xceed.Editors
{
	public class WinCalendar : Control
	{
		private DateTime m_FirstMonth;
		private DateTime m_SelectedDate;
		private Margins m_Margins = new Margins(1, 1, 1, 1);
		private MonthHeader m_MonthHeader;
		private WeekDaysHeader m_WeekDaysHeader;

		internal event EventHandler DateClicked;

		public WinCalendar()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			BackColor = SystemColors.Window;
			m_SelectedDate = DateTime.Today;
			m_FirstMonth = new DateTime(m_SelectedDate.Year, m_SelectedDate.Month, 1);
			m_WeekDaysHeader = new WeekDaysHeader(this);
			m_MonthHeader = new MonthHeader(this);
			m_MonthHeader.PreviousButton.Click += new EventHandler(this.PreviousButton_Click);
			m_MonthHeader.NextButton.Click += new EventHandler(this.NextButton_Click);
			m_MonthHeader.TitleButton.Click += new EventHandler(this.TitleButton_Click);
			Controls.Add(m_MonthHeader.PreviousButton);
			Controls.Add(m_MonthHeader.NextButton);
			Controls.Add(m_MonthHeader.TitleButton);
			Size = GetPreferredSize(Size.Empty);
			ShowMonth();
		}

		public DateTime FirstMonth
		{
			get { return m_FirstMonth; }
			set
			{
				m_FirstMonth = new DateTime(value.Year, value.Month, 1);
				ShowMonth();
			}
		}

		public DateTime SelectedDate
		{
			get { return m_SelectedDate; }
			set
			{
				m_SelectedDate = value.Date;
				Invalidate();
			}
		}

		public Margins Margins
		{
			get { return m_Margins; }
			set
			{
				m_Margins = value;
				PerformLayout();
				Invalidate();
			}
		}

		public MonthHeader MonthHeader
		{
			get { return m_MonthHeader; }
		}

		public WeekDaysHeader WeekDaysHeader
		{
			get { return m_WeekDaysHeader; }
		}

		public override Size GetPreferredSize(Size proposedSize)
		{
			Size cell = CellSize;
			return new Size(m_Margins.Left + 7 * cell.Width + m_Margins.Right,
				m_Margins.Top + m_MonthHeader.Height + WeekDaysHeight + 6 * cell.Height + m_Margins.Bottom);
		}

		// The first day shown: the start of the week that holds the first of the month.
		private DateTime FirstVisibleDate
		{
			get
			{
				int first = (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
				int offset = ((int)m_FirstMonth.DayOfWeek - first + 7) % 7;
				return m_FirstMonth.AddDays(-offset);
			}
		}

		private Size CellSize
		{
			get
			{
				Size text = TextRenderer.MeasureText("30", Font);
				return new Size(text.Width + 8, text.Height + 3);
			}
		}

		private int WeekDaysHeight
		{
			get { return TextRenderer.MeasureText("W", m_WeekDaysHeader.Font != null ? m_WeekDaysHeader.Font : Font).Height + 4; }
		}

		private Rectangle DaysBounds
		{
			get
			{
				Size cell = CellSize;
				return new Rectangle(m_Margins.Left, m_Margins.Top + m_MonthHeader.Height + WeekDaysHeight, 7 * cell.Width, 6 * cell.Height);
			}
		}

		internal void ShowMonth()
		{
			m_MonthHeader.TitleButton.Text = m_FirstMonth.ToString("MMMM yyyy", CultureInfo.CurrentCulture);
			Invalidate();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			PerformLayout();
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			int height = m_MonthHeader.Height;
			int width = ClientSize.Width - m_Margins.Left - m_Margins.Right;
			m_MonthHeader.PreviousButton.Bounds = new Rectangle(m_Margins.Left, m_Margins.Top, height, height);
			m_MonthHeader.NextButton.Bounds = new Rectangle(m_Margins.Left + width - height, m_Margins.Top, height, height);
			m_MonthHeader.TitleButton.Bounds = new Rectangle(m_Margins.Left + height, m_Margins.Top, Math.Max(0, width - 2 * height), height);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Size cell = CellSize;
			Rectangle days = DaysBounds;
			DateTimeFormatInfo format = CultureInfo.CurrentCulture.DateTimeFormat;
			Font weekFont = m_WeekDaysHeader.Font != null ? m_WeekDaysHeader.Font : Font;
			int first = (int)format.FirstDayOfWeek;

			for (int i = 0; i < 7; i++)
			{
				Rectangle r = new Rectangle(days.Left + i * cell.Width, days.Top - WeekDaysHeight, cell.Width, WeekDaysHeight);
				string name = format.AbbreviatedDayNames[(first + i) % 7];
				TextRenderer.DrawText(g, name.Substring(0, Math.Min(2, name.Length)), weekFont, r, SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			}
			g.DrawLine(SystemPens.ControlDark, days.Left, days.Top - 1, days.Right, days.Top - 1);

			DateTime date = FirstVisibleDate;
			for (int i = 0; i < 42; i++, date = date.AddDays(1))
			{
				Rectangle r = new Rectangle(days.Left + (i % 7) * cell.Width, days.Top + (i / 7) * cell.Height, cell.Width, cell.Height);
				Color color = date.Month == m_FirstMonth.Month ? ForeColor : SystemColors.GrayText;
				if (date == m_SelectedDate)
				{
					g.FillRectangle(SystemBrushes.Highlight, r);
					color = SystemColors.HighlightText;
				}
				if (date == DateTime.Today)
					g.DrawRectangle(Pens.Red, r.X, r.Y, r.Width - 1, r.Height - 1);
				TextRenderer.DrawText(g, date.Day.ToString(CultureInfo.CurrentCulture), Font, r, color, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			}
			base.OnPaint(e);
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			Rectangle days = DaysBounds;
			if (e.Button != MouseButtons.Left || !days.Contains(e.Location))
				return;

			Size cell = CellSize;
			int index = ((e.Y - days.Top) / cell.Height) * 7 + (e.X - days.Left) / cell.Width;
			SelectDate(FirstVisibleDate.AddDays(index));
		}

		// Selects a day as a click on it does.
		internal void SelectDate(DateTime date)
		{
			SelectedDate = date;
			if (DateClicked != null)
				DateClicked(this, EventArgs.Empty);
		}

		private void PreviousButton_Click(object sender, EventArgs e)
		{
			FirstMonth = m_FirstMonth.AddMonths(-1);
		}

		private void NextButton_Click(object sender, EventArgs e)
		{
			FirstMonth = m_FirstMonth.AddMonths(1);
		}

		private void TitleButton_Click(object sender, EventArgs e)
		{
			FirstMonth = DateTime.Today;
		}
	}

	public class MonthHeader
	{
		private WinCalendar m_Owner;
		private int m_Height = 20;
		private WinButton m_PreviousButton = new WinButton();
		private WinButton m_NextButton = new WinButton();
		private WinButton m_TitleButton = new WinButton();

		internal MonthHeader(WinCalendar owner)
		{
			m_Owner = owner;
			m_PreviousButton.Text = "<";
			m_NextButton.Text = ">";
			m_PreviousButton.CanSelect = false;
			m_NextButton.CanSelect = false;
			m_TitleButton.CanSelect = false;
		}

		public int Height
		{
			get { return m_Height; }
			set
			{
				m_Height = value;
				m_Owner.PerformLayout();
				m_Owner.Invalidate();
			}
		}

		public WinButton PreviousButton
		{
			get { return m_PreviousButton; }
		}

		public WinButton NextButton
		{
			get { return m_NextButton; }
		}

		public WinButton TitleButton
		{
			get { return m_TitleButton; }
		}
	}

	public class WeekDaysHeader
	{
		private WinCalendar m_Owner;
		private Font m_Font;

		internal WeekDaysHeader(WinCalendar owner)
		{
			m_Owner = owner;
		}

		public Font Font
		{
			get { return m_Font; }
			set
			{
				m_Font = value;
				m_Owner.Invalidate();
			}
		}
	}

	public class Margins
	{
		private int m_Left;
		private int m_Top;
		private int m_Right;
		private int m_Bottom;

		public Margins(int left, int top, int right, int bottom)
		{
			m_Left = left;
			m_Top = top;
			m_Right = right;
			m_Bottom = bottom;
		}

		public int Left
		{
			get { return m_Left; }
		}

		public int Top
		{
			get { return m_Top; }
		}

		public int Right
		{
			get { return m_Right; }
		}

		public int Bottom
		{
			get { return m_Bottom; }
		}
	}
}
