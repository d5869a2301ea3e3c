/*
 * Builds the drawing arrays of the DDJ-versus-bit graph from the data MakeGraphData stored. It
 * copies the per-edge-type data and clamps the set bit window to the pattern. Windows wider than
 * DrawBitCount bits are resampled. Jitter, symbol, pattern and axis-label fields are then filled
 * from the m_lResample* values chosen by the size branch.
 */
using System;

namespace ApplicationWaveForm
{
    public partial class GraphDdjVsBit
    {
        /// <summary>
        /// 一度に描画するビット数 (ジッタ・シンボル配列の大きさ)。これを超える範囲はリサンプルする
        /// </summary>
        private const int DrawBitCount = 256;

        /// <summary>
        /// グラフデータを更新する
        /// MakeGraphDataで受け取ったデータから、表示するビット範囲のジッタ・シンボル・パターン・目盛りを作る
        /// </summary>
        protected override void OnProcUpdateGraphData()
        {
            int nEdgetype = m_JitterParamControl.GetCurrentMeasureEdgeType();

            // Each entry is cloned, so the graph works on copies, not on the m_tempDdjVsBitData
            // objects; m_DdjVsBitData needs at least as many slots.
            for (int i = 0; i < m_tempDdjVsBitData.Length; i++)
            {
                m_DdjVsBitData[i] = (CDdjVsBitData)m_tempDdjVsBitData[i].Clone();
            }
            CDdjVsBitData data = m_DdjVsBitData[nEdgetype];

            // 表示するビット範囲 (設定範囲をパターン長に収める)
            long lLastBit = data.lBitLength - 1;
            // Example: lBitLength 1000 and a set range of -5 to 2000 give bits 0 to 999 and lRange
            // 1000; a set maximum below the minimum leaves a one-bit window.
            m_lLogicMinBit = Math.Min(Math.Max(m_lSetMinBit, 0L), lLastBit);
            m_lLogicMaxBit = Math.Min(Math.Max(m_lSetMaxBit, m_lLogicMinBit), lLastBit);
            long lRange = m_lLogicMaxBit - m_lLogicMinBit + 1;

            long lLatest = m_nLatestEdgeIndex[nEdgetype];
            long lEarliest = m_nEarliestEdgeIndex[nEdgetype];
            // Edge example: window 0 to 999 with the latest edge at bit 500 maps to 500*256/1000 =
            // 128; an edge before the window becomes -1.
            if (lRange > DrawBitCount)
            {
                // 範囲のデータを256点(前後2ビットの最大・最小)にリサンプルし、X軸はリサンプル後の位置とする
                CDdjVsBitData range = new CDdjVsBitData(lRange);
                // Only the window's bits are copied for resampling, but the jitter limits come
                // from the whole pattern.
                Array.Copy(data.pdPattern, m_lLogicMinBit, range.pdPattern, 0, lRange);
                Array.Copy(data.pdJitter, m_lLogicMinBit, range.pdJitter, 0, lRange);
                range.dJitterMax = data.dJitterMax;
                range.dJitterMin = data.dJitterMin;
                m_ResampleDdjVsBitData = CalcResampleDDJ(range, DrawBitCount);
                m_lResampleMinBit = 0;
                m_lResampleMaxBit = DrawBitCount - 1;
                m_lResampleLatestEdgeIndex = (lLatest < m_lLogicMinBit) ? -1 : (lLatest - m_lLogicMinBit) * DrawBitCount / lRange;
                m_lResampleEarliestEdgeIndex = (lEarliest < m_lLogicMinBit) ? -1 : (lEarliest - m_lLogicMinBit) * DrawBitCount / lRange;
            }
            else
            {
                m_ResampleDdjVsBitData = data;
                m_lResampleMinBit = m_lLogicMinBit;
                m_lResampleMaxBit = m_lLogicMaxBit;
                m_lResampleLatestEdgeIndex = lLatest;
                m_lResampleEarliestEdgeIndex = lEarliest;
            }

            // ジッタ(線)とシンボル: 有効値(1.7e+308以外)のビット
            m_JitterCount = 0;
            // Bits holding 1.7e+308 have no jitter and are skipped; valid ones are packed from
            // index 0, so m_JitterCount and m_SymbolCount count only them.
            for (long bit = m_lResampleMinBit; bit <= m_lResampleMaxBit; bit++)
            {
                double jitter = m_ResampleDdjVsBitData.pdJitter[bit];
                if (jitter != 1.7e+308)
                {
                    m_jScatterArray[m_JitterCount] = bit;
                    m_JitterArray[m_JitterCount] = jitter;
                    m_ScatterArray[m_JitterCount] = bit;
                    m_SymbolArray[m_JitterCount] = jitter;
                    m_JitterCount++;
                }
            }
            m_SymbolCount = m_JitterCount;

            // パターン: 前のビットと値が違えば1ビット前から描く (OnProcMakeGraphImageのXstartと同じ)
            long lPatternStart = m_lResampleMinBit;
            // If the pattern changes at the first shown bit, starting one bit earlier keeps that
            // transition; positions past the pattern end get 0.0.
            if (m_lResampleMinBit > 0 && (m_ResampleDdjVsBitData.pdPattern[m_lResampleMinBit - 1] != m_ResampleDdjVsBitData.pdPattern[m_lResampleMinBit]))
            {
                lPatternStart = m_lResampleMinBit - 1;
            }
            for (int i = 0; i < m_PatternArray.Length; i++)
            {
                long bit = lPatternStart + i;
                m_PatternArray[i] = (bit < m_ResampleDdjVsBitData.lBitLength) ? m_ResampleDdjVsBitData.pdPattern[bit] : 0.0;
            }

            // X軸の目盛り: 範囲の両端と4等分点にビット番号
            Array.Clear(m_ppaBitLabels, 0, m_ppaBitLabels.Length);
            // Labels sit at 0, 1/4, 1/2, 3/4 and the end of the drawn range but show real bit
            // numbers: window 0 to 999 resampled to 256 points puts 499 at index 127.
            long lDrawRange = m_lResampleMaxBit - m_lResampleMinBit;
            for (int i = 0; i < 5; i++)
            {
                long index = lDrawRange * i / 4;
                m_ppaBitLabels[index] = (m_lLogicMinBit + (lRange - 1) * i / 4).ToString();
            }

            // Y軸の目盛り: ジッタの最小～最大を4等分
            m_JitterParamControl.MakeLabelsUiTime(m_sUiTimeLabels, data.dJitterMin, data.dJitterMax);
            // Jitter -10 to 10 gives -10, -5, 0, 5, 10.
            for (int i = 0; i < 5; i++)
            {
                m_sUiTimeLabelsValues[i] = data.dJitterMin + (data.dJitterMax - data.dJitterMin) * i / 4;
            }

            m_sRate = "Pattern: " + data.lPatternNum + " (" + data.dPatternRate.ToString("0.00") + "%)";
        }
    }
}
