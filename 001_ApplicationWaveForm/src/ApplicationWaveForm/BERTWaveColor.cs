/*
 * Holds one selectable trace color: its RGB base color, a waveform hue, and two button images
 * drawn once when the object is constructed.
 */
using System.Drawing;

namespace ApplicationWaveForm
{
    public class BERTWaveColor
    {
        public BERTWaveColor(Color color, int hue)
        {
            this.BaseColor = color;
            this.WaveformHue = hue;
            this.ButtonImage = ScopeDrawing.DrawChannelButtonImage( Scope.ChannelButtonSize, color);
            // The math variant is drawn onto a new bitmap of the channel button size, pairing the
            // color with DimGray.
            this.ChannelMathButtonImage = ScopeDrawing.DrawChannelButtonImage(new Bitmap(Scope.ChannelButtonSize.Width, Scope.ChannelButtonSize.Height),
                                                                              color, Color.DimGray);
        }

        #region プロパティ
        public Bitmap ChannelMathButtonImage { get; private set; }
        public Bitmap ButtonImage { get; private set; }
        public Color BaseColor { get; private set; }
        public int WaveformHue { get; private set; }
        #endregion
    }
}
