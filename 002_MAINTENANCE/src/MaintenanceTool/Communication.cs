/*
 * Keeps the maintenance tool's single link to two instrument modules, BERT and Scope, over TCP,
 * and wraps a native library that reads and writes the mainframe serial number, running time and
 * AC power. The constructor reads timeouts and retry counts from the ini settings and decides the
 * execution environment from a version file. When auto-connect is on, it also reads both module
 * addresses from a file and opens both sockets. Each request method writes a command byte and its
 * arguments through SendData, which reconnects a dropped link, then reads the reply through
 * ReceiveData, which polls the socket for about two seconds. ReConnect, Reboot and Download
 * replace the shared socket and stream fields, so calls are expected to run one at a time, with
 * each reply read before the next command.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Runtime.InteropServices;


namespace MaintenanceTool
{
    /// <summary>
    /// 通信クラス
    /// </summary>
    internal class Communication
    {
        // Bootフォルダ配下のファイル
        private const string VER_FILE = "Ver.txt";              // 実行環境
        /// <summary>
        /// Read from the system-file folder: its first line holds the BERT address and its second
        /// the Scope address, and either may be followed by // and a remark.
        /// </summary>
        private const string ADDR_FILE = "ModuleAddress.txt";   // IPアドレス
        private const string INI_FILE = "MP2100A.ini";          // MP2100A.iniファイル

        /// <summary>
        /// Selects which socket a call uses. NONE has the value 2 and matches no socket, so
        /// GetConnection reports false for it.
        /// </summary>
        public enum connection
        {
            BERT = 0,   // 測定モジュールコネクション
            Scope = 1,  // スコープ//オシロ用コネクション
            NONE        // コネクションがない?
        };
        /// <summary>
        /// Sent as the second byte of the board version and FlashROM status requests to choose the
        /// board.
        /// </summary>
        public enum BoardNumber
        {
            Scope = 0,                      // スコープ
            BERT = 1,                       // BERT
            Trigger = 2,                    // トリガ
            OE = 3,                         // OE
            Sampler = 4,                    // サンプラ
            RF = 5,                         // RF
        };
        /// <summary>
        /// First byte of each request. Several methods below write these codes as literal bytes
        /// instead of using this enum, so both places must agree.
        /// </summary>
        public enum COMMANDS
        {
            SetParameter = 0x10,            // パラメーター更新命令
            GetParameter = 0x11,            // パラメーター読出し命令
            UpdateHardware = 0x12,          // ハードウェア更新命令
            
            GetBertWaveOptionNumber = 0x64, // BERTWAVEオプション取得命令
            SetBertWaveOptionNumber = 0x65, // BERTWAVEオプション書込み命令

            GetBertWaveRunningTime = 0x66,  // BERTWAVE積算通電時間取得命令
            SetBertWaveRunningTime = 0x67,  // BERTWAVE積算通電時間書込み命令

            GetBoardVersion = 0x90,         // ボードバージョン取得命令
            SetBoardVersion = 0x91,         // ボードバージョン設定命令
            GetBoardName = 0x92,            // 基板回路名称取得命令
            GetObjectVersion = 0x93,        // オブジェクトバージョン取得命令
            GetFlashRomReadStatus = 0x96,   // FlashROMリードステータス取得命令

            GetEthMacAddress = 0xB0,        // MACアドレス取得命令
            SetEthMacAddress = 0xB1,        // MACアドレス設定命令

            StoreEthernetParameters = 0x50, // IPアドレス等設定命令
            ApplicationStatus = 0xE0,       // 動作状態取得命令
            ReprogramCPU1Application = 0xE1,// 測定CPU用プログラム更新命令
            ReprogramCPU2Application = 0xE2,// OS CPU用プログラム更新命令
            ReprogramFPGA = 0xEA,           // 測定FGPA用ブログラム更新命令
            ReprogramFPGA2 = 0xEB,          // RF FPGA用プログラム更新命令
            BootBitMasterApplication = 0xEE,
            /// <summary>
            /// Reboot sends this value, 0xEF, as a literal one-byte message.
            /// </summary>
            ResetCPU = 0xEF,                // CPUリセット命令
            /// <summary>
            /// DisConnection and ReConnect send this value, 0xFF, as a literal one-byte message
            /// before dropping a live link.
            /// </summary>
            CloseConnection = 0xFF          // コネクション切断命令
        }
        /// <summary>
        /// Sent as the third byte of the board requests. ChB has the value 1, and callers default
        /// to ChA.
        /// </summary>
        public enum ChannelNumber
        {
            ChA = 0,
            ChB
        }
        public enum PARAMETERS
        {
            EthernetMACAddressUpperBytes = 0x64,    // Ethernet MAC address (upper 2 bytes of the 6-byte serial number)
            EthernetMACAddressMiddleBytes = 0x65,   // Ethernet MAC address (middle 2 bytes of the 6-byte serial number)
            EthernetMACAddressLowerBytes = 0x66     // Ethernet MAC address (lower 2 bytes of the 6-byte serial number)
        };
        /// <summary>
        /// Sent as the second byte of the object version request.
        /// </summary>
        public enum ObjectNumber
        {
            FIRM = 0,
            FPGA = 1, 	
            DDS = 2
        }

        // 実行環境
        private enum ExecutionEnvironment
        {
            NONE = 0,
            MP2110A,    // MP2110A
            PC          // PC
        }

        // TCP通信用
        private const int TIMEOUT = 2000;               // 通常時通信タイムアウト時間[ms]
        private const int SEND_TIMEOUT   = 2000;        // 送信タイムアウト時間[ms]
        private const int RECEIVE_TIMEOUT = 2000;       // 受信タイムアウト時間[ms]
        /// <summary>
        /// The longer pair is applied only when ReConnect is called with isUpdate true, as Download
        /// does. It stays on the socket until a later ReConnect with isUpdate false.
        /// </summary>
        private const int SEND_TIMEOUT_DL = 10000;      // 送信タイムアウト時間(DL時)[ms]
        private const int RECEIVE_TIMEOUT_DL = 10000;   // 受信タイムアウト時間(DL時)[ms]
        private const int BUFFERSIZE = 256;             // バッファサイズ
        /// <summary>
        /// Single reply byte by which a module acknowledges a set command. SetMACAddress,
        /// SetOption, SetBoardVersion and ResetBertWaveRunningTime treat any other first byte as
        /// failure.
        /// </summary>
        private const int SETPARAM_RESPONSE = 0xFF;

        /// <summary>
        /// Largest option payload SetOption sends. The request is always this many bytes plus the
        /// command byte.
        /// </summary>
        private const int MAX_OPTION_NUM = 128;

        /// <summary>
        /// Return value of the native functions that means success. GetMainframeConnection also
        /// treats this value from CmIfIsConnect as connected.
        /// </summary>
        private const int CM_SUCCESS = 0x00;
        /// <summary>
        /// Wait after a reset command before reconnecting: 10 000 ms.
        /// </summary>
        private const int REBOOT_TIME = 10 * 1000;      // cPuが起動するまでの時間

        /// <summary>
        /// Set by getInstance on first use and cleared by disInstance.
        /// </summary>
        private static Communication communication;     // 唯一のインスタンス

        /// <summary>
        /// A null client means no socket, which GetConnection reports as disconnected. ReConnect
        /// and Connect replace these objects.
        /// </summary>
        private TcpClient scopeSocket;                  // Scope用シーケンシャル・ソケット
        private TcpClient BERTSocket;                   // BERT用シーケンシャル・ソケット
        private NetworkStream scopeStream;              // Scopeネットワーク・ストリーム
        private NetworkStream BERTStream;               // BERTネットワーク・ストリーム

        /// <summary>
        /// Kept after construction so ReConnect can dial the same address again. Empty when the
        /// address file has no line for that module, and that module is then never connected by the
        /// constructor.
        /// </summary>
        private string ScopeIP { get; set; }            // ScopeのIPアドレス
        private string BERTIP { get; set; }             // BERTのIPアドレス

        private ExecutionEnvironment environment;       // 実行環境

        /// <summary>
        /// Stores autoConnect. disInstance sends the close command and closes the sockets only when
        /// this is set.
        /// </summary>
        private bool connectFlg;          // 自動接続フラグ
        private Common common;            // Commonクラス

        #region DLLインポート宣言
        /// <summary>
        /// Native entry points for the mainframe. The wrappers at the end of the class compare each
        /// return value with CM_SUCCESS.
        /// </summary>
        [DllImport("Communication.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern uint CmIfIsConnect();
        [DllImport("Communication.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern uint CmIfReadMainFrameSerialNumber(byte[] serialNumber);
        [DllImport("Communication.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern uint CmIfWriteMainFrameSerialNumber(byte[] serialNumber, ulong size);
        [DllImport("Communication.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern uint CmIfReadMainFrameRuntime(ref ulong runtime);
        [DllImport("Communication.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern uint CmIfWriteMainFrameRuntime(ref ulong runtime);
        [DllImport("Communication.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern uint CmIfReadMainFrameACPower(ref byte power);
        [DllImport("Communication.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern uint CmIfWriteMainFrameACPower(ref byte power);
        #endregion

        /// <summary>
        /// インスタンス取得
        /// </summary>
        /// <param name="autoConnect">コネクションを貼るかどうかのフラグ(設定なしならtrueでコネクションを貼ります)</param>
        public static Communication getInstance(bool autoConnect = true)
        {
            // Only the first call constructs the instance, so autoConnect passed on later calls
            // has no effect until disInstance clears the instance.
            if (communication == null)
            {
                communication = new Communication(autoConnect);
            }
            return communication;
        }

        /// <summary>
        /// Communicationクラスを消します
        /// </summary>
        public static void disInstance()
        {
            if (communication != null)
            {
                // After the instance is cleared, the next getInstance builds a new one, which
                // reads the settings again and reconnects.
                if (communication.connectFlg)
                {
                    communication.DisConnection();
                }
                communication = null;
            }
        }

        /// <summary>
        /// Signalled by ConnectCallback when an asynchronous connect finishes, whether it succeeded
        /// or failed. Connect resets this event and waits on it, so only one connect attempt can be
        /// tracked at a time.
        /// </summary>
        private System.Threading.ManualResetEvent _connect = new System.Threading.ManualResetEvent(false);
        /// <summary>
        /// Folder holding the address file, under the machine-wide common documents folder.
        /// </summary>
        private string sysFileFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\Rendalor\\MX210000A\\SysFile";
        /// <summary>
        /// Retry settings for the first connection and for plain ReConnect. The constructor
        /// replaces each one with its Startup ini value when that value parses as an integer.
        /// </summary>
        private int connectTimeout = 500;
        private int connectRetry = 10;
        /// <summary>
        /// Used only by RebootReConnection once its first attempt has failed. Overridden from the
        /// Maintenance ini section.
        /// </summary>
        private int reconnectTimeout = 1000;
        private int reconnectRetry = 10;
        /// <summary>
        /// Number of extra tries used in two places: for the close command in ReConnect and for the
        /// reconnect loop in RebootReConnection.
        /// </summary>
        private int reconnectRetryCount = 3;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Communication(bool autoConnect)
        {
            // The flag is stored first. Settings and environment are read whether or not a
            // connection is wanted.
            this.connectFlg = autoConnect;
            // 共通
            common = Common.getInstance();

            // 設定取得
            int val;
            // A setting replaces its default only when its ini value parses as an integer. A
            // missing or non-numeric value leaves the default.
            if (int.TryParse(common.GetIniVal("Startup", "Timeout"), out val))
            {
                connectTimeout = val;
            }
            if (int.TryParse(common.GetIniVal("Startup", "Retrycount"), out val))
            {
                connectRetry = val;
            }
            if (int.TryParse(common.GetIniVal("Maintenance", "ReconnectTimeout"), out val))
            {
                reconnectTimeout = val;
            }
            if (int.TryParse(common.GetIniVal("Maintenance", "ReconnectRetry"), out val))
            {
                reconnectRetry = val;
            }
            if (int.TryParse(common.GetIniVal("Maintenance", "reconnectRetryCount"), out val))
            {
                reconnectRetryCount = val;
            }

            // 実行環境判別           
            if (File.Exists("C:\\" + VER_FILE))
            {
                // MP2110Aなら、ファイルにMP2110Aと記載されている
                using (StreamReader str = File.OpenText("C:\\" + VER_FILE))
                {
                    // Only the first line is compared, exactly and case-sensitively, with the
                    // expected marker. Any other first line stops the tool with code 2.
                    string readFile = str.ReadLine();
                    if (readFile != ";MP2110A")
                    {// MP2110A以外は異常終了する               
                        StartUp.ErrorEnd(2, "ver error");
                    }
                    environment = ExecutionEnvironment.MP2110A;
                }
            }
            else
            {// ファイルが存在しないならPC
                // When the version file is missing from the drive root, the tool is taken to be
                // running on a separate PC.
                environment = ExecutionEnvironment.PC;
            }

            // With autoConnect false, the address file is not read and both sockets stay null.
            if (connectFlg == true)
            {
                // IPアドレス取得/取得したIPアドレスで、各モジュールと接続する
                try
                {
                    // A missing address file is not an error here. Both addresses stay unset and
                    // no socket is opened.
                    if (File.Exists(sysFileFolder + "\\" + ADDR_FILE))
                    {
                        using (StreamReader str = File.OpenText(sysFileFolder + "\\" + ADDR_FILE))
                        {
                            // 最初の「//」までの文字列を取得して前後の空白文字を排除する
                            // ※「//」が見つからなかったときは、読みだした文字列をそのまま使用する
                            this.BERTIP = (str.EndOfStream == false ? str.ReadLine().Trim() : "");
                            // Example: a line of digits and dots followed by a space, // and a
                            // remark keeps only the digits and dots. A line without // is used
                            // whole after trimming.
                            if (BERTIP.IndexOf("//") >= 0)
                            {
                                this.BERTIP = (this.BERTIP != null ? this.BERTIP.Substring(0, this.BERTIP.IndexOf("//")).Trim() : "");
                            }

                            // 最初の「//」までの文字列を取得して前後の空白文字を排除する
                            // ※「//」が見つからなかったときは、読みだした文字列をそのまま使用する
                            this.ScopeIP = (str.EndOfStream == false ? str.ReadLine().Trim() : "");
                            if (ScopeIP.IndexOf("//") >= 0)
                            {
                                this.ScopeIP = (this.ScopeIP != null ? this.ScopeIP.Substring(0, this.ScopeIP.IndexOf("//")).Trim() : "");
                            }

                            // IPアドレスに指定可能な文字列限定で正規表現判定する
                            Regex chk = new Regex(@"^[0-9.]+$", RegexOptions.None);
                            // An empty address passes, and that module is then skipped. Any other
                            // value containing a character besides digits and dots stops the tool
                            // with code 3.
                            if ((!chk.IsMatch(this.BERTIP) && (this.BERTIP != "")) || (!chk.IsMatch(this.ScopeIP) && (this.ScopeIP != "")))
                            {// 異常終了する
                                StartUp.ErrorEnd(3, "IP Address error.");
                            }

                            // 接続
                            if (this.ScopeIP != "")
                            {
                                this.common.WriteErrorLog("Scope connect.");
                                // Scope uses port 63802 and BERT uses port 63801, and Scope is
                                // tried first. On success both timeouts are set to the normal 2000
                                // ms before the stream is taken. A failed connect leaves the
                                // socket null and does not stop the tool here.
                                if (Connect(ref scopeSocket, this.ScopeIP, 63802, connectRetry, connectTimeout) && scopeSocket.Connected)
                                {
                                    scopeSocket.SendTimeout = SEND_TIMEOUT;
                                    scopeSocket.ReceiveTimeout = RECEIVE_TIMEOUT;
                                    scopeStream = scopeSocket.GetStream();
                                }
                            }
                            if (this.BERTIP != "")
                            {
                                this.common.WriteErrorLog("BERT connect.");

                                if (Connect(ref BERTSocket, this.BERTIP, 63801, connectRetry, connectTimeout) && BERTSocket.Connected)
                                {
                                    BERTSocket.SendTimeout = SEND_TIMEOUT;
                                    BERTSocket.ReceiveTimeout = RECEIVE_TIMEOUT;
                                    BERTStream = BERTSocket.GetStream();
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception while reading the file or connecting is logged with its
                    // details and ends the tool with code 1.
                    common.WriteErrorLog("Connection Error.\r\n" + e.ToString());
                    StartUp.ErrorEnd(1, "Connection Error.");
                }
            }
        }

        /// <summary>
        /// 環境取得
        /// </summary>
        /// <returns>現在の環境</returns>
        public string GetEnvironment()
        {
            string retVal;
            // NONE and any unknown value give an empty string.
            switch (environment)
            {
                case ExecutionEnvironment.MP2110A:
                    retVal = "MP2110A";
                    break;
                case ExecutionEnvironment.PC:
                    retVal = "External PC";
                    break;
                case ExecutionEnvironment.NONE:
                default:
                    retVal = "";
                    break;
            }
            
            return retVal;
        }

        /// <summary>
        /// ソケット接続解除
        /// </summary>
        public void DisConnection()
        {
            // Only modules that currently report connected get the close command before their
            // stream and client are closed.
            byte[] sData = new byte[1] { 0xFF };
            if (GetConnection(connection.Scope))
            {
                SendData(connection.Scope, sData);
                scopeStream.Close();
                scopeSocket.Close();
            }
            if (GetConnection(connection.BERT))
            {
                SendData(connection.BERT, sData);
                BERTStream.Close();
                BERTSocket.Close();
            }
        }
        
        #region 通信関数
        /// <summary>
        /// ソケット接続
        /// </summary>
        /// <param name="socket">接続ソケット(開いてないならnull)</param>
        /// <param name="address">IPアドレス</param>
        /// <param name="port">ポート番号</param>
        /// <param name="retry">リトライ回数</param>
        private bool Connect(ref TcpClient socket, string address, int port, int retry)
        {
            // Overload that waits a fixed 2000 ms per attempt.
            return Connect(ref socket, address, port, retry, 2000);
        }
        /// <summary>
        /// ソケット接続(タイムアウト設定付き)
        /// </summary>
        /// <param name="socket">接続ソケット(開いてないならnull)</param>
        /// <param name="address">IPアドレス</param>
        /// <param name="port">ポート番号</param>
        /// <param name="retry">リトライ回数</param>
        /// <param name="timeout">タイムアウト時間</param>
        private bool Connect(ref TcpClient socket, string address, int port, int retry, int timeout)
        {
            // Each attempt creates a new TcpClient, starts an asynchronous connect and waits up to
            // timeout for the callback. The callback also fires on failure, so Connected is
            // checked as well. A failed attempt sleeps another timeout before the next one, so the
            // default 10 tries of 500 ms take about 10 s in the worst case. With retry 0 or less,
            // the loop is skipped and false is returned with the socket untouched.
            for (int i = 0; i < retry; i++)
            {
                try
                {
                    // The first try is not logged. Later tries log the address, port, timeout and
                    // try index.
                    if (i > 0)
                    {// リトライ表示
                        this.common.WriteLog("Address:" + address + " Port:" + port.ToString() + " Timeout:" + timeout.ToString() + "(ms) Retry:" + i.ToString() + "/" + retry.ToString());
                    }
                    // Reset before each attempt so a signal left from an earlier attempt is not
                    // taken as this attempt finishing.
                    _connect.Reset();
                    socket = new TcpClient();
                    socket.BeginConnect(address, port, new AsyncCallback(ConnectCallback), socket);
                    if ((_connect.WaitOne(timeout, false)) && (socket.Connected))
                    {// Connectした
                        this.common.WriteErrorLog("Connected. retry = " + i.ToString());
                        return true;
                    }
                }
                catch (Exception e)
                {
                    this.common.WriteErrorLog("connect error ... retry \r\n" + e.ToString());
                }
                // After the last failed try the socket is left null, and callers read that through
                // GetConnection.
                Thread.Sleep(timeout);
                socket = null;
            }
            this.common.WriteErrorLog("Retry over.");
            return false;
        }

        /// <summary>
        /// コールバック
        /// </summary>
        /// <param name="result"></param>
        private void ConnectCallback(IAsyncResult result)
        {
            // Only wakes the waiting Connect. Connect reads the outcome from socket.Connected.
            _connect.Set();
        }

        /// <summary>
        /// コネクションのステータスゲット
        /// </summary>
        /// <param name="con">BERT or Scope</param>
        public bool GetConnection(connection con)
        {
            // Reports the client's Connected flag, which reflects the last socket operation and
            // does not probe the peer. A null client or any other enum value counts as
            // disconnected.
            bool retVal = true;
            switch (con)
            {
                case Communication.connection.BERT:
                    if (BERTSocket == null)
                    {
                        retVal = false;
                    }
                    else
                    {
                        retVal = BERTSocket.Connected;
                    }
                    break;
                case Communication.connection.Scope:
                    if (scopeSocket == null)
                    {
                        retVal = false;
                    }
                    else
                    {
                        retVal = scopeSocket.Connected;
                    }
                    break;
                default:
                    retVal = false;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// ソケットの再接続
        /// </summary>
        /// <param name="con">再接続するモジュール名</param>
        public void ReConnect(connection con, bool isUpdate = false)
        {
            // Uses the Startup retry count and timeout. Calls such as ReConnect(con, true) and
            // ReConnect(con, false) resolve to this overload.
            ReConnect(con, connectRetry, connectTimeout, isUpdate);
        }

        /// <summary>
        /// ソケットの再接続
        /// </summary>
        /// <param name="con">再接続するモジュール名</param>
        /// <param name="retry">リトライ回数</param>
        /// <param name="timeout">タイムアウト時間</param>
        public void ReConnect(connection con, int retry, int timeout = TIMEOUT, bool isUpdate = false)
        {
            // Close command sent to a live link before that link is replaced.
            byte[] sData = new byte[1] { 0xFF };
            int retrycount;
            int execcount;
            switch (con)
            {
                case connection.Scope:
                    #region Scope
                    // Only a link that still reports connected gets the close command. The send is
                    // tried once, then up to reconnectRetryCount more times, 10 s apart. With the
                    // default of 3 that is up to 4 sends and about 30 s of waiting before the tool
                    // is ended with code 4. The OK log records how many retries were needed.
                    if (GetConnection(connection.Scope))
                    {// 生きてる中接続と切るので生きてるうちにClose実施
                        retrycount = reconnectRetryCount;
                        while (true)
                        {// 生存中のネットワークに対して切るコマンド送る
                            if (SendData(connection.Scope, sData))
                            {// 送受信できた
                                execcount = reconnectRetryCount - retrycount;
                                this.common.WriteLog("Scope Reconnected [close] - OK. retry = " + execcount.ToString());
                                break;
                            }
                            if (retrycount == 0)
                            {
                                this.common.WriteErrorLog("Scope Reconnected [close] - Retry over.");
                                StartUp.ErrorEnd(4, "Failed to send.\r\nPlease restart the MaintenanceTool.");
                            }
                            retrycount--;
                            this.common.WriteLog("Scope Reconnect [close] - Retry");
                            System.Threading.Thread.Sleep(10000);
                        }
                    }
                    // The old stream and client are dropped, not closed, and the address stored by
                    // the constructor is dialled again.
                    scopeStream = null;
                    scopeSocket = null;

                    this.common.WriteErrorLog("Scope Reconnect.");

                    // isUpdate selects the 10 s send and receive timeouts used for downloads
                    // instead of the normal 2 s. If Connect fails, the socket stays null and no
                    // stream is set, so the next SendData tries to reconnect.
                    if (Connect(ref scopeSocket, this.ScopeIP, 63802, retry, timeout) && scopeSocket.Connected)
                    {
                        if (isUpdate == false)
                        {// 通常時
                            scopeSocket.SendTimeout = SEND_TIMEOUT;
                            scopeSocket.ReceiveTimeout = RECEIVE_TIMEOUT;
                        }
                        else
                        {// 更新時
                            scopeSocket.SendTimeout = SEND_TIMEOUT_DL;
                            scopeSocket.ReceiveTimeout = RECEIVE_TIMEOUT_DL;
                        }                        
                        scopeStream = scopeSocket.GetStream();
                    }
                    #endregion
                    break;
                case connection.BERT:              
                    #region BERT                    
                    // Same close-then-reconnect sequence as the Scope branch, on port 63801. Any
                    // other enum value does nothing.
                    if (GetConnection(connection.BERT))
                    {// 生きてる中接続と切るので生きてるうちにClose実施
                        retrycount = reconnectRetryCount;
                        while (true)
                        {// 生存中のネットワークに対して切るコマンド送る
                            if (SendData(connection.BERT, sData))
                            {// 送受信できた
                                execcount = reconnectRetryCount - retrycount;
                                this.common.WriteLog("BERT Reconnected [close] - OK. retry = " + execcount.ToString());
                                break;
                            }
                            if (retrycount == 0)
                            {
                                this.common.WriteErrorLog("BERT Reconnected [close] - Retry over.");
                                StartUp.ErrorEnd(4, "Failed to send.\r\nPlease restart the MaintenanceTool.");
                            }
                            retrycount--;
                            this.common.WriteLog("BERT Reconnect [close] - Retry");
                            System.Threading.Thread.Sleep(10000);
                        }
                    }
                    BERTStream = null;
                    BERTSocket = null;

                    this.common.WriteErrorLog("BERT Reconnect.");

                    if (Connect(ref BERTSocket, this.BERTIP, 63801, retry, timeout) && BERTSocket.Connected)
                    {
                        if (isUpdate == false)
                        {// 通常時
                            BERTSocket.SendTimeout = SEND_TIMEOUT;
                            BERTSocket.ReceiveTimeout = RECEIVE_TIMEOUT;
                        }
                        else
                        {// 更新時  
                            BERTSocket.SendTimeout = SEND_TIMEOUT_DL;
                            BERTSocket.ReceiveTimeout = RECEIVE_TIMEOUT_DL;
                        }
                        BERTStream = BERTSocket.GetStream();
                    }
                    #endregion
                    break;
            }
        }

        /// <summary>
        /// 送信
        /// </summary>
        /// <param name="con">データの送信元のモジュール(MP またはBERT)</param>
        /// <param name="buf">送信するデータのバッファ</param>
        private bool SendData(connection con, byte[] buf)
        {
            // モジュールとのコネクションがきれているか調べる。
            if (GetConnection(con) == false)
            {// コネクションがきれていたら再接続
                // Reconnects with the Startup settings. If the link is still down afterwards, the
                // tool is ended with code 5.
                this.ReConnect(con);
                if (GetConnection(con) == false)
                {
                    StartUp.ErrorEnd(5, "It failed to connect to the Firm.\r\nPlease restart the MaintenanceTool after checking the connection with the Firm.");
                }
            }
            
            // The return value only reports whether the write threw, not what the module answered.
            // A write that exceeds SendTimeout surfaces as an exception and gives false.
            try
            {
                // 接続してるネットワークストリームに対して送信
                switch (con)
                {
                    case connection.Scope:
                        scopeStream.Write(buf, 0, buf.Length);
                        break;
                    case connection.BERT:
                        BERTStream.Write(buf, 0, buf.Length);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                this.common.WriteErrorLog("Send Error. \r\n" + e.ToString());
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// 受信
        /// </summary>
        /// <param name="con">データの送信元のモジュール(MP またはBERT)</param>
        /// <param name="buf">受信したデータのバッファ</param>
        /// <param name="readSize">受信データサイズ</param>
        /// <retnuns>データ受信ならtrue,タイムアウトしたらfalse</retnuns>
        private bool ReceiveData(connection con, out byte[] buf, int readSize = 0)
        {
            // A readSize of 0 means read whatever has arrived.
            TcpClient sock = null;
            NetworkStream stream = null;
            int totalSize = 0;  // 読み取れたデータサイズ

            // 送信先での処理
            switch (con)
            {
                case connection.Scope:
                    sock = scopeSocket;
                    stream = scopeStream;
                    break;
                case connection.BERT:
                    sock = BERTSocket;
                    stream = BERTStream;
                    break;
            }

            // 受信データチェック
            int count;
            // Checks Available every 100 ms, up to 20 times, so a reply has about 2 s to start
            // arriving, and the first nonzero count ends the wait. Bytes that arrive after the
            // count is taken stay in the socket for a later call.
            for (count = 0; count < 20 && sock.Available == 0; count++)
            {// 受信データがなし＆2秒以内なら0.1s待つ
                Thread.Sleep(100);
            }
            totalSize = sock.Available;
            // Example: with readSize 1 and 3 bytes available, one byte is read and two stay
            // queued. With readSize 0, all 3 are read. When fewer bytes than requested have
            // arrived, nothing is read and false is returned, leaving those bytes queued.
            readSize = (readSize == 0) ? totalSize : readSize;
            if ((totalSize == 0) || (totalSize < readSize))
            {// 受信データなし
                buf = new byte[0];
                return false;
            }


            try
            {//データ受信
                buf = new byte[readSize];
                stream.Read(buf, 0, buf.GetLength(0));
            }
            catch (Exception e)
            {
                this.common.WriteErrorLog("Receive Error. \r\n" + e.ToString());
                buf = new byte[0];
                return false;
            }
            return true;
        }

        /// <summary>
        /// 受信バッファのクリア
        /// </summary>
        public void ReadClear()
        {
            // Reads and discards whatever each connected module has queued. When nothing is
            // queued, it waits about 2 s per module.
            this.common.WriteLog("ReadClear.");
            byte[] dammy;
            if (GetConnection(connection.Scope))
            {
                ReceiveData(connection.Scope, out dammy, 0);
            }
            if (GetConnection(connection.BERT))
            {
                ReceiveData(connection.BERT, out dammy, 0);
            }
        }
        #endregion

        #region ダウンロード
        /// <summary>
        /// オブジェクトバージョン
        /// </summary>
        /// <param name="con">送信先モジュール名</param>
        /// <param name="obj">バージョン情報を取得するオブジェクト</param>
        /// <returns>バージョン情報[""なら取得失敗]</returns>
        public string GetObjectVersion(connection con, ObjectNumber obj)
        {
            this.common.WriteLog("GetObjectVersion : " + obj.ToString());
            //送信データ
            byte[] sendData = new byte[2];

            // The request is the command byte 0x93 followed by the object number.
            sendData[0] = (byte)COMMANDS.GetObjectVersion;
            sendData[1] = (byte)obj;

            byte[] retBuf;
            // Up to three send-and-receive attempts, each receive waiting about 2 s. After the
            // third failure an empty string is returned.
            int retrycount = 3;
            byte[] recBuf;
            while (true)
            {
                if (retrycount == 0)
                {
                    this.common.WriteLog("Get Version Error");
                    return "";
                }
                SendData(con, sendData);
                if (ReceiveData(con, out recBuf))
                {// 送受信できた
                    retBuf = (byte[])recBuf.Clone();
                    break;
                }
                this.common.WriteLog("Retry");
                retrycount--;
            }

            string toolVersion = "";
            // Each received byte becomes two uppercase hex digits, and the pairs are joined by
            // dots: bytes 01, 02 and 0A give "01.02.0A".
            for (int loop = 0; loop < retBuf.Length; loop++)
            {
                if (loop != 0)
                {
                    toolVersion += ".";
                }
                toolVersion += retBuf[loop].ToString("X2");
            }
            return toolVersion;
        }

        /// <summary>
        /// ダウンロード
        /// </summary>
        /// <param name="con">送信元モジュール情報</param>
        /// <param name="command">送信コマンド</param>
        /// <param name="data">送信データ</param>
        /// <param name="length">送信データ長</param>
        /// <returns>コマンド実行結果(OK or NG)</returns>
        public bool Download(connection con, COMMANDS command, byte[] data, uint length)
        {
            byte[] readData;
            int retry = 0;
            int packetCtrl = 0;
            int versionCtrl = 0;
            int okCtrl = 0;
            // データサイズを4バイトの16進データに変換
            string sLength = string.Format("{0:X8}", length);       // データ長[16進文字列]

            // 再接続
            ReConnect(con, true);

            // 送信データ作成
            try
            {
                // By this point the link has been replaced by one with 10 s timeouts, and those
                // timeouts stay on the socket after the download. The command byte is sent first,
                // then the four length bytes, then the data.
                byte[] sData = new byte[1] { (byte)command };       // 送信データ
                SendData(con, sData);   // コマンド送信

                // サイズ送信
                for (int loop = 0; loop < 4; loop++)
                {
                    // sLength holds the length as 8 hex digits, and each pair becomes one byte,
                    // most significant first. Example: 70000 is 00011170, sent as 00, 01, 11 and
                    // 70, each in its own write.
                    sData[0] = Byte.Parse(sLength.Substring(loop * 2, 2), System.Globalization.NumberStyles.HexNumber);
                    SendData(con, sData);
                }

                // ダウンロード実行
                SendData(con, data);

                // 応答待ち
                while (retry < 50)
                {
                    // Up to 50 one-byte reads, each waiting about 2 s, so the module has roughly
                    // 100 s to answer. Only a 0x4B byte ends the loop with true. A 'P' or 'V' byte
                    // sets its flag, and any other byte or a timeout just uses up one try.
                    retry++;
                    if (ReceiveData(con, out readData, 1))
                    {// 受信できた
                        if ((packetCtrl == 0) && (readData[0] == 0x50)) // 'P'
                        {
                            packetCtrl = 1;
                        }
                        if ((versionCtrl == 0) && (readData[0] == 0x56)) // 'V'
                        {
                            versionCtrl = 1;
                        }
                        if ((okCtrl == 0) && (readData[0] == 0x4B)) // 'K'
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception during the sends or reads is logged and gives false.
                this.common.WriteErrorLog("Download Error. \r\n" + e.ToString());
                return false;
            }
            return false;
        }

        /// <summary>
        /// ボードリセット
        /// </summary>
        /// <param name="con">送信先のモジュール</param>
        public void Reboot(connection con)
        {
            // 0xEF matches ResetCPU. A fresh link with normal timeouts is made first, so the reset
            // goes over a newly opened socket. The method then waits REBOOT_TIME (10 s) before
            // RebootReConnection. Any other enum value gets the reset and the wait but no
            // reconnection.
            byte[] sData = new byte[1] { 0xEF };    // リセットコマンド
            ReConnect(con, false);
            SendData(con, sData);

            System.Threading.Thread.Sleep(REBOOT_TIME);
            switch (con)
            {
                case connection.Scope:              // Scope
                    RebootReConnection(connection.Scope);
                    break;
                case connection.BERT:               // BERT                    
                    RebootReConnection(connection.BERT);
                    break;
                default:
                    break;
            }
        }

        public void Reboot(connection con1, connection con2)
        {
            // Only modules that are both named and connected now are reset. A module named twice
            // is reset once.
            bool isBERT = (((con1 == connection.BERT) || (con2 == connection.BERT)) && (GetConnection(connection.BERT)));
            bool isScope = (((con1 == connection.Scope) || (con2 == connection.Scope)) && (GetConnection(connection.Scope)));

            byte[] sData = new byte[1] { 0xEF };    // リセットコマンド

            // Both resets are sent before the single 10 s wait, so the two modules restart during
            // the same wait.
            if (isScope)
            {                
                this.common.WriteErrorLog("Reboot Start - Scope.");
                ReConnect(connection.Scope, false);
                SendData(connection.Scope, sData);
            }
            if (isBERT)
            {
                this.common.WriteErrorLog("Reboot Start - BERT.");
                ReConnect(connection.BERT, false);
                SendData(connection.BERT, sData);
            }

            System.Threading.Thread.Sleep(REBOOT_TIME);
            if (isScope)
            {
                RebootReConnection(connection.Scope);
            }
            if (isBERT)
            {
                RebootReConnection(connection.BERT);
            }
            // Discards bytes left queued on the new links.
            ReadClear();
        }

        /// <summary>
        /// Restores a link after a reset and ends the tool with code 5 if every try fails. It
        /// returns as soon as GetConnection reports connected.
        /// </summary>
        private void RebootReConnection(connection con)
        {
            this.common.WriteErrorLog("RebootReConnection : " + con.ToString());
            // The first attempt uses the Startup settings. Its close phase runs only if the old
            // link still reports connected.
            ReConnect(con, false);

            if (GetConnection(con) == false)
            {
                this.common.WriteErrorLog("Reboot Reconnection Start." + this.reconnectRetry.ToString() + ":" + this.reconnectTimeout.ToString());
                // Next come up to reconnectRetryCount tries using the Maintenance retry and
                // timeout settings, 1 s apart. With the default of 3, the third failure ends the
                // tool with code 5, and the message names the module.
                int retrycount = reconnectRetryCount;
                while (true)
                {
                    ReConnect(con, reconnectRetry, reconnectTimeout, false);
                    if (GetConnection(con))
                    {
                        int runcount = reconnectRetryCount - retrycount;
                        this.common.WriteLog("OK. retry = " + runcount.ToString());
                        return;
                    }
                    retrycount--;
                    if (retrycount == 0)
                    {
                        this.common.WriteErrorLog("Retry over, Reboot Reconnection Error.");
                        string conName = (con != connection.NONE ? Enum.GetName(typeof(connection), con) : "");
                        StartUp.ErrorEnd(5, "It failed to connect after the restart.\r\nPlease restart the MaintenanceTool after checking the connection with the " + conName + ".");
                    }
                    this.common.WriteLog("Retry");
                    System.Threading.Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// アプリケーションステータス取得
        /// </summary>
        /// <param name="con">送信先のモジュール</param>
        /// <returns>ステータス</returns>
        public bool GetApplicationStatus(connection con)
        {
            // 0xE0 matches ApplicationStatus. Only a first reply byte of 0xA5 counts as true.
            // 0xFF, any other byte or no reply gives false, and extra reply bytes are read and
            // ignored.
            byte[] sData = new byte[1] { 0xE0 };    // アプリケーションステータス取得

            SendData(con, sData);
            byte[] rData;
            if (ReceiveData(con, out rData) == false)
            {
                return false;
            }
            if (rData[0] == 0xA5)
            {
                return true;
            }
            else if (rData[0] == 0xFF)
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// 接続されているモジュールのアプリケーションステータスをチェック
        /// </summary>
        /// <returns>true:チェック成功, false:チェック失敗</returns>
        public bool CheckApplicationStatus()
        {
            // Modules that are not connected are skipped, so with no connection at all the result
            // is true.
            if (GetConnection(connection.Scope))
            {
                if (GetApplicationStatus(connection.Scope) == false)
                {
                    return false;
                }
            }
            if (GetConnection(connection.BERT))
            {
                if (GetApplicationStatus(connection.BERT) == false)
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region ハードウェア設定
        /// <summary>
        /// MACアドレス取得
        /// </summary>
        /// <param name="MACAddress">取得値</param>
        /// <param name="con">送信先のモジュール</param>
        /// <returns>送受信成功:true,失敗:false</returns>
        public bool GetMACAddress(out string MACAddress, connection con)
        {
            // 0xB0 matches GetEthMacAddress. All available bytes are read and the first six are
            // formatted.
            byte[] sData = new byte[1] { 0xB0 };    // MACアドレス取得
            byte[] rData;

            SendData(con, sData);
            if (ReceiveData(con, out rData) == false)
            {
                // With no reply, twelve zeros are returned together with false.
                MACAddress = "000000000000";
                return false;
            }
            // Each byte becomes two uppercase hex digits, so six bytes give a 12-character string
            // with no separators; for example, byte 0x0A yields "0A".
            MACAddress = string.Format("{0:X2}", (int)rData[0]) +
                string.Format("{0:X2}", (int)rData[1]) +
                string.Format("{0:X2}", (int)rData[2]) +
                string.Format("{0:X2}", (int)rData[3]) +
                string.Format("{0:X2}", (int)rData[4]) +
                string.Format("{0:X2}", (int)rData[5]);

            return true;
        }

        /// <summary>
        /// MACアドレス設定
        /// </summary>
        /// <param name="con">送信先のモジュール</param>
        /// <param name="data">設定値(12桁)</param>
        /// <returns>送受信成功:true,失敗:false</returns>
        public bool SetMACAddress(connection con, string data)
        {
            // data must hold at least 12 hex digits with no separators. Each pair fills bytes 1 to
            // 6 in order, matching the layout GetMACAddress produces. Non-hex text throws
            // FormatException before anything is sent.
            byte[] sData = new byte[7] { 0xB1, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };    // MACアドレス

            sData[1] = Byte.Parse(data.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
            sData[2] = Byte.Parse(data.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
            sData[3] = Byte.Parse(data.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
            sData[4] = Byte.Parse(data.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
            sData[5] = Byte.Parse(data.Substring(8, 2), System.Globalization.NumberStyles.HexNumber);
            sData[6] = Byte.Parse(data.Substring(10, 2), System.Globalization.NumberStyles.HexNumber);

            SendData(con, sData);
            byte[] rData;
            // Waits for one reply byte and reads only that byte. 0xFF means success.
            if (ReceiveData(con, out rData, 1) == false)
            {
                return false;
            }
            if (rData[0] != SETPARAM_RESPONSE)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// オプション状態取得
        /// </summary>
        /// <param name="option">取得値</param>
        /// <param name="con">送信先のモジュール</param>
        /// <returns>送受信成功:true,失敗:false</returns>
        public bool GetOption(out byte[] option, connection con)
        {
            // 0x64 matches GetBertWaveOptionNumber. The reply is returned as received, whatever
            // its length, and is empty on failure.
            byte[] sData = new byte[1] { 0x64 };    // オプション取得
            
            SendData(con, sData);
            if (ReceiveData(con, out option, 0) == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// オプション状態設定
        /// </summary>
        /// <param name="con">送信先のモジュール</param>
        /// <param name="option">設定値</param>
        /// <returns>送受信成功:true,失敗:false</returns>
        public bool SetOption(connection con, byte[] option)
        {
            // Always sends 129 bytes: 0x65 followed by the option bytes. Shorter input is padded
            // with zeros and bytes beyond 128 are dropped. Example: 3 option bytes give 0x65,
            // those 3 bytes, then 125 zeros.
            byte[] sData = new byte[MAX_OPTION_NUM + 1] ;    // オプション設定

            sData[0] = 0x65;
            for (int optionLoop = 0; optionLoop < option.Length; optionLoop++)
            {
                if (optionLoop >= MAX_OPTION_NUM)
                {
                    break;
                }
                sData[optionLoop + 1] = option[optionLoop];
            }
            SendData(con, sData);
            byte[] rData;
            if (ReceiveData(con, out rData, 1) == false)
            {
                return false;
            }
            if (rData[0] != SETPARAM_RESPONSE)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ボードバージョン取得
        /// </summary>
        /// <param name="version">取得値</param>
        /// <param name="con">送信先のモジュール</param>
        /// <param name="bNum">ボード種別</param>
        /// <param name="cNum">基板の種類</param>
        /// <returns>送受信成功:true,失敗:false</returns>
        public bool GetBoardVersion(out int version, connection con, BoardNumber bNum, ChannelNumber cNum = ChannelNumber.ChA)
        {
            // The request is 0x90, the board number and the channel. Only the first reply byte is
            // used, so the version is 0 to 255.
            byte[] sData = new byte[3];    // ボード情報取得

            sData[0] = 0x90;    // ボードバージョン取得
            sData[1] = (byte)bNum;
            sData[2] = (byte)cNum;
            SendData(con, sData);
            byte[] rData;
            if (ReceiveData(con, out rData, 0) == false)
            {
                // 0 can also be a real version, so callers need the return value to tell failure
                // apart.
                version = 0;
                return false;
            }
            version = (int)rData[0];

            return true;
        }

        /// <summary>
        /// ボードバージョン設定
        /// </summary>
        /// <param name="con">送信先のモジュール</param>
        /// <param name="data">設定値</param>
        /// <param name="bNum">ボード種別</param>
        /// <param name="cNum">基板の種類</param>
        /// <returns>送受信成功:true,失敗:false</returns>
        public bool SetBoardVersion(connection con, int data, BoardNumber bNum, ChannelNumber cNum = ChannelNumber.ChA)
        {
            // The cast keeps only the low 8 bits of data: 300 is sent as 44.
            byte[] sData = new byte[4];   // ボード情報

            sData[0] = 0x91;    // ボードバージョン設定
            sData[1] = (byte)bNum;
            sData[2] = (byte)cNum;
            sData[3] = (byte)data;
            SendData(con, sData);

            byte[] rData;
            // Reads all available bytes but checks only the first one for the 0xFF
            // acknowledgement.
            if (ReceiveData(con, out rData, 0) == false)
            {
                return false;
            }

            if (rData[0] != SETPARAM_RESPONSE)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// FlashROM読出しステータス取得
        /// </summary>
        /// <param name="readROM">取得値(true:FlashROM情報読み出し中/false:FlashROM情報読み出し完了)</param>
        /// <param name="con">送信先のモジュール</param>
        /// <param name="bNum">ボード種別</param>
        /// <param name="cNum">基板の種類</param>
        /// <returns>送受信成功:true,失敗:false</returns>
        public bool GetFlashRomReadStatus(out bool readROM, connection con, BoardNumber bNum, ChannelNumber cNum = ChannelNumber.ChA)
        {
            // The request is 0x96, the board number and the channel. Only a first reply byte of 1
            // means reading is in progress; any other value reports finished. readROM is false
            // whenever the call fails.
            byte[] sData = new byte[3];    // ボード情報取得
            readROM = false;

            sData[0] = 0x96;    // FlashROMリードステータス取得
            sData[1] = (byte)bNum;
            sData[2] = (byte)cNum;
            SendData(con, sData);
            byte[] rData;
            if (ReceiveData(con, out rData, 0) == false)
            {
                return false;
            }
            readROM = (rData[0] == 0x01 ? true : false);   // FlashROM情報 1:読み出し中 0:読み出し完了

            return true;
        }

        /// <summary>
        /// BERTWAVE積算通電時間取得
        /// </summary>
        /// <param name="runningTime">取得値</param>
        /// <param name="con">送信先のモジュール</param>
        /// <returns>送受信成功:true,失敗:false</returns>
        public bool GetBertWaveRunningTime(out byte[] runningTime, connection con)
        {
            // 0x66 matches GetBertWaveRunningTime. The received bytes are reversed in place, so
            // the last byte on the wire comes first in runningTime. On failure runningTime is
            // empty.
            byte[] sData = new byte[1] { 0x66 };    // BERTWAVE積算通電時間取得

            SendData(con, sData);
            if (ReceiveData(con, out runningTime) == false)
            {
                return false;
            }
            Array.Reverse(runningTime);

            return true;
        }

        /// <summary>
        /// BERTWAVE積算通電時間リセット
        /// </summary>
        /// <param name="con">送信先のモジュール</param>
        /// <returns>送受信成功:true,失敗:false</returns>
        public bool ResetBertWaveRunningTime(connection con)
        {
            // 0x67 followed by four zero bytes writes a running time of zero. Success needs a
            // first reply byte of 0xFF.
            byte[] sData = new byte[5] { 0x67, 0x00, 0x00, 0x00, 0x00 };   // BERTWAVE積算通電時間リセット

            SendData(con, sData);

            byte[] rData;
            if (ReceiveData(con, out rData) == false)
            {
                return false;
            }

            if (rData[0] != SETPARAM_RESPONSE)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// メインフレームが接続されているか取得
        /// </summary>
        /// <returns>取得値(true:メインフレーム接続,false:メインフレーム未接続)</returns>
        public bool GetMainframeConnection()
        {
            // The native call returns 0 when the mainframe is connected.
            return (0 == CmIfIsConnect());
        }

        /// <summary>
        /// メインフレームのシリアル番号取得
        /// </summary>
        /// <param name="serial">取得値(桁数可変で書かれている)</param>
        /// <returns>正常に取得出来たか(true:正常,falseロード異常)</returns>
        public bool GetSerialNumber(out string serial)
        {
            // The native function fills a 10-byte buffer. Each byte is appended as its decimal
            // value without padding, so digits 0 to 9 give a ten-character string, while a byte of
            // 12 would add two characters. Failure returns ten zeros.
            byte[] retStr = new byte[10];
            if (CmIfReadMainFrameSerialNumber(retStr) != CM_SUCCESS)
            {
                serial = "0000000000";
                return false;
            }
            serial = "";
            foreach (byte selectedByte in retStr) {
                serial += selectedByte.ToString();
            }

            return true;
        }

        /// <summary>
        /// シリアル番号設定
        /// </summary>
        /// <param name="data">設定値</param>
        /// <returns>true:正常, false:ロード異常</returns>
        public bool SetSerialNumber(string data)
        {
            // Each character is parsed as its own decimal number into one byte, so data is
            // expected to be at most ten digits. The length passed to the native call is the
            // number of characters, not the buffer size.
            byte[] sendSerial = new byte[10];
            for (int index = 0; index < data.Length; index++)
            {
                sendSerial[index] = Convert.ToByte(data.Substring(index, 1));
            }
            return (CM_SUCCESS == CmIfWriteMainFrameSerialNumber(sendSerial, (ulong)data.Length));
        }

        /// <summary>
        /// ランニングタイム取得
        /// </summary>
        /// <param name="runningTime">取得値[Read-only]</param>
        /// <returns>true:正常, false:ロード異常</returns>
        public bool GetMainframeRunningTime(out byte[] runningTime)
        {
            // On success, the 64-bit count becomes 8 bytes in the platform's byte order, least
            // significant first on little-endian machines. On failure the array is empty.
            ulong temp  = 0L;
            if (CmIfReadMainFrameRuntime(ref temp) != CM_SUCCESS)
            {
                runningTime = new byte[] { };
                return false;
            }
            runningTime = BitConverter.GetBytes(temp);

            return true;
        }

        /// <summary>
        /// ランニングタイムリセット
        /// </summary>
        /// <returns>true:正常, false:ロード異常</returns>
        public bool ResetMainframeRunningTime()
        {
            // Writing zero resets the counter.
            ulong sendData = 0L;
            return (CM_SUCCESS == CmIfWriteMainFrameRuntime(ref sendData));
        }

        /// <summary>
        /// AC電源オンオフ取得
        /// </summary>
        /// <param name="power">[Read-only](ON:true/OFF:false)</param>
        /// <returns>正常(true)/異常(false)</returns>
        public bool GetMainframeACPower(out bool power)
        {
            // Starts at 0xFF, so a value the native call leaves unchanged reads as off. Only 0x00
            // means on.
            byte temp = 0xFF;
            if (CmIfReadMainFrameACPower(ref temp) != CM_SUCCESS)
            {
                power = false;
                return false;
            }
            power = (temp == 0x00 ? true : false);
            return true;
        }

        /// <summary>
        /// AC電源オンオフ設定
        /// </summary>
        /// <param name="power">設定値(ON:true/OFF:false)</param>
        /// <returns>正常(true)/異常(false)</returns>
        public bool SetMainframeACPower(bool power)
        {
            // Uses the same encoding as GetMainframeACPower: on is written as 0x00 and off as
            // 0xFF.
            byte sendData = (power == true ? (byte)0x00 : (byte)0xFF);
            
            return (CmIfWriteMainFrameACPower(ref sendData) == CM_SUCCESS);
        }

        #endregion
    }
}
