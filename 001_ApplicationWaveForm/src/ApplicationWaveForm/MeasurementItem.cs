/*
 * Describes one numbered measurement slot: which measurement it shows, on which channel, and with
 * which equalizer setting. Given a ScopeData, it works out the unit label for the value and a
 * correction status (flag, marker text, colour, state and optional lock icon). A new item starts
 * empty through Clear. Two items are compared by channel and measurement only. SetData stores the
 * data that ToString passes on when building the display name.
 */
using System;
using System.Drawing;
using static ApplicationWaveForm.Scope;

namespace ApplicationWaveForm {
  /// <summary>
  /// Number is fixed at construction, while Measurement, Channel and Equalized can be changed
  /// freely or reset by Clear.
  /// </summary>
  internal class MeasurementItem {

    /// <summary>
    /// Shared empty slot with number 0, already cleared by the constructor.
    /// </summary>
    public static readonly MeasurementItem Empty = new MeasurementItem(0);

    private readonly int number;
    /// <summary>
    /// Used only by ToString and assigned only through SetData, so it stays null until SetData is
    /// called.
    /// </summary>
    private ScopeData Data;

    /// <summary>
    /// Immutable result of GetMeasurementItemStatus; the setters are private, so only the
    /// constructor fills the values.
    /// </summary>
    internal class MeasurementItemStatus {
      public MeasurementItemStatus(bool enabled, string text, Color textColor, CorrectionTextState state, Image icon = null) {
        Enabled = enabled;
        Text = text;
        TextColor = textColor;
        Icon = icon;
        State = state;
      }

      public bool       Enabled   { get; private set; }
      public string     Text      { get; private set; }
      public Color      TextColor { get; private set; }
      public Image      Icon      { get; private set; }
      public CorrectionTextState State { get; private set; }
    }



    /// <summary>
    /// Chooses the label only from Measurement, plus, for some groups, the channel's IsOptical flag
    /// or data.TimeUnit; the measured value itself is not read.
    /// </summary>
    internal string GetUnitText(ScopeData data) {
      switch(Measurement) {
        case MeasurementItemType.AveragePowerdBm:
        case MeasurementItemType.OMAdBm:
        case MeasurementItemType.OuterOMAdBm:
        case MeasurementItemType.TransmitterPPeak:
        case MeasurementItemType.TransmitterPowerExcursion:
          return "dBm";

        case MeasurementItemType.AveragePowermW:
          return "mW";

        case MeasurementItemType.OMAmW:
          // Unlike the other OMA and level items, an electrical channel here gives "mV" while an
          // optical one gives "mW".
          return data[Channel].IsOptical ? "mW" : "mV";

        case MeasurementItemType.Crossing:
        case MeasurementItemType.DCD:
        case MeasurementItemType.TransmitterUndershoot:
        case MeasurementItemType.TransmitterOvershoot:
          return "%";

        case MeasurementItemType.OneLevel:
        case MeasurementItemType.ZeroLevel:
        case MeasurementItemType.EyeAmplitude:
        case MeasurementItemType.EyeHeight:
        case MeasurementItemType.OMAXp:
        case MeasurementItemType.OuterOMAuW:
        case MeasurementItemType.Level0:
        case MeasurementItemType.Level1:
        case MeasurementItemType.Level2:
        case MeasurementItemType.Level3:
        case MeasurementItemType.LevelRMS0:
        case MeasurementItemType.LevelRMS1:
        case MeasurementItemType.LevelRMS2:
        case MeasurementItemType.LevelRMS3:
        case MeasurementItemType.LevelPP0:
        case MeasurementItemType.LevelPP1:
        case MeasurementItemType.LevelPP2:
        case MeasurementItemType.LevelPP3:
        case MeasurementItemType.EyeLevelLower:
        case MeasurementItemType.EyeLevelMiddle:
        case MeasurementItemType.EyeLevelUpper:
        case MeasurementItemType.EyeHeightLower:
        case MeasurementItemType.EyeHeightMiddle:
        case MeasurementItemType.EyeHeightUpper:
        case MeasurementItemType.NoiseMargin:
        case MeasurementItemType.PartialNoiseMargin_LowerRight:
        case MeasurementItemType.PartialNoiseMargin_LowerLeft:
        case MeasurementItemType.PartialNoiseMargin_MiddleRight:
        case MeasurementItemType.PartialNoiseMargin_MiddleLeft:
        case MeasurementItemType.PartialNoiseMargin_UpperRight:
        case MeasurementItemType.PartialNoiseMargin_UpperLeft:
        case MeasurementItemType.AmplitudePP:
        case MeasurementItemType.CorrectLevel0:
        case MeasurementItemType.CorrectLevel1:
        case MeasurementItemType.CorrectLevel2:
        case MeasurementItemType.CorrectLevel3:
          // Optical channels report these levels in microwatts and electrical ones in millivolts;
          // data[Channel] must resolve for the current Channel.
          return data[Channel].IsOptical ? "uW" : "mV";

        case MeasurementItemType.JitterPP:
        case MeasurementItemType.JitterRMS:
        case MeasurementItemType.RiseTime:
        case MeasurementItemType.FallTime:
        case MeasurementItemType.EyeWidth:
        case MeasurementItemType.LevelSkew0:
        case MeasurementItemType.LevelSkew1:
        case MeasurementItemType.LevelSkew2:
        case MeasurementItemType.LevelSkew3:
        case MeasurementItemType.EyeSkewLower:
        case MeasurementItemType.EyeSkewMiddle:
        case MeasurementItemType.EyeSkewUpper:
        case MeasurementItemType.EyeWidthLower:
        case MeasurementItemType.EyeWidthMiddle:
        case MeasurementItemType.EyeWidthUpper:
        case MeasurementItemType.TransitionTime_Fall:
        case MeasurementItemType.TransitionTime_Rise:
        case MeasurementItemType.TransitionTime_Slowest:
        case MeasurementItemType.CrossingTime:
          return "ps";

        case MeasurementItemType.TJ:
        case MeasurementItemType.DJ:
        case MeasurementItemType.J2:
        case MeasurementItemType.J9:
        case MeasurementItemType.EyeOpening:
        case MeasurementItemType.psTJ:
        case MeasurementItemType.psDJdd:
        case MeasurementItemType.psJ2:
        case MeasurementItemType.psJ9:
        case MeasurementItemType.psEyeOpening:
        case MeasurementItemType.psDDPWS:
        case MeasurementItemType.psPJpp:
        case MeasurementItemType.psDDJpp:
        case MeasurementItemType.psDCD:
        case MeasurementItemType.psISIpp:
        case MeasurementItemType.J4:
        case MeasurementItemType.psJ4:
          // These jitter values follow the scope-wide time unit: "ps" only when TimeUnit is Time,
          // and "mUI" for any other setting.
          return (data.TimeUnit == TimeUnit.Time ? "ps" : "mUI");

        case MeasurementItemType.ExtinctionRatio:
        case MeasurementItemType.VECP:
        case MeasurementItemType.TDECQ:
        case MeasurementItemType.OuterExtinctionRatio:
        case MeasurementItemType.TDEC:
        case MeasurementItemType.Ceq:
        case MeasurementItemType.PartialTDECQ_LowerRight:
        case MeasurementItemType.PartialTDECQ_LowerLeft:
        case MeasurementItemType.PartialTDECQ_MiddleRight:
        case MeasurementItemType.PartialTDECQ_MiddleLeft:
        case MeasurementItemType.PartialTDECQ_UpperRight:
        case MeasurementItemType.PartialTDECQ_UpperLeft:
        case MeasurementItemType.TuningOER:
          return "dB";

        case MeasurementItemType.RJ:
        case MeasurementItemType.psRJdd:
        case MeasurementItemType.psRJrms:
          // Same time-unit switch as the jitter group above, with " rms" appended because these
          // are RMS quantities.
          return (data.TimeUnit == TimeUnit.Time ? "ps rms" : "mUI rms");

        case MeasurementItemType.RINOMA:
          return "dB/Hz";

        case MeasurementItemType.psPJFrequency:
          return "kHz";

        // None and any measurement not listed above, such as Linearity, get an empty unit string.
        default:
          return ("");
      }
    }

    /// <summary>
    /// Starts from a disabled "*1" status in red with no flags and no icon, then each case may
    /// switch it on. TextColor is never changed, so every result is red. Measurements without a
    /// case return that default unchanged.
    /// </summary>
    public MeasurementItem.MeasurementItemStatus GetMeasurementItemStatus(ScopeData data) {
      bool enabled = false;
      string text = "*1";
      Color textColor = Color.Red;
      Image icon = null;
      CorrectionTextState state = CorrectionTextState.None;

      switch(Measurement) {
        case MeasurementItemType.ExtinctionRatio:
          enabled = data[Channel].ExtinctionRatioCorrectionEnabled;
          // The Corrected flag is set exactly when the channel's extinction-ratio correction is
          // on, so State and Enabled always agree here.
          state |= enabled ? CorrectionTextState.Corrected : CorrectionTextState.None;
          break;

        case MeasurementItemType.RiseTime:
        case MeasurementItemType.FallTime:
          enabled = data.RiseFallTimeCorrectionEnabled;
          state |= enabled ? CorrectionTextState.Corrected : CorrectionTextState.None;
          break;

        case MeasurementItemType.Linearity:
          // Both the channel's UNUSE_LinearityOffsetCorrectionEnabled and the scope's
          // LinearityCorrectionMode must be true before the item counts as corrected.
          enabled = data[Channel].UNUSE_LinearityOffsetCorrectionEnabled && data.LinearityCorrectionMode;
          state |= enabled ? CorrectionTextState.Corrected : CorrectionTextState.None;
          break;

        // These items only get the lock icon in pattern-lock sampling mode; Enabled stays false
        // and State stays None for them.
        case MeasurementItemType.OuterOMAuW:
        case MeasurementItemType.OuterOMAdBm:
          if(data.SamplingMode.IsPatternLockMode()) {
            icon = Scope.LockIcon;
          }
          break;

        // Can yield both results at once, the Corrected state and the lock icon, because the two
        // checks are independent.
        case MeasurementItemType.OuterExtinctionRatio:
          enabled = data[Channel].ExtinctionRatioCorrectionEnabled;
          state |= enabled ? CorrectionTextState.Corrected : CorrectionTextState.None;
          if(data.SamplingMode.IsPatternLockMode()) {
            icon = Scope.LockIcon;
          }
          break;

        case MeasurementItemType.RINOMA:
          if(data.SamplingMode.IsPatternLockMode()) {
            icon = Scope.LockIcon;
          }
          break;

        case MeasurementItemType.DJ: // ジッタ本体補正
          if(data.JitterCorrectionFactor) {
            enabled = true;
            state |= CorrectionTextState.Corrected;
          }
          break;

        // A fixed RJ takes precedence over jitter correction. With both FixedRJSelect and
        // JitterCorrectionFactor true, the result is "*2" with Fixed, not Corrected, because the
        // else branch is skipped.
        case MeasurementItemType.RJ:
          if(data.FixedRJSelect) {
            enabled = true;
            text = "*2";
            state |= CorrectionTextState.Fixed;
          }else if(data.JitterCorrectionFactor) { // ジッタ本体補正
            enabled = true;
            state |= CorrectionTextState.Corrected;
          }
          break;

        // Total-jitter style items are marked corrected if either setting is on. For example,
        // FixedRJSelect true and JitterCorrectionFactor false still gives Enabled true, Corrected
        // and text "*1".
        case MeasurementItemType.TJ:
        case MeasurementItemType.J2:
        case MeasurementItemType.J9:
        case MeasurementItemType.EyeOpening:
        case MeasurementItemType.J4:
          if(data.FixedRJSelect || data.JitterCorrectionFactor) { // データ端末が何であろうと補正
            enabled = true;
            state |= CorrectionTextState.Corrected;
          }
          break;

        // Same precedence as RJ: the fixed selection wins and switches the marker text to "*2".
        case MeasurementItemType.psRJdd:
        case MeasurementItemType.psRJrms:
          if(data.FixedRJSelect) {
            enabled = true;
            text = "*2";
            state |= CorrectionTextState.Fixed;
          }else if(data.JitterCorrectionFactor) { // ジッタ本体補正
            enabled = true;
            state |= CorrectionTextState.Corrected;
          }
          break;

        case MeasurementItemType.psDJdd:
        case MeasurementItemType.psDDPWS:
        case MeasurementItemType.psDDJpp:
        case MeasurementItemType.psDCD:
        case MeasurementItemType.psISIpp:
          if(data.JitterCorrectionFactor) { // ジッタ本体補正
            enabled = true;
            state |= CorrectionTextState.Corrected;
          }
          break;

        case MeasurementItemType.psTJ:
        case MeasurementItemType.psJ2:
        case MeasurementItemType.psJ9:
        case MeasurementItemType.psEyeOpening:
        case MeasurementItemType.psJ4:
          if(data.FixedRJSelect || data.JitterCorrectionFactor) { // データ端末が何であろうと補正
            enabled = true;
            state |= CorrectionTextState.Corrected;
          }
          break;
      }

      // Only one flag is ever added per call, so State is None, Corrected or Fixed and never a
      // combination.
      return (new MeasurementItemStatus(enabled, text, textColor, state, icon));
    }


    public MeasurementItemType Measurement { get; set; }
    public Channel Channel { get; set; }
    /// <summary>
    /// Stored and reset by Clear, but not used by Equals, GetHashCode or ToString.
    /// </summary>
    public ReferenceEqualizer Equalized { get; set; }

    public int Number {
      get { return number; }
    }
    /// <summary>
    /// Emptiness depends only on Measurement; Channel and Equalized may still hold any value.
    /// </summary>
    public bool IsEmpty {
      get { return this.Measurement == MeasurementItemType.None; }
    }

    /// <summary>
    /// Calling Clear here means every new item, including Empty, starts as None on channel A with
    /// equalizer Off.
    /// </summary>
    public MeasurementItem(int number) {
      this.number = number;
      this.Clear();
    }

    /// <summary>
    /// Resets the item to its empty state but keeps Number, so the slot keeps its position.
    /// </summary>
    public void Clear() {
      this.Measurement = MeasurementItemType.None;
      this.Equalized = ReferenceEqualizer.Off;
      this.Channel = Channel.A;
    }

    /// <summary>
    /// An empty item shows only the name returned for None, with no channel prefix. Otherwise the
    /// prefix comes first, giving "(Ch. &lt;channel&gt;) &lt;name&gt;".
    /// </summary>
    public override string ToString() {
      String item = ScopeExtension.GetItemName(Measurement, Data, Channel);
      return (IsEmpty ? item : ToChannel() + item);
    }

    private string ToChannel() {
      return (string.Format("(Ch. {0}) ", Channel));
    }

    /// <summary>
    /// Number and Equalized are ignored, so two slots with the same channel and measurement compare
    /// equal.
    /// </summary>
    public override bool Equals(object obj) {
      if(obj == null) {
        return false;
      }
      // The exact runtime types must match, so an instance of a derived type never equals a base
      // MeasurementItem.
      if(this.GetType() != obj.GetType()) {
        return (false);
      }

      MeasurementItem mi = (MeasurementItem)obj;
      return (this.Channel == mi.Channel
            && this.Measurement == mi.Measurement);
    }

    /// <summary>
    /// Combines the same two fields that Equals compares, so equal items always produce equal hash
    /// codes.
    /// </summary>
    public override int GetHashCode() {
      return (this.Channel.GetHashCode() ^ this.Measurement.GetHashCode());
    }

    /// <summary>
    /// Stores the reference that ToString later hands to GetItemName; nothing else here reads it.
    /// </summary>
    public void SetData(ScopeData data) {
      Data = data;
    }
  }
}
