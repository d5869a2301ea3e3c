/*
 * Turns self-test, calibration and user-calibration events from the scope model into text records
 * and passes each to OutLog without caller stack information, so they are appended to the same log
 * file as every other record. Self-test records go on one line plus detail, and calibration
 * records get one detail line per channel. Correction dumps are handed to the pixel-DB logger
 * instead of this log file.
 */
using System;
using System.Text;

namespace ApplicationWaveForm
{
    /// <summary>
    /// ログ出力 (モデルの状態の記録)
    /// </summary>
    internal partial class ScopeLogInterface
    {
        /// <summary>
        /// セルフテスト結果のログ (60GHz スコープ)
        /// </summary>
        public void OutputSelfTestLog(ScopeModel model, bool result, ushort deviceFlag)
        {
            // deviceFlag is printed as four upper-case hex digits, so 0x2A appears as 0x002A.
            OutLog("Self Test " + (result ? "Passed" : "Failed"),
                string.Format("Board: {0}, Device: 0x{1:X4}", model.Data.Firmware.GetMainBoardName(), deviceFlag), false);
        }

        /// <summary>
        /// セルフテスト結果のログ (A21ボード)
        /// </summary>
        public void OutputSelfTestLog_A21(ScopeModel model, bool result, ushort deviceFlag)
        {
            OutputSelfTestLog(model, result, deviceFlag);
        }

        /// <summary>
        /// 校正前後の ADC 値とパワーのログ
        /// </summary>
        public void OutputCalibrationLog(ScopeModel model, Tuple<double, double>[] before, Tuple<double, double>[] after)
        {
            var text = new StringBuilder();
            foreach (Scope.Channel channel in Scope.ChannelArray)
            {
                // The channel's enum value indexes both arrays. A channel past either array's
                // length prints "-" for that side instead of throwing: with a before array of
                // length 2, channels at index 2 and up show "-" for ADC and Power.
                int i = (int)channel;
                text.AppendLine(string.Format("Ch{0}: Before(ADC={1}, Power={2}) After(ADC={3}, Power={4})", channel,
                    i < before.Length ? before[i].Item1.ToString() : "-", i < before.Length ? before[i].Item2.ToString() : "-",
                    i < after.Length ? after[i].Item1.ToString() : "-", i < after.Length ? after[i].Item2.ToString() : "-"));
            }
            OutLog("Calibration", text.ToString(), false);
        }

        /// <summary>
        /// ユーザー校正(波長の光補正値書き込み)のログ
        /// </summary>
        public void OutputUserCALLog(ScopeModel model, Scope.Channel channel, ScopeError error)
        {
            OutLog("User Calibration", string.Format("Ch{0}: {1}, Wavelength={2}", channel, error, model.Data[channel].Wavelength), false);
        }

        /// <summary>
        /// ファームの補正値をファイルへ出力する
        /// </summary>
        public void DumpFirmCorrectionFile(AdjustmentDialogBase.CorrectionModelBase modelCorrection)
        {
            ScopePixelDBLogger.Instance.DumpFirmCorrectionFile(modelCorrection);
        }
    }
}
