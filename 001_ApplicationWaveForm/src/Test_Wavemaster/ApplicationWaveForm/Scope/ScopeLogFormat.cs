/*
 * Static helpers that write scope measurement state from a ScopeModel into text logs and binary
 * streams, and read parts of those logs back into the model. Writers emit a section marker such as
 * "[Sampling Condition]" or "Waveform", followed by per-channel blocks that start with the short
 * channel header. The matching readers skip forward to that marker, then parse the channel blocks,
 * so marker strings and GetShortChannelHeader must stay identical on both sides. Per-channel loops
 * over the model skip channels whose Data[ch].Exist is false, and the readers return the flags of
 * the channels they filled. The public and internal result writers combine the private NoHeader
 * helpers in a fixed order under "[Setups]" and "[Results]" lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
	public class ScopeLogFormat
	{
		/// <summary>
		/// Produces "Ch " plus the channel's text. Readers find channel blocks with StartsWith on
		/// this exact string, so changing it stops them from matching files written with the
		/// current text.
		/// </summary>
		public static string GetShortChannelHeader(Scope.Channel channel)
		{
			return "Ch " + channel;
		}
		/// <summary>
		/// Long form, used only in the title line of the histogram result sections.
		/// </summary>
		public static string GetLongChannelHeader(Scope.Channel channel)
		{
			return "Channel " + channel;
		}

		/// <summary>
		/// For each requested existing channel, writes the header line and then name/value pairs
		/// joined by Delimiter. ReadSampleCountAverage accepts a pair only when splitting yields
		/// exactly two fields, so a value containing a delimiter character ends that channel's
		/// block on reading.
		/// </summary>
		internal static void WriteSampleCountAverage(StreamWriter textWriter, string Delimiter, ScopeModel Model, Scope.Channels channels = Scope.Channels.AllChannels)
		{
			// Must match the exact line that ReadSampleCountAverage searches for.
			textWriter.WriteLine("[Sampling Condition]");
			foreach (var ch in channels.ToChannelList())
			{
				if (Model.Data[ch].Exist)
				{
					textWriter.WriteLine(GetShortChannelHeader(ch));
					textWriter.WriteLine("TotalSampleCount" + Delimiter + Model.Result[ch].TotalSampleCount);
					textWriter.WriteLine("TotalWaveformCount" + Delimiter + Model.Result[ch].TotalWaveformCount);
					textWriter.WriteLine("TotalActualSampleCount" + Delimiter + Model.Result[ch].TotalActualSampleCount);
                    textWriter.WriteLine("TotalPatternCount" + Delimiter + Model.Result[ch].TotalPatternCount);
                    // Only the non-equalized average is written; on load the reader copies it into
                    // both equalizer slots.
                    textWriter.WriteLine("SamplingDataAverage" + Delimiter + Model.Result[ch][Scope.ReferenceEqualizer.Off].SamplingDataAverage);
					textWriter.WriteLine("Scale" + Delimiter + Model.Data[ch].Scale);
					textWriter.WriteLine("Offset" + Delimiter + Model.Data[ch].ScaleOffset);
				}
			}
		}

		/// <summary>
		/// First discards lines up to the exact section marker; without one the stream is consumed
		/// and None is returned. Then each line starting with "Ch" is tested against the requested
		/// existing channels. The first channel whose header prefixes the line and is not yet read
		/// takes the following key/value lines, until a line that is not a known two-field pair.
		/// The outer loop runs to the end of the stream, past the section. The result flags name
		/// every channel whose block was entered, even when it held no pairs.
		/// </summary>
		internal static Scope.Channels ReadSampleCountAverage(StreamReader textReader, string Delimiter, ScopeModel Model, Scope.Channels channels = Scope.Channels.AllChannels)
		{
			// Records each channel once, so a second block for the same channel is ignored rather
			// than overwriting the first.
			Scope.Channels readedChannels = Scope.Channels.None;
			while (!textReader.EndOfStream)
			{
				string buffer = textReader.ReadLine();
				if (buffer == "[Sampling Condition]")
				{
					break;
				}
			}

			// Each character of Delimiter becomes a separate split character, so a multi-character
			// delimiter splits on any of its characters.
			char[] csv = Delimiter.ToCharArray();
			while (!textReader.EndOfStream)
			{
				string buffer = textReader.ReadLine();
				if (buffer.StartsWith("Ch"))
				{
					foreach (var ch in channels.ToChannelList())
					{
						if (Model.Data[ch].Exist)
						{
							if (buffer.StartsWith(GetShortChannelHeader(ch)) && (readedChannels.HasFlag(ch.ToChannels()) == false))
							{
								readedChannels |= ch.ToChannels();
								while (!textReader.EndOfStream)
								{
									buffer = textReader.ReadLine();
									// With Delimiter "," the line "TotalSampleCount,1200" splits
									// into two fields and sets TotalSampleCount to 1200. A
									// non-numeric value makes Parse throw, which leaves this
									// method and reaches the caller.
									string[] record = buffer.Split(csv);
									if (record != null && record.Length == 2)
									{
										if (record[0] == "TotalSampleCount")
										{
											Model.Result[ch].TotalSampleCount = long.Parse(record[1]);
                                            // continue keeps reading pairs for the same channel;
                                            // only an unmatched line reaches the break below.
                                            continue;
                                        }
										else if (record[0] == "TotalWaveformCount")
										{
											Model.Result[ch].TotalWaveformCount = int.Parse(record[1]);
											continue;
                                        }
										else if (record[0] == "TotalActualSampleCount")
										{
											Model.Result[ch].TotalActualSampleCount = long.Parse(record[1]);
											continue;
                                        }
                                        else if (record[0] == "TotalPatternCount")
                                        {
                                            Model.Result[ch].TotalPatternCount = int.Parse(record[1]);
                                            continue;
                                        }
                                        else if (record[0] == "SamplingDataAverage")
										{
											// (Notice) Non Equalized のValueで固定 (旧仕様との互換性のため)
											Model.Result[ch][Scope.ReferenceEqualizer.Off].SamplingDataAverage = double.Parse(record[1]);
											Model.Result[ch][Scope.ReferenceEqualizer.On].SamplingDataAverage = double.Parse(record[1]);
											continue;
										}
									}
									// A line with another field count or an unknown key ends this
									// channel's block. It stays in buffer for the check that
									// follows.
									break;
								}
								// A terminating line that starts with "Ch" is kept and tested by
								// the channels still left in this foreach. Any other line ends the
								// foreach, so the outer loop reads on.
								if (!buffer.StartsWith("Ch"))
								{
									break;
								}
							}
						}
					}
				}
			}
			return readedChannels;
		}

		/// <summary>
		/// Skips to a line starting with "Amplitude/Time" and ending with "Measurement". That
		/// matches the titles written by WriteAmpTimeResults and WriteAmpTimeMaskTestResults, but
		/// not the histogram variant, whose title ends with a channel tag. Then, for each requested
		/// existing channel in list order, it reads forward to a line starting with "Outer OMA",
		/// the delimiter and the channel header. Reading never rewinds, so the rows must appear in
		/// the same channel order. A channel with no such row consumes the rest of the stream and
		/// keeps its default.
		/// </summary>
		internal static Scope.Channels ReadOuterOMA(StreamReader textReader, string Delimiter, ScopeModel Model, Scope.Channels channels = Scope.Channels.AllChannels)
		{
			Scope.Channels readedChannels = Scope.Channels.None;
			string buffer;
			while (!textReader.EndOfStream)
			{
				buffer = textReader.ReadLine();
				if (buffer.StartsWith("Amplitude/Time") && buffer.EndsWith("Measurement"))
				{
					break;
				}
			}

			char[] csv = Delimiter.ToCharArray();
			foreach (var ch in channels.ToChannelList())
			{
				if (Model.Data[ch].Exist)
				{
					if (!readedChannels.HasFlag(ch.ToChannels()))
					{
						// Default used when no row is found. Example: YTop 100 gives 70, which is
						// stored below as 71.
						double totalPatternLock = Model[ch].YTop * 0.7;	// マージンをもってパターンカウントを決める
						string header = "Outer OMA" + Delimiter + GetShortChannelHeader(ch);
						while (!textReader.EndOfStream)
						{
							buffer = textReader.ReadLine();
							if (buffer.StartsWith(header))
							{
								// Removes the prefix and keeps the first remaining field. Example
								// with ",": header + ",152.3,150.0" becomes "152.3,150.0", and
								// 152.3 is parsed.
								buffer = buffer.Replace(header + Delimiter, string.Empty);
								// TryParse sets the value to 0 on failure, replacing the YTop
								// default, and the channel is still marked as read.
								double.TryParse(buffer.Split(csv)[0], out totalPatternLock);
								readedChannels |= ch.ToChannels();
								break;
							}
						}
						foreach (var re in Scope.ReferenceEqualizerArray)
						{
							// Every equalizer setting gets the same counts: level Three holds the
							// parsed value plus one (152.3 becomes 153.3), level Zero holds 1, and
							// both have a measurement count of 1.
							Model.Result[ch][re][Scope.PAM4Level.Three].OuterOMA.TotalPatternLock = totalPatternLock + 1;
							Model.Result[ch][re][Scope.PAM4Level.Three].OuterOMA.MeasurementCount = 1;
							Model.Result[ch][re][Scope.PAM4Level.Zero].OuterOMA.TotalPatternLock = 1;
							Model.Result[ch][re][Scope.PAM4Level.Zero].OuterOMA.MeasurementCount = 1;
                        }
					}
				}
			}
			return readedChannels;
		}

		/// <summary>
		/// The array is indexed by (int)ch, so it needs an entry at every requested channel's
		/// index. A null entry skips the channel. An empty array writes its header with no data
		/// line.
		/// </summary>
		internal static void WriteMultiAutoScaleSampleDatas(StreamWriter textWriter, string Delimiter, double[][] sortSampleData_ChArray, Scope.Channels channels = Scope.Channels.AllChannels)
		{
			textWriter.WriteLine("[Sample Data(1UI Sorted)]");
			foreach (var ch in channels.ToChannelList())
			{
				double[] sampleData = sortSampleData_ChArray[(int)ch];
				if (sampleData != null)
				{
					textWriter.WriteLine(GetShortChannelHeader(ch));
					for (int i = 0; i < sampleData.Length; i++)
					{
						double sample = sampleData[i];
						// Two decimals, e.g. 0.126 is written as "0.13". The delimiter goes
						// between values, and the line break comes after the last one.
						textWriter.Write(sample.ToString("F2"));
						if (i < sampleData.Length - 1)
						{
							textWriter.Write(Delimiter);
						}
						else
						{
							textWriter.WriteLine();
						}
					}						 
				}
			}
		}

		/// <summary>
		/// The layout is an 8-byte version, the serialized bytes, then one information byte.
		/// BinaryWriter.Write(byte[]) adds no length prefix, so the payload length can only be
		/// recovered as the file length minus those 9 bytes. FileMode.CreateNew throws if the file
		/// already exists.
		/// </summary>
		internal static void SaveSettingData(string filename, ScopeModel Model)
		{
			long defalutSettingFileVersion;
			byte settingInformation;
			byte[] settingBytes = ScopeSerialization.SettingSerialize(Model, out defalutSettingFileVersion, out settingInformation);
			using (var fs = new FileStream(filename, FileMode.CreateNew))
			using (var binWriter = new BinaryWriter(fs))
			{
				binWriter.Write(defalutSettingFileVersion);
				binWriter.Write(settingBytes);
				binWriter.Write(settingInformation);
			}
		}

		#region PreEqualizerResult
		/// <summary>
		/// Writes fixed "Name:value" lines that ignore any delimiter, with one threshold line per
		/// entry of levels. Taps are written only when non-null, using default formatting instead
		/// of "0.00". A second section, "[Original Amplitude]", follows in the same call.
		/// </summary>
		public static void WritePreEqualizerResult(StreamWriter textWriter, PreEqualizerResult preResult, double[] levels, double[] taps)
		{
			textWriter.WriteLine("[PreEqualizer Detail]");
            textWriter.WriteLine(string.Format("Center UI:{0}", preResult.CenterUI.ToString("0.00")));
			for (int i = 0; i < levels.Length; i++)
			{
				textWriter.WriteLine(string.Format("Eye Levels Threshold[{0}]:{1}", i, levels[i].ToString("0.00")));
			}
			textWriter.WriteLine(string.Format("Pattern Lock P0:{0}", preResult.P0.ToString("0.00")));
			textWriter.WriteLine(string.Format("Pattern Lock P3:{0}", preResult.P3.ToString("0.00")));
			if (taps != null)
			{
                for (int i = 0; i < taps.Length; i++)
                {
                    textWriter.WriteLine(string.Format("pre taps[{0}]:{1}", i, taps[i]));
                }
            }
			textWriter.WriteLine("[Original Amplitude]");
            textWriter.WriteLine(string.Format("Amplitude Peak to Peak:{0}", preResult.PixelPP.ToString("0.00")));
			textWriter.WriteLine(string.Format("Amplitude Min         :{0}", preResult.PixelMin.ToString("0.00")));
		}
		#endregion

		#region CaptureData
		/// <summary>
		/// One value per line with default formatting; a null sequence writes nothing.
		/// </summary>
		public static void WriteCaptureData(StreamWriter textWriter, IEnumerable<double> patternData)
		{
			if (patternData == null)
			{
				return;
			}
			foreach (var x in patternData)
			{
				textWriter.WriteLine(x.ToString());
			}
		}
		#endregion

		#region DCA Format
		/// <summary>
		/// Writes a "key, value" header block and then one value per line after "Data, ". A null
		/// collection writes nothing at all, not even the header. ICollection is required because
		/// Points needs the count before the values are enumerated.
		/// </summary>
		internal static void WriteDCAFormatData(StreamWriter textWriter, ICollection<double> patternData, ScopeData Data, ScopeResult result, Scope.Channel channel)
		{
			if (patternData == null)
			{
				return;
			}
			FilterParameter filterParam = new FilterParameter(Data[channel].Filter, Data[channel].Bandwidth);
			textWriter.WriteLine("File Format, WaveformPattern");
			textWriter.WriteLine("Format Version, 2");
			textWriter.WriteLine("Instrument, MP2110A");
			// MP2110はFWVersionが非公開なのでダミーを入れる
			textWriter.WriteLine("SwVersion, ");
			textWriter.WriteLine("SerialNumber, ");
			textWriter.WriteLine("Date, {0:M/d/yyyy H:mm:ss \"GMT\"zzz}", DateTime.Now); // 例 5/30/2017 21:43:03 GMT+09:00
			textWriter.WriteLine();
			textWriter.WriteLine("Source Name, F1: TDECQ[1A]");
			textWriter.WriteLine();
			// Count of the values written below, so the header and the data rows agree.
			textWriter.WriteLine("Points, {0}", patternData.Count);
			textWriter.WriteLine("Signal Type, {0}", Data[channel].SignalType);
			// Passes two rates derived from DataRate: DataRate*1000, and that times SamplesPerUI/2
			// (e.g. 26.5625 gives 26562.5 and, with 16 samples per UI, 212500). The averaging
			// count is clamped to at least 1, so a zero count is never passed on. The noise is
			// scaled by the attenuation gain and divided by 1e6, like the data rows.
			textWriter.WriteLine("Channel Noise, {0}", Data[channel].CalcScopeNoiseBeforeCeqWithoutAttFunc(filterParam, (double)(Data.DataRate * 1000), (double)(Data.DataRate * 1000 * Data.SamplesPerUI / 2), Math.Max(result[channel].AverageLoopCount, 1)) * Data[channel].ExternalAttenuationGain / 1e6);
			// The 112 GBd check runs first, then the 53 GBd check. Any other filter falls back to
			// 25781250000.
			textWriter.WriteLine("Symbol Rate (Baud), {0}", ScopeChannelData.Is112GBdDigitalFilter(filterParam) ? 112500000000L : ScopeChannelData.Is53GBdDigitalFilter(filterParam) ? 53125000000L : 25781250000L);
			textWriter.WriteLine("Samples/UI, {0}", Data.CaptureDataSamplesPerUI);
			textWriter.WriteLine("Pattern Length, {0}", Data.PatternLength);
			textWriter.WriteLine("X Units, Second");
			textWriter.WriteLine("Y Units, Watt");
			textWriter.WriteLine("Data, ");
			foreach (var x in patternData)
			{
				// Each value is divided by 1e6, e.g. 350 is written as 0.00035.
				textWriter.WriteLine((x / 1e6).ToString());
			}
		}
		#endregion

		#region SamplingData Pixel
		/// <summary>
		/// The optional header is a line break, "Waveform", and a dimensions line, "4x3" when
		/// Delimiter is a space or "4,3" with ",". An optional channel line follows, then height
		/// rows of width values. The buffer is indexed [w,h], so its first dimension is the column.
		/// Explicit "\r\n" keeps line endings fixed regardless of the writer's NewLine setting.
		/// </summary>
		public static void WritePixelDBText(StreamWriter textWriter, string Delimiter, string channelHeader, int[,] PixelDBBuffer, bool isWaveFormHeader)
		{
			int width = PixelDBBuffer.GetLength(0);
			int height = PixelDBBuffer.GetLength(1);
			if (isWaveFormHeader)
			{
				// The leading break makes "Waveform" a line of its own, which ReadPixelDBText
				// compares exactly.
				textWriter.Write("\r\n" + "Waveform" + "\r\n");
				if (Delimiter == " ")
				{
					textWriter.Write(width + "x");
					textWriter.Write(height + "\r\n");
				}
				else
				{
					textWriter.Write(width + Delimiter);
					textWriter.Write(height + "\r\n");
				}
			}
			if (channelHeader != null)
			{
				textWriter.Write(channelHeader + "\r\n");
			}
			for (int h = 0; h < height; h++)
			{

				for (int w = 0; w < width; w++)
				{
					int sample = PixelDBBuffer[w, h];
					string data = sample.ToString();
					if (w < width - 1)
					{
						data += Delimiter;
					}
					else
					{
						data += "\r\n";
					}
					textWriter.Write(data);
				}
			}
		}

		/// <summary>
		/// Under RunDrawTaskLock, each existing channel's pixel grid for its displayed equalizer is
		/// cloned. The lock is released before any text is written, so writing does not hold it.
		/// Only the first written channel gets the "Waveform" header and dimensions line. The
		/// reader applies those dimensions to every channel, so all grids must share one size.
		/// </summary>
		internal static void WritePixelDBText(StreamWriter textWriter, string Delimiter, ScopeModel Model, Scope.Channels channels = Scope.Channels.AllChannels)
		{
			bool isWaveFormHeader = true;
			// Slots are indexed by (int)ch; channels that are not requested or not present stay
			// null and are skipped below.
			int[][,] SamplingPixel_ChArray = new int[Scope.ChannelArray.Length][,];
			string[] channelHeader_ChArray = new string[Scope.ChannelArray.Length];
			lock (Model.Data.RunDrawTaskLock)
			{
				foreach (var ch in channels.ToChannelList())
				{
					if (Model.Data[ch].Exist)
					{
						var re = Model[ch].DisplayEqualizerWaveform;
						var header = GetShortChannelHeader(ch);
						if (re == Scope.ReferenceEqualizer.On)
						{
							header += "(Equalized)";
						}
						else
						{
							header += "(Non Equalized)";
						}
						channelHeader_ChArray[(int)ch] = header;
						// Cloning an int[,] copies every element, so later drawing cannot change
						// the snapshot while it is written.
						SamplingPixel_ChArray[(int)ch] = (int[,])Model.Result[ch][re].SamplingPixelData.Clone();
					}
				}
			}
			foreach (var ch in channels.ToChannelList())
			{
				var SamplingPixel_Array = SamplingPixel_ChArray[(int)ch];
				if (SamplingPixel_Array != null)
				{
					WritePixelDBText(textWriter, Delimiter, channelHeader_ChArray[(int)ch], SamplingPixel_Array, isWaveFormHeader);
					isWaveFormHeader = false;
				}
			}
		}

		/// <summary>
		/// Writes the grid size once. Then, for each existing channel, it writes the channel index
		/// as an int and Width×Height ints, row by row with h as the outer loop. This reads the
		/// data[w,h] of the model directly, so each grid must be at least SamplingDataSize in both
		/// dimensions.
		/// </summary>
		internal static void WritePixelDBBinary(BinaryWriter binWriter, ScopeModel Model, Scope.Channels channels = Scope.Channels.AllChannels)
		{
			binWriter.Write(Scope.SamplingDataSize.Width);
			binWriter.Write(Scope.SamplingDataSize.Height);
			foreach (var ch in channels.ToChannelList())
			{
				if (Model.Data[ch].Exist)
				{
					binWriter.Write((int)ch);
					Scope.ReferenceEqualizer re = Model[ch].DisplayEqualizerWaveform;
					var data = Model.Result[ch][re].SamplingPixelData;
					for (int h = 0; h < Scope.SamplingDataSize.Height; h++)
					{
						for (int w = 0; w < Scope.SamplingDataSize.Width; w++)
						{
							int sample = data[w, h];
							binWriter.Write(sample);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns one slot per channel index, left null for channels not found. A missing
		/// "Waveform" line, a missing dimensions line or unparsable dimensions returns all slots
		/// null. Each "Ch" line (e.g. "Ch X(Equalized)" also matches by prefix) fills the first
		/// requested channel whose slot is still empty. Convert.ToInt32 throws on a non-numeric
		/// field, and a row shorter than width throws an index exception.
		/// </summary>
		internal static int[][,] ReadPixelDBText(StreamReader textReader, string Delimiter, Scope.Channels channels = Scope.Channels.AllChannels)
		{
			int[][,] PixelDBBuffer_ChArray = new int[Scope.ChannelArray.Length][,];
			while (!textReader.EndOfStream)
			{
				string buffer = textReader.ReadLine();
				if (buffer == "Waveform")
				{
					break;
				}
			}

			char[] csv = Delimiter.ToCharArray();
			// The marker was the last line or was never found, so no dimensions can follow.
			if (textReader.EndOfStream)
			{
				return PixelDBBuffer_ChArray;
			}

			int width, height;

			string bf = textReader.ReadLine();
			string[] record;
			// Mirrors the writer: a space delimiter uses "x" between width and height.
			if (Delimiter == " ")
			{
				record = bf.Split('x');
			}
			else
			{
				record = bf.Split(csv);
			}
			if (record != null && record.Length == 2)
			{
				if (int.TryParse(record[0], out width) == false)
				{
					return PixelDBBuffer_ChArray;
				}
				if (int.TryParse(record[1], out height) == false)
				{
					return PixelDBBuffer_ChArray;
				}
			}
			else
			{
				return PixelDBBuffer_ChArray;
			}

			while (!textReader.EndOfStream)
			{
				bf = textReader.ReadLine();
				
				if (bf.StartsWith("Ch"))
				{
					foreach (var ch in channels.ToChannelList())
					{
						if (bf.StartsWith(GetShortChannelHeader(ch)) && PixelDBBuffer_ChArray[(int)ch] == null)
						{					
							int[,] samplingPixelData = new int[width, height];
							int h;
							for (h = 0; !textReader.EndOfStream && h < height; h++)
							{
								bf = textReader.ReadLine();
								record = bf.Split(csv);
								for (int w = 0; w < width; w++)
								{
									samplingPixelData[w, h] = Convert.ToInt32(record[w]);
								}
							}
							// Fewer rows than height only happens when the stream ends, so the
							// partial grid is discarded. The outer loop then stops at end of
							// stream.
							if (h != height)
							{
								break;
							}
							PixelDBBuffer_ChArray[(int)ch] = samplingPixelData;
							break;
						}
					}
				}
			}
			return PixelDBBuffer_ChArray;
		}
		#endregion

		#region  AmpTimeResults, MaskTestResults, HistogramResults, AmpTimeMaskTestResults, AmpTimeHistogramResults

		/// <summary>
		/// The title line is one that ReadOuterOMA can locate; result rows come after the
		/// per-channel equalizer lines.
		/// </summary>
		internal static void WriteAmpTimeResults(StreamWriter textWriter, string Delimiter, ScopeModel Model)
		{
			textWriter.Write("Amplitude/Time Measurement" + "\r\n");
			WriteAmpTimeEqualizedHeader(textWriter, Delimiter, Model);
			textWriter.Write("[Results]" + "\r\n");
			WriteAmpTimeResultsNoHeader(textWriter, Delimiter, Model);
		}

		internal static void WriteMaskTestResults(StreamWriter textWriter, string Delimiter, ScopeModel Model)
		{
			textWriter.Write("Mask Measurement" + "\r\n");
			textWriter.Write("[Setups]" + "\r\n");
			WriteMaskTestSetupsNoHeader(textWriter, Delimiter, Model);
			textWriter.Write("[Results]" + "\r\n");
			WriteMaskTestResultsNoHeader(textWriter, Delimiter, Model);
		}

		/// <summary>
		/// The inner histogram channel's displayed equalizer is read once and used for both the
		/// title tag and the result values, so they agree.
		/// </summary>
		internal static void WriteHistogramResults(StreamWriter textWriter, string Delimiter, ScopeModel Model)
		{
			Scope.Channel innerHistogramChannel = Model.Data.InnerHistogramChannel;
			Scope.ReferenceEqualizer histogramEqualized = Model[innerHistogramChannel].DisplayEqualizerWaveform;
			textWriter.Write("Histogram Measurement" + " - " + GetLongChannelHeader(innerHistogramChannel));
			if (histogramEqualized == Scope.ReferenceEqualizer.On)
			{
				textWriter.Write("(Equalized)");
			}
			else
			{
				textWriter.Write("(Non Equalized)");
			}
			textWriter.Write("\r\n");
			textWriter.Write("[Setups]" + "\r\n");
			WriteHistogramSetupsNoHeader(textWriter, Delimiter, Model);
			textWriter.Write("[Results]" + "\r\n");
			WriteHistogramResultsNoHeader(textWriter, Delimiter, Model, histogramEqualized);
		}

		/// <summary>
		/// Both result helpers write under a single "[Results]" line, amplitude/time rows first.
		/// </summary>
		internal static void WriteAmpTimeMaskTestResults(StreamWriter textWriter, string Delimiter, ScopeModel Model)
		{
			textWriter.Write("Amplitude/Time and Mask Measurement" + "\r\n");
			WriteAmpTimeEqualizedHeader(textWriter, Delimiter, Model);
			textWriter.Write("[Setups]" + "\r\n");
			WriteMaskTestSetupsNoHeader(textWriter, Delimiter, Model);
			textWriter.Write("[Results]" + "\r\n");
			WriteAmpTimeResultsNoHeader(textWriter, Delimiter, Model);
			WriteMaskTestResultsNoHeader(textWriter, Delimiter, Model);
		}

		internal static void WriteAmpTimeHistogramResults(StreamWriter textWriter, string Delimiter, ScopeModel Model)
		{
			Scope.Channel innerHistogramChannel = Model.Data.InnerHistogramChannel;
			Scope.ReferenceEqualizer histogramEqualized = Model[innerHistogramChannel].DisplayEqualizerWaveform;
			textWriter.Write("Amplitude/Time and Histogram Measurement" + " - " + GetLongChannelHeader(innerHistogramChannel));
			if (histogramEqualized == Scope.ReferenceEqualizer.On)
			{
				textWriter.Write("(Equalized)");
			}
			else
			{
				textWriter.Write("(Non Equalized)");
			}
			textWriter.Write("\r\n");
			WriteAmpTimeEqualizedHeader(textWriter, Delimiter, Model);
			textWriter.Write("[Setups]" + "\r\n");
			WriteHistogramSetupsNoHeader(textWriter, Delimiter, Model);
			textWriter.Write("[Results]" + "\r\n");
			WriteAmpTimeResultsNoHeader(textWriter, Delimiter, Model);
			WriteHistogramResultsNoHeader(textWriter, Delimiter, Model, histogramEqualized);
		}

		/// <summary>
		/// Covers every existing channel, not a requested subset, with one line each stating
		/// whether it shows the equalized waveform.
		/// </summary>
		private static void WriteAmpTimeEqualizedHeader(StreamWriter textWriter, string Delimiter, ScopeModel Model)
		{
			foreach (var ch in Scope.Channels.AllChannels.ToChannelList())
			{
				if (Model.Data[ch].Exist)
				{
					if (Model[ch].DisplayEqualizerWaveform == Scope.ReferenceEqualizer.On)
					{
						textWriter.Write(GetShortChannelHeader(ch) + "(Equalized)" + "\r\n");
					}
					else
					{
						textWriter.Write(GetShortChannelHeader(ch) + "(Non Equalized)" + "\r\n");
					}
				}
			}
		}

		/// <summary>
		/// Rows are grouped by item, then by channel: name, channel header, current, average, std
		/// dev, min and max, joined by Delimiter. Example: two existing channels and three NRZ
		/// items give six rows. PAM4 items are appended only when the signal type is set to PAM4.
		/// </summary>
		private static void WriteAmpTimeResultsNoHeader(StreamWriter textWriter, string Delimiter, ScopeModel Model)
		{
			Scope.Channels measChannels = Scope.Channels.None;
			foreach (var ch in Scope.ChannelArray)
			{
				if (Model.Data[ch].Exist)
				{
					measChannels |= ch.ToChannels();
				}
			}
			var targetChannelArray = measChannels.ToChannelList();
			// A lambda, so both item lists share the same channel list and row layout.
			var outPutProc =
				new Action<IEnumerable<Scope.MeasurementItemType>>
					(
						(itemTypes) =>
						{
							foreach (var itemType in itemTypes)
							{
								foreach (var ch in targetChannelArray)
									{
										var re = Model[ch].DisplayEqualizerWaveform;
										var results = Model.Result[ch][re];
										var item = results.Items[itemType];
										// string.Format with no arguments returns the header text
										// as is.
										string[] chLogFormat = { ScopeExtension.GetItemName(itemType, Model.Data, ch),
                                                                 string.Format(GetShortChannelHeader(ch)),
                                                                 item.GUIFormattedCurrent,
                                                                 item.GUIFormattedAverage,
                                                                 item.GUIFormattedStdDev,
                                                                 item.GUIFormattedMin,
                                                                 item.GUIFormattedMax };
										var logFormat = String.Join(Delimiter, chLogFormat);
										textWriter.Write(logFormat + "\r\n");
								}
							}
						}
					);
			
			outPutProc(Model.NRZAmplitudeTimeItems);
			if (Model.Data.IsSettingSignalTypePAM4())
			{
				outPutProc(Scope.PAM4AmplitudeTimeItems);
			}
		}

		private static void WriteMaskTestSetupsNoHeader(StreamWriter textWriter, string Delimiter, ScopeModel Model)
		{
			textWriter.Write("Current Mask" + Delimiter);
			textWriter.Write(Model.Data.EyeMask.LongName(Model.Data.MaskIndex) + "\r\n");
		}

		/// <summary>
		/// Only existing channels with mask testing enabled are listed. Each metric is a block over
		/// all listed channels, so rows are grouped by metric, then by channel.
		/// </summary>
		private static void WriteMaskTestResultsNoHeader(StreamWriter textWriter, string Delimiter, ScopeModel Model)
		{
			Scope.Channels measChannels = Scope.Channels.None;
			foreach (var ch in Scope.ChannelArray)
			{
				if ((Model.Data[ch].Exist) && (Model.Data[ch].MaskTestEnabled))
				{
					measChannels |= ch.ToChannels();
				}
			}
			var targetChannelArray = measChannels.ToChannelList();

			foreach (var ch in targetChannelArray)
			{
                textWriter.Write("Total Samples" + Delimiter + GetShortChannelHeader(ch) + Delimiter + Model.Result[ch].MaskTestResult.ToString(CMaskTestResults.MaskTestResults.TotalNumberOfSamples) + "\r\n");
			}
			foreach (var ch in targetChannelArray)
			{
                textWriter.Write("Total Waveforms" + Delimiter + GetShortChannelHeader(ch) + Delimiter + Model.Result[ch].MaskTestResult.ToString(CMaskTestResults.MaskTestResults.TotalNumberOfWaveforms) + "\r\n");
			}
			foreach (var ch in targetChannelArray)
			{
				textWriter.Write("Mask Margin" + Delimiter + GetShortChannelHeader(ch) + Delimiter + Model.Data[ch].MaskMargin.ToString("0.0") + "\r\n");
			}
			// Hit count or ratio is a single model-wide value repeated per channel; the margin
			// type picks which is written. A ratio of 0.00005 is written as "5.0E-05".
			foreach (var ch in targetChannelArray)
			{
				if (Model.Data.MaskMarginType == Scope.MarginType.HitCount)
				{
					textWriter.Write("Hit Count" + Delimiter + GetShortChannelHeader(ch) + Delimiter + Model.Data.HitCount.ToString() + "\r\n");
				}
				else
				{
					textWriter.Write("Hit Ratio" + Delimiter + GetShortChannelHeader(ch) + Delimiter + Model.Data.HitRatio.ToString("0.0E+00") + "\r\n");
				}
            }
			foreach (var ch in targetChannelArray)
			{
				textWriter.Write("Total Failed Samples" + Delimiter + GetShortChannelHeader(ch) + Delimiter + Model.Result[ch].MaskTestResult.ToString(CMaskTestResults.MaskTestResults.TotalFailedSamples) + "\r\n");
			}
			foreach (var ch in targetChannelArray)
			{
				textWriter.Write("Top Mask Failed Samples" + Delimiter + GetShortChannelHeader(ch) + Delimiter + Model.Result[ch].MaskTestResult.ToString(CMaskTestResults.MaskTestResults.TopMaskFailedSamples) + "\r\n");
			}
			foreach (var ch in targetChannelArray)
			{
				textWriter.Write("Center Mask Failed Samples" + Delimiter + GetShortChannelHeader(ch) + Delimiter + Model.Result[ch].MaskTestResult.ToString(CMaskTestResults.MaskTestResults.CenterMaskFailedSamples) + "\r\n");
			}
			foreach (var ch in targetChannelArray)
			{
				textWriter.Write("Bottom Mask Failed Samples" + Delimiter + GetShortChannelHeader(ch) + Delimiter + Model.Result[ch].MaskTestResult.ToString(CMaskTestResults.MaskTestResults.BottomMaskFailedSamples) + "\r\n");
			}
		}

		/// <summary>
		/// X markers are in ps with no decimals, or in UI with two decimals. Y markers are
		/// multiplied by 1000 and labelled uW for an optical channel, otherwise mV, e.g. 0.0123 is
		/// written as "12".
		/// </summary>
		private static void WriteHistogramSetupsNoHeader(StreamWriter textWriter, string Delimiter, ScopeModel Model)
		{
			if (Model.Data.HistogramAxis == Scope.HistogramAxis.Amplitude)
			{
				textWriter.Write("Axis Amplitude" + "\r\n");
			}
			else
			{
				textWriter.Write("Axis Time" + "\r\n");
			}
			string unit;
			if (Model.Data.TimeUnit == Scope.TimeUnit.Time)
			{
				unit = "ps";
				textWriter.Write("X1 Marker" + Delimiter + Model.Data.HistogramX1ps.ToString("0") + unit + "\r\n");
				textWriter.Write("X2 Marker" + Delimiter + Model.Data.HistogramX2ps.ToString("0") + unit + "\r\n");
			}
			else
			{
				unit = "UI";
				textWriter.Write("X1 Marker" + Delimiter + Model.Data.HistogramX1UI.ToString("0.00") + unit + "\r\n");
				textWriter.Write("X2 Marker" + Delimiter + Model.Data.HistogramX2UI.ToString("0.00") + unit + "\r\n");
			}
			string unit2 = Model.Data[Model.Data.InnerHistogramChannel].IsOptical ? "uW" : "mV";
			textWriter.Write("Y1 Marker" + Delimiter + (Model.Data.HistogramY1 * 1000).ToString("0") + unit2 + "\r\n");
			textWriter.Write("Y2 Marker" + Delimiter + (Model.Data.HistogramY2 * 1000).ToString("0") + unit2 + "\r\n");
		}

		/// <summary>
		/// After four summary lines, one "Hit Point Detail" row is written per pixel from the
		/// lower-pixel marker up to, but not including, the other marker. Labels step linearly
		/// between the marker values. Example: Y1 0.010 at pixel 100 and Y2 0.030 at pixel 200 give
		/// a start of 10 and a step of 0.2, with rows for pixels 100 to 199.
		/// </summary>
		private static void WriteHistogramResultsNoHeader(StreamWriter textWriter, string Delimiter, ScopeModel Model, Scope.ReferenceEqualizer histogramEqualized)
		{
			Scope.Channel innerHistogramChannel = Model.Data.InnerHistogramChannel;
			textWriter.Write("Mean" + Delimiter + Model.Result[innerHistogramChannel].HistogramResults[histogramEqualized].ToString(HistogramResultData.HistogramResultType.Mean) + "\r\n");
			textWriter.Write("Std Dev" + Delimiter + Model.Result[innerHistogramChannel].HistogramResults[histogramEqualized].ToString(HistogramResultData.HistogramResultType.StdDev) + "\r\n");
			textWriter.Write("P-P" + Delimiter + Model.Result[innerHistogramChannel].HistogramResults[histogramEqualized].ToString(HistogramResultData.HistogramResultType.PeakToPeak) + "\r\n");
			textWriter.Write("Hits" + Delimiter + Model.Result[innerHistogramChannel].HistogramResults[histogramEqualized].ToString(HistogramResultData.HistogramResultType.Hits) + "\r\n");

			var timeUnit = Model.Data.TimeUnit == Scope.TimeUnit.Time ? "ps" : "UI";
			var histogramUnit = Model.Data[innerHistogramChannel].IsOptical ? "uW" : "mV";

			textWriter.Write("Hit Point Detail\r\n");

			double histo_unit_value;
			double histo_unit_step;
			int histo_pixel_start;
			int histo_pixel_end;

			if (Model.Data.HistogramAxis == Scope.HistogramAxis.Amplitude) // Y
			{
				if (Model.Data.HistogramY1Pixel < Model.Data.HistogramY2Pixel)
				{
					histo_unit_value = Model.Data.HistogramY1 * 1000;
					histo_pixel_start = Model.Data.HistogramY1Pixel;
					histo_pixel_end = Model.Data.HistogramY2Pixel;
					// When both markers share a pixel, the division gives Infinity or NaN, but the
					// loop below then runs zero times.
					histo_unit_step = (Model.Data.HistogramY2 - Model.Data.HistogramY1) * 1000 / (histo_pixel_end - histo_pixel_start);
				}
				else
				{
					histo_unit_value = Model.Data.HistogramY2 * 1000;
					histo_pixel_start = Model.Data.HistogramY2Pixel;
					histo_pixel_end = Model.Data.HistogramY1Pixel;
					histo_unit_step = (Model.Data.HistogramY1 - Model.Data.HistogramY2) * 1000 / (histo_pixel_end - histo_pixel_start);
				}

				// Clamping only moves the pixel range into the grid; the starting label and step
				// were computed before it and are not changed.
				if (histo_pixel_start < 0)
				{
					histo_pixel_start = 0;
				}
				// With the exclusive loop bound, the highest pixel written after this clamp is
				// Height-2.
				if (histo_pixel_end >= Scope.SamplingDataSize.Height)
				{
					histo_pixel_end = Scope.SamplingDataSize.Height - 1;
				}
			}
			else
			{
				double X1;
				double X2;
				if (Model.Data.TimeUnit == Scope.TimeUnit.Time)
				{
					X1 = Model.Data.HistogramX1ps;
					X2 = Model.Data.HistogramX2ps;
				}
				else
				{
					X1 = Model.Data.HistogramX1UI;
					X2 = Model.Data.HistogramX2UI;
				}
				if (Model.Data.HistogramX1Pixel < Model.Data.HistogramX2Pixel)
				{
					histo_unit_value = X1;
					histo_pixel_start = Model.Data.HistogramX1Pixel;
					histo_pixel_end = Model.Data.HistogramX2Pixel;
					histo_unit_step = (X2 - X1) / (histo_pixel_end - histo_pixel_start);
				}
				else
				{
					histo_unit_value = X2;
					histo_pixel_start = Model.Data.HistogramX2Pixel;
					histo_pixel_end = Model.Data.HistogramX1Pixel;
					histo_unit_step = (X1 - X2) / (histo_pixel_end - histo_pixel_start);
				}
				if (histo_pixel_start < 0)
				{
					histo_pixel_start = 0;
				}
				if (histo_pixel_end >= Scope.SamplingDataSize.Width)
				{
					histo_pixel_end = Scope.SamplingDataSize.Width - 1;
				}
			}
			for (int histo_pixel = histo_pixel_start; histo_pixel < histo_pixel_end; histo_pixel++)
			{
				if (Model.Data.HistogramAxis == Scope.HistogramAxis.Amplitude)
				{
					textWriter.Write(histo_unit_value.ToString("0") + histogramUnit);
				}
				else
				{
					if (Model.Data.TimeUnit == Scope.TimeUnit.Time)
					{
						textWriter.Write(histo_unit_value.ToString("0") + timeUnit);
					}
					else
					{
						textWriter.Write(histo_unit_value.ToString("0.00") + timeUnit);
					}
				}

				long count;
				var lastHistogramData = Model.Result[innerHistogramChannel].HistogramResults[histogramEqualized].LastHistogramData;
				// Missing histogram data, or a pixel past its length, is reported as 0 hits
				// instead of failing.
				if (lastHistogramData != null && histo_pixel < lastHistogramData.Length)
				{
					count = lastHistogramData[histo_pixel];
				}
				else
				{
					count = 0;
				}
				textWriter.Write(Delimiter + count.ToString() + " Hits" + "\r\n");
				histo_unit_value += histo_unit_step;
			}
		}
		#endregion

		#region Log
		/// <summary>
		/// An empty title suppresses the title line, and all other lines are indented key/value
		/// pairs. On a 60GHz scope, the two calibration dates and the two temperatures each share
		/// one line. Trigger status gives FreeRunning priority over TriggerSettingWrong, then
		/// Triggered.
		/// </summary>
		internal static void WriteCalibrationLog(StreamWriter sw, string delimiter, ScopeModel model,
                                                 string title = "[Calibration Result]")
		{
			if (title != string.Empty)
			{
				// タイトルは任意指定
				sw.WriteLine(title);
			}
			sw.WriteLine(string.Format("    LastCalibrationDate{0}{1}", delimiter, model.Data.CalibrationDate));
            if (ScopeOptionManager.Instance.Is60GHzScope)
            {
                // 60GHzは150kHz校正と6000kHz校正が分離しているので、専用項目をすべて保存する
                sw.WriteLine(string.Format("    LastCalibrationDate(Judgment data){0}{1}{2}{3}", delimiter, model.Data.CalibrationDate_150kHz, delimiter, model.Data.CalibrationDate_6000kHz));
                sw.WriteLine(string.Format("    LastCalibrationTemparature{0}{1}{2}{3}", delimiter, model.Data.CalibrationTemperature, delimiter, model.Data.CalibrationTemperature_600kHz));
            }
            else
            {
                sw.WriteLine(string.Format("    LastCalibrationTemparature{0}{1}", delimiter, model.Data.CalibrationTemperature));
            }
			// In a custom format, "/" becomes the current culture's date separator.
			sw.WriteLine(string.Format("    CurrentDate{0}{1}", delimiter, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
			sw.WriteLine(string.Format("    CurrentTemperature{0}{1}", delimiter, model.Data.CurrentTemperature));
			string strTriggerStatus = "Triggered";
			if (model.Data.FreeRunning) strTriggerStatus = "FreeRunning";
			else if (model.Data.TriggerSettingWrong) strTriggerStatus = "TriggerSettingWrong";
			sw.WriteLine(string.Format("    TriggerStatus{0}{1}", delimiter, strTriggerStatus));
			// Only existing optical channels add lines. Their key is "Ch" directly followed by the
			// channel, with no space, unlike GetShortChannelHeader.
			foreach (var channel in Scope.ChannelArray)
			{
				if (model.Data[channel].Exist)
				{
					if (model.Data[channel].IsOptical)
					{
						double inputremain_uW = model.Data[channel].GetRemainOffset(Scope.Filter.NoFilter);
						double noise_uW = model.Data[channel].GetScopeNoiseAfterFilterWithoutAtt(Scope.Filter.NoFilter, 1);
						sw.WriteLine(string.Format("    Power{0}Ch{1}{0}{2}", delimiter, channel, inputremain_uW));
						sw.WriteLine(string.Format("    Noise{0}Ch{1}{0}{2}", delimiter, channel, noise_uW));
					}
				}
			}
		}
		#endregion
	}
}
