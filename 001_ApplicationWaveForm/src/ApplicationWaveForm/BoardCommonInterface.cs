/*
 * Sends correction-buffer commands to the board over a FirmwareConnection and reads the replies.
 * Get, set, read/write and type commands take their IDs from one of two FirmwareCommandIDList
 * tables chosen by UpdateCommandIDList from MainBoardName. Set MainBoardName and call
 * UpdateCommandIDList before using those commands. Each method checks Connection.CanCommunicate
 * and returns a fixed fallback value when it is false. Otherwise the method writes one message and
 * reads the reply inside a retry call given the count 5.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

using ApplicationWaveForm;
using static ApplicationWaveForm.ScopeBoardInterface;

namespace ApplicationWaveForm
{
    /// <summary>
    /// ボードによって異なる2つの補正ボードを扱うクラスです．
    /// </summary>
    class BoardCommonInterface
    {
        public BoardCommonInterface(ScopeBoardInterface.FirmwareConnection connection)
        {
            this.Connection = connection;
        }

        private ScopeBoardInterface.FirmwareConnection Connection
        {
            get;
            set;
        }

        public FirmwareCommandIDList CommandIDList { get; set; }

        #region ボードの名前ごとにコマンドIDを切り替える
        /// <summary>
        /// Bundles the five command IDs that differ between board kinds, so the methods below read
        /// the ID from CommandIDList instead of branching on the board.
        /// </summary>
        internal class FirmwareCommandIDList
        {
            /// <summary>
            /// 補正バッファを取得します
            /// </summary>
            public FirmwareDefine.FirmwareCommandID GetCorrection { get; set; }
            /// <summary>
            /// 補正バッファを設定します
            /// </summary>
            public FirmwareDefine.FirmwareCommandID SetCorrection { get; set; }
            /// <summary>
            /// 補正バッファのリードライトを行います
            /// </summary>
            public FirmwareDefine.FirmwareCommandID ReadWriteCorrection { get; set; }
            /// <summary>
            /// 補正バッファの強制初期化を行います
            /// </summary>
            public FirmwareDefine.FirmwareCommandID ForceInitializeCorrection { get; set; }
            /// <summary>
            /// 補正バッファのタイプを取得します。
            /// </summary>
            public FirmwareDefine.FirmwareCommandID GetCorrectionType { get; set; }

            public static readonly FirmwareCommandIDList IDListA21 = new FirmwareCommandIDList()
            {
                GetCorrection = FirmwareDefine.FirmwareCommandID.GET_CORRECTION,
                SetCorrection = FirmwareDefine.FirmwareCommandID.SET_CORRECTION,
                ReadWriteCorrection = FirmwareDefine.FirmwareCommandID.READ_WRITE_CORRECTION,
                ForceInitializeCorrection = FirmwareDefine.FirmwareCommandID.FORCE_INITIALIZE_CORRECTION,
                GetCorrectionType = FirmwareDefine.FirmwareCommandID.GET_CORRECTION_TYPE,
            };

            public static readonly FirmwareCommandIDList IDListA51 = new FirmwareCommandIDList()
            {
                GetCorrection = FirmwareDefine.FirmwareCommandID.GET_CORRECTION_60GHZ,
                SetCorrection = FirmwareDefine.FirmwareCommandID.SET_CORRECTION_60GHZ,
                ReadWriteCorrection = FirmwareDefine.FirmwareCommandID.READ_WRITE_CORRECTION_60GHZ,
                ForceInitializeCorrection = FirmwareDefine.FirmwareCommandID.FORCE_INITIALIZE_CORRECTION_60GHZ,
                GetCorrectionType = FirmwareDefine.FirmwareCommandID.GET_CORRECTION_TYPE_60GHZ,
            };
        }
        #endregion
        /// <summary>
        /// Only A21 gets IDListA21, and any other MainBoardName selects IDListA51. Call this again
        /// after MainBoardName changes, because CommandIDList does not follow it on its own.
        /// </summary>
        public void UpdateCommandIDList()
        {
            if (MainBoardName == ScopeBoardInterface.FirmwareMainBoardName.A21)
                CommandIDList = FirmwareCommandIDList.IDListA21;
            else
                CommandIDList = FirmwareCommandIDList.IDListA51;
        }

        public ScopeBoardInterface.FirmwareMainBoardName MainBoardName { get; set; }

        /// <summary>
        /// タイムアウトの規定値
        /// </summary>
        const int DefaultTimeout = 10000;

        /// <summary>
        /// Get Corection Signal
        /// </summary>
        public CorrectionBuffer GetCorrectionBuffer(int correctionID, int[] args)
        {
            // Each int is cast to byte, which in the default unchecked context keeps only the low
            // 8 bits, so 300 is sent as 44.
            byte[] cnvargs = new byte[args.Length];
            for(int i=0; i < args.Length;i++)
            {
                cnvargs[i] = (byte)args[i];
            }
            return GetCorrectionBuffer(correctionID, cnvargs);
        }
        public CorrectionBuffer GetCorrectionBuffer(int correctionID, byte[] args)
        {
            // With no connection the caller gets a one-byte zeroed buffer instead of an exception.
            if (!Connection.CanCommunicate)
                return new CorrectionBuffer(new byte[1]);

            // Request layout is command ID, correction ID, argument count, then the argument
            // bytes; the count is cast to byte.
            byte asByte = (byte)CommandIDList.GetCorrection;
            byte[] message = new byte[3 + args.Length];
            message[0] = asByte;
            message[1] = (byte)correctionID;
            message[2] = (byte)args.Length;

            for (int i = 3; i < message.Length; i++)
            {
                message[i] = args[i - 3];
            }

            // Kept outside the retry lambda so that the size found by the last attempt is used
            // when trimming the result.
            int expectedReceiveSize = 0;
            var memStream = new MemoryStream();
            Connection.RetryIfActionFailedWithLock(() =>
            {
                int resolutionBit = 0;
                // Emptying the stream at the start of each attempt keeps a retried read from
                // appending to an earlier partial reply.
                memStream.SetLength(0);

                Connection.Write(message);     // send command

                do
                {
                    ScopeBoardInterface.ReadBufferData data = Connection.Read(1024);
                    memStream.Write(data.Buffer, 0, data.ReadSize);

                    // The size is worked out once, from the first chunk. Bytes 0-3 hold the sample
                    // count and bytes 4-7 hold a TypeInfo whose Size() gives bytes per sample; the
                    // fixed header size is added to the product.
                    if (resolutionBit == 0)
                    {
                        int wfSize = System.BitConverter.ToInt32(memStream.GetBuffer(), 0);
                        int typeSize = ((ScopeBoardInterface.TypeInfo)System.BitConverter.ToInt32(memStream.GetBuffer(), 4)).Size();

                        expectedReceiveSize = wfSize * typeSize + CorrectionBuffer.HeaderSize;

                        // The read target is rounded up to a multiple of 1460: for 3000 expected
                        // bytes, 3000 % 1460 = 80, so reading continues until at least 3 * 1460 =
                        // 4380 bytes arrive; an exact multiple such as 2920 is used as is.
                        if ((expectedReceiveSize % 1460) != 0)
                        {
                            resolutionBit = (expectedReceiveSize / 1460 + 1) * 1460;
                        }
                        else
                        {
                            resolutionBit = expectedReceiveSize;
                        }
                    }
                }
                while (memStream.Length < resolutionBit);
            }, 5);

            // Only the first expectedReceiveSize bytes are kept, so in the example above
            // everything past byte 3000 is dropped.
            return new CorrectionBuffer(memStream.GetBuffer().ToList<byte>().GetRange(0, expectedReceiveSize).ToArray());
        }

        /// <summary>
        /// Set Correction Signal
        /// </summary>
        public int SetCorrectionBuffer(int correctionID, byte[] args, byte[] values)
        {
            if (!Connection.CanCommunicate)
                return 0;

            byte asByte = (byte)CommandIDList.SetCorrection;

            // args.Lengthは最大255まで
            byte[] message = new byte[5 + args.Length + values.Length];
            message[0] = asByte;
            message[1] = (byte)correctionID;
            message[2] = (byte)args.Length;
            // Bytes 3-4 take the first two bytes of BitConverter's four-byte form of
            // values.Length, which on a little-endian machine are its low 16 bits; for example,
            // 300 gives 0x2C, 0x01. The arguments start at offset 5, with the values right after
            // them.
            Buffer.BlockCopy(BitConverter.GetBytes(values.Length), 0, message, 3, 2);
            Buffer.BlockCopy(args, 0, message, 5, args.Length);
            Buffer.BlockCopy(values, 0, message, 5 + args.Length, values.Length);

            sbyte result = 0;
            Connection.RetryIfActionFailedWithLock(() =>
            {
                Connection.Write(message);     // send command

                // The one-byte reply is read as sbyte, so 0xFF reaches the caller as -1 rather
                // than 255.
                result = (sbyte)Connection.ReadByte();                // read result
            }, 5);
            return result;
        }
        /// <summary>
        /// Get Correction Type
        /// </summary>
        public ScopeBoardInterface.TypeInfo GetCorrectionType(int correctionID)
        {
            // TypeInfo.None is returned without sending; otherwise the reply byte is cast straight
            // to TypeInfo.
            if (!Connection.CanCommunicate)
                return ScopeBoardInterface.TypeInfo.None;

            byte asByte = (byte)CommandIDList.GetCorrectionType;

            byte[] message = new byte[] { asByte, (byte)correctionID };
            int result = 0;
            Connection.RetryIfActionFailedWithLock(() =>
            {
                Connection.Write(message);     // send command
                result = Connection.ReadByte();
            }, 5);
            return (ScopeBoardInterface.TypeInfo)result;
        }

        /// <summary>
        /// 補正情報を書き込みます
        /// </summary>
        /// <param name="channelNumber"></param>
        /// <param name="timestamp"></param>
        /// <param name="type"></param>
        public bool WriteCorrectionInfo(int boardType, int channelNumber, long timestamp, ApplicationWaveForm.Scope.CorrectionType type = ApplicationWaveForm.Scope.CorrectionType.Fixed)
        {
            if (!Connection.CanCommunicate)
                return false;

            // The caller's board codes are mapped as 4 to 3, 2 to 1 and 1 to 2; any other value is
            // sent unchanged.
            var id = new { CVU = 1, MEMORY_CHRCS = 2, EXTERNAL_CHRCS = 3 };

            int board_type;

            switch (boardType)
            {
                case 4: // External
                    board_type = id.EXTERNAL_CHRCS;
                    break;
                case 2: // CVU
                    board_type = id.CVU;
                    break;
                case 1: // Character
                    board_type = id.MEMORY_CHRCS;
                    break;
                default:
                    board_type = boardType;
                    break;
            }


            // Twelve-byte message: command 0x95, board type, channel, the timestamp in
            // BitConverter's machine byte order at offsets 3-10, and the correction type at offset
            // 11. The command byte does not come from CommandIDList.
            byte[] message = new byte[1 + 1 + 1 + 8 + 1];
            message[0] = 0x95; // Set Measure Time
            message[1] = (byte)board_type; // Main Board Type
            message[2] = (byte)channelNumber; // Channel Number

            var buf = BitConverter.GetBytes(timestamp);
            Buffer.BlockCopy(BitConverter.GetBytes(timestamp), 0, message, 3, 8);
            message[11] = (byte)type; // Fixed

            int result = 0;
            // Holding SocketLockObject across the timeout change, the exchange and the restore
            // keeps the three steps together for any code that locks the same object.
            lock (Connection.SocketLockObject)
            {
                try
                {
                    Connection.ReadTimeout = 30000;
                    Connection.WriteTimeout = 30000;
                    Connection.RetryIfActionFailed(() =>
                    {
                        Connection.Write(message);
                        result = Connection.ReadByte();
                    }, 5);
                }
                finally
                {
                    // Both timeouts go back to DefaultTimeout (10000) even when the exchange
                    // throws, not to whatever values they had before.
                    Connection.ReadTimeout = BoardCommonInterface.DefaultTimeout;
                    Connection.WriteTimeout = BoardCommonInterface.DefaultTimeout;
                }
            }
            return (result != 0);
        }

        /// <summary>
        /// EEPROMへ読み書きをします
        /// </summary>
        /// <param name="boardType"></param>
        /// <param name="channelNumber"></param>
        public bool StoreCorrection(int boardType, int channelNumber)
        {
            return ReadWriteCorrection(1, boardType, channelNumber);
        }
        public bool RestoreCorrection(int boardType, int channelNumber)
        {
            return ReadWriteCorrection(0, boardType, channelNumber);
        }
        private bool ReadWriteCorrection(int mode, int boardType, int channelNumber)
        {
            if (!Connection.CanCommunicate)
                return false;

            byte asByte = (byte)CommandIDList.ReadWriteCorrection;

            // Four-byte message: command ID, mode (1 stores, 0 restores), board type and channel.
            // Unlike in WriteCorrectionInfo, boardType is sent without remapping.
            byte[] message = new byte[] { asByte,
                                          (byte)mode,
                                          (byte)boardType,
                                          (byte)channelNumber };
            int result = 0;
            lock (Connection.SocketLockObject)
            {
                try
                {
                    // Same lock-and-restore pattern as WriteCorrectionInfo, with 60000 as the
                    // raised timeout.
                    Connection.ReadTimeout = 60000;
                    Connection.WriteTimeout = 60000;
                    Connection.RetryIfActionFailed(() =>
                    {
                        Connection.Write(message);     // send command
                        result = (sbyte)Connection.ReadByte();                // read result
                    }, 5);
                }
                finally
                {
                    Connection.ReadTimeout = DefaultTimeout;
                    Connection.WriteTimeout = DefaultTimeout;
                }
            }
            return (result != 0);
        }
    }
}
