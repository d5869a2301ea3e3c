/*
 * Runs the event handlers of a debug form that drive the scope presenter and model directly. Most
 * handlers copy a control value into `Presenter.Model.Data`, a static setting class or the
 * firmware. Some then ask the presenter to clear displays, refresh the setup dialog, reuse
 * sampling or recompute results. The largest handler reads a folder of correction and definition
 * CSV files and writes them out as two XML save objects. Other handlers load XML back, feed
 * sampling data from files, or reload a settings file after waiting for background tasks to
 * finish.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using static ApplicationWaveForm.Scope;
using ApplicationWaveForm.Shared;
using System.Text.RegularExpressions;
using System.Numerics;

namespace ApplicationWaveForm
{
    internal partial class DebugForm : Form
    {
        /// <summary>
        /// Uses an OpenFileDialog as a folder picker. It then runs two independent passes over that
        /// folder: `Correction.*.csv` files build a FilterCorrectionSaveData, and `Define.*.csv`
        /// files build a FilterDefineSaveData. Each pass that finds files offers its own save
        /// dialog. A file that fails is reported and skipped, so the other files are still
        /// collected and saved.
        /// </summary>
        private void buttonFilterConvertToXml_Click(object sender, EventArgs e)
        {
            using (var sfd = new OpenFileDialog())
            {
                // With name validation and the file-exists check off, the user can accept the
                // placeholder name without picking a real file. CheckPathExists still requires the
                // chosen folder to exist.
                sfd.ValidateNames = false;
                sfd.CheckFileExists = false;
                sfd.CheckPathExists = true;
                sfd.FileName = "Select Folder";
                if (sfd.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Only the folder part of the returned path is kept. For example, `C:\data\Select
                // Folder` becomes `C:\data`.
                string folder = Path.GetDirectoryName(sfd.FileName);


                // Splits every CSV row on commas, and treats each sequence from Transpose as one
                // column whose first cell is its header. A "Gain" column or a "Phase" column
                // replaces that list on the target object. Any other header throws, and the
                // per-file catch below reports the error. Example: rows `Gain,Phase`, `1.0,0.5`,
                // `2.0,0.7` give Gain [1.0, 2.0] and Phase [0.5, 0.7].
                void LoadGainPhase(GainPhaseSerializeList list, string file)
                {
                    foreach (var column in File.ReadLines(file).Select(sw => sw.Split(',')).Transpose())
                    {
                        switch (column.First())
                        {
                            case "Gain":
                                // Skip(1) drops the header cell. double.Parse uses the current
                                // culture, so decimal separators must match it.
                                list.Gain = new SerializeList<double>(column.Skip(1).Select(double.Parse));
                                break;
                            case "Phase":
                                list.Phase = new SerializeList<double>(column.Skip(1).Select(double.Parse));
                                break;
                            default:
                                throw new NotImplementedException("ヘッダのcase文が不足している");
                        }
                    }

                }


                // Reads the same column layout, but each header has the form `key_Gain` or
                // `key_Phase` and fills an entry of a keyed table. For example, `P1_Gain` and
                // `P1_Phase` both fill the entry "P1". A header without an underscore throws
                // IndexOutOfRangeException. A header with extra underscores, such as `a_b_Gain`,
                // tests "b" and throws NotImplementedException. Either exception is caught by the
                // caller.
                void LoadGainPhaseTable(SerializeDictionary<string, GainPhaseSerializeList> table, string file)
                {
                    foreach (var column in File.ReadLines(file).Select(sw => sw.Split(',')).Transpose())
                    {
                        var split = column.First().Split('_').ToArray();
                        // The entry is created the first time a key is seen, so the Gain and Phase
                        // columns of one key land in the same list whichever comes first.
                        if (!table.ContainsKey(split[0]))
                        {
                            table.Add(split[0], new GainPhaseSerializeList());
                        }

                        switch (split[1])
                        {
                            case "Gain":
                                table[split[0]].Gain = new SerializeList<double>(column.Skip(1).Select(double.Parse));
                                break;
                            case "Phase":
                                table[split[0]].Phase = new SerializeList<double>(column.Skip(1).Select(double.Parse));
                                break;
                            default:
                                throw new NotImplementedException("ヘッダのcase文が不足している");
                        }

                    }

                }

                {
                    var files = Directory.GetFiles(folder, "Correction.*.csv");

                    if (files.Any())
                    {
                        // One save object collects every matching file. Each file fills only the
                        // slot for its channel and connector, and slots that no file covers keep
                        // whatever the constructor set.
                        var filterCorrectionSaveData = new FilterCorrectionSaveData(Presenter.Model.Data, true);
                        foreach (var file in files)
                        {
                            try
                            {
                                // The match is not anchored, so the directory part of the full
                                // path is ignored. Example: `Correction.B.SMF.Analog.NoFilter.csv`
                                // gives channel B, connector SMF and filter NoFilter. Enum.Parse
                                // throws for a name the enum lacks, and the catch below reports
                                // it.
                                var reg = Regex.Match(file, @"Correction\.(?<Ch>[A-D])\.(?<Connector>[SM]MF)\.Analog\.(?<Filter>.+?)\.csv");
                                if (reg.Success)
                                {
                                    var ch = (Channel)Enum.Parse(typeof(Channel), reg.Groups["Ch"].Value);
                                    var connector = (OEInputConnectorType)Enum.Parse(typeof(OEInputConnectorType), reg.Groups["Connector"].Value);
                                    var filter = (Filter)Enum.Parse(typeof(Filter), reg.Groups["Filter"].Value);
                                    LoadGainPhase(filterCorrectionSaveData[ch][connector].Analog[filter], file);
                                    // Each recognised file is loaded once. `continue` also skips
                                    // the "Invalid file name" message at the end of the loop body.
                                    continue;
                                }

                                // A power-dependency file has no filter segment and fills a keyed
                                // table of gain/phase lists for its channel and connector.
                                var reg2 = Regex.Match(file, @"Correction\.(?<Ch>[A-D])\.(?<Connector>[SM]MF)\.PowerDependency\.csv");
                                if (reg2.Success)
                                {
                                    var ch = (Channel)Enum.Parse(typeof(Channel), reg2.Groups["Ch"].Value);
                                    var connector = (OEInputConnectorType)Enum.Parse(typeof(OEInputConnectorType), reg2.Groups["Connector"].Value);
                                    LoadGainPhaseTable(filterCorrectionSaveData[ch][connector].PowerDependency, file);
                                    continue;
                                }

                                // A sampling-rate-dependency file fills a keyed table chosen by
                                // channel, connector and filter.
                                var reg3 = Regex.Match(file, @"Correction\.(?<Ch>[A-D])\.(?<Connector>[SM]MF)\.SamplingRateDependency\.(?<Filter>.+?)\.csv");
                                if (reg3.Success)
                                {
                                    var ch = (Channel)Enum.Parse(typeof(Channel), reg3.Groups["Ch"].Value);
                                    var connector = (OEInputConnectorType)Enum.Parse(typeof(OEInputConnectorType), reg3.Groups["Connector"].Value);
                                    var filter = (Filter)Enum.Parse(typeof(Filter), reg3.Groups["Filter"].Value);
                                    LoadGainPhaseTable(filterCorrectionSaveData[ch][connector].SamplingRateDependency[filter], file);
                                    continue;
                                }

                                // This pattern is tried last. The Tap group captures "Tap" plus
                                // the rest of the name before ".csv", for example `Tap53p12GHz`
                                // from `Correction.C.MMF.Tap53p12GHz.csv`.
                                var reg4 = Regex.Match(file, @"Correction\.(?<Ch>[A-D])\.(?<Connector>[SM]MF)\.(?<Tap>Tap.*?)\.csv");
                                if (reg4.Success)
                                {
                                    var ch = (Channel)Enum.Parse(typeof(Channel), reg4.Groups["Ch"].Value);
                                    var connector = (OEInputConnectorType)Enum.Parse(typeof(OEInputConnectorType), reg4.Groups["Connector"].Value);
                                    var text = File.ReadLines(file);
                                    // A tap file is a single column whose first line must be
                                    // exactly "Tap". Otherwise the file falls through to the
                                    // invalid-name message. An empty file makes First throw, and
                                    // that is reported as a reading error.
                                    if (text.First() == "Tap")
                                    {
                                        var tap = new SerializeList<double>(text.Skip(1).Select(double.Parse));
                                        // Only the exact tap names listed below are stored. Any
                                        // other name throws NotImplementedException, which is
                                        // reported as a reading error for this file.
                                        switch (reg4.Groups["Tap"].Value)
                                        {
                                            case "Tap50":
                                                filterCorrectionSaveData[ch][connector].Tap50 = tap;
                                                break;
                                            case "Tap75":
                                                filterCorrectionSaveData[ch][connector].Tap75 = tap;
                                                break;
                                            case "Tap33GHz":
                                                filterCorrectionSaveData[ch][connector].Tap33GHz = tap;
                                                break;
                                            case "Tap40GHz":
                                                filterCorrectionSaveData[ch][connector].Tap40GHz = tap;
                                                break;
                                            case "Tap43GHz":
                                                filterCorrectionSaveData[ch][connector].Tap43GHz = tap;
                                                break;
                                            case "Tap53p12GHz":
                                                filterCorrectionSaveData[ch][connector].Tap53p12GHz = tap;
                                                break;
                                            case "Tap53p96GHz":
                                                filterCorrectionSaveData[ch][connector].Tap53p96GHz = tap;
                                                break;
                                            case "Tap56p25GHz":
                                                filterCorrectionSaveData[ch][connector].Tap56p25GHz = tap;
                                                break;
                                            case "Tap56p71GHz":
                                                filterCorrectionSaveData[ch][connector].Tap56p71GHz = tap;
                                                break;
                                            case "Tap57p55GHz":
                                                filterCorrectionSaveData[ch][connector].Tap57p55GHz = tap;
                                                break;
                                            default:
                                                throw new NotImplementedException("Tapのcase文が不足している");
                                        }
                                        continue;
                                    }
                                }

                                // Reached when no pattern matched or a tap file lacks its "Tap"
                                // header. The file is skipped and the loop moves on.
                                MessageBox.Show("Invalid file name: " + file, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                            }
                            catch (Exception ex)
                            {
                                // Parse, enum, regex-group and I/O errors all end here. Data
                                // already loaded from earlier files stays in the save object and
                                // is still offered for saving.
                                MessageBox.Show("Reading error: " + file + "\n" + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }

                        // Cancelling this dialog only skips writing the correction XML. The Define
                        // pass below still runs.
                        using (var save = new SaveFileDialog())
                        {
                            save.FileName = "FilterCorrection.xml";
                            save.Filter = "53G correction|FilterCorrection.xml|All(*.*)|*.*";
                            if (save.ShowDialog() == DialogResult.OK)
                            {
                                ScopeSerialization.SaveObjectToXml(save.FileName, filterCorrectionSaveData);
                            }

                        }
                    }
                }

                {
                    // Runs whether or not the correction pass found files or was saved.
                    var files = Directory.GetFiles(folder, "Define.*.csv");

                    if (files.Any())
                    {
                        var filterDefineSaveData = new FilterDefineSaveData(Presenter.Model.Data);
                        foreach (var file in files)
                        {
                            try
                            {
                                // The lazy Name group stops at the next dot.
                                // `Define.A.SMF.TargetDiff.NoFilter.csv` gives Name "TargetDiff"
                                // and Filter "NoFilter". `Define.A.SMF.HardDiff.X.Y.csv` would
                                // give Filter "X.Y", which Enum.Parse rejects.
                                var reg = Regex.Match(file, @"Define\.(?<Ch>[A-D])\.(?<Connector>[SM]MF)\.(?<Name>.+?)\.(?<Filter>.+?)\.csv");
                                if (reg.Success)
                                {
                                    var ch = (Channel)Enum.Parse(typeof(Channel), reg.Groups["Ch"].Value);
                                    var connector = (OEInputConnectorType)Enum.Parse(typeof(OEInputConnectorType), reg.Groups["Connector"].Value);
                                    var name = reg.Groups["Name"].Value;
                                    var filter = (Filter)Enum.Parse(typeof(Filter), reg.Groups["Filter"].Value);
                                    // Only the names HardDiff and TargetDiff are loaded. A valid
                                    // pattern with any other name falls through to the
                                    // invalid-name message.
                                    if (name == "HardDiff")
                                    {
                                        LoadGainPhase(filterDefineSaveData[ch][connector].HardDiff[filter], file);
                                        continue;
                                    }
                                    else if (name == "TargetDiff")
                                    {
                                        LoadGainPhase(filterDefineSaveData[ch][connector].TargetDiff[filter], file);
                                        continue;
                                    }
                                }

                                MessageBox.Show("Invalid file name: " + file, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("Reading error: " + file + "\n" + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }

                        using (var save = new SaveFileDialog())
                        {
                            save.FileName = "FilterDefine.xml";
                            save.Filter = "Filter define|FilterDefine.xml|All(*.*)|*.*";
                            if (save.ShowDialog() != DialogResult.OK)
                            {
                                return;
                            }

                            ScopeSerialization.SaveObjectToXml(save.FileName, filterDefineSaveData);

                        }
                    }
                }

            }
        }

        /// <summary>
        /// Returns early when the model already holds the control's value. This means setting the
        /// control to its current value does not clear the displays or refresh the setup dialog.
        /// </summary>
        private void numericUpDownPatternMultiply_ValueChanged(object sender, EventArgs e)
        {
            if (Presenter.Model.Data.PatternMultiply == (int)numericUpDownPatternMultiply.Value)
            {
                return;
            }

            Presenter.Model.Data.PatternMultiply = (int)numericUpDownPatternMultiply.Value;

            // A new multiplier invalidates the waveforms shown on all channels, so they are
            // cleared before the setup dialog is refreshed.
            Presenter.ScopeMainView.ParamChanged_ClearDisplay(Channels.AllChannels);
            Presenter.SetupDialog.UpdateView();

        }

        /// <summary>
        /// Stores the new count as the debug default and copies it to every channel in
        /// Scope.ChannelArray, so all channels get the same value.
        /// </summary>
        private void numericUpDownPatternSaveCount_ValueChanged(object sender, EventArgs e)
        {
            SharedData.Debug.ReuseSamplinDataQueueMaxCount_Default = (int)numericUpDownPatternSaveCount.Value;
            foreach (var ch in Scope.ChannelArray)
            {
                Presenter.Model.Data[ch].ReuseSamplinDataQueueMaxCount_Next = SharedData.Debug.ReuseSamplinDataQueueMaxCount_Default;
            }

        }

        /// <summary>
        /// Loads an 8-samples/UI file into the channel picked in the combo box. The cast assumes
        /// the combo items are in Channel enum order. If the mode is not Coherent Eye or the
        /// channel does not use Averaging, the user is asked first. Yes passes updateParameter =
        /// true, No loads with the current parameters, and Cancel aborts.
        /// </summary>
        private void buttonReuseSampling8samplesFileOpen_Click(object sender, EventArgs e)
        {
            var ch = (Scope.Channel)comboBoxReuseSamplingDataChannel.SelectedIndex;

            var updateParameter = false;
            if (Presenter.Model.Data.SamplingModeUI != SamplingModeUI.CoherentEye ||
                Presenter.Model.Data[ch].AccumulationType != AccumulationType.Averaging)
            {
                var result = MessageBox.Show("Change Parameters?\n" +
                                    "  Coherent Eye,\n" +
                                    "  Accumulation Averaging.\n",
                                    "Convert", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    updateParameter = true;
                }
                else if (result == DialogResult.Cancel)
                {
                    return;
                }
            }

            // Tells the user which file to choose from the current test pattern and multiplier.
            // For example, with PatternMultiply 2 the prompt ends with "* 2 , 8samples/UI File.".
            MessageBox.Show(string.Format("Please Select {0} * {1} , 8samples/UI File.", Presenter.Model.Data.TestPattern, Presenter.Model.Data.PatternMultiply), "Convert", MessageBoxButtons.OK, MessageBoxIcon.Information);

            // The dialog field is shared with the divide-ratio file selector, so single selection
            // is forced here to make FileName a single path.
            openFileDialogResult.Multiselect = false;

            if (openFileDialogResult.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            Presenter.DebugLoadSamplingData_8SamplesUI(ch, openFileDialogResult.FileName, updateParameter);

        }

        /// <summary>
        /// Same Yes/No/Cancel flow as the 8-samples loader. Here the required state is Coherent
        /// Eye, No Filter and equalized display off, and the file is a DCA CSV.
        /// </summary>
        private void buttonReuseSamplingDCAFileOpen_Click(object sender, EventArgs e)
        {
            var ch = (Scope.Channel)comboBoxReuseSamplingDataChannel.SelectedIndex;

            var updateParameter = false;
            if (Presenter.Model.Data.SamplingModeUI != SamplingModeUI.CoherentEye ||
                Presenter.Model.Data[ch].Filter != Filter.NoFilter ||
                Presenter.Model.Data[ch].DisplayEqualizedWaveform == true)
            {
                var result = MessageBox.Show("Change Parameters?\n" +
                                    "  Coherent Eye,\n" +
                                    "  No Filter,\n" +
                                    "  Display Waveform Equalized Off.",
                                    "Convert", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    updateParameter = true;
                }
                else if (result == DialogResult.Cancel)
                {
                    return;
                }
            }

            var dialog = new OpenFileDialog();
            dialog.FileName = "*.csv";
            dialog.Filter = "DCA-M WaveformPattern(*.csv)|*.csv|All(*.*)|*.*";
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            Presenter.DebugLoadSamplingData_DCA(ch, dialog.FileName, updateParameter);

        }

        /// <summary>
        /// Loads a 53G filter correction XML into the model with the flag false. The filter-define
        /// loader calls the same model method with true. Reuse sampling is then requested for all
        /// channels.
        /// </summary>
        private void button53GFilterCorrectionLoad_Click(object sender, EventArgs e)
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.FileName = "FilterCorrection.xml";
            openFileDialog.Filter = "53G correction|FilterCorrection.xml|All(*.*)|*.*";
            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // The flag passed here is false; the filter-define loader below passes true to the
            // same method.
            Presenter.Model.DebugLoad53GFilterCorrectionXML(openFileDialog.FileName, false);
            Presenter.ReuseSamplingRequest(ChannelType.ALL, MeasurementStateRequest.None);
        }

        private void buttonFilterDefineLoad_Click(object sender, EventArgs e)
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.FileName = "FilterDefine.xml";
            openFileDialog.Filter = "Filter define|FilterDefine.xml|All(*.*)|*.*";
            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Same model method as the 53G correction loader, but with the flag true.
            Presenter.Model.DebugLoad53GFilterCorrectionXML(openFileDialog.FileName, true);
            Presenter.ReuseSamplingRequest(ChannelType.ALL, MeasurementStateRequest.None);
        }

        private void buttonOECALCorrectionLoad_Click(object sender, EventArgs e)
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.FileName = "correction.xml";
            openFileDialog.Filter = "OE correction|correction.xml|All(*.*)|*.*";
            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            Presenter.Model.DebugLoadOECALCorrectionXML(openFileDialog.FileName);
            Presenter.ReuseSamplingRequest(ChannelType.ALL, MeasurementStateRequest.None);

        }

        /// <summary>
        /// Runs divide-ratio detection on the pixel data of the active channel and displayed
        /// equalizer, then shows the found edge. When file reading is enabled, the data comes from
        /// the selected file instead.
        /// </summary>
        private void buttonDivideRatioDetect_Click(object sender, EventArgs e)
        {
            ReferenceEqualizer type = Presenter.Model.Active.DisplayEqualizerWaveform;
            int[,] sampling = Presenter.Model.Result[Presenter.Model.Active.Channel][type].SamplingPixelData;
            if (Presenter.Model.Data.DivideRatioDetectDataReadEnable)
            {
                // The file is read as blocks of 497 lines of at least 1000 comma-separated
                // integers. Line i fills column i (temp[j, i]). The outer loop repeats whole
                // 497-line blocks until the end of the stream, so a later block overwrites an
                // earlier one. A line count that is not a multiple of 497 makes ReadLine return
                // null partway through a block.
                int[,] temp = new int[1000, 497];
                StreamReader sr = new StreamReader(Presenter.Model.Data.DividRatioSamplingFilePath);
                while (!sr.EndOfStream)
                {
                    for (int i = 0; i < 497; i++)
                    {
                        string[] line = sr.ReadLine().Split(',');
                        for (int j = 0; j < 1000; j++)
                        {
                            temp[j, i] = int.Parse(line[j]);
                        }
                    }
                }
                sampling = temp;
            }
            // The NRZ flag of the active signal type is passed so the search can tell NRZ data
            // from PAM4.
            int edge = ScopePresenter.SearchDivideRatioPAM4(sampling, Presenter.Model.Data.Active.SignalType.IsNRZ());
            MessageBox.Show("edge:" + edge.ToString());
        }

        /// <summary>
        /// Unlike the pattern multiplier, there is no equal-value guard here, so every ValueChanged
        /// event clears the displays on all channels.
        /// </summary>
        private void numericUpDownAntiAliasingMultiply_ValueChanged(object sender, EventArgs e)
        {
            Presenter.Model.Data.AntiAliasingMultiply = (int)numericUpDownAntiAliasingMultiply.Value;
            Presenter.ScopeMainView.ParamChanged_ClearDisplay(Channels.AllChannels);

        }

        /// <summary>
        /// Flips the model flag instead of reading the check state. When the mode is turned off,
        /// every channel using SFEC, SFECPlus, Ethernet400GbE4 or Digital_39p84G is set back to
        /// NoFilter through the presenter.
        /// </summary>
        private void checkBox53GbaudFilterSelectEnable_Click(object sender, EventArgs e)
        {
            Presenter.Model.Data.FilterSelectEnabledMode = !Presenter.Model.Data.FilterSelectEnabledMode;

            if (!Presenter.Model.Data.FilterSelectEnabledMode)
            {
                //54Gbaud Filterが選択されていたら、NONE に戻す。
                foreach (var ch in Scope.ChannelArray)
                {
                    if (Presenter.Model.Data[ch].Filter == Scope.Filter.SFEC ||
                        Presenter.Model.Data[ch].Filter == Scope.Filter.SFECPlus ||
                            Presenter.Model.Data[ch].Filter == Scope.Filter.Ethernet400GbE4 ||
                            Presenter.Model.Data[ch].Filter == Scope.Filter.Digital_39p84G)
                    {
                        Presenter.UpdateFilter(ch.ToChannelType(), Filter.NoFilter);
                    }
                }
            }
        }

        /// <summary>
        /// Flips between the two label sets for the test pattern list. Both lists map to the same
        /// integer values (0, 1, 2, 6, 3, 4, 5), so the selected pattern keeps its value and only
        /// its label changes. The button text shows the mode now in effect.
        /// </summary>
        private void buttonOddEven_Click(object sender, EventArgs e)
        {
            Presenter.Model.Data.IsPatternLengthOdd = !Presenter.Model.Data.IsPatternLengthOdd;
            var parameter = Presenter.Model.Data.GetParameter(ScopeParameterID.TestPattern);
            if (Presenter.Model.Data.IsPatternLengthOdd)
            {
                parameter.UpdateSelectionList(
                    new List<Tuple<string, int>> {
                    new Tuple<string,int>("Variable",0),
                    new Tuple<string,int>("PRBS 2^7-1",1),
                    new Tuple<string,int>("PRBS 2^9-1",2),
                    new Tuple<string,int>("PRBS 2^11-1",6),
                    new Tuple<string,int>("PRBS 2^13-1",3),
                    new Tuple<string,int>("PRBS 2^15-1",4),
                    new Tuple<string,int>("SSPRQ",5)});
                buttonOddEven.Text = "2^n-1";
            }
            else
            {
                parameter.UpdateSelectionList(
                    new List<Tuple<string, int>> {
                    new Tuple<string,int>("Variable",0),
                    new Tuple<string,int>("PRBS 2^7-1",1),
                    new Tuple<string,int>("PRBS 2^9-1",2),
                    new Tuple<string,int>("PRBS 2^11-1",6),
                    new Tuple<string,int>("PRBS 2^13",3),
                    new Tuple<string,int>("PRBS 2^15",4),
                    new Tuple<string,int>("SSPRQ 2^16",5)});
                buttonOddEven.Text = "2^n";
            }

            // Refreshes the setup dialog so the new labels appear.
            Presenter.SetupDialog.UpdateView();

        }

        /// <summary>
        /// This and the seven preset buttons below only set a numeric control. No value reaches the
        /// firmware until buttonSetOEDAC is clicked.
        /// </summary>
        private void button0VOE1SMF_Click(object sender, EventArgs e)
        {
            numericUpDownOE1SMF.Value = 0;
        }

        private void button0VOE1MMF_Click(object sender, EventArgs e)
        {
            numericUpDownOE1MMF.Value = 0;
        }

        private void button0VOE2SMF_Click(object sender, EventArgs e)
        {
            numericUpDownOE2SMF.Value = 0;
        }

        private void button0VOE2MMF_Click(object sender, EventArgs e)
        {
            numericUpDownOE2MMF.Value = 0;
        }

        private void button0p5VOE1SMF_Click(object sender, EventArgs e)
        {
            numericUpDownOE1SMF.Value = 17873;
        }

        private void button0p5VOE1MMF_Click(object sender, EventArgs e)
        {
            numericUpDownOE1MMF.Value = 17873;
        }

        private void button0p5VOE2SMF_Click(object sender, EventArgs e)
        {
            numericUpDownOE2SMF.Value = 17873;
        }

        private void button0p5VOE2MMF_Click(object sender, EventArgs e)
        {
            numericUpDownOE2MMF.Value = 17873;
        }

        /// <summary>
        /// Writes the four control values to firmware parameters 471 to 474, in the order OE1 SMF,
        /// OE1 MMF, OE2 SMF, OE2 MMF, then applies them in one UpdateParameters call. Casting
        /// decimal to ushort drops any fraction and throws OverflowException outside 0 to 65535.
        /// </summary>
        private void buttonSetOEDAC_Click(object sender, EventArgs e)
        {
            Presenter.Model.Data.Firmware.SetParameter(471, (ushort)numericUpDownOE1SMF.Value);
            Presenter.Model.Data.Firmware.SetParameter(472, (ushort)numericUpDownOE1MMF.Value);
            Presenter.Model.Data.Firmware.SetParameter(473, (ushort)numericUpDownOE2SMF.Value);
            Presenter.Model.Data.Firmware.SetParameter(474, (ushort)numericUpDownOE2MMF.Value);
            Presenter.Model.Data.Firmware.UpdateParameters();
        }

        /// <summary>
        /// The file-select button is usable only while reading from file is enabled.
        /// </summary>
        private void checkBoxDivideRatioDetectDataRead_CheckedChanged(object sender, EventArgs e)
        {
            Presenter.Model.Data.DivideRatioDetectDataReadEnable = checkBoxDivideRatioDetectDataRead.Checked;
            buttonDivideRatioDetectFileSelect.Enabled = Presenter.Model.Data.DivideRatioDetectDataReadEnable;
        }

        /// <summary>
        /// Does nothing unless file reading is enabled. The chosen path is stored in the model and
        /// shown shortened in the middle so it fits the text box width.
        /// </summary>
        private void buttonDivideRatioDetectFileSelect_Click(object sender, EventArgs e)
        {
            openFileDialogResult.Multiselect = false;
            if (Presenter.Model.Data.DivideRatioDetectDataReadEnable)
            {
                if(openFileDialogResult.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                System.Drawing.Graphics graphics = this.textBoxDivideRatioDataFileName.CreateGraphics();
                System.Drawing.Font displayFormatFont = this.textBoxDivideRatioDataFileName.Font;
                int formCx = this.textBoxDivideRatioDataFileName.Width;
                Presenter.Model.Data.DividRatioSamplingFilePath = openFileDialogResult.FileName;
                this.textBoxDivideRatioDataFileName.Text = Ellipsis.Trimming(openFileDialogResult.FileName, graphics, displayFormatFont, formCx, Ellipsis.EllipsisFormat.Middle);
            }
        }

        private void comboBoxTDECQEqNewAlgorithm_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cast assumes the combo items are in AlgorithmVersion enum order.
            Presenter.Model.Data.TDECQEqAlgorithm = (CalculateTapTDECQ.AlgorithmVersion)comboBoxTDECQEqNewAlgorithm.SelectedIndex;
        }

        /// <summary>
        /// Accepts only file drops, as a copy. Any other data gets the no-drop cursor.
        /// </summary>
        private void DebugForm_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Takes the first `.wfs` file and the first `.txt` file dropped, matching extensions
        /// without regard to case, and ignores everything else. When both are dropped, settings
        /// load first and the raw sampling file then goes to the channel picked in the combo box.
        /// </summary>
        private void DebugForm_DragDrop(object sender, DragEventArgs e)
        {
            var fileNames = (string[])e.Data.GetData(DataFormats.FileDrop, false);

            var wfsFileName = fileNames.Where(filename => Path.GetExtension(filename).ToLower() == ".wfs").FirstOrDefault();
            var txtFileName = fileNames.Where(filename => Path.GetExtension(filename).ToLower() == ".txt").FirstOrDefault();

            if (wfsFileName != null)
            {
                LoadSetting(wfsFileName);
            }
            if (txtFileName != null)
            {
                var ch = (Scope.Channel)comboBoxReuseSamplingDataChannel.SelectedIndex;
                Presenter.DebugLoadSamplingData_Raw(ch, txtFileName);
            }
        }

        /// <summary>
        /// Retries until no background task is running. Tasks are fetched while holding
        /// BackgroundTaskLock, and the settings load only when the list is empty. Otherwise the
        /// lock is released and the tasks are awaited before the next try. During deserialization,
        /// Initializing is set and measurement is disabled through the MakeFlag scope. The finally
        /// block clears Initializing even if deserialization throws; the exception then leaves the
        /// loop.
        /// </summary>
        private void LoadSetting(string path)
        {
            while (true)
            {
                Task[] streamingtask;

                lock (Presenter.BackgroundTaskLock)
                {
                    streamingtask = Presenter.GetBackgroundTask(Channels.AllChannels, true);
                    if (streamingtask.Length == 0)
                    {

                        //ストリーム中であれば、終了するまで待つ。
                        Presenter.StopAndClearMeasurement(Channels.AllChannels);

                        try
                        {
                            Presenter.Model.Data.Initializing = true;
                            using (Presenter.Model.Data.MeasurementDisabledManager.MakeFlag())
                            {
                                ScopeSerialization.SettingsDeserialize(File.ReadAllBytes(path), path, Presenter);
                                Presenter.RequestUpdateView();
                            }
                            break;
                        }
                        finally
                        {
                            Presenter.Model.Data.Initializing = false;
                        }


                    }
                }

                // Waiting happens outside the lock so the running tasks can finish, and the loop
                // then checks again.
                Task.WaitAll(streamingtask);
            }

        }

        /// <summary>
        /// This handler and the next four write static settings directly. They affect every later
        /// calculation but do not clear or redraw anything themselves.
        /// </summary>
        private void numericUpDownGainLimitStartFreq_ValueChanged(object sender, EventArgs e)
        {
            DigitalFilter.GainLimitStartFrequency112Gbaud = (int)numericUpDownGainLimitStartFreq.Value;
        }

        private void numericUpDownRaisedCosineStartFreq_ValueChanged(object sender, EventArgs e)
        {
            DigitalFilter.RaisedCosineStartFrequency112Gbaud = (int)numericUpDownRaisedCosineStartFreq.Value;
        }

        private void numericUpDownlNoiseCoefficientFreq_ValueChanged(object sender, EventArgs e)
        {
            DigitalFilter.ValidFilterFrequency112Gbaud = (double)numericUpDownlNoiseCoefficientFreq.Value;
        }

        private void checkBoxPhaseShiftFixed_CheckedChanged(object sender, EventArgs e)
        {
            FastCoherentEyeWaveformPhaseFactor.PhaseShiftFixed = checkBoxPhaseShiftFixed.Checked;
        }

        private void checkBox_EnableSameOptimizedThreadhold_CheckedChanged(object sender, EventArgs e)
        {
            ScopeData.UseSameOptimizedThreadhold = checkBox_EnableSameOptimizedThreadhold.Checked;
        }

        /// <summary>
        /// Does nothing while the model reports the UI as disabled. Otherwise it calculates
        /// equalizer taps for the channel type chosen in the GUI.
        /// </summary>
        private void button_Calculate_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                ///Calculateボタンはファームウェア更新完了通知までウェイト
                Presenter.RunCalculateEqualizerTap(
                    Presenter.Model.Data.ChannelTypeGUI,
                    TaskWaitType.WaitCompleted,
                    TaskCompleteType.None,
                    null);
            }
        }


        private void comboBoxAveragePowerSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = comboBoxAveragePowerSource.SelectedIndex;
            // The cast assumes the combo items are in AveragePowerSource enum order.
            Presenter.UpdateAveragePowerSource((Scope.AveragePowerSource)index);
        }

        /// <summary>
        /// Builds an embedding file from the active channel's equalizer taps, passing the data rate
        /// divided by 1e6 and the value 512. A rate of 53,125,000,000 is passed as 53125.
        /// De-embedding slot 1 is then switched to Embedding and given FeedbackTap.S2P. If loading
        /// fails, a warning is shown but the slot stays in Embedding mode.
        /// </summary>
        private void button_FeedbackEqTap_Click(object sender, EventArgs e)
        {
            var ch = Presenter.Model.Active.Channel;
            var tap = Presenter.Model.Data[ch].EqualizerTap.Taps.Taps;
            var datarate = Presenter.Model.Data.GetParameter(ScopeParameterID.DataRate).GetValueDouble();
            CreateEmbeddingFile.Create(tap, datarate / 1000000.0, 512);

            Presenter.UpdateDeEmbeddingMode(DeEmbeddingMode.Embedding, DeEmbeddingNumber.DeEmbedding1);
            if (Presenter.UpdateDeEmbeddingFile("FeedbackTap.S2P", DeEmbeddingNumber.DeEmbedding1) != ScopeError.None)
            {
                MessageBox.Show("Fail to load embedding file.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        private void checkBoxSettingFileNotConsiderChannelStructure_CheckedChanged(object sender, EventArgs e)
        {
            IsNotConsiderChannelStructure = checkBoxSettingFileNotConsiderChannelStructure.Checked;
        }

        private void checkBoxSettingFileJudge60GHzScopeOption_CheckedChanged(object sender, EventArgs e)
        {
            IsJudge60GHzScopeOption = checkBoxSettingFileJudge60GHzScopeOption.Checked;
        }

        /// <summary>
        /// Indices 0 to 2 select Preserve, PreserveNewAll or Reduce for all channels. Any other
        /// index, such as -1 with nothing selected, changes nothing. UpdateComboNoiseCoeffMode
        /// still runs afterwards to bring the combo box back in line with the model.
        /// </summary>
        private void comboNoiseCoeffMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (comboNoiseCoeffMode.SelectedIndex)
            {
                case 0:
                    Presenter.UpdateNoiseCoefficientMode(ChannelType.ALL, NoiseCoefficientMode.Preserve);
                    break;
                case 1:
                    Presenter.UpdateNoiseCoefficientMode(ChannelType.ALL, NoiseCoefficientMode.PreserveNewAll);
                    break;
                case 2:
                    Presenter.UpdateNoiseCoefficientMode(ChannelType.ALL, NoiseCoefficientMode.Reduce);
                    break;
                default: break;
            }
            UpdateComboNoiseCoeffMode();
        }

        private void numericUpDownSplitLowFreqDigitalFilter_ValueChanged(object sender, EventArgs e)
        {
            DigitalFilter.ThresholdSplitLowFreqDigitalFilter = (int)numericUpDownSplitLowFreqDigitalFilter.Value;
        }

        private void checkBox_PreReleaseMode_CheckedChanged(object sender, EventArgs e)
        {
            Presenter.UpdatePreReleaseMode(checkBox_PreReleaseMode.Checked);
        }

        /// <summary>
        /// Results are recomputed right away so the changed noise correction shows without a new
        /// measurement.
        /// </summary>
        private void checkBox_InvalidTDECQNoiseCorrect_CheckedChanged(object sender, EventArgs e)
        {
            Presenter.UpdateTDECQNoiseCorrection(checkBox_InvalidTDECQNoiseCorrect.Checked);
            Presenter.RequestUpdateResult();
        }

        private void numericUpDownLightSourceNoiseRation_ValueChanged(object sender, EventArgs e)
        {
            DigitalFilter.LightSourceNoiseRatio = (double)numericUpDownLightSourceNoiseRation.Value;
        }

        /// <summary>
        /// Same rule as the form's DragEnter: file drops are accepted as a copy and anything else
        /// is refused.
        /// </summary>
        private void dataGridViewRegression_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }
    }
}
