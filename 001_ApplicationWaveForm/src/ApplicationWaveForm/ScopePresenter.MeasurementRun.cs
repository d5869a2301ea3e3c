/*
 * Runs the scope's measurement cycle: UI-facing calls post run, hold, clear and reuse requests per
 * channel, and a background receiver loop turns those requests and incoming reads into sampling,
 * filtering, averaging and draw work. DoWorkRequestReceiver is the hub. Each pass applies pending
 * state requests on their own task, and it starts per-channel DoWorkExecuteSampling tasks only
 * when neither that task nor earlier sampling tasks are still running. Raw reads pass through each
 * channel's WaitExecuteSamplingDataQueue and CreateFilteredWaveformData, then end in the averaging
 * buffers or the history queue before pattern processing. Shared state lives in Model and in one
 * MeasurementData per receiver run, and the shown paths take the queue locks in one fixed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Numerics;
using ApplicationWaveForm.Shared;
namespace ApplicationWaveForm
{
    partial class ScopePresenter
    {
        /// <summary>
        /// Applies a new tracking setting and, when tracking is on and the source channel resolves,
        /// reads the tracked pattern length from the module. The old values are kept so that a
        /// length too large to track can roll the setting back through a recursive call with
        /// restoring set. Trace: the first call overflows, so it recurses with the old flag and
        /// source. If that also overflows, the next call passes enabled false because restoring is
        /// true, takes the else branch, and the recursion stops.
        /// </summary>
        public void PatternLengthTrackingChanged(bool newEnabled, Scope.TrackingSource newSource, bool restoring = false)
        {
            var oldSource = Model.Data.PatternLengthTrackingSource;
            var oldEnabled = Model.Data.PatternLengthTrackingEnabled;
            Model.Data.PatternLengthTrackingEnabled = newEnabled;
            Model.Data.PatternLengthTrackingSource = newSource;
            // The manual PatternLength parameter is editable only while tracking is off and the
            // scope is not in pattern lock sampling with a fast pattern lock test pattern.
            Model.Data.GetParameter(ScopeParameterID.PatternLength).Enabled =
                !Model.Data.PatternLengthTrackingEnabled &&
                !(Model.Data.SamplingMode.IsPatternLockMode() && Model.Data.TestPattern.IsFastPatternLockMode());
            // Event 10014 gets 0 only when both data clock and pattern length tracking are off,
            // and -1 when either is on.
            if (Model.Data.DataClockTrackingEnabled == false && Model.Data.PatternLengthTrackingEnabled == false)
            {
                AppMngWrapper.AmIfSendEvent(10014, new IntPtr(0));
            }
            else
            {
                AppMngWrapper.AmIfSendEvent(10014, new IntPtr(-1));
            }
            // The handle is reset first, so a disabled or unresolved source leaves IntPtr.Zero,
            // which the next check treats as no channel.
            Model.Data.PatternLengthTrackingChannel = IntPtr.Zero;
            if (Model.Data.PatternLengthTrackingEnabled == true)
            {
                Model.Data.PatternLengthTrackingChannel = Model.Data.GetTrackingSource(Model.Data.PatternLengthTrackingSource);
                if (Model.Data.PatternLengthTrackingChannel != IntPtr.Zero)
                {
                    long tmpValue = 0;
                    uint tmpSize = sizeof(long);
                    uint trackedId;
                    // The four PPG sources are read with id 109 and every other source with 206.
                    // The value is read as an 8-byte long, and only a zero return code counts as
                    // success; on any other code the pattern length is left unchanged.
                    if ((Model.Data.PatternLengthTrackingSource == Scope.TrackingSource.PPG1)
                        || (Model.Data.PatternLengthTrackingSource == Scope.TrackingSource.PPG2)
                        || (Model.Data.PatternLengthTrackingSource == Scope.TrackingSource.PPG3)
                        || (Model.Data.PatternLengthTrackingSource == Scope.TrackingSource.PPG4))
                    {
                        trackedId = 109u;
                    }
                    else
                    {
                        trackedId = 206u;
                    }
                    if (AppMngWrapper.AmIfGetModuleParameterValue(Model.Data.PatternLengthTrackingChannel, trackedId, 0u, ref tmpValue, ref tmpSize) == 0u)
                    {
                        // Values above 32767 trigger the rollback, while 32767 itself is stored.
                        if (tmpValue > Int16.MaxValue)
                        {
                            // Patternlengthが大きすぎてトラックできない
                            PatternLengthTrackingChanged(oldEnabled && !restoring, restoring ? newSource : oldSource, true);
                        }
                        else
                        {
                            Model.Data.PatternLength = (int)tmpValue;
                            if (TimeDialog.Visible == true)
                            {
                                TimeDialog.GetValues();
                            }
                            ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
                        }
                    }
                }
            }
            else
            {
                if (TimeDialog.Visible == true)
                {
                    TimeDialog.GetValues();
                }
            }
        }
        /// <summary>
        /// Runs the firmware self test on the UI thread, invoking itself there synchronously when
        /// called from another thread. Measurement is stopped and cleared, firmware functions are
        /// switched off, and events are pumped until FunctionSet reads 0. Afterwards the saved
        /// function bits are restored and awaited the same way. Only the channels that
        /// StopAndClearMeasurement reported are restarted, and only if measurement was running
        /// before the test.
        /// </summary>
        public void ApplicationTest()
        {
            if (ScopeMainView.InvokeRequired)
            {
                ScopeMainView.Invoke(new Action(ApplicationTest));
                return;
            }
            bool running = Model.Running;
            var stopChannels = StopAndClearMeasurement();
            var fwfe = Model.Data.Firmware.FunctionEnable;
            Model.Data.Firmware.FunctionEnable = ScopeBoardInterface.FunctionBits.None;
            while (Model.Data.Firmware.FunctionSet != 0)
            {
                // These loops have no time limit. They return only once the firmware reports the
                // requested function set.
                UICommon.DoEvent(ScopeData.DoEventsLogFilePath);
            }
            ushort devFlag = 0;
            bool f = Model.Data.Firmware.SelfTest(out devFlag);
            StopMeasurement();
            Model.Data.SelfTestResult = (f) ? "Self Test Passed!" : "Self Test Failed!";
            // 60 GHz scopes use one self-test log format and all other scopes the _A21 variant.
            // Both receive the pass flag and the device flag.
            if (ScopeOptionManager.Instance.Is60GHzScope)
            {
                ScopeLogInterface.GetInstance().OutputSelfTestLog(Model, f, devFlag);
            }
            else
            {
                ScopeLogInterface.GetInstance().OutputSelfTestLog_A21(Model, f, devFlag);
            }
            Model.Data.Firmware.FunctionEnable = fwfe;
            while (Model.Data.Firmware.FunctionSet != fwfe)
            {
                UICommon.DoEvent(ScopeData.DoEventsLogFilePath);
            }
            if (running)
            {
                ScopeMainView.ClearDisplay(Scope.Channels.AllChannels);
                StartMeasurement(stopChannels);
            }
        }
        /// <summary>
        /// Starts either pattern search or plain measurement, depending on PatternSearchEnable.
        /// While StartPatternSearch runs, isFirstWaiting makes any overlapping start or stop call
        /// return at once. The finally block clears the flag even if the search throws, so later
        /// calls are not locked out.
        /// </summary>
        public void StartMeasurementSelect()
        {
            if (Model.Data.PatternSearchEnable == true)
            {
                if (isFirstWaiting == true)
                {
                    return;
                }
                try
                {
                    isFirstWaiting = true;
                    StartPatternSearch();
                }
                finally
                {
                    isFirstWaiting = false;
                }
            }
            else
            {
                StartMeasurement();
            }
        }
        public void StartMeasurement(Scope.Channels targetChannels = Scope.Channels.AllChannels)
        {
            UpdateMeasurementStateRequest(targetChannels, Scope.MeasurementStateRequest.RunRequest | Scope.MeasurementStateRequest.ClearRequest | Scope.MeasurementStateRequest.ParamChangedRequest);
        }
        /// <summary>
        /// Shares the isFirstWaiting flag with StartMeasurementSelect, so a stop that arrives while
        /// a pattern search start or stop is in progress is ignored, not queued.
        /// </summary>
        public void StopMeasurementSelect()
        {
            if (Model.Data.PatternSearchEnable == true)
            {
                if (isFirstWaiting == true)
                {
                    return;
                }
                try
                {
                    isFirstWaiting = true;
                    StopPatternSearch();
                }
                finally
                {
                    isFirstWaiting = false;
                }
            }
            else
            {
                StopMeasurement();
            }
        }
        /// <summary>
        /// Returns the channels reported by UpdateMeasurementStateRequest, masked to the target
        /// set, so a caller such as ApplicationTest can restart exactly those.
        /// </summary>
        public Scope.Channels StopMeasurement(Scope.Channels targetChannels = Scope.Channels.AllChannels)
        {
            return UpdateMeasurementStateRequest(targetChannels, Scope.MeasurementStateRequest.HoldRequest) & targetChannels;
        }
        public Scope.Channels StopAndClearMeasurement(Scope.Channels targetChannels = Scope.Channels.AllChannels)
        {
            return UpdateMeasurementStateRequest(targetChannels, Scope.MeasurementStateRequest.HoldRequest | Scope.MeasurementStateRequest.ClearRequest) & targetChannels;
        }
        public void ReuseSamplingRequest(Scope.ChannelType type, Scope.MeasurementStateRequest additionalRequest = Scope.MeasurementStateRequest.None)
        {
            ReuseSamplingRequest(Model.GetChannels(type), additionalRequest);
        }
        /// <summary>
        /// Posts clear and reuse requests plus any extra bits, then blocks until no target channel
        /// is still reuse-processing.
        /// </summary>
        public void ReuseSamplingRequest(Scope.Channels targetChannels, Scope.MeasurementStateRequest additionalRequest = Scope.MeasurementStateRequest.None)
        {
            UpdateMeasurementStateRequest(targetChannels, Scope.MeasurementStateRequest.ClearRequest | Scope.MeasurementStateRequest.ReuseSamplingRequest | additionalRequest);
            WaitReuseCompliteRequest(targetChannels);
        }
        public void StopReuseSampling(Scope.Channels targetChannels)
        {
            UpdateMeasurementStateRequest(targetChannels, Scope.MeasurementStateRequest.StopReuseSamplingRequest);
            WaitReuseCompliteRequest(targetChannels);
        }
        /// <summary>
        /// Polls every 1 ms until no target channel reports IsReuseSamplingProcessing, and each
        /// scan stops at the first busy channel. With an empty channel set it returns after one
        /// sleep.
        /// </summary>
        public void WaitReuseCompliteRequest(Scope.Channels targetChannels)
        {
            bool isNotDone = false;
            do
            {
                Thread.Sleep(1);
                isNotDone = false;
                foreach (var channel in targetChannels.ToChannelList())
                {
                    isNotDone |= Model[channel].IsReuseSamplingProcessing;
                    if (isNotDone == true)
                    {
                        break;
                    }
                }
            } while (isNotDone);
        }
        /// <summary>
        /// Refreshes the view after a run state change, posted with BeginInvoke when called off the
        /// UI thread. The loop compares array references, not contents. It allows at most five 1 ms
        /// sleeps for RunningState to be replaced by a different array, then updates the view
        /// either way.
        /// </summary>
        public void UpdateViewMeasurementStateChanged(Scope.RunningStateFlags[] oldRunningState)
        {
            if (ScopeMainView.InvokeRequired)
            {
                ScopeMainView.BeginInvoke(new Action<Scope.RunningStateFlags[]>(UpdateViewMeasurementStateChanged), oldRunningState);
                return;
            }
            for (int i = 0; i < 5; i++)
            {
                if (Model.Data.RunningState != oldRunningState)
                {
                    break;
                }
                Thread.Sleep(1);
            }
            ScopeMainView.UpdateView();
            // Jitterタブ表示中の場合
            if (ScopeMainView.CurrentSettingDialog == MeasureSetupJitterDialog)
            {
                MeasureSetupJitterDialog.UpdateView();
            }
        }
        /// <summary>
        /// Background loop that runs until RequestReceiverToken is cancelled, publishing one
        /// MeasurementData per run through SharedData.Measure. Each pass waits for a running
        /// state-request task and for all sampling tasks before doing anything else, so state
        /// changes and sampling never overlap. The task list is cleared only once every task in it
        /// has finished.
        /// </summary>
        public void DoWorkRequestReceiver()
        {
            MeasurementData data = new MeasurementData(Model);
            SharedData.Measure = data;
            var fw = Model.Data.Firmware;
            List<Task> SamplingTasks = new List<Task>(Scope.ChannelArray.Length);
            Task measurementStateRequest = null;
            while (RequestReceiverToken.IsCancellationRequested == false)
            {
                // When the buffer is not ready, the loop sleeps 1 ms but still goes on, so queued
                // data and pending requests are handled without a new buffer.
                if (Model.CheckReadyStateAndRequestBuffer(data) == false)
                {
                    Thread.Sleep(1);
                }
                if (measurementStateRequest != null && measurementStateRequest.IsTaskRunning())
                {
                    continue;
                }
                if (SamplingTasks.Any(task => task.IsTaskRunning()))
                {
                    continue;
                }
                if (Model.Running)
                {
                    CheckTimeoutSampling(data);
                }
                SamplingTasks.Clear();
                // A pending state request starts as a task. While that task is still running, no
                // sampling is started in this pass.
                measurementStateRequest = MeasurementStateRequest(data);
                if (measurementStateRequest != null && measurementStateRequest.IsTaskRunning())
                {
                    continue;
                }
                ExecuteSampling(data, SamplingTasks);
                // Drawing is scheduled only when no draw is in progress. Under RunDrawTaskLock,
                // each sampling channel with no pending request has its draw time updated from its
                // previous execute timestamp, and all channels due now are drawn in one task.
                if (this.Drawing == false)
                {
                    lock (Model.Data.RunDrawTaskLock)
                    {
                        foreach (var item in Scope.ChannelArray)
                        {
                            if ((Model[item].CompareMeasurementStateRequest == Scope.MeasurementStateRequest.None)
                                && (Model.Data.RunningState[(int)item].HasFlag(Scope.RunningStateFlags.SamplingRunning)))
                            {
                                Model.UpdateDrawRequestedTime(data, item, data[item].BackExecuteTimestamp);
                            }
                        }
                        var channels = Model.GetDrawRequestedChannels(DateTime.Now);
                        if (channels != Scope.Channels.None)
                        {
                            RunDrawTask(channels);
                        }
                    }
                }
            }
            // After cancellation the method waits for the sampling tasks that are still running,
            // the draw task and the last state-request task, and only then disposes the draw token
            // source.
            Task.WaitAll(SamplingTasks.FindAll(task => task.IsTaskRunning()).ToArray());
            if (DrawTask != null)
            {
                DrawTask.Wait();
            }
            if (measurementStateRequest != null)
            {
                measurementStateRequest.Wait();
            }
            if (DrawTokenSource != null)
            {
                DrawTokenSource.Dispose();
            }
        }
        /// <summary>
        /// For each channel not on hold, counts passes without read data, and a non-empty read
        /// queue resets that counter. Otherwise the limit timer is checked; in once-executed mode,
        /// an elapsed time at or past SamplingOnceLimitTime is logged with the sample counts and
        /// the queue size.
        /// </summary>
        public void CheckTimeoutSampling(MeasurementData data)
        {
            foreach (var channel in Scope.ChannelArray)
            {
                if (Model.Data[channel].MeasurementStateRequest.HasFlag(Scope.MeasurementStateRequest.HoldRequest))
                {
                    continue;
                }
                if (data[channel].ReadDataQueue.Count != 0)
                {
                    data[channel].ReadDataQueueZero = 0;
                    continue;
                }
                if (Model[channel].UpdateSamplingLimitTimerStop(data, Model.Data.RunningState[(int)channel]))
                {
                    if (Model.Data[channel].SamplingOnceExecutedMode && data[channel].LimitElapsed >= Model.Data[channel].SamplingOnceLimitTime)
                    {
                        ScopeLogInterface.GetInstance().OutLog("Ch" + channel.ToString() + ": SamplingOnceExecutedMode Timeout: SamplingData (" + data.RequestParams.BufferType.ToString() + ") is not ready.",
                            "Time/Timeout=" + data[channel].LimitElapsed.ToString() + "/" + Model.Data[channel].SamplingOnceLimitTime.ToString()
                            + "\nCount/LimitCount=" + data[channel].TotalActualSampleCount.ToString() + "/" + Model.Data[channel].SamplingOnceLimitActualCount.ToString()
                            + "\nReadDataQueueCount=" + data[channel].ReadDataQueue.Count.ToString());
                    }
                }
                // In timeout mode, the 1801st consecutive empty pass puts the channel on hold and
                // sets CalclateSamplingError. A single pass with queued data resets the count.
                if (Model.Data[channel].SamplingExecutedTimeoutMode)
                {
                    data[channel].ReadDataQueueZero++;
                    if (data[channel].ReadDataQueueZero > 1800)
                    {
                        Model.Data[channel].MeasurementStateRequest |= Scope.MeasurementStateRequest.HoldRequest;
                        Model.Data.CalclateSamplingError = true;
                        continue;
                    }
                }
            }
        }
        /// <summary>
        /// Returns null when no channel has a pending request, which the receiver loop treats as
        /// nothing to wait for.
        /// </summary>
        public Task MeasurementStateRequest(MeasurementData data)
        {
            bool requested = false;
            foreach (var channel in Scope.ChannelArray)
            {
                if (Model[channel].CompareMeasurementStateRequest != Scope.MeasurementStateRequest.None)
                {
                    requested = true;
                    break;
                }
            }
            if (requested == false)
            {
                return null;
            }
            return Task.Factory.StartNew(MeasurementStateRequest_work, data);
        }
        /// <summary>
        /// Applies all pending requests as one batch under MeasurementStateRequestLock.
        /// CheckMeasurementStateRequest yields the new running states, the run flag, the
        /// clear-after-run flags and the channels to draw. When channels need drawing, any draw in
        /// progress is cancelled and a new one is started before the firmware start. All
        /// per-channel and global requests are then reset to None. Waiting for the draw and
        /// notifying the view happen after the lock is released.
        /// </summary>
        public void MeasurementStateRequest_work(object state)
        {
            MeasurementData data = (MeasurementData)state;
            bool runDrawTask = false;
            bool runningStateChanged = false;
            lock (Model.Data.MeasurementStateRequestLock)
            {
                bool runRequest;
                bool[] clearAfterRun;
                Scope.Channels drawChannels;
                Scope.RunningStateFlags[] runningStateToUpdate = Model.CheckMeasurementStateRequest(data, out runRequest, out clearAfterRun, out drawChannels);
                runDrawTask = drawChannels != Scope.Channels.None;
                if (runDrawTask == true)
                {
                    if (this.Drawing)
                    {
                        DrawTokenSource.Cancel();
                    }
                    RunDrawTask(drawChannels);
                }
                Model.ExecuteMeasurementStartFirmware(data, runRequest, clearAfterRun);

                runningStateChanged = false;
                foreach (var channel in Scope.ChannelArray)
                {
                    // This compares element values, unlike the reference check in
                    // UpdateViewMeasurementStateChanged, so only a real change in some channel
                    // triggers UpdateRunHoldState and the view refresh.
                    if (Model.Data.RunningState[(int)channel] != runningStateToUpdate[(int)channel])
                    {
                        runningStateChanged = true;
                        break;
                    }
                }
                if (runningStateChanged == true)
                {
                    Model.UpdateRunHoldState(runningStateToUpdate);
                }
                foreach (var channel in Scope.ChannelArray)
                {
                    Model.Data[channel].MeasurementStateRequest = Scope.MeasurementStateRequest.None;
                }
                Model.Data.MeasurementStateRequest = Scope.MeasurementStateRequest.None;
            }
            if (runDrawTask == true && this.Drawing == true)
            {
                DrawTask.Wait();
            }
            if (runningStateChanged == true)
            {
                UpdateViewMeasurementStateChanged(Model.Data.RunningState);
            }
        }
        /// <summary>
        /// Starts every channel's limit timer, then moves each channel's new reads into its wait
        /// queue and starts a DoWorkExecuteSampling task when that queue holds data. Channels with
        /// a pending request are skipped, and a channel that is not running has its unread reads
        /// dropped.
        /// </summary>
        public void ExecuteSampling(MeasurementData data, List<Task> samplingTasks)
        {
            foreach (var channel in Scope.ChannelArray)
            {
                Model[channel].UpdateSamplingLimitTimerStart(data);
            }
            foreach (var channel in Scope.ChannelArray)
            {
                // With channel math on, the loop stops at the first channel other than A, so B's
                // reads are moved alongside A's and processed by the A task.
                if (data.ChannelMathEnabled && (channel != Scope.Channel.A))
                {
                    break;
                }
                if (Model[channel].CompareMeasurementStateRequest != Scope.MeasurementStateRequest.None)
                {
                    continue;
                }
                if ((Model[channel].Running == false)
                    && (data[channel].ReadDataQueue.Count > 0))
                {
                    data[channel].ReadDataQueue.Clear();
                }
                // The previous execute timestamp is saved before the buffer time is taken. Draw
                // scheduling reads the saved value, and history trimming reads the new one.
                if (data[channel].ReadDataQueue.Count > 0)
                {
                    data[channel].BackExecuteTimestamp = data[channel].ExecuteTimestamp;
                    data[channel].ExecuteTimestamp = data.RequestParams.LastReadBufferTime;
                    EnqueueRawDataFromADC(data, channel);
                }
                if (Model.Result[channel].WaitExecuteSamplingDataQueue.Count > 0)
                {
                    // CHmathをONにし、Chaを処理するときはChbの取得データを追加する
                    if (data.ChannelMathEnabled && (channel == Scope.Channel.A))
                    {
                        EnqueueRawDataFromADC(data, Scope.Channel.B);
                    }
                    samplingTasks.Add(Task.Factory.StartNew(DoWorkExecuteSampling, data[channel]));
                }
                else if (Model[channel].IsReuseSamplingProcessing)
                {
                    // Signals ReuseSamplingComplete once the reuse queue holds data and the wait
                    // queue is empty. The wait-queue lock is taken before
                    // ReuseSamplingDataQueueLock, the same order DoWorkExecuteSampling uses around
                    // EnqueueReuseFilteredSamplingData, so the two paths cannot lock each other
                    // out.
                    lock (Model.Result[channel].WaitExecuteSamplingDataQueue)
                    {
                        lock (Model.Result[channel].ReuseSamplingDataQueueLock)
                        {
                            if ((Model.Result[channel].ReuseFilterdSamplingDataQueue.Count > 0)
                                && (Model.Result[channel].WaitExecuteSamplingDataQueue.Count == 0))
                            {
                                Model.UpdateMeasurementStateRequest(channel.ToChannels(), Scope.MeasurementStateRequest.ReuseSamplingComplete);
                            }
                        }
                    }
                    continue;
                }
            }
        }

        /// <summary>
        /// Converts all pending work buffers first and enqueues them under the wait-queue lock, so
        /// a sampling task cannot dequeue part of a batch. ADC buffers go through
        /// ConvertSamplingData, and other types are reinterpreted directly.
        /// </summary>
        public void EnqueueRawDataFromADC(MeasurementData data, Scope.Channel channel)
        {
            lock (Model.Result[channel].WaitExecuteSamplingDataQueue)
            {
                WorkADCData[] datas = Model.GetWorkADCDatas(data, channel);
                List<ConvertSamplingData> convertDatas = new List<ConvertSamplingData>(datas.Length);
                foreach (var workData in datas)
                {
                    if (workData.dataType == WorkADCData.DataType.ADC)
                    {
                        convertDatas.Add(ConvertSamplingData(data, channel, workData));
                    }
                    else
                    {
                        // The source array is copied byte for byte into unmanaged memory and read
                        // back as doubles, half as many as there are source elements. The buffer
                        // holds eight bytes per source element, which covers both copies. A
                        // zero-filled array of equal length fills the reference slot.
                        var samplingData = new double[workData.ADCData.Length / 2];
                        IntPtr unmanagedPointer = Marshal.AllocHGlobal(workData.ADCData.Length * 8);
                        Marshal.Copy(workData.ADCData, 0, unmanagedPointer, workData.ADCData.Length);
                        Marshal.Copy(unmanagedPointer, samplingData, 0, samplingData.Length);
                        Marshal.FreeHGlobal(unmanagedPointer);
                        var dummyData = new double[samplingData.Length];
                        convertDatas.Add(new ConvertSamplingData(workData.MakeTime, samplingData, dummyData));
                    }
                }
                foreach (var convertData in convertDatas)
                {
                    Model.Result[channel].WaitExecuteSamplingDataQueue.Enqueue(convertData);
                }
            }
        }

        /// <summary>
        /// Task body for one channel. Under the channel's wait-queue lock it handles up to six
        /// queued items, and the rest stay queued for a later pass. With channel math, the A task
        /// starts a sibling task for B with A's timestamps, then pairs one A item with one B item
        /// per iteration; the B task itself never pairs. The method ends by stopping the timer,
        /// reporting reuse completion when sampling has stopped and the queue is empty, and waiting
        /// for B.
        /// </summary>
        public void DoWorkExecuteSampling(object state)
        {
            MeasurementChannelData chData = (MeasurementChannelData)state;
            var data = chData.Parent;
            var channel = chData.Channel;
            Task taskSampleB = null;
            if (data.ChannelMathEnabled && channel == Scope.Channel.A)
            {
                data[Scope.Channel.B].BackExecuteTimestamp = data[Scope.Channel.A].BackExecuteTimestamp;
                data[Scope.Channel.B].ExecuteTimestamp = data[Scope.Channel.A].ExecuteTimestamp;
                taskSampleB = Task.Factory.StartNew(DoWorkExecuteSampling, data[Scope.Channel.B]);
            }
            FilteredWaveformData updatedWaveformData = null;
            lock (Model.Result[channel].WaitExecuteSamplingDataQueue)
            {
                if (Model.Result[channel].WaitExecuteSamplingDataQueue.Count == 0)
                {
                    // An empty queue returns at once, which also skips the timer stop and the
                    // completion check below.
                    return;
                }
                const int LOOP_COUNT_LIMIT = 6;
                int i = 0;
                while (Model.Result[channel].WaitExecuteSamplingDataQueue.Count > 0)
                {
                    if (i >= LOOP_COUNT_LIMIT)
                    {
                        break;
                    }
                    i++;
                    FilteredWaveformData[] workDatas = null;
                    if (data.ChannelMathEnabled)
                    {
                        if (channel != Scope.Channel.A)
                        {
                            break;
                        }
                        // A reads B's queue only after the B task has finished; if B has no item,
                        // A's items stay queued.
                        taskSampleB.Wait();
                        if (Model.Result[Scope.Channel.B].WaitExecuteSamplingDataQueue.Count == 0)
                        {
                            break;
                        }
                        // Chaが取得済み、Chbは未取得の場合は処理を離脱する
                        var convertDataChA = Model.Result[Scope.Channel.A].WaitExecuteSamplingDataQueue.Dequeue();
                        var convertDataChB = Model.Result[Scope.Channel.B].WaitExecuteSamplingDataQueue.Dequeue();
                        double[] filteredDataChB = null;
                        // B is filtered on a separate task while A is filtered here, and both must
                        // finish before CompositeSamplingDataMath combines them.
                        var updateFilteredData = Task.Factory.StartNew<double[]>(() => filteredDataChB = CreateFilteredWaveformData(data, Scope.Channel.B, Scope.FilteredStep.Filtered, convertDataChB.SamplingData));
                        double[] filteredDataChA = CreateFilteredWaveformData(data, Scope.Channel.A, Scope.FilteredStep.Filtered, convertDataChA.SamplingData);

                        updateFilteredData.Wait();
                            double[] filteredData = Model.CompositeSamplingDataMath(data, filteredDataChA, filteredDataChB);
                        double[] rawData;
                        // Raw samples are combined separately only when filtering returned a
                        // different array from A's input; otherwise the filtered composite also
                        // serves as the raw data.
                        if (convertDataChA.SamplingData != filteredDataChA)
                        {
                            rawData = Model.CompositeSamplingDataMath(data, convertDataChA.SamplingData, convertDataChB.SamplingData);
                        }
                        else
                        {
                            rawData = filteredData;
                        }
                        var buffer = Model.ProcessBuffer(data, convertDataChA.MakeTime, filteredData, convertDataChA.TimeBaseCorrection);
                        workDatas = Model.SelectRawDataFromProcessBuffer(data, buffer, rawData);
                    }
                    else
                    {
                        var convertData = Model.Result[channel].WaitExecuteSamplingDataQueue.Dequeue();
                        var rawData = convertData.SamplingData;
                        double[] filteredData;
                        // Filtering runs only for an item with no filtered data yet, and the
                        // result is stored on the item before it enters the bounded reuse queue.
                        if (convertData.FilteredData == null)
                        {
                            filteredData = CreateFilteredWaveformData(data, channel, Scope.FilteredStep.Filtered, convertData.SamplingData);
                            convertData.FilteredData = filteredData;
                        }
                        else
                        {
                            filteredData = convertData.FilteredData;
                        }
                        EnqueueReuseFilteredSamplingData(data, channel, convertData);
                        var buffer = Model.ProcessBuffer(data, convertData.MakeTime, filteredData, convertData.TimeBaseCorrection);
                        workDatas = Model.SelectRawDataFromProcessBuffer(data, buffer, rawData);
                    }
                    // In averaging mode, each result is folded into the averages and history, and
                    // updatedWaveformData keeps only the last one. Otherwise each result gets an
                    // equalized stage and is then sampled and pattern-processed at once.
                    if (data[channel].IsAveragingMode)
                    {
                        foreach (var filteredData in workDatas)
                        {
                            updatedWaveformData = CaptureAverageWaveformData(data, channel, filteredData);
                            UpdateHistoryWaveformData(data, channel, filteredData);
                        }
                    }
                    else
                    {
                        foreach (var filteredData in workDatas)
                        {
                            filteredData[Scope.FilteredStep.Equalized] = CreateFilteredWaveformData(data, channel, Scope.FilteredStep.Equalized, filteredData[Scope.FilteredStep.Filtered]);
                            var historyWaveformData = UpdateHistoryWaveformData(data, channel, filteredData);
                            ExecuteSampling(data, channel, historyWaveformData);
                            var filteredPatternData = CreateFilteredPatternData(data, channel);
                            ExecuteSamplingForPattern(data, channel, filteredPatternData);
                        }
                    }
                }
                // Averaged results are published once per call, while the channel runs or its
                // queue is empty. Pattern data is then pulled until CreateFilteredPatternData
                // returns null.
                if (Model[channel].Running || Model.Result[channel].WaitExecuteSamplingDataQueue.Count == 0)
                {
                    if (data[channel].IsAveragingMode)
                    {
                        ExecuteSampling(data, channel, updatedWaveformData);
                        FilteredPatternData filteredPatternData;
                        do
                        {
                            filteredPatternData = CreateFilteredPatternData(data, channel);
                            ExecuteSamplingForPattern(data, channel, filteredPatternData);
                        } while (filteredPatternData != null);
                    }
                }
            }
            Model[channel].UpdateSamplingLimitTimerStop(data, Model.Data.RunningState[(int)channel]);
            if ((Model.Data.RunningState[(int)channel].HasFlag(Scope.RunningStateFlags.SamplingRunning) == false)
                && (Model.Result[channel].WaitExecuteSamplingDataQueue.Count == 0))
            {
                Model.UpdateMeasurementStateRequest(channel.ToChannels(), Scope.MeasurementStateRequest.ReuseSamplingComplete);
            }
            if (taskSampleB != null)
            {
                taskSampleB.Wait();
            }
        }
        public void EnqueueReuseFilteredSamplingData(MeasurementData data, Scope.Channel channel, ConvertSamplingData convertData)
        {
            var dataList = new List<ConvertSamplingData>();
            dataList.Add(convertData);
            EnqueueReuseFilteredSamplingData(data, channel, dataList);
        }
        /// <summary>
        /// Appends the items, then drops the oldest until at most ReuseSamplinDataQueueMaxCount
        /// remain. For example, with a maximum of 3 and 3 queued, adding 2 gives 5, and the two
        /// oldest are dequeued.
        /// </summary>
        public void EnqueueReuseFilteredSamplingData(MeasurementData data, Scope.Channel channel, List<ConvertSamplingData> sampleDataList)
        {
            lock (Model.Result[channel].ReuseSamplingDataQueueLock)
            {
                foreach (var convertData in sampleDataList)
                {
                    Model.Result[channel].ReuseFilterdSamplingDataQueue.Enqueue(convertData);
                }
                while (Model.Result[channel].ReuseFilterdSamplingDataQueue.Count > data[channel].ReuseSamplinDataQueueMaxCount)
                {
                    Model.Result[channel].ReuseFilterdSamplingDataQueue.Dequeue();
                }
            }
        }
        /// <summary>
        /// Converts one buffer from the main port. Clipping is judged on the split buffer and
        /// overload on the converted samples. Both flags are overwritten for every buffer, so they
        /// describe only the latest one. With precision trigger on, the reference port is converted
        /// with the reference flag set, turned into correction data and used to update the
        /// phase-unlock state. Otherwise the reference slot is null.
        /// </summary>
        public ConvertSamplingData ConvertSamplingData(MeasurementData data, Scope.Channel channel, WorkADCData workADCData)
        {
            var adcData = new ADCData(workADCData.ADCData, data[channel].MainPort);
            var samplingData = Model.ConvertEthernetData(data, adcData.SplitBuffer, channel, false);
            data[channel].HasClipped = Model.IsSampleDataClipped(data, channel, adcData.SplitBuffer);
            data[channel].HasOverload = Model.IsAmplitudeOverload(data, channel, samplingData);
            double[] referenceData;
            if (data.PrecisionTriggerEnabled)
            {
                var referenceADC = new ADCData(workADCData.ADCData, data[channel].ReferencePort);
                var referenceSamplingData = Model.ConvertEthernetData(data, referenceADC.SplitBuffer, channel, true);
                referenceData = Model.CalculatePrecisionTriggerCorrection(data, channel, referenceSamplingData);
                Model.UpdatePrecisionTriggerPhaseUnlock(data, referenceSamplingData);
            }
            else
            {
                referenceData = null;
            }
            var result = new ConvertSamplingData(workADCData.MakeTime, samplingData, referenceData);
            return result;
        }

        /// <summary>
        /// Outside averaging mode, the input is returned unchanged. Under AverageBufferLock, fast
        /// coherent eye mode returns null. Pulse mode returns the input carrying a copy of the
        /// running average, and any other averaging mode returns null.
        /// </summary>
        public FilteredWaveformData CaptureAverageWaveformData(MeasurementData data, Scope.Channel channel, FilteredWaveformData waveformData)
        {
            if (data[channel].IsAveragingMode == false)
            {
                return waveformData;
            }
            lock (Model.Result[channel].AverageBufferLock)
            {
                // Coherent on Eyeモードの時
                if (data.FastCoherentEyeMode)
                {
                    // Data is interpolated from the waveform's phase factor to the averaging phase
                    // factor before capture, with a limit of SamplingLimitPattern times
                    // AntiAliasingMultiply; for example, 8 times 4 gives 32.
                    var interpolatData = SamplingDataFunctions.SampleDataInterpolate(waveformData[Scope.FilteredStep.Filtered], data[channel][Scope.FilteredStep.Filtered].PhaseFactorForWaveform, data[channel].AveragingInterpolatePhaseFactor);
                    var averageBuffers = Model.Result[channel].AverageBuffers;
                    var isAverageBufferUpdate = Model.Result[channel].IsAverageBufferUpdate;
                    var averageCurrentIndex = Model.Result[channel].AverageCurrentIndex;
                    var averageLastDSPAreaIndex = Model.Result[channel].AverageLastDSPAreaIndex;
                    var averageLoopCount = Model.Result[channel].AverageLoopCount;
                    var limit = data[channel].SamplingLimitPattern * data.AntiAliasingMultiply;
                    SamplingDataFunctions.CapturePatternData(
                        interpolatData,
                        averageBuffers,
                        isAverageBufferUpdate,
                        averageCurrentIndex,
                        averageLastDSPAreaIndex,
                        ref averageLoopCount,
                        limit);
                    // Only the loop count comes back by reference and is written back. Buffer 0 is
                    // flagged as updated when the count is 0, the multiply index is 0 and the
                    // sample index has reached twice TotalActualSampleCount.
                    Model.Result[channel].AverageLoopCount = averageLoopCount;
                    if (averageLoopCount == 0 && averageCurrentIndex.MultiplyIndex == 0 && averageCurrentIndex.SampleIndex >= data[channel].TotalActualSampleCount * 2)
                    {
                        isAverageBufferUpdate[0] = true;
                    }
                    return null;
                }
                // Pulseモードの時
                else if (data.PulseMode)
                {
                    var bufferFiltered = Model.Result[channel].AverageBuffers[0];
                    SamplingDataFunctions.AverageWaveformSample(waveformData[Scope.FilteredStep.Filtered], ref bufferFiltered, data.NumberOfSamples, data[channel].TotalWaveformCount);
                    // The count stops at SamplingLimitWaveform: with a limit of 16 it climbs to 16
                    // and stays there. CreateFilteredWaveformData divides the noise estimate by
                    // its square root.
                    if (Model.Result[channel].AverageLoopCount < data[channel].SamplingLimitWaveform)
                    {
                        Model.Result[channel].AverageLoopCount++;
                    }
                    // A clone is returned, so later averaging into the shared buffer leaves it
                    // untouched, and the raw and filtered slots share that one copy.
                    var awBuffer = (double[])bufferFiltered.Clone();
                    waveformData[Scope.FilteredStep.RawData] = awBuffer;
                    waveformData[Scope.FilteredStep.Filtered] = awBuffer;
                    return waveformData;
                }
                return null;
            }
        }
        /// <summary>
        /// Filters one block for the given step, carrying over that step's previous samples from
        /// the last call, and stores the new carry-over for the next call. A null input returns
        /// null and leaves that state untouched.
        /// </summary>
        public double[] CreateFilteredWaveformData(MeasurementData data, Scope.Channel channel, Scope.FilteredStep filteredStep, double[] baseData)
        {
            if (baseData == null)
            {
                return null;
            }
            var previousBaseSample = data[channel].PreviousBaseSamples[(int)filteredStep];
            var filterTapArray = data[channel][filteredStep].FilterTapArray;
            // Noise reduction applies only when the noise coefficient mode is not OFF and the
            // filter is digital. In averaging mode and with None or Limited accumulation, the taps
            // are recomputed once per step, tracked in UpdatedScopeNoise. With any other
            // accumulation they are recomputed on every call.
            if (Model.Data[channel].NoiseCoefficientMode != Scope.NoiseCoefficientMode.OFF
                && ScopeChannelData.IsDigitalFilter(data[channel].Filter))
            {
                bool update;
                if (data[channel].IsAveragingMode
                    || (data[channel].AccumulationType == Scope.AccumulationType.None)
                    || (data[channel].AccumulationType == Scope.AccumulationType.Limited))
                {
                    update = !data[channel].UpdatedScopeNoise.Contains(filteredStep);
                }
                else
                {
                    update = true;
                }
                if (update)
                {
                    var org = ScopeChannelData.GetBasedFilter(data[channel].FilterParam);
                    var preScopeNoise = ScopeChannelData.GetScopeNoiseBeforeFilter(Model, org, channel);
                    Model.Data[channel].DigitalFilters[data[channel].Filter].UpdateReduceScopeNoiseTaps(baseData, data[channel][Scope.FilteredStep.Equalized].FilterTapArray, Model.Data[channel].NoiseCoefficientMode, preScopeNoise, filteredStep);
                    if (filteredStep == Scope.FilteredStep.Filtered)
                    {
                        // The noise estimate is divided by the square root of the loop count,
                        // floored at 1: a count of 16 divides by 4, and a count of 0 leaves it
                        // unchanged.
                        data[channel].ScopeNoise = Model.Data[channel].DigitalFilters[data[channel].Filter].FilteredScopeNoise
                            / Math.Sqrt(Math.Max(Model.Result[channel].AverageLoopCount, 1));
                    }
                    data[channel].UpdatedScopeNoise.Add(filteredStep);
                }
                if (filteredStep == Scope.FilteredStep.Filtered)
                {
                    if (Model.Data[channel].DigitalFilters[data[channel].Filter].ReduceScopeNoiseTaps != null)
                    {
                        // The filtered step replaces the first tap set in place, which changes the
                        // stored tap array. The equalized step appends its taps to a copy, so the
                        // stored array is left as it was.
                        filterTapArray[0] = Model.Data[channel].DigitalFilters[data[channel].Filter].ReduceScopeNoiseTaps;
                    }
                }
                else
                {
                    if (Model.Data[channel].DigitalFilters[data[channel].Filter].ReduceScopeNoiseForEqualizedTaps != null)
                    {
                        var taps = filterTapArray.ToList();
                        taps.Add(Model.Data[channel].DigitalFilters[data[channel].Filter].ReduceScopeNoiseForEqualizedTaps);
                        filterTapArray = taps.ToArray();
                    }
                }
            }
            var iterator = new SamplingDataFunctions.DSPAdjustMultiFilteredEnumerable(baseData, previousBaseSample, filterTapArray);
            var filteredData = iterator.ToSingleArray();
            // Electrical channels also run line-spectrum separation on the filtered output, using
            // the DSP-area-adjusted input and the bit rate.
            if (Model.Data[channel].IsElectrical && filteredStep == Scope.FilteredStep.Filtered)
            {
                var previousData = previousBaseSample != null ? previousBaseSample.BaseData : null;
                SamplingDataFunctions.SeparateLineSpectrum(SamplingDataFunctions.CreateDSPAreaAdjustedData(baseData, previousData, filterTapArray), filteredData, data.BitRate_Hz, data[channel].FilterParam);
            }
            data[channel].PreviousBaseSamples[(int)filteredStep] = iterator.LastPreviousDatas;
            return filteredData;
        }
        /// <summary>
        /// Links each waveform to the previous timebase correction, then decides whether it enters
        /// the pattern history. A null input leaves the chain unchanged, and averaging mode returns
        /// right after linking. In fast coherent eye mode, Averaging queues nothing, None keeps
        /// only the newest waveform, and the other types append.
        /// </summary>
        public FilteredWaveformData UpdateHistoryWaveformData(MeasurementData data, Scope.Channel channel, FilteredWaveformData waveformData)
        {
            if (waveformData == null)
            {
                return null;
            }
            waveformData.PreviousTimeBaseCorrection = data[channel].PreviousTimebaseCorrection;
            data[channel].PreviousTimebaseCorrection = waveformData.TimeBaseCorrection;
            if (data[channel].IsAveragingMode == true)
            {
                return waveformData;
            }
            if (data.FastCoherentEyeMode)
            {
                switch (data[channel].AccumulationType)
                {
                    case Scope.AccumulationType.Averaging:
                        break;
                    case Scope.AccumulationType.None:
                        data[channel].WaveformToPatternQueue.Clear();
                        data[channel].WaveformToPatternQueue.Enqueue(waveformData);
                        break;
                    default:
                        data[channel].WaveformToPatternQueue.Enqueue(waveformData);
                        break;
                }
            }
            // With a 2 s SamplingLimitTime, the cutoff is ExecuteTimestamp minus 2 s. Items are
            // removed from the front until one made at or after the cutoff is found, and an input
            // older than the cutoff returns null.
            if (data[channel].AccumulationType == Scope.AccumulationType.Persistency)
            {
                // 古くなったHistoryを削除する
                var limitTime = data[channel].ExecuteTimestamp - TimeSpan.FromSeconds(Model.Data[channel].SamplingLimitTime);
                var queue = data[channel].WaveformToPatternQueue;
                while (queue.Count > 0)
                {
                    if (queue.Peek().MakeTime >= limitTime)
                    {
                        break;
                    }
                    queue.Dequeue();
                }
                // 表示しない波形を除外する
                if (waveformData.MakeTime < limitTime)
                {
                    return null;
                }
            }
            return waveformData;
        }
    }
}
