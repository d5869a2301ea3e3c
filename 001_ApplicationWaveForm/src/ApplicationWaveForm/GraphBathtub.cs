/*
 * Draws a jitter bathtub chart on a logarithmic BER axis. The chart has a dual-Dirac BER curve and
 * a TD data curve over 100 phase positions, plus eye-opening, J2, J4 and J9 markers with value
 * texts and arrows. Data arrives as three BathtubData entries, one per measure edge type.
 * OnProcMakeGraphData clones them into a staging array and rewrites unplottable points as the
 * 1.7E+308 sentinel. OnProcUpdateGraphData commits that staging copy and derives the display
 * arrays, texts and marker points for the current edge type, which OnProcMakeGraphImage then
 * pushes into chart series and figures before exporting a bitmap. OnUpdateResult, OnGetGraphData
 * and OnGetNumofSample read only the committed copy.
 */
using System;
using System.Linq;
using GraphLib;
using GraphLib.Axis;
using GraphLib.Common;
using GraphLib.Figure;
using GraphLib.Series;
using System.Drawing;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// The two constructors differ only in the base call, the Advanced flag, and where the title
    /// and line colours come from.
    /// </summary>
    public class GraphBathtub : ScopeGraphControl
    {
        /// <summary>
        /// Committed entries, indexed by the current measure edge type. OnProcUpdateGraphData
        /// replaces them with clones of the staging array; the result, data and sample-count
        /// methods read them.
        /// </summary>
        internal BathtubData[] m_tBathtubData;
        /// <summary>
        /// Staging entries that OnProcMakeGraphData fills and cleans. The arrays of entry 0 also
        /// seed all four chart series when the chart is created.
        /// </summary>
        internal BathtubData[] m_tTempBathtubData;
        /// <summary>
        /// Samples text built in OnProcUpdateGraphData and written to figure 0 of the chart.
        /// </summary>
        internal String m_sSamples;
        /// <summary>
        /// Five X-axis tick labels. MakeLabelsUiTime fills them, and they are placed at quarter
        /// steps of the phase range.
        /// </summary>
        internal String[] m_sLabels;
        /// <summary>
        /// Value texts for the eye opening and for J2, J4 and J9. They end in "UI" or "s" depending
        /// on the TimeUnit parameter.
        /// </summary>
        internal String m_sEyeOpening;
        internal String m_sJ2;
        internal String m_sJ4;
        internal String m_sJ9;

        /// <summary>
        /// Display copies of the selected entry's BER and TD curves. They have 100 slots, so
        /// lPhaseLength must not exceed 100 when data is copied in.
        /// </summary>
        internal double[] m_BerBathtubArray;
        internal double[] m_TjDataArray;
        /// <summary>
        /// X values 0 to 99, shared by all four series when they are created.
        /// </summary>
        internal double[] m_DataArrayIndex;

        /// <summary>
        /// Endpoints of the horizontal line at the measurement BER level. OnProcUpdateGraphData
        /// sets their Y from the Tj measurement BER parameter, and that Y also positions the
        /// eye-opening mark and arrows.
        /// </summary>
        internal DoublePoint m_pointTjMeasBerStart;
        internal DoublePoint m_pointTjMeasBerEnd;

        /// <summary>
        /// The J2, J4 and J9 endpoints span the full phase width at the fixed BER levels 0.0025,
        /// 0.000025 and 0.00000000025.
        /// </summary>
        internal DoublePoint m_pointTjJ2BerStart;
        internal DoublePoint m_pointTjJ2BerEnd;

        internal DoublePoint m_pointTjJ4BerStart;
        internal DoublePoint m_pointTjJ4BerEnd;

        internal DoublePoint m_pointTjJ9BerStart;
        internal DoublePoint m_pointTjJ9BerEnd;

        /// <summary>
        /// Arrow tip positions. X is a fraction from the data scaled by lPhaseLength, and Y is the
        /// matching BER level.
        /// </summary>
        internal DoublePoint m_pointEyeOpeningLeft;
        internal DoublePoint m_pointEyeOpeningRight;

        internal DoublePoint m_pointJ2Left, m_pointJ2Right;
        internal DoublePoint m_pointJ4Left, m_pointJ4Right;
        internal DoublePoint m_pointJ9Left, m_pointJ9Right;

        internal string m_sTitle;
        /// <summary>
        /// Colours are stored as packed ARGB values and passed to Color.FromArgb through an int
        /// cast.
        /// </summary>
        internal uint m_DwtjLineColor;
        internal uint m_DwtjLineGapColor;
        internal uint m_DwberLineColor;
        internal uint m_DwberLineGapColor;

        /// <summary>
        /// Parameter ID whose value selects the Tj measurement BER index. Per-BER arrays are read
        /// at that value plus one.
        /// </summary>
        internal ScopeParameterID m_dwTj_Meas_Ber;
        internal ScopePresenter Presenter;      
        internal JitterParamControl m_JitterParamControl;

        /// <summary>
        /// True for the presenter-only constructor and false for the per-channel one.
        /// </summary>
        internal bool Advanced;

        /// <summary>
        /// Builds the advanced graph, which has no channel and takes its title and line colours
        /// from the normal settings in Scope.
        /// </summary>
        internal GraphBathtub(ScopePresenter presenter, JitterGraphList parent) : base(parent) 
        {
            Advanced = true;
            Presenter = presenter;
            m_JitterParamControl = new JitterParamControl(Presenter);

            m_tBathtubData = new BathtubData[3];
            m_tTempBathtubData = new BathtubData[3];
            m_sLabels = new string[5];

            m_BerBathtubArray = new double[100];
            m_TjDataArray = new double[100];
            m_DataArrayIndex = new double[100];

            // Gives each of the 100 phase points its X coordinate.
            for (int i = 0; i < 100; i++) m_DataArrayIndex[i] = i;

            // Staging entries get zeroed 100-point arrays so the series created in
            // OnCreateWorkerControl have data before the first real update. Committed entries keep
            // their default state until OnProcUpdateGraphData clones over them.
            for (int i = 0; i < 3; i++)
            {
                m_tBathtubData[i] = new BathtubData();
                m_tTempBathtubData[i] = new BathtubData();

                m_tTempBathtubData[i].dBerBathtub = new double[100];
                m_tTempBathtubData[i].dTjData = new double[100];
                m_tTempBathtubData[i].dEyeOpen = new double[100];
                m_tTempBathtubData[i].dEyeOpenLeft = new double[100];
                m_tTempBathtubData[i].dEyeOpenRight = new double[100];
                m_tTempBathtubData[i].dTjpp = new double[100];

                // Defaults for each entry: 100 phase points and a BER range from 1 down to 1E-20.
                m_tTempBathtubData[i].lPhaseLength = 100;
                m_tTempBathtubData[i].dBerMax = 1;
                m_tTempBathtubData[i].dBerMin = 1E-20;
            }
            m_sTitle = Scope.GraphBathtubNormalTitle;
            m_DwtjLineColor = Scope.GraphBathtubNormalTjLineColor;
            m_DwtjLineGapColor = Scope.GraphBathtubNormalTjLineGapColor;
            m_DwberLineColor = Scope.GraphBathtubNormalBerLineColor;
            m_DwberLineGapColor = Scope.GraphBathtubNormalBerLineGapColor;
            m_dwTj_Meas_Ber = ScopeParameterID.TJMeasurementBER;

        }

        /// <summary>
        /// Per-channel graph. Title and colours are looked up by the channel's integer value, so
        /// that value must be a valid index into each of the Scope arrays.
        /// </summary>
        internal GraphBathtub(Scope.Channel channel, ScopePresenter presenter, JitterGraphList parent) : base(parent, channel)
        {
            Advanced = false;
            Presenter = presenter;
            m_JitterParamControl = new JitterParamControl(Presenter);

            m_tBathtubData = new BathtubData[3];
            m_tTempBathtubData = new BathtubData[3];
            m_sLabels = new string[5];

            m_BerBathtubArray = new double[100];
            m_TjDataArray = new double[100];
            m_DataArrayIndex = new double[100];

            for (int i = 0; i < 100; i++) m_DataArrayIndex[i] = i;

            for (int i = 0; i < 3; i++)
            {
                m_tBathtubData[i] = new BathtubData();
                m_tTempBathtubData[i] = new BathtubData();

                m_tTempBathtubData[i].dBerBathtub = new double[100];
                m_tTempBathtubData[i].dTjData = new double[100];
                m_tTempBathtubData[i].dEyeOpen = new double[100];
                m_tTempBathtubData[i].dEyeOpenLeft = new double[100];
                m_tTempBathtubData[i].dEyeOpenRight = new double[100];
                m_tTempBathtubData[i].dTjpp = new double[100];

                m_tTempBathtubData[i].lPhaseLength = 100;
                m_tTempBathtubData[i].dBerMax = 1;
                m_tTempBathtubData[i].dBerMin = 1E-20;
            }
            m_sTitle = Scope.GraphBathtubTitle[(int)channel];
            m_DwtjLineColor = Scope.GraphBathtubTjLineColor[(int)channel];
            m_DwtjLineGapColor = Scope.GraphBathtubTjLineGapColor[(int)channel];
            m_DwberLineColor = Scope.GraphBathtubBerLineColor[(int)channel];
            m_DwberLineGapColor = Scope.GraphBathtubBerLineGapColor[(int)channel];
            m_dwTj_Meas_Ber =  ScopeParameterID.TJMeasurementBER;
        }

        /// <summary>
        /// Builds the chart once: axes, four line series, text labels, axis marks, legend boxes and
        /// arrow polygons. OnProcMakeGraphImage reads the series and figures by position, so the
        /// creation order here defines the indices it depends on.
        /// </summary>
        protected override void OnCreateWorkerControl()
        {
            Worker = ChartMethod.CreateChart(75, 0, 35, 40);
            ChartMethod.CreateChartTitle(Worker.ChartControl, m_sTitle);

            // Linear X axis from 0 to 100, one unit per phase point.
            ChartMethod.CreateChartXAxis(
                                         Worker.ChartControl, ScaleType.Linear,
                                         0, 0, 100, 10,
                                         10, 5, 1,
                                         "xAxis1", "", "", "");

            // Logarithmic Y axis from 5E-19 up to 1 for BER values.
            ChartMethod.CreateChartYAxis(
                                         Worker.ChartControl, ScaleType.Logarithmic,
                                         5E-19, 0, 1, 10, 10000,
                                         1, 1,
                                         "yAxis1", "", "", "");

            // One tick per decade from 1 down to 1E-18. Only every third decade carries a label.
            Worker.ChartControl.YAxes[0].CustomTicksEnabled = true;
            Worker.ChartControl.YAxes[0].CustomTicks.Add(new CustomAxisTick() { AxisValue = 1.0, LabelText = "1" });
            Worker.ChartControl.YAxes[0].CustomTicks.Add(new CustomAxisTick() { AxisValue = 0.1, LabelText = "" });
            Worker.ChartControl.YAxes[0].CustomTicks.Add(new CustomAxisTick() { AxisValue = 0.01, LabelText = "" });
            Worker.ChartControl.YAxes[0].CustomTicks.Add(new CustomAxisTick() { AxisValue = 0.001, LabelText = "1E -3" });
            Worker.ChartControl.YAxes[0].CustomTicks.Add(new CustomAxisTick() { AxisValue = 0.0001, LabelText = "" });
            Worker.ChartControl.YAxes[0].CustomTicks.Add(new CustomAxisTick() { AxisValue = 1E-05, LabelText = "" });
            Worker.ChartControl.YAxes[0].CustomTicks.Add(new CustomAxisTick() { AxisValue = 1E-06, LabelText = "1E -6" });
            Worker.ChartControl.YAxes[0].CustomTicks.Add(new CustomAxisTick() { AxisValue = 1E-07, LabelText = "" });
            Worker.ChartControl.YAxes[0].CustomTicks.Add(new CustomAxisTick() { AxisValue = 1E-08, LabelText = "" });
            Worker.ChartControl.YAxes[0].CustomTicks.Add(new CustomAxisTick() { AxisValue = 1E-09, LabelText = "1E -9" });
            Worker.ChartControl.YAxes[0].CustomTicks.Add(new CustomAxisTick() { AxisValue = 1E-10, LabelText = "" });
            Worker.ChartControl.YAxes[0].CustomTicks.Add(new CustomAxisTick() { AxisValue = 1E-11, LabelText = "" });
            Worker.ChartControl.YAxes[0].CustomTicks.Add(new CustomAxisTick() { AxisValue = 1E-12, LabelText = "1E -12" });
            Worker.ChartControl.YAxes[0].CustomTicks.Add(new CustomAxisTick() { AxisValue = 1E-13, LabelText = "" });
            Worker.ChartControl.YAxes[0].CustomTicks.Add(new CustomAxisTick() { AxisValue = 1E-14, LabelText = "" });
            Worker.ChartControl.YAxes[0].CustomTicks.Add(new CustomAxisTick() { AxisValue = 1E-15, LabelText = "1E -15" });
            Worker.ChartControl.YAxes[0].CustomTicks.Add(new CustomAxisTick() { AxisValue = 1E-16, LabelText = "" });
            Worker.ChartControl.YAxes[0].CustomTicks.Add(new CustomAxisTick() { AxisValue = 1E-17, LabelText = "" });
            Worker.ChartControl.YAxes[0].CustomTicks.Add(new CustomAxisTick() { AxisValue = 1E-18, LabelText = "1E -18" });

            // With the X axis running 0 to 100: x = 50 + 15 = 65, y = 0 + 95 + 15 = 110, and w = 0
            // + 5 = 5. All three serve as horizontal positions. h serves vertically as 1000 / 100
            // = 10 and 1000 / 10 = 100.
            double x = ((Worker.ChartControl.XAxes[0].Maximum + Worker.ChartControl.XAxes[0].Minimum) / 2.0) + 15;
            double y = Worker.ChartControl.XAxes[0].Minimum + ((Worker.ChartControl.XAxes[0].Maximum - Worker.ChartControl.XAxes[0].Minimum) * 0.95) + 15;
            double w = Worker.ChartControl.XAxes[0].Minimum + ((Worker.ChartControl.XAxes[0].Maximum - Worker.ChartControl.XAxes[0].Minimum) * 0.05);
            double h = 1000;

            // Series 0 and 1 hold the BER curve before and after a sentinel gap; series 2 and 3 do
            // the same for the TD curve.
            ChartMethod.CreateLineSeries(Worker.ChartControl, ChartMethod.CreateDoublePointArray(m_DataArrayIndex, m_tTempBathtubData[0].dBerBathtub, m_DataArrayIndex.Length), true,
                2, Color.FromArgb((int)m_DwberLineColor), false,
                1, 1, Shape.Hexagon, Color.FromArgb((int)m_DwberLineColor), Color.FromArgb((int)m_DwberLineColor));

            ChartMethod.CreateLineSeries(Worker.ChartControl, ChartMethod.CreateDoublePointArray(m_DataArrayIndex, m_tTempBathtubData[0].dBerBathtub, m_DataArrayIndex.Length), true,
                2, Color.FromArgb((int)m_DwberLineColor), false,
                1, 1, Shape.Hexagon, Color.FromArgb((int)m_DwberLineColor), Color.FromArgb((int)m_DwberLineColor));

            ChartMethod.CreateLineSeries(Worker.ChartControl, ChartMethod.CreateDoublePointArray(m_DataArrayIndex, m_tTempBathtubData[0].dTjData, m_DataArrayIndex.Length), true,
                2, Color.FromArgb((int)m_DwtjLineColor), false,
                1, 1, Shape.Hexagon, Color.FromArgb((int)m_DwtjLineColor), Color.FromArgb((int)m_DwtjLineColor));

            ChartMethod.CreateLineSeries(Worker.ChartControl, ChartMethod.CreateDoublePointArray(m_DataArrayIndex, m_tTempBathtubData[0].dTjData, m_DataArrayIndex.Length), true,
                2, Color.FromArgb((int)m_DwtjLineColor), false,
                1, 1, Shape.Hexagon, Color.FromArgb((int)m_DwtjLineColor), Color.FromArgb((int)m_DwtjLineColor));

            // Figures 0 and 1 are the samples text and the eye-opening value text.
            ChartMethod.CreateLabelText(Worker.ChartControl, "Samples : ", x, h / 100, Color.FromArgb(-1), false, false);
            ChartMethod.CreateLabelText(Worker.ChartControl, " 00.00 ps", x, 4E-12, Color.FromArgb(-1), false, true);

            // Figures 2 to 4 are the J2, J4 and J9 value texts; figures 5 to 7 are their name
            // labels.
            ChartMethod.CreateLabelText(Worker.ChartControl, " 00.00 ps", y, 1E-2, Color.FromArgb(-13408513), false, true);
            ChartMethod.CreateLabelText(Worker.ChartControl, " 00.00 ps", y, 1E-4, Color.FromArgb(-16384), false, true);
            ChartMethod.CreateLabelText(Worker.ChartControl, " 00.00 ps", y, 1E-9, Color.FromArgb(-65281), false, true);

            ChartMethod.CreateLabelText(Worker.ChartControl, "J2", y, 0.000625, Color.FromArgb(-13408513), false, true);
            ChartMethod.CreateLabelText(Worker.ChartControl, "J4", y, 6.25E-06, Color.FromArgb(-16384), false, true);
            ChartMethod.CreateLabelText(Worker.ChartControl, "J9", y, 6.25E-11, Color.FromArgb(-65281), false, true);

            // Figures 8 to 11 are axis marks for the eye-opening level, then J2, J4 and J9. Each
            // image update overwrites their values.
            ChartMethod.CreateYAxisMark(Worker.ChartControl, 1E-12, 0, 0, Shape.SolidArrow, Color.FromArgb(-65536), 2, true);
            ChartMethod.CreateYAxisMark(Worker.ChartControl, .0025, 0, 0, Shape.SolidArrow, Color.FromArgb(-13408513), 2, true);
            ChartMethod.CreateYAxisMark(Worker.ChartControl, .000025, 0, 0, Shape.SolidArrow, Color.FromArgb(-16384), 2, true);
            ChartMethod.CreateYAxisMark(Worker.ChartControl, .00000000025, 0, 0, Shape.SolidArrow, Color.FromArgb(-65281), 2, true);

            // Legend boxes for the two curves, placed at x = 5 and x = 65.
            ChartMethod.CreateRectangleInLogarithmicYAxis(Worker.ChartControl, w, h / 10, 2, Color.FromArgb((int)m_DwberLineColor), "Dual-Dirac BER Bathtub");
            ChartMethod.CreateRectangleInLogarithmicYAxis(Worker.ChartControl, x, h / 10, 2, Color.FromArgb((int)m_DwtjLineColor), "TD Data");

            // Left arrows come first, then right arrows, each group in eye, J2, J4, J9 order.
            // OnProcMakeGraphImage expects them as figures 14 to 17 and 18 to 21 and replaces
            // their points.
            ChartMethod.CreatePolygon(Worker.ChartControl, ChartMethod.CreateBathtubLeftArrowCoordinates(18.0, 0.000000000001, 1, 1.6, 2.5, 2.5), 2, Color.FromArgb(-65536));
            ChartMethod.CreatePolygon(Worker.ChartControl, ChartMethod.CreateBathtubLeftArrowCoordinates(89.0, 0.0025, 1, 1.6, 2.5, 2.5), 2, Color.FromArgb(-13408513));
            ChartMethod.CreatePolygon(Worker.ChartControl, ChartMethod.CreateBathtubLeftArrowCoordinates(87.0, 0.000025, 1, 1.6, 2.5, 2.5), 2, Color.FromArgb(-16384));
            ChartMethod.CreatePolygon(Worker.ChartControl, ChartMethod.CreateBathtubLeftArrowCoordinates(83.0, 0.00000000025, 1, 1.6, 2.5, 2.5), 2, Color.FromArgb(-65281));

            ChartMethod.CreatePolygon(Worker.ChartControl, ChartMethod.CreateBathtubRightArrowCoordinates(82.0, 0.000000000001, 1, 1.6, 2.5, 2.5), 2, Color.FromArgb(-65536));
            ChartMethod.CreatePolygon(Worker.ChartControl, ChartMethod.CreateBathtubRightArrowCoordinates(8.0, 0.0025, 1, 1.6, 2.5, 2.5), 2, Color.FromArgb(-13408513));
            ChartMethod.CreatePolygon(Worker.ChartControl, ChartMethod.CreateBathtubRightArrowCoordinates(10.0, 0.000025, 1, 1.6, 2.5, 2.5), 2, Color.FromArgb(-16384));
            ChartMethod.CreatePolygon(Worker.ChartControl, ChartMethod.CreateBathtubRightArrowCoordinates(16.0, 0.00000000025, 1, 1.6, 2.5, 2.5), 2, Color.FromArgb(-65281));
        }

        /// <summary>
        /// Stages new data by cloning each supplied entry, then rewrites values that cannot be
        /// drawn on the log axis. data must be a BathtubData array of at most three entries. Staged
        /// entries past its length keep their previous contents, yet all three are still cleaned.
        /// </summary>
        protected override Boolean OnProcMakeGraphData(object data)
        {
            BathtubData[] tBathtubData = data as BathtubData[];

            for (int i = 0; i < tBathtubData.Length; i++) m_tTempBathtubData[i] = (BathtubData)tBathtubData[i].Clone();

            // The sentinel 1.7E+308 marks points to leave out. OnProcMakeGraphImage splits each
            // curve where the sentinel appears.
            for (long m = 0; m < 3; m++)
            {
                m_tTempBathtubData[m].dBerMax = 1.0;
                // Only interior points 1 to lPhaseLength - 2 are tested, so each test can read
                // both neighbours. Index 0 and the last index keep their values.
                for (long j = 1; j < m_tTempBathtubData[m].lPhaseLength - 1; j++)
                {
                    // For a point below 1E-18: entering a low run zeroes the visible point before
                    // it; leaving a run zeroes the point after it; otherwise the point only
                    // becomes the sentinel. Example: [1e-3, 1e-10, 1e-20, 1e-20, 1e-9, 1e-2]
                    // becomes [1e-3, 0, S, S, 0, 1e-2]. At j = 2, index 1 is zeroed; at j = 3,
                    // index 4 is zeroed and skipped.
                    if (m_tTempBathtubData[m].dBerBathtub[j] < 1.0E-18)
                    {
                        if (m_tTempBathtubData[m].dBerBathtub[(j - 1)] != 1.7E+308 && m_tTempBathtubData[m].dBerBathtub[(j - 1)] > 1.0E-18 &&
                            m_tTempBathtubData[m].dBerBathtub[(j + 1)] < 1.0E-18)
                        {
                            m_tTempBathtubData[m].dBerBathtub[(j - 1)] = 0.0;
                            m_tTempBathtubData[m].dBerBathtub[j] = 1.7E+308;
                        }
                        else if (m_tTempBathtubData[m].dBerBathtub[(j - 1)] == 1.7E+308 && m_tTempBathtubData[m].dBerBathtub[j] != 0.0 &&
                            m_tTempBathtubData[m].dBerBathtub[(j + 1)] > 1.0E-18)
                        {
                            m_tTempBathtubData[m].dBerBathtub[(j + 1)] = 0.0;
                            m_tTempBathtubData[m].dBerBathtub[j] = 1.7E+308;
                            // Skips the neighbour just zeroed. Without this, the next pass would
                            // find 0.0 below 1E-18 and turn it into the sentinel as well.
                            j++;
                        }
                        else
                        {
                            m_tTempBathtubData[m].dBerBathtub[j] = 1.7E+308;
                        }
                    }
                    // This check runs after the threshold test. After the skip above, j already
                    // points at the zeroed neighbour.
                    if (double.IsNaN(m_tTempBathtubData[m].dBerBathtub[j]))
                    {
                        m_tTempBathtubData[m].dBerBathtub[j] = 1.7E+308;
                    }
                }
                // TD data is handled more simply: every point, ends included, that is below 1E-18
                // or NaN becomes the sentinel, and no neighbour is zeroed.
                for (int i = 0; i < m_tTempBathtubData[m].lPhaseLength; i++)
                {
                    if (m_tTempBathtubData[m].dTjData[i] < 1.0E-18 || Double.IsNaN(m_tTempBathtubData[m].dTjData[i]))
                    {
                        m_tTempBathtubData[m].dTjData[i] = 1.7E+308;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Pushes the fields derived in OnProcUpdateGraphData into the chart between BeginBigUpdate
        /// and EndBigUpdate. It then exports a bitmap and sets it as the background of the parent's
        /// graph area view.
        /// </summary>
        protected override Boolean OnProcMakeGraphImage()
        {
            Worker.ChartControl.BeginBigUpdate();

            // Range 0 means pattern search is enabled. In that case the title gets the name of the
            // current measure edge type appended.
            int Range = Presenter.Model.Data.PatternSearchEnable ? 0 : 1;
            int nCurMeasEdgeType = m_JitterParamControl.GetCurrentMeasureEdgeType();

            int dwTj_Meas_Ber = Presenter.Model.Data.GetParameter(m_dwTj_Meas_Ber).GetValue();

            if (Range == 0)
            {
                String str = m_sTitle + Scope.aCmbMeasEdgeType[nCurMeasEdgeType];
                if (Worker.ChartControl != null)
                    Worker.ChartControl.Title.Text = str;
            }
            else
            {
                if (Worker.ChartControl != null)
                    Worker.ChartControl.Title.Text = m_sTitle;
            }
            // Figures are fetched by their index from OnCreateWorkerControl. Apart from figure 0,
            // the cast results are used directly, so these indices must match the creation order.
            var figSamples = Worker.ChartControl.Figures[0] as FigText;
            if (figSamples != null)
            {
                figSamples.Text.Text = m_sSamples;
            }

            var figEyeOpening = Worker.ChartControl.Figures[1] as FigText;
            var figJ2 = Worker.ChartControl.Figures[2] as FigText;
            var figJ4 = Worker.ChartControl.Figures[3] as FigText;
            var figJ9 = Worker.ChartControl.Figures[4] as FigText;

            var figJ2Label = Worker.ChartControl.Figures[5] as FigText;
            var figJ4Label = Worker.ChartControl.Figures[6] as FigText;
            var figJ9Label = Worker.ChartControl.Figures[7] as FigText;

            var figEyeOpeningAxisMarkLine = Worker.ChartControl.Figures[8] as FigAxisMark;
            var figJ2AxisMarkLine = Worker.ChartControl.Figures[9] as FigAxisMark;
            var figJ4AxisMarkLine = Worker.ChartControl.Figures[10] as FigAxisMark;
            var figJ9AxisMarkLine = Worker.ChartControl.Figures[11] as FigAxisMark;

            var figEyeOpeningPolylineLeft = Worker.ChartControl.Figures[14] as FigPolyline;
            var figEyeOpeningPolylineRight = Worker.ChartControl.Figures[18] as FigPolyline;

            var figJ2PolylineLeft = Worker.ChartControl.Figures[15] as FigPolyline;
            var figJ2PolylineRight = Worker.ChartControl.Figures[19] as FigPolyline;

            var figJ4PolylineLeft = Worker.ChartControl.Figures[16] as FigPolyline;
            var figJ4PolylineRight = Worker.ChartControl.Figures[20] as FigPolyline;

            var figJ9PolylineLeft = Worker.ChartControl.Figures[17] as FigPolyline;
            var figJ9PolylineRight = Worker.ChartControl.Figures[21] as FigPolyline;

            //Eye
            figEyeOpeningAxisMarkLine.Value = m_pointTjMeasBerStart.Y * 1.35D;
            // The eye-opening mark follows the measurement BER level. At a level of 1E-12, the
            // mark sits at 1.35E-12 and the value text at 5.4E-12.
            figEyeOpening.YCenter = figEyeOpeningAxisMarkLine.Value * 4;
            figEyeOpening.Text.Text = m_sEyeOpening;
            // Arrow polygons are rebuilt at the current tip positions with fixed size arguments.
            figEyeOpeningPolylineLeft.Points = ChartMethod.CreateBathtubLeftArrowCoordinates(
                                                m_pointEyeOpeningLeft.X, m_pointEyeOpeningLeft.Y, 1.0, 1.0, 2.5, 2.5);
            figEyeOpeningPolylineRight.Points = ChartMethod.CreateBathtubRightArrowCoordinates(
                                                m_pointEyeOpeningRight.X, m_pointEyeOpeningRight.Y, 1.0, 1.0, 2.5, 2.5);

            //J2
            figJ2AxisMarkLine.Value = m_pointTjJ2BerStart.Y * 1.35D;
            // On the log axis the value text sits at 4 times the mark and the name label at a
            // quarter of it. For J2 at 0.0025, the mark is 0.003375, the text 0.0135 and the label
            // 0.00084375.
            figJ2.YCenter = figJ2AxisMarkLine.Value * 4;
            figJ2.Text.Text = m_sJ2;
            figJ2Label.YCenter = (figJ2AxisMarkLine.Value / 4);
            figJ2PolylineLeft.Points = ChartMethod.CreateBathtubLeftArrowCoordinates(
                                                m_pointJ2Left.X, m_pointJ2Left.Y, 1.0, 1.0, 2.5, 2.5);
            figJ2PolylineRight.Points = ChartMethod.CreateBathtubRightArrowCoordinates(
                                                m_pointJ2Right.X, m_pointJ2Right.Y, 1.0, 1.0, 2.5, 2.5);

            //J4
            figJ4AxisMarkLine.Value = m_pointTjJ4BerStart.Y * 1.35D;
            figJ4.YCenter = figJ4AxisMarkLine.Value * 4;
            figJ4.Text.Text = m_sJ4;
            figJ4Label.YCenter = (figJ4AxisMarkLine.Value / 4);
            figJ4PolylineLeft.Points = ChartMethod.CreateBathtubLeftArrowCoordinates(
                                                m_pointJ4Left.X, m_pointJ4Left.Y, 1.0, 1.0, 2.5, 2.5);
            figJ4PolylineRight.Points = ChartMethod.CreateBathtubRightArrowCoordinates(
                                                m_pointJ4Right.X, m_pointJ4Right.Y, 1.0, 1.0, 2.5, 2.5);

            //J9
            figJ9AxisMarkLine.Value = m_pointTjJ9BerStart.Y * 1.35D;
            figJ9.YCenter = figJ9AxisMarkLine.Value * 4;
            figJ9.Text.Text = m_sJ9;
            figJ9Label.YCenter = (figJ9AxisMarkLine.Value / 4);
            figJ9PolylineLeft.Points = ChartMethod.CreateBathtubLeftArrowCoordinates(
                                                m_pointJ9Left.X, m_pointJ9Left.Y, 1.0, 1.0, 2.5, 2.5);
            figJ9PolylineRight.Points = ChartMethod.CreateBathtubRightArrowCoordinates(
                                                m_pointJ9Right.X, m_pointJ9Right.Y, 1.0, 1.0, 2.5, 2.5);


            // Splits the BER curve at sentinels. Series 0 gets a run that ends at a sentinel
            // following a value; series 1 gets the points collected after the last reset,
            // published at the final index. Both start hidden and are shown only when filled.
            var lineBathtubBerFirstGaps = Worker.ChartControl.Series[0] as LineSeries;
            var lineBathtubBerSecondGaps = Worker.ChartControl.Series[1] as LineSeries;


            lineBathtubBerFirstGaps.Visible = false;
            lineBathtubBerSecondGaps.Visible = false;

            double[] tempSeries1DataPoints = new double[m_BerBathtubArray.Length];
            double[] tempSeries2DataPoints = new double[m_BerBathtubArray.Length];
            // Slot 0 is reserved for index 0, so appending starts at slot 1.
            int count = 1;
            if (m_BerBathtubArray[0] != 1.7E+308)
            {
                tempSeries1DataPoints[0] = m_BerBathtubArray[0];
                tempSeries2DataPoints[0] = 0;
            }

            // Example with [1e-3, 0, S, S, 0, 1e-2]. At i = 1, (1, 0) is appended. At i = 2, two
            // points go to series 0 and the buffers reset. At i = 3, a repeated sentinel adds
            // nothing. At i = 4 and 5, slots 0 and 1 fill, and series 1 gets (4, 0) and (5, 1e-2).
            for (int i = 1; i < m_BerBathtubArray.Length; ++i)
            {
                if (m_BerBathtubArray[i] != 1.7E+308)
                {
                    tempSeries1DataPoints[count] = m_BerBathtubArray[i];
                    tempSeries2DataPoints[count++] = i;
                }
                else
                {
                    if ((m_BerBathtubArray[i] == 1.7E+308) && (m_BerBathtubArray[i - 1] != 1.7E+308))
                    {
                        if (lineBathtubBerFirstGaps != null)
                        {
                            lineBathtubBerFirstGaps.Points = CreateDoublePointArray(tempSeries2DataPoints,tempSeries1DataPoints, count);
                            lineBathtubBerFirstGaps.Visible = true;
                        }

                        // Restarting at slot 0 overwrites both buffers from the front; only the Y
                        // buffer is reallocated.
                        count = 0;
                        tempSeries1DataPoints = new double[m_BerBathtubArray.Length];
                        // If the last element is a sentinel that follows a value, this continue
                        // skips the final publish and series 1 stays hidden.
                        continue;
                    }
                }
                // With more than two runs, each run that reaches a sentinel replaces series 0.
                // Only the last such run and the trailing run end up shown.
                if (i == m_BerBathtubArray.Length - 1 && lineBathtubBerSecondGaps != null)
                {
                    lineBathtubBerSecondGaps.Points = CreateDoublePointArray(tempSeries2DataPoints, tempSeries1DataPoints, count);
                    lineBathtubBerSecondGaps.Visible = true;
                }
            }


            // Same split for the TD curve, into series 2 and 3.
            var lineTdDataFirstGaps = Worker.ChartControl.Series[2] as LineSeries;
            var lineTdDataSecondGaps = Worker.ChartControl.Series[3] as LineSeries;

            lineTdDataFirstGaps.Visible = false;
            lineTdDataSecondGaps.Visible = false;

            double[] tempTdDataDataPoints = new double[m_TjDataArray.Length];
            double[] tempTjDataIndexPoints = new double[m_TjDataArray.Length];
            int countTj = 1;

            if (m_TjDataArray[0] != 1.7E+308)
            {
                tempTdDataDataPoints[0] = m_TjDataArray[0];
                tempTjDataIndexPoints[0] = 0;
            }

            for (int i = 1; i < m_TjDataArray.Length; ++i)
            {
                if (m_TjDataArray[i] != 1.7E+308)
                {
                    tempTdDataDataPoints[countTj] = m_TjDataArray[i];
                    tempTjDataIndexPoints[countTj++] = i;
                }
                else
                {
                    if ((m_TjDataArray[i] == 1.7E+308) && (m_TjDataArray[i - 1] != 1.7E+308))
                    {
                        if (lineTdDataFirstGaps != null)
                        {
                            lineTdDataFirstGaps.Points = CreateDoublePointArray(tempTjDataIndexPoints, tempTdDataDataPoints, countTj);
                            lineTdDataFirstGaps.Visible = true;
                        }

                        countTj = 0;
                        tempTdDataDataPoints = new double[m_TjDataArray.Length];
                        continue;
                    }
                }
                if (i == m_TjDataArray.Length - 1 && lineTdDataSecondGaps != null)
                {
                    lineTdDataSecondGaps.Points = CreateDoublePointArray(tempTjDataIndexPoints, tempTdDataDataPoints, countTj);
                    lineTdDataSecondGaps.Visible = true;
                }
            }


            var axisX = Worker.ChartControl.XAxes[0] as GraphLib.Axis.AxisX;
            axisX.CustomTicksEnabled = true;

            // With 100 points the step is 25, giving ticks at 0, 25, 50, 75 and 100 labelled
            // m_sLabels[0] to m_sLabels[4].
            long dBerBathtubArrayDiv = m_BerBathtubArray.Length / 4;
            for (int i = 0; i < 5; i++)
            {
                // Ticks that already exist are updated in place; missing ones are appended.
                if (i < axisX.CustomTicks.Count)
                {
                    axisX.CustomTicks[i].AxisValue = dBerBathtubArrayDiv * i;
                    axisX.CustomTicks[i].LabelText = m_sLabels[i];
                }
                else
                {
                    axisX.CustomTicks.Add(new CustomAxisTick { AxisValue = dBerBathtubArrayDiv * i, LabelText = m_sLabels[i] });
                    // A placeholder tick is added and removed at once, so the net change is the
                    // single real tick added above.
                    axisX.CustomTicks.Add(new CustomAxisTick { AxisValue = 0, LabelText = "dummy" });
                    axisX.CustomTicks.RemoveAt(axisX.CustomTicks.Count - 1);
                }
            }

            Worker.ChartControl.EndBigUpdate();

            // Always selects the first normal-size rectangle.
            int on = 0;

            Image bkImg;
            // The export size depends on m_bFull, but the drawing rectangle below always uses the
            // full-size dimensions.
            if (m_bFull) bkImg = Worker.TryChartExportToBmp(s_DrawRectLargeFull.Width, s_DrawRectLargeFull.Height);
            else bkImg = Worker.TryChartExportToBmp(s_DrawRectLargeNormal[on].Width, s_DrawRectLargeNormal[on].Height);

            if (bkImg != null)
            {
                Rectangle drawRect = new Rectangle(0, 0, s_DrawRectLargeFull.Width, s_DrawRectLargeFull.Height);
                this.DrawGraph(bkImg, drawRect);

                var parent = this.Parent.GraphAreaView;
                if (parent != null)
                {
                    // Sets the background image on the view's own thread, using BeginInvoke when
                    // called from another thread.
                    if (parent.InvokeRequired)
                        parent.BeginInvoke((Action)(() => parent.BackgroundImage = bkImg));
                    else
                        parent.BackgroundImage = bkImg;
                }
            }

            return true;
        }

        /// <summary>
        /// Commits the staged data and derives everything the image step draws: display arrays,
        /// texts, tick labels and marker points, all for the current measure edge type. It must run
        /// before OnProcMakeGraphImage for the chart to show new data.
        /// </summary>
        protected override void OnProcUpdateGraphData()
        {
            long nCurMeasEdgeType = m_JitterParamControl.GetCurrentMeasureEdgeType();
            int dwTj_Meas_Ber;

            // Commits the staged entries as clones.
            for (int i = 0; i < m_tTempBathtubData.Length; i++) m_tBathtubData[i] = (BathtubData)m_tTempBathtubData[i].Clone();

            // Copies lPhaseLength points of the selected entry. Array.Copy throws if that count
            // exceeds the 100-slot display arrays.
            Array.Copy(m_tBathtubData[nCurMeasEdgeType].dBerBathtub, this.m_BerBathtubArray, (int)(m_tBathtubData[nCurMeasEdgeType].lPhaseLength));
            Array.Copy(m_tBathtubData[nCurMeasEdgeType].dTjData, this.m_TjDataArray, (int)(m_tBathtubData[nCurMeasEdgeType].lPhaseLength));

            m_sSamples = "Samples : " + m_JitterParamControl.MakeUnitsText(m_tBathtubData[nCurMeasEdgeType].llSamples);

            // Every array read below at dwTj_Meas_Ber + 1 uses this value, so arrays are read from
            // index 1 upward.
            dwTj_Meas_Ber =  Presenter.Model.Data.GetParameter(m_dwTj_Meas_Ber).GetValue();

            // When TimeUnit is 0, values are shown in UI. Otherwise they are divided by dBitRate
            // and shown in seconds.
            if (Presenter.Model.Data.GetParameter(ScopeParameterID.TimeUnit).GetValue() == 0)
            {
                m_sEyeOpening = m_JitterParamControl.MakeUnitsText(m_tBathtubData[nCurMeasEdgeType].dEyeOpen[dwTj_Meas_Ber + 1]) + "UI";
                m_sJ2 = m_JitterParamControl.MakeUnitsText(m_tBathtubData[nCurMeasEdgeType].dJ2) + "UI";
                m_sJ4 = m_JitterParamControl.MakeUnitsText(m_tBathtubData[nCurMeasEdgeType].dJ4) + "UI";
                m_sJ9 = m_JitterParamControl.MakeUnitsText(m_tBathtubData[nCurMeasEdgeType].dJ9) + "UI";
            }
            else
            {
                // Reduces to ClockFrequency * ClockFrequencyMultiplier * 10. For example, 100 and
                // 2 give 100 / 1000 / 100 * 2 * 1000000 = 2000.
                double dBitRate = ((double)Presenter.Model.Data.Firmware.ClockFrequency) / 1000.0 /
                    100.0 * ((double)Presenter.Model.Data.Firmware.ClockFrequencyMultiplier) *
                    1000.0 * 1000.0;

                m_sEyeOpening = m_JitterParamControl.MakeUnitsText(m_tBathtubData[nCurMeasEdgeType].dEyeOpen[dwTj_Meas_Ber + 1] / dBitRate) + "s";
                m_sJ2 = m_JitterParamControl.MakeUnitsText(m_tBathtubData[nCurMeasEdgeType].dJ2 / dBitRate) + "s";
                m_sJ4  = m_JitterParamControl.MakeUnitsText(m_tBathtubData[nCurMeasEdgeType].dJ4 / dBitRate) + "s";
                m_sJ9 = m_JitterParamControl.MakeUnitsText(m_tBathtubData[nCurMeasEdgeType].dJ9 / dBitRate) + "s";
            }

            m_JitterParamControl.MakeLabelsUiTime(m_sLabels, 0, 1);

            // All four lines start at (0, 1) and end at (lPhaseLength, 1E-18). Their Y values are
            // then replaced by a single level each, making every line horizontal.
            m_pointTjMeasBerStart.X = 0;
            m_pointTjMeasBerStart.Y = 1;
            m_pointTjJ2BerStart = m_pointTjMeasBerStart;
            m_pointTjJ4BerStart = m_pointTjMeasBerStart;
            m_pointTjJ9BerStart = m_pointTjMeasBerStart;

            m_pointTjMeasBerEnd.X = m_tBathtubData[nCurMeasEdgeType].lPhaseLength;
            m_pointTjMeasBerEnd.Y = 1.0E-18;
            m_pointTjJ2BerEnd = m_pointTjMeasBerEnd;
            m_pointTjJ4BerEnd = m_pointTjMeasBerEnd;
            m_pointTjJ9BerEnd = m_pointTjMeasBerEnd;

            // Log interpolation between 1 and 1E-18 gives 1E-18 * 10^(18 * (17 - d) / 18) = 10^-(d
            // + 1). For d = 11 the level is 1E-12, the same height as the mark created in
            // OnCreateWorkerControl.
            double num6 = m_pointTjMeasBerEnd.Y * Math.Pow(10.0, Math.Log10(m_pointTjMeasBerStart.Y / m_pointTjMeasBerEnd.Y) * (17 - dwTj_Meas_Ber) / 18);
            m_pointTjMeasBerStart.Y = num6;
            m_pointTjMeasBerEnd.Y = num6;

            // Fixed BER levels for J2, J4 and J9, matching their initial axis marks.
            double dw = .0025;
            m_pointTjJ2BerStart.Y = dw;
            m_pointTjJ2BerEnd.Y = dw;

            double IT_J4 = .000025;
            m_pointTjJ4BerStart.Y = IT_J4;
            m_pointTjJ4BerEnd.Y = IT_J4;

            double IT_J9 = .00000000025;
            m_pointTjJ9BerStart.Y = IT_J9;
            m_pointTjJ9BerEnd.Y = IT_J9;
            
            // Eye-opening X is the fraction at the measurement BER index scaled by the phase
            // length. For example, 0.3 with 100 points gives X = 30.
            m_pointEyeOpeningLeft.X = (((double)m_tBathtubData[nCurMeasEdgeType].lPhaseLength) * m_tBathtubData[nCurMeasEdgeType].dEyeOpenLeft[dwTj_Meas_Ber + 1]);
            m_pointEyeOpeningLeft.Y = m_pointTjMeasBerStart.Y;
            m_pointEyeOpeningRight.X = (((double)m_tBathtubData[nCurMeasEdgeType].lPhaseLength) * m_tBathtubData[nCurMeasEdgeType].dEyeOpenRight[dwTj_Meas_Ber + 1]);
            m_pointEyeOpeningRight.Y = m_pointTjMeasBerStart.Y;

            // The J2, J4 and J9 left arrows take X from the Right field and the right arrows from
            // the Left field. Both are scaled by the phase length in the same way.
            m_pointJ2Left.X = (((double)m_tBathtubData[nCurMeasEdgeType].lPhaseLength) * m_tBathtubData[nCurMeasEdgeType].dJ2Right);
            m_pointJ2Left.Y = m_pointTjJ2BerStart.Y;
            m_pointJ2Right.X = (((double)m_tBathtubData[nCurMeasEdgeType].lPhaseLength) * m_tBathtubData[nCurMeasEdgeType].dJ2Left);
            m_pointJ2Right.Y = m_pointTjJ2BerStart.Y;

            m_pointJ4Left.X = (((double)m_tBathtubData[nCurMeasEdgeType].lPhaseLength) * m_tBathtubData[nCurMeasEdgeType].dJ4Right);
            m_pointJ4Left.Y = m_pointTjJ4BerStart.Y;
            m_pointJ4Right.X = (((double)m_tBathtubData[nCurMeasEdgeType].lPhaseLength) * m_tBathtubData[nCurMeasEdgeType].dJ4Left);
            m_pointJ4Right.Y = m_pointTjJ4BerStart.Y;

            m_pointJ9Left.X = (((double)m_tBathtubData[nCurMeasEdgeType].lPhaseLength) * m_tBathtubData[nCurMeasEdgeType].dJ9Right);
            m_pointJ9Left.Y = m_pointTjJ9BerStart.Y;
            m_pointJ9Right.X = (((double)m_tBathtubData[nCurMeasEdgeType].lPhaseLength) * m_tBathtubData[nCurMeasEdgeType].dJ9Left);
            m_pointJ9Right.Y = m_pointTjJ9BerStart.Y;
        }

        /// <summary>
        /// Kind 0 sends a blank three-entry set through MakeGraphData, each entry with zeroed
        /// 100-point arrays and default bounds. Any other kind returns false.
        /// </summary>
        protected override Boolean OnProcControl(int nKind)
        {

            if (nKind == 0)
            {
                BathtubData[] tempBathtubData = new BathtubData[3];

                for (int i = 0; i < 3; i++)
                {
                    tempBathtubData[i] = new BathtubData();

                    tempBathtubData[i].dBerBathtub = new double[100];
                    tempBathtubData[i].dTjData = new double[100];
                    tempBathtubData[i].dEyeOpen = new double[100];
                    tempBathtubData[i].dEyeOpenLeft = new double[100];
                    tempBathtubData[i].dEyeOpenRight = new double[100];
                    tempBathtubData[i].dTjpp = new double[100];

                    tempBathtubData[i].lPhaseLength = 100;
                    tempBathtubData[i].dBerMax = 1;
                    tempBathtubData[i].dBerMin = 1E-20;
                }
                this.MakeGraphData(tempBathtubData);
            }
            else
            {
                return false;
            }

            return true;
        }

        protected override bool OnShowWindow(int size, int show)
        {
            // When show is 1 and a main view exists, asks it to refresh the jitter views.
            if (show == 1 && Presenter.ScopeMainView != null) Presenter.ScopeMainView.JitterUpdateView();
            return true;
        }

        /// <summary>
        /// Draws three lines between stored start and end points, for J2, J9 and the measurement
        /// BER level in that order. The pens and brushes are disposed when the using block ends.
        /// </summary>
        public void OnAdditionalPaint(PaintEventArgs pDC)
        {
            using (Pen penLeft = new Pen(Color.FromArgb(255, 0, 0), 1f))
            using (Pen penRight = new Pen(Color.FromArgb(51, 102, 255), 1f))
            using (Pen penCenter = new Pen(Color.FromArgb(255, 0, 255), 1f))
            using (Brush brushLeft = new SolidBrush(Color.FromArgb(255, 0, 0)))
            using (Brush brushRight = new SolidBrush(Color.FromArgb(51, 102, 255)))
            using (Brush brushCenter = new SolidBrush(Color.FromArgb(255, 0, 255)))
            {
            penLeft.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            penRight.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            penCenter.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

            // Pen order pairs with the point arrays: index 0 is J2, 1 is J9, and 2 is the
            // measurement BER line.
            Pen[] pen = new Pen[]{ penRight, penCenter, penLeft }; 
            
            PointF[] buttomLeft = new PointF[] {
                new PointF((float)m_pointTjJ2BerStart.X, (float)m_pointTjJ2BerStart.Y),
                    new PointF((float)m_pointTjJ9BerStart.X, (float)m_pointTjJ9BerStart.Y),
                    new PointF((float)m_pointTjMeasBerStart.X, (float)m_pointTjMeasBerStart.Y)};

            PointF[] buttomRight = new PointF[] {
                new PointF((float)m_pointTjJ2BerEnd.X, (float)m_pointTjJ2BerEnd.Y),
                    new PointF((float)m_pointTjJ9BerEnd.X, (float)m_pointTjJ9BerEnd.Y),
                    new PointF((float)m_pointTjMeasBerEnd.X, (float)m_pointTjMeasBerEnd.Y)};

                for (int i = 0; i < buttomLeft.Length; ++i)
                {
                    pDC.Graphics.DrawLine(pen[i], buttomLeft[i], buttomRight[i]);
                }

            }
        }

        /// <summary>
        /// Writes the committed results for the current edge type into the model's result items for
        /// the channel, with the equalizer off. Advanced graphs use the advanced measure channel
        /// and the ps-prefixed item types.
        /// </summary>
        protected override void OnUpdateResult()
        {
            int nCurMeasEdgeType = m_JitterParamControl.GetCurrentMeasureEdgeType();
            int dwTj_Meas_Ber = Presenter.Model.Data.GetParameter(m_dwTj_Meas_Ber).GetValue();

            Scope.Channel channel = default(Scope.Channel);
            if (Parent.GraphKind == ScopeGraphControlKind.AdvancedBathtub) channel = Presenter.Model.Data.AdvancedJitterMeasureChannel;
            else channel = Channel.ToChannel();

            Scope.MeasurementItemType ddj, rj, tj, eyeWidth, startTj, stopTj, startEye, stopEye, startJ2, startJ4, startJ9;

            if (Parent.GraphKind == ScopeGraphControlKind.AdvancedBathtub)
            {
                ddj = Scope.MeasurementItemType.psDJdd;
                rj = Scope.MeasurementItemType.psRJdd;
                tj = Scope.MeasurementItemType.psTJ;
                eyeWidth = Scope.MeasurementItemType.psEyeOpening;
                startTj = Scope.MeasurementItemType.psTJ_01;
                stopTj = Scope.MeasurementItemType.psTJ_18;
                startEye = Scope.MeasurementItemType.psEyeOpening_01;
                stopEye = Scope.MeasurementItemType.psEyeOpening_18;
                startJ2 = Scope.MeasurementItemType.psJ2;
                startJ4 = Scope.MeasurementItemType.psJ4;
                startJ9 = Scope.MeasurementItemType.psJ9;
            }
            else
            {
                ddj = Scope.MeasurementItemType.DJ;
                rj = Scope.MeasurementItemType.RJ;
                tj = Scope.MeasurementItemType.TJ;
                eyeWidth = Scope.MeasurementItemType.EyeOpening;
                startTj = Scope.MeasurementItemType.TJ_01;
                stopTj = Scope.MeasurementItemType.TJ_18;
                startEye = Scope.MeasurementItemType.EyeOpening_01;
                stopEye = Scope.MeasurementItemType.EyeOpening_18;
                startJ2 = Scope.MeasurementItemType.J2;
                startJ4  = Scope.MeasurementItemType.J4;
                startJ9 = Scope.MeasurementItemType.J9;
            }

            // Every value passes through ConvertUiToParam before it is stored.
            var item = Presenter.Model.Result[channel][Scope.ReferenceEqualizer.Off].Items;

            //JT_DDJ/JT_RJ/JT_TJ
            item[ddj].Current = m_JitterParamControl.ConvertUiToParam(m_tBathtubData[nCurMeasEdgeType].dDjdd);
            item[rj].Current = m_JitterParamControl.ConvertUiToParam(m_tBathtubData[nCurMeasEdgeType].dRjdd);
            item[tj].Current = m_JitterParamControl.ConvertUiToParam(m_tBathtubData[nCurMeasEdgeType].dTjpp[dwTj_Meas_Ber + 1]);

            // Walks the enum values numerically from startTj through stopTj. Each value in that
            // range receives dTjpp[k + 1], with k counting from 0.
            Scope.MeasurementItemType i = startTj;
            int k = 0;
            for (; i <= stopTj; i++, k++)
            {
                item[i].Current = m_JitterParamControl.ConvertUiToParam(m_tBathtubData[nCurMeasEdgeType].dTjpp[k + 1]);
            }
            //Eye Opening
            item[eyeWidth].Current = m_JitterParamControl.ConvertUiToParam(m_tBathtubData[nCurMeasEdgeType].dEyeOpen[dwTj_Meas_Ber + 1]);
            // Same walk for the eye-opening items, reading dEyeOpen from index 1.
            i = startEye;
            k = 0;
            for (; i <= stopEye; i++, k++)
            {
                item[i].Current = m_JitterParamControl.ConvertUiToParam(m_tBathtubData[nCurMeasEdgeType].dEyeOpen[k + 1]);
            }
            //JT_J2_SP_EDGE_EW
            item[startJ2].Current = m_JitterParamControl.ConvertUiToParam(m_tBathtubData[nCurMeasEdgeType].dJ2);
            //JT_J4_SP_EDGE_EW
            item[startJ4].Current = m_JitterParamControl.ConvertUiToParam(m_tBathtubData[nCurMeasEdgeType].dJ4);
            //JT_J9_SP_EDGE_EW
            item[startJ9].Current = m_JitterParamControl.ConvertUiToParam(m_tBathtubData[nCurMeasEdgeType].dJ9);
            //JT_DDPWS 
            item[Scope.MeasurementItemType.psDDPWS].Current = m_JitterParamControl.ConvertUiToParam(m_tBathtubData[nCurMeasEdgeType].dDdpws);
        }

        /// <summary>
        /// Copies clones of the committed entries into the caller's array. That array must be a
        /// BathtubData array with at least three slots.
        /// </summary>
        protected override Boolean OnGetGraphData(object data)
        {
            BathtubData[] tempBathtubData = data as BathtubData[];

            for (int i = 0; i < m_tBathtubData.Length; i++) tempBathtubData[i] = (BathtubData)m_tBathtubData[i].Clone();
            return true;
        }

        /// <summary>
        /// Pairs the first pointCount values of each array into points. Both arrays must hold at
        /// least pointCount values; a count of 0 yields an empty array.
        /// </summary>
        public DoublePoint[] CreateDoublePointArray(double[] xValues, double[] yValues, int pointCount)
        {
            DoublePoint[] dataPoints = new DoublePoint[pointCount];
            for (int j = 0; j < pointCount; j++)
            {

                dataPoints[j].X = xValues[j];
                dataPoints[j].Y = yValues[j];
            }

            return dataPoints;
        }

        protected override long OnGetNumofSample()
        {
            // Returns the sample count of the committed entry for the current edge type.
            int nCurMeasEdgeType = m_JitterParamControl.GetCurrentMeasureEdgeType();
            return m_tBathtubData[nCurMeasEdgeType].llSamples;
        }
    }
}
