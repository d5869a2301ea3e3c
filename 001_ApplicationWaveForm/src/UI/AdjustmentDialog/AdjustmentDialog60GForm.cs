/*
 * Reads the correction values held in the instrument's RAM and writes them to two text files: a
 * readable report and a companion file holding one comma-separated command line per value.
 * FileSaveTxt first writes a hardware block (serial number, board versions, installer version from
 * Ver.txt, installed options). It then walks each correction ID through nested loops over its
 * index lists, calling GetRAMValue for every index combination. Each result goes to both writers
 * in step, so the two files hold the same values in the same order. Any exception in the write
 * path becomes a Failure status instead of propagating, and simulator mode fails before any file
 * is touched.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;

using static ApplicationWaveForm.Scope;

namespace ApplicationWaveForm
{
	partial class AdjustmentDialog60GForm : Form
	{
		public partial class CorrectionModel60G : AdjustmentDialogBase.CorrectionModelBase
		{
			/// <summary>
			/// Returns a CorrectionStatus instead of throwing. The status is Failure in simulator
			/// mode or when anything in the write path throws, and Success once both writers have
			/// closed. The caller's path names the report, and the load-file path is derived from
			/// it.
			/// </summary>
			public override AdjustmentDialogBase.CorrectionStatus FileSaveTxt(string fileName)
			{
				// Checked before any writer is opened, so in simulator mode neither output file is
				// created or truncated.
				if (Presenter.Model.Data.IsSimulater)
				{
					return new AdjustmentDialogBase.CorrectionStatus(AdjustmentDialogBase.StatusType.Failure, "System is ImitateMode.");
				}
				// Index buffer shared by every section. Each section assigns a new array sized to
				// its own number of indices, and its loops fill the slots before every GetRAMValue
				// call.
				int[] args = null;
				// Builds one load-file line: the numeric correction ID, a literal 0, the number of
				// index values, the index values themselves, and finally the value text. For ID X
				// with values {1,0,2,1} and text V it gives "X,0,4,1,0,2,1,V". It reads the array
				// at call time, so the caller must set the indices before calling it.
				var argsToCommand = new Func<ScopeBoardInterface.CorrectionID, int[], string, string>((ScopeBoardInterface.CorrectionID ID, int[] values, string RAMValue) =>
					{
						// A separate branch keeps the empty case at four fields. For an empty
						// array it yields "X,0,0,V", with no index fields between the count and
						// the value.
						if (values.Length == 0)
						{
							// RAMValue is inserted verbatim, so any commas inside it become extra
							// fields on the line.
							return string.Format("{0},{1},{2},{3}", (int)ID, 0, values.Length , RAMValue);
						}
						else
						{
							// Index values are joined with commas in array order, so slot 0 comes
							// first on the line, after the count field.
							return string.Format("{0},{1},{2},{3},{4}", (int)ID, 0, values.Length, string.Join(",", values.Select(arg => arg.ToString())), RAMValue);
						}
					});
				// Replace swaps every ".txt" occurrence, so "run.txt" becomes "run_forLoad.txt".
				// If the name holds no ".txt", the result equals fileName and both writers target
				// one path. Opening the second writer then throws, and the catch reports Failure.
				string corrfileName = fileName.Replace(".txt","_forLoad.txt");

				// The try also covers the hardware reads and the Ver.txt parsing, so a failure in
				// any of them yields the same Failure status as a file error.
				try
				{
					// Both files are created and truncated here, before any data is read. The
					// using blocks flush and close both writers before the Success return is
					// reached.
					using (var rw = new StreamWriter(fileName))
					using (var fc = new StreamWriter(corrfileName))
					{
						// Only the report gets the hardware block, the section headers and the
						// blank separator lines. The load file gets nothing but command lines, one
						// per value read.
						rw.WriteLine("===== [Hardware Information] =====");
						// シリアル番号
						byte[] data = new byte[10];
						// Fills the ten-byte buffer in place. Its contents are used as returned.
						AppMngWrapper.AmIfReadMainFrameSerialNumber(data);
						// Each byte is written as its decimal number with no separator. For
						// example, bytes 1 and 23 contribute "1" and "23" side by side, giving
						// "123".
						string SerialNumber = string.Join("", data.Select(number => number.ToString()));
						rw.WriteLine(string.Format("Serial Number : {0}", SerialNumber));
						// ボード バージョン
						rw.WriteLine("Board Version");
						// Scope and Trigger boards are read on channel A only. Sampler and O/E
						// boards are read on channels A and B and printed as #1 and #2.
						int version = Presenter.Model.Data.Firmware.ReadBoardVersion(Scope.BoardVersionNumber.Scope, Scope.Channel.A);
						rw.WriteLine(string.Format("        Scope : {0}", version));
						version = Presenter.Model.Data.Firmware.ReadBoardVersion(Scope.BoardVersionNumber.Sampler, Scope.Channel.A);
						rw.WriteLine(string.Format("   Sampler #1 : {0}", version));
						version = Presenter.Model.Data.Firmware.ReadBoardVersion(Scope.BoardVersionNumber.Sampler, Scope.Channel.B);
						rw.WriteLine(string.Format("   Sampler #2 : {0}", version));
						version = Presenter.Model.Data.Firmware.ReadBoardVersion(Scope.BoardVersionNumber.OE, Scope.Channel.A);
						rw.WriteLine(string.Format("       O/E #1 : {0}", version));
						version = Presenter.Model.Data.Firmware.ReadBoardVersion(Scope.BoardVersionNumber.OE, Scope.Channel.B);
						rw.WriteLine(string.Format("       O/E #2 : {0}", version));
						version = Presenter.Model.Data.Firmware.ReadBoardVersion(Scope.BoardVersionNumber.Trigger, Scope.Channel.A);
						rw.WriteLine(string.Format("      Trigger : {0}", version));
						// インストーラ バージョン
						string dir = Path.GetDirectoryName(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
						// Ver.txt is looked up in the parent of the folder that holds the running
						// assembly. The first line containing the quoted token "INSTALLER" is
						// split on commas and its fourth field (index 3) is kept, so a line like
						// "INSTALLER",a,b,"d" gives "d" once the quotes are trimmed. A missing
						// file, no matching line, or fewer than four fields each throw, and the
						// catch turns that into Failure.
						string txt = File.ReadAllLines(dir + @"\Ver.txt").First(line => line.Contains("\"INSTALLER\"")).Split(',').ElementAt(3);
						// Trim strips only leading and trailing double quotes, not any inside the
						// field.
						txt = txt.Trim('"');
						rw.WriteLine(string.Format("Installer Version : {0}", txt));
						// インストールオプション
						rw.WriteLine(string.Format("Installed Option  : {0}", ScopeOptionManager.Instance.GetOptionString()));
						rw.WriteLine();
						rw.WriteLine("===== [Scope] =====");
						rw.WriteLine("[SRDV]");
						// A zero-length array, because SRDV is a single value. argsToCommand then
						// writes a count of 0 and no index fields.
						args = new int[0];
						string sComment;
						// GetRAMValue hands back its text through the out parameter. That same
						// text is the report entry and the last field of the load line.
						GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_SRDV, args, out sComment);
						rw.WriteLine(sComment);
						rw.WriteLine();
						// A blank line is written to the report only, so the load file stays a
						// flat list of commands.
						fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_SRDV, args, sComment));

						rw.WriteLine("[SRDV Temperature Gain]");
						// One-element buffer. args[0] is overwritten with the range position on
						// each pass.
						args = new int[1];
						// Range.Items supplies both the loop bound and the label, so each index
						// and its printed label refer to the same item.
						for (int i = 0; i < Range.Items.Length; i++)
						{
							args[0] = i;
							GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_SRDVTemperatureGain, args, out sComment);
							// The {0, -7} format left-aligns the value in a seven-character column
							// so the bracketed labels line up. A longer value simply pushes its
							// label to the right.
							rw.WriteLine("{0, -7} ({1})", sComment, Range.Items[i].Text);
							fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_SRDVTemperatureGain, args, sComment));
						}
						rw.WriteLine();
						rw.WriteLine("[Slew Rate]");
						args = new int[0];
						// Slew Rate, like SRDV, is a single value with an empty index array.
						GetRAMValue(ScopeBoardInterface.CorrectionID.Scope_SlewRate, args, out sComment);
						rw.WriteLine(sComment);
						rw.WriteLine();
						fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Scope_SlewRate, args, sComment));

						rw.WriteLine("===== [Sampler] =====");
						rw.WriteLine("[DAC Value]");
						// Four indices in a fixed order: channel, port, filter, fiber. The load
						// line carries them in that order, and the report shows the matching item
						// labels.
						args = new int[4];
						// The nesting makes the fiber index change fastest. The row count is the
						// product of the four list lengths; for example, 2 channels × 2 ports × 3
						// filters × 2 fibers gives 24 lines in each file.
						for (int i = 0; i < Channel_Sampler.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Port.Items.Length; j++)
							{
								args[1] = j;
								for (int k = 0; k < Filter.Items.Length; k++)
								{
									args[2] = k;
									for (int l = 0; l < Fiber.Items.Length; l++)
									{
										args[3] = l;
										// Every index slot has been set by the enclosing loops at
										// this point, so the read and the load line both see the
										// full key.
										GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_DAC, args, out sComment);
										// Only the channel label uses .Text. Port, filter and
										// fiber items are formatted through their own ToString.
										rw.WriteLine("{0, -7} ({1}, {2}, {3}, {4})", sComment, Channel_Sampler.Items[i].Text, Port.Items[j], Filter.Items[k], Fiber.Items[l]);
										fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_DAC, args, sComment));
									}
								}
							}
						}
						rw.WriteLine();
						rw.WriteLine("[DAC Offset]");
						// A fresh four-element array replaces the previous one. The loops set all
						// four slots before the first read, so no value carries over from DAC
						// Value.
						args = new int[4];
						for (int i = 0; i < Channel_Sampler.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Port.Items.Length; j++)
							{
								args[1] = j;
								for (int k = 0; k < Filter.Items.Length; k++)
								{
									args[2] = k;
									for (int l = 0; l < Fiber.Items.Length; l++)
									{
										args[3] = l;
										GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_DACOffset, args, out sComment);
										rw.WriteLine("{0, -7} ({1}, {2}, {3}, {4})", sComment, Channel_Sampler.Items[i].Text, Port.Items[j], Filter.Items[k], Fiber.Items[l]);
										fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_DACOffset, args, sComment));
									}
								}
							}
						}
						rw.WriteLine();
						rw.WriteLine("[DAC Temperature Gain]");
						// Five indices: channel, port, filter and fiber as above, plus the range
						// position in args[4], which is the innermost and fastest-changing loop.
						args = new int[5];
						for (int i = 0; i < Channel_Sampler.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Port.Items.Length; j++)
							{
								args[1] = j;
								for (int k = 0; k < Filter.Items.Length; k++)
								{
									args[2] = k;
									for (int l = 0; l < Fiber.Items.Length; l++)
									{
										args[3] = l;
										for (int r = 0; r < Range.Items.Length; r++)
										{
											args[4] = r;
											GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_DACTemperatureGain, args, out sComment);

											// A comma is appended to the filter label before the
											// {3, -14} padding, so the next columns align. A
											// filter shown as "F" becomes "F," padded to fourteen
											// characters.
											rw.WriteLine("{0, -7} ({1}, {2}, {3, -14} {4}, {5})", sComment, Channel_Sampler.Items[i].Text, Port.Items[j], Filter.Items[k] + ",", Fiber.Items[l], Range.Items[r]);
											fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_DACTemperatureGain, args, sComment));
										}
									}
								}
							}
						}
						rw.WriteLine();
						rw.WriteLine("[SRDI]");
						// SRDI is keyed by channel and filter only, so the load line carries two
						// index fields and no port or fiber.
						args = new int[2];
						for (int i = 0; i < Channel_Sampler.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Filter.Items.Length; j++)
							{
								args[1] = j;
								GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_SRDI, args, out sComment);
								rw.WriteLine("{0, -7} ({1}, {2})", sComment, Channel_Sampler.Items[i].Text, Filter.Items[j]);
								fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_SRDI, args, sComment));
							}
						}
						rw.WriteLine("[SRDI Temperature Gain]");
						// Three indices: channel, filter, and the range position in args[2].
						args = new int[3];
						for (int i = 0; i < Channel_Sampler.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Filter.Items.Length; j++)
							{
								args[1] = j;
								for (int k = 0; k < Range.Items.Length; k++)
								{
									args[2] = k;
									GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_SRDITemperatureGain, args, out sComment);
									// Same filter-column padding as the DAC temperature section,
									// so range labels line up.
									rw.WriteLine("{0, -7} ({1}, {2, -14} {3})", sComment, Channel_Sampler.Items[i].Text, Filter.Items[j] + ",", Range.Items[k]);
									fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_SRDITemperatureGain, args, sComment));
								}
							}
						}
						rw.WriteLine();
						rw.WriteLine("[Filter ExR]");
						// Filter ExR uses the same four-index channel, port, filter, fiber key as
						// the DAC sections.
						args = new int[4];
						for (int i = 0; i < Channel_Sampler.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Port.Items.Length; j++)
							{
								args[1] = j;
								for (int k = 0; k < Filter.Items.Length; k++)
								{
									args[2] = k;
									for (int l = 0; l < Fiber.Items.Length; l++)
									{
										args[3] = l;
										GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_FilterExR, args, out sComment);
										rw.WriteLine("{0, -7} ({1}, {2}, {3, -14} {4})", sComment, Channel_Sampler.Items[i].Text, Port.Items[j], Filter.Items[k] + ",", Fiber.Items[l]);
										fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_FilterExR, args, sComment));
									}
								}
							}
						}
						rw.WriteLine();
						rw.WriteLine("[Filter Power]");
						// Filter Power differs from Filter ExR only in its correction ID. The
						// loops and the key order are the same.
						args = new int[4];
						for (int i = 0; i < Channel_Sampler.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Port.Items.Length; j++)
							{
								args[1] = j;
								for (int k = 0; k < Filter.Items.Length; k++)
								{
									args[2] = k;
									for (int l = 0; l < Fiber.Items.Length; l++)
									{
										args[3] = l;
										GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_FilterPower, args, out sComment);
										rw.WriteLine("{0, -7} ({1}, {2}, {3, -14} {4})", sComment, Channel_Sampler.Items[i].Text, Port.Items[j], Filter.Items[k] + ",", Fiber.Items[l]);
										fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_FilterPower, args, sComment));
									}
								}
							}
						}
						rw.WriteLine();
						rw.WriteLine("[IF Gain]");
						// IF Gain puts the range position in args[3], where the DAC and filter
						// sections put the fiber.
						args = new int[4];
						for (int i = 0; i < Channel_Sampler.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Port.Items.Length; j++)
							{
								args[1] = j;
								for (int k = 0; k < Filter.Items.Length; k++)
								{
									args[2] = k;
									for (int l = 0; l < Range.Items.Length; l++)
									{
										args[3] = l;
										GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_IFGain, args, out sComment);
										rw.WriteLine("{0, -7} ({1}, {2}, {3, -14} {4})", sComment, Channel_Sampler.Items[i].Text, Port.Items[j], Filter.Items[k] + ",", Range.Items[l]);
										fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_IFGain, args, sComment));
									}
								}
							}
						}
						rw.WriteLine();
						rw.WriteLine("[DC Offset]");
						// DC Offset is keyed by channel, filter and range, so args[1] is a filter
						// position and args[2] a range position here.
						args = new int[3];
						for (int i = 0; i < Channel_Sampler.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Filter.Items.Length; j++)
							{
								args[1] = j;
								for (int k = 0; k < Range.Items.Length; k++)
								{
									args[2] = k;
									GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_DCOffset, args, out sComment);
									rw.WriteLine("{0, -7} ({1}, {2, -14} {3})", sComment, Channel_Sampler.Items[i].Text, Filter.Items[j] + ",", Range.Items[k]);
									fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_DCOffset, args, sComment));
								}
							}
						}
						rw.WriteLine();
						rw.WriteLine("[Leak Time Shifter]");
						// The leak sections use a SamplingRate_2 position for the fourth slot
						// instead of a fiber.
						args = new int[4];
						for (int i = 0; i < Channel_Sampler.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Port.Items.Length; j++)
							{
								args[1] = j;
								for (int k = 0; k < Filter.Items.Length; k++)
								{
									args[2] = k;
									// The innermost bound comes from SamplingRate_2, so the number
									// of rows per filter follows that list's length.
									for (int l = 0; l < SamplingRate_2.Items.Length; l++)
									{
										args[3] = l;
										GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_LeakPhaseShifter, args, out sComment);
										rw.WriteLine("{0, -7} ({1}, {2}, {3}, {4})", sComment, Channel_Sampler.Items[i].Text, Port.Items[j], Filter.Items[k], SamplingRate_2.Items[l]);
										fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_LeakPhaseShifter, args, sComment));
									}
								}
							}
						}
						rw.WriteLine();
						rw.WriteLine("[Leak Delay]");
						// Leak Delay repeats the Leak Time Shifter key layout with a different
						// correction ID.
						args = new int[4];
						for (int i = 0; i < Channel_Sampler.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Port.Items.Length; j++)
							{
								args[1] = j;
								for (int k = 0; k < Filter.Items.Length; k++)
								{
									args[2] = k;
									for (int l = 0; l < SamplingRate_2.Items.Length; l++)
									{
										args[3] = l;
										GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_LeakDelay, args, out sComment);
										rw.WriteLine("{0, -7} ({1}, {2}, {3}, {4})", sComment, Channel_Sampler.Items[i].Text, Port.Items[j], Filter.Items[k], SamplingRate_2.Items[l]);
										fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_LeakDelay, args, sComment));
									}
								}
							}
						}
						rw.WriteLine();
						rw.WriteLine("[Leak FIR]");
						// Leak FIR uses the same channel, port, filter, sampling-rate key as the
						// other leak sections.
						args = new int[4];
						for (int i = 0; i < Channel_Sampler.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Port.Items.Length; j++)
							{
								args[1] = j;
								for (int k = 0; k < Filter.Items.Length; k++)
								{
									args[2] = k;
									for (int l = 0; l < SamplingRate_2.Items.Length; l++)
									{
										args[3] = l;
										GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_LeakFIR, args, out sComment);
										rw.WriteLine("{0, -7} ({1}, {2}, {3}, {4})", sComment, Channel_Sampler.Items[i].Text, Port.Items[j], Filter.Items[k], SamplingRate_2.Items[l]);
										fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_LeakFIR, args, sComment));
									}
								}
							}
						}
						rw.WriteLine();
						rw.WriteLine("[Strobe Offset]");
						// The four strobe sections use three indices (channel, port, filter) and
						// differ only in correction ID, so each writes one row per channel, port
						// and filter combination.
						args = new int[3];
						for (int i = 0; i < Channel_Sampler.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Port.Items.Length; j++)
							{
								args[1] = j;
								for (int k = 0; k < Filter.Items.Length; k++)
								{
									args[2] = k;
									GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_StrobeOffset, args, out sComment);
									rw.WriteLine("{0, -7} ({1}, {2}, {3})", sComment, Channel_Sampler.Items[i].Text, Port.Items[j], Filter.Items[k]);
									fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_StrobeOffset, args, sComment));
								}
							}
						}
						rw.WriteLine();
						rw.WriteLine("[Strobe Period]");
						// Strobe Period uses the same three-index key as Strobe Offset.
						args = new int[3];
						for (int i = 0; i < Channel_Sampler.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Port.Items.Length; j++)
							{
								args[1] = j;
								for (int k = 0; k < Filter.Items.Length; k++)
								{
									args[2] = k;
									GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_StrobePeriod, args, out sComment);
									rw.WriteLine("{0, -7} ({1}, {2}, {3})", sComment, Channel_Sampler.Items[i].Text, Port.Items[j], Filter.Items[k]);
									fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_StrobePeriod, args, sComment));
								}
							}
						}
						rw.WriteLine();
						rw.WriteLine("[Strobe Timing]");
						// Strobe Timing uses the same three-index key.
						args = new int[3];
						for (int i = 0; i < Channel_Sampler.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Port.Items.Length; j++)
							{
								args[1] = j;
								for (int k = 0; k < Filter.Items.Length; k++)
								{
									args[2] = k;
									GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_StrobeTiming, args, out sComment);
									rw.WriteLine("{0, -7} ({1}, {2}, {3})", sComment, Channel_Sampler.Items[i].Text, Port.Items[j], Filter.Items[k]);
									fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_StrobeTiming, args, sComment));
								}
							}
						}
						rw.WriteLine();
						rw.WriteLine("[Strobe Delay]");
						// Strobe Delay uses the same three-index key.
						args = new int[3];
						for (int i = 0; i < Channel_Sampler.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Port.Items.Length; j++)
							{
								args[1] = j;
								for (int k = 0; k < Filter.Items.Length; k++)
								{
									args[2] = k;
									GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_StrobeDelay, args, out sComment);
									rw.WriteLine("{0, -7} ({1}, {2}, {3})", sComment, Channel_Sampler.Items[i].Text, Port.Items[j], Filter.Items[k]);
									fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_StrobeDelay, args, sComment));
								}
							}
						}
						rw.WriteLine();
						rw.WriteLine("[Linearity]");
						// Linearity is keyed like the leak sections, with the fourth slot indexing
						// SamplingRate_2.
						args = new int[4];
						for (int i = 0; i < Channel_Sampler.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Port.Items.Length; j++)
							{
								args[1] = j;
								for (int k = 0; k < Filter.Items.Length; k++)
								{
									args[2] = k;
									for (int l = 0; l < SamplingRate_2.Items.Length; l++)
									{
										args[3] = l;
										GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_Linearity, args, out sComment);
										// This row prints the value unpadded with {0}, so the
										// label follows the value directly rather than in an
										// aligned column. Filter Gain, Filter Phase and the two
										// sampling-rate dependency sections do the same.
										rw.WriteLine("{0} ({1}, {2}, {3}, {4})", sComment, Channel_Sampler.Items[i].Text, Port.Items[j], Filter.Items[k], SamplingRate_2.Items[l]);
										fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_Linearity, args, sComment));
									}
								}
							}
						}
						rw.WriteLine();
						rw.WriteLine("[Filter Gain]");
						// Filter Gain uses the fiber-keyed four-index layout of the DAC sections.
						args = new int[4];
						for (int i = 0; i < Channel_Sampler.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Port.Items.Length; j++)
							{
								args[1] = j;
								for (int k = 0; k < Filter.Items.Length; k++)
								{
									args[2] = k;
									for (int l = 0; l < Fiber.Items.Length; l++)
									{
										args[3] = l;
										GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_FilterGain, args, out sComment);
										rw.WriteLine("{0} ({1}, {2}, {3}, {4})", sComment, Channel_Sampler.Items[i].Text, Port.Items[j], Filter.Items[k], Fiber.Items[l]);
										fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_FilterGain, args, sComment));
									}
								}
							}
						}
						rw.WriteLine();
						rw.WriteLine("[Filter Phase]");
						// Filter Phase shares Filter Gain's key layout.
						args = new int[4];
						for (int i = 0; i < Channel_Sampler.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Port.Items.Length; j++)
							{
								args[1] = j;
								for (int k = 0; k < Filter.Items.Length; k++)
								{
									args[2] = k;
									for (int l = 0; l < Fiber.Items.Length; l++)
									{
										args[3] = l;
										GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_FilterPhase, args, out sComment);
										rw.WriteLine("{0} ({1}, {2}, {3}, {4})", sComment, Channel_Sampler.Items[i].Text, Port.Items[j], Filter.Items[k], Fiber.Items[l]);
										fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_FilterPhase, args, sComment));
									}
								}
							}
						}
						rw.WriteLine();
						rw.WriteLine("[Leak Gain]");
						// Leak Gain uses the sampling-rate-keyed layout and returns to the padded
						// {0, -7} value column.
						args = new int[4];
						for (int i = 0; i < Channel_Sampler.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Port.Items.Length; j++)
							{
								args[1] = j;
								for (int k = 0; k < Filter.Items.Length; k++)
								{
									args[2] = k;
									for (int l = 0; l < SamplingRate_2.Items.Length; l++)
									{
										args[3] = l;
										GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_LeakGain, args, out sComment);
										rw.WriteLine("{0, -7} ({1}, {2}, {3}, {4})", sComment, Channel_Sampler.Items[i].Text, Port.Items[j], Filter.Items[k], SamplingRate_2.Items[l]);
										fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_LeakGain, args, sComment));
									}
								}
							}
						}
						rw.WriteLine();
						rw.WriteLine("[NLTL DAC Value]");
						// NLTL holds one value per sampler channel, so a single index is enough.
						args = new int[1];
						for (int i = 0; i < Channel_Sampler.Items.Length; i++)
						{
							args[0] = i;
							GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_NLTL, args, out sComment);
							rw.WriteLine("{0, -7} ({1})", sComment, Channel_Sampler.Items[i].Text);
							fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_NLTL, args, sComment));
						}
						rw.WriteLine();
						rw.WriteLine("[Filter ExR Correction]");
						// The ExR and phase correction sections drop the fourth slot and use
						// channel, port and filter only.
						args = new int[3];
						for (int i = 0; i < Channel_Sampler.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Port.Items.Length; j++)
							{
								args[1] = j;
								for (int k = 0; k < Filter.Items.Length; k++)
								{
									args[2] = k;
									GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_FilterExR_Correction, args, out sComment);
									rw.WriteLine("{0, -7} ({1}, {2}, {3})", sComment, Channel_Sampler.Items[i].Text, Port.Items[j], Filter.Items[k]);
									fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_FilterExR_Correction, args, sComment));
								}
							}
						}
						rw.WriteLine();
						rw.WriteLine("[Filter Phase Correction]");
						// Same three-index layout as Filter ExR Correction, with the phase
						// correction ID.
						args = new int[3];
						for (int i = 0; i < Channel_Sampler.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Port.Items.Length; j++)
							{
								args[1] = j;
								for (int k = 0; k < Filter.Items.Length; k++)
								{
									args[2] = k;
									GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_FilterPhase_Correction, args, out sComment);
									rw.WriteLine("{0, -7} ({1}, {2}, {3})", sComment, Channel_Sampler.Items[i].Text, Port.Items[j], Filter.Items[k]);
									fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_FilterPhase_Correction, args, sComment));
								}
							}
						}
						rw.WriteLine();
						rw.WriteLine("[Sampling Rate dependency Gain]");
						// Four indices, with the last slot bounded by SamplingRate_2's length.
						args = new int[4];
						for (int i = 0; i < Channel_Sampler.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Port.Items.Length; j++)
							{
								args[1] = j;
								for (int k = 0; k < Filter.Items.Length; k++)
								{
									args[2] = k;
									for (int l = 0; l < SamplingRate_2.Items.Length; l++)
									{
										args[3] = l;
										GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_SamplingRate_DependencyGain, args, out sComment);
										rw.WriteLine("{0} ({1}, {2}, {3}, {4})", sComment, Channel_Sampler.Items[i].Text, Port.Items[j], Filter.Items[k], SamplingRate_1.Items[l]);
										fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_SamplingRate_DependencyGain, args, sComment));
									}
								}
							}
						}
						rw.WriteLine();
						rw.WriteLine("[Sampling Rate dependency Phase]");
						// Same key layout as the dependency-gain section, with the phase
						// correction ID.
						args = new int[4];
						for (int i = 0; i < Channel_Sampler.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Port.Items.Length; j++)
							{
								args[1] = j;
								for (int k = 0; k < Filter.Items.Length; k++)
								{
									args[2] = k;
									for (int l = 0; l < SamplingRate_2.Items.Length; l++)
									{
										args[3] = l;
										GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_SamplingRate_DependencyPhase, args, out sComment);
										rw.WriteLine("{0} ({1}, {2}, {3}, {4})", sComment, Channel_Sampler.Items[i].Text, Port.Items[j], Filter.Items[k], SamplingRate_1.Items[l]);
										fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_SamplingRate_DependencyPhase, args, sComment));
									}
								}
							}
						}
						rw.WriteLine();
						rw.WriteLine("[Leak Phase Shifter(a1)]");
						// The a1 and a2 sections share the leak key layout: channel, port, filter
						// and SamplingRate_2 position.
						args = new int[4];
						for (int i = 0; i < Channel_Sampler.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Port.Items.Length; j++)
							{
								args[1] = j;
								for (int k = 0; k < Filter.Items.Length; k++)
								{
									args[2] = k;
									for (int l = 0; l < SamplingRate_2.Items.Length; l++)
									{
										args[3] = l;
										GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_Leak_Phase_Shifter_a1, args, out sComment);
										rw.WriteLine("{0, -7} ({1}, {2}, {3}, {4})", sComment, Channel_Sampler.Items[i].Text, Port.Items[j], Filter.Items[k], SamplingRate_2.Items[l]);
										fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_Leak_Phase_Shifter_a1, args, sComment));
									}
								}
							}
						}
						rw.WriteLine("[Leak Phase Shifter(a2)]");
						// A new array again. The loops set all four slots before the first a2
						// read.
						args = new int[4];
						for (int i = 0; i < Channel_Sampler.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Port.Items.Length; j++)
							{
								args[1] = j;
								for (int k = 0; k < Filter.Items.Length; k++)
								{
									args[2] = k;
									for (int l = 0; l < SamplingRate_2.Items.Length; l++)
									{
										args[3] = l;
										GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_Leak_Phase_Shifter_a2, args, out sComment);
										rw.WriteLine("{0, -7} ({1}, {2}, {3}, {4})", sComment, Channel_Sampler.Items[i].Text, Port.Items[j], Filter.Items[k], SamplingRate_2.Items[l]);
										fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.Sampler_Leak_Phase_Shifter_a2, args, sComment));
									}
								}
							}
						}


						// O/E sections iterate Channel_OE instead of Channel_Sampler, so their
						// first index counts O/E channels.
						rw.WriteLine("===== [O/E] =====");
						rw.WriteLine("[Conversion Gain]");
						args = new int[2];
						for (int i = 0; i < Channel_OE.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Wavelength.Items.Length; j++)
							{
								// Unlike every other section, the second slot holds the wavelength
								// item's ID rather than its loop position j. The load line
								// therefore carries ID values, which need not run 0, 1, 2 like the
								// positions do.
								args[1] = Wavelength.Items[j].ID;
								GetRAMValue(ScopeBoardInterface.CorrectionID.OE_ConversionGain, args, out sComment);
								// The report shows the wavelength item itself, while the load line
								// carries its ID.
								rw.WriteLine("{0, -7} ({1}, {2})", sComment, Channel_OE.Items[i].Text, Wavelength.Items[j]);
								fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.OE_ConversionGain, args, sComment));
							}
						}
						rw.WriteLine();
						rw.WriteLine("[Responsivity]");
						// Responsivity uses the same channel and wavelength-ID key as Conversion
						// Gain.
						args = new int[2];
						for (int i = 0; i < Channel_OE.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Wavelength.Items.Length; j++)
							{
								args[1] = Wavelength.Items[j].ID;
								GetRAMValue(ScopeBoardInterface.CorrectionID.OE_Responsivity, args, out sComment);
								rw.WriteLine("{0, -7} ({1}, {2})", sComment, Channel_OE.Items[i].Text, Wavelength.Items[j]);
								fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.OE_Responsivity, args, sComment));
							}
						}

						rw.WriteLine();
						rw.WriteLine("[Slope (x1000)]");
						// Slope and the later intercept, power-source, transient and slope2
						// sections are keyed by O/E channel and fiber position.
						args = new int[2];
						for (int i = 0; i < Channel_OE.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Fiber.Items.Length; j++)
							{
								args[1] = j;
								GetRAMValue(ScopeBoardInterface.CorrectionID.OE_Slope, args, out sComment);
								rw.WriteLine("{0, -7} ({1}, {2})", sComment, Channel_OE.Items[i].Text, Fiber.Items[j]);
								fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.OE_Slope, args, sComment));
							}
						}
						rw.WriteLine();
						rw.WriteLine("[Intercept Voltage]");
						args = new int[2];
						for (int i = 0; i < Channel_OE.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Fiber.Items.Length; j++)
							{
								args[1] = j;
								GetRAMValue(ScopeBoardInterface.CorrectionID.OE_InterceptVoltage, args, out sComment);
								rw.WriteLine("{0, -7} ({1}, {2})", sComment, Channel_OE.Items[i].Text, Fiber.Items[j]);
								fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.OE_InterceptVoltage, args, sComment));

							}
						}
						rw.WriteLine();
						rw.WriteLine("[Intercept Current]");
						args = new int[2];
						for (int i = 0; i < Channel_OE.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Fiber.Items.Length; j++)
							{
								args[1] = j;
								GetRAMValue(ScopeBoardInterface.CorrectionID.OE_InterceptCurrent, args, out sComment);
								rw.WriteLine("{0, -7} ({1}, {2})", sComment, Channel_OE.Items[i].Text, Fiber.Items[j]);
								fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.OE_InterceptCurrent, args, sComment));
							}
						}
						rw.WriteLine();
						rw.WriteLine("[Intercept Voltage (-40dBm)]");
						// The fixed-level variants share the channel and fiber key of the plain
						// intercept sections but use their own correction IDs.
						args = new int[2];
						for (int i = 0; i < Channel_OE.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Fiber.Items.Length; j++)
							{
								args[1] = j;
								GetRAMValue(ScopeBoardInterface.CorrectionID.OE_InterceptVoltageFixed, args, out sComment);
								rw.WriteLine("{0, -7} ({1}, {2})", sComment, Channel_OE.Items[i].Text, Fiber.Items[j]);
								fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.OE_InterceptVoltageFixed, args, sComment));
							}
						}
						rw.WriteLine();
						rw.WriteLine("[Intercept Current (-40dBm)]");
						args = new int[2];
						for (int i = 0; i < Channel_OE.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Fiber.Items.Length; j++)
							{
								args[1] = j;
								GetRAMValue(ScopeBoardInterface.CorrectionID.OE_InterceptCurrentFixed, args, out sComment);
								rw.WriteLine("{0, -7} ({1}, {2})", sComment, Channel_OE.Items[i].Text, Fiber.Items[j]);
								fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.OE_InterceptCurrentFixed, args, sComment));
							}
						}
						rw.WriteLine();
						rw.WriteLine("[O/E CW Power Source Difference]");
						// Same channel and fiber key as the intercept sections.
						args = new int[2];
						for (int i = 0; i < Channel_OE.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Fiber.Items.Length; j++)
							{
								args[1] = j;
								GetRAMValue(ScopeBoardInterface.CorrectionID.OE_CwPowerSourceDiff, args, out sComment);
								rw.WriteLine("{0, -7} ({1}, {2})", sComment, Channel_OE.Items[i].Text, Fiber.Items[j]);
								fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.OE_CwPowerSourceDiff, args, sComment));
							}
						}
						rw.WriteLine();
						rw.WriteLine("[O/E ADC Transient Correction]");
						// Same channel and fiber key again, with the ADC transient correction ID.
						args = new int[2];
						for (int i = 0; i < Channel_OE.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Fiber.Items.Length; j++)
							{
								args[1] = j;
								GetRAMValue(ScopeBoardInterface.CorrectionID.OE_AdcTransientCorr, args, out sComment);
								rw.WriteLine("{0, -7} ({1}, {2})", sComment, Channel_OE.Items[i].Text, Fiber.Items[j]);
								fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.OE_AdcTransientCorr, args, sComment));
							}
						}
						rw.WriteLine();
						rw.WriteLine("[O/E Out Range Slope2]");
						// Same channel and fiber key, with the slope2 correction ID.
						args = new int[2];
						for (int i = 0; i < Channel_OE.Items.Length; i++)
						{
							args[0] = i;
							for (int j = 0; j < Fiber.Items.Length; j++)
							{
								args[1] = j;
								GetRAMValue(ScopeBoardInterface.CorrectionID.OE_OutRangeSlope2, args, out sComment);
								rw.WriteLine("{0, -7} ({1}, {2})", sComment, Channel_OE.Items[i].Text, Fiber.Items[j]);
								fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.OE_OutRangeSlope2, args, sComment));
							}
						}
						rw.WriteLine();
						rw.WriteLine("[Vcc DAC value]");
						// The DAC supply sections and the two input-power dependency sections each
						// hold one value per O/E channel.
						args = new int[1];
						for (int i = 0; i < Channel_OE.Items.Length; i++)
						{
							args[0] = i;
							GetRAMValue(ScopeBoardInterface.CorrectionID.OE_VCC, args, out sComment);
							rw.WriteLine("{0, -7} ({1})", sComment, Channel_OE.Items[i].Text);
							fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.OE_VCC, args, sComment));
						}
						rw.WriteLine();
						rw.WriteLine("[Vee1 DAC value]");
						args = new int[1];
						for (int i = 0; i < Channel_OE.Items.Length; i++)
						{
							args[0] = i;
							GetRAMValue(ScopeBoardInterface.CorrectionID.OE_VEE1, args, out sComment);
							rw.WriteLine("{0, -7} ({1})", sComment, Channel_OE.Items[i].Text);
							fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.OE_VEE1, args, sComment));
						}
						rw.WriteLine();
						rw.WriteLine("[Vee2 DAC value]");
						args = new int[1];
						for (int i = 0; i < Channel_OE.Items.Length; i++)
						{
							args[0] = i;
							GetRAMValue(ScopeBoardInterface.CorrectionID.OE_VEE2, args, out sComment);
							rw.WriteLine("{0, -7} ({1})", sComment, Channel_OE.Items[i].Text);
							fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.OE_VEE2, args, sComment));
						}
						rw.WriteLine();
						rw.WriteLine("[Vb DAC value]");
						args = new int[1];
						for (int i = 0; i < Channel_OE.Items.Length; i++)
						{
							args[0] = i;
							GetRAMValue(ScopeBoardInterface.CorrectionID.OE_VB, args, out sComment);
							rw.WriteLine("{0, -7} ({1})", sComment, Channel_OE.Items[i].Text);
							fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.OE_VB, args, sComment));
						}
						rw.WriteLine();
						rw.WriteLine("[O/E input power dependency Gain]");
						// One value per O/E channel, like the DAC supply values above.
						args = new int[1];
						for (int i = 0; i < Channel_OE.Items.Length; i++)
						{
							args[0] = i;
							GetRAMValue(ScopeBoardInterface.CorrectionID.OE_Inputpower_DependencyGain, args, out sComment);
							rw.WriteLine("{0, -7} ({1})", sComment, Channel_OE.Items[i].Text);
							fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.OE_Inputpower_DependencyGain, args, sComment));
						}
						rw.WriteLine();
						rw.WriteLine("[O/E input power dependency Phase]");
						// Same single-index layout, with the phase correction ID.
						args = new int[1];
						for (int i = 0; i < Channel_OE.Items.Length; i++)
						{
							args[0] = i;
							GetRAMValue(ScopeBoardInterface.CorrectionID.OE_Inputpower_DependencyPhase, args, out sComment);
							rw.WriteLine("{0, -7} ({1})", sComment, Channel_OE.Items[i].Text);
							fc.WriteLine(argsToCommand(ScopeBoardInterface.CorrectionID.OE_Inputpower_DependencyPhase, args, sComment));
						}
						rw.WriteLine();
					}
					// Reached only after both writers have been disposed without an exception, so
					// both files are complete on disk.
					return new AdjustmentDialogBase.CorrectionStatus(AdjustmentDialogBase.StatusType.Success, "Save corrections(RAM) to file.");
				}
				catch
				{
					// The bare catch takes every exception type, including hardware-read and
					// Ver.txt errors, and reports them all with this one message. Files already
					// created by the writers stay on disk with whatever had been written.
					return new AdjustmentDialogBase.CorrectionStatus(AdjustmentDialogBase.StatusType.Failure, "File can not be write.");
				}
			}
		}

	}
}
