using System;
using System.Windows;
using System.Windows.Forms;
using Xceed.Editors;
using Umbrae.Windows.Forms;

namespace mitaVio
{
	/// <summary>
	/// WinFormFunctions class.
	/// </summary>
	public class WinFormFunctions
	{
		public WinFormFunctions()
		{
		}

		#region button
		/// <summary>
		/// The button is also made visible, so a hidden button shows once it is positioned.
		/// </summary>
		public static void ButtonSetup(Button ctl, int left, int top, int tabIndex)
		{
			ctl.Left=left;
			ctl.Top=top;
			ctl.TabIndex=tabIndex;
			ctl.Visible=true;
		}
		#endregion

		#region read only control

		/// <summary>
		/// SetControlReadOnly
		/// </summary>
		/// <param name="ctl"></param>
		public static void SetControlReadOnly(RichTextBox ctl)
		{
			ctl.ReadOnly=true;
			ctl.BackColor=ColorFunctions.Form_Control_BackReadOnlyColor;
		}

		/// <summary>
		/// SetControlReadOnly
		/// </summary>
		/// <param name="ctl"></param>
		public static void SetControlReadOnly(TextBox ctl)
		{
			ctl.ReadOnly=true;
			ctl.BackColor=ColorFunctions.Form_Control_BackReadOnlyColor;
		}

		/// <summary>
		/// SetControlReadOnly
		/// </summary>
		/// <param name="ctl"></param>
		public static void SetControlReadOnly(ComboBox ctl)
		{
			// ComboBox has no ReadOnly property, so it is disabled instead, and the user can no
			// longer focus it or open the list. DateTimePicker below is handled the same way.
			ctl.Enabled=false;
			ctl.BackColor=ColorFunctions.Form_Control_BackReadOnlyColor;
		}

		/// <summary>
		/// SetControlReadOnly
		/// </summary>
		/// <param name="ctl"></param>
		public static void SetControlReadOnly(NumericUpDown ctl)
		{
			ctl.ReadOnly=true;
			ctl.BackColor=ColorFunctions.Form_Control_BackReadOnlyColor;
		}

		/// <summary>
		/// SetControlReadOnly
		/// </summary>
		/// <param name="ctl"></param>
		public static void SetControlReadOnly(DateTimePicker ctl)
		{
			ctl.Enabled=false;
			ctl.BackColor=ColorFunctions.Form_Control_BackReadOnlyColor;
		}


		#endregion

		#region active control

		/// <summary>
		/// SetControlEnter
		/// </summary>
		/// <param name="ctl"></param>
		public static void SetControlEnter(RichTextBox ctl)
		{
			// Read-only controls keep the read-only back colour while focused.
			if (ctl.ReadOnly==false)
				ctl.BackColor=ColorFunctions.Form_Control_BackEnterColor;
		}

		/// <summary>
		/// SetControlEnter
		/// </summary>
		/// <param name="ctl"></param>
		public static void SetControlEnter(WinDatePicker ctl)
		{
		}

		/// <summary>
		/// SetControlEnter
		/// </summary>
		/// <param name="ctl"></param>
		public static void SetControlEnter(TextBox ctl)
		{
			if (ctl.ReadOnly==false)
				ctl.BackColor=ColorFunctions.Form_Control_BackEnterColor;

			// Selecting everything on entry lets typing replace the whole value.
			ctl.SelectAll();
		}

		/// <summary>
		/// SetControlEnter
		/// </summary>
		/// <param name="ctl"></param>
		public static void SetControlEnter(ComboBox ctl)
		{
		}

		/// <summary>
		/// SetControlEnter
		/// </summary>
		/// <param name="ctl"></param>
		public static void SetControlEnter(NumericUpDown ctl)
		{
			// NumericUpDown only gets Select here. Its colour is never changed on enter or leave.
			ctl.Select();
		}

		/// <summary>
		/// SetControlEnter
		/// </summary>
		/// <param name="ctl"></param>
		public static void SetControlEnter(DateTimePicker ctl)
		{
		}

		/// <summary>
		/// SetControlEnter
		/// </summary>
		/// <param name="ctl"></param>
		public static void SetControlEnter(DateTimeSlicker ctl)
		{
		}
		#endregion

		#region deactive control
		/// <summary>
		/// SetControlLeave
		/// </summary>
		/// <param name="ctl"></param>
		public static void SetControlLeave(RichTextBox ctl)
		{
			// Only editable controls get the default colour back, so a read-only box keeps its
			// read-only colour after leaving.
			if (ctl.ReadOnly==false)
				ctl.BackColor=ColorFunctions.Form_Control_BackDefaultColor;
		}

		/// <summary>
		/// SetControlLeave
		/// </summary>
		/// <param name="ctl"></param>
		public static void SetControlLeave(TextBox ctl)
		{
			if (ctl.ReadOnly==false)
				ctl.BackColor=ColorFunctions.Form_Control_BackDefaultColor;
		}

		/// <summary>
		/// SetControlLeave
		/// </summary>
		/// <param name="ctl"></param>
		public static void SetControlLeave(WinDatePicker ctl)
		{
		}

		/// <summary>
		/// SetControlLeave
		/// </summary>
		/// <param name="ctl"></param>
		public static void SetControlLeave(ComboBox ctl)
		{
		}

		/// <summary>
		/// SetControlLeave
		/// </summary>
		/// <param name="ctl"></param>
		public static void SetControlLeave(NumericUpDown ctl)
		{
		}

		/// <summary>
		/// SetControlLeave
		/// </summary>
		/// <param name="ctl"></param>
		public static void SetControlLeave(DateTimePicker ctl)
		{
		}

		/// <summary>
		/// SetControlLeave
		/// </summary>
		/// <param name="ctl"></param>
		public static void SetControlLeave(DateTimeSlicker ctl)
		{
		}
		#endregion

		/// <summary>
		/// Meant for KeyPress filtering. It passes digits, '.', Backspace, Enter and Escape, and
		/// accepts any number of dots. char.IsDigit also accepts non-Latin decimal digits.
		/// </summary>
		public static bool IsKey_Number(char pressedChar)
		{
			if (pressedChar=='.')
				return true;
            
			if (char.IsDigit(pressedChar))
				return true;

			if (pressedChar==((char) Keys.Back))
				return true;

			if (pressedChar==((char) Keys.Return))
				return true;

			if (pressedChar==((char) Keys.Escape))
				return true;

			if (pressedChar=='.')
				return true;

			return false;
		}

		/// <summary>
		/// No minus sign passes, so negative values cannot be typed.
		/// </summary>
		public static bool IsKey_Double(TextBox ctl, char pressedChar)
		{
			if (char.IsDigit(pressedChar))
				return true;
            
			if (pressedChar=='.')
			{
				// The check looks at the whole current Text and ignores any selection the key
				// would overwrite.
				if (ctl.Text.IndexOf(".")>=0)
					return false;

				return true;
			}

			if (pressedChar==((char) Keys.Back))
				return true;

			if (pressedChar==((char) Keys.Return))
				return true;

			if (pressedChar==((char) Keys.Escape))
				return true;

			// "."
			if (pressedChar=='.')
				return true;

			return false;
		}

	}
}
