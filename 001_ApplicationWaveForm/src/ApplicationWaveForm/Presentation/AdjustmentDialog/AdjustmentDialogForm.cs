/*
 * Exports correction values to two text files at once: a readable report grouped under bracketed
 * headings, and a companion "_forLoad" file holding one comma-separated record per value for every
 * section before the CRU block. FileSaveTxt stops early in simulator mode. Otherwise it opens both
 * writers and writes a hardware header with serial number, board versions, installer version and
 * options. It then walks each correction ID through nested loops over the index lists
 * Channel_Sampler, Port, Filter, Fiber, Range, Channel_OE, Wavelength and Rate. One args array is
 * filled in place and passed to GetRAMValue and then to the local Convert2String lambda, so each
 * record is formatted before the next index overwrites it. Any exception ends the export with a
 * Failure status.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using System.IO;
using System.Reflection;


namespace ApplicationWaveForm
{
    partial class AdjustmentDialogForm : Form
    {
        internal partial class CorrectionModel : AdjustmentDialogBase.CorrectionModelBase
        {
            /// <summary>
            /// Returns Success only if every step inside the try completes, including disposing
            /// both writers. The two outputs are fileName and a path derived from it, and both are
            /// created or overwritten. Callers get a CorrectionStatus instead of an exception, so a
            /// failure shows only through its StatusType and message text.
            /// </summary>
            public override AdjustmentDialogBase.CorrectionStatus FileSaveTxt(string fileName)
            {
                // The simulator check runs before any file is opened. In that mode neither output
                // file is created or truncated, and no hardware or firmware call is made.
                if (Presenter.Model.Data.IsSimulater)
                {
                    // Failure status with a fixed message; nothing else is done in the simulator
                    // case.
                    return new AdjustmentDialogBase.CorrectionStatus(
                        AdjustmentDialogBase.StatusType.Failure, "System is ImitateMode.");
                }

                // One array is shared by every section below. Each section assigns a new array
                // whose length equals the number of index loops it runs, then fills it in place on
                // each pass. It passes the array to GetRAMValue and Convert2String before the next
                // pass overwrites it. The array's length is also the argument count that
                // Convert2String writes, so it must match the indices the correction ID takes.
                int[] args = null;
                // Builds one record of the load file from five fields: the integer value of the
                // correction ID, a literal 0, the number of index arguments, the arguments
                // themselves, and the value string exactly as GetRAMValue returned it. For
                // example, an ID whose integer value is 7, args {1, 0, 2} and value "15" give
                // "7,0,3,1,0,2,15".
                Func<ScopeBoardInterface.CorrectionID, int[], string, string> Convert2String = (ScopeBoardInterface.CorrectionID ID, int[] idArgs, string RAMValue) =>
                {
                    // With no arguments the joined list would be empty and leave two commas side
                    // by side ("7,0,0,,15"), so this branch drops that field: an ID of 7 with
                    // value "15" gives "7,0,0,15".
                    if (idArgs.Length == 0)
                    {
                        return string.Format("{0},{1},{2},{3}",
                            (int)ID, 0, idArgs.Length, RAMValue);
                    }
                    else
                    {
                        // Arguments are joined with commas in array order, which is the nesting
                        // order of the loops that filled them. A record therefore identifies its
                        // indices only by position, and the ID at its front is what tells which
                        // lists those positions refer to.
                        return string.Format("{0},{1},{2},{3},{4}",
                            (int)ID, 0, idArgs.Length, string.Join(",", idArgs.Select(arg => arg.ToString())), RAMValue);
                    }
                };

                // String.Replace changes every occurrence of ".txt", not only a trailing
                // extension, so "cal.txt" becomes "cal_forLoad.txt". A name with no ".txt" comes
                // back unchanged, so both writers get the same path.
                var fileNameForLoad = fileName.Replace(".txt", "_forLoad.txt");

                // The try covers the header reads, the Ver.txt lookup, every GetRAMValue call and
                // the disposal of both writers. An exception from any of them goes to the catch at
                // the end of the method.
                try
                {
                    // StreamWriter(path) creates or overwrites its file, so an earlier export
                    // under the same name is replaced as soon as these lines run, even if this
                    // export later fails. Both writers are disposed, and so flushed, when the
                    // block ends, before the success status is built.
                    using (var sw = new StreamWriter(fileName))
                    using( var swForLoad = new StreamWriter(fileNameForLoad))
                    {
                        /* [Hardware Information] */
                        sw.WriteLine("===== [Hardware Information] =====");

                        // Ten bytes are allocated and passed as the buffer for the serial number
                        // read. The report prints whatever the buffer holds after the call,
                        // including any bytes that are still zero.
                        var serialNum = new byte[10];
                        // The wrapper call receives the array itself and its return value is not
                        // checked; only the buffer contents reach the report.
                        AppMngWrapper.AmIfReadMainFrameSerialNumber(serialNum);
                        // Each byte is written as its decimal number with no separator. Bytes 1,
                        // 23 and 4 print as "1234", so the split between bytes cannot be recovered
                        // from the text, and a zero byte adds a "0".
                        var serialNumber = string.Join("", serialNum.Select(number => number.ToString()));
                        sw.WriteLine(string.Format("Serial Number : {0}", serialNumber));

                        // Board versions, like the rest of the header, go only to the readable
                        // report. The load file starts directly with the SRDV record.
                        sw.WriteLine("Board Version");

                        // One int is reused for all seven reads; each read overwrites it before it
                        // is printed.
                        int ver;
                        // ReadBoardVersion takes a board kind and a channel. Boards that appear
                        // once are queried on Channel.A, while the Sampler and O/E boards are read
                        // once for Channel.A and once for Channel.B.
                        ver = Presenter.Model.Data.Firmware.ReadBoardVersion(Scope.BoardVersionNumber.Scope, Scope.Channel.A);
                        sw.WriteLine(string.Format("        Scope : {0}", ver));

                        // Sampler #1 maps to Channel.A and Sampler #2 to Channel.B. The O/E lines
                        // below use the same A-then-B pairing for #1 and #2.
                        ver = Presenter.Model.Data.Firmware.ReadBoardVersion(Scope.BoardVersionNumber.Sampler, Scope.Channel.A);
                        sw.WriteLine(string.Format("   Sampler #1 : {0}", ver));

                        ver = Presenter.Model.Data.Firmware.ReadBoardVersion(Scope.BoardVersionNumber.Sampler, Scope.Channel.B);
                        sw.WriteLine(string.Format("   Sampler #2 : {0}", ver));

                        // O/E #1 uses Channel.A, following the same numbering as the sampler
                        // boards above.
                        ver = Presenter.Model.Data.Firmware.ReadBoardVersion(Scope.BoardVersionNumber.OE, Scope.Channel.A);
                        sw.WriteLine(string.Format("       O/E #1 : {0}", ver));

                        ver = Presenter.Model.Data.Firmware.ReadBoardVersion(Scope.BoardVersionNumber.OE, Scope.Channel.B);
                        sw.WriteLine(string.Format("       O/E #2 : {0}", ver));

                        // Trigger is read on Channel.A only, like the Scope board.
                        ver = Presenter.Model.Data.Firmware.ReadBoardVersion(Scope.BoardVersionNumber.Trigger, Scope.Channel.A);
                        sw.WriteLine(string.Format("      Trigger : {0}", ver));

                        // CRU is also read on Channel.A only; it is the last board version line
                        // before the installer version.
                        ver = Presenter.Model.Data.Firmware.ReadBoardVersion(Scope.BoardVersionNumber.CRU, Scope.Channel.A);
                        sw.WriteLine(string.Format("          CRU : {0}", ver));

                        // Takes the directory holding the running assembly, then that directory's
                        // parent. For an assembly at root\bin\app.exe this yields root, so Ver.txt
                        // is looked up one level above the executable's folder.
                        var folder = System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
                        // Picks the first line containing the word INSTALLER in double quotes and
                        // splits it on commas. It keeps the fourth field with the surrounding
                        // quotes trimmed, so the line "INSTALLER","a","b","c" gives c. A missing
                        // file, no matching line (First throws) or fewer than four fields all
                        // throw. That ends the export through the catch after both output files
                        // have already been opened.
                        var Version = File.ReadAllLines(folder + "\\Ver.txt").First(line => line.Contains("\"INSTALLER\"")).Split(',')[3].Trim('"');
                        sw.WriteLine(string.Format("Installer Version : {0}", Version));

                        // The option text comes from the ScopeOptionManager singleton and is
                        // written exactly as returned. The empty line that follows closes the
                        // header block.
                        sw.WriteLine(string.Format("Installed Option  : {0}", ScopeOptionManager.Instance.GetOptionString()));
                        sw.WriteLine();

                        /* [Scope] */
                        sw.WriteLine("===== [Scope] =====");

                        /* [SRDV] */
                        sw.WriteLine("[SRDV]");
                        // An empty array marks SRDV as a correction without index arguments, so
                        // its load record takes the short form from Convert2String.
                        args = new int[] { };
                        // Despite its name, this variable holds every value read in the export,
                        // whatever its section. Each GetRAMValue call overwrites it through the
                        // out parameter.
                        string SRDVValue;
                        // GetRAMValue returns the value through the out string; the ID and args
                        // array select which value is read.
                        GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_SRDV, args, out SRDVValue);
                        sw.WriteLine(SRDVValue);
                        sw.WriteLine();

                        // The load record is written after the readable line and uses the same
                        // value string, so the two files carry identical values for each entry.
                        swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_SRDV, args, SRDVValue));

                        /* [SRDVTemperatureGain] */
                        sw.WriteLine("[SRDV Temperature Gain]");
                        // One index, the position in Range.Items. The array is allocated once
                        // here, and its single element is overwritten on each pass.
                        args = new int[1];
                        // One line and one record per range item: with three ranges the section
                        // has three entries, carrying args 0, 1 and 2 in that order.
                        for (int i = 0; i < Range.Items.Length; ++i)
                        {
                            args[0] = i;
                            GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_SRDVTemperatureGain, args, out SRDVValue);
                            // {0, -7} left-aligns the value in a seven-character column, so a
                            // value of 12 prints as "12" plus five spaces before the parenthesised
                            // range text. Values longer than seven characters push the parenthesis
                            // to the right instead of being cut.
                            sw.WriteLine("{0, -7} ({1})", SRDVValue, Range.Items[i].Text);
                            swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_SRDVTemperatureGain, args, SRDVValue));
                        }
                        sw.WriteLine();

                        /* [SlewRate] */
                        sw.WriteLine("[Slew Rate]");
                        // Slew Rate, like SRDV, takes no index. It yields a single value, written
                        // once to each file.
                        args = new int[] { };
                        GetRAMValue(ScopeBoardInterface.CorrectionID.Scope_SlewRate, args, out SRDVValue);
                        sw.WriteLine(SRDVValue);
                        swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Scope_SlewRate, args, SRDVValue));
                        sw.WriteLine();

                        /* [Sampler] */
                        sw.WriteLine("===== [Sampler] =====");

                        /* [DAC] */
                        sw.WriteLine("[DAC Value]");
                        // Four indices in the order channel, port, filter, fiber. The load file
                        // stores loop positions, not item texts, so a record identifies each item
                        // only by where it sits in these Items lists.
                        args = new int[4];
                        // Channel is the outermost loop and fiber the innermost, so records run
                        // fiber-fastest. With two items in every list the section has 16 lines,
                        // starting with args (0,0,0,0), (0,0,0,1), (0,0,1,0).
                        for (int ch = 0; ch < Channel_Sampler.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int port = 0; port < Port.Items.Length; ++port)
                            {
                                args[1] = port;
                                for (int filter = 0; filter < Filter.Items.Length; ++filter)
                                {
                                    args[2] = filter;
                                    for (int fiber = 0; fiber < Fiber.Items.Length; ++fiber)
                                    {
                                        args[3] = fiber;
                                        GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_DAC, args, out SRDVValue);
                                        // The channel is printed through its Text property. The
                                        // port, filter and fiber items are passed as objects, so
                                        // they print through their own string conversion.
                                        sw.WriteLine("{0, -7} ({1}, {2}, {3}, {4})",
                                            SRDVValue, Channel_Sampler.Items[ch].Text,
                                            Port.Items[port], Filter.Items[filter], Fiber.Items[fiber]);
                                        // The record for the current four indices is formatted
                                        // here, before the next fiber pass overwrites args[3].
                                        swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_DAC, args, SRDVValue));
                                    }
                                }
                            }
                        }
                        sw.WriteLine();

                        /* [DACOffset] */
                        sw.WriteLine("[DAC Offset]");
                        // Same four-index walk and line layout as the DAC section, with
                        // Sampler_DACOffset as the ID.
                        args = new int[4];
                        for (int ch = 0; ch < Channel_Sampler.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int port = 0; port < Port.Items.Length; ++port)
                            {
                                args[1] = port;
                                for (int filter = 0; filter < Filter.Items.Length; ++filter)
                                {
                                    args[2] = filter;
                                    for (int fiber = 0; fiber < Fiber.Items.Length; ++fiber)
                                    {
                                        args[3] = fiber;
                                        GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_DACOffset, args, out SRDVValue);
                                        sw.WriteLine("{0, -7} ({1}, {2}, {3}, {4})",
                                            SRDVValue, Channel_Sampler.Items[ch].Text,
                                            Port.Items[port], Filter.Items[filter], Fiber.Items[fiber]);
                                        swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_DACOffset, args, SRDVValue));
                                    }
                                }
                            }
                        }
                        sw.WriteLine();

                        /* [DACTemperatureGain] */
                        sw.WriteLine("[DAC Temperature Gain]");
                        // Five indices: the DAC walk with Range added innermost. The line count is
                        // the DAC section's count times the number of ranges; with two items in
                        // every list that is 32.
                        args = new int[5];
                        for (int ch = 0; ch < Channel_Sampler.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int port = 0; port < Port.Items.Length; ++port)
                            {
                                args[1] = port;
                                for (int filter = 0; filter < Filter.Items.Length; ++filter)
                                {
                                    args[2] = filter;
                                    for (int fiber = 0; fiber < Fiber.Items.Length; ++fiber)
                                    {
                                        args[3] = fiber;
                                        for (int range = 0; range < Range.Items.Length; ++range)
                                        {
                                            // Range is the fastest-changing index, so for a fixed
                                            // channel, port, filter and fiber all range entries
                                            // appear together.
                                            args[4] = range;
                                            GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_DACTemperatureGain, args, out SRDVValue);
                                            // The filter text gets its comma appended before
                                            // padding, and {3, -14} left-aligns that combined text
                                            // in fourteen characters. A filter shown as LP becomes
                                            // "LP," followed by eleven spaces, which lines up the
                                            // fiber and range columns across rows.
                                            sw.WriteLine("{0, -7} ({1}, {2}, {3, -14} {4}, {5})",
                                                SRDVValue, Channel_Sampler.Items[ch].Text,
                                                Port.Items[port], Filter.Items[filter] + ",", Fiber.Items[fiber], Range.Items[range]);
                                            // The load record carries all five indices, so its
                                            // count field reads 5.
                                            swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_DACTemperatureGain,
                                                args, SRDVValue));
                                        }
                                    }
                                }
                            }
                        }
                        sw.WriteLine();

                        /* [SRDI] */
                        sw.WriteLine("[SRDI]");
                        // Two indices, channel then filter; SRDI has no port or fiber dimension.
                        // No blank line follows this section, so its last line is directly
                        // followed by the next heading.
                        args = new int[2];
                        for (int ch = 0; ch < Channel_Sampler.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int filter = 0; filter < Filter.Items.Length; ++filter)
                            {
                                args[1] = filter;
                                // args[0] is the channel position and args[1] the filter position,
                                // the same layout the Leak Phase Shifter section uses later.
                                GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_SRDI, args, out SRDVValue);
                                sw.WriteLine("{0, -7} ({1}, {2})",
                                    SRDVValue, Channel_Sampler.Items[ch].Text, Filter.Items[filter]);
                                swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_SRDI, args, SRDVValue));
                            }
                        }

                        /* [SRDITemperatureGain] */
                        sw.WriteLine("[SRDI Temperature Gain]");
                        // Three indices: channel, filter and range, with range innermost.
                        args = new int[3];
                        for (int ch = 0; ch < Channel_Sampler.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int filter = 0; filter < Filter.Items.Length; ++filter)
                            {
                                args[1] = filter;
                                for (int range = 0; range < Range.Items.Length; ++range)
                                {
                                    args[2] = range;
                                    GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_SRDITemperatureGain, args, out SRDVValue);
                                    // Same fourteen-character filter column as the DAC temperature
                                    // gain lines, here followed directly by the range.
                                    sw.WriteLine("{0, -7} ({1}, {2, -14} {3})",
                                        SRDVValue, Channel_Sampler.Items[ch].Text, Filter.Items[filter] + ",", Range.Items[range]);
                                    swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_SRDITemperatureGain, args, SRDVValue));
                                }
                            }
                        }
                        sw.WriteLine();

                        /* [Filter ExR] */
                        sw.WriteLine("[Filter ExR]");
                        // Filter ExR uses the channel, port, filter, fiber walk. Its readable line
                        // pads the filter column the same way as the temperature gain sections.
                        args = new int[4];
                        for (int ch = 0; ch < Channel_Sampler.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int port = 0; port < Port.Items.Length; ++port)
                            {
                                args[1] = port;
                                for (int filter = 0; filter < Filter.Items.Length; ++filter)
                                {
                                    args[2] = filter;
                                    for (int fiber = 0; fiber < Fiber.Items.Length; ++fiber)
                                    {
                                        args[3] = fiber;
                                        // Each value is read for the full four-index position
                                        // before both files are written.
                                        GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_FilterExR, args, out SRDVValue);
                                        sw.WriteLine("{0, -7} ({1}, {2}, {3, -14} {4})",
                                            SRDVValue, Channel_Sampler.Items[ch].Text,
                                            Port.Items[port], Filter.Items[filter] + ",", Fiber.Items[fiber]);
                                        swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_FilterExR, args, SRDVValue));
                                    }
                                }
                            }
                        }
                        sw.WriteLine();

                        /* [Filter Power] */
                        sw.WriteLine("[Filter Power]");
                        // Identical walk and layout to Filter ExR, reading Sampler_FilterPower.
                        args = new int[4];
                        for (int ch = 0; ch < Channel_Sampler.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int port = 0; port < Port.Items.Length; ++port)
                            {
                                args[1] = port;
                                for (int filter = 0; filter < Filter.Items.Length; ++filter)
                                {
                                    args[2] = filter;
                                    for (int fiber = 0; fiber < Fiber.Items.Length; ++fiber)
                                    {
                                        args[3] = fiber;
                                        GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_FilterPower, args, out SRDVValue);
                                        sw.WriteLine("{0, -7} ({1}, {2}, {3, -14} {4})",
                                            SRDVValue, Channel_Sampler.Items[ch].Text,
                                            Port.Items[port], Filter.Items[filter] + ",", Fiber.Items[fiber]);
                                        swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_FilterPower, args, SRDVValue));
                                    }
                                }
                            }
                        }
                        sw.WriteLine();

                        /* [IFGain] */
                        sw.WriteLine("[IF Gain]");
                        // Four indices again, but the fourth is the Range position rather than
                        // Fiber, so args[3] means a range here. Arrays of the same length
                        // therefore do not share one meaning across sections; only the correction
                        // ID in each record says which lists its indices belong to.
                        args = new int[4];
                        for (int ch = 0; ch < Channel_Sampler.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int port = 0; port < Port.Items.Length; ++port)
                            {
                                args[1] = port;
                                for (int filter = 0; filter < Filter.Items.Length; ++filter)
                                {
                                    args[2] = filter;
                                    for (int range = 0; range < Range.Items.Length; ++range)
                                    {
                                        args[3] = range;
                                        GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_IFGain, args, out SRDVValue);
                                        // The last column is a range item here, while the Filter
                                        // ExR and Filter Power lines with the same shape end with
                                        // a fiber item.
                                        sw.WriteLine("{0, -7} ({1}, {2}, {3, -14} {4})",
                                            SRDVValue, Channel_Sampler.Items[ch].Text,
                                            Port.Items[port], Filter.Items[filter] + ",", Range.Items[range]);
                                        swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_IFGain, args, SRDVValue));
                                    }
                                }
                            }
                        }
                        sw.WriteLine();

                        /* [DCOffset] */
                        sw.WriteLine("[DC Offset]");
                        // Three indices: channel, filter, range. This section ends without a
                        // trailing blank line; the next section writes a leading blank line
                        // instead.
                        args = new int[3];
                        for (int ch = 0; ch < Channel_Sampler.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int filter = 0; filter < Filter.Items.Length; ++filter)
                            {
                                args[1] = filter;
                                for (int range = 0; range < Range.Items.Length; ++range)
                                {
                                    args[2] = range;
                                    GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_DCOffset, args, out SRDVValue);
                                    sw.WriteLine("{0, -7} ({1}, {2, -14} {3})",
                                        SRDVValue, Channel_Sampler.Items[ch].Text, Filter.Items[filter] + ",", Range.Items[range]);
                                    swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_DCOffset, args, SRDVValue));
                                }
                            }
                        }

                        /* [LeakPhaseShifter] */
                        sw.WriteLine();
                        sw.WriteLine("[Leak Phase Shifter]");
                        // Two indices, channel then filter, with no port. Leak Delay and Leak FIR
                        // below add the port between those two.
                        args = new int[2];
                        for (int ch = 0; ch < Channel_Sampler.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int filter = 0; filter < Filter.Items.Length; ++filter)
                            {
                                args[1] = filter;
                                GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_LeakPhaseShifter, args, out SRDVValue);
                                sw.WriteLine("{0, -7} ({1}, {2})",
                                    SRDVValue, Channel_Sampler.Items[ch].Text, Filter.Items[filter]);
                                swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_LeakPhaseShifter, args, SRDVValue));
                            }
                        }

                        /* [LeakDelay] */
                        sw.WriteLine();
                        sw.WriteLine("[Leak Delay]");
                        // Channel, port and filter, giving Channel × Port × Filter lines. The same
                        // three-index walk repeats for Leak FIR and the four Strobe sections.
                        args = new int[3];
                        for (int ch = 0; ch < Channel_Sampler.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int port = 0; port < Port.Items.Length; ++port)
                            {
                                args[1] = port;
                                for (int filter = 0; filter < Filter.Items.Length; ++filter)
                                {
                                    args[2] = filter;
                                    // args holds (channel, port, filter) positions for this read;
                                    // with two of each, the section runs from (0,0,0) to (1,1,1)
                                    // in eight entries.
                                    GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_LeakDelay, args, out SRDVValue);
                                    sw.WriteLine("{0, -7} ({1}, {2}, {3})",
                                        SRDVValue, Channel_Sampler.Items[ch].Text, Port.Items[port], Filter.Items[filter]);
                                    swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_LeakDelay, args, SRDVValue));
                                }
                            }
                        }

                        /* [LeakFIR] */
                        sw.WriteLine();
                        sw.WriteLine("[Leak FIR]");
                        // Same channel, port, filter order as Leak Delay, reading Sampler_LeakFIR.
                        args = new int[3];
                        for (int ch = 0; ch < Channel_Sampler.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int port = 0; port < Port.Items.Length; ++port)
                            {
                                args[1] = port;
                                for (int filter = 0; filter < Filter.Items.Length; ++filter)
                                {
                                    args[2] = filter;
                                    GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_LeakFIR, args, out SRDVValue);
                                    sw.WriteLine("{0, -7} ({1}, {2}, {3})",
                                        SRDVValue, Channel_Sampler.Items[ch].Text, Port.Items[port], Filter.Items[filter]);
                                    swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_LeakFIR, args, SRDVValue));
                                }
                            }
                        }

                        /* [StrobeOffset] */
                        sw.WriteLine();
                        sw.WriteLine("[Strobe Offset]");
                        // Strobe Offset begins a run of four strobe sections that differ only in
                        // heading and correction ID. All four use the three-index channel, port,
                        // filter layout.
                        args = new int[3];
                        for (int ch = 0; ch < Channel_Sampler.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int port = 0; port < Port.Items.Length; ++port)
                            {
                                args[1] = port;
                                for (int filter = 0; filter < Filter.Items.Length; ++filter)
                                {
                                    args[2] = filter;
                                    GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_StrobeOffset, args, out SRDVValue);
                                    sw.WriteLine("{0, -7} ({1}, {2}, {3})",
                                        SRDVValue, Channel_Sampler.Items[ch].Text, Port.Items[port], Filter.Items[filter]);
                                    swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_StrobeOffset, args, SRDVValue));
                                }
                            }
                        }

                        /* [StrobePeriod] */
                        sw.WriteLine();
                        sw.WriteLine("[Strobe Period]");
                        // Strobe Period: same walk, reading Sampler_StrobePeriod.
                        args = new int[3];
                        for (int ch = 0; ch < Channel_Sampler.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int port = 0; port < Port.Items.Length; ++port)
                            {
                                args[1] = port;
                                for (int filter = 0; filter < Filter.Items.Length; ++filter)
                                {
                                    args[2] = filter;
                                    GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_StrobePeriod, args, out SRDVValue);
                                    sw.WriteLine("{0, -7} ({1}, {2}, {3})",
                                        SRDVValue, Channel_Sampler.Items[ch].Text, Port.Items[port], Filter.Items[filter]);
                                    swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_StrobePeriod, args, SRDVValue));
                                }
                            }
                        }

                        /* [StrobeTiming] */
                        sw.WriteLine();
                        sw.WriteLine("[Strobe Timing]");
                        // Strobe Timing: same walk, reading Sampler_StrobeTiming.
                        args = new int[3];
                        for (int ch = 0; ch < Channel_Sampler.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int port = 0; port < Port.Items.Length; ++port)
                            {
                                args[1] = port;
                                for (int filter = 0; filter < Filter.Items.Length; ++filter)
                                {
                                    args[2] = filter;
                                    GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_StrobeTiming, args, out SRDVValue);
                                    sw.WriteLine("{0, -7} ({1}, {2}, {3})",
                                        SRDVValue, Channel_Sampler.Items[ch].Text, Port.Items[port], Filter.Items[filter]);
                                    swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_StrobeTiming, args, SRDVValue));
                                }
                            }
                        }

                        /* [StrobeDelay] */
                        sw.WriteLine();
                        sw.WriteLine("[Strobe Delay]");
                        // Strobe Delay: same walk, reading Sampler_StrobeDelay, and the last of
                        // the four strobe sections.
                        args = new int[3];
                        for (int ch = 0; ch < Channel_Sampler.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int port = 0; port < Port.Items.Length; ++port)
                            {
                                args[1] = port;
                                for (int filter = 0; filter < Filter.Items.Length; ++filter)
                                {
                                    args[2] = filter;
                                    GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_StrobeDelay, args, out SRDVValue);
                                    sw.WriteLine("{0, -7} ({1}, {2}, {3})",
                                        SRDVValue, Channel_Sampler.Items[ch].Text, Port.Items[port], Filter.Items[filter]);
                                    swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_StrobeDelay, args, SRDVValue));
                                }
                            }
                        }

                        /* [Linearity] */
                        sw.WriteLine();
                        sw.WriteLine("[Linearity]");
                        // Linearity uses the channel, port, filter walk, but its readable line
                        // formats the value with plain {0}.
                        args = new int[3];
                        for (int ch = 0; ch < Channel_Sampler.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int port = 0; port < Port.Items.Length; ++port)
                            {
                                args[1] = port;
                                for (int filter = 0; filter < Filter.Items.Length; ++filter)
                                {
                                    args[2] = filter;
                                    GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_Linearity, args, out SRDVValue);
                                    // With no column width, the parenthesised indices follow the
                                    // value after a single space whatever the value's length, so
                                    // these rows are not aligned like the padded sections.
                                    sw.WriteLine("{0} ({1}, {2}, {3})",
                                        SRDVValue, Channel_Sampler.Items[ch].Text, Port.Items[port], Filter.Items[filter]);
                                    swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_Linearity, args, SRDVValue));
                                }
                            }
                        }

                        /* [FilterGain] */
                        sw.WriteLine();
                        sw.WriteLine("[Filter Gain]");
                        // Filter Gain uses the four-index channel, port, filter, fiber walk and,
                        // like Linearity, prints the value without padding.
                        args = new int[4];
                        for (int ch = 0; ch < Channel_Sampler.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int port = 0; port < Port.Items.Length; ++port)
                            {
                                args[1] = port;
                                for (int filter = 0; filter < Filter.Items.Length; ++filter)
                                {
                                    args[2] = filter;
                                    for (int fiber = 0; fiber < Fiber.Items.Length; ++fiber)
                                    {
                                        args[3] = fiber;
                                        GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_FilterGain, args, out SRDVValue);
                                        sw.WriteLine("{0} ({1}, {2}, {3}, {4})",
                                            SRDVValue, Channel_Sampler.Items[ch].Text,
                                            Port.Items[port], Filter.Items[filter], Fiber.Items[fiber]);
                                        swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_FilterGain, args, SRDVValue));
                                    }
                                }
                            }
                        }

                        /* [FilterPhase] */
                        sw.WriteLine();
                        sw.WriteLine("[Filter Phase]");
                        // Same walk and unpadded layout as Filter Gain, reading
                        // Sampler_FilterPhase.
                        args = new int[4];
                        for (int ch = 0; ch < Channel_Sampler.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int port = 0; port < Port.Items.Length; ++port)
                            {
                                args[1] = port;
                                for (int filter = 0; filter < Filter.Items.Length; ++filter)
                                {
                                    args[2] = filter;
                                    for (int fiber = 0; fiber < Fiber.Items.Length; ++fiber)
                                    {
                                        args[3] = fiber;
                                        GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_FilterPhase, args, out SRDVValue);
                                        sw.WriteLine("{0} ({1}, {2}, {3}, {4})",
                                            SRDVValue, Channel_Sampler.Items[ch].Text,
                                            Port.Items[port], Filter.Items[filter], Fiber.Items[fiber]);
                                        swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_FilterPhase, args, SRDVValue));
                                    }
                                }
                            }
                        }

                        /* [FilterTaps50] */
                        sw.WriteLine();
                        sw.WriteLine("[Filter Taps 53G(26.5625G)]");
                        // The tap sections skip Filter and use three indices: channel, port and
                        // fiber. args[2] is a fiber position here, not a filter position as in the
                        // strobe sections.
                        args = new int[3];
                        for (int ch = 0; ch < Channel_Sampler.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int port = 0; port < Port.Items.Length; ++port)
                            {
                                args[1] = port;
                                for (int fiber = 0; fiber < Fiber.Items.Length; ++fiber)
                                {
                                    args[2] = fiber;
                                    // Each tap section produces Channel × Port × Fiber entries,
                                    // independent of how many filters exist.
                                    GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_FilterTaps50, args, out SRDVValue);
                                    sw.WriteLine("{0} ({1}, {2}, {3})",
                                        SRDVValue, Channel_Sampler.Items[ch].Text,
                                        Port.Items[port], Fiber.Items[fiber]);
                                    swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_FilterTaps50, args, SRDVValue));
                                }
                            }
                        }

                        /* [FilterTaps75] */
                        sw.WriteLine();
                        sw.WriteLine("[Filter Taps 53G(38.7G)]");
                        // Same channel, port, fiber walk as the first tap section, reading
                        // Sampler_FilterTaps75.
                        args = new int[3];
                        for (int ch = 0; ch < Channel_Sampler.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int port = 0; port < Port.Items.Length; ++port)
                            {
                                args[1] = port;
                                for (int fiber = 0; fiber < Fiber.Items.Length; ++fiber)
                                {
                                    args[2] = fiber;
                                    GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_FilterTaps75, args, out SRDVValue);
                                    sw.WriteLine("{0} ({1}, {2}, {3})",
                                        SRDVValue, Channel_Sampler.Items[ch].Text,
                                        Port.Items[port], Fiber.Items[fiber]);
                                    swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_FilterTaps75, args, SRDVValue));
                                }
                            }
                        }

                        /* [FilterTaps33GHz] */
                        sw.WriteLine();
                        sw.WriteLine("[Filter Taps Electrical 26G(33GHz)]");
                        // Same three-index tap layout, reading Sampler_FilterTaps33GHz.
                        args = new int[3];
                        for (int ch = 0; ch < Channel_Sampler.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int port = 0; port < Port.Items.Length; ++port)
                            {
                                args[1] = port;
                                for (int fiber = 0; fiber < Fiber.Items.Length; ++fiber)
                                {
                                    args[2] = fiber;
                                    GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_FilterTaps33GHz, args, out SRDVValue);
                                    sw.WriteLine("{0} ({1}, {2}, {3})",
                                        SRDVValue, Channel_Sampler.Items[ch].Text,
                                        Port.Items[port], Fiber.Items[fiber]);
                                    swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_FilterTaps33GHz, args, SRDVValue));
                                }
                            }
                        }

                        /* [FilterTaps40GHz] */
                        sw.WriteLine();
                        sw.WriteLine("[Filter Taps Electrical 53G(40GHz)]");
                        // Same three-index tap layout, reading Sampler_FilterTaps40GHz.
                        args = new int[3];
                        for (int ch = 0; ch < Channel_Sampler.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int port = 0; port < Port.Items.Length; ++port)
                            {
                                args[1] = port;
                                for (int fiber = 0; fiber < Fiber.Items.Length; ++fiber)
                                {
                                    args[2] = fiber;
                                    GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_FilterTaps40GHz, args, out SRDVValue);
                                    sw.WriteLine("{0} ({1}, {2}, {3})",
                                        SRDVValue, Channel_Sampler.Items[ch].Text,
                                        Port.Items[port], Fiber.Items[fiber]);
                                    swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_FilterTaps40GHz, args, SRDVValue));
                                }
                            }
                        }

                        /* [FilterTaps43GHz] */
                        sw.WriteLine();
                        sw.WriteLine("[Filter Taps Electrical 53G(43GHz)]");
                        // Same three-index tap layout, reading Sampler_FilterTaps43GHz; this is
                        // the last tap section.
                        args = new int[3];
                        for (int ch = 0; ch < Channel_Sampler.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int port = 0; port < Port.Items.Length; ++port)
                            {
                                args[1] = port;
                                for (int fiber = 0; fiber < Fiber.Items.Length; ++fiber)
                                {
                                    args[2] = fiber;
                                    GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_FilterTaps43GHz, args, out SRDVValue);
                                    sw.WriteLine("{0} ({1}, {2}, {3})",
                                        SRDVValue, Channel_Sampler.Items[ch].Text,
                                        Port.Items[port], Fiber.Items[fiber]);
                                    swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_FilterTaps43GHz, args, SRDVValue));
                                }
                            }
                        }

                        /* [LeakPhaseShifter_a1] */
                        sw.WriteLine();
                        sw.WriteLine("[Leak Phase Shifter(a1)]");
                        // The a1 and a2 sections index by channel, port and filter. The plain Leak
                        // Phase Shifter section earlier has no port index.
                        args = new int[3];
                        for (int ch = 0; ch < Channel_Sampler.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int port = 0; port < Port.Items.Length; ++port)
                            {
                                args[1] = port;
                                for (int filter = 0; filter < Filter.Items.Length; ++filter)
                                {
                                    args[2] = filter;
                                    GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_Leak_Phase_Shifter_a1, args, out SRDVValue);
                                    sw.WriteLine("{0, -7} ({1}, {2}, {3})",
                                        SRDVValue, Channel_Sampler.Items[ch].Text, Port.Items[port], Filter.Items[filter]);
                                    swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_Leak_Phase_Shifter_a1, args, SRDVValue));
                                }
                            }
                        }

                        /* [LeakPhaseShifter_a2] */
                        sw.WriteLine();
                        sw.WriteLine("[Leak Phase Shifter(a2)]");
                        // Same walk and padded layout as the a1 section, reading
                        // Sampler_Leak_Phase_Shifter_a2. This is the last sampler section.
                        args = new int[3];
                        for (int ch = 0; ch < Channel_Sampler.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int port = 0; port < Port.Items.Length; ++port)
                            {
                                args[1] = port;
                                for (int filter = 0; filter < Filter.Items.Length; ++filter)
                                {
                                    args[2] = filter;
                                    GetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_Leak_Phase_Shifter_a2, args, out SRDVValue);
                                    sw.WriteLine("{0, -7} ({1}, {2}, {3})",
                                        SRDVValue, Channel_Sampler.Items[ch].Text, Port.Items[port], Filter.Items[filter]);
                                    swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.Sampler_Leak_Phase_Shifter_a2, args, SRDVValue));
                                }
                            }
                        }

                        /* [O/E] */
                        sw.WriteLine();
                        // In the O/E block, the loops run over Channel_OE.Items instead of the
                        // sampler channel list, and the readable lines print Channel_OE texts.
                        sw.WriteLine("===== [O/E] =====");

                        /* [O/E ConversionGain] */
                        sw.WriteLine("[Conversion Gain]");
                        // Two indices: the O/E channel position and a wavelength value.
                        args = new int[2];
                        for (int ch = 0; ch < Channel_OE.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int wave = 0; wave < Wavelength.Items.Length; ++wave)
                            {
                                // The second argument is the wavelength item's ID, not its loop
                                // position, so the load record stores whatever IDs the list holds.
                                // Only if those IDs are 0, 1, 2 in order do they match the
                                // positions.
                                args[1] = Wavelength.Items[wave].ID;
                                GetRAMValue(ScopeBoardInterface.CorrectionID.OE_ConversionGain, args, out SRDVValue);
                                // The wavelength item is printed through its own string
                                // conversion, while the channel uses its Text.
                                sw.WriteLine("{0, -7} ({1}, {2})",
                                    SRDVValue, Channel_OE.Items[ch].Text, Wavelength.Items[wave]);
                                swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.OE_ConversionGain, args, SRDVValue));
                            }
                        }

                        /* [OE_Responsivity] */
                        sw.WriteLine();
                        sw.WriteLine("[Responsivity]");
                        // Same channel and wavelength-ID layout as Conversion Gain, reading
                        // OE_Responsivity.
                        args = new int[2];
                        for (int ch = 0; ch < Channel_OE.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int wave = 0; wave < Wavelength.Items.Length; ++wave)
                            {
                                args[1] = Wavelength.Items[wave].ID;
                                GetRAMValue(ScopeBoardInterface.CorrectionID.OE_Responsivity, args, out SRDVValue);
                                sw.WriteLine("{0, -7} ({1}, {2})",
                                    SRDVValue, Channel_OE.Items[ch].Text, Wavelength.Items[wave]);
                                swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.OE_Responsivity, args, SRDVValue));
                            }
                        }

                        /* [OE_Slope] */
                        sw.WriteLine();
                        sw.WriteLine("[Slope (x1000)]");
                        // From Slope onward, the O/E sections index by channel position and fiber
                        // position, both plain loop counters.
                        args = new int[2];
                        for (int ch = 0; ch < Channel_OE.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int fiber = 0; fiber < Fiber.Items.Length; ++fiber)
                            {
                                args[1] = fiber;
                                // args[1] is a fiber position here, while the two sections above
                                // put a wavelength ID in the same slot.
                                GetRAMValue(ScopeBoardInterface.CorrectionID.OE_Slope, args, out SRDVValue);
                                sw.WriteLine("{0, -7} ({1}, {2})",
                                    SRDVValue, Channel_OE.Items[ch].Text, Fiber.Items[fiber]);
                                swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.OE_Slope, args, SRDVValue));
                            }
                        }

                        /* [OE_InterceptVoltage] */
                        sw.WriteLine();
                        sw.WriteLine("[Intercept Voltage]");
                        // Same channel and fiber layout as Slope, reading OE_InterceptVoltage.
                        args = new int[2];
                        for (int ch = 0; ch < Channel_OE.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int fiber = 0; fiber < Fiber.Items.Length; ++fiber)
                            {
                                args[1] = fiber;
                                GetRAMValue(ScopeBoardInterface.CorrectionID.OE_InterceptVoltage, args, out SRDVValue);
                                sw.WriteLine("{0, -7} ({1}, {2})",
                                    SRDVValue, Channel_OE.Items[ch].Text, Fiber.Items[fiber]);
                                swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.OE_InterceptVoltage, args, SRDVValue));
                            }
                        }

                        /* [OE_InterceptCurrent] */
                        sw.WriteLine();
                        sw.WriteLine("[Intercept Current]");
                        // Same channel and fiber layout, reading OE_InterceptCurrent.
                        args = new int[2];
                        for (int ch = 0; ch < Channel_OE.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int fiber = 0; fiber < Fiber.Items.Length; ++fiber)
                            {
                                args[1] = fiber;
                                GetRAMValue(ScopeBoardInterface.CorrectionID.OE_InterceptCurrent, args, out SRDVValue);
                                sw.WriteLine("{0, -7} ({1}, {2})",
                                    SRDVValue, Channel_OE.Items[ch].Text, Fiber.Items[fiber]);
                                swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.OE_InterceptCurrent, args, SRDVValue));
                            }
                        }

                        /* [OE_InterceptVoltageFixed] */
                        sw.WriteLine();
                        sw.WriteLine("[Intercept Voltage (-40dBm)]");
                        // Same channel and fiber layout, reading OE_InterceptVoltageFixed.
                        args = new int[2];
                        for (int ch = 0; ch < Channel_OE.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int fiber = 0; fiber < Fiber.Items.Length; ++fiber)
                            {
                                args[1] = fiber;
                                GetRAMValue(ScopeBoardInterface.CorrectionID.OE_InterceptVoltageFixed, args, out SRDVValue);
                                sw.WriteLine("{0, -7} ({1}, {2})",
                                    SRDVValue, Channel_OE.Items[ch].Text, Fiber.Items[fiber]);
                                swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.OE_InterceptVoltageFixed, args, SRDVValue));
                            }
                        }

                        /* [OE_InterceptCurrentFixed] */
                        sw.WriteLine();
                        sw.WriteLine("[Intercept Current (-40dBm)]");
                        // Same channel and fiber layout, reading OE_InterceptCurrentFixed.
                        args = new int[2];
                        for (int ch = 0; ch < Channel_OE.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int fiber = 0; fiber < Fiber.Items.Length; ++fiber)
                            {
                                args[1] = fiber;
                                GetRAMValue(ScopeBoardInterface.CorrectionID.OE_InterceptCurrentFixed, args, out SRDVValue);
                                sw.WriteLine("{0, -7} ({1}, {2})",
                                    SRDVValue, Channel_OE.Items[ch].Text, Fiber.Items[fiber]);
                                swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.OE_InterceptCurrentFixed, args, SRDVValue));
                            }
                        }

                        /* [OE_CwPowerSourceDiff] */
                        sw.WriteLine();
                        sw.WriteLine("[O/E CW Power Source Difference]");
                        // Same channel and fiber layout, reading OE_CwPowerSourceDiff.
                        args = new int[2];
                        for (int ch = 0; ch < Channel_OE.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int fiber = 0; fiber < Fiber.Items.Length; ++fiber)
                            {
                                args[1] = fiber;
                                GetRAMValue(ScopeBoardInterface.CorrectionID.OE_CwPowerSourceDiff, args, out SRDVValue);
                                sw.WriteLine("{0, -7} ({1}, {2})",
                                    SRDVValue, Channel_OE.Items[ch].Text, Fiber.Items[fiber]);
                                swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.OE_CwPowerSourceDiff, args, SRDVValue));
                            }
                        }

                        /* [OE_AdcTransientCorr] */
                        sw.WriteLine();
                        sw.WriteLine("[O/E ADC Transient Correction]");
                        // Same channel and fiber layout, reading OE_AdcTransientCorr.
                        args = new int[2];
                        for (int ch = 0; ch < Channel_OE.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int fiber = 0; fiber < Fiber.Items.Length; ++fiber)
                            {
                                args[1] = fiber;
                                GetRAMValue(ScopeBoardInterface.CorrectionID.OE_AdcTransientCorr, args, out SRDVValue);
                                sw.WriteLine("{0, -7} ({1}, {2})",
                                    SRDVValue, Channel_OE.Items[ch].Text, Fiber.Items[fiber]);
                                swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.OE_AdcTransientCorr, args, SRDVValue));
                            }
                        }

                        /* [OE_OutRangeSlope2] */
                        sw.WriteLine();
                        sw.WriteLine("[O/E Out Range Slope2]");
                        // Same channel and fiber layout, reading OE_OutRangeSlope2. This is the
                        // last section that writes load records.
                        args = new int[2];
                        for (int ch = 0; ch < Channel_OE.Items.Length; ++ch)
                        {
                            args[0] = ch;
                            for (int fiber = 0; fiber < Fiber.Items.Length; ++fiber)
                            {
                                args[1] = fiber;
                                GetRAMValue(ScopeBoardInterface.CorrectionID.OE_OutRangeSlope2, args, out SRDVValue);
                                sw.WriteLine("{0, -7} ({1}, {2})",
                                    SRDVValue, Channel_OE.Items[ch].Text, Fiber.Items[fiber]);
                                swForLoad.WriteLine(Convert2String(ScopeBoardInterface.CorrectionID.OE_OutRangeSlope2, args, SRDVValue));
                            }
                        }

                        /* [CRU] */
                        sw.WriteLine();
                        // From this heading to the end, each section writes to the readable report
                        // only, so the load file ends with the last O/E record.
                        sw.WriteLine("===== [CRU] =====");

                        /* [CRU_RefVoltage_VREF	] */
                        int isNRZMode = 0;
                        // isNRZMode selects both this heading and, in a separate test inside the
                        // loop, the correction ID. Both tests must change together for the heading
                        // to match the values printed under it.
                        if (isNRZMode == 0)
                        {
                            sw.WriteLine("[CRU Ref Voltage (VREF)]");
                        }
                        else
                        {
                            sw.WriteLine("[CRU Ref Voltage (VREF)(NRZ)]");
                        }
                        {
                            // Two indices, range then rate; both are printed through their Text
                            // properties in the readable line.
                            args = new int[2];
                            for (int i = 0; i < Range.Items.Length; i++)
                            {
                                for (int j = 0; j < Rate.Items.Length; j++)
                                {
                                    // Both indices are set inside the inner loop, so args holds
                                    // the current (range, rate) pair at each read. With three
                                    // ranges and two rates the section has six lines, grouped by
                                    // range.
                                    args[0] = i;
                                    args[1] = j;
                                    if (isNRZMode == 0)
                                    {
                                        GetRAMValue(ScopeBoardInterface.CorrectionID.CRU_RefVoltage_VREF, args, out SRDVValue);
                                    }
                                    else
                                    {
                                        GetRAMValue(ScopeBoardInterface.CorrectionID.CRU_RefVoltage_VREF_NRZ, args, out SRDVValue);
                                    }

                                    // The readable line is the only output for this value; no
                                    // Convert2String call follows.
                                    sw.WriteLine("{0, -7} ({1}, {2})",
                                        SRDVValue, Range.Items[i].Text, Rate.Items[j].Text);
                                }
                            }
                        }
                        sw.WriteLine();

                        /* [CRU_InputAmpVoltage_VAC] */
                        if (isNRZMode == 0)
                        {
                            sw.WriteLine("[Input Amp Voltage(VAC)]");
                        }
                        else
                        {
                            sw.WriteLine("[Input Amp Voltage(VAC)(NRZ)]");
                        }
                        {
                            // No new array is allocated here. The loop reuses the two-element args
                            // from the VREF block, and both slots are rewritten before each read.
                            for (int i = 0; i < Range.Items.Length; i++)
                            {
                                for (int j = 0; j < Rate.Items.Length; j++)
                                {
                                    args[0] = i;
                                    args[1] = j;
                                    if (isNRZMode == 0)
                                    {
                                        // The same (range, rate) pair that indexed the VREF value
                                        // selects the VAC value, so the two sections list their
                                        // entries in matching order.
                                        GetRAMValue(ScopeBoardInterface.CorrectionID.CRU_InputAmpVoltage_VAC, args, out SRDVValue);
                                    }
                                    else
                                    {
                                        GetRAMValue(ScopeBoardInterface.CorrectionID.CRU_InputAmpVoltage_VAC_NRZ, args, out SRDVValue);
                                    }
                                    sw.WriteLine("{0, -7} ({1}, {2})",
                                        SRDVValue, Range.Items[i].Text, Rate.Items[j].Text);
                                }
                            }
                        }
                        sw.WriteLine();
                        
                        /* [CRU_LockDetect100ppm] */
                        sw.WriteLine("[CRU Lock detect(100ppm)]");
                        {
                            // Each CRU lock and VCO entry takes no index. It gets a fresh empty
                            // array and prints its single value alone on a line under its heading.
                            args = new int[0];
                            GetRAMValue(ScopeBoardInterface.CorrectionID.CRU_LockDetect100ppm, args, out SRDVValue);
                            sw.WriteLine("{0}", SRDVValue);
                        }
                        sw.WriteLine();

                        /* [CRU_LockDetect1ppm] */
                        sw.WriteLine("[CRU Lock detect(1ppm)]");
                        {
                            // Same no-index read as the 100 ppm entry, using CRU_LockDetect1ppm.
                            args = new int[0];
                            GetRAMValue(ScopeBoardInterface.CorrectionID.CRU_LockDetect1ppm, args, out SRDVValue);
                            sw.WriteLine("{0}", SRDVValue);
                        }
                        sw.WriteLine();

                        /* [CRU_VcoThresholdHigh_1] */
                        sw.WriteLine("[VCO Threshold(High_1)]");
                        {
                            // No-index read of CRU_VcoThresholdHigh_1.
                            args = new int[0];
                            GetRAMValue(ScopeBoardInterface.CorrectionID.CRU_VcoThresholdHigh_1, args, out SRDVValue);
                            sw.WriteLine("{0}", SRDVValue);
                        }
                        sw.WriteLine();
                        
                        /* [CRU_VcoThresholdLow] */
                        sw.WriteLine("[VCO Threshold(Low)]");
                        {
                            // No-index read of CRU_VcoThresholdLow.
                            args = new int[0];
                            GetRAMValue(ScopeBoardInterface.CorrectionID.CRU_VcoThresholdLow, args, out SRDVValue);
                            sw.WriteLine("{0}", SRDVValue);
                        }
                        sw.WriteLine();

                        /* [CRU_VcoUnlockCount] */
                        sw.WriteLine("[VCO Unlock Count]");
                        {
                            // No-index read of CRU_VcoUnlockCount.
                            args = new int[0];
                            GetRAMValue(ScopeBoardInterface.CorrectionID.CRU_VcoUnlockCount, args, out SRDVValue);
                            sw.WriteLine("{0}", SRDVValue);
                        }
                        sw.WriteLine();

                        /* [CRU_VcoThresholdHigh_2] */
                        sw.WriteLine("[VCO Threshold(High_2)]");
                        {
                            // No-index read of CRU_VcoThresholdHigh_2.
                            args = new int[0];
                            GetRAMValue(ScopeBoardInterface.CorrectionID.CRU_VcoThresholdHigh_2, args, out SRDVValue);
                            sw.WriteLine("{0}", SRDVValue);
                        }
                        sw.WriteLine();

                        /* [CRU_VcoThresholdHigh_3] */
                        sw.WriteLine("[VCO Threshold(High_3)]");
                        {
                            // No-index read of CRU_VcoThresholdHigh_3, the last value in the
                            // report.
                            args = new int[0];
                            GetRAMValue(ScopeBoardInterface.CorrectionID.CRU_VcoThresholdHigh_3, args, out SRDVValue);
                            sw.WriteLine("{0}", SRDVValue);
                        }
                        sw.WriteLine();

                    }
                    // Reached only after the using blocks have disposed both writers, so a write
                    // or flush error during disposal goes to the catch instead of reporting
                    // success.
                    return new AdjustmentDialogBase.CorrectionStatus(
                        AdjustmentDialogBase.StatusType.Success, "Save corrections(RAM) to file.");
                }
                catch
                {
                    // The catch accepts every exception type and drops the exception itself. A
                    // hardware read error, a missing Ver.txt and a disk error all produce the same
                    // message, and the output files keep whatever was written before the failure.
                    return new AdjustmentDialogBase.CorrectionStatus(
                        AdjustmentDialogBase.StatusType.Failure, "File can not be write.");
                }
            }
        }
    }
}
