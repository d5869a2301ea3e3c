/*
 * Part of the main form that swaps the result controls positioned by the layout presenter, draws
 * the empty waveform grid, and writes the current results to a file handle owned by the host. It
 * also refreshes the mask-test setting labels and handles the form's key and mouse events.
 * UpdateSwitchResultAreaButton and ChangeMaskTestControlValues re-invoke themselves on the UI
 * thread when called from another thread. Key events update ShiftKeyDown and feed the adjustment
 * dialogs. A mouse click takes focus and may then open one of those dialogs.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// メイン画面: 結果エリアの切り替え (ScopeLayoutPresenter から呼ばれる) とフォームのイベント
    /// </summary>
    internal partial class WaveFormResult : ScopeMainFormBase
    {
        /// <summary>FileOpen を UI スレッドで呼ぶためのデリゲート</summary>
        internal delegate int FileOpenDelegate(IntPtr hFile, string lpszFileName, ref CS_AEFILEDATATYPEINFO pFileDataType);

        /// <summary>FileSave を UI スレッドで呼ぶためのデリゲート</summary>
        internal delegate int FileSaveDelegate(IntPtr hFile, string lpszFileName, ref CS_AEFILEDATATYPEINFO pFileDataType);

        /// <summary>ChangeWaveformColor を UI スレッドで呼ぶためのデリゲート</summary>
        internal delegate void ChangeWaveformColorDelegate(Scope.WaveformColorType color);

        /// <summary>波形エリアの横・縦の目盛り (division) の数</summary>
        private const int GridDivisionX = 10;
        private const int GridDivisionY = 10;

        /// <summary>
        /// 波形エリアの背景 (黒) と目盛りの格子を描きます (波形を描く前のテンプレート)。
        /// </summary>
        /// <param name="graphics">描画先</param>
        /// <param name="width">幅 (pixel)</param>
        /// <param name="height">高さ (pixel)</param>
        private void DrawOnlyGrid(Graphics graphics, int width, int height)
        {
            // Clearing first wipes whatever was drawn before, so the grid always starts on plain
            // black.
            graphics.Clear(Color.Black);
            using (Pen dot = new Pen(Color.FromArgb(96, 96, 96)))
            using (Pen center = new Pen(Color.FromArgb(128, 128, 128)))
            {
                dot.DashStyle = DashStyle.Dot;
                for (int i = 1; i < GridDivisionX; i++)
                {
                    // Multiplying before dividing rounds each line on its own instead of adding up
                    // rounding errors. For example, with width 505 the lines fall at 50, 101, …
                    // and the centre line (i = 5) at 252.
                    int x = width * i / GridDivisionX;
                    // The centre division line uses the brighter pen so the middle of each axis
                    // stands out.
                    graphics.DrawLine((i == GridDivisionX / 2) ? center : dot, x, 0, x, height - 1);
                }
                for (int i = 1; i < GridDivisionY; i++)
                {
                    int y = height * i / GridDivisionY;
                    graphics.DrawLine((i == GridDivisionY / 2) ? center : dot, 0, y, width - 1, y);
                }
                // DrawRectangle with a one-pixel pen covers width + 1 pixels, so width - 1 and
                // height - 1 keep the border inside the bitmap.
                graphics.DrawRectangle(center, 0, 0, width - 1, height - 1);
            }
        }

        /// <summary>
        /// 今の結果の種類の測定結果を、ホストが開いたファイルに書きます。
        /// テキスト (タブ区切り) と CSV は結果の表、バイナリは各チャンネルのピクセル DB です。
        /// </summary>
        /// <param name="hFile">ホストのファイルハンドル</param>
        /// <param name="format">ファイルの形式</param>
        /// <returns>AmIfWriteFile の結果</returns>
        private AppMngWrapper.AMReturnCodes SaveResult(IntPtr hFile, Scope.ResultFileFormat format)
        {
            byte[] bytes;
            // The whole file is built in memory and handed to the host in a single AmIfWriteFile
            // call.
            using (var stream = new MemoryStream())
            {
                if (format == Scope.ResultFileFormat.Binary)
                {
                    // The writer is not disposed, but Flush is required so its buffered bytes
                    // reach the MemoryStream before ToArray.
                    var binWriter = new BinaryWriter(stream);
                    ScopeLogFormat.WritePixelDBBinary(binWriter, Presenter.Model);
                    binWriter.Flush();
                }
                else
                {
                    // Any format other than Binary or CSV is written with tab separators.
                    string delimiter = (format == Scope.ResultFileFormat.CSV) ? "," : "\t";
                    // StreamWriter over a Stream with no encoding argument writes UTF-8 without a
                    // byte order mark.
                    var textWriter = new StreamWriter(stream);
                    // A result type not listed here writes nothing, so a file of zero bytes is
                    // passed to the host.
                    switch (Presenter.Model.Data.CurrentResultType)
                    {
                        case Scope.MeasurementType.AmplitudeTime:
                            ScopeLogFormat.WriteAmpTimeResults(textWriter, delimiter, Presenter.Model);
                            break;
                        case Scope.MeasurementType.MaskTest:
                        case Scope.MeasurementType.MaskTestAll:
                            ScopeLogFormat.WriteMaskTestResults(textWriter, delimiter, Presenter.Model);
                            break;
                        case Scope.MeasurementType.Histogram:
                            ScopeLogFormat.WriteHistogramResults(textWriter, delimiter, Presenter.Model);
                            break;
                        case Scope.MeasurementType.AmplitudeTimeMaskTest:
                        case Scope.MeasurementType.AmplitudeTimeMaskTestAll:
                            ScopeLogFormat.WriteAmpTimeMaskTestResults(textWriter, delimiter, Presenter.Model);
                            break;
                        case Scope.MeasurementType.AmplitudeTimeHistogram:
                            ScopeLogFormat.WriteAmpTimeHistogramResults(textWriter, delimiter, Presenter.Model);
                            break;
                    }
                    textWriter.Flush();
                }
                bytes = stream.ToArray();
            }
            // The int returned by the host call is cast straight to AMReturnCodes.
            return (AppMngWrapper.AMReturnCodes)AppMngWrapper.AmIfWriteFile(hFile, bytes, (uint)bytes.Length);
        }

        /// <summary>
        /// 結果エリアに表示する結果コントロールを切り替えます。前のコントロールは隠します。
        /// 大きさと位置は ScopeLayoutPresenter が決めます。
        /// </summary>
        /// <param name="control">表示する結果コントロール</param>
        internal void UpdateResultControl(MeasurementViewBase control)
        {
            // The returned control becomes the current one, so the next switch knows which control
            // to hide.
            CurrentResultControl = ShowInsteadOf(CurrentResultControl, control);
        }

        /// <summary>
        /// 波形エリアの左側に表示する結果コントロール (32項目) を切り替えます。null の場合は左側に表示しません。
        /// </summary>
        /// <param name="control">表示する結果コントロール、または null</param>
        internal void UpdateLeftResultControl(MeasurementViewBase control)
        {
            CurrentLeftResultControl = ShowInsteadOf(CurrentLeftResultControl, control);
        }

        /// <summary>
        /// 表示中の結果コントロールを隠し、新しいコントロールを表示します (同じならそのまま)。
        /// </summary>
        /// <param name="current">表示中のコントロール、または null</param>
        /// <param name="control">表示するコントロール、または null</param>
        /// <returns>表示中になったコントロール</returns>
        private static MeasurementViewBase ShowInsteadOf(MeasurementViewBase current, MeasurementViewBase control)
        {
            // Passing the control already shown does nothing. Passing null hides the current
            // control and shows nothing in its place.
            if (current != control)
            {
                if (current != null)
                {
                    current.Hide();
                }
                if (control != null)
                {
                    control.Show();
                }
            }
            // The argument is returned even when it is null, so the caller's field then records
            // that nothing is shown.
            return control;
        }

        /// <summary>
        /// 結果エリアの切り替えボタンを、切り替え先の結果があるときだけ有効にします。
        /// </summary>
        internal void UpdateSwitchResultAreaButton()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(UpdateSwitchResultAreaButton));
                return;
            }

            // If searching for the next result type comes back to the current type, there is
            // nothing to switch to, and the button is disabled.
            buttonSwitchResultArea.Enabled =
                (Presenter.Model.SearchResultType(Scope.SwitchResultType.Next) != Presenter.Model.Data.CurrentResultType);
        }

        /// <summary>
        /// マスクテストの結果コントロールに、設定 (マスク名、制限の有無、ヒットの種類としきい値) を表示します。
        /// </summary>
        internal void ChangeMaskTestControlValues()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(ChangeMaskTestControlValues));
                return;
            }

            ScopeData data = Presenter.Model.Data;
            // With no eye mask loaded, the mask name label is left blank.
            string maskName = (data.EyeMask != null) ? data.EyeMask.ShortName(data.MaskIndex) : string.Empty;
            bool hitCount = (data.MaskMarginType == Scope.MarginType.HitCount);
            string hitType = hitCount ? "Hit Count" : "Hit Ratio";
            // For example, HitCount 12345 gives "12,345". Mantissa 1.0 with exponent -3 gives
            // "1.0E-03". Because of Math.Abs, an exponent of 3 also gives "1.0E-03".
            string hitThreshold = hitCount ?
                data.HitCount.ToString("#,0") :
                data.HitRatioMantissa.ToString("0.0") + string.Format("E-{0:00}", Math.Abs(data.HitRatioExponent));

            // All five mask-related views show the mask name and the restriction indicator.
            foreach (IMeasurementMaskTestSettingLabels settingLabels in new IMeasurementMaskTestSettingLabels[] {
                        myMeasurementMaskTest,
                        myMeasurementAmplitudeTimeMask,
                        myMeasurementMaskTestAll,
                        myMeasurementMaskTestAllHalf,
                        myMeasurementAmplitudeTimeMaskTestAll })
            {
                UpdateValue(settingLabels.MaskName, maskName);
                UpdateVisible(settingLabels.RestrictionEnabled, data.MaskAreaRestrictionEnabled);
            }

            // Only these three views show the hit type and threshold.
            foreach (IMeasurementMaskTestAll maskTestAll in new IMeasurementMaskTestAll[] {
                        myMeasurementMaskTestAll,
                        myMeasurementMaskTestAllHalf,
                        myMeasurementAmplitudeTimeMaskTestAll })
            {
                UpdateValue(maskTestAll.HitType, hitType);
                UpdateValue(maskTestAll.HitThreshold, hitThreshold);
            }
        }

        /// <summary>
        /// フォームに来たキー: Shift キーの状態を覚えます (Tab でのフォーカス移動の向き)。
        /// </summary>
        private void WaveFormResult_Key(object sender, KeyEventArgs e)
        {
            // Every key event overwrites the Shift state, so it follows the latest event rather
            // than a key-down count.
            ShiftKeyDown = e.Shift;
            UpdateAdjustmentDialogInputKeys(e.KeyData);
        }

        /// <summary>
        /// フォームのクリック: キー操作 (パラメータ調整) を受けられるようにフォーカスを取ります。
        /// </summary>
        private void WaveFormResult_MouseClick(object sender, MouseEventArgs e)
        {
            // Focus is taken before the dialog check so later key events come to this form.
            Focus();
            ShowAdjustmentDialogByInput(e.Button);
        }

        /// <summary>
        /// フォームのダブルクリック: クリックと同じくフォーカスを取ります。
        /// </summary>
        private void WaveFormResult_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double-click does not pass its button to the adjustment dialogs; only single
            // clicks can open them.
            Focus();
        }
    }
}
