using System;
using System.IO;
using ralbeMex;
using Xunit;

// AppSettings is static state shared by every test: run the tests one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace cbpClient.Tests
{
	/// <summary>
	/// Points AppSettings at a copy of the program's config file and at a new database file of its own,
	/// in a temp folder that goes away with the test.
	/// </summary>
	public sealed class TestFiles : IDisposable
	{
		/// <summary>
		/// Read once, before any instance repoints it, so Dispose can restore the program's own
		/// path.
		/// </summary>
		static readonly string ShippedConfig = AppSettings.Config_FileName;

		public readonly string Folder;

		public TestFiles()
		{
			// A new GUID each time, so the copy below never finds the file already there.
			Folder = Path.Combine(Path.GetTempPath(), "cbpClientTest_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Folder);
			AppSettings.Config_FileName = Path.Combine(Folder, "cbpClient.exe.config");
			File.Copy(ShippedConfig, AppSettings.Config_FileName);
			AppSettings.Database_FileName = Path.Combine(Folder, "cbpClient.db");
			// AppSettings.Load() reads the database's name from the config: there too, the test's own file
			AppConfig config = new AppConfig();
			config.LoadFile(AppSettings.Config_FileName);
			config.SetValue("Database_FileName", AppSettings.Database_FileName);
			config.SaveFile();
		}

		public void Dispose()
		{
			AppSettings.Config_FileName = ShippedConfig;
			// A failed delete leaves the folder behind rather than failing the test.
			try { Directory.Delete(Folder, true); } catch { }
		}
	}
}
