/*
 * Shows marker cursor readings in a grid: one X column and Y columns for channels A to D, each
 * with rows for cursor 1, cursor 2 and their difference. It reports its result type as Marker. The
 * constructor builds per-channel maps to the designer labels, so callers can fill a column by
 * channel. OnPaint draws small cursor and delta glyphs placed relative to the value labels, so
 * moving a label in the designer also moves its glyph.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    internal partial class MeasurementMarker
        : MeasurementViewBase
    {
        #region

        public
            MeasurementMarker()
        {
            // This must run first, because the dictionaries below store the label instances it
            // creates; built earlier, they would hold nulls.
            InitializeComponent();

            // Turning off Selectable means the panel cannot be selected and so does not take
            // focus.
            SetStyle(ControlStyles.Selectable, false);
            labelTitle.BackColor = BackColor;

            // Each of the four maps pairs every channel with one label from the same grid column,
            // so each map has exactly four entries.
            ChannelUnits = new Dictionary<Scope.Channel, Label>()
            {{Scope.Channel.A, labelChAYUnit}, {Scope.Channel.B, labelChBYUnit}, {Scope.Channel.C, labelChCYUnit}, {Scope.Channel.D, labelChDYUnit}};

            ChannelY1Values = new Dictionary<Scope.Channel, Label>()
            {{Scope.Channel.A, valueChAY1}, {Scope.Channel.B, valueChBY1}, {Scope.Channel.C, valueChCY1}, {Scope.Channel.D, valueChDY1}};

            ChannelY2Values = new Dictionary<Scope.Channel, Label>()
            {{Scope.Channel.A, valueChAY2}, {Scope.Channel.B, valueChBY2}, {Scope.Channel.C, valueChCY2}, {Scope.Channel.D, valueChDY2}};

            ChannelYDeltaValues = new Dictionary<Scope.Channel, Label>()
            {{Scope.Channel.A, valueChAYDelta}, {Scope.Channel.B, valueChBYDelta}, {Scope.Channel.C, valueChCYDelta}, {Scope.Channel.D, valueChDYDelta}};
        }

        /// <summary>
        /// The setter is private because each map is built once in the constructor; callers change
        /// the label contents, not which label belongs to which channel.
        /// </summary>
        public Dictionary<Scope.Channel, Label> ChannelUnits
        {
            get;
            private set;
        }

        public Dictionary<Scope.Channel, Label> ChannelY1Values
        {
            get;
            private set;
        }

        public Dictionary<Scope.Channel, Label> ChannelY2Values
        {
            get;
            private set;
        }

        public Dictionary<Scope.Channel, Label> ChannelYDeltaValues
        {
            get;
            private set;
        }

        #endregion

        #region Implementation of MeasurementViewBase

        public override Scope.MeasurementType GetResultType()
        {
            return Scope.MeasurementType.Marker;
        }

        #endregion

        protected
            override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The pen is disposed in the finally block even if a draw call throws.
            var pen = new Pen(Color.OrangeRed);
            try
            {
                pen.Width = 2f;
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

                var pTempX = valueX1.Location;
                var pTempY = valueChAY1.Location;
                // Example: valueX1 sits at (128,32), so the glyph center is (115,40) and the
                // vertical tick spans y 33 to 47. valueChAY1 sits at (310,32), which gives a
                // horizontal tick from x 290 to 304 at y 40.
                var offset = new Size(-13, 8);
                pTempX += offset;
                pTempY += offset;

                // Draw 'x' cursor 1
                e.Graphics.DrawLine(pen, pTempX.X, pTempX.Y - 7, pTempX.X, pTempX.Y + 7);
                e.Graphics.DrawLine(pen, pTempY.X - 7, pTempY.Y, pTempY.X + 7, pTempY.Y);

                // Cursor 2 is drawn dashed so it differs from the solid cursor 1; the style is set
                // back to solid before the triangles.
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                pTempX = valueX2.Location;
                pTempY = valueChAY2.Location;
                pTempX += offset;
                pTempY += offset;
                // Draw 'x' cursor 2
                e.Graphics.DrawLine(pen, pTempX.X, pTempX.Y - 7, pTempX.X, pTempX.Y + 7);
                e.Graphics.DrawLine(pen, pTempY.X - 7, pTempY.Y, pTempY.X + 7, pTempY.Y);
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

                pTempX = valueXDelta.Location;
                pTempY = valueChAYDelta.Location;
                pTempX += offset;
                pTempY += offset;

                // Delta triangle
                e.Graphics.DrawLine(pen, pTempX.X, pTempX.Y - 5, pTempX.X - 5, pTempX.Y + 5);
                e.Graphics.DrawLine(pen, pTempX.X - 5, pTempX.Y + 5, pTempX.X + 5, pTempX.Y + 5);
                e.Graphics.DrawLine(pen, pTempX.X, pTempX.Y - 5, pTempX.X + 5, pTempX.Y + 5);

                e.Graphics.DrawLine(pen, pTempY.X, pTempY.Y - 5, pTempY.X - 5, pTempY.Y + 5);
                e.Graphics.DrawLine(pen, pTempY.X - 5, pTempY.Y + 5, pTempY.X + 5, pTempY.Y + 5);
                e.Graphics.DrawLine(pen, pTempY.X, pTempY.Y - 5, pTempY.X + 5, pTempY.Y + 5);
            }
            finally
            {
                if (pen != null)
                    ((IDisposable) pen).Dispose();
            }
        }
    }
}
