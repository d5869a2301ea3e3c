/*
 * Holds the data behind the jitter graphs: Tj histograms, Tj estimate histograms and bathtub
 * curves per channel A to D, Rj/Pj, Ddj and composite histograms, Ddj against bit, and Pj against
 * frequency. Every one of the fifteen arrays gets three elements, and the constructor builds each
 * element up front, so code can index 0 to 2 of any field without a null check.
 */
namespace ApplicationWaveForm
{
    /// <summary>
    /// The fields are public and are set only in the constructor, but any holder of an instance may
    /// replace an array or one of its elements.
    /// </summary>
    internal class JitterGraphData
    {
        public TjHistogramData[] tHISTOGRAM_DATA;                         // Tjヒストグラムデータ
        public TjEstimateHistogramData[] tTJ_ESTIMATE_HISTOGRAM_DATA_CHA;  // TJ推定ヒストグラムChAデータ
        public TjEstimateHistogramData[] tTJ_ESTIMATE_HISTOGRAM_DATA_CHB;  // TJ推定ヒストグラムChBデータ
        public TjEstimateHistogramData[] tTJ_ESTIMATE_HISTOGRAM_DATA_CHC;  // TJ推定ヒストグラムChCデータ
        public TjEstimateHistogramData[] tTJ_ESTIMATE_HISTOGRAM_DATA_CHD;  // TJ推定ヒストグラムChDデータ
        public RjpjHistogramData[] tRJPJ_HISTOGRAM_DATA;                  // Rj,Pjヒストグラムデータ
        public DdjHistogramData[] tDDJ_HISTOGRAM_DATA;                    // Ddjヒストグラムデータ
        public CompositeHistogramData[] tCOMPOSITE_HISTOGRAM_DATA;        // 合成ヒストグラムデータ
        public CDdjVsBitData[] DdjVsBitData;                              // ビットに対するジッターデータ
        public BathtubData[] tBATHTUB_DATA_NORMAL;                        // バスタブ
        /// <summary>
        /// The per-channel bathtub arrays use the same three-element layout as
        /// tBATHTUB_DATA_NORMAL.
        /// </summary>
        public BathtubData[] tBATHTUB_DATA_CHA;
        public BathtubData[] tBATHTUB_DATA_CHB;
        public BathtubData[] tBATHTUB_DATA_CHC;
        public BathtubData[] tBATHTUB_DATA_CHD;
        public PjvsFrequencyData[] tPJ_VS_FREQUENCY_DATA;                 // 周波数に対するPj

        public JitterGraphData()
        {
            // The size 3 appears in every allocation and again in the loop bound below; changing
            // one without the others leaves null slots or throws IndexOutOfRangeException.
            tHISTOGRAM_DATA = new TjHistogramData[3];
            tTJ_ESTIMATE_HISTOGRAM_DATA_CHA = new TjEstimateHistogramData[3];
            tTJ_ESTIMATE_HISTOGRAM_DATA_CHB = new TjEstimateHistogramData[3];
            tTJ_ESTIMATE_HISTOGRAM_DATA_CHC = new TjEstimateHistogramData[3];
            tTJ_ESTIMATE_HISTOGRAM_DATA_CHD = new TjEstimateHistogramData[3];
            tRJPJ_HISTOGRAM_DATA = new RjpjHistogramData[3];
            tDDJ_HISTOGRAM_DATA = new DdjHistogramData[3];
            tCOMPOSITE_HISTOGRAM_DATA = new CompositeHistogramData[3];
            DdjVsBitData = new CDdjVsBitData[3];
            tBATHTUB_DATA_NORMAL = new BathtubData[3];
            tBATHTUB_DATA_CHA = new BathtubData[3];
            tBATHTUB_DATA_CHB = new BathtubData[3];
            tBATHTUB_DATA_CHC = new BathtubData[3];
            tBATHTUB_DATA_CHD = new BathtubData[3];
            tPJ_VS_FREQUENCY_DATA = new PjvsFrequencyData[3];

            for (int i = 0; i < 3; i++)
            {
                tHISTOGRAM_DATA[i] = new TjHistogramData();
                tTJ_ESTIMATE_HISTOGRAM_DATA_CHA[i] = new TjEstimateHistogramData();
                tTJ_ESTIMATE_HISTOGRAM_DATA_CHB[i] = new TjEstimateHistogramData();
                tTJ_ESTIMATE_HISTOGRAM_DATA_CHC[i] = new TjEstimateHistogramData();
                tTJ_ESTIMATE_HISTOGRAM_DATA_CHD[i] = new TjEstimateHistogramData();
                tRJPJ_HISTOGRAM_DATA[i] = new RjpjHistogramData();
                tDDJ_HISTOGRAM_DATA[i] = new DdjHistogramData();
                tCOMPOSITE_HISTOGRAM_DATA[i] = new CompositeHistogramData();
                // This is the only element built with an argument, and each of the three gets 1L.
                DdjVsBitData[i] = new CDdjVsBitData(1L);
                tBATHTUB_DATA_NORMAL[i] = new BathtubData();
                tBATHTUB_DATA_CHA[i] = new BathtubData();
                tBATHTUB_DATA_CHB[i] = new BathtubData();
                tBATHTUB_DATA_CHC[i] = new BathtubData();
                tBATHTUB_DATA_CHD[i] = new BathtubData();
                tPJ_VS_FREQUENCY_DATA[i] = new PjvsFrequencyData();
            }
        }
    }
}
