/*
 * Collects support data, clears reference eye bitmaps, and runs auto-scale jobs for the scope
 * presenter. ClearReference disposes the per-channel reference bitmaps under their shared lock and
 * then requests a new measurement of all channels. SaveSupportInformation builds a timestamped
 * staging folder on the desktop and fills it with corrections, settings, selected mask, CTLE and
 * de-embedding files, results, raw waveforms, firmware parameters, a screenshot and ini copies. It
 * then runs 7za to zip that folder with the log and system folders, and removes the staging folder
 * and temporary log copies. RunAutoScaleTask and RunAutoScaleSamplingCalculate run auto-scale
 * either on the calling thread or through StartBackgroundTask; the second also recalculates the
 * equalizer taps.
 */
using System;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Windows.Forms;


namespace ApplicationWaveForm
{
    internal partial class ScopePresenter
    {
        public void ClearReference()
        {
            // The lock is the same one other code takes on ReferenceEyeBitmapLock, so no reader
            // can use a bitmap while it is being disposed.
            lock (Model.Result.ReferenceEyeBitmapLock)
            {
                foreach (var ch in Model.Data.ReferenceChannel.ToChannelList())
                {
                    if (Model.Result[ch].ReferenceEyeBitmap != null)
                    {
                        Model.Result[ch].ReferenceEyeBitmap.Dispose();
                        // Setting the field to null after Dispose leaves a null rather than a
                        // disposed bitmap for later readers, and the null check above skips it on
                        // the next call.
                        Model.Result[ch].ReferenceEyeBitmap = null;
                    }
                }
            }
            // This runs after the lock is released, so the measurement request never holds
            // ReferenceEyeBitmapLock.
            DoMeasurementRequestWithWaitRemote(Scope.Channels.AllChannels);
        }
        #region Support Information
        /// <summary>
        /// サポート情報保存
        /// </summary>
        public void SaveSupportInformation(bool isGUI = true)
        {
            // Any exception in the whole save sequence ends in the empty catch below, and the
            // finally block still hides the dialog and re-enables the UI.
            try
            {
                UpdateUIDisabled(true);
                // With isGUI false there is no confirmation prompt and no progress dialog, so the
                // save runs without user interaction.
                if (isGUI)
                {
                    if (MessageBox.Show("The following information will be saved to the file \"BERTWaveSupportInformation.zip\" on the desktop.\n" +
                        " - Log file\n" +
                        " - Setting\n" +
                        " - Result\n" +
                        " - Waveform",
                        "Save Support Information",
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Information) != System.Windows.Forms.DialogResult.OK)
                    {
                        // Returning from inside the try still runs the finally block, so
                        // UpdateUIDisabled(false) restores the UI after a cancel.
                        return;
                    }
                    ScopeMainView.ShowCalibrationDialog("Saving", "Now Saving...");
                }
                // The staging folder name ends in a yyyyMMdd-HHmmss stamp, and the archive created
                // later is this same path plus ".zip".
                string path = $@"{ScopeData.UserDeskTopPath}BERTWaveSupportInformation_{DateTime.Now.ToString("yyyyMMdd-HHmmss")}";
                // DateTime.Now is read a second time here, so every file name prefix carries its
                // own yyyyMMdd-HHmmss stamp inside the staging folder.
                string now = $@"{path}\{DateTime.Now.ToString("yyyyMMdd-HHmmss")}_";
                Directory.CreateDirectory(path);
                //校正値
                if (AdjustmentDialog != null)
                {
                    // The corrections come from AdjustmentDialog when it is set and from
                    // AdjustmentDialog60G otherwise.
                    AdjustmentDialog.ModelCorrection.FileSaveTxt(now + "FirmCorrections.txt");
                }
                else
                {
                    AdjustmentDialog60G.ModelCorrection.FileSaveTxt(now + "FirmCorrections.txt");
                }

                //セッティング
                ScopeLogFormat.SaveSettingData(now + "ScopeSetting.WFS", Model);
                // Unlike the line above, this call is given no path under the staging folder.
                ScopeSerialization.SaveCurrentSettings(SaveType.XML, Model.Data);

                //セッティングファイル
                try
                {
                    // A missing or unset mask file throws inside this try and is ignored, so the
                    // remaining steps still run.
                    string settingfilepath = Model.Data.UserDefinedMaskFile;
                    string savesettingfilepath = path + "\\SelectMaskNRZ_" + Path.GetFileName(Model.Data.UserDefinedMaskFile);
                    File.Copy(settingfilepath, savesettingfilepath);
                }
                catch
                {
                }

                try
                {
                    string ctlefilepath = ScopeData.CTLEPath + Model.Data.CTLEFileName;
                    string savectlefilepath = path + "\\SelectCTLE_" + Model.Data.CTLEFileName;
                    File.Copy(ctlefilepath, savectlefilepath);
                }
                catch
                {
                }

                // One copy is attempted for each DeEmbeddingNumber value, and a failure only skips
                // that entry.
                foreach (Scope.DeEmbeddingNumber dno in Enum.GetValues(typeof(Scope.DeEmbeddingNumber)))
                {
                    try
                    {
                        string defilepath = ScopeData.DeEmbeddingPath + Model.Data[dno].DeEmbeddingFileName;
                        string savedefilepath = path + "\\SelectDeEmbedding_" + Model.Data[dno].DeEmbeddingFileName;
                        File.Copy(defilepath, savedefilepath);
                        // The read-only flag is cleared on the copy so that the recursive
                        // Directory.Delete at the end can remove it.
                        RemoveReadOnlyAttribute(new FileInfo(savedefilepath));
                    }
                    catch
                    {
                        continue;
                    }
                }

                //結果のログ
                using (StreamWriter sw = new StreamWriter(now + "ScopeResult.txt"))
                {
                    // All six result sections are written to one comma-separated file in this
                    // fixed order.
                    ScopeLogFormat.WriteCalibrationLog(sw, ",", Model, "[Calibration Result]");
                    ScopeLogFormat.WriteAmpTimeResults(sw, ",", Model);
                    ScopeLogFormat.WriteMaskTestResults(sw, ",", Model);
                    ScopeLogFormat.WriteHistogramResults(sw, ",", Model);
                    ScopeLogFormat.WriteSampleCountAverage(sw, ",", Model, Scope.Channels.AllChannels);
                    ScopeLogFormat.WritePixelDBText(sw, ",", Model, Scope.Channels.AllChannels);
                }

                //波形
                foreach (var ch in Scope.ChannelArray)
                {
                    // The lock keeps the sampling queue stable while it is enumerated, and a
                    // channel with an empty queue gets no file.
                    lock (Model.Result[ch].ReuseSamplingDataQueueLock)
                    {
                        if (Model.Result[ch].ReuseFilterdSamplingDataQueue.Count == 0)
                        {
                            continue;
                        }

                        using (StreamWriter sw = new StreamWriter(now + "PatternRawSamplingData_Ch" + ch.ToString() + ".txt"))
                        {
                            foreach (var data in Model.Result[ch].ReuseFilterdSamplingDataQueue)
                            {
                                ScopeLogFormat.WriteCaptureData(sw, data.SamplingData);
                            }
                        }
                    }
                }

                //ファームパラメータ
                foreach (var ch in Scope.ChannelArray)
                {
                    string[] lines = new string[]
                    {
                         $"AveragePower={Model.Result[ch].DigitalFilterAveragePower}",
                         $"SamplingRate={Model.Result[ch].DigitalFilterSamplingRate}",
                    };
                    // Every channel gets AveragePower and SamplingRate lines, and on a 60 GHz
                    // scope a third SamplingRateType line is appended.
                    if (ScopeOptionManager.Instance.Is60GHzScope)
                    {
                        Array.Resize(ref lines, lines.Length + 1);
                        lines[lines.Length - 1] = $"SamplingRateType={Model.Result[ch].SamplingRateType}";
                    }
                    File.WriteAllLines(now + "FirmParameters_Ch" + ch.ToString() + ".txt", lines);
                }

                //スクリーンショット
                using (var bitmap = GetScreenCopy(Scope.Channels.None))
                {
                    bitmap.Save(now + "ScreenCopy.png", ImageFormat.Png);
                }

                //ログファイル
                List<string> ListDeleteLog = new List<string>();
                // Each log file is test-opened for reading. If opening throws, for example because
                // another writer holds it, a UsingLog_ copy is made beside it so the archive gets
                // a readable version.
                foreach (string filepathname in Directory.GetFiles(ScopeData.LogPath))
                {
                    try
                    {
                        using (File.OpenRead(filepathname))
                        {
                        }
                    }
                    catch
                    {
                        string changefilepathname = ScopeData.LogPath + "UsingLog_" + Path.GetFileName(filepathname);
                        File.Copy(filepathname, changefilepathname, true);
                        ListDeleteLog.Add(changefilepathname);
                    }
                }

                // iniファイルをテキストとしてコピー
                foreach (string filepath in Directory.GetFiles(ScopeData.SystemFilePath, "*.ini"))
                {
                    // Each ini file is copied with an added .txt extension, so the archive still
                    // holds its contents while the -xr!*.ini switch below excludes the originals.
                    string deinipath = $@"{path}\{Path.GetFileName(filepath)}.txt";
                    File.Copy(filepath, deinipath, true);
                }

                //7za圧縮
                using (Process process = new Process())
                {
                    // Each path is wrapped in quotes so spaces survive the single joined argument
                    // string.
                    string arg0 = $@"""{path}.zip""";
                    string arg1 = $@"""{path}\*.*""";
                    string arg2 = $@"""{ScopeData.LogPath}""";
                    string arg3 = $@"""{ScopeData.SystemFilePath}""";
                    // In 7-Zip terms, "a" adds to the archive, -xr! excludes matching names
                    // recursively, and -y answers yes to any prompt.
                    string[] argList = new string[]
                    {
                        "a", // 新規にarchiveファイル作成する
                        arg0, // 保存先のファイル
                        arg1, // ファイルの保存場所
                        arg2, // ログフォルダ
                        arg3, // iniフォルダ
                        "-xr!*.mp*", //*.mp*は除外
                        "-xr!*.ini", //繰り返し値保存するiniは除外
                        "-y", // 既存のファイルは上書きする
                    };
                    process.StartInfo.FileName = ScopeData.BinOpenSourcePath + @"7zip\7za.exe";
                    process.StartInfo.Arguments = String.Join(" ", argList);
                    process.StartInfo.CreateNoWindow = true; //コンソール・ウィンドウを開かない
                    process.StartInfo.UseShellExecute = false;
                    process.Start();

                    // Waiting for the process to exit is required before the temporary logs and
                    // the staging folder are deleted, because 7za is still reading them.
                    process.WaitForExit();
                }

                // Only the UsingLog_ copies made above are deleted; the original log files remain.
                ListDeleteLog.ForEach(file =>
                   {
                       File.Delete(file);
                   });

                if (Directory.Exists(path))
                {
                    // Only the zip file is left on the desktop after the staging folder is deleted
                    // recursively.
                    Directory.Delete(path, true);
                }
            }
            catch
            {
            }
            finally
            {
                if (isGUI)
                {
                    ScopeMainView.HideCalibrationDialog();
                }
                UpdateUIDisabled(false);
            }
        }

        private FileInfo RemoveReadOnlyAttribute(FileInfo info)
        {
            // Only the ReadOnly bit is cleared; all other attributes keep their values.
            info.Attributes &= ~FileAttributes.ReadOnly;
            return info;
        }
        #endregion

        #region Auto Scale
        public ScopeError RunAutoScaleSamplingCalculate(Scope.Channels targetCh, Scope.ChannelType channelType, Scope.TaskWaitType waitType)
        {
            // Both steps run in sequence inside one action. Auto-scale is awaited first, and only
            // then is the equalizer tap calculation run.
            Action RunAutoScaleSamplingCalculateAction = () =>
            {
                ScopeMainView.StopUpdateView();
                RunAutoScaleTask(targetCh, Scope.AutoScaleType.BothScales, Scope.TaskWaitType.WaitCompleted, Scope.TaskCompleteType.AfterCalculate);

                // For each channel in ChannelArray, the flag is true only when accumulation is
                // Limited and the sampling limit is Pattern; these flags go to
                // RunCalculateEqualizerTap.
                bool[] backup = Scope.ChannelArray.Select(ch => Model.Data[ch].AccumulationType == Scope.AccumulationType.Limited && Model.Data[ch].SamplingLimitType == Scope.SamplingLimitType.Pattern).ToArray();
                bool backupTapCalculateFromReuseSamplingData = Model.Data.TapCalculateFromReuseSamplingData;
                // The tap calculation is forced to use new sampling rather than reused data, and
                // the earlier setting is restored once the view restarts.
                Model.Data.TapCalculateFromReuseSamplingData = false;
                RunCalculateEqualizerTap(channelType, Scope.TaskWaitType.WaitCompleted, Scope.TaskCompleteType.Run, backup);
                ScopeMainView.RestartUpdateView();
                Model.Data.TapCalculateFromReuseSamplingData = backupTapCalculateFromReuseSamplingData;
            };

            if (waitType == Scope.TaskWaitType.WaitCompleted)
            {
                RunAutoScaleSamplingCalculateAction();
            }
            else
            {
                // In the background case this method returns before any work has run.
                StartBackgroundTask(targetCh, () => { RunAutoScaleSamplingCalculateAction(); });
            }

            // ScopeError.None is returned on every path, including background runs, so callers get
            // no outcome from it.
            return ScopeError.None;
        }

        private Scope.Channels CaclulateTapChannel(Scope.ChannelType channelType)
        {
            Scope.Channels targetChannel = Scope.Channels.None;
            // A channel of the given type is added only when it is enabled and
            // IsMeasurePAM4Equalizer is true for it; if none qualify, the result is Channels.None.
            foreach (var ch in Model.GetChannels(channelType).ToChannelList())
            {
                if (Model.Data[ch].Enabled && Model.Data.IsMeasurePAM4Equalizer(ch))
                {
                    targetChannel |= ch.ToChannels();
                }
            }
            return targetChannel;
        }

        public void RunAutoScaleTask(Scope.Channels channels, Scope.AutoScaleType autoScaleType, Scope.TaskWaitType waitType, Scope.TaskCompleteType taskCompleteType = Scope.TaskCompleteType.None)
        {
            Scope.Channels targetChannels = Scope.Channels.None;
            foreach (var ch in Scope.ChannelArray)
            {
                // A requested channel is kept only if it also exists; for example, if two channels
                // are requested and one exists, only that one is auto-scaled.
                if (channels.HasFlag(ch.ToChannels()) && Model.Data[ch].Exist)
                {
                    targetChannels |= ch.ToChannels();
                }
            }
            if (targetChannels == Scope.Channels.None)
            {
                return;
            }


            // The data object is built from Model before the branch, so both the direct call and
            // the background task receive the same instance.
            var data = new AutoScaleBackgroundData(Model);
            // Unless only the X scale is changed, scale-offset tracking widens the controlled set
            // to all channels. For example, a Y-scale run on one channel with tracking enabled
            // controls every channel.
            Scope.Channels controlChannels = autoScaleType != Scope.AutoScaleType.XScale && Model.Data.ScaleOffsetTrackingEnabled ? Scope.Channels.AllChannels : targetChannels;

            if (waitType == Scope.TaskWaitType.WaitCompleted)
            {
                try
                {
                    UpdateUIDisabled(true);
                    AutoScaleAction(targetChannels, controlChannels, data, autoScaleType, taskCompleteType);
                }
                finally
                {
                    UpdateUIDisabled(false);
                }

            }
            else
            {
                // The background task is registered with controlChannels, not targetChannels, so
                // it covers every channel the auto-scale may change.
                StartBackgroundTask(controlChannels, () =>
                {
                    AutoScaleAction(targetChannels, controlChannels, data, autoScaleType, taskCompleteType);
                });
            }
        }

        #endregion オートスケール
    }
}
