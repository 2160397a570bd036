/*
 * Thin wrappers over MessageBox.Show. The info, warning and yes/no/cancel dialogs take the
 * application name from AppSettings as their caption. ShowWarningForm lets the caller choose the
 * caption and can be shown without an owner window.
 */
using System;
using System.Windows.Forms;
using ralbeMex;

namespace mitaVio
{
	#region DialogFunctions class

	/// <summary>
	/// DialogFunctions class.
	/// </summary>
	public class DialogFunctions
	{
		public DialogFunctions()
		{
		}

		public static void ShowInfoMsg(IWin32Window owner, string message)
		{
			MessageBox.Show(owner, message, AppSettings.Application_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public static void ShowWarningMsg(IWin32Window owner, string message)
		{
			MessageBox.Show(owner, message, AppSettings.Application_Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public static void ShowWarningForm(string message, string caption)
		{
			MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public static void ShowWarningForm(IWin32Window owner, string message, string caption)
		{
			MessageBox.Show(owner, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Returns DialogResult.Yes, No or Cancel, so the caller can tell cancelling apart from
		/// declining.
		/// </summary>
		public static DialogResult ShowYesNoCancelMsg(IWin32Window owner, string message)
		{
			return MessageBox.Show(owner, message, AppSettings.Application_Name, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
		}

	}

	#endregion
}
