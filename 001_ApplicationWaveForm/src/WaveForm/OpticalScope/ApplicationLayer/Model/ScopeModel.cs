/*
 * Drives the acquisition side of an optical/electrical sampling scope and turns captured samples
 * into waveform results. ExecuteMeasurementStartFirmware pushes per-channel bias offsets to the
 * firmware and resets sampling state. CheckReadyStateAndRequestBuffer polls readiness and has
 * RequestBuffer push each enabled channel's reads into its ReadDataQueue, which GetWorkADCDatas
 * later drains into work blocks. ProcessBuffer reorders or downsamples those blocks, and the
 * remaining methods convert raw counts, detect overload or clipping, build the math waveform,
 * derive pattern-lock, OMA and RIN results, and prune persistence data. ReadSamplingBufferLock
 * serialises buffer reconfiguration against reads, and each channel's ReadDataQueueLock guards its
 * queue between producer and consumer.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Threading;
using WF_Math = System.Math;

namespace ApplicationWaveForm
{
    //--------------------------------------------------------------------
    //  計測動作、サンプリングデータ処理の計算をするクラス
    partial class ScopeModel
    {
        //--------------------------------------------------------------------
        //  ハードウエアの更新 ScopeProgram3.0.0以上
        public void ExecuteMeasurementStartFirmware(
            MeasurementData data,
            bool isUpdateHardwareAll,
            bool[] isUpdateHardware)
        {
            // Updating everything refreshes optical power for all channels at once, so the
            // per-channel refresh further down is skipped in that case.
            if (isUpdateHardwareAll == true)
            {
                Data.Firmware.OpticalPowerMeterUpdate();
            }

            // The sampling-rate type is refreshed before any channel is processed, whether all
            // hardware or only some channels are being updated.
            Data.SamplingRate.UpdateSamplingRateTypeSampling();

            foreach (var channel in Scope.ChannelArray)
            {
                // isUpdateHardware is indexed by the channel's integer value, so it needs an entry
                // for every channel in Scope.ChannelArray.
                if (isUpdateHardware[(int)channel] == true)
                {
                    if (isUpdateHardwareAll == false)
                    {
                        Data.Firmware.UpdateOpticalPowerChannel(channel);
                    }

                    // powerRawOffset becomes the channel's bias user offset. It stays zero unless
                    // the channel is optical and the selected bias mode yields a positive value.
                    int powerRawOffset;
                    if (data[channel].Optical == true)
                    {
                        var opticalHighPowerMode = Data.OpticalHighPowerBiasMode;
                        // Bias compensation is turned off in ADC debug mode, and also for a
                        // sampling-once channel whose bias offset is not enabled, so these raw
                        // captures carry no optical bias.
                        if (Data.Firmware.ADCDebugMode || (Data[channel].SamplingOnceExecutedMode && Data[channel].SamplingOnceBiasOffsetEnabled == false))
                        {
                            opticalHighPowerMode = Scope.OpticalHighPowerBiasMode.None;
                        }

                        // The high-power threshold is scaled by the external attenuation gain so
                        // that it is compared in the same units as the offset or the measured
                        // power below.
                        var pthreshold = Data.OpticalHighPowerThreshold * Data[channel].ExternalAttenuationGain;
                        switch (opticalHighPowerMode)
                        {
                            case Scope.OpticalHighPowerBiasMode.StaticOffset:
                                // Example: ScaleOffset 5, threshold 2, gain 1 and ratio 0.5 give
                                // (5 − 2) × 0.5 = 1.5, which truncates to 1. A scale offset below
                                // the threshold gives a negative value, which is then clamped to
                                // zero.
                                powerRawOffset = (int)((Data[channel].ScaleOffset - pthreshold) * Data.OpticalHighPowerOffsetRatio);
                                if (powerRawOffset < 0)
                                {
                                    powerRawOffset = 0;
                                }
                                break;
                            case Scope.OpticalHighPowerBiasMode._OLD_ADCDataAverage_:
                            case Scope.OpticalHighPowerBiasMode.OEAveragePower:  // ScopeProgram3.0.0~3.2.0もこれ                        
                                var ave_power = Data.Firmware[channel].OpticalPower / 100.0;  // Unit 0.01mV→mV
                                // The attenuated average power is truncated to an integer here,
                                // before the threshold is subtracted on the next line, so
                                // fractional power is lost at this step.
                                powerRawOffset = (int)(ave_power * Data[channel].ExternalAttenuationGain);
                                powerRawOffset = (int)((powerRawOffset - pthreshold) * Data.OpticalHighPowerOffsetRatio);
                                if (powerRawOffset < 0)
                                {
                                    powerRawOffset = 0;
                                }
                                break;
                            // A user-defined offset is used as entered. It skips the zero clamp,
                            // so it may be negative.
                            case Scope.OpticalHighPowerBiasMode.UserDefined:
                                powerRawOffset = Data.OpticalHighPowerDefinedOffset;
                                break;
                            case Scope.OpticalHighPowerBiasMode.None:
                            default:
                                powerRawOffset = 0;
                                break;
                        }
                        // Only a non-zero offset is passed through the channel's AddGain
                        // conversion, so a zero offset reaches the firmware unchanged.
                        if (powerRawOffset != 0)
                        {
                            powerRawOffset = (int)Data[channel].AddGain(powerRawOffset);
                        }
                    }
                    else
                    {
                        // レーザ光の入力パワー大時にChの切り替えが行われる場合の対策です。
                        // 主にEthernetを使用した時に問題が発生するため、Eiternetを使用した場合は
                        // ChAでの光入力を推奨します。
                        powerRawOffset = 0;
                    }
                    // The firmware value is written only when it differs, which avoids a hardware
                    // write when the offset is unchanged.
                    if (Data.Firmware[channel].BiasUserOffset != powerRawOffset)
                    {
                        Data.Firmware[channel].BiasUserOffset = powerRawOffset;
                    }
                }
            }
            // After the offsets are set, the sampling buffers are reset, for all channels or only
            // for the updated ones, so that no data captured under the old settings is processed.
            if (isUpdateHardwareAll == true)
            {
                // 条件、バッファ等をクリアする
                InitSamplingDataBuffer(data);
            }
            else
            {
                // ハードウエアの条件が変わったので、バッファ等をクリアする
                InitSamplingDataBufferChannel(data, isUpdateHardware);
            }
        }

        /// <summary>
        /// For each flagged channel, this clears the firmware buffer, reapplies that channel's
        /// hardware settings, marks its pending read request to be skipped and re-initialises the
        /// channel's measurement parameters.
        /// </summary>
        public void InitSamplingDataBufferChannel(MeasurementData data, bool[] isUpdateHardwareChannel)
        {
            foreach (var ch in Scope.ChannelArray)
            {
                if (isUpdateHardwareChannel[(int)ch] == true)
                {
                    // The lock is taken per channel and is the same one
                    // CheckReadyStateAndRequestBuffer holds while reading, so a read cannot
                    // interleave with a half-applied reconfiguration.
                    lock (Data.ReadSamplingBufferLock)
                    {
                        // 内部状態のサンプリングデータ(バッファ)をクリアする
                        Data.Firmware.ClearBuffer();

                        // 条件を更新する
                        Data.Firmware.UpdateHardwareChannel(ch);

                        // サンプリングのリクエストを初期化する
                        data.RequestParams[ch].SetSkip();

                        // 条件を更新する
                        data[ch].InitializeParameter(this[ch]);
                    }
                }
            }
        }

        // サンプリングの設定をして、データをクリアする
        private void InitSamplingDataBuffer(MeasurementData data)
        {
            // This is the all-channel counterpart of InitSamplingDataBufferChannel. It clears the
            // buffer, pushes every parameter, resets all request state and re-initialises data
            // from this model, all under the read lock.
            lock (Data.ReadSamplingBufferLock)
            {
                // 内部状態のサンプリングデータ(バッファ)をクリアする
                Data.Firmware.ClearBuffer();

                // 条件を更新する
                Data.Firmware.UpdateParameters();

                // サンプリングのリクエストを初期化する
                data.RequestParams.ClearState();

                // 条件を更新する
                data.InitializeParameter(this);
            }
        }
        //--------------------------------------------------------------------



        //--------------------------------------------------------------------
        //  サンプリングデータのバッファを要求する
        public bool CheckReadyStateAndRequestBuffer(MeasurementData data)
        {
            // Returns false, and so does not poll, when CheckLock reports false on the
            // measurement-state request lock.
            if (ScopeUtility.CheckLock(Data.MeasurementStateRequestLock) == false)
            {
                return false;
            }
            // 計測状態の変更要求が残っているため抜ける
            foreach (var ch in Scope.ChannelArray)
            {
                // Only channels that exist are checked. Any non-zero
                // CompareMeasurementStateRequest means a state change is still pending, and
                // reading during it could mix data from the old and new states.
                if (Data[ch].Exist == true)
                {
                    if (this[ch].CompareMeasurementStateRequest != 0)
                    {
                        return false;
                    }
                }
            }

            var runningState = Data.RunningState;
            // At least one channel must have SamplingRunning set; otherwise there is nothing to
            // read.
            if (runningState.Any(
                flag => flag.HasFlag(Scope.RunningStateFlags.SamplingRunning)) == false)
            {
                return false;
            }

            // re holds the polling schedule, the timeout bookkeeping and the per-channel,
            // per-buffer skip state that the rest of the method updates.
            var re = data.RequestParams;
            DateTime now = DateTime.Now;
            // NextReadyCheckTime throttles polling. It is advanced by SleepTime on each check that
            // reaches the lock below, whether or not data was ready.
            if (now < re.NextReadyCheckTime)
            {
                // スレッドが起動して、次の処理までの時間が短いので抜ける
                return false;
            }
            
            // 以下はサンプリング状態確認
            foreach (var ch in Scope.ChannelArray)
            {
                // If any channel has more queued reads than MaxReadQueueCount, the method returns
                // false without touching the hardware, so a slow consumer backs up reads rather
                // than growing the queue.
                if (data[ch].ReadDataQueue.Count > data[ch].MaxReadQueueCount)
                {
                    //ハードウエアのキューがふるまっているときは何もしない
                    if (re.IsReadDataQueueFull == false)
                    {
                        // ログの出力
                        ScopeLogInterface logger = ScopeLogInterface.GetInstance();
                        if (logger.IsLog(ScopeLogInterface.LogKind.TriggerTimeout))
                        {
                            TimeSpan ts = now - data[ch].ExecuteTimestamp;
                            TimeSpan tsb = data[ch].ExecuteTimestamp - data[ch].BackExecuteTimestamp;
                            logger.OutLog("ReadDataQueue[Ch." + ch.ToString() + "] is Full...",
                                "[NeedQueueCount="+data.NeedReadQueueCount+"]"
                                +"\n[CurrentQueueCount=" + data[ch].ReadDataQueue.Count+"]"
                                +"\n[LastRequestTime=" + tsb.TotalMilliseconds.ToString("F0") + " ms]"
                                +"\n[CurrentExecuteTime=" + ts.TotalMilliseconds.ToString("F0") + " ms]");
                        }
                        // The flag limits the queue-full log to the first occurrence while the
                        // flag stays set.
                        re.IsReadDataQueueFull = true;
                    }
                    return false;
                }
            }

            lock (Data.ReadSamplingBufferLock)
            {
                // reqbuff is the buffer this poll targets. NextBuffer at the end advances the
                // rotation only after a successful request.
                Scope.BufferType reqbuff = re.BufferType;

                // サンプリング状態を確認するタイミングを設定
                re.NextReadyCheckTime = now + re.SleepTime;

                // 計測実行中からレディになったか確認
                if (Data.Firmware.CanReadSamplingData(reqbuff) == false)
                {
                    // 取得の間隔が規定値の二倍を超えていたらエラーログを出す
                    TimeSpan ts = now - re.LastReadBufferTime;
                    // The timeout is measured from LastReadBufferTime, which changes only on a
                    // successful read. Each poll after the timeout elapses logs again until data
                    // arrives.
                    if (ts > re.ExpectedTimeoutTime)
                    {
                        // ログの出力
                        // TimeoutはトリガコントローラがMTBを指定していたら長く設定する
                        ScopeLogInterface logger = ScopeLogInterface.GetInstance();
                        if (logger.IsLog(ScopeLogInterface.LogKind.TriggerTimeout))
                        {
                            logger.OutLog("TriggerTimeout...",
                                          "[Time=" + ts.TotalMilliseconds.ToString("F0") + " ms]" +
                                          "\n[Timeout=" + re.ExpectedTimeoutTime.TotalMilliseconds.ToString("F0") + " ms]" +
                                          "\n[ExpectedTime=" + re.ExpectedAcquisitionTime.TotalMilliseconds.ToString("F0") + " ms]" +
                                          "\n[NumberOfUniqueSamples=" + data.UniqueSampleCount + "]" +
                                          "\n[CurrentSampleRate=" + re.CurrentSampleRate + "]");
                        }
                        // FW200で一定時間計測に失敗した場合は、
                        // ホールドリクエスト処理に移る。
                        if (ScopeOptionManager.Instance.Is60GHzScope)
                        {
                            // 平均化以外はリアルタイム計測中
                            // 平均化の場合は平均化リクエストを実施済み時
                            foreach (var ch in Scope.ChannelArray)
                            {
                                // On 60 GHz models, a timeout sets a hold request on every
                                // sampling-once channel, so those measurements are moved to hold
                                // instead of waiting indefinitely.
                                if (Data[ch].SamplingOnceExecutedMode)
                                {
                                    Data[ch].MeasurementStateRequest |= Scope.MeasurementStateRequest.HoldRequest;
                                }
                            }
                        }
                    }
                    // Not ready: the next check is still delayed by SleepTime, because
                    // NextReadyCheckTime was already advanced above.
                    return false;
                }

                //150MS/sサンプリングを内部で600MS/sに変配する場合の対策
                if (Data.SamplingRate.IsModeAutoConvertSampling150kTo600k() == true)
                {
                    // In the 150k-to-600k auto-convert sampling mode, the next readiness check is
                    // delayed by a further 118 ms on top of SleepTime.
                    re.NextReadyCheckTime += TimeSpan.FromMilliseconds(118);
                }

                //ここでどのバッファを取得するのかチェックする状態になると思いますので
                foreach (var ch in Scope.ChannelArray)
                {
                    // 要求解除のビットが有効になっている場合は走らせなくする
                    var thState_running = runningState[(int)ch].HasFlag(Scope.RunningStateFlags.SamplingRunning);
                    // Per channel: a read is requested only if the channel is running and its skip
                    // flag for this buffer is clear. The skip flag is then consumed, and a
                    // positive SkipCount is decremented by one per poll.
                    var thRequest = re[ch];
                    thRequest.RequestEnabled = thState_running && !thRequest[reqbuff].SkipRequested;

                    //お片づけ処理
                    thRequest[reqbuff].SkipRequested = false;
                    if (thRequest[reqbuff].SkipCount == 0)
                    {
                        thRequest[reqbuff].SkipRequested = false;
                    }
                    else
                    {
                        thRequest[reqbuff].SkipCount--;
                    }
                }

                // 演算チャンネル対策
                if (data.ChannelMathEnabled == true)
                {
                    // With channel math enabled, B follows A's request state, so both operands of
                    // the math waveform come from the same read.
                    re[Scope.Channel.B].RequestEnabled = re[Scope.Channel.A].RequestEnabled;
                }

                // This timestamp is stamped on every ReadADCData created in RequestBuffer and is
                // the base for the next timeout measurement.
                re.LastReadBufferTime = now;

                // サンプリングデータを取得する
                // ADCデータを読む処理は時間がかかるので
                // スレッドで呼ばれたデータを処理を行う
                RequestBuffer(data, reqbuff);

                // 次の処理バッファを決定
                re.NextBuffer();
            }
            // True means a buffer was requested on this call. It does not mean any channel queue
            // received data.
            return true;
        }

        /// <summary>
        /// Reads one firmware buffer and enqueues the relevant sampler's data for every channel
        /// whose RequestEnabled flag is set. Channels A and C draw from Sampler1, and B and D from
        /// Sampler2.
        /// </summary>
        public void RequestBuffer(MeasurementData data, Scope.BufferType bufferType)
        {
            RequestTimeParameter re = data.RequestParams;
            // A sampler is read only if at least one of its two channels wants data. For example,
            // if only C is enabled, only Sampler1 is read.
            bool sampler1Request = re[Scope.Channel.A].RequestEnabled || re[Scope.Channel.C].RequestEnabled;
            bool sampler2Request = re[Scope.Channel.B].RequestEnabled || re[Scope.Channel.D].RequestEnabled;
            SamplingDataList readData;
            // When both samplers are needed they are read together in one call; otherwise only the
            // single needed sampler is read.
            if (sampler1Request == true && sampler2Request == true)
            {
                readData = Data.Firmware.ReadSamplingData(bufferType, data.UniqueSampleCount);
            }
            else if (sampler2Request == true)
            {
                readData = Data.Firmware.ReadSamplingData(bufferType, Scope.Sampler.Sampler2, data.UniqueSampleCount);
            }
            else if (sampler1Request == true)
            {
                readData = Data.Firmware.ReadSamplingData(bufferType, Scope.Sampler.Sampler1, data.UniqueSampleCount);
            }
            else
            {
                // これないだろうけど2012/06/06 追加
                Data.Firmware.ReleaseBuffer(bufferType);
                // With no channel requesting data, the buffer is released instead of read, so the
                // firmware does not keep holding it.
                return;
            }

            foreach (var ch in Scope.ChannelArray)
            {
                if (re[ch].RequestEnabled == true)
                {
                    // 以下で注意が必要.IsValidがfalseのサンプリングデータ(SamplingData)は
                    // 初期化時のデータなので、使ってはいけない.
                    Scope.Sampler sampler = data[ch].Sampler;
                    
                    // Entries that are not valid still hold initial contents and are skipped, so a
                    // sampler that was not read adds nothing to the queue.
                    if (readData[sampler].IsValid == true)
                    {
                        var adc = new ReadADCData(
                            re.LastReadBufferTime, // チャンネル毎でいいかも？
                            readData[sampler].Data,
                            (ReadADCData.DataType)readData[sampler].dataType);
                        // The type reported by the sampler decides routing. Per the existing
                        // comment, the flag is more reliable at sampler level than after
                        // conversion.
                        switch (adc.dataType)
                        {
                            // AD変換後ではADCDataFlagの情報は正しく判別できないことがあるため、
                            // Samplerレベルの情報を優先して使う
                            case ReadADCData.DataType.SAMPLERAW:
                                // SAMPLERAW data is enqueued only for the fixed pairings
                                // A/Buffer1/Sampler1, B/Buffer1/Sampler2, C/Buffer2/Sampler1 and
                                // D/Buffer2/Sampler2. Any other combination discards it.
                                if (ch == Scope.Channel.A &&
                                    bufferType == Scope.BufferType.Buffer1 &&
                                    sampler == Scope.Sampler.Sampler1)
                                {
                                    // S1-B1-ChX
                                    lock (data[ch].ReadDataQueueLock)
                                    {
                                        data[ch].ReadDataQueue.Enqueue(adc);
                                    }
                                }
                                else if (ch == Scope.Channel.B &&
                                         bufferType == Scope.BufferType.Buffer1 &&
                                         sampler == Scope.Sampler.Sampler2)
                                {

                                    // S2-B1-ChX
                                    lock (data[ch].ReadDataQueueLock)
                                    {
                                        data[ch].ReadDataQueue.Enqueue(adc);
                                    }
                                }
                                else if (ch == Scope.Channel.C &&
                                         bufferType == Scope.BufferType.Buffer2 &&
                                         sampler == Scope.Sampler.Sampler1)
                                {
                                    // S1-B2-ChX
                                    lock (data[ch].ReadDataQueueLock)
                                    {
                                        data[ch].ReadDataQueue.Enqueue(adc);
                                    }
                                }
                                else if (ch == Scope.Channel.D &&
                                         bufferType == Scope.BufferType.Buffer2 &&
                                         sampler == Scope.Sampler.Sampler2)
                                {
                                    // S2-B2-ChX
                                    lock (data[ch].ReadDataQueueLock)
                                    {
                                        data[ch].ReadDataQueue.Enqueue(adc);
                                    }
                                }
                                break;
                            // ADC data and any other type go to the channel's queue whatever the
                            // buffer/sampler combination.
                            case ReadADCData.DataType.ADC:
                            default:
                                lock (data[ch].ReadDataQueueLock)
                                {
                                    data[ch].ReadDataQueue.Enqueue(adc);
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drains the channel's queue into at most five work blocks. Each block joins
        /// NeedReadQueueCount consecutive reads into one sample array and carries the read time of
        /// the last read in the group.
        /// </summary>
        public WorkADCData[] GetWorkADCDatas(MeasurementData data, Scope.Channel channel)
        {
            List<WorkADCData> workADCDataList = new List<WorkADCData>(1);

            // The count is checked before the lock is taken, but this method only removes entries
            // and RequestBuffer only adds them, so a group that passed the check is still there
            // once the lock is held.
            while (data[channel].ReadDataQueue.Count >= data.NeedReadQueueCount)
            {
                lock (data[channel].ReadDataQueueLock)
                {
                    // The loop stops if the last read of the next group is newer than the
                    // channel's ExecuteTimestamp. That leaves reads taken after the current
                    // execution point for a later call.
                    if (data[channel].ReadDataQueue.ElementAt(data.NeedReadQueueCount - 1).ReadTime > data[channel].ExecuteTimestamp)
                    {
                        break;
                    }
                    if (data.NeedReadQueueCount > 1)
                    {
                        ReadADCData adcData = null;
                        // Example: NeedReadQueueCount 2 and UniqueSampleCount 4 give an 8-element
                        // array: the first read's 4 samples, then the second read's 4.
                        // ProcessBuffer later interleaves them.
                        var dataList = new List<int>(data.NeedReadQueueCount * data.UniqueSampleCount);
                        for (int i = 0; i < data.NeedReadQueueCount; i++)
                        {
                            adcData = data[channel].ReadDataQueue.Dequeue();
                            dataList.AddRange(adcData.ADCData);
                        }
                        // The data type is taken from the last read in the group, which assumes
                        // all reads in the group share it.
                        workADCDataList.Add(new WorkADCData(adcData.ReadTime, dataList.ToArray(), (WorkADCData.DataType)adcData.dataType));
                    }
                    else
                    {
                        ReadADCData adcData = data[channel].ReadDataQueue.Dequeue();
                        workADCDataList.Add(new WorkADCData(adcData.ReadTime, adcData.ADCData, (WorkADCData.DataType)adcData.dataType));
                    }

                    // The loop stops once five blocks are collected, which bounds the work done
                    // per call. Remaining groups stay queued.
                    if (workADCDataList.Count() > 4)
                    {
                        break;
                    }
                }
            }

            // Returns an empty array, never null, when no complete group is available.
            return workADCDataList.ToArray();
        }

        /// <summary>
        /// Converts one work block into display-length waveforms. It interleaves multi-read blocks,
        /// splits oversampled data into several decimated waveforms, or passes the data through
        /// unchanged.
        /// </summary>
        public WaveformSamplingData[] ProcessBuffer(
              MeasurementData data,
              DateTime MakeTime,
              double[] SamplingData,
              double[] TimeBaseCorrection)
        {
            
             List<WaveformSamplingData> processedData;

             double[] samplingData = SamplingData;
             double[] timeBaseCorr = TimeBaseCorrection;

            // 複数のバッファからの入力は、バッファの並びを入れ替えてから開始する
            if (data.NeedReadQueueCount > 1)
            {
                // magni is the ratio of captured samples to display samples. With 2 reads of 4
                // samples each and NumberOfSamples 8, it is 1.0.
                double magni = (double)samplingData.Length / (double)data.NumberOfSamples;          // 倍率を算出

                // 初めに補間処理を行う
                processedData = new List<WaveformSamplingData>(1);
                double[] tmpData = new double[data.NumberOfSamples];
                double[] timeBaseCorrData;
                // The timebase-correction array is reordered with the same index mapping as the
                // samples, so each sample keeps its correction value.
                if (timeBaseCorr != null)
                {
                    timeBaseCorrData = new double[data.NumberOfSamples];
                    for (int i = 0; i < data.NumberOfSamples; i++)
                    {
                        int idx = (int)WF_Math.Floor(magni * i);
                        // The index maps display position to concatenated buffer position. Example
                        // (2 reads of 4): idx 0→0, 1→4, 2→1, 3→5, 4→2. This alternates reads so
                        // their samples interleave in time order.
                        int rollOutIdx = (idx % data.NeedReadQueueCount) * data.UniqueSampleCount + (idx / data.NeedReadQueueCount);
                        // With correction data, the mapping is bounds-checked against
                        // NumberOfSamples. On overflow, filling stops and the rest of tmpData
                        // stays zero. The branch without correction data has no such check.
                        if (rollOutIdx >= data.NumberOfSamples)
                        {
                            // 表示データがここでとりくずれていたらデータのキャプチャミス
                            //  ここでは計算を打ち切ればいい。
                            break;
                        }
                        tmpData[i] = samplingData[rollOutIdx];
                        timeBaseCorrData[i] = timeBaseCorr[rollOutIdx];
                    }
                }
                else
                {
                    timeBaseCorrData = null;
                    for (int i = 0; i < data.NumberOfSamples; i++)
                    {
                        int idx = (int)WF_Math.Floor(magni * i);
                        int rollOutIdx = (idx % data.NeedReadQueueCount) * data.UniqueSampleCount + (idx / data.NeedReadQueueCount);
                        tmpData[i] = samplingData[rollOutIdx];
                    }
                }
                processedData.Add(new WaveformSamplingData(MakeTime, tmpData, timeBaseCorrData));
            }
            else if (data.UniqueSampleCount > data.NumberOfSamples)
            {
                // 平均化指定以外は実サンプリング数をダウンサンプリングする
                double magni = (double)data.UniqueSampleCount / (double)data.NumberOfSamples;   // 倍率を算出
                // loopCount is the integer part of the ratio, and each pass starts one sample
                // later. Example: 1000 captured and 250 shown gives magni 4 and four waveforms
                // taken from indices 0,4,8…, 1,5,9…, and so on. A ratio of 2.5 gives two
                // waveforms.
                int loopCount = (int)magni;       // 繰り返し回数を計算

                processedData = new List<WaveformSamplingData>(loopCount);
                for (int cnt = 0; cnt < loopCount; cnt++)
                {
                    double[] tmpData = new double[data.NumberOfSamples];
                    double[] timeBaseCorrData;
                    if (timeBaseCorr != null)
                    {
                        timeBaseCorrData = new double[data.NumberOfSamples];
                        for (int i = 0; i < data.NumberOfSamples; i++)
                        {
                            // Starting each pass at the offset cnt keeps every decimated waveform
                            // at the same length while covering the samples the other passes skip.
                            int idx = (int)WF_Math.Floor(magni * i) + cnt;
                            tmpData[i] = samplingData[idx];
                            timeBaseCorrData[i] = timeBaseCorr[idx];
                        }
                    }
                    else
                    {
                        timeBaseCorrData = null;
                        for (int i = 0; i < data.NumberOfSamples; i++)
                        {
                            int idx = (int)WF_Math.Floor(magni * i) + cnt;
                            tmpData[i] = samplingData[idx];
                        }
                    }
                    processedData.Add(new WaveformSamplingData(MakeTime, tmpData, timeBaseCorrData));
                }
            }
            else
            {
                // そのままのデータを返す
                processedData = new List<WaveformSamplingData>(1);
                // The input arrays are used as they are, not copied, so the result shares memory
                // with the caller's SamplingData and TimeBaseCorrection.
                processedData.Add(new WaveformSamplingData(MakeTime, samplingData, timeBaseCorr));
            }
            return processedData.ToArray();
        }

        /// <summary>
        /// Wraps each processed waveform in a FilteredWaveformData whose RawData and Filtered steps
        /// are both filled, so later filtering can start from the Filtered step.
        /// </summary>
        public FilteredWaveformData[] SelectRawDataFromProcessBuffer(
            MeasurementData data,
            WaveformSamplingData[] processedDatas,
            double[] rawData)
        {
            // A null input gives a null result, not an empty array.
            if (processedDatas == null)
            {
                return null;
            }

            FilteredWaveformData[] ret = new FilteredWaveformData[processedDatas.Length];
            for (int index = 0; index < processedDatas.Length; index++)
            {
                double[] rawDataMod;
                // The caller's rawData is used only when no resampling took place. Otherwise raw
                // and filtered point to the same processed array, so writing through one step
                // changes the other.
                if (data.UniqueSampleCount == data.NumberOfSamples)
                {
                    // 生データとデータの取得数が同じだったら生データを直接利用
                    rawDataMod = rawData;
                }
                else
                {
                    // Downするときは同じメモリ領域を使用する
                    rawDataMod = processedDatas[index].SamplingData;
                }


                // Filtered処理用のクラスにデータをストアする
                ret[index] = new FilteredWaveformData(processedDatas[index].MakeTime);
                // Both steps hold array references, not copies.
                ret[index][Scope.FilteredStep.RawData] = rawDataMod;
                ret[index][Scope.FilteredStep.Filtered] = processedDatas[index].SamplingData;                
                ret[index].TimeBaseCorrection = processedDatas[index].TimeBaseCorrection;
            }
            return ret;
        }

        /// <summary>
        /// Reports optical overload when more than 0.5% of the samples exceed the channel's
        /// OverloadThreshold. Electrical channels and advanced jitter measurement always return
        /// false.
        /// </summary>
        public bool IsAmplitudeOverload(MeasurementData data, Scope.Channel channel, double[] samplingData)
        {
            // 電気入力ではオーバーロード判定をしない
            if (Data[channel].IsElectrical == true)
            {
                return false;
            }

            // アドバンスドタイプジッタ実行中に左右を有効にしているとオーバーロードになる
            // アドバンスドタイプ測定は入力にクロックを設定してオーバーロードにならない環境下で計測しなければならない
            if (AdvancedJitterMeasuring() == true)
            {
                return false;
            }
            
            // 0.5％のサンプリングデータでOverload発生
            if (samplingData.Count(sample => sample > data[channel].OverloadThreshold) > samplingData.Length * 0.005)
            {
                // Example: with 4000 samples, 21 samples above the threshold trigger overload and
                // 20 do not, because the count must be strictly greater than 4000 × 0.005 = 20.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Detects ADC clipping by checking whether the smallest or largest raw count hits a
        /// saturated end of the channel's correction table. The buffer must be non-empty, because
        /// Min and Max throw on an empty sequence.
        /// </summary>
        public bool IsSampleDataClipped(MeasurementData data, Scope.Channel channel, int[] dataBuffer)
        {
            // アドバンスドタイプジッタ実行中に左右を有効にしているとオーバーロードになる
            // アドバンスドタイプ測定は入力にクロックを設定してオーバーロードにならない環境下で計測しなければならない
            if (AdvancedJitterMeasuring() == true)
            {
                return false;
            }

            // Raw counts are signed around zero. Adding CorrectionCountCenter turns them into
            // correction-table indices, so the table must cover every count that can occur.
            int minRaw = dataBuffer.Min() + Scope.CorrectionCountCenter;    // クリップ発生タイミングなので未補正の瞬時値を採用する
            int maxRaw = dataBuffer.Max() + Scope.CorrectionCountCenter;    // クリップ発生タイミングなので未補正の瞬時値を採用する
            double[] correctionFactor = data[channel].CorrectionFactors;

            // The minimum is treated as clipped when its table value equals the first entry. For a
            // table that saturates at the bottom, any count mapping to that flat start counts as
            // clipped, not only index 0.
            var tmp = correctionFactor[minRaw];
            var firstElement = correctionFactor.First();
            bool checkMin = (tmp == firstElement);

            tmp = correctionFactor[maxRaw];
            var lastElement = correctionFactor.Last();
            bool checkMax = (tmp == lastElement);

            // Either saturated end alone is enough to report clipping.
            return checkMin | checkMax;
        }

        /// <summary>
        /// Converts raw ADC counts to sample values in one of three ways: unchanged counts in ADC
        /// debug mode, correction-table values scaled for optical or electrical input, or
        /// reference-table values in reference mode.
        /// </summary>
        public double[] ConvertEthernetData(MeasurementData data, int[] dataBuffer, Scope.Channel ch, bool isReferenceMode)
        {
            double[] samplingData = new double[dataBuffer.Length];
            // Debug mode returns raw counts as doubles, without correction, gain or offset, which
            // allows the ADC output to be inspected directly.
            if (data.ADCDebugMode == true)
            {
                for(int i=0; i<dataBuffer.Length; i++)
                {
                    samplingData[i] = dataBuffer[i];
                }
            }
            else if (isReferenceMode == false)
            {
                double[] correctionFactors = data[ch].CorrectionFactors;
                
                double offset = data[ch].OffsetRaw;
                double attenuationGain = data[ch].ExternalAttenuationGain;
                double remainOffset = data[ch].RemainOffset * attenuationGain;
                // Optical values are scaled by 1000 / SystemConversionGain. A zero conversion gain
                // would make this factor infinite.
                double systemGain = 1000.0 / data[ch].SystemConversionGain;
                double powerRawOffset = data[ch].BiasUserOffsetRaw;

                for (int index = 0; index < dataBuffer.Length; index++)
                {
                    int correctionIdx = dataBuffer[index] + Scope.CorrectionCountCenter;
                    double calculatedData = correctionFactors[correctionIdx];
                    calculatedData *= attenuationGain;

                    if (data[ch].Optical == true)
                    {
                        // Optical path: (table value × attenuation gain + bias offset) ×
                        // systemGain − RemainOffset × gain. Example: table 0.5, gain 2, bias 0,
                        // systemGain 2, RemainOffset 0.1 gives (1.0 × 2) − 0.2 = 1.8.
                        calculatedData += powerRawOffset;
                        calculatedData = (calculatedData * systemGain) - remainOffset;
                    }
                    else
                    {
                        // Electrical path: table value × gain plus OffsetRaw. Example: 0.2 × 2 −
                        // 0.4 = 0, which the next step turns into 1.
                        calculatedData += offset;

                        // 後段での0除算を避けるため、0の場合は1にする
                        if (calculatedData == 0)
                        {
                             calculatedData = 1;
                        }
                    }

                    samplingData[index] = calculatedData;
                }
            }
            else
            {
                // Reference mode applies only the reference table, without gain or offset.
                double[] referenceFactors = data[ch].ReferenceFactors;
                for (int index = 0; index < dataBuffer.Length; index++)
                {
                    int correctionIdx = dataBuffer[index] + Scope.CorrectionCountCenter;
                    samplingData[index] = (double)referenceFactors[correctionIdx];
                }
            }
            return samplingData;
        }

        /// <summary>
        /// Keeps the precision-trigger phase-unlock flag with hysteresis on the reference signal's
        /// average. The flag is set when the average leaves ±300 and cleared only after a reset is
        /// requested and the average is back within ±300.
        /// </summary>
        public void UpdatePrecisionTriggerPhaseUnlock(MeasurementData data, double[] referenceData)
        {
            if (data.PrecisionTriggerEnabled == true)
            {
                // Average throws on an empty array, so referenceData must hold at least one value
                // while the precision trigger is enabled.
                var average = referenceData.Average();

                if (Data.PrecisionTrigger.PhaseUnlock == false)
                {
                    // Example: an average of 320 sets the flag. It stays set even if the average
                    // later returns to 0, until ResetPhaseUnlockRequired is true.
                    if (average > 300 || average < -300)
                    {
                        Data.PrecisionTrigger.PhaseUnlock = true;
                    }
                }
                // A call that has just set the flag cannot clear it in the same pass, because the
                // average is then outside ±300.
                if (Data.PrecisionTrigger.PhaseUnlock == true && Data.PrecisionTrigger.ResetPhaseUnlockRequired == true)
                {
                    if (-300 <= average && average <= 300)
                    {
                        Data.PrecisionTrigger.PhaseUnlock = false;
                        Data.PrecisionTrigger.ResetPhaseUnlockRequired = false;
                    }
                }
            }
            else if (Data.PrecisionTrigger.PhaseUnlock == true)
            {
                // When the precision trigger is disabled, a stale unlock flag is cleared, so it
                // does not carry over when the trigger is re-enabled.
                Data.PrecisionTrigger.PhaseUnlock = false;
            }
        }

        // チャンネル間のスキュー量を計算して、演算波形を作成する
        public double[] CompositeSamplingDataMath(MeasurementData data, double[] bufferChA, double[] bufferChB)
        {
            // diffSkew is B's sample offset relative to A, in samples. It is truncated to an
            // integer in the static overload.
            double diffSkew;
            // In fast coherent mode, the UI delay difference times samples per UI is used.
            // Otherwise the per-bit skew difference is scaled by UniqueSampleCount.
            if (data.FastCoherentEyeMode)
            {
                // ファーストコヒーレント測定のときは
                // UIで補正してしまったスキュー量を再度計算しダイレクトタイミングのときの
                // スキューに戻す
                // UIは正しい値なのでサンプル数に変換する
                diffSkew = (data[Scope.Channel.A].DelayUI - data[Scope.Channel.B].DelayUI) * data.SamplesPerUI;
            }
            else
            {
                // スキュー量から差分量を計算
                diffSkew = (data[Scope.Channel.A].SkewPerNumberOfBits - data[Scope.Channel.B].SkewPerNumberOfBits) * data.UniqueSampleCount;
            }
            return CompositeSamplingDataMath(bufferChA, bufferChB, diffSkew, data.ChannelMathCalculationType);
        }

        /// <summary>
        /// Builds the math waveform sample by sample from A[i] and B[i + skew], over the shorter of
        /// the two buffers.
        /// </summary>
        public static double[] CompositeSamplingDataMath(double[] bufferChA, double[] bufferChB, double diffSkew, Scope.ChannelMathCalculationType mathType)
        {
            // Using the shorter length means buffers of different sizes never cause an
            // out-of-range index.
            int srw = Math.Min(bufferChA.Length, bufferChB.Length);
            double[] mesh_buffer = new double[srw];
            for (int i = 0; i < srw; i++)
            {
                // The cast truncates toward zero: a skew of 2.7 becomes 2 and −2.7 becomes −2.
                // With +2, the last two outputs are zero; with −2, the first two are.
                int j = i + (int)diffSkew;
                // Positions whose partner sample falls outside the buffer stay zero rather than
                // wrapping around.
                if (j < 0 || j >= srw)
                {
                    mesh_buffer[i] = 0;                 // ←データは、接続しないのでMATH結果は０に
                }
                else
                {
                    var thIndex = i;
                    var thVolti = bufferChA[thIndex];       // 引かれる方
                    var thVoltj = bufferChB[j];         // 引く方

                    // A calculation type not listed leaves the position at its default zero.
                    switch (mathType)
                    {
                        case Scope.ChannelMathCalculationType.Ch1MinusCh2:         // CH1-CH2
                            mesh_buffer[i] = thVoltj - thVolti;
                            break;
                        case Scope.ChannelMathCalculationType.Ch1PlusCh2:          // CH1+CH2
                            mesh_buffer[i] = thVoltj + thVolti;
                            break;
                        case Scope.ChannelMathCalculationType.Ch2MinusCh1:         // CH2-CH1
                            mesh_buffer[i] = thVolti - thVoltj;
                            break;
                        case Scope.ChannelMathCalculationType.NotCh1:              // -CH1
                            mesh_buffer[i] = -thVoltj;
                            break;
                        case Scope.ChannelMathCalculationType.NotCh2:              // -CH2
                            mesh_buffer[i] = -thVolti;
                            break;
                        default:
                            break;
                    }
                }
            }

            return mesh_buffer;
        }
        //--------------------------------------------------------------------
        /// <summary>
        /// PatternLock終了後にシンボルパターンを作成し、必要に応じてOMAを更新する.
        /// </summary>
        public PatternResult ComputeSymbolPatternLockandOMA(
            MeasurementData data, Scope.Channel channel, Scope.ReferenceEqualizer equalized, bool isResetOMA)
        {
            // Outside fast coherent eye mode there is nothing to lock on, so null is returned and
            // no OMA or RIN data is touched.
            if (!data.FastCoherentEyeMode)
            {
                return null;
            }
            
            // 実行中の波形のEQ有効/無効による死後フィルタしたサンプルデータ.
            var filterdSampleData = data[channel].ExecutingSampleData[Scope.ToFilteredStep(equalized)];
            // Filtered and raw data are compared by reference further down to decide whether a
            // separate raw symbol pattern is needed.
            var rawSampleData = data[channel].ExecutingSampleData[Scope.FilteredStep.RawData];
            // 補間データによるPhase Factor.
            var filterdPhaseFactor = data[channel][Scope.ToFilteredStep(equalized)].PhaseFactorForWaveform;
            var rawPhaseFactor = data[channel][Scope.FilteredStep.RawData].PhaseFactorForWaveform;
            // In averaging mode, both phase factors are replaced by the averaging interpolation
            // factor, so filtered and raw data are timed the same way.
            if (data[channel].IsAveragingMode == true)
            {
                filterdPhaseFactor = rawPhaseFactor = data[channel].AveragingInterpolatePhaseFactor;
            }
            
            // Pattern Lock時のしきい値
            var threshold = data[channel][equalized].SamplingDataAverage;
            // 1DB
            var pixelDB    = data[channel][equalized].SamplingPixelData;
            // The pixel database is indexed [x, y]: dimension 0 is time across the screen and
            // dimension 1 is voltage rows, with row 0 at YTop.
            var pixelWidth = pixelDB.GetLength(0);
            var pixelHeight = pixelDB.GetLength(1);

            var offset     = data[channel].ScaleOffset;
            var top        = data[channel].YTop;
            var voltsRange = data[channel].YRange;
            // amplitude is volts per pixel row. Example: YRange 2.0 V over 200 rows gives 0.01 V
            // per row.
            var amplitude  = voltsRange / pixelHeight;

            // 1UIあたりのPixel数.
            var pixelPerUI = (int)((double)pixelWidth / data.BitOnScreen + 0.5);
            // Crossing Levelの換算Index.
            var scaleThresholdInteger = (int)((top - threshold) / amplitude);
            // The threshold row is (YTop − threshold) / amplitude, clamped to 0..pixelHeight.
            // Example: top 1.0 and threshold 0.2 at 0.01 V give row 80. A threshold above the top
            // gives a negative row, clamped to 0.
            if ( scaleThresholdInteger < 0 )
            {
                scaleThresholdInteger = 0;
            }
            else if ( scaleThresholdInteger > pixelHeight )
            {
                scaleThresholdInteger = pixelHeight;
            }
            
            // Crossing Levelの絶対値.
            var displayedCrossingLevel = scaleThresholdInteger;
            int manualCrossingIndex;
            // Finds the crossing column at the threshold row, using PAM4 handling when the signal
            // is PAM4. pixelPerUI is the screen width divided by bits on screen, rounded: 1000 / 3
            // gives 333.
            MeasurementFunctions.ComputeXlingPoint(
                pixelDB, pixelHeight, pixelWidth, pixelPerUI, displayedCrossingLevel, data[channel].SignalType.IsPAM4(), out manualCrossingIndex);

            // Pattern Lock時のしきい値をDBのIndexで表現
            // Level0:NRZの時の0またはPAM4のときのLevel0～1 レベルのみ
            // Level1:PAM4の時のLevel2
            // Level2:PAM4の時のLevel3
            double[] eyeCrossingLevelList;
            // PatternLock時の誤差UIサンプル数を差し引いだ値.
            // UIだけなので、波形Indexやバッファ配置Indexには直接使用できない
            int patternLockOffsetIndex;
            // NRZ: the eye center lies half a UI from the crossing, and the list holds one
            // decision level, at the threshold row's voltage.
            if ( data[channel].SignalType.IsNRZ() )
            {
                // Example: crossing 50 with 200 pixels per UI gives −50, which wraps to 150 so the
                // offset stays within one UI.
                patternLockOffsetIndex = manualCrossingIndex - pixelPerUI / 2;
                if ( patternLockOffsetIndex < 0 )
                {
                    patternLockOffsetIndex += pixelPerUI;
                }

                eyeCrossingLevelList = new[] {top - scaleThresholdInteger * amplitude};
            }
            else
            {
                // PAM4 Decision Levelはめんどくさい計算幾が. リニアリティ補正の影響もあるため、
                // ある程度距離を置いてスキャンを行う.
                int[] pamLevels;
                // PAM4: four level rows are located around the crossing with a half-UI span and a
                // 10% UI window.
                MeasurementFunctions.CalcPAMLevel(pixelDB, manualCrossingIndex, scaleThresholdInteger, (int)(pixelPerUI * 0.5), (int)(pixelPerUI * 0.1), out pamLevels, false);
                // JitterWizard4.45.0で追加されたプロトコル用にExtinctionRatioライン => CrossingLine間に
                // eye openingがない場合でもエラーにしないモードを用意したのでそれに応対する.
                if ( Data.SearchOuterExRAndCrossingLoopMode && pamLevels[0] == 0 && pamLevels[1] == 0 && pamLevels[2] == 0 && pamLevels[3] == 0 )
                {
                    // 若干シフトさせながら成功に近づける
                    int increment = (int)((double)pixelPerUI*0.025);
                    // Up to 40 retries shift the crossing by 2.5% of a UI each time, with a
                    // narrower 5% window, until any level is non-zero. The crossing wraps once it
                    // exceeds one UI.
                    for (int tryCount = 0; tryCount < 40; ++tryCount)
                    {
                        MeasurementFunctions.CalcPAMLevel(pixelDB, manualCrossingIndex, scaleThresholdInteger, (int)(pixelPerUI * 0.5), (int)(pixelPerUI * 0.05), out pamLevels, false);
                        if (pamLevels[0] != 0 || pamLevels[1] != 0 || pamLevels[2] != 0 || pamLevels[3] != 0)
                        {
                            break;
                        }
                        // For pixelPerUI below 40, the increment truncates to 0, so the retries
                        // repeat the same position.
                        manualCrossingIndex += increment;
                        if ( manualCrossingIndex > pixelPerUI )
                        {
                            manualCrossingIndex -= pixelPerUI;
                        }
                    }
                }
                int maxEyeLevel;
                int eyeOpeningLength;
                int eyeCenterLevel;
                // This gives the column with the widest opening of the middle eye (between
                // pamLevels[1] and [2]). The three eye centers below are searched 5% of a UI
                // before that column.
                MeasurementFunctions.ComputePAM4MaximumEyeOpening
                    (pixelDB, manualCrossingIndex, pamLevels[1], 
                    pamLevels[2] - pamLevels[1], pixelPerUI, MeasurementFunctions.EyeOpeningType.EyeHeight, Scope.EyeOpeningDefinitionType.Err_1E_01, out maxEyeLevel);
                // 偶然も指定した値をうまくつかまなないと誤差率もあいまいにおかしな形になるので.
                int Level11, Level12, Level13;
                // Eye centers are found for the upper, middle and lower eyes in turn, so the
                // decision-level list is ordered from the highest voltage to the lowest.
                Level11 = MeasurementFunctions.ComputeEyeCenterIndex(
                    pixelDB, maxEyeLevel - (int)(pixelPerUI * 0.05), pamLevels[2], pamLevels[3] - pamLevels[2], (int)(pixelPerUI * 0.10),
                    MeasurementFunctions.EyeOpeningType.EyeHeight, Scope.EyeOpeningDefinitionType.Err_1E_01, out eyeOpeningLength, out eyeCenterLevel);
                Level12 = MeasurementFunctions.ComputeEyeCenterIndex(
                    pixelDB, maxEyeLevel - (int)(pixelPerUI * 0.05), pamLevels[1], pamLevels[2] - pamLevels[1], (int)(pixelPerUI * 0.10),
                    MeasurementFunctions.EyeOpeningType.EyeHeight, Scope.EyeOpeningDefinitionType.Err_1E_01, out eyeOpeningLength, out eyeCenterLevel);
                Level13 = MeasurementFunctions.ComputeEyeCenterIndex(
                    pixelDB, maxEyeLevel - (int)(pixelPerUI * 0.05), pamLevels[0], pamLevels[1] - pamLevels[0], (int)(pixelPerUI * 0.10),
                    MeasurementFunctions.EyeOpeningType.EyeHeight, Scope.EyeOpeningDefinitionType.Err_1E_01, out eyeOpeningLength, out eyeCenterLevel);

                // Pattern Lock時のしきい値をDBのIndexで表現
                // Level0:NRZの時の0またはPAM4のときのLevel0～1 レベルのみ
                // Level1:PAM4の時のLevel2
                // Level2:PAM4の時のLevel3
                eyeCrossingLevelList = new[] { top - Level11 * amplitude, top - Level12 * amplitude, top - Level13 * amplitude };

                // The timing offset is the eye-width center on the middle eye's row, which keeps
                // PAM4 timing tied to the center eye.
                patternLockOffsetIndex =
                    MeasurementFunctions.ComputeEyeCenterIndex(
                    pixelDB, manualCrossingIndex, Level12, 2, pixelPerUI,
                    MeasurementFunctions.EyeOpeningType.EyeWidth, Scope.EyeOpeningDefinitionType.Err_1E_01, out eyeOpeningLength, out eyeCenterLevel);
            }
            
            // シンボルパターンをEyeCenterタイミングベースで作るため、データポイントを移動
            // タイムベースに整合させるため、UI 位置に位置付け直す
            var eyeCenterPoint = (double)(patternLockOffsetIndex / (double)((double)Scope.SamplingDataSize.Width / (double)data.BitOnScreen));
            // eyeCenterPoint is the offset in UI, using SamplingDataSize.Width rather than the
            // pixel DB width, shifted by the channel's DelayUI.
            eyeCenterPoint -= data[channel].DelayUI;
            // These two empty loops bring the value into 0..1 by whole UIs. Example: offset 150 at
            // 500 px/UI is 0.3; minus a DelayUI of 1.5 gives −1.2, then −0.2, then 0.8. A value of
            // exactly 1.0 stays 1.0.
            for ( ; eyeCenterPoint > 1.0 ; --eyeCenterPoint)
            {
                // 1UIで割った余りを算出
            }
            for ( ; eyeCenterPoint < 0.0 ; ++eyeCenterPoint)
            {
                // 1UIで割った余りを算出
            }

            // PAM4の場合はこで、OMAの計算は済む
            PatternResult patternResult = null;
            // Only PAM4 builds a symbol pattern and OMA here. For NRZ, patternResult stays null
            // and any pattern is built only for RIN below.
            if ( data[channel].SignalType.IsPAM4() )
            {
                patternResult = SamplingDataFunctions.CalculateSymbolPattern(eyeCenterPoint, eyeCrossingLevelList, filterdSampleData, filterdPhaseFactor);
                // samplesPerUI is replaced by the averaging interpolation factor in averaging
                // mode, matching the phase factor used for the pattern.
                var samplesPerUI = data.SamplesPerUI;
                if(data[channel].IsAveragingMode)
                {
                    samplesPerUI = (int)data[channel].AveragingInterpolatePhaseFactor.SamplePerUI;
                }
                // OMAの計算のために足りない情報を作る.
                var downTargetLength = SamplingDataFunctions.GetPAM4SymbolPatternTargetLength(data.TestPattern, Scope.PAM4Level.Zero);
                // Target pattern lengths come from the test pattern for the lowest and highest
                // PAM4 levels, and the previous OMA objects supply their maximum pattern lengths.
                var upTargetLength = SamplingDataFunctions.GetPAM4SymbolPatternTargetLength(data.TestPattern, Scope.PAM4Level.Three);
                var oldDownValues = data[channel][equalized][Scope.PAM4Level.Zero].OuterOMA;
                var oldUpValues = data[channel][equalized][Scope.PAM4Level.Three].OuterOMA;
                var lockPoints = TotalOuterOMAResultData.CalcOuterOMAandExtinctionRatio
                    (filterdSampleData, patternResult, null, null,
                    downTargetLength, upTargetLength, oldDownValues.MaxPatternLength, oldUpValues.MaxPatternLength, samplesPerUI);
                // P0 accumulates into level Zero's outer OMA and P3 into level Three's. isResetOMA
                // decides whether earlier results are discarded first.
                oldDownValues.Add(lockPoints.P0, isResetOMA);
                oldUpValues.Add(lockPoints.P3, isResetOMA);
                // Transition Timeも同時に.
                var transitionTimes = SamplingDataFunctions.CalculateTransitonTime(filterdSampleData, patternResult, samplesPerUI);
                // Transition times are taken from the same filtered data and symbol pattern, so
                // they line up with the OMA results.
                data[channel][equalized].TransitionTime.Update(transitionTimes);

                // The log dumps the decision levels, the OMA lock points and the full symbol
                // sequence, one symbol appended after another.
                if ( ScopePixelDBLogger.Instance.SamplingTaskLogEnabled )
                {
                    ScopePixelDBLogger.Instance.DumpSamplingTaskLog(string.Format(
                            "Ch {0} EQ {1,-3}:Level0 {2:F2}, Level1 {3:F2}, Level2 {4:F2}, P3MaxLength {5}, P0MaxLength {6}, P3 {7:F2}, P0 {8:F2}, P3Count {9}, P0Count {10}",
                            channel, equalized,
                            eyeCrossingLevelList[0], eyeCrossingLevelList[1], eyeCrossingLevelList[2],
                            lockPoints.P3.TargetLength, lockPoints.P0.TargetLength, lockPoints.P3.Value, lockPoints.P0.Value,
                            lockPoints.P3.Count, lockPoints.P0.Count));
                    var transition = new System.Text.StringBuilder(patternResult.SymbolPattern.Length);
                    foreach ( var symbol in patternResult.SymbolPattern )
                    {
                        transition.Append(symbol);
                    }
                    ScopePixelDBLogger.Instance.DumpSamplingTaskLog(string.Format(
                            "Ch {0} EQ {1,-3}:", channel, equalized) + 
                            transition.ToString());
                }
            }

            // rawdataがないんなら RINの計算はしない.
            var rinPatternResult = patternResult;
            // A separate raw-data pattern is needed when no pattern exists (NRZ) or when the
            // filtered data is a different array from the raw data. Otherwise the PAM4 pattern is
            // reused.
            if (rinPatternResult == null || filterdSampleData != rawSampleData)
            {
                if (rawSampleData != null)
                {
                    // rawdataがあり、かつEQ ON動作あたは NRZ波形のときのみ
                    rinPatternResult = SamplingDataFunctions.CalculateSymbolPattern(eyeCenterPoint, eyeCrossingLevelList, rawSampleData, rawPhaseFactor);
                }
            }

            // SymbolPatternがrawdataをもとにつくられるから.
            if (rawSampleData == null)
            {
                // Without raw data, RIN is skipped and the PAM4 pattern is returned, or null for
                // NRZ.
                return patternResult;
            }

            // RINサンプル用のデータ計算
            double[] rinMarkDataArray;
            double[] rinSpaceDataArray;
            // NRZ RIN samples use 6-symbol mark and space runs. The prescaler and start values are
            // 7 for PRBS7 and 6 for other patterns.
            if (data[channel].SignalType.IsNRZ())
            {
                int prescalerValue, startValue;
                if (data.TestPattern == Scope.TestPattern.PRBS7)
                {
                    prescalerValue = startValue = 7;
                }
                else
                {
                    prescalerValue = startValue = 6;
                }
                // rinPatternResult is not null here, because with raw data present the block above
                // either computed it or kept a non-null PAM4 pattern.
                SamplingDataFunctions.CalcRINSampleData(
                    rawSampleData, Scope.SignalType.NRZ, prescalerValue, startValue,
                    6, 6, // Markとspaceの周期長さ.
                    rinPatternResult.CapturedIndex, rinPatternResult.SymbolPattern, out rinMarkDataArray, out rinSpaceDataArray);
            }
            else
            {
                // PAM4では SymbolPatternの構成長.
                SamplingDataFunctions.CalcRINSampleData(
                    rawSampleData, Scope.SignalType.PAM4, int.MaxValue, int.MaxValue,
                    4, 3,
                    rinPatternResult.CapturedIndex, rinPatternResult.SymbolPattern, out rinMarkDataArray, out rinSpaceDataArray);
            }

            // RINデータへの蓄積.
            if ( isResetOMA )
            {
                // The reset clears accumulated RIN data before adding the new samples, matching
                // how isResetOMA is applied to OMA above.
                data[channel][equalized].RINOMAClear();
            }

            // ここのMarkDataとSpaceDataのAccに関しては、PAM4では一つの RINOMAInformationModelにまとめたほうが都合よく見えるが、
            // 告知事項が違いすぎるので統合しない.
            var rinCrossingLevel = top - voltsRange; // 表示範囲の下限値.
            // rinCrossingLevel is the bottom of the display range minus the scale offset, and
            // histogram rows are measured from it.
            rinCrossingLevel -= offset;
            var rinDataMark = data[channel][equalized][Scope.PAM4Level.Zero].RINData;
            for ( var i = 0 ; i < rinMarkDataArray.Length ; ++i )
            {
                // Rows count down from the top. Example: bottom −1.0, amplitude 0.01, 200 rows and
                // a sample of 0.5 give 200 − 150 = 50. Values off screen are clamped to the first
                // or last row, so every sample is counted.
                var resultIndex = pixelHeight - (int)((rinMarkDataArray[i] - rinCrossingLevel) / amplitude + 0.5);
                if (resultIndex >= pixelHeight)
                {
                    resultIndex = pixelHeight - 1;
                }
                else if (resultIndex < 0)
                {
                    resultIndex = 0;
                }

                // Mark samples accumulate in level Zero's RIN histogram.
                rinDataMark[resultIndex]++;
            }

            // Space samples accumulate in level Three's RIN histogram, using the same row mapping
            // and clamping.
            var rinDataSpace = data[channel][equalized][Scope.PAM4Level.Three].RINData;
            for ( var i = 0 ; i < rinSpaceDataArray.Length ; ++i )
            {
                var resultIndex = pixelHeight - (int)((rinSpaceDataArray[i] - rinCrossingLevel) / amplitude + 0.5);
                if (resultIndex >= pixelHeight)
                {
                    resultIndex = pixelHeight - 1;
                }
                else if (resultIndex < 0)
                {
                    resultIndex = 0;
                }

                rinDataSpace[resultIndex]++;
            }

            // For NRZ this returns null even after RIN was accumulated, because only the PAM4 path
            // sets patternResult.
            return patternResult;
        }

        /// <summary>
        /// Removes expired accumulation from the pixel databases. Without persistence, the
        /// databases are wiped. In Persistency accumulation mode, the oldest waveforms are removed
        /// until the queue is within its age and size limits.
        /// </summary>
        public void ClearOldSampleDataFromPixelDB(MeasurementData data, Scope.Channel channel)
        {
            // Without persistence, each waveform replaces the previous one, so the pixel databases
            // are cleared completely.
            if (!data[channel].Persist)
            {
                // Equalized波形は Persistence任意
                foreach ( var equalized in Scope.ReferenceEqualizerArray )
                {
                    // The break stops at the equalizer-On entry when no equalizer measurement is
                    // active, which also skips any entries after it in ReferenceEqualizerArray.
                    if ( (equalized == Scope.ReferenceEqualizer.On) && (!data[channel].IsMeasurementAnyEqualizer) ) 
                    {
                        break;
                    }
                    SamplingDataFunctions.PixelDBClear(data[channel][equalized].SamplingPixelData);
                }
            }
            else if(data[channel].AccumulationType == Scope.AccumulationType.Persistency)
            {
                // counter records how many waveforms are removed, so that the sample and waveform
                // totals can be reduced by that amount afterwards.
                var counter = 0;
                while (data[channel].PersistencyTimestampQueue.Count > 0)
                {
                    // Below the size limit, removal stops at the first entry younger than
                    // SamplingLimitTime seconds. At or above the limit, the oldest entry is
                    // removed whatever its age.
                    if ( data[channel].PersistencyTimestampQueue.Count < data.MaxCountPersistenctQueue )
                    {
                        // Queueが最大残像累積数以下のうちは、
                        // タイマーで残像クリア
                        if( (data[channel].ExecuteTimestamp-
                             data[channel].PersistencyTimestampQueue.Peek()).TotalSeconds < Data[channel].SamplingLimitTime )
                        {
                            break;
                        }
                    }
                    // Example: with a limit of 10 and 12 entries, three are dropped regardless of
                    // age, leaving 9, and age rules apply from there. A forced drop of a
                    // still-young entry sets IsPersistencyStopTimerElapsed.
                    if ( data[channel].PersistencyTimestampQueue.Count >= data.MaxCountPersistenctQueue )
                    {
                        if ( (data[channel].ExecuteTimestamp-
                              data[channel].PersistencyTimestampQueue.Peek()).TotalSeconds < Data[channel].SamplingLimitTime )
                        {
                            data[channel].IsPersistencyStopTimerElapsed = true;
                        }
                    }

                    // Each timestamp removed is matched by one point set removed from each active
                    // pixel database, which keeps the timestamp queue and the point queues
                    // aligned.
                    data[channel].PersistencyTimestampQueue.Dequeue();

                    foreach ( var equalized in Scope.ReferenceEqualizerArray )
                    {
                        // Equalized波形は Persistence任意
                        if ( (equalized == Scope.ReferenceEqualizer.On) && (!data[channel].IsMeasurementAnyEqualizer) )
                        {
                            break;
                        }

                        // An empty point queue is skipped, so an equalizer database with no
                        // recorded points is left as it is.
                        if (data[channel][equalized].PersistencyPointQueue.Count > 0)
                        {
                            // 消す可能性のある部分を削除
                            var points = data[channel][equalized].PersistencyPointQueue.Dequeue();
                            SamplingDataFunctions.RemovePointsToPixelDB(data[channel][equalized].SamplingPixelData, points, data.WaveformPerUI);
                        }
                    }
                    counter++;
                }
                // The totals drop by NumberOfSamples and by one waveform per removed entry, on the
                // assumption that each persisted waveform held NumberOfSamples samples.
                data[channel].TotalActualSampleCount -= data.NumberOfSamples * counter;
                data[channel].TotalActualWaveformCount -= counter;
            }
        }
    }
    //--------------------------------------------------------------------
}
