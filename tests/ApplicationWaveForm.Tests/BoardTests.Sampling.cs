using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using ApplicationWaveForm;
using Xunit;

namespace ApplicationWaveForm.Tests
{
	public partial class BoardTests
	{
		[Fact]
		public void SamplingDataIsReadWhenTheBufferIsReadyAndTheBufferIsReleased()
		{
			using (var board = new BoardStandIn("--signal nrz --noise 0.02"))
			{
				var firmware = Connect(board);
				firmware.NumberOfBits = 2;
				firmware.SampleType = Scope.SamplingMode.Eye;
				firmware.MaximumNumberOfSamples = 2000;
				// The sample count is read only after UpdateParameters, so it reflects the 2000
				// just set.
				firmware.UpdateParameters();
				int count = firmware.NumberOfUniqueSamples;
				Assert.Equal(2000, count);

				var wait = Stopwatch.StartNew();
				// Polls for at most 5 s and then reads anyway, so a buffer that never becomes
				// ready fails the asserts below.
				while (!firmware.CanReadSamplingData(Scope.BufferType.Buffer1) && wait.ElapsedMilliseconds < 5000)
				{
					Thread.Sleep(1);
				}
				var both = firmware.ReadSamplingData(Scope.BufferType.Buffer1, count);
				Assert.False(firmware.CanReadSamplingData(Scope.BufferType.Buffer1));   // released: the next acquisition has started

				Assert.True(both[Scope.Sampler.Sampler1].IsValid);
				Assert.Equal(count, both[Scope.Sampler.Sampler2].Data.Length);
				// NRZ on the main port (Port1): the samples sit on two levels either side of 0 V (+-12000 codes), a few on the edges
				int[] data = new ADCData(both[Scope.Sampler.Sampler2].Data, Scope.Port.Port1).SplitBuffer;
				int low = data.Count(x => Math.Abs(x + 12000) < 2000);
				int high = data.Count(x => Math.Abs(x - 12000) < 2000);
				// With 2000 samples, each level needs more than 500 hits.
				Assert.True(low > count / 4 && high > count / 4, string.Format("low {0}, high {1}", low, high));

				var one = firmware.ReadSamplingData(Scope.BufferType.Buffer2, Scope.Sampler.Sampler1, 100);
				Assert.Equal(100, one[Scope.Sampler.Sampler1].Data.Length);
				// A read naming one sampler leaves the other entry present but invalid.
				Assert.False(one[Scope.Sampler.Sampler2].IsValid);
				firmware.Disconnect();
			}
		}
	}
}
