/*
 * A compact mask-test panel that shows one mask margin value per channel, plus hit type and
 * threshold, the current mask name and a restriction flag. The constructor builds a label set for
 * each channel index and puts only the margin label into it. The channel indexer and the label
 * properties hand these designer labels to callers, which write the values. HideChannelLabels
 * takes scope data and hides the rows of channels that have no data.
 */
using System.Windows.Forms;

namespace ApplicationWaveForm {
    internal partial class MeasurementMaskTestAllHalf : MeasurementViewBase, IMeasurementMaskTestSettingLabels, IMeasurementMaskTestAll {
        
        public MeasurementMaskTestAllHalf(){
            InitializeComponent();

            // Replaces the designer's Transparent background with the control's colour as it is at
            // construction time.
            this.labelTitle.BackColor         = this.BackColor;
            this.labelHeadMaskChannel.BackColor   = this.BackColor;
            this.labelRestrictionEnabled.BackColor     = this.BackColor;

            // Entries are indexed by (int)channel, the same cast used by HideChannelLabels and the
            // indexer. This view fills only the mask margin slot and leaves the samples, waveforms
            // and failed-samples slots null.
            maskTestChannelLabels = new MeasurementMaskTestChannelLabels[Scope.ChannelArray.Length];

            maskTestChannelLabels[0] = new MeasurementMaskTestChannelLabels {
                valueTotalSamples       = null,
                valueTotalWaveforms     = null,
                valueMaskMargin         = labelMaskValueChA,//A
                valueTotalFailedSamples = null,
            };

            maskTestChannelLabels[1] = new MeasurementMaskTestChannelLabels {
                valueTotalSamples       = null,
                valueTotalWaveforms     = null,
                valueMaskMargin         = labelMaskValueChB,//B
                valueTotalFailedSamples = null,
            };

            maskTestChannelLabels[2] = new MeasurementMaskTestChannelLabels {
                valueTotalSamples       = null,
                valueTotalWaveforms     = null,
                valueMaskMargin         = labelMaskValueChC,//C
                valueTotalFailedSamples = null,
            };

            maskTestChannelLabels[3] = new MeasurementMaskTestChannelLabels {
                valueTotalSamples       = null,
                valueTotalWaveforms     = null,
                valueMaskMargin         = labelMaskValueChD,//D
                valueTotalFailedSamples = null,
            };
        }

        /// <summary>
        /// Hides the letter, value and unit label of each channel whose data reports Exist as
        /// false. Nothing here shows them again, so a channel stays hidden on this instance once
        /// hidden.
        /// </summary>
        public void HideChannelLabels(ScopeData data){
                Label[] channelLabels = new Label[] {
                    this.labelMaskChannelA,
                    this.labelMaskChannelB,
                    this.labelMaskChannelC,
                    this.labelMaskChannelD
                };

                Label[] unitLabels = new Label[] {
                    this.labelMaskMarginUnitChA,
                    this.labelMaskMarginUnitChB,
                    this.labelMaskMarginUnitChC,
                    this.labelMaskMarginUnitChD
                };

                // Both local arrays list channels A to D in order, so (int)channel picks the same
                // row in each array and in maskTestChannelLabels.
                foreach(Scope.Channel channel in Scope.ChannelArray) {
                    if (data[channel].Exist == false) {
                        channelLabels[(int)channel].Hide();
                        unitLabels[(int)channel].Hide();
                        maskTestChannelLabels[(int)channel].MaskMargin.Hide();
                    }
                }
        }

        public override Scope.MeasurementType GetResultType(){
            return Scope.MeasurementType.MaskTestAll;
        }

        private MeasurementMaskTestChannelLabels[] maskTestChannelLabels { get; set; }

        #region IMeasurementMaskTestAll Members

        /// <summary>
        /// Returns the label set built in the constructor, so text written through it appears
        /// directly in this panel.
        /// </summary>
        public IMeasurementMaskTestResultLabels this[Scope.Channel channel] {
            get { return maskTestChannelLabels[(int)channel];}
        }

        public System.Windows.Forms.Label HitType {
            get { return this.labelHitType; }
        }

        public System.Windows.Forms.Label HitThreshold {
            get { return this.valueHitThreshold; }
        }

        #endregion

        #region IMeasurementMaskTestSettingLabels Members

        public System.Windows.Forms.Label MaskName {
            get { return this.labelCurrentMaskName; }
        }

        public System.Windows.Forms.Label RestrictionEnabled {
            get { return this.labelRestrictionEnabled; }
        }

        #endregion
    }
}
