/*
 * Provides the base for a table-like measurement result panel in which each row has a name, an
 * icon, a status or correction mark, a channel label, a unit and five value labels (average,
 * current, max, min, std dev). The rows are held in parallel lists that share one index, so every
 * setter and getter takes a row index and ignores or rejects any index outside the list it
 * touches. Callers fill rows through the setters and read the value labels back through the Get
 * methods. The paint handler draws separator lines using the name and current lists, and
 * UpdateControlOrder switches which overlapping labels lie on top.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace ApplicationWaveForm
{
    public class MeasurementAmplitudeTimeBase : MeasurementViewBase
    {
        /// <summary>
        /// One control group per row; SetItemVisibled shows or hides a whole group at once, so
        /// entry i must match row i of the other lists.
        /// </summary>
        protected List<List<Control>> controlList;
        protected List<Control> nameControlList;
        protected List<Control> iconControlList;
        protected List<Control> correctedControlList;
        protected List<Control> channelControlList;
        protected List<Control> unitControlList;
        protected List<Label> averageControlList;
        protected List<Label> currentControlList;
        protected List<Label> maxControlList;
        protected List<Label> minControlList;
        protected List<Label> stdDevControlList;

        protected Label labelBaseQEye1;
        protected Label labelBaseQEye2;
        protected Label labelBaseQEye3;
        protected Label labelBaseQEye4;

        protected Label labelCorrectedHeader;

        private IContainer components;

        /// <summary>
        /// Row count is taken from the name list, so the other lists must hold at least this many
        /// entries for the paint loop to index them.
        /// </summary>
        public int Count { get { return nameControlList.Count; } }

        public MeasurementAmplitudeTimeBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// For each row, draws a grey line along the top edge of the name label and a white line
        /// along its bottom edge, both ending one pixel left of the current-value label. For
        /// example, a name label at (10,20) with height 18 and the current label at Left 120 gives
        /// grey (10,20)-(119,20) and white (10,37)-(119,37).
        /// </summary>
        protected void MeasurementAmplitudeTimeBase_NameLine_Paint(object sender, PaintEventArgs e)
        {
            using (Pen pen1 = new Pen(Color.FromArgb(160, 160, 160)))
            {
                for (Int32 index = 0; index < this.Count; index++)
                {
                    Control labelName = this.nameControlList[index];
                    Control labelCurrent = this.currentControlList[index];
                    // The first hidden row ends all drawing, so rows after it get no lines even if
                    // they are visible.
                    if (!labelName.Visible)
                        return;

                    Point pointStart = labelName.Location;
                    Point pointEnd = new Point(labelCurrent.Left - 1, pointStart.Y);

                    e.Graphics.DrawLine(pen1, pointStart, pointEnd);

                    pointStart.Y += (labelName.Height - 1);
                    pointEnd.Y = pointStart.Y;

                    e.Graphics.DrawLine(System.Drawing.Pens.White, pointStart, pointEnd);
                }
            }
        }

        public override void SetResultHeightTypeState(Scope.ResultAreaSizeType heightType)
        {
            // Only Disp4 and Disp8 are accepted; any other size falls back to Disp4.
            if (heightType != Scope.ResultAreaSizeType.Disp4 && heightType != Scope.ResultAreaSizeType.Disp8)
                heightType = Scope.ResultAreaSizeType.Disp4;

            ResultHeightTypeState = heightType;
        }

        public void SetName(int index, string name)
        {
            if (index < 0 || index >= nameControlList.Count)
                return;

            nameControlList[index].Text = name;
        }

        public void SetCorrectedEnabled(int index, bool enabled)
        {
            if (index < 0 || index >= correctedControlList.Count)
                return;

            this.correctedControlList[index].Visible = enabled;
            // Bringing the label forward keeps it above other controls overlapping the same spot.
            if (enabled)
                this.correctedControlList[index].BringToFront();
        }

        public void SetStatusText(int index, string text)
        {
            // The status text is written into the correction label of the row.
            if (index < 0 || index >= correctedControlList.Count)
                return;

            correctedControlList[index].Text = text;
        }

        public void SetStatusTextColor(int index, Color color)
        {
            if (index < 0 || index >= correctedControlList.Count)
                return;

            correctedControlList[index].ForeColor = color;
        }

        public void SetStatusIcon(int index, Image icon)
        {
            if (index < 0 || index >= iconControlList.Count)
                return;

            iconControlList[index].BackgroundImage = icon;
            // A null image hides the icon, so passing null clears the row's status icon.
            bool visibled = icon != null;
            iconControlList[index].Visible = visibled;
            if (visibled)
                iconControlList[index].BringToFront();
        }

        public void SetChannel(int index, Scope.Channel channel, Scope.ReferenceEqualizer equalized)
        {
            if (index < 0 || index >= channelControlList.Count)
                return;

            channelControlList[index].Text = channel.ToString();
        }
        
        public void SetUnit(int index, string unit)
        {
            if (index < 0 || index >= unitControlList.Count)
                return;

            unitControlList[index].Text = unit;
        }

        public virtual void SetItemVisibled(int index, bool visibled)
        {
            if (index < 0 || index >= controlList.Count)
                return;

            foreach (var item in controlList[index])
            {
                item.Visible = visibled;
            }

            // Also hides the correction label and icon when hiding a row, since
            // SetCorrectionEnabled and SetStatusIcon can have shown them independently of the row
            // group.
            if (visibled == false)
            {
                this.correctedControlList[index].Visible = false;
                this.iconControlList[index].Visible = false;
            }
        }

        /// <summary>
        /// Shows a legend for the *1 and *2 marks that appear in rows; any state other than the
        /// three listed hides the legend.
        /// </summary>
        public void SetCorrectionHeaderVisible(Scope.CorrectionTextState state)
        {
            switch (state)
            {
                case Scope.CorrectionTextState.Both:
                    this.labelCorrectedHeader.Visible = true;
                    this.labelCorrectedHeader.Text = "*1:Corrected  *2:Fixed";
                    break;
                case Scope.CorrectionTextState.Corrected:
                    this.labelCorrectedHeader.Visible = true;
                    this.labelCorrectedHeader.Text = "*1:Corrected";
                    break;
                case Scope.CorrectionTextState.Fixed:
                    this.labelCorrectedHeader.Visible = true;
                    this.labelCorrectedHeader.Text = "*2:Fixed";
                    break;
                default:
                    this.labelCorrectedHeader.Visible = false;
                    break;
            }
        }

        public void SetAreaMarkerEnabled(int index, bool enabled)
        {
            if (index < 0 || index >= nameControlList.Count)
                return;

            // A blue name marks a row with its area marker enabled; black is the normal colour.
            nameControlList[index].ForeColor = enabled ? Color.Blue : Color.Black;
        }

        /// <summary>
        /// In capture mode, channel labels go on top and the status, icon and legend labels go
        /// underneath; otherwise the order is reversed. Because each list is processed in order,
        /// the last control of a list ends up topmost among its siblings.
        /// </summary>
        public void UpdateControlOrder(bool isCaptureMode)
        {
            if (isCaptureMode)
            {
                this.channelControlList.ForEach((channellabel) => channellabel.BringToFront());
                this.correctedControlList.ForEach((corrected) => corrected.SendToBack());
                this.iconControlList.ForEach((iconcontrol) => iconcontrol.SendToBack());
                this.labelCorrectedHeader.SendToBack();
            }
            else
            {
                this.channelControlList.ForEach((channellabel) => channellabel.SendToBack());
                this.correctedControlList.ForEach((corrected) => corrected.BringToFront());
                this.iconControlList.ForEach((iconcontrol) => iconcontrol.BringToFront());
                this.labelCorrectedHeader.BringToFront();
            }
        }
        
        public void ForEachName(Action<Control> action)
        {
            nameControlList.ForEach(action);
        }

        public void ForEachIconLabel(Action<Control> action)
        {
            // Returns quietly when the icon list has not been assigned.
            if (iconControlList == null)
                return;

            iconControlList.ForEach(action);
        }

        public Label QEye1
        {
            get { return labelBaseQEye1; }
        }
        
        public Label QEye2
        {
            get { return labelBaseQEye2; }
        }

        public Label QEye3
        {
            get { return labelBaseQEye3; }
        }

        public Label QEye4
        {
            get { return labelBaseQEye4; }
        }

        /// <summary>
        /// Each value getter returns null for an index out of range, so callers must check the
        /// result before use.
        /// </summary>
        public virtual Label GetAverage(int index)
        {
            if (index < 0 || index >= this.averageControlList.Count)
                return null;

            return this.averageControlList[index];
        }
        
        public virtual Label GetCurrent(int index)
        {
            if (index < 0 || index >= this.currentControlList.Count)
                return null;

            return this.currentControlList[index];
        }

        public virtual Label GetMax(int index)
        {
            if (index < 0 || index >= this.maxControlList.Count)
                return null;

            return this.maxControlList[index];
        }

        public virtual Label GetMin(int index)
        {
            if (index < 0 || index >= this.minControlList.Count)
                return null;

            return this.minControlList[index];
        }

        
        public virtual Label GetStdDev(int index)
        {
            if (index < 0 || index >= this.stdDevControlList.Count)
                return null;

            return this.stdDevControlList[index];
        }

        /// <summary>
        /// The component container is released only on an explicit dispose, before the base class
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = AutoScaleMode.None;
            this.Name = "MeasurementAmplitudeTimeBase";
            this.ResumeLayout(false);
        }
    }
}
