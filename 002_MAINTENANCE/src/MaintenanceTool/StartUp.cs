/*
 * Runs maintenance operations on the connected modules from a console. Main gets the Communication
 * singleton and prints the environment and whether BERT and Scope are connected. It then either
 * runs the program arguments as a single command or reads commands from standard input until
 * "quit" or end of input, and finally releases the singleton with disInstance. Execute turns each
 * split command into one Communication call and prints Result's OK, NG or value. It catches every
 * exception, so one bad command does not stop the input loop.
 */
using System;
using System.IO;
using System.Linq;

namespace MaintenanceTool
{
    /// <summary>
    /// 起動クラス
    /// Communicationを生成し、コマンド(引数、なければ標準入力の1行ずつ)で保守操作を実行する
    /// </summary>
    internal static class StartUp
    {
        private const string USAGE =
            "MODULE = bert | scope\n" +
            "  version MODULE [firm|fpga|dds]          object version\n" +
            "  mac MODULE [12 hex digits]              MAC address (read / set)\n" +
            "  option MODULE [hex bytes]               option bytes (read / set)\n" +
            "  board MODULE BOARD [cha|chb] [version]  board version (read / set), BOARD = scope|bert|trigger|oe|sampler|rf\n" +
            "  runtime bert|scope|mainframe [reset]    running time (read / reset)\n" +
            "  serial [digits]                         mainframe serial number (read / set)\n" +
            "  acpower [on|off]                        mainframe AC power (read / set)\n" +
            "  download MODULE COMMAND FILE            firmware download, COMMAND = ReprogramCPU1Application|ReprogramCPU2Application|ReprogramFPGA|ReprogramFPGA2\n" +
            "  reboot MODULE [MODULE]                  CPU reset and reconnection\n" +
            "  quit";

        /// <summary>
        /// メイン
        /// </summary>
        private static int Main(string[] args)
        {
            Communication communication = Communication.getInstance();
            Console.WriteLine("Environment: " + communication.GetEnvironment() +
                ", BERT: " + (communication.GetConnection(Communication.connection.BERT) ? "connected" : "not connected") +
                ", Scope: " + (communication.GetConnection(Communication.connection.Scope) ? "connected" : "not connected"));
            // All arguments together form one command; for example, "mac bert" reads the BERT MAC
            // address. No prompt or usage text is printed in this mode.
            if (args.Length > 0)
            {
                Execute(communication, args);
            }
            else
            {
                Console.WriteLine(USAGE);
                string line;
                Console.Write("> ");
                // Only a lowercase "quit" ends the loop here. "QUIT" reaches Execute, which
                // lowercases it, finds no matching case and prints the usage.
                while (((line = Console.ReadLine()) != null) && (line.Trim() != "quit"))
                {
                    // Splitting on spaces and dropping empty entries lets words be separated by
                    // several spaces. An empty line becomes an empty array and prints the usage.
                    Execute(communication, line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                    Console.Write("> ");
                }
            }
            Communication.disInstance();
            return 0;
        }

        /// <summary>
        /// 異常終了
        /// </summary>
        /// <param name="code">終了コード</param>
        /// <param name="message">メッセージ</param>
        public static void ErrorEnd(int code, string message)
        {
            // The error log is written before the message and the exit. Environment.Exit ends the
            // process at once, so Main's disInstance is not reached on this path.
            Common.getInstance().WriteErrorLog("ErrorEnd " + code.ToString() + " : " + message);
            Console.Error.WriteLine(message);
            Environment.Exit(code);
        }

        /// <summary>
        /// コマンド1つを実行して結果を表示する
        /// </summary>
        private static void Execute(Communication communication, string[] cmd)
        {
            try
            {
                // cmd[1] is the module, or the value for serial and acpower. set is true whenever
                // a third word exists, and each case reads it differently: version uses it as a
                // filter and runtime as a reset.
                string arg1 = (cmd.Length > 1 ? cmd[1] : "");
                bool set = (cmd.Length > 2);
                Communication.connection con = Communication.connection.NONE;
                string name = (cmd.Length > 0 ? cmd[0].ToLower() : "");
                // Module commands need cmd[1] to parse, ignoring case, as a connection other than
                // NONE; otherwise they fall through to the usage output. The word mainframe is let
                // through for runtime. Enum.TryParse also accepts integer strings.
                if ((Enum.TryParse(arg1, true, out con) == false || con == Communication.connection.NONE) && (arg1 != "mainframe") &&
                    new[] { "version", "mac", "option", "board", "runtime", "download", "reboot" }.Contains(name))
                {
                    name = "";
                }
                switch (name)
                {
                    case "version":
                        // Without a third word, every ObjectNumber version is printed. With one,
                        // only the object whose name matches it (ignoring case) is printed, and an
                        // unknown name prints nothing.
                        foreach (Communication.ObjectNumber obj in Enum.GetValues(typeof(Communication.ObjectNumber)))
                        {
                            if ((set == false) || string.Equals(cmd[2], obj.ToString(), StringComparison.OrdinalIgnoreCase))
                            {
                                Console.WriteLine(obj.ToString() + ": " + communication.GetObjectVersion(con, obj));
                            }
                        }
                        break;
                    case "mac":
                        string mac;
                        Console.WriteLine(set ? Result(communication.SetMACAddress(con, cmd[2])) : Result(communication.GetMACAddress(out mac, con), mac));
                        break;
                    case "option":
                        byte[] option;
                        Console.WriteLine(set ? Result(communication.SetOption(con, Hex(cmd[2])))
                            : Result(communication.GetOption(out option, con), string.Concat(option.Select(b => b.ToString("X2")))));
                        break;
                    case "board":
                        Communication.BoardNumber board = (Communication.BoardNumber)Enum.Parse(typeof(Communication.BoardNumber), cmd[2], true);
                        Communication.ChannelNumber ch = Communication.ChannelNumber.ChA;
                        int next = 3;
                        // The channel word is optional and defaults to ChA. Checking the name list
                        // instead of parsing keeps a numeric version such as "3" from being taken
                        // as a channel. So "board bert scope chb 3" sets version 3 on channel chb,
                        // while "board bert scope 3" sets it on ChA.
                        if ((cmd.Length > 3) && Enum.GetNames(typeof(Communication.ChannelNumber)).Contains(cmd[3], StringComparer.OrdinalIgnoreCase))
                        {
                            ch = (Communication.ChannelNumber)Enum.Parse(typeof(Communication.ChannelNumber), cmd[3], true);
                            next = 4;
                        }
                        int version;
                        Console.WriteLine(cmd.Length > next ? Result(communication.SetBoardVersion(con, int.Parse(cmd[next]), board, ch))
                            : Result(communication.GetBoardVersion(out version, con, board, ch), version.ToString()));
                        break;
                    case "runtime":
                        byte[] time;
                        if (arg1 == "mainframe")
                        {
                            Console.WriteLine(set ? Result(communication.ResetMainframeRunningTime())
                                : Result(communication.GetMainframeRunningTime(out time), time.Length < 8 ? "" : BitConverter.ToUInt64(time, 0).ToString()));
                        }
                        else
                        {
                            Console.WriteLine(set ? Result(communication.ResetBertWaveRunningTime(con))
                                : Result(communication.GetBertWaveRunningTime(out time, con), time.Length < 4 ? "" : BitConverter.ToUInt32(time, 0).ToString()));
                        }
                        break;
                    case "serial":
                        string serial;
                        // These mainframe commands take no module word, so cmd[1] is the value and
                        // its presence alone selects the setter. MainFrame's non-null message
                        // short-circuits the ?? before any call is made.
                        Console.WriteLine(MainFrame(communication) ?? (cmd.Length > 1 ? Result(communication.SetSerialNumber(arg1)) : Result(communication.GetSerialNumber(out serial), serial)));
                        break;
                    case "acpower":
                        bool power;
                        // Any word other than on, in any case, switches the power off.
                        Console.WriteLine(MainFrame(communication) ?? (cmd.Length > 1 ? Result(communication.SetMainframeACPower(arg1.ToLower() == "on"))
                            : Result(communication.GetMainframeACPower(out power), power ? "ON" : "OFF")));
                        break;
                    case "download":
                        // The whole file is read into memory and its byte length is passed as
                        // uint. COMMANDS names are parsed ignoring case.
                        byte[] data = File.ReadAllBytes(cmd[3]);
                        Console.WriteLine(Result(communication.Download(con, (Communication.COMMANDS)Enum.Parse(typeof(Communication.COMMANDS), cmd[2], true), data, (uint)data.Length)));
                        break;
                    case "reboot":
                        // A second module word is parsed, ignoring case, as another connection.
                        // The application status is printed after either form.
                        if (set)
                        {
                            communication.Reboot(con, (Communication.connection)Enum.Parse(typeof(Communication.connection), cmd[2], true));
                        }
                        else
                        {
                            communication.Reboot(con);
                        }
                        Console.WriteLine("Application status: " + (communication.CheckApplicationStatus() ? "running" : "not running"));
                        break;
                    default:
                        Console.WriteLine(USAGE);
                        break;
                }
            }
            catch (Exception e)
            {
                // Parse failures, missing words and file errors all end here. Only the message is
                // printed, and the caller's loop goes on.
                Console.WriteLine("Error: " + e.Message);
            }
        }

        /// <summary>
        /// メインフレーム未接続ならメッセージ、接続ならnull
        /// </summary>
        private static string MainFrame(Communication communication)
        {
            return communication.GetMainframeConnection() ? null : "Mainframe not connected";
        }

        /// <summary>
        /// 結果表示文字列
        /// </summary>
        private static string Result(bool ok, string value = null)
        {
            // A failed call prints NG even if a value was given. A successful one prints the
            // value, or OK when there is none.
            return ok ? (value ?? "OK") : "NG";
        }

        /// <summary>
        /// 16進文字列をバイト列に変換
        /// </summary>
        private static byte[] Hex(string text)
        {
            // Reads two hex digits per byte. An odd length drops the last digit, so "0A1" gives
            // {0x0A}, and a non-hex pair throws FormatException.
            return Enumerable.Range(0, text.Length / 2).Select(i => Convert.ToByte(text.Substring(i * 2, 2), 16)).ToArray();
        }
    }
}
