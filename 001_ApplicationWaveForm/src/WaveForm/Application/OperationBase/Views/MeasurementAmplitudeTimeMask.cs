/*
 * Shows amplitude/time mask test results: up to eight measurement rows on the left, and mask test
 * totals and the current mask name on the right, separated by a drawn divider. The constructor
 * groups the designer's labels into row and column lists and hands over the eye and corrected
 * header labels. The interface properties expose the right-hand value labels. Top, center and
 * bottom failed samples, hit type and hit threshold return null, so callers see no label for them.
 * Setting CurrentChannel retitles the mask heading, and that heading's paint handler draws with
 * ChannelColor.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// 測定画面で振幅時間マスクテストの結果を表示するコントロールクラス
    /// </summary>
    internal partial class MeasurementAmplitudeTimeMask : MeasurementAmplitudeTimeBase, IMeasurementMaskTestResultLabels, IMeasurementMaskTestSettingLabels, IChannelColorView
    {
        #region プロパティ

        /// <summary>
        /// InitializeComponent must run before any list is filled, because each list stores
        /// references to the labels it creates; built earlier, the lists would hold nulls.
        /// </summary>
        public MeasurementAmplitudeTimeMask()
        {
            this.InitializeComponent();

            // 表示切り替え対象コントロールのリスト
            this.controlList = new System.Collections.Generic.List<System.Collections.Generic.List<Control>>() {
                new System.Collections.Generic.List<Control>(){ this.labelMeas1, this.labelChannel1, this.valueCurrent1, this.labelUnit1 },
                new System.Collections.Generic.List<Control>(){ this.labelMeas2, this.labelChannel2, this.valueCurrent2, this.labelUnit2 },
                new System.Collections.Generic.List<Control>(){ this.labelMeas3, this.labelChannel3, this.valueCurrent3, this.labelUnit3 },
                new System.Collections.Generic.List<Control>(){ this.labelMeas4, this.labelChannel4, this.valueCurrent4, this.labelUnit4 },
                new System.Collections.Generic.List<Control>(){ this.labelMeas5, this.labelChannel5, this.valueCurrent5, this.labelUnit5 },
                new System.Collections.Generic.List<Control>(){ this.labelMeas6, this.labelChannel6, this.valueCurrent6, this.labelUnit6 },
                new System.Collections.Generic.List<Control>(){ this.labelMeas7, this.labelChannel7, this.valueCurrent7, this.labelUnit7 },
                new System.Collections.Generic.List<Control>(){ this.labelMeas8, this.labelChannel8, this.valueCurrent8, this.labelUnit8 }
            };

            // 表示切り替え対象コントロールのリスト
            this.nameControlList = new System.Collections.Generic.List<Control>() { this.labelMeas1, this.labelMeas2, this.labelMeas3, this.labelMeas4, this.labelMeas5, this.labelMeas6, this.labelMeas7, this.labelMeas8 };

            // 表示切り替え対象コントロールのリスト
            this.iconControlList = new System.Collections.Generic.List<Control>(){
                this.labelIcon1, this.labelIcon2, this.labelIcon3, this.labelIcon4,
                this.labelIcon5, this.labelIcon6, this.labelIcon7, this.labelIcon8
            };

            // Correctedラベルの表示対象リスト
            this.correctedControlList = new System.Collections.Generic.List<Control>() {
                this.labelCorrected1, this.labelCorrected2, this.labelCorrected3, this.labelCorrected4,
                this.labelCorrected5, this.labelCorrected6, this.labelCorrected7, this.labelCorrected8
            };

            // Channelラベルの表示対象リスト
            this.channelControlList = new System.Collections.Generic.List<Control>() {
                this.labelChannel1, this.labelChannel2, this.labelChannel3, this.labelChannel4,
                this.labelChannel5, this.labelChannel6, this.labelChannel7, this.labelChannel8
            };

            // Unitラベルの表示対象リスト
            this.unitControlList = new System.Collections.Generic.List<Control>() {
                this.labelUnit1, this.labelUnit2, this.labelUnit3, this.labelUnit4,
                this.labelUnit5, this.labelUnit6, this.labelUnit7, this.labelUnit8
            };

            // 値を表示するラベルのリスト
            this.currentControlList = new System.Collections.Generic.List<Label>() {
                this.valueCurrent1, this.valueCurrent2, this.valueCurrent3, this.valueCurrent4,
                this.valueCurrent5, this.valueCurrent6, this.valueCurrent7, this.valueCurrent8
            };

            // 値を表示しないラベルのリスト
            this.averageControlList = new System.Collections.Generic.List<Label>();

            // 値を表示しないラベルのリスト
            this.maxControlList = new System.Collections.Generic.List<Label>();

            // 値を表示しないラベルのリスト
            this.minControlList = new System.Collections.Generic.List<Label>();

            // 値を表示しないラベルのリスト
            this.stdDevControlList = new System.Collections.Generic.List<Label>();

            // PAM4のEye計測用ラベル
            this.labelBaseQEye1 = this.labelQEye1;
            // The four eye labels form a two-by-two block at x 8 and 88, y 15 and 28, under the
            // title. They start hidden, and each is passed on by reference rather than copied.
            this.labelBaseQEye2 = this.labelQEye2;
            this.labelBaseQEye3 = this.labelQEye3;
            this.labelBaseQEye4 = this.labelQEye4;

            // Correctedのヘッダーラベル
            this.labelCorrectedHeader = this.labelCorrectedState;

            // The designer gives every icon label the text "Icon" so it is visible in the layout;
            // blanking it here keeps that text from appearing when a row's icon is shown.
            iconControlList.ForEach(control => control.Text = "");

            // These three labels are Transparent in the designer. Copying this control's BackColor
            // gives them a solid fill instead, taken once at construction, so a later change to
            // BackColor does not reach them.
            this.labelTitle.BackColor = this.BackColor;
            this.labelMaskTestTitle.BackColor = this.BackColor;
            this.labelRestrictionEnabled.BackColor = this.BackColor;
        }

        // 測定結果の種類
        public override Scope.MeasurementType GetResultType()
        {
            // Tells callers that this view holds amplitude/time mask test results rather than
            // another result kind.
            return Scope.MeasurementType.AmplitudeTimeMaskTest;
        }

        // Total Failed Samples
        public Label TotalFailedSamples { get { return this.valueTotalFailedSamples; } }
        // Top Mask Failed Samples
        public Label TopMaskFailedSamples { get { return null; } }
        // Center Mask Failed Samples
        public Label CenterMaskFailedSamples { get { return null; } }
        // Bottom Mask Failed Samples
        public Label BottomMaskFailedSamples { get { return null; } }
        // Mask Margin
        public Label MaskMargin { get { return this.valueMaskMargin; } }
        // Total Samples
        public Label TotalSamples { get { return this.valueTotalSamples; } }
        // Total Wafeforms
        public Label TotalWaveforms { get { return this.valueTotalWaveforms; } }
        // Hit Type
        public Label HitType { get { return null; } }
        // Hit Threshold
        public Label HitThreshold { get { return null; } }
        // Mask Name
        public Label MaskName { get { return this.labelCurrentMaskName; } }

        // Restriction Enabled
        public Label RestrictionEnabled { get { return labelRestrictionEnabled; } }
        #endregion

        /// <summary>
        /// 再描画通知イベント
        /// </summary>
        /// <param name="e">The <see cref="PaintEventArgs"/> instance containing the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The base painting runs first, so the divider is drawn on top of whatever it paints.
            base.OnPaint(e);
            // Both pens are created and disposed on every paint, so no GDI pen outlives a single
            // call.
            using (Pen dark = new Pen(Color.FromArgb(140, 140, 140)))
            using (Pen light = new Pen(Color.FromArgb(240, 240, 240)))
            {
                // A dark line at x 332 and a light line at x 333 give a two-tone groove between
                // the rows and the mask block that starts at x 345. At the designer height of 186,
                // it runs from y 7 to y 183.
                e.Graphics.DrawLine(dark, new Point(332, 7), new Point(332, this.Height - 3));
                e.Graphics.DrawLine(light, new Point(333, 7), new Point(333, this.Height - 3));
            }
        }

        #region IChannelColorView member

        /// <summary>
        /// Holds the enum's default until the setter is first called.
        /// </summary>
        Scope.Channel _CurrentChannel;

        /// <summary>
        /// 現在のChannel
        /// </summary>
        public Scope.Channel CurrentChannel
        {
            get { return this._CurrentChannel; }
            set
            {
                this._CurrentChannel = value;
                // A value other than A to D still updates the field but leaves the heading text as
                // it was, which at first is the designer's "Mask Test".
                switch (value)
                {
                    case Scope.Channel.A:
                        labelMaskTestTitle.Text = "Mask Test - Channel A";
                        break;
                    case Scope.Channel.B:
                        labelMaskTestTitle.Text = "Mask Test - Channel B";
                        break;
                    case Scope.Channel.C:
                        labelMaskTestTitle.Text = "Mask Test - Channel C";
                        break;
                    case Scope.Channel.D:
                        labelMaskTestTitle.Text = "Mask Test - Channel D";
                        break;
                }
            }
        }

        /// <summary>
        /// Stays Color.Empty until a caller sets it.
        /// </summary>
        Color _ChannelColor;

        /// <summary>
        /// 現在のChannelの色
        /// </summary>
        public Color ChannelColor
        {
            get { return this._ChannelColor; }
            // Only stores the color; nothing repaints until RefreshPaintChannel is called.
            set { this._ChannelColor = value; }
        }

        /// <summary>
        /// チャネルの色の変更を描画に反映
        /// </summary>
        public void RefreshPaintChannel()
        {
            // Invalidating only the heading makes labelMaskTestTitle_Paint run again and read the
            // new ChannelColor; the rest of the control is not redrawn.
            this.labelMaskTestTitle.Invalidate();
        }

        #endregion

        /// <summary>
        /// ネイム行の描画
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MeasurementAmplitudeTimeMask_Paint(object sender, PaintEventArgs e)
        {
            // Wired to this control's Paint event by the designer, and separate from the OnPaint
            // override above; it draws the base class's name line.
            base.MeasurementAmplitudeTimeBase_NameLine_Paint(sender, e);
        }

        private void labelMaskTestTitle_Paint(object sender, PaintEventArgs e)
        {
            // Wired to the heading's Paint event; it passes the heading and the color stored at
            // the time of painting.
            base.MeasurementViewBase_labelTitle_Paint(this.labelMaskTestTitle, e, this.ChannelColor);
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so this branch runs only if it
            // is set elsewhere; base.Dispose still runs and disposes the child labels.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
