/*
 * Runs the pattern-search measurement as a numbered step sequence on a background task, and hosts
 * a separate message-loop thread for the jitter graph worker control. StartPatternSearch does its
 * setup on the main view's thread, sets the DB4 shared status bit and starts DoJitterProcTask.
 * That loop calls the step whose table position equals Model.Data.TimerId, then picks the next id
 * from the step's return code. DoJitterProcEndTask runs as the task's continuation and clears the
 * running flags. Stop and PJ-calculation requests are only flags; JitterInterrupt turns them into
 * jumps before each step. StartJitterGraph, StopJitterGraph and DoJitterGraphProc share the graph
 * token source, form, context and thread fields across two threads.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;



using ApplicationWaveForm;

using AppWrapper = ApplicationWaveForm.AppMngWrapper;
using AmiStatus = ApplicationWaveForm.AppMngWrapper.StatusBit;

namespace ApplicationWaveForm
{
    internal partial class ScopePresenter
    {
        /// <summary>
        /// Created anew for each run in StartPatternSearch, and its token is passed to
        /// Task.Factory.StartNew. The step loop in DoJitterProcTask never reads the token; stops go
        /// through Model.Data.JitterProcStopFlag instead.
        /// </summary>
        public CancellationTokenSource JitterTokenSource { get; set; }
        public CancellationToken JitterToken { get; set; }
        /// <summary>
        /// Written by the caller of StartJitterGraph and StopJitterGraph and read by the graph
        /// thread. The form and context are created on the graph thread, so StopJitterGraph can see
        /// them as null if the thread has not reached that point yet.
        /// </summary>
        private CancellationTokenSource JitterGraphTokenSource { get; set; }
        private ApplicationContext JitterGraphThreadContext { get; set; }
        private Thread JitterGraphThread { get; set; }
        private Form JitterGraphThreadForm { get; set; }
        private bool isFirstWaiting = false;
        private System.Threading.Tasks.Task updateStatusRegisterTask;
        #region JitterProc
        public void ChangeJitterGraph(int index)
        {
        }
        /// <summary>
        /// Does nothing while a graph thread reference exists, so repeated calls start only one
        /// thread. The token source is created before Start because DoJitterGraphProc reads
        /// IsCancellationRequested as soon as it runs.
        /// </summary>
        public void StartJitterGraph()
        {
            if (JitterGraphThread == null)
            {
                JitterGraphTokenSource = new CancellationTokenSource();
                JitterGraphThread = new Thread(new ThreadStart(DoJitterGraphProc));
                JitterGraphThread.Start();
            }
        }
        /// <summary>
        /// Teardown order matters. Cancelling first makes a thread that has not yet entered
        /// Application.Run skip it. The BeginInvoke then ends a loop that is already running. Join
        /// waits for the thread's finally block, and only after that is the token source disposed,
        /// because the graph thread reads it until then.
        /// </summary>
        public void StopJitterGraph()
        {
            if (JitterGraphThread != null)
            {
                if (JitterGraphTokenSource != null)
                {
                    JitterGraphTokenSource.Cancel();
                }

                if (JitterGraphThreadContext != null)
                {
                    // exit on the graph thread with its own form as main form: Mono posts the quit message to the main form's thread, else to its first window's
                    JitterGraphThreadForm.BeginInvoke(new Action(() => { JitterGraphThreadContext.MainForm = JitterGraphThreadForm; JitterGraphThreadContext.ExitThread(); }));
                }

                // Join blocks the caller until DoJitterGraphProc's finally block has disposed the
                // worker control and context, so the fields are cleared only after the thread no
                // longer uses them.
                if (JitterGraphThread.IsAlive)
                {
                    JitterGraphThread.Join();
                }

                if (JitterGraphTokenSource != null)
                {
                    JitterGraphTokenSource.Dispose();
                    JitterGraphTokenSource = null;
                }

                JitterGraphThread = null;
            }
        }
        /// <summary>
        /// Body of the graph thread. It creates a hidden form whose window handle belongs to this
        /// thread, so StopJitterGraph can marshal the exit request onto it. It then has the manager
        /// create its worker control here and runs this thread's message loop until ExitThread is
        /// called. The finally block releases the worker control, the context and any WPF
        /// dispatcher, whether the loop ended normally or threw.
        /// </summary>
        private void DoJitterGraphProc()
        {
            try
            {
                if (JitterGraphThreadContext == null)
                {
                    JitterGraphThreadForm = new Form();
                    IntPtr handle = JitterGraphThreadForm.Handle;   // BeginInvoke needs the handle, made on this thread
                    // Orders the writes so that any thread that sees a non-null context also sees
                    // the form with its handle. StopJitterGraph tests the context and then calls
                    // BeginInvoke on the form.
                    Thread.MemoryBarrier();
                    JitterGraphThreadContext = new ApplicationContext();
                }
                // Created after the form and context but before the loop, so the control is owned
                // by this thread and served by the message loop started below.
                Model.Data.JitterGraphManager.CreateWorkerControl();

                // A cancel that arrives before this point means StopJitterGraph has already been
                // called. Skipping Run lets the thread go straight to cleanup instead of entering
                // a loop that nothing would exit.
                if (!JitterGraphTokenSource.IsCancellationRequested)
                {
                    Application.Run(JitterGraphThreadContext);
                }
            }
            finally
            {
                Model.Data.JitterGraphManager.DisposeWorkerControl();
                if (JitterGraphThreadContext != null)
                {
                    JitterGraphThreadContext.Dispose();
                    JitterGraphThreadContext = null;
                }
                // Dispatcher.FromThread returns null when no WPF dispatcher was ever created on
                // this thread. When one exists, BeginInvokeShutdown queues the shutdown at the
                // lowest priority and Dispatcher.Run pumps until it executes, so pending
                // dispatcher work drains before the thread ends.
                System.Windows.Threading.Dispatcher dispatcher =
                            System.Windows.Threading.Dispatcher.FromThread(Thread.CurrentThread);
                if (dispatcher != null &&
                    !dispatcher.HasShutdownStarted)
                {
                    dispatcher.BeginInvokeShutdown(System.Windows.Threading.DispatcherPriority.SystemIdle);
                    System.Windows.Threading.Dispatcher.Run();
                }

                // Only the thread stored as JitterGraphThread calls ExitThread. StopJitterGraph
                // clears that field only after Join returns, so this check holds during a normal
                // stop.
                if (Thread.CurrentThread == JitterGraphThread)
                {
                    Application.ExitThread();
                }
            }
        }
        /// <summary>
        /// Returns at once when pattern search is disabled. Otherwise it performs the setup on the
        /// view's thread, where Invoke blocks until done, then busy-waits in 1 ms sleeps until
        /// DoJitterProcTask sets JitterProcTaskRunning. Callers therefore get control back only
        /// after the sequence loop has begun.
        /// </summary>
        public void StartPatternSearch()
        {
            if (!Model.Data.PatternSearchEnable)
            {
                return;
            }
            Action startAction = delegate()
            {
                SetIntegratedInfo(true);

                // The integrated lock state and the DB4 bit are set before the task is created;
                // DoJitterProcEndTask clears DB4 again when the run ends.
                ScopeMainView.InvokeRequired_SetIntegratedLockState(1);
                AppMngWrapper.AmIfSetSharedStatusBit(Model.Data.Module, AmiStatus.DB4, true);

                Model.Data.JitterProcStopFlag = false;    // for reply to stop before running started.

                JitterTokenSource = new CancellationTokenSource();
                JitterToken = JitterTokenSource.Token;
                // ContinueWith is given no continuation options, so DoJitterProcEndTask runs
                // whether DoJitterProcTask completes, throws or is cancelled, and the running
                // flags are reset in every case.
                Task.Factory.StartNew(() => { DoJitterProcTask(Scope.TimerId.InitPatternSearch); }, JitterToken
                    ).ContinueWith(t => { DoJitterProcEndTask(); });
            };
            if (ScopeMainView.InvokeRequired)
            {
                ScopeMainView.Invoke(startAction);
            }
            else
            {
                startAction();
            }
            while (!Model.Data.JitterProcTaskRunning)
            {
                Thread.Sleep(1);
            }
        }
        /// <summary>
        /// Raises the stop flag, disables jitter calculation, then waits until DoJitterProcEndTask
        /// clears JitterProcTaskRunning. On the view's own thread it also pumps pending UI messages
        /// each pass, so an Invoke that the background sequence makes onto this thread can finish
        /// instead of blocking the wait forever.
        /// </summary>
        public void StopPatternSearch()
        {
            StopJitterProc();
            Model.Data.JitterCalcEnable = false;
            bool waitComplete = !ScopeMainView.InvokeRequired; // main thread is true;
            while (Model.Data.JitterProcTaskRunning)
            {
                if (waitComplete)
                {
                    UICommon.DoEvent(ScopeData.DoEventsLogFilePath);
                }
                Thread.Sleep(1);
            }
        }
        /// <summary>
        /// Calls itself again on the view's thread when needed. It builds a 16-entry channel array,
        /// fills only entry 0 with this module, and sets dwIntegratedState to 1 or 0 from the
        /// argument. The normal and pattern-search branches differ only in bResultFileSave: 1 for
        /// normal, 0 for pattern search.
        /// </summary>
        public void SetIntegratedInfo(bool integrated)
        {
            if (ScopeMainView.InvokeRequired)
            {
                ScopeMainView.Invoke(new Action<bool>(SetIntegratedInfo), integrated);
                return;
            }

            AppWrapper.AEINTEGRATEDINFO info = new AppWrapper.AEINTEGRATEDINFO();
            // Every element is instantiated so that none of the 16 entries is null when the
            // structure is passed by reference.
            info.AEINTEGRATEDCHANNELINFOIntegratedChannelInfo = new AppWrapper.AEINTEGRATEDCHANNELINFO[16];
            for (int i = 0; i < 16; i++)
            {
                info.AEINTEGRATEDCHANNELINFOIntegratedChannelInfo[i] = new AppWrapper.AEINTEGRATEDCHANNELINFO();
            }

            if (integrated)
            {
                info.dwIntegratedState = 1u;
            }
            else
            {
                info.dwIntegratedState = 0u;
            }
            info.dwIntegratedMeasure = 1u;
            info.AEINTEGRATEDCHANNELINFOIntegratedChannelInfo[0].hIntegratedChannel = Model.Data.Module;
            info.AEINTEGRATEDCHANNELINFOIntegratedChannelInfo[0].bRemote = 1;
            info.AEINTEGRATEDCHANNELINFOIntegratedChannelInfo[0].bFileOpen = 0;
            info.AEINTEGRATEDCHANNELINFOIntegratedChannelInfo[0].bMeasureStartStop = 1;
            if (!Model.Data.PatternSearchEnable) // Normal
            {
                info.AEINTEGRATEDCHANNELINFOIntegratedChannelInfo[0].bDisplay = 1;
                info.AEINTEGRATEDCHANNELINFOIntegratedChannelInfo[0].bSettingFileSave = 0;
                info.AEINTEGRATEDCHANNELINFOIntegratedChannelInfo[0].bResultFileSave = 1;
            }
            else // Pattern Search
            {
                info.AEINTEGRATEDCHANNELINFOIntegratedChannelInfo[0].bDisplay = 1;
                info.AEINTEGRATEDCHANNELINFOIntegratedChannelInfo[0].bSettingFileSave = 0;
                info.AEINTEGRATEDCHANNELINFOIntegratedChannelInfo[0].bResultFileSave = 0;
            }

            // The second argument differs between entering and leaving integrated mode; the
            // integrated state field above carries the same distinction.
            if (integrated)
                AppWrapper.AmIfSetIntegratedInfo(ref info, -1073741823);
            else
                AppWrapper.AmIfSetIntegratedInfo(ref info, 1073741826);
        }
        /// <summary>
        /// Runs on the view's thread. After the data are cleared, each disabled channel gets its
        /// two graphs marked as not measuring: table entries 2 and 9 for A, 3 and 10 for B, 12 and
        /// 14 for C, and 13 and 15 for D. With only channel A enabled, entries 3, 10, 12, 14, 13
        /// and 15 show not measuring.
        /// </summary>
        public void ClearGraphData()
        {
            if (ScopeMainView.InvokeRequired)
            {
                ScopeMainView.Invoke(new Action(ClearGraphData));
                return;
            }

            Model.Data.JitterClearDataRequest = true;
            Model.Data.JitterGraphManager.ClearData();
            if (!Model.Data[Scope.Channel.A].Enabled)
            {
                Model.Data.JitterGraphTbl[2].GraphControl.ShowNotMeasuring(true);
                Model.Data.JitterGraphTbl[9].GraphControl.ShowNotMeasuring(true);
            }
            if (!Model.Data[Scope.Channel.B].Enabled)
            {
                Model.Data.JitterGraphTbl[3].GraphControl.ShowNotMeasuring(true);
                Model.Data.JitterGraphTbl[10].GraphControl.ShowNotMeasuring(true);
            }
            if (!Model.Data[Scope.Channel.C].Enabled)
            {
                Model.Data.JitterGraphTbl[12].GraphControl.ShowNotMeasuring(true);
                Model.Data.JitterGraphTbl[14].GraphControl.ShowNotMeasuring(true);
            }
            if (!Model.Data[Scope.Channel.D].Enabled)
            {
                Model.Data.JitterGraphTbl[13].GraphControl.ShowNotMeasuring(true);
                Model.Data.JitterGraphTbl[15].GraphControl.ShowNotMeasuring(true);
            }
        }
        /// <summary>
        /// Relies on the enum order of TimerId. It is true for ids from EndSequenceStart through
        /// PatternSearchCheckMeasurementStop inclusive, which are table steps 36 to 39.
        /// </summary>
        public bool AdvancedJitterIsEndSequence()
        {
            if ((Scope.TimerId.EndSequenceStart <= Model.Data.TimerId) &&
                (Model.Data.TimerId <= Scope.TimerId.PatternSearchCheckMeasurementStop))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// State machine driven by Model.Data.TimerId, whose integer value indexes procArray, so
        /// the TimerId enum values must match the table positions. Return codes work as follows. 0
        /// means the step is done: go to NextTimerId if set, else to id + 1. 1 repeats the step. 2
        /// repeats it while counting a wait timeout. Any other code is an error, which jumps to
        /// EndSequenceStart unless the sequence is already in the end sequence. The loop exits when
        /// TimerId becomes JitterProcEnd.
        /// </summary>
        public void DoJitterProcTask(Scope.TimerId timerId)
        {
            // Several methods appear twice, such as PreMakeEdgeModel at 14 and 27 and
            // MakeEdgeModel at 15 and 28. The table position, not the method, decides which step
            // follows, so one method runs in both the initial sequence and the PJ calculation
            // block.
            funcDelegate[] procArray = new funcDelegate[]
            {
                // AdvanceJitter or Real Time Eye Pattern Search
                new funcDelegate(InitPatternSearch),		                        // 0

                // Real Time Eye Pattern Search Only
                new funcDelegate(ParamSaveEyePulse),                            // 1
                new funcDelegate(ScopePatternSearchActiveChanel),               // 2
                new funcDelegate(PreProcessPatternSearch),                      // 3
                new funcDelegate(ScopeEYEMode),                                 // 4
                new funcDelegate(ScopeMeasureTypeAmpTime),                      // 5
                new funcDelegate(ScopeAutoScale),                               // 6
                new funcDelegate(ScopeSamplingRun),                             // 7
                new funcDelegate(ScopeQuestionableEyeLoop),                     // 8
                new funcDelegate(MakeCrossingRange),                            // 9
                new funcDelegate(ScopeSamplingStop),                    // 10
                new funcDelegate(ScopeCoherentEyeMode),                         // 11
                new funcDelegate(SetScopeParameterPatternSearch),               // 12
                new funcDelegate(SetScopeParameterPatternSearchSingle),         // 13
                new funcDelegate(PreMakeEdgeModel),                             // 14
                new funcDelegate(MakeEdgeModel),                                // 15
                new funcDelegate(PreSearchTimeOffsetCenter),                    // 16
                new funcDelegate(SearchTimeOffsetCenter),                       // 17
                new funcDelegate(PreMakeBitPattern),                            // 18
                new funcDelegate(MakeBitPattern),                               // 19
                new funcDelegate(MakeBitPatternReset),                          // 20
                new funcDelegate(MakeOffsetAdjustFine),                         // 21
                new funcDelegate(InitialSequenceEnd),                           // 22
                new funcDelegate(GetDataPatternSearch),                         // 23
    	        new funcDelegate(CalcPjInit),                                   // 24
                new funcDelegate(CalcPjOriginalWave),                           // 25
                new funcDelegate(CalcPjPatternLengthSet),                       // 26
                new funcDelegate(PreMakeEdgeModel),                             // 27
                new funcDelegate(MakeEdgeModel),                                // 28
                new funcDelegate(PreSearchTimeOffsetCenter),                    // 29
                new funcDelegate(SearchTimeOffsetCenter), 						// 30
                new funcDelegate(MakeOffsetAdjustFine),                         // 31
                new funcDelegate(CalcPjOffsetAdjust),                           // 32
                new funcDelegate(CalcPjSamplingRateCalculate),                  // 33
                new funcDelegate(CalcPjComponent), 								// 34
                new funcDelegate(CalcPjReSet), 						            // 35
                new funcDelegate(EndSequenceStart),					          	// 36
                new funcDelegate(PatternSearchMeasurementStop),					// 37
                new funcDelegate(ParamReadEyePulse),                            // 38
                new funcDelegate(PatternSearchCheckMeasurementStop),			// 39
                new funcDelegate(MessageWait),									// 40
            };
            int ret = 0;
            // StartPatternSearch's wait loop polls this flag, and it is set before the view
            // updates below so they see the run as active.
            Model.Data.JitterProcTaskRunning = true;    // prior to main thread processUI()
            if (timerId == Scope.TimerId.InitPatternSearch)
            {
                Model.Data.AdvancedJitterRunning = true;
            }
            if (ScopeMainView.CurrentSettingDialog != null)
            {
                ScopeMainView.CurrentSettingDialog.UpdateView();
            }
            ScopeMainView.JitterUpdateView();

            // NextTimerId is cleared so that a value left over from an earlier run cannot redirect
            // the first transition.
            Model.Data.TimerId = timerId;
            Model.Data.NextTimerId = Scope.TimerId.SequenceNone;
            while (true)
            {
                // Runs before every step and may rewrite TimerId for a pending stop or PJ request,
                // so the step invoked is the one chosen after that redirection.
                JitterInterrupt();
                ret = procArray[(int)Model.Data.TimerId].Invoke();
                switch (ret)
                {
                    case 0:
                        Model.Data.psWaitScopeCount = 0;
                        // A successful PatternSearchCheckMeasurementStop (step 39) marks the run
                        // stopped and reports it. The +1 below then moves to MessageWait (step
                        // 40).
                        if (Model.Data.TimerId == Scope.TimerId.PatternSearchCheckMeasurementStop)
                        {
                            // Stop
                            SetRunProcess(false);
                            JitterStoppedMeasurement();
                        }
                        else if (!IsRunProcess())
                        {
                            SetRunProcess(true);
                        }
                        // Lets a step choose its successor. The value is used once and reset, and
                        // it takes priority over id + 1. MessageWait uses this to schedule itself
                        // again until a calculation ends.
                        if (Model.Data.NextTimerId != Scope.TimerId.SequenceNone)	// NextTimerId
                        {
                            Model.Data.TimerId = Model.Data.NextTimerId;
                            Model.Data.NextTimerId = Scope.TimerId.SequenceNone;
                        }
                        else
                        {
                            Model.Data.TimerId =
                                (Scope.TimerId)(((int)Model.Data.TimerId) + 1);
                        }
                        break;
                    case 2:	// Getting Trace Data
                        if (!IsRunProcess())
                        {
                            SetRunProcess(true);
                        }
                        // Counts consecutive code-2 results; every other code resets the count to
                        // zero. With the 5 ms sleep per pass, 3000 waits is at least 15 seconds
                        // before the run is abandoned with ErrPattern and sent to
                        // EndSequenceStart.
                        Model.Data.psWaitScopeCount++;
                        if (Model.Data.psWaitScopeCount > 3000)
                        {
                            Model.Data.psWaitScopeCount = 0;
                            Model.Data.psStoppedMeasurementInfo |= Scope.StoppedInfo.ErrPattern;
                            ScopeLogInterface.GetInstance().OutLog("GetTraceData Timeout --- DoJitterProcTask()", null, false);
                            Model.Data.TimerId = Scope.TimerId.EndSequenceStart;
                        }
                        break;
                    // TimerId is left unchanged, so the same step runs again on the next pass
                    // without counting toward the trace-data timeout.
                    case 1: // Continues Processing
                        if (!IsRunProcess())
                        {
                            SetRunProcess(true);
                        }
                        Model.Data.psWaitScopeCount = 0;
                        break;
                    default:		// Error
                        // Exception is recorded only when no stop reason exists yet. A step that
                        // set a specific reason before failing, such as ErrQuesEye, keeps that
                        // reason alone.
                        if (Model.Data.psStoppedMeasurementInfo == Scope.StoppedInfo.Normal)
                        {
                            Model.Data.psStoppedMeasurementInfo |= Scope.StoppedInfo.Exception;
                        }
                        Model.Data.psWaitScopeCount = 0;
                        // An error inside the end sequence does not restart it. The sequence
                        // advances as it would on success, so the end steps still finish instead
                        // of looping back to EndSequenceStart.
                        if (AdvancedJitterIsEndSequence())
                        {
                            // Stop
                            if (Model.Data.TimerId == Scope.TimerId.PatternSearchCheckMeasurementStop)
                            {
                                SetRunProcess(false);
                                JitterStoppedMeasurement();
                                Model.Data.TimerId =
                                    (Scope.TimerId)(((int)Model.Data.TimerId) + 1);
                            }
                            else if (Model.Data.NextTimerId != Scope.TimerId.SequenceNone)	// NextTimerId
                            {
                                Model.Data.TimerId = Model.Data.NextTimerId;
                                Model.Data.NextTimerId = Scope.TimerId.SequenceNone;
                            }
                            else
                            {
                                Model.Data.TimerId =
                                    (Scope.TimerId)(((int)Model.Data.TimerId) + 1);
                            }
                        }
                        else
                        {
                            // Outside the end sequence, any error jumps straight to
                            // EndSequenceStart (step 36). The remaining steps are skipped, but the
                            // end steps still run.
                            Model.Data.TimerId = Scope.TimerId.EndSequenceStart;
                        }
                        break;
                }
                // Checked after the transition, so the table entry at JitterProcEnd is never
                // invoked. Each pass otherwise waits 5 ms before the next step.
                if (Model.Data.TimerId == Scope.TimerId.JitterProcEnd)
                {
                    break;
                }
                System.Threading.Thread.Sleep(5);
            }
        }
        /// <summary>
        /// Continuation of the sequence task. JitterProcTaskRunning is cleared first, which
        /// releases StopPatternSearch's wait loop. DB4 is cleared and the views restored only when
        /// pattern search is enabled, matching the condition under which StartPatternSearch set
        /// DB4.
        /// </summary>
        public void DoJitterProcEndTask()
        {
            Model.Data.JitterProcTaskRunning = false;
            Model.Data.AdvancedJitterRunning = false;
            if (Model.Data.PatternSearchEnable)
            {
                AppWrapper.AmIfSetSharedStatusBit(Model.Data.Module, AmiStatus.DB4, false);
                // Jitter Graph Restore
                ScopeMainView.UpdateView();
                ScopeMainView.JitterUpdateView();
            }
            if (ScopeMainView.CurrentSettingDialog != null)
            {
                ScopeMainView.CurrentSettingDialog.UpdateView();
            }
            if (ScopeMainView.CurrentQuickMenu != null)
            {
                ScopeMainView.CurrentQuickMenu.UpdateView();
            }
            ScopeMainView.UpdateTwiddlePopupLabel();
        }
        /// <summary>
        /// Only raises the flag. JitterInterrupt acts on it before the next step.
        /// </summary>
        public void PatternSearchPJCalculation()
        {
            Model.Data.PatternSearchPJCalcFlag = true;
        }
        /// <summary>
        /// Step 40. While JitterCalcEnd is false it schedules itself again through NextTimerId, so
        /// the loop idles here every 5 ms. Once the flag is set it hands over to CalcEndNextTimerId
        /// and clears JitterCalcEnd, so the next visit waits again.
        /// </summary>
        public int MessageWait()
        {
            if (Model.Data.JitterCalcEnd)
            {
                Model.Data.NextTimerId = Model.Data.CalcEndNextTimerId;
                Model.Data.JitterCalcEnd = false;
            }
            else
            {
                Model.Data.NextTimerId = Scope.TimerId.MessageWait;
            }
            return 0;
        }
        /// <summary>
        /// A stop request during steps 0 and 1 (InitPatternSearch through ParamSaveEyePulse) is
        /// left pending, so the settings snapshot completes first. Outside the end sequence, a stop
        /// jumps to EndSequenceStart; inside it, only the graphs are turned off. In both cases the
        /// flag is consumed once.
        /// </summary>
        public void JitterInterrupt()
        {
            if (Model.Data.JitterProcStopFlag)
            {
                if ((Model.Data.TimerId >= Scope.TimerId.InitPatternSearch) &&
                    (Model.Data.TimerId <= Scope.TimerId.ParamSaveEyePulse))
                {
                    return;
                }
                if (!AdvancedJitterIsEndSequence())
                {
                    Model.Data.TimerId = Scope.TimerId.EndSequenceStart;
                }
                Model.Data.JitterGraphManager.AllMeasureDispOff();
                Model.Data.JitterProcStopFlag = false;
            }
            // The PJ request is kept pending while the sequence idles at MessageWait. Example: if
            // it is set while TimerId is GetDataPatternSearch (23), TimerId becomes CalcPjInit
            // (24) and the flag stays set. On the next pass TimerId is not 23, so the flag is
            // cleared. A request arriving at any other step is simply dropped.
            if (Model.Data.PatternSearchPJCalcFlag && (Model.Data.TimerId != Scope.TimerId.MessageWait))
            {
                if (Model.Data.TimerId == Scope.TimerId.GetDataPatternSearch)
                {
                    Model.Data.TimerId = Scope.TimerId.CalcPjInit;
                    Model.Data.JitterGraphManager.MessageInformation(2u, 0L);
                }
                else
                {
                    Model.Data.PatternSearchPJCalcFlag = false;
                }
            }
        }
        #endregion
        #region JitterProc Functions
        /// <summary>
        /// Step 0. Clears the graphs and shows the processing state only on graphs that
        /// PatternSearchGraphCheck accepts. It then resets the jitter parameters and the wait-state
        /// string, selects infinite accumulation with a time-based limit, and zeroes every sample,
        /// pattern, waveform and elapsed counter.
        /// </summary>
        int InitPatternSearch()
        {
            Model.Data.JitterGraphManager.ClearData();
            foreach (var graph in Model.Data.JitterGraphManager.GraphTable)
            {
                if (Model.Data.JitterGraphManager.PatternSearchGraphCheck(graph.GraphKind))
                {
                    graph.GraphControl.ShowNowProcessing(true);
                }
            }
            Model.Data.JitterGraphManager.UpdateActiveGraphImage();
            Model.AdvancedJitterCoherentEyeDisplay(false);
            Model.Data.InitJitterParam();
            Model.Data.WaitStateString.Restart();
            // Acquisition Type
            Model.JitterAccumulationType = Scope.AccumulationType.Infinite;
            Model.JitterSamplingLimitType = Scope.SamplingLimitType.Time;
            Model.JitterTotalSampleCount = 0;
            Model.JitterTotalPatternCount = 0;
            Model.JitterElapsed = (double)(0);
            Model.JitterTotalWaveformCount = 0;
            return 0;
        }
        /// <summary>
        /// Step 1. Copies the user's current acquisition, per-channel, math, rise/fall, skew and
        /// rate settings into the Save fields before later steps overwrite them.
        /// </summary>
        public int ParamSaveEyePulse()
        {
            Model.Data.SaveNumberofSample = Model.Data.NumberOfSamples;           // Number of sample
            Model.Data.SaveBitonScreen = Model.Data.BitScale;                     // Bit on screen
            Model.Data.SaveTimeOffset = Model.Data.BitOffset;                     // Time offset
            Model.Data.SavePatternLength = Model.Data.PatternLength;              // Test pattern
            Model.Data.SaveChannelA = Model.Data[Scope.Channel.A].Enabled;
            Model.Data.SaveChannelB = Model.Data[Scope.Channel.B].Enabled;
            Model.Data.SaveChannelC = Model.Data[Scope.Channel.C].Enabled;
            Model.Data.SaveChannelD = Model.Data[Scope.Channel.D].Enabled;
            Model.Data.SaveInnerActiveChannel = Model.Data.InnerActiveChannel;
            Model.Data.SaveScaleChA = Model.Data[Scope.Channel.A].Scale;        // Voltage Scale 
            Model.Data.SaveScaleChB = Model.Data[Scope.Channel.B].Scale;
            Model.Data.SaveScaleChC = Model.Data[Scope.Channel.C].Scale;
            Model.Data.SaveScaleChD = Model.Data[Scope.Channel.D].Scale;
            Model.Data.SaveScaleOffsetChA = Model.Data[Scope.Channel.A].ScaleOffset; // Offset
            Model.Data.SaveScaleOffsetChB = Model.Data[Scope.Channel.B].ScaleOffset;
            Model.Data.SaveScaleOffsetChC = Model.Data[Scope.Channel.C].ScaleOffset;
            Model.Data.SaveScaleOffsetChD = Model.Data[Scope.Channel.D].ScaleOffset;
            Model.Data.SaveAttenuationChA = Model.Data[Scope.Channel.A].ExternalAttenuation; // Attenuation
            Model.Data.SaveAttenuationChB = Model.Data[Scope.Channel.B].ExternalAttenuation;
            Model.Data.SaveAttenuationChC = Model.Data[Scope.Channel.C].ExternalAttenuation;
            Model.Data.SaveAttenuationChD = Model.Data[Scope.Channel.D].ExternalAttenuation;
            Model.Data.SaveChannelMath = Model.Data.ChannelMathEnabled;                    // Math S On/Off
            Model.Data.SaveChannelMathDefine = Model.Data.ChannelMathCalculationType;      // Math Exp
            Model.Data.SaveChannelMathScale = Model.Data.ChannelMathScale;                 // Math Scale
            Model.Data.SaveChannelMathOffset = Model.Data.ChannelMathOffset;               // Math Offset
            Model.Data.SaveAccumulationTypeChA = Model.Data[Scope.Channel.A].AccumulationType;
            Model.Data.SaveAccumulationTypeChB = Model.Data[Scope.Channel.B].AccumulationType;
            Model.Data.SaveAccumulationTypeChC = Model.Data[Scope.Channel.C].AccumulationType;
            Model.Data.SaveAccumulationTypeChD = Model.Data[Scope.Channel.D].AccumulationType;
            Model.Data.SaveRiseFallTime = Model.Data.RiseFallTime;                               // Rise or Fall Time
            Model.Data.SaveTrTfCorrection = Model.Data.RiseFallTimeCorrectionEnabled;          // Rise or Fall Time
            Model.Data.SaveSkewChA = Model.Data[Scope.Channel.A].Delay;
            Model.Data.SaveSkewChB = Model.Data[Scope.Channel.B].Delay;
            Model.Data.SaveSkewChC = Model.Data[Scope.Channel.C].Delay;
            Model.Data.SaveSkewChD = Model.Data[Scope.Channel.D].Delay;
            Model.Data.SaveClockRate = Model.Data.ClockRate;                     // Clock
            Model.Data.SaveDivideRatio = Model.Data.DivideRatio;                 // Divide ratio
            Model.Data.SaveDataRate = Model.Data.DataRate;                    // Data rate
            // Pattern Length Tracking
            if (Model.Data.PatternLengthTrackingEnabled)
            {
                Model.Data.psPatternTrackingEnable = true;
                UpdatePatternLengthTrackingEnabled(false);
            }
            return 0;
        }
        /// <summary>
        /// Step 10. Halts sampling on all channels after the measurement steps that needed it
        /// running.
        /// </summary>
        public int ScopeSamplingStop()
        {
            StopMeasurement(Scope.Channels.AllChannels);
            return 0;
        }
        /// <summary>
        /// Step 3. The bitrate expression reduces to ClockFrequency × ClockFrequencyMultiplier ÷
        /// 100. For example, a frequency of 1,000,000 with multiplier 2 gives 1000, then 10, then
        /// 20, then 20,000.
        /// </summary>
        public int PreProcessPatternSearch()
        {
            Model.Data.JitterParam.PrmJitBitrate = Model.Data.Firmware.ClockFrequency / 1000.0 / 100.0
                * Model.Data.Firmware.ClockFrequencyMultiplier * 1000.0;
            Model.Data.JitterParam.PrmJitDivideRatio = Model.Data.Firmware.ClockFrequencyMultiplier;
            Model.Data.JitterParam.PrmJitTestpatternLength = Model.Data.PatternLength;
            Model.Data[Model.Data.AdvancedJitterMeasureChannel].AccumulationType =
                Scope.AccumulationType.Infinite;
            // "Coherent Eye" mode 
            Model.UpdateSamplingMode(Scope.SamplingMode.CoherentEye);
            // Rise and Fall Time "90% - 10%" 
            UpdateRiseFallTime(Scope.RiseFallTime.Pct_90_10);
            // With channel math on, all four channel delays are zeroed and the time dialog values
            // are refreshed.
            if (Model.Data.ChannelMathEnabled)
            {
                Model.Data[Scope.Channel.A].Delay = 0.0;
                Model.Data[Scope.Channel.B].Delay = 0.0;
                Model.Data[Scope.Channel.C].Delay = 0.0;
                Model.Data[Scope.Channel.D].Delay = 0.0;
                TimeDialog.GetValues();
            }
            ScopeMainView.ParamChanged_ClearDisplay(Scope.Channels.AllChannels);
            return 0;
        }
        /// <summary>
        /// Step 2. Enables only InnerActiveChannel and disables the other channels. It then copies
        /// the measure target and the measure channel's accumulation type and sampling limit into
        /// the jitter model.
        /// </summary>
        public int ScopePatternSearchActiveChanel()
        {
            foreach (var ch in Scope.ChannelArray)
            {
                if (ch == Model.Data.InnerActiveChannel)
                {
                    UpdateChannelEnabled(ScopeExtension.ToChannelType(ch), true);
                }
                else
                {
                    UpdateChannelEnabled(ScopeExtension.ToChannelType(ch), false);
                }
            }

            Model.Data.AdvancedJitterMeasureTarget = Model.Data.PrmJitMeasTarget;
            Model.JitterAccumulationType = Model.Data[Model.Data.AdvancedJitterMeasureChannel].AccumulationType;
            Model.JitterSamplingLimitType = Model.Data[Model.Data.AdvancedJitterMeasureChannel].SamplingLimitType;
            ScopeMainView.UpdateView();
            return 0;
        }
        public int ScopeSamplingRun()
        {
            // Starts only when not already running, so entering this step while sampling continues
            // leaves the acquisition untouched.
            if (!Model.Running)
            {
                StartMeasurement(Scope.Channels.AllChannels);
            }
            return 0;
        }
        public int ScopeEYEMode()
        {
            // Eye
            Model.UpdateSamplingMode(Scope.SamplingMode.Eye);
            // Rise and Fall Time Correction
            UpdateRiseFallTimeCorrectionEnabled(false);
            ScopeMainView.ParamChanged_ClearDisplay(Scope.Channels.AllChannels);
            return 0;
        }
        public int ScopeMeasureTypeAmpTime()
        {
            // on
            UpdateAmplitudeTimeDisplayResult(true);
            return 0;
        }
        /// <summary>
        /// Step 8. Samples the questionable-eye warning 20 times, 10 ms apart, which takes about
        /// 200 ms. A tie such as 10 bad and 10 good passes. With 11 bad and 9 good it records
        /// ErrQuesEye and returns -1; DoJitterProcTask then skips the Exception flag and jumps to
        /// EndSequenceStart.
        /// </summary>
        public int ScopeQuestionableEyeLoop()
        {
            // Questionable Eye?
            int badcount = 0, goodcount = 0;
            for (int i = 0; i < 20; i++)
            {
                if (Model[Model.Data.AdvancedJitterMeasureChannel].HasAnySourceQuestionableWarning)
                {
                    badcount++;
                }
                else
                {
                    goodcount++;
                }
                Thread.Sleep(10);
            }
            // The coherent eye display is switched on before the verdict, so it is shown even when
            // the check fails.
            if (Model.Data.PatternSearchEnable)
            {
                Model.AdvancedJitterCoherentEyeDisplay(true);
            }

            if (badcount > goodcount)
            {
                Model.Data.psStoppedMeasurementInfo |= Scope.StoppedInfo.ErrQuesEye;
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// Step 6. After the full auto scale, it recomputes the bitrate and divide ratio with the
        /// same formula as PreProcessPatternSearch, using the firmware values read at that point.
        /// </summary>
        public int ScopeAutoScale()
        {
            RunAutoScale(Scope.AutoScaleType.Full);
            Model.Data.AdvancedJitterAmpTimeEnable = true;
            Model.Data.JitterParam.PrmJitBitrate = Model.Data.Firmware.ClockFrequency / 1000.0 / 100.0
                * Model.Data.Firmware.ClockFrequencyMultiplier * 1000.0;
            Model.Data.JitterParam.PrmJitDivideRatio = Model.Data.Firmware.ClockFrequencyMultiplier;
            return 0;
        }
        /// <summary>
        /// Step 12. Stops sampling, then derives a coherent pattern length from the bitrate, divide
        /// ratio and test pattern length. Only results from 1 to 32767 inclusive are applied;
        /// anything else returns -1, which sends the sequence to EndSequenceStart. After a
        /// successful update it waits one second before returning.
        /// </summary>
        public int SetScopeParameterPatternSearch()
        {
            //Sampling STOP
            StopMeasurement(Scope.Channels.AllChannels);
            double prmJitBitrate = Model.Data.JitterParam.PrmJitBitrate;
            long prmJitDivideRatio = (long)Model.Data.JitterParam.PrmJitDivideRatio;
            long prmJitTestpatternLength = Model.Data.JitterParam.PrmJitTestpatternLength;
            // calculate coherent_patternlength
            Model.Data.psCoherentPatternlen = CalcCoherentPatternlength(
                prmJitBitrate,
                prmJitDivideRatio,
                prmJitTestpatternLength,
                1L);
            if ((Model.Data.psCoherentPatternlen >= 1.0) &&
                (Model.Data.psCoherentPatternlen <= 32767.0))
            {
                //  Pattern Length Set
                Model.Data.PatternLength = (int)Model.Data.psCoherentPatternlen;
                Model.Data.psCoherentPatternlenBackup = (long)Model.Data.psCoherentPatternlen;
                ScopeMainView.ParamChanged_ClearDisplay(Scope.Channels.AllChannels);
                TimeDialog.GetValues();
            }
            else
            {
                return -1;
            }
            Thread.Sleep(1000);
            return 0;
        }
        /// <summary>
        /// Step 9. Reads the current One, Zero, Crossing, Rise and Fall results for the active
        /// channel with the equalizer off, turning NaN into 0. It then passes the three levels to
        /// CalcThreshold and clears the amplitude/time flag that ScopeAutoScale set.
        /// </summary>
        public int MakeCrossingRange()
        {
            Model.Data.psVone = 0;
            Model.Data.psVzero = 0;
            Model.Data.psCrossing = 0;
            Model.Data.psRiseTime = 0;
            Model.Data.psFallTime = 0;
            Scope.MeasurementItemType[] type = new Scope.MeasurementItemType[]
            {
                Scope.MeasurementItemType.OneLevel,
                Scope.MeasurementItemType.ZeroLevel,
                Scope.MeasurementItemType.Crossing,
                Scope.MeasurementItemType.RiseTime,
                Scope.MeasurementItemType.FallTime
            };
            double[] tempValue = new double[5];
            for (int j = 0; j < 5; j++)
            {
                double val = Model.Result[Model.Data.InnerActiveChannel][Scope.ReferenceEqualizer.Off].Items[type[j]].Current;
                if (!double.IsNaN(val))
                {
                    tempValue[j] = val;
                }
                else
                {
                    tempValue[j] = 0;
                }
            }
            Model.Data.psVone = tempValue[0];         // One
            Model.Data.psVzero = tempValue[1];        // Zero
            Model.Data.psCrossing = tempValue[2];       // Crossing
            Model.Data.psRiseTime = tempValue[3];       // Rise time
            Model.Data.psFallTime = tempValue[4];       // Fall time
            CalcThreshold(Model.Data.psVone, Model.Data.psVzero, Model.Data.psCrossing, Model.Data.InnerActiveChannel);
            Model.Data.AdvancedJitterAmpTimeEnable = false;
            return 0;
        }
        /// <summary>
        /// Step 13. When CheckScopeSetting returns true, it records ErrPattern and raises the stop
        /// flag but still returns 0. The loop advances to step 14, and JitterInterrupt then
        /// redirects to EndSequenceStart before that step runs.
        /// </summary>
        public int SetScopeParameterPatternSearchSingle()
        {
            double prmJitBitrate = Model.Data.JitterParam.PrmJitBitrate;
            long prmJitDivideRatio = (long)Model.Data.JitterParam.PrmJitDivideRatio;
            if (CheckScopeSetting(prmJitBitrate, prmJitDivideRatio))
            {
                Model.Data.psStoppedMeasurementInfo |= Scope.StoppedInfo.ErrPattern;
                StopJitterProc();
            }
            return 0;
        }
        /// <summary>
        /// Takes effect only between steps, at the next JitterInterrupt. A step that is already
        /// running completes first.
        /// </summary>
        public void StopJitterProc()
        {
            Model.Data.JitterProcStopFlag = true;
        }
        public bool IsRunProcess()
        {
            return Model.Data.psRunProcess;
        }
        public void SetRunProcess(bool flag)
        {
            Model.Data.psRunProcess = flag;
        }
        /// <summary>
        /// Step 11. Switches to coherent eye with a variable test pattern and no accumulation on
        /// the measure channel, then clears the display.
        /// </summary>
        public int ScopeCoherentEyeMode()
        {
            // "Coherent Eye" mode 
            Model.UpdateSamplingMode(Scope.SamplingMode.CoherentEye);
            Model.Data.TestPattern = Scope.TestPattern.Variable;
            Model.Data[Model.Data.AdvancedJitterMeasureChannel].AccumulationType = Scope.AccumulationType.None;
            ScopeMainView.ParamChanged_ClearDisplay(Scope.Channels.AllChannels);
            return 0;
        }
        /// <summary>
        /// Steps 14 and 27. Sampling is stopped while bit scale and sample counts change, and
        /// restarted afterwards so MakeEdgeModel has fresh traces to read.
        /// </summary>
        public int PreMakeEdgeModel()
        {
            StopMeasurement(Scope.Channels.AllChannels);
            Model.Data.BitScale = 127;
            Model.Data.CustomNumberOfSamples = 8192;
            Model.Data.MaxNumberOfSamples = 8128;
            if (Model.Data.PrecisionTrigger.Enabled)
            {
                Model.Data.PrecisionTrigger.ResetSlewRate();
            }
            StartMeasurement(Scope.Channels.AllChannels);
            return 0;
        }
        /// <summary>
        /// Steps 15 and 28. GetTraceData results 1 and 2 are passed through so the loop repeats
        /// this step; any other non-zero result becomes -1. The first successful pass builds the
        /// edge model with mode 0 and sets psEdgeCreateFinsh; later passes use mode 1. Passes are
        /// counted in psOffsetAdjustTime: the first two return 2, and the third resizes the
        /// acquisition and returns 0.
        /// </summary>
        public int MakeEdgeModel()
        {
            int ret = GetTraceData(Model.Data.psCalcSampleData);
            if (ret != 0)
            {
                if (ret == 2)
                {
                    return 2;
                }
                else if (ret == 1)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
            long calcch;
            // Channels A to D map to sample indexes 0 to 3. Differential uses index 0, and any
            // other target fails the step.
            switch (Model.Data.PrmJitMeasTarget)
            {
                case Scope.PrmJitMeasTarget.ChannelA:
                    calcch = 0L;
                    break;
                case Scope.PrmJitMeasTarget.ChannelB:
                    calcch = 1L;
                    break;
                case Scope.PrmJitMeasTarget.ChannelC:
                    calcch = 2L;
                    break;
                case Scope.PrmJitMeasTarget.ChannelD:
                    calcch = 3L;
                    break;
                case Scope.PrmJitMeasTarget.Differential:
                    calcch = 0L;
                    break;
                default:
                    return -1;
            }
            Model.Data.psCalcSampleData[calcch].DataIndex = -1;
            if (!Model.Data.psEdgeCreateFinsh)
            {
                CalcEdgeModel(Model.Data.psCalcSampleData[calcch].Sample,
                    Model.Data.psCalcSampleData[calcch].Sample.Length,
                    calcch,
                    Model.Data.psbitpatternlen,
                    0L);
                Model.Data.psEdgeCreateFinsh = true;
            }
            else
            {
                CalcEdgeModel(Model.Data.psCalcSampleData[calcch].Sample,
                    Model.Data.psCalcSampleData[calcch].Sample.Length,
                    calcch,
                    Model.Data.psbitpatternlen,
                    1L);
            }
            Model.Data.psOffsetAdjustTime++;
            if (Model.Data.psOffsetAdjustTime >= 3)
            {
                // sampling stop
                StopMeasurement(Scope.Channels.AllChannels);
                Model.Data.FirmwareBitOffset = 0;
                Model.Data.psOffsetAdjustTime = 0;						//Loop end
                //Bit on Screen, Number of Sample set PJ Graph
                int setnumberofscreen, setnumberofsample;
                // If the pattern is longer than 8192, one full pattern fills the screen. Otherwise
                // the screen is the largest multiple of the pattern length not above 8192. For a
                // length of 127, 8192 % 127 is 64, giving 8128.
                if (Model.Data.JitterParam.PrmJitTestpatternLength >
                    8192)
                {
                    setnumberofscreen = Model.Data.JitterParam.PrmJitTestpatternLength;
                    setnumberofsample = setnumberofscreen;
                }
                else
                {
                    setnumberofscreen =
                        8192 -
                        8192 %
                        Model.Data.JitterParam.PrmJitTestpatternLength;
                    setnumberofsample = setnumberofscreen;
                }
                // The PJ setting overrides the computed sizes with a 16384 bit screen and 8192
                // samples.
                if (Model.Data.psCalcPJSetting)
                {
                    setnumberofscreen = 16384;
                    setnumberofsample = 8192;
                }
                Model.Data.psSetBitonScreen = setnumberofscreen;
                Model.Data.psSetNumberofSample = setnumberofsample;
                Model.Data.BitScale = (ushort)setnumberofscreen;
                TimeDialog.GetValues();
                Model.Data.CustomNumberOfSamples = setnumberofsample;
                Model.Data.MaxNumberOfSamples = setnumberofsample;
                if (Model.Data.PrecisionTrigger.Enabled)
                {
                    Model.Data.PrecisionTrigger.ResetSlewRate();
                }
                Model.Data.psCalcSampleData[calcch].DataIndex = -1;
                // sampling start
                StartMeasurement(Scope.Channels.AllChannels);
                return 0;
            }
            else
            {
                return 2;
            }
        }
        /// <summary>
        /// Steps 16 and 29. Restarts sampling with a bit scale of 1 for the time offset centre
        /// search that follows.
        /// </summary>
        public int PreSearchTimeOffsetCenter()
        {
            StopMeasurement(Scope.Channels.AllChannels);
            Model.Data.BitScale = 1;
            StartMeasurement(Scope.Channels.AllChannels);
            return 0;
        }
        #endregion
    }
}
