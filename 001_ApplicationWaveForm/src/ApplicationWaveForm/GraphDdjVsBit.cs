/*
 * Draws a chart of jitter per bit for three measurement edge types, with a pattern step trace and
 * markers for the latest and earliest edges, and keeps a movable window of bits to show.
 * OnCreateWorkerControl builds the chart once. OnProcMakeGraphData then copies incoming per-edge
 * data and finds extreme edge indices, and OnProcControl turns user events into a new requested
 * bit window through SelectCenterBit and MoveOffsetBit. OnProcMakeGraphImage reads the resample
 * window, label buffers and point buffers to set axes, series and markers, then exports a bitmap
 * to the parent's panel. Every three-element array is indexed by the edge type from
 * m_JitterParamControl. The image step fetches series, markers and figures by position, so it
 * depends on the creation order in OnCreateWorkerControl.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using GraphLib;
using GraphLib.Common;
using GraphLib.Axis;
using GraphLib.Series;
using GraphLib.Marker;
using GraphLib.Figure;

namespace ApplicationWaveForm
{
    public partial class GraphDdjVsBit : ScopeGraphControl
    {
        // プレゼンタ
        internal ScopePresenter Presenter;

        /// <summary>
        /// Supplies the current measurement edge type that indexes every three-slot array, and
        /// converts UI values to parameter values for the result list.
        /// </summary>
        internal JitterParamControl m_JitterParamControl;

        // ベース解析用
        private CDdjVsBitData[] m_DdjVsBitData;

        // ビットドメイン用
        private CDdjVsBitData[] m_tempDdjVsBitData;
        /// <summary>
        /// Read by OnProcMakeGraphImage for the Y range (dJitterMax, dJitterMin) and for the
        /// pattern check at the window's left edge, so it must be set before an image is made.
        /// </summary>
        private CDdjVsBitData m_ResampleDdjVsBitData;
        private CDdjVsBitData m_SymbolDdjVsBitData;
        /// <summary>
        /// Per edge type, the index of the bit with the largest valid jitter in the last data given
        /// to OnProcMakeGraphData, or -1 when that data had no valid jitter.
        /// </summary>
        private long[] m_nLatestEdgeIndex;
        /// <summary>
        /// Per edge type, the index of the smallest valid jitter, or -1 when there was none.
        /// </summary>
        private long[] m_nEarliestEdgeIndex;
        /// <summary>
        /// Marker positions in the drawn range; the constructor sets them to -1, which lies below a
        /// window starting at 0, so the markers start hidden.
        /// </summary>
        private long m_lResampleLatestEdgeIndex;
        private long m_lResampleEarliestEdgeIndex;

        // LastTime Setting
        private int m_SymbolCount;
        /// <summary>
        /// Number of points taken from the jitter X/Y buffers for series 1; m_SymbolCount does the
        /// same for series 0, and neither may exceed the 256-entry buffers.
        /// </summary>
        private int m_JitterCount;

        /// <summary>
        /// Requested bit window, both ends inclusive (the all-bits case uses lBitLength - 1 as the
        /// top). The clamping in SelectCenterBit and MoveOffsetBit keeps it inside 0..lBitLength-1
        /// of the current edge type's data.
        /// </summary>
        private long m_lSetMinBit;
        private long m_lSetMaxBit;
        /// <summary>
        /// Window that the user-event handlers start from; the constructor and the Scale case reset
        /// it to 0..0.
        /// </summary>
        private long m_lLogicMinBit;
        private long m_lLogicMaxBit;

        /// <summary>
        /// Bit range actually drawn: it sets the X limits, tick positions, pattern step start and
        /// marker visibility. A span over 256 hides series 0, and a span over 128 hides the pattern
        /// step.
        /// </summary>
        private long m_lResampleMinBit;
        private long m_lResampleMaxBit;

        // バッファ
        // 1ch 分の情報
        private double[] m_pdScatter;          // 散布図 X値
        private double[] m_PatternArray;       // データパターン
        private double[] m_JitterArray;        // ジッタ-変動  Y値
        private double[] m_jScatterArray;      // 散布図（ジッタ変動）  X値
        private double[] m_SymbolArray;        // ジッタ-変動  Y値
        private double[] m_ScatterArray;       // 散布図（ジッタ変動）  X値

        /// <summary>
        /// Y positions for the five custom ticks, paired by index with m_sUiTimeLabels.
        /// </summary>
        private double[] m_sUiTimeLabelsValues;
        /// <summary>
        /// Text written into the chart's first figure, the label created as "Pattern: 0 (0.00%)".
        /// </summary>
        private string m_sRate;
        private string[] m_aBitLabels;
        private string[] m_sUiTimeLabels;
        /// <summary>
        /// X-axis label for each bit offset from m_lResampleMinBit; a null entry gets no tick.
        /// </summary>
        private string[] m_ppaBitLabels;

        /// <summary>
        /// Sets defaults only; the chart itself is built later in OnCreateWorkerControl.
        /// </summary>
        internal GraphDdjVsBit(ScopePresenter presenter, JitterGraphList parent)
            : base(parent)
        {
            Presenter = presenter;
            m_JitterParamControl = new JitterParamControl(Presenter);

            m_lSetMinBit = 0;
            // The range 0..32767 is the widest window, matching the 32768-entry label and scatter
            // buffers.
            m_lSetMaxBit = 32767;
            m_lLogicMinBit = 0;
            // A zero-width logic window means the first Add or Subtract step moves by one bit,
            // since Max(0 / 10, 1) = 1.
            m_lLogicMaxBit = 0;

            m_lResampleMinBit = 0;
            m_lResampleMaxBit = 0;

            m_lResampleLatestEdgeIndex = -1;
            m_lResampleEarliestEdgeIndex = -1;

            // Start at one point so the series created in OnCreateWorkerControl each take one
            // entry from their buffers.
            m_SymbolCount = 1;
            m_JitterCount = 1;

            m_aBitLabels = new string[5];
            m_sUiTimeLabels = new string[5];
            m_sUiTimeLabelsValues = new double[5];
            m_ppaBitLabels = new string[32768];

            m_DdjVsBitData = new CDdjVsBitData[3];
            m_tempDdjVsBitData = new CDdjVsBitData[3];
            
            m_nLatestEdgeIndex = new long[3];
            m_nEarliestEdgeIndex = new long[3];
            
            // Every slot is filled at once, so indexing by edge type never meets a null entry
            // before real data arrives.
            for (int i = 0; i < 3; i++)
            {
                m_DdjVsBitData[i] = new CDdjVsBitData(1);
                m_tempDdjVsBitData[i] = new CDdjVsBitData(1);
            }

            m_pdScatter = new double[32768];        // CDDJ:Max32766bit+1bit
            m_PatternArray = new double[128];       // 128bit
            m_JitterArray = new double[256];        // 256bit
            m_jScatterArray = new double[256];         // 散布図  256bit
            m_SymbolArray = new double[256];       // CDDJ 256symbol
            m_ScatterArray = new double[256];         //散布図  256symbol
        }

        // コントロールの作成を行う
        protected override void OnCreateWorkerControl()
        {
            // チャート作成
            Worker = ChartMethod.CreateChart(125,0,40,35);
            ChartMethod.CreateChartTitle(Worker.ChartControl, "DDJ vs Bit ");

            // The X axis first spans 128 bits from m_lResampleMinBit; OnProcMakeGraphImage later
            // replaces the limits and ticks.
            ChartMethod.CreateChartXAxis(Worker.ChartControl, ScaleType.Linear,
                0, m_lResampleMinBit, m_lResampleMinBit + 128,6.4, 6.4, 4, 0,
                "", "", "", "");
            Worker.ChartControl.XAxes[0].CustomTicksEnabled = true;

            ChartMethod.CreateChartYAxis(Worker.ChartControl, ScaleType.Linear,0,
                -4.7, 4.7, 0, 141.0/100, 5, 1,
                "", "", "", "");
            Worker.ChartControl.YAxes[0].CustomTicksEnabled = true;

            // Places the label at 85% of the X range and 5% of the Y range from their minimums.
            // For an X range of 0..128 and a Y range of -4.7..4.7, this gives 108.8 and -4.23.
            double xV = 0.85 * (Worker.ChartControl.XAxes[0].Maximum - Worker.ChartControl.XAxes[0].Minimum)
                + Worker.ChartControl.XAxes[0].Minimum;
            double yV = 0.05 * (Worker.ChartControl.YAxes[0].Maximum - Worker.ChartControl.YAxes[0].Minimum)
                + Worker.ChartControl.YAxes[0].Minimum;
            ChartMethod.CreateLabelText(Worker.ChartControl, 
                "Pattern: " + 0 + " (" + "0.00" +"%)", xV, yV, Color.FromArgb(-1), false, false);
            
            //Jitter用
            ChartMethod.CreateLineSeries(Worker.ChartControl, ChartMethod.CreateDoublePointArray(this.m_ScatterArray, m_SymbolArray, m_SymbolCount),
                       false, 2, Color.FromArgb(-256), true, 5, 5, Shape.Rectangle, Color.FromArgb(-256), Color.FromArgb(-256));
            
            // Series order matters: the image step reads Series[0] as the symbol scatter,
            // Series[1] as this jitter line and Series[2] as the pattern step.
            ChartMethod.CreateLineSeries(Worker.ChartControl, ChartMethod.CreateDoublePointArray(this.m_jScatterArray, m_JitterArray, m_JitterCount),
                       true, 2, Color.FromArgb(-256), false, 5, 5, Shape.Rectangle, Color.FromArgb(-256), Color.FromArgb(-256));
            
            ChartMethod.CreateStepSeries(Worker.ChartControl, this.m_PatternArray, (double)m_lResampleMinBit,
                       1, Color.FromArgb(-1), 1, true, false);

            // Both fixed markers attach to series 0. The image step reads Markers[0] as the latest
            // edge and Markers[1] as the earliest, so this creation order must stay.
            LineSeries lineseriesLatest = Worker.ChartControl.Series[0] as LineSeries;
            ChartMethod.CreateFixedMarker(lineseriesLatest, m_lResampleLatestEdgeIndex, 0, 0, Shape.Rectangle,
             Color.FromArgb(-65536), 12, 12, 0, 
             Color.FromArgb(-65536), true);

            LineSeries lineseriesEarliest = Worker.ChartControl.Series[0] as LineSeries;
            ChartMethod.CreateFixedMarker(lineseriesEarliest, m_lResampleEarliestEdgeIndex, 0, 0, Shape.Rectangle,
             Color.FromArgb(-16776961), 12, 12, 0, 
             Color.FromArgb(-16776961), true);
        }

        /// <summary>
        /// Shifts the logic window by lBit into the set window, keeping its width and sliding it
        /// back inside the data when an end falls off. Example: lBitLength 100, logic window 80..95
        /// and lBit 10 give 90..105, so max becomes 99 and min becomes 99 - 15 = 84.
        /// </summary>
        public void MoveOffsetBit(long lBit)
        {
            int nEdgetype = m_JitterParamControl.GetCurrentMeasureEdgeType();
            long lRange = m_lLogicMaxBit - m_lLogicMinBit;
            // Width is forced to at most lBitLength - 1, so moving back from the top end cannot
            // push min below zero.
            lRange = Math.Min(Math.Max(lRange, 1), m_DdjVsBitData[nEdgetype].lBitLength - 1);

            m_lSetMinBit = m_lLogicMinBit + lBit;
            m_lSetMaxBit = m_lLogicMaxBit + lBit;

            if (m_lSetMaxBit >= m_DdjVsBitData[nEdgetype].lBitLength)
            {
                m_lSetMaxBit = m_DdjVsBitData[nEdgetype].lBitLength - 1;
                m_lSetMinBit = m_lSetMaxBit - lRange;
            }

            // Pins the window to 0..lRange when the shift lands below zero.
            if (m_lSetMinBit < 0)
            {
                m_lSetMaxBit = lRange;
                m_lSetMinBit = 0;
            }
        }

        /// <summary>
        /// Centres a window of lWidth bits on lBit using integer halving. lBit 50 and lWidth 12
        /// give 44..56, thirteen inclusive bits, and the ends are clamped the same way as in
        /// MoveOffsetBit.
        /// </summary>
        public void SelectCenterBit(long lBit, long lWidth)
        {
            int nEdgetype = m_JitterParamControl.GetCurrentMeasureEdgeType();
            // Limits the width to 1..lBitLength-1, so a window of all bits cannot exceed the data.
            lWidth = Math.Min(Math.Max(lWidth, 1), m_DdjVsBitData[nEdgetype].lBitLength - 1);
            m_lSetMinBit = lBit - lWidth / 2L;
            m_lSetMaxBit = m_lSetMinBit + lWidth;
            
            if (m_lSetMaxBit >= m_DdjVsBitData[nEdgetype].lBitLength)
            {
                m_lSetMaxBit = m_DdjVsBitData[nEdgetype].lBitLength - 1;
                m_lSetMinBit = m_lSetMaxBit - lWidth;
            }
            if (m_lSetMinBit < 0)
            {
                m_lSetMaxBit = lWidth;
                m_lSetMinBit = 0;
            }
        }

        /// <summary>
        /// Fills bit lBit by linear interpolation between the nearest valid jitter values before
        /// and after it, writing into and returning the same object. If either side has no valid
        /// neighbour, the bit gets the invalid marker instead. Example: pdJitter[3] = 0.2, [4] and
        /// [5] invalid, [6] = 0.5; for lBit 4 this gives 0.2 + 0.3 * (1/3) = 0.3.
        /// </summary>
        public CDdjVsBitData MakeJitterValue(CDdjVsBitData pDdjVsBitData, long lBit)
        {
            long dataindex;
            long head = -1;
            long foot;
            long wide;

            // Scans backward from lBit - 1 to 0 for the first value that is not the invalid
            // marker.
            for (dataindex = lBit - 1; dataindex >= 0; dataindex--)
            {
                if (pDdjVsBitData.pdJitter[dataindex] != 1.7e+308)
                {
                    head = dataindex;
                    break;
                }
            }

            if (head < 0)
            {
                pDdjVsBitData.pdJitter[lBit] = 1.7e+308;
                return pDdjVsBitData;
            }
            // A foot equal to lBitLength means no valid value was found after lBit.
            foot = pDdjVsBitData.lBitLength;
            for (dataindex = lBit + 1; dataindex < (long)pDdjVsBitData.lBitLength; dataindex++)
            {
                if (pDdjVsBitData.pdJitter[dataindex] != 1.7e+308)
                {
                    foot = dataindex;
                    break;
                }
            }

            if (foot >= pDdjVsBitData.lBitLength)
            {
                pDdjVsBitData.pdJitter[lBit] = 1.7e+308;
                return pDdjVsBitData;
            }

            // Here head < lBit < foot, so wide is at least 2.
            wide = foot - head;
            if (wide > 0)
            {
                double h = pDdjVsBitData.pdJitter[foot] - pDdjVsBitData.pdJitter[head];
                double r = (double)(lBit - head) / wide;
                pDdjVsBitData.pdJitter[lBit] = pDdjVsBitData.pdJitter[head] + h * r;
            }

            return pDdjVsBitData;
        }

        // ビットドメイン計算用
        public CDdjVsBitData CalcResampleDDJ(CDdjVsBitData pDDJDataIn, long lResampleLength)
        {
            CDdjVsBitData pDDJDataOut;
            long dataindex;
            long i;
            double resampleRatio = 0;
            double sampleStartIndex = 0.0;
            long resampleFlag = 0;

            // Starting extremes that the first valid value in each bucket replaces.
            double pdJitterMax = -9999;
            double pdJitterMin = 9999;

            pDDJDataOut = (CDdjVsBitData)pDDJDataIn.Clone();

            if (pDDJDataIn.lBitLength >= lResampleLength)
            {
                //配列サイズはResampleの大きさまでにして 
                //データは前後2ビット分を有効にするため2倍のサイズとする
                pDDJDataOut.Resize(lResampleLength);
                // Each of the lResampleLength / 2 buckets covers 2 * lBitLength / lResampleLength
                // input bits. Example: 1000 bits into 100 slots gives 50 max/min pairs over
                // buckets of 20 bits.
                resampleRatio = pDDJDataIn.lBitLength / (double)lResampleLength;
                resampleRatio *= 2;     //ここでも前後2bit分必要なので2倍する

                for (dataindex = 0; dataindex < (lResampleLength / 2); dataindex++)
                {
                    // MaxとMinを比較する為に初期化する
                    pdJitterMax = -9999;
                    pdJitterMin = 9999;

                    // Bucket edges are truncated per bucket while sampleStartIndex keeps the exact
                    // fractional sum, so uneven ratios do not accumulate drift.
                    for (i = (long)sampleStartIndex; i < (long)(sampleStartIndex + resampleRatio); i++)
                    {
                        if ((pDDJDataIn.pdJitter[i] != 1.7e+308))
                        {
                            resampleFlag = 1;
                            if (pDDJDataIn.pdJitter[i] > pdJitterMax)
                            {
                                pdJitterMax = pDDJDataIn.pdJitter[i];
                            }
                            if (pDDJDataIn.pdJitter[i] < pdJitterMin)
                            {
                                pdJitterMin = pDDJDataIn.pdJitter[i];
                            }
                        }
                    }

                    sampleStartIndex += resampleRatio;

                    if (resampleFlag == 1)
                    {
                        pDDJDataOut.pdJitter[dataindex * 2] = pdJitterMax;
                        pDDJDataOut.pdJitter[(dataindex * 2 + 1)] = pdJitterMin;
                    }
                    else
                    {
                        pDDJDataOut.pdJitter[dataindex * 2] = 1.7e+308;
                        pDDJDataOut.pdJitter[(dataindex * 2 + 1)] = 1.7e+308;
                    }
                    // Reset so that an empty next bucket is not taken as valid.
                    resampleFlag = 0;
                }
            }
            return pDDJDataOut;
        }

        // グラフデータバッファを作る
        protected override bool OnProcMakeGraphData(object data)
        {
            // Expects one record per edge type, at most three, to match the temp slots.
            CDdjVsBitData[] pddj = data as CDdjVsBitData[];
            
            for (int i = 0; i < pddj.Length; i++)
            {
                m_tempDdjVsBitData[i] = (CDdjVsBitData)(pddj[i].Clone());
            }
            
            // All three slots are scanned, so a slot not replaced above is reprocessed with its
            // earlier content.
            for (long i = 0; i < 3; i++)
            {
                m_nLatestEdgeIndex[i] = -1;
                m_nEarliestEdgeIndex[i] = -1;

                for (long dataindex = 0; dataindex < m_tempDdjVsBitData[i].lBitLength; dataindex++)
                {
                    // Pattern ( 0より大きければ4にする )
                    if (m_tempDdjVsBitData[i].pdPattern[dataindex] > 0)
                    {
                        m_tempDdjVsBitData[i].pdPattern[dataindex] = 4;
                    }

                    //リサンプリング後の  無効値判断　
                    if (m_tempDdjVsBitData[i].pdJitter[dataindex] > 9998)
                    {
                        m_tempDdjVsBitData[i].pdJitter[dataindex] = 1.7e+308;
                    }
                    else
                    {
                        // The first valid bit seeds both indices.
                        if ((m_nLatestEdgeIndex[i] < 0) || (m_nEarliestEdgeIndex[i] < 0))
                        {
                            m_nLatestEdgeIndex[i] = dataindex;
                            m_nEarliestEdgeIndex[i] = dataindex;
                        }
                        else if (m_tempDdjVsBitData[i].pdJitter[dataindex] > m_tempDdjVsBitData[i].pdJitter[m_nLatestEdgeIndex[i]])
                        {
                            // Comparisons are strict, so on a tie the first index found stays.
                            m_nLatestEdgeIndex[i] = dataindex;
                        }
                        else if (m_tempDdjVsBitData[i].pdJitter[dataindex] < m_tempDdjVsBitData[i].pdJitter[m_nEarliestEdgeIndex[i]])
                        {
                            m_nEarliestEdgeIndex[i] = dataindex;
                        }
                    }
                }
            }
            
            return true;
        }

        // グラフイメージを作成する
        protected override bool OnProcMakeGraphImage()
        {
            // Batches the chart changes below until EndBigUpdate.
            Worker.ChartControl.BeginBigUpdate();

            //Pdd単位取得
            int nEdgetype = m_JitterParamControl.GetCurrentMeasureEdgeType();
            string str;
            // The title is PDJ or DDJ depending on the advanced PDJ measurement parameter,
            // followed by the current edge type's name.
            if (Presenter.Model.Data.GetParameter(ScopeParameterID.AdvancedPDJMeasurement).GetValue() == 1)
            {
                str = "PDJ vs Bit " + Scope.aCmbMeasEdgeType[nEdgetype];
            }
            else
            {
                str = "DDJ vs Bit " + Scope.aCmbMeasEdgeType[nEdgetype];
            }

            Worker.ChartControl.Title.Text =  str;

            //bit単位でのX軸の目盛り固定化      
            int length = (int)(m_lResampleMaxBit - m_lResampleMinBit) + 1;   //副画面の横軸のBit数          
            // Pads each X end by 3% of the bit count, capped at one bit. A window of 0..99 (length
            // 100) would get 3 bits, capped to 1, giving -1..100; a window of 0..9 gets 0.3,
            // giving -0.3..9.3.
            double max = Math.Min(m_lResampleMaxBit + 0.03 * length, (m_lResampleMaxBit + 1));
            double min = Math.Max(m_lResampleMinBit - 0.03 * length, (m_lResampleMinBit - 1));
            AxisX xaxis = Worker.ChartControl.XAxes[0];

            //Xの横軸Bit数が前回と違った場合のみ更新
            if ((xaxis.Maximum != max) || (xaxis.Minimum != min))
            {
                xaxis.CustomTicks.Clear();
                xaxis.Minimum = 0;
                xaxis.Maximum = max;
                xaxis.Minimum = min;

                // Walks label slots 0 through 256 inclusive and adds a tick at m_lResampleMinBit +
                // i for each non-null label.
                for (int i = 0; i <= m_JitterArray.Length; i++)
                {
                    if (m_ppaBitLabels[i] != null)
                    {
                        xaxis.CustomTicks.Add(new CustomAxisTick() { AxisValue = (m_lResampleMinBit + i), LabelText = m_ppaBitLabels[i] });
                        // Each real tick is followed by a dummy entry that is removed at once, so
                        // the net change is one tick.
                        xaxis.CustomTicks.Add(new CustomAxisTick() { AxisValue = 0, LabelText = "dummy" });
                        xaxis.CustomTicks.RemoveAt(xaxis.CustomTicks.Count - 1);
                    }
                }
            }

            //UI単位でのY軸の目盛り固定化           
            AxisY yaxis = Worker.ChartControl.YAxes[0];

            // Pads the jitter range by half of a quarter of its span on each side: max 2 and min
            // -2 give a quarter of 1, so the axis runs -2.5..2.5.
            double bottom = (m_ResampleDdjVsBitData.dJitterMax - m_ResampleDdjVsBitData.dJitterMin) / 4;
            double top = m_ResampleDdjVsBitData.dJitterMax + 0.5 * bottom;
            min = m_ResampleDdjVsBitData.dJitterMin - 0.5 * bottom;

            // Rebuilds the Y ticks when none exist, or when there are at most five and the first
            // or fifth label text differs from m_sUiTimeLabels. With more than five ticks there is
            // no rebuild.
            if ((yaxis.CustomTicks.Count == 0) || (yaxis.CustomTicks.Count <= 5
                && (string.Compare(yaxis.CustomTicks[0].LabelText, m_sUiTimeLabels[0]) != 0 || string.Compare(yaxis.CustomTicks[4].LabelText, m_sUiTimeLabels[4]) != 0)))
            {
                yaxis.CustomTicks.Clear();

                yaxis.Minimum = m_ResampleDdjVsBitData.dJitterMin;
                yaxis.Maximum = top;
                yaxis.Minimum = min;

                for (int i = 0; i < 5; i++)
                {
                    yaxis.CustomTicks.Add(new CustomAxisTick() { AxisValue = m_sUiTimeLabelsValues[i], LabelText = m_sUiTimeLabels[i] });
                    yaxis.CustomTicks.Add(new CustomAxisTick() { AxisValue = 0, LabelText = "dummy" });
                    yaxis.CustomTicks.RemoveAt(yaxis.CustomTicks.Count - 1);
                }
            }

            LineSeries line0 = Worker.ChartControl.Series[0] as LineSeries;
            LineSeries line1 = Worker.ChartControl.Series[1] as LineSeries;
            StepSeries line2 = Worker.ChartControl.Series[2] as StepSeries;

            // Marker order from OnCreateWorkerControl: index 0 is the latest edge and index 1 the
            // earliest.
            FixedMarker markerLatest = line0.Markers[0] as FixedMarker;
            FixedMarker markerEarliest = line0.Markers[1] as FixedMarker;

            if (line0 != null)
            {
                line0.Points = CreateDoublePointArray(m_ScatterArray, m_SymbolArray, m_SymbolCount);
            }

            // The symbol scatter is hidden when the drawn span exceeds 256 bits, the size of its
            // buffers.
            line0.Visible = !((m_lResampleMaxBit - m_lResampleMinBit) > 256);

            if (line1 != null)
            {
                line1.Points = CreateDoublePointArray(m_jScatterArray, m_JitterArray, m_JitterCount);
            }

            if (line2 != null)
            {
                line2.Values = m_PatternArray;
                // When the bit just before the window has a different pattern level, the step
                // starts one bit earlier so that the level change into the first bit is included.
                if (m_lResampleMinBit > 0 && (m_ResampleDdjVsBitData.pdPattern[m_lResampleMinBit - 1] != m_ResampleDdjVsBitData.pdPattern[m_lResampleMinBit]))
                {

                    line2.Xstart = m_lResampleMinBit-1;
                }
                else
                {
                    line2.Xstart = (double)m_lResampleMinBit;
                }
            }
            
            // The pattern step is hidden beyond 128 bits, matching the 128-entry pattern buffer.
            line2.Visible = !((m_lResampleMaxBit - m_lResampleMinBit) > 128);

            // Figures[0] is the label created in OnCreateWorkerControl.
            FigText fig = Worker.ChartControl.Figures[0] as FigText;
            if (fig != null)
            {
                fig.Text.Text = m_sRate;
            }

            // FixedMarker[0]はLatest Edge
            if ((m_lResampleLatestEdgeIndex >= m_lResampleMinBit) && (m_lResampleLatestEdgeIndex <= m_lResampleMaxBit)
                && markerLatest != null)
            {
                markerLatest.Visible = true;
                markerLatest.XValue = m_lResampleLatestEdgeIndex;
            }
            else
            {
                // A marker whose index lies outside the inclusive drawn range is parked at X 0 and
                // hidden.
                markerLatest.XValue = 0;
                markerLatest.Visible = false;
            }

            // FixedMarker[1]はEarliest Edge
            if ((m_lResampleEarliestEdgeIndex >= m_lResampleMinBit) && (m_lResampleEarliestEdgeIndex <= m_lResampleMaxBit)
                && markerEarliest  != null)
            {
                markerEarliest.Visible = true;
                markerEarliest.XValue = m_lResampleEarliestEdgeIndex;
            }
            else
            {
                markerEarliest.XValue = 0;
                markerEarliest.Visible = false;
            }

            Worker.ChartControl.EndBigUpdate();
            // Fixed at 0, so it selects the first normal-size rectangle.
            int i1 = 0;

            System.Drawing.Image imBmp;
            if (m_bFull)
            {
                // The export size depends on full mode, but the image is drawn into the full-size
                // rectangle below in either case.
                imBmp = Worker.TryChartExportToBmp(s_DrawRectLargeFull.Width, s_DrawRectLargeFull.Height);
            }
            else
            {
                imBmp = Worker.TryChartExportToBmp(s_DrawRectLargeNormal[i1].Width, s_DrawRectLargeNormal[i1].Height);
            }
            if (imBmp != null)
            {
                Rectangle dstrect = new System.Drawing.Rectangle(0, 0, s_DrawRectLargeFull.Width, s_DrawRectLargeFull.Height);
                DrawGraph(imBmp, dstrect);

                Control panel = Parent.GraphAreaView;
                if (panel != null)
                {
                    // The panel may belong to another thread, so BeginInvoke posts the assignment
                    // to its UI thread instead of touching it from this one.
                    if (panel.InvokeRequired)
                        panel.BeginInvoke((Action)(() => panel.BackgroundImage = imBmp));
                    else
                        panel.BackgroundImage = imBmp;
                }
            }

            return true;
        }
        

        // ユーザー操作を処理する
        protected override bool OnProcControl(int nkind)
        {
            // Maps a user event to a new set window; it returns false for event codes not listed
            // and true otherwise.
            int nEdgetype = m_JitterParamControl.GetCurrentMeasureEdgeType();
            switch ((EccursorCaptronEvents)nkind)
            {
                case EccursorCaptronEvents.EvcSheetSelect:
                    {
                        long lRange = m_lLogicMaxBit - m_lLogicMinBit;
                        // Halves the window around its centre. Example: a logic window of 0..100
                        // gives SelectCenterBit(50, 50), which is 25..75.
                        SelectCenterBit(m_lLogicMinBit + lRange / 2, lRange / 2);
                    }
                    break;

                case EccursorCaptronEvents.EvcSheetOneSelect:
                    {
                        long lRange = m_lLogicMaxBit - m_lLogicMinBit;
                        // Doubles the window around its centre: 0..100 becomes SelectCenterBit(50,
                        // 200), which is -50..150 before clamping.
                        SelectCenterBit(m_lLogicMinBit + lRange / 2, lRange * 2);
                    }
                    break;

                case EccursorCaptronEvents.EvcSheetSubtract:
                    // Steps by a tenth of the width, at least one bit, so a width of 100 moves 10
                    // bits.
                    MoveOffsetBit(-Math.Max((m_lLogicMaxBit - m_lLogicMinBit) / 10, 1L));
                    break;

                case EccursorCaptronEvents.EvcSheetAdd:
                    MoveOffsetBit(Math.Max((m_lLogicMaxBit - m_lLogicMinBit) / 10, 1L));
                    break;

                case EccursorCaptronEvents.EvcSheetAllBits:
                    {
                        m_lSetMinBit = 0L;
                        m_lSetMaxBit = (long)m_DdjVsBitData[nEdgetype].lBitLength - 1;
                    }
                    break;

                case EccursorCaptronEvents.EvcLevelLatest:
                    {
                        // Centres a 12-bit window on the latest edge. An index of -1 (no valid
                        // jitter) ends up at 0..12 through the low-end clamp when the data is long
                        // enough.
                        SelectCenterBit(m_nLatestEdgeIndex[nEdgetype], 12);
                    }
                    break;

                case EccursorCaptronEvents.EvcLevelEarliest:
                    {
                        SelectCenterBit(m_nEarliestEdgeIndex[nEdgetype], 12);
                    }
                    break;
                case 0: //Scaleボタン
                    // Passes three placeholder records to MakeGraphData, then resets both windows
                    // to the constructor defaults.
                    CDdjVsBitData[] tData = new CDdjVsBitData[3];
                    for (int loop = 0; loop < 3; loop++)
                    {
                        tData[loop] = new CDdjVsBitData(1);
                    }

                    // パラメータが変更されているので再計算させる
                    MakeGraphData(tData);

                    m_lSetMinBit = 0;
                    m_lSetMaxBit = 32767;
                    m_lLogicMinBit = 0;
                    m_lLogicMaxBit = 0;
                    break;

                default:
                    return false;
            }
            return true;
        }

        // パースした結果を表示する
        protected override void OnUpdateResult()
        {
            // Writes the current edge type's DDJ pp, ISI pp and DCD, converted by
            // ConvertUiToParam, into the reference-equalizer-off result list of the advanced
            // jitter channel. It reads m_DdjVsBitData, not the temp copies filled by
            // OnProcMakeGraphData.
            int nEdgetype = m_JitterParamControl.GetCurrentMeasureEdgeType();

            ScopeMeasurementResultItemList tr = Presenter.Model.Result[Presenter.Model.Data.AdvancedJitterMeasureChannel][Scope.ReferenceEqualizer.Off].Items;
            tr[Scope.MeasurementItemType.psDDJpp].Current = m_JitterParamControl.ConvertUiToParam(m_DdjVsBitData[nEdgetype].dDdjpp);
            tr[Scope.MeasurementItemType.psISIpp].Current = m_JitterParamControl.ConvertUiToParam(m_DdjVsBitData[nEdgetype].dIsipp);
            tr[Scope.MeasurementItemType.psDCD].Current   = m_JitterParamControl.ConvertUiToParam(m_DdjVsBitData[nEdgetype].dDcd);
        }

        // 現在のMakeGraphDataで作成出来る配列を返す
        protected override bool OnGetGraphData(object data)
        {
            // Fills three slots of the caller's array with clones of the base data, setting
            // positive pattern values to 1 rather than the 4 used for drawing.
            CDdjVsBitData[] tData = data as CDdjVsBitData[];
           
            for (long lChLoopCnt = 0; lChLoopCnt < 3; lChLoopCnt++)
            {
                tData[lChLoopCnt] = (CDdjVsBitData) m_DdjVsBitData[lChLoopCnt].Clone();
                
                // 0 と 1 だけに丸める
                for (long dataindex = 0; dataindex < tData[lChLoopCnt].lBitLength; dataindex++)
                {
                    if (tData[lChLoopCnt].pdPattern[dataindex] > 0)
                    {
                        tData[lChLoopCnt].pdPattern[dataindex] = 1;
                    }
                }
            }

            return true;
        }

        //引数double型（Xvalue,Yvalue以外にも拡張できるようにする）
        public DoublePoint[] CreateDoublePointArray(double[] xValues, double[] yValues, int pointCount)
        {
            // Pairs the first pointCount X and Y values, so both arrays need at least pointCount
            // entries.
            DoublePoint[] points = new DoublePoint[pointCount];
            for (int i = 0; i < pointCount; i++)
            {
                points[i].X = xValues[i];   //横軸
                points[i].Y = yValues[i];   //縦軸
            }
            return points;
        }

        protected override long OnGetNumofSample()
        {
            // Reports lPatternNum of the current edge type's base data.
            int nEdgetype = m_JitterParamControl.GetCurrentMeasureEdgeType();

            return m_DdjVsBitData[nEdgetype].lPatternNum;
        }

        protected override bool OnShowWindow(int size, int show)
        {
            // Accepts every request without acting on size or show.
            return true;
        }
    }
}
