/*
 * Holds the per-channel measurement state of the scope. Each of the remote trace queue, the remote
 * send queue and the averaging buffers has its own lock object, and the two sampling queues share
 * a third. Results are kept per reference equalizer: ScopeChannelResult owns one
 * ReferenceEqualizerDataList, and that list holds one ReferenceEqualizerData per
 * ReferenceEqualizer value. Each of those holds pixel data, PAM4 level data, TDECQ/VECS history
 * and rise/fall transition times. Clear resets counters and results, while ClearRemoteQueue and
 * ClearSamplingQueue empty the queues and the averaging state under their locks.
 */
using static ApplicationWaveForm.Scope;
using System.Collections.Generic;
using System;
using System.Drawing;

namespace ApplicationWaveForm {
  internal class ScopeChannelResult {
    /// <summary>
    /// The queue capacities (2 and 64) are only initial sizes, so the queues still grow past them.
    /// AverageBuffers starts as a single null slot, which ClearSamplingQueue skips. The noise floor
    /// starts as NaN, the same value ClearSamplingQueue restores.
    /// </summary>
    public ScopeChannelResult( Scope.Channel channel ) {
      this.Channel = channel;
      this.RemoteTraceDataQueue = new Queue<SampleDataWithIndex>( 2 );
      this.RemoteTraceDataQueueLock = new Object();
      this.RemoteSendDataQueue = new Queue<RemoteData>( 2 );
      this.RemoteSendDataQueueLock = new Object();
      this.ReuseFilterdSamplingDataQueue = new Queue<ConvertSamplingData>( 64 );
      this.WaitExecuteSamplingDataQueue = new Queue<ConvertSamplingData>( 64 );
      this.ReuseSamplingDataQueueLock = new Object();
      this.AverageBuffers = new double[1][];
      this.IsAverageBufferUpdate = new bool[1];
      this.AverageCurrentIndex = new AverageBufferIndex();
      this.AverageLastDSPAreaIndex = new AverageBufferIndex();
      this.AverageBufferLock = new object();
      this.AverageEstimatedNoiseFloor = Double.NaN;
      this.EqualizerData = new ReferenceEqualizerDataList();
      this.HistogramResults = new HistogramResultList();
      this.MaskTestResult = new CMaskTestResults();
      this.MaskTestCalcs = new MaskCalculateValues();
      this.ResultEyeBitmap = new EqualizeBitmap();
      this.ColorWaveFormBitmap = new EqualizeBitmap();
      this.ReferenceEyeBitmap = null;
      // Black pixels of both the equalizer-off and equalizer-on waveform bitmaps become
      // transparent.
      this.ColorWaveFormBitmap[ReferenceEqualizer.Off].MakeTransparent( Color.Black );
      this.ColorWaveFormBitmap[ReferenceEqualizer.On].MakeTransparent( Color.Black );
    }

    public Scope.Channel Channel { get; private set; }

    public Queue<SampleDataWithIndex> RemoteTraceDataQueue { get; private set; }

    public Object RemoteTraceDataQueueLock { get; private set; }

    public Queue<RemoteData> RemoteSendDataQueue { get; private set; }

    public Object RemoteSendDataQueueLock { get; private set; }

    public Queue<ConvertSamplingData> ReuseFilterdSamplingDataQueue { get; private set; }

    public Queue<ConvertSamplingData> WaitExecuteSamplingDataQueue { get; private set; }

    public Object ReuseSamplingDataQueueLock { get; private set; }

    public Object AverageBufferLock { get; private set; }

    public Double[][] AverageBuffers { get; set; }

    public Boolean[] IsAverageBufferUpdate { get; set; }

    public AverageBufferIndex AverageCurrentIndex { get; private set; }

    public AverageBufferIndex AverageLastDSPAreaIndex { get; private set; }

    public Int32 AverageLoopCount { get; set; }

    public Double AverageEstimatedNoiseFloor { get; set; }

    public ReferenceEqualizerDataList EqualizerData { get; set; }

    public HistogramResultList HistogramResults { get; private set; }

    public CMaskTestResults MaskTestResult { get; private set; }

    public MaskCalculateValues MaskTestCalcs { get; private set; }

    public Bitmap ReferenceEyeBitmap { get; set; }

    public EqualizeBitmap ColorWaveFormBitmap { get; private set; }

    public EqualizeBitmap ResultEyeBitmap { get; set; }

    public Boolean Exists { get; set; }

    public Boolean HasOverload { get; set; }

    public Boolean HasClipped { get; set; }

    public Boolean FirstMeasurementCompleted { get; set; }

    public Double DigitalFilterAveragePower { get; set; }

    public Double DigitalFilterSamplingRate { get; set; }

    public SamplingRateType SamplingRateType { get; set; }

    public Int64 TotalSampleCount { get; set; }

    public Int64 TotalActualSampleCount { get; set; }

    public Int32 TotalWaveformCount { get; set; }

    public Double Elapsed { get; set; }

    public Int32 TotalPatternCount { get; set; }

    public DateTime LastDrawTime { get; set; }

    /// <summary>
    /// Only DrawRequested reads or writes this, comparing it with LastDrawTime.
    /// </summary>
    private DateTime DrawRequestedTime { get; set; }

    /// <summary>
    /// A request is pending while the request time is later than LastDrawTime. For example, a
    /// request at t=5 after a draw at t=3 reads true, and setting LastDrawTime to 6 makes it false.
    /// Setting false stores DateTime.MinValue, which can never be later than LastDrawTime. A
    /// request stamped in the same clock tick as LastDrawTime is not strictly later, so it reads
    /// false.
    /// </summary>
    public Boolean DrawRequested {
      get { return ( this.DrawRequestedTime > this.LastDrawTime ); }
      set {
        if ( value ) {
          this.DrawRequestedTime = DateTime.Now;
        }
        else {
          this.DrawRequestedTime = DateTime.MinValue;
        }
      }
    }

    public Boolean MaskPositionUpdateRequested { get; set; }

    public TDECQCalculationState TDECQCalculationState { get; set; }

    public ReferenceEqualizerData this[ReferenceEqualizer equalizer] { get { return this.EqualizerData[equalizer]; } }

    /// <summary>
    /// Resets counters, flags and per-equalizer results, but leaves the queues, the averaging
    /// buffers and the bitmaps untouched. MaskPositionUpdateRequested is set to true, not false, so
    /// it is still pending after a clear.
    /// </summary>
    public void Clear() {
      this.Exists = false;
      this.HasOverload = false;
      this.HasClipped = false;
      this.FirstMeasurementCompleted = false;
      this.TotalSampleCount = 0;
      this.TotalActualSampleCount = 0;
      this.TotalWaveformCount = 0;
      this.Elapsed = 0;
      this.TotalPatternCount = 0;
      this.LastDrawTime = DateTime.MinValue;
      this.DrawRequested = false;
      this.MaskPositionUpdateRequested = true;
      this.TDECQCalculationState = TDECQCalculationState.Previous;

      this[ReferenceEqualizer.Off].Clear();
      this[ReferenceEqualizer.On].Clear();
      this.HistogramResults.Clear();
      this.MaskTestResult.Clear();
    }

    /// <summary>
    /// Each queue is emptied under its own lock, and the two locks are taken one after the other,
    /// never nested.
    /// </summary>
    public void ClearRemoteQueue() {
      lock ( this.RemoteTraceDataQueueLock ) {
        this.RemoteTraceDataQueue.Clear();
      }

      lock ( this.RemoteSendDataQueueLock ) {
        this.RemoteSendDataQueue.Clear();
      }
    }

    /// <summary>
    /// When isReuseSamplingClear is true, the reuse queue and the pending-execute queue are emptied
    /// as well. The averaging state is reset on every call.
    /// </summary>
    public void ClearSamplingQueue( Boolean isReuseSamplingClear ) {
      if ( isReuseSamplingClear ) {
        lock ( this.ReuseSamplingDataQueueLock ) {
          this.ReuseFilterdSamplingDataQueue.Clear();
        }
        lock ( this.WaitExecuteSamplingDataQueue ) {
          this.WaitExecuteSamplingDataQueue.Clear();
        }
      }

      lock ( this.AverageBufferLock ) {
        // The buffers stay allocated and are only zeroed, so their lengths survive the reset. Null
        // slots, such as the one the constructor creates, are skipped.
        foreach ( Double[] buffer in this.AverageBuffers ) {
          if ( buffer != null ) {
            Array.Clear( buffer, 0, buffer.Length );
          }
        }
        Array.Clear( this.IsAverageBufferUpdate, 0, this.IsAverageBufferUpdate.Length );
        this.AverageCurrentIndex.Clear();
        // The current index is reset with Clear, while the last DSP area index is reset with
        // SetEmpty.
        this.AverageLastDSPAreaIndex.SetEmpty();
        this.AverageLoopCount = 0;
        this.AverageEstimatedNoiseFloor = Double.NaN;
      }
    }
  }

  /// <summary>
  /// Maps each ReferenceEqualizer value to its own ReferenceEqualizerData, using the enum's integer
  /// value as the array slot. This requires the values in ReferenceEqualizerArray to run from 0 to
  /// Length−1.
  /// </summary>
  internal class ReferenceEqualizerDataList {
    public ReferenceEqualizerDataList() {
      referenceEqualizerDataArray = new ReferenceEqualizerData[ReferenceEqualizerArray.Length];
      foreach ( var refEq in ReferenceEqualizerArray ) {
        referenceEqualizerDataArray[(int)refEq] = new ReferenceEqualizerData();
      }
    }

    public ReferenceEqualizerData this[ReferenceEqualizer equalizer] {
      get { return this.referenceEqualizerDataArray[(int)equalizer]; }
    }

    private ReferenceEqualizerData[] referenceEqualizerDataArray { get; set; }
  }

  internal class ReferenceEqualizerData {
    public ReferenceEqualizerData() {
      // One counter per pixel of SamplingDataSize, which Clear zeroes through PixelDBClear.
      this.SamplingPixelData = new Int32[SamplingDataSize.Width, SamplingDataSize.Height];

      this.Items = new ScopeMeasurementResultItemList();
      this.Areas = null;

      this.PAM4LevelsResultDataArray = new PAM4LevelsResultData[PAM4LevelArray.Length];
      foreach ( var level in PAM4LevelArray ) {
        this.PAM4LevelsResultDataArray[(Int32)level] = new PAM4LevelsResultData( SamplingDataSize );
      }
      // 変更前動作確認用のVer1の計算だけ残しておく
      this.PAM4_OMA = new PAM4OMACalculater();
      // The Ver1 calculator is bound to the OuterOMA objects of level slots 0 and 3. When those
      // levels are cleared or copied into, the data Ver1 sees changes with them.
      this.PAM4_OMA.SetVer1Instance( this.PAM4LevelsResultDataArray[0].OuterOMA, this.PAM4LevelsResultDataArray[3].OuterOMA );

      // Six segments, matching the loop bound in ClearPreviousTDECQ.
      this.PreviousPartialTDECQ = new Double[6];
      this.PreviousPartialNoiseMargin = new Double[6];
      this.TransitionTime = new TransitionTimes();
    }

    /// <summary>
    /// PowerMonitor is not reset here. Only the Ver2 OMA calculator is cleared directly, while the
    /// OuterOMA data bound to Ver1 is cleared through each level's Clear.
    /// </summary>
    public void Clear() {
      SamplingDataFunctions.PixelDBClear( this.SamplingPixelData );
      this.SamplingDataAverage = 0.0;
      this.IsQuestionableEye = false;
      this.Items.Clear();
      this.Areas = null;
      var action = new Action<PAM4LevelsResultData>( ( level ) => { level.Clear(); } );
      Array.ForEach( PAM4LevelsResultDataArray, action );
      this.PAM4_OMA.Ver2Calculater.Clear();
      this.TransitionTime.Clear();
      this.ClearPreviousTDECQ();
      this.ClearPreviousVECS();
    }

    /// <summary>
    /// NaN marks that there is no previous TDECQ or noise-margin value. The rectangle arrays are
    /// replaced with new arrays of empty rectangles, not cleared in place. The constructor does not
    /// call this, so until Clear runs PreviousTDECQ is 0 and the rectangle arrays are null.
    /// </summary>
    public void ClearPreviousTDECQ() {
      this.PreviousTDECQ = Double.NaN;
      this.PreviousNoiseMargin = Double.NaN;
      for ( Int32 segment = 0; segment < 6; segment++ ) {
        this.PreviousPartialTDECQ[segment] = Double.NaN;
        this.PreviousPartialNoiseMargin[segment] = Double.NaN;
      }
      this.PreviousTDECQXRange = new Rectangle[2];
      this.PreviousTDECQThreshold = new Rectangle[2, PAM4EyePositionArray.Length];
      this.TDECQResultReason = TDECQResultState.None;
    }

    /// <summary>
    /// Works like ClearPreviousTDECQ, but for the VECS value and its rectangles.
    /// </summary>
    public void ClearPreviousVECS() {
      this.PreviousVECS = Double.NaN;
      this.PreviousVECSXRange = new Rectangle[2];
      this.PreviousVECSThreshold = new Rectangle[2, PAM4EyePositionArray.Length];
    }

    public Int32[,] SamplingPixelData { get; private set; }

    public Double SamplingDataAverage { get; set; }

    public Double PowerMonitor { get; set; }

    public Boolean IsQuestionableEye { get; set; }

    public ScopeMeasurementResultItemList Items { get; private set; }

    public Double PreviousTDECQ { get; set; }

    public Double PreviousNoiseMargin { get; set; }

    public Rectangle[] PreviousTDECQXRange { get; set; }

    public Rectangle[,] PreviousTDECQThreshold { get; set; }

    public TDECQResultState TDECQResultReason { get; set; }

    public Double[] PreviousPartialTDECQ { get; set; }

    public Double PreviousVECS { get; set; }

    public Rectangle[] PreviousVECSXRange { get; set; }

    public Rectangle[,] PreviousVECSThreshold { get; set; }

    public Double[] PreviousPartialNoiseMargin { get; set; }

    public TransitionTimes TransitionTime { get; set; }

    public AmpTimeMeasurementBounds Areas { get; set; }

    /// <summary>
    /// Indexed by the PAM4Level's integer value, in the same way as the array built in the
    /// constructor.
    /// </summary>
    public PAM4LevelsResultData this[PAM4Level level] { get { return PAM4LevelsResultDataArray[(int)level]; } }

    private PAM4LevelsResultData[] PAM4LevelsResultDataArray { get; set; }

    public PAM4OMACalculater PAM4_OMA { get; private set; }
  }

  /// <summary>
  /// Holds a 2-D pixel layer, one RIN counter per pixel row and the outer OMA result for one PAM4
  /// level.
  /// </summary>
  public class PAM4LevelsResultData {
    public PAM4LevelsResultData() {
      this.LayeredPixelData = new Int32[0, 0];
      this.RINData = new Int64[0];
      this.OuterOMA = new TotalOuterOMAResultData();
    }

    public PAM4LevelsResultData( Size pixelDataSize )
      : this() {
      this.InitializeParameter( pixelDataSize );
    }

    /// <summary>
    /// Reallocates an array only when its size differs, so calling this again with the same size
    /// keeps the existing contents. For example, the default 0×0 layer becomes Width×Height, and
    /// RINData gets Height entries.
    /// </summary>
    public void InitializeParameter( Size pixelDataSize ) {
      if ( this.LayeredPixelData.GetLength( 0 ) != pixelDataSize.Width || this.LayeredPixelData.GetLength( 1 ) != pixelDataSize.Height ) {
        this.LayeredPixelData = new Int32[pixelDataSize.Width, pixelDataSize.Height];
      }
      if ( this.RINData.Length != pixelDataSize.Height ) {
        this.RINData = new Int64[pixelDataSize.Height];
      }
    }

    public void Clear() {
      SamplingDataFunctions.PixelDBClear( this.LayeredPixelData );
      Array.Clear( this.RINData, 0, this.RINData.Length );
      this.OuterOMA.Clear();
    }

    /// <summary>
    /// Layered pixel data is copied only on a pattern update and only when both arrays have the
    /// same total element count. RIN data is copied only when the lengths match, and any mismatch
    /// is skipped without error. Array.Copy on 2-D arrays copies in flat order, so a 4×6 layer
    /// would fill a 6×4 destination, since both hold 24 elements.
    /// </summary>
    public void CopyTo( PAM4LevelsResultData dest, Boolean isPatternUpdate ) {
      if ( isPatternUpdate ) {
        Int32 layeredPixelDataLength = this.LayeredPixelData.Length;
        if ( layeredPixelDataLength == dest.LayeredPixelData.Length ) {
          Array.Copy( this.LayeredPixelData, dest.LayeredPixelData, layeredPixelDataLength );
        }
      }

      Int32 rinDataLength = this.RINData.Length;
      if ( rinDataLength == dest.RINData.Length ) {
        Array.Copy( this.RINData, dest.RINData, rinDataLength );
      }

      this.OuterOMA.CopyTo( dest.OuterOMA );
    }

    public Int32[,] LayeredPixelData { get; private set; }

    public Int64[] RINData { get; private set; }

    public TotalOuterOMAResultData OuterOMA { get; private set; }
  }

  public class TransitionTimes {
    public TransitionTimes() {
      this.RiseTime = new TransitionTime();
      this.FallTime = new TransitionTime();
    }

    public void Clear() {
      this.RiseTime.Clear();
      this.FallTime.Clear();
    }

    /// <summary>
    /// Each edge is updated conditionally through TransitionTime.Update, while CopyFrom overwrites
    /// both edges unconditionally.
    /// </summary>
    public void Update( TransitionTimes times ) {
      this.RiseTime.Update( times.RiseTime );
      this.FallTime.Update( times.FallTime );
    }

    public void CopyFrom( TransitionTimes times ) {
      this.RiseTime.CopyFrom( times.RiseTime );
      this.FallTime.CopyFrom( times.FallTime );
    }

    public TransitionTime RiseTime { get; private set; }

    public TransitionTime FallTime { get; private set; }
  }

  /// <summary>
  /// Stores the index length and symbol count measured for one edge.
  /// </summary>
  public class TransitionTime {
    public TransitionTime() {
      this.Clear();
    }

    /// <summary>
    /// Keeps the measurement with the longest symbol length seen so far, and a tie replaces the
    /// stored value. For example, with 8 stored, an update of 5 is ignored and an update of 8
    /// overwrites. After Clear the stored −1 accepts any symbol length of −1 or more.
    /// </summary>
    public void Update( Double indexLength, Int32 symbolLength ) {
      if ( this.SymbolLength <= symbolLength ) {
        this.IndexLength = indexLength;
        this.SymbolLength = symbolLength;
      }
    }

    public void Update( TransitionTime transitionTime ) {
      if ( this.SymbolLength <= transitionTime.SymbolLength ) {
        this.CopyFrom( transitionTime );
      }
    }

    /// <summary>
    /// −1 in both fields makes Valid false and lets the next Update win.
    /// </summary>
    public void Clear() {
      this.IndexLength = -1;
      this.SymbolLength = -1;
    }

    public void CopyFrom( TransitionTime transitionTime ) {
      this.IndexLength = transitionTime.IndexLength;
      this.SymbolLength = transitionTime.SymbolLength;
    }

    /// <summary>
    /// Both values must be strictly positive, so the cleared state (−1) and zero are both invalid.
    /// </summary>
    public Boolean Valid { get { return ( 0 < this.IndexLength && 0 < this.SymbolLength ); } }

    public Double IndexLength { get; private set; }

    public Int32 SymbolLength { get; private set; }
  }
}
