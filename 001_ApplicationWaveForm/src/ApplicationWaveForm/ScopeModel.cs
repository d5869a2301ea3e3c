/*
 * Builds and holds the oscilloscope's shared state and applies user requests to it. The
 * constructor creates the single ScopeData and ScopeResult that every channel model shares,
 * connects the boards it is given, then initializes filters, corrections, channel inputs, port
 * interfaces, parameters and ini tuning in a fixed order before LoadOECorrection and Initialize.
 * Most Update methods report through ScopeError instead of throwing: a refusal code when the
 * request is invalid, NoChange when the value already matches, and None after writing Data. The
 * Toggle and SearchResultType methods only compute a value and leave storing it to the matching
 * Update method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace ApplicationWaveForm
{
    /// <summary>
    /// 【モデル】オシロスコープ: ScopePresenter から作るコンストラクタと、呼び出し側が使うのにどの部品にもないメンバー
    /// </summary>
    internal partial class ScopeModel
    {
        #region コンストラクタ
        /// <summary>
        /// ScopeModelクラスのコンストラクタ
        /// </summary>
        /// <param name="hChannel">ホストのチャンネルハンドル</param>
        /// <param name="scopeBoard">スコープボードの接続先</param>
        /// <param name="cruBoard">外部CRUボードの接続先 (なければnull)</param>
        public ScopeModel(IntPtr hChannel, IPEndPoint scopeBoard, IPEndPoint cruBoard)
            : this()
        {
            // The one ScopeData created here is shared by the whole model; the channel loop below
            // gives every channel model this same instance and the same ScopeResult.
            this.Data = new ScopeData();
            this.Data.Module = hChannel;
            // ItemSelector is built from Data, so Data must exist before this line.
            this.Data.ItemSelector = new ItemSelectWork(this.Data);
            this.Result = new ScopeResult();
            this.Information = new ScopeInformation();
            this.ScreenCaptureLock = new object();
            foreach (Scope.Channel channel in Scope.ChannelArray)
            {
                this[channel].Data = this.Data;
                this[channel].Result = this.Result;
            }

            // A null end point skips the connection, and the board correction read further down is
            // skipped in the same case.
            if (scopeBoard != null)
            {
                this.Data.Firmware.Connect(scopeBoard);
            }
            if (cruBoard != null)
            {
                this.Data.ExternalCRUFirmware.Connect(cruBoard);
            }

            // the filter lists the calibrations cover (they depend on the installed options, known by now)
            this.Data.SetAmplitudeCalibrationFilter();
            this.Data.SetOECalibrationFilter();
            this.Data.SetCorrectionSamplingRateValue();
            if (scopeBoard != null)
            {
                // the amplitude corrections of every filter / sampler / port, read from the board
                this.Data.Correction.Initialize(ScopeOptionManager.Instance.Is60GHzScope, this.Data.IsSimulater);
            }

            // the input of each channel as the host reports it (None = no scope on that channel), and the
            // per-channel parameters that depend on it (Wavelength = input connector, Filter Selection, Bandwidth, ...)
            this.Data.InitializeScopeParameterSettingWavelength();
            foreach (Scope.Channel channel in Scope.ChannelArray)
            {
                // Scope.Channel is cast directly to the host's channel enum, so the two enums must
                // share values member for member. This loop finishes for every channel before the
                // port-interface loop starts.
                this.Data[channel].ScopeInfo = AppMngWrapper.AmIfGetScopeInfo((AppMngWrapper.ScopeChannel)channel);
            }
            foreach (Scope.Channel channel in Scope.ChannelArray)
            {
                // sampler and ports of the channel (C/D without a scope of their own read A's/B's: A and B come first)
                this.Data[channel].PortInterface = new ScopePortInterface(channel, this.Data);
            }
            // Runs only after every channel has its ScopeInfo and port interface.
            this.Data.InitializeScopeParameterSettings();

            // MP2100A.ini's tuning (ScopeIniFileSettings): the auto scale fits the eye into PAM4AutoScaleAmplitudeBaseCell * 2
            // divisions (3 when the key is missing: the 6 divisions the fast coherent auto scale divides by)
            var iniSettings = new ScopeIniFileSettings(ScopeData.SystemFilePath + "MP2100A.ini");
            this.Data.PAM4AutoScaleAmplitudeBaseCell = iniSettings.PAM4AutoScaleAmplitudeBaseCell.Valid ? iniSettings.PAM4AutoScaleAmplitudeBaseCell.Value : 3.0;

            // the O/E corrections and the noise/offset functions that read them, then every setting to its default:
            // the presenter's request receiver builds its MeasurementData from this model as soon as it starts
            this.LoadOECorrection();
            this.Initialize();
        }

        /// <summary>
        /// Loads the O/E corrections the calibration saved (ScopeData.OECorrectionFilePath); without that file every
        /// calibratable filter gets an empty (not calibrated) correction.
        /// </summary>
        public void LoadOECorrection()
        {
            // When the file loads, the method returns at once. A load that throws is logged with
            // the full exception and falls through to the empty corrections below, so a broken
            // file does not stop the constructor.
            if (System.IO.File.Exists(ScopeData.OECorrectionFilePath))
            {
                try
                {
                    this.DebugLoadOECALCorrectionXML(ScopeData.OECorrectionFilePath);
                    return;
                }
                catch (Exception ex)
                {
                    ScopeLogInterface.GetInstance().OutLog("LoadOECorrection: " + ScopeData.OECorrectionFilePath, ex.ToString());
                }
            }

            // Concat builds a new array assigned to the local, so the static filter list itself is
            // not extended.
            var calibratableFilters = ScopeData.OECalibrationFilter;
            if (ScopeData.AnalogFilterPairType == ScopeData.AnalogFilterPairTypeVer.Current)
            {
                calibratableFilters = calibratableFilters.Concat(new[] { Scope.Filter.Analog_Variable_42G, Scope.Filter.Analog_Variable_45G, Scope.Filter.Analog_Variable_55G }).ToArray();
            }
            foreach (Scope.Channel channel in Scope.ChannelArray)
            {
                // These delegate and NaN assignments run only when no file was loaded, because the
                // successful load returns before reaching them.
                this.Data[channel].CalcRemainOffsetFunc = this.Data[channel].GetRemainOffset;
                this.Data[channel].CalcScopeNoiseAfterFilterWithoutAttFunc = this.Data[channel].GetScopeNoiseAfterFilterWithoutAtt;
                this.Data[channel].CalcScopeNoiseBeforeCeqWithoutAttFunc = this.Data[channel].GetScopeNoiseBeforeCeqWithoutAtt;
                this.Data[channel].UseSpecificScopeNoise_TDECQ = double.NaN;
                // Each channel starts from a fresh empty correction. The loop adds a zero entry
                // for every calibratable filter in both the normal and the 600 kHz tables, and the
                // Contains checks skip filters that are already present, so duplicates in the
                // filter list are harmless.
                this.Data[channel].OECorrection = OECorrection.CreateEmptyCorrection(false);
                foreach (Scope.Filter filter in calibratableFilters)
                {
                    if (!this.Data[channel].OECorrection.Data.Keys.Contains(filter))
                    {
                        this.Data[channel].OECorrection.Data.Add(filter, new OECorrectionData(0, 0));
                    }
                    if (!this.Data[channel].OECorrection.Data600kHz.Keys.Contains(filter))
                    {
                        this.Data[channel].OECorrection.Data600kHz.Add(filter, new OECorrectionData(0, 0));
                    }
                }
            }
        }
        #endregion

        #region 全チャンネルの比較
        /// <summary>
        /// 存在する全チャンネルで値が同じか
        /// </summary>
        public bool SameCheckAll<T>(Func<Scope.Channel, T> getValue)
        {
            // Channels that do not exist are left out, so their values cannot break the match.
            return SameCheck(Scope.ChannelArray.Where(ch => Data[ch].Exist), getValue);
        }

        /// <summary>
        /// 存在する光入力の全チャンネルで値が同じか
        /// </summary>
        public bool SameCheckAllOptical<T>(Func<Scope.Channel, T> getValue)
        {
            return SameCheck(Scope.ChannelArray.Where(ch => Data[ch].Exist && Data[ch].IsOptical), getValue);
        }

        private static bool SameCheck<T>(IEnumerable<Scope.Channel> channels, Func<Scope.Channel, T> getValue)
        {
            // Distinct uses T's default equality. Zero or one qualifying channel counts as all the
            // same, so a scope with no optical channels makes SameCheckAllOptical return true.
            return channels.Select(getValue).Distinct().Count() <= 1;
        }
        #endregion

        #region Twiddleポップアップ
        /// <summary>
        /// Twiddleポップアップで選べるか (マーカーはそのマーカーが有効なときだけ)
        /// </summary>
        public bool IsTwiddlePopupCondition(Scope.TwiddleParameters value)
        {
            switch (value)
            {
                case Scope.TwiddleParameters.MarkerX1:
                    return Data.MarkerEnabledX1;
                case Scope.TwiddleParameters.MarkerX2:
                    return Data.MarkerEnabledX2;
                case Scope.TwiddleParameters.MarkerY1:
                    return Data.MarkerEnabledY1;
                case Scope.TwiddleParameters.MarkerY2:
                    return Data.MarkerEnabledY2;
                // Every non-marker parameter, None included, is selectable.
                default:
                    return true;
            }
        }

        /// <summary>
        /// Twiddleポップアップの選択を更新する
        /// </summary>
        public ScopeError UpdateTwiddlePopupSelect(Scope.TwiddleParameters value)
        {
            // This check runs before the equality test, so re-selecting a disabled marker that is
            // still the current selection returns CanNotSet rather than NoChange.
            if (!IsTwiddlePopupCondition(value))
            {
                return ScopeError.CanNotSet;
            }
            if (value == Data.TwiddlePopupSelect)
            {
                return ScopeError.NoChange;
            }
            Data.TwiddlePopupSelect = value;
            return ScopeError.None;
        }

        /// <summary>
        /// Twiddleポップアップの選択を切り替えた値 (選択中なら解除)
        /// </summary>
        public Scope.TwiddleParameters ToggleTwiddlePopupSelect(Scope.TwiddleParameters value)
        {
            // Passing the current selection gives None, so handing the result to
            // UpdateTwiddlePopupSelect deselects it; passing None while None is selected also
            // gives None.
            return (value == Data.TwiddlePopupSelect) ? Scope.TwiddleParameters.None : value;
        }
        #endregion

        #region 結果表示の種類
        /// <summary>
        /// 今表示できる結果の種類 (切り替えの順)
        /// </summary>
        private List<Scope.MeasurementType> GetAvailableResultTypes()
        {
            // The list order is the cycle order that Next uses: AmplitudeTime, MaskTest,
            // MaskTestAll, Histogram, Jitter, each included only when its own flag is set.
            var types = new List<Scope.MeasurementType>();
            if (Data.AmplitudeTimeDisplayResult)
            {
                types.Add(Scope.MeasurementType.AmplitudeTime);
            }
            // MaskTest follows the mask channel's own flag, while MaskTestAll uses the global
            // flag.
            if (Data[Data.InnerMaskChannel].MaskTestEnabled)
            {
                types.Add(Scope.MeasurementType.MaskTest);
            }
            if (Data.MaskTestAllEnabled)
            {
                types.Add(Scope.MeasurementType.MaskTestAll);
            }
            if (Data.HistogramDisplayResult)
            {
                types.Add(Scope.MeasurementType.Histogram);
            }
            if (Data.PatternSearchEnable)
            {
                types.Add(Scope.MeasurementType.Jitter);
            }
            return types;
        }

        /// <summary>
        /// 表示する結果の種類を探す
        /// </summary>
        /// <param name="type">Current:今の種類(表示できなければ表示できるもの), BackLast:前の種類, Next:次の種類</param>
        public Scope.MeasurementType SearchResultType(Scope.SwitchResultType type)
        {
            var types = GetAvailableResultTypes();
            if (types.Count == 0)
            {
                return Scope.MeasurementType.None;
            }
            var current = Data.CurrentResultType;
            switch (type)
            {
                case Scope.SwitchResultType.Next:
                    {
                        // If the current type is not in the list, IndexOf gives -1 and Next lands
                        // on the first entry. With [AmplitudeTime, Histogram] and current
                        // Histogram, index 1 wraps to 0 and returns AmplitudeTime.
                        int index = types.IndexOf(current);
                        return types[(index + 1) % types.Count];
                    }
                case Scope.SwitchResultType.BackLast:
                    if (types.Contains(Data.LastResultType))
                    {
                        return Data.LastResultType;
                    }
                    // BackLast with an unavailable last type falls through to the same fallback
                    // that Current uses.
                    break;
            }
            // The fallback order is the current type if it is still available, then the last type,
            // then the first available type.
            if (types.Contains(current))
            {
                return current;
            }
            if (types.Contains(Data.LastResultType))
            {
                return Data.LastResultType;
            }
            return types[0];
        }

        /// <summary>
        /// 指定の結果を表示する種類を探す (表示できなければ今の種類)
        /// </summary>
        public Scope.MeasurementType SearchResultType(Scope.PrimaryResultType type)
        {
            Scope.MeasurementType target;
            switch (type)
            {
                case Scope.PrimaryResultType.MaskTest:
                    target = Scope.MeasurementType.MaskTest;
                    break;
                case Scope.PrimaryResultType.MaskTestAll:
                    target = Scope.MeasurementType.MaskTestAll;
                    break;
                case Scope.PrimaryResultType.Histogram:
                    target = Scope.MeasurementType.Histogram;
                    break;
                default:
                    target = Scope.MeasurementType.AmplitudeTime;
                    break;
            }
            // An unavailable target falls back to the Current search, which returns None when
            // nothing is available. Unknown primary types map to AmplitudeTime.
            if (GetAvailableResultTypes().Contains(target))
            {
                return target;
            }
            return SearchResultType(Scope.SwitchResultType.Current);
        }

        /// <summary>
        /// 表示する結果の種類を更新する
        /// </summary>
        public ScopeError UpdateCurrentResultType(Scope.MeasurementType value)
        {
            if (value == Data.CurrentResultType)
            {
                return ScopeError.NoChange;
            }
            // The previous type is saved only on a real change, so BackLast returns to whatever
            // was shown before the last switch.
            Data.LastResultType = Data.CurrentResultType;
            Data.CurrentResultType = value;
            return ScopeError.None;
        }
        #endregion

        #region 測定項目
        /// <summary>
        /// 振幅時間軸の測定項目をすべて削除する
        /// </summary>
        public ScopeError UpdateAllDeleteMeasureItems()
        {
            // Returning early here lets the caller see NoChange when there is nothing to delete.
            if (Data.ItemSelector.CurrentItemsCount == 0)
            {
                return ScopeError.NoChange;
            }
            Data.ItemSelector.ClearWorkObject();
            // Cleared under the same lock that UpdateDisplayTypeRelationalParameters takes while
            // rebuilding this list.
            lock (Data.AmplitudeTimeMeasurementListLock)
            {
                Data.AmplitudeTimeMeasurementList.Clear();
            }
            return ScopeError.None;
        }

        /// <summary>
        /// 指定チャンネルの振幅時間軸の測定項目を削除する
        /// </summary>
        public ScopeError UpdateAllDeleteChannelMeasureItems(Scope.Channel channel)
        {
            // ToList materializes the matches before any Clear runs, so clearing items cannot
            // disturb the sequence being enumerated.
            var items = Data.ItemSelector.GetAllItemList().Where(item => item.Channel == channel).ToList();
            if (items.Count == 0)
            {
                return ScopeError.NoChange;
            }
            foreach (var item in items)
            {
                item.Clear();
            }
            Data.ItemSelector.AlignItemsFromFirst();
            return ScopeError.None;
        }

        /// <summary>
        /// 振幅時間軸の測定項目を追加する
        /// </summary>
        /// <param name="channelType">追加するチャネル(ALLの場合は存在する全チャンネル、ACTIVEはアクティブチャンネル)</param>
        /// <param name="itemType">測定項目</param>
        /// <param name="equalized">イコライザ後の波形で測定するか</param>
        public ScopeError UpdateAddMeasureItem(Scope.ChannelType channelType, Scope.MeasurementItemType itemType, Scope.ReferenceEqualizer equalized)
        {
            IEnumerable<Scope.Channel> channels;
            switch (channelType)
            {
                case Scope.ChannelType.ALL:
                    // ALL takes only existing channels. The fixed channel types are cast straight
                    // to Scope.Channel, so CHA to CHD must share values with the channel enum; any
                    // other value returns ArgumentOutOfRange.
                    channels = Scope.ChannelArray.Where(ch => Data[ch].Exist);
                    break;
                case Scope.ChannelType.ACTIVE:
                    channels = new[] { Data.InnerActiveChannel };
                    break;
                case Scope.ChannelType.CHA:
                case Scope.ChannelType.CHB:
                case Scope.ChannelType.CHC:
                case Scope.ChannelType.CHD:
                    channels = new[] { (Scope.Channel)channelType };
                    break;
                default:
                    return ScopeError.ArgumentOutOfRange;
            }

            // The result stays NoChange unless at least one item is added, so ALL returns NoChange
            // when every channel already has the item.
            ScopeError result = ScopeError.NoChange;
            foreach (var channel in channels)
            {
                // Only ACTIVE or a fixed channel can reach this refusal, because ALL has already
                // been filtered by Exist.
                if (!Data[channel].Exist)
                {
                    return ScopeError.NotExists;
                }
                // An item with the same type, channel and equalizer choice is skipped rather than
                // duplicated.
                if (Data.ItemSelector.FindWorkObject(itemType, channel, equalized) != null)
                {
                    continue;
                }
                MeasurementItem item = Data.ItemSelector.GetWorkObject();
                if (item == null)
                {
                    // When no free item slot is left, CanNotSet is returned and items already
                    // added for earlier channels stay in place.
                    return ScopeError.CanNotSet;
                }
                item.Measurement = itemType;
                item.Channel = channel;
                item.Equalized = equalized;
                result = ScopeError.None;
            }
            return result;
        }
        #endregion

        #region 表示
        /// <summary>
        /// 表示の種類(Overlap/Single/Tile)を更新する
        /// </summary>
        public ScopeError UpdateDisplayType(Scope.DisplayType value)
        {
            // The parameter's allowed values gate the request before anything changes.
            if (!Data.GetParameter(ScopeParameterID.DisplayType).IsEnabledValue((int)value))
            {
                return ScopeError.ArgumentOutOfRange;
            }
            if (value == Data.DisplayType)
            {
                return ScopeError.NoChange;
            }
            Data.DisplayType = value;
            // Must follow the assignment, because the rebuild reads Data.DisplayType.
            UpdateDisplayTypeRelationalParameters();
            return ScopeError.None;
        }

        /// <summary>
        /// 表示の種類に連動するパラメータを更新する: 表示する振幅時間軸の測定項目の一覧を作り直す
        /// </summary>
        public void UpdateDisplayTypeRelationalParameters()
        {
            List<MeasurementItem> items = Data.ItemSelector.GetCurrentItemList(Data.DisplayType, Data.InnerActiveChannel);
            lock (Data.AmplitudeTimeMeasurementListLock)
            {
                // The list is replaced only when its contents differ, compared item by item in
                // order with default equality.
                if (!items.SequenceEqual(Data.AmplitudeTimeMeasurementList))
                {
                    Data.AmplitudeTimeMeasurementList.Clear();
                    Data.AmplitudeTimeMeasurementList.AddRange(items);
                }
            }
        }

        /// <summary>
        /// 結果表示領域の大きさを測定項目の数に合わせる
        /// </summary>
        public ScopeError UpdateResultAreaSizeCondition()
        {
            int count = Data.ItemSelector.GetCurrentItemList(Data.DisplayType, Data.InnerActiveChannel).Count;
            Scope.ResultAreaSizeType size;
            // Zero items falls in the first band and gives Disp4; the bands assume
            // MaxNumberOfResultDispNormal is not above MaxNumberOfResultDispMiddle.
            if (count <= Scope.MaxNumberOfResultDispNormal)
            {
                size = Scope.ResultAreaSizeType.Disp4;
            }
            else if (count <= Scope.MaxNumberOfResultDispMiddle)
            {
                size = Scope.ResultAreaSizeType.Disp8;
            }
            else
            {
                size = Scope.ResultAreaSizeType.Disp32;
            }
            if (size == Data.ResultAreaSizeSelect)
            {
                return ScopeError.NoChange;
            }
            Data.ResultAreaSizeSelect = size;
            return ScopeError.None;
        }

        /// <summary>
        /// 画面の大きさ(通常/全画面)を更新する
        /// </summary>
        public ScopeError UpdateScreenSizeSelect(Scope.ScreenSizeType value)
        {
            if (value == Data.ScreenSizeSelect)
            {
                return ScopeError.NoChange;
            }
            Data.ScreenSizeSelect = value;
            return ScopeError.None;
        }

        /// <summary>
        /// 画面の大きさを切り替えた値
        /// </summary>
        public Scope.ScreenSizeType ToggleScreenSizeType()
        {
            // Any value other than NormalScreen toggles to NormalScreen.
            return (Data.ScreenSizeSelect == Scope.ScreenSizeType.NormalScreen) ? Scope.ScreenSizeType.FullScreen : Scope.ScreenSizeType.NormalScreen;
        }

        /// <summary>
        /// 振幅時間軸の結果の列(Average/StdDev/Min/Max)を更新する
        /// </summary>
        public ScopeError UpdateAmplitudeTimeResultColumn(Scope.AmplitudeTimeResultColumn value)
        {
            // IsDefined rejects integers cast to the enum that match no declared member.
            if (!Enum.IsDefined(typeof(Scope.AmplitudeTimeResultColumn), value))
            {
                return ScopeError.ArgumentOutOfRange;
            }
            if (value == Data.AmplitudeTimeResultColumn)
            {
                return ScopeError.NoChange;
            }
            Data.AmplitudeTimeResultColumn = value;
            return ScopeError.None;
        }

        /// <summary>
        /// 振幅時間軸の結果の列を次へ切り替えた値
        /// </summary>
        public Scope.AmplitudeTimeResultColumn ToggleAmplitudeTimeResultColumn()
        {
            var columns = (Scope.AmplitudeTimeResultColumn[])Enum.GetValues(typeof(Scope.AmplitudeTimeResultColumn));
            // Enum.GetValues returns the members sorted by value, and the step wraps from the last
            // column to the first. An undefined current value gives index -1 and therefore the
            // first column.
            int index = Array.IndexOf(columns, Data.AmplitudeTimeResultColumn);
            return columns[(index + 1) % columns.Length];
        }

        /// <summary>
        /// 表示する画像(アイ/グラフ)を更新する
        /// </summary>
        public ScopeError UpdateCurrentPictureBoxSelect(Scope.CurrentPictureBoxType value)
        {
            if (value == Data.CurrentPictureBoxSelect)
            {
                return ScopeError.NoChange;
            }
            Data.CurrentPictureBoxSelect = value;
            return ScopeError.None;
        }

        /// <summary>
        /// 時間軸の単位(UI/時間)を更新する
        /// </summary>
        public ScopeError UpdateTimeUnit(Scope.TimeUnit value)
        {
            if (value == Data.TimeUnit)
            {
                return ScopeError.NoChange;
            }
            Data.TimeUnit = value;
            return ScopeError.None;
        }

        /// <summary>
        /// 測定領域マーカーを表示する測定項目を切り替える (表示中の項目なら消す)
        /// </summary>
        public ScopeError UpdateToggleMeasureAreaMarker(int index)
        {
            // index is a position in the currently displayed list, not an item number; the item's
            // Number is what gets stored.
            var items = Data.ItemSelector.GetCurrentItemList(Data.DisplayType, Active.Channel);
            if (index < 0 || items.Count <= index)
            {
                return ScopeError.ArgumentOutOfRange;
            }
            // Choosing the displayed item hides the area, and any other index moves the area to
            // that item and shows it. A valid index always returns None, never NoChange.
            if (Data.MeasureAreaDisplayed && Data.MeasureAreaDisplayItemNumber == items[index].Number)
            {
                Data.MeasureAreaDisplayed = false;
            }
            else
            {
                Data.MeasureAreaDisplayItemNumber = items[index].Number;
                Data.MeasureAreaDisplayed = true;
            }
            return ScopeError.None;
        }

        /// <summary>
        /// マーカーY2の有効/無効を更新する
        /// </summary>
        public ScopeError UpdateMarkerEnabledY2(bool enabled)
        {
            // Y2 cannot be turned on while pattern search is enabled; turning it off is always
            // allowed.
            if (enabled && Data.PatternSearchEnable)
            {
                return ScopeError.SettingConflict;
            }
            if (enabled == Data.MarkerEnabledY2)
            {
                return ScopeError.NoChange;
            }
            Data.MarkerEnabledY2 = enabled;

            // Turning Y2 off while MarkerY2 is the popup selection resets the selection to None,
            // because a disabled marker is no longer selectable.
            if (!IsTwiddlePopupCondition(Data.TwiddlePopupSelect))
            {
                UpdateTwiddlePopupSelect(Scope.TwiddleParameters.None);
            }

            return ScopeError.None;
        }
        #endregion

        #region 振幅
        /// <summary>
        /// 振幅スケールを更新する (ScopeChannelData.Scale の単位)
        /// </summary>
        public ScopeError UpdateScale(Scope.Channel channel, uint scale)
        {
            // The range check compares against ScaleMin and ScaleMax times 1000, so scale is in
            // thousandths of their unit. For example, ScaleMin 0.5 and ScaleMax 100 accept 500
            // through 100000 inclusive.
            return this[channel].UpdateValue(scale, Data[channel].Scale, v => Data[channel].Scale = v,
                !(scale < Data[channel].ScaleMin * 1000 || Data[channel].ScaleMax * 1000 < scale));
        }

        /// <summary>
        /// 振幅オフセットを更新する
        /// </summary>
        public ScopeError UpdateScaleOffset(Scope.Channel channel, int offset)
        {
            // The offset is accepted inclusively between ScaleOffsetMin and ScaleOffsetMax.
            return this[channel].UpdateValue(offset, Data[channel].ScaleOffset, v => Data[channel].ScaleOffset = v,
                !(offset < Data[channel].ScaleOffsetMin || Data[channel].ScaleOffsetMax < offset));
        }

        /// <summary>
        /// 外部減衰量(dB)を更新する
        /// </summary>
        public ScopeError UpdateExternalAttenuation(Scope.Channel channel, double value)
        {
            // No range condition is passed here, unlike for scale and offset.
            return this[channel].UpdateValue(value, Data[channel].ExternalAttenuation, v => Data[channel].ExternalAttenuation = v);
        }

        /// <summary>
        /// 振幅のスケール・オフセットの追従を更新する
        /// </summary>
        public ScopeError UpdateScaleOffsetTrackingEnabled(bool enabled)
        {
            if (enabled == Data.ScaleOffsetTrackingEnabled)
            {
                return ScopeError.NoChange;
            }
            Data.ScaleOffsetTrackingEnabled = enabled;
            return ScopeError.None;
        }

        /// <summary>
        /// 同じ入力(光/電気)の他のチャンネルの振幅スケール・オフセットを指定チャンネルに合わせる
        /// </summary>
        public void AlignChannelAmplitude(Scope.Channel channel)
        {
            foreach (Scope.Channel other in Scope.ChannelArray)
            {
                // Only existing channels with the same optical or electrical input are changed.
                // Each change goes through UpdateScale and UpdateScaleOffset, so a value outside
                // another channel's range is refused there, and their return codes are ignored.
                if (other == channel || !Data[other].Exist || Data[other].IsOptical != Data[channel].IsOptical)
                {
                    continue;
                }
                UpdateScale(other, Data[channel].Scale);
                UpdateScaleOffset(other, Data[channel].ScaleOffset);
            }
        }

        /// <summary>
        /// チャンネル演算のスケール・オフセットを減衰量から決まる範囲に収めて 0.1 に丸める
        /// </summary>
        public void RoundChannelMathScaleOffsetWithAttenuation()
        {
            // Scale is clamped to [Min, Max] and offset symmetrically to ±OffsetMax, then both are
            // rounded half away from zero to one decimal. With OffsetMax 5, an offset of 2.36
            // becomes 2.4 and -7 becomes -5.
            double scale = Math.Min(Math.Max(Data.ChannelMathScale, Data.ChannelMathScaleMin), Data.ChannelMathScaleMax);
            double offset = Math.Min(Math.Max(Data.ChannelMathOffset, -Data.ChannelMathOffsetMax), Data.ChannelMathOffsetMax);
            Data.ChannelMathScale = Math.Round(scale, 1, MidpointRounding.AwayFromZero);
            Data.ChannelMathOffset = Math.Round(offset, 1, MidpointRounding.AwayFromZero);
        }
        #endregion

        #region 校正
        /// <summary>
        /// ボードの補正情報から最後の校正日を読む (1970/1/1 からの秒、読めなければそのまま)
        /// </summary>
        public void LoadLastCalibrationDate()
        {
            Tuple<int, long, int> info = Data.Firmware.ReadCorrectionInfo(0, 0, Scope.CorrectionType.Variable);
            // A null result keeps the previous CalibrationDate. Item2 is added as seconds to the
            // epoch with no time-zone conversion, so 86400 shows one day after the epoch.
            if (info != null)
            {
                Data.CalibrationDate = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(info.Item2).ToString("yyyy/MM/dd HH:mm:ss");
            }
        }
        #endregion

        #region フィルタ
        /// <summary>
        /// 非可変帯域の26Gbaudのタップ (OE Option 02x)。オプション別のタップ表はないので基本のタップを使う。
        /// </summary>
        private double[] SetBaseTap26GReservedOption02(Scope.Filter filterType)
        {
            return GetBaseTap26GReserved(filterType, Scope.OEType.None);
        }

        /// <summary>
        /// 非可変帯域の26Gbaudのタップ (OE Option 03x)。オプション別のタップ表はないので基本のタップを使う。
        /// </summary>
        private double[] SetBaseTap26GReservedOption03(Scope.Filter filterType)
        {
            return GetBaseTap26GReserved(filterType, Scope.OEType.None);
        }

        /// <summary>
        /// 非可変帯域の26Gbaudのタップ (OE Option 04x)。オプション別のタップ表はないので基本のタップを使う。
        /// </summary>
        private double[] SetBaseTap26GReservedOption04(Scope.Filter filterType)
        {
            return GetBaseTap26GReserved(filterType, Scope.OEType.None);
        }
        #endregion

        #region PRBS13Q
        /// <summary>
        /// PRBS13Q のシンボル列 (8191シンボル, 0～3)。
        /// PRBS13 (x^13+x^12+x^2+x+1) のビット列を2ビットずつ(先のビットがMSB)グレイ符号でPAM4シンボルにしたもの。
        /// </summary>
        private static readonly byte[] PRBS13 = CreatePRBS13Q();

        /// <summary>
        /// Generates 16382 bits, two per symbol, from a 13-bit shift register seeded with all ones.
        /// </summary>
        private static byte[] CreatePRBS13Q()
        {
            const int length = 8191;
            var bits = new byte[length * 2];
            int register = 0x1FFF;
            for (int i = 0; i < bits.Length; i++)
            {
                // The feedback is the XOR of register bits 12, 11, 1 and 0, shifted in at bit 0;
                // the output is bit 12, taken before the shift.
                int bit = ((register >> 12) ^ (register >> 11) ^ (register >> 1) ^ register) & 1;
                bits[i] = (byte)((register >> 12) & 1);
                // The mask keeps the register at 13 bits. Tracing from 0x1FFF: the output is 1,
                // the feedback is 1^1^1^1 = 0, and the next state is 0x1FFE, whose bit 12 gives
                // the second output, 1.
                register = ((register << 1) | bit) & 0x1FFF;
            }
            var symbols = new byte[length];
            byte[] gray = { 0, 1, 3, 2 };
            for (int i = 0; i < length; i++)
            {
                // The earlier bit is the high bit of the index, so the first pair 1,1 gives index
                // 3 and symbol 2, and a pair 1,0 gives index 2 and symbol 3.
                symbols[i] = gray[(bits[2 * i] << 1) | bits[2 * i + 1]];
            }
            return symbols;
        }
        #endregion
    }
}
