/*
 * This is part of the main waveform form, covering its jitter screen. JitterFormResult builds the
 * 24-entry jitter graph table in Presenter.Model.Data, hands it and the four active-area buttons
 * to a new ScopeJitterGraphManager, and picks the starting graphs. The click handlers read the
 * manager's active full-screen graph to choose a channel-specific parameter ID or update target,
 * then pass the flipped or selected value to the presenter. JitterUpdateView and the other public
 * update methods can be called from any thread; they re-run themselves on the UI thread and redraw
 * the toggle buttons from model parameters. JitterFormResult must run before any handler, because
 * the handlers index JitterGraphTbl and use JitterGraphManager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ApplicationWaveForm
{
    /// <summary>
    /// メイン画面
    /// </summary>
    internal partial class WaveFormResult : ScopeMainFormBase
    {
        /// <summary>
        /// Every jitter handler in this file goes through Presenter.Model.Data, so Presenter must
        /// be set before JitterFormResult or any of these handlers runs.
        /// </summary>
        public ScopePresenter Presenter { get; private set; }

        public SettingDialogBase CurrentSettingDialog { get; private set; }
        public QuickMenuBase CurrentQuickMenu { get; private set; }
        public Control CurrentWaveFormControl { get; private set; }
        public MeasurementViewBase CurrentLeftResultControl { get; private set; }
        public MeasurementViewBase CurrentResultControl { get; private set; }

        internal double goffset = 0;
        internal bool ReadFromBitmap = false;
        internal bool ZoomUp = false;
        internal bool DDSFPGAConnected = false;
        internal bool DDSFPGA2Connected = false;
        internal bool DummyScopeBoardConnected = false;

        LocalWindowsHook hook;
        private bool ShiftKeyDown;
        private bool _Activated;

        /// <summary>
        /// TJ Estimate HistogramのRJ/PJチェックボックス(CH A～D)のパラメータID
        /// </summary>
        private const ScopeParameterID TJEstimateHistogramRJPJCheckboxCHA = (ScopeParameterID)16777294;
        /// <summary>
        /// Channel B counterpart of the constant above. JitterUpdateView reads it to set the
        /// channel B RJ/PJ toggle's Checked state and ON/OFF text.
        /// </summary>
        private const ScopeParameterID TJEstimateHistogramRJPJCheckboxCHB = (ScopeParameterID)33554510;
        /// <summary>
        /// Channel C counterpart. JitterUpdateView reads it for the channel C RJ/PJ toggle.
        /// </summary>
        private const ScopeParameterID TJEstimateHistogramRJPJCheckboxCHC = (ScopeParameterID)67108942;
        /// <summary>
        /// Channel D counterpart. JitterUpdateView reads it for the channel D RJ/PJ toggle.
        /// </summary>
        private const ScopeParameterID TJEstimateHistogramRJPJCheckboxCHD = (ScopeParameterID)134217806;

        /// <summary>
        /// Measure Markerのドラッグ方向
        /// </summary>
        enum MarkerHistDragModes
        {
            None,
            All,
            Start,
            End,
            MarkerX1,
            MarkerX2,
            MarkerY1,
            MarkerY2,
            HistogramAll,
            HistogramX1,
            HistogramX2,
            HistogramY1,
            HistogramY2,
            MaskAlignMarkerX1,
            MaskAlignMarkerXDelta,
            MaskAlignMarkerY1,
            MaskAlignMarkerYDelta
        }

        /// <summary>
        /// Measure Markerのドラッグ方向
        /// </summary>
        private MarkerHistDragModes MarkerHistDragMode;

        /// <summary>
        /// ドラッグ開始位置のスコープ画面左上からのオフセット
        /// </summary>
        private Point HistAllOffset;

        /// <summary>
        /// drag開始時の波形画面ピクセルでの大きさ
        /// </summary>
        private Size HistStartSize;

        /// <summary>
        /// Ctrlキーが押下されているかいないか
        /// </summary>
        private bool CtrlDown;

        /// <summary>
        /// Altkeyが押下されているかいないか
        /// </summary>
        private bool AltDown = false;

        /// <summary>
        /// UIの表示の更新を止めているかどうか
        /// </summary>
        public bool IsStopUpdateView { get; private set; }

        internal Measurement myMeasurement;
        internal MeasurementAmplitudeTime myMeasurementAmplitudeTime;
        internal MeasurementHistogram myMeasurementHistogram;
        internal MeasurementMaskTest myMeasurementMaskTest;
        internal MeasurementMarker myMeasurementMarker;
        internal MeasurementAmplitudeTimeHistogram myMeasurementAmplitudeTimeHistogram;
        internal MeasurementAmplitudeTimeMask myMeasurementAmplitudeTimeMask;
        internal InformationView myInformationView;
        internal MeasurementMaskTestAll myMeasurementMaskTestAll;
        internal MeasurementMaskTestAllHalf myMeasurementMaskTestAllHalf;
        internal MeasurementAmplitudeTimeMaskTestAll myMeasurementAmplitudeTimeMaskTestAll;
        internal MeasurementAmplitudeTimeFor32Items myMeasurementAmplitudeTimeFor32Items;
        /// <summary>
        /// Starts null, so the debug window is not created when the form is constructed.
        /// </summary>
        DebugForm debugForm = null;

        private System.ComponentModel.IContainer components;
        private PictureBox pictureBoxWaveForm;
        private BertWaveChButton buttonChAOnOff;
        private BertWaveChButton buttonChBOnOff;
        private BertWaveButton buttonSetup;
        private BertWaveButton buttonMeasure;
        private BertWaveButton buttonAmplitude;
        private BertWaveButton buttonTime;
        private BertWaveButton buttonClearDisplay;
        private BertWaveToggleButton buttonMarkerDisplay;
        private BertWaveButton buttonSwitchResultArea;
        internal BertWaveToggleButton buttonSampling;
        internal BertWaveButton buttonAutoscale;
        private BertWaveToggleButton buttonHistogram;
        /// <summary>
        /// The NoClipChildrentPanel fields named setup... are stored as SetupAreaView on jitter
        /// graph table entries in JitterFormResult. The handlers below bring them to the front and
        /// give them focus after a button press.
        /// </summary>
        private NoClipChildrentPanel setupTjEstimateHistogramCHA;
        private BertWavePanelToggleButton buttonTJEstimateHistogramChARJPJ;
        private Label labelTJEstimateHistogramChA;
        private NoClipChildrentPanel setupTjEstimateHistogramCHB;
        private Label labelTJEstimateHistogramChB;
        private BertWavePanelToggleButton buttonTJEstimateHistogramChBRJPJ;
        private NoClipChildrentPanel setupBathtubCHA;
        private Label labelBathtubChA;
        private BertWaveSelectButton buttonBathtubChATJBer;
        private NoClipChildrentPanel setupBathtubCHB;
        private BertWaveSelectButton buttonBathtubChBTJBer;
        private Label labelBathtubChB;
        private NoClipChildrentPanel setupBathtubNormal;
        private BertWaveSelectButton buttonBathtubNormalTJBer;
        private Label labelBathtubNormal;
        private NoClipChildrentPanel setupDdjHistogram;
        private Label labelDDJHistogramFallEdge;
        private BertWavePanelToggleButton buttonDDJHistogramFallEdge;
        private Label labelDDJHistogramRiseEdge;
        private BertWavePanelToggleButton buttonDDJHistogramRiseEdge;
        private Label labelDDJHistogramAllEdge;
        private BertWavePanelToggleButton buttonDDJHistogramAllEdge;
        private NoClipChildrentPanel setupDdjVsBit;
        private BertWavePanelButton buttonDDJvsBitEarliestEdge;
        private BertWavePanelButton buttonDDJvsBitLatestEdge;
        private BertWavePanelButton buttonDDJvsBitOffsetRight;
        private BertWavePanelButton buttonDDJvsBitCenter;
        private BertWavePanelButton buttonDDJvsBitOffsetLeft;
        private BertWavePanelButton buttonDDJvsBitZoomOut;
        private BertWavePanelButton buttonDDJvsBitZoomIn;
        private NoClipChildrentPanel setupPjVsFrequency;
        private NoClipChildrentPanel setupRjpjHistogram;
        private Label labelRJPJHistogram;
        private BertWavePanelToggleButton buttonRJPJHistogramEstimateRJPJ;
        private NoClipChildrentPanel setupTjHistogram;
        private NoClipChildrentPanel setupCompositeHistogram;
        private BertWaveToggleButton buttonScaleOffset;
        private BertWaveToggleButton buttonGraph;
        private BertWavePanelToggleButton buttonPJCalculate;
        internal PictureBox pictureBoxMagnify;
        /// <summary>
        /// graphActiveArea1 to graphActiveArea4 are passed in this order as the four button slots
        /// to JitterGraphManager.Initialize. They are the thumbnail areas for up to four active
        /// graphs.
        /// </summary>
        private BertWaveButton graphActiveArea1;
        private BertWaveButton graphActiveArea2;
        private BertWaveButton graphActiveArea3;
        private BertWaveButton graphActiveArea4;
        private NoClipChildrentPanel setupBathtubCHC;
        private BertWaveSelectButton buttonBathtubChCTJBer;
        private Label labelBathtubCHC;
        private NoClipChildrentPanel setupBathtubCHD;
        private BertWaveSelectButton buttonBathtubChDTJBer;
        private Label labelBathtubCHD;
        private NoClipChildrentPanel setupTjEstimateHistogramCHC;
        private Label labelTjEstimateHistogramCHC;
        private BertWavePanelToggleButton buttonTJEstimateHistogramChCRJPJ;
        private NoClipChildrentPanel setupTjEstimateHistogramCHD;
        private Label labelTjEstimateHistogramCHD;
        private BertWavePanelToggleButton buttonTJEstimateHistogramChDRJPJ;
        private BertWaveChButton buttonChCOnOff;
        private BertWaveChButton buttonChDOnOff;
        internal BertWaveButton buttonAllSelect;
        private BertWaveToggleButton buttonToggleOverlap;
        private BertWaveToggleButton buttonToggleSingle;
        private BertWaveToggleButton buttonToggleTile;
        private PictureBox pictureSamplingStatusChB;
        private PictureBox pictureSamplingStatusChA;
        private PictureBox pictureSamplingStatusChC;
        private PictureBox pictureSamplingStatusChD;
        private Label labelControlTarget;
        private PictureBox pictureAllSelect;
        private PictureBox pictureSampling;
        private PictureBox pictureAutoScale;
        private PictureBox pictureClear;
        private PictureBox pictureRunCalculateAutoscale;
        internal BertWaveButton buttonRunCalculateAutoScale;

        /// <summary>
        /// ジッタの初期化
        /// </summary>
        internal void JitterFormResult()
        {
            // Clears both running flags before the table is rebuilt, so nothing sees a running
            // state that refers to the old graph objects.
            Presenter.Model.Data.JitterProcTaskRunning = false;
            Presenter.Model.Data.AdvancedJitterRunning = false;

            // Each call replaces the list, and entries get their index from the order of the Add
            // calls below. Code elsewhere uses fixed indices: JitterGraphTbl[7] must stay the DDJ
            // vs Bit graph, so inserting or reordering entries here breaks the DDJ vs Bit buttons.
            Presenter.Model.Data.JitterGraphTbl = new List<JitterGraphList>();

            JitterGraphList item;
            // ジッタ計測用のグラフリストを配列に設定する(ジッタ計測でUIを一部変更した方はグラフもUIも変更する必要がある)
            item = new JitterGraphList();
            // Index 0 is the combined full-screen eye pattern. It is the only entry given m_bFull
            // = true here, and like the per-channel eye patterns it has no setup panel.
            item.GraphControl = new GraphEyePattern(Presenter, item);
            item.GraphControl.m_bFull = true;
            item.SetupAreaView = null;
            item.GraphKind = GraphKind.FullScreenEyePattern;
            Presenter.Model.Data.JitterGraphTbl.Add(item);

            item = new JitterGraphList();
            // Index 1 is the TJ histogram for both channels, shown with the TJ histogram setup
            // panel.
            item.GraphControl = new GraphTjHistogram(Presenter, item);
            item.SetupAreaView = setupTjHistogram; //横
            item.GraphKind = GraphKind.BothTjHistogram;
            Presenter.Model.Data.JitterGraphTbl.Add(item);

            item = new JitterGraphList();
            // Indices 2 and 3 are the per-channel TJ estimate histograms for A and B. Each gets
            // its own setup panel, because the RJ/PJ toggle is stored per channel.
            item.GraphControl = new GraphTjEstimateHistogram(Scope.Channel.A, Presenter, item);
            item.SetupAreaView = setupTjEstimateHistogramCHA; //縦
            item.GraphKind = GraphKind.HistogramTIECHA;
            Presenter.Model.Data.JitterGraphTbl.Add(item);

            item = new JitterGraphList();
            item.GraphControl = new GraphTjEstimateHistogram(Scope.Channel.B, Presenter, item);
            item.SetupAreaView = setupTjEstimateHistogramCHB; //縦
            item.GraphKind = GraphKind.HistogramTIECHB;
            Presenter.Model.Data.JitterGraphTbl.Add(item);

            item = new JitterGraphList();
            // Index 4 is the RJ/PJ histogram. GetCurrentGraphParamID and GetUpdateTarget treat it
            // as the channel-independent Advanced case.
            item.GraphControl = new GraphRjpjHistogram(Presenter, item);
            item.SetupAreaView = setupRjpjHistogram;//縦
            item.GraphKind = GraphKind.HistogramRJPJ;
            Presenter.Model.Data.JitterGraphTbl.Add(item);

            item = new JitterGraphList();
            // Index 5 is the DDJ histogram. Its three edge toggles are handled by the
            // buttonDDJHistogram...Edge_Click handlers.
            item.GraphControl = new GraphDdjHistogram(Presenter, item);
            item.SetupAreaView = setupDdjHistogram;
            item.GraphKind = GraphKind.HistogramDDJ;
            Presenter.Model.Data.JitterGraphTbl.Add(item);
            // ここまでジッタ値の変更に応じて追加していく

            item = new JitterGraphList();
            // Index 6 is the composite histogram.
            item.GraphControl = new GraphCompositeHistogram(Presenter, item);
            item.SetupAreaView = setupCompositeHistogram;
            item.GraphKind = GraphKind.HistogramComposite;
            Presenter.Model.Data.JitterGraphTbl.Add(item);

            item = new JitterGraphList();
            // Index 7 is the DDJ vs Bit graph, which the zoom, offset and edge buttons reach
            // directly through JitterGraphTbl[7].
            item.GraphControl = new GraphDdjVsBit(Presenter, item);
            item.SetupAreaView = setupDdjVsBit;
            item.GraphKind = GraphKind.ScatterGraphDDJvsBit;
            Presenter.Model.Data.JitterGraphTbl.Add(item);

            item = new JitterGraphList();
            // Index 8 is the total bathtub curve, built without a channel argument. Indices 9 and
            // 10 use the channel overload for A and B.
            item.GraphControl = new GraphBathtub(Presenter, item);
            item.SetupAreaView = setupBathtubNormal;
            item.GraphKind = GraphKind.TotalBathtubCurve;
            Presenter.Model.Data.JitterGraphTbl.Add(item);

            item = new JitterGraphList();
            item.GraphControl = new GraphBathtub(Scope.Channel.A, Presenter, item);
            item.SetupAreaView = setupBathtubCHA;
            item.GraphKind = GraphKind.BathtubCurveCHA;
            Presenter.Model.Data.JitterGraphTbl.Add(item);

            item = new JitterGraphList();
            item.GraphControl = new GraphBathtub(Scope.Channel.B, Presenter, item);
            item.SetupAreaView = setupBathtubCHB;
            item.GraphKind = GraphKind.BathtubCurveCHB;
            Presenter.Model.Data.JitterGraphTbl.Add(item);

            item = new JitterGraphList();
            // Index 11 is the PJ vs frequency graph, whose panel is raised by the PJ calculate
            // handlers.
            item.GraphControl = new GraphPjVsFrequency(Presenter, item);
            item.SetupAreaView = setupPjVsFrequency;
            item.GraphKind = GraphKind.HistogramPjJitter;
            Presenter.Model.Data.JitterGraphTbl.Add(item);


            item = new JitterGraphList();
            // Channels C and D are appended after the A/B block: TJ estimate at 12 and 13, bathtub
            // at 14 and 15. Their indices are therefore not next to the A/B entries (2, 3, 9, 10).
            item.GraphControl = new GraphTjEstimateHistogram(Scope.Channel.C, Presenter, item);
            item.SetupAreaView = setupTjEstimateHistogramCHC; //縦
            item.GraphKind = GraphKind.HistogramTIECHC;
            Presenter.Model.Data.JitterGraphTbl.Add(item);

            item = new JitterGraphList();
            item.GraphControl = new GraphTjEstimateHistogram(Scope.Channel.D, Presenter, item);
            item.SetupAreaView = setupTjEstimateHistogramCHD; //縦
            item.GraphKind = GraphKind.HistogramTIECHD;
            Presenter.Model.Data.JitterGraphTbl.Add(item);

            item = new JitterGraphList();
            item.GraphControl = new GraphBathtub(Scope.Channel.C, Presenter, item);
            item.SetupAreaView = setupBathtubCHC;
            item.GraphKind = GraphKind.BathtubCurveCHC;
            Presenter.Model.Data.JitterGraphTbl.Add(item);

            item = new JitterGraphList();
            item.GraphControl = new GraphBathtub(Scope.Channel.D, Presenter, item);
            item.SetupAreaView = setupBathtubCHD;
            item.GraphKind = GraphKind.BathtubCurveCHD;
            Presenter.Model.Data.JitterGraphTbl.Add(item);

            item = new JitterGraphList();
            // Indices 16 to 19 are the per-channel eye patterns A to D with the reference
            // equalizer Off.
            item.GraphControl = new GraphEyePatternChannel(Presenter, item, Scope.Channel.A, Scope.ReferenceEqualizer.Off);
            item.SetupAreaView = null;
            item.GraphKind = GraphKind.FullScreenEyePatternCHA;
            Presenter.Model.Data.JitterGraphTbl.Add(item);

            item = new JitterGraphList();
            item.GraphControl = new GraphEyePatternChannel(Presenter, item, Scope.Channel.B, Scope.ReferenceEqualizer.Off);
            item.SetupAreaView = null;
            item.GraphKind = GraphKind.FullScreenEyePatternCHB;
            Presenter.Model.Data.JitterGraphTbl.Add(item);

            item = new JitterGraphList();
            item.GraphControl = new GraphEyePatternChannel(Presenter, item, Scope.Channel.C, Scope.ReferenceEqualizer.Off);
            item.SetupAreaView = null;
            item.GraphKind = GraphKind.FullScreenEyePatternCHC;
            Presenter.Model.Data.JitterGraphTbl.Add(item);

            item = new JitterGraphList();
            item.GraphControl = new GraphEyePatternChannel(Presenter, item, Scope.Channel.D, Scope.ReferenceEqualizer.Off);
            item.SetupAreaView = null;
            item.GraphKind = GraphKind.FullScreenEyePatternCHD;
            Presenter.Model.Data.JitterGraphTbl.Add(item);

            item = new JitterGraphList();
            // Indices 20 to 23 repeat channels A to D with the reference equalizer On, which gives
            // 24 entries in total.
            item.GraphControl = new GraphEyePatternChannel(Presenter, item, Scope.Channel.A, Scope.ReferenceEqualizer.On);
            item.SetupAreaView = null;
            item.GraphKind = GraphKind.FullScreenEyePatternCHA_REQ_ON;
            Presenter.Model.Data.JitterGraphTbl.Add(item);

            item = new JitterGraphList();
            item.GraphControl = new GraphEyePatternChannel(Presenter, item, Scope.Channel.B, Scope.ReferenceEqualizer.On);
            item.SetupAreaView = null;
            item.GraphKind = GraphKind.FullScreenEyePatternCHB_REQ_ON;
            Presenter.Model.Data.JitterGraphTbl.Add(item);

            item = new JitterGraphList();
            item.GraphControl = new GraphEyePatternChannel(Presenter, item, Scope.Channel.C, Scope.ReferenceEqualizer.On);
            item.SetupAreaView = null;
            item.GraphKind = GraphKind.FullScreenEyePatternCHC_REQ_ON;
            Presenter.Model.Data.JitterGraphTbl.Add(item);

            item = new JitterGraphList();
            item.GraphControl = new GraphEyePatternChannel(Presenter, item, Scope.Channel.D, Scope.ReferenceEqualizer.On);
            item.SetupAreaView = null;
            item.GraphKind = GraphKind.FullScreenEyePatternCHD_REQ_ON;
            Presenter.Model.Data.JitterGraphTbl.Add(item);


            // A new manager is created on each call, so any active-graph selection held by a
            // previous manager is dropped.
            Presenter.Model.Data.JitterGraphManager = new ScopeJitterGraphManager();

            // BertWaveButtonを配列に格納。アクティブ化したグラフ4つまで対応
            BertWaveButton[] gParams = new BertWaveButton[] { graphActiveArea1, graphActiveArea2, graphActiveArea3, graphActiveArea4 };
            // The manager gets the complete table plus the four area buttons. Every later
            // ActiveGraphs or GetActiveFullGraph call relies on this initialization.
            Presenter.Model.Data.JitterGraphManager.Initialize(Presenter.Model.Data.JitterGraphTbl, gParams);

            // The graph table and manager are built in every mode, but graph processing only
            // starts when the sampling mode option is jitter. Otherwise the Graph button is
            // hidden, so the graph screen cannot be reached.
            if (ScopeOptionManager.Instance.IsSettingSamplingModeJitter)
            {
                Presenter.StartJitterGraph();
            }
            else
            {
                buttonGraph.Visible = false;
            }

            // In single-channel mode, slots 0 and 1 receive 17 and 16. Otherwise they receive 16
            // and 17, so only the first two slots swap between the two modes.
            if (Presenter.Model.Data.SingleChannelEnabled)
            {
                Presenter.Model.Data.JitterGraphManager.SetInitializeGraph(Scope.GraphAlgorithm.JitterHistogram, 0, 17);
                Presenter.Model.Data.JitterGraphManager.SetInitializeGraph(Scope.GraphAlgorithm.JitterHistogram, 1, 16);
            }
            else
            {
                Presenter.Model.Data.JitterGraphManager.SetInitializeGraph(Scope.GraphAlgorithm.JitterHistogram, 0, 16);
                Presenter.Model.Data.JitterGraphManager.SetInitializeGraph(Scope.GraphAlgorithm.JitterHistogram, 1, 17);
            }
            // Slots 2 and 3 get the same values, 18 and 19, in both modes.
            Presenter.Model.Data.JitterGraphManager.SetInitializeGraph(Scope.GraphAlgorithm.JitterHistogram, 2, 18);
            Presenter.Model.Data.JitterGraphManager.SetInitializeGraph(Scope.GraphAlgorithm.JitterHistogram, 3, 19);
        }

        /// <summary>
        /// ジッタ画面左の波形グラフをクリックしたとき
        /// </summary>
        public void GraphJitterClick(Object sender, EventArgs e)
        {
            // クリックされた縮小画面を特定して、ジッタ画面結果にフル画面表示する
            foreach (JitterGraphList item in Presenter.Model.Data.JitterGraphManager.ActiveGraphs)
            {
                // Matches by reference equality between the clicked control and each active
                // graph's thumbnail view. The first match wins, and a click on anything that is
                // not an active graph's view changes nothing.
                if (sender.Equals(item.GraphAreaView))
                {
                    // Only the selected kind is stored in the model. The full-screen switch
                    // follows from whatever observes SelectedGraphKind.
                    Presenter.Model.Data.SelectedGraphKind = item.GraphKind;
                    return;
                }
            }
        }

        #region ジッタ画面UI操作処理
        /// <summary>
        /// TJ測定BERを選択したとき
        /// </summary>
        private void buttonTJMeasurementBER_Click(object sender, EventArgs e)
        {
            // Brings the normal bathtub setup panel to the front and focuses it before the modal
            // selection window opens.
            Toolkit.SetWindowOnTop(setupBathtubNormal.Handle);
            Win32APIWrapper.SetFocus(setupBathtubNormal.Handle);

            // If the window is closed without a selection, Selected is false and the BER setting
            // is left unchanged.
            var result = UICommon.ShowSelectWindow(this, Presenter, ScopeParameterID.TJMeasurementBER);
            if (result.Selected)
            {
                // The selected value is cast to int and then to the BER enum. The update is sent
                // to the target derived from the active full-screen graph, for example ChannelC
                // while BathtubCurveCHC is shown.
                Presenter.UpdateTJMeasurementBER(GetUpdateTarget(), (Scope.TJMeasurementBERType)(int)result.Value);
            }
        }

        /// <summary>
        /// Turns a base parameter ID into the one for the active full-screen graph. Example: with
        /// HistogramTIECHB shown, EstimatedRJDJPJHistogram becomes paramID.GetChannelID(Channel.B).
        /// With HistogramRJPJ or TotalBathtubCurve shown, the base ID is returned unchanged.
        /// </summary>
        private ScopeParameterID GetCurrentGraphParamID(ScopeParameterID paramID)
        {
            switch (Presenter.Model.Data.JitterGraphManager.GetActiveFullGraph().GraphKind)
            {
                case GraphKind.HistogramRJPJ:
                case GraphKind.TotalBathtubCurve:
                    return paramID;

                case GraphKind.HistogramTIECHA:
                case GraphKind.BathtubCurveCHA:
                    return paramID.GetChannelID(Scope.Channel.A);

                case GraphKind.HistogramTIECHB:
                case GraphKind.BathtubCurveCHB:
                    return paramID.GetChannelID(Scope.Channel.B);

                case GraphKind.HistogramTIECHC:
                case GraphKind.BathtubCurveCHC:
                    return paramID.GetChannelID(Scope.Channel.C);

                // Every graph kind not listed, including eye patterns and DDJ graphs, maps to
                // channel D.
                default:
                    return paramID.GetChannelID(Scope.Channel.D);
            }
        }

        /// <summary>
        /// Uses the same grouping as GetCurrentGraphParamID: RJ/PJ histogram and total bathtub go
        /// to Advanced, and each channel's TIE histogram and bathtub go to that channel. Any new
        /// graph kind must be added to both methods, or the parameter read and the update target
        /// will point at different channels.
        /// </summary>
        private Scope.JitterUpdateTargetType GetUpdateTarget()
        {
            var graph = Presenter.Model.Data.JitterGraphManager.GetActiveFullGraph();
            if (graph.GraphKind == GraphKind.TotalBathtubCurve || graph.GraphKind == GraphKind.HistogramRJPJ)
            {
                return Scope.JitterUpdateTargetType.Advanced;
            }
            else if (graph.GraphKind == GraphKind.BathtubCurveCHA || graph.GraphKind == GraphKind.HistogramTIECHA)
            {
                return Scope.JitterUpdateTargetType.ChannelA;
            }
            else if (graph.GraphKind == GraphKind.BathtubCurveCHB || graph.GraphKind == GraphKind.HistogramTIECHB)
            {
                return Scope.JitterUpdateTargetType.ChannelB;
            }
            else if (graph.GraphKind == GraphKind.BathtubCurveCHC || graph.GraphKind == GraphKind.HistogramTIECHC)
            {
                return Scope.JitterUpdateTargetType.ChannelC;
            }
            else
            {
                // Any kind not matched above, as in GetCurrentGraphParamID, falls through to
                // ChannelD.
                return Scope.JitterUpdateTargetType.ChannelD;
            }
        }

        private void buttonPJCalculation_Click(object sender, EventArgs e)
        {
            // Nothing is sent while the UI is disabled.
            if (!Presenter.Model.Data.UIDisabled)
            {
                // While a wait state is running, the handler returns at once, without changing the
                // button or raising the PJ panel.
                if (Presenter.Model.Data.WaitStateString.IsRunning)
                {
                    return;
                }
                // The button is shown as checked before the presenter is asked to flip the model's
                // PJ calculation flag.
                this.buttonPJCalculate.Checked = true;
                // Sends the inverse of the current model flag, so each accepted click toggles PJ
                // calculation.
                Presenter.UpdateAdvancedJitterPJCalculation(!Presenter.Model.Data.AdvancedJitterPJCalculation);
                Toolkit.SetWindowOnTop(setupPjVsFrequency.Handle);
                Win32APIWrapper.SetFocus(setupPjVsFrequency.Handle);
            }
        }

        /// <summary>
        /// Unchecks the PJ calculate button and sends the inverse of the current
        /// AdvancedJitterPJCalculation flag. It may be called from a non-UI thread.
        /// </summary>
        public void PJCalculateButtonOff()
        {
            // Invoke runs the same method synchronously on the UI thread, and the calling thread
            // waits until it returns.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(PJCalculateButtonOff));
            }
            else
            {
                this.buttonPJCalculate.Checked = false;
                Presenter.UpdateAdvancedJitterPJCalculation(!Presenter.Model.Data.AdvancedJitterPJCalculation);
                Toolkit.SetWindowOnTop(setupPjVsFrequency.Handle);
                Win32APIWrapper.SetFocus(setupPjVsFrequency.Handle);
            }
        }

        private void buttonEstimatedRJPJHistogram_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                // Reads the channel-specific flag for the active graph. Example: with
                // BathtubCurveCHA shown, the channel A parameter is read. A value of 1 makes en
                // true, and ChannelA is sent false. Any value other than 1 counts as off and sends
                // true.
                ScopeParameterID p = GetCurrentGraphParamID(ScopeParameterID.EstimatedRJDJPJHistogram);
                bool en = Presenter.Model.Data.GetParameter(p).GetValue() == 1;

                Presenter.UpdateEstimatedRJPJHistogram(GetUpdateTarget(), !en);
            }
            // The RJ/PJ setup panel is raised and focused even when the UI is disabled and no
            // update was sent.
            Toolkit.SetWindowOnTop(setupRjpjHistogram.Handle);
            Win32APIWrapper.SetFocus(setupRjpjHistogram.Handle);
        }

        /// <summary>
        /// DDJのすべてのエッジを選択したボタンの制御
        /// </summary>
        private void buttonDDJHistogramAllEdge_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                // Sends the inverse of the model's all-edge flag. The buttons are redrawn later by
                // JitterUpdateView from the stored parameter, not here.
                Presenter.UpdateAdvancedJitterDDJHistogramAllEdge(!Presenter.Model.Data.AdvancedJitterDDJHistogramAllEdge);
            }
            Toolkit.SetWindowOnTop(setupDdjHistogram.Handle);
            Win32APIWrapper.SetFocus(setupDdjHistogram.Handle);
        }

        /// <summary>
        /// DDJのRisingを選択したボタンの制御
        /// </summary>
        private void buttonDDJHistogramRiseEdge_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                // Rising-edge toggle, same pattern: flips the model flag through the presenter
                // when the UI is enabled.
                Presenter.UpdateAdvancedJitterDDJHistogramRiseEdge(!Presenter.Model.Data.AdvancedJitterDDJHistogramRiseEdge);
            }
            Toolkit.SetWindowOnTop(setupDdjHistogram.Handle);
            Win32APIWrapper.SetFocus(setupDdjHistogram.Handle);
        }

        /// <summary>
        /// DDJのFallingを選択したボタンの制御
        /// </summary>
        private void buttonDDJHistogramFallEdge_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                // Falling-edge toggle, same pattern as the rising and all-edge handlers.
                Presenter.UpdateAdvancedJitterDDJHistogramFallEdge(!Presenter.Model.Data.AdvancedJitterDDJHistogramFallEdge);
            }
            Toolkit.SetWindowOnTop(setupDdjHistogram.Handle);
            Win32APIWrapper.SetFocus(setupDdjHistogram.Handle);
        }

        /// <summary>
        /// DDJ vs Bit Zoom+ボタンを押下したとき
        /// </summary>
        private void buttonDDJvsBitZoomIn_Click(object sender, EventArgs e)
        {
            // The three calls run in order: apply control code 7 to the graph's view state,
            // recompute the graph data, then render the image. Skipping the last two leaves the
            // old image on screen.
            Presenter.Model.Data.JitterGraphTbl[7].GraphControl.Control(7);        // DDJ vs Bit Zoom In
            Presenter.Model.Data.JitterGraphTbl[7].GraphControl.UpdateGraphData();
            Presenter.Model.Data.JitterGraphTbl[7].GraphControl.MakeGraphImage();
            Toolkit.SetWindowOnTop(setupDdjHistogram.Handle);
            Win32APIWrapper.SetFocus(setupDdjHistogram.Handle);
        }

        /// <summary>
        /// DDJ vs Bit Zoom-ボタンを押下したとき
        /// </summary>
        private void buttonDDJvsBitZoomOut_Click(object sender, EventArgs e)
        {
            // Control code 8, then the same recompute and render sequence on table entry 7.
            Presenter.Model.Data.JitterGraphTbl[7].GraphControl.Control(8);        // DDJ vs Bit Zoom Out
            Presenter.Model.Data.JitterGraphTbl[7].GraphControl.UpdateGraphData();
            Presenter.Model.Data.JitterGraphTbl[7].GraphControl.MakeGraphImage();
            Toolkit.SetWindowOnTop(setupDdjHistogram.Handle);
            Win32APIWrapper.SetFocus(setupDdjHistogram.Handle);
        }

        /// <summary>
        /// DDJ vs Bit Left offsetボタンを押下したとき
        /// </summary>
        private void buttonDDJvsBitLeftOffset_Click(object sender, EventArgs e)
        {
            // Control code 9, then recompute and render on table entry 7.
            Presenter.Model.Data.JitterGraphTbl[7].GraphControl.Control(9);
            Presenter.Model.Data.JitterGraphTbl[7].GraphControl.UpdateGraphData();
            Presenter.Model.Data.JitterGraphTbl[7].GraphControl.MakeGraphImage();
            Toolkit.SetWindowOnTop(setupDdjHistogram.Handle);
            Win32APIWrapper.SetFocus(setupDdjHistogram.Handle);
        }

        /// <summary>
        /// DDJ vs Bit Right offsetボタンを押下したとき
        /// </summary>
        private void buttonDDJvsBitRightOffset_Click(object sender, EventArgs e)
        {
            // Control code 10, then recompute and render on table entry 7.
            Presenter.Model.Data.JitterGraphTbl[7].GraphControl.Control(10);
            Presenter.Model.Data.JitterGraphTbl[7].GraphControl.UpdateGraphData();
            Presenter.Model.Data.JitterGraphTbl[7].GraphControl.MakeGraphImage();
            Toolkit.SetWindowOnTop(setupDdjHistogram.Handle);
            Win32APIWrapper.SetFocus(setupDdjHistogram.Handle);
        }

        /// <summary>
        /// DDJ vs Bit full spanボタンを押下したとき
        /// </summary>
        private void buttonDDJvsBitFullSpan_Click(object sender, EventArgs e)
        {
            // Control code 11, then recompute and render on table entry 7.
            Presenter.Model.Data.JitterGraphTbl[7].GraphControl.Control(11);       // DDJ vs Bit full span
            Presenter.Model.Data.JitterGraphTbl[7].GraphControl.UpdateGraphData();
            Presenter.Model.Data.JitterGraphTbl[7].GraphControl.MakeGraphImage();
            Toolkit.SetWindowOnTop(setupDdjHistogram.Handle);
            Win32APIWrapper.SetFocus(setupDdjHistogram.Handle);
        }

        /// <summary>
        /// DDJ vs Bit latest edgeボタンを押下したとき
        /// </summary>
        private void buttonDDJvsBitLatestEdge_Click(object sender, EventArgs e)
        {
            // Control code 12, then recompute and render on table entry 7.
            Presenter.Model.Data.JitterGraphTbl[7].GraphControl.Control(12);       // DDJ vs Bit latest edge
            Presenter.Model.Data.JitterGraphTbl[7].GraphControl.UpdateGraphData();
            Presenter.Model.Data.JitterGraphTbl[7].GraphControl.MakeGraphImage();
            Toolkit.SetWindowOnTop(setupDdjHistogram.Handle);
            Win32APIWrapper.SetFocus(setupDdjHistogram.Handle);
        }

        /// <summary>
        /// DDJ vs Bit earliest edgeボタンを押下したとき
        /// </summary>
        private void buttonDDJvsBitEarliestEdge_Click(object sender, EventArgs e)
        {
            // Control code 13, then recompute and render on table entry 7.
            Presenter.Model.Data.JitterGraphTbl[7].GraphControl.Control(13);       // DDJ vs Bit earliest edge
            Presenter.Model.Data.JitterGraphTbl[7].GraphControl.UpdateGraphData();
            Presenter.Model.Data.JitterGraphTbl[7].GraphControl.MakeGraphImage();
            Toolkit.SetWindowOnTop(setupDdjHistogram.Handle);
            Win32APIWrapper.SetFocus(setupDdjHistogram.Handle);
        }

        /// <summary>
        /// UIを動作通りに更新
        /// </summary>
        public void JitterUpdateView()
        {
            // A call from a worker thread is sent to the UI thread with Invoke, because the
            // control properties below may only be set there.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(JitterUpdateView));
            }
            else
            {
                // All five bathtub BER buttons, total and channels A to D, show the text of the
                // same TJMeasurementBER parameter, so they always display the same value.
                this.buttonBathtubNormalTJBer.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.TJMeasurementBER).ToString();
                this.buttonBathtubChATJBer.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.TJMeasurementBER).ToString();
                this.buttonBathtubChBTJBer.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.TJMeasurementBER).ToString();
                this.buttonBathtubChCTJBer.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.TJMeasurementBER).ToString();
                this.buttonBathtubChDTJBer.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.TJMeasurementBER).ToString();
                // PJ calculate is enabled only while advanced jitter is running and channel math
                // is off.
                this.buttonPJCalculate.Enabled = Presenter.Model.Data.AdvancedJitterRunning && !Presenter.Model.Data.ChannelMathEnabled;
                // A parameter value of 1 means checked, and any other value means unchecked.
                this.buttonPJCalculate.Checked = Presenter.Model.Data.GetParameter(ScopeParameterID.AdvancedPJCalculation).GetValue() == 1;
                this.buttonRJPJHistogramEstimateRJPJ.Checked = Presenter.Model.Data.GetParameter(ScopeParameterID.EstimatedRJDJPJHistogram).GetValue() == 1;
                // The label is derived from the same test, so a value of 1 shows ON and anything
                // else shows OFF, matching Checked.
                this.buttonRJPJHistogramEstimateRJPJ.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.EstimatedRJDJPJHistogram).GetValue() == 1 ? "ON" : "OFF";

                // The per-channel RJ/PJ toggles read the channel-specific parameter IDs declared
                // as constants at the top of the class.
                this.buttonTJEstimateHistogramChARJPJ.Checked = Presenter.Model.Data.GetParameter(TJEstimateHistogramRJPJCheckboxCHA).GetValue() == 1;
                this.buttonTJEstimateHistogramChARJPJ.Text = Presenter.Model.Data.GetParameter(TJEstimateHistogramRJPJCheckboxCHA).GetValue() == 1 ? "ON" : "OFF";

                this.buttonTJEstimateHistogramChBRJPJ.Checked = Presenter.Model.Data.GetParameter(TJEstimateHistogramRJPJCheckboxCHB).GetValue() == 1;
                this.buttonTJEstimateHistogramChBRJPJ.Text = Presenter.Model.Data.GetParameter(TJEstimateHistogramRJPJCheckboxCHB).GetValue() == 1 ? "ON" : "OFF";

                this.buttonTJEstimateHistogramChCRJPJ.Checked = Presenter.Model.Data.GetParameter(TJEstimateHistogramRJPJCheckboxCHC).GetValue() == 1;
                this.buttonTJEstimateHistogramChCRJPJ.Text = Presenter.Model.Data.GetParameter(TJEstimateHistogramRJPJCheckboxCHC).GetValue() == 1 ? "ON" : "OFF";

                this.buttonTJEstimateHistogramChDRJPJ.Checked = Presenter.Model.Data.GetParameter(TJEstimateHistogramRJPJCheckboxCHD).GetValue() == 1;
                this.buttonTJEstimateHistogramChDRJPJ.Text = Presenter.Model.Data.GetParameter(TJEstimateHistogramRJPJCheckboxCHD).GetValue() == 1 ? "ON" : "OFF";

                // The three DDJ edge toggles are refreshed independently from their own
                // parameters. Nothing here enforces a relationship between all, rising and
                // falling.
                this.buttonDDJHistogramAllEdge.Checked = Presenter.Model.Data.GetParameter(ScopeParameterID.AdvancedDDJHistogramAllEdge).GetValue() == 1;
                this.buttonDDJHistogramAllEdge.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.AdvancedDDJHistogramAllEdge).GetValue() == 1 ? "ON" : "OFF";

                this.buttonDDJHistogramRiseEdge.Checked = Presenter.Model.Data.GetParameter(ScopeParameterID.AdvancedDDJHistogramRiseEdge).GetValue() == 1;
                this.buttonDDJHistogramRiseEdge.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.AdvancedDDJHistogramRiseEdge).GetValue() == 1 ? "ON" : "OFF";

                this.buttonDDJHistogramFallEdge.Checked = Presenter.Model.Data.GetParameter(ScopeParameterID.AdvancedDDJHistogramFallEdge).GetValue() == 1;
                this.buttonDDJHistogramFallEdge.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.AdvancedDDJHistogramFallEdge).GetValue() == 1 ? "ON" : "OFF";
            }
        }

        #endregion

        /// <summary>
        /// Redraws each channel button by calling the per-channel overload once for each entry of
        /// Scope.ChannelArray, in array order. Calls from other threads are first moved to the UI
        /// thread.
        /// </summary>
        public void UpdateViewChannelButton()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(UpdateViewChannelButton));
            }
            else
            {
                foreach (Scope.Channel ch in Scope.ChannelArray)
                {
                    // Each iteration passes one channel to the overload, so the order and number
                    // of channels redrawn follow Scope.ChannelArray.
                    this.UpdateViewChannelButton(ch);
                }
            }
        }


    }
}
