/*
 * Builds the dialog-side model that chooses which correction types and setting combo boxes apply
 * to each board, and turns combo selections, remote argument text and correction files into
 * integer argument and raw-data arrays. A static table maps each correction ID to seven on/off
 * flags. The flags are matched by position to the combo-box models returned by
 * CorrectionUIEnabledTableColumns. UpdateTypeItems fills the type and channel lists for the
 * selected board, and UpdateCorrectionSettingEnables then applies the flags of the chosen type.
 * CreateReadWriteRAMArgList later reads back only the enabled columns. The file loaders return an
 * empty list on any failure rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
	partial class AdjustmentDialogForm
	{
		/// <summary>
		/// 補正値モデルクラス
		/// </summary>
		internal partial class CorrectionModel : AdjustmentDialogBase.CorrectionModelBase
		{
			/// <summary>
			/// 指定した基板がスロットに挿入されているか
			/// </summary>
			/// <param name="board">基板</param>
			/// <param name="channel">チャンネル</param>
			protected override bool ExistsBoard(Scope.BoardType board, Scope.Channel channel)
			{
				// Reports whether the board can be used for the given channel. Board types other
				// than sampler, OE and CRU are treated as present.
				switch (board)
				{
					case Scope.BoardType.Sampler:
						// A sampler counts as present for every channel while quad-channel mode is
						// on; otherwise it depends on that channel's own Exist flag.
						return Presenter.Model.Data.QuadChannelEnabled || Presenter.Model.Data[channel].Exist;
					case Scope.BoardType.OE:
						// OE presence is tied to whether the channel is optical, so a non-optical
						// channel reports no OE board.
						return Presenter.Model.Data[channel].IsOptical;
					case Scope.BoardType.CRU:
						// CRU presence does not depend on the channel; it comes from the global
						// option flag alone.
						return ScopeOptionManager.Instance.IsCRU26G;
					default:
						return true;
				}
			}

			/// <summary>
			/// 指定した補正IDのとき有効になるコンボボックス
			/// <para>各コンボボックスの有効/無効 (チャンネル選択, ポート選択, フィルタ選択, ファイバ選択, レンジ選択, 波長選択, レート選択)</para>
			/// </summary>
			private static readonly Dictionary<ScopeBoardInterface.CorrectionID, Tuple<bool, bool, bool, bool, bool, bool, bool>> CorrectionUIEnabledTable
				= new Dictionary<ScopeBoardInterface.CorrectionID, Tuple<bool, bool, bool, bool, bool, bool, bool>>()
			{
				{ ScopeBoardInterface.CorrectionID.Sampler_DAC                      , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , true , true , true , false, false, false) },
				{ ScopeBoardInterface.CorrectionID.Sampler_DACOffset                , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , true , true , true , false, false, false) },
				{ ScopeBoardInterface.CorrectionID.Sampler_DACTemperatureGain       , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , true , true , true , true , false, false) },
				{ ScopeBoardInterface.CorrectionID.Sampler_SRDI                     , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , false, true , false, false, false, false) },
				{ ScopeBoardInterface.CorrectionID.Sampler_SRDITemperatureGain      , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , false, true , false, true , false, false) },
				{ ScopeBoardInterface.CorrectionID.Sampler_SRDV                     , new Tuple<bool, bool, bool, bool, bool, bool, bool>(false, false, false, false, false, false, false) },
				{ ScopeBoardInterface.CorrectionID.Sampler_SRDVTemperatureGain      , new Tuple<bool, bool, bool, bool, bool, bool, bool>(false, false, false, false, true , false, false) },
				{ ScopeBoardInterface.CorrectionID.Sampler_FilterExR                , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , true , true , true , false, false, false) },
				{ ScopeBoardInterface.CorrectionID.Sampler_FilterPower              , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , true , true , true , false, false, false) },
				{ ScopeBoardInterface.CorrectionID.Sampler_IFGain                   , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , true , true , false, true , false, false) },
				{ ScopeBoardInterface.CorrectionID.Sampler_DCOffset                 , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , false, true , false, true , false, false) },
				{ ScopeBoardInterface.CorrectionID.Sampler_LeakPhaseShifter         , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , false, true , false, false, false, false) },
				{ ScopeBoardInterface.CorrectionID.Sampler_LeakDelay                , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , true , true , false, false, false, false) },
				{ ScopeBoardInterface.CorrectionID.Sampler_LeakFIR                  , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , true , true , false, false, false, false) },
				{ ScopeBoardInterface.CorrectionID.Sampler_StrobeOffset             , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , true , true , false, false, false, false) },
				{ ScopeBoardInterface.CorrectionID.Sampler_StrobePeriod             , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , true , true , false, false, false, false) },
				{ ScopeBoardInterface.CorrectionID.Sampler_StrobeTiming             , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , true , true , false, false, false, false) },
				{ ScopeBoardInterface.CorrectionID.Sampler_StrobeDelay              , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , true , true , false, false, false, false) },
				{ ScopeBoardInterface.CorrectionID.Sampler_Linearity                , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , true , true , false, false, false, false) },
				{ ScopeBoardInterface.CorrectionID.OE_ConversionGain                , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , false, false, false, false, true , false) },
				{ ScopeBoardInterface.CorrectionID.OE_Responsivity                  , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , false, false, false, false, true , false) },
				{ ScopeBoardInterface.CorrectionID.OE_Slope                         , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , false, false, true , false, false, false) },
				{ ScopeBoardInterface.CorrectionID.OE_InterceptVoltage              , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , false, false, true , false, false, false) },
				{ ScopeBoardInterface.CorrectionID.OE_InterceptCurrent              , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , false, false, true , false, false, false) },
				{ ScopeBoardInterface.CorrectionID.Scope_SlewRate                   , new Tuple<bool, bool, bool, bool, bool, bool, bool>(false, false, false, false, false, false, false) },
				{ ScopeBoardInterface.CorrectionID.OE_InterceptVoltageFixed         , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , false, false, true , false, false, false) },
				{ ScopeBoardInterface.CorrectionID.OE_InterceptCurrentFixed         , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , false, false, true , false, false, false) },
				{ ScopeBoardInterface.CorrectionID.CRU_RefVoltage_VREF              , new Tuple<bool, bool, bool, bool, bool, bool, bool>(false, false, false, false, true , false, true ) },
				{ ScopeBoardInterface.CorrectionID.CRU_InputAmpVoltage_VAC          , new Tuple<bool, bool, bool, bool, bool, bool, bool>(false, false, false, false, true , false, true ) },
				{ ScopeBoardInterface.CorrectionID.CRU_RefVoltage_VREF_NRZ          , new Tuple<bool, bool, bool, bool, bool, bool, bool>(false, false, false, false, true , false, true ) },
				{ ScopeBoardInterface.CorrectionID.CRU_InputAmpVoltage_VAC_NRZ      , new Tuple<bool, bool, bool, bool, bool, bool, bool>(false, false, false, false, true , false, true ) },
				{ ScopeBoardInterface.CorrectionID.CRU_LockDetect100ppm             , new Tuple<bool, bool, bool, bool, bool, bool, bool>(false, false, false, false, false, false, false) },
				{ ScopeBoardInterface.CorrectionID.CRU_LockDetect1ppm               , new Tuple<bool, bool, bool, bool, bool, bool, bool>(false, false, false, false, false, false, false) },
				{ ScopeBoardInterface.CorrectionID.CRU_VcoThresholdHigh_1           , new Tuple<bool, bool, bool, bool, bool, bool, bool>(false, false, false, false, false, false, false) },
				{ ScopeBoardInterface.CorrectionID.CRU_VcoThresholdLow              , new Tuple<bool, bool, bool, bool, bool, bool, bool>(false, false, false, false, false, false, false) },
				{ ScopeBoardInterface.CorrectionID.CRU_VcoUnlockCount               , new Tuple<bool, bool, bool, bool, bool, bool, bool>(false, false, false, false, false, false, false) },
				{ ScopeBoardInterface.CorrectionID.Sampler_FilterGain               , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , true , true , true , false, false, false) },
				{ ScopeBoardInterface.CorrectionID.Sampler_FilterPhase              , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , true , true , true , false, false, false) },
				{ ScopeBoardInterface.CorrectionID.Sampler_FilterTaps50             , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , true , false, true , false, false, false) },
				{ ScopeBoardInterface.CorrectionID.Sampler_FilterTaps75             , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , true , false, true , false, false, false) },
				{ ScopeBoardInterface.CorrectionID.CRU_VcoThresholdHigh_2           , new Tuple<bool, bool, bool, bool, bool, bool, bool>(false, false, false, false, false, false, false) },
				{ ScopeBoardInterface.CorrectionID.CRU_VcoThresholdHigh_3           , new Tuple<bool, bool, bool, bool, bool, bool, bool>(false, false, false, false, false, false, false) },
				{ ScopeBoardInterface.CorrectionID.Sampler_FilterTaps33GHz          , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , true , false, true , false, false, false) },
				{ ScopeBoardInterface.CorrectionID.Sampler_FilterTaps40GHz          , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , true , false, true , false, false, false) },
				{ ScopeBoardInterface.CorrectionID.Sampler_FilterTaps43GHz          , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , true , false, true , false, false, false) },
				{ ScopeBoardInterface.CorrectionID.OE_CwPowerSourceDiff            , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , false, false, true , false, false, false) },
				{ ScopeBoardInterface.CorrectionID.OE_AdcTransientCorr               , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , false, false, true , false, false, false) },
				{ ScopeBoardInterface.CorrectionID.OE_OutRangeSlope2                , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , false, false, true , false, false, false) },
				{ ScopeBoardInterface.CorrectionID.Sampler_Leak_Phase_Shifter_a1    , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , true , true , false, false, false, false) },
				{ ScopeBoardInterface.CorrectionID.Sampler_Leak_Phase_Shifter_a2    , new Tuple<bool, bool, bool, bool, bool, bool, bool>(true , true , true , false, false, false, false) },
			};

			/// <summary>
			/// 無効時
			/// </summary>
			private static readonly Tuple<bool, bool, bool, bool, bool, bool, bool> DisabledItem = new Tuple<bool, bool, bool, bool, bool, bool, bool>(false, false, false, false, false, false, false);

			/// <summary>
			/// 補正の有効コンボボックス
			/// </summary>
			private AdjustmentDialogBase.ListModel[] CorrectionUIEnabledTableColumns
			{
				// Returns a new array on every call, so a caller may replace an element (as the
				// remote path builder does with the channel column) without affecting other
				// callers or the model's own fields.
				get
				{
					// The order here must match the order of the seven flags in each table entry,
					// because flags and columns are paired by index.
					return new[]
					{
						channel_current,
						port,
						filter,
						fiberType,
						range,
						wavelength,
						rate,
					};
				}
			}

			/// <summary>
			/// ボード名に適した補正種別リストを作る
			/// </summary>
			/// <param name="boardModel">ボードのモデル</param>
			protected override void UpdateTypeItems(AdjustmentDialogBase.ListModel boardModel)
			{
				// Both lists are cleared first so that items from the previously selected board do
				// not remain mixed with the new ones.
				this.type_current.ItemList.Clear();
				this.channel_current.ItemList.Clear();

				switch (this.SelectBoard)
				{
					//
					// 本体
					//
					case Scope.BoardType.Scope:
						// The main unit, trigger, CRU and unknown boards get a single channel
						// entry: the first OE channel item. This keeps the channel combo box from
						// being empty.
						this.type_current.ItemList.AddRange(this.Type_Scope.Items);
						this.channel_current.ItemList.Add(this.Channel_OE.Items[0]);
						break;
					//
					// サンプラ
					//
					case Scope.BoardType.Sampler:
						// The sampler uses its own channel list. Its channel buttons are resolved
						// by GetSelectChannel, where channels A and C share index 0.
						this.type_current.ItemList.AddRange(this.Type_Sampler.Items);
						this.channel_current.ItemList.AddRange(this.Channel_Sampler.Items);
						break;
					//
					// 光電変換
					//
					case Scope.BoardType.OE:
						this.type_current.ItemList.AddRange(this.Type_OE.Items);
						this.channel_current.ItemList.AddRange(this.Channel_OE.Items);
						break;
					//
					// トリガ
					//
					case Scope.BoardType.Trigger:
					//
					// CRU
					//
					case Scope.BoardType.CRU:
					// Trigger falls through to the CRU case, so it shows the CRU type list too.
					default:
						this.type_current.ItemList.AddRange(this.Type_CRU.Items);
						this.channel_current.ItemList.Add(this.Channel_OE.Items[0]);
						break;
				}

				// The selection is reset to the first entry, because the old index may be out of
				// range for the new list.
				this.channel_current.Index = 0;
				// The type combo box is disabled when the chosen board offers no correction types.
				// UpdateCorrectionSettingEnables then disables every setting column.
				this.type_current.Enabled = this.type_current.ItemList.Count > 0;
				this.type_current.Index = 0;
			}

			/// <summary>
			/// 対応した補正UIの「チャンネル|ポート|フィルター|ファイバータイプ|レンジ|波長|レート」
			///の有効/無効を切り替える
			/// </summary>
			/// <param name="typeModel">補正種別のモデル</param>
			protected override void UpdateCorrectionSettingEnables(AdjustmentDialogBase.ListModel typeModel)
			{
				// 補正種別が無効のときは全て無効にする
				var tuple = this.Type_Current.Enabled ? CorrectionUIEnabledTable[this.SelectCorrectionID] : DisabledItem;
				// The seven tuple items are copied into an array so they can be applied in a loop.
				// A correction ID missing from CorrectionUIEnabledTable would make the dictionary
				// lookup above throw.
				bool[] enables = new bool[]
				{
					tuple.Item1,
					tuple.Item2,
					tuple.Item3,
					tuple.Item4,
					tuple.Item5,
					tuple.Item6,
					tuple.Item7,
				};
				// For example, with Sampler_SRDI the flags (true, false, true, false, false,
				// false, false) enable only the channel and filter combo boxes.
				var columns = this.CorrectionUIEnabledTableColumns;
				for (int i = 0; i < columns.Length; i++)
				{
					columns[i].Enabled = enables[i];
				}
			}

			/// <summary>
			/// 読み込み/書き込み時に使用するパス
			/// </summary>
			/// <returns></returns>
			protected override int[] CreateReadWriteRAMArgList()
			{
				// Collects the ID of the selected item of every enabled column, in column order.
				// The result therefore depends on UpdateCorrectionSettingEnables having already
				// run for the current correction type. For Sampler_SRDI it gives [channel ID,
				// filter ID].
				var list = new List<int>();
				foreach (AdjustmentDialogBase.IListModel iListModel in this.CorrectionUIEnabledTableColumns)
				{
					if (iListModel.Enabled)
					{
						// Disabled columns add nothing, so the array length equals the number of
						// true flags for the current correction type.
						list.Add(iListModel.SelectedItem.ID);
					}
				}
				return list.ToArray();
			}

			/// <summary>
			/// リモート用読み込み/書き込み時に使用するパスを作る。
			/// パスを作れなかった場合はnullを返す。
			/// </summary>
			/// <param name="correctionID">補正ID</param>
			/// <param name="argText">赤文字で表示されている引数</param>
			/// <returns>リモート用のパスを作れたときはパス。作れなかった場合はnull。</returns>
			public override int[] CreateReadWriteRAMRemoteArgList(ScopeBoardInterface.CorrectionID correctionID, string argText)
			{
				// Unlike the dialog path, the flags come straight from the table for the given ID.
				// The UI state is not consulted, and an ID that is not in the table throws.
				var tuple = CorrectionUIEnabledTable[correctionID];
				var uiEnabled = new bool[]
				{
					tuple.Item1,
					tuple.Item2,
					tuple.Item3,
					tuple.Item4,
					tuple.Item5,
					tuple.Item6,
					tuple.Item7,
				};
				// When an ID takes no settings (for example Scope_SlewRate), an empty array is
				// returned. This is the success case with no arguments, distinct from null, which
				// signals that the text could not be matched.
				if (uiEnabled.All(enable => !enable))
				{
					return new int[] { };
				}
				AdjustmentDialogBase.IListModel[] columns = this.CorrectionUIEnabledTableColumns;
				// The channel column may only hold the channels of the board currently selected in
				// the dialog. It is swapped for the full sampler or OE channel list, chosen by
				// which type list contains the ID. The object cast makes this a reference
				// comparison.
				if (uiEnabled[0] == true && (object)columns[0] == (object)this.channel_current)
				{
					if (this.Type_Sampler.Items.Any(item => item.ID == (int)correctionID))
					{
						columns[0] = this.Channel_Sampler;
					}
					else if (this.Type_OE.Items.Any(item => item.ID == (int)correctionID))
					{
						columns[0] = this.Channel_OE;
					}
					else
					{
						// A channel-dependent ID that belongs to neither the sampler nor the OE
						// type list cannot be resolved.
						return null;
					}
				}

				// Each enabled column consumes the next comma-separated token in order. The token
				// must equal an item's Text exactly, with no trimming. For a type with channel and
				// filter enabled, two tokens are needed: the first is matched against channel
				// texts and the second against filter texts.
				var args = argText.Split(',');
				if (args == null) return null;

				var argList = new List<int>();
				for (int i = 0; i < columns.Length; i++)
				{
					if (uiEnabled[i])
					{
						// Running out of tokens before all enabled columns are filled means too
						// few arguments were given.
						if (argList.Count == args.Length) return null;

						var chItem = columns[i].Items.FirstOrDefault(item => item.Text == args[argList.Count]);
						if (chItem == null) return null;
						argList.Add(chItem.ID);
					}
				}
				// Tokens left over after every enabled column is filled mean too many arguments,
				// which is also rejected.
				if (argList.Count != args.Length) return null;
				return argList.ToArray();
			}

			/// <summary>
			/// リモート用読み込み/書き込み時に使用する種別とチャンネルを作る。
			/// 種別とチャンネルを作れなかった場合はnullを返す。
			/// </summary>
			/// <param name="argText">赤文字で表示されている引数</param>
			/// <returns>リモート用の種別とチャンネルを作れたときは種別とチャンネル。作れなかった場合はnull。</returns>
			public override Tuple<Scope.BoardType, Scope.Channel> CreateReadWriteROMRemoteArgValue(string argText)
			{
				// The first token names the board by its item Text. A sampler or OE board then
				// needs exactly one channel token; any other board must have no further token.
				var args = argText.Split(',');
				if (args == null) return null;
				if (args.Length < 1) return null;
				Scope.BoardType type;
				var typeItem = this.Board.Items.FirstOrDefault(item => item.Text == args[0]);
				if (typeItem == null) return null;
				type = (Scope.BoardType)typeItem.ID;
				AdjustmentDialogBase.IListModel chListModel;
				switch (type)
				{
					case Scope.BoardType.Sampler:
						chListModel = this.Channel_Sampler;
						break;
					case Scope.BoardType.OE:
						chListModel = this.Channel_OE;
						break;
					default:
						if (args.Length > 1) return null;
						// Boards without channels are always reported on channel A.
						return new Tuple<Scope.BoardType, Scope.Channel>(type, Scope.Channel.A);
				}
				if (args.Length < 2) return null;
				var chItem = chListModel.Items.FirstOrDefault(item => item.Text == args[1]);
				if (chItem == null) return null;
				Scope.Channel ch = (Scope.Channel)chItem.ID;
				// Extra tokens after the channel are rejected, so "board,channel" is the only
				// accepted form for sampler and OE.
				if (args.Length > 2) return null;
				return new Tuple<Scope.BoardType, Scope.Channel>(type, ch);
			}

			/// <summary>
			/// フィルター補正ファイルによって、RawDataを作る
			/// </summary>
			/// <param name="filePath">ファイルパス</param>
			protected override List<long[]> CreateFilterCorrecionData(string filePath)
			{
				FilterCorrectionSaveData filterloadData;
				try
				{
					// Load errors and a null result both produce an empty list, so the caller sees
					// "no data" rather than an exception.
					filterloadData = Presenter.Model.LoadFilterCorrectionXML(filePath);
					if (filterloadData == null)
					{
						return new List<long[]>(0);
					}
				}
				catch
				{
					return new List<long[]>(0);
				}

				// Each coefficient is scaled by 10^8 and cast to long, which drops any remaining
				// fraction. For example, 0.123456789 becomes 12345678.9 and then 12345678.
				double coefficient = Math.Pow(10.0, 8.0);
				var rawDataList = new List<long[]>();

				foreach (KeyValuePair<Scope.Channel, FilterCorrectionTable> pairChTable in filterloadData)
				{
					var ch = pairChTable.Key;
					// The sampler and main-port numbers come from the channel's current port
					// interface, so the same file produces different headers if the port
					// assignment changes.
					var sampler = (int)Presenter.Model.Data[ch].PortInterface.Sampler;
					var port = (int)Presenter.Model.Data[ch].PortInterface.MainPort;

					foreach (KeyValuePair<Scope.OEInputConnectorType, FilterCorrection> item in pairChTable.Value)
					{
						// For each channel and connector, rows are emitted in a fixed order: a
						// gain row and a phase row per filter, then five tap rows. Each row starts
						// with a fixed header followed by the scaled values.
						var connector = Scope.ToFirmValue(item.Key);
						foreach (var fiterType in Scope.GainPhaseFilters)
						{
							var gains = new List<long>() { 36, 4, sampler, port, (long)fiterType, connector };
							// Gain and phase rows are produced only for filters whose position in
							// GainPhaseFilters is below the count of Gain entries. Later filters
							// are skipped, not padded.
							if (Scope.GainPhaseFilters.IndexOf(fiterType) < item.Value.Gain.Count)
							{
								gains.AddRange(item.Value.Gain[fiterType].Select(v => (long)(v * coefficient)));
								rawDataList.Add(gains.ToArray());

								var phase = new List<long>() { 37, 4, sampler, port, (long)fiterType, connector };
								phase.AddRange(item.Value.Phase[fiterType].Select(v => (long)(v * coefficient)));
								rawDataList.Add(phase.ToArray());
							}
						}

						// Tap rows carry one header field fewer than gain and phase rows because
						// they have no filter-type field.
						var tap50 = new List<long>() { 38, 3, sampler, port, connector };
						tap50.AddRange(item.Value.Tap50.Select(v => (long)(v * coefficient)));
						rawDataList.Add(tap50.ToArray());

						var tap75 = new List<long>() { 39, 3, sampler, port, connector };
						tap75.AddRange(item.Value.Tap75.Select(v => (long)(v * coefficient)));
						rawDataList.Add(tap75.ToArray());

						var tap33GHz = new List<long>() { 42, 3, sampler, port, connector };
						tap33GHz.AddRange(item.Value.Tap33GHz.Select(v => (long)(v * coefficient)));
						rawDataList.Add(tap33GHz.ToArray());

						var tap40GHz = new List<long>() { 43, 3, sampler, port, connector };
						tap40GHz.AddRange(item.Value.Tap40GHz.Select(v => (long)(v * coefficient)));
						rawDataList.Add(tap40GHz.ToArray());

						var tap43GHz = new List<long>() { 44, 3, sampler, port, connector };
						tap43GHz.AddRange(item.Value.Tap43GHz.Select(v => (long)(v * coefficient)));
						rawDataList.Add(tap43GHz.ToArray());
					}
				}
				return rawDataList;
			}

			/// <summary>
			/// 選択しているチャンネルボタンを取得する。
			/// </summary>
			/// <param name="id">補正ID</param>
			/// <returns>選択しているチャンネルボタンのインデックス</returns>
			public override int GetSelectChannel(ScopeBoardInterface.CorrectionID id, Scope.Channel ch)
			{
				// Maps a channel to the index of its channel button for the board that owns the
				// correction ID.
				switch (this.ScopeBoardInterface.ToBoardType(id))
				{
					case ApplicationWaveForm.ScopeBoardInterface.BoardType.Sampler:
						switch (ch)
						{
							// On the sampler, channels A and C map to button 0 and every other
							// channel maps to button 1.
							case Scope.Channel.A:
							case Scope.Channel.C:
								return 0;

							default:
								return 1;
						}

					case ApplicationWaveForm.ScopeBoardInterface.BoardType.OE:
						// For OE, the button index is the channel's enum value itself.
						return (int)ch;

					default:
						return 0;
				}
			}

			/// <summary>
			/// 補正ファイル読込
			/// </summary>
			/// <param name="filePath">ファイルパス</param>
			/// <param name="channelNumber">チャネル番号(サンプラにだけ識別コードが必要なため)</param>
			/// <returns>補正RAWデータ</returns>
			protected override List<long[]> CreateCorrectionData(string filePath, int channelNumber)
			{
				try
				{
					// Rows are collected in file order, one long array per non-empty CSV line.
					var list = new List<long[]>();

					// コンマの数が一定では無い可能性を考慮し、ReadAllLinesは使わない
					using (var streamReader = new StreamReader(filePath))
					{
						// Lines are read one at a time, and each line is split on its own, so rows
						// with different numbers of commas are handled.
						while (streamReader.Peek() > 0)
						{
							var strs = streamReader.ReadLine().Trim().Split(',');
							for (int i = 0; i < strs.Length; i++)
							{
								strs[i] = strs[i].Trim();
							}
							// Dropping empty tokens removes gaps left by trailing or doubled
							// commas. A blank line leaves no tokens, so indexing the first token
							// throws and the outer catch returns an empty list.
							strs = strs.Where(x => !string.IsNullOrEmpty(x)).ToArray(); // 空白のやつは値が無いので除外

							// フィルタゲイン、フィルタ位相の場合はCSV上段[0:関数ID, 1:補正種別,{2:サンプラ}, 3:ポート] 下段[0〜256]ですが
							// 001課題の関係でフィルタの値を減らしたいので出力時 下段[0〜256]から下段[0〜512]に変換したCSVを出力
							// 別タップも同様(一部値位置が 033課題仕様 で0にデフォルトがあてがられた)

							var id = (ScopeBoardInterface.CorrectionID)int.Parse(strs[0]);
							// The range checks depend on the numeric order of CorrectionID. Every
							// ID from FilterGain to FilterTaps75, and from FilterTaps33GHz to
							// FilterTaps43GHz, is treated as filter data.
							if ((id >= ScopeBoardInterface.CorrectionID.Sampler_FilterGain && id <= ScopeBoardInterface.CorrectionID.Sampler_FilterTaps75)
								|| (id >= ScopeBoardInterface.CorrectionID.Sampler_FilterTaps33GHz && id <= ScopeBoardInterface.CorrectionID.Sampler_FilterTaps43GHz))
							{
								// Gain and phase rows have a 7-token header; tap rows have a
								// 6-token header. Everything after the header is body data.
								var topStrs = (id == ScopeBoardInterface.CorrectionID.Sampler_FilterGain || id == ScopeBoardInterface.CorrectionID.Sampler_FilterPhase)
									? strs.Take(7).ToArray() : strs.Take(6).ToArray();
								var bottomStrs = strs.Skip((id == ScopeBoardInterface.CorrectionID.Sampler_FilterGain || id == ScopeBoardInterface.CorrectionID.Sampler_FilterPhase)
									? 7 : 6).Where(x => !string.IsNullOrEmpty(x)).ToArray();

								var coefficient = Math.Pow(10.0, 8.0);
								// Body values are rounded to 9 decimals, then scaled by 10^8 and
								// truncated. For example, "0.5" becomes "50000000".
								var bottomValues = bottomStrs.Select(s => ((long)(Math.Round(double.Parse(s), 9) * coefficient)).ToString()).ToList();

								// Short bodies are padded with "0" up to 256 values (gain and
								// phase) or 512 values (taps). For example, a gain row with 200
								// values gets 56 zeros. Longer bodies are left as they are.
								var bottomListSize = (id == ScopeBoardInterface.CorrectionID.Sampler_FilterGain || id == ScopeBoardInterface.CorrectionID.Sampler_FilterPhase) ? 256 : 512;
								if (bottomValues.Count < bottomListSize)
								{
									bottomValues.AddRange(Enumerable.Repeat("0", bottomListSize - bottomValues.Count));
								}

								// The header and the converted body are joined and split again, so
								// the normal parsing below treats the row like any other.
								strs = (string.Join(",", topStrs) + "," + string.Join(",", bottomValues.ToArray())).Split(',');
							}

							long[] rawDatas;
							try
							{
								var styles = (NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent);
								// These styles accept a sign, a decimal point and an exponent, so
								// "1.0" or "1E3" parse as whole numbers. A value with a non-zero
								// fraction, or one outside the long range, fails.
								rawDatas = Array.ConvertAll(strs, s => Int64.Parse(s, styles));
							}
							catch
							{
								// longに変換できない値が入っていたら
								return list = new List<long[]>();
							}
							// [0:補正ID, 1:識別Flag, 2:ポート/チャネル, 3:ファイバー, 4:レンジ, 5:波長, 6:レート]
							var flagType = (CorrectionDataFlag)rawDatas[1];
							// The flag at index 1 is removed from the row before it is sent on.
							var args = rawDatas.ToList();
							args.RemoveAt(1);

							// ScopeEmuの仕様
							if (flagType == CorrectionDataFlag.SetChannel)
							{
								// For flagged rows, the channel button index is inserted at
								// position 2. For example, [id, flag, p, f] becomes [id, p,
								// button, f].
								args.Insert(2, GetSelectChannel(id, (Scope.Channel)channelNumber));
							}

							list.Add(args.ToArray());
						}
					}

					return list;
				}
				catch
				{
					// Any other failure, such as a missing file or a first token that is not an
					// integer, also yields an empty list.
					return new List<long[]>(0);
				}
			}
		}
	}
}
