/*
 * Keeps a separate BERTWaveColorList for each Scope.ReferenceEqualizer value, so equalized and
 * non-equalized traces each carry their own current color and button images. The array is indexed
 * by the enum's integer value, and the two named properties read the Off and On entries.
 */
namespace ApplicationWaveForm
{
    internal class ChannelColorList
    {
        public ChannelColorList()
        {
            // Sized from ReferenceEqualizerArray, so each value's integer must be below that
            // length.
            equalizedColorList = new BERTWaveColorList[Scope.ReferenceEqualizerArray.Length];
            foreach (Scope.ReferenceEqualizer referenceEqualizer in Scope.ReferenceEqualizerArray)
            {
                this.equalizedColorList[(int)referenceEqualizer] = new BERTWaveColorList();
            }
        }

        public BERTWaveColorList this[Scope.ReferenceEqualizer equalized]
        {
            get
            {
                return this.equalizedColorList[(int)equalized];
            }
        }



        #region Readonly Property
        public BERTWaveColorList NonEqualizedColor
        {
            get
            {
                return this[Scope.ReferenceEqualizer.Off];
            }
        }

        public BERTWaveColorList EqualizedColor
        {
            get
            {
                return this[Scope.ReferenceEqualizer.On];
            }
        }
        #endregion

        #region Property
        private BERTWaveColorList[] equalizedColorList { get; set; }
        #endregion
    }
}
