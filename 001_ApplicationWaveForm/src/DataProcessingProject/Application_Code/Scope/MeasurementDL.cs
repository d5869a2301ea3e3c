/*
 * Derives level, spread, gap and peak measurements from a two-dimensional pixel-count buffer,
 * where the first index is the horizontal X position and the second is the vertical Y row. Most
 * methods sum a rectangular window into per-row or per-column totals (a histogram) and then take a
 * weighted mean, mode, standard deviation, empty-gap centre or peak list from those totals. X
 * positions that fall outside the buffer are usually folded back around the edge, while rows are
 * folded, clamped or left unchecked depending on the method. CalcOneLevel, CalcZeroLevel and
 * CalcCoarseRMS place a window beside a crossing point, build a row histogram with
 * CalcMeanModeHistogram and pass it to CalcHistogramSD. SearchPAM4Level goes from
 * MakeVerticalHistogram through an FFT filter to SearchHistogramPeak and turns the peaks into
 * level bands. All methods are static and share no state; only the ref HistogramPeak argument
 * carries a value from one call to the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Numerics;
using System.Linq;

namespace ApplicationWaveForm
{
    //functions to use in measurements
    static partial class MeasurementFunctions
    {
        //calc one level value for maraiging tests
        public static Rectangle CalcOneLevel(int[,] PixelDBBuffer, int iXingPointX, int iXingPointY, int XOffset, int XWidth, out double fOneLevel, out double fSDOneLevel, out long ilNumOneSamples)
        {
            // Measures the upper part of the image. A window XWidth columns wide is centred
            // XOffset columns from the crossing X, on the side facing the middle of the buffer,
            // and the rows from the top down to the crossing row are summed. Example: an upper
            // bound of 999 gives a midpoint of 499. Crossing 700, offset 100 and width 40 give
            // StartX 580, so the window is centred on 600. Crossing 200 gives 280, centred on 300.
            int StartX;

            //set start point
            //try to find NZ area
            if (iXingPointX > PixelDBBuffer.GetUpperBound(0) / 2)
                StartX = iXingPointX - (XOffset + XWidth / 2);
            else
                StartX = iXingPointX + XOffset - XWidth / 2;

            // CalcMeanModeHistogram treats its bounds as inclusive, so it sums rows 0 through
            // iXingPointY and columns StartX through StartX + XWidth.
            int StartY = 0;															//top

            int VertCalcDist = iXingPointY;											//to crossing point

            int iMode;
            // The histogram is a new array sized to the row count, so rows outside the window stay
            // zero. histogramPeak starts at zero because this measurement carries no peak over
            // from other windows.
            long[] histogram = new long[PixelDBBuffer.GetLength(1)];
            long histogramPeak = 0;

            //calculate vertical histogram
            MeasurementFunctions.CalcMeanModeHistogram(PixelDBBuffer, StartX, StartY, VertCalcDist, XWidth,
                                                        MeasurementFunctions.WindowDirections.HorizontalWindow, 
                                                        out fOneLevel, out iMode, ref histogram, ref histogramPeak);

            //calc standard deviation
            fSDOneLevel = CalcHistogramSD(histogram, 0, iXingPointY, fOneLevel, out ilNumOneSamples);

            // The standard deviation is taken over rows 0 to iXingPointY - 1 around fOneLevel. The
            // rectangle describes the measured window, whose height is the distance to the
            // crossing row.
            return new Rectangle(StartX, StartY, XWidth, VertCalcDist);
        }

        //calc zero level value for maraiging tests
        private static Rectangle CalcZeroLevel(int[,] PixelDBBuffer, int iXingPointX, int XOffset, int XWidth, out double fZeroLevel, out double fSDZeroLevel)
        {
            // Uses the vertical middle of the buffer (row count / 2) as the crossing row and
            // discards the sample count.
            long ilNumZeroSamples;
            return CalcZeroLevel(PixelDBBuffer, iXingPointX, PixelDBBuffer.GetLength(1) / 2, XOffset, XWidth, out fZeroLevel, out fSDZeroLevel, out ilNumZeroSamples);
        }
        
        //calc zero level value for maraiging tests for overlay
        public static Rectangle CalcZeroLevel(int[,] PixelDBBuffer, int iXingPointX, int iXingPointY, int XOffset, int XWidth, out double fZeroLevel, out double fSDZeroLevel, out long ilNumZeroSamples)
        {
            // Measures the lower part of the image. StartX follows the same side-of-middle rule as
            // CalcOneLevel, but the rows run from the crossing row down to the bottom.
            int StartX;

            //set start point
            //try to find NZ area
            if (iXingPointX > PixelDBBuffer.GetUpperBound(0) / 2)
                StartX = iXingPointX - (XOffset + XWidth / 2);
            else
                StartX = iXingPointX + XOffset - XWidth / 2;

            int StartY = iXingPointY;	//top

            // The height is the row count minus the start row, so the window reaches the last row.
            // The deviation below uses rows iXingPointY to row count - 1.
            int VertCalcDist = PixelDBBuffer.GetLength(1) - StartY;								//to bottom

            int iMode;
            long[] histogram = new long[PixelDBBuffer.GetLength(1)];
            long histogramPeak = 0;

            //calculate vertical histogram
            MeasurementFunctions.CalcMeanModeHistogram(PixelDBBuffer, StartX, StartY, VertCalcDist, XWidth,
                                                        MeasurementFunctions.WindowDirections.HorizontalWindow, 
                                                        out fZeroLevel, out iMode, ref histogram, ref histogramPeak);

            //calc standard deviation
            fSDZeroLevel = CalcHistogramSD(histogram, iXingPointY, PixelDBBuffer.GetLength(1), fZeroLevel, out ilNumZeroSamples);

            return new Rectangle(StartX, StartY, XWidth, VertCalcDist);
        }

        //calculate width of histogram
        private static int CalcHistogramWidth(long[] piWindow, int iWinStart, int iWinEnd)
        {
            // Returns the distance between the first and last nonzero entries in [iWinStart,
            // iWinEnd). The distance is measured in unfolded loop positions, while out-of-range
            // positions are folded by the upper bound for the lookup. Example: nonzero entries
            // only at 10 and 15 give 5. A single nonzero entry, or none at all, gives 0.
            int i;
            int sampleStart;
            int sampleEnd;
            int array_bound = piWindow.GetUpperBound(0);

            //get start and end sample
            sampleStart = sampleEnd = -1 * array_bound;
            for (i = iWinStart; i < iWinEnd; i++)
            {
                int index = i;
                if (i < 0)
                    index = array_bound + i;
                if (i > array_bound)
                    index = i - array_bound;

                //if pixel is not zero then update end
                if (piWindow[index] != 0)
                {
                    // sampleStart still holds its initial -array_bound value until the first
                    // nonzero entry is found, so only that first hit sets it. Every later hit
                    // moves sampleEnd only.
                    if (sampleStart < -1 * array_bound + 1)
                        sampleStart = i;

                    sampleEnd = i;
                }
            }

            //return width
            return sampleEnd - sampleStart;
        }

        /// <summary>
			/// 加重平均を求める。
			/// </summary>
			/// <param name="array"></param>
			/// <returns></returns>
			private static double CalculateWeightedAverage(long[] array, int arrayIndex, int length)
			{
				//計算したい範囲が0未満になるなら、0を起点にする。
				var weightedSampleStartIndex = arrayIndex; //weightedSampleStartIndex : 加重平均サンプル開始インデックス
				if (weightedSampleStartIndex < 0) weightedSampleStartIndex = 0;

				//上限が配列長を越えるなら、配列長にする。
				var weightedSampleEndIndex = weightedSampleStartIndex + length; //weightedSampleEndIndex : 加重平均サンプル終了インデックス
				if (array.Length < (weightedSampleStartIndex + length)) weightedSampleEndIndex = array.Length;

				// Computes the centroid sum(value * index) / sum(value) over the clamped range.
				// Example: [0,2,0,2] over the whole array gives (2*1 + 2*3) / 4 = 2.
				long sampleSum = 0;
				long weightedSampleSum = 0;
				for (int i = weightedSampleStartIndex; i < weightedSampleEndIndex; i++)
				{
					var y = array[i];
					weightedSampleSum += y * i;
					sampleSum += y;
				}

				// If every value in the range is zero, the weighted sum is zero as well, so the
				// result is 0 rather than a division by zero.
				if (sampleSum != 0) return (double)weightedSampleSum / sampleSum;
				else return weightedSampleSum;


			}

        //calculate standard deviation of histogram
        private static double CalcHistogramSD(long[] piWindow, int iWinStart, int iWinEnd, double fMean)
        {
            long ilNumSamples;
            return CalcHistogramSD(piWindow, iWinStart, iWinEnd, fMean, out ilNumSamples);
        }


        //calculate standard deviation of histogram
        private static double CalcHistogramSD(long[] piWindow, int iWinStart, int iWinEnd, double fMean, out long ilNumSamples)
        {
            // Computes the population standard deviation of the positions i, each weighted by its
            // count, around the mean supplied by the caller; the mean is not recomputed here.
            // Example: 2 counts at row 10 and 2 at row 14 with mean 12 give dev = 2*4 + 2*4 = 16
            // and a total of 4, so the result is 2.
            double fDev = 0;
            long iTotalSamples = 0;
            long i;
            long index;
            int array_bound = piWindow.GetUpperBound(0);

            //get standard deviation and total samples
            for (i = iWinStart; i < iWinEnd; i++)
            {
                //get real pixel
                index = i;
                // Positions outside the array are folded by the upper bound only for the lookup.
                // The distance still uses the unfolded i, so a window that wraps stays continuous
                // relative to fMean.
                if (i < 0)
                    index = i + array_bound;
                if (i > array_bound)
                    index = i - array_bound;

                fDev += ((i - fMean) * (i - fMean)) * piWindow[index];
                // The real total goes out through ilNumSamples. Only after that is a zero total
                // replaced by 1, so an empty window gives a deviation of 0 while callers still see
                // 0 samples.
                iTotalSamples += piWindow[index];
            }

            //update number of samples
            ilNumSamples = iTotalSamples;

            //get number of samples
            if (iTotalSamples == 0)
                iTotalSamples = 1;

            //return standard deviation
            return Math.Sqrt(fDev / iTotalSamples);
        }

        //calculate weighted average of pixels in rectangle
        //histogram is horizontal for vertical direction;vertical for horizontal direction
        public static void CalcMean(int[,] PixelDBBuffer, int iX, int iY, int iH, int iW, WindowDirections Dir, out double fMean)
        {
            // Computes the weighted centroid of a rectangle. VerticalWindow gives the mean column,
            // weighted by the unfolded column position; the other direction gives the mean row.
            // Bounds are exclusive here (iW columns by iH rows), unlike in CalcMeanModeHistogram.
            int i, j, x, y;
            long wSum;
            long sum;
            long pixel;

            int iDBPixelXLower;
            int iDBPixelXUpper;
            int iDBPixelYLower;
            int iDBPixelYUpper;

            iDBPixelXLower = PixelDBBuffer.GetLowerBound(0);
            iDBPixelXUpper = PixelDBBuffer.GetUpperBound(0);
            iDBPixelYLower = PixelDBBuffer.GetLowerBound(1);
            iDBPixelYUpper = PixelDBBuffer.GetUpperBound(1);

            wSum = 0;
            sum = 0;

            //get weighted average
            if (Dir == WindowDirections.VerticalWindow)
            {
                for (i = iX; i < (iX + iW); i++)
                {
                    //calculate real address
                    x = i;

                    // Folding uses the upper bound. With an upper bound of 999, position -1 reads
                    // column 998 and position 1000 reads column 1. The weight still uses the
                    // unfolded i.
                    if (i < iDBPixelXLower)
                        x = iDBPixelXUpper + i;

                    if (i > iDBPixelXUpper)
                        x = i - iDBPixelXUpper;

                    for (j = iY; j < (iY + iH); j++)
                    {
                        //calculate real address
                        y = j;
                        if (j < iDBPixelYLower)
                            y = iDBPixelYUpper + j;
                        if (j > iDBPixelYUpper)
                            y = j - iDBPixelYUpper;

                        pixel = PixelDBBuffer[x, y];
                        wSum += pixel * i;
                        sum += pixel;
                    }
                }
            }
            else
            {
                // In this direction the roles swap: x holds the row and y the column, which is why
                // the lookup is [y, x].
                for (i = iY; i < (iY + iH); i++)
                {
                    //calculate real address
                    x = i;
                    if (i < iDBPixelYLower)
                        x = iDBPixelYUpper + i;
                    if (i > iDBPixelYUpper)
                        x = i - iDBPixelYUpper;

                    for (j = iX; j < (iX + iW); j++)
                    {
                        //calculate real address
                        y = j;
                        if (j < iDBPixelXLower)
                            y = iDBPixelXUpper + j;
                        if (j > iDBPixelXUpper)
                            y = j - iDBPixelXUpper;

                        pixel = PixelDBBuffer[y, x];
                        wSum += pixel * i;
                        sum += pixel;
                    }
                }
            }

            // An empty or all-zero rectangle gives a mean of 0.
            if (sum == 0)
                sum = 1;

            //return weighted average
            fMean = ((double)wSum) / sum;
        }

        //calculate rise/fall time when selecting automatice timebase
        private static void RiseFallTimeCalculation(int[,] PixelDBBuffer, int iX, int iY, int iH, int iW, HistogramSearchDirections Type, MeasureAreaPosition Position, int iGapSample, out double fMean, out int ActualiW)
        {
            // Scans the columns of a window in the given direction. The scan stops once the signal
            // has been found and the watched half of the rows then stays empty for iGapSample
            // consecutive columns. Rows are clamped to the buffer, not folded. ActualiW reports
            // how many columns were scanned, and fMean is the column centroid of the pixels seen
            // up to the stop.
            int i, j, x, y;
            int iContinousCounter;
            int iLovelCounter;
            long wSum;
            long sum;
            long pixel;
            double bug;
            long iPeakPower;
            long iPower;
            long iPowerLower;
            long iTotalPower;

            int iDBPixelXLower;
            int iDBPixelXUpper;
            int iDBPixelYLower;
            int iDBPixelYUpper;

            iDBPixelXLower = PixelDBBuffer.GetLowerBound(0);
            iDBPixelXUpper = PixelDBBuffer.GetUpperBound(0);
            iDBPixelYLower = PixelDBBuffer.GetLowerBound(1);
            iDBPixelYUpper = PixelDBBuffer.GetUpperBound(1);

            iContinousCounter = 0;
            iLovelCounter = 0;

            bool Target = false;
            bool EdgeZero = true;
            bool Sample = false;
            bool PeakOk = false;
            // If the stop condition never triggers, the full requested width is reported.
            ActualiW = iW;

            //定数
            bug = 1.0 / iW;

            // bug is 1 / iW, so the per-column test below compares each column with the average
            // column sum. With a total of 5000 over 100 columns, a column counts as signal when
            // its sum exceeds 50.
            wSum = 0;
            sum = 0;
            iPower = 0;
            iPeakPower = 0;
            iTotalPower = 0;
            iPowerLower = 0;

            //サンプル値取得
            if (Type == HistogramSearchDirections.ToRight)
            {
                //total power calculation
                for (i = iX; i < (iX + iW); i++)
                {
                    //calculate real address
                    x = i;
                    if (i < iDBPixelXLower)
                        x = iDBPixelXUpper + i;
                    if (i > iDBPixelXUpper)
                        x = i - iDBPixelXUpper;

                    for (j = iY; j < (iY + iH); j++)
                    {
                        //calculate real address
                        y = j;
                        // Rows before the lower bound read the first row, and rows at or past the
                        // upper bound read row upper - 1.
                        if (j < iDBPixelYLower)
                            y = iDBPixelYLower;
                        if (j >= iDBPixelYUpper)
                            y = iDBPixelYUpper - 1;

                        // This first pass totals the whole window, so that each column can later
                        // be compared with the average.
                        iTotalPower += PixelDBBuffer[x, y];
                    }
                }

                //calculate power
                for (i = iX; i < (iX + iW); i++)
                {
                    //calculate real address
                    x = i;

                    if (i < iDBPixelXLower)
                        x = iDBPixelXUpper + i;

                    if (i > iDBPixelXUpper)
                        x = i - iDBPixelXUpper;

                    // The per-column accumulators are reset here; wSum and sum keep growing across
                    // columns.
                    iPower = 0;
                    iPowerLower = 0;
                    EdgeZero = true;
                    Sample = false;

                    for (j = iY; j < (iY + iH); j++)
                    {
                        //calculate real address
                        y = j;
                        if (j < iDBPixelYLower)
                            y = iDBPixelYLower;

                        if (j >= iDBPixelYUpper)
                            y = iDBPixelYUpper - 1;

                        pixel = PixelDBBuffer[x, y];

                        wSum += pixel * i;
                        sum += pixel;
                        iPower += pixel;
                        // Sample is rewritten after every pixel, so once the inner loop ends it
                        // reflects the full column sum against the average. iPowerLower collects
                        // the half opposite the named position: rows after the midpoint row iY +
                        // iH/2 for Upper, and rows up to and including it for Lower.
                        Sample = iPower > (long)(iTotalPower * bug);

                        //upper
                        if ((Position == MeasureAreaPosition.Upper) && (y > (iY + (iH / 2))))
                            iPowerLower += pixel;

                        //lower
                        if ((Position == MeasureAreaPosition.Lower) && (y <= (iY + (iH / 2))))
                            iPowerLower += pixel;
                    }

                    if (iPower > iPeakPower)
                        iPeakPower = iPower;

                    //find w avg
                    if (!PeakOk)
                    {
                        // Three consecutive above-average columns latch PeakOk. Nothing in the
                        // loop clears it again.
                        if (Sample)
                            iLovelCounter++;
                        else
                            iLovelCounter = 0;

                        if (iLovelCounter >= 3)
                            PeakOk = true;
                    }

                    if (PeakOk)
                    {
                        if (!Target)
                        {
                            Target = true;
                            iContinousCounter = 0;
                        }
                    }

                    // Once the target is latched, consecutive columns with no pixels in the
                    // watched half count up, and any pixel there resets the count. Counting can
                    // start on the very column that set the latch.
                    if ((iPowerLower == 0) & Target)
                        iContinousCounter++;
                    else
                        iContinousCounter = 0;

                    //exit
                    if (iContinousCounter >= iGapSample)
                    {
                        // The width is the exit column's distance from the start. Example: iX 100
                        // with an exit at column 130 gives 30.
                        if (i > iX)
                        {
                            ActualiW = i - iX;
                            break;
                        }
                        else
                        {
                            ActualiW = i + iDBPixelXUpper - iX;
                            break;
                        }
                    }
                }
            }
            else
            {
                //total power calculation
                for (i = (iX + iW); i > iX; i--)
                {
                    //calculate real address
                    x = i;
                    // The leftward branch scans from column iX + iW down to iX + 1, with the same
                    // folding and row clamping as the rightward branch.
                    if (i < iDBPixelXLower)
                        x = iDBPixelXUpper + i;
                    if (i > iDBPixelXUpper)
                        x = i - iDBPixelXUpper;

                    for (j = iY; j < (iY + iH); j++)
                    {
                        //calculate real address
                        y = j;
                        if (j < iDBPixelYLower)
                            y = iDBPixelYLower;
                        if (j >= iDBPixelYUpper)
                            y = iDBPixelYUpper - 1;

                        iTotalPower += PixelDBBuffer[x, y];
                    }
                }

                //calculate power
                for (i = (iX + iW); i > iX; i--)
                {
                    //calculate real address
                    x = i;
                    if (i < iDBPixelXLower)
                        x = iDBPixelXUpper + i;
                    if (i > iDBPixelXUpper)
                        x = i - iDBPixelXUpper;

                    iPower = 0;
                    iPowerLower = 0;
                    EdgeZero = true;
                    Sample = false;

                    for (j = iY; j < (iY + iH); j++)
                    {
                        //calculate real address
                        y = j;
                        if (j < iDBPixelYLower)
                            y = iDBPixelYLower;
                        if (j >= iDBPixelYUpper)
                            y = iDBPixelYUpper - 1;

                        pixel = PixelDBBuffer[x, y];

                        wSum += pixel * i;
                        sum += pixel;
                        iPower += pixel;
                        Sample = iPower > (long)(iTotalPower * bug);

                        if ((y == iY) || (y == iY + iH - 1))
                            EdgeZero &= (pixel != 0);

                        //upper
                        if ((Position == MeasureAreaPosition.Upper) && (y > (iY + (iH / 2))))
                            iPowerLower += pixel;

                        //lower
                        if ((Position == MeasureAreaPosition.Lower) && (y <= (iY + (iH / 2))))
                            iPowerLower += pixel;
                    }

                    if (iPower > iPeakPower)
                        iPeakPower = iPower;

                    //find w avg
                    if (!PeakOk)
                    {
                        if (Sample)
                            iLovelCounter++;
                        else
                            iLovelCounter = 0;

                        if (iLovelCounter >= 3)
                            PeakOk = true;
                    }

                    if (PeakOk)
                    {
                        if (!Target)
                        {
                            Target = true;
                            iContinousCounter = 0;
                        }
                    }

                    if ((iPowerLower == 0) & Target)
                        iContinousCounter++;
                    else
                        iContinousCounter = 0;

                    //exit
                    if (iContinousCounter >= iGapSample)
                    {
                        // The width is counted back from the right end. Example: iX 100 and iW 50
                        // with an exit at column 120 give 30.
                        if ((iX + iW) > i)
                        {
                            ActualiW = iX + iW - i;
                            break;
                        }
                        else
                        {
                            ActualiW = iX + iW + iDBPixelXUpper - i;
                            break;
                        }
                    }
                }
            }

            if (sum == 0)
                sum = 1;

            // The mean includes every column scanned up to and including the exit column, so the
            // centroid covers only the part of the window actually searched.
            fMean = ((double)wSum) / sum;
        }

        //calculate mean and mode of histogram of an rectangle of db
        internal static void CalcMeanMode(int[,] PixelDBBuffer, int iX, int iY, int iH, int iW, WindowDirections Dir, out double fMean, out int iMode)
        {
            // Calls the full overload with Counting off, so no zero-gap search is done and the
            // minimum index is discarded.
            int dummy;
            CalcMeanMode(PixelDBBuffer, iX, iY, iH, iW, Dir, out fMean, out iMode, false, out dummy);
        }


        //calculate mean and mode of histogram of an rectangle of db
        internal static void CalcMeanMode(int[,] PixelDBBuffer, int iX, int iY, int iH, int iW, WindowDirections Dir, out double fMean, out int iMode, bool Counting, out int iMode_Min)
        {
			// Sums each column (VerticalWindow) or each row of an exclusive-bounded window. The
			// mean is weighted by the unfolded position. iMode is the folded index of the largest
			// sum, with the first one winning ties and 0 if every sum is 0. iMode_Min is the index
			// of the smallest sum.
			int x, y, vertical_index, horizonal_index;
			long wSum = 0;
			long sum = 0;
			long maxPixel = 0;
			// The minimum starts at 2^31, so the first line's sum normally becomes the first
			// minimum.
			long minPixel = (long)Math.Pow(2, 31);
            iMode = 0;
            iMode_Min = 0;
			long sumHorizon, sumVertical;
            long dbPixelValue;

			int leftPixelIndex = PixelDBBuffer.GetLowerBound(0);
			int rightPixelIndex = PixelDBBuffer.GetUpperBound(0);
			int upperDBPixelIndex = PixelDBBuffer.GetLowerBound(1);
			int lowerDBPixelIndex = PixelDBBuffer.GetUpperBound(1);

			sumHorizon = 0;
			sumVertical = 0;

            // ZeroCross stores the folded index where each run of zero-sum columns begins, and
            // NonZeroCross stores the first nonzero column after that run. Both lists are filled
            // only in the vertical direction.
            ArrayList ZeroCross = new ArrayList();
            ArrayList NonZeroCross = new ArrayList();
            bool BOOL_Zero_window = false;

            //get mean and mode
            if (Dir == WindowDirections.VerticalWindow)
            {
                for (x = iX; x < (iX + iW); x++)
                {
                    //calculate real address
                    vertical_index = x;
                    if (x < leftPixelIndex)
                        vertical_index = rightPixelIndex + x;
                    if (x > rightPixelIndex)
                        vertical_index = x - rightPixelIndex;

					sumVertical = 0;

					for (y = iY; y < (iY + iH); y++)
					{
						//calculate real address
						horizonal_index = y;
						if (y < upperDBPixelIndex)
							horizonal_index = lowerDBPixelIndex + y;
						if (y > lowerDBPixelIndex)
							horizonal_index = y - lowerDBPixelIndex;

                        dbPixelValue = PixelDBBuffer[vertical_index, horizonal_index];

                        //for mean
                        wSum += dbPixelValue * x;
                        sum += dbPixelValue;
						

						//for mode
						sumVertical += dbPixelValue;
					}

					if (sumVertical > maxPixel)
					{
						maxPixel = sumVertical;
						iMode = vertical_index;
					}

                    // A run starts either when a zero sum is a new minimum, or, once the minimum
                    // is already 0, at a zero that follows a nonzero column. A nonzero sum during
                    // a run closes it. Example: column sums 5,0,0,3,0,4 from x 0 give ZeroCross
                    // 1,4 and NonZeroCross 3,5.
                    if (sumVertical < minPixel)
                    {
                        minPixel = sumVertical;
                        iMode_Min = vertical_index;
                        if (sumVertical == 0)
                        {
                            ZeroCross.Add(vertical_index);
                            BOOL_Zero_window = true;
                        }
                    }
                    else if (BOOL_Zero_window && (sumVertical != 0))
                    {
                        BOOL_Zero_window = false;
                        NonZeroCross.Add(vertical_index);

                    }
                    else if ((BOOL_Zero_window == false) && (minPixel == 0) && (sumVertical == 0))
                    {
                        BOOL_Zero_window = true;
                        ZeroCross.Add(vertical_index);
                    }
				}
			}
			else
			{
				for (y = iY; y < (iY + iH); y++)
				{
					//calculate real address
					horizonal_index = y;
					if (y < upperDBPixelIndex)
						horizonal_index = lowerDBPixelIndex + y;
					if (y > lowerDBPixelIndex)
						horizonal_index = y - lowerDBPixelIndex;

					sumHorizon = 0;

					for (x = iX; x < (iX + iW); x++)
					{
						//calculate real address
						vertical_index = x;
						if (x < leftPixelIndex)
							vertical_index = rightPixelIndex + x;
						if (x > rightPixelIndex)
							vertical_index = x - rightPixelIndex;

                        dbPixelValue = PixelDBBuffer[vertical_index, horizonal_index];

						//for mean
                        wSum += dbPixelValue * y;
                        sum += dbPixelValue;
						
						//for mode
						sumHorizon += dbPixelValue;
					}

					if (sumHorizon > maxPixel)
					{
						maxPixel = sumHorizon;
						iMode = horizonal_index;
					}

					if (sumHorizon < minPixel)
					{
						minPixel = sumHorizon;
						iMode_Min = horizonal_index;
					}
				}
			}

			if (sum == 0)
			{
				sum = 1;
			}

			//return mean		
			fMean = ((double)wSum) / sum;

            //0のときの値を取る　（Counting = TrueがマニュアルのWindow方法）
            if ((minPixel == 0) && (Counting == true))
            {
                // A run still open at the end of the window is closed at the unfolded last column,
                // iX + iW - 1.
                if (ZeroCross.Count != NonZeroCross.Count)
                {
                    NonZeroCross.Add((iX + iW) - 1);
                }


                // Picks the start of the longest run as iMode_Min, with the first run winning
                // ties. In the example above the gaps are 2 and 1, so the result is 1. In the
                // horizontal direction both lists are empty, so when a row sums to zero and
                // Counting is set, iMode_Min ends at 0.
                int gap = 0;
                int zero_index = 0;
                for (int j2 = 0; j2 < ZeroCross.Count; j2++)
                {
                    int gap_temp;
                    gap_temp = (int)NonZeroCross[j2] - (int)ZeroCross[j2];
                    if (gap_temp > gap)
                    {
                        gap = gap_temp;
                        zero_index = (int)ZeroCross[j2];
                    }

                }
                iMode_Min = zero_index;

            }

		}

		/// <summary>
		/// Both loops here use &lt;=, so the window covers iW + 1 columns by iH + 1 rows. Each line
		/// sum is stored in Histogram at its folded index only if that index fits the array. The
		/// mode and the returned total count only stored lines, while the mean counts every pixel.
		/// Entries outside the window are left as they were. HistogramPeak only ever rises, so a
		/// caller reusing it across several windows gets the largest line sum over all of them.
		/// </summary>
		internal static long CalcMeanModeHistogram(int[,] PixelDBBuffer, int iX, int iY, int iH, int iW, WindowDirections Dir, out double fMean, out int iMode, ref long[] Histogram, ref long HistogramPeak)
		{
			int i, j, x, y;
			long wSum , sum, maxPixel, sumHorizon, sumVertical, allPixelPower;
			long pixel;
			iMode = 0;
			wSum = sum = maxPixel = sumHorizon = sumVertical = allPixelPower = 0;

			int iDBPixelXLower = PixelDBBuffer.GetLowerBound(0);
			int iDBPixelXUpper = PixelDBBuffer.GetUpperBound(0);
			int iDBPixelYLower = PixelDBBuffer.GetLowerBound(1);
			int iDBPixelYUpper = PixelDBBuffer.GetUpperBound(1);

			//get mean and mode
			if (Dir == WindowDirections.VerticalWindow)
			{
				for (i = iX; i <= (iX + iW); i++)
				{
					//calculate real address
					x = i;
					// Example with an upper bound of 999: position -2 reads column 997 and
					// position 1001 reads column 2.
					if (i < iDBPixelXLower)
						x = iDBPixelXUpper + i;
					if (i > iDBPixelXUpper)
						x = i - iDBPixelXUpper;

					sumVertical = 0;

					for (j = iY; j <= (iY + iH); j++)
					{
						//calculate real address
						y = j;
						if (j < iDBPixelYLower)
							y = iDBPixelYUpper + j;
						if (j > iDBPixelYUpper)
							y = j - iDBPixelYUpper;

						pixel = PixelDBBuffer[x, y];
						wSum += pixel * i;
						sum += pixel;
						sumVertical += pixel;
					}

					// The histogram passed in may be shorter than this dimension, so lines past
					// its end still feed the mean but are neither stored nor counted.
					if (Histogram.Length > x) {
						Histogram[x] = sumVertical;
						allPixelPower += sumVertical;
                        if (sumVertical > maxPixel)
                        {
                            maxPixel = sumVertical;
                            iMode = x;
                        }
					}
				}

				if (HistogramPeak < maxPixel)
					HistogramPeak = maxPixel;
			}
			else
			{
				// In this direction x holds the row and y the column, so the lookup is [y, x] and
				// the histogram is indexed by row.
				for (i = iY; i <= (iY + iH); i++)
				{
					//calculate real address
					x = i;
					if (i < iDBPixelYLower)
						x = iDBPixelYUpper + i;
					if (i > iDBPixelYUpper)
						x = i - iDBPixelYUpper;

					sumHorizon = 0;

					for (j = iX; j <= (iX + iW); j++)
					{
						//calculate real address
						y = j;
						if (j < iDBPixelXLower)
							y = iDBPixelXUpper + j;
						if (j > iDBPixelXUpper)
							y = j - iDBPixelXUpper;

						pixel = PixelDBBuffer[y, x];
						wSum += pixel * i;
						sum += pixel;
						sumHorizon += pixel;
					}

					if (Histogram.Length > x) {
						Histogram[x] = sumHorizon;
						allPixelPower += sumHorizon;
                        if (sumHorizon > maxPixel)
                        {
                            maxPixel = sumHorizon;
                            iMode = x;
                        }
					}
				}

				if (HistogramPeak < maxPixel)
					HistogramPeak = maxPixel;
			}

			if (sum == 0)
				sum = 1;

			//return mean		
			fMean = ((double)wSum) / sum;

			// The returned value is the total of all stored line sums, i.e. the total of the
			// histogram entries written by this call.
			return allPixelPower;
		}

		/// <summary>
		/// Fills Histogram with per-column (VerticalWindow) or per-row totals through
		/// SamplingDataFunctions.PixelDBSum, passing it half-open column and row spans. Unlike the
		/// other methods, iX is first shifted by whole widths into [0, width). Entries outside the
		/// window are left as they were.
		/// </summary>
		internal static void CalcFastHistogram(int[,] PixelDBBuffer, int iX, int iY, int iH, int iW, WindowDirections Dir, long[] Histogram)
		{
			int ixU = PixelDBBuffer.GetLength(0);
			int iyU = PixelDBBuffer.GetLength(1);

			// Example with 1000 columns: iX -30 becomes 970, and 2010 becomes 10.
			while ( iX < 0)
				iX += ixU;
			while ( iX >= ixU)
				iX -= ixU;

			int iX1 = iX + iW;
			int iY1 = iY;
			int iY2 = iY + iH;

			// The row start is clamped at 0. The start and the exclusive end are both capped at
			// the row count.
			if (iY1 < 0)
				iY1 = 0;
			if (iY1 >= iyU)
				iY1 = iyU;
			if (iY2 >= iyU)
				iY2 = iyU;

			//get mean and mode
			if (Dir == WindowDirections.VerticalWindow)
			{
				for (int i = iX; i < iX1; i++)
				{
					//calculate real address
					var iAddress = i;

					// Column addresses past the right edge wrap back to the start, so each window
					// column gets its own histogram slot.
					while (iAddress >= ixU)
						iAddress -= ixU;

					Histogram[iAddress] = SamplingDataFunctions.PixelDBSum(PixelDBBuffer, iAddress, iAddress + 1, iY1, iY2);
				}
			}
			else
			{
				// A window that stays inside the buffer needs one span per row; one that crosses
				// the right edge is split in two. Example with 1000 columns, iX 980 and iW 40: iX1
				// is 1020, giving [980, 1000) plus [0, 20).
				if (iX1 < ixU)
				{
					for (int i = iY1; i < iY2; i++)
					{
						Histogram[i] = SamplingDataFunctions.PixelDBSum(PixelDBBuffer, iX, iX1, i, i + 1);
					}
				}
				else
				{
					for (int i = iY1; i < iY2; i++)
					{
						Histogram[i] = SamplingDataFunctions.PixelDBSum(PixelDBBuffer, iX, ixU, i, i + 1)
									 + SamplingDataFunctions.PixelDBSum(PixelDBBuffer, 0, iX1 - ixU, i, i + 1);
					}
				}
			}
		}
		#region Coarse Tuning Measurement Data Calculate Methods

        /// <summary>
		/// 移動平均
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		private static int[] CalcurateMovingAverage(int[] data, int range)
		{
			// Computes a circular moving average. The data is returned unchanged when it is null
			// or empty, or when the window is longer than the data.
			if (data == null || data.Length == 0) return data;

			var targetSampleStartIndex = 0;

			var averageSmaples = new int[data.Length];//平均値を格納する配列。

            // The window holds 2*range + 1 samples centred on each position. The first sum takes
            // the last range samples, wrapped around, plus samples 0 through range.
            var targetSampleLength = range*2 + 1;//targetSampleLength : 目標とするサンプルの大きさ
			var targetSampleStart = data.Length - range; //targetSampleStart : ターゲットサンプル開始位置

			var targetSampleEnd = data.Length + range;
			if (targetSampleLength > data.Length) return data;

			// Example: data [1,2,3,4,5] with range 1 runs i from 4 to 6 and reads data[4], data[0]
			// and data[1]. The sum is 8, and 8 / 3 is truncated to 2.
			for (var i = targetSampleStart; i <= targetSampleEnd; i++)
			{
				if (i >= data.Length) targetSampleStartIndex += data[i - data.Length];
				else targetSampleStartIndex += data[i];
			}
			averageSmaples[0] = (int)((double)targetSampleStartIndex / targetSampleLength);

			//以下、移動平均計算処理。一つサンプルをずらすたびに、外にでたSampleの分を減じて次のサンプルの分を足して平均を出す。
			var minusSampleIndex = targetSampleStart;
			// The window then slides one step at a time. minusSampleIndex starts at the oldest
			// element (n - range), and plusSampleIndex starts at n + range + 1, which wraps to
			// range + 1. Continuing the example, step 1 removes 5 and adds 3, giving 6 and an
			// average of 2.
			var plusSampleIndex = targetSampleEnd + 1;

			for (var sampleIndex = 1; sampleIndex < data.Length; sampleIndex++)
			{
				if (plusSampleIndex >= data.Length) plusSampleIndex -= data.Length;
				if (minusSampleIndex >= data.Length) minusSampleIndex -= data.Length;

				targetSampleStartIndex -= data[minusSampleIndex];
				targetSampleStartIndex += data[plusSampleIndex];
				averageSmaples[sampleIndex] = (int)((double)targetSampleStartIndex / targetSampleLength);

				plusSampleIndex++;
				minusSampleIndex++;
			}

            return averageSmaples;
        }

		/// <summary>
		/// 指定された一次配列において、最大ギャップの中心のインデックスを算出する。
		/// </summary>
		/// <param name="histogram"></param>
		/// <returns></returns>
		private static int CalculateMaxGapCenterIndex(int[] histogram,int threshold = 0)
		{
			// Finds runs of entries at or below threshold and stores each as (start, length). The
			// histogram is treated as circular, so a run reaching the end is joined with a run
			// starting at index 0. The longest run wins, with the first one winning ties, and its
			// centre is returned modulo the length.
			int gapPointCount = 0;
			int gapStartIndex = 0;
			var isSearching = false;
            var gapRangeList = new List<Tuple<int, int>>();

			for (var i = 0; i < histogram.Length; i++)
			{
				if (histogram[i] <= threshold)
				{
					if(!isSearching)
					{
						gapStartIndex = i;
						isSearching = true;
					}
					gapPointCount++;
				}
				else
				{

                    if (isSearching)
                    {
                        gapRangeList.Add(new Tuple<int, int>(gapStartIndex, gapPointCount));
                        isSearching = false;
                    }

                    gapPointCount = 0;
				}
			}

			if(isSearching)
			{
                // Example: a length of 10 with low entries at 0,1,4,7,8,9 gives (0,2) and (4,1),
                // and then the trailing 7..9 merges into (7,5). The result is (7 + 5/2) % 10 = 9.
                if(gapRangeList.Count > 0 && gapRangeList[0].Item1 == 0) //gapRangeList[0].Item1 = Starting Index
                {
                    var gapPoint = new Tuple<int, int>(gapStartIndex, gapRangeList[0].Item2 + gapPointCount);
                    gapRangeList.RemoveAt(0);
                    gapRangeList.Add(gapPoint);
                }
                else
                {
                    gapRangeList.Add(new Tuple<int, int>(gapStartIndex, gapPointCount));
                }
			}

			// A histogram with no entry at or below threshold gives 0, the same value as a gap
			// centred on index 0.
			if (gapRangeList.Count <= 0) return 0;

			var point = gapRangeList[0];
			foreach (var selectedPoint in gapRangeList.Skip(1))
			{
				if (selectedPoint.Item2 > point.Item2) point = selectedPoint;
			}

            return (point.Item1 + (point.Item2 / 2)) % histogram.Length;//gap Starting Index + gape / 2
		}

        

        private static List<int> CalculateGapCenterIndexWithUILoop<T>(T[] histogram, Func<T, bool> thresholdFunc,int iXStartIndex, int iXRange)
        {
            // Scans histogram[iXStartIndex .. iXStartIndex + iXRange - 1] directly, without
            // folding, so that range must lie inside the array. Runs where thresholdFunc is true
            // are each stored as (index just past the run, length).
            int iXEnd = iXStartIndex + iXRange - 1;

            var gapOperations = new List<Tuple<int, int>>();
            var gapStartIndex = -1;

            for (int i = iXStartIndex; i <= iXEnd; i++)
            {
                if (thresholdFunc(histogram[i]))
                {
                    if (gapStartIndex == -1)
                        gapStartIndex = i;
                }
                else
                {
                    if (gapStartIndex > -1)
                    {
                        // Example: a run over 2..4 ends at i = 5 and is stored as (5, 3).
                        var gapLength = i - gapStartIndex;
                        var point = new Tuple<int, int>(i, gapLength);
                        gapOperations.Add(point);
                        gapStartIndex = -1;
                    }
                }
            }

            if (gapStartIndex > -1)
            {
                // A run that reaches iXEnd has its length counted as iXEnd - gapStartIndex. If the
                // first element is also inside a gap and a run was already recorded, that length
                // is added to the first recorded run, which begins at iXStartIndex, and that run
                // keeps its end. Otherwise the trailing run is stored with iXEnd as its end.
                var gapPointCount = iXEnd - gapStartIndex;

                if(thresholdFunc(histogram[iXStartIndex]) && gapOperations.Count > 0)
                {
                    var point = gapOperations[0];
                    var newPoint = new Tuple<int, int>(point.Item1, point.Item2 + gapPointCount);
                    gapOperations[0] = newPoint;
                }
                else
                {
                    var gapPoint = new Tuple<int, int>(iXEnd, gapPointCount);
                    gapOperations.Add(gapPoint);
                }
            }
            
            var llist = new List<int>(gapOperations.Count);
            // Centres are listed with the longest run first; OrderByDescending is stable, so ties
            // keep their scan order. Each centre is end - length/2 and is moved forward by iXRange
            // if it falls before the start. Example: (5,3) gives 4. With gaps at 0,1 and 8,9 in
            // range 0..9, (2,2) grows to (2,3) and gives 1.
            foreach (var point in gapOperations.OrderByDescending(point => point.Item2))
            {
                var index = point.Item1 - (point.Item2/2);
                if (index < iXStartIndex) index += iXRange;
                llist.Add(index);
            }

            return llist;
        }

		/// <summary>
		/// 指定された二次元配列において、値が存在する(levelが0以上のもの)の一番上のYインデックスを計算する。
		/// </summary>
		/// <param name="pixelData"></param>
		/// <returns></returns>
		private static int CalculateTopYIndex(int[][] pixelData, int sampleThreashold = 0)
		{
			// Outer indices are rows. Rows with a positive sum are collected from row 0 until
			// their running total reaches sampleThreashold, so the default of 0 stops at the first
			// nonempty row. The result is the count-weighted mean of the collected rows, or -1
			// when no row has data. Example: row 3 with 10 and row 4 with 30, threshold 35, give
			// (30 + 120) / 40 = 3.75, which rounds to 4.
			var yIndices = new List<int>();
			var samps = new List<int>();
			var sampleCount = 0;

			for (int i = 0; i < pixelData.Length; i++)
			{
				var sample = pixelData[i].Sum();

				if (sample > 0)
				{
					sampleCount += sample;
					yIndices.Add(i);
					samps.Add(sample);
                    if (sampleCount >= sampleThreashold) break;
				}
			}

			if (yIndices.Count <= 0) return -1;

			var yTotal = 0.0;
			for (var i = 0; i < yIndices.Count; i++ ) yTotal += yIndices[i] * samps[i];
			// Math.Round rounds halves to even by default, so 2.5 becomes 2 and 3.5 becomes 4.
			return (int)Math.Round(yTotal / samps.Sum());
		}


		/// <summary>
		/// 指定された二次元配列において、値が存在する(levelが0以上のもの)の一番下のYインデックスを計算する。
		/// </summary>
		/// <param name="pixelData"></param>
		/// <returns></returns>

		private static int GetBottomIndex(int[][] pixelData, int sampleThreashold = 0)
		{
			// CopyTo copies the row references into a new outer array, so reversing it reorders
			// only that copy and leaves the caller's array in place. The result is Length minus
			// the index counted from the bottom. Example: 100 rows with data only in row 90 give 9
			// in reverse and 91 here. No data at all gives Length + 1.
			int[][] revravedPixelDbArray = new int[pixelData.Length][];

			// データをコピー
			pixelData.CopyTo(revravedPixelDbArray, 0);

			Array.Reverse(revravedPixelDbArray);
			return pixelData.Length - CalculateTopYIndex(revravedPixelDbArray, sampleThreashold);
		}


		private static int GetTopLevelIndex(int[][] pixelData, int sampleThreashold = 0)
		{
			// Returns the first row at which the running total of nonempty rows reaches the
			// threshold. Returns 0 when the threshold is never reached, which is the same value as
			// row 0 qualifying.
			int sampleCount = 0;
			for (int i = 0; i < pixelData.Length; i++)
			{
				var sample = pixelData[i].Sum();
				if (sample > 0)
				{
					sampleCount += sample;//Threasholdに設定された量以上のサンプル量が確保されているか。
					if (sampleCount >= sampleThreashold) return i;
				}
			}
			return 0;
		}

		private static int GetBottomLevelIndex(int[][] pixelData, int sampleThreashold = 0)
		{
			// Uses the same reversal as GetBottomIndex. Example: 100 rows with data only in row 90
			// give 9 and then 91. A threshold that is never reached gives Length.
			int[][] revravedPixelDbArray = new int[pixelData.Length][];

			// データをコピー
			pixelData.CopyTo(revravedPixelDbArray, 0);
			Array.Reverse(revravedPixelDbArray);
			return pixelData.Length - GetTopLevelIndex(revravedPixelDbArray, sampleThreashold);
		}
		#endregion

        #region GetVerticalHistogram
		/// <summary>
		/// 指定したPixelDBのあるフィールドから、指定した高さ数分を集計した配列を返します。
		/// </summary>
		/// <param name="pixelData"></param>
		/// <param name="startX"></param>
		/// <param name="startY"></param>
		/// <param name="width"></param>
		/// <param name="height"></param>
		/// <returns></returns>
		private static int[] CreateHistogramX(int[][] pixelData, int startX, int startY, int width, int height)
		{
			// Sums each column over height rows into a slot relative to startX; with startX 10,
			// histgramX[0] is column 10. Outer indices are rows. There is no folding or clamping,
			// so the rectangle must lie inside the data.
			var histgramX = new int[width];

			for (int iY = startY; iY < startY + height; iY++)
			{
				for (int iX = startX; iX < startX + width; iX++)
				{
					histgramX[iX - startX] += pixelData[iY][iX];
				}
			}

			return histgramX;
		}
		#endregion

        

		#region fb performance validation

        /// <summary>
        /// Uses the same side-of-middle StartX rule as CalcOneLevel. It builds a row histogram for
        /// rows iYStartIndex through iYStartIndex + iYRange (inclusive in CalcMeanModeHistogram)
        /// and returns the row spread around the weighted mean over the first iYRange of those
        /// rows.
        /// </summary>
        public static double CalcCoarseRMS(int[,] PixelDBBuffer, int iXingPointX, int iYStartIndex, int iYRange, int XOffset, int XWidth)
        {
            int StartX;

            if (iXingPointX > PixelDBBuffer.GetUpperBound(0) / 2)
                StartX = iXingPointX - (XOffset + XWidth / 2);
            else
                StartX = iXingPointX + XOffset - XWidth / 2;

            int iMode;
            double fOneLevel;
            long[] histogram = new long[PixelDBBuffer.GetLength(1)];
            long histogramPeak = 0;

            //calculate vertical histogram
            MeasurementFunctions.CalcMeanModeHistogram(PixelDBBuffer, StartX, iYStartIndex, iYRange, XWidth,
                                                       MeasurementFunctions.WindowDirections.HorizontalWindow,
                                                       out fOneLevel, out iMode, ref histogram, ref histogramPeak);

            return CalcHistogramSD(histogram, iYStartIndex, iYStartIndex + iYRange, fOneLevel);
        }


        /// <summary>
        /// PAM4の4レベル分の矩形情報「Rectangle]および4つのレベル「int」を返す。（画面表示の都合）
        /// </summary>
        /// <param name="pixelDB"></param>
        /// <param name="iXingPointX"></param>
        /// <param name="XOffset"></param>
        /// <param name="XWidth"></param>
        /// <param name="PAMLevel"></param>
        /// <returns></returns>
        public static Rectangle[] SearchPAM4Level(int[,] pixelDB, int iXingPointX, int XOffset, int XWidth, out int[] PAMLevel)
		{
			// srzNum is the column count (first dimension) and sX is the row count. Here the side
			// test uses half the column count rather than the upper bound.
			var srzNum = pixelDB.GetLength(0);
            var sX = pixelDB.GetLength(1);

			var iOffset = iXingPointX;


            if (iXingPointX > (srzNum / 2))
            {
                iOffset = iXingPointX - (XOffset + (XWidth / 2));
            }

            else
            {
                iOffset = iXingPointX + XOffset - (XWidth / 2);
            }

			var newWidth = XWidth;

			var iY = 0;		//Top
			var iH = sX;	//Bottom

			// Builds a histogram over every row, summed across the XWidth columns starting at
			// iOffset.
			var histogram_src = MakeVerticalHistogram(pixelDB, iOffset, iY, iH, newWidth);

			//Perform FFT
			var histFFT = ScopeMathFunction.FFT(histogram_src.Select(o => (double)o).ToArray());

            // Zeroes every transform bin from th + 1 up to Length - th - 1, keeping bins 0..10 and
            // the last 10 before the inverse transform. In the usual DFT layout these are the
            // lowest frequencies, so the result is a smoothed histogram.
            int th = 10;
            for ( int i = th+1; i < histFFT.Length - th; i++ )
            {
                histFFT[i] = 0.0;
            }
			var final = ScopeMathFunction.IFFT(histFFT).Select(o => (int)o);

            // Peaks at or above the histogram average are ordered by height. If there are fewer
            // peaks than Scope.PAM4LevelArray has entries, the method returns an all-zero level
            // array and default rectangles.
            var histPeakPoints = SearchHistogramPeak(final.ToArray(), 1);
            var orderbyPoints = histPeakPoints.OrderByDescending(o => o.Item2).ToList();
            int suzeOfPAMLevel = Scope.PAM4LevelArray.Length;

            if (orderbyPoints.Count < suzeOfPAMLevel)
            {
                PAMLevel = new int[suzeOfPAMLevel];
                return new Rectangle[suzeOfPAMLevel];
            }

            orderbyPoints = orderbyPoints.GetRange(0, suzeOfPAMLevel);

            // Only the strongest peaks are kept, and their row positions are sorted top to bottom.
            PAMLevel = orderbyPoints.Select(o => o.Item1).OrderBy(o => o).ToArray(); //select level point indics

			//0位置、レベル1はじめから2まで、レベル２から３まで、レベル３から4.
			var rect = new Rectangle[suzeOfPAMLevel];
			// Band edges are the integer midpoints between neighbouring levels, with row 0 and the
			// row count as the outer edges. Example: levels 20,60,100,140 with 160 rows give bands
			// 0-40, 40-80, 80-120 and 120-160, all sharing the same x and width.
			var startIndex = new int[] { 0, (PAMLevel[0] + PAMLevel[1])/2, (PAMLevel[1] + PAMLevel[2])/2, (PAMLevel[3] + PAMLevel[2]) / 2 };
			var endIndex = new int[] { (PAMLevel[0] + PAMLevel[1]) / 2, (PAMLevel[1] + PAMLevel[2]) / 2, (PAMLevel[3] + PAMLevel[2]) / 2, sX }; 
            
			for (int i = 0; i < rect.Length; i++)
				rect[i] = new Rectangle(iOffset, startIndex[i], newWidth, endIndex[i] - startIndex[i]);

			return rect;
		}

		public static List<Tuple<int, int>> SearchHistogramPeak(int[] histogram, double threshold = 1)
		{
            // Positions 0 and Length - 1 are never tested. A peak is either a strict local maximum
            // or the centre of a flat top that is entered by a rise and left by a fall.
            var list = new List<Tuple<int, int>>();
            
            // The cut-off is the mean scaled by threshold, so with 1 any point below the average
            // is skipped.
            var avg = histogram.Average() * threshold;
            for (int i = 1; i < histogram.Length - 1; i++)
            {
                if (histogram[i] < avg) continue;

                if ((histogram[i] > histogram[i - 1])
                    && (histogram[i] > histogram[i + 1]))
                {
                    list.Add(Tuple.Create(i, histogram[i]));
                    continue;
                }
                else if((histogram[i] > histogram[i-1]) && (histogram[i] == histogram[i+1]))
                {
                    for (int j = i + 1; j < histogram.Length - 1; j++)
                    {
                        if (histogram[i] == histogram[j]) continue;
                        if(histogram[i] > histogram[j])
                        {
                            // The flat top covers i to j - 1. Example: [0,5,5,5,2,0] gives a
                            // cut-off of about 2.83, finds the drop at j 4 and records index (1 +
                            // 4 - 1) / 2 = 2.
                            var index = ((i+j-1)/2);
                            list.Add(Tuple.Create(index,histogram[index]));
                            break;
                        }
                        if (histogram[i] < histogram[j])
                        {
                            // When the plateau rises again, the outer loop's i++ resumes at j,
                            // where that higher value is tested. A plateau still flat when the
                            // scan reaches the last element adds nothing.
                            i = j - 1;
                            break;
                        }
                    }
                }
            }
            return list;
		}

		public static int[] MakeVerticalHistogram(int[,] pixelDB, int x, int y, int height, int width)
		{
			// The array covers every row, but only rows y through y + height - 1 are filled, each
			// with the sum across width columns. Columns are folded once by the column count: with
			// 1000 columns, 1003 reads 3 and -2 reads 998.
			var iDBPixelXUpper = pixelDB.GetLength(0);
			var iDBPixelYUpper = pixelDB.GetLength(1);

			var hist = new int[iDBPixelYUpper];

			for (int iY = y; iY < y + height; iY++)
			{
			  if(iY > iDBPixelYUpper) break;
			  for (int iX = x; iX < x + width; iX++)
				{
					var rightX = iX;
					if (iX >= iDBPixelXUpper) rightX -= iDBPixelXUpper;
					if (iX < 0) rightX += iDBPixelXUpper;
					hist[iY] += pixelDB[rightX, iY];
				}
			}
			return hist;
        }

        #endregion

    }
}
