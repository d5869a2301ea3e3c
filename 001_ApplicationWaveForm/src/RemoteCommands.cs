/*
 * Helpers for the remote-command handler that format a channel's waveform samples for replies and
 * wait on measurement state before a reply is built. The text form pairs each sample with a time
 * computed from firmware clock values. The binary forms write either a channel letter with header
 * fields and 8-byte doubles, or a '#'-prefixed length block. The wait helpers poll the presenter's
 * model with short sleeps and give up on a timeout or when the channel stops. The CRU mapper turns
 * generic CRU commands into their 53G or 26G variants, based on the model's state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace ApplicationWaveForm
{
	partial class RemoteCommands
	{
		private static string ChannelTraceDataText(WaveFormResult thisWaveFormResult, int NumberOfUniqueSamples,
		                                           double[] SampleData, ScopeModel model, Scope.Channel channel)
		{
			double bitt0;
			double s = (double) model.Data.BitScale;
			ScopeLogInterface scopeLogInterface;
			// Start time: BitOffset divided by (ClockFrequency × 10 × multiplier), scaled by 1e12,
			// then shifted by the channel delay. For example, an offset of 5 over a product of
			// 1e10 gives 5/1e10 × 1e12 = 500.
			bitt0 = ((double) (double) model.Data.BitOffset)/
			        (model.Data.Firmware.ClockFrequency*10d*model.Data.Firmware.ClockFrequencyMultiplier)*1000000000000d;
			bitt0 += model.Data[channel].Delay;
			// Span of BitScale in the same units. Dividing it by the sample count gives the step
			// between samples: a scale of 100 over a product of 1e10 gives 10000, and 1000 samples
			// give a step of 10.
			double sampleRateInPs = (double) (s/
			                                  (model.Data.Firmware.ClockFrequency*10d*
			                                   model.Data.Firmware.ClockFrequencyMultiplier))*1000000000000d;
			// Zero is only logged and execution continues. The double division below does not
			// throw, and the loop does not run, so the output is just the prefix followed by "0".
			if (NumberOfUniqueSamples == 0)
			{
				scopeLogInterface = ScopeLogInterface.GetInstance();
				scopeLogInterface.OutLog("division by zero! : NumberOfUniqueSamples(ChannelATraceDataText)", null);
			}
			double deltaPs = sampleRateInPs/NumberOfUniqueSamples;
			StringWriter result = new StringWriter();
			string prefix = "";
			// Any channel other than A–D leaves the prefix empty.
			switch (channel)
			{
				case Scope.Channel.A:
					prefix = "CHA-";
					break;
				case Scope.Channel.B:
					prefix = "CHB-";
					break;
				case Scope.Channel.C:
					prefix = "CHC-";
					break;
				case Scope.Channel.D:
					prefix = "CHD-";
					break;
			}
			// The count is followed directly by the pairs, each with one decimal, for example
			// "CHA-2(500.0,1.2),(510.0,3.4)".
			result.Write(prefix + NumberOfUniqueSamples.ToString());
			for (int i = 0; i < NumberOfUniqueSamples; ++i)
			{
				result.Write("(" + bitt0.ToString("0.0") + ",");
				result.Write(SampleData[i].ToString("0.0") + ")");

				// Commas go only between pairs, never after the last one.
				if (i < NumberOfUniqueSamples - 1)
				{
					result.Write(",");
				}
				bitt0 += deltaPs;
			}
			return result.ToString();
		}

		/// <summary>
		/// Layout: channel letter, 8-byte DataIndex, 4-byte unique count, 4-byte total, then one
		/// 8-byte double per unique sample in machine byte order. SampleData must hold at least
		/// NumberOfUniqueSamples values.
		/// </summary>
		private static byte[] ChannelTraceDataBinary(int NumberOfUniqueSamples, int TotalSamples,
			double[] SampleData, long DataIndex, Scope.Channel channel)
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter bw = new BinaryWriter(ms);
			switch (channel)
			{
				case Scope.Channel.A:
					// Write(char) emits the character's encoded bytes, which is one byte for these
					// ASCII letters.
					bw.Write('A');
					break;
				case Scope.Channel.B:
					bw.Write('B');
					break;
				case Scope.Channel.C:
					bw.Write('C');
					break;
				case Scope.Channel.D:
					bw.Write('D');
					break;
			}
			bw.Write(BitConverter.GetBytes(DataIndex));
			bw.Write(BitConverter.GetBytes(NumberOfUniqueSamples));
			bw.Write(BitConverter.GetBytes(TotalSamples));
			for (int i = 0; i < NumberOfUniqueSamples; i++)
			{
				bw.Write(BitConverter.GetBytes(SampleData[i]));
			}
			// Flushing pushes any buffered bytes into the MemoryStream before ToArray copies it.
			bw.Flush();
			return ms.ToArray();
		}

		/// <summary>
		/// Builds a definite-length block header: '#', the number of digits in the byte count, the
		/// byte count, then the raw doubles. For example, 100 values give 800 bytes and the header
		/// "#3800".
		/// </summary>
		private static byte[] CreateWaveformDataBinary(ICollection<double> waveformData)
		{
			int byteCount = waveformData.Count*8;
			string byteCountString = byteCount.ToString();
			byte[] result;
			using (MemoryStream returnStream = new MemoryStream())
			{
				using (BinaryWriter br = new BinaryWriter(returnStream))
				{
					br.Write('#');

					// byteCount is reused here to hold the digit count, and only its first
					// character is written.
					byteCount = byteCountString.Length;
					string byteCountBinLength = byteCount.ToString();
					br.Write(byteCountBinLength[0]);

					foreach (var item in byteCountString)
						br.Write(item);

					foreach (var item in waveformData)
						br.Write(BitConverter.GetBytes(item));

					// The array is taken inside the using blocks, before the writer and stream are
					// disposed.
					result = returnStream.ToArray();
				}
			}
			return result;
		}

		private static void WaitForFirstMeasurement(ScopePresenter presenter, Scope.Channel channel)
		{
			if (!presenter.Model.Result[channel].FirstMeasurementCompleted)
			{
                // compute total measurement time estimate
                double estimatedMeasurementTimeMilliseconds = (presenter.Model.Data.Firmware.NumberOfUniqueSamples / presenter.Model.Data.Firmware.CurrentSampleRate)*1000;

				// if expected time is at least 200ms then wait 2 times longer, otherwise 10 times longer
                double measurementTime = (estimatedMeasurementTimeMilliseconds >= 200) ? estimatedMeasurementTimeMilliseconds * 2 : estimatedMeasurementTimeMilliseconds * 10;
                
				// Timeout example: 1000 samples at a rate of 10000 estimate 100 ms. That is under
				// 200, so the wait is 1000 ms.
				DateTime start = DateTime.Now;
				while (!presenter.Model.Result[channel].FirstMeasurementCompleted)
				{
					// If the channel is stopped and no draw is pending, no measurement will
					// finish, so waiting ends at once.
					if (!presenter.Model[channel].Running && !presenter.Model.Result[channel].DrawRequested)
					{
						break;
					}
					if ((DateTime.Now - start).TotalMilliseconds >= measurementTime)
					{
						break;
					}
					Thread.Sleep(1);
				}
			}

		    int maxPeakDetectionWaitingTime = 50; // 50 x 20 ms = 1 [s]
			int peakDetectionTries = 0;
			// Polls until amplitude detection is ready or the retry limit passes, then returns
			// either way without reporting which happened.
			while (!presenter.IsReadyAmplitude(channel))
			{
				Thread.Sleep(20);
				peakDetectionTries++;
				if (peakDetectionTries > maxPeakDetectionWaitingTime)
				{
					break;
				}
			}
		}

		/// <summary>
		/// A running channel with Limited accumulation is waited on with no timeout until Running
		/// turns false. Every other case uses the bounded first-measurement wait.
		/// </summary>
		private static void WaitForCompletedMeasurement(ScopePresenter presenter, Scope.Channel channel)
		{
			if (presenter.Model[channel].Running &&
			    presenter.Model.Data[channel].AccumulationType ==
			    Scope.AccumulationType.Limited)
			{
				while (presenter.Model[channel].Running)
				{
					Thread.Sleep(1);
				}
			}
			else
			{
				WaitForFirstMeasurement(presenter, channel);
			}
		}

		/// <summary>
		/// Wraps the text in double quotes as given.
		/// </summary>
		private static string CreateResponseString(string text)
		{
			return "\"" + text + "\"";
		}

		private static CommandNumbers ConvertCRUCommandCommonToExisting(ScopePresenter presenter,
																		CommandNumbers commandNumber)
		{
			// 53G variants are chosen when the device is 53G but not 26G, or when the tracking
			// target is 53G. Everything else, including a device reporting both, gets 26G
			// variants.
			if ((presenter.Model.Data.IsCRU53G() && (!presenter.Model.Data.IsCRU26G())) || (presenter.Model.Data.TrackingTargetCRU == Scope.TrackingTargetCRU.CRU53G))
			{
				switch (commandNumber)
				{
					case CommandNumbers.TIMECRUCmd:
						return CommandNumbers.TIMECRU53GCmd;

					case CommandNumbers.TIMECRUQry:
						return CommandNumbers.TIMECRU53GQry;

					case CommandNumbers.TIMECRURATESTANdardCmd:
						return CommandNumbers.TIMECRU53GRATESTANdardCmd;

					case CommandNumbers.TIMECRURATESTANdardQry:
						return CommandNumbers.TIMECRU53GRATESTANdardQry;

					case CommandNumbers.TIMECRURATECmd:
						return CommandNumbers.TIMECRU53GRATECmd;

					case CommandNumbers.TIMECRURATEQry:
						return CommandNumbers.TIMECRU53GRATEQry;

					case CommandNumbers.TIMECRUFREQuencyQry:
						return CommandNumbers.TIMECRU53GFREQuencyQry;

					case CommandNumbers.TIMECRUSTATusQry:
						return CommandNumbers.TIMECRU53GSTATusQry;

					case CommandNumbers.TIMECRULBWidthCmd:
						return CommandNumbers.TIMECRU53GLBWidthCmd;

					case CommandNumbers.TIMECRULBWidthQry:
						return CommandNumbers.TIMECRU53GLBWidthQry;

					case CommandNumbers.TIMECRURELockCmd:
						return CommandNumbers.TIMECRU53GRELockCmd;

					case CommandNumbers.TIMECRUARELockCmd:
						return CommandNumbers.TIMECRU53GARELockCmd;

					case CommandNumbers.TIMECRUARELockQry:
						return CommandNumbers.TIMECRU53GARELockQry;
				}
			}
			else
			{
				switch (commandNumber)
				{
					case CommandNumbers.TIMECRUCmd:
						return CommandNumbers.TIMECRU26GCmd;

					case CommandNumbers.TIMECRUQry:
						return CommandNumbers.TIMECRU26GQry;

					case CommandNumbers.TIMECRURATESTANdardCmd:
						return CommandNumbers.TIMECRU26GRATESTANdardCmd;

					case CommandNumbers.TIMECRURATESTANdardQry:
						return CommandNumbers.TIMECRU26GRATESTANdardQry;

					case CommandNumbers.TIMECRURATECmd:
						return CommandNumbers.TIMECRU26GRATECmd;

					case CommandNumbers.TIMECRURATEQry:
						return CommandNumbers.TIMECRU26GRATEQry;

					case CommandNumbers.TIMECRUFREQuencyQry:
						return CommandNumbers.TIMECRU26GFREQuencyQry;

					case CommandNumbers.TIMECRUSTATusQry:
						return CommandNumbers.TIMECRU26GSTATusQry;

					case CommandNumbers.TIMECRULBWidthCmd:
						return CommandNumbers.TIMECRU26GLBWidthCmd;

					case CommandNumbers.TIMECRULBWidthQry:
						return CommandNumbers.TIMECRU26GLBWidthQry;

					case CommandNumbers.TIMECRURELockCmd:
						return CommandNumbers.TIMECRU26GRELockCmd;

					case CommandNumbers.TIMECRUARELockCmd:
						return CommandNumbers.TIMECRU26GARELockCmd;

					case CommandNumbers.TIMECRUARELockQry:
						return CommandNumbers.TIMECRU26GARELockQry;
				}
			}
			// Commands outside the CRU lists are returned unchanged.
			return commandNumber;
		}
	}
}
