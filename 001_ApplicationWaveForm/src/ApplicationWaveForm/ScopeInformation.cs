/*
 * Formats the scope's current settings into display strings. ScopeInformation keeps one
 * ScopeChannelInformation per channel for each reference-equalizer state, Off and On. Its
 * MakeInformation fills all of them from the model's per-channel data, then builds the time scale,
 * time offset, bit rate, math and precision-trigger texts from the shared ScopeData. Each channel
 * entry first derives its scale and offset, then formats level, offset, scale, fibre or electrical
 * type and equalizer state, and collects them in Labels. Clear resets everything so no stale text
 * remains before the next MakeInformation.
 */
using System;
using System.Collections.Generic;

namespace ApplicationWaveForm
{
    internal class ScopeChannelInformation
    {
        public Scope.Channel Channel
        {
            get;
            private set;
        }

        public string Amplitude_Offset
        {
            get;
            private set;
        }
        public string Amplitude_Level
        {
            get;
            private set;
        }
        public string Amplitude_Scale
        {
            get;
            private set;
        }
        public string Amplitude_SMF_MMF
        {
            get;
            private set;
        }
        public string Amplitude_RefEqu
        {
            get;
            private set;
        }

        public double Calc_Scale
        {
            get;
            private set;
        }
        public double Calc_Offset
        {
            get;
            private set;
        }

        public bool AnyEqualizerVisibled
        {
            get;
            private set;
        }

        public List<string> Labels
        {
            get;
            private set;
        }
        private Scope.ReferenceEqualizer Equalized
        {
            get;
            set;
        }

        /// <summary>
        /// Equalized is fixed at construction and decides only the equalizer text, so each channel
        /// needs one instance per state.
        /// </summary>
        public ScopeChannelInformation(Scope.Channel channel, Scope.ReferenceEqualizer equalized)
        {
            this.Channel = channel;
            this.Equalized = equalized;

            // The list copies the string values present now, before MakeInformation assigns them,
            // which is why MakeInformation builds it again after formatting.
            this.Labels = new List<string>()
            {
                this.Amplitude_Level,
                this.Amplitude_Offset,
                this.Amplitude_RefEqu,
                this.Amplitude_Scale,
                this.Amplitude_SMF_MMF
            };
        }

        /// <summary>
        /// Resets the strings to empty and the numbers to zero; ScopeInformation.Clear calls it for
        /// every channel in both equalizer states.
        /// </summary>
        public void Clear()
        {
            this.Amplitude_Offset = string.Empty;
            this.Amplitude_Level = string.Empty;
            this.Amplitude_Scale = string.Empty;
            this.Amplitude_SMF_MMF = string.Empty;
            this.Amplitude_RefEqu = string.Empty;


            this.Calc_Scale = 0;
            this.Calc_Offset = 0;
            this.AnyEqualizerVisibled = false;
        }

        /// <summary>
        /// Only channel A can show the math result: with math enabled its scale and offset are the
        /// math settings times 1000, e.g. a math scale of 0.02 becomes 20; otherwise the channel's
        /// UIScale and ScaleOffset are used unchanged.
        /// </summary>
        private void CalcScaleOffset(ScopeChannelModel channelModel)
        {
            ScopeData Data = channelModel.Data;

            if (Channel == Scope.Channel.A && Data.ChannelMathEnabled)
            {
                //MATHデータの場合
                Calc_Scale = Data.ChannelMathScale * 1000;
                Calc_Offset = Data.ChannelMathOffset * 1000;
            }
            else
            {
                //その他のスコープデータの場合
                Calc_Scale = Data[Channel].UIScale;
                Calc_Offset = Data[Channel].ScaleOffset;
            }

        }

        public void MakeInformation(ScopeChannelModel channelModel)
        {

            ScopeChannelData channelData = channelModel.Data[Channel];

            //dataの[Channel].ScaleOffset(チャンネルのオフセット値[mV])
            //dataの[Channel].UIScale(チャンネルのスケール値[mV/div])
            //をそのまま利用するとPDとPIN-TIAのデータに対して現在の画面上のWaveViewに表示されるLevel/Offset表示と同じ結果にならないのでm_SyncModelの持つPD/PIN-TIAの適切な値に変換して表示用データを生成する
            CalcScaleOffset(channelModel);
            // The format +0;-0;+0 rounds to a whole number and shows a sign even for zero, e.g.
            // -12.6 gives -13 and 0 gives +0; optical channels get uW and the others mV.
            double offset = Calc_Offset;
            if (channelData.IsOptical == true)
                this.Amplitude_Offset = offset.ToString("+0;-0;+0") + "uW";
            else
                this.Amplitude_Offset = offset.ToString("+0;-0;+0") + "mV";

            // Level lies five scale divisions above the offset, e.g. offset 100 and scale 20 give
            // 200, shown as +200mV.
            double level = Calc_Offset + Calc_Scale * 5;
            if (channelData.IsOptical == true)
                this.Amplitude_Level = level.ToString("+0;-0;+0") + "uW";
            else
                this.Amplitude_Level = level.ToString("+0;-0;+0") + "mV";

            //dataの[Channel].UIScale(チャンネルのスケール値[mV/div])
            //dataの[Channel].IsOptical(チャンネルの波長種別、true:y/div[uW/div] false:y/div[mV/div])
            if(channelData.IsOptical == true)
                this.Amplitude_Scale = Calc_Scale.ToString("0.0") + "uW/Div";
            else
                this.Amplitude_Scale = Calc_Scale.ToString("0.0") + "mV/Div";


            //dataの[Channel].IsOptical(チャンネルの波長種別、true:SMF/1550[nm] MMF/850[nm] false:E)
            //dataの[Channel].Wavelength(チャンネルの波長[nm])
            this.Amplitude_SMF_MMF = "Ch" + this.Channel.ToString();
            // On a 60GHz scope no type suffix is added and the text stays just the channel, e.g.
            // ChA; otherwise optical channels get SMF or MMF by wavelength and electrical ones get
            // Electrical.
            if (ScopeOptionManager.Instance.Is60GHzScope == false)
            {
                if (channelData.IsOptical == true)
                {
                    // A wavelength in neither group adds no suffix.
                    switch (channelData.Wavelength)
                    {
                        case Scope.Wavelength.Wavelength1310nm:
                        case Scope.Wavelength.Wavelength1550nm:
                        case Scope.Wavelength.WavelengthSMFUser:
                        case Scope.Wavelength.WavelengthSMF850nm:
                        case Scope.Wavelength.WavelengthSMF850nmVCSEL:
                        case Scope.Wavelength.WavelengthSMFUser2:
                        case Scope.Wavelength.WavelengthSMFUser3:
                        case Scope.Wavelength.WavelengthSMFUser4:
                            this.Amplitude_SMF_MMF += "  SMF";
                            break;
                        case Scope.Wavelength.Wavelength850nm:
                        case Scope.Wavelength.WavelengthMMFUser:
                        case Scope.Wavelength.WavelengthMMFUser2:
                        case Scope.Wavelength.WavelengthMMFUser3:
                        case Scope.Wavelength.WavelengthMMFUser4:
                            this.Amplitude_SMF_MMF += "  MMF";
                            break;
                    }
                }
                else
                    this.Amplitude_SMF_MMF += "  Electrical";
            }
            //dataの[Channel].IsEqualized(チャンネルのリファレンスイコライザオン/オフ)
            if (this.Equalized == Scope.ReferenceEqualizer.On)
                this.Amplitude_RefEqu = "Equalized";
            else
                this.Amplitude_RefEqu = "Non Equalized";

            //eye/pulseどちらかの有無情報
            AnyEqualizerVisibled = channelModel.Data.IsMeasureAnyEqualizer(channelModel.Channel);

            // Built after all strings are set, in the order level, offset, equalizer, scale,
            // channel type.
            this.Labels = new List<string>()
            {
                this.Amplitude_Level,
                this.Amplitude_Offset,
                this.Amplitude_RefEqu,
                this.Amplitude_Scale,
                this.Amplitude_SMF_MMF
            };
        }
    }

    internal class ScopeInformation
    {
        /// <summary>
        /// The outer index is the ReferenceEqualizer value as an int and the inner index the
        /// channel as an int, so the indexer needs Off and On to be 0 and 1 and each channel's
        /// value to match its position in ChannelArray.
        /// </summary>
        private List<List<ScopeChannelInformation>> channelInformation;

        public string Time_MinOffset
        {
            get;
            private set;
        }
        public string Time_MaxOffset
        {
            get;
            private set;
        }
        public string Time_Scale
        {
            get;
            private set;
        }
        public string BitRate
        {
            get;
            private set;
        }

        public string ChannelMathEnabled
        {
            get;
            private set;
        }

        public string PrecisionTriggerStatus
        {
            get;
            private set;
        }

        public ScopeInformation()
        {
            this.channelInformation = new List<List<ScopeChannelInformation>>();
            this.channelInformation.Add(new List<ScopeChannelInformation>());
            this.channelInformation.Add(new List<ScopeChannelInformation>());

            foreach (Scope.Channel channel in Scope.ChannelArray)
            {
                this.channelInformation[(int)Scope.ReferenceEqualizer.Off].Add(new ScopeChannelInformation(channel, Scope.ReferenceEqualizer.Off));
                this.channelInformation[(int)Scope.ReferenceEqualizer.On].Add(new ScopeChannelInformation(channel, Scope.ReferenceEqualizer.On));
            }

            // Clear runs last so every string starts empty rather than null.
            this.Clear();
        }
        public ScopeChannelInformation this[Scope.ReferenceEqualizer equalized, Scope.Channel channel]
        {
            get
            {
                // A channel or equalizer value outside those ranges makes the list throw
                // ArgumentOutOfRangeException.
                return channelInformation[(int)equalized][(int)channel];
            }
        }

        public void Clear()
        {
            foreach (Scope.Channel channel in Scope.ChannelArray)
            {
                this[Scope.ReferenceEqualizer.Off, channel].Clear();
                this[Scope.ReferenceEqualizer.On, channel].Clear();
            }

            this.Time_MinOffset = string.Empty;
            this.Time_MaxOffset = string.Empty;
            this.Time_Scale = string.Empty;
            this.BitRate = string.Empty;
            this.ChannelMathEnabled = string.Empty;
            this.PrecisionTriggerStatus = string.Empty;
        }

        public void MakeInformation(ScopeModel model)
        {
            ScopeData Data = model.Data;

            foreach (Scope.Channel channel in Scope.ChannelArray)
            {
                // Both entries of a channel read the same channel model, so they differ only in
                // their equalizer text and the Labels entry built from it.
                this[Scope.ReferenceEqualizer.Off, channel].MakeInformation(model[channel]);
                this[Scope.ReferenceEqualizer.On, channel].MakeInformation(model[channel]);
            }

            // ChannelMathEnabled is assigned only here, so with math off it keeps its previous
            // value, empty after Clear; a calculation type not listed leaves just the prefix.
            if (Data.ChannelMathEnabled)
            {
                string text = "Math Enabled: ";
                switch (Data.ChannelMathCalculationType)
                {
                    case Scope.ChannelMathCalculationType.Ch1PlusCh2: text += "ChA + ChB"; break;
                    case Scope.ChannelMathCalculationType.Ch1MinusCh2: text += "ChB - ChA"; break;
                    case Scope.ChannelMathCalculationType.Ch2MinusCh1: text += "ChA - ChB"; break;
                    case Scope.ChannelMathCalculationType.NotCh1: text += "-ChB"; break;
                    case Scope.ChannelMathCalculationType.NotCh2: text += "-ChA"; break;
                }

                this.ChannelMathEnabled = text;
            }

            int bitScale = Data.BitScale;
            // siClk is the firmware clock frequency times 10 times its multiplier; dividing by
            // 1E12 gives psClk, BitScale divided by psClk is the shown width in ps, and a tenth of
            // that is one division. Example: clock 2.5E9, multiplier 1 and BitScale 2 give siClk
            // 2.5E10, psClk 0.025, psScale 80 and 8.0 ps/Div.
            double siClk = Data.Firmware.ClockFrequency * 10d * Data.Firmware.ClockFrequencyMultiplier;
            double psClk = siClk / 1E+12;
            double psScale = bitScale / psClk;
            double psDiv = psScale / 10;
            this.Time_Scale = psDiv.ToString("0.0") + " ps/Div";

            // In UI mode the offsets are shown directly: BitOffset 0.25 with BitScale 2 gives 0.25
            // UI to 2.25 UI.
            if (Scope.TimeUnit.UI == Data.TimeUnit)
            {
                //UI
                double uiMax = bitScale + Data.BitOffset;

                this.Time_MinOffset = Data.BitOffset.ToString("0.00") + " UI";
                this.Time_MaxOffset = uiMax.ToString("0.00") + " UI";
            }
            else
            {
                //ps
                double ps = Data.BitOffset * 1E+12 / siClk;
                // Adding 0.5 and flooring rounds halves upward, e.g. 12.5 to 13 and -12.5 to -12.
                // With BitOffset 0.5 and siClk 2.5E10 the minimum is 20 ps, and with psScale 80
                // the maximum is 100 ps.
                ps = Math.Floor(ps + 0.5);

                double psMin = ps;
                double psMax = ps + psScale;

                this.Time_MinOffset = psMin.ToString("0") + " ps";
                this.Time_MaxOffset = psMax.ToString("0") + " ps";
            }

            long bitRate = Data.ConvertFrequencyToBitRate;
            // The custom formats group digits with spaces: 155520 becomes 155 520 and 25781250
            // becomes 25 781 250, each followed by kbaud.
            if (bitRate < 1000000)
            {
                this.BitRate = bitRate.ToString("### ###") + " kbaud";
            }
            else
            {
                this.BitRate = bitRate.ToString("## ### ###") + " kbaud";
            }

            // Set only when IsSettingPrecissionTrigger returns true; otherwise the text keeps its
            // previous value.
            if (Data.IsSettingPrecissionTrigger())
            {
                this.PrecisionTriggerStatus = string.Format("Precision Trigger {0}", Data.PrecisionTrigger.Enabled ? "On" : "Off");
            }
        }
    }
}
