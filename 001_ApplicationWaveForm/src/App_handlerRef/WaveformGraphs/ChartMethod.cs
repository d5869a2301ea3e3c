using GraphLib;
using GraphLib.Figure;
using GraphLib.Common;
using GraphLib.Series;
using GraphLib.Marker;
using GraphLib.Axis;
using System.Drawing;
using System.Windows.Forms;
using FontStyle = GraphLib.Common.FontStyle;

namespace ApplicationWaveForm
{
	//==========================================
	/// <summary>
	/// This class contains method to create and generate figure objects as well as labels colors and text.
	/// </summary>
	public static class ChartMethod
	{
		#region CONSTANS FOR GRAPH PATTERNS

		/// <summary>
		/// These colors are packed ARGB stored as uint because values with an alpha of 0xFF exceed
		/// int.MaxValue. Every use casts them unchecked to int for Color.FromArgb(int), which reads
		/// the bits back as ARGB. A checked cast would throw instead.
		/// </summary>
		internal const uint GraphBackColor = 0xFF000000;														//Graph background color (ARGB) 
		internal const uint GraphColor = 0xFF000000;															//Graph color (ARGB) 
		internal const uint GraphBackgroundGradientColor = 0xFF808080;											//Gradient color of graph background (AGRB)
		/// <summary>
		/// Degrees, handed straight to GraphBackgroundGradientDirection along with the linear
		/// gradient fill set in CreateChart.
		/// </summary>
		internal const uint GraphBackgroundGradientDirection = 270;												//Rotation direction	 of graph gradient pattern (270 degree)		  
		internal const uint GraphBorderColor = 0xFF000000;														//Graph border color (ARGB)
		internal const uint GraphMajorGridColor = 0xFFF0F0F0;													//Major grid color (ARGB)
		internal const uint GraphMinorGridColor = 0xFFE0E0E0;													//Minor grid color (ARGB)

		internal const uint GraphColorText = 0xFFFFFFFF;														//Graph text color (White)
		/// <summary>
		/// This is prepended to the text of both rectangle figures so the caption does not touch
		/// the rectangle edge.
		/// </summary>
		internal const string GraphLabelTextMargin = "    ";													//4 spaces margin used for labels	 texts
		internal const string GraphTitleFont = "timesbi.ttf";													//Using Italic Bold font
		internal const string GraphTextFont = "timesb.ttf";														//Using Bold font
		internal const string GraphLegendTextFont = "timesbi.ttf";												//Using Italic Bold font for Legend
		internal const int GraphTitleFontSize = 18;																//Graph title font size
		/// <summary>
		/// The axis labels compute Bold as GraphLabelTextFont == 1, so 0 gives a normal weight, 1
		/// gives bold, and any other value also gives a normal weight.
		/// </summary>
		internal const int GraphLabelTextFont = 0;																//Set to Normal font
		internal const int GraphLabelTextFontSize = 14;															//Graph label text font size
		internal const int GraphLegendTextFontSize = 14;														//Graph legend text font size
		internal const int GraphTextFontSize = 14;														//Graph text font size

		#endregion
		#region CHART CREATION METHODS
		//==========================================

		/// <summary>
		/// Creates chart, sets chart margins, background color and border color. Adds control and chart to the logic waveform graph. 
		/// </summary>
		/// <param name="leftMargin">The left margin in pixels.</param>
		/// <param name="topMargin">The top margin in pixels.</param>
		/// <param name="rightMargin">The right margin in pixels.</param>
		/// <param name="bottomMargin">The bottom margin in pixels.</param>
		public static JitterWorkerList CreateChart(int leftMargin, int topMargin, int rightMargin, int bottomMargin)
		{
			// The chart draws into this PictureBox. The box's size comes from
			// Scope.SamplingDataSize, not from the margins passed in.
			var control = new System.Windows.Forms.PictureBox();
			var chart = new GraphLib.Chart(control);


			//Set size of picture box
			control.Size = Scope.SamplingDataSize;

			//Set up chart area colors
			chart.BackColor =  Color.FromArgb(unchecked((int)GraphBackColor));
			chart.GraphColor = Color.FromArgb(unchecked((int)GraphColor));
			chart.GraphBackgroundGradientColor = Color.FromArgb(unchecked((int)GraphBackgroundGradientColor));
			chart.GraphBackgroundGradientDirection = GraphBackgroundGradientDirection;
			chart.GraphBackgroundGradientFill = GraphLib.Common.GradientPattern.Linear;
			chart.GraphBorderColor = Color.FromArgb(unchecked((int)GraphBorderColor));

			//Set the chart margins
			chart.Margins = new Padding(leftMargin, topMargin, rightMargin, bottomMargin);

			// The chart and its control are returned together in one JitterWorkerList so callers
			// can reach both.
			JitterWorkerList jitterList = new JitterWorkerList();
			
			jitterList.ChartControl = chart;
			jitterList.GraphWorkView = control;

			return jitterList;
		}
		//==========================================
		/// <summary>
		/// Creates chart title with centered text and applies font properties
		/// </summary>
		/// <param name="chart">Chart which the title is to be applied</param>
		/// <param name="title">The text in the title</param>
		public static void CreateChartTitle(Chart chart, string title)
		{
			// The title color is written as a literal, but it has the same value as
			// GraphColorText.
			chart.Title = new ChartTitleStyle()
			{
				Color = Color.FromArgb(unchecked((int)0xFFFFFFFF)),
				Angle = 0,
				Visible = true,
				Text = title,
				Alignment = ChartTitleAlignment.Center,
				Font = new FontStyle()
				{
					Family = new FontFamily("Times New Roman"),
					Size = GraphTitleFontSize,
					Bold = true,
					Italic = true
				}
			};
		}

		//==========================================
		/// <summary>
		/// Creates the X axis of the chart and assigns variables specific this axis. Assigns gridline colors, scale 
        /// type (Linear, Value or Log), and maximum, Minimum, and number of division.
		/// </summary>
		/// <param name="chart">Chart control variable</param>
		/// <param name="leftMargin">Chart left margin to be added to left side of the graph</param>
		/// <param name="rightMargin">Chart right margin to be added to right side of the graph</param>
		public static void CreateChartXAxis(Chart chart, ScaleType axisScaleFormat, double logZeroClamp, double minimumValue, 
            double maximumValue, double leftMargin, double rightMargin, int majorDivisionCount, int minorDivisionCount, 
            string id, string xAxisTitle, string units, string labelsNumberFormat)
		{
			// Every series, mark, rectangle, polygon and text builder below binds to XAxes[0].
			// Call this before any of them, and note that only the first X axis added is the one
			// they use.
			AxisX xAxis = new AxisX();
            xAxis.ID = id;
			xAxis.Location = AxisXLocation.Bottom;
			// The raw bounds are stored first and then widened by the margin step at the end of
			// the method. Any later code that reads Minimum or Maximum sees the widened values.
			xAxis.Minimum = minimumValue;
			xAxis.Maximum = maximumValue;
			xAxis.MajorDivCount = majorDivisionCount;
			xAxis.MinorDivCount = minorDivisionCount;
            xAxis.Visible = true;
		    xAxis.LabelsNumberFormat = labelsNumberFormat;
            
             
           //============================================
           //Specify the scale type for X axis. 
           //Possibilities are Linear, Logarithmic, and Value.

           xAxis.ScaleType = axisScaleFormat;
           //logBase is a irrelavant setting in this application.
           xAxis.LogBase = 10; 
           xAxis.LogLabelsType = LogLabelsType.Exponential;

           //LogZeroClamp is a MINIMUM value. If an input value to the X axis is less than this value, 
           //it is clamped to LogZeroClamp value. Must be same as Minimum x value. 
		   xAxis.LogZeroClamp = logZeroClamp;
           //============================================
           // Title.

           xAxis.Title = new AxisXTitleStyle()
			{
     			HorizontalAlignment = AxisXAlignmentHori.Center,
	      		VerticalAlignment = AxisXAlignmentVert.Up,                
                AlignToValue = 2.5,
				Angle = 0,
				DistanceToAxis = 30,
				Text = xAxisTitle,
				Visible = true,
				Color = Color.FromArgb(unchecked((int)GraphColorText)),
				Font = new FontStyle() { 
					Bold = true,
					Italic = false,
					Family = new System.Drawing.FontFamily("MS UI Gothic"), 
					Size = 12
				}
			}; 
           //============================================
           // AxisLine.
			xAxis.LineStyle = new GraphLib.Common.LineStyle
			{
				Width = 0,
				Color = Color.FromArgb(unchecked((int)GraphColor))
			};

           //============================================
           // Major Grid.

			xAxis.MajorGrid = new GridOptions()
			{
				Pattern = GraphLib.Common.LinePattern.Solid,
				PatternScale = 1,
				Color = Color.FromArgb(unchecked((int)GraphMajorGridColor)),
				Visible = false
			};
           //============================================
           // Minor Grid.

			xAxis.MinorGrid = new GridOptions()
			{
				Pattern = GraphLib.Common.LinePattern.DashDot,
				PatternScale = 1,
				Color = Color.FromArgb(unchecked((int)GraphMinorGridColor)),
				Visible = false
			};
           //============================================
           // Labels (Texts next to numbers of X axis).

			xAxis.Label = new GraphLib.Common.LabelStyle()
			{
				Angle = 0,
				Color = Color.FromArgb(unchecked((int)GraphColorText)),
				Visible = true,
				Font = new FontStyle()
				{
					Bold = GraphLabelTextFont == 1,
					Italic = false,
					Family = new System.Drawing.FontFamily("Times New Roman"),
					Size = GraphLabelTextFontSize
				}
			};

            //============================================
            // Show Units.
            xAxis.Units = new AxisXTitleStyle()
            {
                HorizontalAlignment = AxisXAlignmentHori.Right,
                VerticalAlignment = AxisXAlignmentVert.Up,
                Angle = 0,
                DistanceToAxis = 30,
                Text = "Unit: "+units,
                Visible = false,
                Color = Color.FromArgb(unchecked((int)GraphColorText)),
                Font = new FontStyle()
                {
                    Bold = true,
                    Italic = false,
                    Family = new System.Drawing.FontFamily("MS UI Gothic"),
                    Size = 14
                }
            };
            //============================================
            //Add margins to the axis maximum and minimum values:
            if (axisScaleFormat == ScaleType.Linear)
            {
                // On a linear axis the margins are additive, in axis units. For example, bounds
                // 0..100 with margins 5 and 5 become -5..105.
                xAxis.Minimum = xAxis.Minimum - leftMargin;
                xAxis.Maximum = xAxis.Maximum + rightMargin;

            }
            else if (axisScaleFormat == ScaleType.Logarithmic)
            {
                // On a logarithmic axis the margins are ratios, not offsets. For example, bounds
                // 1e-12..1e-3 with margins 10 and 10 become 1e-13..1e-2. A margin of 1 leaves a
                // bound unchanged, and a leftMargin of 0 makes Minimum infinite or NaN. Any other
                // ScaleType, such as Value, gets no margin at all.
                xAxis.Minimum = xAxis.Minimum / leftMargin;
                xAxis.Maximum = xAxis.Maximum * rightMargin;
            }
            // Adding happens last, so the axis joins the chart already fully configured and with
            // the widened bounds.
            chart.XAxes.Add(xAxis);
        }
        //==========================================
		/// <summary>
		/// Creates the Y axis of the chart and assigns variables specific this axis. Assigns gridline colors, scale 
        /// type (Linear, Value or Log), and maximum, Minimum, and number of division.
		/// </summary>
		/// <param name="chart">Chart control variable</param>
		/// <param name="leftMargin">Chart margin to be added below the axis minimum</param>
		/// <param name="rightMargin">Chart margin to be added above the axis maximum</param>
		public static void CreateChartYAxis(Chart chart, ScaleType axisScaleFormat, double logZeroClamp, double minimumValue,
			double maximumValue, double leftMargin, double rightMargin, int majorDivisionCount, int minorDivisionCount, 
            string id, string yAxisTitle, string units, string labelsNumberFormat)
		{

			// This mirrors CreateChartXAxis. The first Y axis added is YAxes[0], and every builder
			// below binds to it.
			AxisY yAxis = new AxisY();

            yAxis.ID = id;
			yAxis.Location = AxisYLocation.Left;
            // Like the X axis, these raw bounds are widened in the margin step at the end of the
            // method.
            yAxis.Minimum = minimumValue;
			yAxis.Maximum = maximumValue;
			yAxis.MajorDivCount = majorDivisionCount;
			yAxis.MinorDivCount = minorDivisionCount;
            yAxis.Visible = true;
	        yAxis.LabelsNumberFormat = labelsNumberFormat;

            //============================================
            //Specify the scale type for Y axis. 
            //Possibilities are Linear, Logarithmic, and Value.
			yAxis.ScaleType = axisScaleFormat;
			yAxis.LogBase = 10;										//logBase is a irrelavant setting in this application.
			yAxis.LogLabelsType = LogLabelsType.Exponential;

            //LogZeroClamp is a MINIMUM value. If an input value to the Y axis is less than this value, 
            //it is clamped to LogZeroClamp value. Must be same as Minimum Y value. 
			yAxis.LogZeroClamp = logZeroClamp;
            
            //============================================
            // Title.
			yAxis.Title = new AxisYTitleStyle()
			{
                HorizontalAlignment = AxisYAlignmentHori.Left,
	            VerticalAlignment = AxisYAlignmentVert.Down,
				AlignToValue = 2.5,
				Angle = 90,
				DistanceToAxis = 45,
				Text = yAxisTitle,
				Visible = true,
				Color = Color.FromArgb(unchecked((int)GraphColorText)),
				Font = new FontStyle()
				{
					Bold = true,
					Italic = false,
					Family = new System.Drawing.FontFamily("MS UI Gothic"),
					Size = 12
				}
			};
            //============================================
            // AxisLine.
			yAxis.LineStyle = new GraphLib.Common.LineStyle
			{
				Width = 0,
				Color = Color.FromArgb(unchecked((int)GraphColor))
			};
            //============================================
            // Major Grid.
			yAxis.MajorGrid = new GridOptions()
			{
				Pattern = GraphLib.Common.LinePattern.Solid,
				PatternScale = 1,
				Color = Color.FromArgb(unchecked((int)GraphMajorGridColor)),
				Visible = false
			};
            //============================================
            // Minor Grid.
			yAxis.MinorGrid = new GridOptions()
			{
				Pattern = GraphLib.Common.LinePattern.DashDot,
				PatternScale = 1,
				Color = Color.FromArgb(unchecked((int)GraphMinorGridColor)),
				Visible = false
			};

            //============================================
            // Labels (Texts next to numbers of Y axis).
			yAxis.Label = new GraphLib.Common.LabelStyle()
			{
				Angle = 0,
				Color = Color.FromArgb(unchecked((int)GraphColorText)),
				Visible = true,
				Font = new FontStyle()
				{
					Bold = GraphLabelTextFont == 1,
					Italic = false,
					Family = new System.Drawing.FontFamily("Times New Roman"),
					Size = GraphLabelTextFontSize
				}
			};

            //============================================
            // Show Units.
            yAxis.Units = new AxisYTitleStyle()
            {
                HorizontalAlignment = AxisYAlignmentHori.Left,
                VerticalAlignment = AxisYAlignmentVert.Up,
                Angle = 0,
                DistanceToAxis = 30,
                Text = "Unit: "+units,
                Visible = false,
                Color = Color.FromArgb(unchecked((int)GraphColorText)),
                Font = new FontStyle()
                {
                    Bold = true,
                    Italic = false,
                    Family = new System.Drawing.FontFamily("MS UI Gothic"),
                    Size = 14
                }
            };

            //============================================
            //Add margins to the axis maximum and minimum values:
            if (axisScaleFormat == ScaleType.Linear)
            {
                // Here leftMargin and rightMargin mean below the minimum and above the maximum.
                // For example, bounds -1..1 with margins 0.2 and 0.2 become -1.2..1.2.
                yAxis.Minimum = yAxis.Minimum - leftMargin;
                yAxis.Maximum = yAxis.Maximum + rightMargin;

            }
            else if (axisScaleFormat == ScaleType.Logarithmic)
            {
                // These are multiplicative here too. For example, 1e-9..1 with margins 2 and 2
                // become 5e-10..2. A leftMargin of 0 gives an infinite or NaN Minimum.
                yAxis.Minimum = yAxis.Minimum / leftMargin;
                yAxis.Maximum = yAxis.Maximum * rightMargin;
            }

			chart.YAxes.Add(yAxis);


		}
		//==========================================
		/// <summary>
		/// Creates a series of DotSeries type of data points (not connected lines).
		/// </summary>
		/// <param name="visible">The input toggle for the presence of this data series on the graph.</param>
		/// <param name="dotWidth">Width (in pixels) of each dot datapoint.</param>
		/// <param name="dotHeight">Height (in pixels) of each dot datapoint.</param>
		/// <param name="dotShape">Shape for the data point. e.g. Circle, Square,...</param>
		/// <param name="dotColor">Color of each dot datapoint </param>
		/// <param name="dotBorderColor">Border color of each dot datapoint.</param>
		public static void CreateDotSeries(Chart chart, DoublePoint[] points, bool visible, double dotWidth,
			double dotHeight, Shape dotShape, Color dotColor, Color dotBorderColor)
		{
			// LineVisible is always false here, so the points are never joined. The visible
			// parameter controls the whole series.
			DotSeries ds = new DotSeries
			{
				LineVisible = false,
				PointsVisible = true,
				Visible = visible,
				XAxis = chart.XAxes[0],
				YAxis = chart.YAxes[0],

				PointStyle = new PointStyle
				{
					Width = dotWidth,
					Height = dotHeight,
					Angle = 0,
					BorderColor = dotBorderColor,
					BorderWidth = 1,
					Shape = dotShape,
					Color = dotColor
				},
				Points = points

			};

			chart.Series.Add(ds);
		}

		//==========================================
		/// <summary>
		/// Creates a series of LineSeries type of data points (connected lines)
		/// </summary>
		/// <param name="lineVisible">visibility of the line connecting data points</param>
		/// <param name="lineWidth">width of the line in pixels</param>
		/// <param name="lineColor">color of the line connecting the data points</param>
		/// <param name="pointsVisible">visibility of the data points</param>
		/// <param name="pointWidth">width of the data point piece</param>
		/// <param name="pointHeight">height of the data point piece</param>
		/// <param name="pointShape">shape of the data point (e.g. circle, square)</param>
		/// <param name="pointColor">color of the data point</param>
		/// <param name="pointBorderColor">border color of each data point</param>
		public static void CreateLineSeries(Chart chart, DoublePoint[] points, bool lineVisible, double lineWidth,
			Color lineColor, bool pointsVisible, double pointWidth, double pointHeight, Shape pointShape,
			Color pointColor, Color pointBorderColor)
		{
			// Unlike CreateDotSeries, this series is always visible. Only the line and the points
			// can be hidden, separately.
			LineSeries ls = new LineSeries
			{
				LineVisible = lineVisible,
				PointsVisible = pointsVisible,
				Visible = true,
				XAxis = chart.XAxes[0],
				YAxis = chart.YAxes[0],

				LineStyle = new GraphLib.Common.LineStyle
				{
					Width = lineWidth,
					Color = lineColor,
					Pattern = GraphLib.Common.LinePattern.Solid,
					PatternScale = 1,
				},

				PointStyle = new PointStyle
				{
					Width = pointWidth,
					Height = pointHeight,
					Shape = pointShape,
					Color = pointColor,
					BorderColor = pointBorderColor
				},

				Points = points
			};

			chart.Series.Add(ls);
		}
		/// <summary>
		/// Creates a series of SimpleLineSeries type of data points (connected lines)
		/// </summary>
		/// <param name="lineVisible">visibility of the line connecting data points</param>
		/// <param name="lineWidth">width of the line in pixels</param>
		/// <param name="lineColor">color of the line connecting the data points</param>
		/// <param name="pointsVisible">visibility of the data points</param>
		/// <param name="pointWidth">width of the data point piece</param>
		/// <param name="pointHeight">height of the data point piece</param>
		/// <param name="pointShape">shape of the data point (e.g. circle, square)</param>
		/// <param name="pointColor">color of the data point</param>
		/// <param name="pointBorderColor">border color of each data point</param>
		public static void CreateSimpleLineSeries(Chart chart, double[] data, double xStartLocation, double xPointInterval, 
            double lineWidth, Color lineColor, bool lineVisible, bool pointsVisible, double pointWidth, double pointHeight, 
            Shape pointShape, Color pointColor, Color pointBorderColor)
		{
			// Only Y values are passed. The X placement of the values comes from Xstart and
			// Xinterval, not from per-point X coordinates as in CreateLineSeries.
			SimpleLineSeries ls = new SimpleLineSeries
			{
				LineVisible = lineVisible,
				PointsVisible = pointsVisible,
				Visible = true,
				XAxis = chart.XAxes[0],
				Xinterval = xPointInterval,
				Xstart = xStartLocation,
				YAxis = chart.YAxes[0],

				LineStyle = new GraphLib.Common.LineStyle
				{
					Width = lineWidth,
					Color = lineColor,
					Pattern = GraphLib.Common.LinePattern.Solid,
					PatternScale = 1,
				},

				PointStyle = new PointStyle
				{
					Width = pointWidth,
					Height = pointHeight,
					Angle = 0,
					BorderColor = pointBorderColor,
					BorderWidth = 1,
					Shape = pointShape,
					Color = pointColor
				},

				Values = data
			};
			chart.Series.Add(ls);
		}

		//==========================================
		/// <summary>
		/// Creates a StepSeries graph for a waveform. Two end points present at the start and end of the data window
		/// </summary>
		/// <param name="ssData">Waveform information as an array</param>
		/// <param name="xStart">X axis starting position</param>
		/// <param name="xInterval">distance between sample points, derived from sample rate</param>
		/// <param name="lineColor">color of the connecting line</param>
		/// <param name="lineWidth">width of the connecting line</param>
		/// <param name="lineVisible">visibility of the connecting line</param>
		/// <param name="pointVisible">visibility of the data points</param>
		public static void CreateStepSeries(Chart chart, double[] ssData, double xStart, double xInterval, Color lineColor, 
			double lineWidth, bool lineVisible, bool pointVisible)
		{

			// Mouse interaction and highlighting are switched off, so the waveform cannot be
			// picked or highlighted by the user. The point color always follows the line color.
			StepSeries ss = new StepSeries		//WHEN DEFAULT, YOU NEED 2 END POINTS AT HORIZONTAL BASELINE. (COLOR THESE XXY END POINTS TRANSPARENT
			{
		        XAxis = chart.XAxes[0],
				YAxis = chart.YAxes[0],
				Visible = true,
		
				Xstart = xStart,
				Xinterval = xInterval,

				LineVisible = lineVisible,
				PointsVisible = pointVisible,
		
				MouseInteraction = false,
				MouseHighlight = MouseOverHighlight.None,
		
				LineStyle = new GraphLib.Common.LineStyle
				{
					Color = lineColor,
					Width = lineWidth,
					Pattern = GraphLib.Common.LinePattern.Solid,
				}, 
		
				PointStyle = new PointStyle
				{
					Color = lineColor,
					Width = 1,
				},
		
				Values = ssData
		
			};
		
			chart.Series.Add(ss);
		}
		//==========================================
		/// <summary>
		/// Creates column series for the chart for displaying mask Data
		/// </summary>
		/// <param name="csData"></param>
		/// <param name="xStart"></param>
		/// <param name="barWidth"></param>
		/// <param name="barBorderWidth"></param>
		/// <param name="barColor"></param>
		/// <param name="barBorderColor"></param>
		/// <param name="visible"></param>
		public static void CreateColumnSeries(Chart chart, double[] csData, double xStart, double barWidth, 
			double barBorderWidth, Color barColor, Color barBorderColor, bool visible)
		{

			// barWidth is also used as Xinterval, so a single value sets both the bar width and
			// the X step between consecutive values. The column series ignores mouse input.
			ColumnSeries cs = new ColumnSeries
			{
                        
				XAxis = chart.XAxes[0],
				YAxis = chart.YAxes[0],
				Visible = visible,

				Xstart = xStart,
				Xinterval = barWidth,

				MouseInteraction = false,
				MouseHighlight = MouseOverHighlight.None,

				BarStyle = new GraphLib.Common.BarStyle
				{
					Color = barColor,
					BorderColor = barBorderColor,
					BorderWidth = barBorderWidth,
				},

				Values = csData
			};
		
			chart.Series.Add(cs);
		}
		#endregion
		#region MARKER AND AXIS MARK METHOD
		//==========================================
		/// <summary>
		/// Creates a flag at a point of a series. The user specifies point at which the flag is to be placed.
		/// </summary>
		/// <param name="ls">from which series will the flag come from</param>
		/// <param name="xValue">X location of the flag</param>
		/// <param name="xOffset">X offset of the shape's pivot position with respect to the flag point</param>
		/// <param name="yOffset">Y offset of the shape's pivot position with respect to the flag point</param>
		/// <param name="markerShape">shape of the flag (e.g. circle, I-beam, triangle shape)</param>
		/// <param name="markerColor">border color of the flag</param>
		/// <param name="markerWidth">width of the flag</param>
		/// <param name="markerHeight">height of the flag</param>
		/// <param name="markerBorderWidth">border width of the flag</param>
		/// <param name="markerBorderColor">fill color of the flag</param>
		/// <param name="visible">visibility of the flag</param>
		public static void CreateFixedMarker(LineSeries ls, double xValue, int xOffset, int yOffset,
			Shape markerShape, Color markerColor, double markerWidth, double markerHeight,
			double markerBorderWidth, Color markerBorderColor, bool visible)
		{
			// As the param docs state, markerBorderColor fills the symbol and markerColor draws
			// its border. Swapping the arguments swaps which part gets which color.
			FixedMarker fm = new FixedMarker()
			{
				XValue = xValue,
				OffsetX = xOffset,
				OffsetY = yOffset,

				Symbol = new GraphLib.Common.PointStyle
				{
					Shape = markerShape,
					Color = markerBorderColor,
					Width = markerWidth,
					Height = markerHeight,
					BorderWidth = markerBorderWidth,
					BorderColor = markerColor,
					Angle = 0
				},
				Visible = visible,
			};

			// The marker belongs to the given series rather than to the chart, so it follows that
			// series' axes.
			ls.Markers.Add(fm);
		}
		/// <summary>
		/// Creates a flag at a point of a series. The user specifies point at which the flag is to be placed.
		/// </summary>
		/// <param name="sls">from which series will the flag come from</param>
		/// <param name="xValue">X location of the flag</param>
		/// <param name="xOffset">X offset of the shape's pivot position with respect to the flag point</param>
		/// <param name="yOffset">Y offset of the shape's pivot position with respect to the flag point</param>
		/// <param name="markerShape">shape of the flag (e.g. circle, I-beam, triangle shape)</param>
		/// <param name="markerColor">border color of the flag</param>
		/// <param name="markerWidth">width of the flag</param>
		/// <param name="markerHeight">height of the flag</param>
		/// <param name="markerBorderWidth">border width of the flag</param>
		/// <param name="markerBorderColor">fill color of the flag</param>
		/// <param name="visible">visibility of the flag</param>
		public static void CreateFixedMarker(SimpleLineSeries sls, double xValue, int xOffset, int yOffset,
			Shape markerShape, Color markerColor, double markerWidth, double markerHeight,
			double markerBorderWidth, Color markerBorderColor, bool visible)
		{
			// This is the same marker as the LineSeries overload, with the same fill and border
			// color crossover, but attached to a SimpleLineSeries.
			FixedMarker fm = new FixedMarker()
			{
				XValue = xValue,

				OffsetX = xOffset,
				OffsetY = yOffset,

				Symbol = new GraphLib.Common.PointStyle
				{
					Shape = markerShape,
					Color = markerBorderColor,
					Width = markerWidth,
					Height = markerHeight,
					BorderWidth = markerBorderWidth,
					BorderColor = markerColor,
					Angle = 0
				},
				Visible = visible
			};

			sls.Markers.Add(fm);
		}
		//==========================================
		/// <summary>
		/// Creates a shape feature on the plot that points to a specified Y axis value.
		/// </summary>
		/// <param name="chart">The chart?</param>
		/// <param name="yValue">Y axis value to be marked</param>
		/// <param name="xOffset">X offset of the shape's pivot position with respect to the marked point</param>
		/// <param name="yOffset">2 Offset of the shape's pivot position with respect to the marked point</param>
		/// <param name="markerShape">shape of the mark (e.g. circle)</param>
		/// <param name="markerColor">color of the mark</param>
		/// <param name="markerThickness">thickness of the mark</param>
		/// <param name="visible">yes/no for drawing the mark</param>

		public static void CreateYAxisMark(Chart chart, double yValue, int xOffset, int yOffset, Shape markerShape,
			Color markerColor, double markerThickness, bool visible)
		{
			// The symbol is a fixed 3000 wide no matter how big the chart is, and markerThickness
			// sets its height. With ClipInsideGraph on, whatever extends past the plot area is cut
			// off, leaving a band across the graph at yValue.
			FigAxisMark fyaxism = new FigAxisMark()
			{
				XAxis = chart.XAxes[0],
				YAxis = chart.YAxes[0],

				Binding = AxisBinding.YAxis,
				OffsetX = xOffset,
				OffsetY = yOffset,
				Value = yValue,

				// axis mark properties
				MoveByMouse = false,
				MouseHighlight = MouseOverHighlight.None,
				MouseInteraction = false,

				Visible = visible,

				Symbol = new GraphLib.Common.PointStyle
				{
					Shape = markerShape,
					Width = 3000,
					Height = markerThickness,
					Color = markerColor,
					BorderColor = markerColor,
					BorderWidth = 0,
				},

				ClipInsideGraph = true
			};

			chart.Figures.Add(fyaxism);

		}
		#endregion
		#region CREATING TEXT AND BORDER METHOD
		//==========================================
		/// <summary>
		/// THIS IS FOR LINEAR Y AXIS CASE ONLY. Creates a colored rectangle on the figure at a specified location 
		/// and sets the color of the text; color is user specified.
		/// </summary>
		/// <param name="chart">The chart control?</param>
		/// <param name="xCenter">mid-point X value of the rectangle</param>
		/// <param name="yCenter">mid-point Y value of the rectangle</param>
		/// <param name="width">width of the rectangle</param>
		/// <param name="height">height of the rectangle</param>
		/// <param name="rectangleColor">color of the rectangle</param>
		public static void CreateRectangleInLinearYAxis(Chart chart, double xCenter, double yCenter, double width, double height, Color rectangleColor,
			string text)
		{
			// The rectangle is centered on the given point with additive half-sizes, which only
			// keeps it centered on a linear Y axis. For example, xCenter 10 with width 4 spans
			// 8..12, and yCenter 0.5 with height 0.2 spans 0.4..0.6.
			FigRectangle rectangle = new FigRectangle
			{
				XAxis = chart.XAxes[0],
				YAxis = chart.YAxes[0],

				FillColor = rectangleColor,

				XLeft = xCenter - width / 2,
				XRight = xCenter + width / 2,
				YBottom = yCenter - height / 2,
				YTop = yCenter + height / 2,

				Border = new GraphLib.Common.BorderLineStyle
				{
					Color = rectangleColor,
					Width = 0
				},
				ClipInsideGraph = true,

				Text = new GraphLib.Common.TextStyle
				{
					HorizontalAlignment = AlignmentHorizontal.Center,
					Color = Color.FromArgb(unchecked((int)GraphColorText)),     //color it the white font color
					Text = ChartMethod.GraphLabelTextMargin + text,          //Adding spaces to make the text be separted from the ridges.
					Font = new FontStyle
					{
						Family = new System.Drawing.FontFamily("Times New Roman"),
					    Size = GraphTextFontSize
					}
				}

			};

			chart.Figures.Add(rectangle);
		}
		/// <summary>
		/// THIS IS FOR LOGARITHMIC Y AXIS CASE ONLY. 
		/// Creates a colored rectangle on the figure at a specified location and sets the color of the text; 
        /// color is user specified.
		/// </summary>
		/// <param name="chart">The chart control?</param>
		/// <param name="xCenter">mid-point X value of the rectangle</param>
		/// <param name="yCenter">mid-point Y value of the rectangle</param>
		/// <param name="rectangleWidth">width of the rectangle</param>
		/// <param name="rectangleColor">color of the rectangle</param>
		public static void CreateRectangleInLogarithmicYAxis(Chart chart, double xCenter, double yCenter, double rectangleWidth, 
			Color rectangleColor, string text)
		{
			// The height is a fixed ratio, not a caller value. The rectangle spans yCenter / 1.6
			// to yCenter * 1.6, which is the same distance above and below the center on a
			// logarithmic scale. For example, yCenter 1e-6 spans 6.25e-7..1.6e-6.
			double twoRoot = 1.6;

		    // yCenter must be positive. A negative value puts YBottom above YTop, and 0 collapses
		    // the height to nothing. X still uses additive half-widths.
		    FigRectangle rectangle = new FigRectangle
			{
				XAxis = chart.XAxes[0],
				YAxis = chart.YAxes[0],

				FillColor = rectangleColor,

				XLeft = xCenter - rectangleWidth / 2,       
				XRight = xCenter + rectangleWidth / 2,      
				YBottom = yCenter / twoRoot,
				YTop = yCenter * twoRoot,

				Border = new GraphLib.Common.BorderLineStyle
				{
					Color = rectangleColor,
					Width = 0
				},
				ClipInsideGraph = true,

				Text = new GraphLib.Common.TextStyle
				{
					HorizontalAlignment = AlignmentHorizontal.Center,
					Color = Color.FromArgb(unchecked((int)GraphColorText)),
					Text = ChartMethod.GraphLabelTextMargin + text,                //Adding spaces to make the text be separted from the ridges.
					Font = new FontStyle
					{
						Family = new System.Drawing.FontFamily("Times New Roman"),
					    Size = GraphTextFontSize
					}
				}
			};

			chart.Figures.Add(rectangle);
		}
		#endregion
		#region METHOD TO CREATE TRIANGLE 
		/// <summary>
		/// This builds a five-point closed outline with its tip at the scaled point, two fins one
		/// arrowWidth back (left of the tip), and a notch half a width back on the center line. X
		/// offsets are additive but Y offsets are ratios, so the fins sit the same distance above
		/// and below the tip on a logarithmic Y axis.
		/// </summary>
		public static DoublePoint[] CreateBathtubRightArrowCoordinates(double pointX, double pointY,double xAdjustmentFactor,
			double yAdjustmentFactor,double arrowWidth, double arrowHeight)
		{
			DoublePoint[] polyCoordinates = new DoublePoint[5];										//Must repeat the starting point at the end of array to create a polygon

													
												//Defines center of arrow shaped as a triagnel to midpoint of the left side.
			double pixToLogValueXFactor = pointX / xAdjustmentFactor;								
			// For example, pointX 100 with xAdjustmentFactor 10 puts the tip at X 10, and pointY
			// 1e-6 with yAdjustmentFactor 1 puts it at Y 1e-6. A factor of 0 makes the coordinate
			// infinite or NaN.
			double pixToLogValueYFactor = pointY / yAdjustmentFactor;
	
		
			polyCoordinates[0].X = pixToLogValueXFactor - arrowWidth;
			polyCoordinates[0].Y = pixToLogValueYFactor  * arrowHeight;								//Top fin
		
			polyCoordinates[1].X = pixToLogValueXFactor;
			polyCoordinates[1].Y = pixToLogValueYFactor;											//Top fin line goes vertically down to horizontal axis
		
			polyCoordinates[2].X = pixToLogValueXFactor - arrowWidth;
			// With arrowHeight 10 and the Y from the example above, the fins sit at 1e-5 and 1e-7.
			// An arrowHeight of 1 flattens the arrow onto the center line, and 0 makes this point
			// infinite.
			polyCoordinates[2].Y = pixToLogValueYFactor / arrowHeight;
		
			polyCoordinates[3].X = pixToLogValueXFactor - arrowWidth / 2;							//Bottom arrow's triangle top leg intersects with the point of the upper triangle arrow (at the 'vertical  line' of it.
			polyCoordinates[3].Y = pixToLogValueYFactor;
		
			polyCoordinates[4].X = polyCoordinates[0].X;											//Arrow point's x coordinate minus the width of arrow span			
			polyCoordinates[4].Y = polyCoordinates[0].Y;											//Parallel of pixToLogValueYFactor * arrowHeight 
		
			
			return polyCoordinates;
		}
		/// <summary>
		/// This mirrors CreateBathtubRightArrowCoordinates. The fins and notch are placed at
		/// +arrowWidth, so the outline points left, with its tip at the scaled point.
		/// </summary>
		public static DoublePoint[] CreateBathtubLeftArrowCoordinates(double pointX, double pointY, double xAdjustmentFactor,
			double yAdjustmentFactor, double arrowWidth, double arrowHeight)
		{
			
			DoublePoint[] polyCoordinates = new DoublePoint[5];									//Must repeat the starting point at the end of array to create a polygon

			//Defines center of arrow shaped as a triagnel to midpoint of the left side.
			double pixToLogValueXFactor = pointX / xAdjustmentFactor;								
			double pixToLogValueYFactor = pointY / yAdjustmentFactor;
			
			polyCoordinates[0].X = pixToLogValueXFactor + arrowWidth;									
			polyCoordinates[0].Y = pixToLogValueYFactor  * arrowHeight;								//Top fin
		
			polyCoordinates[1].X = pixToLogValueXFactor;
			polyCoordinates[1].Y = pixToLogValueYFactor;											//Top fin line goes vertically down to horizontal axis
		
			polyCoordinates[2].X = pixToLogValueXFactor + arrowWidth;
			// As in the right arrow, arrowHeight is a ratio. For example, pointY 1e-6 with
			// arrowHeight 10 gives fins at 1e-5 and 1e-7, and an arrowHeight of 0 makes this point
			// infinite.
			polyCoordinates[2].Y = pixToLogValueYFactor / arrowHeight;

			polyCoordinates[3].X = pixToLogValueXFactor + arrowWidth / 2;							//Bottom fin's triangle top leg intersects with the point of the upper triangle arrow (at the vertical line of it).
			polyCoordinates[3].Y = pixToLogValueYFactor;
		
			polyCoordinates[4].X = polyCoordinates[0].X;											//Arrow point's x coordinate plus the width of arrow span	
			polyCoordinates[4].Y = polyCoordinates[0].Y;											//Parallel of pixToLogValueYFactor * arrowHeight

			return polyCoordinates;
		}

		/// <summary>
		/// The points are drawn as an open polyline in the given order. The outline only closes
		/// when the last point repeats the first, as the arrow builders do.
		/// </summary>
		public static void CreatePolygon(Chart chart, DoublePoint[] polygonCoordinates, double lineWidth, Color polygonColor)
		{
			FigPolyline fp = new FigPolyline
			{
				LineStyle = new GraphLib.Common.LineStyle
				{
					Width = lineWidth,
					Color = polygonColor,
					Pattern = GraphLib.Common.LinePattern.Solid,
					PatternScale = 1,
				},
						
				XAxis = chart.XAxes[0],
				YAxis = chart.YAxes[0],
				Visible = true,

				Points = polygonCoordinates
			
			};
			chart.Figures.Add(fp);
		}

		#endregion
		#region METHOD TO CREATE LABELS AND LEGENDS

		//==========================================
		/// <summary>
		/// Creates label on the upper right of the chart.
		/// </summary>
		/// <param name="chart">The chart to apply these params to.?</param>
		/// <param name="text">the label's text</param>
		/// <param name="xCenter">the X location parameter for the center of the text</param>
		/// <param name="yCenter">the Y location parameter for the center of the text</param>
		/// <param name="textColor">the text color</param>
		/// <param name="xAxisBind">whether the text is bound to the X axis</param>
		/// <param name="yAxisBind">whether the text is bound to the Y axis</param>
		public static void CreateLabelText(Chart chart, string text, double xCenter, double yCenter, Color textColor,
			bool xAxisBind, bool yAxisBind)
		{
			// This uses the fixed text font size and lets the caller choose the color and the axis
			// binding flags.
			FigText label = new FigText
			{

				XAxis = chart.XAxes[0],
				YAxis = chart.YAxes[0],
				XCenter = xCenter,
				YCenter = yCenter,

				Text = new GraphLib.Common.TextStyle
				{
					Color = textColor,
					Text = text,
					Font = new FontStyle
					{
						Family = new System.Drawing.FontFamily("Times New Roman"),
					    Size = GraphTextFontSize
					}
				},

				BindToXAxis = xAxisBind,
				BindToYAxis = yAxisBind
			};

			chart.Figures.Add(label);

		}
		/// <summary>
		/// Creates a legend on the upper right portion of the chart.
		/// </summary>
		/// <param name="chart">The chart to apply these params to.?</param>
		/// <param name="text">the legend's text</param>
		/// <param name="xCenter">the x location parameter for the center of the text</param>
		/// <param name="yCenter">the y location parameter for the center of the text</param>
		public static void CreateLegendText(Chart chart, string text, double xCenter, double yCenter)
		{
			// Unlike CreateLabelText, both axis bindings are always off here, and the text color
			// is always GraphColorText.
			FigText legend = new FigText
			{
				XAxis = chart.XAxes[0],
				YAxis = chart.YAxes[0],
				XCenter = xCenter,
				YCenter = yCenter,

				Text = new GraphLib.Common.TextStyle
				{
					Color = Color.FromArgb(unchecked((int)GraphColorText)),
					Text = text,
					Font = new FontStyle
					{
						Family = new System.Drawing.FontFamily("Times New Roman"),
						Size = GraphTextFontSize
					}
				},

				BindToXAxis = false,
				BindToYAxis = false
			};

			chart.Figures.Add(legend);
		}
		//==========================================
		#endregion
		#region CONVERT DOUBLE TO DOUBLEPOINT ARRAY
		//==========================================
		/// <summary>
		/// Converts double array to double point array
		/// </summary>
		/// <param name="xValues">series of X value for each datapoint </param>
		/// <param name="yValues">series of Y value for each datapoint </param>
		/// <param name="pointCount">the total number of data points</param>
		public static DoublePoint[] CreateDoublePointArray(double[] xValues, double[] yValues, int pointCount)
		{
			// pointCount decides the length of the result. A value of 0 gives an empty array, and
			// a negative value throws OverflowException.
			DoublePoint[] points = new DoublePoint[pointCount];

			// Both input arrays must hold at least pointCount values, or the loop throws
			// IndexOutOfRangeException. Extra values beyond pointCount are ignored.
			for (int i = 0; i < pointCount; i++)
			{
				points[i].X = xValues[i];
				points[i].Y = yValues[i];
			}
			return points;
		}
		#endregion
		//==========================================
	}
}
