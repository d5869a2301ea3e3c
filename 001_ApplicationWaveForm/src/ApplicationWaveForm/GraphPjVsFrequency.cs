/*
 * Renders the PJ vs Frequency chart: a power-per-frequency-bin line with a peak marker, a
 * five-tick frequency axis and a centred text showing the PJ frequency. OnProcMakeGraphData clones
 * incoming data into a three-slot staging buffer. OnProcUpdateGraphData then promotes the staging
 * copies into the live buffer and derives the plotted array, labels and peak index for the current
 * measure edge type. OnProcMakeGraphImage pushes those values into the chart built by
 * OnCreateWorkerControl, exports a bitmap and sets it as the view's background. Both buffers hold
 * one record per edge type, indexed by the value from
 * JitterParamControl.GetCurrentMeasureEdgeType, and the peak index is shared with the presenter's
 * model through psPJFrequencyPeakIndex.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using GraphLib;
using GraphLib.Common;
using GraphLib.Series;
using GraphLib.Figure;
using GraphLib.Marker;
using GraphLib.Axis;


namespace ApplicationWaveForm
{
    public class GraphPjVsFrequency : ScopeGraphControl
    {
        /// <summary>
        /// Live per-edge-type records, read by the update, result, sample-count and get-data paths;
        /// only OnProcUpdateGraphData replaces them.
        /// </summary>
        PjvsFrequencyData[] m_tPjVsFrequencyData;
        /// <summary>
        /// Staging records filled by OnProcMakeGraphData; they reach the live buffer only when
        /// OnProcUpdateGraphData runs.
        /// </summary>
        PjvsFrequencyData[] m_tTempPjVsFrequencyData;
        String m_sPjFrequency;
        /// <summary>
        /// Five x-axis tick labels, built in OnProcUpdateGraphData and applied in
        /// OnProcMakeGraphImage.
        /// </summary>
        String[] m_sLabels;
        /// <summary>
        /// Values plotted by the line series; after the first update this refers to the dPower
        /// array of the selected live record rather than to this initial 100-element array.
        /// </summary>
        double[] m_PowerArray;
        long m_PowerArrayCount;
        /// <summary>
        /// Bin index for the peak marker; -1 hides the marker in OnProcMakeGraphImage.
        /// </summary>
        long m_lPeakPowerIndex;

        internal ScopePresenter Presenter;
        internal JitterParamControl m_JitterParamControl;

        internal GraphPjVsFrequency(ScopePresenter presenter, JitterGraphList parent)
            : base(parent)
        {
            Presenter = presenter;
            m_JitterParamControl = new JitterParamControl(Presenter);

            m_tPjVsFrequencyData = new PjvsFrequencyData[3];
            m_tTempPjVsFrequencyData = new PjvsFrequencyData[3];
            m_sLabels = new String[5];
            m_PowerArray = new double[100];
            m_lPeakPowerIndex = -1;
            // Starts the shared model peak index at -1; OnProcUpdateGraphData copies the model
            // value into m_lPeakPowerIndex whenever no bin matches, so the marker stays hidden
            // until a match is found.
            Presenter.Model.Data.psPJFrequencyPeakIndex = -1;

            // Both buffers start with three records built the same way: 100 bins, a 0 to 19000 Hz
            // range, and every bin set to 1.7E+308.
            for (int i = 0; i < 3; i++) {
                m_tPjVsFrequencyData[i] = new PjvsFrequencyData();
                m_tPjVsFrequencyData[i].lFrequencyLength = (long)100;
                m_tPjVsFrequencyData[i].dPowerMax = 19000;
                m_tPjVsFrequencyData[i].dPowerMin = 0;
                m_tPjVsFrequencyData[i].dPower = new double[100];

                for (int j = 0; j < m_tPjVsFrequencyData[i].lFrequencyLength; j++) {
                    m_tPjVsFrequencyData[i].dPower[j] = 1.7E+308;
                }

                m_tTempPjVsFrequencyData[i] = new PjvsFrequencyData();
                m_tTempPjVsFrequencyData[i].lFrequencyLength = (long)100;
                m_tTempPjVsFrequencyData[i].dPowerMax = 19000;
                m_tTempPjVsFrequencyData[i].dPowerMin = 0;
                m_tTempPjVsFrequencyData[i].dPower = new double[100];

                for (int j = 0; j < m_tTempPjVsFrequencyData[i].lFrequencyLength; j++) {
                    m_tTempPjVsFrequencyData[i].dPower[j] = 1.7E+308;
                }
            }
            
        }

        #region override Graph Control

        /// <summary>
        /// Builds the chart elements that OnProcMakeGraphImage later reaches by position:
        /// Figures[0] must be the text label, Series[0] the line series, and its Markers[0] the
        /// fixed marker, so inserting elements ahead of them changes what those lookups return.
        /// </summary>
        protected override void OnCreateWorkerControl()
        {
            // Create chart
            Worker = ChartMethod.CreateChart(15, 0, 35, 40);

            // Create Chart Title                     
            ChartMethod.CreateChartTitle(Worker.ChartControl, "PJ vs Frequency ");

            // Create a X-Axis.
            ChartMethod.CreateChartXAxis(Worker.ChartControl, GraphLib.Axis.ScaleType.Linear,
                0.0, 0.0, m_PowerArray.Length - 1, 2.0, 2.0, 5, 1, "", "", "", "");
            // The x axis spans bins 0 to 99 for the initial 100-element array; custom ticks are
            // enabled so the frequency labels from m_sLabels replace the numeric bin scale.
            Worker.ChartControl.XAxes[0].CustomTicksEnabled = true;

            ChartMethod.CreateChartYAxis(Worker.ChartControl, GraphLib.Axis.ScaleType.Linear,
                0.0, -1E2, 0.0, 0.0, 15, 0, 0, "", "", "", "");
            // This y range is overwritten from the data by OnProcMakeGraphImage on each redraw.
            Worker.ChartControl.YAxes[0].CustomTicksEnabled = true;            

            // Centres the frequency text horizontally and places it 10 units below the top of the
            // y axis; its text is replaced with m_sPjFrequency on each redraw.
            double x = (Worker.ChartControl.XAxes[0].Maximum + Worker.ChartControl.XAxes[0].Minimum) / 2;
            double y = Worker.ChartControl.YAxes[0].Maximum - 10;
            ChartMethod.CreateLabelText(Worker.ChartControl, "0 Hz", x, y, System.Drawing.Color.FromArgb(-1),false, false);

            // Create Line Series
            ChartMethod.CreateSimpleLineSeries(Worker.ChartControl, m_PowerArray, 1, 1, 2, System.Drawing.Color.FromArgb(-16711936),
                true, false, 1, 1, GraphLib.Common.Shape.Plus, System.Drawing.Color.FromArgb(-16711936), System.Drawing.Color.FromArgb(-16711936));

            //mFixedMarker
            ChartMethod.CreateFixedMarker(Worker.ChartControl.Series[0] as SimpleLineSeries,
                    m_lPeakPowerIndex, 0, 0,
                    GraphLib.Common.Shape.Plus, System.Drawing.Color.FromArgb(-65536), 12, 12, 0,
                    System.Drawing.Color.FromArgb(-65536), false); 

        }

        /// <summary>
        /// Only stages the data: each record of the incoming array is cloned into the same slot of
        /// the staging buffer, and nothing is shown until OnProcUpdateGraphData promotes it. The
        /// argument must be a PjvsFrequencyData array of at most three entries.
        /// </summary>
        protected override bool OnProcMakeGraphData(object data)
        {
            PjvsFrequencyData[] pPjVsFrequencyData = data as PjvsFrequencyData[];

            for (int i = 0; i < pPjVsFrequencyData.Length; i++)
            {
                m_tTempPjVsFrequencyData[i] = (PjvsFrequencyData)pPjVsFrequencyData[i].Clone();
            }

            return true;
        }
        
        protected override bool OnProcMakeGraphImage()
        {
            // BeginBigUpdate and EndBigUpdate bracket every chart change so the changes apply as
            // one batch before the bitmap export.
            Worker.ChartControl.BeginBigUpdate();
            const long lMaxLabel = 5;

            int nCurrentMeasureEdgeType = m_JitterParamControl.GetCurrentMeasureEdgeType();
            // The title names the edge type by indexing Scope.aCmbMeasEdgeType with the same value
            // that selects the live record.
            String sChannelLabel = "PJ vs Frequency " + Scope.aCmbMeasEdgeType[nCurrentMeasureEdgeType];
            Worker.ChartControl.Title.Text = sChannelLabel;

            GraphLib.Figure.FigText figText = Worker.ChartControl.Figures[0] as GraphLib.Figure.FigText;
            figText.Text.Text = m_sPjFrequency;

            //Resetting Y min & max
            GraphLib.Axis.AxisY axisY = Worker.ChartControl.YAxes[0];
            // When the spread is within 1% of the average, or the data crosses zero, the y range
            // is built around the average. All-nonpositive data gets a range ending a little above
            // 0, and all-nonnegative data a range starting at 0. Each case leaves headroom of
            // three tenths of the relevant span above the top.
            double minValue = m_PowerArray.Min();
            double maxValue = m_PowerArray.Max();
            double interval = maxValue - minValue;
            double subInterval;
            double averageVal = m_PowerArray.Average();

            // Example: for bins -2, 1 and 4 the interval is 6 and the average 1, and since 4 - 1
            // equals 1 - (-2) the first sub-branch runs, giving Maximum 4 + 1.8 = 5.8 and Minimum
            // 1 - 3 = -2.
            if (Math.Abs(interval / averageVal) <= 0.01 || (maxValue > 0 && minValue < 0))
            {
                if (maxValue - averageVal >= averageVal - minValue)
                {
                    subInterval = interval * 0.1;
                    axisY.Maximum = maxValue + 3 * subInterval;
                    axisY.Minimum = averageVal - (maxValue - averageVal);
                }
                else
                {
                    subInterval = interval * 0.1;
                    axisY.Minimum = minValue - subInterval;
                    axisY.Maximum = averageVal + (averageVal - minValue) + 3 * subInterval;
                }
            }
            else if (maxValue <= 0 && minValue <= 0)
            {
                subInterval = Math.Abs(minValue) * 0.1;
                axisY.Minimum = minValue - subInterval;
                axisY.Maximum = 0 + 3 * subInterval;
            }
            else if (maxValue >= 0 && minValue >= 0)
            {
                subInterval = Math.Abs(maxValue) * 0.1;
                axisY.Minimum = 0;
                axisY.Maximum = maxValue + 3 * subInterval;
            }

            // Updates value of line series in graph.
            GraphLib.Series.SimpleLineSeries lineSeries0 = Worker.ChartControl.Series[0] as GraphLib.Series.SimpleLineSeries;
            GraphLib.Marker.FixedMarker fixedMarker0 = lineSeries0.Markers[0] as FixedMarker;

            // The series takes the array reference prepared by OnProcUpdateGraphData; the marker
            // is placed on its bin index only when a peak was found.
            lineSeries0.Values = m_PowerArray;
            if (m_lPeakPowerIndex != -1)
            {
                fixedMarker0.Visible = true;
                fixedMarker0.XValue = (double)m_lPeakPowerIndex;
            }
            else
            {
                fixedMarker0.Visible = false;
                fixedMarker0.XValue = 0;
            }

            //  Updates labels on x-axis.                     
            GraphLib.Axis.AxisX axisX = Worker.ChartControl.XAxes[0];
            // With 100 bins the spacing is 100 / 4 = 25 in integer division, putting the five
            // ticks at 0, 25, 50, 75 and 100 with m_sLabels as their text.
            long lLabelSpacing = m_PowerArray.Length / (lMaxLabel - 1);

            for (int i = 0; i < lMaxLabel; i++)
            {
                // Existing ticks are reused in place and missing ones are appended, so the list
                // grows to five on the first redraw and is only rewritten after that.
                if (i < axisX.CustomTicks.Count)
                {
                    axisX.CustomTicks[i].AxisValue = (double)(lLabelSpacing * i);
                    axisX.CustomTicks[i].LabelText = m_sLabels[i];
                }
                else
                {
                    axisX.CustomTicks.Add(
                                        new CustomAxisTick()
                                        {
                                            AxisValue = (double)(lLabelSpacing * i),
                                            LabelText = m_sLabels[i]
                                        }
                                        );
                    // A dummy tick is appended and removed straight away, so each missing slot
                    // still ends up adding exactly one labelled tick.
                    axisX.CustomTicks.Add(
                                        new CustomAxisTick()
                                        {
                                            AxisValue = (double)0.0,
                                            LabelText = "dummy"
                                        }
                                        );
                    axisX.CustomTicks.RemoveAt(axisX.CustomTicks.Count - 1);
                }
            }
            axisX.CustomTicks[0].AxisValue = 0.0;

            Worker.ChartControl.EndBigUpdate();

            // Index 0 selects the first normal-size rectangle; in full mode the full-size
            // rectangle sets the export size instead.
            int nNormalGraphNum = 0;
            System.Drawing.Image pImage;
            if (m_bFull) {
                pImage = Worker.TryChartExportToBmp(s_DrawRectLargeFull.Width, s_DrawRectLargeFull.Height);
            } else {
                pImage = Worker.TryChartExportToBmp(s_DrawRectLargeNormal[nNormalGraphNum].Width, s_DrawRectLargeNormal[nNormalGraphNum].Height);
            }
            

            if (pImage != null)
            {
                // The source rectangle passed to DrawGraph always uses the full-size dimensions,
                // whichever size was exported.
                Rectangle src = new Rectangle(0, 0, s_DrawRectLargeFull.Width, s_DrawRectLargeFull.Height);

                DrawGraph(pImage, src);

                Control pView = Parent.GraphAreaView;
                if (pView != null)
                {
                    // The view may belong to another thread; in that case the background is
                    // assigned through BeginInvoke and takes effect later on the view's thread.
                    if (pView.InvokeRequired)
                        pView.BeginInvoke((Action)(() => pView.BackgroundImage = pImage));
                    else
                        pView.BackgroundImage = pImage;
                }
            }
            return true;
        }

        /// <summary>
        /// Promotes all three staged records into the live buffer, then derives the plotted array,
        /// the five frequency labels, the PJ frequency text and the peak index from the record for
        /// the current edge type.
        /// </summary>
        protected override void OnProcUpdateGraphData()
        { 
            int nCurrentMeasureEdgeType = m_JitterParamControl.GetCurrentMeasureEdgeType();

            for (int i = 0; i < 3; i++)
            {
                m_tPjVsFrequencyData[i] = (PjvsFrequencyData)m_tTempPjVsFrequencyData[i].Clone();
            }

            m_PowerArray = m_tPjVsFrequencyData[nCurrentMeasureEdgeType].dPower;
            m_PowerArrayCount = m_tPjVsFrequencyData[nCurrentMeasureEdgeType].lFrequencyLength;

            double dMin = m_tPjVsFrequencyData[nCurrentMeasureEdgeType].dPowerMin;
            double dMax = m_tPjVsFrequencyData[nCurrentMeasureEdgeType].dPowerMax;
            double dMid = (dMin + dMax) / 2.0;
            // Labels sit at the minimum, quarter, middle, three-quarter and maximum points, each
            // truncated to long before formatting; for the initial 0 to 19000 range they read
            // 0.00Hz, 4.75 kHz, 9.50 kHz, 14.25 kHz and 19.00 kHz.
            double dTransition = (dMax - dMin) / 4;

            m_sLabels[0] = m_JitterParamControl.MakeUnitsText((long)dMin) + "Hz";
            m_sLabels[1] = m_JitterParamControl.MakeUnitsText((long)(dMid - dTransition)) + "Hz";
            m_sLabels[2] = m_JitterParamControl.MakeUnitsText((long)dMid) + "Hz";
            m_sLabels[3] = m_JitterParamControl.MakeUnitsText((long)(dMid + dTransition)) + "Hz";
            m_sLabels[4] = m_JitterParamControl.MakeUnitsText((long)dMax) + "Hz";

            m_sPjFrequency = m_JitterParamControl.MakeUnitsText((long)m_tPjVsFrequencyData[nCurrentMeasureEdgeType].dPjFrequency) + "Hz";
            // Array.IndexOf finds the first bin exactly equal to the model's
            // psPJFrequencyIndexValue. A match at position 4 stores 5 as the model peak index,
            // while no match leaves the model's previous value; in both cases the model value is
            // then copied into m_lPeakPowerIndex.
            long i64Index = Array.IndexOf(m_PowerArray, Presenter.Model.Data.psPJFrequencyIndexValue);
            if (i64Index != -1)
            {
                Presenter.Model.Data.psPJFrequencyPeakIndex = i64Index + 1;
            }
            m_lPeakPowerIndex = Presenter.Model.Data.psPJFrequencyPeakIndex;
        }

        /// <summary>
        /// Kind 0 resets the graph by passing three fresh records, built like the constructor's
        /// defaults, to MakeGraphData; any other kind returns false without changes.
        /// </summary>
        protected override bool OnProcControl(int nKind)
        {
            if (nKind == 0)
            {
                PjvsFrequencyData[] pPjVsFrequencyData;
                pPjVsFrequencyData = new PjvsFrequencyData[3];
                for (long Index = 0; Index < 3; Index++)
                {
                    pPjVsFrequencyData[Index] = new PjvsFrequencyData();
                    pPjVsFrequencyData[Index].lFrequencyLength = (long)100;
                    pPjVsFrequencyData[Index].dPowerMax = 19000;
                    pPjVsFrequencyData[Index].dPowerMin = 0;
                    pPjVsFrequencyData[Index].dPower = new double[100];

                    for (long j = 0; j < m_tTempPjVsFrequencyData[Index].lFrequencyLength; j++)
                    {
                        pPjVsFrequencyData[Index].dPower[j] = 1.7E+308;
                    }
                }
                MakeGraphData(pPjVsFrequencyData);
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Publishes the current edge type's PJ frequency divided by 1000 to the result entry for
        /// the advanced jitter channel with the reference equalizer off; a dPjFrequency of 2500
        /// becomes 2.5.
        /// </summary>
        protected override void OnUpdateResult()
        {
            int nCurrentMeasureEdgeType = m_JitterParamControl.GetCurrentMeasureEdgeType();

            Presenter.Model.Result[Presenter.Model.Data.AdvancedJitterMeasureChannel][Scope.ReferenceEqualizer.Off].Items[Scope.MeasurementItemType.psPJFrequency].Current
                 = m_tPjVsFrequencyData[nCurrentMeasureEdgeType].dPjFrequency / 1000.0;
        }

        /// <summary>
        /// Fills the caller's array in place with clones of the live records, one per slot, so that
        /// array must have no more than three entries.
        /// </summary>
        protected override bool OnGetGraphData(object data)
        {
            PjvsFrequencyData[] pPjVsFrequencyData = data as PjvsFrequencyData[];

            for (int i = 0; i < pPjVsFrequencyData.Length; i++)
            {
                pPjVsFrequencyData[i] = (PjvsFrequencyData)m_tPjVsFrequencyData[i].Clone();
            }

            return true;
        }

        /// <summary>
        /// Returns the PJ frequency multiplied by 1000 and truncated to long, the opposite scaling
        /// to OnUpdateResult; a dPjFrequency of 2.5 gives 2500.
        /// </summary>
        protected override long OnGetNumofSample()
        {
            int nCurrentMeasureEdgeType = m_JitterParamControl.GetCurrentMeasureEdgeType();

            return (long)(m_tPjVsFrequencyData[nCurrentMeasureEdgeType].dPjFrequency * 1000.0);
        }

        #endregion

        #region Private Function

        /// <summary>
        /// Pairs the first pointCount entries of the two arrays into points, so both arrays need at
        /// least pointCount entries; a pointCount of 0 returns an empty array.
        /// </summary>
        public  GraphLib.Common.DoublePoint[] CreateDoublePointArray(double[] xValues, double[] yValues, int pointCount)
        {
            GraphLib.Common.DoublePoint[] points = new GraphLib.Common.DoublePoint[pointCount];

            for (int i = 0; i < pointCount; i++)
            {
                points[i].X = xValues[i];
                points[i].Y = yValues[i];
            }

            return points;
        }

        #endregion

        /// <summary>
        /// A show value of 1 asks the main view to refresh its jitter display, but only when that
        /// view exists; every call returns true.
        /// </summary>
        protected override bool OnShowWindow(int size, int show)
        {
            if (show == 1 && Presenter.ScopeMainView != null)
            {
                Presenter.ScopeMainView.JitterUpdateView();
            }
            return true;
        }
    }
}
