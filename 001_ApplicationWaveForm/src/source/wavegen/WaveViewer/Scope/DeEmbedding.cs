/*
 * Turns measured S-parameter text files into de-embedding filter taps. FileReader parses
 * Touchstone-style 2-port or 4-port data into one complex transmission value per frequency. It
 * returns an SParameter, or one of two shared error instances. SParameter mirrors that response
 * into a conjugate-symmetric spectrum and runs it through DigitalFilter.CalculateInterpolation and
 * an inverse FFT. It then normalizes and rotates the result into a centred tap array. DeEmbedding
 * holds the loaded Transmission and the current Taps. UpdateTaps must run after Transmission is
 * set to replace the default taps, and it builds either inverted taps that remove the channel or
 * direct ones that reproduce it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;
using static ApplicationWaveForm.Scope;

namespace ApplicationWaveForm
{
    internal class DeEmbedding
    {
        /// <summary>
        /// Starts with DefaultTap so Taps is usable before anything is loaded. Only UpdateTaps with
        /// a non-null Transmission replaces it.
        /// </summary>
        public DeEmbedding()
        {
            Taps = new FastCoherentEyeDeEmbeddingEqualizerTaps(DefaultTap);
        }

        /// <summary>
        /// Chooses which entries LoadS4P combines. OneToTwo uses S21, S23, S41 and S43; OneToThree
        /// uses S31, S32, S41 and S42. A flip uses their transposes.
        /// </summary>
        public enum PortNumbering
        {
            OneToTwo,
            OneToThree,
        }

        public class SParameter
        {
            /// <summary>
            /// A parsed response with one complex value per frequency. CalculateTaps checks that
            /// both lists are non-empty and of equal length before use.
            /// </summary>
            public SParameter(List<double> frequency, List<Complex> parameter)
            {
                Frequency = frequency;

                Parameter = parameter;

                Error = ScopeError.None;
            }

            /// <summary>
            /// Error-only instance with no lists. CalculateTaps on it always returns DefaultTap
            /// taps, stopped either by the failure check or by the null-list check.
            /// </summary>
            public SParameter(ScopeError error)
            {
                Frequency = null;

                Parameter = null;

                Error = error;
            }

            public List<double> Frequency { get; private set; }

            public List<Complex> Parameter { get; private set; }

            public ScopeError Error { get; private set; }

            /// <summary>
            /// Steps, in order: an optional DC point, thinning to at most 256 points, mirroring,
            /// the optional converter, interpolation, inverse FFT, normalization and rotation.
            /// Null, empty or mismatched lists give DefaultTap taps with Error set to
            /// SettingConflict. Success sets Error to None.
            /// </summary>
            private IFilterTaps CalculateTaps(double samplingRate, Func<List<Complex>, List<Complex>> converter = null)
            {
                // エラーが既に存在している場合, エラーの値をそのまま使用する.
                if (Error.IsFailure())
                {
                    // 初期化直後から変化がない場合というのは, そもそもファイルの読込に失敗したときのみ考えられる.
                    return new FastCoherentEyeDeEmbeddingEqualizerTaps(DefaultTap);
                }

                // 読み込みエラーが発生している場合にには処理をしない.
                if (Parameter == null || Frequency == null)
                {
                    Error = ScopeError.SettingConflict;
                    return new FastCoherentEyeDeEmbeddingEqualizerTaps(DefaultTap);
                }

                if (Frequency.Count == 0 || Parameter.Count == 0)
                {
                    Error = ScopeError.SettingConflict;
                    return new FastCoherentEyeDeEmbeddingEqualizerTaps(DefaultTap);
                }
                else if (Frequency.Count != Parameter.Count)
                {
                    Error = ScopeError.SettingConflict;
                    return new FastCoherentEyeDeEmbeddingEqualizerTaps(DefaultTap);
                }

                var realBase = Parameter.Select(v => v.Real).ToList();

                var imaginaryBase = Parameter.Select(v => v.Imaginary).ToList();

                // キャリブレーションデータの最小の値が0でなかったら最小値を0として扱いたい.
                if (!(Math.Abs(Frequency[0]) < Math.Abs((Frequency[1] - Frequency[2]) * 0.8)))
                {
                    realBase.Insert(0, 1.0);
                    imaginaryBase.Insert(0, 0.0);
                }

                // Doubles the step until count divided by step is 256 or less. Example: 1001
                // points goes 1, 2, 4, since 1001/4 = 250, so every 4th point is kept, 251 in all.
                int tapAveragingLevel = 1;
                while (256 < realBase.Count / tapAveragingLevel)
                {
                    tapAveragingLevel *= 2;
                }

                // キャリブレーションデータの点数の減らす.
                realBase = realBase.Select((v, i) => new { value = v, index = i })
                                    .Where(v => v.index % tapAveragingLevel == 0)
                                    .Select(v => v.value)
                                    .ToList();

                imaginaryBase = imaginaryBase.Select((v, i) => new { value = v, index = i })
                                        .Where(v => v.index % tapAveragingLevel == 0)
                                        .Select(v => v.value)
                                        .ToList();

                // Frequency is thinned with the same step; below, only its last kept value is
                // used.
                var frequencyArray = Frequency.Select((v, i) => new { value = v, index = i })
                                        .Where(v => v.index % tapAveragingLevel == 0)
                                        .Select(v => v.value)
                                        .ToArray();

                // タップの計算に必要な周波数の最大値を計算する.
                var maxFrequency = samplingRate / (frequencyArray.Last() * 2.0);

                // 周波数特性を折り返し, 虚部は符号を反転して共役対称にする.
                realBase = realBase.Concat(Enumerable.Reverse(realBase.ToArray())).ToList();
                // Example: real [a, b, c] becomes [a, b, c, c, b, a], and imaginary [x, y, z]
                // becomes [x, y, z, -z, -y, -x].
                imaginaryBase = imaginaryBase.Concat(Enumerable.Reverse(imaginaryBase.Select(v => -v).ToArray())).ToList();

                // 重複した最後の部分の点を削除.
                realBase.RemoveAt(realBase.Count - 1);
                // Drops the trailing copy of the first point, leaving 2n − 1 values: [a, b, c, c,
                // b] and [x, y, z, -z, -y].
                imaginaryBase.RemoveAt(imaginaryBase.Count - 1);

                var complex = new List<Complex>();
                for (int i = 0; i < realBase.Count; i++)
                {
                    complex.Add(new Complex(realBase[i], imaginaryBase[i]));
                }

                // The converter sees the full mirrored spectrum after thinning;
                // CalculateRemoveTaps uses it to invert magnitudes.
                if (converter != null)
                {
                    complex = converter(complex);
                }

                // FFTを使用した回路のインパルスレスポンス計算.
                var interpolation = DigitalFilter.CalculateInterpolation(
                    maxFrequency,
                    complex.Select(value => value.Real).ToArray(),
                    complex.Select(value => value.Imaginary).ToArray());
                var realData = interpolation.Item1;
                var imaginariData = interpolation.Item2;

                double[] outputData = new double[realData.Length];

                // The transform writes into outputData, whose length is that of the interpolated
                // real part.
                AppMngWrapper.ifft(realData, imaginariData, outputData, outputData.Length);

                // 伝送路による減衰を0にするためにデータを正規化する.
                {
                    // After dividing by the sum, the taps add up to 1, so the filter's gain at DC
                    // is 1.
                    var sum = outputData.Sum();
                    outputData = outputData.Select(value => value / sum).ToArray();
                }

                // フリップ.
                var front = new List<double>();
                var end = new List<double>();
                // Rotates the second half to the front. For length 6, [o0..o5] becomes [o3, o4,
                // o5, o0, o1, o2], which puts o0 at index 3, the CenterIndex of the returned tap
                // class.
                for (int i = 0; i < outputData.Length; i++)
                {
                    if (i < (outputData.Length / 2))
                    {
                        end.Add(outputData[i]);
                    }
                    else
                    {
                        front.Add(outputData[i]);
                    }
                }

                outputData = front.Concat(end).ToArray();

                Error = ScopeError.None;
                return new FastCoherentEyeDeEmbeddingEqualizerTaps(outputData);
            }

            /// <summary>
            /// Taps that undo the channel. Example of the conversion: magnitude 0.5 at 30° becomes
            /// 2.0 at 30°, while 0.05 stays 0.05, so points below 0.1 are not turned into large
            /// gains.
            /// </summary>
            public IFilterTaps CalculateRemoveTaps(double samplingRate)
            {
                // 大きさが0.1以上の点は大きさを逆数にし, 位相はそのまま保つ.
                Func<List<Complex>, List<Complex>> function = baseComplex =>
                {
                    var convertResult = new List<Complex>();
                    for (int i = 0; i < baseComplex.Count; ++i)
                    {
                        Complex c = baseComplex[i];

                        if (c.Magnitude < 0.1)
                        {
                            convertResult.Add(c);
                            continue;
                        }

                        var magnitude = 1 / c.Magnitude;

                        convertResult.Add(Complex.FromPolarCoordinates(magnitude, c.Phase));
                    }

                    return convertResult;
                };

                return CalculateTaps(samplingRate, function);
            }

            /// <summary>
            /// Taps that reproduce the channel as measured, with no conversion.
            /// </summary>
            public IFilterTaps CalculateApplyTaps(double samplingRate)
            {
                return CalculateTaps(samplingRate);
            }

            /// <summary>
            /// Shared instances that FileReader returns for option-line or layout problems
            /// (CanNotSet) and for unparsable or invalid data (SettingConflict). Neither carries
            /// lists.
            /// </summary>
            public static readonly SParameter FileFormatError = new SParameter(ScopeError.CanNotSet);

            public static readonly SParameter DataError = new SParameter(ScopeError.SettingConflict);
        }

        public class FileReader
        {
            /// <summary>
            /// Separators for every split here; each use drops the empty tokens that repeated
            /// separators produce.
            /// </summary>
            public static readonly char[] splitChar = new char[]{ ',', ' ', '\t' };

            /// <summary>
            /// Each frequency point spans four lines. Lines that are empty or contain '!' anywhere
            /// are skipped, and the '#' option line must come before any data. Exceptions from
            /// opening the file are not caught; parse errors and running out of lines inside a
            /// point return DataError.
            /// </summary>
            public static SParameter LoadS4P(string path, PortNumbering portType, bool flipSParameter)
            {
                var mode = DeEmbeddingFileType.None;
                var parameter = new List<Complex>();
                var frequency = new List<double>();
                var readComplete = false;

                using (var sr = new System.IO.StreamReader(path))
                {
                    var frequencyCoefficient = 1.0;
                    while (!sr.EndOfStream)
                    {
                        var value = sr.ReadLine();

                        if (string.IsNullOrEmpty(value) || value.Contains('!'))
                        {
                            continue;
                        }

                        // Example: "# GHZ S RI R 50" gives 1e9 and RealImaginary. A missing unit
                        // (coefficient 0) or a missing format rejects the whole file.
                        if (value.Contains('#'))
                        {
                            frequencyCoefficient = LoadFrequencyCoefficient(value);
                            mode = LoadFileType(value);
                            readComplete = true;

                            if (frequencyCoefficient != 0 && mode != DeEmbeddingFileType.None)
                            {
                                continue;
                            }

                            return SParameter.FileFormatError;
                        }

                        try
                        {
                            if (!readComplete)
                            {
                                return SParameter.FileFormatError;
                            }

                            // The current line opens the point. The next three are read without
                            // the empty-line or '!' filter, and a null at end of file throws into
                            // the catch, which gives DataError.
                            var number = value.Split(FileReader.splitChar).Where(v => v != string.Empty).Select(v => double.Parse(v)).ToArray();
                            var number2 = sr.ReadLine().Split(FileReader.splitChar).Where(v => v != string.Empty).Select(v => double.Parse(v)).ToArray();
                            var number3 = sr.ReadLine().Split(FileReader.splitChar).Where(v => v != string.Empty).Select(v => double.Parse(v)).ToArray();
                            var number4 = sr.ReadLine().Split(FileReader.splitChar).Where(v => v != string.Empty).Select(v => double.Parse(v)).ToArray();

                            // Needs 33 numbers: the frequency plus 16 complex values, each given
                            // as a pair. Only the total is checked, not the count on each line.
                            if (8 + 8 + 8 + 8 + 1 != number.Length + number2.Length + number3.Length + number4.Length)
                            {
                                return SParameter.FileFormatError;
                            }

                            frequency.Add(number[0] * frequencyCoefficient);

                            Complex s21;
                            Complex s31;
                            Complex s42;
                            Complex s43;

                            // Row one holds the frequency and S11–S14, and rows two to four hold
                            // S21–S24, S31–S34 and S41–S44. OneToTwo reads S21, S23, S41, S43, or
                            // S12, S14, S32, S34 when flipped. OneToThree reads S31, S32, S41,
                            // S42, or S13, S14, S23, S24 when flipped.
                            if (portType == PortNumbering.OneToTwo)
                            {
                                if (flipSParameter)
                                {
                                    s21 = ToComplex(number[3], number[4], mode);
                                    s31 = ToComplex(number[7], number[8], mode);
                                    s42 = ToComplex(number3[2], number3[3], mode);
                                    s43 = ToComplex(number3[6], number3[7], mode);
                                }
                                else
                                {
                                    s21 = ToComplex(number2[0], number2[1], mode);
                                    s31 = ToComplex(number2[4], number2[5], mode);
                                    s42 = ToComplex(number4[0], number4[1], mode);
                                    s43 = ToComplex(number4[4], number4[5], mode);
                                }
                            }
                            else
                            {
                                if (flipSParameter)
                                {
                                    s21 = ToComplex(number[5], number[6], mode);
                                    s31 = ToComplex(number[7], number[8], mode);
                                    s42 = ToComplex(number2[4], number2[5], mode);
                                    s43 = ToComplex(number2[6], number2[7], mode);
                                }
                                else
                                {
                                    s21 = ToComplex(number3[0], number3[1], mode);
                                    s31 = ToComplex(number3[2], number3[3], mode);
                                    s42 = ToComplex(number4[0], number4[1], mode);
                                    s43 = ToComplex(number4[2], number4[3], mode);
                                }
                            }

                            // Both middle terms are subtracted, so the flipped pick gives exactly
                            // the transpose of the unflipped sum. Example: (S12 − S14 − S32 +
                            // S34)/2 against (S21 − S23 − S41 + S43)/2.
                            var result = (s21 - s31 - s42 + s43) / 2;
                            parameter.Add(result);
                        }
                        catch
                        {
                            return SParameter.DataError;
                        }
                    }
                }

                // Rejects three or fewer points, repeated frequencies and any decrease, so
                // CalculateTaps gets at least four ascending points.
                if (frequency.Count <= ValidFrequencyCount)
                {
                    return SParameter.DataError;
                }

                if (frequency.Count != frequency.Distinct().Count())
                {
                    return SParameter.DataError;
                }

                for (int i = 0; i < frequency.Count - 1; ++i)
                {
                    if (frequency[i] > frequency[i + 1])
                    {
                        return SParameter.DataError;
                    }
                }

                return new SParameter(frequency, parameter);
            }

            /// <summary>
            /// One frequency point per line; only the transmission term is kept. Line skipping, the
            /// option line and error handling work as in LoadS4P.
            /// </summary>
            public static SParameter LoadS2P(string path, bool flipSParameter)
            {
                var mode = DeEmbeddingFileType.None;
                var parameter = new List<Complex>();
                var frequency = new List<double>();

                using (var sr = new System.IO.StreamReader(path))
                {
                    var frequencyCoefficient = 1.0;
                    var readComplete = false;
                    while (!sr.EndOfStream)
                    {
                        var value = sr.ReadLine();

                        if (string.IsNullOrEmpty(value) || value.Contains('!'))
                        {
                            continue;
                        }

                        if (value.Contains('#'))
                        {
                            frequencyCoefficient = LoadFrequencyCoefficient(value);
                            mode = LoadFileType(value);
                            readComplete = true;

                            if (frequencyCoefficient != 0 && mode != DeEmbeddingFileType.None)
                            {
                                continue;
                            }

                            return SParameter.FileFormatError;
                        }

                        // Note: Frequency & S11, S21
                        try
                        {
                            if (!readComplete)
                            {
                                return SParameter.FileFormatError;
                            }

                            var data = value.Split(FileReader.splitChar).Where(v => v != string.Empty).ToArray();

                            // Nine tokens: the frequency plus S11, S21, S12 and S22 as pairs. So
                            // data[3..4] is S21, and data[5..6] is S12 when flipped.
                            if (data.Length != 8 + 1)
                            {
                                return SParameter.FileFormatError;
                            }

                            frequency.Add(double.Parse(data[0]) * frequencyCoefficient);

                            Complex s21;
                            if (flipSParameter)
                            {
                                s21 = ToComplex(double.Parse(data[5]), double.Parse(data[6]), mode);
                            }
                            else
                            {
                                s21 = ToComplex(double.Parse(data[3]), double.Parse(data[4]), mode);
                            }

                            parameter.Add(s21);
                        }
                        catch
                        {
                            return SParameter.DataError;
                        }
                    }
                }

                // 周波数が重複している場合は回避
                if (frequency.Count != frequency.Distinct().Count())
                {
                    return SParameter.DataError;
                }

                // 昇順に並んでいない場合は回避
                for (int i = 0; i < frequency.Count - 1; ++i)
                {
                    if (frequency[i] > frequency[i + 1])
                    {
                        return SParameter.DataError;
                    }
                }

                // The same checks as LoadS4P in another order; any failure gives the same
                // DataError.
                if (frequency.Count <= ValidFrequencyCount)
                {
                    return SParameter.DataError;
                }

                return new SParameter(frequency, parameter);
            }

            /// <summary>
            /// Angles are in degrees. Example: MA (0.5, 90) gives 0.5 at π/2, and DB (−20, 0) gives
            /// magnitude 10^(−1) = 0.1. None gives zero, but both loaders reject a None format
            /// before any data line.
            /// </summary>
            private static Complex ToComplex(double arg1, double arg2, DeEmbeddingFileType type)
            {
                switch (type)
                {
                    case DeEmbeddingFileType.RealImaginary:
                        // 実部, 虚部
                        return new Complex(arg1, arg2);
                    case DeEmbeddingFileType.MagnitudeArgument:
                        // 大きさ, 角度
                        return Complex.FromPolarCoordinates(arg1, arg2 * Math.PI / 180);
                    case DeEmbeddingFileType.DBMagnitudeArgument:
                        // 大きさ(dB), 角度
                        return Complex.FromPolarCoordinates(Math.Pow(10.0, arg1 / 20.0), arg2 * Math.PI / 180);
                    case DeEmbeddingFileType.None:
                    default:
                        return new Complex(0, 0);
                }
            }

            /// <summary>
            /// Matches whole uppercased tokens, so "ghz" counts but "#GHz" written without a space
            /// does not. No unit token returns 0, which the loaders treat as a format error.
            /// </summary>
            private static double LoadFrequencyCoefficient(string optionLine)
            {
                var options = optionLine.Split(FileReader.splitChar).Where(v => v != string.Empty).Select(v => v.ToUpper()).ToArray();

                if (options.Contains("GHZ"))
                {
                    return 1e9;
                }

                if (options.Contains("MHZ"))
                {
                    return 1e6;
                }

                if (options.Contains("KHZ"))
                {
                    return 1e3;
                }

                if (options.Contains("HZ"))
                {
                    return 1e0;
                }

                return 0;
            }

            /// <summary>
            /// Uses the same whole-token matching. A line without RI, MA or DB gives None, which
            /// the loaders reject.
            /// </summary>
            private static DeEmbeddingFileType LoadFileType(string optionLine)
            {
                var options = optionLine.Split(FileReader.splitChar).Where(v => v != string.Empty).Select(v => v.ToUpper()).ToArray();

                if (options.Contains("RI"))
                {
                    return DeEmbeddingFileType.RealImaginary;
                }

                if (options.Contains("MA"))
                {
                    return DeEmbeddingFileType.MagnitudeArgument;
                }

                if (options.Contains("DB"))
                {
                    return DeEmbeddingFileType.DBMagnitudeArgument;
                }

                return DeEmbeddingFileType.None;
            }
        }

        /// <summary>
        /// Loaders require strictly more points than this.
        /// </summary>
        public const int ValidFrequencyCount = 3;

        public IFilterTaps Taps { get; private set; }

        /// <summary>
        /// Without a Transmission, returns the current taps unchanged. Otherwise taps are
        /// recomputed on every call: DeEmbedding mode takes the inverted response, and any other
        /// mode the measured one. A failed SParameter yields DefaultTap taps, and GetError then
        /// reports its error.
        /// </summary>
        public IFilterTaps UpdateTaps(double samplingRate, DeEmbeddingMode mode)
        {
            if (Transmission == null)
            {
                return Taps;
            }

            SamplingRate = samplingRate;

            switch (mode)
            {
                case DeEmbeddingMode.DeEmbedding:
                    Taps = Transmission.CalculateRemoveTaps(samplingRate);
                    break;
                default:
                    Taps = Transmission.CalculateApplyTaps(samplingRate);
                    break;
            }

            return Taps;
        }

        public SParameter Transmission { get; set; }

        private double SamplingRate;

        /// <summary>
        /// No Transmission counts as no error; otherwise the SParameter's load or calculation error
        /// is returned.
        /// </summary>
        public ScopeError GetError()
        {
            if (Transmission == null)
            {
                return ScopeError.None;
            }

            return Transmission.Error;
        }
    }
}
