using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using ApplicationWaveForm;
using GraphLib.Series;
using Xunit;

namespace ApplicationWaveForm.Tests
{
	[Collection("ScopeBoardPorts")]
	public class GraphsTests
	{
		/// <summary>
		/// Runs one of the jitter histogram's private steps of MeasurementFunctions (the ones CalcHistogram runs after CalcPixelThreshold).
		/// </summary>
		private static void JitterStep(string name, params object[] args)
		{
			// Static and private only. A step whose name or signature changes makes this throw.
			typeof(MeasurementFunctions).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
		}

		/// <summary>
		/// Counts the pixels of one colour in a part of the image.
		/// </summary>
		private static int CountPixels(Bitmap image, Color color, int fromX, int toX)
		{
			int count = 0;
			// fromX is included and toX is not; every row is scanned.
			for (int x = fromX; x < toX; x++)
			{
				for (int y = 0; y < image.Height; y++)
				{
					if (image.GetPixel(x, y).ToArgb() == color.ToArgb())
					{
						count++;
					}
				}
			}
			return count;
		}

		[Fact]
		public void BathtubGraphOfAJitterHistogramResult()
		{
			var model = new ScopeModel(IntPtr.Zero, null, null);
			// The constructor is skipped, so only Model is set. The steps and the graph called
			// below may use nothing else of the presenter.
			var presenter = (ScopePresenter)FormatterServices.GetUninitializedObject(typeof(ScopePresenter));
			typeof(ScopePresenter).GetProperty("Model").SetValue(presenter, model);

			// the graph table as WaveFormResult.JitterFormResult lays it out: entry 9 is the bathtub curve of Ch A,
			// shown in an active graph area (ScopeJitterGraphManager.UpdateActiveGraph gives it one of graphActiveArea1..4)
			var bathtub = new JitterGraphList { GraphKind = GraphKind.BathtubCurveCHA, GraphAreaView = new BertWaveButton() };
			bathtub.GraphControl = new GraphBathtub(Scope.Channel.A, presenter, bathtub);
			// 16 entries. Only the bathtub entry has a graph; the rest are empty placeholders.
			model.Data.JitterGraphTbl = Enumerable.Range(0, 16).Select(i => i == GraphKind.BathtubCurveCHA ? bathtub : new JitterGraphList()).ToList();

			// CalcHistogram's steps for RJ 0.01 UI rms and DJ 0.1 UI (dual Dirac at +-0.05 UI), transition density 0.5;
			// the measured TIE histogram holds the two Diracs only
			double rj = 0.01, dj = 0.1, td = 0.5;
			var measuredPdf = new double[1000];
			// 1000 bins span one UI, so bins 450 and 550 are ±50 bins = ±0.05 UI around the centre
			// bin 500, each with half the weight.
			measuredPdf[450] = measuredPdf[550] = 0.5;
			var measuredBathtub = new double[1000];
			JitterStep("CreateBathtub", measuredPdf, measuredBathtub, td, 0L, presenter);
			var estimatedPdf = new double[1000];
			JitterStep("CalcEstimateHistogram", rj, -dj / 2, dj / 2, estimatedPdf);
			var estimatedBathtub = new double[1000];
			JitterStep("CreateBathtub", estimatedPdf, estimatedBathtub, td, 0L, presenter);
			// 22 entries, one per BER exponent. Index 12 is read below as the 1E-12 value.
			var tj = new double[22];
			var eyeOpening = new double[22];
			JitterStep("CalcTjEyeOpening", rj, dj, tj, eyeOpening, td, 0L, presenter);
			// The same curves, TJ and eye opening are given for all three sets; only the first RJ
			// and DJ are not zero.
			JitterStep("CreateBathtubGraph", measuredBathtub, estimatedBathtub, measuredBathtub, estimatedBathtub, measuredBathtub, estimatedBathtub,
				new[] { rj, 0.0, 0.0 }, new[] { dj, 0.0, 0.0 }, tj, tj, tj, eyeOpening, eyeOpening, eyeOpening,
				1L, 1000L, 1000L, 0L, 3, presenter);

			var graph = (GraphBathtub)bathtub.GraphControl;
			graph.UpdateGraphData();

			// 100 points across the UI: BER 0.25 (td / 2) at the crossing, 0.125 on the Dirac (x = 0.05 UI),
			// none in the open eye (BER < 1E-18 becomes a gap), the walls are mirror images
			Assert.InRange(graph.m_BerBathtubArray[0], 0.249, 0.251);
			// Index 5 of 100 points is x = 0.05 UI, where one Dirac gives half of 0.25.
			Assert.InRange(graph.m_BerBathtubArray[5], 0.12, 0.14);
			// 1.7E+308 marks a point with no value, which is left as a gap.
			Assert.Equal(1.7E+308, graph.m_BerBathtubArray[50]);
			Assert.InRange(graph.m_BerBathtubArray[99], 0.249, 0.251);
			// the measured (TD data) curve is 0.25 out to the Diracs and a gap between them
			Assert.All(new[] { 0, 5, 95, 99 }, i => Assert.Equal(0.25, graph.m_TjDataArray[i], 6));
			// Range(6, 89) is indexes 6 to 94, the points between the two Diracs.
			Assert.All(Enumerable.Range(6, 89), i => Assert.Equal(1.7E+308, graph.m_TjDataArray[i]));
			// J2 < J4 < J9 < TJ at the measurement BER (1E-12); the eye opening is what TJ leaves of the UI
			var data = new BathtubData[3];
			graph.GetGraphData(data);
			Assert.True(dj < data[0].dJ2 && data[0].dJ2 < data[0].dJ4 && data[0].dJ4 < data[0].dJ9 && data[0].dJ9 < data[0].dTjpp[12]);
			// The eye opening is 1 UI minus TJ, checked to 9 decimal places.
			Assert.Equal(1.0 - data[0].dTjpp[12], data[0].dEyeOpen[12], 9);

			// the chart: each wall is its own line series; the BER line drops to the axis floor (0) where the gap starts
			graph.CreateWorkerControl();
			Assert.True(graph.MakeGraphImage());
			var series = graph.Worker.ChartControl.Series.Cast<LineSeries>().ToArray();
			var leftBer = series[0].Points;
			var rightBer = series[1].Points;
			Assert.Equal(0.0, leftBer.First().X);
			Assert.Equal(0.0, leftBer.Last().Y);
			// The gap around index 50 splits the BER curve into two series.
			Assert.True(leftBer.Last().X < 50 && rightBer.First().X > 50);
			Assert.Equal(0.0, rightBer.First().Y);
			Assert.Equal(99.0, rightBer.Last().X);
			Assert.Equal(leftBer.Length, rightBer.Length);
			Assert.Equal(new[] { 0.0, 1, 2, 3, 4, 5 }, series[2].Points.Select(p => p.X));
			Assert.Equal(new[] { 95.0, 96, 97, 98, 99 }, series[3].Points.Select(p => p.X));

			// rendered into the graph area: both walls in the Ch A BER colour
			var image = (Bitmap)bathtub.GraphAreaView.BackgroundImage;
			// 330 by 246 is the size the graph area gets.
			Assert.Equal(new Size(330, 246), image.Size);
			var berColor = Color.FromArgb((int)Scope.GraphBathtubBerLineColor[0]);
			// Each half of the image must hold one wall in the BER colour.
			Assert.True(CountPixels(image, berColor, 0, image.Width / 2) > 20);
			Assert.True(CountPixels(image, berColor, image.Width / 2, image.Width) > 20);
		}

		/// <summary>
		/// Pattern search jitter as the README runs it, behind the jitter analysis option (Opt.096, registered by this call: the host
		/// stand-in reports none): after sampling with Ch A's amplitude items, pattern search on, pattern length 127 (the board stand-in's PRBS7), TJ/RJ/DJ and Eye Opening
		/// for Ch A, sampling run. Ch A's TJ, RJ and DJ (mUI) of the result table stay finite over repeated acquisitions, and the bathtub and TJ
		/// histogram of the graph table hold the same results; returns TJ, RJ, DJ and the eye opening.
		/// </summary>
		private static double[] PatternSearchJitter(string noise)
		{
			var result = new double[4];
			// The option is added before binding and removed in finally, so later tests run
			// without it even when this one fails.
			ScopeOptionManager.Instance.AddOptionNumber((int)ScopeOptionManager.ScopeOption.JitterAnalysis);
			try
			{
				TestRunFolder.BindModule((module, view) =>
				{
					ScopePresenter presenter = view.Presenter;
					ScopeData data = presenter.Model.Data;
					// as the README starts the program: sampling with Ch A's amplitude items until their first measurement, then stopped
					foreach (var item in new[] { Scope.MeasurementItemType.OneLevel, Scope.MeasurementItemType.ZeroLevel, Scope.MeasurementItemType.EyeAmplitude, Scope.MeasurementItemType.EyeHeight })
					{
						presenter.UpdateAddMeasureItem(Scope.ChannelType.CHA, item, Scope.ReferenceEqualizer.Off, true);
					}
					Assert.Equal(0, module.UseFunction(TestRunFolder.Channel, (uint)AppMngWrapper.ModuleFunctionTypes.AE_MODULEFUNC_MEASUREALL_START, 1));
					// Polls with DoEvents so the module's window messages are handled while
					// waiting, for at most 30 s.
					for (var until = DateTime.Now.AddSeconds(30); DateTime.Now < until && !presenter.Model.Result[Scope.Channel.A].FirstMeasurementCompleted; Thread.Sleep(100))
					{
						Application.DoEvents();
					}
					module.UseFunction(TestRunFolder.Channel, (uint)AppMngWrapper.ModuleFunctionTypes.AE_MODULEFUNC_MEASUREALL_STOP, 0);
					Assert.Equal(ScopeError.None, presenter.UpdateSamplingModeUI(Scope.SamplingModeUI.PatternSearch));
					presenter.UpdatePatternLength(127);
					foreach (var item in new[] { Scope.MeasurementItemType.psTJ, Scope.MeasurementItemType.psRJdd, Scope.MeasurementItemType.psDJdd, Scope.MeasurementItemType.psEyeOpening })
					{
						presenter.UpdateAddMeasureItem(Scope.ChannelType.CHA, item, Scope.ReferenceEqualizer.Off, true);
					}
					Assert.Equal(0, module.UseFunction(TestRunFolder.Channel, (uint)AppMngWrapper.ModuleFunctionTypes.AE_MODULEFUNC_MEASUREALL_START, 1));   // Sampling Run
					var items = presenter.Model.Result[Scope.Channel.A][Scope.ReferenceEqualizer.Off].Items;
					var bathtub = new BathtubData[3];
					// Checked at 10 and again at 30 acquisitions, so the results must stay finite
					// as they accumulate.
					foreach (long acquisitions in new[] { 10, 30 })
					{
						for (var until = DateTime.Now.AddSeconds(120); DateTime.Now < until && data.psMestimes < acquisitions; Thread.Sleep(100))
						{
							Application.DoEvents();
						}
						// On a timeout, the message gives the timer id and why the measurement
						// stopped.
						Assert.True(data.psMestimes >= acquisitions, data.TimerId + " " + data.psStoppedMeasurementInfo);
						Assert.All(new[] { Scope.MeasurementItemType.psTJ, Scope.MeasurementItemType.psRJdd, Scope.MeasurementItemType.psDJdd }, item => Assert.False(double.IsNaN(items[item].Current)));
					}
					module.UseFunction(TestRunFolder.Channel, (uint)AppMngWrapper.ModuleFunctionTypes.AE_MODULEFUNC_MEASUREALL_STOP, 0);   // Sampling Stop: the results hold still once the sequence has ended
					// Waits for the jitter task to end, so the graph table is not changing while
					// it is read below.
					for (var until = DateTime.Now.AddSeconds(30); DateTime.Now < until && data.JitterProcTaskRunning; Thread.Sleep(100))
					{
						Application.DoEvents();
					}
					Assert.False(data.JitterProcTaskRunning);
					data.JitterGraphTbl[GraphKind.TotalBathtubCurve].GraphControl.GetGraphData(bathtub);
					result = new[] { items[Scope.MeasurementItemType.psTJ].Current, items[Scope.MeasurementItemType.psRJdd].Current,
						items[Scope.MeasurementItemType.psDJdd].Current, items[Scope.MeasurementItemType.psEyeOpening].Current };
					// Bathtub values are in UI and the table is in mUI, hence × 1000, compared to
					// one decimal.
					Assert.Equal(bathtub[0].dRjdd * 1000, result[1], 1);
					// The TJ array is read one entry past the BER parameter value.
					Assert.Equal(bathtub[0].dTjpp[data.GetParameter(ScopeParameterID.TJMeasurementBER).GetValue() + 1] * 1000, result[0], 1);
					Assert.Equal(data.psTjmessamples[0], data.JitterGraphTbl[GraphKind.BothTjHistogram].GraphControl.GetNumofSample());
				}, 300, "--noise " + noise);
			}
			finally
			{
				ScopeOptionManager.Instance.RemoveOptionNumber((int)ScopeOptionManager.ScopeOption.JitterAnalysis);
				// Clears the option state too, not only the option number.
				ScopeOptionManager.Instance.SetOptionCondition(false);
			}
			return result;
		}

		[Fact]
		public void PatternSearchJitterGrowsWithTheBoardNoise()
		{
			// The same run at two noise levels; more noise must give more TJ and RJ.
			double[] low = PatternSearchJitter("0.03"), high = PatternSearchJitter("0.08");
			Assert.True(high[0] > low[0] && high[1] > low[1], string.Format("TJ {0} / {1}, RJ {2} / {3}", low[0], high[0], low[1], high[1]));
			// the offset search ends on the crossing, not inside the eye: the board's default noise shows as jitter on an open eye
			Assert.True(low[0] > 0 && low[2] < 50 && low[3] > 900, string.Format("TJ {0}, DJ {1}, Eye Opening {2}", low[0], low[2], low[3]));
		}

		/// <summary>
		/// The main window's Tile display brings the graph area up: the four active graphs of the jitter graph manager, each
		/// in its quarter, with the per-channel eyes the presenter's InitialGraph chooses. Without the jitter analysis option
		/// (Opt.096, not reported by the host stand-in) the jitter graphs get no chart.
		/// </summary>
		[Fact]
		public void TileDisplayShowsEachChannelsEyeInTheGraphArea()
		{
			TestRunFolder.BindModule((module, view) =>
			{
				ScopePresenter presenter = view.Presenter;
				// The window is shown first, as the graph areas only become visible on a shown
				// window.
				view.Show();   // as the host shows the module window in its area

				// as the Tile button does
				Assert.Equal(ScopeError.None, presenter.UpdateDisplayType(Scope.DisplayType.Tile, false));
				var active = presenter.Model.Data.JitterGraphManager.ActiveGraphs.ToArray();
				// Waits up to 20 s until all four graph areas are visible.
				for (var until = DateTime.Now.AddSeconds(20); DateTime.Now < until && !active.All(g => g.GraphAreaView.Visible); Thread.Sleep(100))
				{
					Application.DoEvents();
				}

				Assert.Equal(new[] { GraphKind.FullScreenEyePatternCHA, GraphKind.FullScreenEyePatternCHB, GraphKind.FullScreenEyePatternCHC, GraphKind.FullScreenEyePatternCHD }, active.Select(g => g.GraphKind));
				for (int i = 0; i < 4; i++)
				{
					var graph = Assert.IsType<GraphEyePatternChannel>(active[i].GraphControl);
					Assert.Equal(Scope.ChannelArray[i], graph.Channel.ToChannel());
					Assert.True(active[i].GraphAreaView.Visible);
					// Each graph sits in its own quarter rectangle, taken by channel index.
					Assert.Equal(graph.s_DrawRectLargeNormal[i], active[i].GraphAreaView.Bounds);
					Assert.NotNull(active[i].GraphAreaView.BackgroundImage);
				}
				Assert.False(presenter.Model.Data.IsSettingSamplingModeJitter());
				// Without the jitter option the bathtub graph never gets a worker.
				Assert.Null(presenter.Model.Data.JitterGraphTbl[GraphKind.BathtubCurveCHA].GraphControl.Worker);
			});
		}
	}
}
