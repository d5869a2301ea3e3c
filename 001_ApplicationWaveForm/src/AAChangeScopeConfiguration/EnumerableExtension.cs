namespace ApplicationWaveForm
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class EnumerableExtension
    {
        /// <summary>
        /// Replaces the beginning of the first sequence with the second.
        /// {1, 2, 3, 4} + {5, 6} -> {5, 6, 3, 4}
        /// </summary>
        /// <typeparam name="T">Type of array element.</typeparam>
        /// <param name="source">The source array.</param>
        /// <param name="second">The replace array.</param>
        /// <returns>Returns a new array with the result.</returns>
        public static IEnumerable<T> ReplaceWith<T>(this IEnumerable<T> source, IEnumerable<T> second)
        {
            // If second is as long as source or longer, the result is just second.
            return second.Concat(source.Skip(second.Count()));
        }

        /// <summary>
        /// Adds one gain array to another gain array.
        /// </summary>
        /// <param name="source">Source gain array.</param>
        /// <param name="second">Second gain array to add.</param>
        /// <returns>Array of added gains.</returns>
        public static IEnumerable<double> AddGain(this IEnumerable<double> source, IEnumerable<double> second)
        {
            // Like the other Zip-based methods, the result is as long as the shorter input.
            return source.Zip(second, (x, y) => { return (x + y); });
        }

        /// <summary>
        /// Subtracts one gain array from another gain array.
        /// </summary>
        /// <param name="source">Source gain array.</param>
        /// <param name="second">Second gain array to subtract.</param>
        /// <returns>Array of subtracted gains.</returns>
        public static IEnumerable<double> SubGain(this IEnumerable<double> source, IEnumerable<double> second)
        {
            return source.Zip(second, (x, y) => { return (x - y); });
        }

        /// <summary>
        /// Adds a gain to each element in a gain array.
        /// </summary>
        /// <param name="source">Source gain array.</param>
        /// <param name="second">Gain to add.</param>
        /// <returns>Array of added gains.</returns>
        public static IEnumerable<double> AddGain(this IEnumerable<double> source, double second)
        {
            return source.Select(x => { return x + second; });
        }

        /// <summary>
        /// Subtracts a gain from each element in a gain array.
        /// </summary>
        /// <param name="source">Source gain array.</param>
        /// <param name="second">Gain to subtract.</param>
        /// <returns>Array of subtracted gains.</returns>
        public static IEnumerable<double> SubGain(this IEnumerable<double> source, double second)
        {
            return source.Select(x => { return x - second; });
        }

        /// <summary>
        /// Adds one power array to another power array.
        /// </summary>
        /// <param name="source">Source power array.</param>
        /// <param name="second">Second power array to add.</param>
        /// <returns>Array of added powers.</returns>
        public static IEnumerable<double> AddPower(this IEnumerable<double> source, IEnumerable<double> second)
        {
            // Sums powers given in dB, so 10 dB plus 10 dB gives about 13.01 dB.
            return source.Zip(second, (x, y) => { return (10 * Math.Log10(Math.Pow(10, x / 10) + Math.Pow(10, y / 10))); });
        }

        /// <summary>
        /// Converts each element in gain to linear and sums the values.
        /// </summary>
        /// <param name="source">Source gain.</param>
        /// <returns>Sum of the linear values.</returns>
        public static double GainToRms(this IEnumerable<double> source)
        {
            // This is a plain sum of linear values with no square root or division; FlattenGain
            // divides by the count itself.
            return source.Select(x => { return Math.Pow(10, x / 10); }).Sum();
        }

        /// <summary>
        /// Speads the rms value of the input across it's length as a gain.
        /// </summary>
        /// <param name="source">Source gain.</param>
        /// <returns>Gain flattened in linear and converted back to gain.</returns>
        public static IEnumerable<double> FlattenGain(this IEnumerable<double> source)
        {
           // Averages in linear power and converts back to dB, so {0, 10} gives 10 * log10(5.5),
           // about 7.40, twice. An empty source gives an empty result.
           double mean = source.GainToRms() / source.Count();
           return Enumerable.Repeat(10 * Math.Log10(mean), source.Count());
        }

        /// <summary>
        /// Adds one array to another array.
        /// </summary>
        /// <param name="source">Source array.</param>
        /// <param name="second">Second array to add.</param>
        /// <returns>Array of added values.</returns>
        public static IEnumerable<double> Add(this IEnumerable<double> source, IEnumerable<double> second)
        {
            return source.Zip(second, (x, y) => { return (x + y); });
        }

        /// <summary>
        /// Subtracts one array from another array.
        /// </summary>
        /// <param name="source">Source array.</param>
        /// <param name="second">Second array to subtract.</param>
        /// <returns>Array of subtracted values.</returns>
        public static IEnumerable<double> Subtract(this IEnumerable<double> source, IEnumerable<double> second)
        {
            return source.Zip(second, (x, y) => { return (x - y); });
        }

        /// <summary>
        /// Multiplies one array by another array.
        /// </summary>
        /// <param name="source">Source array.</param>
        /// <param name="second">Second array to multiply.</param>
        /// <returns>Array of multiplied values.</returns>
        public static IEnumerable<double> Multiply(this IEnumerable<double> source, IEnumerable<double> second)
        {
            return source.Zip(second, (x, y) => { return (x * y); });
        }

        /// <summary>
        /// Divides one array by another array.
        /// </summary>
        /// <param name="source">Source array.</param>
        /// <param name="second">Second array to divide.</param>
        /// <returns>Array of divided values.</returns>
        public static IEnumerable<double> Divide(this IEnumerable<double> source, IEnumerable<double> second)
        {
            return source.Zip(second, (x, y) => { return (x / y); });
        }

        /// <summary>
        /// Squares all elements in an array.
        /// </summary>
        /// <param name="source">Source array.</param>
        /// <returns>Array of squared values.</returns>
        public static IEnumerable<double> Squared(this IEnumerable<double> source)
        {
            return source.Select(x => { return x * x; });
        }

        /// <summary>
        /// Calculates the mean (average) value of an array.
        /// </summary>
        /// <param name="source">Source array.</param>
        /// <returns>Mean value.</returns>
        public static double Mean(this IEnumerable<double> source)
        {
            // An empty source gives 0 / 0, which is NaN.
            return source.Sum() / source.Count();
        }

        /// <summary>
        /// Limits the minimun value of an array.
        /// </summary>
        /// <param name="source">Source array.</param>
        /// <param name="second">Array of comparing values.</param>
        /// <returns>Array of limited values.</returns>
        public static IEnumerable<double> LimitMin(this IEnumerable<double> source, IEnumerable<double> second)
        {
            var result = source.ToArray();
            for (int i = 0; i < result.Length; i++)
            {
                // second must have at least as many elements as source, or ElementAt throws.
                // Unlike the other methods, the result is computed eagerly.
                if (result[i] < second.ElementAt(i)) { result[i] = second.ElementAt(i); }
            }
            return result;
        }

        /// <summary>
        /// Limits the minimun value of each element in an array.
        /// </summary>
        /// <param name="source">Source array.</param>
        /// <param name="second">Comparing value.</param>
        /// <returns>Array of limited values.</returns>
        public static IEnumerable<double> LimitMin(this IEnumerable<double> source, double second)
        {
            return source.Select(x => { return x < second ? second : x; });
        }

        /// <summary>
        /// Limits the maximum value of each element in an array.
        /// </summary>
        /// <param name="source">Source array.</param>
        /// <param name="second">Comparing value.</param>
        /// <returns>Array of limited values.</returns>
        public static IEnumerable<double> LimitMax(this IEnumerable<double> source, double second)
        {
            return source.Select(x => { return x > second ? second : x; });
        }

        /// <summary>
        /// Averages consecutive blocks of n values and drops a trailing partial block, so {1, 2, 3,
        /// 4, 5} with n = 2 gives {1.5, 3.5}. n must be at least 1 or the loop never consumes
        /// input.
        /// </summary>
        public static IEnumerable<double> DownSampling(this IEnumerable<double> source, int n)
        {
            double sum;
            int cnt;
            using (var e = source.GetEnumerator())
            {
                bool hasValue = e.MoveNext();
                while (hasValue)
                {
                    sum = 0;
                    for (cnt = 0; cnt < n; cnt++)
                    {
                        if (!hasValue)
                        {
                            yield break;
                        }

                        sum += e.Current;
                        hasValue = e.MoveNext();
                    }

                    yield return sum / n;
                }
            }
        }

        /// <summary>
        /// Resamples by linear interpolation. Output k sits at source position k * ratio, for
        /// example {0, 10, 20} with ratio 0.5 gives {0, 5, 10, 15, 20}. A single element is
        /// returned as is, and ratio must be positive or the sequence never ends.
        /// </summary>
        public static IEnumerable<double> Interpolate(this IEnumerable<double> source, double ratio)
        {
            double x1, x2;
            double rate;
            int cnt;
            int pos;

            var e = source.GetEnumerator();
            if (!e.MoveNext())
            {
                yield break;
            }

            cnt = 0;
            x2 = x1 = e.Current;

            if (!e.MoveNext())
            {
                yield return x1;
                yield break;
            }

            x2 = e.Current;
            pos = 0;

            while (true)
            {
                rate = pos * ratio;

                // Advances until x1 and x2 are the samples at cnt and cnt + 1 around the position.
                // Once the source runs out, output stops.
                while (cnt < rate - 1)
                {
                    cnt++;
                    x1 = x2;
                    if (!e.MoveNext())
                    {
                        yield break;
                    }

                    x2 = e.Current;
                }

                // The fraction lies in (0, 1] after the first output. A value of exactly 1 returns
                // x2 without advancing.
                rate -= cnt;

                yield return x1 * (1 - rate) + x2 * rate;
                pos++;
            }
        }

        /// <summary>
        /// Returns the index of the largest element in the array.
        /// </summary>
        /// <typeparam name="T">Type of array element.</typeparam>
        /// <param name="source">Source array.</param>
        /// <returns>Index of the largest element.</returns>
        public static int MaxIndex<T>(this IEnumerable<T> source) where T : IComparable<T>
        {
            // On ties the later element wins, so the last index of the maximum is returned. An
            // empty source throws.
            return source.Select((x, i) => new { x, i })
                         .Aggregate((a, a1) => a.x.CompareTo(a1.x) > 0 ? a : a1).i;
        }

        /// <summary>
        /// Returns the index of the smallest element in the array.
        /// </summary>
        /// <typeparam name="T">Type of array element.</typeparam>
        /// <param name="source">Source array.</param>
        /// <returns>Index of the smallest element.</returns>
        public static int MinIndex<T>(this IEnumerable<T> source) where T : IComparable<T>
        {
            // On ties the later element wins, so the last index of the minimum is returned. An
            // empty source throws.
            return source.Select((x, i) => new { x, i })
                         .Aggregate((a, a1) => a.x.CompareTo(a1.x) < 0 ? a : a1).i;
        }

        public static IEnumerable<IEnumerable<T>> Transpose<T>(this IEnumerable<IEnumerable<T>> source)
        {
            var enumerators = source.Select(s => s.GetEnumerator()).ToArray();
            // Without this check, All on no enumerators is true and the loop would yield empty
            // rows forever.
            if (enumerators.Length == 0)
            {
                yield break;
            }

            // Rows stop at the shortest inner sequence; All stops advancing the rest once one
            // enumerator is exhausted.
            while (enumerators.All(e => e.MoveNext()))
            {
                yield return enumerators.Select(e => e.Current).ToArray();
            }
        }

        /// <summary>
        /// Pads to size with extendValue. A longer source is returned unchanged, never truncated.
        /// </summary>
        public static IEnumerable<double> Extend(this IEnumerable<double> source, int size, double extendValue = 0)
        {
            int currentSize = source.Count();

            if (size > currentSize)
            {
                return source.Concat(Enumerable.Repeat(extendValue, size - currentSize));
            }
            else
            {
                return source;
            }
        }
    }
}
