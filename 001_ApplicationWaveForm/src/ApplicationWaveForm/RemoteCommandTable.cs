/*
 * Builds the lookup array that maps a host command number, which is an index into
 * RemoteCommandTable, to a command together with its item or format arguments and a channel
 * selector. The static constructor runs once and walks every CommandNumbers value. It expands each
 * value over up to three dimensions: the items from GetCommandItems, five output formats when the
 * name contains "OutputFormat", and the channel types from GetCommandChannelTypes. Entries are
 * appended in enum order with the channel varying fastest, so adding an enum member or changing an
 * item list shifts the index of every later command.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ApplicationWaveForm
{
	partial class RemoteCommands
	{
		/// <summary>
		/// ホストのコマンド番号 (RemoteCommandTable の添字) からコマンドとチャネルを引くテーブルを作る
		/// コマンド名の並び: "～ChannelCmd" は CHA～CHD の4番号、"～ALLCmd" は ALL、チャネル指定を省略した "～Cmd" は ACTIVE、
		/// チャネルを持たないコマンドは NOUSE。項目・出力フォーマット・補正ID などを取るコマンドは、その値ごとに番号を持つ
		/// (Item1 = 項目、Item2 = 出力フォーマット。項目が固定のコマンドは Item1 = 出力フォーマット)
		/// </summary>
		static RemoteCommands()
		{
			var table = new List<RemoteCommand>();
			// The five fetch output formats, in this fixed order. A command with N items,
			// "OutputFormat" in its name and the four channels gets N×5×4 consecutive entries.
			var formats = new[] { FetchOutputFormatType.Current, FetchOutputFormatType.Average, FetchOutputFormatType.StdDev, FetchOutputFormatType.Min, FetchOutputFormatType.Max }.Select(format => (int)format).ToArray();

			foreach (CommandNumbers number in Enum.GetValues(typeof(CommandNumbers)))
			{
				// The member's name alone drives the expansion, so renaming a member can change
				// how many entries it produces.
				var name = number.ToString();
				var items = GetCommandItems(name);
				// Commands without "OutputFormat" iterate over one placeholder format of 0.
				var outputFormats = name.Contains("OutputFormat") ? formats : new[] { 0 };

				// A null item list still loops once with item 0, so a command without items gets
				// one entry per format and channel type.
				foreach (var item in items ?? new[] { 0 })
				{
					foreach (var format in outputFormats)
					{
						foreach (var type in GetCommandChannelTypes(name))
						{
							// Without items, the format moves into the first argument slot after
							// the number, which matches the rule that Item1 is the output format
							// when the item is fixed.
							if (items == null)
							{
								table.Add(new RemoteCommand(number, format, 0, 0, (int)type));
							}
							else
							{
								table.Add(new RemoteCommand(number, item, format, 0, (int)type));
							}
						}
					}
				}
			}

			// The size is taken from the finished array, so valid host indexes run from 0 to
			// RemoteCommandTableSize − 1.
			RemoteCommandTable = table.ToArray();
			RemoteCommandTableSize = RemoteCommandTable.Length;
		}

		/// <summary>
		/// コマンドが取る項目 (Item1) の値。項目を取らないコマンドは null
		/// </summary>
		private static int[] GetCommandItems(string name)
		{
			IEnumerable<int> items = null;

			// The branches are tested in order and the first match wins, so a name that contains
			// several of these keys gets the items of the earliest branch.
			if (name.Contains("ResultAmplitude"))
			{
				// Amplitude commands take the NRZ fetch items followed by the PAM4 amplitude/time
				// items, and Distinct drops the values the two lists share.
				items = Scope.NRZAmplitudeItemsForFetch.Concat(Scope.PAM4AmplitudeTimeItems).Distinct().Cast<int>();
			}
			else if (name.Contains("ResultTime"))
			{
				items = Scope.NRZTimeItems.Cast<int>();
			}
			else if (name.Contains("ResultJitter"))
			{
				items = Scope.JitterHistogramItems.Cast<int>();
			}
			else if (name.Contains("AJITterAdvancedJitter"))
			{
				items = Scope.JitterPatternSearchItems.Cast<int>();
			}
			else if (name.Contains("MaskNRZPosition"))
			{
				items = Enum.GetValues(typeof(CMaskTestResults.MaskTestResults)).Cast<int>();
			}
			else if (name.StartsWith("CONFigureMEASureCONVolveFILE") || name.StartsWith("CONFigureMEASureCONVolveMODE") ||
			         name.StartsWith("CONFigureMEASureCONVolvePORDer") || name.StartsWith("CONFigureMEASureCONVolveFMODel"))
			{
				items = Enum.GetValues(typeof(Scope.DeEmbeddingNumber)).Cast<int>();
			}
			else if (name.StartsWith("CONFigureMEASureConfigureMeasAmptime"))
			{
				items = Enum.GetValues(typeof(ConfigureMeasAmptimeItem)).Cast<int>();
			}
			else if (name.Contains("ADJustCorrection"))
			{
				items = Enum.GetValues(typeof(ScopeBoardInterface.CorrectionID)).Cast<int>();
			}

			// The sequence is materialised because the caller both tests it for null and iterates
			// it once per output format.
			return items == null ? null : items.ToArray();
		}

		/// <summary>
		/// コマンド名からチャネル指定 (OmitOpe) の値を求める
		/// </summary>
		private static Scope.ChannelType[] GetCommandChannelTypes(string name)
		{
			// Any name containing "Channel" expands to the four per-channel entries, CHA, CHB, CHC
			// and CHD, in that order.
			if (name.Contains("Channel"))
			{
				return new[] { Scope.ChannelType.CHA, Scope.ChannelType.CHB, Scope.ChannelType.CHC, Scope.ChannelType.CHD };
			}

			// Every occurrence of "ALL" is tried. The name counts as an ALL command only when
			// replacing that occurrence with "Channel" yields another defined CommandNumbers name,
			// so "ALL" appearing inside an unrelated word does not count.
			for (int index = name.IndexOf("ALL"); index >= 0; index = name.IndexOf("ALL", index + 1))
			{
				if (Enum.IsDefined(typeof(CommandNumbers), name.Remove(index, 3).Insert(index, "Channel")))
				{
					return new[] { Scope.ChannelType.ALL };
				}
			}

			// チャネル指定を省略したコマンド: 同じ位置に Channel を挟んだコマンドがある
			for (int index = 0; index <= name.Length - 3; index++)
			{
				// "Channel" is inserted at each position up to three characters before the end.
				// For example, "XyzCmd" (length 6) gets an insertion at index 3, and if
				// "XyzChannelCmd" is defined the command is ACTIVE.
				if (Enum.IsDefined(typeof(CommandNumbers), name.Insert(index, "Channel")))
				{
					return new[] { Scope.ChannelType.ACTIVE };
				}
			}

			// Reached only by names that have neither a Channel nor an ALL counterpart.
			return new[] { Scope.ChannelType.NOUSE };
		}
	}
}
