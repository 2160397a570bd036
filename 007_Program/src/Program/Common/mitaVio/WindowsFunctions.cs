using System;
using System.Windows;
using System.Security.Principal;

namespace mitaVio
{
	/// <summary>
	/// WindowsFunctions class.
	/// </summary>
	public class WindowsFunctions
	{
		public WindowsFunctions()
		{
		}

		/// <summary>
		/// get the logged in user name
		/// </summary>
		/// <returns></returns>
		public static string GetUserName()
		{
			int p=0;
			string UserName= string.Empty;

			UserName=  WindowsIdentity.GetCurrent().Name.ToString();
			if (UserName.IndexOf("\\") >= 0 )
			{
				p = UserName.LastIndexOf("\\") ;
				UserName = UserName.Substring( p + 1 , UserName.Length - ( p + 1 ) );
			}
			return UserName ;
		}

		/// <summary>
		/// Gets the application base directory.
		/// </summary>
		/// <returns>path of the application base directory.</returns>
		public static string GetDefaultAppPath()
		{
			string basePath=AppDomain.CurrentDomain.BaseDirectory.ToString();

			return basePath;
		}

	}
}
