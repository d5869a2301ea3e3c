/*
 * Drives one board over a single shared FirmwareConnection, which the constructor also hands to a
 * BoardCommonInterface. Connect opens the socket and, outside factory mode, reads the firmware
 * version, writes two parameters to disable old-data protection, and then refreshes the parameter
 * cache. The other members each send a command byte while holding the connection's socket lock,
 * then read either a one-byte reply or a payload. GetBoardLog reads the log in chunks under that
 * lock, retrying and resetting the socket when reads keep failing.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Diagnostics;
using static ApplicationWaveForm.ScopeBoardInterface;
using FD = ApplicationWaveForm.ScopeBoardInterface.FirmwareDefine;

namespace ApplicationWaveForm
{
    partial class ExternalCRUBoardInterface
    {
        /// <summary>
        /// The same Connection instance goes to CommonInterface, so both objects share one socket
        /// and one SocketLockObject.
        /// </summary>
        public ExternalCRUBoardInterface()
        {
            Connection = new FirmwareConnection();
            CommonInterface = new BoardCommonInterface(Connection);
        }

        #region Public Property
        public FirmwareConnection Connection { get; private set; }
        public BoardCommonInterface CommonInterface { get; private set; }
        public ushort FirmwareVersion { get; private set; }
        public bool TemperatureAlarm { get; private set; }
        public bool InternalClockAlarm { get; private set; }
        public double BoardTemperature { get; private set; }
        #endregion

        #region Public Method
        public void Connect(System.Net.IPEndPoint boardConnection)
        {
            // A failed connect returns silently, leaving the properties unchanged, so callers must
            // check the Connection state themselves.
            if (!Connection.Connect(boardConnection))
            {
                return;
            }

            try
            {
                if (!Connection.IsFactoryMode)
                {
                    // The top bit of the raw value is cleared; for example 0x8102 becomes 0x0102.
                    FirmwareVersion = (ushort)(((ushort)Connection.GetParameter(FirmwareDefine.FirmwareParameterID.R_RAM_SOFTWARE_VERSION)) & 0x7FFF);

                    // Disable Old Data Protection
                    Connection.SetParameter(FirmwareDefine.FirmwareParameterID.R_RAM_PERSISTENCY, 0x0001);
                    // Disconnect writes 0x0000 to this parameter, which re-enables the protection
                    // that is disabled here.
                    Connection.SetParameter(FirmwareDefine.FirmwareParameterID.R_RAM_DISABLE_OLD_DATA_PROTECTION, 0xFFFF);

                    // Update Cache Info.
                    Connection.UpdateAllCacheParameter();
                }
            }
            catch
            {
                // Any exception from the setup exchange drops the connection and is swallowed, so
                // Connect does not throw from this block.
                Connection.Disconnect();
            }
        }

        // 連續跑 Bert 波型的執行時間 (MP2110A專用韌體才支援)
        public uint BertWaveRunTimeMP2110A
        {
            // Returns 0 both when communication is impossible and when the read is invalid, so 0
            // cannot be told apart from a failure.
            get
            {
                if (!Connection.CanCommunicate)
                {
                    return 0x0;
                }

                ReadBufferData data = ReadBufferData.Empty;
                Connection.ResetSocketIfActionFailedWithLock
                (
                    () =>
                    {
                        Connection.WriteCommand(FD.FirmwareCommandID.GET_BERTWAVE_RUNNING_TIME);
                        data = Connection.Read(4);
                    }
                );
                if(!data.IsValid)
                {
                    return 0x0;
                }

                // The firmware sends the value most-significant byte first, and reversing the
                // bytes suits the little-endian PC; for example 00 00 01 2C becomes 300.
                Array.Reverse(data.Buffer);
                return BitConverter.ToUInt32(data.Buffer, 0);
            }

            set
            {
                byte[] bufferTemp = BitConverter.GetBytes(value);

                // The frame is the command byte followed by the value most-significant byte first;
                // for example 300 gives [cmd, 00, 00, 01, 2C].
                byte[] buffer = new byte[5];
                buffer[0] = (byte)FirmwareDefine.FirmwareCommandID.SET_BERTWAVE_RUNNING_TIME;
                buffer[1] = bufferTemp[3]; // PC is little-endian (FPGA is big-endian)
                buffer[2] = bufferTemp[2];
                buffer[3] = bufferTemp[1];
                buffer[4] = bufferTemp[0];
                
                Connection.ResetSocketIfActionFailedWithLock
                (
                    () =>
                    {
                        Connection.Write(buffer);
                        // The one-byte reply is read and discarded inside the locked action, so it
                        // is consumed before another caller can use the socket.
                        Connection.ReadByte();
                    }
                );
            }
        }

        public void OutputBoardLog()
        {
            if (!Connection.CanCommunicate)
            {
                return;
            }

            // 5 is passed as the retry count for this locked write-and-acknowledge exchange.
            Connection.RetryIfActionFailedWithLock(
                () =>
                {
                    Connection.WriteCommand(FirmwareDefine.FirmwareCommandID.OUTPUT_BOARD_LOG);
                    Connection.ReadByte();
                },
                5
            );
        }

        public byte[] GetBoardLog()
        {
            int receiveSize = 0;
            // Each read asks for up to 128 bytes at offset index within this fixed 14000-byte
            // buffer.
            byte[] myResult = new byte[14000];

            // Unlike the other methods, this one tests IsFactoryMode and Connected, not
            // CanCommunicate, and it returns null rather than an empty array.
            if (Connection.IsFactoryMode || !Connection.Connected)
            {
                return null;
            }

            int index = 0;
            int failCounter = 0;
            int resetCounter = 0;
            IntPtr pointer;

            lock (Connection.SocketLockObject)
            {
                bool errorFlag;
                // Repeats while the last read returned nothing or a reset just happened, and stops
                // after the second socket reset.
                do
                {
                    errorFlag = false;

                    Connection.WriteCommand(FirmwareDefine.FirmwareCommandID.GET_SCOPEBOARD_LOG);

                    int recvTimeout = Connection.ReadTimeout;
                    // The timeout is raised to 10000 for this read and restored after the try,
                    // which also runs after a caught exception because the catch does not rethrow.
                    Connection.ReadTimeout = 10000;
                    try
                    {
                        receiveSize = Connection.Read(myResult, index, 128);
                        if (receiveSize != 0)
                        {
                            failCounter = 0;
                            index += receiveSize;
                        }
                        else // reconnect plan
                        {
                            failCounter++;
                            Thread.Sleep(100);
                        }
                    }
                    catch (Exception ex) // Socket read timeout
                    {
                        try
                        {
                            // On the 1st, 6th, 11th and later consecutive failures (whenever
                            // failCounter is 0, 5, 10 and so on), a zero byte is written; write
                            // errors are ignored.
                            if (failCounter % 5 == 0)
                            {
                                Connection.WriteByte(0x0);
                            }
                            failCounter++;
                        }
                        catch
                        {
                        }

                        Debug.WriteLine("Read Timeout=" + ex.Message);
                        try
                        {
                            // If the inner exception is not a SocketException, the cast throws
                            // into the catch below; both paths sleep 100 ms except when the error
                            // code equals 10060.
                            if (((System.Net.Sockets.SocketException)ex.InnerException).ErrorCode != 10060)
                            {
                                Debug.WriteLine("Didn't Red Yet=" + ex.InnerException.Message);
                                Thread.Sleep(100);
                            }
                        }
                        catch
                        {
                            Debug.WriteLine("XXX Unexpect fail");
                            Thread.Sleep(100);
                        }
                    }
                    Connection.ReadTimeout = recvTimeout;

                    // After 50 consecutive failures the socket is reset and the index and counter
                    // start over, so data already read is overwritten on the next pass.
                    if (failCounter >= 50)
                    {
                        Exception tempException = new Exception("ReadFailCounter = " + failCounter.ToString());
                        Connection.ResetSocket(tempException);
                        errorFlag = true;
                        failCounter = 0;
                        index = 0;
                        resetCounter++;
                    }
                } while ((errorFlag == true || receiveSize == 0) && resetCounter < 2);
            }

            // Shrink array size
            byte[] returnValue = new byte[receiveSize];

            // pinned memory just during copy
            pointer = Marshal.AllocHGlobal(receiveSize);
            // The returned array holds receiveSize bytes, the count from the last Read call, taken
            // from the start of myResult and copied through unmanaged memory that is allocated and
            // freed here.
            Marshal.Copy(myResult, 0, pointer, receiveSize);
            Marshal.Copy(pointer, returnValue, 0, returnValue.Length);

            // release memory
            Marshal.FreeHGlobal(pointer);

            return returnValue;
        }

        // Front Panel Status LED
        public void SetStatusLED(int enabled)
        {
            if (!Connection.CanCommunicate)
            {
                return;
            }

            // Only the low 8 bits of enabled are sent; for example 0x101 is sent as 0x01.
            byte[] buffer = { (byte)FD.FirmwareCommandID.SET_STATUS_LED,
                                    (byte)(enabled & 0xFF) };

            Connection.RetryIfActionFailedWithLock(()=>
                {
                    Connection.Write(buffer);
                    Connection.ReadByte();
                },
                5);
        }
        #endregion
    }
}
