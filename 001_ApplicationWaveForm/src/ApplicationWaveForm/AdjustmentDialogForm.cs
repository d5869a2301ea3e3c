/*
 * Builds the adjustment dialog's correction model, which fills the option lists for board,
 * channel, port, filter, range, wavelength, rate, step and per-board correction type, and moves
 * correction values between text and the board's RAM. GetRAMValue reads a correction buffer
 * through ScopeBoardInterface.CommonInterface and turns it into comma-separated text. SetRAMValue
 * parses such text back into typed values and writes them as raw bytes. The parameterless
 * overloads use SelectCorrectionID and CreateReadWriteRAMArgList and store the result in Status.
 * InitializeROM forces a board and channel to initialize and then checks the fixed correction
 * version it reads back.
 */
using static ApplicationWaveForm.AdjustmentDialogBase;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
	internal partial class AdjustmentDialogForm : Form
	{
		/// <summary>
		/// InitializeROM reports success only when the version read from the board equals this
		/// value.
		/// </summary>
		private static readonly int CurrentCorrectionVersion = 3;
                /// <summary>
                /// Adds nothing to its base; the constructor only hands the presenter on.
                /// </summary>
                public class SamplerModel : AdjustmentDialogBase.SamplerModelBase
		{
			public SamplerModel(ScopePresenter presenter) : base(presenter) { }
		}
		internal partial class CorrectionModel : AdjustmentDialogBase.CorrectionModelBase
		{
			/// <summary>
			/// Unlike SamplerModel, this constructor does not chain to a base constructor taking
			/// the presenter; it assigns Presenter itself before building the lists.
			/// </summary>
			public CorrectionModel(ScopePresenter presenter)
			{
				Presenter = presenter;

				// Only board and type_current are given callbacks (UpdateTypeItems and
				// UpdateCorrectionSettingEnables); every other list is built without one.
				board = new ListModel(UpdateTypeItems);
				// channel_current and type_current get no items in this constructor, unlike the
				// fixed lists filled below.
				channel_current = new ListModel();
				channel_sampler = new ListModel();
				channel_oe = new ListModel();
				port = new ListModel();
				filter = new ListModel();
				fiberType = new ListModel();
				range = new ListModel();
				wavelength = new ListModel();
				rate = new ListModel();
				step = new ListModel();
				type_current = new ListModel(UpdateCorrectionSettingEnables);
				type_scope = new ListModel();
				type_sampler = new ListModel();
				type_oe = new ListModel();
				type_cru = new ListModel();

				// Board items carry the values 0 to 3 in display order.
				board.ItemList.Add(new ListModelItem("Scope", 0));
				board.ItemList.Add(new ListModelItem("Sampler", 1));
				board.ItemList.Add(new ListModelItem("O/E", 2));
				board.ItemList.Add(new ListModelItem("CRU", 3));

				channel_sampler.ItemList.Add(new ListModelItem("#1", 0));
				channel_sampler.ItemList.Add(new ListModelItem("#2", 1));

				channel_oe.ItemList.Add(new ListModelItem("ChA", 0));
				channel_oe.ItemList.Add(new ListModelItem("ChB", 1));
				channel_oe.ItemList.Add(new ListModelItem("ChC", 2));
				channel_oe.ItemList.Add(new ListModelItem("ChD", 3));

				port.ItemList.Add(new ListModelItem("Port1", 0));
				port.ItemList.Add(new ListModelItem("Port2", 1));

				filter.ItemList.Add(new ListModelItem("No Filter", 0));
				filter.ItemList.Add(new ListModelItem("100GbE/4", 1));
				filter.ItemList.Add(new ListModelItem("100GbE/4 FEC", 2));
				filter.ItemList.Add(new ListModelItem("OTU-4", 3));
				filter.ItemList.Add(new ListModelItem("32GFC", 4));
				filter.ItemList.Add(new ListModelItem("40GElectrical", 5));
				filter.ItemList.Add(new ListModelItem("PT Reference", 6));

				range.ItemList.Add(new ListModelItem("High", 0));
				range.ItemList.Add(new ListModelItem("Middle", 1));
				range.ItemList.Add(new ListModelItem("Low", 2));

				// Fiber-type values come from Scope.ToFirmValue rather than from literal numbers,
				// so they follow the firmware's encoding of the connector type.
				fiberType.ItemList.Add(new ListModelItem("SMF", Scope.ToFirmValue(Scope.OEInputConnectorType.SMF)));
				fiberType.ItemList.Add(new ListModelItem("MMF", Scope.ToFirmValue(Scope.OEInputConnectorType.MMF)));

				// List position does not match the value here: the second entry carries 5 and
				// "User MMF" carries 4, so an item's value, not its index, identifies the
				// wavelength.
				wavelength.ItemList.Add(new ListModelItem("850nm", 0));
				wavelength.ItemList.Add(new ListModelItem("850nm SMF", 5));
				wavelength.ItemList.Add(new ListModelItem("850nm VCSEL", 6));
				wavelength.ItemList.Add(new ListModelItem("1310nm", 1));
				wavelength.ItemList.Add(new ListModelItem("1550nm", 2));
				wavelength.ItemList.Add(new ListModelItem("User SMF", 3));
				wavelength.ItemList.Add(new ListModelItem("User SMF2", 7));
				wavelength.ItemList.Add(new ListModelItem("User SMF3", 8));
				wavelength.ItemList.Add(new ListModelItem("User SMF4", 9));
				wavelength.ItemList.Add(new ListModelItem("User MMF", 4));
				wavelength.ItemList.Add(new ListModelItem("User MMF2", 10));
				wavelength.ItemList.Add(new ListModelItem("User MMF3", 11));
				wavelength.ItemList.Add(new ListModelItem("User MMF4", 12));

				rate.ItemList.Add(new ListModelItem("High", 0));
				rate.ItemList.Add(new ListModelItem("Middle", 1));
				rate.ItemList.Add(new ListModelItem("Low", 2));

				step.ItemList.Add(new ListModelItem("10", 0));
				step.ItemList.Add(new ListModelItem("100", 1));

				// Each board type has its own list, and the values are not contiguous across the
				// lists; the scope list, for example, holds 5, 6 and 24.
				type_scope.ItemList.Add(new ListModelItem("SRDV", 5));
				type_scope.ItemList.Add(new ListModelItem("SRDV Temperature Gain", 6));
				type_scope.ItemList.Add(new ListModelItem("Slew Rate (High/Low)", 24));

				type_sampler.ItemList.Add(new ListModelItem("DAC Value", 0));
				type_sampler.ItemList.Add(new ListModelItem("DAC Offset", 1));
				type_sampler.ItemList.Add(new ListModelItem("DAC Temperature Gain", 2));
				type_sampler.ItemList.Add(new ListModelItem("SRDI", 3));
				type_sampler.ItemList.Add(new ListModelItem("SRDI Temperature Gain", 4));
				type_sampler.ItemList.Add(new ListModelItem("Filter ExR", 7));
				type_sampler.ItemList.Add(new ListModelItem("Filter Power", 8));
				type_sampler.ItemList.Add(new ListModelItem("IF Gain", 9));
				type_sampler.ItemList.Add(new ListModelItem("DC Offset", 10));
				type_sampler.ItemList.Add(new ListModelItem("Leak Phase Shifter", 11));
				type_sampler.ItemList.Add(new ListModelItem("Leak Delay", 12));
				type_sampler.ItemList.Add(new ListModelItem("Leak FIR", 13));
				type_sampler.ItemList.Add(new ListModelItem("Strobe Offset", 14));
				type_sampler.ItemList.Add(new ListModelItem("Strobe Period", 15));
				type_sampler.ItemList.Add(new ListModelItem("Strobe Timing", 16));
				type_sampler.ItemList.Add(new ListModelItem("Strobe Delay", 17));
				type_sampler.ItemList.Add(new ListModelItem("Linearity", 18));
				type_sampler.ItemList.Add(new ListModelItem("Filter Gain", 36));
				type_sampler.ItemList.Add(new ListModelItem("Filter Phase", 37));
				type_sampler.ItemList.Add(new ListModelItem("Filter Taps 50%", 38));
				type_sampler.ItemList.Add(new ListModelItem("Filter Taps 75%", 39));
				type_sampler.ItemList.Add(new ListModelItem("Filter Taps 33GHz", 42));
				type_sampler.ItemList.Add(new ListModelItem("Filter Taps 40GHz", 43));
				type_sampler.ItemList.Add(new ListModelItem("Filter Taps 43GHz", 44));
				type_sampler.ItemList.Add(new ListModelItem("Leak Phase Shifter(a1)", 64));
				type_sampler.ItemList.Add(new ListModelItem("Leak Phase Shifter(a2)", 65));

				type_oe.ItemList.Add(new ListModelItem("Conversion Gain", 19));
				type_oe.ItemList.Add(new ListModelItem("Responsivity", 20));
				type_oe.ItemList.Add(new ListModelItem("Slope", 21));
				type_oe.ItemList.Add(new ListModelItem("Intercept Voltage", 22));
				type_oe.ItemList.Add(new ListModelItem("Intercept Current", 23));
				type_oe.ItemList.Add(new ListModelItem("CW Power Source Difference", 45));
				type_oe.ItemList.Add(new ListModelItem("ADC Transient Correction", 46));
				type_oe.ItemList.Add(new ListModelItem("Out Range Slope2", 47));

				type_cru.ItemList.Add(new ListModelItem("CRU Lock detect(100ppm)", 31));
				type_cru.ItemList.Add(new ListModelItem("CRU Lock detect(1ppm)", 32));
				type_cru.ItemList.Add(new ListModelItem("VCO Threshold(High_1)", 33));
				type_cru.ItemList.Add(new ListModelItem("VCO Threshold(Low)", 34));
				type_cru.ItemList.Add(new ListModelItem("VCO Unlock Count", 35));
				type_cru.ItemList.Add(new ListModelItem("VCO Threshold(High_2)", 40));
				type_cru.ItemList.Add(new ListModelItem("VCO Threshold(High_3)", 41));

				// StatusChanged starts as a no-op delegate, so it is not null after construction,
				// and Status starts as None with "--" until a read or write replaces it.
				Timestamp = DateTime.Now;
				StatusChanged = s => { };
				Status = new CorrectionStatus(StatusType.None, "--");
			}

			/// <summary>
			/// Reads the correction buffer for id and argArray and renders every element as decimal
			/// text; the status is Failure when nothing was read or the text ends up empty.
			/// </summary>
			public override CorrectionStatus GetRAMValue(ScopeBoardInterface.CorrectionID id, int[] argArray, out string text)
			{
				var buffer = ScopeBoardInterface.CommonInterface.GetCorrectionBuffer((int)id, argArray);

				// A byte count of zero or less returns Failure with empty text before any
				// conversion is tried.
				if (buffer.CorrectionByteCount <= 0)
				{
					text = string.Empty;
					return new CorrectionStatus(StatusType.Failure, "GetValue from RAM.");
				}

				string[] texts = null;
				// The element type decides how the raw bytes are read; Bit8 uses the byte buffer
				// directly rather than GetCorrection.
				switch (buffer.TypeInfo)
				{
					case ApplicationWaveForm.ScopeBoardInterface.TypeInfo.Int8:
						texts = Array.ConvertAll(buffer.GetCorrection<sbyte>(), (i => i.ToString()));
						break;
					case ApplicationWaveForm.ScopeBoardInterface.TypeInfo.Int16:
						texts = Array.ConvertAll(buffer.GetCorrection<short>(), (i => i.ToString()));
						break;
					case ApplicationWaveForm.ScopeBoardInterface.TypeInfo.Int32:
						texts = Array.ConvertAll(buffer.GetCorrection<int>(), (i => i.ToString()));
						break;
					case ApplicationWaveForm.ScopeBoardInterface.TypeInfo.Int64:
						texts = Array.ConvertAll(buffer.GetCorrection<long>(), (i => i.ToString()));
						break;
					case ApplicationWaveForm.ScopeBoardInterface.TypeInfo.Bit8:
						texts = Array.ConvertAll(buffer.Buffer, (i => i.ToString()));
						break;
					case ApplicationWaveForm.ScopeBoardInterface.TypeInfo.Bit16:
						texts = Array.ConvertAll(buffer.GetCorrection<ushort>(), (i => i.ToString()));
						break;
					case ApplicationWaveForm.ScopeBoardInterface.TypeInfo.Bit32:
						texts = Array.ConvertAll(buffer.GetCorrection<uint>(), (i => i.ToString()));
						break;
					case ApplicationWaveForm.ScopeBoardInterface.TypeInfo.Bit64:
						texts = Array.ConvertAll(buffer.GetCorrection<ulong>(), (i => i.ToString()));
						break;
					default:
						// An unrecognized type yields one empty string, which joins to empty text
						// and so gives Failure at the return.
						texts = new string[] { string.Empty };
						break;
				}

				// Filter-gain, phase and tap corrections are held as integers scaled by 10^8; each
				// value is parsed as a long and divided back, so a stored 123456789 shows as
				// 1.23456789.
				if ((id >= ApplicationWaveForm.ScopeBoardInterface.CorrectionID.Sampler_FilterGain && id <= ApplicationWaveForm.ScopeBoardInterface.CorrectionID.Sampler_FilterTapsFor43GHz) ||
					(id >= ApplicationWaveForm.ScopeBoardInterface.CorrectionID.Filter_FilterGain && id <= ApplicationWaveForm.ScopeBoardInterface.CorrectionID.Filter_FilterTapsFor40GHz))
				{
					var coefficient = Math.Pow(10, 8);

					texts = texts.Select(s => ((double)(long.Parse(s) / coefficient)).ToString()).ToArray();
				}

				// Elements are joined with commas, the same separator SetRAMValue splits on.
				text = string.Join(",", texts);

				return new CorrectionStatus(string.IsNullOrEmpty(text) ? StatusType.Failure : StatusType.Success, "GetValue from RAM.");
			}

			/// <summary>
			/// Uses the currently selected correction and the argument list built from the dialog,
			/// records the status in Status and returns only the text.
			/// </summary>
			public override string GetRAMValue()
			{
				string text;

				Status = GetRAMValue(SelectCorrectionID, CreateReadWriteRAMArgList(), out text);
				return text;
			}

			/// <summary>
			/// Splits the text on commas, trims each entry, converts it to the correction's element
			/// type and writes the bytes to RAM.
			/// </summary>
			public override CorrectionStatus SetRAMValue(ScopeBoardInterface.CorrectionID id, int[] argArray, string text)
			{
				var resultTexts = text.Split(',');
				for (var s = 0; s < resultTexts.Length; s++)
					resultTexts[s] = resultTexts[s].Trim();

				// Inverse of the scaling in GetRAMValue: each entry is rounded to 9 decimals,
				// multiplied by 10^8 and truncated by the long cast, so "0.5" becomes 50000000.
				if ((id >= ApplicationWaveForm.ScopeBoardInterface.CorrectionID.Sampler_FilterGain && id <= ApplicationWaveForm.ScopeBoardInterface.CorrectionID.Sampler_FilterTapsFor43GHz) ||
					(id >= ApplicationWaveForm.ScopeBoardInterface.CorrectionID.Filter_FilterGain && id <= ApplicationWaveForm.ScopeBoardInterface.CorrectionID.Filter_FilterTapsFor40GHz))
				{
					var coefficient = Math.Pow(10, 8);

					List<string> list;
					try
					{
						list = resultTexts.Select(s => ((long)(Math.Round(double.Parse(s),
												9) *
												coefficient)).ToString()).ToList();
					}
					catch
					{
						// Any entry that is not a number, such as an empty entry left by a
						// trailing comma, fails the whole write before anything is sent.
						return new CorrectionStatus(StatusType.Failure, "TextBox text was not in a correct format.");
					}

					// Short lists are padded with "0" up to 256 entries for filter gain and phase
					// and 512 for the other ranges; three values for filter gain become 3 values
					// plus 253 zeros, while longer lists are not cut.
					var count = (id == ApplicationWaveForm.ScopeBoardInterface.CorrectionID.Sampler_FilterGain || id == ApplicationWaveForm.ScopeBoardInterface.CorrectionID.Sampler_FilterPhase) ? 256 : 512;
					if (list.Count < count)
						list.AddRange(Enumerable.Repeat("0", count - list.Count));

					resultTexts = list.ToArray();
				}

				// The element type is asked for by id rather than taken from a prior read.
				var type = ScopeBoardInterface.CommonInterface.GetCorrectionType((int)id);
				Array array = null;

				try
				{

					// Parse errors include overflow, so "300" under Int8 or "-1" under Bit16
					// throws and is caught below as a format failure.
					switch (type)
					{
						case ApplicationWaveForm.ScopeBoardInterface.TypeInfo.Int8:
							array = Array.ConvertAll(resultTexts, (s => sbyte.Parse(s)));
							break;
						case ApplicationWaveForm.ScopeBoardInterface.TypeInfo.Int16:
							array = Array.ConvertAll(resultTexts, (s => short.Parse(s)));
							break;
						case ApplicationWaveForm.ScopeBoardInterface.TypeInfo.Int32:
							array = Array.ConvertAll(resultTexts, (s => int.Parse(s)));
							break;
						case ApplicationWaveForm.ScopeBoardInterface.TypeInfo.Int64:
							array = Array.ConvertAll(resultTexts, (s => long.Parse(s)));
							break;
						case ApplicationWaveForm.ScopeBoardInterface.TypeInfo.Bit8:
							array = Array.ConvertAll(resultTexts, (s => byte.Parse(s)));
							break;
						case ApplicationWaveForm.ScopeBoardInterface.TypeInfo.Bit16:
							array = Array.ConvertAll(resultTexts, (s => ushort.Parse(s)));
							break;
						case ApplicationWaveForm.ScopeBoardInterface.TypeInfo.Bit32:
							array = Array.ConvertAll(resultTexts, (s => uint.Parse(s)));
							break;
						case ApplicationWaveForm.ScopeBoardInterface.TypeInfo.Bit64:
							array = Array.ConvertAll(resultTexts, (s => ulong.Parse(s)));
							break;
					}
				}
				catch
				{
					return new CorrectionStatus(StatusType.Failure, "TextBox text was not in a correct format.");
				}

				// Byte length is the element count times the per-element size from Size();
				// BlockCopy copies the primitive array's raw bytes in memory order.
				var buffer = new byte[array.Length * type.Size()];
				Buffer.BlockCopy(array, 0, buffer, 0, buffer.Length);

				// Each argument is narrowed to a byte by an explicit cast, which in the default
				// unchecked context keeps only the low 8 bits, so 256 becomes 0.
				var argArray2 = Array.ConvertAll(argArray, num => (byte)num);

				// A return code of 0 from SetCorrectionBuffer is the only success.
				return new CorrectionStatus(ScopeBoardInterface.CommonInterface.SetCorrectionBuffer((int)id, argArray2, buffer) == 0 ? StatusType.Success : StatusType.Failure, "SetValue from RAM.");
			}

			/// <summary>
			/// Writes using the selected correction and dialog arguments and keeps the outcome in
			/// Status.
			/// </summary>
			public override void SetRAMValue(string text)
			{
				Status = SetRAMValue(SelectCorrectionID, CreateReadWriteRAMArgList(), text);
			}

			/// <summary>
			/// Forces initialization of the given board and channel, then reads the fixed
			/// correction info; success needs a non-null result whose first item equals
			/// CurrentCorrectionVersion and whose second item is 0.
			/// </summary>
			public override CorrectionStatus InitializeROM(Scope.BoardType board, Scope.Channel channel)
			{
				ScopeBoardInterface.ForceInitialize((int)board, (int)channel);
				var correctionInfo = ScopeBoardInterface.ReadCorrectionInfo((int)board, (int)channel, Scope.CorrectionType.Fixed);

				return new CorrectionStatus(correctionInfo != null && correctionInfo.Item1 == AdjustmentDialogForm.CurrentCorrectionVersion && correctionInfo.Item2 == 0 ? StatusType.Success : StatusType.Failure, "Initialize corrections ROM and RAM.");
			}
		}
	}
}
