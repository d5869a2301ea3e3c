/*
 * Holds one array of integer samples with an IsValid flag, true exactly when the array is
 * non-null, and a DataType tag that is ADC unless given.
 */
namespace ApplicationWaveForm
{
    internal class SamplingData
    {
        public static readonly SamplingData Empty = new SamplingData();

        public SamplingData() : this(null) {; }

        public SamplingData(int [] data) 
        {
            this.Data = data;
            this.IsValid = (data != null);
            this.dataType = DataType.ADC;
        }

        public SamplingData(int [] data, int setDataType)
        {
            this.Data = data;
            this.IsValid = (data != null);
            // There is no range check: any int, not only 0 or 1, is stored as a DataType value.
            this.dataType = (DataType)setDataType;
        }

        internal enum DataType
        {
            ADC = 0,
            SAMPLERAW,
        }

        public int[] Data { get; private set; }
        public bool IsValid { get; private set; }
        public DataType dataType { get; set; }

    }
}
