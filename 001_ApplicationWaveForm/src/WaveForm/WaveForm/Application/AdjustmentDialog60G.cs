/*
 * Defines the 60G models for the adjustment dialog: a sampler model that reads and writes the
 * board's NLTL value, and a correction model that fills the dialog's selection lists and moves
 * correction values between text and board RAM. The correction model's GetRAMValue reads a
 * correction buffer, turns each element into decimal text according to the reported element type
 * and joins the values with commas. SetRAMValue does the reverse: it splits and parses the text,
 * packs the numbers into a byte buffer and writes it with the argument bytes. Six gain/phase
 * correction IDs are scaled by 10^8 in both directions, and on write they are padded with zeros to
 * a fixed count. InitializeROM forces re-initialization of a board channel and checks the stored
 * correction version against CurrentCorrectionVersion60G.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections.Generic;
namespace ApplicationWaveForm
{
  internal partial class AdjustmentDialog60GForm : Form
  {
    /// <summary>
    /// Expected correction version for this model; InitializeROM reports Success only when
    /// ReadCorrectionInfo returns this value (1) as its first item.
    /// </summary>
    private static readonly int CurrentCorrectionVersion60G = 1;

    /// <summary>
    /// Sampler model that adds the NLTL value to the base sampler model; the value lives on
    /// ScopeBoardInterface, not in this object.
    /// </summary>
    public class SamplerModel60G : AdjustmentDialogBase.SamplerModelBase
    {
      public SamplerModel60G(ScopePresenter presenter) : base(presenter) { }
      /// <summary>
      /// Passes straight through to ScopeBoardInterface.NLTL, so reading it reflects whatever was
      /// last written there by any caller.
      /// </summary>
      public int NLTL
      {
        get { return ScopeBoardInterface.NLTL; }
        // The int is narrowed to UInt16 on write, so only values 0 to 65535 are stored unchanged.
        set { ScopeBoardInterface.NLTL = (UInt16)value; }
      }
    }

    public partial class CorrectionModel60G : AdjustmentDialogBase.CorrectionModelBase
    {
      /// <summary>
      /// Sampling-rate lists: samplingrate_1 is filled from
      /// Scope.GainPhaseFiltersSamplingRateDependency and samplingrate_2 holds three fixed rates,
      /// while samplingrate_current is created empty here.
      /// </summary>
      AdjustmentDialogBase.ListModel samplingrate_current;
      AdjustmentDialogBase.ListModel samplingrate_1;
      AdjustmentDialogBase.ListModel samplingrate_2;

      /// <summary>
      /// Builds every list model and its items in a fixed order, then sets the timestamp, an empty
      /// status-change handler and a neutral status, so that the model is ready to bind without
      /// further setup.
      /// </summary>
      public CorrectionModel60G(ScopePresenter presenter)
      {
        Presenter = presenter;

        // board and type_current are the only lists built with a method argument (UpdateTypeItems
        // and UpdateCorrectionSettingEnables_SampingRateItems), and every other list is built
        // without one.
        board = new AdjustmentDialogBase.ListModel(UpdateTypeItems);
        channel_current = new AdjustmentDialogBase.ListModel();
        channel_sampler = new AdjustmentDialogBase.ListModel();
        channel_oe = new AdjustmentDialogBase.ListModel();
        port = new AdjustmentDialogBase.ListModel();
        filter = new AdjustmentDialogBase.ListModel();
        fiberType = new AdjustmentDialogBase.ListModel();
        range = new AdjustmentDialogBase.ListModel();
        wavelength = new AdjustmentDialogBase.ListModel();
        rate = new AdjustmentDialogBase.ListModel();
        samplingrate_current = new AdjustmentDialogBase.ListModel();
        samplingrate_1 = new AdjustmentDialogBase.ListModel();
        samplingrate_2 = new AdjustmentDialogBase.ListModel();
        step = new AdjustmentDialogBase.ListModel();
        type_current = new AdjustmentDialogBase.ListModel(UpdateCorrectionSettingEnables_SampingRateItems);
        type_scope = new AdjustmentDialogBase.ListModel();
        type_sampler = new AdjustmentDialogBase.ListModel();
        type_oe = new AdjustmentDialogBase.ListModel();


        // Each board item carries the Scope.BoardType value cast to Int32, so a selected item's
        // value converts back to the board type directly.
        board.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Scope", (Int32)Scope.BoardType.Scope));
        board.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Sampler", (Int32)Scope.BoardType.Sampler));
        board.ItemList.Add(new AdjustmentDialogBase.ListModelItem("O/E", (Int32)Scope.BoardType.OE));

        // Channel item values are zero-based positions: #1/#2 for the sampler map to 0 and 1, and
        // ChA to ChD for the O/E board map to 0 to 3.
        channel_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("#1", 0));
        channel_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("#2", 1));
        channel_oe.ItemList.Add(new AdjustmentDialogBase.ListModelItem("ChA", 0));
        channel_oe.ItemList.Add(new AdjustmentDialogBase.ListModelItem("ChB", 1));
        channel_oe.ItemList.Add(new AdjustmentDialogBase.ListModelItem("ChC", 2));
        channel_oe.ItemList.Add(new AdjustmentDialogBase.ListModelItem("ChD", 3));

        port.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Port1", 0));
        port.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Port2", 1));

        // Filter items are numbered 0 to 8 in display order, so an item's value equals its
        // position in the list.
        filter.ItemList.Add(new AdjustmentDialogBase.ListModelItem("No Filter", 0));
        filter.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Variable(40G)", 1));
        filter.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Variable(42G)", 2));
        filter.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Variable(45G)", 3));
        filter.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Variable(50G)", 4));
        filter.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Variable(55G)", 5));
        filter.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Variable(60G)", 6));
        filter.ItemList.Add(new AdjustmentDialogBase.ListModelItem("60G Electrical", 7));
        filter.ItemList.Add(new AdjustmentDialogBase.ListModelItem("PT Reference", 8));

        range.ItemList.Add(new AdjustmentDialogBase.ListModelItem("High", 0));
        range.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Middle", 1));
        range.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Low", 2));

        // The display name comes from nameof on the connector type, and the stored value comes
        // from Scope.ToFirmValue rather than from the item's position.
        fiberType.ItemList.Add(new AdjustmentDialogBase.ListModelItem(
          nameof(Scope.OEInputConnectorType.SMF),
          Scope.ToFirmValue(Scope.OEInputConnectorType.SMF)));
        fiberType.ItemList.Add(new AdjustmentDialogBase.ListModelItem(
          nameof(Scope.OEInputConnectorType.MMF),
          Scope.ToFirmValue(Scope.OEInputConnectorType.MMF)));

        // Item values here do not follow display order: "850nm SMF" is listed second but carries
        // 5, and "User MMF" is listed tenth but carries 4. Code must therefore use the item's
        // value, not its index.
        wavelength.ItemList.Add(new AdjustmentDialogBase.ListModelItem("850nm", 0));
        wavelength.ItemList.Add(new AdjustmentDialogBase.ListModelItem("850nm SMF", 5));
        wavelength.ItemList.Add(new AdjustmentDialogBase.ListModelItem("850nm VCSEL", 6));
        wavelength.ItemList.Add(new AdjustmentDialogBase.ListModelItem("1310nm", 1));
        wavelength.ItemList.Add(new AdjustmentDialogBase.ListModelItem("1550nm", 2));
        wavelength.ItemList.Add(new AdjustmentDialogBase.ListModelItem("User SMF", 3));
        wavelength.ItemList.Add(new AdjustmentDialogBase.ListModelItem("User SMF2", 7));
        wavelength.ItemList.Add(new AdjustmentDialogBase.ListModelItem("User SMF3", 8));
        wavelength.ItemList.Add(new AdjustmentDialogBase.ListModelItem("User SMF4", 9));
        wavelength.ItemList.Add(new AdjustmentDialogBase.ListModelItem("User MMF", 4));
        wavelength.ItemList.Add(new AdjustmentDialogBase.ListModelItem("User MMF2", 10));
        wavelength.ItemList.Add(new AdjustmentDialogBase.ListModelItem("User MMF3", 11));
        wavelength.ItemList.Add(new AdjustmentDialogBase.ListModelItem("User MMF4", 12));

        rate.ItemList.Add(new AdjustmentDialogBase.ListModelItem("High", 0));
        rate.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Middle", 1));
        rate.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Low", 2));

        // Each rate from GainPhaseFiltersSamplingRateDependency becomes a "<value>kHz" item whose
        // value is its position. For example, a first entry of 150 would give "150kHz" with value
        // 0.
        int index = 0;
        foreach (int val in Scope.GainPhaseFiltersSamplingRateDependency)
        {
          samplingrate_1.ItemList.Add(new AdjustmentDialogBase.ListModelItem(string.Format("{0}kHz", val), index));
          index++;
        }

        // Unlike samplingrate_1, this list is fixed at three rates with values 0 to 2.
        samplingrate_2.ItemList.Add(new AdjustmentDialogBase.ListModelItem("150kHz", 0));
        samplingrate_2.ItemList.Add(new AdjustmentDialogBase.ListModelItem("300kHz", 1));
        samplingrate_2.ItemList.Add(new AdjustmentDialogBase.ListModelItem("600kHz", 2));

        step.ItemList.Add(new AdjustmentDialogBase.ListModelItem("10", 0));
        step.ItemList.Add(new AdjustmentDialogBase.ListModelItem("100", 1));

        // Correction type items carry the CorrectionID cast to Int32, one list per board, so the
        // selected item's value is the ID used for the RAM read and write calls.
        type_scope.ItemList.Add(new AdjustmentDialogBase.ListModelItem("SRDV", (Int32)ScopeBoardInterface.CorrectionID.Scope_SRDV));
        type_scope.ItemList.Add(new AdjustmentDialogBase.ListModelItem("SRDV Temperature Gain", (Int32)ScopeBoardInterface.CorrectionID.Scope_SRDV_TempGain));
        type_scope.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Slew Rate (High/Low)", (Int32)ScopeBoardInterface.CorrectionID.Scope_High_LowSlewRate));

        type_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("DAC Value", (Int32)ScopeBoardInterface.CorrectionID.Sampler_DAC_Value));
        type_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("DAC Offset", (Int32)ScopeBoardInterface.CorrectionID.Sampler_DAC_Offset));
        type_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("DAC Temperature Gain", (Int32)ScopeBoardInterface.CorrectionID.Sampler_DAC_TempCorrection));
        type_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("SRDI", (Int32)ScopeBoardInterface.CorrectionID.Sampler_SRDI));
        type_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("SRDI Temperature Gain", (Int32)ScopeBoardInterface.CorrectionID.Sampler_SRDI_TempGain));
        type_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Filter ExR", (Int32)ScopeBoardInterface.CorrectionID.Sampler_FilterExR));
        type_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Filter Power", (Int32)ScopeBoardInterface.CorrectionID.Sampler_FilterPowerCompensation));
        type_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("IF Gain", (Int32)ScopeBoardInterface.CorrectionID.Sampler_IFGain));
        type_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("DC Offset", (Int32)ScopeBoardInterface.CorrectionID.Sampler_AmpDCOffset));
        type_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Leak Time Shifter", (Int32)ScopeBoardInterface.CorrectionID.Sampler_LeakTimeShifter));
        type_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Leak Delay", (Int32)ScopeBoardInterface.CorrectionID.Sampler_LeakDelay));
        type_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Leak FIR", (Int32)ScopeBoardInterface.CorrectionID.Sampler_LeakFIR));
        type_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Strobe Offset", (Int32)ScopeBoardInterface.CorrectionID.Sampler_StrobeOffset));
        type_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Strobe Period", (Int32)ScopeBoardInterface.CorrectionID.Sampler_StrobePeriod));
        type_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Strobe Timing", (Int32)ScopeBoardInterface.CorrectionID.Sampler_StrobeTiming));
        type_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Strobe Delay", (Int32)ScopeBoardInterface.CorrectionID.Sampler_StrobeDelay));
        type_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Linearity", (Int32)ScopeBoardInterface.CorrectionID.Sampler_Linearity));
        type_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Filter Gain", (Int32)ScopeBoardInterface.CorrectionID.Sampler_FilterGain));
        type_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Filter Phase", (Int32)ScopeBoardInterface.CorrectionID.Sampler_FilterPhase));
        type_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Leak Gain", (Int32)ScopeBoardInterface.CorrectionID.Sampler_LeakGain));
        type_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("NLTL DAC Value", (Int32)ScopeBoardInterface.CorrectionID.Sampler_NLTLDACValue));
        type_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Filter ExR Correction", (Int32)ScopeBoardInterface.CorrectionID.Sampler_FilterExRCorrection));
        type_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Filter Phase Correction", (Int32)ScopeBoardInterface.CorrectionID.Sampler_FilterPhaseCorrection));
        type_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Sampling Rate dependency Gain", (Int32)ScopeBoardInterface.CorrectionID.Sampler_SamplingRate_DependencyGain));
        type_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Sampling Rate dependency Phase", (Int32)ScopeBoardInterface.CorrectionID.Sampler_SamplingRate_DependencyPhase));
        type_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Leak Phase Shifter(a1)", (Int32)ScopeBoardInterface.CorrectionID.Sampler_LeakPhaseShifter_a1));
        type_sampler.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Leak Phase Shifter(a2)", (Int32)ScopeBoardInterface.CorrectionID.Sampler_LeakPhaseShifter_a2));

        type_oe.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Conversion Gain", (Int32)ScopeBoardInterface.CorrectionID.OE_ConversionGain));
        type_oe.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Responsivity", (Int32)ScopeBoardInterface.CorrectionID.OE_Responsivity));
        type_oe.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Slope", (Int32)ScopeBoardInterface.CorrectionID.OE_VoltageSlopeIntercept));
        type_oe.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Intercept Voltage", (Int32)ScopeBoardInterface.CorrectionID.OE_InterceptVoltage));
        type_oe.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Intercept Current", (Int32)ScopeBoardInterface.CorrectionID.OE_InterceptCurrent));
        type_oe.ItemList.Add(new AdjustmentDialogBase.ListModelItem("CW Power Source Difference", (Int32)ScopeBoardInterface.CorrectionID.OE_CWPowerSourceDifference));
        type_oe.ItemList.Add(new AdjustmentDialogBase.ListModelItem("ADC Transient Correction", (Int32)ScopeBoardInterface.CorrectionID.OE_ADCTransientCorrection));
        type_oe.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Out Range Slope2", (Int32)ScopeBoardInterface.CorrectionID.OE_Out_SlopeRange2));
        type_oe.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Vcc DAC value", (Int32)ScopeBoardInterface.CorrectionID.OE_VccDACValue));
        type_oe.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Vee1 DAC value", (Int32)ScopeBoardInterface.CorrectionID.OE_Vee1DACValue));
        type_oe.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Vee2 DAC value", (Int32)ScopeBoardInterface.CorrectionID.OE_Vee2DACValue));
        type_oe.ItemList.Add(new AdjustmentDialogBase.ListModelItem("Vb DAC value", (Int32)ScopeBoardInterface.CorrectionID.OE_VbDACValue));
        type_oe.ItemList.Add(new AdjustmentDialogBase.ListModelItem("O/E input power dependency Gain", (Int32)ScopeBoardInterface.CorrectionID.OE_Inputpower_DependencyGain));
        type_oe.ItemList.Add(new AdjustmentDialogBase.ListModelItem("O/E input power dependency Phase", (Int32)ScopeBoardInterface.CorrectionID.OE_Inputpower_DependencyPhase));

        // StatusChanged starts as an empty lambda so it always holds a delegate, and Status starts
        // as None with "--" text until the first operation sets it.
        Timestamp = DateTime.Now;
        StatusChanged = (status) => { };
        Status = new AdjustmentDialogBase.CorrectionStatus(AdjustmentDialogBase.StatusType.None, "--");
      }

      /// <summary>
      /// Reads one correction from board RAM and renders it as comma-separated decimal text. It
      /// returns Failure with empty text when no bytes come back, and Failure when the joined text
      /// is empty.
      /// </summary>
      public override AdjustmentDialogBase.CorrectionStatus GetRAMValue(ScopeBoardInterface.CorrectionID id, int[] argArray, out string text)
      {
        // argArray picks which instance of the correction to read, such as board, channel or other
        // selections built by the caller.
        var result = ScopeBoardInterface.CommonInterface.GetCorrectionBuffer((int)id, argArray);
        // A zero or negative byte count is treated as a failed read, and text is cleared so the
        // out parameter is always assigned.
        if (result.CorrectionByteCount <= 0)
        {
          text = string.Empty;
          return new AdjustmentDialogBase.CorrectionStatus(AdjustmentDialogBase.StatusType.Failure, "GetValue from RAM.");
        }

        string[] strings = null;
        // The element type reported with the buffer decides how the bytes are read. For example,
        // Int16 data holding 3 and -2 becomes "3" and "-2".
        switch (result.TypeInfo)
        {
          case ScopeBoardInterface.TypeInfo.Int8: strings = Array.ConvertAll<SByte, string>(result.GetCorrection<SByte>(), (i) => { return i.ToString(); }); break;
          case ScopeBoardInterface.TypeInfo.Int16: strings = Array.ConvertAll<Int16, string>(result.GetCorrection<Int16>(), (i) => { return i.ToString(); }); break;
          case ScopeBoardInterface.TypeInfo.Int32: strings = Array.ConvertAll<Int32, string>(result.GetCorrection<Int32>(), (i) => { return i.ToString(); }); break;
          case ScopeBoardInterface.TypeInfo.Int64: strings = Array.ConvertAll<Int64, string>(result.GetCorrection<Int64>(), (i) => { return i.ToString(); }); break;
          // Unsigned 8-bit data needs no reinterpretation, so the raw Buffer bytes are formatted
          // directly.
          case ScopeBoardInterface.TypeInfo.Bit8: strings = Array.ConvertAll<Byte, string>(result.Buffer, (i) => { return i.ToString(); }); break;
          case ScopeBoardInterface.TypeInfo.Bit16: strings = Array.ConvertAll<UInt16, string>(result.GetCorrection<UInt16>(), (i) => { return i.ToString(); }); break;
          case ScopeBoardInterface.TypeInfo.Bit32: strings = Array.ConvertAll<UInt32, string>(result.GetCorrection<UInt32>(), (i) => { return i.ToString(); }); break;
          case ScopeBoardInterface.TypeInfo.Bit64: strings = Array.ConvertAll<UInt64, string>(result.GetCorrection<UInt64>(), (i) => { return i.ToString(); }); break;
          // An unknown type yields a single empty string, which joins to empty text and so leads
          // to a Failure status below.
          default:
            strings = new string[1] { string.Empty };
            break;
        }

        // These six IDs are stored as integers scaled by 10^8 and are shown as fractional numbers.
        // The same list is checked in SetRAMValue, so a change to one list must be matched in the
        // other.
        if ((id == ScopeBoardInterface.CorrectionID.Sampler_FilterGain) ||
            (id == ScopeBoardInterface.CorrectionID.Sampler_FilterPhase) ||
            (id == ScopeBoardInterface.CorrectionID.Sampler_SamplingRate_DependencyGain) ||
            (id == ScopeBoardInterface.CorrectionID.Sampler_SamplingRate_DependencyPhase) ||
            (id == ScopeBoardInterface.CorrectionID.OE_Inputpower_DependencyGain) ||
            (id == ScopeBoardInterface.CorrectionID.OE_Inputpower_DependencyPhase))
        {
          var coefficient = Math.Pow(10, 8);
          // Each value is parsed as Int64 and divided by the double coefficient, giving a
          // fractional result. For example, 12345678 becomes 0.12345678.
          strings = strings.Select((s) => ((Int64.Parse(s) / coefficient)).ToString()).ToArray();
        }

        // Values are joined with "," and no space. SetRAMValue trims each piece, so text in this
        // format can be edited and written back.
        text = string.Join(",", strings);
        return new AdjustmentDialogBase.CorrectionStatus(string.IsNullOrEmpty(text) ? AdjustmentDialogBase.StatusType.Failure : AdjustmentDialogBase.StatusType.Success, "GetValue from RAM.");
      }

      /// <summary>
      /// Reads the correction currently selected in the dialog, using the base's SelectCorrectionID
      /// and argument list, and stores the outcome in Status.
      /// </summary>
      public override string GetRAMValue()
      {
        string text;
        Status = GetRAMValue(SelectCorrectionID, CreateReadWriteRAMArgList(), out text);
        return text;
      }

      /// <summary>
      /// Parses comma-separated text into the correction's element type and writes it to board RAM.
      /// A parse error returns Failure without writing, and the result is Success only when
      /// SetCorrectionBuffer returns 0.
      /// </summary>
      public override AdjustmentDialogBase.CorrectionStatus SetRAMValue(ScopeBoardInterface.CorrectionID id, int[] argArray, string text)
      {
        // Splitting and trimming accept spaces around commas, so "1, 2 ,3" gives "1", "2" and "3".
        // Empty text gives one empty piece, which fails to parse.
        var strings = text.Split(',');
        for (int i = 0; i < strings.Length; i++) { strings[i] = strings[i].Trim(); }

        // The scaled IDs take fractional input, which is converted to integer text before the
        // common type-based parse.
        if ((id == ScopeBoardInterface.CorrectionID.Sampler_FilterGain) ||
            (id == ScopeBoardInterface.CorrectionID.Sampler_FilterPhase) ||
            (id == ScopeBoardInterface.CorrectionID.Sampler_SamplingRate_DependencyGain) ||
            (id == ScopeBoardInterface.CorrectionID.Sampler_SamplingRate_DependencyPhase) ||
            (id == ScopeBoardInterface.CorrectionID.OE_Inputpower_DependencyGain) ||
            (id == ScopeBoardInterface.CorrectionID.OE_Inputpower_DependencyPhase))
        {
          var coefficient = Math.Pow(10, 8);
          List<string> list;
          try
          {
            // Each value is rounded to 9 decimals, multiplied by 10^8 and cast to Int64, which
            // truncates any remaining fraction. For example, 0.123456789 becomes about 12345678.9,
            // and that becomes 12345678.
            list = strings.Select((s) => ((Int64)(Math.Round(double.Parse(s), 9) * coefficient)).ToString()).ToList();
          }
          catch
          {
            return new AdjustmentDialogBase.CorrectionStatus(AdjustmentDialogBase.StatusType.Failure, "TextBox text was not in a correct format.");
          }

          // The fixed element count depends on the ID pair: 2048 for filter gain and phase, 256
          // for the sampling-rate dependency pair, and 3072 for the O/E input-power pair.
          int size = 0;
          if (id == ScopeBoardInterface.CorrectionID.Sampler_FilterGain || id == ScopeBoardInterface.CorrectionID.Sampler_FilterPhase) { size = 2048; }
          else if (id == ScopeBoardInterface.CorrectionID.Sampler_SamplingRate_DependencyGain || id == ScopeBoardInterface.CorrectionID.Sampler_SamplingRate_DependencyPhase) { size = 256; }
          else if (id == ScopeBoardInterface.CorrectionID.OE_Inputpower_DependencyGain || id == ScopeBoardInterface.CorrectionID.OE_Inputpower_DependencyPhase) { size = 3072; }

          // Shorter input is padded with "0" up to the fixed count, and longer input is kept as
          // is. For example, three filter-gain values become 2048 entries with 2045 zeros.
          if (list.Count < size)
          {
            list.AddRange(Enumerable.Repeat<string>("0", size - list.Count));
          }
          strings = list.ToArray();
        }

        // The element type comes from the interface for this ID, not from the text, so every piece
        // must fit that type's range or the parse fails.
        var type = ScopeBoardInterface.CommonInterface.GetCorrectionType((int)id);
        Array array = null;
        try
        {
          switch (type)
          {
            // Parse overflow or bad characters in any piece throw here and are turned into the
            // format-error Failure.
            case ScopeBoardInterface.TypeInfo.Int8: array = Array.ConvertAll(strings, (s) => SByte.Parse(s)); break;
            case ScopeBoardInterface.TypeInfo.Int16: array = Array.ConvertAll(strings, (s) => Int16.Parse(s)); break;
            case ScopeBoardInterface.TypeInfo.Int32: array = Array.ConvertAll(strings, (s) => Int32.Parse(s)); break;
            case ScopeBoardInterface.TypeInfo.Int64: array = Array.ConvertAll(strings, (s) => Int64.Parse(s)); break;
            case ScopeBoardInterface.TypeInfo.Bit8: array = Array.ConvertAll(strings, (s) => Byte.Parse(s)); break;
            case ScopeBoardInterface.TypeInfo.Bit16: array = Array.ConvertAll(strings, (s) => UInt16.Parse(s)); break;
            case ScopeBoardInterface.TypeInfo.Bit32: array = Array.ConvertAll(strings, (s) => UInt32.Parse(s)); break;
            case ScopeBoardInterface.TypeInfo.Bit64: array = Array.ConvertAll(strings, (s) => UInt64.Parse(s)); break;
          }
        }
        catch
        {
          return new AdjustmentDialogBase.CorrectionStatus(AdjustmentDialogBase.StatusType.Failure, "TextBox text was not in a correct format.");
        }

        // The byte count is the element count times the type's Size(). BlockCopy then copies the
        // typed array's raw bytes into the buffer, for example 4 Int16 values give 8 bytes.
        var buffer = new Byte[array.Length * type.Size()];
        Buffer.BlockCopy(array, 0, buffer, 0, buffer.Length);

        // Each selection argument is narrowed to a byte before being passed along with the buffer.
        var args = Array.ConvertAll(argArray, (num) => (Byte)num);
        return new AdjustmentDialogBase.CorrectionStatus((ScopeBoardInterface.CommonInterface.SetCorrectionBuffer((int)id, args, buffer) == 0) ? AdjustmentDialogBase.StatusType.Success : AdjustmentDialogBase.StatusType.Failure, "SetValue from RAM.");
      }

      /// <summary>
      /// Writes the text to the currently selected correction, using the base's selection and
      /// argument list, and stores the outcome in Status.
      /// </summary>
      public override void SetRAMValue(string text)
      {
        Status = SetRAMValue(SelectCorrectionID, CreateReadWriteRAMArgList(), text);
      }

      /// <summary>
      /// Forces a re-initialization of the given board channel and then checks its fixed correction
      /// info. It succeeds only if that info exists, matches CurrentCorrectionVersion60G and has a
      /// second item of 0.
      /// </summary>
      public override AdjustmentDialogBase.CorrectionStatus InitializeROM(Scope.BoardType board, Scope.Channel channel)
      {
        ScopeBoardInterface.ForceInitialize((int)board, (int)channel);
        // Reading the Fixed correction info after the forced initialization checks the state the
        // initialization left behind, so the two calls must stay in this order.
        var tuple = ScopeBoardInterface.ReadCorrectionInfo((int)board, (int)channel, Scope.CorrectionType.Fixed);
        // A null tuple, a different version or a nonzero second item all give Failure, and the
        // message is the same either way.
        return new AdjustmentDialogBase.CorrectionStatus(tuple != null && tuple.Item1 == CurrentCorrectionVersion60G && tuple.Item2 == 0 ? AdjustmentDialogBase.StatusType.Success : AdjustmentDialogBase.StatusType.Failure, "Initialize corrections ROM and RAM.");
      }
    }
  }
}
