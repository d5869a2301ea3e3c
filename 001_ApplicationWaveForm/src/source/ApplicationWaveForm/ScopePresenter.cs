/*
 * Defines a per-channel calibration settings snapshot, a wrapper pairing a task with its
 * cancellation source, and two jitter histogram graph controls. In each graph, incoming data is
 * cloned into a temporary buffer by OnProcMakeGraphData. OnProcUpdateGraphData promotes that
 * buffer to the display buffer and picks the entry for the current measure edge type. It then
 * fills the column arrays, finds the tallest column and builds the axis labels and sample-count
 * text. OnProcMakeGraphImage pushes these into the chart, exports a bitmap and hands it to the
 * parent view on the UI thread, while OnProcControl(0) feeds an empty three-entry set through
 * MakeGraphData. The estimate variant draws two extra series whose visibility follows a
 * per-channel parameter.
 */
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using GraphLib.Figure;
using GraphLib.Axis;
using GraphLib.Series;
using System;
using System.Runtime.CompilerServices;
using System.Numerics;

namespace ApplicationWaveForm 
{
    #region ■ ScopePresenter

    partial class ScopePresenter
    {
        /// <summary>
        /// OffsetCalibrationのDataを参照格納するクラス
        /// </summary>
        private partial class OECalibrationData
        {
            public Scope.SamplingMode SamplingMode { get; private set; }
            public ushort BitScale { get; private set; }
            public Scope.TestPattern TestPattern { get; private set; }
        }

        /// <summary>
        /// OffsetCalibrationのDataを参照格納するクラス
        /// </summary>
        private class OECalibrationChannelData
        {
            /// <summary>
            /// Reads one channel's settings from data[channel] into properties with private
            /// setters, so they cannot be changed from outside after construction. SamplerBandGain
            /// is the exception and comes from the firmware table data.Firmware[channel].
            /// </summary>
            public OECalibrationChannelData(ScopeData data, Scope.Channel channel)
            {
                Enabled = data[channel].Enabled;
                Scale = data[channel].Scale;
                Offset = data[channel].ScaleOffset;
                ExternalAttenuation = data[channel].ExternalAttenuation;
                Filter = data[channel].Filter;
                SystemConversionGain = data[channel].SystemConversionGain;
                ConversionGain = data[channel].ConversionGain;
                OECorrection = data[channel].OECorrection;
                SamplerBandGain = data.Firmware[channel].SamplerBandGain;
                Bandwidth = data[channel].Bandwidth;
                //SamplerBandGainが0の場合のみ10固定とする
                if (SamplerBandGain == 0)
                {
                    // A firmware gain of exactly 0 is replaced by 10; any other value, negative
                    // ones included, is kept as read.
                    SamplerBandGain = 10;
                }
                // The sampling rate comes from the ScopeData as a whole rather than from the
                // channel entry, so every channel built from the same data gets the same value.
                this.SamplingRate = data.SamplingRateType;
            }

            public bool Enabled { get; private set; }
            public uint Scale { get; private set; }
            public int Offset { get; private set; }
            public double ExternalAttenuation { get; private set; }
            public Scope.Filter Filter { get; private set; }
            public ushort SystemConversionGain { get; private set; }
            public double ConversionGain { get; private set; }
            public short SamplerBandGain { get; private set; }
            public OECorrection OECorrection { get; private set; }
            public double Bandwidth { get; private set; }
            public Scope.SamplingRateType SamplingRate { get; private set; }
        };

        /// <summary>
        /// Pairs a Task with the CancellationTokenSource that can cancel it, so whoever holds the
        /// wrapper can both request cancellation and wait on or inspect the task; both are set only
        /// in the constructor.
        /// </summary>
        public class BackgroundTaskWrapper
        {
            public CancellationTokenSource CancelSource { get; private set; }
            public Task Task { get; private set; }
            public BackgroundTaskWrapper(Task task, CancellationTokenSource cancelSource)
            {
                CancelSource = cancelSource;
                Task = task;
            }
        }

        #region ■ Private Delegate

        private delegate int funcDelegate();

        #endregion //■ Private Delegate
    }
    #endregion //■ ScopePresenter
    #region ■ GraphTjHistogram

    /// <summary>
    /// Single TJ histogram with one column series. It keeps three entries, one per measure edge
    /// type, in two buffers: m_tTempTjHistogramData receives incoming data and m_tTjHistogramData
    /// holds what is displayed.
    /// </summary>
    public class GraphTjHistogram : ScopeGraphControl
    {
        #region □ Constructor declare

        /// <summary>
        /// Both buffers get three entries with 100 double bins and 1000 long bins. Only the
        /// temporary entries also get defaults: 100 bins in use, a ±33.3 jitter range and zero
        /// samples. The first update therefore shows an empty histogram over that range.
        /// </summary>
        internal GraphTjHistogram(ScopePresenter presenter, JitterGraphList parent)
            : base(parent)
        {
            Presenter = presenter;
            m_JitterParamControl = new JitterParamControl(Presenter);
            m_tTjHistogramData = new TjHistogramData[3];
            m_tTempTjHistogramData = new TjHistogramData[3];
            m_sLabels = new string[5];
            // Fixed at 100 columns; this is the array handed to the column series at creation and
            // refilled in place on each update.
            m_SampleHitArray = new double[100];
            m_dScaleMax = 0.0;

            for (int ii = 0; ii < 3; ii++)
            {
                m_tTjHistogramData[ii] = new TjHistogramData();
                m_tTjHistogramData[ii].dSampleHit = new double[100];
                m_tTjHistogramData[ii].lSampleHit = new long[1000];
            }

            for (long ii = 0; ii < 3; ii++)
            {
                m_tTempTjHistogramData[ii] = new TjHistogramData();
                m_tTempTjHistogramData[ii].lSampleLen = 100;
                m_tTempTjHistogramData[ii].llSamples = 0;
                m_tTempTjHistogramData[ii].dJitterMax = 33.3;
                m_tTempTjHistogramData[ii].dJitterMin = -33.3;
                m_tTempTjHistogramData[ii].dSampleHit = new double[100];
                m_tTempTjHistogramData[ii].lSampleHit = new long[1000];
            }
        }

        #endregion // Constructor declare

        #region □ Public Function

        /// <summary>
        /// プロットエリアとなるクリックで縮小表示をするWorker.ChartControlを作成する。
        /// </summary>
        protected override void OnCreateWorkerControl()
        {
            // Every later step adds to this chart. OnProcMakeGraphImage reads Figures[0] as the
            // Samples label and Series[0] as the columns, so it relies on these being created here
            // in this order.
            this.Worker = ChartMethod.CreateChart(45, 0, 35, 40);

            ChartMethod.CreateChartTitle(this.Worker.ChartControl, "TJ Histogram ");
            ChartMethod.CreateChartXAxis(this.Worker.ChartControl, GraphLib.Axis.ScaleType.Linear, 0.0, 0.0, 99.0, 2.5, 2.5, 0, 0, "", "", "", "");
            // Custom ticks are enabled so OnProcMakeGraphImage can place five X labels at
            // positions it computes itself.
            this.Worker.ChartControl.XAxes[0].CustomTicksEnabled = true;
            ChartMethod.CreateChartYAxis(this.Worker.ChartControl, GraphLib.Axis.ScaleType.Linear, 0.0, 0, 1.0, 0.0, 0.15, 4, 0, "", "", "", "");
            this.Worker.ChartControl.YAxes[0].CustomTicksEnabled = true;
            // The Samples label starts at 82.5% of the X maximum and 85% of the Y maximum; its
            // text and height are rewritten on every redraw.
            ChartMethod.CreateLabelText(this.Worker.ChartControl, "Samples : ",
                this.Worker.ChartControl.XAxes[0].Maximum * 0.825, this.Worker.ChartControl.YAxes[0].Maximum * 0.85, System.Drawing.Color.FromArgb(unchecked((int)(0xFFFFFFFF))), false, false);
            ChartMethod.CreateColumnSeries(this.Worker.ChartControl, m_SampleHitArray, 0.0, 1.0, 1.0, System.Drawing.Color.FromArgb(unchecked((int)(0xFF99FF99))), System.Drawing.Color.FromArgb(unchecked((int)(0xFF227722))), true);
        }

        /// <summary>
        /// テンポラリ用のデータにコピーを行う
        /// </summary>
        /// <param name="data">コピーしたいデータ</param>
        /// <returns>成功/失敗</returns>
        protected override bool OnProcMakeGraphData(System.Object data)
        {
            // data must be a TjHistogramData[] of at most three entries. Any other type makes the
            // as-cast yield null and the loop throw, and a longer array overruns the temporary
            // buffer. Only the temporary buffer changes here; the display stays as it was until
            // OnProcUpdateGraphData copies it over.
            TjHistogramData[] tTjHistogramData = data as TjHistogramData[];
            for (int ii = 0; ii < tTjHistogramData.Length; ii++)
            {
                m_tTempTjHistogramData[ii] = (TjHistogramData)tTjHistogramData[ii].Clone();
            }

            return true;
        }

        /// <summary>
        /// カーソルの更新処理
        /// </summary>
        /// <returns>成功/失敗</returns>
        protected override bool OnProcMakeGraphImage()
        {
            // The current edge type is used to index Scope.aCmbMeasEdgeType for the title suffix.
            int nMeasureEdgeType = m_JitterParamControl.GetCurrentMeasureEdgeType();

            /// 描画開始
            this.Worker.ChartControl.BeginBigUpdate();

            // Title
            string title = "TJ Histogram " + Scope.aCmbMeasEdgeType[nMeasureEdgeType];
            this.Worker.ChartControl.Title.Text = title;

            // X Axis
            double interval = m_SampleHitArray.Length / 4;
            // interval is computed by integer division before widening to double. With 100
            // columns, 100 / 4 = 25, so the five ticks fall at 0, 25, 50, 75 and 100 and carry the
            // five strings from m_sLabels.
            AxisX axisX = this.Worker.ChartControl.XAxes[0];
            for (int ii = 0; ii < 5; ii++)
            {
                // Existing ticks are rewritten in place and only missing indices get a new tick,
                // so after the first redraw later redraws only update positions and texts.
                if (ii < axisX.CustomTicks.Count)
                {
                    axisX.CustomTicks[ii].AxisValue = interval * ii;
                    axisX.CustomTicks[ii].LabelText = m_sLabels[ii];
                }
                else
                {
                    axisX.CustomTicks.Add(new GraphLib.Axis.CustomAxisTick
                    {
                        AxisValue = interval * ii,
                        LabelText = m_sLabels[ii],
                    });
                    // The dummy tick is added and then removed as the last element, which leaves
                    // only the real tick from this pass in the collection.
                    axisX.CustomTicks.Add(new GraphLib.Axis.CustomAxisTick
                    {
                        AxisValue = 0,
                        LabelText = "dummy",
                    });
                    axisX.CustomTicks.RemoveAt(axisX.CustomTicks.Count - 1);
                }
            }

            // Y Axis
            AxisY axisY = this.Worker.ChartControl.YAxes[0];
            // The Y axis gets 15% headroom above the tallest column. For example, m_dScaleMax =
            // 200 gives a maximum of 230 and ticks at 0, 50, 100, 150 and 200, all with blank
            // labels. With no hits m_dScaleMax is 0, so the maximum and every tick become 0.
            axisY.Maximum = (m_dScaleMax * 1.15);
            interval = m_dScaleMax / 4.0;
            for (int ii = 0; ii < 5; ii++)
            {
                if (ii < axisY.CustomTicks.Count)
                {
                    axisY.CustomTicks[ii].AxisValue = interval * ii;
                    axisY.CustomTicks[ii].LabelText = " ";
                }
                else
                {
                    axisY.CustomTicks.Add(new GraphLib.Axis.CustomAxisTick
                    {
                        AxisValue = interval * ii,
                        LabelText = "",
                    });
                    axisY.CustomTicks.Add(new GraphLib.Axis.CustomAxisTick
                    {
                        AxisValue = 0,
                        LabelText = "dummy",
                    });
                    axisY.CustomTicks.RemoveAt(axisY.CustomTicks.Count - 1);
                }
            }

            // Figures ("Samples")
            var tSamples =  (GraphLib.Figure.FigText)this.Worker.ChartControl.Figures[0];
            // The cast requires Figures[0] to be a FigText. Its height follows the new Y maximum,
            // so the label stays at 85% of the axis.
            tSamples.Text.Text = m_sSamples;
            tSamples.YCenter = axisY.Maximum * 0.85;

            // Column
            var srColumn = ((ColumnSeries)this.Worker.ChartControl.Series[0]);
            // The series is given the reference to m_SampleHitArray, which OnProcUpdateGraphData
            // filled for the current edge type.
            srColumn.Values = m_SampleHitArray;

            this.Worker.ChartControl.EndBigUpdate();

            // nScaleIndex is always 0, so the normal export size is always
            // s_DrawRectLargeNormal[0], and m_bFull switches to the full size instead. The
            // destination rectangle passed to DrawGraph is the full size in both cases.
            int nScaleIndex = 0;
            Image bmp;
            if (m_bFull)
            {
                bmp = this.Worker.TryChartExportToBmp(s_DrawRectLargeFull.Width, s_DrawRectLargeFull.Height);
            }
            else
            {
                bmp = this.Worker.TryChartExportToBmp(s_DrawRectLargeNormal[nScaleIndex].Width, s_DrawRectLargeNormal[nScaleIndex].Height);
            }
            // If the export returns null, nothing is drawn or shown, yet the method still returns
            // true.
            if (bmp != null)
            {
                Rectangle dstRect = new Rectangle(0, 0, s_DrawRectLargeFull.Width, s_DrawRectLargeFull.Height);
                this.DrawGraph(bmp, dstRect);
                /// ※マルチスレッド
                /// ここだけUIスレッドで設定する
                var managedBackImage = Parent.GraphAreaView;
                if (managedBackImage != null)
                {
                    // GraphAreaView is a WinForms control, which may only be changed on the thread
                    // that created it. From another thread the assignment is queued with
                    // BeginInvoke without waiting; otherwise it is made directly.
                    if (managedBackImage.InvokeRequired)
                        managedBackImage.BeginInvoke((Action)(() => managedBackImage.BackgroundImage = bmp));
                    else
                        managedBackImage.BackgroundImage = bmp;
                }
            }

            return true;
        }

        /// <summary>
        /// GraphTimingWave.ChartContolのデータを更新する。
        /// </summary>
        protected override void OnProcUpdateGraphData()
        {
            // The edge type is read once, so every step below uses the same entry.
            int nMeasureEdgeType = m_JitterParamControl.GetCurrentMeasureEdgeType();

            // コピーする
            for (int ii = 0; ii < m_tTempTjHistogramData.Length; ii++)
            {
                // All three entries are promoted, not just the selected one. OnGetGraphData and
                // OnGetNumofSample therefore see one consistent update whichever edge type is
                // chosen later.
                m_tTjHistogramData[ii] = (TjHistogramData)m_tTempTjHistogramData[ii].Clone();
            }

            // スケール値の計算
            m_dScaleMax = 0.0;
            // lSampleLen must not exceed 100, the length of m_SampleHitArray and of the default
            // dSampleHit. Columns past lSampleLen keep their earlier values. m_dScaleMax ends as
            // the tallest column, e.g. hits {3, 9, 4} give 9, and starting from 0 means negative
            // values never raise it.
            for (int ii = 0; ii < m_tTjHistogramData[nMeasureEdgeType].lSampleLen; ii++)
            {
                m_SampleHitArray[ii] = m_tTjHistogramData[nMeasureEdgeType].dSampleHit[ii];
                m_dScaleMax = Math.Max(m_dScaleMax, m_SampleHitArray[ii]);
            }

            // テキスト変更
            m_JitterParamControl.MakeLabelsUiTime(m_sLabels,
                m_tTjHistogramData[nMeasureEdgeType].dJitterMin, m_tTjHistogramData[nMeasureEdgeType].dJitterMax);
            // m_sLabels is filled in place from the selected entry's jitter range (±33.3 by
            // default). The count text repeats the "Samples : " prefix used when the label was
            // created, followed by the count formatted by MakeUnitsText.
            m_sSamples = "Samples : " + m_JitterParamControl.MakeUnitsText(m_tTjHistogramData[nMeasureEdgeType].llSamples);
        }

        /// <summary>
        /// コントロールの処理
        /// </summary>
        /// <param name="nKind">0:更新,1:開始,2:停止</param>
        /// <returns></returns>
        protected override bool OnProcControl(int nKind)
        {
            // Only kind 0 is handled. It builds three empty entries with 100 bins in use, a ±33.3
            // range and zero samples; every other kind returns false and changes nothing.
            if (nKind == 0)
            {
                TjHistogramData[] tTjHistogramData = new TjHistogramData[3];

                for (int ii = 0; ii < 3; ii++)
                {
                    tTjHistogramData[ii] = new TjHistogramData();
                    tTjHistogramData[ii].dSampleHit = new double[100];
                    tTjHistogramData[ii].lSampleLen = 100;
                    tTjHistogramData[ii].llSamples = 0;
                    tTjHistogramData[ii].dJitterMax = 33.3;
                    tTjHistogramData[ii].dJitterMin = -33.3;
                    tTjHistogramData[ii].dSampleHit = new double[100];
                    tTjHistogramData[ii].lSampleHit = new long[1000];
                }
                // The fresh set is passed to MakeGraphData, so no hits from earlier data are
                // carried into it.
                MakeGraphData(tTjHistogramData);
            }
            else
            {
                return false;
            }
            return true;
        }

        #endregion // Public Function

        #region □ Protected Function

        /// <summary>
        /// 片方の測定結果を更新バッファに渡す
        /// </summary>
        protected override void OnUpdateResult()
        {
        }

        /// <summary>
        /// GraphTimingWave.Controlのデータを取得する。
        /// </summary>
        /// <param name="data">取得するデータを格納する</param>
        /// <returns>成功/失敗</returns>
        protected override bool OnGetGraphData(System.Object data)
        {
            // The caller's array must be a TjHistogramData[] with at least three slots, or the
            // cast yields null or the index overruns. It receives clones of the displayed entries,
            // not the objects this control keeps.
            TjHistogramData[] tTjHistogramData = data as TjHistogramData[];
            for (int ii = 0; ii < m_tTjHistogramData.Length; ii++)
            {
                tTjHistogramData[ii] = (TjHistogramData)m_tTjHistogramData[ii].Clone();
            }

            return true;
        }

        protected override bool OnShowWindow(int size, int show)
        {
            // Showing or hiding needs no extra work in this view, and the method always reports
            // success.
            return true;
        }

        /// <summary>
        /// グラフのサンプルを取得する
        /// </summary>
        protected override long OnGetNumofSample()
        {
            // The count comes from the display buffer, so it reflects the last
            // OnProcUpdateGraphData, not data still waiting in the temporary buffer.
            int nMeasureEdgeType = m_JitterParamControl.GetCurrentMeasureEdgeType();
            return m_tTjHistogramData[nMeasureEdgeType].llSamples;
        }

        #endregion // Protected Function

        #region □ Private Variable

        /// <summary>
        /// 表示用構造体要素
        /// </summary>
        private TjHistogramData[] m_tTjHistogramData;
        /// <summary>
        /// 編集用構造体要素
        /// </summary>
        private TjHistogramData[] m_tTempTjHistogramData;
        /// <summary>
        /// Built in OnProcUpdateGraphData and written into the Samples label in
        /// OnProcMakeGraphImage.
        /// </summary>
        private string m_sSamples;
        /// <summary>
        /// HistogramのX軸のラベル
        /// </summary>
        private string[] m_sLabels;
        /// <summary>
        /// Y軸の最大スケール値
        /// </summary>
        private double m_dScaleMax;
        /// <summary>
        /// カラム数分の配列変数
        /// </summary>
        private double[] m_SampleHitArray;
        private ScopePresenter Presenter;
        /// <summary>
        /// Supplies the current measure edge type used to index both buffers, plus the axis-label
        /// and unit-text formatting.
        /// </summary>
        JitterParamControl m_JitterParamControl;
        #endregion // Private Variable
    }
    #endregion //■ GraphTjHistogram

    #region ■ GraphTjEstimateHistogram

    /// <summary>
    /// Per-channel variant that draws measured hits, estimated hits and DJ regions as three column
    /// series on shared axes. It uses the same temporary and display buffers with one entry per
    /// measure edge type.
    /// </summary>
    public class GraphTjEstimateHistogram : ScopeGraphControl
    {
        #region □ Constructor declare

        /// <summary>
        /// The channel is used as an index into several Scope tables for the title, six colours and
        /// the parameter ID, so it must lie within those tables' range.
        /// </summary>
        internal GraphTjEstimateHistogram(Scope.Channel channel, ScopePresenter presenter, JitterGraphList parent)
            : base(parent, channel)
        {
            Presenter = presenter;
            m_JitterParamControl = new JitterParamControl(Presenter);
            m_tTjEstimateHistogramData = new TjEstimateHistogramData[3];
            m_tTempTjEstimateHistogramData = new TjEstimateHistogramData[3];
            m_sLabels = new string[5];
            m_dScaleMax = 0.0;

            for (int ii = 0; ii < 3; ii++)
            {
                m_tTjEstimateHistogramData[ii] = new TjEstimateHistogramData();
                m_tTjEstimateHistogramData[ii].dMeasureSampleHit = new double[100];
                m_tTjEstimateHistogramData[ii].dEstimateSampleHit = new double[100];
                m_tTjEstimateHistogramData[ii].dEstimateDjHit = new double[100];
                m_tTjEstimateHistogramData[ii].lMeasureSampleHit = new long[1000];
            }

            for (long ii = 0; ii < 3; ii++)
            {
                m_tTempTjEstimateHistogramData[ii] = new TjEstimateHistogramData();
                m_tTempTjEstimateHistogramData[ii].lSampleLen = 100;
                m_tTempTjEstimateHistogramData[ii].llSamples = 0;
                m_tTempTjEstimateHistogramData[ii].dJitterMax = 33.3;
                m_tTempTjEstimateHistogramData[ii].dJitterMin = -33.3;
                m_tTempTjEstimateHistogramData[ii].dMeasureSampleHit = new double[100];
                m_tTempTjEstimateHistogramData[ii].dEstimateSampleHit = new double[100];
                m_tTempTjEstimateHistogramData[ii].dEstimateDjHit = new double[100];
                m_tTempTjEstimateHistogramData[ii].lMeasureSampleHit = new long[1000];
            }

            // These 100-column arrays are the ones given to the series at creation;
            // OnProcUpdateGraphData later replaces them with arrays sized to lSampleLen.
            m_MeasureSampleHitArray = new double[100];
            m_EstimateSampleHitArray = new double[100];
            m_EstimateDjHitArray = new double[100];
            m_sTitle = Scope.GraphTjEstimateHistogramTitle[(int)channel];
            this.mdwColorBar = Scope.GraphTjEstimateHistogramColorBar[(int)channel];
            this.mdwColorBarBorder = Scope.GraphTjEstimateHistogramColorBarBorder[(int)channel];
            this.mdwdjColorBar = Scope.GraphTjEstimateHistogramDjColorBar[(int)channel];
            this.mdwdjColorBarBorder = Scope.GraphTjEstimateHistogramDjColorBarBorder[(int)channel];
            this.mdwhitColorBar = Scope.GraphTjEstimateHistogramHitColorBar[(int)channel];
            this.mdwhitColorBarBorder = Scope.GraphTjEstimateHistogramHitColorBarBorder[(int)channel];
            // Combines the common EstimatedRJDJPJHistogram ID with the channel's own ID by bitwise
            // OR. OnProcMakeGraphImage reads the resulting parameter to decide whether the
            // estimated and DJ series are shown.
            this.m_dwEstimatedRjpjHist = ScopeParameterID.EstimatedRJDJPJHistogram | Scope.GraphTjEstimateHistogramParameterID[(int)channel];
        }

        #endregion // Constructor declare

        #region □ Public Function

        /// <summary>
        /// プロットエリアとなるクリックで縮小表示をするWorker.ChartControlを作成する。
        /// </summary>
        protected override void OnCreateWorkerControl()
        {
            this.Worker = ChartMethod.CreateChart(45, 0, 35, 40);

            ChartMethod.CreateChartTitle(this.Worker.ChartControl, this.m_sTitle);
            ChartMethod.CreateChartXAxis(this.Worker.ChartControl, GraphLib.Axis.ScaleType.Linear, 0.0, 0.0, 99.0, 2.5, 2.5, 0, 0, "", "", "", "");
            this.Worker.ChartControl.XAxes[0].CustomTicksEnabled = true;
            ChartMethod.CreateChartYAxis(this.Worker.ChartControl, GraphLib.Axis.ScaleType.Linear, 0.0, 0, 1.0, 0.0, 0.15, 4, 0, "", "", "", "");
            this.Worker.ChartControl.YAxes[0].CustomTicksEnabled = true;
            ChartMethod.CreateLabelText(this.Worker.ChartControl, "Samples : ",
                this.Worker.ChartControl.XAxes[0].Maximum * 0.825, this.Worker.ChartControl.YAxes[0].Maximum * 0.85, System.Drawing.Color.FromArgb(unchecked((int)(0xFFFFFFFF))), false, false);
            // Creation order fixes the indices read back later: Series[0] holds measured hits,
            // Series[1] estimated hits and Series[2] DJ regions.
            ChartMethod.CreateColumnSeries(this.Worker.ChartControl, m_MeasureSampleHitArray, 0.0, 1.0, 1.0, System.Drawing.Color.FromArgb((int)mdwColorBar), System.Drawing.Color.FromArgb((int)mdwColorBarBorder), true);
            ChartMethod.CreateColumnSeries(this.Worker.ChartControl, m_EstimateSampleHitArray, 0.0, 1.0, 1.0, System.Drawing.Color.FromArgb((int)mdwhitColorBar), System.Drawing.Color.FromArgb((int)mdwhitColorBarBorder), true);
            ChartMethod.CreateColumnSeries(this.Worker.ChartControl, m_EstimateDjHitArray, 0.0, 1.0, 1.0, System.Drawing.Color.FromArgb((int)mdwdjColorBar), System.Drawing.Color.FromArgb((int)mdwdjColorBarBorder), true);
        }

        /// <summary>
        /// テンポラリ用のデータにコピーを行う
        /// </summary>
        /// <param name="data">コピーしたいデータ</param>
        /// <returns>成功/失敗</returns>
        protected override bool OnProcMakeGraphData(System.Object data)
        {
            // Same rule as the other graph: a TjEstimateHistogramData[] of at most three entries.
            // Only the temporary buffer changes.
            TjEstimateHistogramData[] tTjEstimateHistogramData = data as TjEstimateHistogramData[];
            for (int ii = 0; ii < tTjEstimateHistogramData.Length; ii++)
            {
                m_tTempTjEstimateHistogramData[ii] = (TjEstimateHistogramData)tTjEstimateHistogramData[ii].Clone();
            }

            return true;
        }

        /// <summary>
        /// カーソルの更新処理
        /// </summary>
        /// <returns>成功/失敗</returns>
        protected override bool OnProcMakeGraphImage()
        {
            /// 描画開始
            this.Worker.ChartControl.BeginBigUpdate();

            int nMeasureEdgeType = m_JitterParamControl.GetCurrentMeasureEdgeType();

            // X Axis
            double interval = m_MeasureSampleHitArray.Length / 4;
            // The tick spacing follows the resized measured array, using integer division. For
            // example, lSampleLen = 50 gives 50 / 4 = 12 and ticks at 0, 12, 24, 36 and 48, while
            // the axis range set at creation is left unchanged.
            AxisX axisX = this.Worker.ChartControl.XAxes[0];
            for (int ii = 0; ii < 5; ii++)
            {
                if (ii < axisX.CustomTicks.Count)
                {
                    axisX.CustomTicks[ii].AxisValue = interval * ii;
                    axisX.CustomTicks[ii].LabelText = m_sLabels[ii];
                }
                else
                {
                    axisX.CustomTicks.Add(new GraphLib.Axis.CustomAxisTick
                    {
                        AxisValue = interval * ii,
                        LabelText = m_sLabels[ii],
                    });
                    axisX.CustomTicks.Add(new GraphLib.Axis.CustomAxisTick
                    {
                        AxisValue = 0,
                        LabelText = "dummy",
                    });
                    axisX.CustomTicks.RemoveAt(axisX.CustomTicks.Count - 1);
                }
            }

            // Y Axis
            AxisY axisY = this.Worker.ChartControl.YAxes[0];
            // m_dScaleMax covers only measured and estimated hits, so the headroom is 15% above
            // the taller of those two.
            axisY.Maximum = (m_dScaleMax * 1.15);
            interval = m_dScaleMax / 4.0;
            for (int ii = 0; ii < 5; ii++)
            {
                if (ii < axisY.CustomTicks.Count)
                {
                    axisY.CustomTicks[ii].AxisValue = interval * ii;
                    axisY.CustomTicks[ii].LabelText = " ";
                }
                else
                {
                    axisY.CustomTicks.Add(new GraphLib.Axis.CustomAxisTick
                    {
                        AxisValue = interval * ii,
                        LabelText = "",
                    });
                    axisY.CustomTicks.Add(new GraphLib.Axis.CustomAxisTick
                    {
                        AxisValue = 0,
                        LabelText = "dummy",
                    });
                    axisY.CustomTicks.RemoveAt(axisY.CustomTicks.Count - 1);
                }
            }

            // Figures ("Samples")
            var tSamples = (GraphLib.Figure.FigText)this.Worker.ChartControl.Figures[0];
            tSamples.Text.Text = m_sSamples;
            // This label sits at 90% of the Y maximum, higher than in the single histogram.
            tSamples.YCenter = axisY.Maximum * 0.9;

            // チャートにデータ設定
            var series0 = ((ColumnSeries)this.Worker.ChartControl.Series[0]);
            var series1 = ((ColumnSeries)this.Worker.ChartControl.Series[1]);
            var series2 = ((ColumnSeries)this.Worker.ChartControl.Series[2]);
            series0.Values = m_MeasureSampleHitArray;
            series1.Values = m_EstimateSampleHitArray;
            // The DJ series gets a new array on each redraw, with every value multiplied by
            // m_dScaleMax. A raw 1.0 with a maximum of 200 draws at 200, level with the top tick,
            // while 0 stays 0. m_EstimateDjHitArray itself is not changed.
            series2.Values = m_EstimateDjHitArray.Select(r => r * m_dScaleMax).ToArray();
            // Both estimated and DJ series are shown only when the channel parameter reads exactly
            // 1. Any other value hides both, leaving only the measured columns.
            if (Presenter.Model.Data.GetParameter(this.m_dwEstimatedRjpjHist).GetValue() == 1)
            {
                series1.Visible = true;
                series2.Visible = true;
            }
            else
            {
                series2.Visible = false;
                series1.Visible = false;
            }

            /// 描画終了
            this.Worker.ChartControl.EndBigUpdate();

            // Export and hand-off follow the same sizing and UI-thread rules as the single
            // histogram.
            int nScaleIndex = 0;
            Image bmp;
            if (m_bFull)
            {
                bmp = this.Worker.TryChartExportToBmp(s_DrawRectLargeFull.Width, s_DrawRectLargeFull.Height);
            }
            else
            {
                bmp = this.Worker.TryChartExportToBmp(s_DrawRectLargeNormal[nScaleIndex].Width, s_DrawRectLargeNormal[nScaleIndex].Height);
            }
            if (bmp != null)
            {
                Rectangle dstRect = new Rectangle(0, 0, s_DrawRectLargeFull.Width, s_DrawRectLargeFull.Height);
                this.DrawGraph(bmp, dstRect);
                /// ※マルチスレッド
                /// ここだけUIスレッドで設定する
                var managedBackImage = Parent.GraphAreaView;
                if (managedBackImage != null)
                {
                    if (managedBackImage.InvokeRequired)
                        managedBackImage.BeginInvoke((Action)(() => managedBackImage.BackgroundImage = bmp));
                    else
                        managedBackImage.BackgroundImage = bmp;
                }
            }

            return true;
        }

        /// <summary>
        /// GraphTimingWave.ChartContolのデータを更新する。
        /// </summary>
        protected override void OnProcUpdateGraphData()
        {
            int nMeasureEdgeType = m_JitterParamControl.GetCurrentMeasureEdgeType();

            // 仮データのコピー
            for (int ii = 0; ii < m_tTempTjEstimateHistogramData.Length; ii++)
            {
                // All three entries are promoted before the selected one is read.
                m_tTjEstimateHistogramData[ii] = (TjEstimateHistogramData)m_tTempTjEstimateHistogramData[ii].Clone();
            }
            // スケール値、およびチャートに対するデータの計算類
            {
                m_dScaleMax = 0.0;

                var selectedHist = m_tTjEstimateHistogramData[nMeasureEdgeType];
                long sampleSize = selectedHist.lSampleLen;

                // バッファのリサイズ
                m_MeasureSampleHitArray = new double[sampleSize];
                m_EstimateSampleHitArray = new double[sampleSize];
                m_EstimateDjHitArray = new double[sampleSize];

                // Index毎の情報を取る
                for (int ii = 0; ii < sampleSize; ii++)
                {
                    m_MeasureSampleHitArray[ii] = selectedHist.dMeasureSampleHit[ii];
                    m_EstimateSampleHitArray[ii] = selectedHist.dEstimateSampleHit[ii];
                    m_EstimateDjHitArray[ii] = selectedHist.dEstimateDjHit[ii];

                    // 最大ヒット数の算出
                    m_dScaleMax = Math.Max(m_dScaleMax, m_MeasureSampleHitArray[ii]);
                    // Only measured and estimated hits can raise m_dScaleMax; DJ values play no
                    // part in it.
                    m_dScaleMax = Math.Max(m_dScaleMax, m_EstimateSampleHitArray[ii]);
                }

                // DJのカラム描画について。1か0かで見るので最大ヒット数rangeに対して表示状態を決める
                for (int ii = 0; ii < sampleSize; ii++)
                {
                    // This runs after the raw values were copied into m_EstimateDjHitArray, so it
                    // rewrites only the displayed entry's dEstimateDjHit. Values of 1.0 or more
                    // become m_dScaleMax and others become 0; with a maximum of 200, {0.4, 1.0,
                    // 2.0} becomes {0, 200, 200}. OnGetGraphData hands out these rewritten values,
                    // while the chart scales the raw copy instead.
                    m_tTjEstimateHistogramData[nMeasureEdgeType].dEstimateDjHit[ii] =
                        m_tTjEstimateHistogramData[nMeasureEdgeType].dEstimateDjHit[ii] >= 1.0 ? m_dScaleMax : 0.0;
                }
            }

            // テキスト変更
            m_JitterParamControl.MakeLabelsUiTime(m_sLabels,
                m_tTjEstimateHistogramData[nMeasureEdgeType].dJitterMin, m_tTjEstimateHistogramData[nMeasureEdgeType].dJitterMax);
            // Labels and count text are built from the selected entry, the same way as in the
            // single histogram.
            m_sSamples = "Samples : " + m_JitterParamControl.MakeUnitsText(m_tTjEstimateHistogramData[nMeasureEdgeType].llSamples);
        }

        /// <summary>
        /// コントロールの処理
        /// </summary>
        /// <param name="nKind">0:更新,1:開始,2:停止</param>
        /// <returns></returns>
        protected override bool OnProcControl(int nKind)
        {
            // Only kind 0 is handled. It builds three empty entries with all four bin arrays
            // allocated and 100 bins in use; other kinds return false.
            if (nKind == 0)
            {
                TjEstimateHistogramData[] tTjEstimateHistogramData = new TjEstimateHistogramData[3];

                for (int ii = 0; ii < 3; ii++)
                {
                    tTjEstimateHistogramData[ii] = new TjEstimateHistogramData();
                    tTjEstimateHistogramData[ii].lSampleLen = 100;
                    tTjEstimateHistogramData[ii].llSamples = 0;
                    tTjEstimateHistogramData[ii].dJitterMax = 33.3;
                    tTjEstimateHistogramData[ii].dJitterMin = -33.3;
                    tTjEstimateHistogramData[ii].dMeasureSampleHit = new double[100];
                    tTjEstimateHistogramData[ii].dEstimateSampleHit = new double[100];
                    tTjEstimateHistogramData[ii].dEstimateDjHit = new double[100];
                    tTjEstimateHistogramData[ii].lMeasureSampleHit = new long[1000];
                }
                // The empty set is passed to MakeGraphData, so no earlier hits or DJ regions carry
                // over.
                MakeGraphData(tTjEstimateHistogramData);
            }
            else
            {
                return false;
            }
            return true;
        }

        #endregion // Public Function

        #region □ Protected Function

        /// <summary>
        /// 片方の測定結果を更新バッファに渡す
        /// </summary>
        protected override void OnUpdateResult()
        {
        }

        /// <summary>
        /// GraphTimingWave.Controlのデータを取得する。
        /// </summary>
        /// <param name="data">取得するデータを格納する</param>
        /// <returns>成功/失敗</returns>
        protected override bool OnGetGraphData(System.Object data)
        {
            // The caller's array must be a TjEstimateHistogramData[] with at least three slots. It
            // receives clones of the displayed entries, including the rewritten DJ values.
            TjEstimateHistogramData[] tTjEstimateHistogramData = data as TjEstimateHistogramData[];
            for (int ii = 0; ii < m_tTjEstimateHistogramData.Length; ii++)
            {
                tTjEstimateHistogramData[ii] = (TjEstimateHistogramData)m_tTjEstimateHistogramData[ii].Clone();
            }

            return true;
        }

        protected override bool OnShowWindow(int size, int show)
        {
            // R/P/RJ/DJ/Offsetの表示を開始する場合
            if (show == 1)
            {
                // When show is 1 and a main view exists, the view is asked to refresh its jitter
                // display; any other value does nothing. The method always returns true.
                if (Presenter.ScopeMainView != null)
                {
                    Presenter.ScopeMainView.JitterUpdateView();
                }
            }

            return true;
        }

        /// <summary>
        /// グラフのサンプルを取得する
        /// </summary>
        protected override long OnGetNumofSample()
        {
            int nMeasureEdgeType = m_JitterParamControl.GetCurrentMeasureEdgeType();
            // Reads the display buffer, so the count matches the last promoted update.
            return m_tTjEstimateHistogramData[nMeasureEdgeType].llSamples;
        }

        #endregion // Protected Function

        #region □ Private Variable

        /// <summary>
        /// 表示用構造体要素
        /// </summary>
        internal TjEstimateHistogramData[] m_tTjEstimateHistogramData;
        /// <summary>
        /// 編集用構造体要素
        /// </summary>
        internal TjEstimateHistogramData[] m_tTempTjEstimateHistogramData;
        /// <summary>
        /// Built in OnProcUpdateGraphData and drawn into the Samples label in OnProcMakeGraphImage.
        /// </summary>
        internal string m_sSamples;
        /// <summary>
        /// HistogramのX軸のラベル
        /// </summary>
        internal string[] m_sLabels;
        /// <summary>
        /// Y軸の最大スケール値
        /// </summary>
        internal double m_dScaleMax;
        /// <summary>
        /// 測定分のカラム数分の配列変数
        /// </summary>
        internal double[] m_MeasureSampleHitArray;
        /// <summary>
        /// RJPj予測分のカラム数分の配列変数
        /// </summary>
        internal double[] m_EstimateSampleHitArray;
        /// <summary>
        /// DJ描画領域を有効にしているか分かる配列変数
        /// </summary>
        internal double[] m_EstimateDjHitArray;
        /// <summary>
        /// Histogramのタイトル
        /// </summary>
        internal string m_sTitle;
        /// <summary>
        /// 測定分のカラムデータ色
        /// </summary>
        internal uint mdwColorBar;
        /// <summary>
        /// 測定分のカラムデータ線色
        /// </summary>
        internal uint mdwColorBarBorder;
        /// <summary>
        /// DJ描画領域のカラムデータ色
        /// </summary>
        internal uint mdwdjColorBar;
        /// <summary>
        /// DJ描画領域のカラムデータ線色
        /// </summary>
        internal uint mdwdjColorBarBorder;
        /// <summary>
        /// 予測部分のカラムデータ色
        /// </summary>
        internal uint mdwhitColorBar;
        /// <summary>
        /// 予測部分のカラムデータ線色
        /// </summary>
        internal uint mdwhitColorBarBorder;

        /// <summary>
        /// RjPjのヒストグラム表示設定ID
        /// </summary>
        internal ScopeParameterID m_dwEstimatedRjpjHist;
        internal ScopePresenter Presenter;
        /// <summary>
        /// Supplies the current edge type, the label formatting and the unit text for this
        /// channel's histogram.
        /// </summary>
        internal JitterParamControl m_JitterParamControl;
        #endregion // Private Variable
    }
    #endregion //■ GraphTjEstimateHistogram
}
