/*
 * Builds DigitalFilter objects for a scope channel by one of two routes: a frequency-domain
 * gain/phase route or a fixed tap-array route. The first CreateDigitalFilter overload turns a
 * filter kind into a FilterParameter, working out a bandwidth for the Variable and SR4p2 kinds,
 * and then hands it to the second overload. That overload computes a noise ratio. If analog
 * correction data exists for the filter's base filter, it converts the dB gain and phase tables
 * into linear GainPhase objects plus power and sampling-rate dependency tables. Otherwise it asks
 * SetBaseTap for a tap array, and SetBaseTap chooses a per-band tap builder by filter kind. Both
 * routes read Data.SamplesPerUI at construction time.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ApplicationWaveForm
{
    /// <summary>
    /// 【モデル】オシロスコープタブ
    /// </summary>
    partial class ScopeModel
    {
        /// <summary>
        /// The channel enum's underlying number is used directly as the index into channelModel, so
        /// enum values and positions in channelModel must line up.
        /// </summary>
        public ScopeChannelModel this[Scope.Channel channel]
        {
            get
            {
                return channelModel[(int)channel];
            }
        }

        public ScopeChannelModel Active
        {
            // Data.InnerActiveChannel is re-read on every get, so the returned model follows any
            // change of the active channel.
            get { return channelModel[(int)Data.InnerActiveChannel]; }
        }

        /// <summary>
        /// デジタルフィルター作成
        /// </summary>
        public DigitalFilter CreateDigitalFilter(Scope.Filter filter, FilterCorrection filterCorrection,
            FilterDefine filterDefine, Scope.Channel channel, Scope.OEType oeType = Scope.OEType.None, bool isSMF = true, bool isInitialize = false)
        {
            // Each of the three branches below assigns this, so the delegating call at the end
            // never receives null.
            FilterParameter filterParameter = null;
            if (filter == Scope.Filter.Variable)
            {
                double bandwidth;
                // A stored bandwidth of zero is handled like initialization and replaced by a
                // reserved bandwidth, so a Variable filter is not built with a zero bandwidth.
                if (isInitialize || Data[channel].Bandwidth == 0) //初期化時は固定の帯域を使う
                {
                    // The reserved value is divided by 1E9 before use, e.g. 40E9 becomes 40; both
                    // branches feed the same FilterParameter argument, so they must share that
                    // scale.
                    if (ScopeOptionManager.Instance.Is60GHzScope)
                        bandwidth = ScopeChannelData.GetFilterBandwidthReserved(Scope.Filter.NoFilter, Scope.OEInputConnectorType.SMF) / 1E9;
                    else
                        bandwidth = ScopeChannelData.GetFilterBandwidthReserved(Scope.Filter.Ethernet400GbE4SMF, Scope.OEInputConnectorType.SMF) / 1E9;
                }
                else
                {
                    // The user-set bandwidth is passed through with no rescaling.
                    bandwidth = Data[channel].Bandwidth;
                }
                filterParameter = new FilterParameter(Scope.Filter.Variable, bandwidth);
            }
            else if (filter == Scope.Filter.SR4p2)
            {
                // SR4p2 always takes the reserved MMF bandwidth, whatever isSMF or the channel's
                // stored bandwidth is.
                double bandwidth = ScopeChannelData.GetFilterBandwidthReserved(Scope.Filter.SR4p2, Scope.OEInputConnectorType.MMF) / 1E9;
                filterParameter = new FilterParameter(Scope.Filter.SR4p2, bandwidth);
            }
            else
            {
                // Every other filter kind gets the single-argument constructor and carries no
                // explicit bandwidth.
                filterParameter = new FilterParameter(filter);
            }
            // oeType and isSMF are forwarded unchanged; isInitialize only affects the bandwidth
            // choice above.
            return CreateDigitalFilter(filterParameter, filterCorrection, filterDefine, channel, oeType, isSMF);
        }

        /// <summary>
        /// デジタルフィルター作成
        /// </summary>
        public DigitalFilter CreateDigitalFilter(FilterParameter filterParameter, FilterCorrection filterCorrection,
            FilterDefine filterDefine, Scope.Channel channel, Scope.OEType oeType, bool isSMF)
        {
            // The noise ratio is computed once here and passed to whichever DigitalFilter
            // constructor runs below; isSMF picks the connector type it is computed for.
            double snr = CalculateDSPRelativeNoiseRatio(
                filterParameter, filterCorrection, isSMF ? Scope.OEInputConnectorType.SMF : Scope.OEInputConnectorType.MMF);

            
            //▼FrontPanelFRへ切り替え(有償)▼
            Scope.Filter baseFilter = ScopeChannelData.GetBasedFilter(filterParameter);
            // The gain/phase route needs Analog data for the base filter. The later lookups into
            // HardDiff, TargetDiff and SamplingRateDependency index by the same key without a
            // ContainsKey check, so those tables must also hold an entry for it.
            if (filterCorrection.Analog != null && filterCorrection.Analog.ContainsKey(baseFilter))
            {
                // resol is the spacing between points of the Analog, HardDiff and TargetDiff
                // tables; the phase ramp below treats index i as frequency i * resol.
                var resol = 100000000.0;    //点数 : 800M/resol = 8個（-200...200MHz）
                // Only the dependency tables are built with this value; the main response and the
                // difference tables use resol.
                var sampleRate = 800000000.0;
                // A missing ExR entry falls back to 0 dB, which leaves the gain unchanged.
                var exrCorrection = ((filterCorrection.FilterExRCorrection != null && filterCorrection.FilterExRCorrection.ContainsKey(baseFilter)) ? filterCorrection.FilterExRCorrection[baseFilter] : 0.0);
                // Each dB value becomes a linear amplitude via 10^(dB/20), with the ExR offset
                // added at every point except index 0. Example: -6 dB at index 1 gives about 0.501
                // with no offset, and 1.0 with an offset of 6.
                var gain = filterCorrection.Analog[baseFilter].Gain.Select((x, i) => Math.Pow(10, (x + (i == 0 ? 0 : exrCorrection)) / 20)).ToArray();
                // The table value is in ps and is scaled by 1E-12 to seconds; when there is no
                // entry, 0 leaves the phase unchanged.
                var phaseCorrection = ((filterCorrection.FilterPhaseCorrection != null && filterCorrection.FilterPhaseCorrection.ContainsKey(baseFilter)) ? filterCorrection.FilterPhaseCorrection[baseFilter] * 1.0E-12 : 0.0);  // [ps] -> [s]
                // Adds the linear phase ramp 2π·f·τ with f = i * resol. Example: τ = 1 ps at index
                // 2 gives f = 200 MHz and an added phase of about 0.00126 rad.
                var phase = filterCorrection.Analog[baseFilter].Phase.Select((x, i) => x + phaseCorrection * i * resol * 2 * Math.PI).ToArray();
                // HardDiff gains go through the same dB-to-linear conversion and the phases are
                // copied; the table is indexed directly, so it must hold baseFilter.
                var diffHard = new DigitalFilter.GainPhase(filterDefine.HardDiff[baseFilter].Gain.Select(x => Math.Pow(10, x / 20)).ToArray(), filterDefine.HardDiff[baseFilter].Phase.ToArray(), resol);
                // Converted the same way as diffHard; the two are combined later in
                // GainPhaseCorrection.
                var diffTarget = new DigitalFilter.GainPhase(filterDefine.TargetDiff[baseFilter].Gain.Select(x => Math.Pow(10, x / 20)).ToArray(), filterDefine.TargetDiff[baseFilter].Phase.ToArray(), resol);
                // SortedDictionary keeps the entries in numeric key order, whatever order the
                // source supplies them in.
                var powerDependency = new SortedDictionary<double, DigitalFilter.GainPhase>();
                // Keys such as "-10dBm" lose the unit and parse to -10 with double.Parse, which
                // uses the current culture. A key that is not numeric throws FormatException, and
                // two keys parsing to the same number make Add throw. This table is not selected
                // by baseFilter, so every filter uses the same one.
                foreach (var pair in filterCorrection.PowerDependency) //電力依存性
                    powerDependency.Add(double.Parse(pair.Key.Replace("dBm", "")), new DigitalFilter.GainPhase(pair.Value.Gain.Select(x => Math.Pow(10, x / 20)).ToArray(), pair.Value.Phase.ToArray(), sampleRate));
                var samplingRateDependency = new SortedDictionary<double, DigitalFilter.GainPhase>();    //サンプリングレート依存性
                // Unlike the power table, this one is chosen per baseFilter. Keys such as "500kHz"
                // become 500 and stay in kHz, and duplicates make Add throw.
                foreach (var pair in filterCorrection.SamplingRateDependency[baseFilter])
                    samplingRateDependency.Add(double.Parse(pair.Key.Replace("kHz", "")), new DigitalFilter.GainPhase(pair.Value.Gain.Select(x => Math.Pow(10, x / 20)).ToArray(), pair.Value.Phase.ToArray(), sampleRate));
                // Bundles the hardware and target differences with both dependency tables into one
                // correction object.
                var correction = new DigitalFilter.GainPhaseCorrection(diffHard, diffTarget, powerDependency, samplingRateDependency);
                // The main response is built with resol spacing, while the dependency tables
                // inside correction use sampleRate.
                return new DigitalFilter(filterParameter, new DigitalFilter.GainPhase(gain, phase, resol), correction, snr, Data.SamplesPerUI);
            }
            //▲FrontPanelFRへ切り替え(有償)▲
            else
            {
                // Reached only when there is no analog correction for the base filter.
                double[] baseTap = SetBaseTap(filterParameter, filterCorrection, channel, oeType, isSMF);

                return new DigitalFilter(filterParameter, baseTap, snr, Data.SamplesPerUI);
            }
        }
        /// <summary>
        /// The branch order matters. SR4p2 is kept out of the 26G branch, and Variable is kept out
        /// of the 53G/112G branch so that it reaches GetBaseTapVariable. A kind that matches no
        /// branch throws.
        /// </summary>
        private double[] SetBaseTap(FilterParameter filterParameter, FilterCorrection filterCorrection, Scope.Channel channel, Scope.OEType oeType = Scope.OEType.None, bool isSMF = true)
        {
            if (ScopeChannelData.Is26GBdDigitalFilter(filterParameter.Filter) && Scope.Filter.SR4p2 != filterParameter.Filter)
            {
                return 
                    GetBaseTap26GReserved(filterParameter.Filter, oeType);
            }
            else if (Scope.Filter.SR4p2 == filterParameter.Filter)
            {
                // The SR4p2 taps depend on channel and connector type, not on the bandwidth stored
                // in filterParameter.
                return
                    GetBaseTap8p96GHz(channel, isSMF);
            }
            else if ((ScopeChannelData.Is53GBdDigitalFilterReserved(filterParameter.Filter) || ScopeChannelData.Is112GBdDigitalFilterReserved(filterParameter.Filter))
            && filterParameter.Filter != Scope.Filter.Variable)
            {
                // Only this branch and the Variable branch use filterCorrection.
                return 
                    GetBaseTap53G112GReserved(filterParameter.Filter, filterCorrection);
            }
            //上記以外で変数バンドは連続全体で可変にする
            else if (Scope.Filter.Variable == filterParameter.Filter)
            {
                // For Variable, the bandwidth is the one the first CreateDigitalFilter overload
                // resolved, either the stored value or the reserved fallback.
                return 
                    GetBaseTapVariable(filterCorrection, filterParameter.Bandwidth);
            }
            else
            {
                // Thrown for a filter kind that none of the predicates above accept.
                throw new NotImplementedException("Filterの条件文が不足している");
            }
        }

        /// <summary>
        /// 非可変帯域の26Gbaudのタップ設定
        /// </summary>
        private double[] GetBaseTap26GReserved(Scope.Filter filterType, Scope.OEType oeType)
        {
            // Only three OE types have their own builders; None and any other value fall to the
            // fixed array in default.
            switch (oeType)
            {
                case Scope.OEType.Opt02xOE:
                    return SetBaseTap26GReservedOption02(filterType);
                case Scope.OEType.Opt03xOE:
                    return SetBaseTap26GReservedOption03(filterType);
                case Scope.OEType.Opt04xOE:
                    return SetBaseTap26GReservedOption04(filterType);
                default:
                    // These fixed coefficients are returned as they are. A new array is created on
                    // each call, so a caller can change it without affecting later calls.
                    return new double[]{
            -0.000159124,
            -0.001248489,
            -0.001431923,
            -0.000472837,
            0.000728309,
            0.001070379,
            0.000303087,
            -0.000823663,
            -0.001317657,
            -0.000816349,
            0.000161551,
            0.000713625,
            0.000360312,
            -0.000503273,
            -0.000946558,
            -0.000421795,
            0.000592891,
            0.000986061,
            0.000185836,
            -0.001118905,
            -0.00162523,
            -0.00083458,
            0.000366767,
            0.000714148,
            1.87443E-05,
            -0.00068395,
            -0.000482105,
            0.000264869,
            0.000454832,
            -0.000238535,
            -0.000885251,
            -0.000557824,
            0.000332935,
            0.000516784,
            -0.00034978,
            -0.001022175,
            -0.000259466,
            0.001281479,
            0.001545886,
            -0.00028301,
            -0.00232435,
            -0.001964024,
            0.000819358,
            0.002979459,
            0.001807968,
            -0.001686567,
            -0.003722613,
            -0.002176965,
            0.000829821,
            0.001533322,
            -0.000744993,
            -0.002662581,
            -0.001080107,
            0.002744836,
            0.004413898,
            0.001785856,
            -0.002179142,
            -0.002880559,
            0.000285865,
            0.0031683,
            0.002051567,
            -0.001660896,
            -0.003228713,
            -0.000629041,
            0.002824435,
            0.002716021,
            -0.000768951,
            -0.003066528,
            -0.001186723,
            0.002334329,
            0.002779053,
            -0.000369114,
            -0.002539141,
            -0.000227931,
            0.003778897,
            0.003491006,
            -0.002218078,
            -0.007071842,
            -0.004595666,
            0.003336515,
            0.007755102,
            0.003116241,
            -0.005505028,
            -0.007948995,
            -0.001138355,
            0.006965806,
            0.006882485,
            -0.000831405,
            -0.006352751,
            -0.002931512,
            0.00459884,
            0.006011171,
            -0.001090061,
            -0.007910844,
            -0.005609609,
            0.003117351,
            0.007165393,
            0.001366827,
            -0.006370463,
            -0.004978431,
            0.00501325,
            0.011302148,
            0.005513311,
            -0.005103045,
            -0.006123839,
            0.004976824,
            0.013936779,
            0.007269174,
            -0.008845633,
            -0.013840068,
            0.001549948,
            0.020801691,
            0.019295637,
            -0.004631222,
            -0.024241648,
            -0.015205482,
            0.012672014,
            0.024169352,
            0.002194002,
            -0.025865262,
            -0.016880461,
            0.031632727,
            0.066000426,
            0.031447387,
            -0.055359654,
            -0.101507025,
            -0.021546158,
            0.167776325,
            0.342669221,
            0.373247471,
            0.2376783,
            0.039793905,
            -0.085111757,
            -0.083287245,
            -0.009772583,
            0.043120187,
            0.034298486,
            -0.005491058,
            -0.025275686,
            -0.010801199,
            0.011205778,
            0.013011008,
            -0.002901475,
            -0.013586457,
            -0.006795439,
            0.006361841,
            0.008661356,
            -0.001440619,
            -0.010139093,
            -0.007109349,
            0.002442993,
            0.006201764,
            0.000722297,
            -0.005551748,
            -0.004386966,
            0.001824759,
            0.004245386,
            -0.000337789,
            -0.005646528,
            -0.004623712,
            0.001298699,
            0.00437078,
            0.000787679,
            -0.004533211,
            -0.004595913,
            0.000572296,
            0.004147966,
            0.001496479,
            -0.003865097,
            -0.004917729,
            -0.000231258,
            0.004217527,
            0.002719003,
            -0.002888169,
            -0.005551322,
            -0.001891073,
            0.003595294,
            0.004178325,
            -0.000801103,
            -0.005254715,
            -0.003888785,
            0.001500436,
            0.004511452,
            0.001939625,
            -0.002750033,
            -0.004070163,
            -0.001066612,
            0.002162634,
            0.001944861,
            -0.000723564,
            -0.00210916,
            -0.000711756,
            0.001230377,
            0.001135954,
            -0.000534254,
            -0.001280339,
            -0.0001921,
            0.000903843,
            0.000221039,
            -0.001287858,
            -0.001157556,
            0.001034857,
            0.002704024,
            0.001449895,
            -0.001648648,
            -0.003088005,
            -0.001238618,
            0.001545326,
            0.001813729,
            -0.000643625,
            -0.002513023,
            -0.001164293,
            0.001923416,
            0.002887457,
            0.000283971,
            -0.003003304,
            -0.003162888,
            -1.74159E-05,
            0.002805174,
            0.002221069,
            -0.000774598,
            -0.00255195,
            -0.001277358,
            0.001123287,
            0.001621896,
            -0.000179868,
            -0.00182707,
            -0.001281063,
            0.00059416,
            0.001332696,
            7.51803E-05,
            -0.001436502,
            -0.001192953,
            0.000517996,
            0.001534465,
            0.000567451,
            -0.001237373,
            -0.001780517,
            -0.000552576,
            0.00090138,
            0.000984814,
            -0.000103832,
            -0.000871435,
            -0.000507769,
            0.000234591,
            0.000211134,
            -0.000580685,
            -0.001080992,
            -0.000621318,
            0.000215447,
            0.000400267,
            -0.000195921,
            -0.000669859,
            -0.000292955,
            0.000519331,
            0.000697685};
            }
        }
    }
}
