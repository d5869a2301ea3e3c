using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ApplicationWaveForm.Tests
{
	/// <summary>
	/// The run folder of the tests that bind the plug-in in the test process, as the instrument's application manager
	/// lays it out (the files under the names the code builds; Mono keeps '\' as a plain character):
	/// the folder the AppMng stand-in answers with (AMNG_RUN_DIR) holds "SysFile\ModuleAddress_Simulation.txt"
	/// (one scope channel and the CRU on this machine), and the default eye mask that EyeMask() opens as
	/// Application.StartupPath + @"\ModuleAppDll\eyeMask.txt" lies beside the test host's folder.
	/// The files are the example host's (stubs/ExampleHost).
	/// </summary>
	public static class TestRunFolder
	{
		private static readonly object sync = new object();
		private static string folder;

		/// <summary>
		/// Makes the run folder once and points the AppMng stand-in at it; call it before BindModule.
		/// </summary>
		public static string Use()
		{
			lock (sync)
			{
				if (folder == null)
				{
					string exampleHost = ExampleHostFolder();
					folder = Path.Combine(Path.GetTempPath(), "ApplicationWaveForm.Tests.Run" + Guid.NewGuid().ToString("N"));
					Directory.CreateDirectory(folder);
					File.Copy(Path.Combine(exampleHost, "SysFile", "ModuleAddress_Simulation.txt"),
						Path.Combine(folder, "SysFile\\ModuleAddress_Simulation.txt"));
					string eyeMask = Application.StartupPath + @"\ModuleAppDll\eyeMask.txt";
					if (!File.Exists(eyeMask))
					{
						File.Copy(Path.Combine(exampleHost, "ModuleAppDll", "eyeMask.txt"), eyeMask);
					}
				}
				Environment.SetEnvironmentVariable("AMNG_RUN_DIR", folder);
				return folder;
			}
		}

		private static string ExampleHostFolder([CallerFilePath] string testFile = "")
		{
			return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(testFile), "..", "..", "stubs", "ExampleHost"));
		}
	}
}
