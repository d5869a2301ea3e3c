/*
 * Draws a composite jitter histogram that overlays three column series, TJ, RJ/PJ and DDJ, on one
 * chart and pushes the rendered image to the parent's graph area. Incoming data is cloned into a
 * staging buffer by OnProcMakeGraphData. OnProcUpdateGraphData copies that staging buffer into the
 * current buffer, picks the entry for the current measure edge type, and derives the bar arrays,
 * the vertical scale, the X tick labels and the sample-count texts. OnProcMakeGraphImage then
 * applies those derived values to the chart built by OnCreateWorkerControl and exports it as a
 * bitmap, so it depends on an update having run first. OnProcControl(0) resets the display by
 * feeding default data back through MakeGraphData.
 */
namespace ApplicationWaveForm
{
    using GraphLib;
    using GraphLib.Axis;
    using GraphLib.Series;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class GraphCompositeHistogram : ScopeGraphControl
    {
        /// <summary>
        /// Current data, one entry per measure edge type; OnGetGraphData and OnGetNumofSample read
        /// from here.
        /// </summary>
        private CompositeHistogramData[] m_tCompositeHistogramData;
        /// <summary>
        /// Staging copy written by OnProcMakeGraphData and copied into the current buffer only when
        /// OnProcUpdateGraphData runs.
        /// </summary>
        private CompositeHistogramData[] m_tTempCompositeHistogramData;
        private bool m_bShowDdj;
        private bool m_bShowRjpj;
        private bool m_bShowTj;
        private string m_sDdjSamples;
        private string m_sRjpjSamples;
        private string m_sTjSamples;
        /// <summary>
        /// Largest bar value across all three series for the selected edge type; it sets the Y axis
        /// range and the label positions.
        /// </summary>
        private double m_dScaleMax;
        /// <summary>
        /// Five X tick label strings, filled by MakeLabelsUiTime from the selected entry's jitter
        /// min and max.
        /// </summary>
        private string[] m_sLabels;
        /// <summary>
        /// Bar values for the TJ series; null until OnProcUpdateGraphData allocates it with
        /// lSampleLen entries.
        /// </summary>
        private double[] m_TjDoubleArray;
        private double[] m_RjpjDoubleArray;
        private double[] m_DdjDoubleArray;

        internal ScopePresenter Presenter;
        internal JitterParamControl m_JitterParamControl;

        internal GraphCompositeHistogram(ScopePresenter presenter, JitterGraphList parent) 
            : base(parent)
        {
            Presenter = presenter;
            m_JitterParamControl = new JitterParamControl(Presenter);
            m_tCompositeHistogramData = new CompositeHistogramData[3];
            m_tTempCompositeHistogramData = new CompositeHistogramData[3];
            this.m_sLabels = new string[5];
            this.m_dScaleMax = 0.0;
            this.m_bShowTj = true;
            this.m_bShowRjpj = true;
            this.m_bShowDdj = true;

            // Three entries are prepared, matching the edge-type index that
            // GetCurrentMeasureEdgeType is used to select.
            for (long i = 0L; i < 3L; i += 1L)
            {
                m_tCompositeHistogramData[i] = new CompositeHistogramData();

                m_tCompositeHistogramData[i].dTjSampleHit = new double[100];
                m_tCompositeHistogramData[i].dRjpjSampleHit = new double[100];
                m_tCompositeHistogramData[i].dDdjSampleHit = new double[100];
                m_tCompositeHistogramData[i].lTjSampleHit = new long[1000];
                m_tCompositeHistogramData[i].lRjpjSampleHit = new long[1000];
                m_tCompositeHistogramData[i].lDdjSampleHit = new long[1000];
                // The staging entries get the same defaults that OnProcControl(0) builds, so an
                // update before any real data shows an empty histogram over the default jitter
                // span.
                m_tTempCompositeHistogramData[i] = new CompositeHistogramData();
                // Set Default
                m_tTempCompositeHistogramData[i].lSampleLen = 100L;
                m_tTempCompositeHistogramData[i].llTjSamples = 0L;
                m_tTempCompositeHistogramData[i].llRjpjSamples = 0L;
                m_tTempCompositeHistogramData[i].llDdjSamples = 0L;
                m_tTempCompositeHistogramData[i].dJitterMax = 33.3;
                m_tTempCompositeHistogramData[i].dJitterMin = -33.3;

                m_tTempCompositeHistogramData[i].dTjSampleHit = new double[100];
                m_tTempCompositeHistogramData[i].dRjpjSampleHit = new double[100];
                m_tTempCompositeHistogramData[i].dDdjSampleHit = new double[100];

                m_tTempCompositeHistogramData[i].lTjSampleHit = new long[1000];
                m_tTempCompositeHistogramData[i].lRjpjSampleHit = new long[1000];
                m_tTempCompositeHistogramData[i].lDdjSampleHit = new long[1000];
            }
            
        }

        #region Overrides of ScopeGraphControl

        protected override void OnCreateWorkerControl()
        {
            // The order in which the elements below are created fixes the Figures and Series
            // indices that OnProcMakeGraphImage uses: Figures 0 to 2 are the sample texts, 3 to 5
            // the legend rectangles, and Series 0 to 2 are TJ, RJ/PJ and DDJ.
            Worker = ChartMethod.CreateChart(45, 0, 35, 40);
            ChartMethod.CreateChartTitle(Worker.ChartControl, "Composite Histogram ");
            // The X axis spans 0 to 99 and uses custom ticks, which OnProcMakeGraphImage replaces
            // with five labelled positions.
            ChartMethod.CreateChartXAxis(Worker.ChartControl, GraphLib.Axis.ScaleType.Linear, 0.0, 0.0, 99.0, 2.5, 2.5, 0, 0, "", "", "", "");
            ((GraphLib.Axis.AxisBase)(Worker.ChartControl.XAxes[0])).CustomTicksEnabled = true;
            ChartMethod.CreateChartYAxis(Worker.ChartControl, GraphLib.Axis.ScaleType.Linear, 0.0, 0.0, 1.0, 0.0, 0.15, 4, 0, "", "", "", "");
            ((GraphLib.Axis.AxisBase)(Worker.ChartControl.YAxes[0])).CustomTicksEnabled = true;
            // Sample-count texts sit at 82.5% of the X maximum and at 85%, 80% and 75% of the Y
            // maximum; OnProcMakeGraphImage later moves them vertically to the same fractions of
            // m_dScaleMax.
            ChartMethod.CreateLabelText(Worker.ChartControl, "TJ  Samples : ", ((GraphLib.Axis.AxisBase)(Worker.ChartControl.XAxes[0])).Maximum * 0.825, ((GraphLib.Axis.AxisBase)(Worker.ChartControl.YAxes[0])).Maximum * 0.85, Color.FromArgb(-1), false, false);
            ChartMethod.CreateLabelText(Worker.ChartControl, "RJ/PJ Samples : ", ((GraphLib.Axis.AxisBase)(Worker.ChartControl.XAxes[0])).Maximum * 0.825, ((GraphLib.Axis.AxisBase)(Worker.ChartControl.YAxes[0])).Maximum * 0.8, Color.FromArgb(-1), false, false);
            ChartMethod.CreateLabelText(Worker.ChartControl, "DDJ  Samples : ", ((GraphLib.Axis.AxisBase)(Worker.ChartControl.XAxes[0])).Maximum * 0.825, ((GraphLib.Axis.AxisBase)(Worker.ChartControl.YAxes[0])).Maximum * 0.75, Color.FromArgb(-1), false, false);
            double xRectDevicePixel = (((GraphLib.Axis.AxisBase)(Worker.ChartControl.XAxes[0])).Maximum - ((GraphLib.Axis.AxisBase)(Worker.ChartControl.XAxes[0])).Minimum) * 0.03;
            double yCenter = ((GraphLib.Axis.AxisBase)(Worker.ChartControl.YAxes[0])).Maximum * 0.92;
            double yButtonDevicePixel = ((GraphLib.Axis.AxisBase)(Worker.ChartControl.YAxes[0])).Maximum * 0.03;
            // Legend boxes are 3% of the X span wide, centred at X 5, 30 and 55, and 3% of the Y
            // maximum tall at 92% of it.
            ChartMethod.CreateRectangleInLinearYAxis(Worker.ChartControl, 5.0, yCenter, xRectDevicePixel, yButtonDevicePixel, Color.FromArgb(-12303105), "TJ");
            double num11 = (((GraphLib.Axis.AxisBase)(Worker.ChartControl.XAxes[0])).Maximum - ((GraphLib.Axis.AxisBase)(Worker.ChartControl.XAxes[0])).Minimum) * 0.03;
            double num12 = ((GraphLib.Axis.AxisBase)(Worker.ChartControl.YAxes[0])).Maximum * 0.92;
            double num13 = ((GraphLib.Axis.AxisBase)(Worker.ChartControl.YAxes[0])).Maximum * 0.03;
            ChartMethod.CreateRectangleInLinearYAxis(Worker.ChartControl, 30.0, num12, num11, num13, Color.FromArgb(-26113), "RJ/PJ");
            double xRectDevicePixel3 = (((GraphLib.Axis.AxisBase)(Worker.ChartControl.XAxes[0])).Maximum - ((GraphLib.Axis.AxisBase)(Worker.ChartControl.XAxes[0])).Minimum) * 0.03;
            double yCenter3 = ((GraphLib.Axis.AxisBase)(Worker.ChartControl.YAxes[0])).Maximum * 0.92;
            double yButtonDevicePixel3 = ((GraphLib.Axis.AxisBase)(Worker.ChartControl.YAxes[0])).Maximum * 0.03;
            ChartMethod.CreateRectangleInLinearYAxis(Worker.ChartControl, 55.0, yCenter3, xRectDevicePixel3, yButtonDevicePixel3, Color.FromArgb(-256), "DDJ");
            // Each column series starts at X 0 with unit width; its values are replaced on every
            // render.
            ChartMethod.CreateColumnSeries(Worker.ChartControl, m_TjDoubleArray, 0.0, 1.0, 1.0, Color.FromArgb(-582728449), Color.FromArgb(-12303105), true);
            ChartMethod.CreateColumnSeries(Worker.ChartControl, m_RjpjDoubleArray, 0.0, 1.0, 1.0, Color.FromArgb(-1996514817), Color.FromArgb(-26113), true);
            ChartMethod.CreateColumnSeries(Worker.ChartControl, m_DdjDoubleArray, 0.0, 1.0, 1.0, Color.FromArgb(-1996488960), Color.FromArgb(-256), true);
        }

        protected override bool OnProcMakeGraphData(object data)
        {            
            // A null or non-array argument makes src null, and more than three entries exceed the
            // staging array; either case throws here.
            CompositeHistogramData[] src = data as CompositeHistogramData[];
            for (int i = 0; i < src.Length; i += 1)
            {
                // Each entry is cloned so that later changes to the caller's array do not reach
                // the staging buffer.
                m_tTempCompositeHistogramData[i] = (CompositeHistogramData)src[i].Clone();                
            }
            return true;
        }

        protected override bool OnProcMakeGraphImage()
        {
            // BeginBigUpdate and EndBigUpdate bracket every chart change below so that they are
            // applied together.
            Worker.ChartControl.BeginBigUpdate();
            int num = m_JitterParamControl.GetCurrentMeasureEdgeType();
            string str = "Composite Histogram " + Scope.aCmbMeasEdgeType[num];
            Worker.ChartControl.Title.Text = str;
            // Integer division gives the tick spacing; with 100 bins it is 100 / 4 = 25, so the
            // five ticks fall at 0, 25, 50, 75 and 100.
            double num2 = (double)(this.m_TjDoubleArray.Length / 4);
            AxisX xAxis = Worker.ChartControl.XAxes[0];
            for (int i = 0; i < 5; i += 1)
            {
                if (i < xAxis.CustomTicks.Count)
                {
                    xAxis.CustomTicks[i].AxisValue = num2 * ((double) i);
                    xAxis.CustomTicks[i].LabelText = this.m_sLabels[i];
                }
                else
                {
                    // When fewer than five ticks exist, the real tick is appended; the "dummy"
                    // tick added after it is removed straight away, so the net change is one tick.
                    xAxis.CustomTicks.Add(new CustomAxisTick {
                        AxisValue = num2 * ((double) i),
                        LabelText = this.m_sLabels[i]
                    });
                    xAxis.CustomTicks.Add(new CustomAxisTick {
                        AxisValue = 0.0,
                        LabelText = "dummy"
                    });
                    xAxis.CustomTicks.RemoveAt(xAxis.CustomTicks.Count - 1);
                }
            }
            for (int i = 5; i < xAxis.CustomTicks.Count; i++)
            {
                xAxis.CustomTicks.RemoveAt(i);
            }
            AxisY yAxis = Worker.ChartControl.YAxes[0];
            // The 15% headroom keeps the tallest bar below the legend row; for a scale maximum of
            // 0.2 the axis ends at 0.23 and the ticks fall at 0, 0.05, 0.1, 0.15 and 0.2.
            yAxis.Maximum = m_dScaleMax * 1.15;
            num2 = m_dScaleMax / 4.0;
            for (int i = 0; i < 5; i += 1)
            {
                if (i < yAxis.CustomTicks.Count)
                {
                    yAxis.CustomTicks[i].AxisValue = num2 * ((double) i);
                    // The Y ticks keep their grid positions but show a blank label.
                    yAxis.CustomTicks[i].LabelText =" ";
                }
                else
                {
                    yAxis.CustomTicks.Add(new CustomAxisTick {
                        AxisValue = num2 * ((double) i),
                        LabelText = ""
                    });
                    yAxis.CustomTicks.Add(new CustomAxisTick {
                        AxisValue = 0.0,
                        LabelText = "dummy"
                    });
                    yAxis.CustomTicks.RemoveAt(yAxis.CustomTicks.Count - 1);
                }
            }
            for (int i = 5; i < yAxis.CustomTicks.Count; i++)
            {
                yAxis.CustomTicks.RemoveAt(i);
            }
            // These casts rely on the creation order in OnCreateWorkerControl: the three texts
            // first, then the three rectangles.
            GraphLib.Figure.FigText figure = (GraphLib.Figure.FigText)Worker.ChartControl.Figures[0];
            GraphLib.Figure.FigText text2 = (GraphLib.Figure.FigText)Worker.ChartControl.Figures[1];
            GraphLib.Figure.FigText text3 = (GraphLib.Figure.FigText)Worker.ChartControl.Figures[2];
            figure.Text.Text = this.m_sTjSamples;
            figure.YCenter = this.m_dScaleMax * 0.85;
            text2.Text.Text = this.m_sRjpjSamples;
            text2.YCenter = this.m_dScaleMax * 0.8;
            text3.Text.Text = this.m_sDdjSamples;
            text3.YCenter = this.m_dScaleMax * 0.75;
            GraphLib.Figure.FigRectangle figure3 = (GraphLib.Figure.FigRectangle)Worker.ChartControl.Figures[3];
            GraphLib.Figure.FigRectangle rectangle2 = (GraphLib.Figure.FigRectangle)Worker.ChartControl.Figures[4];
            GraphLib.Figure.FigRectangle rectangle3 = (GraphLib.Figure.FigRectangle)Worker.ChartControl.Figures[5];
            // The legend boxes are re-centred at 92% of the new Y maximum with a height of 3% of
            // it; for a maximum of 0.23 the centre is 0.2116, the top 0.21505 and the bottom
            // 0.20815.
            double num3 = yAxis.Maximum * 0.92;
            double num4 = yAxis.Maximum * 0.03;
            double num5 = num3 + (num4 / 2.0);
            double num6 = num3 - (num4 / 2.0);
            figure3.YTop = num5;
            figure3.YBottom = num6;
            rectangle2.YTop = num5;
            rectangle2.YBottom = num6;
            rectangle3.YTop = num5;
            rectangle3.YBottom = num6;
            GraphLib.Series.ColumnSeries series = (GraphLib.Series.ColumnSeries)Worker.ChartControl.Series[0];
            GraphLib.Series.ColumnSeries series2 = (GraphLib.Series.ColumnSeries)Worker.ChartControl.Series[1];
            GraphLib.Series.ColumnSeries series3 = (GraphLib.Series.ColumnSeries)Worker.ChartControl.Series[2];
            // All three series are made visible on every render, whatever the flags held before.
            m_bShowTj = true;
            series.Visible = m_bShowTj;
            m_bShowRjpj = true;
            series2.Visible = m_bShowRjpj;
            m_bShowDdj = true;
            series3.Visible = m_bShowDdj;
            series.Xstart = 0.0;
            series.Values = m_TjDoubleArray;
            series2.Values = m_RjpjDoubleArray;
            series2.Xstart = 0.0;
            series3.Values = m_DdjDoubleArray;
            series3.Xstart = 0.0;

            Worker.ChartControl.EndBigUpdate();
            int index = 0;
            Image b;
            // The export size depends on m_bFull: the full-screen rectangle, or the first entry of
            // the normal-size rectangles.
            if (m_bFull)
            {
                b = Worker.TryChartExportToBmp(s_DrawRectLargeFull.Width, s_DrawRectLargeFull.Height);
            }
            else
            {
                b = Worker.TryChartExportToBmp(s_DrawRectLargeNormal[index].Width, s_DrawRectLargeNormal[index].Height);
            }
            if (b != null)
            {
                Rectangle rectangle = new Rectangle(0, 0, s_DrawRectLargeFull.Width, s_DrawRectLargeFull.Height);
                this.DrawGraph(b, rectangle);
                Control control2 = base.Parent.GraphAreaView;
                if (control2 != null)
                {
                    // BackgroundImage must be set on the control's own UI thread, so the call is
                    // marshalled with BeginInvoke when this runs on another thread.
                    if (control2.InvokeRequired)
                        control2.BeginInvoke((Action)(() => control2.BackgroundImage = b));
                    else
                        control2.BackgroundImage = b;
                }
            }
            return true;
        }

        protected override void OnProcUpdateGraphData()
        {
            // The edge-type index chooses which of the three entries is displayed; the other two
            // are copied but not shown.
            int num = m_JitterParamControl.GetCurrentMeasureEdgeType();
            for (int i = 0; i < this.m_tTempCompositeHistogramData.Length; i += 1)
            {
                // The staging buffer is cloned again here, so the entries used for drawing are
                // separate from the ones OnProcMakeGraphData may overwrite next.
                this.m_tCompositeHistogramData[i] = (CompositeHistogramData) this.m_tTempCompositeHistogramData[i].Clone();
            }
            // lSampleLen sets the bar count, and the loop below reads that many values from each
            // dSampleHit array, so it must not exceed their length (100 by default).
            m_TjDoubleArray = new double[this.m_tCompositeHistogramData[num].lSampleLen];
            m_RjpjDoubleArray = new double[this.m_tCompositeHistogramData[num].lSampleLen];
            m_DdjDoubleArray = new double[this.m_tCompositeHistogramData[num].lSampleLen];
            m_dScaleMax = 0;
            for (int j = 0; j < this.m_tCompositeHistogramData[num].lSampleLen; j += 1)
            {
                m_TjDoubleArray[j] = this.m_tCompositeHistogramData[num].dTjSampleHit[j];
                m_RjpjDoubleArray[j] = this.m_tCompositeHistogramData[num].dRjpjSampleHit[j];
                m_DdjDoubleArray[j] = this.m_tCompositeHistogramData[num].dDdjSampleHit[j];
                // The scale is the highest bin across all three series; when every bin is zero, as
                // with the reset defaults, it stays 0.
                m_dScaleMax = Math.Max(this.m_dScaleMax, this.m_TjDoubleArray[j]);
                m_dScaleMax = Math.Max(this.m_dScaleMax, this.m_RjpjDoubleArray[j]);
                m_dScaleMax = Math.Max(this.m_dScaleMax, this.m_DdjDoubleArray[j]);
            }           
           
            m_JitterParamControl.MakeLabelsUiTime(this.m_sLabels, this.m_tCompositeHistogramData[num].dJitterMin, this.m_tCompositeHistogramData[num].dJitterMax);
            // Each text pairs its fixed prefix with the count formatted by MakeUnitsText; the same
            // prefixes were used for the initial labels.
            m_sTjSamples = "TJ  Samples : " + m_JitterParamControl.MakeUnitsText(this.m_tCompositeHistogramData[num].llTjSamples);
            m_sRjpjSamples = "RJ/PJ Samples : " + m_JitterParamControl.MakeUnitsText(this.m_tCompositeHistogramData[num].llRjpjSamples);
            m_sDdjSamples = "DDJ  Samples : " + m_JitterParamControl.MakeUnitsText(this.m_tCompositeHistogramData[num].llDdjSamples);
        }


        protected override bool OnProcControl(int nKind)
        {
            CompositeHistogramData[] tempData;
            // Only kind 0 is handled: it builds three default entries (100 bins, zero counts, span
            // -33.3 to 33.3) and sends them through MakeGraphData, so a reset takes the same path
            // as real data. Any other kind returns false.
            if (nKind == 0)
            {
                tempData = new CompositeHistogramData[3];                
                for (int i = 0; i < 3; i += 1)
                {
                    tempData[i] = new CompositeHistogramData();
                    tempData[i].lSampleLen = 100L;
                     tempData[i].llTjSamples = 0L;
                     tempData[i].llRjpjSamples = 0L;
                     tempData[i].llDdjSamples = 0L;
                     tempData[i].dJitterMax = 33.3;
                     tempData[i].dJitterMin = -33.3;

                    tempData[i].dTjSampleHit = new double[100];
                    tempData[i].dRjpjSampleHit = new double[100];
                    tempData[i].dDdjSampleHit = new double[100];

                    tempData[i].lTjSampleHit = new long[1000];
                    tempData[i].lRjpjSampleHit = new long[1000];
                    tempData[i].lDdjSampleHit = new long[1000];
                }
                this.MakeGraphData(tempData);
            }
            else
            {
                return false;
            }
            return true;
        }

        protected override void OnUpdateResult()
        {
            
        }

        #endregion

        protected override bool OnGetGraphData(object data)
        {
            // The caller must supply an array with at least three slots; each slot receives a
            // clone of the current entry, never the stored instance.
            CompositeHistogramData[] toData = data as CompositeHistogramData[];

            for (int i = 0; i < this.m_tCompositeHistogramData.Length; i += 1)
            {
                toData[i] = (CompositeHistogramData) this.m_tCompositeHistogramData[i].Clone();
            }
            return true;
        }       

        /// <summary>
        /// Returns a sample count for the current edge type: select 0 gives TJ, 1 gives RJ/PJ, and
        /// any other value gives DDJ.
        /// </summary>
        protected override long OnGetNumofSample(int select)
        {
            int num = m_JitterParamControl.GetCurrentMeasureEdgeType();
            switch (select)
            {
                case 0:
                    return this.m_tCompositeHistogramData[num].llTjSamples;

                case 1:
                    return this.m_tCompositeHistogramData[num].llRjpjSamples;
            }
            return this.m_tCompositeHistogramData[num].llDdjSamples;
        }

        protected override bool OnShowWindow(int size, int show)
        {
            return true;
        }
    }
}
