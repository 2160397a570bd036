using System;
using System.IO;

namespace mitaVio
{
	#region FileFunctions class

	/// <summary>
	/// FileFunctions class.
	/// </summary>
	public class FileFunctions
	{
		public FileFunctions()
		{
		}

		// append a time-stamped line to a text file, creating the file when it is missing
		public static void WriteText(string fileName, string text)
		{
			string logDate = DateTime.Now.ToString(@"MM-dd-yyyy HH:mm:ss");

			StreamWriter streamWriter = new StreamWriter(fileName, true);
			streamWriter.WriteLine(logDate + @" - " + text);
			streamWriter.Flush();
			streamWriter.Close();
		}

	}

	#endregion
}
