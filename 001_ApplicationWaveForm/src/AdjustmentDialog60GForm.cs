/*
 * Supplies the 60G version of the adjustment dialog's correction model. It decides which boards
 * exist, fills the board-dependent type, channel and sampling-rate lists, and turns the selected
 * correction type into on/off states for eight parameter lists. Parameters are gathered as item
 * IDs, either from the dialog's enabled lists or from comma-separated remote text, always in the
 * column order of CorrectionUIEnabledTableColumns; that order must stay aligned with the eight
 * flags of each CorrectionUIEnabledTable entry. Correction files become rows of long values: an
 * XML filter file gives rows per channel, connector and filter, and a text file gives one row per
 * line. Load or parse failures yield an empty list, and malformed remote arguments yield null.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ApplicationWaveForm
{
    /// <summary>
    /// Adjustment 60Gフォーム
    /// </summary>
    internal partial class AdjustmentDialog60GForm : Form
    {
        #region CorrectionModel60Gクラス
        /// <summary>
        /// 補正モデルを管理するクラスです。
        /// </summary>
        public partial class CorrectionModel60G : AdjustmentDialogBase.CorrectionModelBase
        {
            /// <summary>
            /// A Sampler board counts as present for every channel once quad-channel mode is on;
            /// otherwise it depends on that channel's Exist flag. An OE board is present only for
            /// optical channels, and any other board type is always treated as present.
            /// </summary>
            protected override bool ExistsBoard(Scope.BoardType board, Scope.Channel channel)
            {
                switch (board)
                {
                    case Scope.BoardType.Sampler:
                        return Presenter.Model.Data.QuadChannelEnabled || Presenter.Model.Data[channel].Exist;
                    case Scope.BoardType.OE:
                        return Presenter.Model.Data[channel].IsOptical;
                }
                return true;
            }

            #region プロパティ

            /// <summary>
            /// Read-only views of the sampling-rate list fields. SamplingRate_1 and SamplingRate_2
            /// are the two source lists that UpdateSampingRateItems copies into
            /// samplingrate_current.
            /// </summary>
            public AdjustmentDialogBase.IListModel SamplingRate_Current
            {
                get { return samplingrate_current; }
            }
            public AdjustmentDialogBase.IListModel SamplingRate_1
            {
                get { return samplingrate_1; }
            }

            public AdjustmentDialogBase.IListModel SamplingRate_2
            {
                get { return samplingrate_2; }
            }

            #endregion

            #region 初期化

            #region RAM補正テーブル
            // 補正値変更画面の、補正種類を選択した時の、各補正パラメータの有効/無効設定
            private AdjustmentDialogBase.ListModel[] CorrectionUIEnabledTableColumns
            {
                get
                {
                    // A new array is built on every get, so callers may replace entries (as
                    // CreateReadWriteRAMRemoteArgList does with index 0) without touching the
                    // fields. Position n here is switched by flag n of a CorrectionUIEnabledTable
                    // tuple (Item1..Item7, then Rest.Item1), so reordering or adding entries means
                    // changing every table tuple to match.
                    return new AdjustmentDialogBase.ListModel[]
                    {
                        channel_current,
                        port,
                        filter,
                        fiberType,
                        range,
                        wavelength,
                        rate,
                        samplingrate_current,
                    };
                }
            }
            #endregion
            // 補正値変更画面の、ボード選択項目の内容を更新する
            protected override void UpdateTypeItems(AdjustmentDialogBase.ListModel boardModel)
            {
                // Both lists are cleared first so items from the previously selected board never
                // linger; a board type not in the switch leaves both lists empty.
                this.type_current.ItemList.Clear();
                this.channel_current.ItemList.Clear();
                switch (this.SelectBoard)
                {
                    case Scope.BoardType.Scope:
                        this.type_current.ItemList.AddRange(this.Type_Scope.Items);
                        this.channel_current.ItemList.Add(this.Channel_OE.Items[0]);        // ダミー データベースの付け合せのためのダミーで使用しない
                        break;
                    case Scope.BoardType.Sampler:
                        this.type_current.ItemList.AddRange(this.Type_Sampler.Items);
                        this.channel_current.ItemList.AddRange(this.Channel_Sampler.Items);
                        break;
                    case Scope.BoardType.OE:
                        this.type_current.ItemList.AddRange(this.Type_OE.Items); 
                        this.channel_current.ItemList.AddRange(this.Channel_OE.Items);
                        break;
                }
                // Index is reset to 0 after refilling so the selection always points at the first
                // item of the new board. The type list is disabled when the board offers no types,
                // which makes UpdateCorrectionSettingEnables fall back to DisabledItem.
                this.channel_current.Index = 0;
                this.type_current.Enabled = this.type_current.ItemList.Count > 0;
                this.type_current.Index = 0;
            }

            // 補正値変更画面の、補正種別の、各設定表示の更新
            protected override void UpdateCorrectionSettingEnables(AdjustmentDialogBase.ListModel typeModel)
            {
                // While the type list is disabled, the DisabledItem tuple is used in place of a
                // table lookup for the selected correction ID.
                Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>> enableCorrectionItems = this.Type_Current.Enabled ? CorrectionUIEnabledTable[SelectCorrectionID]
                                                                                                                                : DisabledItem;
                // The eight-flag tuple is flattened so that flag n can be applied by index to
                // column n of CorrectionUIEnabledTableColumns.
                bool[] boolArray = new bool[] { enableCorrectionItems.Item1, enableCorrectionItems.Item2, enableCorrectionItems.Item3, enableCorrectionItems.Item4,
                                                enableCorrectionItems.Item5, enableCorrectionItems.Item6, enableCorrectionItems.Item7, enableCorrectionItems.Rest.Item1 };
                AdjustmentDialogBase.ListModel[] enableItems = CorrectionUIEnabledTableColumns;
                for (int enableCounter = 0; enableCounter < enableItems.Length; enableCounter++)
                {
                    enableItems[enableCounter].Enabled = boolArray[enableCounter];
                }
            }

            // 補正値変更画面の、補正種別の、各設定表示の更新
            private void UpdateCorrectionSettingEnables_SampingRateItems(AdjustmentDialogBase.ListModel typeModel)
            {
                // The sampling-rate list is refreshed before the enable flags are applied, so the
                // samplingrate_current column is switched on or off with its new contents already
                // in place.
                this.UpdateSampingRateItems(typeModel);
                this.UpdateCorrectionSettingEnables(typeModel);
            }

            private void UpdateSampingRateItems(AdjustmentDialogBase.ListModel typeModel)
            {
                // The sampler corrections listed below use the SamplingRate_2 list and every other
                // correction uses SamplingRate_1. Item count tells which list is loaded: the list
                // is swapped only when the counts differ, which keeps the current index when the
                // correct list is already shown.
                switch (this.SelectCorrectionID)
                {
                    case ScopeBoardInterface.CorrectionID.Sampler_LeakPhaseShifter:               
                    case ScopeBoardInterface.CorrectionID.Sampler_LeakDelay:                      
                    case ScopeBoardInterface.CorrectionID.Sampler_LeakFIR:                        
                    case ScopeBoardInterface.CorrectionID.Sampler_Linearity:                      
                    case ScopeBoardInterface.CorrectionID.Sampler_LeakGain:                       
                    case ScopeBoardInterface.CorrectionID.Sampler_SamplingRate_DependencyGain:    
                    case ScopeBoardInterface.CorrectionID.Sampler_SamplingRate_DependencyPhase:   
                    case ScopeBoardInterface.CorrectionID.Sampler_Leak_Phase_Shifter_a1:          
                    case ScopeBoardInterface.CorrectionID.Sampler_Leak_Phase_Shifter_a2:          
                        if (this.samplingrate_current.Items.Count() != this.SamplingRate_2.Items.Count())
                        {
                            this.samplingrate_current.ItemList.Clear();
                            this.samplingrate_current.ItemList.AddRange(this.SamplingRate_2.Items);
                            this.samplingrate_current.Index = 0;
                        }
                        break;

                    default:
                        // In this branch an already-filled list is left as it is, whichever source
                        // it came from; only an empty list gets SamplingRate_1 with index 0.
                        if (this.samplingrate_current.Items.Count() == 0)  // modelが初期化されたときにリストが空だった場合にはアイテムを入れる。
                        {
                            this.samplingrate_current.ItemList.AddRange(this.SamplingRate_1.Items);
                            this.samplingrate_current.Index = 0;
                        }

                        break;
                }
            }

            // 補正値変更画面から、リモート入力した情報を取得
            protected override int[] CreateReadWriteRAMArgList()
            {
                // Only enabled columns contribute, in column order, so the result holds one
                // selected item ID per enabled parameter. For example, if only channel and port
                // are enabled, the result is {channel ID, port ID}.
                var list = new List<int>();
                foreach (var listCtrlElement in CorrectionUIEnabledTableColumns)
                {
                    if (listCtrlElement.Enabled)
                    {
                        list.Add(listCtrlElement.SelectedItem.ID);
                    }
                }
                return list.ToArray();
            }

            // リモートコマンドから補正値変更の補正種別の入力したパラメータを取得
            public override int[] CreateReadWriteRAMRemoteArgList(ScopeBoardInterface.CorrectionID correctionID, string argText)
            {
                // Uses the same eight-flag table as the dialog, but it is keyed by the given
                // correction ID rather than the current selection. That lets remote text be
                // checked without changing the UI.
                var enableCorrectionItems = CorrectionUIEnabledTable[correctionID];
                var boolArray = new bool[] { enableCorrectionItems.Item1, enableCorrectionItems.Item2, enableCorrectionItems.Item3, enableCorrectionItems.Item4, enableCorrectionItems.Item5, enableCorrectionItems.Item6, enableCorrectionItems.Item7, enableCorrectionItems.Rest.Item1 };
                // A correction with no parameters takes no arguments and yields an empty array;
                // argText is not examined in that case.
                if (boolArray.All(enable => !enable))
                {
                    return new int[0];
                }
                AdjustmentDialogBase.IListModel[] enableItems = CorrectionUIEnabledTableColumns;
                // The shared channel_current list holds whatever board the UI last selected, so
                // for a remote command the channel column is swapped for the list of the board
                // that owns the correction ID. An ID found in neither type list is rejected with
                // null.
                if (boolArray[0]
                 && enableItems[0] == this.channel_current)
                {
                    if (this.Type_Sampler.Items.Any(item => item.ID == (int)correctionID))
                    {
                        enableItems[0] = this.Channel_Sampler;
                    }
                    else if (this.Type_OE.Items.Any(item => item.ID == (int)correctionID))
                    {
                        enableItems[0] = this.Channel_OE;
                    }
                    else
                    {
                        return null;
                    }
                }
                var args = argText.Split(',');
                if (args == null)
                {
                    return null;
                }
                var argList = new List<int>();
                // Each enabled column consumes the next comma-separated text in order and maps it
                // to an item ID by exact text match. With two enabled columns, "x" fails at the
                // second column because the count check finds no text left, and "x,y,z" fails the
                // final count check; an unknown text returns null.
                for (int counter = 0; counter < enableItems.Length; counter++)
                {
                    if (boolArray[counter])
                    {
                        if (argList.Count == args.Length)
                        {
                            return null;
                        }
                        var model = enableItems[counter];
                        var item = model.Items.FirstOrDefault(s => s.Text == args[argList.Count]);
                        if (item == null)
                        {
                            return null;
                        }
                        argList.Add(item.ID);  // enableItems　の enableな要素の ID
                    }
                }
                // Extra trailing texts beyond the enabled columns make the whole argument invalid
                // rather than being ignored.
                if (argList.Count != args.Length)
                {
                    return null;
                }
                return argList.ToArray();
            }
            public override Tuple<Scope.BoardType, Scope.Channel> CreateReadWriteROMRemoteArgValue(string argText)
            {
                // Expects "board" for a board without channels, or "board,channel" for Sampler and
                // OE. Texts are matched exactly against the Board and per-board channel lists.
                var args = argText.Split(',');
                if (args == null)
                {
                    return null;
                }
                if (args.Length < 1)
                {
                    return null;
                }
                var boardItem = this.Board.Items.FirstOrDefault(s => s.Text == args[0]);
                if (boardItem == null)
                {
                    return null;
                }
                // The board item's ID is used directly as the Scope.BoardType value, so Board list
                // IDs must match that enum.
                var scopeBoardType = (Scope.BoardType)boardItem.ID;
                AdjustmentDialogBase.IListModel channelModel;
                switch (scopeBoardType)
                {
                    case Scope.BoardType.Sampler:
                        channelModel = this.Channel_Sampler;
                        break;
                    case Scope.BoardType.OE:
                        channelModel = this.Channel_OE;
                        break;
                    // Boards other than Sampler and OE take no channel argument. Exactly one text
                    // is required, and channel A is returned as a placeholder.
                    default:
                        if (args.Length > 1)
                        {
                            return null;
                        }
                        return new Tuple<Scope.BoardType, Scope.Channel>(scopeBoardType, Scope.Channel.A);
                }
                // Sampler and OE need exactly two texts; a missing channel text or any third text
                // returns null.
                if (args.Length < 2)
                {
                    return null;
                }
                var channelItem = channelModel.Items.FirstOrDefault(s => s.Text == args[1]);
                if (channelItem == null)
                {
                    return null;
                }
                var scopeChannel = (Scope.Channel)channelItem.ID;
                if (args.Length > 2)
                {
                    return null;
                }

                return new Tuple<Scope.BoardType, Scope.Channel>(scopeBoardType, scopeChannel);
            }
            private int GetAdjustmentFilterIndex(Scope.Filter scopeFilter)
            {
                // Maps each variable analog filter to its adjustment slot, from 40G as 1 up to 60G
                // as 6. Any other filter maps to 0.
                switch (scopeFilter)
                {
                    case Scope.Filter.Analog_Variable_40G: return 1;
                    case Scope.Filter.Analog_Variable_42G: return 2;
                    case Scope.Filter.Analog_Variable_45G: return 3;
                    case Scope.Filter.Analog_Variable_50G: return 4;
                    case Scope.Filter.Analog_Variable_55G: return 5;
                    case Scope.Filter.Analog_Variable_60G: return 6;
                    default: return 0;
                }
            }
            // Adjust Windowの 6種フィルタ補正値でファイルから書き込んでいるところ、実測結果を取得しています。
            protected override List<long[]> CreateFilterCorrecionData(string filePath)
            {
                FilterCorrectionSaveData saveData;
                try
                {
            
                    // A missing file or unreadable XML must not abort the write; both a null
                    // result and an exception yield an empty row list.
                    saveData = Presenter.Model.LoadFilterCorrectionXML(filePath);
                    if (saveData == null)
                    {
                        return new List<long[]>(0);
                    }
                }
                catch
                {
                    return new List<long[]>(0);
                }
                // Gain and phase values are scaled by 10^8 and truncated to long. For example,
                // 0.123456789 becomes 12345678.
                var coefficient = Math.Pow(10, 8);
                List<long[]> data = new List<long[]>();
                foreach (KeyValuePair<Scope.Channel, FilterCorrectionTable> pair in saveData)  // save dataのfileを組み合わせている。
                {
                    Scope.Channel channel = pair.Key;
                    // Sampler and main port come from the channel's port interface in the current
                    // model data, not from the file, so rows follow the instrument's present
                    // wiring.
                    int sampler = (int)Presenter.Model.Data[channel].PortInterface.Sampler;
                    int port = (int)Presenter.Model.Data[channel].PortInterface.MainPort;
                    foreach (KeyValuePair<Scope.OEInputConnectorType, FilterCorrection> ofdlPair in pair.Value)
                    {
                        Scope.OEInputConnectorType connector = ofdlPair.Key;
                        int firmOFDLShutter = Scope.ToFirmValue(connector);
                        // Rows are produced for each channel, each connector within it and each
                        // 60G filter in Scope.GainPhase60GFilters, in that nesting order.
                        foreach (Scope.Filter filter in Scope.GainPhase60GFilters)
                        {
                            if (ofdlPair.Value.Analog[filter] != null)
                            {
                                if (ofdlPair.Value.Analog[filter].Gain.Count > 0)
                                {
                                    // Gain row layout: correction 36, then the count 4 matching
                                    // the four header values that follow (sampler, port, filter
                                    // slot, shutter), then the scaled gain values. Phase rows use
                                    // 37 with the same layout.
                                    List<long> list = new List<long>
                                    {
                                        36 /*filter gain 60G*/, (long)4 /*格納dataの数*/, sampler, port,
                                        GetAdjustmentFilterIndex(filter), firmOFDLShutter
                                    };
                                    list.AddRange(ofdlPair.Value.Analog[filter].Gain.Select(v => (long)(v * coefficient)));
                                    data.Add(list.ToArray());
                                }
                                if (ofdlPair.Value.Analog[filter].Phase.Count > 0)
                                {
                                    List<long> list = new List<long>
                                    {
                                        37 /*filter phase 60G*/, (long)4 /*格納dataの数*/, sampler, port,
                                        GetAdjustmentFilterIndex(filter), firmOFDLShutter
                                    };
                                    list.AddRange(ofdlPair.Value.Analog[filter].Phase.Select(v => (long)(v * coefficient)));
                                    data.Add(list.ToArray());
                                }
                            }
                            // The ExR and phase-correction rows are not guarded by the Analog null
                            // check. Their layout has count 3 (sampler, port, filter slot) and no
                            // shutter value, so they are written once per filter for each
                            // connector.
                            if (ofdlPair.Value.FilterExRCorrection != null)
                            {
                                var list = new List<long>
                                {
                                    53 /*FilterExRCorrection 60G*/, (long)3 /*格納dataの数*/, sampler, port,
                                    GetAdjustmentFilterIndex(filter)
                                };
                                // These values are scaled by 10 and truncated. For example, 1.25
                                // becomes 12.
                                list.Add((long)(ofdlPair.Value.FilterExRCorrection[filter] *10));
                                data.Add(list.ToArray());
                            }
                            if (ofdlPair.Value.FilterPhaseCorrection != null)
                            {
                                var list = new List<long>
                                {
                                    54 /*FilterPhaseCorrection 60G*/, (long)3 /*格納dataの数*/, sampler, port,
                                    GetAdjustmentFilterIndex(filter)
                                };
                                list.Add((long)(ofdlPair.Value.FilterPhaseCorrection[filter] * 10));
                                data.Add(list.ToArray());
                            }
                        }
                    }
                }
                return data;
            }

            public override int GetSelectChannel(ScopeBoardInterface.CorrectionID id, Scope.Channel ch)
            {
                // For Sampler corrections channels A and C share index 0 and every other channel
                // uses 1. OE corrections use the channel's enum value directly, and any other
                // board gives 0.
                switch (this.ScopeBoardInterface.ToBoardType(id))
                {
                    case ScopeBoardInterface.BoardType.Sampler:
                        switch (ch)
                        {
                            case Scope.Channel.A:
                            case Scope.Channel.C:
                                return 0;
                            default:
                                return 1;
                        }
                    case ScopeBoardInterface.BoardType.OE:
                        return (int)ch;
                }
                return 0;
            }

            // 補正値変更の補正種別を書き込み前に、ファイルに書かれた補正パラメータを16進数変換して取得
            protected override List<long[]> CreateCorrectionData(string filePath, int channelNumber)
            {
                // Any exception while reading the file or parsing a correction ID lands in the
                // outer catch and discards all rows read so far.
                try
                {
                    List<long[]> data = new List<long[]>();
                    using (StreamReader sr = new StreamReader(filePath))
                    {
                        while (sr.Peek() > 0)
                        {
                            // Each line is split on commas, each field is trimmed, and empty
                            // fields are dropped, so stray spaces and doubled or trailing commas
                            // do not shift column positions.
                            string[] split = sr.ReadLine().Trim().Split(',');
                            for (int i = 0; i < split.Length; i++)
                            {
                                split[i] = split[i].Trim();
                            }
                            split = split.Where(x => !String.IsNullOrEmpty(x)).ToArray();

                            // The first field of every line is the correction ID and selects how
                            // the rest of the line is treated.
                            var correctionID = (ScopeBoardInterface.CorrectionID)int.Parse(split[0]);

                            // For these six dependency and filter tables, the values after the
                            // header are rescaled and the table is padded with zeros to a fixed
                            // length before the line is converted. All other lines are converted
                            // as written.
                            if (correctionID == ScopeBoardInterface.CorrectionID.Sampler_FilterGain //Sampler_FilterGain = 36,
                             || correctionID == ScopeBoardInterface.CorrectionID.Sampler_FilterPhase//Sampler_FilterPhase = 37,
                             || correctionID == ScopeBoardInterface.CorrectionID.Sampler_SamplingRate_DependencyGain
                             || correctionID == ScopeBoardInterface.CorrectionID.Sampler_SamplingRate_DependencyPhase
                             || correctionID == ScopeBoardInterface.CorrectionID.OE_Inputpower_DependencyGain
                             || correctionID == ScopeBoardInterface.CorrectionID.OE_Inputpower_DependencyPhase // の時、 ファイル内読込データを 3 + n の前で分けて、0 埋めするためのデータと合成する。
                            )
                            {
                                // 読込データの先頭 3 + n 個はそのまま使い、以降の値は係数倍して 0 埋めする。
                                var sampler_data = 3;
                                // The header kept unchanged is sampler_data (3) plus the overhead:
                                // 7 fields for filter and sampling-rate tables and 4 for OE
                                // input-power tables. The zerospace values 2048, 256 and 3072 are
                                // the padded table lengths.
                                var overhead = 0;
                                var zerospace = 0;

                                if (correctionID == ScopeBoardInterface.CorrectionID.Sampler_FilterGain || correctionID == ScopeBoardInterface.CorrectionID.Sampler_FilterPhase)
                                {
                                    overhead = 4; //2048/512
                                    zerospace = 2048;
                                }
                                else if (correctionID == ScopeBoardInterface.CorrectionID.Sampler_SamplingRate_DependencyGain || correctionID == ScopeBoardInterface.CorrectionID.Sampler_SamplingRate_DependencyPhase)
                                {
                                    overhead = 4;
                                    zerospace = 256;
                                }
                                else if (correctionID == ScopeBoardInterface.CorrectionID.OE_Inputpower_DependencyGain || correctionID == ScopeBoardInterface.CorrectionID.OE_Inputpower_DependencyPhase)
                                {
                                    overhead = 1;
                                    zerospace = 3072;
                                }
                                // For example, a Sampler_FilterGain line with 7 header fields and
                                // 500 values keeps the 7 fields and turns the 500 values into 2048
                                // strings, 1548 of them "0".
                                var dataCount = sampler_data + overhead;
                                var firstStrings = split.Take(dataCount).ToArray();//補正値ファイルの読込データ。
                                var lastStrings = split.Skip(dataCount).Where(x => !String.IsNullOrEmpty(x)).ToArray();
                                var coefficient = Math.Pow(10, 8);

                                // Each value is rounded to 9 decimals, scaled by 10^8 and
                                // truncated. For example, 0.1234567891 becomes 0.123456789 and
                                // then 12345678.
                                var strList = lastStrings
                                    .Select(s =>
                                    {
                                        var v = double.Parse(s);
                                        return ((long)(Math.Round(v,9) * coefficient)).ToString();
                                    })
                                    .ToList();

                                // ファイルの読込データに0を埋める。
                                if (zerospace != 0)
                                {
                                    // Padding only lengthens a table; a table that already has
                                    // zerospace or more values is kept whole.
                                    if (strList.Count < zerospace)
                                        strList.AddRange(Enumerable.Repeat("0", zerospace - strList.Count));
                                }

                                // Header and scaled values are joined and split again, so the
                                // later long conversion sees one uniform string array.
                                split = (string.Join(",", firstStrings) + "," + string.Join(",", strList.ToArray())).Split(',');
                                
                            }
                            long[] temp;
                            try
                            {
                                // Any field that fails long conversion abandons the whole file
                                // with an empty list, not just this line.
                                var style = System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowExponent;
                                temp = Array.ConvertAll(split, s => long.Parse(s, style));
                            }
                            catch
                            {
                                return data = new List<long[]>();
                            }
                            // The second field is a flag, not data: it is read here and then
                            // removed from the row before the row is stored.
                            var scaleFlag = (CorrectionDataFlag)temp[1];

                            var dataList = temp.ToList();
                            dataList.RemoveAt(1);
                            if (scaleFlag != CorrectionDataFlag.SetPowerSupply &&
                                scaleFlag != CorrectionDataFlag.SetScale &&
                                scaleFlag == CorrectionDataFlag.SetChannel)
                            {
                                // Once the flag is removed, position 2 sits right after the ID and
                                // the following field. For SetChannel rows the channel index from
                                // GetSelectChannel is placed there, so the same file can be
                                // written to the channel chosen in the dialog.
                                dataList.Insert(2, GetSelectChannel(correctionID, (Scope.Channel)channelNumber));
                            }

                            data.Add(dataList.ToArray());
                        }
                    }
                    return data;
                }
                catch
                {
                    // Any failure, including an unreadable file, yields an empty row list, so
                    // callers cannot tell a bad file from an empty one.
                    return new List<long[]>(0);
                }
            }

            #endregion
        }
        #endregion
    }

}
