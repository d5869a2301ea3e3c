/*
 * Exposes the board's clock recovery settings as properties backed by firmware parameters. Most
 * getters return cached values, while the Vph getters read the parameter live. Most setters write
 * while holding the socket lock and then call CRUUpdateParameters, which writes 1 to the update
 * parameter unless a batch opened by CRUForceUpdateParameters_begin is active;
 * CRUForceUpdateParameters_end then writes 2 once. Relock and GetCRUMonitor run command exchanges,
 * Disconnect restores old-data protection before closing, and UpdateSystemInformation decodes
 * temperature and alarm bits.
 */
using System;
using System.Threading;
using static ApplicationWaveForm.ScopeBoardInterface;
using FD = ApplicationWaveForm.ScopeBoardInterface.FirmwareDefine;

namespace ApplicationWaveForm
{
    partial class ExternalCRUBoardInterface
    {
        #region CRU Clock Recover Unit Re-Define

        /// <summary>
        /// The getter reads the connection's cached value, so it does not touch the socket.
        /// </summary>
        public Scope.ExternalCRULoopBandwidth CRULoopBandwidth
        {
            get
            {
                return (Scope.ExternalCRULoopBandwidth)
                    Connection.GetCachedParameter(FirmwareDefine.FirmwareParameterID.R_RAM_CRU_LOOP_BANDWIDTH);
            }
            set
            {
                // Holding the lock across the write and the update trigger keeps other locked
                // socket users from running between the two writes.
                lock (Connection.SocketLockObject)
                {
                    Connection.SetParameter(FirmwareDefine.FirmwareParameterID.R_RAM_CRU_LOOP_BANDWIDTH, (ushort)value);
                    CRUUpdateParameters();
                }
            }
        }

        public Scope.ExternalCRUMode CRUMode
        {
            get
            {
                return (Scope.ExternalCRUMode)
                    Connection.GetCachedParameter(FirmwareDefine.FirmwareParameterID.R_RAM_CRU_MODE);
            }
            set
            {
                lock (Connection.SocketLockObject)
                {
                    Connection.SetParameter(FirmwareDefine.FirmwareParameterID.R_RAM_CRU_MODE, (ushort)value);
                    CRUUpdateParameters();
                }
            }
        }

        public Int64 CRURate
        {
            get
            {
                // The value is assembled from the LSB and MSB parameters. The setter truncates it
                // to uint, so for example -1 is stored as 0xFFFFFFFF.
                return Connection.GetCachedParameter(FirmwareDefine.FirmwareParameterID.R_RAM_CRU_RATE_LSB,
                    FirmwareDefine.FirmwareParameterID.R_RAM_CRU_RATE_MSB);
            }
            set
            {
                lock (Connection.SocketLockObject)
                {
                    Connection.SetParameter(FirmwareDefine.FirmwareParameterID.R_RAM_CRU_RATE_LSB,
                        FirmwareDefine.FirmwareParameterID.R_RAM_CRU_RATE_MSB, (uint)value);
                    CRUUpdateParameters();
                }
            }
        }

        public Scope.ExternalCRURate CRURateStandard
        {
            get
            {
                return (Scope.ExternalCRURate)
                    Connection.GetCachedParameter(FirmwareDefine.FirmwareParameterID.R_RAM_CRU_RATE_STANDARD);
            }
            set
            {
                lock (Connection.SocketLockObject)
                {
                    // Unlike the other setters, this one does not call CRUUpdateParameters.
                    Connection.SetParameter(FirmwareDefine.FirmwareParameterID.R_RAM_CRU_RATE_STANDARD, (ushort)value);
                }
            }
        }

        public Int64 CRUVph
        {
            get
            {
                // The Vph properties read the live parameter. Their setters keep only the low 16
                // bits, so for example 70000 is stored as 4464.
                return Connection.GetParameter(FirmwareDefine.FirmwareParameterID.R_RAM_CRU_VPH);
            }
            set
            {
                lock (Connection.SocketLockObject)
                {
                    Connection.SetParameter(FirmwareDefine.FirmwareParameterID.R_RAM_CRU_VPH, (ushort)value);
                    CRUUpdateParameters();
                }
            }
        }

        public Int64 CRUVphMax
        {
            get
            {
                return Connection.GetParameter(FirmwareDefine.FirmwareParameterID.R_RAM_CRU_VPH_MAX);
            }
            set
            {
                lock (Connection.SocketLockObject)
                {
                    Connection.SetParameter(FirmwareDefine.FirmwareParameterID.R_RAM_CRU_VPH_MAX, (ushort)value);
                    CRUUpdateParameters();
                }
            }
        }

        public Int64 CRUVphMin
        {
            get
            {
                return Connection.GetParameter(FirmwareDefine.FirmwareParameterID.R_RAM_CRU_VPH_MIN);
            }
            set
            {
                lock (Connection.SocketLockObject)
                {
                    Connection.SetParameter(FirmwareDefine.FirmwareParameterID.R_RAM_CRU_VPH_MIN, (ushort)value);
                    CRUUpdateParameters();
                }
            }
        }

        public Int64 CRUVphStep
        {
            get
            {
                return Connection.GetParameter(FirmwareDefine.FirmwareParameterID.R_RAM_CRU_VPH_STEP);
            }
            set
            {
                lock (Connection.SocketLockObject)
                {
                    Connection.SetParameter(FirmwareDefine.FirmwareParameterID.R_RAM_CRU_VPH_STEP, (ushort)value);
                    CRUUpdateParameters();
                }
            }
        }

        /// <summary>
        /// Polls DataAvailable every 1 ms after the relock command. Once ReadTimeout milliseconds
        /// pass, it throws TimeoutException inside the locked action. The optional callback runs
        /// inside that same action, after the reply byte is consumed.
        /// </summary>
        public void Relock(Action updateCRUMonitor = null)
        {
            if (!Connection.CanCommunicate)
            {
                return;
            }

            Connection.ResetSocketIfActionFailedWithLock
            (
                () =>
                {
                    Connection.WriteCommand(FD.FirmwareCommandID.CRU_RELOCK); // CRU Relock
                    var waitStart = DateTime.Now;
                    while (!Connection.DataAvailable) // Wait something to break recive block
                    {
                        if ((DateTime.Now - waitStart).TotalMilliseconds > Connection.ReadTimeout)
                        {
                            throw new TimeoutException("CRU relock");
                        }
                        Thread.Sleep(1);
                    }
                    // Reading this byte clears the reply, so the next command does not pick it up
                    // as its own response.
                    Connection.ReadByte(); // Burn out break data

                    if (updateCRUMonitor != null)
                    {
                        updateCRUMonitor();
                    }
                }
            );
        }

        public bool AutoRelock
        {
            get
            {
                // Any nonzero cached value reads as true.
                return Convert.ToBoolean(
                    Connection.GetCachedParameter(FD.FirmwareParameterID.R_RAM_CRU_AUTO_RELOCK));
            }
            set
            {
                lock (Connection.SocketLockObject)
                {
                    Connection.SetParameter(FD.FirmwareParameterID.R_RAM_CRU_AUTO_RELOCK, Convert.ToUInt16(value));
                    CRUUpdateParameters();
                }
            }
        }

        public void CRUUpdateParameters()
        {
            if (!IsCRUForceUpdate)
            {
                Connection.SetParameter(FirmwareDefine.FirmwareParameterID.R_RAM_CRU_UPDATE_PARAMETER, 0x1);
            }
        }

        /// <summary>
        /// Between begin and end, setters skip the per-change trigger. If end is never called,
        /// later setter changes send no update trigger at all.
        /// </summary>
        public void CRUForceUpdateParameters_begin()
        {
            IsCRUForceUpdate = true;
        }

        public void CRUForceUpdateParameters_end()
        {
            // Writes 2 whether or not begin was called, then clears the batch flag.
            Connection.SetParameter(FirmwareDefine.FirmwareParameterID.R_RAM_CRU_UPDATE_PARAMETER, 0x2);
            IsCRUForceUpdate = false;
        }

        // Atomic Get CRU Value
        // return: trur/false for if communicate success
        public bool GetCRUMonitor(ref int flag, ref int status, ref Int64 rate)
        {
            if (!Connection.CanCommunicate)
            {
                return false;
            }

            // The 10-byte reply holds the flag in byte 0, the status in byte 1 and the rate in
            // bytes 2 to 9, decoded in the machine's byte order by BitConverter.
            byte[] myBuffer = new byte[10];
            byte[] dataArray = new byte[8];

            lock (Connection.SocketLockObject)
            {
                Connection.ResetSocketIfActionFailed
                (
                    () =>
                    {
                        Connection.WriteCommand(FirmwareDefine.FirmwareCommandID.GET_CRU_MONITOR);
                        int readBytes = Connection.Read(myBuffer, 0, myBuffer.Length);
                    }
                );

                // The fields come from the buffer whatever count readBytes reports, and the method
                // returns true whenever communication was possible on entry.
                flag = myBuffer[0];
                status = myBuffer[1];

                Buffer.BlockCopy(myBuffer, 2, dataArray, 0, 8);
                rate = BitConverter.ToInt64(dataArray, 0);
            }

            return true;
        }

        private bool IsCRUForceUpdate { get; set; }
        #endregion

        #region Disconnect
        public void Disconnect()
        {
            if (!Connection.Connected)
            {
                return;
            }

            lock (Connection.SocketLockObject)
            {
                // Enable CRU Old Data Protection
                Connection.SetParameter(FirmwareDefine.FirmwareParameterID.R_RAM_DISABLE_OLD_DATA_PROTECTION, 0x0000);

                // Must End Connection by Current Firmware Limit
                Connection.WriteCommand(FirmwareDefine.FirmwareCommandID.CLOSE_CONNECTION);
                // The protection parameter and the close command are both sent under the lock,
                // before the socket is dropped.
                Connection.Disconnect();
            }
        }
        #endregion

        #region Method

        public void UpdateSystemInformation()
        {
            ushort temperatureValue = this.Connection.GetParameter(FirmwareDefine.FirmwareParameterID.R_RAM_TEMPERATURE);
            // Bits 0 to 13 hold hundredths of a degree, bit 14 is the sign and bit 15 is an alarm;
            // for example 0x4A28 becomes -26.00.
            this.BoardTemperature = (temperatureValue & 0x3FFF) / 100.0;
            if ((temperatureValue & 0x4000) > 0)
            {
                this.BoardTemperature *= -1.0;
            }
            this.TemperatureAlarm = (temperatureValue & 0x8000) > 0;

            ushort systemAlarm = this.Connection.GetParameter(FirmwareDefine.FirmwareParameterID.R_RAM_SYSTEM_ALARM);
            // The temperature alarm is set by bit 15 of the temperature or by bit 0 of the system
            // alarm, and bit 2 sets the internal clock alarm.
            this.TemperatureAlarm = (((systemAlarm & 0x0001) != 0) ? true : false) || this.TemperatureAlarm;
            this.InternalClockAlarm = (systemAlarm & 0x0004) != 0;
        }
        #endregion
    }
}
