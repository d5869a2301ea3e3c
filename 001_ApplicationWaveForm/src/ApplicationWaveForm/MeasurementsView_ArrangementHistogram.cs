/*
 * Shows up to eight measurement rows (name, channel letter, current value, unit) next to a
 * histogram panel with mean, std dev, peak-to-peak and hits for one channel. The constructor
 * groups the designer labels into row lists and per-column lists. It also hands the four red PAM4
 * warning labels and the corrected-state header to fields inherited from
 * MeasurementAmplitudeTimeBase. Painting draws a two-tone divider between the two panels and
 * colors the histogram title with ChannelColor, which only shows after RefreshPaintChannel
 * invalidates that title.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    internal partial class MeasurementAmplitudeTimeHistogram : MeasurementAmplitudeTimeBase, IMeasurementHistogramLabels, IChannelColorView
    {
        public MeasurementAmplitudeTimeHistogram()
        {
            InitializeComponent();

            // Each inner list is one display row in the order name, channel, current value, unit.
            // Row i lines up with index i of each column list below, so all lists must keep the
            // same order.
            controlList = new List<List<Control>>() {
                new List<Control>() { labelMeas1, labelChannel1, valueCurrent1, labelUnit1 },
                new List<Control>() { labelMeas2, labelChannel2, valueCurrent2, labelUnit2 },
                new List<Control>() { labelMeas3, labelChannel3, valueCurrent3, labelUnit3 },
                new List<Control>() { labelMeas4, labelChannel4, valueCurrent4, labelUnit4 },
                new List<Control>() { labelMeas5, labelChannel5, valueCurrent5, labelUnit5 },
                new List<Control>() { labelMeas6, labelChannel6, valueCurrent6, labelUnit6 },
                new List<Control>() { labelMeas7, labelChannel7, valueCurrent7, labelUnit7 },
                new List<Control>() { labelMeas8, labelChannel8, valueCurrent8, labelUnit8 } };

            nameControlList = new List<Control>() { labelMeas1, labelMeas2, labelMeas3, labelMeas4, labelMeas5, labelMeas6, labelMeas7, labelMeas8 };

            iconControlList = new List<Control>() { labelIcon1, labelIcon2, labelIcon3, labelIcon4, labelIcon5, labelIcon6, labelIcon7, labelIcon8 };
            correctedControlList = new List<Control>() { labelCorrected1, labelCorrected2, labelCorrected3, labelCorrected4, labelCorrected5, labelCorrected6, labelCorrected7, labelCorrected8 };
            channelControlList = new List<Control>() { labelChannel1, labelChannel2, labelChannel3, labelChannel4, labelChannel5, labelChannel6, labelChannel7, labelChannel8 };
            unitControlList = new List<Control>() { labelUnit1, labelUnit2, labelUnit3, labelUnit4, labelUnit5, labelUnit6, labelUnit7, labelUnit8 };

            currentControlList = new List<Label>() { valueCurrent1, valueCurrent2, valueCurrent3, valueCurrent4, valueCurrent5, valueCurrent6, valueCurrent7, valueCurrent8 };
            // These stay empty because this layout has only a current-value column per row, with
            // no average, max, min or std dev cells.
            averageControlList = new List<Label>();
            maxControlList = new List<Label>();
            minControlList = new List<Label>();
            stdDevControlList = new List<Label>();

            labelBaseQEye1 = labelQEye1;
            labelBaseQEye2 = labelQEye2;
            labelBaseQEye3 = labelQEye3;
            labelBaseQEye4 = labelQEye4;

            labelCorrectedHeader = labelCorrectedState;

            // The designer gives each icon label the placeholder text "Icon". Clearing it here
            // keeps the placeholder from ever being shown.
            iconControlList.ForEach(control => control.Text = "");
            // Both titles are Transparent in the designer; they take the control's own BackColor
            // instead.
            labelTitle.BackColor = BackColor;
            labelHistTitle.BackColor = BackColor;
        }
        public override Scope.MeasurementType GetResultType()
        {
            return Scope.MeasurementType.AmplitudeTimeHistogram;
        }
        #region Label Properties
        public Label Mean { get { return valueMean; } }
        public Label StdDev { get { return valueStdDev; } }
        public Label PeakToPeak { get { return valuePP; } }
        public Label Hits { get { return valueHits; } }
        #endregion
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The grey line and the lighter line one pixel to its right form an etched divider at
            // x=332/333. With the designer height of 186, the lines run from y=7 to y=183.
            using (Pen pen1 = new Pen(Color.FromArgb(140, 140, 140)), pen2 = new Pen(Color.FromArgb(240, 240, 240)))
            {
                e.Graphics.DrawLine(pen1, new Point(332, 7), new Point(332, Height - 3));
                e.Graphics.DrawLine(pen2, new Point(333, 7), new Point(333, Height - 3));
            }
        }
        private Scope.Channel _CurrentChannel;
        public Scope.Channel CurrentChannel
        {
            get { return _CurrentChannel; }
            set
            {
                _CurrentChannel = value;
                // Values other than A to D update only the stored channel and leave the title text
                // unchanged.
                switch (value)
                {
                    case Scope.Channel.A:
                        labelHistTitle.Text = "Histogram - Channel A";
                        break;
                    case Scope.Channel.B:
                        labelHistTitle.Text = "Histogram - Channel B";
                        break;
                    case Scope.Channel.C:
                        labelHistTitle.Text = "Histogram - Channel C";
                        break;
                    case Scope.Channel.D:
                        labelHistTitle.Text = "Histogram - Channel D";
                        break;
                }
            }
        }
        private Color _ChannelColor;
        public Color ChannelColor
        {
            get { return _ChannelColor; }
            // Storing the color does not repaint anything; callers follow with
            // RefreshPaintChannel.
            set { _ChannelColor = value; }
        }
        public void RefreshPaintChannel()
        {
            // Only the histogram title is invalidated, since its Paint handler is the one that
            // reads ChannelColor.
            labelHistTitle.Invalidate();
        }
        private void MeasurementAmplitudeTimeHistogram_Paint(object sender, PaintEventArgs e)
        {
            MeasurementAmplitudeTimeBase_NameLine_Paint(sender, e);
        }
        private void labelHistTitle_Paint(object sender, PaintEventArgs e)
        {
            // The title is painted through the base helper using the current ChannelColor.
            MeasurementViewBase_labelTitle_Paint(labelHistTitle, e, ChannelColor);
        }
    }
}
