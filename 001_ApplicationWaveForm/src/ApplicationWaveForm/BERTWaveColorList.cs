/*
 * Builds one BERTWaveColor for each Scope.ColorID, each with fixed RGB and hue values, and stores
 * them in an array indexed by the enum's integer value. The ColorID property marks the currently
 * chosen color. The parameterless getters read that entry, while the overloads look up any given
 * ID.
 */
using System;
using System.Drawing;

namespace ApplicationWaveForm
{
    internal class BERTWaveColorList
    {
        public BERTWaveColorList()
        {
            Scope.ColorID[] colorIDList = (Scope.ColorID[])Enum.GetValues(typeof(Scope.ColorID));
            // Sized by the enum's member count. Indexing relies on ColorID values running from 0
            // without gaps, and any value not assigned below would read back null.
            colorArray = new BERTWaveColor[colorIDList.Length];
            this.colorArray[(int)Scope.ColorID.Yellow] = new BERTWaveColor(Color.FromArgb(255, 255, 1), 45);
            this.colorArray[(int)Scope.ColorID.Blue] = new BERTWaveColor(Color.FromArgb(1, 127, 255), 220);
            this.colorArray[(int)Scope.ColorID.Green] = new BERTWaveColor(Color.FromArgb(1, 192, 127), 135);
            this.colorArray[(int)Scope.ColorID.Pink] = new BERTWaveColor(Color.FromArgb(240, 127, 255), 315);
            this.colorArray[(int)Scope.ColorID.Orange] = new BERTWaveColor(Color.FromArgb(255, 127, 1), 30);
            this.colorArray[(int)Scope.ColorID.LightBlue] = new BERTWaveColor(Color.FromArgb(1, 255, 255), 180);
            this.colorArray[(int)Scope.ColorID.LightGreen] = new BERTWaveColor(Color.FromArgb(64, 255, 64), 90);
            this.colorArray[(int)Scope.ColorID.Red] = new BERTWaveColor(Color.FromArgb(255, 64, 64), 0);
            this.colorArray[(int)Scope.ColorID.Gray] = new BERTWaveColor(Color.Silver, 0);
        }

        /// <summary>
        /// An ID outside the array's range throws from the array access.
        /// </summary>
        public BERTWaveColor this[Scope.ColorID colorID]
        {
            get
            {
                return this.colorArray[(int)colorID];
            }
        }


        #region Readonly Property
        /// <summary>
        /// The constructor does not set this, so it starts at the enum's default zero value until a
        /// caller assigns it.
        /// </summary>
        public Scope.ColorID ColorID { get; set; }
        #endregion

        #region Property
        private BERTWaveColor[] colorArray { get; set; }
        #endregion

        #region Public Method
        public Bitmap GetButtonImage(Scope.ColorID color)
        {
            return this[color].ButtonImage;
        }

        public Bitmap GetButtonImage()
        {
            return this[ColorID].ButtonImage;
        }

        public Bitmap GetChannelMathButtonImage()
        {
            return this[ColorID].ChannelMathButtonImage;
        }

        public Color GetBaseColor()
        {
            return this[ColorID].BaseColor;
        }

        public Color GetBaseColor(Scope.ColorID color)
        {
            return this[color].BaseColor;
        }

        public int GetWaveformHue()
        {
            return this[ColorID].WaveformHue;
        }
        #endregion
    }
}
