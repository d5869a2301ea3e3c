using System.Drawing;

namespace ApplicationWaveForm
{
    /// <summary>
    /// Shortens a text (a file path) with "..." until it fits a width: DebugForm shows the divide-ratio data file this way.
    /// </summary>
    internal static class Ellipsis
    {
        public const string EllipsisChars = "...";

        public enum EllipsisFormat
        {
            None = 0,
            End = 1,     // "C:\data\fi..."
            Start = 2,   // "...\data\file.txt"
            Middle = 3,  // "C:\da...file.txt"
        }

        public static string Trimming(string text, Graphics graphics, Font font, int width, EllipsisFormat format)
        {
            if (string.IsNullOrEmpty(text) || format == EllipsisFormat.None || Fits(text, graphics, font, width)) return text;

            // keep as many characters as fit, removed at the end, at the start or around the middle
            for (int keep = text.Length - 1; keep > 0; keep--)
            {
                string candidate;
                switch (format)
                {
                    case EllipsisFormat.End:
                        candidate = text.Substring(0, keep) + EllipsisChars;
                        break;
                    case EllipsisFormat.Start:
                        candidate = EllipsisChars + text.Substring(text.Length - keep);
                        break;
                    default:
                        int head = (keep + 1) / 2;
                        candidate = text.Substring(0, head) + EllipsisChars + text.Substring(text.Length - (keep - head));
                        break;
                }
                if (Fits(candidate, graphics, font, width)) return candidate;
            }
            return EllipsisChars;
        }

        private static bool Fits(string text, Graphics graphics, Font font, int width)
        {
            return graphics.MeasureString(text, font).Width <= width;
        }
    }
}
