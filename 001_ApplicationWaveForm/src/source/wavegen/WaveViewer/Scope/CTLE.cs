/*
 * Builds a CTLE equalizer's taps, either from a ready tap array or from an IParameter whose
 * Calculate supplies them. FileReader finds the file kind from the XML root element's name and
 * deserializes a TapFile or a Pole2Parameter. It then wraps the result in a new CTLE.
 */
using System;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using static ApplicationWaveForm.Scope;

namespace ApplicationWaveForm
{
    public class CTLE
    {
        /// <summary>
        /// Wraps taps that are already computed. Parameters stays null, which tells taps read from
        /// a tap file apart from taps derived from parameters.
        /// </summary>
        public CTLE(double[] taps)
        {
            Taps = new FastCoherentEyeCTLEEqualizerTaps(taps);

            Parameters = null;
        }

        /// <summary>
        /// Initializes an instance of the <see cref="CTLE"/> class that has the specified parameter.
        /// </summary>
        /// <param name="parameter"></param>
        public CTLE(IParameter parameter)
        {
            Parameters = parameter;

            // Calculate runs once, here. Later changes to the parameter's properties do not change
            // Taps, and a null parameter throws at this call.
            Taps = new FastCoherentEyeCTLEEqualizerTaps(parameter.Calculate());
        }

        /// <summary>
        /// 生成した波形に畳み込み積分をする係数を表すタップを示すプロパティ.
        /// </summary>
        public IFilterTaps Taps { get; private set; }

        public IParameter Parameters { get; private set; }

        /// <summary>
        /// Shape of a tap file as XmlSerializer maps it. LoadFile passes on only Taps.
        /// </summary>
        public class TapFile
        {
            public string FileType { get; set; }

            public double BaseBitrate { get; set; }

            public double Version { get; set; }

            public double[] Taps { get; set; }
        }

        public class Pole2Parameter : IParameter
        {
            #region コンストラクタ

            public Pole2Parameter()
            {
                definition = CTLEDefinition.Pole2;
            }

            public Pole2Parameter(double dcGain, double zero1, double pole1, double pole2)
            {
                definition = CTLEDefinition.Pole2;

                DCGain = dcGain;
                Zero1Frequency = zero1;
                Pole1Frequency = pole1;
                Pole2Frequency = pole2;
            }

            #endregion

            public double[] Calculate()
            {
                return new double[1] { 0.0 };
            }

            public CTLEDefinition Definition => definition;

            public double DCGain { get; set; }

            public double Zero1Frequency { get; set; }

            public double Pole1Frequency { get; set; }

            public double Pole2Frequency { get; set; }

            /// <summary>
            /// Backing value for Definition. Both constructors set it to Pole2, and as a public
            /// read/write property it can also be filled by XmlSerializer.
            /// </summary>
            public CTLEDefinition definition { get; set; }
        }

        public class FileReader
        {
            /// <summary>
            /// Returns null when the file is absent, or when its root names a kind other than
            /// TapFile or Pole2Parameter, including Pole3Parameter and Gain2StageParameter. XML and
            /// deserialization errors are not caught here.
            /// </summary>
            public static CTLE LoadFile(string path)
            {
                if (!File.Exists(path))
                {
                    return null;
                }

                var fileType = CheckFileType(path);
                switch (fileType)
                {
                    case CTLEFileType.TapFile:
                        return new CTLE(Serialize<TapFile>(path).Taps);
                    case CTLEFileType.Pole2Parameter:
                        return new CTLE(Serialize<Pole2Parameter>(path));
                    default:
                        return null;
                }
            }

            /// <summary>
            /// Reads the whole file as UTF-8 and deserializes it into a new T. Reader and
            /// serializer exceptions reach the caller.
            /// </summary>
            public static T Serialize<T>(string path)
            {
                var serializer = new XmlSerializer(typeof(T));

                T instance;
                var settings = new XmlReaderSettings();
                using (var sr = new StreamReader(path, System.Text.Encoding.UTF8))
                using (var xmlReader = XmlReader.Create(sr, settings))
                {
                    instance = (T)serializer.Deserialize(xmlReader);
                }

                return instance;
            }

            /// <summary>
            /// A bare name passed to SelectSingleNode on the document matches only the root
            /// element. So a root of &lt;TapFile&gt; yields TapFile, while the same element nested
            /// deeper does not. XmlResolver is null, so external references are not resolved during
            /// Load.
            /// </summary>
            public static CTLEFileType CheckFileType(string path)
            {
                var settings = new XmlDocument();
                settings.XmlResolver = null;
                settings.Load(path);

                if (settings.SelectSingleNode(CTLEFileType.TapFile.ToString()) != null)
                {
                    return CTLEFileType.TapFile;
                }
                if (settings.SelectSingleNode(CTLEFileType.Pole2Parameter.ToString()) != null)
                {
                    return CTLEFileType.Pole2Parameter;
                }
                if (settings.SelectSingleNode(CTLEFileType.Pole3Parameter.ToString()) != null)
                {
                    return CTLEFileType.Pole3Parameter;
                }
                if (settings.SelectSingleNode(CTLEFileType.Gain2StageParameter.ToString()) != null)
                {
                    return CTLEFileType.Gain2StageParameter;
                }

                return CTLEFileType.None;
            }
        }

        public interface IParameter
        {
            CTLEDefinition Definition { get; }

            double[] Calculate();
        }
    }
}
