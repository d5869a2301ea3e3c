/*
 * Snapshots scope settings from a ScopeModel into plain objects for background processing.
 * AbstractBackgroundData copies settings shared by all channels, and AbstractBackgroundChannelData
 * copies per-channel settings and derives the scale bounds, filter parameters, remaining offset
 * and scope noise. Derived classes add auto-scale or TDECQ tap settings. The base constructors
 * ignore the settings, so a derived constructor or its parent must call InitializeParameter, which
 * can be called again later to refresh the snapshot.
 */
using System.Linq;
using static ApplicationWaveForm.Scope;
using System.Collections.Generic;
using System;

namespace ApplicationWaveForm {
  internal abstract class AbstractBackgroundData {
    /// <summary>
    /// Copies nothing, so the settings stay at their defaults until InitializeParameter runs.
    /// </summary>
    protected AbstractBackgroundData( ScopeModel model ) {
    }

    public virtual void InitializeParameter( ScopeModel model ) {
      this.InitializeBaseParameter( model );
    }

    public void InitializeBaseParameter( ScopeModel model ) {
      this.ChannelMathEnabled = model.Data.ChannelMathEnabled;
      this.ChannelMathCalculationType = model.Data.ChannelMathCalculationType;
      // The clock frequency is multiplied by 10 and by the multiplier. For example, a clock
      // frequency of 2.5 with multiplier 1 gives 25.
      this.BitRate_Hz = model.Data.Firmware.ClockFrequency * 10d * model.Data.Firmware.ClockFrequencyMultiplier;
      this.BitOnScreen = model.Data.BitScale;
      this.TestPattern = model.Data.TestPattern;
      this.SamplingMode = model.Data.SamplingMode;
      this.FastCoherentEyeMode = model.Data.IsFastCoherentEyeMode;
      this.NumberOfSamples = model.Data.NumberOfSamples;
      this.SamplesPerUI = model.Data.SamplesPerUI;
      this.PatternLength = model.Data.PatternLength;
      this.RandomDitherDisableMode = model.Data.RandomDitherDisableMode;
    }

    public Boolean ChannelMathEnabled { get; protected set; }

    public ChannelMathCalculationType ChannelMathCalculationType { get; protected set; }

    public Double BitRate_Hz { get; protected set; }

    public UInt16 BitOnScreen { get; protected set; }

    public SamplingMode SamplingMode { get; protected set; }

    public TestPattern TestPattern { get; protected set; }

    public Boolean FastCoherentEyeMode { get; private set; }

    public Int32 NumberOfSamples { get; protected set; }

    public Int32 SamplesPerUI { get; protected set; }

    public Int32 PatternLength { get; protected set; }

    public Boolean RandomDitherDisableMode { get; private set; }
  }

  internal abstract class AbstractBackgroundChannelData {
    /// <summary>
    /// Channel and Optical are fixed here, and InitializeParameter never refreshes them.
    /// </summary>
    protected AbstractBackgroundChannelData( ScopeChannelModel model ) {
      this.Channel = model.Channel;
      this.Optical = model.Data[this.Channel].IsOptical;
    }

    public virtual void InitializeParameter( ScopeChannelModel model ) {
      this.SignalType = model.Data[this.Channel].SignalType;
      this.ExternalAttenuationGain = model.Data[this.Channel].ExternalAttenuationGain;
      this.SystemConversionGain = model.Data[this.Channel].SystemConversionGain;
      // Delay is divided by 1e9 and multiplied by DataRate. For example, Delay 50 with DataRate
      // 2e10 gives 1000.
      this.DelayUI = model.Data[this.Channel].Delay / 1e9 * model.Data.DataRate;

      // With channel math on, channel A takes the math scale and offset divided by its pick-off
      // tee gain, and the offset is also multiplied by 1000. Every other case uses the channel's
      // own scale divided by 1000.
      if ( model.Data.ChannelMathEnabled && (this.Channel == Channel.A) ) {
        this.Scale_div1e3 = ScopeCalculator.ConvertFromUIScale( model.Data.ChannelMathScale / model.Data[Channel.A].PickOffTeeGain );
        this.ScaleOffset = model.Data.ChannelMathOffset / model.Data[Channel.A].PickOffTeeGain * 1000.0;
      }
      else {
        this.Scale_div1e3 = model.Data[this.Channel].Scale / 1000.0;
        this.ScaleOffset = model.Data[this.Channel].ScaleOffset;
      }
      // The visible range extends five Scale_div1e3 steps on each side of the offset. For example,
      // Scale 100 with offset 0 gives 0.1 per step, Min −0.5, Max 0.5 and Total 1.0.
      this.MinScale = this.ScaleOffset - this.Scale_div1e3 * 5;
      this.MaxScale = this.ScaleOffset + this.Scale_div1e3 * 5;
      this.TotalScale = this.MaxScale - this.MinScale;

      this.YTop = model.YTop;
      this.YRange = model.YRange;

      // During calibration on the 60 GHz option the base filter is used instead of the selected
      // filter, for both Filter and FilterParam.
      if ( ScopeOptionManager.Instance.Is60GHzScope && model.Data.CalibrationRunning ) {
        this.Filter = model.Data[this.Channel].BaseFilter;
        this.FilterParam = new FilterParameter( model.Data[this.Channel].BaseFilter, model.Data[this.Channel].Bandwidth );
      }
      else {
        this.Filter = model.Data[this.Channel].Filter;
        this.FilterParam = new FilterParameter( model.Data[this.Channel].Filter, model.Data[this.Channel].Bandwidth );
      }
      this.Fiber = model.Data[this.Channel].Fiber;
      // Both the offset and the noise are computed with the FilterParam chosen above, so they must
      // come after it.
      this.RemainOffset = model.Data[this.Channel].CalcRemainOffsetFunc( this.FilterParam );
      // Passes DataRate×1000 and DataRate×1000×SamplesPerUI/2. The averaging count comes from the
      // channel's AverageLoopCount and is raised to at least 1. The result is scaled by the
      // external attenuation gain.
      this.ScopeNoise = model.Data[this.Channel].CalcScopeNoiseBeforeCeqWithoutAttFunc( this.FilterParam, model.Data.DataRate * 1000, model.Data.DataRate * 1000 * model.Data.SamplesPerUI / 2, Math.Max( model.Result[this.Channel].AverageLoopCount, 1 ) ) * model.Data[this.Channel].ExternalAttenuationGain;
      // Each call starts with a new empty set.
      this.UpdatedScopeNoise = new HashSet<FilteredStep>();

      this.SamplingLimitPattern = model.Data[this.Channel].SamplingLimitPattern;
      this.SamplingLimitWaveform = model.Data[this.Channel].SamplingLimitWaveform;

      this.IsMeasurementAnyEqualizer = model.Data.IsMeasureAnyEqualizer( this.Channel );
      // IsMeasureCTLE takes no channel argument, unlike the other three equalizer checks.
      this.IsMeasurementSignalProcessingEqualizer = model.Data.IsMeasureCTLE();
      this.IsMeasurementDeembeddingEqualizer = model.Data.IsMeasureDeembedding( this.Channel );
      this.IsMeasurementTDECQEqualizer = model.Data.IsMeasurePAM4Equalizer( this.Channel );
      this.CTLEEnabled = model.Data[this.Channel].CTLEEnabled;
      this.DeEmbeddingEnabled = model.Data[this.Channel].DeEmbeddingEnabled;
      this.ReferenceEqualizer = model.Data[this.Channel].ReferenceEqualizer;
      this.FiberEmulationFilterEnabled = model.Data[Channel].FiberEmulationFilterEnable;
      this.FiberEmulationFilterRate = model.Data[Channel].FiberEmulationFilterRate;
    }

    public Channel Channel { get; private set; }

    public Boolean Optical { get; private set; }

    public SignalType SignalType { get; protected set; }

    public Double ExternalAttenuationGain { get; protected set; }

    public Double SystemConversionGain { get; protected set; }

    public Double DelayUI { get; protected set; }

    public Int32 SamplingLimitPattern { get; private set; }

    public Int32 SamplingLimitWaveform { get; private set; }

    public Double Scale_div1e3 { get; set; }

    public Double ScaleOffset { get; set; }

    public Double MaxScale { get; protected set; }

    public Double MinScale { get; protected set; }

    public Double TotalScale { get; protected set; }

    public Double YTop { get; set; }

    public Double YRange { get; set; }

    public Filter Filter { get; protected set; }

    public FilterParameter FilterParam { get; protected set; }

    public OEInputConnectorType Fiber { get; protected set; }

    public Double RemainOffset { get; protected set; }

    public Double ScopeNoise { get; set; }

    public HashSet<FilteredStep> UpdatedScopeNoise { get; set; }

    public Boolean IsMeasurementAnyEqualizer { get; protected set; }

    public Boolean IsMeasurementSignalProcessingEqualizer { get; protected set; }

    public Boolean IsMeasurementDeembeddingEqualizer { get; protected set; }

    public Boolean IsMeasurementTDECQEqualizer { get; protected set; }

    public Boolean CTLEEnabled { get; protected set; }

    public Boolean DeEmbeddingEnabled { get; protected set; }

    public Boolean ReferenceEqualizer { get; protected set; }

    public Boolean FiberEmulationFilterEnabled { get; protected set; }

    public Double FiberEmulationFilterRate { get; protected set; }
  }

  /// <summary>
  /// Holds one AutoScaleBackgroundChannelData per channel, indexed by the Channel's integer value.
  /// </summary>
  internal class AutoScaleBackgroundData : AbstractBackgroundData {
    public AutoScaleBackgroundData( ScopeModel model )
      : base( model ) {
      this.channelDataArray = new AutoScaleBackgroundChannelData[ChannelArray.Length];
      foreach ( var channel in ChannelArray ) {
        this.channelDataArray[(int)channel] = new AutoScaleBackgroundChannelData( model[channel] );
      }
      // This also initializes every channel object, because their own constructor does not call
      // InitializeParameter.
      this.InitializeParameter( model );
    }

    /// <summary>
    /// The shared settings are refreshed first, then each channel from its own channel model.
    /// </summary>
    public override void InitializeParameter( ScopeModel model ) {
      base.InitializeParameter( model );
      this.ScaleOffsetTrackingEnabled = model.Data.ScaleOffsetTrackingEnabled;
      foreach ( var channel in ChannelArray ) {
        this[channel].InitializeParameter( model[channel] );
      }
    }

    public Boolean ScaleOffsetTrackingEnabled { get; private set; }

    public AutoScaleBackgroundChannelData this[Channel channel] { get { return this.channelDataArray[(int)channel]; } }

    private AutoScaleBackgroundChannelData[] channelDataArray { get; set; }
  }

  internal class AutoScaleBackgroundChannelData : AbstractBackgroundChannelData {
    public AutoScaleBackgroundChannelData( ScopeChannelModel model )
      : base( model ) {
    }

    public override void InitializeParameter( ScopeChannelModel model ) {
      base.InitializeParameter( model );
      // The UI minimum and maximum scale are converted with ConvertFromUIScale, and the offset
      // limits are copied as they are.
      this.yMinScale = ScopeCalculator.ConvertFromUIScale( model.Data[this.Channel].UIScaleMin );
      this.yMaxScale = ScopeCalculator.ConvertFromUIScale( model.Data[this.Channel].UIScaleMax );
      this.yMinOffset = model.Data[this.Channel].ScaleOffsetMin;
      this.yMaxOffset = model.Data[this.Channel].ScaleOffsetMax;
      this.DisplayEqualizerWaveform = model.DisplayEqualizerWaveform;
    }

    public UInt32 yMinScale { get; private set; }

    public UInt32 yMaxScale { get; private set; }

    public Int32 yMinOffset { get; private set; }

    public Int32 yMaxOffset { get; private set; }

    public ReferenceEqualizer DisplayEqualizerWaveform { get; private set; }
  }

  /// <summary>
  /// The tap arrays are assigned from outside and stay null until then.
  /// </summary>
  internal class TDECQTapBackgroundData : AbstractBackgroundData {
    public TDECQTapBackgroundData( ScopeModel model )
      : base( model ) {
      this.InitializeParameter( model );
    }

    public override void InitializeParameter( ScopeModel model ) {
      base.InitializeParameter( model );
      this.TargetSERValue = model.Data.TargetSERValue;
      this.TargetSERQValue = model.Data.TargetSERQValue;
      this.PreEqualizerDisableMode = model.Data.PreEqualizerDisableMode;
      this.TapCalculatePhaseSearchLargeTDECQSkipDisabled = model.Data.TapCalculatePhaseSearchLargeTDECQSkipDisabled;
      this.AdjustmentLimit = model.Data.AdjustmentLimit;
      this.HistogramSpacing = model.Data.HistogramSpacing;
    }

    public Double TargetSERValue { get; private set; }

    public Double TargetSERQValue { get; private set; }

    public Boolean PreEqualizerDisableMode { get; private set; }

    public Boolean TapCalculatePhaseSearchLargeTDECQSkipDisabled { get; private set; }

    public Double AdjustmentLimit { get; private set; }

    public Double HistogramSpacing { get; private set; }

    public Double[] CTLETaps { get; set; }
    public Double[] DeEmbeddingTaps1 { get; set; }
    public Double[] DeEmbeddingTaps2 { get; set; }
    public Double[] DeEmbeddingTaps3 { get; set; }
  }

  /// <summary>
  /// Keeps a reference to the shared TDECQTapBackgroundData and a lock object for tap calculation.
  /// Unlike the auto-scale channel data, it initializes itself in its constructor.
  /// </summary>
  internal class TDECQTapBackgroundChannelData : AbstractBackgroundChannelData {
    public TDECQTapBackgroundChannelData( ScopeChannelModel model, TDECQTapBackgroundData parent )
      : base( model ) {
      this.Parent = parent;
      this.TapCalculateMultiTaskLock = new Object();
      this.InitializeParameter( model );
    }

    public override void InitializeParameter( ScopeChannelModel model ) {
      base.InitializeParameter( model );
      // Overwrites the DelayUI the base just computed, so it must stay after the base call.
      this.DelayUI = 0;
      this.EqualizerType = model.Data[this.Channel].EqualizerType;
      this.EqualizerTapCount = model.Data[this.Channel].EqualizerTapCount;
      this.TapCalculateSetting = model.Data[this.Channel].TapCalculateSetting;
      this.NumberOfPrecursors = model.Data[this.Channel].NumberOfPrecursors;
      this.AveragingInterpolatePhaseFactor = model.Data[this.Channel].AveragingInterpolatePhaseFactor;
      // Reads SignalType through the passed model's channel, where the base reads it through the
      // stored Channel.
      this.SignalType = model.Data[model.Channel].SignalType;
      this.SamplesPerUI = model.Data.SamplesPerUI;
    }

    public TDECQTapBackgroundData Parent { get; private set; }

    /// <summary>
    /// A lock object created once per channel object and handed out through this property.
    /// </summary>
    public Object TapCalculateMultiTaskLock { get; private set; }

    public EqualizerType EqualizerType { get; private set; }

    public Int32 EqualizerTapCount { get; private set; }

    public TapCalculateSetting TapCalculateSetting { get; private set; }

    public Int32 NumberOfPrecursors { get; private set; }

    public IPhaseFactor AveragingInterpolatePhaseFactor { get; private set; }

    public Int32 SamplesPerUI { get; private set; }
  }
}
