/*
 * Builds a fixed panel of bold labels showing the mask test results and settings for one channel.
 * Value labels are exposed through the interface properties so other code can write their text,
 * and captions and units are created once and kept only in Controls. Setting CurrentChannel
 * rewrites the title text. ChannelColor is drawn by the title's Paint handler through the base
 * class, and only once RefreshPaintChannel invalidates the title.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// 測定画面でアクティブチャンネルのマスクテストの結果を表示するコントロールクラス
    /// (値は MeasurementFunctions.DoUpdateMaskTest が書きます)
    /// </summary>
    internal class MeasurementMaskTest : MeasurementViewBase, IMeasurementMaskTestResultLabels, IMeasurementMaskTestSettingLabels, IChannelColorView
    {
        private Scope.Channel _CurrentChannel;
        private Color _ChannelColor;

        public MeasurementMaskTest()
        {
            InitializeComponent();
            // Clicking the panel does not give it focus.
            this.SetStyle(ControlStyles.Selectable, false);
            // AddLabel makes every label Transparent, so these two take the panel's own back color
            // instead.
            this.labelTitle.BackColor = this.BackColor;
            this.labelRestrictionEnabled.BackColor = this.BackColor;
        }

        // 測定結果の種類
        public override Scope.MeasurementType GetResultType()
        {
            return Scope.MeasurementType.MaskTest;
        }

        #region IMeasurementMaskTestResultLabels, IMeasurementMaskTestSettingLabels

        /// <summary>
        /// These return the value labels created in InitializeComponent; callers set their Text,
        /// and this class never changes it after creation.
        /// </summary>
        public Label TotalFailedSamples { get { return this.valueTotalFailedSamples; } }
        public Label TopMaskFailedSamples { get { return this.valueTopMaskFailedSamples; } }
        public Label CenterMaskFailedSamples { get { return this.valueCenterMaskFailedSamples; } }
        public Label BottomMaskFailedSamples { get { return this.valueBottomMaskFailedSamples; } }
        public Label MaskMargin { get { return this.valueMaskMargin; } }
        public Label TotalSamples { get { return this.valueTotalSamples; } }
        public Label TotalWaveforms { get { return this.valueTotalWaveforms; } }
        public Label MaskName { get { return this.labelCurrentMaskName; } }
        public Label RestrictionEnabled { get { return this.labelRestrictionEnabled; } }

        #endregion

        #region IChannelColorView member

        /// <summary>
        /// 現在のChannel
        /// </summary>
        public Scope.Channel CurrentChannel
        {
            get { return this._CurrentChannel; }
            set
            {
                this._CurrentChannel = value;
                // The title uses the enum's ToString, so the text shows the member name of the
                // channel.
                this.labelTitle.Text = "Mask Test - Channel " + value.ToString();
            }
        }

        /// <summary>
        /// 現在のChannelの色
        /// </summary>
        public Color ChannelColor
        {
            get { return this._ChannelColor; }
            // Setting the color does not repaint; call RefreshPaintChannel afterwards so
            // labelTitle_Paint draws with the new color.
            set { this._ChannelColor = value; }
        }

        /// <summary>
        /// チャネルの色の変更を描画に反映
        /// </summary>
        public void RefreshPaintChannel()
        {
            this.labelTitle.Invalidate();
        }

        #endregion

        private void labelTitle_Paint(object sender, PaintEventArgs e)
        {
            // The base class helper paints the title using the current ChannelColor.
            base.MeasurementViewBase_labelTitle_Paint(this.labelTitle, e, this.ChannelColor);
        }

        #region Framework generated code

        private Label labelTitle;
        private Label labelRestrictionEnabled;
        private Label labelCurrentMaskName;
        private Label valueTotalSamples;
        private Label valueTotalWaveforms;
        private Label valueMaskMargin;
        private Label valueTotalFailedSamples;
        private Label valueTopMaskFailedSamples;
        private Label valueCenterMaskFailedSamples;
        private Label valueBottomMaskFailedSamples;

        /// <summary>
        /// The layout has columns of captions at x 10, values at x 153 and 90 wide, ending at x 243
        /// where the units begin, and Top/Center/Bottom counts at x 300 and 360. Value labels start
        /// as "N/A" and the mask name starts empty.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.labelTitle = AddLabel("labelTitle", 10, -2, 180, "Mask Test", ContentAlignment.MiddleLeft);
            this.labelTitle.AutoSize = true;
            this.labelTitle.Paint += new PaintEventHandler(this.labelTitle_Paint);
            this.labelRestrictionEnabled = AddLabel("labelRestrictionEnabled", 200, -2, 136, "*Restriction Enabled", ContentAlignment.MiddleLeft);
            AddLabel("labelTotalSamples", 10, 18, 143, "Total Samples", ContentAlignment.MiddleLeft);
            AddLabel("labelTotalWaveforms", 10, 35, 143, "Total Waveforms", ContentAlignment.MiddleLeft);
            AddLabel("labelMaskMargin", 10, 52, 143, "Mask Margin", ContentAlignment.MiddleLeft);
            AddLabel("labelTotalFailedSamples", 10, 69, 143, "Total Failed Samples", ContentAlignment.MiddleLeft);
            AddLabel("labelCurrentMask", 10, 86, 94, "Current Mask", ContentAlignment.MiddleLeft);
            this.valueTotalSamples = AddLabel("valueTotalSamples", 153, 18, 90, "N/A", ContentAlignment.MiddleRight);
            this.valueTotalWaveforms = AddLabel("valueTotalWaveforms", 153, 35, 90, "N/A", ContentAlignment.MiddleRight);
            this.valueMaskMargin = AddLabel("valueMaskMargin", 153, 52, 90, "N/A", ContentAlignment.MiddleRight);
            this.valueTotalFailedSamples = AddLabel("valueTotalFailedSamples", 153, 69, 90, "N/A", ContentAlignment.MiddleRight);
            this.labelCurrentMaskName = AddLabel("labelCurrentMaskName", 150, 86, 143, "", ContentAlignment.MiddleLeft);
            AddLabel("labelTotalWaveformsUnit", 243, 35, 50, "wfms", ContentAlignment.MiddleLeft);
            AddLabel("labelMaskMarginUnit", 243, 52, 24, "%", ContentAlignment.MiddleLeft);
            AddLabel("labelTopMaskFailedSamples", 300, 18, 60, "Top", ContentAlignment.MiddleLeft);
            AddLabel("labelCenterMaskFailedSamples", 300, 35, 60, "Center", ContentAlignment.MiddleLeft);
            AddLabel("labelBottomMaskFailedSamples", 300, 52, 60, "Bottom", ContentAlignment.MiddleLeft);
            this.valueTopMaskFailedSamples = AddLabel("valueTopMaskFailedSamples", 360, 18, 70, "N/A", ContentAlignment.MiddleRight);
            this.valueCenterMaskFailedSamples = AddLabel("valueCenterMaskFailedSamples", 360, 35, 70, "N/A", ContentAlignment.MiddleRight);
            this.valueBottomMaskFailedSamples = AddLabel("valueBottomMaskFailedSamples", 360, 52, 70, "N/A", ContentAlignment.MiddleRight);
            this.Margin = new Padding(0);
            this.Name = "MeasurementMaskTest";
            this.Size = new Size(633, 112);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Every label is Arial 13 pixels bold, 17 high and transparent, and is added to Controls.
        /// A name starting with "value" also gets a 3D border, which sets value fields apart from
        /// captions, so the name given also sets the look.
        /// </summary>
        private Label AddLabel(string name, int x, int y, int width, string text, ContentAlignment align)
        {
            var label = new Label();
            label.BackColor = Color.Transparent;
            label.Font = new Font("Arial", 13F, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(0)));
            label.Location = new Point(x, y);
            label.Margin = new Padding(0, 3, 0, 0);
            label.Name = name;
            label.Size = new Size(width, 17);
            label.Text = text;
            label.TextAlign = align;
            if (name.StartsWith("value"))
            {
                label.BorderStyle = BorderStyle.Fixed3D;
            }
            this.Controls.Add(label);
            return label;
        }

        #endregion
    }
}
