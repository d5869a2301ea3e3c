/*
 * Declares enums for remote commands: amplitude items numbered 0 to 3, a value of -1 marking an
 * unused item, and bit flags that select fetch output statistics.
 */
using System;
using System.IO.Ports;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;
using System.Net.Sockets;


namespace ApplicationWaveForm
{
    internal partial class RemoteCommands
    {
        #region 設定　計測/種別タブ/振幅幅

        public enum ConfigureMeasAmptimeItem
        {
            AMPTIME1 = 0,
            AMPTIME2 = 1,
            AMPTIME3 = 2,
            AMPTIME4 = 3
        }
        #endregion


        #region フェッチ

        public enum NoUseItem
        {
            /// <summary>
            /// 使用しない項目
            /// </summary>
            NOUSE = -1,
        }

        [Flags]
        private enum FetchOutputFormatType
        {
            Current = 0x1,
            Average = 0x2,
            StdDev = 0x4,
            Min = 0x8,
            Max = 0x10,
            /// <summary>
            /// ALL is 0x1f, the OR of the five single flags, so it selects every statistic at once.
            /// </summary>
            ALL = 0x1f,
        }

        #endregion

    }
}
