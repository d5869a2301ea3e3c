/*
 * Builds correction lookup tables for every combination of amplitude-calibration filter,
 * sampling-rate slot, sampler and port, and returns them by index. Initialize reads a raw short
 * table for each combination from the firmware and replaces a near-zero table with values from a
 * default file. On 60 GHz hardware it re-linearizes the region around the zero-input point, then
 * turns rising stretches into descending ramps and passes the table to SmoothingCorrectionData,
 * which produces a double[] inverse lookup. The results are cached in corrections, so Initialize
 * must run before GetCorrection. A combination that fails at any step gets an all-1.0 table and
 * makes Initialize return false; LinearInterpolCorrectionData and LinearityTableInvalidCheck are
 * not used on this path.
 */
using CorrectionType = ApplicationWaveForm.ScopeBoardInterface.CorrectionID;
using System;
using System.Linq;
using System.Text;

namespace ApplicationWaveForm {
    /// <summary>
    /// Holds the corrections cache, indexed as [filter][samplingRate][sampler][port], where each
    /// leaf is a double[] of Scope.CorrectionCount entries.
    /// </summary>
    internal class CorrectionTable {

        /// <summary>
        /// The firmware object is kept for Initialize, which reads every raw table through its
        /// GetCorrectionBuffer.
        /// </summary>
        public CorrectionTable(BoardCommonInterface firmware) {
            this.Firmware = firmware;
        }
         
        /// <summary>
        /// 補正テーブル初期化メソッド
        /// </summary>
        /// <param name="isScope60GHzBoard">Scope.Is60GHzScope</param>
        /// <param name="isSimulator">Scope.ConnectState == ScopeConndition.IsSimulator</param>
        /// <returns></returns>
        public bool Initialize(bool isScope60GHzBoard, bool isSimulator){
            // Stays true unless at least one combination reaches the catch block below; the
            // remaining combinations are still processed after a failure.
            bool ret = true;
            // リニアリティテーブルの状態をクリア
            IsInvalidLinearityTable = false;
            
            // 補正テーブルを初期化
            corrections = new double[ScopeData.AmplitudeCalibrationFilter.Length][][][][];

            // filter毎の振幅校正値補正
            for (int iFilter = 0; iFilter < ScopeData.AmplitudeCalibrationFilter.Length; iFilter++) {
                // Array.IndexOf returns -1 for a filter missing from the list, and iFilter is
                // never -1, so only listed variable filters that are present in
                // ScopeData.AmplitudeCalibrationFilter are skipped.
                if (iFilter == Array.IndexOf(ScopeData.AmplitudeCalibrationFilter, Scope.Filter.Analog_Variable_42G) ||
                    iFilter == Array.IndexOf(ScopeData.AmplitudeCalibrationFilter, Scope.Filter.Analog_Variable_45G) ||
                    iFilter == Array.IndexOf(ScopeData.AmplitudeCalibrationFilter, Scope.Filter.Analog_Variable_50G) ||
                    iFilter == Array.IndexOf(ScopeData.AmplitudeCalibrationFilter, Scope.Filter.Analog_Variable_55G)) {
                    // A skipped filter keeps a null slot in corrections, so GetCorrection must not
                    // be called with its index.
                    continue;
                }
                // Every non-skipped filter gets one slot per sampling-rate type; on boards whose
                // firmware request omits the rate, each rate slot is built from the same request.
                this.corrections[iFilter] = new double[ScopeData.CorrectionSamplingRateTypeValue.Length][][][];
                for (int iSamplingRate = 0; iSamplingRate < ScopeData.CorrectionSamplingRateTypeValue.Length; iSamplingRate++) {
                    // Samplerの列数を取得
                    Array samplers = Enum.GetValues(typeof(Scope.Sampler));
                    // Sampler and port enum values are cast straight to array indices, so they
                    // must be 0-based and contiguous.
                    this.corrections[iFilter][iSamplingRate] = new double[samplers.Length][][];

                    // Sampler毎の振幅校正値補正
                    foreach (Scope.Sampler sampler in samplers) {
                        // Portの列数を取得
                        Array ports = Enum.GetValues(typeof(Scope.Port));
                        this.corrections[iFilter][iSamplingRate][(int)sampler] = new double[ports.Length][];

                        // Port毎の振幅校正値補正
                        foreach (Scope.Port port in ports) {
                            try {
                                // 補正値取得(仮想補正値を想定)
                                int[] option;
                                if (isScope60GHzBoard) {
                                    // On 60 GHz boards the firmware table also depends on the
                                    // sampling-rate slot, so the request carries four keys instead
                                    // of three.
                                    option = new int[] { (int)sampler, (int)port, iFilter, iSamplingRate };
                                }
                                else {
                                    option = new int[] { (int)sampler, (int)port, iFilter };
                                }
                                // The table is read as signed 16-bit values, and the steps below
                                // modify this array in place before smoothing.
                                short[] correctionData = this.Firmware.GetCorrectionBuffer((int)CorrectionType.CorrectData, option).GetCorrection<short>();
                                // A negative first entry counts as a failed read; throwing sends
                                // this combination to the catch block and its all-1.0 fallback.
                                if (correctionData[0] < 0) {
                                    throw new System.Exception(string.Format("Initialize Correction(Sampler{0}, Port{1}, Filter{2}, SamplingRate{3})", (int)sampler, (int)port, iFilter, iSamplingRate));
                                }

                                // 補正値(短絡時)が0の場合、デフォルトの補正値を取得する
                                int nCntZeroData = 0;
                                // Counts the leading entries that lie within -10..10 and stops at
                                // the first entry outside that range.
                                foreach (int a in correctionData) {
                                    if (a < -10 || a > 10) {
                                        break;
                                    }
                                    nCntZeroData++;
                                }
                                // For a 1000-entry table the default is loaded when 999 or more
                                // leading entries are within ±10; a single large entry near the
                                // start stops the count, and the firmware table is kept.
                                if (nCntZeroData >= correctionData.Length - 1) {
                                    StringBuilder sb = new StringBuilder(1024 + 1);
                                    sb.Length = 0;
                                    string dir = @"Simulator\";
                                    AppMngWrapper.AmIfGetTargetPass(sb, 5); //5：アプリケーションを起動したファイルがあるパスの取得
                                    // The base path is cut just after the first "Simulator\" in
                                    // the application path that AmIfGetTargetPass returns, and the
                                    // default file is looked up below it.
                                    string sAMIpath = sb.ToString().Substring(0, sb.ToString().IndexOf(dir) + dir.Length);
                                    // 60 GHz boards share one default file for every filter,
                                    // sampler and port; other boards use a file named from the
                                    // filter index and the sampler and port enum names.
                                    if (isScope60GHzBoard) {
                                        sAMIpath += @"ScopeImitateModule\correctionData\60GHzScope_CorrectionsF0C0P0.txt";
                                    }
                                    else {
                                        sAMIpath += @"ScopeImitateModule\correctionData\CorrectDataF" + iFilter.ToString() + @"C" + sampler.ToString() + @"P" + port.ToString() + @".txt";
                                    }

                                    System.IO.StreamReader sr = new System.IO.StreamReader(sAMIpath, System.Text.Encoding.GetEncoding("Shift_JIS"));
                                    // The first 1000 lines overwrite the first 1000 entries, so
                                    // the table needs at least 1000 entries and the file at least
                                    // 1000 lines; for a shorter file ReadLine returns null,
                                    // short.Parse throws, and the combination falls back to
                                    // all-1.0.
                                    for (int k = 0; k < 1000; k++) {
                                        correctionData[k] = short.Parse(sr.ReadLine());
                                    }
                                    ScopeLogInterface._INFORMATION_LOG("Set the default value of the Correction Data.");
                                }

                           
                                // Checks the global ScopeOptionManager flag rather than the
                                // isScope60GHzBoard argument, and is skipped when isSimulator is
                                // true.
                                if (ScopeOptionManager.Instance.Is60GHzScope && !isSimulator) {

                                    // 補正値取得
                                    int[] option60GHz = new int[] { (int)sampler, (int)port, iFilter, 0 };
                                    // SamplingRateに関係なく補正値取得
                                    ushort[] calibrationDataRaw1KpointZeroSlot = this.Firmware.GetCorrectionBuffer((int)CorrectionType.GetCalibration, option60GHz).GetCorrection<ushort>();

                                    //Zero Slot時の測定データを1KデータからADCデータの生値に変換する
                                    int indexZeroValueADC = Convert.ToInt32(calibrationDataRaw1KpointZeroSlot[0] / 13.1072);
                                    // The raw zero-slot reading is divided by 13.1072 and rounded
                                    // to a table offset; a reading of 655 gives 49.97, rounded to
                                    // 50, which lies between 30 and 500 for a 1000-entry table and
                                    // so triggers re-linearization.
                                    int indexTableCenterADCValue = correctionData.Length / 2;
                                    const int THRUHOLD_LINEAR_INTERPOLATION_INTERVAL = 30;//20181023 変位計測進捗報告会の際に30mvに設定
                                    //30mv以下の場合は補正線形補完は行わない（チャタリングの可能性）
                                    //ゼロ入力Indexが中心のADCIndex以上のとき　または　30mv以下のときは補正線形補完を行わない
                                    if ((THRUHOLD_LINEAR_INTERPOLATION_INTERVAL < indexZeroValueADC) && (indexZeroValueADC < indexTableCenterADCValue)) {
                                        // Offsets of 30 or less, or at or beyond the table center,
                                        // leave the table unchanged; the integer offset is passed
                                        // as the threshold, so the boundary computed from it is at
                                        // least 31.
                                        correctionData = this.GetInterpolationADCValue(correctionData, indexZeroValueADC);                                        
                                    }
                                    

                                }

                                //2014/01/14 負のリニアリティテーブルを初期化する
                                for (int i = 0; i < correctionData.Length - 1; i++) {
                                    // For each index, a rise to the next entry is replaced by a
                                    // descending ramp; because the writes happen in place, later
                                    // positions see the values that have already been rewritten.
                                    int step = 0;
                                    int pre = 0;
                                    // 次が現在より増えている時
                                    if (correctionData[i] < correctionData[i + 1]) {
                                        bool IsOverruns = false;
                                        // Starting from a rise at i, step grows until it reaches
                                        // the first later entry that is not above data[i], or
                                        // until it reaches the last index.
                                        step = 1;
                                        // 現在＜次が成立している間インクリメント
                                        while (correctionData[i] < correctionData[i + step]) {

                                            // i + step が配列の最後を超えるようになったらループを抜ける
                                            if ((i + step) == (correctionData.Length - 1)) {
                                                // If the last index is reached while entries are
                                                // still above data[i], no lower entry follows, so
                                                // the rest of the table is filled by continuing the
                                                // previous slope.
                                                IsOverruns = true;
                                                break;
                                            }
                                            step++;
                                        }

                                        // 先の配列がi の値を超えていない場合は既存の処理
                                        if (IsOverruns == false) {
                                            // 今の値と次の値から条件が成立するまでのステップで割って差分を求める
                                            pre = (correctionData[i] - correctionData[i + step]) / step;
                                        }
                                        else {  // 配列の最後を上書きして終了できるようにする
                                            // i == 0 or 配列の最後を指していたらi-1 の値を振幅値に利用できないので同じ値で上書きする
                                            if (i == 0) {
                                                pre = 0;
                                            }
                                            else {
                                                // Reuses the drop from entry i-1 to entry i as the
                                                // slope; at i == 0 there is no earlier entry, so the
                                                // tail is filled flat with data[0].
                                                pre = correctionData[i - 1] - correctionData[i];
                                            }
                                            // One extra step makes the fill loop below also write
                                            // the last index.
                                            step++;
                                        }

                                        // 配列は0にならんだので調整して計算する
                                        for (int j = 1; j < step; j++) {
                                            if ((i + j) > (correctionData.Length - 1)) {
                                                break;
                                            }
                                            else {
                                                // Example: [10, 12, 11, 8] at i = 0 gives step 3 and
                                                // pre = (10 - 8) / 3 = 0 by integer division, so
                                                // entries 1 and 2 become 10 and the table reads [10,
                                                // 10, 10, 8].
                                                correctionData[i + j] = (short)(correctionData[i + j - 1] - pre);
                                            }
                                        }
                                    }
                                }


                                // タイミング校正値補正
                                this.corrections[iFilter][iSamplingRate][(int)sampler][(int)port] = SmoothingCorrectionData(correctionData);
                            }
                            catch (Exception e) {
                                // 振幅校正取得失敗の場合は、補正値無しとみなす
                                this.corrections[iFilter][iSamplingRate][(int)sampler][(int)port] = Enumerable.ToArray(Enumerable.Repeat(1.0, Scope.CorrectionCount));
                                // Any exception in the steps above, including a missing default
                                // file or a parse error, ends here; the fallback table holds
                                // Scope.CorrectionCount values of 1.0.
                                ScopeLogInterface._DEBUG_LOG(e.Message);
                                ret = false;
                            }
                        }
                    }
                }
            }
            // The result is true only when every non-skipped combination succeeded.
            return ret;
        }

        /// <summary>
        /// 補正一次補完処理
        /// </summary>
        /// <param name="correctionData">補正値</param>
        /// <returns>補完補正値</returns>
        public static double[] LinearInterpolCorrectionData(short[] correctionData) {
            // Builds an inverse lookup from code to sample offset: each source index dataIndex is
            // stored as (dataIndex - 500) * 1000 at position correctionData[dataIndex] +
            // Scope.CorrectionCountCenter. Gaps between written points are then filled with
            // straight lines, both ends are extended flat, and the result is scaled back by 1000.
            double[] interpolData = new double[Scope.CorrectionCount];

            for (int dataIndex = 0; dataIndex < correctionData.Length; dataIndex++) {
                int correctionDataIndex = correctionData[dataIndex] + Scope.CorrectionCountCenter;   //補正値は、元々Ver1では500001を中心としていたが、Ver2.0から500000を中心に変更しており、本関数の上限値を事前に500000にする処理を追加
                // Target positions are clamped to 0..CorrectionCount-1, so out-of-range codes pile
                // up on the first or last slot.
                if (correctionDataIndex < 0) {
					correctionDataIndex = 0;
                } else if (correctionDataIndex >= interpolData.Length) {
                    correctionDataIndex = interpolData.Length - 1; 
                }


                // Example: dataIndex 499 stores -1000 and dataIndex 501 stores 1000; dataIndex 500
                // stores 0, which cannot be told apart from an unwritten slot.
                int interpolDataValue = (dataIndex - 500) * 1000;

				// 0は中心位置にする
				if (interpolDataValue < 0) {
					// Zero marks an empty slot; when several indices hit the same slot, a negative
					// value keeps the one nearest zero, a positive value keeps the smallest, and a
					// slot already holding the other sign is left unchanged.
					if (interpolData[correctionDataIndex] < interpolDataValue || interpolData[correctionDataIndex] == 0) {
						interpolData[correctionDataIndex] = interpolDataValue;
					}
				}
				else {
					if (interpolData[correctionDataIndex] > interpolDataValue || interpolData[correctionDataIndex] == 0) {
						interpolData[correctionDataIndex] = interpolDataValue;
					}
				}
            }

            // The 2.5E-323 comparison is in effect a test for exact zero; an empty first slot
            // makes the search start from 500000, otherwise it starts from that slot's own value.
            int startCnt = Math.Abs(interpolData[0]) <= 2.5E-323
                ? 500000
                : (int)interpolData[0];
            int endCnt = Math.Abs(interpolData[Scope.CorrectionCount - 1]) <= 2.5E-323
                ? -500000
                : (int)interpolData[Scope.CorrectionCount - 1];

            int a = 0;
            // Start
            do {
                // The target value drops by 100 until some slot holds exactly that value; stored
                // values are multiples of 1000, so the search lands on the largest stored value
                // not above startCnt, and a stays -1 only if the count reaches 0 first.
                a = Array.IndexOf(interpolData, startCnt);
                if (a == -1) {
                    startCnt -= 100;
                }
            }
            while (a == -1 && startCnt != 0);
            int index = Array.FindIndex(interpolData, a + 1, c => !(c == 0));
            // Example: a = 10 holding -3000 and index = 14 holding -1000 give difference 500, so
            // slots 11..13 become -2500, -2000 and -1500; afterwards every slot before a copies
            // the value at a.
            double difference = (interpolData[index] - interpolData[a]) / (index - a);

            // 前半線形補間
            for (int i = a + 1; i < index; i++) {
                interpolData[i] = interpolData[i - 1] + difference;
            }
            for (int i = a - 1; i >= 0; i--) {
                interpolData[i] = interpolData[i + 1];
            }

            // End
            int b = 0;
            do {
                // Mirror search for the end: endCnt rises by 100 from -500000, or from the last
                // slot's own value, until a slot holds it, and b is that slot.
                b = Array.IndexOf(interpolData, endCnt);
                if (b == -1) {
                    endCnt += 100;
                }
            }
            while (b == -1 && endCnt != 0);

            a = index;
            // Each next written slot is joined to the previous one by a straight line until the
            // walk reaches or passes b; slots after the last point are then copied forward flat.
            while (index < b) {
                index = Array.FindIndex(interpolData, a + 1, c => !(c == 0));
                difference = (interpolData[index] - interpolData[a]) / (index - a);

                // 後半線形補間
                for (int i = a + 1; i < index; i++) {
                    interpolData[i] = interpolData[i - 1] + difference;
                }

                a = index;
            }
            for (int i = index + 1; i < interpolData.Length; i++) {
                interpolData[i] = interpolData[i - 1];
            }

            double[] correctionValue = new double[Scope.CorrectionCount];
            for (int i = 0; i < interpolData.Length; i++) {
                // Dividing by 1000 undoes the scaling, so the values are sample offsets, such as
                // -1.0 for dataIndex 499.
                correctionValue[i] = (double)interpolData[i] / 1000.0; 
            }
            
            return correctionValue;
        }

        /// <summary>
        /// Turns a raw table indexed by sample into an inverse lookup indexed by code. It takes
        /// first differences, smooths them with a 19-point window, flattens the slope around index
        /// 500, and rebuilds the curve from an anchor level averaged near the center. It then walks
        /// the codes 0..CorrectionCount-1 and interpolates the sample offset (index - 500) for each
        /// one; the falling case reads index 1000 directly, so the table needs at least 1001
        /// entries.
        /// </summary>
        public static double[] SmoothingCorrectionData(short[] correctionData) {
            // 差分データ取得
            var differenceDatas = new float[correctionData.Length];
            var tempData = correctionData[0];
            var smoothingDatas = new float[correctionData.Length];
            int i = 0;
            foreach(var correctionItem in correctionData) {
                // smoothingDatas[i] holds data[i] - data[i-1]; entry 0 is 0 because tempData
                // starts at data[0].
                smoothingDatas[i] = (float)(correctionItem - tempData);
                tempData = correctionItem;
                i++;
            }


            /*
             * FIR平滑化に必要なデータ点数を取得
             */

            int SmoothAllRange = 9;

            //コードセンター位置を平均化する20181220
            float[] smoothedDatas = PAM4OMACalculater_Ver2.Smoothing(smoothingDatas, SmoothAllRange * 2 + 1);

            // Only entries 10 through Length - 10 take the smoothed value; the first 10 and the
            // last 9 keep their raw differences.
            for (int index = smoothingDatas.Length - SmoothAllRange, cnt = SmoothAllRange + 1; cnt < index; cnt++) {
                smoothingDatas[cnt] = smoothedDatas[cnt];
            }

            // 差分の平均値を0点付近のみで取得(0点の誤差が大きいので少しずらして確認)
            int range = 10;     // 中心位置の誤差幅
            int average_range = 10;     // 平均を取る範囲
            int num = ((range + SmoothAllRange) * 2);

            /*
             * 0点付近の補正値変化量を平滑化する
             */
            {
                // The 38 differences at indices 482..519 are replaced by their mean, so the slope
                // is uniform across the center.
                int i_center = 500 - (range + SmoothAllRange);
                int I_center = 500 + (range + SmoothAllRange);

                {
                    float sum = 0;
                    for (int j = i_center + 1; j <= I_center; j++) {
                        sum += smoothingDatas[j];
                    }
                    {
                        float average = sum / num;
                        for (int j = i_center + 1; j <= I_center; j++) {
                            smoothingDatas[j] = average;
                        }
                    }
                }
            }

            // 0点からの値の変化量を加算
            float addValue = 0.0f;
            {
                int i_center = 20 - average_range;
                int I_center = 20;

                {
                    int numAverage = (I_center - i_center + 1) * 2;
                    {
                        float sumTemp = 0;
                        // The anchor level addValue is the mean of the raw table values at
                        // 480..490 and 510..520, 22 entries in all; the loop skips 491..509.
                        for (int j = 500 - I_center; j <= 500 + I_center; j++) {
                            if (j > 500 - i_center && j < 500 + i_center) {
                                continue;
                            }
                            sumTemp += correctionData[j];
                        }
                        addValue = sumTemp / numAverage;
                    }
                }
            }

            // 補正値を作成
            {
                const int BASE_CORRECTION_CALC_VALUE = 500;     // 補正値計算の基準値
                int i_center = BASE_CORRECTION_CALC_VALUE;
                // The curve is rebuilt outward from index 500: forward by adding each smoothed
                // difference, and backward by subtracting the difference that leads into the next
                // index, so differenceDatas[500] equals addValue.
                differenceDatas[i_center] = addValue;
                for (int j = i_center + 1; j < correctionData.Length; j++) {
                    differenceDatas[j] = differenceDatas[j - 1] + smoothingDatas[j];
                }
                for (int j = i_center - 1; j >= 0; j--) {
                    differenceDatas[j] = differenceDatas[j + 1] - smoothingDatas[j + 1];
                }
            }

            double[] correctionValue = new double[Scope.CorrectionCount];

            // 補完してコードの最小値と最大値を入れる

            int correctionDataEnd = Scope.CorrectionCountCenter + (int)Math.Floor(differenceDatas[0]);        // 終端値
            // The curve's first and last values, shifted by Scope.CorrectionCountCenter and
            // floored, bound the code range; codes at or below the lower bound and at or above the
            // upper bound get the clamp values.
            int correctionDataStart = Scope.CorrectionCountCenter + (int)Math.Floor(differenceDatas[differenceDatas.Length - 1]);                             // 始端値

            //UPPERだと右下がり、LOWERだと右下がり
            bool IsUpper = (correctionDataEnd > correctionDataStart) ? true : false;
            // When the first value is the higher one, the curve falls with index, so the walk
            // starts at the last index and moves down (inside = -1) as codes rise; otherwise it
            // starts at index 0 and moves up.
            int endIndex = (correctionDataEnd > correctionDataStart) ? differenceDatas.Length - 1 : 0;           // 終端を示すインデックス
            int inside = (IsUpper == true) ? -1 : 1;  // 補正値の傾きの判断
            int loopCenterStart = (IsUpper == true) ? correctionDataStart : correctionDataEnd;  // 傾きが逆になる付近(critical点状態)
            int loopCenterEnd = (IsUpper == true) ? correctionDataEnd : correctionDataStart;  // 傾きが逆になる付近(critical点状態)

            // Clamp values: in the falling case codes below the range map to +500 and codes above
            // it to -500; in the rising case the signs are reversed.
            int loopIndexStartCodeCenter = (IsUpper == true) ? 500 : -500;       // 始端側の基準となる位置のコード変移
            int loopIndexEndCodeCenter = (IsUpper == true) ? -500 : 500;         // 終端側の基準となる位置のコード変移
            // comparisonCenter is the code of the entry the walk currently points at.
            float comparisonCenter = Scope.CorrectionCountCenter + differenceDatas[loopIndexStartCodeCenter + 500];

            float setTempValue = -1;        // 補正値の設定値


            




            float setValue = (float)0.0;
            float setBaseValue = (float)0.0;
            for (int cnt = 0; cnt < correctionValue.Length; cnt++) {
                // Once cnt reaches comparisonCenter the walk moves one entry: setTempValue keeps
                // the previous code and setValue is the reciprocal of the code gap, which is
                // negative in the falling case. Only one entry is advanced per code, and the
                // bounds check stops the walk at either end.
                if (cnt >= comparisonCenter) {
                    endIndex += inside;
                    if ((endIndex < differenceDatas.Length) && (endIndex >= 0)) {
                        setTempValue = comparisonCenter;
                        comparisonCenter = Scope.CorrectionCountCenter + differenceDatas[endIndex];
                        setValue = (1 / (setTempValue - comparisonCenter));
                        setBaseValue = endIndex - inside - 500;
                    }
                }
                if (cnt <= loopCenterStart) {       // 端点
                    correctionValue[cnt] = loopIndexStartCodeCenter;
                }
                else if (cnt >= loopCenterEnd) {    // 始点
                    correctionValue[cnt] = loopIndexEndCodeCenter;
                }
                else if (cnt <= comparisonCenter && (cnt >= setTempValue)) {
                    // Example, falling case: if entry 1000 sits at code C-400.0 and entry 999 at
                    // C-398.0, setValue becomes -0.5 with base 500, so cnt = C-399 gets 499.5; at
                    // C-398 the walk advances again and that code gets 499. Codes matching no
                    // branch keep 0.
                    correctionValue[cnt] = setBaseValue + (cnt - setTempValue) * setValue;
                }
            }

            return correctionValue;
        }

        #region 補完代入メソッド
        /// <summary>
        /// 線形補間補完の可否を判定
        /// </summary>
        /// <param name="data">値</param>
        /// <returns>線形補間補完判定結果</returns>
        bool LinearityTableInvalidCheck(short[] data) {
            // Returns true for a table with at most one entry, for any rising step, or for any
            // step below twice the mean step of a window of up to 25 steps on each side; it
            // returns false only when every step passes both tests.
            if (data == null) {
                throw new ArgumentNullException("data");
            }
            int dataLength = data.Length;
            if (dataLength <= 1) return true;

            int[] dif16Array = new int[dataLength - 1];
            for (int i = 0; i < dataLength - 1; i++) {
                dif16Array[i] = (int)(data[i + 1] - data[i]);
            }

            int allCount = dif16Array.Length;
            // Prefix sums in long make each window sum a single subtraction: the steps
            // Before25..After25 sum to Sigma[After25 + 1] - Sigma[Before25].
            long[] SigmaDifArray = new long[allCount + 1];
            for (int i = 0; i < allCount; i++) {
                SigmaDifArray[i + 1] = SigmaDifArray[i] + dif16Array[i];
            }

            for (int i = 0; i < allCount; i++) {
                // Windows are clipped at the ends, so at i = 0 the window covers steps 0..25 (26
                // steps), while in the middle it covers 51 steps.
                int Before25 = Math.Max(0, i - 25);
                int After25 = Math.Min(allCount - 1, i + 25);

                if (dif16Array[i] > 0) return true;
                int WindowLength = After25 - Before25 + 1;
                double dMovingAve = (double)(SigmaDifArray[After25 + 1] - SigmaDifArray[Before25]) / WindowLength;
                if (dif16Array[i] < 2 * dMovingAve) return true;
            }
            return false;
        }

        /// <summary>
        /// 線形補間後の補正ADC値取得
        /// </summary>
        /// <param name="beforeInterpolationADCValue">線形補間前の補正ADC値</param>
        /// <param name="thresholdVoltage">補正閾値電圧</param>
        /// <returns>線形補間後の補正ADC値</returns>
        private short[] GetInterpolationADCValue(short[] beforeInterpolationADCValue, double thresholdVoltage) { 

            //２０１８－０９－１２：境界を中心に線形補完するため、処理を変更
            //線形補完区間設定
            int interpolationVoltageBoundaryMW;
            //thresholdVoltageはChがONChの場合、-90～+90ｍｖ区間の値が格納される。
            //-35で+35ｍｖ、+35で-35mvの値を取得する場合、thresholdVoltageは±34.xxだとすると-34₋35、34₋35のため－35と３５ｍｖの線形補完ができない。
            //なお、ズレを修正するために＋１すると-35₋36というアホな区間になってしまうので、-35、35でも動作するようIF判定を追加。

            //１０ｍｖ単位を境界に線形完了できる値を求める
            //絶対値で境界よりも大きい値が探索範囲の為数値自体は正数である＋１を行う
            //単純に＋１付近をスレッドショールド追加して移動平均を算出すると＋１～－１までの間の値が均一になる為、±30等境界設定を行っていた。
            interpolationVoltageBoundaryMW = Convert.ToInt32(Math.Floor(thresholdVoltage / 10.0) * 10.0) + 1;   // 計算処理

            //境界値から-１０ｍｖ～+１０ｍｖ区間の移動平均を算出する。
            int averageDeltaADCPlus = CalculateAverageDeltaADC(beforeInterpolationADCValue, interpolationVoltageBoundaryMW);
            // Boundary example: a threshold of 47 gives floor(4.7) * 10 + 1 = 41, and 34 gives 31;
            // mean slopes are taken just inside +41 and -41 from the center, and the table beyond
            // ±41 is replaced by straight lines with those slopes.
            int averageDeltaADCMinus = CalculateAverageDeltaADC(beforeInterpolationADCValue, -1 * interpolationVoltageBoundaryMW);

            //移動平均を挿入した線形解完値を求める
            return CalculateInterpolationADCValue(beforeInterpolationADCValue, interpolationVoltageBoundaryMW, averageDeltaADCPlus, averageDeltaADCMinus);
        }

        /// <summary>
        /// Returns the mean step per index over the 10 indices just inside the boundary, for +41
        /// offsets 31..40 and for -41 offsets -40..-31, each shifted by Length / 2. The step sum
        /// telescopes to adc[end] - adc[begin - 1], and integer division by 10 truncates toward
        /// zero, so a total of -37 gives -3.
        /// </summary>
        private int CalculateAverageDeltaADC(short[] adcValue,int interpolationVoltageBoundary) {
            int averageRangeMW = 10;    //移動平均を取る範囲  


            //予め範囲を求める＋処理をしやすいよう外部で＋－に分けてから関数に渡す
            int averageRangeBegin;
            int averageRangeEnd;
            if (0 < interpolationVoltageBoundary) {
                averageRangeBegin = interpolationVoltageBoundary - averageRangeMW;
                averageRangeEnd = interpolationVoltageBoundary - 1;
            } else {
                averageRangeBegin = interpolationVoltageBoundary + 1;
                averageRangeEnd = interpolationVoltageBoundary + averageRangeMW;
            }

            int centerIndex = adcValue.Length / 2;          //ADCのセンター位置

            
            //ｍｖをテーブルのIndex位置に変換
            int averageBeginIndex = ConvertVoltageToIndex(averageRangeBegin, centerIndex);
            int averageEndIndex = ConvertVoltageToIndex(averageRangeEnd, centerIndex);
            int totalDeltaADC = 0;      //移動平均取得用の合計値
            for (int i = averageBeginIndex; i <= averageEndIndex; i++) {
                int deltaADC = adcValue[i] - adcValue[i-1];       //Index毎のADC値の差分を求める
                //mW毎の差分を積算していく
                totalDeltaADC += deltaADC;
            }
            //大きい値になるとadc値がオーバーフローするため、
            //数値として使用する際は、１ｍｗで利用する
            return totalDeltaADC / averageRangeMW;
        }

        /// <summary>
        /// Copies the table, keeping the raw entries at offsets -(b-1)..(b-1). From offset b up,
        /// each entry adds averageDeltaADCPlus to the one before it. From offset -b down, the line
        /// meets the kept entry at offset -(b-1): with averageDeltaADCMinus = -3, the entry at
        /// offset -b is that kept value plus 3.
        /// </summary>
        private short[] CalculateInterpolationADCValue(short[] beforeInterpolationADCValue, int interpolationVoltagePlusMin, int averageDeltaADCPlus, int averageDeltaADCMinus) { 
            //ENDの値なので、２倍にする必要はない・・・
            int endVoltage = beforeInterpolationADCValue.Length / 2;                   //終端         
            int beginVoltage = -1 * endVoltage;          //始端
            int interpolationVoltageMinus = -1 * interpolationVoltagePlusMin;

            int interpolationBeginIndex = ConvertVoltageToIndex(interpolationVoltagePlusMin, endVoltage);     
            int endIndex = ConvertVoltageToIndex(endVoltage, endVoltage);                        
            int beginIndex = ConvertVoltageToIndex(beginVoltage, endVoltage);                   //始端モードⅯⅤ
            int interpolationEndIndex = ConvertVoltageToIndex(interpolationVoltageMinus, endVoltage);



            // With the center at Length / 2, totalInterpolationIndex equals the index of offset
            // -(b-1), so (totalInterpolationIndex - i) counts the steps from i up to that kept
            // entry.
            int totalInterpolationIndex = endIndex - (interpolationBeginIndex - 1);
            int interpolationVoltageMinusEndIndex = ConvertVoltageToIndex(interpolationVoltageMinus + 1, beforeInterpolationADCValue.Length / 2);
            int interpolationVoltageMinusEndValue = beforeInterpolationADCValue[interpolationVoltageMinusEndIndex];



            //負の補正値
            short[] interpolationADCValue = new short[beforeInterpolationADCValue.Length];
            for (int i = 0; i < beforeInterpolationADCValue.Length; i++) {
                if (interpolationBeginIndex <= i && i <= endIndex) {
                    // Entry i-1 of the new array is always written before i here, because the kept
                    // entry at offset b-1 comes first; this relies on b being at least 1.
                    interpolationADCValue[i] = (short)(interpolationADCValue[i - 1] + averageDeltaADCPlus);
                } else if (beginIndex <= i && i <= interpolationEndIndex) {
                    interpolationADCValue[i] = (short)(interpolationVoltageMinusEndValue - averageDeltaADCMinus * (totalInterpolationIndex - i));
                } else {
                    interpolationADCValue[i] = beforeInterpolationADCValue[i];
                }
            }
            return interpolationADCValue;
        }


        //mVをIndex位置に変換
        private int ConvertVoltageToIndex(int voltage, int thresholdVoltageMW) {
            // Offsets become indices by adding the center; offset -41 with center 500 gives index
            // 459.
            return voltage + thresholdVoltageMW;
        }





        #endregion

        public double[] GetCorrection(int filter, Scope.Sampler sampler, Scope.Port port, int samplingRate = 0) {
            // Returns the cached array itself, not a copy, so a caller that changes it changes the
            // table; samplingRate defaults to slot 0, and every index must be within the arrays
            // that Initialize built.
            return this.corrections[filter][samplingRate][(int)sampler][(int)port];
        }

        /// <summary>
        /// デバッグログファイル出力処理
        /// </summary>
        /// <param name="sFile">ファイルパス</param>
        /// <param name="correctionData">配列1</param>
        /// <param name="factors">配列2</param>
        private void DumpDebugLog_CorrectionData(string sFile, short[] correctionData, double[] factors) {

            // Builds CSV text with a header stamped with the current time and one row per factors
            // entry; rows beyond the end of correctionData leave that column empty.
            string s = "index,correctionData,factors," + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff") + "\r\n";

            //SamplingRate＝62.5MHn対応により補正値テーブルが2倍となるため、factorsテーブルのサイズに変更
            for (int i = 0; i < factors.Length; i++) {
                string sTemp = "";
                if (i < correctionData.Length) {
                    sTemp = string.Format("{0}", correctionData[i]);
                }
                s += string.Format("{0},{1},{2}\r\n", i, sTemp, factors[i]);
            }
            ScopeLogInterface.GetInstance().MakeLogFile(sFile, s, false);
        }

        /// <summary>
        /// リニアリティテーブル状態
        /// </summary>
        public bool IsInvalidLinearityTable { get; set; }

        /// <summary>
        /// ファームウェア制御クラス
        /// </summary>
        private BoardCommonInterface Firmware { get; set; }

        /// <summary>
        /// 補正テーブル
        /// </summary>
        private double[][][][][] corrections { get; set; }
    }
}
