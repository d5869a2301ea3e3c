// Stand-in for the chart renderer library GraphLib (WF_GraphLib, a LightningChart/SharpDX chart control), which is
// outside code that no registry serves. Only the members the program calls. The stand-in keeps no series and draws
// nothing of its own: ExportToBmp gives the chart area as a bitmap filled with its background colour.
using System;
using System.Drawing;

namespace GraphLib
{
    /// <summary>
    /// Chart control (stand-in).
    /// </summary>
    public class Chart : IDisposable
    {
        public Chart()
        {
            Dispatcher = new ChartDispatcher();
            BackColor = Color.Black;
        }

        /// <summary>Runs work on the chart's thread (here: the caller's thread).</summary>
        public ChartDispatcher Dispatcher { get; private set; }

        /// <summary>Background of the exported image.</summary>
        public Color BackColor { get; set; }

        /// <summary>Renders the chart into a new bitmap of the given size.</summary>
        public Image ExportToBmp(int width, int height)
        {
            var bitmap = new Bitmap(Math.Max(width, 1), Math.Max(height, 1));
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(BackColor);
            }
            return bitmap;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Chart dispatcher (stand-in): invokes synchronously.
    /// </summary>
    public class ChartDispatcher
    {
        public object Invoke(Delegate method, params object[] args)
        {
            return method.DynamicInvoke(args);
        }
    }
}
