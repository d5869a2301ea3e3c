using System;
using System.Collections.Generic;
using ApplicationWaveForm;
using Xunit;

namespace ApplicationWaveForm.Tests
{
	public class MeasureTests
	{
		/// <summary>
		/// A PAM4 signal of levels 0, 1, 2, 3 (8 samples a symbol, long runs of each level) with a little noise.
		/// </summary>
		public static float[] MakePam4(double[] levels, int samplesPerUI, int symbols, int seed)
		{
			var random = new Random(seed);
			var data = new List<float>();
			for (int s = 0; s < symbols; s++)
			{
				double level = levels[random.Next(levels.Length)];
				int run = 1 + random.Next(8);
				for (int i = 0; i < run * samplesPerUI; i++)
				{
					data.Add((float)(level + (random.NextDouble() - 0.5) * 0.002));
				}
			}
			return data.ToArray();
		}

		[Fact]
		public void Pam4OuterLevelsAreFoundInSamplingData()
		{
			float[] data = MakePam4(new[] { 0.1, 0.3, 0.5, 0.7 }, 8, 2000, 1);
			double p0, p3;
			PAM4OMACalculater_Ver2.CalculateP0_P3(data, 8, out p0, out p3);
			Assert.InRange(p0, 0.09, 0.11);
			Assert.InRange(p3, 0.69, 0.71);
		}
	}
}
