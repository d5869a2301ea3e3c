/*
 * Holds one ScopeChannelResult per channel, the result eye bitmap, and three lock objects that
 * callers use around shared bitmaps. The list is filled in ChannelArray order but read by casting
 * a Scope.Channel to int, so that order must match the enum values.
 */
using System.Collections.Generic;
using System.Drawing;

namespace ApplicationWaveForm
{
    internal class ScopeResult
    {
        public object ReferenceEyeBitmapLock { get; private set; }
        public object ColorWaveFormBitmapLock { get; private set; }


        List<ScopeChannelResult> channelResult;


        public Bitmap ResultEyeBitmap { get; set;}
        public object ResultEyeBitmapLock { get; private set;}

        public ScopeResult()
        {
            channelResult = new List<ScopeChannelResult>();
            foreach (Scope.Channel channel in Scope.ChannelArray)
            {
                channelResult.Add(new ScopeChannelResult(channel));
            }

            ReferenceEyeBitmapLock = new object();
            ColorWaveFormBitmapLock = new object();
            ResultEyeBitmapLock = new object();
            
            // Allocated at the sampling area size in premultiplied 32-bit ARGB before any result
            // is drawn.
            ResultEyeBitmap = new Bitmap(Scope.SamplingDataSize.Width, Scope.SamplingDataSize.Height,
                                                                        System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
        }

        public ScopeChannelResult this[Scope.Channel channel]
        {
            get
            {
                return channelResult[(int)channel];
            }
        }
    }
}
