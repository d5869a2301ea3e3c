/*
 * Turns one channel's pixel hit database, markers and measurement windows into drawing on a bitmap
 * or Graphics surface. The pixel conversions map UI positions and amplitudes onto the
 * Scope.SamplingDataSize canvas through the BitOffset/BitScale and YTop/YRange windows. The
 * inverse conversion turns marker pixels back into amplitudes. The DB writers find the largest hit
 * count, then color each hit cell by its share of that maximum. The mask painter only fills
 * polygons that CreateMaskPoints has already stored in Result.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace ApplicationWaveForm
{
    /// <summary>
    /// 【モデル】オシロスコープの1チャンネル分: 波形(ピクセルDB)と測定領域の描画
    /// </summary>
    internal partial class ScopeChannelModel
    {
        /// <summary>
        /// ピクセルDBの書き込み方
        /// </summary>
        public enum WriteDBMode
        {
            /// <summary>波形の表示色(Color Grade/Gray Scale)で書く</summary>
            Normal,
            /// <summary>過去波形(リファレンス)として単色で書く</summary>
            Reference,
        }

        #region 座標変換
        /// <summary>UI位置 → X座標(ピクセル)</summary>
        private float ToPixelX(double ui)
        {
            // Linear map from the visible UI window to pixels: BitOffset 0, BitScale 2 and width
            // 1000 put ui 0.5 at x 250, and values outside the window land outside 0..width.
            return (float)((ui - Data.BitOffset) / Data.BitScale * Scope.SamplingDataSize.Width);
        }

        /// <summary>振幅(YTopと同じ単位) → Y座標(ピクセル)</summary>
        private float ToPixelY(double amplitude)
        {
            // Y grows downward, so YTop maps to 0 and YTop − YRange to the bottom edge; YTop 100,
            // YRange 200 and height 500 put amplitude 0 at y 250.
            return (float)((YTop - amplitude) / YRange * Scope.SamplingDataSize.Height);
        }

        /// <summary>Y座標(ピクセル) → 振幅(YTopと同じ単位)</summary>
        private double ToAmplitude(int pixelY)
        {
            // Inverse of ToPixelY: with the same numbers, pixel 250 gives 100 − 0.5 × 200 = 0.
            return YTop - (double)pixelY / Scope.SamplingDataSize.Height * YRange;
        }
        #endregion

        #region 振幅の値
        /// <summary>マーカーY1の振幅値</summary>
        public double MarkerY1
        {
            get { return ToAmplitude(Data.MarkerY1Pixel); }
        }

        /// <summary>マーカーY2の振幅値</summary>
        public double MarkerY2
        {
            get { return ToAmplitude(Data.MarkerY2Pixel); }
        }

        /// <summary>マスク位置合わせマーカーY1の振幅値</summary>
        public double MaskAlignmentMarkerY1
        {
            get { return ToAmplitude(Data.MaskAlignmentMarkerY1Pixel); }
        }

        /// <summary>マスク位置合わせマーカーの振幅の幅</summary>
        public double MaskAlignmentMarkerYDelta
        {
            // A pixel span becomes an amplitude span with no YTop offset: 50 px of a 500 px height
            // with YRange 200 is 20. CreateMaskPoints subtracts this from MaskAlignmentMarkerY1 to
            // get the zero level.
            get { return (double)Data.MaskAlignmentMarkerYDeltaPixel / Scope.SamplingDataSize.Height * YRange; }
        }
        #endregion

        #region ピクセルDB
        /// <summary>
        /// ピクセルDBをビットマップへ書く (チャンネルの表示色)
        /// </summary>
        public void WriteDBToBitmap(Bitmap bitmap, int[,] pixelDB, WriteDBMode mode, Scope.ReferenceEqualizer equalized)
        {
            if (mode == WriteDBMode.Reference)
            {
                WriteDBToBitmap(bitmap, pixelDB, Scope.MaskColorRGBGray);
            }
            else if (Data.WaveFormColorType == Scope.WaveformColorType.ColorGrade)
            {
                WriteDBToBitmap(bitmap, pixelDB, WaveFormColorCalculater.GetColorGrade);
            }
            else
            {
                // The hue is set to the channel default before each write, which replaces any hue
                // left on the calculator for this equalizer state.
                WaveFormColorCalculater calculater = ColorCalculater[equalized];
                calculater.WaveformHue = DefaultWaveformHue;
                WriteDBToBitmap(bitmap, pixelDB, calculater.GetGrayScaleColor);
            }
        }

        /// <summary>
        /// ピクセルDBのヒットのある点を単色でビットマップへ書く
        /// </summary>
        public static void WriteDBToBitmap(Bitmap bitmap, int[,] pixelDB, int argb)
        {
            WriteDBToBitmap(bitmap, pixelDB, percent => argb);
        }

        /// <summary>
        /// ピクセルDBのヒット数(最大に対する割合 0～1.0)を色にしてビットマップへ書く
        /// </summary>
        public static void WriteDBToBitmap(Bitmap bitmap, int[,] pixelDB, Func<double, int> colorOf)
        {
            // Only the overlap of the bitmap and the DB is scanned and written, so a size mismatch
            // in either direction stays in range.
            int width = Math.Min(bitmap.Width, pixelDB.GetLength(0));
            int height = Math.Min(bitmap.Height, pixelDB.GetLength(1));
            int max = 0;
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    max = Math.Max(max, pixelDB[x, y]);
                }
            }
            // An empty or all-zero DB returns before locking, which leaves the bitmap unchanged
            // and keeps the ratio below from dividing by zero.
            if (max <= 0)
            {
                return;
            }

            BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            try
            {
                // Stride is in bytes, and dividing by 4 gives ints per 32-bit row. Rows are
                // indexed by stride, not width, because padding can make a row longer than the
                // width.
                int stride = bitmapData.Stride / 4;
                int[] pixels = new int[stride * bitmap.Height];
                Marshal.Copy(bitmapData.Scan0, pixels, 0, pixels.Length);
                for (int x = 0; x < width; x++)
                {
                    for (int y = 0; y < height; y++)
                    {
                        int count = pixelDB[x, y];
                        // Cells with no hits keep their existing pixel. A hit cell's ratio runs
                        // from above 0 up to 1, so 5 hits against a maximum of 20 passes 0.25 to
                        // colorOf.
                        if (count > 0)
                        {
                            pixels[y * stride + x] = colorOf((double)count / max);
                        }
                    }
                }
                // The whole buffer is copied back, untouched pixels included, and the finally
                // block unlocks the bitmap even if colorOf throws.
                Marshal.Copy(pixels, 0, bitmapData.Scan0, pixels.Length);
            }
            finally
            {
                bitmap.UnlockBits(bitmapData);
            }
        }

        /// <summary>
        /// マスクに掛かった点をビットマップへ書く
        /// </summary>
        public void WriteMaskFailedPointToBitmap(Bitmap bitmap)
        {
            // ToArray iterates a snapshot of the list. Points outside the bitmap are skipped
            // because SetPixel would throw on them.
            foreach (Point point in Result[Channel].MaskTestResult.FailedPointList.ToArray())
            {
                if (0 <= point.X && point.X < bitmap.Width && 0 <= point.Y && point.Y < bitmap.Height)
                {
                    bitmap.SetPixel(point.X, point.Y, Color.Red);
                }
            }
        }

        private int DefaultWaveformHue
        {
            get
            {
                switch (Channel)
                {
                    case Scope.Channel.B:
                        return Scope.DefaultWaveformHueChB;
                    case Scope.Channel.C:
                        return Scope.DefaultWaveformHueChC;
                    case Scope.Channel.D:
                        return Scope.DefaultWaveformHueChD;
                    default:
                        return Scope.DefaultWaveformHueChA;
                }
            }
        }
        #endregion

        #region 測定領域
        /// <summary>
        /// マスクを描く
        /// </summary>
        public void DrawMaskArea(Graphics g)
        {
            // The chosen color is redrawn at alpha 128, so the waveform under the mask stays
            // visible.
            int maskColor = (Data.MaskColorSelect == Scope.MaskColorType.Gray) ? Scope.MaskColorRGBGray : Scope.MaskColorRGBPurple;
            using (var brush = new SolidBrush(Color.FromArgb(128, Color.FromArgb(maskColor))))
            {
                foreach (Scope.PAM4EyePosition eye in Scope.PAM4EyePositionArray)
                {
                    // Each PAM4 eye region and each overshoot side is filled from the pixel
                    // polygon that CreateMaskPoints stored.
                    FillMask(g, brush, Result[Channel].MaskTestCalcs[eye].MarginPoints);
                }
                foreach (Scope.OverShootPosition side in Scope.OverShootPositionArray)
                {
                    FillMask(g, brush, Result[Channel].MaskTestCalcs[side].MarginPoints);
                }
            }
        }

        private static void FillMask(Graphics g, Brush brush, Point[] points)
        {
            // Fewer than three points encloses no area. This also covers regions that were cleared
            // and never rebuilt.
            if (points != null && points.Length >= 3)
            {
                g.FillPolygon(brush, points);
            }
        }

        /// <summary>
        /// マスク位置合わせマーカーを描く
        /// </summary>
        public void DrawMaskMarkerLine(Graphics g)
        {
            if (!Data.MaskAlignMarkersEnabled)
            {
                return;
            }
            using (var pen = new Pen(Color.FromArgb(Scope.MaskDashLineColor)) { DashStyle = DashStyle.Dash })
            {
                int width = Scope.SamplingDataSize.Width;
                int height = Scope.SamplingDataSize.Height;
                int x1 = Data.MaskAlignmentMarkerX1Pixel;
                int x2 = x1 + Data.MaskAlignmentMarkerXDeltaPixel;
                int y1 = Data.MaskAlignmentMarkerY1Pixel;
                // A larger pixel Y means a lower amplitude, so Y2 lies below Y1 on screen; this
                // matches CreateMaskPoints taking the zero level as Y1 minus the delta.
                int y2 = y1 + Data.MaskAlignmentMarkerYDeltaPixel;
                g.DrawLine(pen, x1, 0, x1, height);
                g.DrawLine(pen, x2, 0, x2, height);
                g.DrawLine(pen, 0, y1, width, y1);
                g.DrawLine(pen, 0, y2, width, y2);
            }
        }

        /// <summary>
        /// ヒストグラムの窓を描く
        /// </summary>
        public void DrawHistogramArea(Graphics g)
        {
            float x1 = ToPixelX(Data.HistogramX1UI);
            float x2 = ToPixelX(Data.HistogramX2UI);
            // The histogram Y limits are multiplied by 1000 to reach the unit that ToPixelY
            // expects from YTop.
            float y1 = ToPixelY(Data.HistogramY1 * 1000.0);
            float y2 = ToPixelY(Data.HistogramY2 * 1000.0);
            using (var pen = new Pen(Scope.ToColor(Channel)) { DashStyle = DashStyle.Dash })
            {
                // Min and Abs normalize the corners, so the rectangle is the same whichever of
                // X1/X2 or Y1/Y2 is larger.
                g.DrawRectangle(pen, Math.Min(x1, x2), Math.Min(y1, y2), Math.Abs(x2 - x1), Math.Abs(y2 - y1));
            }
        }

        /// <summary>
        /// 振幅時間軸測定のアイの境界(クロスからのオフセットと幅)を描く
        /// </summary>
        public void DrawMeasurementArea(Graphics g, Scope.ReferenceEqualizer equalized)
        {
            int height = Scope.SamplingDataSize.Height;
            // The boundaries are already in pixels, so no conversion is needed; the right line is
            // the left offset plus the width.
            int left = Data.EyeBoundaryOffsetFromCrossingPixels;
            int right = left + Data.EyeBoundaryWidthPixels;
            Color color = ColorCalculater[equalized].LightColor;
            using (var pen = new Pen(color) { DashStyle = DashStyle.Dot })
            {
                g.DrawLine(pen, left, 0, left, height);
                g.DrawLine(pen, right, 0, right, height);
            }
        }

        /// <summary>
        /// チャンネルの情報(名前とスケール)を描く
        /// </summary>
        /// <param name="g">描画先</param>
        /// <param name="font">フォント</param>
        /// <param name="width">描画領域の幅</param>
        /// <param name="height">描画領域の高さ</param>
        /// <param name="equalized">表示している波形</param>
        /// <param name="single">1チャンネルだけ表示しているか</param>
        public void DrawChannelInformation(Graphics g, Font font, float width, float height, Scope.ReferenceEqualizer equalized, bool single)
        {
            if (!Data[Channel].Exist || !Data[Channel].Enabled)
            {
                return;
            }
            string unit = Data[Channel].IsOptical ? "uW" : "mV";
            string text = string.Format("Ch{0}{1} {2}{3}/div", Channel, equalized == Scope.ReferenceEqualizer.On ? " (EQ)" : string.Empty,
                Data[Channel].UIScale.ToString("0.0"), unit);
            // With several channels shown, each label gets its own line counted from the bottom.
            // With four channels in ChannelArray and (int)Channel 1, y = height − 3 font heights;
            // a single channel is drawn at the top.
            int line = single ? 0 : (int)Channel;
            float y = height - (Scope.ChannelArray.Length - line) * font.GetHeight(g);
            using (var brush = new SolidBrush(Scope.ToColor(Channel)))
            {
                g.DrawString(text, font, brush, 0, single ? 0 : y);
            }
        }
        #endregion
    }
}
