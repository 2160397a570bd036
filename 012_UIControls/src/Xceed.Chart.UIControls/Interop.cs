using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
	/// <summary>
	/// The Win32 functions the UI controls call.
	/// </summary>
	internal class Interop
	{
		[DllImport( "user32.dll" )]
		internal static extern IntPtr GetWindowDC( IntPtr hwnd );

		[DllImport( "user32.dll" )]
		internal static extern int ReleaseDC( IntPtr hwnd, IntPtr hdc );

		[DllImport( "uxtheme.dll", CharSet = CharSet.Unicode )]
		internal static extern int GetCurrentThemeName( StringBuilder themeFileName, int maxNameChars, StringBuilder colorBuff, int maxColorChars, StringBuilder sizeBuff, int maxSizeChars );

		[DllImport( "user32.dll", EntryPoint = "ShowWindow" )]
		private static extern bool ShowWindowCore( IntPtr hwnd, int nCmdShow );

		/// <summary>
		/// Shows or hides a window without activating it. Where user32 is absent (Mono on
		/// Linux), the control of the handle is shown or hidden through Windows Forms.
		/// </summary>
		internal static bool ShowWindow( IntPtr hwnd, int nCmdShow )
		{
			try
			{
				return ShowWindowCore( hwnd, nCmdShow );
			}
			catch( DllNotFoundException )
			{
			}
			catch( EntryPointNotFoundException )
			{
			}

			Control control = Control.FromHandle( hwnd );
			if( control == null )
				return false;

			bool wasVisible = control.Visible;
			control.Visible = nCmdShow != 0;
			control.CreateControl();
			return wasVisible;
		}
	}

	/// <summary>
	/// Window messages.
	/// </summary>
	internal enum Msg
	{
		WM_MOUSEACTIVATE = 0x0021,
	}
}
