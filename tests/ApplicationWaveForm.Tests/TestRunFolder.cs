using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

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
		/// Makes the run folder once and points the AppMng stand-in at it.
		/// </summary>
		private static void Use()
		{
			// The lock makes the folder once per process even when test classes run in parallel.
			lock (sync)
			{
				if (folder == null)
				{
					string exampleHost = ExampleHostFolder();
					folder = Path.Combine(Path.GetTempPath(), "ApplicationWaveForm.Tests.Run" + Guid.NewGuid().ToString("N"));
					Directory.CreateDirectory(folder);
					File.Copy(Path.Combine(exampleHost, "SysFile", "ModuleAddress_Simulation.txt"),
						Path.Combine(folder, "SysFile\\ModuleAddress_Simulation.txt"));
					// An existing mask is kept, and a copied one is not removed.
					string eyeMask = Application.StartupPath + @"\ModuleAppDll\eyeMask.txt";
					if (!File.Exists(eyeMask))
					{
						File.Copy(TrackedEyeMask, eyeMask);
					}
				}
				// The variable is set on every call, so each binding in this process sees the
				// folder.
				Environment.SetEnvironmentVariable("AMNG_RUN_DIR", folder);
			}
		}

		/// <summary>
		/// The default eye mask as the repository holds it (the example host's build copies it beside the host).
		/// </summary>
		internal static string TrackedEyeMask
		{
			get { return Path.Combine(ExampleHostFolder(), "..", "..", "001_ApplicationWaveForm", "ModuleAppDll", "eyeMask.txt"); }
		}

		internal static string ExampleHostFolder([CallerFilePath] string testFile = "")
		{
			// CallerFilePath is filled in at compile time with this source file's path. The
			// example host is therefore found from the source tree, which must exist at run time.
			// Callers pass no argument.
			return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(testFile), "..", "..", "stubs", "ExampleHost"));
		}

		/// <summary>
		/// The channel BindModule binds.
		/// </summary>
		public static readonly IntPtr Channel = new IntPtr(1);

		/// <summary>
		/// Binds one channel in this run folder as the application manager does (in the Shown event of a host window on a
		/// window thread of its own; BindModule reaches the board stand-in at port 63802 + channel index and the CRU at 63803),
		/// gives the module and its main window to the test and shuts the module down; fails instead of hanging when the
		/// calls do not return in time.
		/// </summary>
		internal static void BindModule(Action<CApplicationWaveForm, WaveFormResult> test, int seconds = 60, string boardOptions = "")
		{
			Use();
			Exception error = null;
			// The board listens until the window thread has ended or timed out.
			using (new BoardStandIn("--ports 63802,63803 " + boardOptions))
			{
				var thread = new Thread(() =>
				{
					using (var area = new Form())
					{
						// Binding waits for Shown, when the area's handle exists and its message
						// loop runs.
						area.Shown += (sender, e) =>
						{
							var module = new CApplicationWaveForm();
							try
							{
								Assert.Equal(0u, module.BindModule(area.Handle, 1, new[] { Channel }));
								// GetWindowInfo returns a pointer to the window handle, and
								// ReadIntPtr reads that handle.
								test(module, (WaveFormResult)Control.FromHandle(Marshal.ReadIntPtr(module.GetWindowInfo(Channel))));
							}
							catch (Exception exception)
							{
								// An exception on the window thread would not reach xUnit. It is
								// kept here and rethrown on the test thread.
								error = exception;
							}
							finally
							{
								try
								{
									module.Shutdown();
								}
								catch (Exception exception)
								{
									// A Shutdown failure is reported only when the test itself
									// passed.
									error = error ?? exception;
								}
							}
							// Closing the area ends Application.Run, and with it the thread.
							area.Close();
						};
						Application.Run(area);
					}
				});
				// A background thread cannot keep the process alive after a timeout.
				thread.IsBackground = true;
				// WinForms needs a single-threaded apartment.
				thread.SetApartmentState(ApartmentState.STA);
				thread.Start();
				Assert.True(thread.Join(TimeSpan.FromSeconds(seconds)), "the host's calls did not return within " + seconds + " s");
			}
			if (error != null)
			{
				// ExceptionDispatchInfo keeps the original stack trace.
				ExceptionDispatchInfo.Capture(error).Throw();
			}
		}
	}

	/// <summary>
	/// The plug-in run as the instrument runs it: the example host (stubs/ExampleHost, the application manager's
	/// stand-in) loads it from the example host's own run folder and binds a channel, the board stand-in on 63802/63803.
	/// </summary>
	public static class ExampleHost
	{
		/// <summary>
		/// Runs the example host with the given host calls on its command line, then "quit"; returns what it printed and
		/// fails if it does not end within 180 s.
		/// </summary>
		public static string Run(params string[] commands)
		{
			return Run("", null, commands);
		}

		/// <summary>
		/// As Run(commands), the board stand-in started with boardOptions; the host calls that <paramref name="later"/>
		/// writes to the example host's standard input come after those on its command line.
		/// </summary>
		public static string Run(string boardOptions, Action<StreamWriter> later, params string[] commands)
		{
			string exampleHost = Path.Combine(TestRunFolder.ExampleHostFolder(), "bin", "Debug", "net48", "ExampleHost.exe");
			// Each command is passed as one quoted argument, so paths with spaces stay whole.
			var info = new ProcessStartInfo("mono", "\"" + exampleHost + "\" \"" + string.Join("\" \"", commands) + "\"")
			{
				UseShellExecute = false,
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				WorkingDirectory = Path.GetDirectoryName(exampleHost),
			};
			// the example host's own folder is its run folder (the in-process tests point AMNG_RUN_DIR elsewhere)
			info.EnvironmentVariables.Remove("AMNG_RUN_DIR");
			using (new BoardStandIn("--ports 63802,63803 " + boardOptions))
			using (var host = Process.Start(info))
			{
				// Output is read from the start, so the host never blocks on a full output pipe
				// while input is still being written.
				var output = host.StandardOutput.ReadToEndAsync();
				later?.Invoke(host.StandardInput);
				// "quit" always comes last, after the command line's calls and the written ones.
				host.StandardInput.WriteLine("quit");
				if (!host.WaitForExit(180 * 1000))
				{
					host.Kill();
					Assert.Fail("the example host did not end within 180 s; it printed:\n" + output.Result);
				}
				return output.Result;
			}
		}

		/// <summary>
		/// RemoteCommandTable as RemoteCommands.ProcessCommand reads it: host raw number -> (command name, Item1, Item2, channel type).
		/// </summary>
		public static List<Tuple<string, int, int, Scope.ChannelType>> RemoteCommandTable()
		{
			var flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
			// The table is read by reflection. Renaming RemoteCommands, its field or the entry
			// properties breaks this lookup.
			var table = (Array)typeof(Scope).Assembly.GetType("ApplicationWaveForm.RemoteCommands").GetField("RemoteCommandTable", flags).GetValue(null);
			var list = new List<Tuple<string, int, int, Scope.ChannelType>>();
			foreach (var entry in table)
			{
				Func<string, object> get = name => entry.GetType().GetProperty(name).GetValue(entry);
				list.Add(Tuple.Create(get("CommandNumber").ToString(), (int)get("Item1"), (int)get("Item2"), (Scope.ChannelType)(int)get("OmitOpe")));
			}
			return list;
		}

		/// <summary>
		/// The raw remote number of a command for a channel type (its first index in the remote command table), as the
		/// host gives it to RemoteControl and CheckRemoteCommandNumber.
		/// </summary>
		public static int RawNumber(string command, Scope.ChannelType type)
		{
			// FindIndex gives -1 when no entry matches the command name and channel type.
			return RemoteCommandTable().FindIndex(entry => entry.Item1 == command && entry.Item4 == type);
		}
	}
}
