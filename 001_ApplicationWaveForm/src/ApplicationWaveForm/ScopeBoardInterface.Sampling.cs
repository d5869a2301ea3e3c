/*
 * Reads raw ADC sample words from one of the board's two capture buffers, for one or both
 * samplers, and then releases that buffer. Each sampler read is a single Query: the request
 * carries the sample count, and the reply holds four big-endian bytes per sample. The results are
 * collected into a SamplingDataList keyed by sampler.
 */
using FD = ApplicationWaveForm.ScopeBoardInterface.FirmwareDefine;

namespace ApplicationWaveForm
{
    internal partial class ScopeBoardInterface
    {
        #region サンプリングデータ
        private static FD.FirmwareCommandID ToReadCommand(Scope.BufferType bufferType, Scope.Sampler sampler)
        {
            if (bufferType == Scope.BufferType.Buffer1)
            {
                // Any buffer other than Buffer1 selects the BUFFER2 commands, and any sampler
                // other than Sampler1 selects the CH2 command.
                return (sampler == Scope.Sampler.Sampler1) ? FD.FirmwareCommandID.GET_CH1_BUFFER1 : FD.FirmwareCommandID.GET_CH2_BUFFER1;
            }
            return (sampler == Scope.Sampler.Sampler1) ? FD.FirmwareCommandID.GET_CH1_BUFFER2 : FD.FirmwareCommandID.GET_CH2_BUFFER2;
        }

        /// <summary>
        /// 両方のサンプラのデータを読み出してバッファを解放します
        /// </summary>
        public SamplingDataList ReadSamplingData(Scope.BufferType bufferType, int numberOfSamples)
        {
            var list = new SamplingDataList();
            list.Add(Scope.Sampler.Sampler1, ReadSamplerData(bufferType, Scope.Sampler.Sampler1, numberOfSamples));
            list.Add(Scope.Sampler.Sampler2, ReadSamplerData(bufferType, Scope.Sampler.Sampler2, numberOfSamples));
            // The buffer is released only after both samplers have been read, because both reads
            // come from the same buffer.
            ReleaseBuffer(bufferType);
            return list;
        }

        /// <summary>
        /// 指定したサンプラのデータを読み出してバッファを解放します
        /// </summary>
        public SamplingDataList ReadSamplingData(Scope.BufferType bufferType, Scope.Sampler sampler, int numberOfSamples)
        {
            var list = new SamplingDataList();
            foreach (Scope.Sampler s in new[] { Scope.Sampler.Sampler1, Scope.Sampler.Sampler2 })
            {
                // The unselected sampler gets SamplingData.Empty, so the list always has an entry
                // for both samplers.
                list.Add(s, (s == sampler) ? ReadSamplerData(bufferType, s, numberOfSamples) : SamplingData.Empty);
            }
            ReleaseBuffer(bufferType);
            return list;
        }

        /// <summary>
        /// 1サンプラ分のADCデータを読み出します．1サンプルは32bit (下位16bit:Port1, 上位16bit:Port2 の符号付きADC値, ビッグエンディアン)．
        /// </summary>
        private SamplingData ReadSamplerData(Scope.BufferType bufferType, Scope.Sampler sampler, int numberOfSamples)
        {
            // Offline, in factory mode, or for a count of 0 or less, Empty is returned without a
            // request. The caller still calls ReleaseBuffer afterwards.
            if (!Connection.CanCommunicate || numberOfSamples <= 0)
            {
                return SamplingData.Empty;
            }
            // The count is sent as four big-endian bytes after the command. For example, 1000
            // samples are sent as 00 00 03 E8 and the board returns a 4000-byte reply.
            byte[] raw = Connection.Query(numberOfSamples * 4, (byte)ToReadCommand(bufferType, sampler),
                (byte)(numberOfSamples >> 24), (byte)(numberOfSamples >> 16), (byte)(numberOfSamples >> 8), (byte)numberOfSamples);
            var data = new int[numberOfSamples];
            for (int i = 0; i < numberOfSamples; i++)
            {
                // Each 32-bit word is reassembled big-endian; for example, bytes 00 10 FF F0 give
                // 0x0010FFF0. Both port halves stay packed in the one int.
                data[i] = (raw[4 * i] << 24) | (raw[4 * i + 1] << 16) | (raw[4 * i + 2] << 8) | raw[4 * i + 3];
            }
            return new SamplingData(data);
        }
        #endregion
    }
}
