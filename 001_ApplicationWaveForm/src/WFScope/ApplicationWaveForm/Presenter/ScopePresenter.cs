/*
 * Writes the jitter analysis graphs as text sections to a StreamWriter. Each section is a
 * bracketed header, then parameter rows, then a data table. When Model.Data.PatternSearchEnable is
 * on, the TJ, RJ/PJ, DDJ, composite, DDJ/PDJ vs bit, bathtub and PJ vs frequency tables are read
 * from fixed JitterGraphTbl entries, and one edge slot is picked by the measure edge type. When it
 * is off, only a TJ table and a bathtub table are written for each existing channel. Each table is
 * pulled by passing preallocated three-slot arrays to a graph control's GetGraphData and is then
 * written row by row through OutTextParameterList with the chosen fileType.
 * TotalSampleHistogramMatch turns fractional histogram weights into integer counts that sum to a
 * given total, using ArraySearch to skip bins it has already chosen.
 */
using System;
using System.Windows.Forms;
using static ApplicationWaveForm.Scope;
using System.Linq;

namespace ApplicationWaveForm
{
    partial class ScopePresenter 
    {
        /// <summary>
        /// Writes the sections in a fixed order: TJ histogram, RJ/PJ, DDJ (all, rise, fall),
        /// composite (TJ, RJ/PJ, DDJ), DDJ/PDJ vs bit, bathtub, then PJ vs frequency. Sections that
        /// do not apply to the current PatternSearchEnable state are skipped, so the file layout
        /// depends on that flag. fileType is passed unchanged to every OutTextParameterList call,
        /// and sw must be writable for the whole call.
        /// </summary>
        public void SaveJitterGraph(IntPtr hFile, ResultFileFormat fileType, System.IO.StreamWriter sw)
        {
            // name, data, hits, Hits and Jittervalue are scratch strings reused for every row;
            // each OutTextParameterList call consumes them before they are reassigned.
            string name, data;
            string hits = "";
            string Jittervalue = "";
            string Hits;
            long totalSample;
            // The measure target comes from the advanced setting when pattern search is on and
            // from the standard one otherwise. Only the per-channel branches consult it, through
            // ChannelChecktoPrmJitMeasTarget.
            PrmJitMeasTarget PrmJitMeasTarget;

            if (Model.Data.PatternSearchEnable)
                PrmJitMeasTarget = Model.Data.AdvancedJitterMeasureTarget;
            else
                PrmJitMeasTarget = Model.Data.PrmJitMeasTarget;
            // Divisor applied to raw deviations when the time unit is TimeUnit.Time. Example:
            // ClockFrequency 100000 and multiplier 2 give 100000 / 1000 / 100 * 2 * 1000 = 2000,
            // so a raw deviation of 500 is written as 0.25. The 1000.0 literal makes the first
            // division floating point.
            double unitHz = Model.Data.Firmware.ClockFrequency / 1000.0 / 100.0 * Model.Data.Firmware.ClockFrequencyMultiplier * 1000;
            TimeUnit timeUnit = Model.Data.TimeUnit;

            //jitterデータ保存
            JitterGraphData jitterGraphHist = new JitterGraphData();
            // Allocated later, just before the bathtub section, and shared by both of its
            // branches.
            BathtubData[] bathtubData;

            //TJヒストグラム
            if (Model.Data.PatternSearchEnable)
            {
                // GetGraphData fills all three slots; the slot read afterwards is chosen by the
                // measure edge type value, so that value has to be 0, 1 or 2.
                TjHistogramData[] TjHistgram = new TjHistogramData[3];
                for (int channel = 0; channel < TjHistgram.Length; channel++)
                    TjHistgram[channel] = new TjHistogramData();
                // Reads the fixed TjHistogramAll entry; the per-channel TJ entries are used only
                // when pattern search is off.
                this.Model.Data.JitterGraphTbl[(int)Jitter.TjHistogramAll].GraphControl.GetGraphData(TjHistgram);

                data = "";
                // An empty string goes to OutTextLine before each bracketed header, separating the
                // sections.
                OutTextLine(data, sw);
                data = "[TJ Histogram]";
                OutTextLine(data, sw);
                // ans indexes the edge slot of the array, and the same parameter's ToString
                // supplies the label written in the next row.
                int ans = Model.Data.GetParameter(ScopeParameterID.AdvancedJitterMeasureEdgeType).GetValue();
                name = "Measure Edge Type";
                data = Model.Data.GetParameter(ScopeParameterID.AdvancedJitterMeasureEdgeType).ToString();
                OutTextParameterList(fileType, name, data, sw);
                name = "Total Samples";
                // The total comes from the graph control, not from summing the hit array written
                // below.
                totalSample = this.Model.Data.JitterGraphTbl[(int)Jitter.TjHistogramAll].GraphControl.GetNumofSample();
                data = totalSample.ToString();
                OutTextParameterList(fileType, name, data, sw);
                // Header row of the two-column table that follows: bin position, then hit count.
                name = "Edge Deviation";
                data = "Number Hits";
                OutTextParameterList(fileType, name, data, sw);
                for (int i = 0; i < TjHistgram[ans].lSampleHit.Length; i++)
                {
                    // Bin position is the left edge of bin i across [dJitterMin, dJitterMax).
                    // Example: min -10, max 10 and 4 bins give -10, -5, 0, 5, so dJitterMax itself
                    // is never written. An empty lSampleHit writes no rows.
                    double hist = (TjHistgram[ans].dJitterMax - TjHistgram[ans].dJitterMin) / (TjHistgram[ans].lSampleHit.Length) * i + TjHistgram[ans].dJitterMin;

                    // Only the position is scaled by unitHz; hit counts are written as they are.
                    if (timeUnit == TimeUnit.Time)
                        hist = hist / unitHz;
                    // The "e" format writes six decimals in exponent form using the current
                    // culture, e.g. 2.5 becomes 2.500000e+000.
                    hits = hist.ToString("e");
                    Hits = (TjHistgram[ans].lSampleHit[i]).ToString();

                    OutTextParameterList(fileType, hits, Hits, sw);
                }
            }


            //TJEstimate
            if (!Model.Data.PatternSearchEnable)
            {
                // One array is reused for every channel; each GetGraphData call overwrites it
                // before that channel's rows are written, so rows never mix channels.
                TjEstimateHistogramData[] TjRjpjHistgram = new TjEstimateHistogramData[3];
                for (int channel = 0; channel < TjRjpjHistgram.Length; channel++)
                    TjRjpjHistgram[channel] = new TjEstimateHistogramData();

                // A section header is written for every existing channel, even one that is not a
                // measurement target; such a channel gets a single "Total Samples" row with "-".
                foreach (Channel ch in Scope.ChannelArray)
                {
                    if (this.Model.Data[ch].Exist)
                    {
                        data = "";
                        OutTextLine(data, sw);
                        data = "[TJ Histogram][CH" + ch + "]";
                        OutTextLine(data, sw);
                        if (ChannelChecktoPrmJitMeasTarget(PrmJitMeasTarget, ch))
                        {
                            // Maps the channel to its own JitterGraphTbl index for the TJ
                            // histogram.
                            int TjHistCh = ch.ToTjHistogramChannel();
                            this.Model.Data.JitterGraphTbl[TjHistCh].GraphControl.GetGraphData(TjRjpjHistgram);

                            name = "Total Samples";
                            totalSample = this.Model.Data.JitterGraphTbl[TjHistCh].GraphControl.GetNumofSample();
                            data = totalSample.ToString();
                            OutTextParameterList(fileType, name, data, sw);
                            name = "Edge Deviation";
                            data = "Number Hits";
                            OutTextParameterList(fileType, name, data, sw);
                            // Only the Edge.ALL slot is written here, whatever the measure edge
                            // type setting is.
                            for (int i = 0; i < TjRjpjHistgram[(int)Edge.ALL].lMeasureSampleHit.Length; i++)
                            {
                                double hist = (TjRjpjHistgram[(int)Edge.ALL].dJitterMax - TjRjpjHistgram[(int)Edge.ALL].dJitterMin) / (TjRjpjHistgram[(int)Edge.ALL].lMeasureSampleHit.Length) * i + TjRjpjHistgram[(int)Edge.ALL].dJitterMin;


                                if (timeUnit == TimeUnit.Time)
                                    hist = hist / unitHz;
                                hits = hist.ToString("e");
                                Hits = (TjRjpjHistgram[(int)Edge.ALL].lMeasureSampleHit[i]).ToString();

                                OutTextParameterList(fileType, hits, Hits, sw);
                            }
                        }
                        else
                        {
                            OutTextParameterList(fileType, "Total Samples", "-", sw);
                        }
                    }
                }
            }

            //RJPJ 
            if (Model.Data.PatternSearchEnable)
            {
                // Same layout as the TJ histogram section, but read from the RjPjHistogram entry
                // and its lSampleHit counts.
                RjpjHistogramData[] RjpjHist = new RjpjHistogramData[3];
                for (int channel = 0; channel < RjpjHist.Length; channel++)
                    RjpjHist[channel] = new RjpjHistogramData();
                this.Model.Data.JitterGraphTbl[(int)Jitter.RjPjHistogram].GraphControl.GetGraphData(RjpjHist);

                data = "";
                OutTextLine(data, sw);
                data = "[RJ/PJ Histogram]";
                OutTextLine(data, sw);
                int ans = Model.Data.GetParameter(ScopeParameterID.AdvancedJitterMeasureEdgeType).GetValue();
                name = "Measure Edge Type";
                data = Model.Data.GetParameter(ScopeParameterID.AdvancedJitterMeasureEdgeType).ToString();
                OutTextParameterList(fileType, name, data, sw);
                name = "Total Samples";
                totalSample = this.Model.Data.JitterGraphTbl[(int)Jitter.RjPjHistogram].GraphControl.GetNumofSample();
                data = totalSample.ToString();
                OutTextParameterList(fileType, name, data, sw);
                name = "Edge Deviation";
                data = "Number Hits";
                OutTextParameterList(fileType, name, data, sw);
                // The loop variable here steps over bins, not channels.
                for (int ch = 0; ch < RjpjHist[ans].lSampleHit.Length; ch++)
                {
                    double hist = (RjpjHist[ans].dJitterMax - RjpjHist[ans].dJitterMin) / (RjpjHist[ans].lSampleHit.Length) * ch + RjpjHist[ans].dJitterMin;

                    if (timeUnit == TimeUnit.Time)
                        hist = hist / unitHz;
                    hits = hist.ToString("e");
                    Hits = (RjpjHist[ans].lSampleHit[ch]).ToString();

                    OutTextParameterList(fileType, hits, Hits, sw);
                }
            }


            //DDJ
            if (Model.Data.PatternSearchEnable)
            {
                // DDJ writes three fixed blocks, ALL, RISE and FALL, in that order, instead of
                // following the measure edge type.
                DdjHistogramData[] DdjHist = new DdjHistogramData[3];
                for (int channel = 0; channel < DdjHist.Length; channel++)
                    DdjHist[channel] = new DdjHistogramData();
                this.Model.Data.JitterGraphTbl[(int)Jitter.DdjHistogram].GraphControl.GetGraphData(DdjHist);

                //ALL
                data = "";
                OutTextLine(data, sw);
                data = "[DDJ Histogram]";
                OutTextLine(data, sw);
                name = "Measure Edge Type";
                data = "ALL";
                OutTextParameterList(fileType, name, data, sw);
                name = "Total Samples";
                // The overload taking an edge index returns the sample total for that edge, so
                // each of the three blocks reports its own total.
                totalSample = this.Model.Data.JitterGraphTbl[(int)Jitter.DdjHistogram].GraphControl.GetNumofSample((int)Edge.ALL);
                data = totalSample.ToString();
                OutTextParameterList(fileType, name, data, sw);
                name = "Edge Deviation";
                data = "Number Hits";
                OutTextParameterList(fileType, name, data, sw);
                for (int i = 0; i < DdjHist[(int)Edge.ALL].lSampleHit.Length; i++)
                {
                    double hist = (DdjHist[(int)Edge.ALL].dJitterMax - DdjHist[(int)Edge.ALL].dJitterMin) / (DdjHist[(int)Edge.ALL].lSampleHit.Length) * i + DdjHist[(int)Edge.ALL].dJitterMin;

                    if (timeUnit == TimeUnit.Time)
                        hist = hist / unitHz;
                    hits = hist.ToString("e");
                    Hits = (DdjHist[(int)Edge.ALL].lSampleHit[i]).ToString();

                    OutTextParameterList(fileType, hits, Hits, sw);
                }

                //RISE
                data = "";
                OutTextLine(data, sw);
                data = "[DDJ Histogram]";
                OutTextLine(data, sw);
                name = "Measure Edge Type";
                data = "RISE";
                OutTextParameterList(fileType, name, data, sw);
                name = "Total Samples";
                totalSample = this.Model.Data.JitterGraphTbl[(int)Jitter.DdjHistogram].GraphControl.GetNumofSample((int)Edge.RISE);
                data = totalSample.ToString();
                OutTextParameterList(fileType, name, data, sw);
                name = "Edge Deviation";
                data = "Number Hits";
                OutTextParameterList(fileType, name, data, sw);
                for (int i = 0; i < DdjHist[(int)Edge.RISE].lSampleHit.Length; i++)
                {
                    double hist = (DdjHist[(int)Edge.RISE].dJitterMax - DdjHist[(int)Edge.RISE].dJitterMin) / (DdjHist[(int)Edge.RISE].lSampleHit.Length) * i + DdjHist[(int)Edge.RISE].dJitterMin;

                    if (timeUnit == TimeUnit.Time)
                        hist = hist / unitHz;
                    hits = hist.ToString("e");
                    Hits = (DdjHist[(int)Edge.RISE].lSampleHit[i]).ToString();

                    OutTextParameterList(fileType, hits, Hits, sw);
                }
                //FALL
                data = "";
                OutTextLine(data, sw);
                data = "[DDJ Histogram]";
                OutTextLine(data, sw);
                name = "Measure Edge Type";
                data = "FALL";
                OutTextParameterList(fileType, name, data, sw);
                name = "Total Samples";
                totalSample = this.Model.Data.JitterGraphTbl[(int)Jitter.DdjHistogram].GraphControl.GetNumofSample((int)Edge.FALL);
                data = totalSample.ToString();
                OutTextParameterList(fileType, name, data, sw);
                name = "Edge Deviation";
                data = "Number Hits";
                OutTextParameterList(fileType, name, data, sw);
                for (int i = 0; i < DdjHist[(int)Edge.FALL].lSampleHit.Length; i++)
                {
                    double hist = (DdjHist[(int)Edge.FALL].dJitterMax - DdjHist[(int)Edge.FALL].dJitterMin) / (DdjHist[(int)Edge.FALL].lSampleHit.Length) * i + DdjHist[(int)Edge.FALL].dJitterMin;

                    if (timeUnit == TimeUnit.Time)
                        hist = hist / unitHz;
                    hits = hist.ToString("e");
                    Hits = (DdjHist[(int)Edge.FALL].lSampleHit[i]).ToString();

                    OutTextParameterList(fileType, hits, Hits, sw);
                }
            }

            //Composite Histgram
            if (Model.Data.PatternSearchEnable)
            {
                // One GetGraphData call fills all three composite hit arrays. Each block below
                // reads a different array from the same edge slot but takes its bin positions from
                // the shared dJitterMin and dJitterMax.
                CompositeHistogramData[] CompositeHist = new CompositeHistogramData[3];
                for (int channel = 0; channel < CompositeHist.Length; channel++)
                    CompositeHist[channel] = new CompositeHistogramData();
                this.Model.Data.JitterGraphTbl[(int)Jitter.CompositeHistogram].GraphControl.GetGraphData(CompositeHist);

                //Composite Histgram (TJ)
                data = "";
                OutTextLine(data, sw);
                data = "[Composite Histogram (TJ)]";
                OutTextLine(data, sw);
                int ans = Model.Data.GetParameter(ScopeParameterID.AdvancedJitterMeasureEdgeType).GetValue();
                name = "Measure Edge Type";
                data = Model.Data.GetParameter(ScopeParameterID.AdvancedJitterMeasureEdgeType).ToString();
                OutTextParameterList(fileType, name, data, sw);
                name = "Total Samples";
                // The CompositeHistogramCtl value selects which of the three composite totals is
                // returned: TJ here, then RJPJ and DDJ in the following blocks.
                totalSample = this.Model.Data.JitterGraphTbl[(int)Jitter.CompositeHistogram].GraphControl.GetNumofSample((int)CompositeHistogramCtl.TJ);
                data = totalSample.ToString();
                OutTextParameterList(fileType, name, data, sw);
                name = "Edge Deviation";
                data = "Number Hits";
                OutTextParameterList(fileType, name, data, sw);
                for (int i = 0; i < CompositeHist[ans].lTjSampleHit.Length; i++)
                {
                    double hist = (CompositeHist[ans].dJitterMax - CompositeHist[ans].dJitterMin) / (CompositeHist[ans].lTjSampleHit.Length) * i + CompositeHist[ans].dJitterMin;

                    if ( timeUnit == TimeUnit.Time)
                        hist = hist / unitHz;
                    hits = hist.ToString("e");
                    Hits = (CompositeHist[ans].lTjSampleHit[i]).ToString();

                    OutTextParameterList(fileType, hits, Hits, sw);
                }

                //Composite Histgram (RJ/PJ)
                data = "";
                OutTextLine(data, sw);
                data = "[Composite Histogram (RJ/PJ)]";
                OutTextLine(data, sw);
                ans = Model.Data.GetParameter(ScopeParameterID.AdvancedJitterMeasureEdgeType).GetValue();
                name = "Measure Edge Type";
                data = Model.Data.GetParameter(ScopeParameterID.AdvancedJitterMeasureEdgeType).ToString();
                OutTextParameterList(fileType, name, data, sw);
                name = "Total Samples";
                totalSample = this.Model.Data.JitterGraphTbl[(int)Jitter.CompositeHistogram].GraphControl.GetNumofSample((int)CompositeHistogramCtl.RJPJ);
                data = totalSample.ToString();
                OutTextParameterList(fileType, name, data, sw);
                name = "Edge Deviation";
                data = "Number Hits";
                OutTextParameterList(fileType, name, data, sw);
                for (int i = 0; i < CompositeHist[ans].lRjpjSampleHit.Length; i++)
                {
                    double hist = (CompositeHist[ans].dJitterMax - CompositeHist[ans].dJitterMin) / (CompositeHist[ans].lRjpjSampleHit.Length) * i + CompositeHist[ans].dJitterMin;

                    if ( timeUnit == TimeUnit.Time)
                        hist = hist / unitHz;
                    hits = hist.ToString("e");
                    Hits = (CompositeHist[ans].lRjpjSampleHit[i]).ToString();

                    OutTextParameterList(fileType, hits, Hits, sw);
                }

                //Composite Histgram (DDJ)
                data = "";
                OutTextLine(data, sw);
                data = "[Composite Histogram (DDJ)]";
                OutTextLine(data, sw);
                ans = Model.Data.GetParameter(ScopeParameterID.AdvancedJitterMeasureEdgeType).GetValue();
                name = "Measure Edge Type";
                data = Model.Data.GetParameter(ScopeParameterID.AdvancedJitterMeasureEdgeType).ToString();
                OutTextParameterList(fileType, name, data, sw);
                name = "Total Samples";
                totalSample = this.Model.Data.JitterGraphTbl[(int)Jitter.CompositeHistogram].GraphControl.GetNumofSample((int)CompositeHistogramCtl.DDJ);
                data = totalSample.ToString();
                OutTextParameterList(fileType, name, data, sw);
                name = "Edge Deviation";
                data = "Number Hits";
                OutTextParameterList(fileType, name, data, sw);
                for (int i = 0; i < CompositeHist[ans].lDdjSampleHit.Length; i++)
                {
                    double hist = (CompositeHist[ans].dJitterMax - CompositeHist[ans].dJitterMin) / (CompositeHist[ans].lDdjSampleHit.Length) * i + CompositeHist[ans].dJitterMin;

                    if (timeUnit == TimeUnit.Time)
                        hist = hist / unitHz;
                    hits = hist.ToString("e");
                    Hits = (CompositeHist[ans].lDdjSampleHit[i]).ToString();

                    OutTextParameterList(fileType, hits, Hits, sw);
                }
            }

            //DDJ vs Bit
            {
                if (Model.Data.PatternSearchEnable)
                {
                    // Each slot is constructed with argument 1 before GetGraphData fills it.
                    CDdjVsBitData[] DdjVsBit = new CDdjVsBitData[3];
                    for (int channel = 0; channel < DdjVsBit.Length; channel++)
                        DdjVsBit[channel] = new CDdjVsBitData(1);
                    this.Model.Data.JitterGraphTbl[(int)Jitter.DdjVsBit].GraphControl.GetGraphData(DdjVsBit);

                    // A value of 1 labels the section and the jitter column PDJ, and any other
                    // value labels them DDJ; the data read is the same either way.
                    int ans1 = Model.Data.GetParameter(ScopeParameterID.AdvancedPDJMeasurement).GetValue();
                    data = "";
                    OutTextLine(data, sw);
                    if (ans1 == 1)
                    {
                        data = "[PDJ vs. bit]";
                    }
                    else
                    {
                        data = "[DDJ vs. bit]";
                    }
                    OutTextLine(data, sw);
                    int ans = Model.Data.GetParameter(ScopeParameterID.AdvancedJitterMeasureEdgeType).GetValue();
                    name = "Measure Edge Type";
                    data = Model.Data.GetParameter(ScopeParameterID.AdvancedJitterMeasureEdgeType).ToString();
                    OutTextParameterList(fileType, name, data, sw);
                    name = "Pattern Length";
                    // lBitLength sets both this row and the number of table rows written below.
                    data = DdjVsBit[ans].lBitLength.ToString();
                    OutTextParameterList(fileType, name, data, sw);
                    name = "DDJ/PDJ vs Bit Current Pattern";
                    string unit = "patterns";
                    totalSample = this.Model.Data.JitterGraphTbl[(int)Jitter.DdjVsBit].GraphControl.GetNumofSample();
                    // Written in exponent form with " patterns" appended, or as "-" when the total
                    // is zero; e.g. 12 becomes "1.200000e+001 patterns".
                    data = (double.IsNaN(totalSample) || totalSample == 0) ? "-" : totalSample.ToString("e");
                    data = data + " " + unit;
                    OutTextParameterList(fileType, name, data, sw);
                    if (ans1 == 1)
                    {
                        // Three-column header: bit index, pattern bit, jitter value.
                        OutTextParameterList(fileType, "Bit Number", "Pattern", "PDJ", sw);
                    }
                    else
                    {
                        OutTextParameterList(fileType, "Bit Number", "Pattern", "DDJ", sw);
                    }
                    for (int i = 0; i < DdjVsBit[ans].lBitLength; i++)
                    {
                        name = i.ToString();
                        // A pattern entry becomes "0" when it equals the pattern's minimum and "1"
                        // otherwise, so {-1, 1, 1, -1} is written as 0, 1, 1, 0. A pattern whose
                        // entries are all equal is written as all zeros.
                        data = DdjVsBit[ans].pdPattern[i] == DdjVsBit[ans].pdPattern.Min() ?  "0" : "1";
                        double vs = DdjVsBit[ans].pdJitter[i];
                        // An entry exactly equal to 1.7e+308 is written as "-" and skips unit
                        // scaling; every other entry is scaled like a histogram position.
                        if (vs == 1.7e+308)
                        {
                            Jittervalue = "-";
                        }
                        else
                        {
                            if (timeUnit == TimeUnit.Time)
                                vs = vs / unitHz;
                            Jittervalue = vs.ToString("e");
                        }
                        OutTextParameterList(fileType, name, data, Jittervalue, sw);
                    }
                }

            }


            // Allocated once and shared by both bathtub branches; in the per-channel branch it is
            // refilled for each channel.
            bathtubData = new BathtubData[3];
            for (int channel = 0; channel < bathtubData.Length; channel++)
                bathtubData[channel] = new BathtubData();

            //Bathtub
            if (Model.Data.PatternSearchEnable)
            {
                // The pattern-search branch reads the single BathTub entry and then indexes it by
                // edge type.
                this.Model.Data.JitterGraphTbl[(int)Jitter.BathTub].GraphControl.GetGraphData(bathtubData);

                data = "";
                OutTextLine(data, sw);
                data = "[Bathtub]";
                OutTextLine(data, sw);
                int ans = Model.Data.GetParameter(ScopeParameterID.AdvancedJitterMeasureEdgeType).GetValue();
                name = "Measure Edge Type";
                data = Model.Data.GetParameter(ScopeParameterID.AdvancedJitterMeasureEdgeType).ToString();
                OutTextParameterList(fileType, name, data, sw);
                name = "Total Samples";
                totalSample = this.Model.Data.JitterGraphTbl[(int)Jitter.BathTub].GraphControl.GetNumofSample();
                data = totalSample.ToString();
                OutTextParameterList(fileType, name, data, sw);
                // Three columns: position within the unit interval, then a value from dBerBathtub,
                // then a value from dTjData.
                OutTextParameterList(fileType, "Unit Interval", "BER(Estimate)", "BER(Actual)", sw);
                for (int i = 0; i < bathtubData[ans].lPhaseLength; i++)
                {
                    // Positions step evenly from 0 toward 1: lPhaseLength 4 gives 0, 0.25, 0.5 and
                    // 0.75, so 1 itself is never written. With TimeUnit.Time these fractions are
                    // also divided by unitHz.
                    double hist = 1.0 / bathtubData[ans].lPhaseLength * i;

                    if ( timeUnit == TimeUnit.Time)
                        hist = hist / unitHz;
                    hits = hist.ToString("e");
                    double hist1 = bathtubData[ans].dBerBathtub[i];
                    // A value of 0, NaN or exactly 1.7e+308 is written as "-" instead of a number;
                    // the same rule applies to the next column.
                    if (hist1 == 1.7e+308 || hist1 == 0 || double.IsNaN(hist1))
                        Jittervalue = "-";
                    else
                        Jittervalue = hist1.ToString("e");
                    hist1 = bathtubData[ans].dTjData[i];
                    if (hist1 == 1.7e+308 || hist1 == 0 || double.IsNaN(hist1))
                        Hits = "-";
                    else
                        Hits = hist1.ToString("e");

                    OutTextParameterList(fileType, hits, Jittervalue, Hits, sw);
                }
            }
            else
            {
                foreach (Channel ch in Scope.ChannelArray)
                {
                    if (this.Model.Data[ch].Exist)
                    {
                        data = "";
                        OutTextLine(data, sw);
                        data = "[Bathtub][CH" + ch + "]";
                        OutTextLine(data, sw);

                        //File Save
                        int ans = 0;
                        name = "Measure Edge Type";
                        data = "ALL";
                        OutTextParameterList(fileType, name, data, sw);
                        if (ChannelChecktoPrmJitMeasTarget(PrmJitMeasTarget, ch))
                        {
                            // Maps the channel to its own JitterGraphTbl index for the bathtub
                            // graph.
                            int bathtubCh = ch.ToBathtubChannel();
                            this.Model.Data.JitterGraphTbl[bathtubCh].GraphControl.GetGraphData(bathtubData);

                            name = "Total Samples";
                            totalSample = this.Model.Data.JitterGraphTbl[bathtubCh].GraphControl.GetNumofSample();
                            data = totalSample.ToString();
                            OutTextParameterList(fileType, name, data, sw);
                            OutTextParameterList(fileType, "Unit Interval", "BER(Estimate)", "BER(Actual)", sw);
                            for (int i = 0; i < bathtubData[ans].lPhaseLength; i++)
                            {
                                double hist = 1.0 / bathtubData[ans].lPhaseLength * i;

                                if ( timeUnit == TimeUnit.Time)
                                    hist = hist / unitHz;
                                hits = hist.ToString("e");
                                double hist1 = bathtubData[ans].dBerBathtub[i];
                                if (hist1 == 1.7e+308 || hist1 == 0 || double.IsNaN(hist1))
                                    Jittervalue = "-";
                                else
                                    Jittervalue = hist1.ToString("e");
                                hist1 = bathtubData[ans].dTjData[i];
                                if (hist1 == 1.7e+308 || hist1 == 0)
                                    Hits = "-";
                                else
                                    Hits = hist1.ToString("e");

                                OutTextParameterList(fileType, hits, Jittervalue, Hits, sw);
                            }
                        }
                        else
                        {
                            OutTextParameterList(fileType, "Total Samples", "-", sw);
                        }
                    }
                }
            }

            //PJ vs Frequency
            if (Model.Data.PatternSearchEnable)
            {
                PjvsFrequencyData[] PjvsFrequency = new PjvsFrequencyData[3];
                for (int channel = 0; channel < PjvsFrequency.Length; channel++)
                {
                    PjvsFrequency[channel] = new PjvsFrequencyData();
                    // dPower is preallocated with 100 entries before GetGraphData runs; the loop
                    // below indexes it up to lFrequencyLength.
                    PjvsFrequency[channel].dPower = new double[100];
                }
                this.Model.Data.JitterGraphTbl[(int)Jitter.PjvsFrequency].GraphControl.GetGraphData(PjvsFrequency);

                data = "";
                OutTextLine(data, sw);
                data = "[PJ vs. Frequency]";
                OutTextLine(data, sw);
                int ans = Model.Data.GetParameter(ScopeParameterID.AdvancedJitterMeasureEdgeType).GetValue();
                name = "Measure Edge Type";
                data = Model.Data.GetParameter(ScopeParameterID.AdvancedJitterMeasureEdgeType).ToString();
                OutTextParameterList(fileType, name, data, sw);
                // Two columns: frequency position and PJ value.
                OutTextParameterList(fileType, "Frequency", "PJ", sw);
                for (int i = 0; i < PjvsFrequency[ans].lFrequencyLength; i++)
                {
                    // Frequency positions are spaced like histogram bins between dPowerMin and
                    // dPowerMax, then truncated toward zero by the int cast, e.g. 12.9 becomes
                    // "12". No unitHz scaling is applied here.
                    double sweep = (PjvsFrequency[ans].dPowerMax - PjvsFrequency[ans].dPowerMin) / (PjvsFrequency[ans].lFrequencyLength) * i + PjvsFrequency[ans].dPowerMin;
                    hits = ((int)sweep).ToString();
                    double sweep1 = PjvsFrequency[ans].dPower[i];
                    // Uses the same rule as the bathtub columns: 0, NaN or exactly 1.7e+308
                    // becomes "-".
                    if (sweep1 == 1.7e+308 || sweep1 == 0 || double.IsNaN(sweep1))
                        Jittervalue = "-";
                    else
                        Jittervalue = sweep1.ToString("e");
                    
                    OutTextParameterList(fileType, hits, Jittervalue, sw);
                }
            }
        }

        /// <summary>
        /// Converts fractional weights into integer bin counts meant to add up to tatalSamples.
        /// Example: weights {0.5, 0.3, 0.2} with total 10 give a weighted total of exactly 10, so
        /// the else branch returns {5, 3, 2} directly.
        /// </summary>
        private int[] TotalSampleHistogramMatch(double[] histgramHits, long tatalSamples)
        {
            long totalHits = 0;
            long totalError = 0;
            int[] outHits = new int[histgramHits.Length];

            // This is the sum of the weights times the total, truncated. For example, {0.33, 0.33,
            // 0.33} with total 10 gives 9.9, truncated to 9, which differs from 10 and so triggers
            // the correction below.
            totalHits = (long)((from hits in histgramHits select hits).Sum() * tatalSamples);

            if (totalHits != tatalSamples)
            {
                // Two correction passes follow. The first sets each bin to its truncated share and
                // adds its truncated share of the shortfall; the second adds each bin's share of
                // whatever shortfall remains. A share below one count truncates to 0, so in the
                // example every bin stays at 3 and the total stays at 9.
                for (int loop = 0; loop < 2; loop++)
                {
                    totalError = tatalSamples - totalHits;
                    for (int i = 0; i < histgramHits.Length; i++)
                    {
                        //Initial Histgram Transfoemation
                        if (loop == 0)
                            outHits[i] = (int)(histgramHits[i] * tatalSamples);

                        //Error Check
                        outHits[i] += (int)(histgramHits[i] * totalError);
                    }
                    // Recounting after each pass lets the second pass work on what the first left
                    // over.
                    totalHits = (from hits1 in outHits select hits1).Sum();
                }

                if (totalHits != tatalSamples)
                {
                    // Holds the indices of up to ten largest bins. Each slot starts at
                    // histgramHits.Length, an index no bin has, so ArraySearch at first treats
                    // every bin as unpicked.
                    int[] maxPickUpSize = new int[10];

                    for (int i = 0; i < maxPickUpSize.Length; i++)
                        maxPickUpSize[i] = histgramHits.Length;

                    for (int loop = 0; loop < maxPickUpSize.Length; loop++)
                    {
                        // Strict < keeps the earliest index on ties. If no unpicked bin is above
                        // 0, the default index 0 is recorded, so index 0 can appear more than
                        // once. In the example the picks are 0, 1, 2, then 0 for the remaining
                        // seven slots.
                        int maxIndex = 0;
                        int maxValue = 0;
                        for (int i = 0; i < histgramHits.Length; i++)
                        {
                            if (!ArraySearch(maxPickUpSize, i))
                            {
                                if (maxValue < outHits[i])
                                {
                                    maxValue = outHits[i];
                                    maxIndex = i;
                                }
                            }
                        }
                        maxPickUpSize[loop] = maxIndex;
                    }

                    // The remaining shortfall is spread one count at a time, cycling through the
                    // ten picked slots; in the example the single missing count goes to bin 0,
                    // giving {4, 3, 3}. If the total overshoots, totalError is negative and this
                    // loop adds nothing.
                    totalError = tatalSamples - totalHits;
                    int sortIndex = 0;
                    for (int i = 0; i < totalError; i++)
                    {
                        // The modulo wraps the count around the ten picks, so a shortfall of 12
                        // gives the first two picked slots one extra count each.
                        sortIndex = i % maxPickUpSize.Length;

                        outHits[maxPickUpSize[sortIndex]] += 1;
                    }
                }
            }


            else
            {
                // On an exact match each bin is simply its truncated share, with no correction.
                for (int i = 0; i < histgramHits.Length; i++)
                {
                    outHits[i] = (int)(histgramHits[i] * tatalSamples);
                }
            }

            return outHits;
        }

        /// <summary>
        /// Scans linearly and returns true when data occurs anywhere in array; an empty array gives
        /// false.
        /// </summary>
        private bool ArraySearch(int[] array, int data)
        {
            for (int j = 0; j < array.Length; j++)
            {
                if (array[j] == data)
                    return true;
            }

            return false;
        }

    }
}
