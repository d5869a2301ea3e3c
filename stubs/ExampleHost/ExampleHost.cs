// STAND-IN for the instrument's application manager (AppMng), the host program that loads the waveform plug-in.
// It does only the host's part: a window standing for the host's module area, CApplicationWaveForm bound to the
// channels, the module window shown, the host's timer event sent every second through the receivers registered
// with AmIfAddEventReceiver, and the plug-in's host calls reachable from the command line or standard input.
//
// usage: ExampleHost.exe [--channels N] ["command" ...]      then one command a line on standard input:
//   open FILE [DATATYPE]            FileOpen  (DATATYPE 40001 all, 40002 settings (default), 40003 result)
//   save FILE [DATATYPE] [bin|csv]  FileSave
//   remote NUMBER [P1 [P2 [P3]]] [-- TEXT]   RemoteControl (command number and parameters; TEXT = the parameter buffer)
//   check NUMBER [ERRORCODE]        CheckRemoteCommandNumber
//   get PARAMID [INDEX]             GetParameterValue
//   set PARAMID VALUE [INDEX]       SetParameterValue
//   use FUNCTION [STARTSTOP]        UseFunction (e.g. 30004 measure start, 30005 stop, 30008 initialize)
//   event EVENTID                   a host event without data to the receivers (e.g. 10011 timer, 10019 view refresh)
//   state                           GetModuleState
//   quit                            Shutdown, then exit
// The run folder is $AMNG_RUN_DIR, else this program's folder; it holds "SysFile\ModuleAddress_Simulation.txt".
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ApplicationWaveForm;

namespace ExampleHost
{
	internal static class ExampleHost
	{
		[DllImport("..\\AppMng.dll")]
		private static extern IntPtr AmHostOpenFile(string path, string mode);

		[DllImport("..\\AppMng.dll")]
		private static extern int AmHostCloseFile(IntPtr hFile);

		[DllImport("..\\AppMng.dll")]
		private static extern void AmHostSetMainWindowHandle(IntPtr hWnd);

		[DllImport("..\\AppMng.dll")]
		private static extern void AmHostSetActiveChannel(IntPtr hLeft, IntPtr hRight, IntPtr hActive);

		[DllImport("..\\AppMng.dll")]
		private static extern void AmHostSetRemote(int bRemote);

		[DllImport("..\\AppMng.dll")]
		private static extern int AmIfSendEvent(int nEventID, IntPtr pData);

		[DllImport("user32.dll")]
		private static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

		private const int AMEVT_TIMER = 10011;
		private const int ResponseBufferSize = 16 * 1024 * 1024;

		private static IApplicationWaveForm module;
		private static IntPtr[] channels;
		private static Form moduleArea;

		[STAThread]
		private static int Main(string[] args)
		{
			if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("AMNG_RUN_DIR")))
			{
				Environment.SetEnvironmentVariable("AMNG_RUN_DIR", AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'));
			}
			int channelCount = 1;
			var commands = args.ToList();
			if (commands.Count >= 2 && commands[0] == "--channels")
			{
				channelCount = int.Parse(commands[1]);
				commands.RemoveRange(0, 2);
			}
			channels = Enumerable.Range(1, channelCount).Select(i => new IntPtr(i)).ToArray();

			moduleArea = new Form { Text = "Application manager - module area", ClientSize = new System.Drawing.Size(1280, 800) };
			var timer = new System.Windows.Forms.Timer { Interval = 1000 };
			timer.Tick += (s, e) => AmIfSendEvent(AMEVT_TIMER, IntPtr.Zero);
			moduleArea.Shown += (s, e) =>
			{
				AmHostSetMainWindowHandle(moduleArea.Handle);
				AmHostSetActiveChannel(channels[0], channels.Length > 1 ? channels[1] : IntPtr.Zero, channels[0]);
				module = new CApplicationWaveForm();
				uint bind = module.BindModule(moduleArea.Handle, (ulong)channels.Length, channels);
				Console.WriteLine("BindModule: " + bind);
				foreach (IntPtr hChannel in channels)
				{
					// AEWINDOWINFO: the module window's handle comes first; it is embedded in the module area as the host
					// does, by its window handle (a handle kept: the dialogs the plug-in put into it stay there)
					IntPtr info = module.GetWindowInfo(hChannel);
					Control window = info == IntPtr.Zero ? null : Control.FromHandle(Marshal.ReadIntPtr(info));
					if (window != null)
					{
						SetParent(window.Handle, moduleArea.Handle);
						window.Show();
					}
				}
				timer.Start();
				foreach (string command in commands)
				{
					Execute(command);
				}
				new Thread(ReadStandardInput) { IsBackground = true }.Start();
			};
			moduleArea.FormClosed += (s, e) => timer.Stop();
			Application.Run(moduleArea);
			return 0;
		}

		private static void ReadStandardInput()
		{
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				moduleArea.Invoke(new Action<string>(Execute), line);
			}
		}

		private static void Execute(string line)
		{
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				return;
			}
			IntPtr hChannel = channels[0];
			try
			{
				switch (words[0])
				{
					case "open":
						Console.WriteLine("FileOpen: " + OpenOrSave(words, false));
						break;
					case "save":
						Console.WriteLine("FileSave: " + OpenOrSave(words, true));
						break;
					case "remote":
						Remote(line, words);
						break;
					case "check":
						Console.WriteLine("CheckRemoteCommandNumber: " + module.CheckRemoteCommandNumber(hChannel,
							int.Parse(words[1]), words.Length > 2 ? int.Parse(words[2]) : 0));
						break;
					case "get":
						uint size = sizeof(long);
						long value;
						uint get = module.GetParameterValue(hChannel, uint.Parse(words[1]), words.Length > 2 ? uint.Parse(words[2]) : 0, out value, ref size);
						Console.WriteLine("GetParameterValue: " + get + " value " + value);
						break;
					case "set":
						Console.WriteLine("SetParameterValue: " + module.SetParameterValue(hChannel, uint.Parse(words[1]),
							words.Length > 3 ? uint.Parse(words[3]) : 0, long.Parse(words[2]), sizeof(long)));
						break;
					case "use":
						Console.WriteLine("UseFunction: " + module.UseFunction(hChannel, uint.Parse(words[1]), words.Length > 2 ? int.Parse(words[2]) : 1));
						break;
					case "event":
						Console.WriteLine("Event: " + AmIfSendEvent(int.Parse(words[1]), IntPtr.Zero));
						break;
					case "state":
						CS_AEMODULESTATE state = module.GetModuleState(hChannel);
						Console.WriteLine("GetModuleState: state " + state.byChannelState + " cond " + state.wChannelCond + " error " + state.wChannelErr);
						break;
					case "quit":
						module.Shutdown();
						Console.WriteLine("Shutdown");
						moduleArea.Close();
						break;
					default:
						Console.WriteLine("unknown command: " + words[0]);
						break;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(words[0] + ": " + e.Message);
			}
		}

		private static int OpenOrSave(string[] words, bool save)
		{
			var dataType = new CS_AEFILEDATATYPEINFO
			{
				dwDataTypeID = words.Length > 2 ? uint.Parse(words[2]) : 40002,
				bBinaryFileType = words.Length > 3 && words[3] == "bin" ? 1 : 0,
				bCSVFileType = words.Length > 3 && words[3] == "csv" ? 1 : 0
			};
			string path = Path.GetFullPath(words[1]);
			IntPtr hFile = AmHostOpenFile(path, save ? "wb" : "rb");
			if (hFile == IntPtr.Zero)
			{
				throw new IOException("cannot open " + path);
			}
			IntPtr name = Marshal.StringToHGlobalAnsi(path);
			try
			{
				return save ? module.FileSave(channels[0], hFile, name, dataType) : module.FileOpen(channels[0], hFile, path, dataType);
			}
			finally
			{
				Marshal.FreeHGlobal(name);
				AmHostCloseFile(hFile);
			}
		}

		private static void Remote(string line, string[] words)
		{
			int text = line.IndexOf(" -- ", StringComparison.Ordinal);
			byte[] parameter = text < 0 ? new byte[0] : Encoding.ASCII.GetBytes(line.Substring(text + 4));
			double[] p = words.Skip(2).TakeWhile(w => w != "--").Select(w => double.Parse(w, CultureInfo.InvariantCulture)).ToArray();
			IntPtr paramBuf = Marshal.AllocHGlobal(parameter.Length + 1);
			IntPtr response = Marshal.AllocHGlobal(ResponseBufferSize);
			try
			{
				Marshal.Copy(parameter, 0, paramBuf, parameter.Length);
				Marshal.WriteByte(paramBuf, parameter.Length, 0);
				uint responseSize = 0;
				AmHostSetRemote(1);
				int ret = module.RemoteControl(channels[0], int.Parse(words[1]), p.Length,
					p.Length > 0 ? p[0] : 0, p.Length > 1 ? p[1] : 0, p.Length > 2 ? p[2] : 0,
					paramBuf, parameter.Length, response, ref responseSize);
				AmHostSetRemote(0);
				var answer = new byte[responseSize];
				Marshal.Copy(response, answer, 0, answer.Length);
				Console.WriteLine("RemoteControl: " + ret + " response " + Encoding.ASCII.GetString(answer));
			}
			finally
			{
				Marshal.FreeHGlobal(paramBuf);
				Marshal.FreeHGlobal(response);
			}
		}
	}
}
