/*
 * Wraps a single TCP connection to a board's firmware. ReadBufferData pairs a byte buffer with its
 * length and a validity flag. FirmwareConnection opens the socket, sends a one-byte command ID
 * followed by big-endian arguments, and keeps a ushort cache with one slot per firmware parameter.
 * Connect stores the endpoint and reads FIRMWARE_STATUS to learn whether the firmware is in
 * factory mode. After that, Query writes a message and reads a reply of exact length, retrying up
 * to five times and reopening the socket after each failure. GetParameter and SetParameter go
 * through Query and ExecuteCommand and mirror each value into the cache, which is what reads
 * return while communication is unavailable.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ApplicationWaveForm
{
    internal partial class ScopeBoardInterface
    {
        /// <summary>
        /// 読み出したデータとそのサイズ
        /// </summary>
        public class ReadBufferData
        {
            /// <summary>
            /// A zero-length buffer marked invalid, shared by every caller that has nothing to
            /// return.
            /// </summary>
            public static readonly ReadBufferData Empty = new ReadBufferData(new byte[0], 0, false);

            public ReadBufferData(byte[] buffer, int readSize, bool isValid = true)
            {
                Buffer = buffer;
                ReadSize = readSize;
                IsValid = isValid;
            }

            public byte[] Buffer { get; private set; }
            public int ReadSize { get; private set; }
            public bool IsValid { get; private set; }
        }

        /// <summary>
        /// ボード(スコープボード/外部CRUボード)とのTCP接続．コマンド送受信とパラメータ(レジスタ)のキャッシュを扱います．
        /// コマンドは1バイトのコマンドIDで始まり，レジスタ番号と値はビッグエンディアン(FPGA)で送受信します．
        /// </summary>
        public class FirmwareConnection
        {
            /// <summary>
            /// タイムアウトの規定値
            /// </summary>
            const int DefaultTimeout = 10000;

            private TcpClient client;
            private NetworkStream stream;
            private IPEndPoint endPoint;
            /// <summary>
            /// One 16-bit value per parameter ID, indexed by the ID's integer value. Close does not
            /// clear it, so it keeps its contents across reconnects.
            /// </summary>
            private readonly ushort[] cache = new ushort[FirmwareDefine.FirmwareParameterIDCount];

            public FirmwareConnection()
            {
                SocketLockObject = new object();
            }

            /// <summary>
            /// Monitor locks are re-entrant, so methods here that take this lock can nest on one
            /// thread; for example, the paired SetParameter calls Query, which takes the lock
            /// again.
            /// </summary>
            public object SocketLockObject { get; private set; }

            public bool Connected
            {
                get { return client != null && client.Connected; }
            }

            /// <summary>
            /// ファームウェアが工場(書込み)モードで起動しているか
            /// </summary>
            public bool IsFactoryMode { get; private set; }

            /// <summary>
            /// False in factory mode. GetParameter, ExecuteCommand and UpdateAllCacheParameter then
            /// fall back to the cache or to 0 without touching the socket.
            /// </summary>
            public bool CanCommunicate
            {
                get { return Connected && !IsFactoryMode; }
            }

            public int ReadTimeout
            {
                // Before a client exists, the getter reports the default and the setter does
                // nothing. Open always resets both timeouts to DefaultTimeout on a new client.
                get { return client != null ? client.ReceiveTimeout : DefaultTimeout; }
                set { if (client != null) client.ReceiveTimeout = value; }
            }

            public int WriteTimeout
            {
                get { return client != null ? client.SendTimeout : DefaultTimeout; }
                set { if (client != null) client.SendTimeout = value; }
            }

            public bool DataAvailable
            {
                get { return stream != null && stream.DataAvailable; }
            }

            #region 接続
            public bool Connect(IPEndPoint boardConnection)
            {
                // A null endpoint fails immediately, without taking the lock or touching the
                // current socket.
                if (boardConnection == null)
                {
                    return false;
                }
                lock (SocketLockObject)
                {
                    // The endpoint is stored so that ResetSocket can reopen the same address
                    // later.
                    endPoint = boardConnection;
                    // Up to ConnectRetryCount attempts, each followed by a 200 ms pause if it
                    // fails. An attempt counts only if the socket opens and the status byte can be
                    // read.
                    for (int retry = 0; retry < FirmwareDefine.ConnectRetryCount; retry++)
                    {
                        if (Open())
                        {
                            try
                            {
                                WriteCommand(FirmwareDefine.FirmwareCommandID.FIRMWARE_STATUS);
                                // Bit 0 of the status reply marks factory mode; for example, a
                                // reply of 0x03 gives true and 0x02 gives false.
                                IsFactoryMode = (ReadByte() & 0x01) != 0;
                                return true;
                            }
                            catch (Exception)
                            {
                                // A failed status probe closes the socket before the next attempt,
                                // so no half-initialised connection is left behind.
                                Close();
                            }
                        }
                        Thread.Sleep(200);
                    }
                }
                return false;
            }

            private bool Open()
            {
                // Any previous socket is dropped first, so each Open starts from a fresh
                // TcpClient.
                Close();
                try
                {
                    client = new TcpClient(endPoint.AddressFamily);
                    client.NoDelay = true;
                    client.ReceiveTimeout = DefaultTimeout;
                    client.SendTimeout = DefaultTimeout;
                    // The connect wait is bounded by DefaultTimeout (10 000 ms). On timeout the
                    // client is closed and false is returned instead of blocking.
                    if (!client.ConnectAsync(endPoint.Address, endPoint.Port).Wait(DefaultTimeout))
                    {
                        Close();
                        return false;
                    }
                    // The stream is set only after the connect has completed, so DataAvailable and
                    // the Read/Write helpers never see a stream from an unconnected client.
                    stream = client.GetStream();
                    return true;
                }
                catch (Exception)
                {
                    Close();
                    return false;
                }
            }

            private void Close()
            {
                if (client != null)
                {
                    client.Close();
                }
                // Nulling both fields makes Connected and DataAvailable report false, and makes
                // later Read/Write calls throw, which the retry helpers catch.
                client = null;
                stream = null;
            }

            public void Disconnect()
            {
                lock (SocketLockObject)
                {
                    Close();
                }
            }

            /// <summary>
            /// 通信に失敗したソケットを張り直します
            /// </summary>
            public void ResetSocket(Exception exception)
            {
                // Reopens the socket without repeating the FIRMWARE_STATUS probe, so IsFactoryMode
                // keeps its last value.
                System.Diagnostics.Debug.WriteLine("ResetSocket: " + exception.Message);
                lock (SocketLockObject)
                {
                    // endPoint is null until Connect has been called with an endpoint, so before
                    // that a reset does nothing.
                    if (endPoint != null)
                    {
                        Open();
                    }
                }
            }
            #endregion

            #region 失敗時の処理
            public void ResetSocketIfActionFailed(Action action)
            {
                try
                {
                    // Any exception is swallowed after the socket is reopened. Callers learn of
                    // the failure only through state the action sets, such as a result variable
                    // left null.
                    action();
                }
                catch (Exception ex)
                {
                    ResetSocket(ex);
                }
            }

            public void ResetSocketIfActionFailedWithLock(Action action)
            {
                lock (SocketLockObject)
                {
                    ResetSocketIfActionFailed(action);
                }
            }

            /// <summary>
            /// 失敗したらソケットを張り直して retryCount 回まで実行します．すべて失敗したら最後の例外を投げます．
            /// </summary>
            public void RetryIfActionFailed(Action action, int retryCount)
            {
                // i counts attempts from 1. With retryCount 5 the action runs at most five times,
                // the socket is reopened after every failure including the last, and the fifth
                // exception is rethrown. A retryCount of 0 or 1 still runs the action once.
                for (int i = 1; ; i++)
                {
                    try
                    {
                        action();
                        return;
                    }
                    catch (Exception ex)
                    {
                        ResetSocket(ex);
                        if (i >= retryCount)
                        {
                            throw;
                        }
                    }
                }
            }

            public void RetryIfActionFailedWithLock(Action action, int retryCount)
            {
                // Holding the lock across every attempt keeps other threads off the socket between
                // a failure and its retry.
                lock (SocketLockObject)
                {
                    RetryIfActionFailed(action, retryCount);
                }
            }
            #endregion

            #region 送受信
            public void Write(byte[] buffer)
            {
                stream.Write(buffer, 0, buffer.Length);
            }

            public void WriteByte(byte value)
            {
                stream.WriteByte(value);
            }

            public void WriteCommand(FirmwareDefine.FirmwareCommandID command)
            {
                WriteByte((byte)command);
            }

            public int ReadByte()
            {
                int value = stream.ReadByte();
                // The stream returns −1 at end of stream. This is turned into a ConnectionReset
                // SocketException so the retry logic treats it like any other socket failure.
                if (value < 0)
                {
                    throw new SocketException((int)SocketError.ConnectionReset);
                }
                return value;
            }

            /// <summary>
            /// 届いているデータを最大 size バイト読み出します
            /// </summary>
            public ReadBufferData Read(int size)
            {
                // A single read may return fewer bytes than size, so the array is trimmed to the
                // count actually received.
                byte[] buffer = new byte[size];
                int readSize = Read(buffer, 0, size);
                Array.Resize(ref buffer, readSize);
                return new ReadBufferData(buffer, readSize);
            }

            public int Read(byte[] buffer, int offset, int size)
            {
                int readSize = stream.Read(buffer, offset, size);
                // A zero-byte read means the peer closed the connection. Returning 0 here would
                // make ReadExactly loop forever, so it is raised as a reset.
                if (readSize == 0)
                {
                    throw new SocketException((int)SocketError.ConnectionReset);
                }
                return readSize;
            }

            /// <summary>
            /// ちょうど size バイトを読み出します
            /// </summary>
            public byte[] ReadExactly(int size)
            {
                byte[] buffer = new byte[size];
                // Keeps reading until exactly size bytes have arrived; for example, 8 bytes
                // arriving as 3 + 5 take two reads. A size of 0 returns an empty array at once.
                for (int index = 0; index < size;)
                {
                    index += Read(buffer, index, size - index);
                }
                return buffer;
            }
            #endregion

            #region パラメータ
            public ushort GetParameter(FirmwareDefine.FirmwareParameterID id)
            {
                return GetParameter((int)id);
            }

            public uint GetParameter(FirmwareDefine.FirmwareParameterID lsb, FirmwareDefine.FirmwareParameterID msb)
            {
                lock (SocketLockObject)
                {
                    // The high word is read first, then the low word, both under one lock. For
                    // example, msb 0x0001 and lsb 0x86A0 give 0x000186A0 = 100 000.
                    return (uint)(GetParameter(msb) << 16) | GetParameter(lsb);
                }
            }

            public ushort GetParameter(int id)
            {
                if (!CanCommunicate)
                {
                    // Offline or in factory mode, the last known value is returned without a
                    // query.
                    return cache[id];
                }
                // The request is GET_PARAMETER followed by the 16-bit ID, big-endian. The two-byte
                // reply is also big-endian and refreshes the cache slot.
                byte[] data = Query(2, (byte)FirmwareDefine.FirmwareCommandID.GET_PARAMETER, (byte)(id >> 8), (byte)id);
                cache[id] = (ushort)((data[0] << 8) | data[1]);
                return cache[id];
            }

            public void SetParameter(FirmwareDefine.FirmwareParameterID id, ushort value)
            {
                SetParameter((int)id, value);
            }

            public void SetParameter(FirmwareDefine.FirmwareParameterID lsb, FirmwareDefine.FirmwareParameterID msb, uint value)
            {
                lock (SocketLockObject)
                {
                    // The low word is written before the high word, each as a separate
                    // SET_PARAMETER exchange; the lock keeps the pair together.
                    SetParameter(lsb, (ushort)(value & 0xFFFF));
                    SetParameter(msb, (ushort)(value >> 16));
                }
            }

            public void SetParameter(int id, ushort value)
            {
                // The cache is updated before sending, so it holds the new value even when
                // ExecuteCommand sends nothing because communication is unavailable.
                cache[id] = value;
                // Message layout: command, ID high byte, ID low byte, value high byte, value low
                // byte. The board answers with one byte.
                ExecuteCommand((byte)FirmwareDefine.FirmwareCommandID.SET_PARAMETER, (byte)(id >> 8), (byte)id, (byte)(value >> 8), (byte)value);
            }

            public ushort GetCachedParameter(FirmwareDefine.FirmwareParameterID id)
            {
                return cache[(int)id];
            }

            public uint GetCachedParameter(FirmwareDefine.FirmwareParameterID lsb, FirmwareDefine.FirmwareParameterID msb)
            {
                return (uint)(cache[(int)msb] << 16) | cache[(int)lsb];
            }

            /// <summary>
            /// 全パラメータをボードから一括で読み出してキャッシュを更新します
            /// </summary>
            public void UpdateAllCacheParameter()
            {
                if (!CanCommunicate)
                {
                    return;
                }
                // One GET_PARAMETER_BLOCK request returns every parameter as consecutive
                // big-endian words in ID order; for example, bytes 4 and 5 fill cache[2].
                byte[] data = Query(cache.Length * 2, (byte)FirmwareDefine.FirmwareCommandID.GET_PARAMETER_BLOCK);
                for (int i = 0; i < cache.Length; i++)
                {
                    cache[i] = (ushort)((data[2 * i] << 8) | data[2 * i + 1]);
                }
            }

            /// <summary>
            /// 1バイトの応答だけを返すコマンドを実行します
            /// </summary>
            public int ExecuteCommand(params byte[] message)
            {
                // Offline or in factory mode this returns 0 without sending, which callers cannot
                // distinguish from a real reply of 0.
                return CanCommunicate ? Query(1, message)[0] : 0;
            }

            /// <summary>
            /// コマンドを送り，ちょうど size バイトの応答を読み出します
            /// </summary>
            public byte[] Query(int size, params byte[] message)
            {
                byte[] data = null;
                // The write and the exact-length read form one exchange under the lock, retried up
                // to five times. If all five attempts fail, the last exception reaches the caller,
                // so data is never returned as null.
                RetryIfActionFailedWithLock(() =>
                {
                    Write(message);
                    data = ReadExactly(size);
                }, 5);
                return data;
            }
            #endregion
        }
    }
}
