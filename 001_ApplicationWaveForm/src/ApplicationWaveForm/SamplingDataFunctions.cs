/*
 * Computes what is needed to turn sampled waveform data into images and measurements: chained FIR
 * filtering, symbol decisions, transition times, equalizer taps, frequency-response interpolation,
 * resampling, running averages and pixel hit maps. Each filter call is split across four workers,
 * one of them on the calling thread. The two enumerable classes cut long inputs into chunks and
 * carry earlier samples across chunk and block seams, and for centered filtering later samples
 * too, so the chunks join as one pass. A zero sample means "not measured": filters zero the end
 * outputs whose oldest or newest sample is zero, interpolators and averages skip zeros, and symbol
 * decisions mark them -1. Tap solvers build normal equations and hand them to SolveUsingLU, while
 * the pixel methods are extension methods that increment, decrement, halve or clear int[,] hit
 * counts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Numerics;
using static ApplicationWaveForm.Scope;

namespace ApplicationWaveForm
{
    /// <summary>
    /// サンプリングデータを画像化するに必要な各種計算
    /// </summary>
    public static class SamplingDataFunctions
    {
        #region ### Filter演算 ###

        #region DSPクラスターの影響を考慮するみなし仕様のFilter演算関連

        /// <summary>
        /// みなし仕様制約のFilterの計算中に重複計算を削減するため利用
        /// </summary>
        private static readonly double[] LengthZeroArray = new double[0];

        /// <summary>
        /// Filter演算の並行タスク数
        /// </summary>
        private const int ConcurrentTaskCount = 4;

        /// <summary>
        /// みなし仕様制約のFilter演算（１階層）を並行計算する
        /// </summary>
        /// <param name="outputData">結果</param>
        /// <param name="taskNo">並行タスクのNoを与えて３階層目をどこまで処理するか指示するts</param>
        /// <param name="inputData">入力値</param>
        /// <param name="previousData">直前のパターンのFilter演算用入力値</param>
        /// <param name="filterTaps">Filter演算に必要な情報</param>
        /// <param name="inputSkipCount">入力値のスキップしている個数</param>
        private static unsafe void CalcDSPAdjustFilterProcess(double[] outputData, int taskNo,
            double[] inputData, double[] previousData, IFilterTaps filterTaps, int inputSkipCount)
        {
            // Fills one contiguous slice of outputData as a causal FIR. Output i is the sum over
            // taps k of Taps[k] times the sample at inputSkipCount + i - (Taps.Length-1)*TapSpace
            // + k*TapSpace, and negative indices read the tail of previousData. Example: with 3
            // taps, TapSpace 2 and skip 0, output 5 uses inputs 1, 3 and 5, the newest being its
            // own. Empty input leaves the slice untouched.
            int inputCount = inputData.Length;
            if (inputCount == 0)
                return;

            // The history is joined to the input only when its last sample and the input's first
            // sample are both nonzero. A zero on either side of the seam marks a measurement gap,
            // so the history is dropped and outputs that would reach into it are set to 0 by the
            // leading loops.
            int previousCount = previousData != null ? previousData.Length : 0;
            if (previousCount > 0)
            {
                if (previousData[previousCount - 1] == 0 || inputData[0] == 0)
                    previousCount = 0;
            }


            // tapsCorrectionLength is how far back the oldest tap reaches from an output's own
            // sample. With 5 taps and TapSpace 3 it is 12, so output i begins its window 12
            // samples before input i.
            double[] taps = filterTaps.Taps;
            int tapSpace = filterTaps.TapSpace;
            int tapsLength = filterTaps.Taps.Length;
            int tapsCorrectionLength = (tapsLength - 1) * tapSpace;

            // Slices are ceil(length/4) long. With 10 outputs, step is 3 and the slices are [0,3),
            // [3,6), [6,9) and [9,10). With 2 outputs, workers 2 and 3 get empty ranges, because
            // end is clamped to the length and start lies past it.
            int step = (outputData.Length - 1) / ConcurrentTaskCount + 1;
            int start = taskNo * step;
            int end = Math.Min((taskNo + 1) * step, outputData.Length);

            // fixed pins the arrays for the pointer walks below. A null previousData gives a null
            // pointer that is never read: previousCount is then 0, so the leading loops move
            // inputStartIndex up to 0, or use up the slice, before any history read.
            fixed (double* pOutputData = outputData)
            fixed (double* pInputData = inputData)
            fixed (double* pPreviousData =  previousData)
            {
                // pOutE begins at the slice's last output and is pulled back over outputs that
                // have no usable newest sample. Everything after its final position keeps the 0
                // written here, and the accumulation loops stop at it.
                double* pOutE = pOutputData + end - 1;

                // Outputs whose own newest sample lies past the end of the input are written 0
                // first. inputEndIndex follows that newest-sample index down as pOutE moves.
                int inputEndIndex = inputSkipCount + end - 1;
                while (inputEndIndex >= inputCount)//後半分ゼロ処理
                {
                    *pOutE-- = 0;
                    --inputEndIndex;
                }

                // Trailing outputs whose newest input sample is zero are also written 0, stopping
                // at the first nonzero sample. The walk is bounded by the array start rather than
                // by start. Any slot it reaches has a zero newest sample, so the worker owning
                // that slot writes 0 there as well.
                double* pInE = pInputData + inputEndIndex;
                while (pOutE >= pOutputData)
                {
                    if (*pInE != 0)
                        break;

                    *pOutE-- = 0;

                    --pInE;

                }

                // pOutI walks forward from the slice start, and inputStartIndex is the oldest
                // sample used by the output at pOutI. pPrS points one past the last usable history
                // sample, so negative indices address previousData counted from its end.
                double* pOutI = pOutputData + start;
                double* pPrS = pPreviousData + previousCount;
                double* pPrI;
                double* pInI;

                // Example: skip 0, start 0, tapsCorrectionLength 4 and a 2-sample history. Outputs
                // 0 and 1 need samples -4 and -3, which do not exist, so they become 0. Output 2
                // starts reading at previousData[0].
                int inputStartIndex = inputSkipCount + start - tapsCorrectionLength;
                if (inputStartIndex < 0)
                {
                    while (inputStartIndex < -previousCount && pOutI <= pOutE)//前半分ゼロ処理(前回データがある場合はスキップ)
                    {
                        *pOutI++ = 0;
                        ++inputStartIndex;
                    }
                    pPrI = pPrS + inputStartIndex;

                    // Leading outputs whose oldest sample is a zero in the history are also 0. The
                    // loop stops at the first nonzero history sample or when the slice is used up.
                    while (inputStartIndex < 0 && pOutI <= pOutE)//前半分ゼロ処理
                    {
                        if (*pPrI != 0)
                            break;

                        *pOutI++ = 0;
                        ++inputStartIndex;
                        ++pPrI;
                    }
                }
                // When the oldest sample already lies inside the input, leading zeros there are
                // skipped the same way. Afterwards pOutI is the first output with a nonzero oldest
                // sample, and inputStartIndex is that sample's index.
                if (inputStartIndex >= 0)
                {
                    pInI = pInputData + inputStartIndex;
                    while (pOutI <= pOutE)
                    {
                        if (*pInI != 0)
                            break;

                        *pOutI++ = 0;
                        ++pInI;
                        ++inputStartIndex;
                    }
                }

                // Accumulation runs tap by tap rather than output by output. Each nonzero tap adds
                // Taps[k] times a shifted run of samples to every remaining output of the slice.
                // This relies on those outputs starting at 0, which holds for the freshly
                // allocated arrays that every caller in this file passes.
                fixed(double* pTaps = taps)
                {
                    double* pTapsS = pTaps + tapsLength - 1;
                    double* pTapsI = pTaps;

                    while (pTapsI <= pTapsS)
                    {
                        // Zero taps are skipped entirely, but inputStartIndex still advances by
                        // TapSpace so the next tap lines up with its own delay.
                        if (*pTapsI != 0)
                        {
                            double* pOutI2 = pOutI;
                            int inputStartIndex2 = inputStartIndex;

                            pPrI = pPrS + inputStartIndex;

                            // For outputs whose sample for this tap lies before the input, the
                            // product comes from previousData. Once the index reaches 0, the rest
                            // of the run reads the input directly, so every output gets exactly
                            // one term per nonzero tap.
                            while (pOutI2 <= pOutE && inputStartIndex2 < 0)
                            {
                                *pOutI2 += *pTapsI * *pPrI;

                                ++pOutI2;
                                ++pPrI;
                                ++inputStartIndex2;
                            }
                            pInI = pInputData + inputStartIndex2;
                            while (pOutI2 <= pOutE)
                            {
                                *pOutI2 += *pTapsI * *pInI;
                                ++pOutI2;
                                ++pInI;
                            }
                        }
                        ++pTapsI;
                        inputStartIndex += tapSpace;
                    }
                }
            }
        }

        /// <summary>
        /// 通常Filter演算（１階層）を並行計算する
        /// </summary>
        /// <param name="outputData">結果</param>
        /// <param name="taskNo">並行タスクのNoを与えて３階層目をどこまで処理するか指示するts</param>
        /// <param name="inputData">入力値</param>
        /// <param name="previousData">直前のパターンのFilter演算用入力値</param>
        /// <param name="filterTaps">Filter演算に必要な情報</param>
        /// <param name="inputSkipCount">入力値のスキップしている個数</param>
        /// <remarks>
        /// 入力値の末尾の前回分を除いて処理する場合、previousDataに前回分を、inputSkipCountは0に指定する
        /// 入力値の末尾の今回分を除いて処理する場合、nextDataに今回分を、末尾の前回分も処理する場合にinputSkipCountを指定できる
        /// </remarks>
        private static void CalcNormalFilterProcess(double[] outputData, int taskNo,
            double[] inputData, double[] previousData, double[] nextData, IFilterTaps filterTaps, int inputSkipCount)
        {
            // Computes a centered FIR for outputs taskNo, taskNo+4, taskNo+8 and so on. Output j
            // sums Taps[k] times the sample at j + inputSkipCount - HeadDSPLength + k*TapSpace.
            // Negative indices read previousData from its end, and indices past the input read
            // nextData from its start. Empty input leaves outputData untouched.
            int inputCount = inputData.Length;
            if (inputCount == 0)
                return;

            // Each neighbour is joined only across a nonzero seam: previousData needs its last
            // sample and the input's first sample nonzero, and nextData needs the input's last
            // sample and its own first sample nonzero. Otherwise that neighbour is ignored, and
            // the outputs needing it are trimmed to 0 below.
            int previousCount = previousData != null ? previousData.Length : 0;
            int nextCount = nextData != null ? nextData.Length : 0;
            if (previousCount > 0)
            {
                if (previousData[previousCount - 1] == 0 || inputData[0] == 0)
                    previousCount = 0;
            }
            if (nextCount > 0)
            {
                if (inputData[inputCount - 1] == 0 || nextData[0] == 0)
                    nextCount = 0;
            }

            // headLength is how many samples before its own position an output's window starts,
            // and tailLength how many after it the window reaches. Together they decide which
            // outputs near each end need a neighbour.
            double[] taps = filterTaps.Taps;
            int tapSpace = filterTaps.TapSpace;
            int tapsLength = filterTaps.Taps.Length;
            int headLength = filterTaps.HeadDSPLength;
            int tailLength = filterTaps.TailDSPLength;

            // endIndex starts at the largest index in this worker's residue class. With 10
            // outputs, worker 1 starts at 8+1=9. Worker 3 starts at 11, which is out of range and
            // is stepped down to 7 by the first branch.
            int endIndex = outputData.Length / ConcurrentTaskCount * ConcurrentTaskCount + taskNo;
            while (endIndex >= 0)
            {
                if (endIndex >= outputData.Length)
                {
                    endIndex -= ConcurrentTaskCount; continue;
                }

                // nextIndex is the newest sample the output needs. From the end backward, outputs
                // are set to 0 while that sample is zero or missing, meaning past the input and
                // not inside a kept nextData. The first output with a nonzero newest sample ends
                // the trim.
                int nextIndex = endIndex + inputSkipCount + tailLength;
                if (nextIndex >= inputCount)
                {
                    int nextIndex2 = nextIndex - inputCount;
                    if (nextIndex2 < nextCount && nextData[nextIndex2] != 0)
                        break;
                }
                else if (inputData[nextIndex] != 0)
                    break;

                outputData[endIndex] = 0;
                endIndex -= ConcurrentTaskCount;
            }

            // Leading trim: from taskNo upward, outputs are 0 while their oldest sample is zero or
            // lies before the kept history. previousStartIndex maps a negative index into
            // previousData from its end, and a negative result means no such sample exists.
            int startIndex = taskNo;
            for (; startIndex <= endIndex; startIndex += ConcurrentTaskCount)
            {
                int inputStartIndex = startIndex + inputSkipCount - headLength;
                if (inputStartIndex < 0)
                {
                    int previousStartIndex = inputStartIndex + previousCount;
                    if (previousStartIndex >= 0 && previousData[previousStartIndex] != 0)
                        break;
                }
                else if (inputData[inputStartIndex] != 0)
                    break;

                outputData[startIndex] = 0;
            }

            // Outputs between the two trims are computed directly. The trims guarantee that the
            // first computed output's oldest sample exists and is nonzero, and that the last
            // computed output's newest sample exists.
            for (; startIndex <= endIndex; startIndex += ConcurrentTaskCount)
            {
                double outSample = 0;
                int hN = 0;
                int startIndex2 = startIndex + inputSkipCount - headLength;
                int endIndex2 = startIndex + inputSkipCount + tailLength;

                // hN counts the taps already applied, so across the history, input and next-data
                // loops each tap is used once. The loops switch source as startIndex2 crosses 0
                // and then inputCount.
                while (startIndex2 < 0)
                {
                    outSample += taps[hN] * previousData[startIndex2 + previousCount];//Filter演算（前回分）

                    ++hN;
                    startIndex2 += tapSpace;
                }
                // endIndex2, the newest sample, decides whether any tap can reach past the input.
                // Only then is the three-source path taken; otherwise every remaining tap reads
                // the input.
                if (endIndex2 >= inputCount)
                {
                    while (startIndex2 < inputCount)
                    {
                        outSample += taps[hN] * inputData[startIndex2];//Filter演算（今回分）

                        ++hN;
                        startIndex2 += tapSpace;
                    }
                    while (hN < tapsLength)
                    {
                        outSample += taps[hN] * nextData[startIndex2 - inputCount];//Filter演算（次回分）

                        ++hN;
                        startIndex2 += tapSpace;
                    }
                }
                else
                {
                    while (hN < tapsLength)
                    {
                        outSample += taps[hN] * inputData[startIndex2];//Filter演算（今回分）

                        ++hN;
                        startIndex2 += tapSpace;
                    }
                }
                outputData[startIndex] = outSample;
            }
        }
        #endregion

        /// <summary>
        /// みなし仕様制約のFilter演算
        /// </summary>
        /// <param name="currentData">入力データ</param>
        /// <param name="previousData">直前のパターンのFilter演算用入力値</param>
        /// <param name="filterTaps">Filter演算に必要な情報</param>
        public static double[] CalcDSPAdjustFilterProcess(double[] currentData, double[] previousData, IFilterTaps filterTaps)
        {
            // Null or empty data, or missing taps, returns currentData itself rather than a copy,
            // so a caller may get back the very array it passed.
            if (currentData == null || currentData.Length == 0 || filterTaps == null)
                return currentData;

            // output starts as all zeros, which the tap-by-tap accumulation of the private
            // overload requires.
            double[] output = new double[currentData.Length];

            #region ### 続きのFilter演算（Task） ###
            // Workers 1 to 3 run as tasks and worker 0 runs on the calling thread. WaitAll must
            // complete before output is returned, because each worker is still filling its own
            // slice of it.
            Action<object> action = state => CalcDSPAdjustFilterProcess(output, (int)state, currentData, previousData, filterTaps, 0);
            List<System.Threading.Tasks.Task> tasks = new List<System.Threading.Tasks.Task>(4);
            for (int i = 1; i < ConcurrentTaskCount; i++)
                tasks.Add(System.Threading.Tasks.Task.Factory.StartNew(action, i));
            action(0);
            System.Threading.Tasks.Task.WaitAll(tasks.ToArray());
            #endregion

            return output;
        }

        /// <summary>
        /// 通常のFilter演算
        /// </summary>
        /// <param name="currentData">入力データ</param>
        /// <param name="previousData">直前のパターンのFilter演算用入力値</param>
        /// <param name="nextData">直後のパターンのFilter演算用入力値</param>
        /// <param name="filterTaps">Filter演算に必要な情報</param>
        public static double[] CalcNormalFilterProcess(double[] currentData, double[] previousData, double[] nextData, IFilterTaps filterTaps)
        {
            // Null or empty data, or missing taps, returns currentData itself unchanged. Otherwise
            // the four workers fill interleaved indices of a new array.
            if (currentData == null || currentData.Length == 0 || filterTaps == null)
                return currentData;

            double[] output = new double[currentData.Length];

            #region ### 続きのFilter演算（Task） ###
            // Same worker layout as the causal version: tasks 1 to 3 plus an inline worker 0, all
            // finished before the array is returned.
            Action<object> action = state => CalcNormalFilterProcess(output, (int)state, currentData, previousData, nextData, filterTaps, 0);
            List<System.Threading.Tasks.Task> tasks = new List<System.Threading.Tasks.Task>(4);
            for (int i = 1; i < ConcurrentTaskCount; i++)
                tasks.Add(System.Threading.Tasks.Task.Factory.StartNew(action, i));
            action(0);
            System.Threading.Tasks.Task.WaitAll(tasks.ToArray());
            #endregion

            return output;
        }

        /// <summary>
        /// チャンネル全体に一括Filter演算
        /// </summary>
        /// <param name="waveformDatas">入力データ</param>
        /// <param name="filterTaps">Filter演算に必要な情報</param>
        /// <param name="optimizePhase">位相を改善するか否か</param>
        public static double[][] CalcWaveformFilterProcess(double[][] waveformDatas, IFilterTaps filterTaps, bool optimizePhase = true)
        {
            // Filters consecutive segments as one stream. Each segment's raw samples are the
            // history for the next segment, so the causal filter runs across segment seams. The
            // first segment has no history, and null inputs or taps return waveformDatas itself.
            if (waveformDatas == null || filterTaps == null)
                return waveformDatas;

            double[][] output = new double[waveformDatas.Length][];
            double[] preData = null;

            for (int i = 0; i < waveformDatas.Length; i++)
            {
                // preData holds the unfiltered segment, because the causal filter expects raw
                // previous input as its history.
                output[i] = CalcDSPAdjustFilterProcess(waveformDatas[i], preData, filterTaps);
                preData = waveformDatas[i];
            }



            // Phase optimization shifts every filtered segment left by TailDSPLength samples and
            // fills its end with the first TailDSPLength filtered samples of the next segment,
            // cancelling that much delay. Example: length 8 and TailDSPLength 2 give new segment i
            // = old i [2..7] followed by old i+1 [0..1]. The last segment ends in two zeros.
            if (optimizePhase)
            {
                // Every segment is taken to have the first segment's length, and TailDSPLength
                // must not exceed it, or the Array.Copy calls throw.
                int oneLength = waveformDatas.First().Length;
                int delayLength = filterTaps.TailDSPLength;
                double[] postData = new double[delayLength];

                // Walking backward lets postData carry the unshifted head of segment i+1 into
                // segment i. postData is refilled from currentData, the unshifted output, before
                // output[i] is replaced.
                for (int i = waveformDatas.Length - 1; i >= 0; i--)
                {
                    double[] currentData = output[i];
                    double[] opCombine = new double[oneLength];
                    Array.Copy(postData, 0, opCombine, oneLength - delayLength, delayLength);
                    Array.Copy(currentData, delayLength, opCombine, 0, oneLength - delayLength);
                    Array.Copy(currentData, 0, postData, 0, delayLength);
                    output[i] = opCombine;
                }
            }
            return output;
        }
        #endregion

        /// <summary>
        /// 高速パターンロックのサンプリングデータを位相順に並び替えたサンプリングデータへ変換する
        /// </summary>
        /// <remarks>
        ///  変換前：サンプリング順に並んだデータ
        ///  変換後：位相順に並んだデータ（高速パターンロックでは位相が入れ替わっているケースが存在する）
        ///  変換に使う従前のデータは、中央UIから1UI分の前後を使うので、位相配列が0-1になるまではスルー
        /// </remarks>
        /// <typeparam name="T"></typeparam>
        /// <param name="mainData">配列（位相が0-1になるもののみ）</param>
        /// <param name="phaseFactor">位相係数</param>
        public static T[] ConvertFastPatternLockModeBuffer<T>(T[] mainData, IPhaseFactor phaseFactor)
        {
            // Places each sample at the slot given by its phase within one UI, scaled to the array
            // length, so the samples end up in phase order. GetPhaseUI must return values in
            // [0,1), or the index leaves the array. A taken slot pushes the sample to the next
            // free one, wrapping to 0. Since slots and samples are equal in number, each slot is
            // filled once. Example: length 4 and phases 0.1, 0.6, 0.15, 0.9 give slots 0, 2, 1 and
            // 3.
            int arrayLength = mainData.Length;
            T[] resultData = new T[arrayLength];
            bool[] isDataModified = new bool[arrayLength];

            for (int i = 0; i < arrayLength; i++)
            {
                int index = (int)(phaseFactor.GetPhaseUI(i) * mainData.Length);
                while (isDataModified[index] == true)
                {
                    index++;
                    if (index >= arrayLength)
                        index = 0;
                }
                resultData[index] = mainData[i];
                isDataModified[index] = true;
            }
            return resultData;
        }

        /// <summary>
        /// 前回計測結果を接続したデータを作成する
        /// </summary>
        /// <param name="sampleData">計測データ</param>
        /// <param name="previousData">直前のパターンの計測データ</param>
        /// <param name="filterTaps">Filter演算に必要な情報</param>
        public static double[] CreateDSPAreaAdjustedData(double[] sampleData, double[] previousData, IFilterTaps[] filterTaps)
        {
            // Prepends the last k samples of the previous pattern, where k is the sum of
            // TailDSPLength over all layers, then cuts back to the original length, so sampleData
            // shifts later by k. Short history is zero-padded on the left, and null history
            // becomes k zeros. Example: tails 2 and 3 with length 8 give previous[-5..-1] followed
            // by sampleData[0..2].
            int tapsLength = filterTaps.Sum(taps => taps.TailDSPLength);
            IEnumerable<double> opPreviousData;
            if (previousData == null)
                opPreviousData = new double[tapsLength];
            else if (tapsLength > previousData.Length)
                opPreviousData = new double[tapsLength - previousData.Length].Concat(previousData);
            else
                opPreviousData = previousData.Skip(previousData.Length - tapsLength);
            return opPreviousData.Concat(sampleData).Take(sampleData.Length).ToArray();
        }

        #region ### 高速サーチ用サンプリングデータ演算 ###

        /// <summary>
        /// 測定データからラインスペクトル除去を実施して帯域制御する
        /// </summary>
        /// <param name="rawData">生データ</param>
        /// <param name="filteredData">入力：バタワースフィルタの係数演算値　出力：効果後の测定データ</param>
        /// <param name="dataRate_Hz">レート[Hz]</param>
        /// <param name="filterParameter">バタワースフィルタ情報</param>
        public static void SeparateLineSpectrum(double[] rawData, double[] filteredData, double dataRate_Hz, FilterParameter filterParameter)
        {
            // filteredData is left untouched when the lengths differ, when filteredData is all
            // zero, or when no bin falls inside the analysed band.
            if (rawData.Length != filteredData.Length)
                return;

            int Len = rawData.Length;

            /// ###　FFTゲイン　###
            double N = Len;
            double GainFFT = N;
            // The nonzero span of filteredData is remembered so the result can be cut back to it
            // after the inverse transform.
            int start_index = Array.FindIndex(filteredData, sample => sample != 0);
            int end_index = Array.FindLastIndex(filteredData, sample => sample != 0);

            if (end_index == -1)
                return;

            double[] OutDataRIndex = new double[Len];
            double[] OutDataIIndex = new double[Len];

            /// ###　原信号のFFT計算 & ラインスペクトル除去　###
            AppMngWrapper.fft(rawData, OutDataRIndex, OutDataIIndex, Len);

            // fMin is the bin spacing, 8*dataRate_Hz/N. Example: N = 1000 and 25e9 Hz give 0.2e9
            // Hz per bin. With the 40e9 Hz cutoff, bins 200 to 800 are analysed.
            double DataRate = N / (dataRate_Hz * 8);

            double fMin = 1 / DataRate;
            double cutoffFrequency = ScopeChannelData.Is53GBdDigitalFilter(filterParameter) || ScopeChannelData.Is112GBdDigitalFilter(filterParameter)
                                     ? 70 * 1e9 : 40 * 1e9;


            // The band runs from cutoffFrequency up to the mirror point fMin*N minus
            // cutoffFrequency, so it covers both halves of the spectrum symmetrically and excludes
            // the region around DC.
            double maxDataFreq = fMin * N - cutoffFrequency;
            double?[] Gain = new double?[Len];
            double Gainwk;
            double gainwkr, gainwki;
            double thresh;
            int i;

            for (i = 0; i < Len; i++)
            {
                double getfre = i * fMin;
                if (getfre >= cutoffFrequency && getfre <= maxDataFreq)
                {
                    // In-band bins are scaled by N and stored back, and their power in dB goes
                    // into Gain. Out-of-band bins keep null in Gain.
                    gainwkr = OutDataRIndex[i] * GainFFT;
                    gainwki = OutDataIIndex[i] * GainFFT;
                    Gainwk = gainwkr * gainwkr + gainwki * gainwki;
                    Gain[i] = 10 * Math.Log10(Gainwk);
                    OutDataRIndex[i] = gainwkr;
                    OutDataIIndex[i] = gainwki;
                }
            }

            // Average over double? values skips nulls, so the mean covers only in-band bins. The
            // threshold below marks bins at least 20 dB above that mean as line spectra.
            if (Gain.Any(gain => gain.HasValue))
                Gainwk = Gain.Average().Value;
            else
                return;

            /// ###　フィルターかけて除去されたFFTのパワー情報の逆FFT計算　###
            double[] outDataRwk = new double[Len];
            double[] outDataIwk = new double[Len];

            /// ###　Filter後のデータのFFT計算　###
            AppMngWrapper.fft(filteredData, outDataRwk, outDataIwk, Len);

            thresh = Gainwk + 20;
            // A null Gain never compares as >= thresh, so out-of-band bins always keep the
            // filtered spectrum. Line-spectrum bins take the raw spectrum instead, divided by N to
            // undo the earlier scaling.
            for (i = 0; i < Len; i++)
            {
                if (Gain[i] >= thresh)
                {
                    outDataRwk[i] = OutDataRIndex[i] / GainFFT;
                    outDataIwk[i] = OutDataIIndex[i] / GainFFT;
                }
            }

            //　メモリリーク対策
            Gain = null;
            OutDataIIndex = null;
            OutDataRIndex = null;

            Array.Clear(filteredData, 0, Len);
            /// ###　フィルターかけて除去されたFFTのパワー情報の逆FFT計算　###
            AppMngWrapper.ifft(outDataRwk, outDataIwk, filteredData, Len);

            /// ###　Filtered前後のDataの計算終了　###

            for (int indexX = 0; indexX < start_index; indexX++)
            {
                filteredData[indexX] = 0;
            }
            for (int indexX = end_index + 1; indexX < Len; indexX++)
            {
                filteredData[indexX] = 0;
            }
        }
        #endregion

        #region ### RIN用波形計算 ###


        /// <summary>
        /// P0,P3データ切り出し
        /// </summary>
        /// <param name="RawSamplingData">測定データ</param>
        /// <param name="ch">チャンネル数</param>
        public static void CalcRINSampleData(double[] RawSamplingData,Scope.SignalType signalType,int P0MaxLength,int P3MaxLength,int P0MinLength,int P3MinLength,int[] CapturedIndex,int[] SymbolPattern, out double[] P0SampleData,out double[] P3SampleData)
        {
            
            // Finds runs of symbol 0 and runs of the target symbol (1 for NRZ, 3 otherwise) whose
            // lengths lie within the given bounds. For each run it takes four raw samples around
            // the capture point of the run's centre symbol and outputs them with their mean
            // removed.
            int targetData=1; //NRZは1PAM
            if(!signalType.IsNRZ()){
                targetData = 3; //PAM4は3
            }


            /// ####  変数初期化  ######
            int p3Count = 1;
            int p0Count = 1;
            List<int> p3Pointer = new List<int>();
            List<int> p0Pointer = new List<int>();

            
            /// ####  Pattern走査  ######
            for (int i = 1; i < SymbolPattern.Length - 1; i++)
            {
                // Only symbols 1 to length-2 are scanned, because each test reads both neighbours.
                // A run that reaches the last symbol is therefore never recorded.
                if(SymbolPattern[i] == 0){
                    p3Count = 1;

                    if(SymbolPattern[i-1] == 0){
                        p0Count++;
                        // A run is recorded at its last symbol, where the next symbol differs, if
                        // its length lies within [P0MinLength, P0MaxLength]. A one-symbol run
                        // never reaches this test, because the test requires the previous symbol
                        // to match.
                        if(SymbolPattern[i+1] != 0 && p0Count >= P0MinLength && p0Count <= P0MaxLength){
                            // Centre index examples: a run of 5 ending at 10 covers 6..10 and
                            // records 8. A run of 4 ending at 10 covers 7..10 and records 9, the
                            // later of its two middle symbols.
                            if(p0Count % 2 == 0){
                                p0Pointer.Add(i - p0Count/2 + 1);//Symbolの中心位置
                            }else{
                                p0Pointer.Add(i - p0Count/2);//Symbolの中心位置
                            }
                        }
                    }
                }else if(SymbolPattern[i] == targetData){
                    p0Count = 1;
                    if(SymbolPattern[i-1] == targetData){
                        p3Count++;
                        if(SymbolPattern[i+1] != targetData && p3Count >= P3MinLength && p3Count <= P3MaxLength){
                            if(p3Count % 2 == 0){
                                p3Pointer.Add(i - p3Count/2 + 1);//Symbolの中心位置
                            }else{
                                p3Pointer.Add(i - p3Count/2);//Symbolの中心位置
                            }
                        }
                    }
                }else{
                    p0Count = 1;
                    p3Count = 1;
                }
                
            }

            
            // Each recorded run reserves four slots. Window samples outside RawSamplingData are
            // skipped, which leaves zeros at the end of the array.
            P0SampleData = new double[p0Pointer.Count * 4];
            P3SampleData = new double[p3Pointer.Count * 4];
            double[] ave;
            

            /// ####  P0データ切り出し  ######
            int index4P0=0;
            for (int i = 0; i < p0Pointer.Count; i++)
            {
                // The window is the captured sample of the centre symbol, plus two samples before
                // it and one after.
                int startIndex = CapturedIndex[p0Pointer[i]] - 2;
                int pointer = 0;
                ave = new double[] { 0, 0 };
                int num = 0;

                // Mean over the in-range window samples. num stays 0 only when the whole window is
                // out of range, and then nothing is written for that run.
                for (int j = 0; j < 4; j++)
                {
                    //avarage 
                    pointer = startIndex + j;
                    if (pointer >= 0 && pointer < RawSamplingData.Length)
                    {
                        ave[0] += RawSamplingData[pointer];
                        ave[1] += RawSamplingData[pointer];
                        num++;
                    }
                }

                // get average
                if (num != 0)
                {
                    ave[0] /= num;
                    ave[1] /= num;
                }

                for (int j = 0; j < 4; j++)
                {
                    
                    pointer = startIndex + j;
                    if (pointer >= 0 && pointer < RawSamplingData.Length)
                    {
                        // index4P0 advances only for in-range samples, so the outputs are packed
                        // without gaps.
                        P0SampleData[index4P0] = RawSamplingData[pointer] - ave[0];
                        index4P0++;
                    }
                }

            }


            /// ####  P3データ切り出し  ######

            int count4P3 = 0;
            for (int i = 0; i < p3Pointer.Count; i++) 
            {
                // Same windowing and mean removal as for the symbol-0 runs, applied to the
                // target-level runs, with count4P3 packing the outputs.
                int startIndex = CapturedIndex[p3Pointer[i]] - 2;
                int pointer = 0;
                ave = new double[]{0,0};
                int num = 0;

                for (int j = 0; j < 4; j++)
                {
                    //avarage 
                    pointer = startIndex + j;
                    if (pointer >= 0 && pointer < RawSamplingData.Length)
                    {
                        ave[0] += RawSamplingData[pointer];
                        ave[1] += RawSamplingData[pointer];
                        num++;
                    }
                }

                // get average
                if (num != 0)
                {
                    ave[0] /= num;
                    ave[1] /= num;
                }

                for (int j = 0; j < 4; j++)
                {
                   
                    pointer = startIndex + j;
                    if (pointer >= 0 && pointer < RawSamplingData.Length)
                    {
                        
                        P3SampleData[count4P3] = RawSamplingData[pointer] - ave[0];
                        count4P3++;
                    }
                }
            }
        }
        #endregion


        #region ### サンプリングデータ判定演算 ###

        /// <summary>
        /// サンプリングデータを元にシンボルパターンを作成する
        /// </summary>
        /// <param name="centerUI">中央UI</param>
        /// <param name="levels">尤度の数</param>
        /// <param name="sampleData">サンプリングデータ</param>
        /// <param name="phaseFactor">位相係数</param>
        public static PatternResult CalculateSymbolPattern(double centerUI, double[] levels, double[] sampleData, IPhaseFactor phaseFactor)
        {
            // Decides one symbol per UI. It starts from the sample whose phase is nearest centerUI
            // and accepts one sample per UI, either by phase window or forced after SamplePerUI
            // samples without a match. For each it records the position, an interpolated value,
            // the level index and an uncertainty flag. Samples outside the nonzero span of
            // sampleData give pattern -1.
            int symbolCount = phaseFactor.GetSymbolCount(sampleData.Length);
            PatternResult result = new PatternResult(symbolCount);

            double startThreshold, endThreshold;
            bool endSetFlag = false, startSetFlag = false;

            // The acceptance window is one sample period wide and centred on centerUI, in UI phase
            // units that wrap at 1.
            double patternUnitPhase = 1d / phaseFactor.SamplePerUI;

            //中央UI開始位置を作成
            startThreshold = centerUI - patternUnitPhase / 2;
            // A window edge outside [0,1) is wrapped and flagged, and a flagged window is tested
            // as "at or after start, or before end". Example: centerUI 0.02 with 8 samples per UI
            // gives start 0.9575 after wrapping and end 0.0825.
            if (startThreshold < 0)
            {
                ++startThreshold;
                startSetFlag = true;
            }

            //中央UI終了位置を作成
            endThreshold = centerUI + patternUnitPhase / 2;
            if (endThreshold >= 1)
            {
                --endThreshold;
                endSetFlag = true;
            }


            #region  シンボル位置判別用閾値
            //加工用閾値位置、横セグメント用
            double[][] levelsIndex = new double[levels.Length][];
            // Each level gets a band reaching Tmp/3 to both sides, where Tmp is half the mean
            // level spacing. Example: levels 0, 1, 2, 3 give Tmp 0.5 and bands of about ±0.1667. A
            // single level leaves Tmp at 0.
            int levelCount = levels.Length;
            //加工用閾値位置、縦のセグメントと判別レベルの計算用
            double LevelDif = levels[levels.Length - 1] - levels[0];
            double Tmp = 0;
            if (levels.Length >= 2) Tmp = LevelDif / (levels.Length - 1) / 2;
            for (int i = 0; i < levels.Length; i++)
            {
                levelsIndex[i] = new double[2];
                //レベルによってサンプリングの閾値を調整
                levelsIndex[i][0] = levels[i] - Tmp / 3;
                levelsIndex[i][1] = levels[i] + Tmp / 3;
            }
            #endregion

            #region  測定データの開始点と終了点を探す
            // The nonzero span of sampleData decides where the three-point average may be taken.
            // With no nonzero sample, the start is set past the end and the end stays -1, so every
            // symbol becomes -1.
            int startThresholdIndex = Array.FindIndex(sampleData, sample => sample != 0);
            int endThresholdIndex = Array.FindLastIndex(sampleData, sample => sample != 0);
            if (startThresholdIndex == -1)
                startThresholdIndex = sampleData.Length;
            #endregion

            #region  開始点を探す
            // Among the first SamplePerUI samples, picks the one with the smallest circular phase
            // distance to centerUI. Distances are folded into [-0.5, 0.5) before the absolute
            // value is taken.
            int minIndex = 0;
            double minValue = 1.0;
            for (int i = 0; i < phaseFactor.SamplePerUI; i++)
            {
                double tmpValue = phaseFactor.GetPhaseUI(i) - centerUI;

                if (tmpValue < -0.5)
                    tmpValue += 1;
                if (tmpValue >= 0.5)
                    tmpValue -= 1;
                tmpValue = Math.Abs(tmpValue);

                if (tmpValue < minValue)
                {
                    minValue = tmpValue;
                    minIndex = i;
                }
            }
            #endregion

            //パターンピッチ追跡用
            int symbolIndex = 0;
            // offsetIndex counts samples since the last accepted one, starting at 1. A missed
            // phase match is covered by forcing an acceptance once it reaches SamplePerUI.
            int offsetIndex = 1;

            #region  中央UIのサンプリング位置を求める
            for (int i = minIndex; i < sampleData.Length; i++)
            {
                double curPhaseUI = phaseFactor.GetPhaseUI(i);
                /// ### ダイレイ系ノイズ発生時の値も含んでいる 
                if (!startSetFlag && !endSetFlag && (startThreshold <= curPhaseUI && curPhaseUI < endThreshold) ||
                    !startSetFlag && endSetFlag && ((startThreshold <= curPhaseUI) || (curPhaseUI < endThreshold)) ||
                    startSetFlag && !endSetFlag && ((startThreshold <= curPhaseUI) || (curPhaseUI < endThreshold)) ||
                    (offsetIndex >= phaseFactor.SamplePerUI) || //クロック信号の取得漏れをオフセットで追跡
                    i == sampleData.Length - 1 && symbolIndex < symbolCount && offsetIndex >= phaseFactor.SamplePerUI - 1 || // 測定データ終了点
                    i == minIndex)
                {
                    // Stops once symbolCount symbols are recorded. Reaching the end of the data
                    // first leaves the later entries as PatternResult created them.
                    if (symbolIndex >= symbolCount)
                        break;

                    offsetIndex = 1;

                    //### 新しいUI位置で処理する計測データのロケーションを記憶する。 １次元の測定データを想定。　###
                    result.CapturedIndex[symbolIndex] = i;

                    /// ### 中央UIのUI位置を保存(小数点表示)　###
                    double deltaPhase = centerUI - curPhaseUI;
                    double uiWeight = 1d / phaseFactor.SamplePerUI;
                    if (deltaPhase < -1 + uiWeight)
                        deltaPhase += 1;
                    if (deltaPhase >= 1 - uiWeight)
                        deltaPhase -= 1;
                    result.CapturedIndex_d[symbolIndex] = i + deltaPhase * phaseFactor.SamplePerUI;

                    /// 小数点位置線形補完
                    int samplingIndex0 = (int)Math.Floor(result.CapturedIndex_d[symbolIndex]);
                    double interpolationIndex = result.CapturedIndex_d[symbolIndex] - samplingIndex0;
                    int samplingIndex1 = samplingIndex0;
                    int samplingIndex2 = samplingIndex0 + 1;
                    if (samplingIndex1 < 0) samplingIndex1 = 0;
                    if (samplingIndex2 < 0) samplingIndex2 = 0;
                    if (samplingIndex1 >= sampleData.Length) samplingIndex1 = sampleData.Length - 1;
                    if (samplingIndex2 >= sampleData.Length) samplingIndex2 = sampleData.Length - 1;
                    result.SymbolData[symbolIndex] = sampleData[samplingIndex1] * (1.0 - interpolationIndex)
                                                   + sampleData[samplingIndex2] * interpolationIndex;

                    double pointerData;
                    /// ### UIの値と隣のUI のデータを平均する ###
                    if (i > startThresholdIndex && i < endThresholdIndex)
                        pointerData = (sampleData[i - 1] + sampleData[i] + sampleData[i + 1]) / 3;

                    /// ### 測定データの端側を検索するとき ###
                    else if (i == startThresholdIndex || i == endThresholdIndex)
                        pointerData = sampleData[i];

                    // ### 異常判定 ### 
                    else
                    {
                        /// ### 測定データがすべてゼロのとき ###
                        result.SymbolPattern[symbolIndex] = -1;
                        symbolIndex++;
                        continue;
                    }

                    int unclearFlag = 0;
                    int level;

                    /// ### どのシンボルサンプリングレベルに近いかを探す ###
                    for (level = 0; level < levels.Length; level++)
                        if (pointerData <= levels[level])
                            break;

                    // unclearFlag is 1 when the averaged or the raw sample lies above
                    // levels[level] minus the band. It is -1, overriding that, when either lies
                    // below levels[level-1] plus the band. Otherwise it stays 0.
                    if (level < levels.Length)
                    {
                        /// ### 周りのサンプリングとの差分を出力( CLK判別) ###
                        if (pointerData > levelsIndex[level][0] || sampleData[i] > levelsIndex[level][0])
                            unclearFlag = 1;
                    }

                    if (level > 0)
                    {
                        /// ### 周りのサンプリングとの差分を出力( CLK判別) ###
                        if (pointerData < levelsIndex[level - 1][1] || sampleData[i] < levelsIndex[level - 1][1])
                            unclearFlag = -1;/// ### 不確定フラグを検出 ###
                    }

                    result.SymbolPattern[symbolIndex] = level;
                    result.UnclearSymbolFlag[symbolIndex] = unclearFlag;
                    symbolIndex++;

                    // Jumping SamplePerUI-2 ahead, plus the loop's own increment, lands one sample
                    // before the next expected symbol. offsetIndex moves by the same amount. With
                    // 8 samples per UI and an acceptance at 100, sample 107 is tested by phase,
                    // and 108 is accepted unconditionally if 107 was not.
                    i += (int)phaseFactor.SamplePerUI - 2;
                    offsetIndex += (int)phaseFactor.SamplePerUI - 2;
                    continue;
                }
                else
                {
                    offsetIndex++;
                }
            }
            #endregion

            return result;
        }
        #endregion

        #region ### Transition Time演算 ###       
       
        /// <summary>
        /// テストパターンとシンボルレベルからPAM4のPseudo Random Patternの対象長さを割り出す
        /// </summary>
        /// <param name="testPattern">測定シーケンス</param>
        /// <param name="level">シンボルレベル</param>
        public static int GetPAM4SymbolPatternTargetLength(this Scope.TestPattern testPattern, Scope.PAM4Level level)
        {
            // Longer PRBS orders map to longer run lengths. Patterns outside the listed ones use 7
            // for PAM4Level.Three and 6 for any other level.
            switch (testPattern)
            {
                case Scope.TestPattern.PRBS7:
                    return 3;
                case Scope.TestPattern.PRBS9:
                case Scope.TestPattern.PRBS11:
                    return 4;
                case Scope.TestPattern.PRBS13:
                case Scope.TestPattern.PRBS15:
                    return 5;
                default:
                    return level == Scope.PAM4Level.Three ? 7 : 6;
            }
        }

        /// <summary>
        /// Transition Timeを計算する
        /// </summary>
        /// <param name="SamplingData">サンプリングデータの補間演算データ</param>
        /// <param name="patternResult">サンプリングデータより演算で求めたPatternの値</param>
        /// <param name="samplesPerUI">UIに対するサンプリング数</param>
        /// <returns>Rise TimeとFall TimeからなるTransition Timeの構造体</returns> 
        public static TransitionTimes CalculateTransitonTime(double[] SamplingData, PatternResult patternResult, int samplesPerUI)
        {
            //近似的にTransition Timeを計算する。

            TransitionTimes time = new TransitionTimes();
            // Finds the first 0-to-3 run (rise) and the first 3-to-0 run (fall) in the symbol
            // pattern, trying the longest sync string first. It measures each transition's
            // 20%-to-80% crossing distance on a 16x interpolated copy of the samples around it.
            int[] pattern = patternResult.SymbolPattern;
            int[] CapturedIndex = patternResult.CapturedIndex;
            // The sync strings in each array are tried longest first, so the longest matching run
            // is the one measured.
            string[] syncPattern4Rest = new string[] { "00000333333", "000033333", "0003333", "000333" };
            string[] syncPattern4Set = new string[] { "33333000000", "333300000", "3330000", "333000" };

            // func(index, length) measures one transition whose sync string starts at symbol
            // index. It returns 0 whenever the captured indices or the sample data are too short
            // for its windows.
            Func<int, int, double> func = (index, uniqueSymbolLength) =>
            {
                // halfIndex falls inside the first run, and halfIndex + length/2 falls inside the
                // second. For length 11 these are symbols index+2 (a 0) and index+7 (a 3).
                int halfIndex = index + uniqueSymbolLength / 4;
                // multiple is the number of interpolated points per UI after the 16x
                // interpolation.
                int multiple = 16 * samplesPerUI;
                int sampleOffsetIndex = index;
                /// ### 所定の開始位置における測定データ演算値  ###
                /// 中央の位置を取得
                int captureIndex = CapturedIndex[sampleOffsetIndex];



                /// ### 所定の終了位置における測定データ演算値 ###
                /// 中央の位置を取得
                int lastIndex = index + (uniqueSymbolLength - 1);
                // The copied span runs from the first symbol's capture point to one UI past the
                // last symbol's, cut off at the end of SamplingData.
                int pointSpan = CapturedIndex[lastIndex] - captureIndex + samplesPerUI;

                //UIのパターン終端がデータ長を超過した場合
                if (captureIndex + pointSpan > SamplingData.Length)
                    pointSpan = SamplingData.Length - captureIndex;

                double[] tempSamplingData = new double[pointSpan];
                Array.Copy(SamplingData, captureIndex, tempSamplingData, 0, pointSpan);
                double[] interpolationData = DigitalFilter.CalculateInterpolation(16, tempSamplingData); //16倍

                //変化前後のトポロジー解析を行う対象のサンプリングポイント数を設定する
                int flexibleSamplePoint
                    = uniqueSymbolLength < 8 ? samplesPerUI / 2 : samplesPerUI * 2;

                if (CapturedIndex.Length <= halfIndex + uniqueSymbolLength / 2)
                    return 0;

                int start4Rest = CapturedIndex[halfIndex];

                double sum1 = 0;
                if (SamplingData.Length <= start4Rest + flexibleSamplePoint)
                    return 0;

                for (int i = 0; i < flexibleSamplePoint; i++)
                    sum1 += SamplingData[start4Rest + i];
                double val3 = sum1 / flexibleSamplePoint;

                int start4Set = CapturedIndex[halfIndex + uniqueSymbolLength / 2];//符合逆
                if (SamplingData.Length <= start4Set + flexibleSamplePoint)
                    return 0;
                double sum2 = 0;
                for (int i = 0; i < flexibleSamplePoint; i++)
                    sum2 += SamplingData[start4Set + i];
                double val4 = sum2 / flexibleSamplePoint;


                // x is the lower of the two settled levels and y the step between them. So x +
                // 0.2y and x + 0.8y are the 20% and 80% levels for rising and falling edges alike.
                double x = val4 > val3 ? val3 : val4;
                double y = Math.Abs(val4 - val3);


                ///UI周辺の16個のパターンのすべてのビンを比較し始点と終点を割り出し
                int num;
                double minVal;
                int minEndOffset = 0;
                // The search starts length/2 - 1 UIs into the span and covers two UIs, which
                // straddle the boundary between the runs. For length 11 it covers UIs 4 and 5, and
                // the first 3 is symbol 5.
                int shift = uniqueSymbolLength / 2 - 1;

                int skipIndex = 0;

                num = multiple;
                minVal = double.PositiveInfinity;
                for (int j = 0; j < num * 2; j++)
                {
                    int pointer = num * shift + j;
                    if (interpolationData.Length <= pointer)
                        return 0;

                    // Picks the interpolated point nearest the 20% level, and the first point wins
                    // among equal distances. The next loop does the same for the 80% level.
                    double tempVal = Math.Abs(x + y * 0.2 - interpolationData[pointer]);
                    if (tempVal < minVal)
                    {
                        minVal = tempVal;
                        skipIndex = j;
                    }
                }
                minVal = double.PositiveInfinity;
                for (int j = 0; j < num * 2; j++)
                {
                    int pointer = num * shift + j;
                    if (interpolationData.Length <= pointer)
                        return 0;

                    double tempVal = Math.Abs(x + y * 0.8 - interpolationData[pointer]);
                    if (tempVal < minVal)
                    {
                        minVal = tempVal;
                        minEndOffset = j;
                    }
                }

                // 16sample rate offset
                return Math.Abs(minEndOffset - skipIndex) / 16d;
            };

            // Join writes each -1 as the two characters "-1", and removing '-' leaves "1". String
            // positions therefore still match symbol indices, as long as every other value is a
            // single digit.
            string opString = string.Join("", pattern).Replace("-", "");

            int result4Rest = -1;
            int result4Set = -1;
            foreach (string sync in syncPattern4Rest)
            {
                result4Rest = opString.IndexOf(sync);
                if (result4Rest != -1)
                {
                    // Update receives the measured time and the sync string length. A direction
                    // with no match leaves its TransitionTimes entry as constructed.
                    time.RiseTime.Update(func(result4Rest, sync.Length), sync.Length);
                    break;
                }
            }

            foreach (string sync in syncPattern4Set)
            {
                result4Set = opString.IndexOf(sync);
                if (result4Set != -1)
                {
                    time.FallTime.Update(func(result4Set, sync.Length), sync.Length);
                    break;
                }
            }

            return time;
        }
        #endregion

        #region ### サンプリング演算 ###

        /// <summary>
        /// 平均化演算（配列[-range]～[+range]）
        /// </summary>
        /// <param name="inputHistogram">サンプリング演算値</param>
        public static double[] CalculateMovingAverage(long[] inputHistogram, int range)
        {
            // Centered moving average over 2*range+1 bins. The first and last range bins stay 0,
            // because their window would leave the array. Example with range 1: result[i] =
            // (h[i-1] + h[i] + h[i+1]) / 3.
            double[] result = new double[inputHistogram.Length];
            double avg = 0;

            //エッジラインの場合は抜く

            for (int i = range; i < inputHistogram.Length - range; i++)
            {
                avg = 0;
                for (int j = -range; j <= range; j++)
                    avg += inputHistogram[i + j];
                result[i] = avg / (2 * range + 1);
            }

            return result;
        }

        /// <summary>
        /// エリアデータを補完する
        /// </summary>
        /// <param name="histogram">ヒストグラムデータ</param>
        /// <param name="range">許容する最大配列のスパン</param>
        /// <returns>補完したヒストグラムデータ</returns>
        public static double[] CalculateAreaInterporlation(double[] histogram, int range)
        {
            // Keeps only the largest value in each block of range bins, joins the kept peaks with
            // straight lines, then smooths. Example: range 4 and 12 bins give blocks at 0 and 4
            // only, because the loop requires j < 12 - 4. Bins 8 to 11 therefore stay 0.
            double[] histogramCache = (double[])histogram.Clone();
            double[] des = new double[histogramCache.Length];

            int i, j;

            //振れ幅の大きいところを除外
            for (j = 0; j < histogramCache.Length - range; j += range)
            {
                List<double> local_list = histogramCache.ToList().GetRange(j, range);
                // IndexOf returns the first maximum when several values in the block are equal.
                int maxIndex = local_list.IndexOf(local_list.Max());
                for (i = 0; i < range; i++)
                {
                    if (i == maxIndex)
                        des[j + i] = histogramCache[j + i];
                    else
                        des[j + i] = 0;
                }
            }

            //補完
            int sour = 0;
            int evenRange = range / 2;

            double[] after = new double[histogramCache.Length];
            for (i = 0; i < histogramCache.Length; i++)
            {
                // Only values above 0.1 act as anchors. The first filled segment starts at index 0
                // whatever its value, and bins after the last anchor keep their current values.
                if (des[i] > 0.1)
                {
                    for (j = sour + 1; j < i; j++)
                    {
                        // Linear fill between two anchors: with des[2] = 4 and des[6] = 8, bins 3,
                        // 4 and 5 become 5, 6 and 7.
                        double m = des[i] - des[sour];
                        des[j] = des[sour] + m * (j - sour) / (i - sour);
                    }
                    sour = i;
                }
            }

            // Sums 2*(range/2)+1 bins around each bin and divides the sum by range. The first and
            // last range/2 bins stay 0.
            for (i = evenRange; i < histogramCache.Length - evenRange; i++)
            {
                for (j = -evenRange; j <= evenRange; j++)
                    after[i] += des[i + j];
                after[i] /= range;
            }

            des = after;

            return des;
        }

        /// <summary>
        /// 与えられたヒストグラムデータから極地を配列として返す
        /// </summary>
        /// <param name="histogram">ヒストグラムデータ</param>
        /// <param name="direction">極値の探索方向</param>
        /// <returns>極値とbin</returns>
        public static List<Tuple<int, double>> CalculateExtremeIndex(double[] histogram, SamplingDataFunctions.ExtremeDirection direction)
        {
            // Collects local maxima (Upper) or minima (Lower) as (index, value) pairs. A flat top
            // counts when the values after it drop, and its middle index is reported. Example: 1,
            // 3, 3, 3, 2 gives (2, 3), because at i = 1 the run of 3s ends at i+3, which is lower,
            // so i + 3/2 = 2 is added. The first and last bins are never reported.
            List<Tuple<int, double>> localIndexList = new List<Tuple<int, double>>();

            int i;
            if (direction == ExtremeDirection.Upper)
            {
                for (i = 1; i < histogram.Length - 1; i++)
                {
                    if (histogram[i - 1] < histogram[i] && histogram[i + 1] < histogram[i])
                    {
                        localIndexList.Add(new Tuple<int, double>(i, histogram[i]));
                    }
                    else if (histogram[i - 1] < histogram[i] && histogram[i + 1] == histogram[i])
                    {
                        // A plateau that runs to the end of the array, or ends by going the wrong
                        // way, adds nothing. Later bins on the same plateau fail the strict
                        // comparison with their left neighbour, so each plateau is tested once.
                        for (int j = 1; j < histogram.Length - i; j++)
                        {
                            if (histogram[i + j] != histogram[i])
                            {
                                if (histogram[i + j] < histogram[i])
                                    localIndexList.Add(new Tuple<int, double>(i + j / 2, histogram[i + j / 2]));
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                for (i = 1; i < histogram.Length - 1; i++)
                {
                    if (histogram[i - 1] > histogram[i] && histogram[i + 1] > histogram[i])
                    {
                        localIndexList.Add(new Tuple<int, double>(i, histogram[i]));
                    }
                    else if (histogram[i - 1] > histogram[i] && histogram[i + 1] == histogram[i])
                    {
                        for (int j = 1; j < histogram.Length - i; j++)
                        {
                            if (histogram[i + j] != histogram[i])
                            {
                                if (histogram[i + j] > histogram[i])
                                    localIndexList.Add(new Tuple<int, double>(i + j / 2, histogram[i + j / 2]));
                                break;
                            }
                        }
                    }
                }
            }

            return localIndexList;
        }

        /// <summary>
        /// 光源から16タップフィルターを作成
        /// </summary>
        /// <param name="samplingData">サンプリングデータ</param>
        /// <param name="dataRate_kHz">制御信号の割合</param>
        /// <param name="samplesPerUI">1UIあたりのサンプリング</param>
        /// <returns>プリエコライザに必要なTAPの係数</returns>
        public static double[] CalcPreEqualizerTap(double[] samplingData, double dataRate_kHz, int samplesPerUI)
        {
            //フーリエ変換
            double[] outDataRIndex = new double[samplingData.Length];
            double[] outDataIIndex = new double[samplingData.Length];
            AppMngWrapper.fft(samplingData, outDataRIndex, outDataIIndex, samplingData.Length);

            // The frequency of bin i is i times dataRate_kHz/1e6 * samplesPerUI / N, in the unit
            // of dataRate_kHz/1e6. unitLampRatioPerIndex is half of dataRate_kHz/1e6 and scales
            // the frequency fed into the besselFunction response.
            double unitLampSamplePerIndex = dataRate_kHz / 1e6 * samplesPerUI / samplingData.Length;
            double unitLampRatioPerIndex = dataRate_kHz / 1e6 * 0.5;
            double[] peakFilterTaps = new double[samplingData.Length];
            for (int i = 0; i < samplingData.Length; i++)
            {
                // lampSampleGain is the measured power of the bin in dB. A bin with zero power
                // gives negative infinity.
                double lampSamplePower = outDataRIndex[i] * outDataRIndex[i] + outDataIIndex[i] * outDataIIndex[i];
                double lampSampleGain = 10 * Math.Log10(lampSamplePower);

                double freq = i * unitLampSamplePerIndex;
                double normal = 2.703395061 * freq / unitLampRatioPerIndex;
                double besselFunction =
                    10395 / Math.Sqrt(Math.Pow(normal, 12) * 1 + Math.Pow(normal, 10) * 21 + Math.Pow(normal, 8) * 630 +
                                      Math.Pow(normal, 6) * 18900 + Math.Pow(normal, 4) * 496125 +
                                      Math.Pow(normal, 2) * 9823275 + 108056025);
                // Delay is the absolute sinc of the frequency relative to the rate, set to 1 at
                // DC, where the ratio would be 0/0.
                double position = freq / (dataRate_kHz / 1e6) * Math.PI;
                double Delay = position != 0 ? Math.Abs(Math.Sin(position) / position) : 1;

                double bBlock = 20 * Math.Log10(Delay * besselFunction);
                // Each bin holds the target response in dB minus the measured one, that is, the
                // gain needed to reach the target.
                peakFilterTaps[i] = bBlock - lampSampleGain;
            }

            //UI単位に信号を粗くする
            int firIndex;
            int start_index, end_index;
            // The correction is reduced to 16 points. Point 0 blends bins 1 to 3 with weights 0.2,
            // 0.6 and 0.2. Points 1 to 8 average bins (i-1)*N/128 up to (i+1)*N/128, exclusive.
            // Points 9 to 15 mirror points 7 down to 1. Example: with N = 2048, point 3 averages
            // bins 32 to 63.
            firIndex = samplingData.Length / 128; //前後の1UIのデータも使用する
            double[] averageGain = new double[16];
            averageGain[0] = peakFilterTaps[1] * 0.2 + peakFilterTaps[2] * 0.6 + peakFilterTaps[3] * 0.2;
            for (int i = 1; i < averageGain.Length; i++)
            {
                if (i <= averageGain.Length / 2)
                {
                    start_index = (i - 1) * firIndex;
                    end_index = (i + 1) * firIndex;

                    double totalPeak = 0;
                    for (int j = start_index; j < end_index; j++)
                        totalPeak = totalPeak + peakFilterTaps[j];

                    averageGain[i] = totalPeak / (firIndex * 2);
                }
                else
                {
                    averageGain[i] = averageGain[averageGain.Length - i];
                }
            }

            //フィルター係数に変換
            double[] filterIndex = new double[averageGain.Length];
            double[] filterDiff = new double[averageGain.Length];
            double[] filterTaps = new double[averageGain.Length];
            for (int i = 0; i < averageGain.Length; i++)
            {
                // Converts dB to linear amplitude. Point 0 is then replaced by point 1, and the
                // imaginary parts stay 0, so the 16-point inverse transform gives real tap values.
                filterIndex[i] = Math.Pow(10, averageGain[i] / 20);
                filterDiff[i] = 0;
            }

            filterIndex[0] = filterIndex[1];

            //逆フーリエ変換
            AppMngWrapper.ifft(filterIndex, filterDiff, filterTaps, filterTaps.Length);

            // Normalizing the taps to a sum of 1 keeps the DC gain at 1. A zero sum leaves the
            // taps unscaled.
            double sum = filterTaps.Sum();
            if (sum != 0)
            {
                for (int i = 0; i < filterTaps.Length; i++)
                    filterTaps[i] = filterTaps[i] / sum;
            }

            //フィルターの係数を係数とインデックスが反対なので反転処理
            double[] revtaps = new double[16];

            // Swaps the two halves of the 16 taps, so filterTaps[8..15] come first and
            // filterTaps[0..7] follow.
            for (int i = 0; i < revtaps.Length; i++)
            {
                if (i < revtaps.Length / 2)
                    revtaps[i] = filterTaps[i + revtaps.Length / 2];
                else
                    revtaps[i] = filterTaps[i - revtaps.Length / 2];
            }


            return revtaps;
        }

        /// <summary>
        /// シンボルパターンからフィルターをかけた波形を作成する
        /// </summary>
        /// <param name="symbolPattern"></param>
        /// <param name="samplesPerUI"></param>
        /// <returns></returns>
        public static double[] CreateGaussianWaveform(int[] symbolPattern, int samplesPerUI)
        {
            // Builds an ideal staircase, with each symbol/3 held for samplesPerUI samples, then
            // filters it in the frequency domain by the square root of a besselFunction-shaped
            // response.
            double[] filteredIData = new double[symbolPattern.Length * samplesPerUI];
            double[] idealIData = new double[symbolPattern.Length * samplesPerUI];

            for (int i = 0; i < symbolPattern.Length; i++)
            {
                double symbolLevel = symbolPattern[i] / 3d;
                int tmpIndex = i * samplesPerUI;
                for (int j = 0; j < samplesPerUI; j++)
                    idealIData[tmpIndex + j] = symbolLevel;
            }

            // The response covers 2*tapsLength bins. Bins 0 to tapsLength take rate from 0 to 2 in
            // steps of 2/tapsLength, and each bin i above tapsLength copies bin 2*tapsLength+1-i.
            int tapsLength = filteredIData.Length / 2;
            double interval = 2d / tapsLength;
            double rate = 0;

            double[] peakFilterTaps = new double[tapsLength * 2];
            for (int i = 0; i <= tapsLength; i++)
            {
                double normal = 2.703395061 * rate / 0.25;
                peakFilterTaps[i] =
                    10395 / Math.Sqrt(Math.Pow(normal, 12) * 1 + Math.Pow(normal, 10) * 21 + Math.Pow(normal, 8) * 630 +
                                      Math.Pow(normal, 6) * 18900 + Math.Pow(normal, 4) * 496125 +
                                      Math.Pow(normal, 2) * 9823275 + 108056025);
                rate += interval;
            }

            for (int i = tapsLength + 1; i < tapsLength * 2; i++)
                peakFilterTaps[i] = peakFilterTaps[tapsLength + 1 - i + tapsLength];

            double[] outDataRIndex = new double[idealIData.Length];
            double[] outDataIIndex = new double[idealIData.Length];
            AppMngWrapper.fft(idealIData, outDataRIndex, outDataIIndex, idealIData.Length);
            for (int i = 0; i < idealIData.Length; i++)
            {
                // Multiplying the real and imaginary parts by the square root of the response
                // scales the magnitude by it and keeps the phase.
                outDataRIndex[i] = outDataRIndex[i] * Math.Sqrt(peakFilterTaps[i]);
                outDataIIndex[i] = outDataIIndex[i] * Math.Sqrt(peakFilterTaps[i]);
            }
            AppMngWrapper.ifft(outDataRIndex, outDataIIndex, filteredIData, filteredIData.Length);

            return filteredIData;
        }

        /// <summary>
        /// Ceq計算を実施
        /// </summary>
        /// <param name="Tap">32tap配列</param>
        /// <param name="samplingRateHz">サンプリングレート</param>
        /// <param name="cutOffFrequency">カットオフ周波数</param>
        /// <param name="fiberEmulationFilterEnable">ファイバエミュレータンフィルタ情報</param>
        /// <param name="fiberEmulationFilterRate">ファイバエミュレータンフィルタ情報</param>
        /// <returns></returns>
        public static double CalculateCeq(double[] Tap, double samplingRateHz, double cutOffFrequency, bool fiberEmulationFilterEnable, double fiberEmulationFilterRate)
        {
            // Returns the square root of the weighted mean of the tap response power |H|². The
            // weight at each bin is the squared besselFunction response at cutOffFrequency,
            // optionally multiplied by a second one at fiberEmulationFilterRate.
            int len = Tap.Length;

            //FIR変換
            double[] outDataIReal = new double[len];
            double[] outDataIImage = new double[len];

            // ゲインの算出
            double[] outAbs = new double[len];
            double[] al = new double[len];
            double[] f = new double[len];

            // フーリエ変換
            AppMngWrapper.fft(Tap, outDataIReal, outDataIImage, len);

            // FFTゲイン
            outDataIReal = outDataIReal.Select(v => v * len).ToArray();
            outDataIImage = outDataIImage.Select(v => v * len).ToArray();

            double reciprocalOfRootOf2 = 2.113917675;
            for (int i = 0; i < len; i++)
            {
                outAbs[i] = outDataIReal[i] * outDataIReal[i] + outDataIImage[i] * outDataIImage[i];
                // Bin i is given the frequency (i+1) * samplingRateHz / len, so bin 0 sits one
                // spacing above DC. All len bins, including the upper half, take part in the mean.
                f[i] = samplingRateHz / Tap.Length * (i + 1);

                var normal = f[i] / cutOffFrequency * reciprocalOfRootOf2;
                var bessel = 105 / Math.Sqrt(1 * Math.Pow(normal, 8) + 10 * Math.Pow(normal, 6) + 135 * Math.Pow(normal, 4) + 1575 * Math.Pow(normal, 2) + 11025);
                al[i] = bessel * bessel;
            }

            if (fiberEmulationFilterEnable == true)
            {
                for (int i = 0; i < len; i++)
                {
                    // The fiber response is multiplied into al. outAbs and f are recomputed here
                    // with the same values as before.
                    outAbs[i] = outDataIReal[i] * outDataIReal[i] + outDataIImage[i] * outDataIImage[i];
                    f[i] = samplingRateHz / Tap.Length * (i + 1);

                    var normal = f[i] / fiberEmulationFilterRate * reciprocalOfRootOf2;
                    var bessel = 105 / Math.Sqrt(1 * Math.Pow(normal, 8) + 10 * Math.Pow(normal, 6) +
                                               135 * Math.Pow(normal, 4) + 1575 * Math.Pow(normal, 2) + 11025);
                    al[i] *= bessel * bessel;
                }
            }

            double tmp1 = 0;
            double ceq;
            // Dividing by the weight sum makes the result sqrt(sum(al*|H|²) / sum(al)).
            double tmp2 = al.Sum();
            for (int i = 0; i < len; i++)
            {
                tmp1 = tmp1 + al[i] * outAbs[i] / tmp2;
            }

            ceq = Math.Sqrt(tmp1);

            return ceq;
        }

        /// <summary>
        /// 最大周波数の半分でCEQ計算実施(周波数が等間隔)
        /// </summary>
        /// <param name="Tap">32タップ配列</param>
        /// <param name="NormCutoff">標準カットオフ周波数</param>
        /// <param name="fiberEmulationFilterEnable">ファイバエミュレータンフィルタ情報</param>
        /// <param name="fiberEmulationFilterNormCutoff">ファイバエミュレータンフィルタ情報</param>
        /// <returns></returns>
        public static double CalcCeqAtNormalizedFrequency(double[] Tap, double NormCutoff, bool fiberEmulationFilterEnable, double fiberEmulationFilterNormCutoff)
        {
            int j;
            double sqrt;
            double kijun;

            // 独自計算法にて計算実施する
            double freqn = 0;
            // Evaluates 100 normalized frequencies: 0, 0.02, up to 1.98.
            double[] gain1 = new double[100];
            double[] gain2 = new double[100];
            double gain1ave = 0;
            double gain2ave;
            double ceq;
            for (int i = 0; i < 100; i++)
            {
                double re = 2 * Math.PI * freqn;
                double resumA = 0;
                double resumB = 0;
                for (j = 0; j < Tap.Length; j++)
                {
                    // Response of the tap table at freqn, where each tap's delay is its distance
                    // from index Tap.Length/2 in either direction.
                    resumA = resumA + Math.Cos(re * Math.Abs(j - Tap.Length / 2)) * Tap[j];
                    resumB = resumB + Math.Sin(re * Math.Abs(j - Tap.Length / 2)) * Tap[j];
                }

                // gain1 is the response power, and gain2 is the squared reference response at
                // NormCutoff. With the fiber option, gain2 is multiplied by a second one at
                // fiberEmulationFilterNormCutoff.
                gain1[i] = resumA * resumA + resumB * resumB;
                double kijunfreq = 2.113917675 * freqn / NormCutoff;
                double resuAl_t = 105 / Math.Sqrt(1 * Math.Pow(kijunfreq, 8) + 10 * Math.Pow(kijunfreq, 6) + 135 * Math.Pow(kijunfreq, 4) + 1575 * Math.Pow(kijunfreq, 2) + 11025);
                gain2[i] = resuAl_t * resuAl_t;

                freqn = freqn + 0.02;
            }

            if (fiberEmulationFilterEnable == true)
            {
                freqn = 0;
                for (int i = 0; i < 100; i++)
                {
                    double kijunfreq = 2.113917675 * freqn / fiberEmulationFilterNormCutoff;
                    double resuAl_t = 105 / Math.Sqrt(1 * Math.Pow(kijunfreq, 8) + 10 * Math.Pow(kijunfreq, 6) + 135 * Math.Pow(kijunfreq, 4) + 1575 * Math.Pow(kijunfreq, 2) + 11025);
                    gain2[i] = gain2[i] * (resuAl_t * resuAl_t);

                    freqn = freqn + 0.02;
                }
            }

            gain2ave = gain2.Sum();
            for (int i = 0; i < 100; i++)
            {
                // gain1ave becomes the gain2-weighted mean of gain1. A result of 0 or below
                // returns 0 instead of a square root.
                gain1ave = gain1ave + gain2[i] * gain1[i] / gain2ave;
            }

            sqrt = 0;
            ceq = gain1ave;

            //CEQ算出値がマイナスになる時がある。
            if (ceq > 0) sqrt = Math.Sqrt(ceq);
            kijun = sqrt;

            return kijun;
        }

        #endregion

        #region ### Tap係数計算 ###

        /// <summary>
        /// 目標のTAPを計算
        /// </summary>
        /// <param name="levelsActual">物理的なレベル値</param>
        /// <param name="levelsIdeal">理想的なレベル値</param>
        /// <param name="numberofTaps">TAP数</param>
        /// <returns>TAPの値</returns>
        public static double[] CalcTaps(double[] levelsActual, double[] levelsIdeal, int numberofTaps)
        {
            // Solves the normal equations R·w = c. R is the Toeplitz matrix of autocorrelations of
            // levelsActual, and c is its cross-correlation with levelsIdeal. w is then scaled to
            // sum to 1. Example with 2 taps: matrix [[a0, a1], [a1, a0]] and right side [c0, c1].
            double[] taps = new double[numberofTaps];
            double[] autoCorrelation = CalcAutoCorrelation(levelsActual, numberofTaps);
            double[] crossCorrelation = CalcCrossCorrelation(levelsActual, levelsIdeal, numberofTaps);

            double[,] matrix = new double[taps.Length, taps.Length];
            double[] rightPart = new double[taps.Length];

            for (int i = 0; i < taps.Length; i++)
            {
                for (int j = 0; j < taps.Length; j++)
                    matrix[i, j] = autoCorrelation[Math.Abs(-i + j)];
                rightPart[i] = crossCorrelation[i];
            }

            double[] solution = SolveUsingLU(matrix, rightPart, taps.Length);
            double sum = solution.Sum();
            for (int i = 0; i < solution.Length; i++)
            {
                solution[i] /= sum;
                // taps starts at zero, so adding stores the normalized solution. A solution
                // summing to 0 would divide by zero here.
                taps[i] += solution[i];
            }

            return taps;
        }

        /// <summary>
        /// レベル補正付きの目標のTAPを計算
        /// </summary>
        /// <param name="levelsActual_LR">物理的なレベル値</param>
        /// <param name="symbolPattern">シンボルパターン</param>
        /// <param name="numberofTaps">TAP数</param>
        /// <param name="CenterTapIndex">センターTAPの番号(Firデバイスの仕様)</param>
        /// <returns>TAPの値</returns>
        /// 
        public static double[] CalcTapsWithAdjustLevels(double[] levelsActual_LR, int[] symbolPattern, int numberofTaps, int CenterTapIndex)
        {
            // levelsActual_LR holds three blocks of length L, with I, Q and clock values per
            // symbol. Symbols marked -1 are dropped, and the rest are packed to the front of each
            // block, K of them, with their symbols in p.
            int[] p = new int[symbolPattern.Length];
            double[] zk = new double[symbolPattern.Length * 3];
            int K = 0;
            int L = symbolPattern.Length;
            for (int i = 0; i < symbolPattern.Length; i++)
            {
                int pagt = symbolPattern[i];
                if (pagt != -1)
                {
                    p[K] = pagt;
                    zk[K] = levelsActual_LR[i]; //Ich data
                    zk[K + L] = levelsActual_LR[i + L]; //Qch data
                    zk[K + L * 2] = levelsActual_LR[i + L * 2]; //Clk data
                    K++;
                }
            }

            // Builds the normal equations of a least-squares fit. Over every window of
            // numberofTaps consecutive kept symbols and all three channels, taps·z - b - d1·[p=1]
            // - d2·[p=2] should equal the symbol p aligned with the centre tap. The unknowns are
            // the taps, an offset b in row numberofTaps, and level adjustments d1 and d2 in the
            // last two rows.
            double[,] As = new double[numberofTaps + 3, numberofTaps + 3];
            for (int t = 0; t < numberofTaps; t++)
            {
                double sigma = 0;
                // Tap row i at lag t needs the sum of z[k]·z[k+t] for k from i to
                // K-numberofTaps+i. The range shared by all rows is summed once in sigma, and each
                // row adds its own head and tail pieces.
                for (int k = numberofTaps - 1 - t; k < K - (numberofTaps - 1); k++)
                {
                    sigma += zk[k] * zk[k + t] + zk[k + L] * zk[k + t + L] + zk[k + L * 2] * zk[k + t + L * 2];
                }
                for (int i = 0; i < numberofTaps - t; i++)
                {
                    double partialSum = sigma;
                    for (int k = i; k < numberofTaps - 1 - t; k++)
                    {
                        partialSum += zk[k] * zk[k + t] + zk[k + L] * zk[k + t + L] + zk[k + L * 2] * zk[k + t + L * 2];
                    }
                    for (int k = K - (numberofTaps - 1); k < K - (numberofTaps - 1) + i; k++)
                    {
                        partialSum += zk[k] * zk[k + t] + zk[k + L] * zk[k + t + L] + zk[k + L * 2] * zk[k + t + L * 2];
                    }
                    // The matrix is symmetric, so each value fills both (t+i, i) and (i, t+i).
                    As[t + i, i] = partialSum;
                    if (t + i != i)
                        As[i, t + i] = partialSum;
                }
            }

            // The offset column uses the same split. Each row needs the sum of z[k] over k from i
            // to K-numberofTaps+i across the three channels, stored negated.
            double sigxk = 0; ;
            //両端以外の和を計算
            for (int k = numberofTaps - 1; k < K - (numberofTaps - 1); k++)
            {
                sigxk += zk[k] + zk[k + L] + zk[k + L * 2];
            }
            for (int i = 0; i < numberofTaps; i++)
            {
                double Sum = sigxk;
                for (int k = i; k < numberofTaps - 1; k++)
                {
                    Sum += zk[k] + zk[k + L] + zk[k + L * 2];
                }
                for (int k = K - (numberofTaps - 1); k < K - (numberofTaps - 1) + i; k++)
                {
                    Sum += zk[k] + zk[k + L] + zk[k + L * 2];
                }
                As[numberofTaps, i] = -Sum;
                As[i, numberofTaps] = -Sum;
            }

            for (int j = 1; j < 3; j++)
            {
                for (int t = 0; t < numberofTaps; t++)
                {
                    double Sum_p = 0;
                    for (int k = 0; k < K - (numberofTaps - 1); k++)
                    {
                        // p[numberofTaps - CenterTapIndex - 1 + k] is the symbol aligned with the
                        // centre tap for window k. Only windows whose symbol equals j add to the
                        // d_j column.
                        if (p[numberofTaps - CenterTapIndex - 1 + k] == j)
                            Sum_p += zk[k + t] + zk[k + t + L] + zk[k + t + L * 2];
                    }
                    As[numberofTaps + j, t] = -Sum_p;
                    As[t, numberofTaps + j] = -Sum_p;
                }
            }


            // The offset diagonal is the window count times 3 channels. cl and cr count the
            // windows whose centre symbol is 1 or 2, also times 3, and fill the offset-to-level
            // and level diagonal entries.
            As[numberofTaps, numberofTaps] = (K - (numberofTaps - 1)) * 3;
            int cl = 0, cr = 0;
            for (int i = 0; i < K - (numberofTaps - 1); i++)
            {
                if (p[numberofTaps - CenterTapIndex - 1 + i] == 1) //r2
                    cl++;
                else if (p[numberofTaps - CenterTapIndex - 1 + i] == 2) //r11
                    cr++;
            }
            cl = cl * 3;
            cr = cr * 3;

            As[numberofTaps + 1, numberofTaps] = cl;
            As[numberofTaps, numberofTaps + 1] = cl;

            As[numberofTaps + 1, numberofTaps + 1] = cl;

            As[numberofTaps + 2, numberofTaps] = cr;
            As[numberofTaps, numberofTaps + 2] = cr;

            As[numberofTaps + 2, numberofTaps + 2] = cr;

            As[numberofTaps + 1, numberofTaps + 2] = 0;
            As[numberofTaps + 2, numberofTaps + 1] = 0;

            // Right side: window sums weighted by the target symbol, then -3 times the sum of
            // target symbols, then -cl (symbol value 1) and -2*cr (symbol value 2).
            double[] bs = new double[numberofTaps + 3];
            for (int i = 0; i < numberofTaps; i++)
            {
                double sigzp = 0;
                for (int k = 0; k < K - (numberofTaps - 1); k++)
                    sigzp += (zk[i + k] + zk[i + k + L] + zk[i + k + L * 2]) * p[numberofTaps - CenterTapIndex - 1 + k];

                bs[i] = sigzp;
            }
            bs[numberofTaps] = -p.Skip(numberofTaps - CenterTapIndex - 1).Take(K - (numberofTaps - 1)).Sum() * 3;
            bs[numberofTaps + 1] = -cl;
            bs[numberofTaps + 2] = -cr * 2;
            double[] ans = new double[numberofTaps];
            double[] tmpAns = SolveUsingLU(As, bs, bs.Length);
            // Only the tap part of the solution is kept, reversed in order and scaled to sum to 1.
            double sum = tmpAns.Take(numberofTaps).Sum();
            for (int i = 0; i < numberofTaps; i++)
                ans[i] = tmpAns[numberofTaps - i - 1] / sum;

            return ans;
        }

        /// <summary>
        /// 自己コレレーションの演算
        /// </summary>
        /// <param name="input">入力データ</param>
        /// <param name="numberofTaps">TAP数</param>
        public static double[] CalcAutoCorrelation(double[] input, int numberofTaps)
        {
            return CalcCorrelation(input, input, numberofTaps);
        }

        /// <summary>
        /// クロスコレレーションの演算
        /// </summary>
        /// <param name="input_1">入力データ</param>
        /// <param name="input_2">入力データ</param>
        /// <param name="numberofTaps">TAP数</param>
        public static double[] CalcCrossCorrelation(double[] input_1, double[] input_2, int numberofTaps)
        {
            return CalcCorrelation(input_1, input_2, numberofTaps);
        }

        /// <summary>
        /// コレレーションの演算
        /// </summary>
        /// <param name="input_1">入力データ</param>
        /// <param name="input_2">入力データ</param>
        /// <param name="numberofTaps">TAP数</param>
        public static double[] CalcCorrelation(double[] input_1, double[] input_2, int numberofTaps)
        {
            // correlation[tap] is the sum of input_1[i] * input_2[i+tap] over pairs that exist,
            // without normalization. Example: {1, 2, 3} with itself gives 14, 8 and 3 for lags 0,
            // 1 and 2.
            double[] correlation = new double[numberofTaps];
            for (int tap = 0; tap < correlation.Length; tap++)
            {
                double sigma = 0;
                int offset = tap;
                for (int i = 0; i < input_1.Length; i++)
                {
                    int index = offset + i;
                    if (index >= 0 && index < input_2.Length)
                    {
                        sigma += input_1[i] * input_2[index];
                    }
                }
                correlation[tap] = sigma;
            }
            return correlation;
        }

        /// <summary>
        /// LU分解による連立方程式の求解
        /// </summary>
        /// <param name="matrix">演算に関わる係数の行列</param>
        /// <param name="rightPart">演算に関わる数値</param>
        /// <param name="n">演算に関わる行列の要素数</param>
        public static double[] SolveUsingLU(double[,] matrix, double[] rightPart, int n)
        {
            // Doolittle LU without pivoting. U sits on and above the diagonal and L's multipliers
            // below it, with an implied unit diagonal, both stored in lu. A zero pivot divides by
            // zero and yields infinities or NaN.
            double[,] lu = new double[n, n];
            double sum = 0;
            for (int i = 0; i < n; i++)
            {
                for (int j = i; j < n; j++)
                {
                    sum = 0;
                    for (int k = 0; k < i; k++)
                    {
                        sum += lu[i, k] * lu[k, j];
                    }
                    lu[i, j] = matrix[i, j] - sum;
                }
                for (int j = i + 1; j < n; j++)
                {
                    sum = 0;
                    for (int k = 0; k < i; k++)
                    {
                        sum += lu[j, k] * lu[k, i];
                    }
                    lu[j, i] = (1 / lu[i, i]) * (matrix[j, i] - sum);
                }
            }

            //Ly=bを解く、bはrightpart
            double[] y = new double[n];
            // Forward substitution uses L's unit diagonal, so it needs no division.
            for (int i = 0; i < n; i++)
            {
                sum = 0;
                for (int k = 0; k < i; k++)
                {
                    sum += lu[i, k] * y[k];
                }
                y[i] = rightPart[i] - sum;
            }

            // Ux=yを解く（逆方向に解く）
            double[] x = new double[n];
            // Back substitution divides by the U diagonal, working from the last unknown up.
            for (int i = n - 1; i >= 0; i--)
            {
                sum = 0;
                for (int k = i + 1; k < n; k++)
                {
                    sum += lu[i, k] * x[k];
                }
                x[i] = (1 / lu[i, i]) * (y[i] - sum);
            }
            return x;
        }

        /// <summary>
        /// 正規分布の逆相補相対誤差関数
        /// </summary>
        /// <param name="p">確率</param>
        /// <returns>正規分布の逆相対相補誤差の値</returns>
        public static double ComputeQNorm(double p)
        {
            // Returns the z value whose upper-tail probability under the standard normal is p,
            // because lowerTail is false. So 0.5 gives 0 and 0.025 gives about 1.96. p = 0 gives
            // positive infinity, p = 1 negative infinity, and NaN or values outside [0,1] give
            // NaN.
            double mu = 0;
            double sigma = 1;
            bool lowerTail = false;
            bool logP = false;

            if (double.IsNaN(p) || double.IsNaN(mu) || double.IsNaN(sigma))
                return p + mu + sigma;

            double ans;
            if (R_Q_P01_boundaries(p, double.NegativeInfinity, double.PositiveInfinity, lowerTail, logP, out ans))
                return ans;
            if (sigma < 0) return double.NaN;
            if (sigma == 0) return mu;

            // pr is the lower-tail probability 1-p, and q is its distance from the median.
            double pr = R_DT_qIv(p, lowerTail, logP);

            double q = pr - 0.5;
            double r, val;
            // For |q| up to 0.425, a rational function of q² is applied directly. Otherwise r =
            // sqrt(-ln(smaller tail)), with separate rational fits for r up to 5 and beyond, and
            // the sign follows q. Example: p = 0.025 gives q = 0.475, tail 0.025 and r of about
            // 1.92, so the r <= 5 branch is used.
            if (Math.Abs(q) <= 0.425)
            {
                r = 0.180625 - q * q;
                val =
                    q * (((((((r * 2509.0809287301227
                                + 33430.57558358813) * r
                               + 67265.7709270087) * r
                              + 45921.95393154987) * r
                             + 13731.69376550946) * r
                            + 1971.5909503065513) * r
                           + 133.14166789178438) * r
                          + 3.3871328727963665)
                    / (((((((r * 5226.495278852854
                               + 28729.085735721943) * r
                              + 39307.89580009271) * r
                             + 21213.794301586597) * r
                            + 5394.196021424751) * r
                           + 687.1870074920579) * r
                          + 42.31333070160091) * r
                         + 1);
            }
            else
            {
                r = q > 0 ? R_DT_CIv(p, lowerTail, logP) : pr;
                r = Math.Sqrt(-((logP && ((lowerTail && q <= 0) || (!lowerTail && q > 0))) ? p : Math.Log(r)));
                if (r <= 5)
                {
                    r -= 1.6;
                    val =
                        (((((((r * 0.0007745450142783414
                                  + 0.022723844989269184) * r
                                 + 0.2417807251774506) * r
                                + 1.2704582524523684) * r
                               + 3.6478483247632045) * r
                              + 5.769497221460691) * r
                             + 4.630337846156546) * r
                            + 1.4234371107496835)
                        / (((((((r * 1.0507500716444169e-09
                                   + 0.0005475938084995345) * r
                                  + 0.015198666563616457) * r
                                 + 0.14810397642748008) * r
                                + 0.6897673349851) * r
                               + 1.6763848301838038) * r
                              + 2.053191626637759) * r
                             + 1);
                }
                else
                {
                    r -= 5;
                    val = (((((((r * 2.0103343992922881e-07
                                 + 2.7115555687434876e-05) * r
                                + 0.0012426609473880784) * r
                               + 0.026532189526576124) * r
                              + 0.29656057182850487) * r
                             + 1.7848265399172913) * r
                            + 5.463784911164114) * r
                           + 6.657904643501103)
                          / (((((((r * 2.0442631033899397e-15
                                     + 1.421511758316446e-07) * r
                                    + 1.8463183175100548e-05) * r
                                   + 0.0007868691311456133) * r
                                  + 0.014875361290850615) * r
                                 + 0.1369298809227358) * r
                                + 0.599832206555888) * r
                               + 1);
                }
                if (q < 0)
                    val = -val;
            }
            return mu + sigma * val;
        }

        /// <summary>
        /// Handles edge probabilities before the approximation. It returns true with the answer
        /// already in ans, or false when p still needs computing. In the linear scale, 0 maps to
        /// _RIGHT_ and 1 to _LEFT_ when lower_tail is false.
        /// </summary>
        private static bool R_Q_P01_boundaries(double p, double _LEFT_, double _RIGHT_, bool lower_tail, bool log_p, out double ans)
        {
            if (log_p)
            {
                if (p > 0)
                {
                    ans = double.NaN;
                    return true;
                }
                else if (p == 0)
                {
                    ans = lower_tail ? _RIGHT_ : _LEFT_;
                    return true;
                }
                else if (p == double.NegativeInfinity)
                {
                    ans = lower_tail ? _LEFT_ : _RIGHT_;
                    return true;
                }
            }
            else
            {
                if (p < 0 || p > 1)
                {
                    ans = double.NaN;
                    return true;
                }
                else if (p == 0)
                {
                    ans = lower_tail ? _LEFT_ : _RIGHT_;
                    return true;
                }
                else if (p == 1)
                {
                    ans = lower_tail ? _RIGHT_ : _LEFT_;
                    return true;
                }
            }
            ans = double.NaN;
            return false;
        }

        /// <summary>
        /// Converts p to a lower-tail probability in the linear scale: p itself for lower tails,
        /// otherwise 1-p. Log-scale p is exponentiated first.
        /// </summary>
        private static double R_DT_qIv(double p, bool lower_tail, bool log_p)
        {
            return log_p ? (lower_tail ? Math.Exp(p) : -ExpM1(p)) : R_D_Lval(p, lower_tail);
        }
        /// <summary>
        /// Converts p to an upper-tail probability in the linear scale, the complement of R_DT_qIv.
        /// </summary>
        private static double R_DT_CIv(double p, bool lower_tail, bool log_p)
        {
            return log_p ? (lower_tail ? -ExpM1(p) : Math.Exp(p)) : R_D_Cval(p, lower_tail);
        }
        private static double R_D_Lval(double p, bool lower_tail)
        {
            // 0.5 - p + 0.5 is 1 - p written as two half steps.
            return lower_tail ? p : (0.5 - p + 0.5);
        }
        private static double R_D_Cval(double p, bool lower_tail)
        {
            return lower_tail ? (0.5 - p + 0.5) : p;
        }
        /// <summary>
        /// exp(x) - 1, using a second-order series when |x| is below 1e-5, where the direct form
        /// loses precision.
        /// </summary>
        private static double ExpM1(double x)
        {
            if (Math.Abs(x) < 1e-5)
                return x + 0.5 * x * x;
            else
                return Math.Exp(x) - 1;
        }

        /// <summary>
        /// 正規分布の畳み込み演算
        /// </summary>
        /// <param name="PDFInput">確率密度関数</param>
        /// <param name="YAxis">振幅</param>
        /// <param name="Sigma">正規化の標準偏差の値</param>
        /// <param name="ConvolutionOut">畳み込んだ確率密度関数</param>
        private static void ComputeGaussianConvolution(double[] PDFInput, double[] YAxis, double Sigma, out double[] ConvolutionOut)
        {
            // Full linear convolution of PDFInput with a Gaussian sampled at the YAxis values. The
            // centre PDFInput.Length points, starting at Length/2, are returned. Example with
            // length 4: out[i] = mixed[i+2].
            double[] MixedWaveform = new double[PDFInput.Length * 2];
            double[] convOut = new double[PDFInput.Length];
            double[] gaussian = new double[PDFInput.Length];

            for (int i = 0; i < gaussian.Length; i++)
            {
                // The kernel is 1/(2π·Sigma²)·exp(-y²/Sigma²) at each YAxis value, so YAxis must
                // be at least as long as PDFInput.
                gaussian[i] = (1 / (2 * Math.PI * Math.Pow(Sigma, 2))) * Math.Exp(-1 * Math.Pow(YAxis[i], 2) / Math.Pow(Sigma, 2));
            }
            
            for (int i = 0; i < PDFInput.Length; i++)
            {
                for (int j = 0; j < gaussian.Length; j++)
                {
                    MixedWaveform[i + j] += PDFInput[i] * gaussian[j];
                }
            }

            for (int i = 0; i < convOut.Length; i++)
            {
                convOut[i] = MixedWaveform[i + PDFInput.Length / 2];
            }

            ConvolutionOut = convOut;
        }

        #endregion

        #region ### その他の演算 ###

        /// <summary>
        /// ジッターファイルチャート化用位相係数演算
        /// </summary>
        /// <param name="Phase">入力位相データ</param>
        public static void UnWrapPhase(ref double[] Phase)
        {
            // Adds 2π for each downward jump larger than 4π/5 and subtracts 2π for each such
            // upward jump, accumulating from the first sample, which is left unchanged. Example:
            // 3.0 followed by -3.0 drops by 6, so the second becomes -3.0 + 2π ≈ 3.28.
            int[] Sign = new int[Phase.Length];

            Sign[0] = 0; // 1st value is unmodified
            for (int index = 0; index < Phase.Length - 1; index++)
            {
                if ((Phase[index + 1] < Phase[index]) && (Math.Abs(Phase[index] - Phase[index + 1]) > Math.PI * 4 / 5))
                    Sign[index + 1] = Sign[index] + 1;
                else if ((Phase[index + 1] > Phase[index]) && (Math.Abs(Phase[index + 1] - Phase[index]) > Math.PI * 4 / 5))
                    Sign[index + 1] = Sign[index] - 1;
                else
                    Sign[index + 1] = Sign[index];
            }

            for (int index = 0; index < Phase.Length; index++)
            {
                Phase[index] = Phase[index] + (2 * Math.PI) * Sign[index];
            }
        }

        /// <summary>
        /// PixelDBの矩形範囲 x:[xStart, xEnd) y:[yStart, yEnd) のヒット数合計
        /// </summary>
        public static long PixelDBSum(int[,] pixelDB, int xStart, int xEnd, int yStart, int yEnd)
        {
            // Bounds are not checked, so the half-open ranges must lie within the array.
            long sum = 0;
            for (int x = xStart; x < xEnd; x++)
            {
                for (int y = yStart; y < yEnd; y++)
                {
                    sum += pixelDB[x, y];
                }
            }
            return sum;
        }
        #endregion



        #region ### 電源帯域フィルタ計算 ###

        /// <summary>
        /// 電源フィルタを計算する
        /// </summary>
        /// <remarks>
        /// ビット周波数での分解能が粗い場合、かなりこけるパターンが発覚しましたので、
        /// sumを再計算にてサンプリングポイント数を調整するように修正しました
        /// 電源帯域の共通関数化
        /// </remarks>
        /// <param name="DataRateHz">測定データのレート（Hz)</param>
        /// <param name="OriginalTap">入力TAP係数</param>
        /// <param name="filterParameter">フィルタ情報</param>
        /// <param name="CalculatedTap">出力TAP係数</param>
        /// 


        public static void CalcFilterTap(double DataRateHz, double[] OriginalTap, FilterParameter filterParameter, out double[] CalculatedTap)
        {
            //テスト期の53G用フィルタリング
            CalculatedTap = OriginalTap;

            // For a 53GBd filter at a rate between 52.59375e9 and 53.65625e9 Hz, the taps are only
            // normalized to sum to 1. This happens in place: CalculatedTap is OriginalTap, so the
            // caller's array changes.
            bool typicalFilter = false;
            if (ScopeChannelData.Is53GBdDigitalFilter(filterParameter) && OriginalTap != null && DataRateHz <= 53.65625e9 && DataRateHz >= 52.59375e9)
            {
                CalculatedTap = OriginalTap;
                double sum = 0;
                for (int i = 0; i < CalculatedTap.Length; i++)
                {
                    sum = sum + CalculatedTap[i];
                }
                for (int i = 0; i < CalculatedTap.Length; i++)
                {
                    CalculatedTap[i] = CalculatedTap[i] / sum;
                }
                typicalFilter = true;
            }

            if (!typicalFilter)
            {
                // Otherwise the tap table is resampled to the data rate. Tap n sits at position n,
                // and output i reads position i / (DataRateHz / 25.78125e9), so the table grows in
                // proportion to the rate. Example: 32 taps at 51.5625e9 Hz give 64 outputs, with
                // output 1 half way between taps 0 and 1.
                if (OriginalTap != null)
                {
                    //入力データ
                    double[] inputFreq = new double[OriginalTap.Length];
                    double[] inputPhase = new double[OriginalTap.Length];

                    for (int i = 0; i < inputFreq.Length; i++)
                    {
                        inputFreq[i] = i;
                        inputPhase[i] = 0;
                    }

                    //ターゲット周波数
                    const double Standard28span = 25.78125e9;
                    double multiply = DataRateHz / Standard28span;
                    double[] targetFreq = new double[(int)(multiply * OriginalTap.Length)];
                    CalculatedTap = new double[targetFreq.Length];
                    double[] targetPhase = new double[targetFreq.Length];

                    for (int i = 0; i < targetFreq.Length; i++)
                    {
                        targetFreq[i] = i / multiply;
                        targetPhase[i] = 0;
                    }

                    // Polar mode interpolates the tap values linearly, with all phases 0.
                    // Positions past the last tap get 0.0000001, as output 63 at position 31.5
                    // does in the example above. The result is then normalized to sum to 1.
                    CalcInterpolation(inputFreq, targetFreq, OriginalTap, inputPhase, InterpolationMethod.INTERPOLATION_POLAR, CalculatedTap, targetPhase);

                    // 再計算を追加
                    double sum = 0;
                    for (int i = 0; i < CalculatedTap.Length; i++)
                    {
                        sum += CalculatedTap[i];
                    }
                        
                    for (int i = 0; i < CalculatedTap.Length; i++)
                    {
                        CalculatedTap[i] = CalculatedTap[i] / sum;
                    }
                }
                else
                {
                    //異常検知したTAP係数がnullならnullで帰す
                    CalculatedTap = null;
                }
            }
        }


        #endregion

        #region ### 補間演算 ###

        /// <summary>
        /// 周波数レンジの中から補間したい周波数をピックアップし、もとの与えられた周波数に補間したい周波数を加えてIFFTを施す
        /// </summary>
        /// <param name="pdFrequency_in">入力周波数</param>
        /// <param name="pdFrequency_target">補間対象周波数</param>
        /// <param name="pdResponseGain_in">入力応答ゲイン</param>
        /// <param name="pdResponsePhase_in">入力応答位相</param>
        /// <param name="mode">計算方法</param>
        /// <param name="pdResponseGain_out">出力応答ゲイン</param>
        /// <param name="pdResponsePhase_out">出力応答位相</param>
        public static void CalcInterpolation(double[] pdFrequency_in, double[] pdFrequency_target, double[] pdResponseGain_in,
                                                double[] pdResponsePhase_in, InterpolationMethod mode,
                                                double[] pdResponseGain_out, double[] pdResponsePhase_out)
        {
            // Linearly interpolates a response, gain in dB plus phase, at target frequencies. When
            // the input does not start at 0 Hz, a 0 Hz point copying the first point is prepended,
            // so targets between 0 and the first frequency are covered.
            int i, j, lSize;

            bool dizFlag = false;

            // ＬＳＩＺＥに入力配列サイズが0か否かにあった値を設定
            if (pdFrequency_in[0] == 0)
            {
                lSize = pdFrequency_in.Length;
                dizFlag = true;
            }
            else
            {
                lSize = pdFrequency_in.Length + 1;
            }

            double[] FreqTmp = new double[lSize];           //入力周波数格納用一時配列
            double[] realTmp = new double[lSize];           //入力実部格納用一時配列
            double[] imaginaryTmp = new double[lSize];      //入力虚部格納用一時配列
            double[] realTmp2 = new double[pdFrequency_target.Length];      //出力実部格納用一時配列
            double[] imaginaryTmp2 = new double[pdFrequency_target.Length]; //出力虚部格納用一時配列
            bool[] zeroFlag = new bool[pdFrequency_target.Length];          //入力周波数範囲外フラグ
            long allocIndex = 0;
            double A = 0, B = 0, C = 0, D = 0;


            // dizFlagに合わせて周波数格納用一時配列の設定
            for (i = 0; i < pdFrequency_in.Length; i++)
            {
                if (dizFlag)
                {
                    FreqTmp[i] = pdFrequency_in[i];
                }
                else
                {
                    FreqTmp[i + 1] = pdFrequency_in[i];
                }
            }

            // dizFlagに合わせて周波数格納用一時配列の設定
            if (!dizFlag) FreqTmp[0] = 0;


            // Cartesian mode converts dB and phase into real and imaginary parts, interpolates
            // those, and converts back. Parts smaller than 1e-10 in magnitude are snapped to 0.
            if (mode == InterpolationMethod.INTERPOLATION_CARTESIAN)
            {
                for (i = 0; i < pdFrequency_in.Length; i++)
                {
                    if (dizFlag)
                    {
                        realTmp[i] = Math.Pow(10.0, pdResponseGain_in[i] / 20.0) * Math.Cos(pdResponsePhase_in[i]);
                        imaginaryTmp[i] = Math.Pow(10.0, pdResponseGain_in[i] / 20.0) * Math.Sin(pdResponsePhase_in[i]);
                        if (Math.Abs(realTmp[i]) < 0.0000000001)
                        {
                            realTmp[i] = 0;
                        }
                        if (Math.Abs(imaginaryTmp[i]) < 0.0000000001)
                        {
                            imaginaryTmp[i] = 0;
                        }
                    }
                    else
                    {
                        realTmp[i + 1] = Math.Pow(10.0, pdResponseGain_in[i] / 20.0) * Math.Cos(pdResponsePhase_in[i]);
                        imaginaryTmp[i + 1] = Math.Pow(10.0, pdResponseGain_in[i] / 20.0) * Math.Sin(pdResponsePhase_in[i]);
                        if (Math.Abs(realTmp[i + 1]) < 0.0000000001)
                        {
                            realTmp[i + 1] = 0;
                        }
                        if (Math.Abs(imaginaryTmp[i + 1]) < 0.0000000001)
                        {
                            imaginaryTmp[i + 1] = 0;
                        }
                    }
                }
                // s11, s21データの先頭値は、他の値で補填
                if (!dizFlag)
                {
                    realTmp[0] = realTmp[1];
                    imaginaryTmp[0] = imaginaryTmp[1];
                }
            }
            else
            {
                // Polar mode interpolates the gain and phase values directly.
                for (i = 0; i < pdFrequency_in.Length; i++)
                {
                    if (dizFlag)
                    {
                        realTmp[i] = pdResponseGain_in[i];
                        imaginaryTmp[i] = pdResponsePhase_in[i];
                    }
                    else
                    {
                        realTmp[i + 1] = pdResponseGain_in[i];
                        imaginaryTmp[i + 1] = pdResponsePhase_in[i];
                    }

                }
                //s11, s21データの先頭値は、他の値で補填
                if (!dizFlag)
                {
                    realTmp[0] = realTmp[1];
                    imaginaryTmp[0] = imaginaryTmp[1];
                }
            }

            for (i = 0; i < pdFrequency_target.Length; i++)
            {
                zeroFlag[i] = false;
                // Targets at or below the last input frequency are interpolated, and higher ones
                // are marked out of range.
                if (pdFrequency_in[pdFrequency_in.Length - 1] >= pdFrequency_target[i])
                {
                    if (dizFlag)
                    {
                        // Finds the first segment that brackets the target, where the product of
                        // the two differences is not positive. If none does, j ends on the last
                        // segment, and its line is used.
                        for (j = 0; j < pdFrequency_in.Length - 2; j++)
                        {
                            if ((FreqTmp[j + 1] - pdFrequency_target[i]) * (FreqTmp[j] - pdFrequency_target[i]) <= 0)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (j = 0; j < pdFrequency_in.Length - 1; j++)
                        {
                            if ((FreqTmp[j + 1] - pdFrequency_target[i]) * (FreqTmp[j] - pdFrequency_target[i]) <= 0)
                            {
                                break;
                            }
                        }
                    }

                    allocIndex = j;
                    // 傾き
                    A = (realTmp[allocIndex + 1] - realTmp[allocIndex]) / (FreqTmp[allocIndex + 1] - FreqTmp[allocIndex]);
                    D = (imaginaryTmp[allocIndex + 1] - imaginaryTmp[allocIndex]) / (FreqTmp[allocIndex + 1] - FreqTmp[allocIndex]);
                    // 切片 x=0の時のy値
                    B = (FreqTmp[allocIndex + 1] * realTmp[allocIndex] - realTmp[allocIndex + 1] * FreqTmp[allocIndex]) / (FreqTmp[allocIndex + 1] - FreqTmp[allocIndex]);
                    C = (FreqTmp[allocIndex + 1] * imaginaryTmp[allocIndex] - imaginaryTmp[allocIndex + 1] * FreqTmp[allocIndex]) / (FreqTmp[allocIndex + 1] - FreqTmp[allocIndex]);

                    realTmp2[i] = A * pdFrequency_target[i] + B; //採用された補間演算に含まれるターゲットのX値を加えた演算結果
                    imaginaryTmp2[i] = D * pdFrequency_target[i] + C; //採用された補間演算に含まれるターゲットのX値を加えた演算結果
                }
                else
                {
                    realTmp2[i] = 0.0000001;
                    imaginaryTmp2[i] = 0.0000001;
                    zeroFlag[i] = true;
                }
            }

            if (mode == InterpolationMethod.INTERPOLATION_CARTESIAN)
            {
                for (i = 0; i < pdFrequency_target.Length; i++)
                {
                    if (!zeroFlag[i])
                    {
                        // Out-of-range targets give -136.9897 dB and phase 0 in Cartesian mode. In
                        // polar mode they give 0.0000001 for both gain and phase.
                        pdResponseGain_out[i] = 20 * Math.Log10(Math.Sqrt(realTmp2[i] * realTmp2[i] + imaginaryTmp2[i] * imaginaryTmp2[i]));
                        pdResponsePhase_out[i] = CalcPhase(realTmp2[i], imaginaryTmp2[i]);
                    }
                    else
                    {
                        pdResponseGain_out[i] = -136.9897;
                        pdResponsePhase_out[i] = 0;
                    }
                }
            }
            else
            {
                for (i = 0; i < pdFrequency_target.Length; i++)
                {
                    pdResponseGain_out[i] = realTmp2[i];
                    pdResponsePhase_out[i] = imaginaryTmp2[i];
                }
            }
        }

        /// <summary>
        /// 入力した値から位相を計算
        /// </summary>
        /// <param name="dReal">実部</param>
        /// <param name="dImaginary">虚部</param> 
        public static double CalcPhase(double dReal, double dImaginary)
        {
            // Four-quadrant angle in (-π, π], from atan plus a quadrant fix. (-1, 1) gives -π/4 +
            // π = 3π/4, and (-1, -1) gives π/4 - π = -3π/4. A real part of exactly 0 is replaced
            // by 1e-12, so (0, 1) gives almost π/2.
            double dPhase = 0;

            if (dReal == 0)
            {
                //0除算防止
                dReal = 0.000000000001;
            }

            double dTan = Math.PI;
            dPhase = Math.Atan(dImaginary / dReal); //-0.5π  ～ 0.5π

            if ((dReal < 0) || (dImaginary < 0))
            {
                if ((dReal >= 0) && (dImaginary >= 0))
                {
                    ;
                }
                else if ((dReal < 0) && (dImaginary >= 0))
                {
                    dPhase = dPhase + dTan;
                }
                else if ((dReal < 0) && (dImaginary < 0))
                {
                    dPhase = dPhase - dTan;
                }
            }

            return dPhase;
        }
       
        
        #endregion

        #region ### リアルタイム波形・通常サーチ演算 ###

        /// <summary>
        /// サンプルデータの補間
        /// </summary>
        /// <param name="inputData">入力データ</param>
        /// <param name="sourceFactor">スキャンレート係数</param>
        /// <param name="convertFactor">サンプルレート係数</param>
        public static double[] SampleDataInterpolate(double[] inputData, IPhaseFactor sourceFactor, IPhaseFactor convertFactor)
        {
            // Resamples onto the phase grid of convertFactor by linear interpolation between
            // neighbouring source samples. GetPhaseVolume of both factors serves as the common
            // axis, so both must share one scale. The output length is the source symbol count
            // times convertFactor.SamplePerUI, rounded half away from zero.
            int sourceLength = inputData.Length;
            int convertLength = (int)Math.Round(sourceFactor.GetSymbolCount(sourceLength) * convertFactor.SamplePerUI, MidpointRounding.AwayFromZero);
            double[] result = new double[convertLength];
            double minPhase = 1d / convertFactor.SamplePerUI;

            int inputStartIndex = Array.FindIndex(inputData, sample => sample != 0);
            int inputEndIndex = Array.FindLastIndex(inputData, sample => sample != 0);
            // An all-zero input returns an all-zero result.
            if (inputStartIndex == -1 || inputEndIndex == -1)
                return result;


            int previousOffsetIndex = 0;
            int outputIndex = 0;
            double previousPhase = sourceFactor.GetPhaseVolume(previousOffsetIndex);
            for (; previousOffsetIndex < sourceLength - 1 && outputIndex < convertLength; outputIndex++)
            {
                int currentOffsetIndex = previousOffsetIndex + 1;
                double currentPhase = sourceFactor.GetPhaseVolume(currentOffsetIndex);
                double targetPhase = convertFactor.GetPhaseVolume(outputIndex);

                //データが取得できない場合スキップする。
                if (previousOffsetIndex >= inputStartIndex && currentOffsetIndex <= inputEndIndex)
                {
                    double localSlope = (inputData[currentOffsetIndex] - inputData[previousOffsetIndex]) / (currentPhase - previousPhase);
                    double localIntercept = inputData[currentOffsetIndex] - localSlope * currentPhase;
                    result[outputIndex] = localSlope * targetPhase + localIntercept;
                }

                // The source pair moves forward at most one sample per output, and only when the
                // target phase comes within one output step of the current source phase.
                if (Math.Abs(targetPhase - currentPhase) < minPhase)
                {
                    previousPhase = currentPhase;
                    ++previousOffsetIndex;
                }
            }

            // 最後のPhaseを超えた場合は、最後のデータを入力して埋める。
            for (; outputIndex < convertLength; outputIndex++)
            {
                result[outputIndex] = inputData[sourceLength - 1];
            }

            return result;
        }

        /// <summary>
        /// 状態変化したデータ（サンプリングデータ）から波形情報へ変換
        /// </summary>
        /// <param name="inputData">入力データ</param>
        /// <param name="sourceFactor">スキャンレート係数</param>
        /// <param name="convertFactor">サンプルレート係数</param>
        public static double[] InterpolateSincFunction(double[] inputData, IPhaseFactor sourceFactor, IPhaseFactor convertFactor)
        {
            #region ### FFT方式計算 ###
            // Interpolates by zero-padding the spectrum. |target length - N| zero bins are
            // inserted at bin N/2 of the input's FFT, and the longer inverse FFT gives the
            // resampled waveform. Example: 1000 samples with a target of 4000 insert 3000 zeros at
            // bin 500 and return 4000 points.
            double[] outputData_re;

            double[] InEvenDataReal = new double[inputData.Length];
            double[] InEvenDataImage = new double[inputData.Length];
            AppMngWrapper.fft(inputData, InEvenDataReal, InEvenDataImage, inputData.Length);//FFT

            var realData = InEvenDataReal.ToList();
            var imageData = InEvenDataImage.ToList();
            var insertDummy = new double[Math.Abs((int)Math.Round(sourceFactor.GetSymbolCount(inputData.Length) * convertFactor.SamplePerUI, MidpointRounding.AwayFromZero) - inputData.Length)];
            realData.InsertRange(inputData.Length / 2, insertDummy);
            imageData.InsertRange(inputData.Length / 2, insertDummy);

            outputData_re = new double[realData.Count()];

            AppMngWrapper.ifft(realData.ToArray(), imageData.ToArray(), outputData_re, outputData_re.Length);//IFFT
            #endregion

            return outputData_re;
        }

        /// <summary>
        /// 移動平均
        /// </summary>
        /// <param name="inputData">対象となるバッファの配列</param>
        /// <param name="averageBuffers">平均化したデータを格納するバッファ配列</param>
        /// <param name="isAverageBufferUpdate">各平均化データのバッファの状態</param>
        /// <param name="currentIndex">今回の箇所のindex</param>
        /// <param name="lastDSPAreaIndex">前回の箇所のindex</param>
        /// <param name="averageCount">計算処理の回数</param>
        /// <param name="AverageMaxCount">計算処理の最大回数</param>
        public static void CapturePatternData(double[] InputData, double[][] averageBuffers,
            bool[] isAverageBufferUpdate, AverageBufferIndex currentIndex, AverageBufferIndex lastDSPAreaIndex,
            ref int averageCount, int AverageMaxCount)
        {
            // Feeds a stream of samples into a ring of equal-length average buffers. It starts at
            // currentIndex and leaves currentIndex at the next position, so successive calls
            // continue where the last one ended.
            int sampleLength = InputData.Length;
            int averageLength = averageBuffers.Length;
            int multiplyLength = averageBuffers[0].Length;

            int index = currentIndex.SampleIndex;
            int multiplyIndIndex = currentIndex.MultiplyIndex;
            double[] currentAverageBuffer = averageBuffers[multiplyIndIndex];

            if (AverageMaxCount < 1)
                AverageMaxCount = 1;

            // asd is the weight of the stored average. It equals the number of completed passes
            // while that is below AverageMaxCount, then AverageMaxCount-1, which turns the mean
            // into an exponential average. Example: weight 2, stored 1.0 and new 4.0 give 2.0.
            double asd = averageCount < AverageMaxCount ? averageCount : averageCount - 1;

            for (int i = 0; i < sampleLength; i++)
            {
                // A zero input sample leaves the buffer unchanged and records this position in
                // lastDSPAreaIndex. An empty slot takes the sample directly, and clears that mark
                // if it points here.
                if (InputData[i] == 0)
                {
                    lastDSPAreaIndex.SampleIndex = index;
                    lastDSPAreaIndex.MultiplyIndex = multiplyIndIndex;
                }
                else if (currentAverageBuffer[index] == 0)
                {
                    currentAverageBuffer[index] = InputData[i];
                    if (index == lastDSPAreaIndex.SampleIndex &&
                        multiplyIndIndex == lastDSPAreaIndex.MultiplyIndex)
                        lastDSPAreaIndex.SetEmpty();
                }
                else
                {
                    double weightSum = currentAverageBuffer[index] * asd + InputData[i];
                    currentAverageBuffer[index] = weightSum / (asd + 1);
                }
                index++;

                // Crossing a buffer end marks that buffer as updated and moves to the next one.
                // Finishing the last buffer wraps to the first and counts one more pass, up to
                // AverageMaxCount.
                if (index >= multiplyLength)
                {
                    index -= multiplyLength;
                    isAverageBufferUpdate[multiplyIndIndex] = true;
                    ++multiplyIndIndex;
                    if (multiplyIndIndex >= averageLength)
                    {
                        multiplyIndIndex = 0;

                        if (averageCount < AverageMaxCount)
                        {
                            averageCount++;
                            asd = averageCount < AverageMaxCount ? averageCount : averageCount - 1;
                        }
                    }
                    currentAverageBuffer = averageBuffers[multiplyIndIndex];
                }
            }

            //戻り引数用
            currentIndex.SampleIndex = index;
            currentIndex.MultiplyIndex = multiplyIndIndex;
        }

        /// <summary>
        /// データ拡張
        /// </summary>
        /// <param name="input">拡張対象データ</param>
        /// <param name="multiply">拡張データのポイント数</param>
        public static double[] SINCInterpolate(double[] input, int multiply)
        {
            // Computes output[t] as the sum over i of input[i]·sinc(t/multiply - i), with sinc(0)
            // = 1. Outputs at multiples of multiply reproduce the input up to rounding. It keeps a
            // table of input.Length rows by output length, so memory grows with the square of the
            // input length.
            double[] output = new double[input.Length * multiply];
            double a;
            double n;
            double unit = 1d / multiply;
            double[] testDataTmp1 = new double[input.Length * multiply];
            for (int i = 0; i < input.Length * multiply; i++)
                testDataTmp1[i] = i * unit;


            double[][] testData = new double[input.Length][];
            for (int i = 0; i < input.Length; i++)
                testData[i] = new double[input.Length * multiply];


            a = Math.PI;

            for (int i = 0; i < input.Length; i++)
            {
                for (int j = 0; j < input.Length * multiply; j++)
                {
                    if (testDataTmp1[j] - i != 0)
                    {
                        n = a * (testDataTmp1[j] - (double)i);
                        testData[i][j] = Math.Sin(n) / n * input[i];
                    }
                    else
                    {
                        testData[i][j] = input[i];
                    }
                }
            }

            for (int i = 0; i < input.Length * multiply; i++)
                for (int i2 = 0; i2 < input.Length; i2++)
                    output[i] = output[i] + testData[i2][i];

            return output;
        }

        /// <summary>
        ///  状態変化したデータを平均化していく
        /// </summary>
        /// <param name="sampleBuffer">サンプルバッファ</param>
        /// <param name="averageBuffer">平均化した値を格納するバッファ</param>
        /// <param name="numberOfSamples">サンプル数</param>
        /// <param name="averagingTotalWaveforms">波形を平均化していく個数</param>
        public static void AverageWaveformSample(double[] sampleBuffer, ref double[] averageBuffer, int numberOfSamples, int averagingTotalWaveforms)
        {
            // Running mean per slot. Zero samples are ignored, and an empty slot or a count of 0
            // takes the sample. Otherwise slot = (n·slot + x) / (n+1). Example: n = 3, slot 2 and
            // x = 6 give 1.5 + 1.5 = 3.
            int sampleBufferIndex = 0;
            int averageBufferIndex = 0;
            while (sampleBufferIndex < numberOfSamples)
            {
                if (sampleBuffer[sampleBufferIndex] != 0)
                {
                    if ((averagingTotalWaveforms == 0) || (averageBuffer[averageBufferIndex] == 0))
                    {
                        averageBuffer[averageBufferIndex] = sampleBuffer[sampleBufferIndex];
                    }
                    else
                    {
                        averageBuffer[averageBufferIndex] = (averagingTotalWaveforms * averageBuffer[averageBufferIndex]) / (averagingTotalWaveforms + 1) + sampleBuffer[sampleBufferIndex] / (averagingTotalWaveforms + 1);
                    }
                }
                sampleBufferIndex++;
                averageBufferIndex++;
            }
        }

        #endregion

        #region ### 高速サーチデータの共通演算 ###

        /// <summary>
        /// リアルタイムの見た目に合わせたPixelDBの構築
        /// </summary>
        /// <param name="pixelDBBuffer">計算後のデータベース</param>
        /// <param name="pixelPoints">散点図</param>
        /// <param name="loopUI">UI幅</param>
        internal static bool AddPointsToPixelDB(this Int32[,] pixelDBBuffer, IEnumerable<ShortPoint> pixelPoints, int loopUI)
        {
            // Adds a hit for each point and for loopUI-1 copies spaced width/loopUI apart along x,
            // wrapping once past the right edge. DoubleX must lie in [0, width) for a single wrap
            // to suffice. Example: width 1000, loopUI 2 and x = 700.3 hit columns 700 and 200.
            int width = pixelDBBuffer.GetLength(0);

            double change = (double)width / (double)loopUI; //1UIあたりの幅
            int maxValue = 0;

            foreach (var originalPoint in pixelPoints)
            {
                if (!originalPoint.IsEmpty)
                {
                    double x = originalPoint.DoubleX; //グラフ上の左からX座標（UI端）
                    int y = originalPoint.Y; //縦のインデックス

                    /// ### UI端
                    int intX = (int)x;
                    int value = ++pixelDBBuffer[intX, y];

                    if (maxValue < value)
                        maxValue = value;

                    /// ### UI幅ごとに加算（横軸）
                    for (int i = 1; i < loopUI; i ++)
                    {
                        x += change;
                        intX = (int)x;

                        if (intX >= width)
                            intX -= width;
                        pixelDBBuffer[intX, y]++;
                    }
                }
            }

            // Returns true once any count at a point's own column exceeds 1e9. The copied columns
            // are not checked.
            return maxValue > 1e9;
        }

        /// <summary>
        /// リアルタイムの見た目に合わせたPixelDB破棄
        /// </summary>
        /// <param name="pixelDBBuffer">計算データベース</param>
        /// <param name="pixelPoints">散点図</param>
        /// <param name="loopUI">UI幅</param>
        internal static void RemovePointsToPixelDB(this Int32[,] pixelDBBuffer, IEnumerable<ShortPoint> pixelPoints, int loopUI)
        {
            // Undoes AddPointsToPixelDB: the same points and loopUI visit the same columns and
            // decrement them.
            int width = pixelDBBuffer.GetLength(0);
            double change = (double)width / (double)loopUI;

            foreach (var point in pixelPoints)
            {
                if (!point.IsEmpty)
                {
                    double x = point.DoubleX;
                    int y = point.Y;

                    int intX = (int)x;
                    --pixelDBBuffer[intX, y];
                    for (int i = 1; i < loopUI; i++)
                    {
                        x += change;
                        intX = (int)x;

                        if (intX >= width)
                        {
                            intX -= width;
                        }

                        --pixelDBBuffer[intX, y];
                    }
                }
            }
        }

        /// <summary>
        /// 計測データを半分に縮小
        /// </summary>
        /// <param name="pixelDBBuffer">対象のデータベース</param>
        public static void PixelDBScaleDown(this Int32[,] pixelDBBuffer)
        {
            // Integer halving truncates, so 5 becomes 2 and 1 becomes 0.
            int width = pixelDBBuffer.GetLength(0);
            int height = pixelDBBuffer.GetLength(1);
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                    pixelDBBuffer[x, y] = pixelDBBuffer[x, y] / 2;
            }
        }

        /// <summary>
        /// 計算DBのクリア
        /// </summary>
        /// <param name="pixelDBBuffer">対象の配列</param>
        public static void PixelDBClear(this Int32[,] pixelDBBuffer)
        {
            // When the element count matches Scope.SamplingPixelDataEmpty, the array is copied
            // from it in storage order. Any other size is cleared to 0.
            int length = pixelDBBuffer.Length;
            if (length == Scope.SamplingPixelDataEmpty.Length)
                Array.Copy(Scope.SamplingPixelDataEmpty, pixelDBBuffer, length);
            else
                Array.Clear(pixelDBBuffer, 0, length);
        }

        #endregion

        #region ### 列挙系 ###

        /// <summary>
        /// みなし仕様制約のFilter演算を一区切り単位の配列に分割する
        /// </summary>
        public class DSPAdjustMultiFilteredEnumerable : IEnumerable<double[]>
        {
            #region ### オリジナルの情報 ###
            /// <summary>
            /// Filter情報
            /// </summary>
            readonly IFilterTaps[] MultiLayerTaps;

            /// <summary>
            /// 値となる配列
            /// </summary>
            readonly double[] InputData;
            /// <summary>
            /// 元データ
            /// </summary>
            readonly CalcFilterWorkData OriginalPreviousDatas;
            #endregion


            /// <summary>
            /// History for the next block: the base input tail plus each layer's output tail. It is
            /// complete only after enumeration has run to the end.
            /// </summary>
            public CalcFilterWorkData LastPreviousDatas { get; private set; }


            /// <summary>
            /// IEnumerableの幾つかのときと同じ順の取り扱いをしている
            /// </summary>
            /// <param name="inputData">入力データ</param>
            /// <param name="previousDatas">Filter演算用の過去データ</param>
            /// <param name="multiLayerTaps">Filter演算用の値</param>
            public DSPAdjustMultiFilteredEnumerable(double[] inputData, CalcFilterWorkData previousDatas, IFilterTaps[] multiLayerTaps)
            {
                // Null inputs become empty arrays. A history whose layer count does not match the
                // taps is replaced by a fresh one, so every layer has a slot.
                MultiLayerTaps = multiLayerTaps != null ? multiLayerTaps : new IFilterTaps[0];
                InputData = inputData != null ? inputData : LengthZeroArray;

                if (previousDatas == null || previousDatas.CalcDatas.Length != MultiLayerTaps.Length)
                    previousDatas = new CalcFilterWorkData(MultiLayerTaps.Length);

                OriginalPreviousDatas = previousDatas;
            }

            /// <summary>
            /// 分割したものを連結してIEnumerableの存在しない一本の配列にする
            /// </summary>
            /// <returns>一本の配列</returns>
            public double[] ToSingleArray()
            {
                // A single chunk as long as the input is returned as it is, and otherwise chunks
                // are copied into a new array. Any chunk seen while copyIndex is still 0 goes
                // through the same length test.
                double[] results = LengthZeroArray;
                int copyIndex = 0;

                foreach (double[] datas in this)
                {
                    int copyLength = datas.Length;
                    if (copyIndex == 0)
                    {
                        if (copyLength == InputData.Length)
                        {
                            results = datas;
                            continue;
                        }
                        else
                        {
                            results = new double[InputData.Length];
                        }
                    }

                    Array.Copy(datas, 0, results, copyIndex, copyLength);
                    copyIndex += copyLength;
                }

                return results;
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public IEnumerator<double[]> GetEnumerator()
            {
                // Empty input yields nothing and resets the history. With no layers, the input is
                // yielded once and becomes the base history.
                if (InputData.Length == 0)
                {
                    LastPreviousDatas = new CalcFilterWorkData(MultiLayerTaps.Length);
                    yield break;
                }

                if (MultiLayerTaps.Length == 0)
                {
                    yield return InputData;

                    LastPreviousDatas = new CalcFilterWorkData(MultiLayerTaps.Length);
                    LastPreviousDatas.BaseData = InputData;
                    yield break;
                }

                int[] tapLengthArray = new int[MultiLayerTaps.Length];
                for (int i = 0; i < MultiLayerTaps.Length; i++)
                {
                    IFilterTaps taps = MultiLayerTaps[i];

                    if (taps != null)
                        tapLengthArray[i] = taps.Taps.Length * taps.TapSpace;
                }

                int dspLengthSum = tapLengthArray.Sum();
                // Chunks are at least 16384 samples long and at least the longest tap span, but
                // never longer than the input. Every chunk after the first therefore finds all its
                // layer-0 history inside the input.
                int WorkDataSize = Math.Max(tapLengthArray.Max(), 16384);
                WorkDataSize = Math.Min(WorkDataSize, InputData.Length);

                double[][] tmpOutputData = new double[MultiLayerTaps.Length][];

                // Working on a clone keeps OriginalPreviousDatas intact, so a second enumeration
                // starts from the same history.
                LastPreviousDatas = OriginalPreviousDatas.Clone();
                List<Task> tasks = new List<Task>(ConcurrentTaskCount);
                
                int inputSkipCount = 0;
                while (inputSkipCount < InputData.Length)
                {
                    for (int i = 0; i < MultiLayerTaps.Length; i++)
                    {
                        // The last chunk is shorter than WorkDataSize when the input length is not
                        // a multiple of it.
                        if (InputData.Length - inputSkipCount < WorkDataSize)
                            tmpOutputData[i] = new double[InputData.Length - inputSkipCount];//残り
                        else
                            tmpOutputData[i] = new double[WorkDataSize];//足りない分払い出す
                    }

                    if (MultiLayerTaps[0] != null)
                    {
                        // Layer 0 filters the original input at offset inputSkipCount, so it reads
                        // real samples before the chunk rather than stored ones. The lambda
                        // captures inputSkipCount, so WaitAll must finish before that value
                        // changes.
                        Action<object> action = state =>
                                                    CalcDSPAdjustFilterProcess(
                                                        tmpOutputData[0], (int)state, InputData,
                                                        LastPreviousDatas.BaseData, MultiLayerTaps[0], inputSkipCount);

                        for (int i = 1; i < ConcurrentTaskCount; i++)
                            tasks.Add(Task.Factory.StartNew(action, i));

                        action(0);
                        Task.WaitAll(tasks.ToArray());
                        tasks.Clear();
                    }
                    else
                    {
                        // Without layer-0 taps the chunk is passed on as an unfiltered copy.
                        Array.Copy(InputData, inputSkipCount, tmpOutputData[0], 0, tmpOutputData[0].Length);
                    }

                    for (int tapIndex = 1; tapIndex < MultiLayerTaps.Length; tapIndex++)
                    {
                        if (MultiLayerTaps[tapIndex] != null)
                        {
                            // Later layers filter the previous layer's chunk, with that layer's
                            // stored output as history. The lambda captures tapIndex, so the tasks
                            // must finish before the loop advances.
                            Action<object> action = state =>
                                                        CalcDSPAdjustFilterProcess(
                                                            tmpOutputData[tapIndex], (int)state,
                                                            tmpOutputData[tapIndex - 1],
                                                            LastPreviousDatas.CalcDatas[tapIndex - 1],
                                                            MultiLayerTaps[tapIndex], 0);

                            for (int i = 1; i < ConcurrentTaskCount; i++)
                                tasks.Add(Task.Factory.StartNew(action, i));

                            action(0);
                            Task.WaitAll(tasks.ToArray());
                            tasks.Clear();
                        }
                        else
                        {
                            // A null layer passes the previous output on as the same array.
                            tmpOutputData[tapIndex] = tmpOutputData[tapIndex - 1];
                        }


                        /// ### 過去データへ記録 ###
                        if (LastPreviousDatas.CalcDatas[tapIndex - 1] != null && tmpOutputData[tapIndex - 1].Length < tapLengthArray[tapIndex])
                        {
                            IEnumerable<double> opCombine = LastPreviousDatas.CalcDatas[tapIndex - 1].Concat(tmpOutputData[tapIndex - 1]);
                            int overIndex = LastPreviousDatas.CalcDatas[tapIndex - 1].Length + tmpOutputData[tapIndex - 1].Length - tapLengthArray[tapIndex];
                            if (overIndex > 0)
                                opCombine = opCombine.Skip(overIndex);

                            LastPreviousDatas.CalcDatas[tapIndex - 1] = opCombine.ToArray();
                        }
                        else
                        {
                            LastPreviousDatas.CalcDatas[tapIndex - 1] = tmpOutputData[tapIndex - 1];
                        }
                    }
                    // Only the last layer's chunk is yielded. Its history slot is never written.
                    yield return tmpOutputData.Last();
                    inputSkipCount += WorkDataSize;
                }

                // BaseData keeps the last dspLengthSum samples of old base plus input when the
                // input is shorter than that. Otherwise it becomes the input array itself.
                if (InputData.Length < dspLengthSum)
                {
                    if (LastPreviousDatas.BaseData == null)
                        LastPreviousDatas.BaseData = LengthZeroArray;

                    IEnumerable<double> opCombine = LastPreviousDatas.BaseData.Concat(InputData);
                    int overIndex = LastPreviousDatas.BaseData.Length + InputData.Length - dspLengthSum;
                    if (overIndex > 0)
                        LastPreviousDatas.BaseData = opCombine.Skip(overIndex).ToArray();
                    else
                        LastPreviousDatas.BaseData = opCombine.ToArray();
                }
                else
                {
                    LastPreviousDatas.BaseData = InputData;
                }
            }
        }

        /// <summary>
        /// 通常のFilter演算を一区切り単位の配列に分割する
        /// </summary>
        public class NormalMultiFilteredEnumerable : IEnumerable<double[]>
        {
            #region ### オリジナルの情報 ###
            /// <summary>
            /// Filter情報
            /// </summary>
            readonly IFilterTaps[] MultiLayerTaps;

            /// <summary>
            /// 値となる配列
            /// </summary>
            readonly double[] InputData;

            /// <summary>
            /// 左側の隣接する配列
            /// </summary>
            readonly double[] OriginalPreviousData;

            /// <summary>
            /// 右側の隣接する配列
            /// </summary>
            readonly double[] OriginalNextData;
            #endregion

            /// <summary>
            /// 処理中の左側の隣接する配列
            /// </summary>
            public double[] CalculatedPreviousData { get; private set; }
            /// <summary>
            /// 処理中の右側の隣接する配列
            /// </summary>
            public double[] CalculatedNextData { get; private set; }


            #region ### 情報を受け取る様々な方法 ###

            /// <summary>
            /// IEnumerableの幾つかのときと同じ順の取り扱いをしている
            /// </summary>
            /// <param name="inputData">値となる配列</param>
            /// <param name="previousData">左側の隣接する配列</param>
            /// <param name="nextData">右側の隣接する配列</param>
            /// <param name="multiLayerTaps">Filter演算用の値</param>
            public NormalMultiFilteredEnumerable(double[] inputData, double[] previousData, double[] nextData, IFilterTaps[] multiLayerTaps)
            {
                MultiLayerTaps = multiLayerTaps != null ? multiLayerTaps : new IFilterTaps[0];
                InputData = inputData != null ? inputData : LengthZeroArray;
                OriginalPreviousData = previousData != null ? previousData : LengthZeroArray;
                OriginalNextData = nextData != null ? nextData : LengthZeroArray;

                // Null neighbours become empty arrays. The calculated neighbours start as the
                // originals and are replaced by filtered versions during enumeration.
                CalculatedPreviousData = OriginalPreviousData;
                CalculatedNextData = OriginalNextData;
            }
            /// <summary>
            /// IEnumerableの幾つかのときと同じ順の取り扱いをしている
            /// </summary>
            /// <param name="inputData">値となる配列</param>
            /// <param name="multiLayerTaps">Filter演算用の値</param>
            public NormalMultiFilteredEnumerable(double[] inputData, IFilterTaps[] multiLayerTaps)
            {
                #region ### 配列の前後一区切りを必要な組データを取得する ###
                InputData = inputData != null ? inputData : LengthZeroArray;
                MultiLayerTaps = multiLayerTaps != null ? multiLayerTaps : new IFilterTaps[0];

                int prevCount = 0;
                int nextCount = 0;

                // Neighbours come from the input itself, treated as periodic: its last prevCount
                // samples go before it and its first nextCount after it. Example: 1000 samples
                // with prevCount 12 and nextCount 8 take samples 988..999 and 0..7.
                foreach (IFilterTaps taps in MultiLayerTaps)
                {
                    if (taps != null)
                    {
                        prevCount += taps.HeadDSPLength * taps.TapSpace;
                        nextCount += taps.TailDSPLength * taps.TapSpace;
                    }
                }

                OriginalPreviousData = InputData.Skip(InputData.Length - prevCount).ToArray();
                OriginalNextData = InputData.Take(nextCount).ToArray();
                #endregion

                CalculatedPreviousData = OriginalPreviousData;
                CalculatedNextData = OriginalNextData;
            }
            /// <summary>
            /// IEnumerableの幾つかのときと同じ順の取り扱いをしている
            /// </summary>
            /// <param name="averageBuffers">通常サーチなど、測定データ一式</param>
            /// <param name="multiplayIndex">対象となる配列のIndex</param>
            /// <param name="patternMultiply">測定データ一式の配列数</param>
            /// <param name="multiLayerTaps">Filter演算用の値</param>
            public NormalMultiFilteredEnumerable(double[][] averageBuffers, int multiplayIndex, int patternMultiply, IFilterTaps[] multiLayerTaps)
            {
                MultiLayerTaps = multiLayerTaps != null ? multiLayerTaps : new IFilterTaps[0];

                #region ### 配列の前後一区切りを必要な組データを取得する ###
                // An invalid buffer set leaves everything empty, so enumeration yields nothing.
                if (averageBuffers == null || averageBuffers.Any(buf => buf == null) || averageBuffers.Length != patternMultiply
                    || multiplayIndex < 0 || multiplayIndex >= patternMultiply)
                {
                    InputData = LengthZeroArray;
                    OriginalPreviousData = LengthZeroArray;
                    OriginalNextData = LengthZeroArray;
                }
                else
                {
                    InputData = averageBuffers[multiplayIndex];

                    // requiredDatas is the sum of span - 1 over the layers that have taps.
                    int requiredDatas = 0;
                    foreach (IFilterTaps taps in MultiLayerTaps)
                    {
                        if (taps != null)
                            requiredDatas += taps.Taps.Length * taps.TapSpace - 1;
                    }

                    #region 過去分
                    IEnumerable<double> previousDatas = LengthZeroArray;

                    int previousLength = 0;
                    int subIndex = multiplayIndex;
                    // Whole buffers are gathered backward from multiplayIndex, wrapping to the
                    // last buffer, until at least requiredDatas samples are collected, kept in
                    // time order.
                    while (previousLength < requiredDatas)
                    {
                        --subIndex;
                        if (subIndex < 0)
                            subIndex = patternMultiply - 1;

                        previousDatas = averageBuffers[subIndex].Concat(previousDatas);
                        previousLength += averageBuffers[subIndex].Length;
                    }
                    OriginalPreviousData = previousDatas.Skip(requiredDatas - previousLength).ToArray();
                    #endregion
                    #region 未来分
                    IEnumerable<double> nextDatas = LengthZeroArray;

                    int nextLength = 0;
                    int addIndex = multiplayIndex;
                    // Whole buffers are gathered forward in the same way, wrapping to 0, and the
                    // first requiredDatas samples are kept. Example: three buffers of 100, index 0
                    // and 150 required read buffers 1 and 2 and keep the first 150.
                    while (nextLength < requiredDatas)
                    {
                        ++addIndex;
                        if (addIndex >= patternMultiply)
                            addIndex = 0;

                        nextDatas = nextDatas.Concat(averageBuffers[addIndex]);
                        nextLength += averageBuffers[addIndex].Length;
                    }
                    OriginalNextData = nextDatas.Take(requiredDatas).ToArray();
                    #endregion
                }
                #endregion

                CalculatedPreviousData = OriginalPreviousData;
                CalculatedNextData = OriginalNextData;
            }
            #endregion

            /// <summary>
            /// 分割したものを連結してIEnumerableの存在しない一本の配列にする
            /// </summary>
            /// <returns>一本の配列</returns>
            public double[] ToSingleArray()
            {
                double[] results = LengthZeroArray;
                int copyIndex = 0;
                foreach (double[] datas in this)
                {
                    int copyLength = datas.Length;
                    if (copyIndex == 0)
                    {
                        if (copyLength == InputData.Length)
                        {
                            results = datas;
                            continue;
                        }
                        else
                        {
                            results = new double[InputData.Length]; ;
                        }
                    }

                    Array.Copy(datas, 0, results, copyIndex, copyLength);
                    copyIndex += copyLength;
                }

                return results;
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public IEnumerator<double[]> GetEnumerator()
            {

                // Empty input yields nothing, and with no layers the input is yielded once
                // unfiltered.
                if (InputData.Length == 0)
                    yield break;

                if (MultiLayerTaps.Length == 0)
                {
                    yield return InputData;
                    yield break;
                }

                #region ### 定数の取得 ###
                int[] tapLengthArray = new int[MultiLayerTaps.Length];
                for (int i = 0; i < MultiLayerTaps.Length; i++)
                {
                    IFilterTaps taps = MultiLayerTaps[i];

                    if (taps != null)
                        tapLengthArray[i] = taps.Taps.Length * taps.TapSpace;
                }

                // Chunk size follows the same rule as the causal enumerable: at least 16384
                // samples and the longest span, capped at the input length.
                int WorkDataSize = Math.Max(tapLengthArray.Max(), 16384);
                WorkDataSize = Math.Min(WorkDataSize, InputData.Length);
                #endregion

                // Each layer holds the chunk before and the chunk it is about to filter, and both
                // start empty.
                CalcFilterWorkData previousDatas = new CalcFilterWorkData(MultiLayerTaps.Length);
                CalcFilterWorkData currentDatas = new CalcFilterWorkData(MultiLayerTaps.Length);
                for (int i = 0; i < MultiLayerTaps.Length; i++)
                {
                    previousDatas.CalcDatas[i] = LengthZeroArray;
                    currentDatas.CalcDatas[i] = LengthZeroArray;
                }

                List<Task> tasks = new List<Task>(ConcurrentTaskCount);
                // tapFunc pushes one new chunk into the pipeline. Each layer filters the chunk it
                // holds, with its previous chunk as history and the incoming chunk as lookahead,
                // then shifts. Its output becomes the incoming chunk for the next layer. Each
                // layer lags one chunk, returning empty arrays while filling and null once a null
                // input has passed every layer.
                Func<double[], double[]> tapFunc = nextData =>
                {
                    double[] tmpNextData = nextData;

                    for (int tapIndex = 0; tapIndex < MultiLayerTaps.Length; tapIndex++)
                    {
                        double[] tmpOutputData;

                        // A layer holding nothing (still empty, or null at the end) passes on what
                        // it holds, which is how empty arrays and finally null flow downstream.
                        if (currentDatas.CalcDatas[tapIndex] != null && currentDatas.CalcDatas[tapIndex].Length != 0)
                        {
                            if (MultiLayerTaps[tapIndex] != null)
                            {
                                tmpOutputData = new double[currentDatas.CalcDatas[tapIndex].Length];
                                // The tasks capture tapIndex, tmpOutputData and tmpNextData, which
                                // change on each pass, so WaitAll must finish before the loop
                                // moves on.
                                Action<object> action = state =>
                                                            CalcNormalFilterProcess(
                                                                tmpOutputData, (int)state,
                                                                currentDatas.CalcDatas[tapIndex],
                                                                previousDatas.CalcDatas[tapIndex],
                                                                tmpNextData, MultiLayerTaps[tapIndex], 0);

                                for (int i = 1; i < ConcurrentTaskCount; i++)
                                    tasks.Add(Task.Factory.StartNew(action, i));

                                action(0);
                                Task.WaitAll(tasks.ToArray());
                                tasks.Clear();
                            }
                            else
                            {
                                tmpOutputData = currentDatas.CalcDatas[tapIndex];
                            }
                        }
                        else
                        {
                            tmpOutputData = currentDatas.CalcDatas[tapIndex];
                        }

                        /// ### 計算途中の過去データへ記録 ###
                        previousDatas.CalcDatas[tapIndex] = currentDatas.CalcDatas[tapIndex];

                        /// ### 計算途中の現在データへ記録 ###
                        currentDatas.CalcDatas[tapIndex] = tmpNextData;

                        /// ### 次処理の入力データに変換 ###
                        tmpNextData = tmpOutputData;
                    }
                    return tmpNextData;
                };

                #region ### 1FilterのFilter演算 ###
                // Priming with OriginalPreviousData lets the first input chunk be filtered with it
                // as history. Its own filtered form later appears as the first nonempty output.
                double[] outputData = tapFunc(OriginalPreviousData);
                double[] backupOutputData = LengthZeroArray;
                #endregion

                bool endInputFlag = false;
                int inputSkipCount = 0;
                int outputCount = 0;
                while (outputData != null)
                {
                    #region ### 次段の入力データの調整 ###
                    double[] tmpInputData;
                    if (inputSkipCount < InputData.Length)
                    {
                        // A chunk is full size unless fewer than two full chunks remain, in which
                        // case the rest is taken at once. Example: 40000 samples with 16384 per
                        // chunk give chunks of 16384 and 23616.
                        if (InputData.Length - (inputSkipCount + WorkDataSize) < WorkDataSize)
                        {
                            /// ### 次の値を処理したら最後なので処理終え、続きはそのループで処理する ###
                            int lastLength = InputData.Length - inputSkipCount;
                            tmpInputData = new double[lastLength];
                            Array.Copy(InputData, inputSkipCount, tmpInputData, 0, lastLength);
                            inputSkipCount += lastLength;
                        }
                        else
                        {
                            /// ### 次の値を再計算してもまだデータが残ってるので、そのまま処理する ###
                            tmpInputData = new double[WorkDataSize];
                            Array.Copy(InputData, inputSkipCount, tmpInputData, 0, WorkDataSize);
                            inputSkipCount += WorkDataSize;
                        }

                    }
                    else if (!endInputFlag)
                    {
                        /// ### 値が尽きたので、Nullを取る前に、過去の次データを入力して終了する ###
                        tmpInputData = OriginalNextData;
                        endInputFlag = true;
                    }
                    else
                    {
                        /// ### 過去の次データで値が尽きたので処理を終える ###
                        tmpInputData = null;
                    }
                    #endregion

                    #region ### Filterをかける ###
                    /// ### 処理する値がないときはNullと作成始まりのindexが０のときは初期化しか実施しない無処理 ###
                    outputData = tapFunc(tmpInputData);
                    // Output lags one step through backupOutputData so the final result can be
                    // redirected. When the stream ends, the held output is the filtered next data
                    // if there was any, stored in CalculatedNextData; otherwise it is the last
                    // chunk, which is yielded.
                    if (outputData == null)
                    {
                        if (OriginalNextData.Length != 0)
                            CalculatedNextData = backupOutputData;
                        else
                            yield return backupOutputData;
                    }
                    else if (outputData.Length != 0)
                    {
                        // The first nonempty output is the filtered previous data when there was
                        // any, stored in CalculatedPreviousData instead of being yielded.
                        // Otherwise the held output is yielded, which is an empty array the first
                        // time.
                        if (outputCount == 0 && OriginalPreviousData.Length != 0)
                        {
                            /// 最初で過去データが必要ならＦｉｌｔｅｒ結果を反映する
                            CalculatedPreviousData = outputData;
                        }
                        else
                        {
                            yield return backupOutputData;
                            backupOutputData = outputData;
                        }
                        ++outputCount;
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// リサンプリング
        /// </summary>
        public class LinearInterpolateCollection : AbstractSampleCollection
        {
            readonly double[] InputData;
            readonly double[] NextData;
            readonly int Multiply;

            /// <summary>
            /// strcutにしない場合は不要
            /// </summary>
            /// <param name="inputData">測定データ</param>
            /// <param name="nextData"></param>
            /// <param name="multiply">補間する幅</param>
            public LinearInterpolateCollection(double[] inputData, double[] nextData, int multiply)
            {
                InputData = inputData;
                Multiply = multiply;

                // The next block is used only when it exists and starts with a nonzero sample.
                // Otherwise the last nonzero sample is held flat.
                if (nextData != null && nextData.Length != 0 && nextData[0] != 0)
                    NextData = nextData;
                else
                    NextData = null;
            }

            /// <summary>
            /// 今回のサイズ
            /// </summary>
            public override int Count { get { return InputData.Length * Multiply; } }

            /// <summary>
            /// 線形補間
            /// </summary>
            /// <returns>補間したデータ</returns>
            public override IEnumerator<double> GetEnumerator()
            {
                // Expands each sample into Multiply outputs: zeros before and after the nonzero
                // span, and inside it a straight ramp from each sample toward the next. Example:
                // Multiply 4 with samples 1 and 3 gives 1, 1.5, 2, 2.5, then continues from 3.
                // Zeros inside the span are ramped like values.
                int inputStartIndex = Array.FindIndex(InputData, sample => sample != 0);
                int inputEndIndex = Array.FindLastIndex(InputData, sample => sample != 0);

                if (inputStartIndex == -1 || inputEndIndex == -1)
                {
                    int numberOfinterpolatedData = Count;
                    for (int outputIndex = 0; outputIndex < numberOfinterpolatedData; outputIndex++)
                    {
                        yield return 0;
                    }
                }
                else
                {
                    int numberOfinterpolatedData;
                    //非測定箇所に関しては、0で吐き出す
                    for (numberOfinterpolatedData = 0; numberOfinterpolatedData < inputStartIndex; numberOfinterpolatedData++)
                    {
                        for (int outputIndex = 0; outputIndex < Multiply; outputIndex++)
                        {
                            yield return 0;
                        }
                    }

                    //測定箇所に関しては、線形補間を実施して、吐き出す
                    double multiply = Multiply;
                    for (numberOfinterpolatedData = inputStartIndex; numberOfinterpolatedData <= inputEndIndex; numberOfinterpolatedData++)
                    {
                        double next;
                        if (numberOfinterpolatedData == inputEndIndex)
                        {
                            // The last nonzero sample ramps toward NextData[0] only when it is the
                            // array's last sample. Otherwise it is held at its own value.
                            if (inputEndIndex == InputData.Length - 1 && NextData != null)
                            {
                                next = NextData[0];
                            }
                            else
                            {
                                next = InputData[numberOfinterpolatedData];
                            }
                        }
                        else
                            next = InputData[numberOfinterpolatedData + 1];

                        double currentSample = InputData[numberOfinterpolatedData];
                        double incrementSample = (next - currentSample) / multiply;
                        for (int outputIndex = 0; outputIndex < Multiply; outputIndex++)
                        {
                            yield return currentSample;
                            currentSample += incrementSample;
                        }
                    }

                    //終点を超えたら0で吐き出しする
                    for (numberOfinterpolatedData = inputEndIndex + 1; numberOfinterpolatedData < InputData.Length; numberOfinterpolatedData++)
                    {
                        for (int outputIndex = 0; outputIndex < Multiply; outputIndex++)
                        {
                            yield return 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// サンプリング間引き
        /// </summary>
        public class SampleDecimationCollection : AbstractSampleCollection
        {
            readonly double[] InputData;
            readonly int Skip;


            /// <summary>
            /// strcutにしない場合は不要
            /// </summary>
            /// <param name="input">測定データ</param>
            /// <param name="skip">スキップする個数</param>
            public SampleDecimationCollection(double[] input, int skip)
            {
                InputData = input;
                Skip = skip;
            }

            /// <summary>
            ///　今回のサイズ
            /// </summary>
            public override int Count { get { return InputData.Length / Skip; } }

            /// <summary>
            /// 単純スキップ
            /// </summary>
            /// <returns>補間したデータ</returns>
            public override IEnumerator<double> GetEnumerator()
            {
                // Yields samples 0, Skip, 2·Skip and so on, Length/Skip of them. Example: 10
                // samples with Skip 3 give indices 0, 3 and 6.
                int numberOfdecimationData = Count;
                int outputIndex = 0;
                int inputIndex = 0;
                while (outputIndex < numberOfdecimationData)
                {
                    yield return InputData[inputIndex];
                    outputIndex++;
                    inputIndex += Skip;
                }
            }
        }

        /// <summary>
        /// どちらの極端位置を探すのか
        /// </summary>
        public enum ExtremeDirection
        {
            /// <summary>
            /// Upper selects local maxima and Lower selects local minima in CalculateExtremeIndex.
            /// </summary>
            Upper, Lower
        }
        #endregion
    }
}
