/*
 * Draws two jitter histogram charts, one for RJ/PJ and one for DDJ, each holding three histogram
 * entries in a staged buffer and a current buffer. New data passed to OnProcMakeGraphData is
 * cloned into the staged buffer. OnProcUpdateGraphData clones the staged entries into the current
 * buffer and turns them into plain display arrays, a shared vertical scale maximum, axis label
 * strings and a sample-count text. OnProcMakeGraphImage reads only those derived fields, so an
 * update has to run before an image shows new data. The image step sets axis ticks, text, series
 * and visibility on the chart, exports it as a bitmap, and sets it as the background of the parent
 * graph area on the UI thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

namespace ApplicationWaveForm
{
    /// <summary>
    /// RJ/PJ histogram graph: shows the measured sample histogram, an estimated histogram and an
    /// estimated PJ overlay for the edge type picked by GetCurrentMeasureEdgeType, which indexes
    /// all three-entry arrays.
    /// </summary>
    public class GraphRjpjHistogram: ScopeGraphControl
    {
        #region ABOUT FIELD.

        /// <summary>
        /// Current histogram entries, one per measurement edge type. OnProcUpdateGraphData refills
        /// them and the display arrays are derived from them. OnGetGraphData, OnUpdateResult and
        /// OnGetNumofSample read from them.
        /// </summary>
        internal RjpjHistogramData[] m_tRjpjHistogramData = new RjpjHistogramData[3];
        /// <summary>
        /// Staged entries written by OnProcMakeGraphData. They only become current when
        /// OnProcUpdateGraphData clones them into m_tRjpjHistogramData.
        /// </summary>
        internal RjpjHistogramData[] m_tTempRjpjHistogramData = new RjpjHistogramData[3];

        /// <summary>
        /// Full "Samples : ..." text drawn in the chart's first figure; it is built in
        /// OnProcUpdateGraphData.
        /// </summary>
        internal string m_sSamples; 
        /// <summary>
        /// Five X-axis tick labels, one per quarter of the histogram width, filled by
        /// MakeLabelsUiTime from the jitter range.
        /// </summary>
        internal string[] m_sLabels = new string[5];
        /// <summary>
        /// Largest value across the sample and estimate bins of the current edge. It sets the
        /// Y-axis range, the tick spacing, the text height and the height of the PJ overlay.
        /// </summary>
        internal double m_dScaleMax = 0.0;
        /// <summary>
        /// Display copies of the current edge's bins; they are replaced by new arrays of length
        /// lSampleLen on each update.
        /// </summary>
        internal double[] m_SampleHitArray;
        internal double[] m_EstimateSampleHitArray;
        internal double[] m_EstimatePjHitArray;
        internal ScopePresenter Presenter;
        internal JitterParamControl m_JitterParamControl;

        #endregion
        /// <summary>
        /// Builds the staged entries as 100-bin histograms over -33.3 to 33.3 with zero samples.
        /// The display arrays also get 100 bins, so the chart series have arrays to bind to before
        /// any data arrives.
        /// </summary>
        internal GraphRjpjHistogram(ScopePresenter presenter, JitterGraphList parent)
            : base(parent)
        {
            Presenter = presenter;
            // Each graph owns its own JitterParamControl bound to the same presenter; it is used
            // for the edge type, unit conversion and label text.
            m_JitterParamControl = new JitterParamControl(Presenter);

            for (long i = 0; i < 3; i++)
            {
                m_tRjpjHistogramData[i] = new RjpjHistogramData();
                m_tRjpjHistogramData[i].dSampleHit = new double[100];
                m_tRjpjHistogramData[i].dEstimateSampleHit = new double[100];
                m_tRjpjHistogramData[i].dEstimatePjHit = new double[100];
                m_tRjpjHistogramData[i].lSampleHit = new long[1000];

                m_tTempRjpjHistogramData[i] = new RjpjHistogramData();
                m_tTempRjpjHistogramData[i].lSampleLen = 100;
                m_tTempRjpjHistogramData[i].llSamples = 0;
                m_tTempRjpjHistogramData[i].dJitterMax = 33.3;
                m_tTempRjpjHistogramData[i].dJitterMin = -33.3;
                m_tTempRjpjHistogramData[i].dSampleHit = new double[100];
                m_tTempRjpjHistogramData[i].dEstimateSampleHit = new double[100];
                m_tTempRjpjHistogramData[i].dEstimatePjHit = new double[100];
                m_tTempRjpjHistogramData[i].lSampleHit = new long[1000];
            }

            m_SampleHitArray = new double[100];
            m_EstimateSampleHitArray= new double[100];
            m_EstimatePjHitArray = new double[100];
        }

        /// <summary>
        /// Creates the chart with an X range of 0 to 99 (one unit per bin) and a placeholder Y
        /// range of 0 to 1. The "Samples" text at index 0 of Figures and the series at indexes 0, 1
        /// and 2 are looked up by position in OnProcMakeGraphImage, so this creation order must
        /// match.
        /// </summary>
        protected override void OnCreateWorkerControl()
        {
            // Create chart.
            Worker = ChartMethod.CreateChart(45, 0, 35, 40);

            // Title.
            ChartMethod.CreateChartTitle(Worker.ChartControl, "RJ/PJ Histogram ");

            // X Axis.
            ChartMethod.CreateChartXAxis(Worker.ChartControl, GraphLib.Axis.ScaleType.Linear, 0.0, 0.0, 99.0, 2.5, 2.5, 0, 0, "", "", "", "");
            // Custom ticks are turned on so OnProcMakeGraphImage can place the five labelled X
            // ticks itself.
            Worker.ChartControl.XAxes[0].CustomTicksEnabled = true;

            // Y Axis.
            ChartMethod.CreateChartYAxis(Worker.ChartControl, GraphLib.Axis.ScaleType.Linear, 0, 0, 1.0, 0.0, 0.15, 4, 0, "", "", "", "");
            Worker.ChartControl.YAxes[0].CustomTicksEnabled = true;

            // Text.
            ChartMethod.CreateLabelText(Worker.ChartControl, "Samples : ", Worker.ChartControl.XAxes[0].Maximum * 0.825, Worker.ChartControl.YAxes[0].Maximum * 0.9, Color.White, false, false);

            // Serier.
            ChartMethod.CreateColumnSeries(Worker.ChartControl, m_SampleHitArray, 0, 1.0, 1.0, Color.FromArgb(-3385976), Color.FromArgb(-6728312), true);
            // Second series: the estimated histogram, shown only when the estimate parameter is
            // on.
            ChartMethod.CreateColumnSeries(Worker.ChartControl, m_EstimateSampleHitArray, 0, 1.0, 1.0, Color.FromArgb(1358954240), Color.FromArgb(-256), true);
            // Third series: the estimated PJ overlay. Its values are scaled by m_dScaleMax at draw
            // time.
            ChartMethod.CreateColumnSeries(Worker.ChartControl, m_EstimatePjHitArray, 0, 1.0, 1.0, Color.FromArgb(-1996554240), Color.FromArgb(16711680), true);
        }

        /// <summary>
        /// Clones each incoming entry into the staged buffer, so later changes by the caller do not
        /// reach this graph. The data has to be a RjpjHistogramData array no longer than three;
        /// otherwise the cast yields null or the index goes past the buffer.
        /// </summary>
        protected override bool OnProcMakeGraphData(Object data)
        {
            // Next Graph Data.
            RjpjHistogramData[] pDataTemp = data as RjpjHistogramData[];
            for (int i = 0; i < pDataTemp.Length; i++)
            {
                m_tTempRjpjHistogramData[i] = (RjpjHistogramData)pDataTemp[i].Clone();
            }

            return true;
        }

        /// <summary>
        /// Pushes the derived fields from the last update into the chart, exports it as a bitmap
        /// and hands the bitmap to the parent view. BeginBigUpdate/EndBigUpdate bracket all chart
        /// changes so they apply as one batch.
        /// </summary>
        protected override bool OnProcMakeGraphImage()
        {
            // Get Current Meas Edge Type.
            int nKind = m_JitterParamControl.GetCurrentMeasureEdgeType();

            // All axis, text and series edits below must stay between this call and EndBigUpdate.
            Worker.ChartControl.BeginBigUpdate();

            // Title.
            Worker.ChartControl.Title.Text = "RJ/PJ Histogram " + Scope.aCmbMeasEdgeType[nKind];

            // Set scale.
            double dStep = m_SampleHitArray.Length / 4;
            GraphLib.Axis.AxisX pAxisX = Worker.ChartControl.XAxes[0];
            int nLabelIndex;
            for (nLabelIndex = 0; nLabelIndex < 5; nLabelIndex++)
            {
                // Existing ticks are reused and moved. A missing tick is appended, then a
                // throwaway "dummy" tick is added and removed at once, so the net effect is one
                // new tick.
                if (nLabelIndex < pAxisX.CustomTicks.Count)
                {
                    pAxisX.CustomTicks[nLabelIndex].AxisValue = dStep * nLabelIndex;
                    pAxisX.CustomTicks[nLabelIndex].LabelText = m_sLabels[nLabelIndex];
                }
                else
                {
                    pAxisX.CustomTicks.Add(new GraphLib.Axis.CustomAxisTick { AxisValue = dStep * nLabelIndex, LabelText = m_sLabels[nLabelIndex] });
                    pAxisX.CustomTicks.Add(new GraphLib.Axis.CustomAxisTick { AxisValue = 0.00, LabelText = "dummy" });
                    pAxisX.CustomTicks.RemoveAt(pAxisX.CustomTicks.Count - 1);
                }
            }
           
            GraphLib.Axis.AxisY pAxisY = Worker.ChartControl.YAxes[0];
            // The axis top is 15% above the tallest bin, leaving room for the text. For example, a
            // scale maximum of 0.2 gives an axis top of 0.23 and ticks at 0, 0.05, 0.1, 0.15 and
            // 0.2. A maximum of 0 puts every tick at 0.
            pAxisY.Maximum = m_dScaleMax * 1.15;
            dStep = m_dScaleMax / 4;
            for (nLabelIndex = 0; nLabelIndex < 5; nLabelIndex++)
            {
                if (nLabelIndex < pAxisY.CustomTicks.Count)
                {
                    pAxisY.CustomTicks[nLabelIndex].AxisValue = dStep * nLabelIndex;
                    // Y ticks are drawn as grid positions only; their labels are left blank.
                    pAxisY.CustomTicks[nLabelIndex].LabelText = " ";
                }
                else
                {
                    pAxisY.CustomTicks.Add(new GraphLib.Axis.CustomAxisTick { AxisValue = dStep * nLabelIndex, LabelText = "" });
                    pAxisY.CustomTicks.Add(new GraphLib.Axis.CustomAxisTick { AxisValue = 0.00, LabelText = "dummy" });
                    pAxisY.CustomTicks.RemoveAt(pAxisY.CustomTicks.Count - 1);
                }
            }
            

            // Set Text.
            GraphLib.Figure.FigText pTextSamples = (GraphLib.Figure.FigText)Worker.ChartControl.Figures[0];
            pTextSamples.Text.Text = m_sSamples;
            // The text height follows the data maximum rather than the axis top, so it stays just
            // below the tallest possible bar.
            pTextSamples.YCenter = m_dScaleMax * 0.9;

            // Set graphic.
            GraphLib.Series.ColumnSeries pSeriSintasu = (GraphLib.Series.ColumnSeries)Worker.ChartControl.Series[0];
            GraphLib.Series.ColumnSeries pSeriEstimate = (GraphLib.Series.ColumnSeries)Worker.ChartControl.Series[1];
            GraphLib.Series.ColumnSeries pSeriEstimatePj = (GraphLib.Series.ColumnSeries)Worker.ChartControl.Series[2];

            // The estimate parameter decides whether the estimate and PJ series are drawn at all.
            int nEstimateRjDj = Presenter.Model.Data.GetParameter(ScopeParameterID.EstimatedRJDJPJHistogram).GetValue();

            pSeriSintasu.Values = m_SampleHitArray;
            if (nEstimateRjDj == (int)Scope.ButtonState.On)
            {
                pSeriEstimate.Values = m_EstimateSampleHitArray;
                pSeriEstimate.Visible = true;
                // Each PJ value is multiplied by the scale maximum. A value of 1 draws a bar as
                // tall as the largest sample or estimate bin, and 0 draws nothing.
                pSeriEstimatePj.Values = m_EstimatePjHitArray.Select(r => r * m_dScaleMax).ToArray();
                pSeriEstimatePj.Visible = true;
            }
            else
            {
                pSeriEstimatePj.Visible = false;
                pSeriEstimate.Visible = false;
            }

            Worker.ChartControl.EndBigUpdate();

            // Add.
            int nPos = 0;
            Image pChartBitmap = null;
            // The export size depends on full-size mode; outside full mode the first normal
            // rectangle is always used, since nPos stays 0.
            if (m_bFull)
            {
                pChartBitmap = Worker.TryChartExportToBmp(s_DrawRectLargeFull.Width, s_DrawRectLargeFull.Height);
            }
            else
            {
                pChartBitmap = Worker.TryChartExportToBmp(s_DrawRectLargeNormal[nPos].Width, s_DrawRectLargeNormal[nPos].Height);
            }

            if (pChartBitmap != null)
            {
                // The bitmap is drawn into a rectangle of the full-mode size whichever export size
                // was used.
                Rectangle pRect = new Rectangle(0, 0, s_DrawRectLargeFull.Width, s_DrawRectLargeFull.Height);
                DrawGraph(pChartBitmap, pRect);

                // Back : ScopeJitterGraphView PictJitterResultGraph.
                Control pCtrl = Parent.GraphAreaView;
                // Setting BackgroundImage has to happen on the control's own thread. From a worker
                // thread it is queued with BeginInvoke and not waited on.
                if (pCtrl != null)
                {
                    if (pCtrl.InvokeRequired)
                        pCtrl.BeginInvoke((Action)(() => pCtrl.BackgroundImage = pChartBitmap));
                    else
                        pCtrl.BackgroundImage = pChartBitmap;
                }
            }

            return true;
        }

        /// <summary>
        /// Promotes the staged entries to current, then derives the display arrays, scale maximum,
        /// labels and sample text for the current edge type only. The other two entries are copied
        /// but not converted.
        /// </summary>
        protected override void OnProcUpdateGraphData()
        {
            // Get Current Meas Edge Type.
            int nKind = m_JitterParamControl.GetCurrentMeasureEdgeType();

            for (int i = 0; i < m_tTempRjpjHistogramData.Length; i++)
            {
                m_tRjpjHistogramData[i] = (RjpjHistogramData)m_tTempRjpjHistogramData[i].Clone();
            }

            // Convert data.
            m_dScaleMax = 0.0;
            // The display arrays are reallocated to the entry's lSampleLen, so the X ticks in the
            // image step follow the current bin count.
            m_SampleHitArray = new double[m_tRjpjHistogramData[nKind].lSampleLen];
            m_EstimateSampleHitArray = new double[m_tRjpjHistogramData[nKind].lSampleLen];
            m_EstimatePjHitArray = new double[m_tRjpjHistogramData[nKind].lSampleLen];
            for (int i = 0; i < m_tRjpjHistogramData[nKind].lSampleLen; i++)
            {
                // Sample.
                m_SampleHitArray[i] = m_tRjpjHistogramData[nKind].dSampleHit[i];

                // Estimate.
                m_EstimateSampleHitArray[i] = m_tRjpjHistogramData[nKind].dEstimateSampleHit[i];

                // Estimate pj.
                m_EstimatePjHitArray[i] = m_tRjpjHistogramData[nKind].dEstimatePjHit[i];

                // The scale covers both sample and estimate bins, so neither series is clipped;
                // the PJ bins do not affect it.
                m_dScaleMax = Math.Max(m_dScaleMax, m_SampleHitArray[i]);
                m_dScaleMax = Math.Max(m_dScaleMax, m_EstimateSampleHitArray[i]);
            }

            // Convert PJ dligital ON to something.
            for (int i = 0; i < m_tRjpjHistogramData[nKind].lSampleLen; i++)
            {
                // Estimate pj.
                m_tRjpjHistogramData[nKind].dEstimatePjHit[i] = (m_tRjpjHistogramData[nKind].dEstimatePjHit[i] >= 1) ? m_dScaleMax : 0.0;
            }

            // Labels.
            m_JitterParamControl.MakeLabelsUiTime(m_sLabels, m_tRjpjHistogramData[nKind].dJitterMin, m_tRjpjHistogramData[nKind].dJitterMax);

            // MakeUnitsText formats the sample count; the prefix matches the placeholder text
            // created with the chart.
            m_sSamples = "Samples : " + (m_JitterParamControl.MakeUnitsText(m_tRjpjHistogramData[nKind].llSamples));
        }

        /// <summary>
        /// Control code 0 clears the graph by staging three blank 100-bin entries over -33.3 to
        /// 33.3 with zero samples through MakeGraphData. Any other code is rejected with false.
        /// </summary>
        protected override bool OnProcControl(int nKind)
        {
            switch (nKind)
            {
                case 0:
                    {
                        // Create next data area.
                        RjpjHistogramData[] pData = new RjpjHistogramData[3];
                        for (int i = 0; i < 3; i++)
                        {
                            pData[i] = new RjpjHistogramData();
                            pData[i].lSampleLen = 100;
                            pData[i].dSampleHit = new double[100];
                            pData[i].dEstimateSampleHit = new double[100];
                            pData[i].dEstimatePjHit = new double[100];
                            pData[i].llSamples = 0;
                            pData[i].dJitterMax = 33.3;
                            pData[i].dJitterMin = -33.3;
                            pData[i].dSampleHit = new double[100];
                            pData[i].dEstimateSampleHit = new double[100];
                            pData[i].dEstimatePjHit = new double[100];
                            pData[i].lSampleHit = new long[1000];
                        }

                        // Update data.
                        MakeGraphData(pData);
                    }
                    break;
                default:
                    {
                        return false;
                    }
            }

            return true;
        }

        /// <summary>
        /// Copies the current edge's RJ rms and PJ peak-to-peak results into the main view's result
        /// list. The list is the one for the advanced jitter channel with the reference equalizer
        /// off, and the values are converted from UI units to parameter units.
        /// </summary>
        protected override void OnUpdateResult()
        {
            // Get Current Meas Edge Type.
            int nKind = m_JitterParamControl.GetCurrentMeasureEdgeType();

            // Copy to Main View DataModel.
            ScopeMeasurementResultItemList pList = Presenter.Model.Result[Presenter.Model.Data.AdvancedJitterMeasureChannel][Scope.ReferenceEqualizer.Off].Items;

            pList[Scope.MeasurementItemType.psRJrms].Current = m_JitterParamControl.ConvertUiToParam(m_tRjpjHistogramData[nKind].dRjrms);
            pList[Scope.MeasurementItemType.psPJpp].Current = m_JitterParamControl.ConvertUiToParam(m_tRjpjHistogramData[nKind].dPjpp);
        }

        /// <summary>
        /// Clones every current entry into the caller's array, so the caller gets copies and not
        /// shared references. The array has to be a RjpjHistogramData array with at least three
        /// slots.
        /// </summary>
        protected override bool OnGetGraphData(Object data)
        {
            RjpjHistogramData[] pData = data as RjpjHistogramData[];
            for (int i = 0; i < m_tRjpjHistogramData.Length; i++)
            {
                pData[i] = (RjpjHistogramData)m_tRjpjHistogramData[i].Clone();
            }

            return true;
        }

        /// <summary>
        /// Reports the sample count of the current edge type's entry.
        /// </summary>
        protected override long OnGetNumofSample()
        {
            // Get Current Meas Edge Type.
            int nKind = m_JitterParamControl.GetCurrentMeasureEdgeType();

            return m_tRjpjHistogramData[nKind].llSamples;
        }

        /// <summary>
        /// When the window is being shown and a main view exists, the main view's jitter display is
        /// refreshed.
        /// </summary>
        protected override bool OnShowWindow(int size, int show)
        {

            if ((show == (int)Scope.WindowState.Show) && (Presenter.ScopeMainView != null))
            {
                Presenter.ScopeMainView.JitterUpdateView();
            }

            return true;
        }
    }

    /// <summary>
    /// DDJ histogram graph: draws all-edge, rise-edge and fall-edge histograms together as three
    /// overlaid series, each switched on or off by its own parameter. Entry index 0 is all edges, 1
    /// is rise and 2 is fall.
    /// </summary>
    public class GraphDdjHistogram : ScopeGraphControl
    {
        #region ABOUT FIELD.
        /// <summary>
        /// Current entries, indexed all, rise, fall; OnProcUpdateGraphData fills them from the
        /// staged buffer.
        /// </summary>
        private DdjHistogramData[] m_tDdjHistogramData = new DdjHistogramData[3];
        private DdjHistogramData[] m_tTempDdjHistogramData = new DdjHistogramData[3];

        private String m_sAllSamples;
        private String m_sRiseSamples;
        private String m_sFallSamples;
        private String[] m_sLabels = new String[5];
        /// <summary>
        /// Largest bin across all three edge histograms, used for the Y range, tick spacing and the
        /// heights of the text and legend.
        /// </summary>
        private double m_dScaleMax = 0.0;
        private double[] m_AllSampleHitArray;
        private double[] m_RiseSampleHitArray;
        private double[] m_FallSampleHitArray;
        internal ScopePresenter Presenter;
        internal JitterParamControl m_JitterParamControl;
        #endregion

        /// <summary>
        /// Only the staged entries get sizes here: 100 bins over -33.3 to 33.3 and zero samples.
        /// The current entries start empty and the display arrays stay unset until the first
        /// update.
        /// </summary>
        internal GraphDdjHistogram(ScopePresenter presenter, JitterGraphList parent)
            : base(parent)
        {
            Presenter = presenter;
            m_JitterParamControl = new JitterParamControl(Presenter);

            for (long i = 0; i < 3; i++)
            {
                m_tDdjHistogramData[i] = new DdjHistogramData();

                m_tTempDdjHistogramData[i] = new DdjHistogramData();
                m_tTempDdjHistogramData[i].lSampleLen = 100;
                m_tTempDdjHistogramData[i].llSamples = 0;
                m_tTempDdjHistogramData[i].dJitterMax = 33.3;
                m_tTempDdjHistogramData[i].dJitterMin = -33.3;
                m_tTempDdjHistogramData[i].dSampleHit = new double[m_tTempDdjHistogramData[i].lSampleLen];
                m_tTempDdjHistogramData[i].lSampleHit = new long[1000];
            }
        }

        /// <summary>
        /// Creates the chart with three count texts (Figures 0 to 2), three colour legend
        /// rectangles (Figures 3 to 5) and three series (all, rise, fall). OnProcMakeGraphImage
        /// finds each one by this index order.
        /// </summary>
        protected override void OnCreateWorkerControl()
        {
            // Create chart.
            Worker = ChartMethod.CreateChart(45, 0, 35, 40);

            // Title.
            ChartMethod.CreateChartTitle(Worker.ChartControl, "DDJ Histogram ");

            // X Axis.
            ChartMethod.CreateChartXAxis(Worker.ChartControl, GraphLib.Axis.ScaleType.Linear, 0, 0, 99, 2.5, 2.5, 0, 0, "", "", "", "");
            Worker.ChartControl.XAxes[0].CustomTicksEnabled = true;

            // Y Axis.
            ChartMethod.CreateChartYAxis(Worker.ChartControl, GraphLib.Axis.ScaleType.Linear, 0, 0, 1.0, 0.0, 0.15, 4, 0, "", "", "", "");
            Worker.ChartControl.YAxes[0].CustomTicksEnabled = true;

            // Text.
            ChartMethod.CreateLabelText(Worker.ChartControl, "All Samples : ", Worker.ChartControl.XAxes[0].Maximum * 0.825, Worker.ChartControl.YAxes[0].Maximum * 0.85, Color.White, false, false);
            ChartMethod.CreateLabelText(Worker.ChartControl, "Rise Samples: ", Worker.ChartControl.XAxes[0].Maximum * 0.825, Worker.ChartControl.YAxes[0].Maximum * 0.8, Color.White, false, false);
            ChartMethod.CreateLabelText(Worker.ChartControl, "Fall Samples: ", Worker.ChartControl.XAxes[0].Maximum * 0.825, Worker.ChartControl.YAxes[0].Maximum * 0.75, Color.White, false, false);

            // Color.
            double dXstart = (Worker.ChartControl.XAxes[0].Maximum - Worker.ChartControl.XAxes[0].Minimum) * 0.03;
            double dYstart = Worker.ChartControl.YAxes[0].Maximum * 0.92;
            double dWidth = Worker.ChartControl.YAxes[0].Maximum * 0.03;
            ChartMethod.CreateRectangleInLinearYAxis(Worker.ChartControl, 5.0, dYstart, dXstart, dWidth, Color.Yellow, "All Edges ");
            ChartMethod.CreateRectangleInLinearYAxis(Worker.ChartControl, 30.0, dYstart, dXstart, dWidth, Color.FromArgb(-12303105), "Rise Edges ");
            ChartMethod.CreateRectangleInLinearYAxis(Worker.ChartControl, 55.0, dYstart, dXstart, dWidth, Color.FromArgb(-26113), "Fall Edges ");

            // Serier.
            ChartMethod.CreateColumnSeries(Worker.ChartControl, m_AllSampleHitArray, 0, 1.0, 1.0, Color.FromArgb(-570425600), Color.FromArgb(-256), true);
            ChartMethod.CreateColumnSeries(Worker.ChartControl, m_RiseSampleHitArray, 0, 1.0, 1.0, Color.FromArgb(-2008791809), Color.FromArgb(-12303105), true);
            ChartMethod.CreateColumnSeries(Worker.ChartControl, m_FallSampleHitArray, 0, 1.0, 1.0, Color.FromArgb(-1996514817), Color.FromArgb(-26113), true);
        }

        /// <summary>
        /// Clones each incoming entry into the staged buffer; the data has to be a DdjHistogramData
        /// array with at most three entries.
        /// </summary>
        protected override bool OnProcMakeGraphData(Object data)
        {
            // Next Graph Data.
            DdjHistogramData[] pDataTemp = data as DdjHistogramData[];
            for (int i = 0; i < pDataTemp.Length; i++)
            {
                m_tTempDdjHistogramData[i] = (DdjHistogramData)pDataTemp[i].Clone();
            }

            return true;
        }

        /// <summary>
        /// Pushes the derived arrays, labels and counts into the chart between BeginBigUpdate and
        /// EndBigUpdate, then exports and shows the bitmap the same way as the RJ/PJ graph.
        /// </summary>
        protected override bool OnProcMakeGraphImage()
        {
            Worker.ChartControl.BeginBigUpdate();

            // Get Current Meas Edge Type.
            m_JitterParamControl.GetCurrentMeasureEdgeType();

            // Set scale.
            double dStep = m_AllSampleHitArray.Length / 4;
            GraphLib.Axis.AxisX pAxisX = Worker.ChartControl.XAxes[0];
            int nLabelIndex;
            for (nLabelIndex = 0; nLabelIndex < 5; nLabelIndex++)
            {
                if (nLabelIndex < pAxisX.CustomTicks.Count)
                {
                    pAxisX.CustomTicks[nLabelIndex].AxisValue = dStep * nLabelIndex;
                    pAxisX.CustomTicks[nLabelIndex].LabelText = m_sLabels[nLabelIndex];
                }
                else
                {
                    pAxisX.CustomTicks.Add(new GraphLib.Axis.CustomAxisTick { AxisValue = dStep * nLabelIndex, LabelText = m_sLabels[nLabelIndex] });
                    pAxisX.CustomTicks.Add(new GraphLib.Axis.CustomAxisTick { AxisValue = 0.00, LabelText = "dummy" });
                    pAxisX.CustomTicks.RemoveAt(pAxisX.CustomTicks.Count - 1);
                }
            }
            // check if there are any remainder extra custom-ticks than amount of labels need to display
            for (; nLabelIndex < pAxisX.CustomTicks.Count; nLabelIndex++)
            {
                pAxisX.CustomTicks.RemoveAt(nLabelIndex);
            }


            GraphLib.Axis.AxisY pAxisY = Worker.ChartControl.YAxes[0];
            // 15% headroom above the tallest bin of any of the three edges.
            pAxisY.Maximum = m_dScaleMax * 1.15;
            dStep = m_dScaleMax / 4;
            for (nLabelIndex = 0; nLabelIndex < 5; nLabelIndex++)
            {
                if (nLabelIndex < pAxisY.CustomTicks.Count)
                {
                    pAxisY.CustomTicks[nLabelIndex].AxisValue = dStep * nLabelIndex;
                    pAxisY.CustomTicks[nLabelIndex].LabelText = " ";
                }
                else
                {
                    pAxisY.CustomTicks.Add(new GraphLib.Axis.CustomAxisTick { AxisValue = dStep * nLabelIndex, LabelText = "" });
                    pAxisY.CustomTicks.Add(new GraphLib.Axis.CustomAxisTick { AxisValue = 0.00, LabelText = "dummy" });
                    pAxisY.CustomTicks.RemoveAt(pAxisY.CustomTicks.Count - 1);
                }
            }
            // check if there are any remainder extra custom-ticks than amount of labels need to display
            for (; nLabelIndex < pAxisY.CustomTicks.Count; nLabelIndex++)
            {
                pAxisY.CustomTicks.RemoveAt(nLabelIndex);
            }

            // Set Text.
            GraphLib.Figure.FigText pTextAll = (GraphLib.Figure.FigText)Worker.ChartControl.Figures[0];
            GraphLib.Figure.FigText pTextRise = (GraphLib.Figure.FigText)Worker.ChartControl.Figures[1];
            GraphLib.Figure.FigText pTextFall = (GraphLib.Figure.FigText)Worker.ChartControl.Figures[2];
            pTextAll.Text.Text = m_sAllSamples;
            // The three count lines are stacked at 85%, 80% and 75% of the data maximum so they do
            // not overlap.
            pTextAll.YCenter = m_dScaleMax * 0.85;
            pTextRise.Text.Text = m_sRiseSamples;
            pTextRise.YCenter = m_dScaleMax * 0.8;
            pTextFall.Text.Text = m_sFallSamples;
            pTextFall.YCenter = m_dScaleMax * 0.75;

            //Set Color.
            GraphLib.Figure.FigRectangle pColorAll = (GraphLib.Figure.FigRectangle)Worker.ChartControl.Figures[3];
            GraphLib.Figure.FigRectangle pColorRise = (GraphLib.Figure.FigRectangle)Worker.ChartControl.Figures[4];
            GraphLib.Figure.FigRectangle pColorFall = (GraphLib.Figure.FigRectangle)Worker.ChartControl.Figures[5];
            // Legend boxes are moved vertically to 90% of the axis top, with a height of 3% of it.
            // With an axis top of 1.15 the centre is 1.035, the height is 0.0345, the top is
            // 1.05225 and the bottom is 1.01775.
            double dYstart = pAxisY.Maximum * 0.9;
            double dWidth = pAxisY.Maximum * 0.03;
            double dTop = dYstart + dWidth / 2;
            double dBottom = dYstart - dWidth / 2;
            pColorAll.YTop = dTop;
            pColorAll.YBottom = dBottom;
            pColorRise.YTop = dTop;
            pColorRise.YBottom = dBottom;
            pColorFall.YTop = dTop;
            pColorFall.YBottom = dBottom;


            // Set graphic.
            GraphLib.Series.ColumnSeries pSeriAll = (GraphLib.Series.ColumnSeries)Worker.ChartControl.Series[0];
            GraphLib.Series.ColumnSeries pSeriRise = (GraphLib.Series.ColumnSeries)Worker.ChartControl.Series[1];
            GraphLib.Series.ColumnSeries pSeriFall = (GraphLib.Series.ColumnSeries)Worker.ChartControl.Series[2];

            // Each edge series is shown only while its own parameter is On; the three switches are
            // independent.
            int nAllEdge = Presenter.Model.Data.GetParameter(ScopeParameterID.AdvancedDDJHistogramAllEdge).GetValue();
            pSeriAll.Visible = (nAllEdge == (int)Scope.ButtonState.On) ? true : false;
            int nRiseEdge = Presenter.Model.Data.GetParameter(ScopeParameterID.AdvancedDDJHistogramRiseEdge).GetValue();
            pSeriRise.Visible = (nRiseEdge == (int)Scope.ButtonState.On) ? true : false;
            int nFallEdge = Presenter.Model.Data.GetParameter(ScopeParameterID.AdvancedDDJHistogramFallEdge).GetValue();
            pSeriFall.Visible = (nFallEdge == (int)Scope.ButtonState.On) ? true : false;

            // Xstart of 0 puts the first bin of every series at X 0, so the three histograms line
            // up bin for bin.
            pSeriAll.Xstart = 0.0;
            pSeriAll.Values = m_AllSampleHitArray;
            pSeriRise.Values = m_RiseSampleHitArray;
            pSeriRise.Xstart = 0.0;
            pSeriFall.Values = m_FallSampleHitArray;
            pSeriFall.Xstart = 0.0;

            Worker.ChartControl.EndBigUpdate();

            // Add.
            int nPos = 0;
            // As in the RJ/PJ graph, the export size depends on full-size mode, and the first
            // normal rectangle is used otherwise.
            Image pChartBitmap = null;
            if (m_bFull)
            {
                pChartBitmap = Worker.TryChartExportToBmp(s_DrawRectLargeFull.Width, s_DrawRectLargeFull.Height);
            }
            else
            {
                pChartBitmap = Worker.TryChartExportToBmp(s_DrawRectLargeNormal[nPos].Width, s_DrawRectLargeNormal[nPos].Height);
            }

            if (pChartBitmap != null)
            {
                Rectangle pRect = new Rectangle(0, 0, s_DrawRectLargeFull.Width, s_DrawRectLargeFull.Height);
                DrawGraph(pChartBitmap, pRect);

                // Back : ScopeJitterGraphView PictJitterResultGraph.
                Control pCtrl = Parent.GraphAreaView;
                if (pCtrl != null)
                {
                    if (pCtrl.InvokeRequired)
                        pCtrl.BeginInvoke((Action)(() => pCtrl.BackgroundImage = pChartBitmap));
                    else
                        pCtrl.BackgroundImage = pChartBitmap;
                }
            }

            return true;
        }

        /// <summary>
        /// Promotes the staged entries, then copies the bins of all three edges into display arrays
        /// and finds one shared scale maximum. The loop count comes from the entry of the current
        /// edge type, while each array is sized by its own entry's lSampleLen.
        /// </summary>
        protected override void OnProcUpdateGraphData()
        {
            // Get Current Meas Edge Type.
            int nKind = m_JitterParamControl.GetCurrentMeasureEdgeType();

            for (int i = 0; i < m_tTempDdjHistogramData.Length; i++)
            {
                m_tDdjHistogramData[i] = (DdjHistogramData)m_tTempDdjHistogramData[i].Clone();
            }

            // Converrt data.
            m_AllSampleHitArray = new double[m_tDdjHistogramData[0].lSampleLen];
            m_RiseSampleHitArray = new double[m_tDdjHistogramData[1].lSampleLen];
            m_FallSampleHitArray = new double[m_tDdjHistogramData[2].lSampleLen];
            m_dScaleMax = 0.0;
            for (int i = 0; i < m_tDdjHistogramData[nKind].lSampleLen; i++)
            {
                // All edge. 
                m_AllSampleHitArray[i] = m_tDdjHistogramData[0].dSampleHit[i];
                // Rise edge.
                m_RiseSampleHitArray[i] = m_tDdjHistogramData[1].dSampleHit[i];
                // Fall edge.
                m_FallSampleHitArray[i] = m_tDdjHistogramData[2].dSampleHit[i];

                // Taking the maximum across all three edges keeps every visible series inside the
                // same Y range.
                m_dScaleMax = Math.Max(m_dScaleMax, m_AllSampleHitArray[i]);
                m_dScaleMax = Math.Max(m_dScaleMax, m_RiseSampleHitArray[i]);
                m_dScaleMax = Math.Max(m_dScaleMax, m_FallSampleHitArray[i]);
            }

            // Labels.
            m_JitterParamControl.MakeLabelsUiTime(m_sLabels, m_tDdjHistogramData[0].dJitterMin, m_tDdjHistogramData[0].dJitterMax);

            // One count line per edge; each prefix matches the placeholder text created with the
            // chart.
            m_sAllSamples = "All Samples : " + (m_JitterParamControl.MakeUnitsText(m_tDdjHistogramData[0].llSamples));
            m_sRiseSamples = "Rise Samples: " + (m_JitterParamControl.MakeUnitsText(m_tDdjHistogramData[1].llSamples));
            m_sFallSamples = "Fall Samples: " + (m_JitterParamControl.MakeUnitsText(m_tDdjHistogramData[2].llSamples));
        }

        /// <summary>
        /// Control code 0 stages three blank entries, with bin counts taken from the staged
        /// buffer's lSampleLen, through MakeGraphData. Any other code returns false.
        /// </summary>
        protected override bool OnProcControl(int nKind)
        {
            switch (nKind)
            {
                case 0:
                    {
                        // Create next data area.
                        DdjHistogramData[] pData = new DdjHistogramData[3];
                        for (int i = 0; i < 3; i++)
                        {
                            pData[i] = new DdjHistogramData();
                            pData[i].lSampleLen = 100;
                            pData[i].llSamples = 0;
                            pData[i].dJitterMax = 33.3;
                            pData[i].dJitterMin = -33.3;
                            pData[i].dSampleHit = new double[m_tTempDdjHistogramData[i].lSampleLen];
                            pData[i].lSampleHit = new long[1000];
                        }

                        // Update data.
                        MakeGraphData(pData);
                    }
                    break;
                default:
                    {
                        return false;
                    }
            }

            return true;
        }

        /// <summary>
        /// The DDJ graph writes nothing back into the main view's measurement results.
        /// </summary>
        protected override void OnUpdateResult()
        {
            
        }

        /// <summary>
        /// Clones all three current entries into the caller's array, which has to hold at least
        /// three DdjHistogramData slots.
        /// </summary>
        protected override bool OnGetGraphData(Object data)
        {
            DdjHistogramData[] pData = data as DdjHistogramData[];
            for (int i = 0; i < m_tDdjHistogramData.Length; i++)
            {
                pData[i] = (DdjHistogramData)m_tDdjHistogramData[i].Clone();
            }

            return true;
        }

        /// <summary>
        /// Returns the sample count for a chosen edge: 0 is all edges, 1 is rise, and 2 or any
        /// other value falls through to the fall-edge entry.
        /// </summary>
        protected override long OnGetNumofSample(int select)
        {
            switch (select)
            {
                case 0:
                    return m_tDdjHistogramData[0].llSamples;
                case 1:
                    return m_tDdjHistogramData[1].llSamples;
                case 2:
                default:
                    return m_tDdjHistogramData[2].llSamples;
            }
        }

        /// <summary>
        /// Showing the window asks the main view, when one exists, to refresh its jitter display.
        /// </summary>
        protected override bool OnShowWindow(int size, int show)
        {
            if ((show == (int)Scope.WindowState.Show) && (Presenter.ScopeMainView != null))
            {
                Presenter.ScopeMainView.JitterUpdateView();
            }

            return true;
        }
    }
}
