// Stand-in for Umbrae.Windows.Forms.DateTimeSlicker (Umbrae): a date picker. The callers use only the members of
// DateTimePicker (Value, Checked, ShowCheckBox, ValueChanged) and cast it to DateTimePicker (MainForm2.cs).
// It shows the short date: every form gives it 105-120 pixels and sets no format.

using System.Windows.Forms;

namespace Umbrae.Windows.Forms
{
	public class DateTimeSlicker : DateTimePicker
	{
		public DateTimeSlicker()
		{
			Format = DateTimePickerFormat.Short;
		}
	}
}
