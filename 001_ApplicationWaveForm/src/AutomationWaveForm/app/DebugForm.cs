/*
 * Handlers for a debug form that act on the shared Presenter.Model and on two reused file dialogs.
 * One handler imports a pixel-count database from a text or CSV result file into the measurement
 * results, fills in any missing averages and sample counts, and then requests a new measurement.
 * Another renders each channel's pixel grid from one or more result files to PNG images. Other
 * handlers push control values into Model.Data, save or reload raw sampling data, time the sample
 * interpolation routine, and convert filter correction data between per-channel text/CSV files and
 * XML. openFileDialogResult is shared by several handlers, so each handler sets Multiselect itself
 * before showing it.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WF = System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using static ApplicationWaveForm.Scope;

namespace ApplicationWaveForm
{
    partial class DebugForm : Form
    {
        /// <summary>
        /// Stops all channels, copies the file's pixel grids into both equalizer results of every
        /// existing channel whose grid size matches, then reads outer OMA and sample count/average
        /// for those channels only. Channels the file gives no sample count or average for get them
        /// computed from the pixels, and every loaded channel is marked for TDECQ recalculation
        /// before the measurement request.
        /// </summary>
        private void buttonReadPixelDBFile_Click(object sender, EventArgs e)
        {
            // The PNG conversion sets Multiselect to true on this same dialog, so it is reset here
            // to get exactly one FileName.
            openFileDialogResult.Multiselect = false;
            if (openFileDialogResult.ShowDialog() != WF.DialogResult.OK)
            {
                return;
            }

            // The separator is chosen from the lower-cased file name: "Result.CSV" gives ",", and
            // "Result.txt" gives " ".
            var csv = openFileDialogResult.FileName.ToLower().EndsWith("csv") ? "," : " ";

            // Measurement is stopped and cleared first so that the result buffers overwritten
            // below are not refilled by a running acquisition.
            this.Presenter.StopAndClearMeasurement(Scope.Channels.AllChannels);


            // One entry per channel, indexed by (int)channel; an entry is null when the file holds
            // no grid for that channel.
            int[][,] read_db;
            // The file is opened three times, once for each parser, and each one gets a fresh
            // reader that starts at the beginning of the file.
            using (var file = new System.IO.StreamReader(openFileDialogResult.FileName, Encoding.GetEncoding("Shift_JIS")))
            {
                read_db = ScopeLogFormat.ReadPixelDBText(file, csv, Scope.Channels.AllChannels);
            }

            // Collects a flag for each channel whose grid was actually copied; only these channels
            // are passed to the later parsers and to the measurement request.
            var channels = Channels.None;
            foreach (var ch in Scope.ChannelArray)
            {
                if (!this.Presenter.Model.Data[ch].Exist)
                {
                    continue;
                }

                var pixel = read_db[(int)ch];
                // Length is the total element count of the 2-D array, so the check keeps
                // Array.Copy within the target buffer.
                if (pixel != null && 
                    (pixel.Length == this.Presenter.Model.Result[ch][ReferenceEqualizer.Off].SamplingPixelData.Length))
                {
                    // The same counts go to both the Off and the On equalizer results, so both
                    // views start from identical pixels.
                    Array.Copy(pixel, this.Presenter.Model.Result[ch][ReferenceEqualizer.Off].SamplingPixelData, pixel.Length);
                    Array.Copy(pixel, this.Presenter.Model.Result[ch][ReferenceEqualizer.On].SamplingPixelData, pixel.Length);
                    channels |= ch.ToChannels();
                }
            }

            // Outer OMA is read only for the channels that received pixels.
            using (var file = new System.IO.StreamReader(openFileDialogResult.FileName, Encoding.GetEncoding("Shift_JIS")))
            {
                ScopeLogFormat.ReadOuterOMA(file, csv, this.Presenter.Model, channels);
            }

            // availables holds the channels whose sample count and average came from the file; the
            // loop below computes them for the rest.
            Channels availables;
            using (var file = new System.IO.StreamReader(openFileDialogResult.FileName, Encoding.GetEncoding("Shift_JIS")))
            {
                availables = ScopeLogFormat.ReadSampleCountAverage(file, csv, this.Presenter.Model, channels);
            }

            foreach (var ch in channels.ToChannelList())
            {
                // Fallback for channels the file gave no totals for: the values are derived from
                // the pixel counts just copied.
                if (!availables.HasFlag(ch.ToChannels()))
                {
                    // long keeps the sum of all pixel counts from overflowing int on large grids.
                    long total = 0;
                    var chdata = this.Presenter.Model.Result[ch][ReferenceEqualizer.Off].SamplingPixelData;
                    var chupper = chdata.GetUpperBound(0);
                    var clupper = chdata.GetUpperBound(1);
                    for (int cy = chdata.GetLowerBound(0); cy <= chupper; cy++)
                    {
                        for (int cx = chdata.GetLowerBound(1); cx <= clupper; cx++)
                        {
                            var vd = chdata[cy, cx];
                            total += vd;
                        }
                    }
                    this.Presenter.Model.Result[ch].TotalSampleCount = total;


                    // Finds the count-weighted mean of the second index: sum1 = Σ count·ix and
                    // sum2 = Σ count. With equal counts at columns 10 and 30 only, vlevel = 20.
                    var ary = this.Presenter.Model.Result[ch][ReferenceEqualizer.Off].SamplingPixelData;
                    var buff = ary.GetLength(0);
                    var column = ary.GetLength(1);
                    double sum1 = 0.0;
                    long sum2 = 0;
                    for (int i = 0; i < buff; i++)
                    {
                        for (int ix = 0; ix < column; ix++)
                        {
                            sum1 += (ary[i, ix] * ix);
                            sum2 += (ary[i, ix]);
                        }
                    }

                    // An all-zero grid gives vlevel 0, so the average falls back to YTop.
                    var vlevel = (sum2 != 0) ? sum1 / sum2 : 0.0;
                    // Each step of the second index is worth YRange/column volts, measured down
                    // from YTop. With YRange 1.0, 256 columns and vlevel 128, average = YTop −
                    // 0.5.
                    var vgain = this.Presenter.Model[ch].YRange / column;
                    var average = this.Presenter.Model[ch].YTop - vlevel * vgain;
                    
                    this.Presenter.Model.Result[ch][ReferenceEqualizer.Off].SamplingDataAverage = average;
                    this.Presenter.Model.Result[ch][ReferenceEqualizer.On].SamplingDataAverage = average;
                }

                // In edit mode the typed values replace the file or computed values on both
                // equalizer settings. Level-3 gets value + 1 and level-0 gets 1, so their
                // difference equals the typed OMA: typing 0.5 stores 1.5 and 1.0.
                if (this.checkBoxAmpTimeEdit.Checked)
                {
                    foreach (var gl in Scope.ReferenceEqualizerArray)
                    {
                        this.Presenter.Model.Result[ch][gl].SamplingDataAverage = (double)this.numericUpDownAmpTimeYaverage.Value;
                        // level-3
                        this.Presenter.Model.Result[ch][gl][PAM4Level.Three].OuterOMA.TotalPatternLock = (double)this.numericUpDownAmpTimeOuterOMA.Value;
                        this.Presenter.Model.Result[ch][gl][PAM4Level.Three].OuterOMA.TotalPatternLock += 1.0;
                        // level-0
                        this.Presenter.Model.Result[ch][gl][PAM4Level.Zero].OuterOMA.TotalPatternLock = 1.0;
                    }
                }
                else
                {
                    // Outside edit mode, only the active channel's values are shown in the inputs.
                    // The OMA is shown as the level-3 minus level-0 difference, the inverse of the
                    // edit branch.
                    if (ch == this.Presenter.Model.Active.Channel)
                    {
                        this.numericUpDownAmpTimeYaverage.Value = (decimal)this.Presenter.Model.Result[ch][ReferenceEqualizer.Off].SamplingDataAverage;
                        // Level-2にはOuterOMAパターンがないが、表示用にはそのように作る
                        this.numericUpDownAmpTimeOuterOMA.Value = (decimal)(this.Presenter.Model.Result[ch][ReferenceEqualizer.Off][PAM4Level.Three].OuterOMA.TotalPatternLock - this.Presenter.Model.Result[ch][ReferenceEqualizer.Off][PAM4Level.Zero].OuterOMA.TotalPatternLock);
                    }
                }

                // The flag tells the measurement request below to recompute TDECQ from the
                // replaced pixels.
                this.Presenter.Model.Result[ch].TDECQCalculationState = TDECQCalculationState.CalculationRequired;
            }

            // 計算して、表示更新させないとおかしなことになる！
            this.Presenter.DoMeasurementRequestWithWaitRemote(channels);

            // The message reports failure when no channel both existed and had a grid of matching
            // size; otherwise it lists the loaded channels.
            string message;
            if (channels == Channels.None)
            {
                message = "Failed Read PixelDB.";
            }
            else
            {
                message = "Success Read PixelDB : " + string.Join(",", channels.ToChannelList());
            }
            WF.MessageBox.Show(message);
        }

        /// <summary>
        /// Converts using the color-grade palette.
        /// </summary>
        private void buttonConvertPNGColorGrade_Click(object sender, EventArgs e)
        {
            this.ConvertResultFileToPNGFile(false);
        }

        /// <summary>
        /// Converts with every pixel drawn in plain black.
        /// </summary>
        private void buttonConvertPNGBasicBlack_Click(object sender, EventArgs e)
        {
            this.ConvertResultFileToPNGFile(true);
        }

        /// <summary>
        /// For each selected file and each channel grid the file holds, writes a PNG next to that
        /// file. For example, "run1.txt" with channel A in black mode gives "run1_ChA_Black.png".
        /// Unlike the import handler, no channel existence or size check is made here.
        /// </summary>
        private void ConvertResultFileToPNGFile(bool isSimpleBlack)
        {
            openFileDialogResult.Multiselect = true;
            if (openFileDialogResult.ShowDialog() != WF.DialogResult.OK)
            {
                return;
            }

            // readFiles counts parsed files and createdFiles counts written images; both appear in
            // the final message.
            int readFiles = 0;
            int createdFiles = 0;
            foreach (var file in openFileDialogResult.FileNames)
            {
                int[][,] read_db;

                using (var stream = new System.IO.StreamReader(file, Encoding.GetEncoding("Shift_JIS")))
                {
                    // The separator is chosen per file, because a multi-selection can mix CSV and
                    // space-separated files.
                    var csv = file.ToLower().EndsWith("csv") ? "," : " ";

                    read_db = ScopeLogFormat.ReadPixelDBText(stream, csv, Scope.Channels.AllChannels);
                    readFiles++;
                }


                foreach (var ch in Scope.ChannelArray)
                {
                    var pixel = read_db[(int)ch];
                    if (pixel != null)
                    {
                        // The first array dimension becomes the image width and the second becomes
                        // the height, which is the dimension the import handler treats as the
                        // vertical level.
                        var width = pixel.GetLength(0);
                        var height = pixel.GetLength(1);
                        var bitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);


                        string color_type;
                        // Black mode passes one ARGB colour, and colour mode passes a function
                        // that grades each pixel by its count.
                        if (isSimpleBlack)
                        {
                            ScopeChannelModel.WriteDBToBitmap(bitmap, pixel, System.Drawing.Color.Black.ToArgb());
                            color_type = "Black";
                        }
                        else
                        {
                            ScopeChannelModel.WriteDBToBitmap(bitmap, pixel, WaveFormColorCalculater.GetColorGrade);
                            color_type = "Color";
                        }


                        // The channel name and the mode go into the file name, so the per-channel
                        // images from one source file do not share a name.
                        string file_name = System.IO.Path.GetFileNameWithoutExtension(file) + "_Ch" + ch.ToString() + "_" + color_type + ".png";
                        var image_path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(file), file_name);

                        bitmap.Save(image_path, System.Drawing.Imaging.ImageFormat.Png);
                        createdFiles++;
                    }
                }
            }

            WF.MessageBox.Show(string.Format("Convert Result({0} Files) -> png({1} Files)", readFiles, createdFiles));
        }

        /// <summary>
        /// The two inputs are editable only while the override checkbox is set, the same condition
        /// the import handler uses to apply them.
        /// </summary>
        private void checkBoxAmpTimeEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.numericUpDownAmpTimeYaverage.Enabled = this.checkBoxAmpTimeEdit.Checked;
            this.numericUpDownAmpTimeOuterOMA.Enabled = this.checkBoxAmpTimeEdit.Checked;
        }

        private void comboBoxBiasUserOffset_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo box's SelectedIndex is cast straight to the enum, so the item order must
            // match the enum values; an index with no matching case, such as −1, falls to default.
            this.Presenter.Model.Data.OpticalHighPowerBiasMode = (Scope.OpticalHighPowerBiasMode)this.comboBoxBiasUserOffset.SelectedIndex;
            switch (this.Presenter.Model.Data.OpticalHighPowerBiasMode)
            {
                // These modes use the threshold and ratio, not the fixed offset.
                case OpticalHighPowerBiasMode.StaticOffset:
                case OpticalHighPowerBiasMode._OLD_ADCDataAverage_:
                case OpticalHighPowerBiasMode.OEAveragePower:
                    this.numericUpDownBiasUserOffsetThreashold.Enabled = true;
                    this.numericUpDownBiasUserOffsetRatio.Enabled = true;
                    this.numericUpDownBiasUserOffsetDefined.Enabled = false;
                    break;
                // The user-defined mode uses only the fixed offset.
                case OpticalHighPowerBiasMode.UserDefined:
                    this.numericUpDownBiasUserOffsetThreashold.Enabled = false;
                    this.numericUpDownBiasUserOffsetRatio.Enabled = false;
                    this.numericUpDownBiasUserOffsetDefined.Enabled = true;
                    break;
                // With no mode, or an unknown one, every bias input is disabled.
                case OpticalHighPowerBiasMode.None:
                default:
                    this.numericUpDownBiasUserOffsetThreashold.Enabled = false;
                    this.numericUpDownBiasUserOffsetRatio.Enabled = false;
                    this.numericUpDownBiasUserOffsetDefined.Enabled = false;
                    break;
            }
        }

        private void numericUpDownBiasUserOffsetThreashold_ValueChanged(object sender, EventArgs e)
        {
            // The cast truncates the decimal, so 12.7 is stored as 12.
            this.Presenter.Model.Data.OpticalHighPowerThreshold = (int)this.numericUpDownBiasUserOffsetThreashold.Value;
        }

        private void numericUpDownBiasUserOffsetRatio_ValueChanged(object sender, EventArgs e)
        {
            // The ratio keeps its fraction as a double.
            this.Presenter.Model.Data.OpticalHighPowerOffsetRatio = (double)this.numericUpDownBiasUserOffsetRatio.Value;
        }

        private void numericUpDownBiasUserOffset_ValueChanged(object sender, EventArgs e)
        {
            // The cast truncates the decimal, like the threshold.
            this.Presenter.Model.Data.OpticalHighPowerDefinedOffset = (int)this.numericUpDownBiasUserOffsetDefined.Value;
        }

        private void buttonPatternAverageTest_Click(object sender, EventArgs e)
        {
            // 補間セットアップを適当に流す

            IPhaseFactor factor = FastCoherentEyeWaveformPhaseFactor.GetCurrentSymbolRateFactor(41000000, 8);

            // 1 << 14 gives 16384 synthetic samples.
            double[] testData = new double[1 << 14];
            for (int i = 0; i < testData.Length; i++)
            {
                // Each sample's phase within a unit interval comes from the factor built above
                // with fixed arguments.
                var ph = factor.GetPhaseUI(i);

                // The phase is shifted by half a UI, so the ramp restarts at ph = 0.5. For
                // example, ph 0.25 gives −10007.5, ph 0.75 gives −10002.5, and the values jump
                // from about −10010 back to −10000 at 0.5.
                if (ph < 0.5)
                {
                    testData[i] = (ph + 0.5) * -10 - 10000;
                }
                else
                {
                    testData[i] = (ph - 0.5) * -10 - 10000;
                }
            }

            // The elapsed time covers all 100 calls, so the textbox shows the total milliseconds
            // rather than a per-call time; the interpolation results are discarded.
            var sw = Stopwatch.StartNew();
            for (int i = 0; i < 100; i++)
            {
                SamplingDataFunctions.SampleDataInterpolate(testData, factor, FastCoherentEyeInterpolatePhaseFactor.SamplePer8);
            }

            this.textBoxReadyRequestTest.Text = sw.ElapsedMilliseconds.ToString();
        }

        private void buttonReuseSamplingDataSave_Click(object sender, EventArgs e)
        {
            // The shared save dialog keeps whatever Filter the DCA save last set on it.
            if (this.saveFileDialogResult.ShowDialog() != WF.DialogResult.OK)
            {
                return;
            }

            // The combo box index is cast directly to a channel, so the item order must match the
            // Channel enum.
            Scope.Channel ch = (Scope.Channel)this.comboBoxReuseSamplingDataChannel.SelectedIndex;
            this.Presenter.DebugSaveSamplingData_Raw(ch, this.saveFileDialogResult.FileName);
        }

        private void buttonReuseSamplingDCAFileSave_Click(object sender, EventArgs e)
        {
            // Confirms before dumping when the channel's scope noise, computed for its current
            // filter and bandwidth, is exactly 0.0.
            Scope.Channel ch = (Scope.Channel)this.comboBoxReuseSamplingDataChannel.SelectedIndex;

            var fp = new FilterParameter(this.Presenter.Model.Data[ch].Filter, this.Presenter.Model.Data[ch].Bandwidth);
            if (this.Presenter.Model.Data[ch].CalcScopeNoiseAfterFilterWithoutAttFunc.Invoke(fp, 1) == 0.0)
            {
                if (WF.MessageBox.Show("Please check OE CAL Noise is 0.0 uW. DCA Dump Continue?", "DCA Dump", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
            }

            // This Filter stays on the shared save dialog and also applies to later raw saves.
            this.saveFileDialogResult.Filter = "CSV File(*.csv)|*.csv|All(*.*)|*.*";
            if (this.saveFileDialogResult.ShowDialog() != WF.DialogResult.OK)
            {
                return;
            }

            // Writes the chosen channel's sampling data through the presenter to the selected CSV
            // path.
            this.Presenter.DebugSaveSamplingData_DCA(ch, this.saveFileDialogResult.FileName);
        }

        private void buttonReuseSamplingScopeRawOpen_Click(object sender, EventArgs e)
        {
            // The Multiselect reset matters because the PNG conversion leaves it set to true.
            openFileDialogResult.Multiselect = false;
            Scope.Channel ch;
            // Without channel math, one file is loaded into the channel picked in the combo box.
            if (!this.Presenter.Model.Data.ChannelMathEnabled)
            {
                if (openFileDialogResult.ShowDialog() != WF.DialogResult.OK)
                {
                    return;
                }
                ch = (Scope.Channel)this.comboBoxReuseSamplingDataChannel.SelectedIndex;
                this.Presenter.DebugLoadSamplingData_Raw(ch, openFileDialogResult.FileName);
            }
            else
            {
                // With channel math, two files are needed in order, channel A first and then
                // channel B; answering No cancels before any dialog opens.
                if (WF.MessageBox.Show("Math Setting. 1st select ChA data, and 2nd select ChB Data.",
                    "Raw Data", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != WF.DialogResult.Yes)
                {
                    return;
                }
                if (openFileDialogResult.ShowDialog() != WF.DialogResult.OK)
                {
                    return;
                }
                // FileName is saved before the dialog is reopened, because the second selection
                // replaces it.
                var aCh1 = openFileDialogResult.FileName;
                if (openFileDialogResult.ShowDialog() != WF.DialogResult.OK)
                {
                    return;
                }
                var aCh2 = openFileDialogResult.FileName;
                this.Presenter.DebugLoadSamplingData_Raw_forChannelMath(aCh1, aCh2);
            }
        }

        private void buttonReuseSamplingDataExecute_Click(object sender, EventArgs e)
        {
            // ウィンドウが開くため迂闊な利用は控える

            Scope.Channel ch = (Scope.Channel)this.comboBoxReuseSamplingDataChannel.SelectedIndex;
            // Replays the stored sampling data of the chosen channel as a measurement, with no
            // extra state request.
            this.Presenter.ReuseSamplingRequest(ch.ToChannelType(), MeasurementStateRequest.None);
        }

        private void checkBoxReuseSamplingForTapCalculate_CheckedChanged(object sender, EventArgs e)
        {
            // Sets whether tap calculation uses the reused sampling data.
            this.Presenter.Model.Data.TapCalculateFromReuseSamplingData = this.checkBoxReuseSamplingForTapCalculate.Checked;
        }

        private void checkBoxRandomDitherDisableMode_CheckedChanged(object sender, EventArgs e)
        {
            // Mirrors the checkbox into the model's random-dither-disable flag.
            this.Presenter.Model.Data.RandomDitherDisableMode = this.checkBoxRandomDitherDisableMode.Checked;
        }

        /// <summary>
        /// Converts a "_forLoad" text correction file into FilterCorrection.xml in the same folder,
        /// after the user confirms the per-channel scope options and any overwrite.
        /// </summary>
        private void button53GFilterCorrectionConvert_Click(object sender, EventArgs e)
        {
            var dialog = new OpenFileDialog();

            // The initial file name pattern narrows the listing to "_forLoad.txt" files.
            dialog.FileName = "*_forLoad.txt";
            dialog.Filter = "Correction File(*.txt)|*.txt|All(*.*)|*.*";
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            if (MessageBox.Show(string.Format("Please check Option.\n Channel.A = {0},\n Channel.B = {1},\n Channel.C = {2},\n Channel.D = {3}",
                Presenter.Model.Data[Channel.A].ScopeInfo, Presenter.Model.Data[Channel.B].ScopeInfo, Presenter.Model.Data[Channel.C].ScopeInfo, Presenter.Model.Data[Channel.D].ScopeInfo),
                "Convert", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            var src_file = dialog.FileName;
            var path = System.IO.Path.GetDirectoryName(src_file);
            // The output name is fixed, so each conversion targets the same file in the source
            // folder.
            path += "\\FilterCorrection.xml";
            if (System.IO.File.Exists(path))
            {
                if (MessageBox.Show("FilterCorrection.xml is exists. OverWrite?", "Convert", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
            }

            try
            {
                // The regular adjustment dialog is used when it exists; otherwise the 60G one
                // supplies the converter.
                if (this.Presenter.AdjustmentDialog != null)
                {
                    this.Presenter.AdjustmentDialog.ModelCorrection.ConvertForLoadToFilterXML(src_file, path, true);
                }
                else
                {
                    this.Presenter.AdjustmentDialog60G.ModelCorrection.ConvertForLoadToFilterXML(src_file, path, true);
                }

                MessageBox.Show("FilterCorrection.xml dump Complete,", "Convert", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (AggregateException ex)
            {
                // On an aggregated failure the conversion runs again with the last argument false.
                // The warning then lists every nested message, flattened, and notes that the
                // affected fields hold default taps.
                if (this.Presenter.AdjustmentDialog != null)
                {
                    this.Presenter.AdjustmentDialog.ModelCorrection.ConvertForLoadToFilterXML(src_file, path, false);
                }
                else
                {
                    this.Presenter.AdjustmentDialog60G.ModelCorrection.ConvertForLoadToFilterXML(src_file, path, false);
                }

                string message = "FilterCorrection.xml dump. but Exception Exist.\n";
                foreach (var item in ex.Flatten().InnerExceptions)
                {
                    message += item.Message + "\n";
                }
                message += "\nthis field is Default Taps.";

                MessageBox.Show(message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Splits a filter XML into CSV files in a chosen folder. The file is read as correction
        /// data first and, if any exception occurs, as definition data; an error message appears
        /// only when both attempts fail.
        /// </summary>
        private void buttonFilterConvertToTxt_Click(object sender, EventArgs ea)
        {
            // Writes a "Gain,Phase" header and one row per pair using round-trip "R" formatting;
            // an empty list writes no file.
            Action<GainPhaseSerializeList, string> SaveGainPhase = (list, file) =>
            {
                if (list.Any())
                {
                    File.WriteAllLines(
                        file,
                        new[] { "Gain,Phase" }.Concat(list.Select(gp => string.Format("{0:R},{1:R}", gp.Item1, gp.Item2))));
                }
            };
            // The header gets one column pair per key, so key "P1" gives "P1_Gain,P1_Phase". Each
            // data line joins one Transpose row as gain,phase pairs; an empty table writes no
            // file.
            Action<SerializeDictionary<string, GainPhaseSerializeList>, string> SaveGainPhaseTable = (table, file) =>
            {
                if (table.Any())
                {
                    var lines = table.Values.Transpose().Select(cs =>
                        string.Join(",", cs.Select(c => string.Format("{0:R},{1:R}", c.Item1, c.Item2))));
                    var header = string.Join(",", table.Keys.Select(k => string.Format("{0}_Gain,{0}_Phase", k)));
                    File.WriteAllLines(
                        file,
                        new[] { header }.Concat(lines));
                }
            };
            // A null or empty tap list is skipped, so missing tap sets produce no file.
            Action<SerializeList<double>, string> SaveTap = (list, file) =>
            {
                if (list != null && list.Any())
                {
                    File.WriteAllLines(
                        file,
                        new[] { "Tap" }.Concat(list.Select(t => string.Format("{0:R}", t))));
                }
            };

            string src_file, dest_folder;

            using (var dialog = new WF.OpenFileDialog())
            {
                dialog.FileName = "FilterCorrection.xml";
                dialog.Filter = "XML|*.xml|All(*.*)|*.*";
                if (dialog.ShowDialog() != WF.DialogResult.OK)
                {
                    return;
                }
                src_file = dialog.FileName;
            }

            // The save dialog acts as a folder picker: with name validation and existence checks
            // off, the placeholder name is accepted and only its directory is used.
            using (var dialog = new WF.SaveFileDialog())
            {
                dialog.ValidateNames = false;
                dialog.CheckFileExists = false;
                dialog.CheckPathExists = true;
                dialog.FileName = "Select Folder";
                if (dialog.ShowDialog() != WF.DialogResult.OK)
                {
                    return;
                }
                dest_folder = Path.GetDirectoryName(dialog.FileName);
            }

            try
            {
                // Correction
                var correction = (FilterCorrectionSaveData)ScopeSerialization.LoadObjectFromXml(src_file, typeof(FilterCorrectionSaveData));
                // The output names combine the channel key, the OE key and, where present, the
                // frequency key, one CSV per list or table.
                foreach (var ch in correction.Keys)
                {
                    foreach (var oe in correction[ch].Keys)
                    {
                        foreach (var f in correction[ch][oe].Analog.Keys)
                        {
                            SaveGainPhase(
                                correction[ch][oe].Analog[f],
                                Path.Combine(dest_folder, string.Format("Correction.{0}.{1}.Analog.{2}.csv", ch, oe, f)));
                        }
                        SaveGainPhaseTable(
                            correction[ch][oe].PowerDependency,
                            Path.Combine(dest_folder, string.Format("Correction.{0}.{1}.PowerDependency.csv", ch, oe)));
                        foreach (var f in correction[ch][oe].SamplingRateDependency.Keys)
                        {
                            SaveGainPhaseTable(
                                correction[ch][oe].SamplingRateDependency[f],
                                Path.Combine(dest_folder, string.Format("Correction.{0}.{1}.SamplingRateDependency.{2}.csv", ch, oe, f)));
                        }
                        // Each fixed tap set goes to its own file, named after the property.
                        SaveTap(correction[ch][oe].Tap50, Path.Combine(dest_folder, string.Format("Correction.{0}.{1}.Tap50.csv", ch, oe)));
                        SaveTap(correction[ch][oe].Tap75, Path.Combine(dest_folder, string.Format("Correction.{0}.{1}.Tap75.csv", ch, oe)));
                        SaveTap(correction[ch][oe].Tap33GHz, Path.Combine(dest_folder, string.Format("Correction.{0}.{1}.Tap33GHz.csv", ch, oe)));
                        SaveTap(correction[ch][oe].Tap40GHz, Path.Combine(dest_folder, string.Format("Correction.{0}.{1}.Tap40GHz.csv", ch, oe)));
                        SaveTap(correction[ch][oe].Tap43GHz, Path.Combine(dest_folder, string.Format("Correction.{0}.{1}.Tap43GHz.csv", ch, oe)));
                        SaveTap(correction[ch][oe].Tap53p12GHz, Path.Combine(dest_folder, string.Format("Correction.{0}.{1}.Tap53p12GHz.csv", ch, oe)));
                        SaveTap(correction[ch][oe].Tap53p96GHz, Path.Combine(dest_folder, string.Format("Correction.{0}.{1}.Tap53p96GHz.csv", ch, oe)));
                        SaveTap(correction[ch][oe].Tap56p25GHz, Path.Combine(dest_folder, string.Format("Correction.{0}.{1}.Tap56p25GHz.csv", ch, oe)));
                        SaveTap(correction[ch][oe].Tap56p71GHz, Path.Combine(dest_folder, string.Format("Correction.{0}.{1}.Tap56p71GHz.csv", ch, oe)));
                        SaveTap(correction[ch][oe].Tap57p55GHz, Path.Combine(dest_folder, string.Format("Correction.{0}.{1}.Tap57p55GHz.csv", ch, oe)));
                    }
                }
            }
            catch (Exception)
            {
                try
                {
                    // Define
                    var definition = (FilterDefineSaveData)ScopeSerialization.LoadObjectFromXml(src_file, typeof(FilterDefineSaveData));
                    // The fallback definition format writes one CSV each for its HardDiff and
                    // TargetDiff gain/phase lists.
                    foreach (var ch in definition.Keys)
                    {
                        foreach (var oe in definition[ch].Keys)
                        {
                            foreach (var f in definition[ch][oe].HardDiff.Keys)
                            {
                                SaveGainPhase(
                                    definition[ch][oe].HardDiff[f],
                                    Path.Combine(dest_folder, string.Format("Define.{0}.{1}.HardDiff.{2}.csv", ch, oe, f)));
                            }
                            foreach (var f in definition[ch][oe].TargetDiff.Keys)
                            {
                                SaveGainPhase(
                                    definition[ch][oe].TargetDiff[f],
                                    Path.Combine(dest_folder, string.Format("Define.{0}.{1}.TargetDiff.{2}.csv", ch, oe, f)));
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Reached only when the file loads as neither format.
                    MessageBox.Show("Invalid file format: " + src_file, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
