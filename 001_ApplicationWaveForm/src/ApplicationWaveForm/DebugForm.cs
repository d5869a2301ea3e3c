/*
 * Debug handlers for a scope form. The controls read and write firmware corrections, toggle
 * display flags, set waveform and mask colors, and run stress and timing loops against the
 * firmware and the presenter. All work goes through Presenter, its Model and Model.Data.Firmware.
 * Besides the controls, the form state used here is the errorCodes lookup, the IsbuttonLoopStop
 * flag shared by the loop buttons that relabel themselves "Stop", and ThroughputTestRunning. Most
 * long tests run on the UI thread and call Application.DoEvents so the form repaints and can take
 * the Stop click. Several of them stop measurement, change the clock or pattern, and then restore
 * the earlier clock and running state. Results go to status labels, text boxes or a text file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ApplicationWaveForm;
using GraphLib;
using System.Diagnostics;
using System.Windows.Threading;


namespace ApplicationWaveForm
{
    partial class DebugForm : Form
    {
        //---------Coupling Correction ------------
        void buttonCorrectionGet_Click(object sender, EventArgs e)
        {
            // Reads the correction chosen by the ID up-down, using the comma-separated arguments,
            // and shows what comes back. Element 0 of the reply is a status and the values follow
            // it. A negative status is looked up in errorCodes. Otherwise the values are joined
            // with commas into the values box. Example: arguments " 1, 0 ,3" become [1,0,3], and a
            // reply of [0, 12, -5] shows "12,-5".
            if (String.IsNullOrWhiteSpace(textBoxCorrectionArguments.Text))
            {
                this.labelCorrectionStatusText.Text = "NG: No Arguments.";
                return;
            }
            try
            {
                int id = (int)this.numericUpDownCorrectionID.Value;
                String[] argStr = this.textBoxCorrectionArguments.Text.Split(new char[] { ',' });
                for (int i = 0; i < argStr.Length; i++) argStr[i] = argStr[i].Trim();
                // int.Parse throws on an empty or non-numeric entry, such as the middle of "1,,2",
                // and the catch below then reports the message stored under -1.
                int[] args = Array.ConvertAll<string, int>(argStr, s => int.Parse(s));
                var result = Presenter.Model.Data.Firmware.GetCorrection<int>(id, args);
                if (result[0] < 0)
                {
                    this.labelCorrectionStatusText.Text = String.Format("NG: {0}.", errorCodes[result[0]]);
                    return;
                }
                result = result.Skip(1).ToArray();
                String[] resultStr = Array.ConvertAll<int, String>(result, i => i.ToString());
                var resultConcat = String.Join(",", resultStr);
                this.textBoxCorrectionValues.Text = resultConcat;
                this.labelCorrectionStatusText.Text = "OK: Get corrections.";
            }
            catch (Exception)
            {
                // Any exception in the try ends here. That includes parsing, the firmware call, or
                // an errorCodes lookup that throws.
                this.labelCorrectionStatusText.Text = String.Format("NG: {0}.", errorCodes[-1]);
            }
        }
        /// <summary>
        /// Writes the values box into the correction chosen by the ID up-down and the arguments,
        /// and both boxes must be non-blank. Unlike the Get path, arguments are sent as bytes while
        /// values stay ints. Any non-zero return code counts as a failure.
        /// </summary>
        void buttonCorrectionSet_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrWhiteSpace(textBoxCorrectionArguments.Text))
            {
                this.labelCorrectionStatusText.Text = "NG: No Arguments.";
                return;
            }
            if (String.IsNullOrWhiteSpace(textBoxCorrectionValues.Text))
            {
                this.labelCorrectionStatusText.Text = "NG: No Values.";
                return;
            }
            try
            {
                int id = (int)this.numericUpDownCorrectionID.Value;
                String[] argStr = this.textBoxCorrectionArguments.Text.Split(new char[] { ',' });
                for (int i = 0; i < argStr.Length; i++) argStr[i] = argStr[i].Trim();
                // In the default unchecked context the cast keeps only the low 8 bits, so 300
                // becomes 44 and -1 becomes 255.
                byte[] args = Array.ConvertAll<string, byte>(argStr, s => (byte)int.Parse(s));
                String[] valueStr = this.textBoxCorrectionValues.Text.Split(new char[] { ',' });
                for (int i = 0; i < valueStr.Length; i++) valueStr[i] = valueStr[i].Trim();
                int[] values = Array.ConvertAll<string, int>(valueStr, s => int.Parse(s));

                int errorCode = Presenter.Model.Data.Firmware.SetCorrection<int>(id, args, values);

                // Zero means success. Both negative and positive codes are looked up in
                // errorCodes, and a lookup that throws falls to the catch.
                if (errorCode != 0)
                {
                    this.labelCorrectionStatusText.Text = String.Format("NG: {0}.", errorCodes[errorCode]);
                    return;
                }
                this.labelCorrectionStatusText.Text = "OK: Set corrections.";
            }
            catch (Exception)
            {
                this.labelCorrectionStatusText.Text = String.Format("NG: {0}.", errorCodes[-1]);
            }
        }
        void buttonReadAll_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            // The whole form is disabled while RestoreCorrection runs synchronously on the UI
            // thread, which blocks further clicks. SelectedIndex is -1 for a combo box with no
            // selection.
            Presenter.Model.Data.Firmware.CommonInterface.RestoreCorrection(comboBoxBoardType.SelectedIndex, comboBoxChannelNumber.SelectedIndex);
            this.Enabled = true;
        }
        void buttonWriteAll_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            // Same pattern as the read button, but it calls StoreCorrection.
            Presenter.Model.Data.Firmware.CommonInterface.StoreCorrection(comboBoxBoardType.SelectedIndex, comboBoxChannelNumber.SelectedIndex);
            this.Enabled = true;
        }
        //-------- No-Sample設定　--------
        void buttonNumberOfSample_Click(object sender, EventArgs e)
        {
            // Flips the model flag, then relabels the button to match it.
            Presenter.Model.Data.NumberOfSamplesDisabled = !Presenter.Model.Data.NumberOfSamplesDisabled;
            this.UpdateButtonNumberOfSamples();
        }

        void UpdateButtonNumberOfSamples()
        {
            // The text names the state now in effect, not the action the next click will take.
            this.buttonNumberOfSample.Text = Presenter.Model.Data.NumberOfSamplesDisabled ? "NumOfSamples Disable" : "NumOfSamples Enable";
        }

        // 温度補正情報のダンプ
        void button_Dump_Click(object sender, EventArgs e)
        {
            // Walks every index combination for the five correction IDs used below (0, 1, 2, 3 and
            // 17) and writes the replies to a fixed text file. Each line prints element 1 of the
            // reply, or elements 1 and 2 for ID 2. StreamWriter(string) creates or truncates the
            // file, so an earlier dump is replaced.
            StreamWriter sw = new StreamWriter(@"C:\MP2110A Correction.txt");
            //Samplerバイアス
            sw.WriteLine("---Sampler Bias---");
            // args1 is reused by the bias, offset and strobe sections. Every slot is rewritten
            // before each call, so no value carries over between sections.
            int[] args1 = new int[3];// ch, port, filter
            int j = 0;
            int k = 0;
            // 2 channels × 2 ports × 5 filters gives 20 calls and 20 "FilterN,value" lines,
            // grouped under channel and port headings.
            for (int i = 0; i < 2; i++)
            {
                if (i == 0)
                {
                    sw.WriteLine("-ChA-");
                }
                else
                {
                    sw.WriteLine("-ChB-");
                }
                for (k = 0; k < 2; k++)
                {
                    if (k == 0)
                    {
                        sw.WriteLine("-Port1-");
                    }
                    else
                    {
                        sw.WriteLine("-Port2-");
                    }
                    for (j = 0; j < 5; j++)
                    {
                        args1[0] = i;
                        args1[1] = k;
                        args1[2] = j;   // 第4引数以降はダミー
                        int[] result = Presenter.Model.Data.Firmware.GetCorrection<int>(0, args1);
                        // result[1] is the first value after the status element, as in the Get
                        // handler.
                        sw.WriteLine("Filter" + j.ToString() + "," + result[1].ToString());
                    }
                }
            }
            //Samplerオフセット
            sw.WriteLine("---Sampler Offset DAC---");
            // Same 2×2×5 walk as the bias section, with ID 1.
            for (int i = 0; i < 2; i++)
            {
                if (i == 0)
                {
                    sw.WriteLine("-ChA-");
                }
                else
                {
                    sw.WriteLine("-ChB-");
                }
                for (k = 0; k < 2; k++)
                {
                    if (k == 0)
                    {
                        sw.WriteLine("-Port1-");
                    }
                    else
                    {
                        sw.WriteLine("-Port2-");
                    }
                    for (j = 0; j < 5; j++)
                    {
                        args1[0] = i;
                        args1[1] = k;
                        args1[2] = j;   // 第4引数以降はダミー
                        int[] result = Presenter.Model.Data.Firmware.GetCorrection<int>(1, args1);
                        sw.WriteLine("Filter" + j.ToString() + "," + result[1].ToString());
                    }
                }
            }
            //DAC温度補正
            int[] args2 = new int[5]; // ch, port, filter, fibertype, temprange
            // l indexes fiber type (0–1) and m the temperature range (0–2). Together with
            // channels, ports and filters this makes 2×2×5×2×3 = 120 calls.
            int l = 0;
            int m = 0;
            sw.WriteLine("---DAC temp correct---");
            for (int i = 0; i < 2; i++)
            {
                if (i == 0)
                {
                    sw.WriteLine("-ChA-");
                }
                else
                {
                    sw.WriteLine("-ChB-");
                }
                for (k = 0; k < 2; k++)
                {
                    if (k == 0)
                    {
                        sw.WriteLine("-Port1-");
                    }
                    else
                    {
                        sw.WriteLine("-Port2-");
                    }
                    for (j = 0; j < 5; j++)
                    {
                        // This chain only prints the filter heading. j runs 0–4, so the final else
                        // covers j == 4.
                        if (j == 0)
                        {
                            sw.WriteLine("-Filter0-");
                        }
                        else if (j == 1)
                        {
                            sw.WriteLine("-Filter1-");
                        }
                        else if (j == 2)
                        {
                            sw.WriteLine("-Filter2-");
                        }
                        else if (j == 3)
                        {
                            sw.WriteLine("-Filter3-");
                        }
                        else
                        {
                            sw.WriteLine("-Filter4-");
                        }
                        for (l = 0; l < 2; l++)
                        {
                            if (l == 0)
                            {
                                sw.WriteLine("-fibertype: 0-");	// SMF
                            }
                            else
                            {
                                sw.WriteLine("-fibertype: 1-");	// MMF
                            }
                            for (m = 0; m < 3; m++)
                            {
                                args2[0] = i;
                                args2[1] = k;
                                args2[2] = j;
                                args2[3] = l;
                                args2[4] = m;
                                int[] result = Presenter.Model.Data.Firmware.GetCorrection<int>(2, args2);
                                // This ID returns two values per range, so both result[1] and
                                // result[2] are written.
                                sw.WriteLine("TEMP. Range" + m.ToString() + "," + result[1].ToString() + "," + result[2].ToString());
                            }
                        }
                    }
                }
            }
            //SRDI
            int[] args3 = new int[2];//ch, filter
            sw.WriteLine("---SRDI---");
            // Channel and filter only: 2×5 = 10 calls with a two-element argument array.
            for (int i = 0; i < 2; i++)
            {
                if (i == 0)
                {
                    sw.WriteLine("-ChA-");
                }
                else
                {
                    sw.WriteLine("-ChB-");
                }
                for (j = 0; j < 5; j++)
                {
                    args3[0] = i;
                    args3[1] = j;   // 第3引数以降はダミー
                    int[] result = Presenter.Model.Data.Firmware.GetCorrection<int>(3, args3);
                    sw.WriteLine("Filter" + j.ToString() + "," + result[1].ToString());
                }
            }
            //StrobeDelay
            sw.WriteLine("---Strobe Delay---");
            // Same layout as the bias section, with ID 17.
            for (int i = 0; i < 2; i++)
            {
                if (i == 0)
                {
                    sw.WriteLine("-ChA-");
                }
                else
                {
                    sw.WriteLine("-ChB-");
                }
                for (k = 0; k < 2; k++)
                {
                    if (k == 0)
                    {
                        sw.WriteLine("-Port1-");
                    }
                    else
                    {
                        sw.WriteLine("-Port2-");
                    }
                    for (j = 0; j < 5; j++)
                    {
                        args1[0] = i;
                        args1[1] = k;
                        args1[2] = j;   // 第4引数以降はダミー
                        int[] result = Presenter.Model.Data.Firmware.GetCorrection<int>(17, args1);
                        sw.WriteLine("Filter" + j.ToString() + "," + result[1].ToString());
                    }
                }
            }
            // Close flushes the buffered text. The file is not complete until this runs.
            sw.Close();
        }

        //PLL補正
        void button_PLLVWrite_Click(object sender, EventArgs e)
        {
            // Takes no arguments and shows nothing on the form.
            Presenter.Model.Data.Firmware.UpdateVPLL();
        }

        //HSV設定 of Colorcal
        void numericUpDownChAH_ValueChanged(object sender, EventArgs e)
        {
            // The hue goes only to the color calculator of the equalizer waveform that channel A
            // currently displays. Decimal.ToInt32 truncates toward zero, so 12.9 becomes 12.
            Presenter.Model[Scope.Channel.A].ColorCalculater[Presenter.Model[Scope.Channel.A].DisplayEqualizerWaveform].WaveformHue = Decimal.ToInt32(numericUpDownChAH.Value);
        }

        void numericUpDownChBH_ValueChanged(object sender, EventArgs e)
        {
            // Channel B counterpart of the handler above.
            Presenter.Model[Scope.Channel.B].ColorCalculater[Presenter.Model[Scope.Channel.B].DisplayEqualizerWaveform].WaveformHue = Decimal.ToInt32(numericUpDownChBH.Value);
        }

        void buttonAdjustHSVDefault_Click(object sender, EventArgs e)
        {
            // Resets both channels' hues to the Scope defaults, then copies the stored values back
            // into the up-downs so the controls match the model.
            Presenter.Model[Scope.Channel.A].ColorCalculater[Presenter.Model[Scope.Channel.A].DisplayEqualizerWaveform].WaveformHue = Scope.DefaultWaveformHueChA;
            Presenter.Model[Scope.Channel.B].ColorCalculater[Presenter.Model[Scope.Channel.B].DisplayEqualizerWaveform].WaveformHue = Scope.DefaultWaveformHueChB;
            // Setting Value raises ValueChanged when the number differs, so the hue handlers run
            // again and store the same number.
            numericUpDownChAH.Value = Presenter.Model[Scope.Channel.A].ColorCalculater[Presenter.Model[Scope.Channel.A].DisplayEqualizerWaveform].WaveformHue;
            numericUpDownChBH.Value = Presenter.Model[Scope.Channel.B].ColorCalculater[Presenter.Model[Scope.Channel.B].DisplayEqualizerWaveform].WaveformHue;
        }

        //KMode設定
        void buttonKMode_Click(object sender, EventArgs e)
        {
            // Same toggle-and-relabel pattern as the sample-count button.
            Presenter.Model.Data.GrayScaleKMode = !Presenter.Model.Data.GrayScaleKMode;
            this.UpdateButtonKMode();
        }

        void UpdateButtonKMode()
        {
            // The "\n" splits the label over two lines. The text names the current state.
            this.buttonKMode.Text = Presenter.Model.Data.GrayScaleKMode ? "K Mode\nEnable" : "K Mode\nDisable";
        }

        //Mask Color
        void numericUpDownMaskColorRed_ValueChanged(object sender, EventArgs e)
        {
            // All three color up-downs call MaskColorChanged, so any single change rebuilds the
            // full color from all three.
            MaskColorChanged();
        }

        void numericUpDownMaskColorGreen_ValueChanged(object sender, EventArgs e)
        {
            MaskColorChanged();
        }

        void numericUpDownMaskColorBlue_ValueChanged(object sender, EventArgs e)
        {
            MaskColorChanged();
        }

        void MaskColorChanged()
        {
            // Packs an opaque alpha byte with red, green and blue into one ARGB word. Example: red
            // 255, green 128 and blue 0 give 0xFFFF8000, which the int cast turns into -32768.
            // Each up-down must stay within 0–255, or its value spills into the next byte.
            uint argb = 0xFF000000;
            argb |= ((uint)numericUpDownMaskColorRed.Value << 16);
            argb |= ((uint)numericUpDownMaskColorGreen.Value << 8);
            argb |= ((uint)numericUpDownMaskColorBlue.Value);
            Presenter.Model.Data.MaskColorArgb = (int)argb;
            // The redraw flag is set before the measurement request for all channels, so it is
            // already in place when that request runs.
            Presenter.Model.SetRedrawGNDBitmapRequest();
            Presenter.DoMeasurementRequestWithWaitRemote(Scope.Channels.AllChannels);
        }

        //エリアマーカーの設定
        void comboBoxMeasureItem_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is cast straight to the enum, so the combo items must be in the same
            // order as Scope.MeasurementType.
            Presenter.UpdateAllMeasurementOnOff((Scope.MeasurementType)comboBoxMeasureItem.SelectedIndex);
        }

        void comboBoxActiveChannel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same index-to-enum cast, here for Scope.Channel.
            Presenter.UpdateActiveChannel((Scope.Channel)comboBoxActiveChannel.SelectedIndex);
        }

        void checkBoxAreaMarker_CheckedChanged(object sender, EventArgs e)
        {
            Presenter.UpdateMeasureAreaDisplayed(this.checkBoxAreaMarker.Checked);
        }

        void numericUpDownAreaMarker_ValueChanged(object sender, EventArgs e)
        {
            // The decimal up-down value is truncated to int.
            Presenter.UpdateMeasureAreaDisplayItemNumber((int)this.numericUpDownAreaMarker.Value);
        }

        void buttonSamplingCrash1_Click(object sender, EventArgs e)
        {
            // The sender is the clicked button, and it stays disabled for the run. The Enabled
            // check drops a click that reaches this handler while a sweep is underway, because the
            // loop's DoEvents can dispatch queued messages.
            var button = sender as System.Windows.Forms.Button;
            if (button == null) return;
            if (button.Enabled == false) return;
            button.Enabled = false;
            // Measurement is stopped for the sweep and restarted at the end only if it was running
            // before.
            bool running = Presenter.Model.Running;
            if (running == true)
            {
                Presenter.StopMeasurement(Scope.Channels.AllChannels);
            }
            var initialFrequency = Presenter.Model.Data.Firmware.ClockFrequency;
            // test range 80% - 120%　of initialFrequency
            uint startFreq = (uint)((ulong)initialFrequency * 4 / 5);
            // The ulong casts keep the product from overflowing uint. At 1,500,000,000 Hz, ×6 is
            // 9,000,000,000, which is past uint's 4,294,967,295.
            uint endFreq = (uint)((ulong)initialFrequency * 6 / 5);
            // steps is 50
            uint stepFreq = initialFrequency / 50;
            // The step is 2% of the starting clock. At 1.5 GHz the loop runs from 1.2 GHz to 1.8
            // GHz in 30 MHz steps, 21 frequencies including both ends.
            for (uint freq = startFreq; freq <= endFreq; freq += stepFreq)
            {
                labelSamplingCrash.Text = freq.ToString();
                // DoEvents repaints the label with the next frequency before the firmware calls
                // block the UI thread.
                System.Windows.Forms.Application.DoEvents();
                Presenter.Model.Data.Firmware.ClockFrequency = freq;
                // Reads 2048 samples at each frequency, and the returned data is not used.
                Presenter.Model.Data.Firmware.ReadSamplingData(Scope.BufferType.Buffer1, Scope.Sampler.Sampler1, 2048);
            }
            // Restores the clock read before the sweep.
            Presenter.Model.Data.Firmware.ClockFrequency = initialFrequency;
            if (running == true)
            {
                Presenter.StartMeasurement(Scope.Channels.AllChannels);
            }
            button.Enabled = true;
        }

        void buttonSamplingCrash2_Click(object sender, EventArgs e)
        {
            // Same guard as the first sweep, but this test needs measurement running. It starts
            // measurement if it was stopped and stops it again at the end, so the running state is
            // left as found.
            var button = sender as System.Windows.Forms.Button;
            if (button == null) return;
            if (button.Enabled == false) return;
            button.Enabled = false;
            bool running = Presenter.Model.Running;
            if (running == false)
            {
                Presenter.StartMeasurement(Scope.Channels.AllChannels);
            }
            var initialFrequency = Presenter.Model.Data.Firmware.ClockFrequency;
            // test range 50% - 150%　of initialFrequency
            uint startFreq = initialFrequency / 2;
            // Dividing by 2 before multiplying by 3 keeps the value inside uint for clocks up to
            // about 2.86 GHz. At 1.5 GHz the range is 750 MHz to 2.25 GHz.
            uint endFreq = initialFrequency / 2 * 3;
            // steps is 50
            uint stepFreq = initialFrequency / 50;
            // At 1.5 GHz this is 51 frequencies, each held 100 ms while measurement runs. That is
            // about 5 s of blocked UI plus firmware time.
            for (uint freq = startFreq; freq <= endFreq; freq += stepFreq)
            {
                labelSamplingCrash.Text = freq.ToString();
                System.Windows.Forms.Application.DoEvents();
                Presenter.Model.Data.Firmware.ClockFrequency = freq;
                System.Threading.Thread.Sleep(100);
            }
            Presenter.Model.Data.Firmware.ClockFrequency = initialFrequency;
            if (running == false)
            {
                Presenter.StopMeasurement(Scope.Channels.AllChannels);
            }
            button.Enabled = true;
        }

        void buttonNumberOfSampleTimeTest_Click(object sender, EventArgs e)
        {
            // Times how long the unique-sample count takes to change after the clock jumps from
            // the 10 MHz setting to 1.5 GHz. The clock first runs at half of 1.5 GHz to set a
            // baseline count. Then it moves to 10 MHz until the count changes, and the timer
            // covers only the jump to 1.5 GHz.
            var button = sender as System.Windows.Forms.Button;
            if (button == null) return;
            if (button.Enabled == false) return;
            button.Enabled = false;
            var initialFrequency = Presenter.Model.Data.Firmware.ClockFrequency;
            uint nonSampleFreq = 10000000;      //10MHz
            uint normalSampleFreq = 1500000000; //1.5GHz
            // Set sampling frequency to half
            Presenter.Model.Data.Firmware.ClockFrequency = normalSampleFreq / 2;
            // The 1 s pause comes before the count is read as the baseline at 750 MHz.
            System.Threading.Thread.Sleep(1000);
            // Get unique sample
            int uniqueSample = Presenter.Model.Data.Firmware.NumberOfUniqueSamples;
            // Set sampling frequency to Noneuse
            Presenter.Model.Data.Firmware.ClockFrequency = nonSampleFreq;
            int newUnique;
            // Polls every 10 ms with no timeout, so the UI thread stays blocked until the firmware
            // reports a different count.
            while (true)
            {
                newUnique = Presenter.Model.Data.Firmware.NumberOfUniqueSamples;
                if (uniqueSample != newUnique)
                {
                    break;
                }
                System.Threading.Thread.Sleep(10);
            }
            // The count seen at 10 MHz becomes the new baseline, so the timed loop stops at the
            // first change after the switch to 1.5 GHz.
            uniqueSample = newUnique;
            // Set sampling frequency to normalSampleFreq
            Presenter.Model.Data.Firmware.ClockFrequency = normalSampleFreq;
            // Start clock
            DateTime sw = DateTime.Now;
            DateTime end;
            while (true)
            {
                newUnique = Presenter.Model.Data.Firmware.NumberOfUniqueSamples;
                if (uniqueSample != newUnique)
                {
                    end = DateTime.Now;
                    break;
                }
                System.Threading.Thread.Sleep(10);
            }
            // TimeSpan.Milliseconds is only the millisecond part, 0–999, so 1.25 s elapsed shows
            // 250. Polling also limits resolution to roughly 10 ms.
            labelSamplingCrash.Text = (end - sw).Milliseconds.ToString();

            // Restores the clock read at the start. Measurement running state is not changed by
            // this test.
            Presenter.Model.Data.Firmware.ClockFrequency = initialFrequency;
            button.Enabled = true;

        }


        void buttonPRBSLoop_Click(object sender, EventArgs e)
        {
            // Toggle button. The first click renames it "Stop" and loops. A second click arrives
            // through DoEvents inside the loop, lands in the early return and sets
            // IsbuttonLoopStop. The WPF loop tests below use the same flag.
            var button = sender as System.Windows.Forms.Button;
            if (button == null) return;
            var oldText = button.Text;
            if (oldText == "Stop")
            {
                IsbuttonLoopStop = true;
                return;
            }
            button.Text = "Stop";
            IsbuttonLoopStop = false;
            bool running = Presenter.Model.Running;
            if (running == true)
            {
                Presenter.StopMeasurement(Scope.Channels.AllChannels);
            }
            UInt32 count = 0;
            // Measurement is stopped if it was running, the pattern is set to PRBS9, and
            // measurement is started for the loop whatever the earlier state.
            Presenter.UpdateTestPattern(Scope.TestPattern.PRBS9);
            Presenter.StartMeasurement(Scope.Channels.AllChannels);
            // Each pass spends about 1 s in Eye mode and 1 s in Coherent Eye mode, in 10 ms slices
            // that pump messages. The inner conditions let a Stop click cut a phase short.
            while (IsbuttonLoopStop == false)
            {
                // Eye Mode
                Presenter.UpdateSamplingModeUI(Scope.SamplingModeUI.Eye);
                for (int i = 0; i < 100 && IsbuttonLoopStop == false; i++)
                {
                    System.Threading.Thread.Sleep(10);
                    System.Windows.Forms.Application.DoEvents();
                }

                // Coherent Eye Mode
                Presenter.UpdateSamplingModeUI(Scope.SamplingModeUI.CoherentEye);
                for (int i = 0; i < 100 && IsbuttonLoopStop == false; i++)
                {
                    System.Threading.Thread.Sleep(10);
                    System.Windows.Forms.Application.DoEvents();
                }
                // count is the number of completed Eye/Coherent Eye cycles, shown in the shared
                // result label.
                count++;
                labelSamplingCrash.Text = count.ToString();
                System.Windows.Forms.Application.DoEvents();

            }
            // Measurement is always stopped here, then restarted only if it was running before the
            // first click.
            Presenter.StopMeasurement(Scope.Channels.AllChannels);
            if (running == true)
            {
                Presenter.StartMeasurement(Scope.Channels.AllChannels);
            }
            button.Text = oldText;
        }

        private void buttonPRBSHighClock_Click(object sender, System.EventArgs e)
        {
            // Blocking sequence with no DoEvents, so the form does not repaint for about 5 s of
            // sleeps. A length-127 Variable pattern in Coherent Eye mode runs 500 ms at the
            // current clock. It then runs again at 1.5 GHz with multiplier 4. After that PRBS7, 9,
            // 13 and 15 run 500 ms each. The starting clock and multiplier are then restored, and
            // measurement restarts if it had been running.
            var button = sender as System.Windows.Forms.Button;
            if (button == null) return;
            if (button.Enabled == false) return;
            button.Enabled = false;
            bool running = Presenter.Model.Running;
            if (running == true)
            {
                Presenter.StopMeasurement(Scope.Channels.AllChannels);
            }
            var initialFrequency = Presenter.Model.Data.Firmware.ClockFrequency;
            var initialFrequencyMultiplier = Presenter.Model.Data.Firmware.ClockFrequencyMultiplier;
            // PRBS Continuous mode Coherent Eye mode
            Presenter.UpdateSamplingModeUI(Scope.SamplingModeUI.CoherentEye);
            // Fixed Pattern
            Presenter.UpdateTestPattern(Scope.TestPattern.Variable);
            Presenter.UpdatePatternLength(127);
            Presenter.StartMeasurement(Scope.Channels.AllChannels);
            System.Threading.Thread.Sleep(500);
            Presenter.StopMeasurement(Scope.Channels.AllChannels);

            Presenter.Model.Data.Firmware.ClockFrequency = 1500000000;
            Presenter.Model.Data.Firmware.ClockFrequencyMultiplier = 4;
            // Each clock change, here and after the restore below, is followed by a 1 s pause
            // before anything else runs.
            System.Threading.Thread.Sleep(1000);



            Presenter.StartMeasurement(Scope.Channels.AllChannels);
            System.Threading.Thread.Sleep(500);
            Presenter.StopMeasurement(Scope.Channels.AllChannels);

            Presenter.UpdateTestPattern(Scope.TestPattern.PRBS7);
            Presenter.StartMeasurement(Scope.Channels.AllChannels);
            System.Threading.Thread.Sleep(500);
            Presenter.StopMeasurement(Scope.Channels.AllChannels);
            Presenter.UpdateTestPattern(Scope.TestPattern.PRBS9);
            Presenter.StartMeasurement(Scope.Channels.AllChannels);
            System.Threading.Thread.Sleep(500);
            Presenter.StopMeasurement(Scope.Channels.AllChannels);
            Presenter.UpdateTestPattern(Scope.TestPattern.PRBS13);
            Presenter.StartMeasurement(Scope.Channels.AllChannels);
            System.Threading.Thread.Sleep(500);
            Presenter.StopMeasurement(Scope.Channels.AllChannels);
            Presenter.UpdateTestPattern(Scope.TestPattern.PRBS15);
            Presenter.StartMeasurement(Scope.Channels.AllChannels);
            System.Threading.Thread.Sleep(500);
            Presenter.StopMeasurement(Scope.Channels.AllChannels);
            Presenter.UpdateTestPattern(Scope.TestPattern.Variable);
            Presenter.Model.Data.Firmware.ClockFrequency = initialFrequency;
            Presenter.Model.Data.Firmware.ClockFrequencyMultiplier = initialFrequencyMultiplier;
            System.Threading.Thread.Sleep(1000);
            if (running == true)
            {
                Presenter.StartMeasurement(Scope.Channels.AllChannels);
            }
            button.Enabled = true;
        }

        void buttonWPFmemoryleak_Click(object sender, EventArgs e)
        {
            // Repeatedly starts and stops the jitter graph 10 ms apart, forcing a collection each
            // pass. It shows the pass count, total managed memory in KB and the growth since the
            // first pass. It uses the same Stop toggle as the PRBS loop.
            var button = sender as System.Windows.Forms.Button;
            if (button == null) return;
            var oldText = button.Text;
            if (oldText == "Stop")
            {
                IsbuttonLoopStop = true;
                return;
            }
            button.Text = "Stop";
            IsbuttonLoopStop = false;
            UInt64 count = 0;
            long prevMemory = 0;
            while (IsbuttonLoopStop == false)
            {
                Presenter.StartJitterGraph();
                System.Threading.Thread.Sleep(10);
                Presenter.StopJitterGraph();
                GC.Collect();
                // With true, GetTotalMemory may wait for a collection before returning. Together
                // with Collect, the figure reflects surviving objects rather than garbage awaiting
                // collection.
                var currentMemory = GC.GetTotalMemory(true);
                // 0 marks "not yet set", so the first pass becomes the baseline and always shows a
                // growth of 0 KB.
                if (prevMemory == 0)
                {
                    prevMemory = currentMemory;
                }
                // Integer division by 1024 truncates toward zero, so growth under 1 KB shows 0 and
                // a 1,500-byte drop shows -1.
                labelSamplingCrash.Text = String.Format("{0}:Total Memory = {1}, :{2} KB\n", count, currentMemory / 1024, (currentMemory - prevMemory) / 1024);
                System.Windows.Forms.Application.DoEvents();
                count++;
            }
            button.Text = oldText;
        }
        private void functionWPFBackgroudThreadTest(object sender, EventArgs e, Action action)
        {
            // Shared loop for the WPF thread buttons. Each pass runs action on a fresh thread,
            // joins it and reports memory against a baseline taken before the first pass. Two
            // check boxes add cleanup on that thread after action: shutting down its Dispatcher
            // and calling Application.ExitThread.
            var button = sender as System.Windows.Forms.Button;
            if (button == null) return;
            var oldText = button.Text;
            if (oldText == "Stop")
            {
                IsbuttonLoopStop = true;
                return;
            }
            button.Text = "Stop";
            IsbuttonLoopStop = false;
            UInt64 count = 0;
            long prevMemory = GC.GetTotalMemory(true);
            while (IsbuttonLoopStop == false)
            {
                // The check boxes are read on the UI thread and captured by the lambda, so the
                // worker never touches the controls. A change takes effect on the next pass.
                bool isExitThread = checkBoxWPFExitThread.Checked;
                bool isDispatcherShutdown = checkBoxWPFDispatcherShutdown.Checked;
                var newThread = new System.Threading.Thread(
                    () =>
                    {
                        action();
                        if (isDispatcherShutdown)
                        {
                            // FromThread returns null when the thread never created a Dispatcher,
                            // so only actions that made one get a shutdown. BeginInvokeShutdown
                            // only queues the shutdown at SystemIdle priority. Dispatcher.Run then
                            // pumps the queue until that shutdown completes.
                            var dispatcher = Dispatcher.FromThread(System.Threading.Thread.CurrentThread);
                            if (dispatcher != null)
                            {
                                if (!dispatcher.HasShutdownStarted)
                                {
                                    dispatcher.BeginInvokeShutdown(DispatcherPriority.SystemIdle);
                                    Dispatcher.Run();
                                }
                            }
                        }
                        if (isExitThread)
                        {
                            System.Windows.Forms.Application.ExitThread();
                        }
                    }
                );
                newThread.Start();
                // Join blocks the UI thread until the worker ends, so passes never overlap. The
                // DoEvents below is what lets the Stop click through.
                newThread.Join();

                GC.Collect();
                var currentMemory = GC.GetTotalMemory(true);
                labelSamplingCrash.Text = String.Format("{0}:Total Memory = {1}, :{2} KB\n", count, currentMemory / 1024, (currentMemory - prevMemory) / 1024);
                System.Windows.Forms.Application.DoEvents();
                count++;
            }
            button.Text = oldText;
        }
        private void buttonWPFnewComponent_Click(object sender, EventArgs e)
        {
            Action action = new Action(() =>
            {
                // The five buttons differ only in what the worker does before cleanup. This one
                // creates and disposes a Component.
                var w = new System.ComponentModel.Component();
                w.Dispose();
            });
            functionWPFBackgroudThreadTest(sender, e, action);
        }
        private void buttonWPFnewControl_Click(object sender, EventArgs e)
        {
            Action action = new Action(() =>
            {
                // Creates and disposes a WinForms Control on the worker thread.
                var w = new Control();
                w.Dispose();
            });
            functionWPFBackgroudThreadTest(sender, e, action);
        }
        private void buttonWPFnewChart_Click(object sender, EventArgs e)
        {
            Action action = new Action(() =>
            {
                // Creates a Chart with a null Control argument and disposes it.
                var w = new Chart((Control)null);
                w.Dispose();
            });
            functionWPFBackgroudThreadTest(sender, e, action);
        }

        private void buttonWPFenterDoEvent_Click(object sender, EventArgs e)
        {
            Action action = new Action(() =>
            {
                // Pumps messages on the worker thread itself, not on the UI thread.
                System.Windows.Forms.Application.DoEvents();
            });
            functionWPFBackgroudThreadTest(sender, e, action);
        }

        private void buttonWPFenterDispatcher_Click(object sender, EventArgs e)
        {
            Action action = new Action(() =>
            {
                // Reading CurrentDispatcher creates a Dispatcher for the worker if it has none,
                // and the shutdown check box then acts on it.
                var currentDispatcher = Dispatcher.CurrentDispatcher;
            });
            functionWPFBackgroudThreadTest(sender, e, action);
        }
        /// <summary>
        /// Read by the throughput task's loop. The click toggles it, so a second click ends the
        /// loop after its current pass.
        /// </summary>
        bool ThroughputTestRunning { get; set; }
        private void buttonThroughputTest_Click(object sender, EventArgs e)
        {
            ThroughputTestRunning = !ThroughputTestRunning;
            if (ThroughputTestRunning)
            {
                // Runs in a Task, so the click handler returns at once. One MeasurementData serves
                // the whole run, with channels A and B enabled and the last-read time set to the
                // start. Each pass requests Buffer1 then Buffer2 with no delay.
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    var measureData = new MeasurementData(Presenter.Model);

                    measureData.RequestParams.LastReadBufferTime = DateTime.Now;
                    measureData.RequestParams[Scope.Channel.A].RequestEnabled = true;
                    measureData.RequestParams[Scope.Channel.B].RequestEnabled = true;
                    while (ThroughputTestRunning)
                    {
                        Presenter.Model.RequestBuffer(measureData, Scope.BufferType.Buffer1);
                        Presenter.Model.RequestBuffer(measureData, Scope.BufferType.Buffer2);
                        // This DoEvents runs on the task's thread, not on the UI thread.
                        System.Windows.Forms.Application.DoEvents();
                    }
                });
            }
        }
        private void buttonUpdateHardwareChA_Click(object sender, EventArgs e)
        {
            // Each of the four buttons calls UpdateHardwareChannel for one channel, A to D.
            Presenter.Model.Data.Firmware.UpdateHardwareChannel(Scope.Channel.A);
        }
        private void buttonUpdateHardwareChB_Click(object sender, EventArgs e)
        {
            Presenter.Model.Data.Firmware.UpdateHardwareChannel(Scope.Channel.B);
        }
        private void buttonUpdateHardwareChC_Click(object sender, EventArgs e)
        {
            Presenter.Model.Data.Firmware.UpdateHardwareChannel(Scope.Channel.C);
        }
        private void buttonUpdateHardwareChD_Click(object sender, EventArgs e)
        {
            Presenter.Model.Data.Firmware.UpdateHardwareChannel(Scope.Channel.D);
        }
        private void buttonMultiAutoScaleChA_Click(object sender, EventArgs e)
        {
            // Each of the four buttons starts a Full autoscale task for one channel with NoneWait
            // and TaskCompleteType.None, differing only in the channel.
            Presenter.RunAutoScaleTask(Scope.Channels.A, Scope.AutoScaleType.Full, Scope.TaskWaitType.NoneWait, Scope.TaskCompleteType.None);
        }
        private void buttonMultiAutoScaleChB_Click(object sender, EventArgs e)
        {
            Presenter.RunAutoScaleTask(Scope.Channels.B, Scope.AutoScaleType.Full, Scope.TaskWaitType.NoneWait, Scope.TaskCompleteType.None);
        }
        private void buttonMultiAutoScaleChC_Click(object sender, EventArgs e)
        {
            Presenter.RunAutoScaleTask(Scope.Channels.C, Scope.AutoScaleType.Full, Scope.TaskWaitType.NoneWait, Scope.TaskCompleteType.None);
        }
        private void buttonMultiAutoScaleChD_Click(object sender, EventArgs e)
        {
            Presenter.RunAutoScaleTask(Scope.Channels.D, Scope.AutoScaleType.Full, Scope.TaskWaitType.NoneWait, Scope.TaskCompleteType.None);
        }

        private void buttonReadyTimeTest_Click(object sender, EventArgs e)
        {

            // Two timing tests run after measurement is stopped, and the report goes to the text
            // box. The first times how long each buffer takes to become readable again after
            // release, 20 timings. The second times ReadSamplingData of the current unique-sample
            // count on each buffer, 20 more.
            var sw = new Stopwatch();
            Presenter.StopMeasurement(Scope.Channels.AllChannels);

            var sb = new System.Text.StringBuilder();
            sb.AppendLine("Ready Wait Time.");
            sb.AppendLine("  Sampling Mode:"+ Presenter.Model.Data.SamplingMode.ToString());
            sb.AppendLine("  Test Pattern:" + Presenter.Model.Data.TestPattern.ToString());
            sb.AppendLine("  Number of Samples:" + Presenter.Model.Data.NumberOfSamples.ToString());

                // Every wait here polls in 1 ms sleeps with no timeout, so the UI thread blocks
                // until the firmware reports the buffer readable.
                for (int i = 0; i < 10; i++)
            {
                while (!Presenter.Model.Data.Firmware.CanReadSamplingData(Scope.BufferType.Buffer1))
                {
                    System.Threading.Thread.Sleep(1);
                }
                while (!Presenter.Model.Data.Firmware.CanReadSamplingData(Scope.BufferType.Buffer2))
                {
                    System.Threading.Thread.Sleep(1);
                }
                // Both buffers are confirmed readable before either is released, so each timing
                // starts from the same state.
                Presenter.Model.Data.Firmware.ReleaseBuffer(Scope.BufferType.Buffer1);
                sw.Restart();
                while (!Presenter.Model.Data.Firmware.CanReadSamplingData(Scope.BufferType.Buffer1))
                {
                    System.Threading.Thread.Sleep(1);
                }
                sw.Stop();
                // ElapsedMilliseconds is a whole number, so a wait under 1 ms is logged as 0.
                sb.AppendLine(sw.ElapsedMilliseconds.ToString());
                Presenter.Model.Data.Firmware.ReleaseBuffer(Scope.BufferType.Buffer2);
                sw.Restart();
                while (!Presenter.Model.Data.Firmware.CanReadSamplingData(Scope.BufferType.Buffer2))
                {
                    System.Threading.Thread.Sleep(1);
                }
                sw.Stop();
                sb.AppendLine(sw.ElapsedMilliseconds.ToString());
            }


            // Samples
            var uniqueSamples = Presenter.Model.Data.Firmware.NumberOfUniqueSamples;
            // The count is read once and used as the sample count for all 20 reads below.
            sb.AppendLine("RequestBuffer Time.");
            sb.AppendLine("   uniqueSamples:"+uniqueSamples.ToString());

            for (int i = 0; i < 10; i++)
            {
                while (!Presenter.Model.Data.Firmware.CanReadSamplingData(Scope.BufferType.Buffer1))
                {
                    System.Threading.Thread.Sleep(1);
                }
                while (!Presenter.Model.Data.Firmware.CanReadSamplingData(Scope.BufferType.Buffer2))
                {
                    System.Threading.Thread.Sleep(1);
                }
                sw.Restart();
                // Only the read is inside the timed span. The release after it is not timed.
                Presenter.Model.Data.Firmware.ReadSamplingData(Scope.BufferType.Buffer1, uniqueSamples);
                sw.Stop();
                sb.AppendLine(sw.ElapsedMilliseconds.ToString());
                Presenter.Model.Data.Firmware.ReleaseBuffer(Scope.BufferType.Buffer1);
                sw.Restart();
                Presenter.Model.Data.Firmware.ReadSamplingData(Scope.BufferType.Buffer2, uniqueSamples);
                sw.Stop();
                sb.AppendLine(sw.ElapsedMilliseconds.ToString());
                Presenter.Model.Data.Firmware.ReleaseBuffer(Scope.BufferType.Buffer2);
            }
            textBoxReadyRequestTest.Text = sb.ToString();
        }

        private void numericUpDownOverloadThreshold_ValueChanged(object sender, EventArgs e)
        {
            // Shared handler for both threshold up-downs. The sender is matched by reference: MMF
            // writes slot 0 and SMF writes slot 1. Any other sender, including one that makes nud
            // null, changes nothing, and the value is truncated to int.
            var nud = sender as System.Windows.Forms.NumericUpDown;
            if (nud == this.numericUpDownOverloadThresholdMMF)
            {
                Presenter.Model.Data.OverloadThresholds[0] = (int)nud.Value;
            }
            if (nud == this.numericUpDownOverloadThresholdSMF)
            {
                Presenter.Model.Data.OverloadThresholds[1] = (int)nud.Value;
            }
        }
    }
}
