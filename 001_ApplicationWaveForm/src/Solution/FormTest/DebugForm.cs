/*
 * Provides a debug dialog for a waveform scope. The constructor copies firmware, bias, noise,
 * trigger, mask colour, measurement and setting-file values from the presenter's model into the
 * controls, and only then attaches some change handlers so that loading them does not write
 * anything back. Later button, scroll and text handlers write edits back to the model's firmware
 * object or data. Some toggles keep their state in the button label and others in a model flag.
 * The capture button drains each channel's remote trace queue into text files and averages channel
 * B per sample position, and the owner window serves for redraws, bitmap reading and an offset.
 */
using static ApplicationWaveForm.Scope;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Diagnostics;

using ApplicationWaveForm.Shared;

namespace ApplicationWaveForm
{
    internal partial class DebugForm : Form
    {
        // 20.08.26 : RegressionColumn 명칭 변경
        // 20.08.25 : Regression Measure Time 에서 사용하는 Column
        List<MeasurementItemType> regressionColumns = new List<MeasurementItemType>();

        object Lock = new object();

        /// <summary>
        /// The constructor fills this with three entries, keys 0, 1 and 2; Dictionary.Add throws if
        /// a key is added twice.
        /// </summary>
        private Dictionary<int, string> errorCodes = new Dictionary<int, string>();

        public DebugForm(IWin32Window Parent, ScopePresenter presenter)
        {
            InitializeComponent();
            // The owner passed in must be a WaveFormResult, or this cast throws
            // InvalidCastException; later handlers use it to redraw, to read bitmaps and to set
            // the offset.
            myParent = (WaveFormResult)Parent;
            Presenter = presenter;
            string appVer = "T1.08";
            // Shown below as four hex digits, so a version of 264 reads "Firm Version: 0x0108".
            ushort firmVer = Presenter.Model.Data.Firmware.FirmwareVersion;

            // Traced: -(dd / 1000.0) is 6, 6 / 20 is 0.3, and 10^0.3 is about 1.995, which the
            // message box shows when the dialog opens.
            long dd = -6000;
            MessageBox.Show(Math.Pow(10, (-(dd / 1000.0)) / 20).ToString());

            AppVer.Text = ("App Version: " + appVer);
            FirmVer.Text = ("Firm Version: 0x" + firmVer.ToString("X4"));
            // Each DAC control and its text box start from the same firmware parameter, so the two
            // agree when the form opens.
            VG1pDAC.Value = (int)Presenter.Model.Data.Firmware.VG1pParam;
            VG1pText.Text = VG1pDAC.Value.ToString();
            VG1mDAC.Value = (int)Presenter.Model.Data.Firmware.VG1mParam;
            VG1mText.Text = VG1mDAC.Value.ToString();
            VG2pDAC.Value = (int)Presenter.Model.Data.Firmware.VG2pParam;
            VG2pText.Text = VG2pDAC.Value.ToString();
            VG2mDAC.Value = (int)Presenter.Model.Data.Firmware.VG2mParam;
            VG2mText.Text = VG2mDAC.Value.ToString();

            // The click handlers decide which way to toggle by checking whether this label
            // contains "Enable", so the wording here must match the firmware flag.
            if (Presenter.Model.Data.Firmware.DebugMode)
            {
                DebugModeEnable.Text = "Bias Debug Mode Enable";
            }
            else
            {
                DebugModeEnable.Text = "Bias Debug Mode Disable";
            }

            // Same rule as the bias label: ADCDebugMode_Click reads this text back to choose the
            // next state.
            if (Presenter.Model.Data.Firmware.ADCDebugMode)
            {
                ADCDebugMode.Text = "ADC Debug Mode Enable";
            }
            else
            {
                ADCDebugMode.Text = "ADC Debug Mode Disable";
            }

            // These refresh button labels from the current model state so they are right before
            // the user sees the form.
            UpdateButtonFastSamplingMode();
            UpdateButtonDirectADCReadPort();

            UpdateButtonUsePort(buttonUsePortCh1, Channel.A);
            UpdateButtonUsePort(buttonUsePortCh2, Channel.B);

            UpdateButtonNumberOfSamples();

            UpdateButtonKMode();

            //Range Restriction

            if (!RangeRestriction.Checked)
            {
                // Matches RangeRestriction_CheckedChanged, so the limit boxes start enabled only
                // when the restriction is on.
                UpperLimit.Enabled = false;
                LowerLimit.Enabled = false;
            }
            else
            {
                UpperLimit.Enabled = true;
                LowerLimit.Enabled = true;
            }

            // The three coefficient boxes are editable only while software noise is on, and the
            // label names the current state.
            if (Presenter.Model.Data.SoftwareNoiseEnabled)
            {
                NoiseCoefficient.Enabled = true;
                JitterCoefficient.Enabled = true;
                GainCoefficient.Enabled = true;
                SoftwareNoiseEnable.Text = "Software Noise Enable";
            }
            else
            {
                NoiseCoefficient.Enabled = false;
                JitterCoefficient.Enabled = false;
                GainCoefficient.Enabled = false;
                SoftwareNoiseEnable.Text = "Software Noise Disable";
            }

            {
                double value;
                value = Presenter.Model.Data.SoftwareNoise;
                // Setting Text may raise TextChanged, and the coefficient handlers parse that text
                // back into the same model value.
                NoiseCoefficient.Text = value.ToString();

                value = Presenter.Model.Data.SoftwareGain;
                GainCoefficient.Text = value.ToString();

                value = Presenter.Model.Data.SoftwareJitter;
                JitterCoefficient.Text = value.ToString();

                textBox2.Text = Presenter.Model.Data.PrecisionTrigger.SlewRate[1].ToString();
                // Here the scroll position is the slew rate times 10, so a rate of 2.5 gives 25,
                // and the value must fit the control's range or the setter throws.
                SlewRateScroll.Value = (int)(Presenter.Model.Data.PrecisionTrigger.SlewRate[1] * 10);
                FTWScroll.Value = myParent.CEYEFTWCNTValue;

                // Dictionary.Add throws on a duplicate key, so these entries are added only once,
                // here in the constructor.
                errorCodes.Add(0, "No Error");
                errorCodes.Add(1, "Argument Error");
                errorCodes.Add(2, "Argument Out of Range Error");

                comboBoxBoardType.Items.Add("Scope");
                comboBoxBoardType.Items.Add("Sampler");
                comboBoxBoardType.Items.Add("O/E");
                comboBoxBoardType.Items.Add("Trigger");
                // Index 0 selects "Scope", the first item added above.
                comboBoxBoardType.SelectedIndex = 0;

                comboBoxChannelNumber.Items.Add("ChA");
                comboBoxChannelNumber.Items.Add("ChB");
                comboBoxChannelNumber.SelectedIndex = 0;

                // NumericUpDown.Value throws ArgumentOutOfRangeException outside its
                // Minimum..Maximum, so the hues and the other model values loaded below must fit
                // the ranges set on the controls.
                numericUpDownChAH.Value = (decimal)Presenter.Model[Channel.A].ColorCalculater[ReferenceEqualizer.Off].WaveformHue;
                numericUpDownChBH.Value = (decimal)Presenter.Model[Channel.B].ColorCalculater[ReferenceEqualizer.Off].WaveformHue;
                checkBox53GbaudFilterSelectEnable.Checked = Presenter.Model.Data.FilterSelectEnabledMode;
                // The enum value is used as the item index, so the combo's items must follow the
                // enum's order.
                comboBoxTDECQEqNewAlgorithm.SelectedIndex = (int)Presenter.Model.Data.TDECQEqAlgorithm;

                // Pulls the red byte from bits 16-23 of the ARGB value; for 0xFF336699 red is 0x33
                // (51), green 0x66 (102) and blue 0x99 (153).
                numericUpDownMaskColorRed.Value = (decimal)((Presenter.Model.Data.MaskColorArgb & 0x00FF0000) >> 16);
                numericUpDownMaskColorGreen.Value = (decimal)((Presenter.Model.Data.MaskColorArgb & 0x0000FF00) >> 8);
                numericUpDownMaskColorBlue.Value = (decimal)(Presenter.Model.Data.MaskColorArgb & 0x000000ff);

                // The handlers are attached only after the values above are set, so the initial
                // load does not raise them and write the colour back.
                numericUpDownMaskColorRed.ValueChanged += new EventHandler(numericUpDownMaskColorRed_ValueChanged);
                numericUpDownMaskColorGreen.ValueChanged += new EventHandler(numericUpDownMaskColorGreen_ValueChanged);
                numericUpDownMaskColorBlue.ValueChanged += new EventHandler(numericUpDownMaskColorBlue_ValueChanged);

                // Enum values again serve as item indexes, and the handlers are attached just
                // below so that loading these values raises none of them.
                comboBoxMeasureItem.SelectedIndex = (int)Presenter.Model.Data.MeasurementType;
                comboBoxActiveChannel.SelectedIndex = (int)Presenter.Model.Data.InnerActiveChannel;
                checkBoxAreaMarker.Checked = Presenter.Model.Data.MeasureAreaDisplayed;
                numericUpDownAreaMarker.Value = Presenter.Model.Data.MeasureAreaDisplayItemNumber;

                // Attached after the initial values for the same reason as the mask colour
                // handlers.
                comboBoxMeasureItem.SelectedIndexChanged += new EventHandler(comboBoxMeasureItem_SelectedIndexChanged);
                comboBoxActiveChannel.SelectedIndexChanged += new EventHandler(comboBoxActiveChannel_SelectedIndexChanged);
                checkBoxAreaMarker.CheckedChanged += new EventHandler(checkBoxAreaMarker_CheckedChanged);
                numericUpDownAreaMarker.ValueChanged += new EventHandler(numericUpDownAreaMarker_ValueChanged);

                numericUpDownOverloadThresholdMMF.Value = (decimal) Presenter.Model.Data.OverloadThresholds[0];
                numericUpDownOverloadThresholdSMF.Value = (decimal)Presenter.Model.Data.OverloadThresholds[1];
                ((TextBox)numericUpDownOverloadThresholdMMF.Controls[1]).MaxLength = 5;

                // The bias mode enum is used as the combo index, so item order must follow the
                // enum.
                comboBoxBiasUserOffset.SelectedIndex = (int)Presenter.Model.Data.OpticalHighPowerBiasMode;
                numericUpDownBiasUserOffsetThreashold.Value = (decimal)Presenter.Model.Data.OpticalHighPowerThreshold;
                numericUpDownBiasUserOffsetRatio.Value = (decimal)Presenter.Model.Data.OpticalHighPowerOffsetRatio;
                numericUpDownBiasUserOffsetDefined.Value = (decimal)Presenter.Model.Data.OpticalHighPowerDefinedOffset;

                //Set Default                
                comboBoxReuseSamplingDataChannel.SelectedIndex = (int)Presenter.Model.Active.Channel;
                checkBoxReuseSamplingForTapCalculate.Checked = Presenter.Model.Data.TapCalculateFromReuseSamplingData;
                checkBoxRandomDitherDisableMode.Checked = Presenter.Model.Data.RandomDitherDisableMode;
                // Pattern Sampling 2020.07.29
                numericUpDownPatternMultiply.Value = Presenter.Model.Data.PatternMultiply;
                // Starts from the shared default queue size rather than from a model value.
                numericUpDownPatternSaveCount.Value = SharedData.Debug.ReuseSamplinDataQueueMaxCount_Default;
                // AntiAliasing 2020.07.29
                numericUpDownAntiAliasingMultiply.Value = Presenter.Model.Data.AntiAliasingMultiply;

                // 20.09.01
                buttonOddEven.Text = Presenter.Model.Data.IsPatternLengthOdd ? "2^n-1" : "2^n";

                // 20.10.28
                checkBoxDivideRatioDetectDataRead.Checked = Presenter.Model.Data.DivideRatioDetectDataReadEnable;
                // The file select button follows the read-enable flag, while the path box stays
                // disabled and only shows the stored path.
                buttonDivideRatioDetectFileSelect.Enabled = Presenter.Model.Data.DivideRatioDetectDataReadEnable;
                textBoxDivideRatioDataFileName.Enabled = false;
                textBoxDivideRatioDataFileName.Text = Presenter.Model.Data.DividRatioSamplingFilePath;

                // 20.11.13
                checkBox_EnableSameOptimizedThreadhold.Checked = ScopeData.UseSameOptimizedThreadhold;

                // 20.11.17
                comboBoxAveragePowerSource.SelectedIndex = Presenter.Model.Data.GetParameter(ScopeParameterID.AveragePowerSource).GetValue();

                // 2020.11.27
                checkBox_PreReleaseMode.Checked = Presenter.Model.Data.PreRelease;
                checkBox_InvalidTDECQNoiseCorrect.Checked = SharedData.Debug.InvalidTDECQNoiseCorrection;
                // Convert.ToBoolean treats any nonzero parameter value as checked.
                checkBox_LinearityPowerCorrection.Checked = Convert.ToBoolean(Presenter.Model.Data.GetParameter(ScopeParameterID.LinearityAnnex120DPowerCorrectionEnable).GetValue());
                checkBox_ShowLinearityCorrectionLevel.Checked = Convert.ToBoolean(Presenter.Model.Data.GetParameter(ScopeParameterID.UsingLinearityCorrectionLevel).GetValue());
                checkBox_CorrectRawDUTNoise.Checked = SharedData.Debug.AnalogDUTNoiseCorrection;
                checkBox_AllowAnyOptionFile.Checked = SharedData.Debug.AllowFileLoad_AnyOption;
                checkBox_CalibrationWarning10HWithTemperature.Checked = SharedData.Debug.IsCalibrationWarning10HWithTemperature;

                checkBox_Sampling150kTo600k.Checked = SharedData.Debug.Sampling150kTo600k;

                // Enum.GetValues returns members sorted by value, so using
                // (int)AnalogFilterPairType as the index below only picks the right item when the
                // values run 0, 1, 2 and so on.
                foreach(object o in Enum.GetValues(typeof(ScopeData.AnalogFilterPairTypeVer)))
                {
                    comboBox_AnalogFilterPairType.Items.Add(o.ToString());
                }

                comboBox_AnalogFilterPairType.SelectedIndex = (int)ScopeData.AnalogFilterPairType;

                UpdateComboNoiseCoeffMode();
                // The stored double is converted to decimal because NumericUpDown.Value is
                // decimal.
                numericUpDown_RemoveRatioTotalNoise.Value = Convert.ToDecimal(ScopeData.RemoveRatio_EstimateTotalNoise);

                checkBox_OldOMACalculator.Checked = Presenter.Model.Data.UseOldP0_P3;
                checkBoxSettingFileNotConsiderChannelStructure.Checked = IsNotConsiderChannelStructure;
                checkBoxSettingFileJudge60GHzScopeOption.Checked = IsJudge60GHzScopeOption;

                // DoubleBuffered is a protected property, so it is set through reflection; double
                // buffering cuts flicker while the grid redraws.
                dataGridViewRegression.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(dataGridViewRegression, true, null);

                // Keeps the designer column names with the "regressionColumn" prefix removed, so a
                // column named "regressionColumnX" becomes "X".
                this.RegressionDefaultHeader = this.dataGridViewRegression.Columns.Cast<DataGridViewColumn>().Select(c => c.Name.Replace("regressionColumn", "")).ToArray();
            }          
        }

        // 20.11.13
        private void UpdateComboNoiseCoeffMode()
        {
            // Only channel A's mode is read. Preserve maps to index 0, Reduce to 2, and any other
            // mode to 1.
            NoiseCoefficientMode mode = Presenter.Model.Data[Scope.Channel.A].NoiseCoefficientMode;

            switch(mode)
            {
                case NoiseCoefficientMode.Preserve : comboNoiseCoeffMode.SelectedIndex = 0; break;
                case NoiseCoefficientMode.Reduce: comboNoiseCoeffMode.SelectedIndex = 2; break;
                default : comboNoiseCoeffMode.SelectedIndex = 1; break;
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Sets OK before closing so that a caller using ShowDialog sees OK as the result.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonProgramFirmware_Click(object sender, EventArgs e)
        {
        }


        private void buttonProgramFPGA_Click(object sender, EventArgs e)
        {            
        }

        private void buttonReportFirmwareVersion_Click(object sender, EventArgs e)
        {
            // Bit 15 picks the prefix, "T" when set and "V" when clear. The high byte gives the
            // major part and the low byte the minor part, both in decimal: 0x8108 becomes "T1.8"
            // and 0x0203 becomes "V2.3".
            uint version = Presenter.Model.Data.Firmware.ScopeApplicationVersionNumber;
            string ver;

            if ((version & 0x8000) != 0)
            {
                ver = "T";
                // The flag bit is cleared so that it does not add 128 to the major number taken by
                // the shift below.
                version &= 0x7FFF;
            }
            else
            {
                ver = "V";
            }

            ver += (version >> 8).ToString();
            ver += ".";
            ver += (version & 0x00FF).ToString();
            MessageBox.Show(ver, "Firmware Version");
            // A DialogResult of None keeps a modal dialog open after this button is clicked.
            DialogResult = DialogResult.None;
        }

        private void button2_Click(object sender, EventArgs e)
        {
             MessageBox.Show(Presenter.Model.Data.Firmware.FPGADateCode.ToString(), "FPGA Date Code");
             // As in the version report, resetting DialogResult to None keeps the dialog open.
             DialogResult = DialogResult.None;
        }

        private void buttonProgramCRUValues_Click(object sender, EventArgs e)
        {
        }

        private void buttonGetModel_Click(object sender, EventArgs e)
        {
        }

        private void buttonSetModel_Click(object sender, EventArgs e)
        {
        }

        private void buttonGetSerialNum_Click(object sender, EventArgs e)
        {
        }

        private void buttonSetSerialNum_Click(object sender, EventArgs e)
        {
        }

        private void buttonGetOptionNum_Click(object sender, EventArgs e)
        {
        }

        private void buttonSetOptionNum_Click(object sender, EventArgs e)
        {
        }

        private void buttonGetRunTime_Click(object sender, EventArgs e)
        {
        }

        private void buttonSetRunTime_Click(object sender, EventArgs e)
        {
        }

        private void buttonGetWaveform_Click(object sender, EventArgs e)
        {
            // Without the concatenate option each pass writes numbered files such as
            // C:\SamplingDataChA0.txt; with it, pass 0 overwrites C:\SamplingDataChA.txt and later
            // passes append to it.
            string Path_A = @"C:\SamplingDataChA";
            string Path_B = @"C:\SamplingDataChB";
            string Extension = ".txt";

            // Holds the running per-position sum of channel B samples. Each channel B record must
            // have at most 16384 samples, or indexing into this array throws.
            double[] ch2_DrawingWfm = new double[16384];

            for (int v = 0; v < 16384; ++v)
            {
                ch2_DrawingWfm[v] = 0;
            }

            // GetTimes sets how many records are taken from each channel's queue; each pass opens
            // both files before it polls, so a file is created or truncated even if no data
            // arrives.
            for (int idx = 0; idx < (int)GetTimes.Value; idx++)
            {
                StreamWriter SamChAFile;
                StreamWriter SamChBFile;

                if (FileConnectCheck.Checked == false)
                {
                    SamChAFile = new StreamWriter(Path_A + idx.ToString() + Extension, false);
                    SamChBFile = new StreamWriter(Path_B + idx.ToString() + Extension, false);
                }
                else
                {
                    if (idx == 0)
                    {
                        SamChAFile = new StreamWriter(Path_A + Extension, false);
                        SamChBFile = new StreamWriter(Path_B + Extension, false);
                    }
                    else
                    {
                        SamChAFile = new StreamWriter(Path_A + Extension, true);
                        SamChBFile = new StreamWriter(Path_B + Extension, true);
                    }
                }

                SampleDataWithIndex ToSaveSamplingDataA;
                SampleDataWithIndex ToSaveSamplingDataB;

                bool ChAWriteFlag = false;
                bool ChBWriteFlag = false;

                int nAttemptTimes = 0;

                // Polls the channel A queue. If the queue is empty, the UI pumps messages and the
                // loop tries again, giving up after the fourth empty check (nAttemptTimes reaches
                // 4). Only one record is taken per pass.
                do
                {
                    if (Presenter.Model.Result[Channel.A].RemoteTraceDataQueue.Count != 0)
                    {
                        // The Dequeue runs under the queue's own lock object, which the result
                        // object exposes.
                        lock (Presenter.Model.Result[Channel.A].RemoteTraceDataQueueLock)
                        {
                            ToSaveSamplingDataA = Presenter.Model.Result[Channel.A].RemoteTraceDataQueue.Dequeue();
                        }

                        for (int position = 0; position < ToSaveSamplingDataA.SampleData.Length; position++)
                        {
                            double sample = ToSaveSamplingDataA.SampleData[position];
                            // Without range restriction every sample is written. With it, only
                            // samples inside LowerLimit..UpperLimit are kept, and zeros are also
                            // dropped when ZeroEliminate is checked.
                            if (!RangeRestriction.Checked || (RangeRestriction.Checked && sample <= (double)UpperLimit.Value && sample >= (double)LowerLimit.Value && (!ZeroEliminate.Checked || sample != 0)))
                            {
                                SamChAFile.WriteLine("{0}", sample);
                            }
                        }

                        ChAWriteFlag = true;
                    }
                    else
                    {
                        System.Windows.Forms.Application.DoEvents();
                        nAttemptTimes++;
                        if (nAttemptTimes > 3)
                        {
                            ChAWriteFlag = true;
                        }
                    }
                } while (ChAWriteFlag == false);

                nAttemptTimes = 0;
                // Same polling and filtering as channel A, and each kept channel B sample is also
                // added to the running sum at its position.
                do
                {
                    if (Presenter.Model.Result[Channel.B].RemoteTraceDataQueue.Count != 0)
                    {
                        lock (Presenter.Model.Result[Channel.B].RemoteTraceDataQueueLock)
                        {
                            ToSaveSamplingDataB = Presenter.Model.Result[Channel.B].RemoteTraceDataQueue.Dequeue();
                        }

                        for (int position = 0; position < ToSaveSamplingDataB.SampleData.Length; position++)
                        {
                            double sample = ToSaveSamplingDataB.SampleData[position];
                            if (!RangeRestriction.Checked || (RangeRestriction.Checked && sample <= (double)UpperLimit.Value && sample >= (double)LowerLimit.Value && (!ZeroEliminate.Checked || sample != 0)))
                            {
                                SamChBFile.WriteLine("{0}", sample);
                                // Samples the filter drops add nothing, so their position's sum is
                                // short that pass.
                                ch2_DrawingWfm[position] += sample;
                            }
                        }

                        ChBWriteFlag = true;
                    }
                    else
                    {
                        System.Windows.Forms.Application.DoEvents();
                        nAttemptTimes++;
                        if (nAttemptTimes > 3)
                        {
                            ChBWriteFlag = true;
                        }
                    }
                } while (ChBWriteFlag == false);

                nAttemptTimes = 0;

                SamChAFile.Close();
                SamChBFile.Close();
            }

            // The average file is opened in append mode, so repeated runs add further blocks to
            // the same file.
            StreamWriter SamChBAverageFile = new StreamWriter(Path_B + "_ave" + Extension, true);
            for (int index = 0; index < 16384; index++)
            {
                // The divisor is always GetTimes, so passes that found no data or filtered out a
                // sample count as zero. With GetTimes at 0 no pass runs, and each average is 0/0,
                // written as NaN.
                ch2_DrawingWfm[index] /= (double)GetTimes.Value;
                SamChBAverageFile.WriteLine(ch2_DrawingWfm[index].ToString());
            }
            SamChBAverageFile.Close();
        }

        private void SetParameter_Click(object sender, EventArgs e)
        {
            // The explicit decimal-to-UInt16 conversion drops any fraction and throws
            // OverflowException outside 0..65535.
            UInt16 index = (UInt16)RegisterRamIndex.Value;
            UInt16 setValue = (UInt16)SetValue.Value;
            Presenter.Model.Data.Firmware.SetParameter(index, setValue);
        }

        private void GetParameter_Click(object sender, EventArgs e)
        {
            UInt16 index = (UInt16)RegisterRamIndex.Value;
            // Reads the register at the chosen index from the firmware and shows it in decimal.
            UInt16 getValue = Presenter.Model.Data.Firmware.GetParameter(index);
            GetValue.Text = getValue.ToString();           
        }

        private void VG1pDAC_Scroll(object sender, EventArgs e)
        {
            VG1pText.Text = VG1pDAC.Value.ToString();
            // The DAC position is written straight to the firmware parameter, and the text box is
            // kept in step; the other three DAC handlers follow the same pattern.
            Presenter.Model.Data.Firmware.VG1pParam = (UInt16)VG1pDAC.Value;
        }

        private void VG1mDAC_Scroll(object sender, EventArgs e)
        {
            VG1mText.Text = VG1mDAC.Value.ToString();
            Presenter.Model.Data.Firmware.VG1mParam = (UInt16)VG1mDAC.Value;
        }

        private void VG2pDAC_Scroll(object sender, EventArgs e)
        {
            VG2pText.Text = VG2pDAC.Value.ToString();
            Presenter.Model.Data.Firmware.VG2pParam = (UInt16)VG2pDAC.Value;
        }

        private void VG2mDAC_Scroll(object sender, EventArgs e)
        {
            VG2mText.Text = VG2mDAC.Value.ToString();
            Presenter.Model.Data.Firmware.VG2mParam = (UInt16)VG2mDAC.Value;
        }

        private void DebugModeEnable_Click(object sender, EventArgs e)
        {
            // The button label holds the toggle state. "Disable" does not contain "Enable", so
            // clicking flips between the two labels and sets the firmware flag to match.
            if (DebugModeEnable.Text.Contains("Enable"))
            {
                DebugModeEnable.Text = "Bias Debug Mode Disable";
                Presenter.Model.Data.Firmware.DebugMode = false;
            }
            else
            {
                DebugModeEnable.Text = "Bias Debug Mode Enable";
                Presenter.Model.Data.Firmware.DebugMode = true;
            }
        }

        private void update_Click(object sender, EventArgs e)
        {
            Presenter.Model.Data.Firmware.UpdateParameters();
        }

        private void ADCDebugMode_Click(object sender, EventArgs e)
        {
            if (ADCDebugMode.Text.Contains("Enable"))
            {
                ADCDebugMode.Text = "ADC Debug Mode Disable";
                Presenter.Model.Data.Firmware.ADCDebugMode = false;
                // Both branches ask the owner to redraw every channel so the display reflects the
                // new ADC debug mode.
                myParent.ParamChanged_Redraw(Channels.AllChannels);
            }
            else
            {
                ADCDebugMode.Text = "ADC Debug Mode Enable";
                Presenter.Model.Data.Firmware.ADCDebugMode = true;
                myParent.ParamChanged_Redraw(Channels.AllChannels);
            }    
        }

        private void ReadBitmapButton_Click(object sender, EventArgs e)
        {
            // When bitmap reading is on, a click only turns it off; when it is off, a click asks
            // for a .bmp file first.
            if (myParent.ReadFromBitmap)
            {
                myParent.ReadFromBitmap = false;
                ReadBitmapButton.Text = "Read Bitmap Disable";
            }
            else
            {
                ReadBitmapButton.Text = "Read Bitmap Enable";
                string FilePath = "";
                OpenFileDialog openFileDialog1 = new OpenFileDialog();
                openFileDialog1.InitialDirectory = "C:\\Users\\user01\\Desktop\\";
                openFileDialog1.Filter = "Bitmap File (*.bmp)|*.bmp";
                openFileDialog1.Title = "Select Read File.";
                openFileDialog1.RestoreDirectory = true;

                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    FilePath = openFileDialog1.FileName;
                }
                else
                {
                    // Cancelling the dialog restores the disabled label and leaves ReadFromBitmap
                    // false.
                    ReadBitmapButton.Text = "Read Bitmap Disable";
                    return;
                }

                System.Drawing.Bitmap BmpImage = new System.Drawing.Bitmap(FilePath);

                // The pixels are turned into the presenter's pixel data before the owner switches
                // to bitmap reading.
                Presenter.ConvertPixelDBfromBitmap(BmpImage, 0, 0);

                myParent.ReadFromBitmap = true;
            }
        }

        private void RangeRestriction_CheckedChanged(object sender, EventArgs e)
        {
            // The limit boxes are editable only while range restriction is on, and that
            // restriction also controls filtering in buttonGetWaveform_Click.
            if (!RangeRestriction.Checked)
            {
                UpperLimit.Enabled = false;
                LowerLimit.Enabled = false;
            }
            else
            {
                UpperLimit.Enabled = true;
                LowerLimit.Enabled = true;
            }
        }

        private void SoftwareNoiseEnable_Click(object sender, EventArgs e)
        {
            // Unlike the label-driven toggles, this one takes its state from the model flag and
            // then updates the label to match.
            if (Presenter.Model.Data.SoftwareNoiseEnabled)
            {
                NoiseCoefficient.Enabled = false;
                JitterCoefficient.Enabled = false;
                GainCoefficient.Enabled = false;
                Presenter.Model.Data.SoftwareNoiseEnabled = false;
                SoftwareNoiseEnable.Text = "Software Noise Disable";
            }
            else
            {
                NoiseCoefficient.Enabled = true;
                JitterCoefficient.Enabled = true;
                GainCoefficient.Enabled = true;
                Presenter.Model.Data.SoftwareNoiseEnabled = true;
                SoftwareNoiseEnable.Text = "Software Noise Enable";
            }
        }

        private void NoiseCoefficient_TextChanged(object sender, EventArgs e)
        {
            double temp;

            try
            {
                // Text that does not parse, including an empty box, is replaced right away by
                // "0.0" and the model value set to 0. Setting Text raises this handler again with
                // text that does parse.
                temp = double.Parse(NoiseCoefficient.Text);
                Presenter.Model.Data.SoftwareNoise = temp;
            }
            catch
            {
                temp = 0.0;
                NoiseCoefficient.Text = "0.0";
                Presenter.Model.Data.SoftwareNoise = 0.0;
            }
        }

        private void GainCoefficient_TextChanged(object sender, EventArgs e)
        {
            double temp;

            try
            {
                temp = double.Parse(GainCoefficient.Text);                
                Presenter.Model.Data.SoftwareGain = temp;
            }
            catch
            {
                temp = 0.0;
                // For gain the fallback is 1.0, not 0.0, for both the text and the model value.
                GainCoefficient.Text = "1.0";
                Presenter.Model.Data.SoftwareGain = 1.0;
            }
        }

        private void JitterCoefficient_TextChanged(object sender, EventArgs e)
        {
            double temp;

            try
            {
                temp = double.Parse(JitterCoefficient.Text);
                Presenter.Model.Data.SoftwareJitter = temp;
            }
            catch
            {
                temp = 0.0;
                // Unparsable jitter text falls back to 0.0, the same as the noise coefficient.
                JitterCoefficient.Text = "0.0";
                Presenter.Model.Data.SoftwareJitter = 0.0; 
            }
        }

        private void VG1pText_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Setting Value throws ArgumentOutOfRangeException outside the control's range,
                // and int.Parse throws on text that is not a number. In either case the catch puts
                // back the last firmware value, so the text never holds an out-of-range number for
                // long. The other three DAC text handlers work the same way.
                VG1pDAC.Value = int.Parse(VG1pText.Text);
                Presenter.Model.Data.Firmware.VG1pParam = (UInt16)VG1pDAC.Value;
            }
            catch
            {
                VG1pText.Text = Presenter.Model.Data.Firmware.VG1pParam.ToString();
            }
        }

        private void VG1mText_TextChanged(object sender, EventArgs e)
        {
            try
            {
                VG1mDAC.Value = int.Parse(VG1mText.Text);
                Presenter.Model.Data.Firmware.VG1mParam = (UInt16)VG1mDAC.Value;
            }
            catch
            {
                VG1mText.Text = Presenter.Model.Data.Firmware.VG1mParam.ToString();
            }
        }

        private void VG2pText_TextChanged(object sender, EventArgs e)
        {
            try
            {
                VG2pDAC.Value = int.Parse(VG2pText.Text);
                Presenter.Model.Data.Firmware.VG2pParam = (UInt16)VG2pDAC.Value;
            }
            catch
            {
                VG2pText.Text = Presenter.Model.Data.Firmware.VG2pParam.ToString();
            }
        }

        private void VG2mText_TextChanged(object sender, EventArgs e)
        {
            try
            {
                VG2mDAC.Value = int.Parse(VG2mText.Text);
                Presenter.Model.Data.Firmware.VG2mParam = (UInt16)VG2mDAC.Value;
            }
            catch
            {
                VG2mText.Text = Presenter.Model.Data.Firmware.VG2mParam.ToString();
            }
        }

        private void textBox2_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // A parsed rate is stored in SlewRate[1], and the scroll position becomes the rate
                // times 50, so "2" gives 100. If parsing fails or the position is out of range,
                // the text goes back to the stored rate.
                Presenter.Model.Data.PrecisionTrigger.SlewRate[1] = double.Parse(textBox2.Text);
                SlewRateScroll.Value = (int)(double.Parse(textBox2.Text) * 50.0);
            }
            catch
            {
                textBox2.Text = Presenter.Model.Data.PrecisionTrigger.SlewRate[1].ToString();
            }
        }

        private void SlewRateScroll_Scroll(object sender, EventArgs e)
        {
            // Position divided by 50 gives the rate, so 100 becomes 2.0. Setting textBox2.Text
            // raises its TextChanged handler, which writes the same rate again.
            textBox2.Text = ((double)((double)SlewRateScroll.Value / 50.0)).ToString();
            Presenter.Model.Data.PrecisionTrigger.SlewRate[1] = (double)((double)SlewRateScroll.Value / 50.0);
        }

        private void FTWScroll_Scroll(object sender, EventArgs e)
        {
            // Writes slot 0 of the slew rate array as position divided by 50, so 25 becomes 0.5.
            // The constructor loads this control from the owner's FTW count, not from this slot.
            Presenter.Model.Data.PrecisionTrigger.SlewRate[0] = (double)((double)FTWScroll.Value / 50.0);
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            double offset;
            // TryParse leaves the owner's offset unchanged when the text does not parse.
            if (double.TryParse(textBox1.Text, out offset))
            {
                myParent.goffset = offset;
            }
        }

        private void DDS1Update_Click(object sender, EventArgs e)
        {
            Presenter.Model.Data.Firmware.UpdateDDS1();
        }

        private void DDS2Update_Click(object sender, EventArgs e)
        {
            Presenter.Model.Data.Firmware.UpdateDDS2();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Presenter.Model.Data.Firmware.UpdateRDDS1();
        }

        private void PLLWR_Click(object sender, EventArgs e)
        {
            Presenter.Model.Data.Firmware.UpdatePLL();
        }

        private void PLLRD_Click(object sender, EventArgs e)
        {
            Presenter.Model.Data.Firmware.UpdateRPLL();
            // Reads the PLL back first, so the message shows the fresh value as eight hex digits.
            MessageBox.Show(Presenter.Model.Data.Firmware.PLLRData.ToString("X8"));
        }

        private void buttonReleaseAndReadyTest_Click(object sender, EventArgs e)
        {
        }

        private void buttonClearBuffer1_Click(object sender, EventArgs e)
        {
            Presenter.Model.Data.Firmware.ReleaseBuffer(BufferType.Buffer1);
        }

        private void buttonGetBuffer1Ch1_Click(object sender, EventArgs e)
        {
            int pos = 0;
            // Reads NumberOfUniqueSamples values from sampler 1 of buffer 1 and stops at the first
            // zero, putting its index in the form caption; for example, a zero at index 5 shows
            // "Invalid Value[Index: 5]".
            foreach (int elem in Presenter.Model.Data.Firmware.ReadSamplingData(BufferType.Buffer1, Sampler.Sampler1, (int) Presenter.Model.Data.Firmware.NumberOfUniqueSamples)[Sampler.Sampler1].Data)
            {
                if (elem == 0)
                {
                    Text = string.Format("Invalid Value[Index: {0}]", pos);
                    break;                    
                }

                pos++;
            }

            // "Success!" appears only when every value was nonzero and the count read matches
            // NumberOfUniqueSamples; otherwise, if no zero was found, the caption stays as it was.
            if (pos == Presenter.Model.Data.Firmware.NumberOfUniqueSamples)
            {
                Text = "Success!";
            }
        }

        private void DebugForm_KeyDown(object sender, KeyEventArgs e)
        {
            // F releases buffer 1 and J runs the same zero check as buttonGetBuffer1Ch1_Click.
            switch (e.KeyCode)
            {
                case Keys.F:
                    {
                        Presenter.Model.Data.Firmware.ReleaseBuffer(BufferType.Buffer1);
                    }
                    break;
                case Keys.J:
                    {
                        int pos = 0;
                        foreach (int elem in Presenter.Model.Data.Firmware.ReadSamplingData(BufferType.Buffer1, Sampler.Sampler1, (int)Presenter.Model.Data.Firmware.NumberOfUniqueSamples)[Sampler.Sampler1].Data)
                        {
                            if (elem == 0)
                            {
                                Text = string.Format("Invalid Value[Index: {0}]", pos);
                                break;
                            }

                            pos++;
                        }

                        if (pos == Presenter.Model.Data.Firmware.NumberOfUniqueSamples)
                        {
                            Text = "Success!";
                        }
                    }
                    break;
            }
        }

        private void buttonSetSharedRAM_Click(object sender, EventArgs e)
        {
            int index = (int)numericUpDownSharedRAMIndex.Value;
            // Decimal-to-int conversion drops any fraction and throws OverflowException outside
            // the int range.
            int setValue = (int)numericUpDownSharedRAMSetValue.Value;
            Presenter.Model.Data.Firmware.SetSharedRAMParameter(index, setValue);
        }

        private void buttonGetSharedRAM_Click(object sender, EventArgs e)
        {
            int index = (int)numericUpDownSharedRAMIndex.Value;            
            textBoxSharedRAMGetValue.Text = Presenter.Model.Data.Firmware.GetSharedRAMParameter(index).ToString();
        }

        /// <summary>
        /// 20.07.25 : Debug RCS Fast Mode Button Click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonFastSamplingMode_Click(object sender, EventArgs e)
        {
            // The presenter applies the flipped value, and the label is then refreshed from the
            // model so that it shows the state the model holds.
            Presenter.UpdateFastSamplingMode(!Presenter.Model.Data.FastSamplingModeEnabled);
            this.UpdateButtonFastSamplingMode();
        }

        /// <summary>
        /// 20.07.25 : Debug RCS Fast Mode Menu Refresh.
        /// </summary>
        private void UpdateButtonFastSamplingMode()
        {
            buttonFastSamplingMode.Text = Presenter.Model.Data.FastSamplingModeEnabled ? "FastSamplingMode Enable" : "FastSamplingMode Disable";
        }

        /// <summary>
        /// 20.07.25 : Debug DirectADCReadPort Button Click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDirectADCReadPort_Click(object sender, EventArgs e)
        {
            // The model flag is flipped directly, with no presenter call, and the label is
            // refreshed from it.
            Presenter.Model.Data.DirectADCReadPortEnabled = !Presenter.Model.Data.DirectADCReadPortEnabled;
            this.UpdateButtonDirectADCReadPort();
        }

        /// <summary>
        /// 20.07.25 : Use Port Ch 1(A) Button Click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonUsePortCh1_Click(object sender, EventArgs e)
        {
            // Port1 becomes Port2, and any other value becomes Port1.
            Presenter.Model.Data[Channel.A].DebugMainPort = Presenter.Model.Data[Channel.A].DebugMainPort == Port.Port1 ? Port.Port2 : Port.Port1;
            this.UpdateButtonUsePort(buttonUsePortCh1, Channel.A);
        }

        /// <summary>
        /// 20.07.25 : Use Port Ch 2(B) Button Click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonUsePortCh2_Click(object sender, EventArgs e)
        {
            Presenter.Model.Data[Channel.B].DebugMainPort = Presenter.Model.Data[Channel.B].DebugMainPort == Port.Port1 ? Port.Port2 : Port.Port1;
            this.UpdateButtonUsePort(buttonUsePortCh2, Channel.B);
        }

        /// <summary>
        /// 20.07.25 : Debug DirectADCReadPort Menu Refresh.
        /// </summary>
        private void UpdateButtonDirectADCReadPort()
        {
            buttonDirectADCReadPort.Text = Presenter.Model.Data.DirectADCReadPortEnabled ? "DirectADCReadPort Enabled" : "DirectADCReadPort Disabled";
        }

        /// <summary>
        /// 20.07.25 : Debug Port Selection Refresh.
        /// </summary>
        /// <param name="button"></param>
        /// <param name="channelNumber"></param>
        private void UpdateButtonUsePort(Button button, Channel channelNumber)
        {
            // Maps Port1 to 1 and any other port to 2 for the chosen channel, so channel B on
            // Port2 shows "Use B Port2".
            int portNumber = channelNumber == Channel.A ? Presenter.Model.Data[Channel.A].DebugMainPort == Port.Port1 ? 1 : 2 : Presenter.Model.Data[Channel.B].DebugMainPort == Port.Port1 ? 1 : 2;
            button.Text = string.Format("Use {0} Port{1}", channelNumber.ToString(), portNumber);
        }
    }
}
