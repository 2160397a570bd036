/*
 * Launches a file through the shell by starting a Process with the path as its file name: either
 * the help file, whose path joins two AppSettings values, or any document name a caller passes in.
 * Paths with a space after the first character are wrapped in double quotes first. Any failure to
 * start is caught and shown in a message box rather than thrown.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Diagnostics;
using ralbeMex;

namespace mitaVio
{
	#region ShellFunctions class

	/// <summary>
	/// ShellFunctions class.
	/// </summary>
	public class ShellFunctions
	{
		public ShellFunctions()
		{
		}

		// open help manual
		public static void OpenHelpManual()
		{
			string helpPath=AppSettings.Application_BaseDirectory+AppSettings.App_Help_File_StandardEdition;
			Process process=null;

			// When the help file is absent, nothing happens: no process starts and no message
			// appears.
			if (System.IO.File.Exists(helpPath)==true)
			{
				try
				{
					process=new Process();
					process.EnableRaisingEvents=false;
					if (helpPath.IndexOf(" ")>0)
						process.StartInfo.FileName="\""+helpPath+"\"";
					else
						process.StartInfo.FileName=helpPath;
					process.Start();
				}
				catch (Exception e)
				{
					process=null;
					MessageBox.Show ("ERROR: "+e.Message+"\r\nPlease install Adobe Acrobat Reader in order to view the help file.");
				}
				process=null;
			}

		}

		// open something
		public static void OpenSomething(string documentName)
		{
			Process process=null;

			try
			{
				process=new Process();
				process.EnableRaisingEvents=false;
				if (documentName.IndexOf(" ")>0)
					process.StartInfo.FileName="\""+documentName+"\"";
				else
					process.StartInfo.FileName=documentName;
				process.Start();
			}
			catch (Exception e)
			{
				process=null;
				MessageBox.Show ("ERROR: "+e.Message+"\r\nPlease install Adobe Acrobat Reader in order to view the help file.");
			}
			process=null;

		}

	}

	#endregion
}
