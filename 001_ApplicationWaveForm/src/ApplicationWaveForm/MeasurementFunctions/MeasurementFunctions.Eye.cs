using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace ApplicationWaveForm
{
    /// <summary>
    /// Eye opening, PAM4 level search and the small numeric helpers that the other MeasurementFunctions pieces call.
    /// PixelDB: [x (time), y (0 = top of the screen)].
    /// </summary>
    internal static partial class MeasurementFunctions
    {
        #region Types

        /// <summary>
        /// HorizontalWindow: histogram along y (a level). VerticalWindow: histogram along x (a time).
        /// </summary>
        public enum WindowDirections
        {
            HorizontalWindow,
            VerticalWindow,
        }

        public enum EyeOpeningType
        {
            EyeHeight,
            EyeWidth,
        }

        public enum HistogramSearchDirections
        {
            ToLeft,
            ToRight,
        }

        public enum MeasureAreaPosition
        {
            Upper,
            Lower,
        }

        /// <summary>
        /// How ComputeXlingPoint found the crossing point.
        /// </summary>
        public enum XingPointResult
        {
            NotFound,
            PeekHitOnce,
            EyeHitOnce,
            SearchHalfUI,
        }

        /// <summary>
        /// Builds the TDECQ histogram of a window from the PAM4 symbol-layered pixel data; returns the sample count.
        /// </summary>
        internal delegate double CreateSmoothHorizontalHistogramWithPAM4EyeLayer(int[][,] symbolLayeredPixelData, int iXStartIndex, int iYStartIndex,
            int iYRange, int iXRange, double thresholdGain, out double[] TDECQ_Histogram, out double[,][] TDECQ_LayeredHistogram);

        #endregion

        #region Normal distribution

        /// <summary>
        /// Standard normal cumulative distribution (NORMSDIST).
        /// </summary>
        public static double ComputeNORMDIST(double z)
        {
            return 1.0 - 0.5 * Erfc(z / Math.Sqrt(2.0));
        }

        /// <summary>
        /// Standard normal cumulative distribution, polynomial approximation (Abramowitz and Stegun 26.2.17).
        /// </summary>
        public static double ComputeNORMDIST_Fast(double z)
        {
            double x = Math.Abs(z);
            double t = 1.0 / (1.0 + 0.2316419 * x);
            double poly = t * (0.319381530 + t * (-0.356563782 + t * (1.781477937 + t * (-1.821255978 + t * 1.330274429))));
            double q = Math.Exp(-x * x / 2.0) / Math.Sqrt(2.0 * Math.PI) * poly;
            return (z >= 0) ? 1.0 - q : q;
        }

        /// <summary>
        /// Complementary error function (Chebyshev fit, fractional error below 1.2e-7).
        /// </summary>
        private static double Erfc(double x)
        {
            double z = Math.Abs(x);
            double t = 1.0 / (1.0 + 0.5 * z);
            double ans = t * Math.Exp(-z * z - 1.26551223 + t * (1.00002368 + t * (0.37409196 + t * (0.09678418 +
                t * (-0.18628806 + t * (0.27886807 + t * (-1.13520398 + t * (1.48851587 +
                t * (-0.82215223 + t * 0.17087277)))))))));
            return (x >= 0) ? ans : 2.0 - ans;
        }

        /// <summary>
        /// Scales the TDECQ eye noise by the channel's noise coefficient.
        /// </summary>
        internal static double CorrectNoise_NoiseCoefficient(double noise, double noiseCoefficient)
        {
            return noise * noiseCoefficient;
        }

        #endregion

        #region Eye opening

        /// <summary>
        /// Error ratio of an eye opening definition (ZeroHits: 0, Err_1E_0n: 1E-n).
        /// </summary>
        private static double GetEyeOpeningRatio(Scope.EyeOpeningDefinitionType definition)
        {
            return (definition == Scope.EyeOpeningDefinitionType.ZeroHits) ? 0 : Math.Pow(10, -(int)definition);
        }

        /// <summary>
        /// Hits of the window x:[x, x + width) y:[y, y + height), summed along the opening direction.
        /// EyeHeight: one value a row, EyeWidth: one value a column. x wraps around the pixel DB.
        /// </summary>
        private static long[] CreateOpeningProfile(int[,] pixelDB, int x, int y, int height, int width, EyeOpeningType type)
        {
            int xSize = pixelDB.GetLength(0);
            int ySize = pixelDB.GetLength(1);
            long[] profile = new long[type == EyeOpeningType.EyeHeight ? Math.Max(height, 0) : Math.Max(width, 0)];
            for (int i = 0; i < width; i++)
            {
                int ix = ((x + i) % xSize + xSize) % xSize;
                for (int j = 0; j < height; j++)
                {
                    int iy = y + j;
                    if (iy < 0 || iy >= ySize)
                    {
                        continue;
                    }
                    profile[type == EyeOpeningType.EyeHeight ? j : i] += pixelDB[ix, iy];
                }
            }
            return profile;
        }

        /// <summary>
        /// Opening of a profile: the middle of the longest run of least hits is the centre; from there each edge is
        /// moved out while the hits passed stay within ratio * (hits on that side). Returns false if there are no hits.
        /// </summary>
        private static bool CalcProfileOpening(long[] profile, double ratio, out int start, out int length, out int center)
        {
            start = 0;
            length = -1;
            center = profile.Length / 2;
            if (profile.Length == 0 || profile.Sum() == 0)
            {
                return false;
            }

            long min = profile.Min();
            int bestStart = 0, bestLength = 0, runStart = 0, runLength = 0;
            for (int i = 0; i < profile.Length; i++)
            {
                if (profile[i] == min)
                {
                    if (runLength == 0)
                    {
                        runStart = i;
                    }
                    runLength++;
                    if (runLength > bestLength)
                    {
                        bestStart = runStart;
                        bestLength = runLength;
                    }
                }
                else
                {
                    runLength = 0;
                }
            }
            center = bestStart + bestLength / 2;

            long before = 0, after = 0;
            for (int i = 0; i < center; i++)
            {
                before += profile[i];
            }
            for (int i = center + 1; i < profile.Length; i++)
            {
                after += profile[i];
            }

            int first = center;
            long passed = 0;
            while (first > 0 && passed + profile[first - 1] <= ratio * before)
            {
                passed += profile[first - 1];
                first--;
            }
            int last = center;
            passed = 0;
            while (last < profile.Length - 1 && passed + profile[last + 1] <= ratio * after)
            {
                passed += profile[last + 1];
                last++;
            }

            start = first;
            length = (profile[center] > 0 && ratio == 0) ? 0 : last - first + 1;
            return true;
        }

        /// <summary>
        /// Centre of the eye opening in the window x:[x, x + width) y:[y, y + height).
        /// EyeHeight: returns the centre row, opening = eye height and start = top row (pixels).
        /// EyeWidth: returns the centre column, opening = eye width and start = first column (pixels); -1 when the window holds no hits.
        /// </summary>
        internal static int ComputeEyeCenterIndex(int[,] PixelDBBuffer, int x, int y, int height, int width, EyeOpeningType type,
            Scope.EyeOpeningDefinitionType definition, out int opening, out int start)
        {
            long[] profile = CreateOpeningProfile(PixelDBBuffer, x, y, height, width, type);
            int center;
            CalcProfileOpening(profile, GetEyeOpeningRatio(definition), out start, out opening, out center);
            int origin = (type == EyeOpeningType.EyeHeight) ? y : x;
            start += origin;
            center += origin;
            if (type == EyeOpeningType.EyeWidth)
            {
                int xSize = PixelDBBuffer.GetLength(0);
                start = (start % xSize + xSize) % xSize;
                center = (center % xSize + xSize) % xSize;
            }
            return center;
        }

        /// <summary>
        /// Position of the largest opening of the eye between the rows y and y + height, searched over one UI from x.
        /// EyeHeight: maximumIndex is the column with the largest eye height. EyeWidth: the row with the largest eye width.
        /// </summary>
        internal static void ComputePAM4MaximumEyeOpening(int[,] PixelDBBuffer, int x, int y, int height, int uiPixel, EyeOpeningType type,
            Scope.EyeOpeningDefinitionType definition, out int maximumIndex)
        {
            double ratio = GetEyeOpeningRatio(definition);
            int xSize = PixelDBBuffer.GetLength(0);
            int count = (type == EyeOpeningType.EyeHeight) ? uiPixel : height;
            int best = -1;
            maximumIndex = (type == EyeOpeningType.EyeHeight) ? (x + uiPixel / 2) % Math.Max(xSize, 1) : y + height / 2;
            for (int i = 0; i < count; i++)
            {
                long[] profile = (type == EyeOpeningType.EyeHeight)
                    ? CreateOpeningProfile(PixelDBBuffer, x + i, y, height, 1, EyeOpeningType.EyeHeight)
                    : CreateOpeningProfile(PixelDBBuffer, x, y + i, 1, uiPixel, EyeOpeningType.EyeWidth);
                int start, length, center;
                if (CalcProfileOpening(profile, ratio, out start, out length, out center) && length > best)
                {
                    best = length;
                    maximumIndex = (type == EyeOpeningType.EyeHeight) ? ((x + i) % xSize + xSize) % xSize : y + i;
                }
            }
        }

        /// <summary>
        /// Eye height around centerIndex of a level histogram (index 0 = top): the edges are moved out from centerIndex
        /// while the hits passed stay within the definition's ratio of total (or of the histogram's hits when total is 0).
        /// Returns true when there is no opening.
        /// </summary>
        internal static bool CalcHistogramCenter(long[] histogram, int centerIndex, Scope.EyeOpeningDefinitionType definition,
            out int startIndex, out int stopIndex, long total = 0)
        {
            startIndex = stopIndex = centerIndex;
            if (centerIndex < 0 || centerIndex >= histogram.Length)
            {
                return true;
            }
            double allowed = GetEyeOpeningRatio(definition) * (total > 0 ? total : histogram.Sum());
            if (histogram[centerIndex] > allowed)
            {
                return true;
            }

            double passed = histogram[centerIndex];
            while (startIndex > 0 && passed + histogram[startIndex - 1] <= allowed)
            {
                passed += histogram[--startIndex];
            }
            passed = histogram[centerIndex];
            while (stopIndex < histogram.Length - 1 && passed + histogram[stopIndex + 1] <= allowed)
            {
                passed += histogram[++stopIndex];
            }
            return startIndex == 0 || stopIndex == histogram.Length - 1;
        }

        /// <summary>
        /// Hits in the window x:[x, x + width) y:[y, y + height) (x wraps around the pixel DB).
        /// </summary>
        internal static int Count(int[,] PixelDBBuffer, int x, int y, int height, int width)
        {
            return (int)CreateOpeningProfile(PixelDBBuffer, x, y, height, width, EyeOpeningType.EyeHeight).Sum();
        }

        /// <summary>
        /// Clears the bins of a histogram that hold only stray hits (below 1/1000 of its peak).
        /// </summary>
        internal static long[] OmitHistogram(long[] histogram)
        {
            long[] result = (long[])histogram.Clone();
            if (result.Length == 0)
            {
                return result;
            }
            long limit = result.Max() / 1000;
            for (int i = 0; i < result.Length; i++)
            {
                if (result[i] <= limit)
                {
                    result[i] = 0;
                }
            }
            return result;
        }

        /// <summary>
        /// Vertical eye opening (zero hits) at the eye centre: the window of width XWidth, XOffset after the crossing,
        /// searched up and down from iXingPointY. Returns the opening's rectangle; depth = its height in pixels.
        /// </summary>
        internal static Rectangle CalcEyeOpenning(int[,] PixelDBBuffer, int iXingPointX, int iXingPointY, int XOffset, int XWidth, out int depth)
        {
            int startX = iXingPointX + XOffset - XWidth / 2;
            long[] profile = CreateOpeningProfile(PixelDBBuffer, startX, 0, PixelDBBuffer.GetLength(1), XWidth, EyeOpeningType.EyeHeight);
            int top, bottom;
            depth = 0;
            if (CalcHistogramCenter(profile, iXingPointY, Scope.EyeOpeningDefinitionType.ZeroHits, out top, out bottom, 0))
            {
                return new Rectangle(startX, iXingPointY, XWidth, 0);
            }
            depth = bottom - top + 1;
            return new Rectangle(startX, top, XWidth, depth);
        }

        #endregion

        #region PAM4 levels

        /// <summary>
        /// PAM4 levels (y index, 0 = top) in the window XWidth wide, XOffset after the crossing: two histogram peaks above
        /// iMiddleY and two below. All levels are 0 when they are not found. smoothing: a wider moving average first.
        /// </summary>
        internal static Rectangle[] CalcPAMLevel(int[,] PixelDBBuffer, int iXingPointX, int iMiddleY, int XOffset, int XWidth, out int[] PAMLevel, bool smoothing)
        {
            int xSize = PixelDBBuffer.GetLength(0);
            int ySize = PixelDBBuffer.GetLength(1);
            int levelCount = Scope.PAM4EyesCount + 1;
            PAMLevel = new int[levelCount];
            Rectangle[] rect = new Rectangle[levelCount];

            int startX = iXingPointX + XOffset - XWidth / 2;
            if (startX < 0)
            {
                startX += xSize;
            }
            else if (startX >= xSize)
            {
                startX -= xSize;
            }
            if (iMiddleY <= 0 || iMiddleY >= ySize)
            {
                return rect;
            }

            long[] hits = CreateOpeningProfile(PixelDBBuffer, startX, 0, ySize, XWidth, EyeOpeningType.EyeHeight);
            int range = Math.Max(1, ySize / (smoothing ? 50 : 100));
            double[] histogram = new double[ySize];
            for (int i = 0; i < ySize; i++)
            {
                int from = Math.Max(0, i - range), to = Math.Min(ySize - 1, i + range);
                for (int j = from; j <= to; j++)
                {
                    histogram[i] += hits[j];
                }
                histogram[i] /= (to - from + 1);
            }

            int[] upper = FindTwoLevels(histogram, 0, iMiddleY, ySize / 20);
            int[] lower = FindTwoLevels(histogram, iMiddleY, ySize, ySize / 20);
            if (upper == null || lower == null)
            {
                return rect;
            }
            PAMLevel = new[] { upper[0], upper[1], lower[0], lower[1] };

            int[] startIndex = { 0, (PAMLevel[0] + PAMLevel[1]) / 2, (PAMLevel[1] + PAMLevel[2]) / 2, (PAMLevel[2] + PAMLevel[3]) / 2 };
            int[] endIndex = { startIndex[1], startIndex[2], startIndex[3], ySize };
            for (int i = 0; i < levelCount; i++)
            {
                rect[i] = new Rectangle(startX, startIndex[i], XWidth, endIndex[i] - startIndex[i]);
            }
            return rect;
        }

        /// <summary>
        /// The two largest peaks of histogram[from, to) that stand at least minDistance apart, in ascending order; null if there are not two.
        /// </summary>
        private static int[] FindTwoLevels(double[] histogram, int from, int to, int minDistance)
        {
            var peaks = new List<int>();
            for (int i = Math.Max(from, 1); i < Math.Min(to, histogram.Length - 1); i++)
            {
                if (histogram[i] > 0 && histogram[i] >= histogram[i - 1] && histogram[i] > histogram[i + 1])
                {
                    peaks.Add(i);
                }
            }
            peaks = peaks.OrderByDescending(i => histogram[i]).ToList();
            if (peaks.Count == 0)
            {
                return null;
            }
            int first = peaks[0];
            int second = peaks.Skip(1).Where(i => Math.Abs(i - first) >= Math.Max(minDistance, 1)).DefaultIfEmpty(-1).First();
            if (second < 0)
            {
                return null;
            }
            return new[] { Math.Min(first, second), Math.Max(first, second) };
        }

        #endregion
    }
}
