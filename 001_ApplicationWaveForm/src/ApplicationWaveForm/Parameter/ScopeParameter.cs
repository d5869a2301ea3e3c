/*
 * Holds one scope setting in one of two forms: a list of labelled choices, or a number stored as a
 * scaled long integer. It also builds the interop structs that describe the setting to
 * AppMngWrapper. For numbers, value, default, min and max are longs multiplied by 10^Digit, so
 * each double accessor divides or multiplies by DigitCoefficient through decimal. A setting counts
 * as a selection only when a selection list was supplied; its value is then one entry of
 * SelectionValueList, and CurrentIndex maps that value back to a label. ScopeParameterIDExtension
 * splits and combines IDs as a base part and a channel part using bit masks.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace ApplicationWaveForm
{
    internal class ScopeParameter
    {
        /// <summary>
        /// Each selection's value is its position, so ["Off","On"] gets values [0,1] and max 1.
        /// </summary>
        public ScopeParameter(ScopeParameterID id, string name, List<string> selections)
            : this(id, name, selections, Enumerable.Range(0, selections.Count).ToList()) { }
        /// <summary>
        /// Labels and values are taken from the tuples in the same order, so index i pairs Item1
        /// with Item2.
        /// </summary>
        public ScopeParameter(ScopeParameterID id, string name, List<Tuple<string, int>> selections)
            : this(id, name, CreateSelectionList(selections), CreateSelectionValueList(selections)) { }

        private ScopeParameter(ScopeParameterID id, string name, List<string> selections, List<int> selectionValues)
        {
            this.ID = id;
            this.Name = name;
            this.Visibie = true;
            this.Enabled = true;
            this.SelectionList = selections;
            this.SelectionValueList = selectionValues;
            // One 0xFF byte enables the first eight selections. Selection i is governed by bit i%8
            // of byte i/8, which IsEnabledValue reads and CreateSelectButtonInfo passes on as a
            // bitfield.
            this.SelectionEnabledList = new List<byte>() { 0xFF };
            // All selections are laid out in one row by default.
            this.ColumnCount = this.SelectionList.Count;
            this.Alignment = AppMngWrapper.AlignTypes.BS_CENTER;
            // Max is the last index, not the largest selection value, even when tuple values are
            // not 0..n-1.
            this.SetMax(this.SelectionList.Count - 1);
        }

        /// <summary>
        /// Numeric form: SelectionList stays null, so IsSelectionParameter is false. Setting Digit
        /// to 0 through its setter makes DigitCoefficient 1.
        /// </summary>
        public ScopeParameter(ScopeParameterID id, string name)
        {
            this.ID = id;
            this.Name = name;
            this.Visibie = true;
            this.Enabled = true;
            this.Round = 1;
            this.Unit = AppMngWrapper.ParamUnits.AE_PARAMUNIT_ID_NONE;
            this.Digit = 0;
            this.Increment = 1;
            this.UnitConversionType = AppMngWrapper.UnitConversionAndType.AE_UNIT_CONVERSION_NONE;
        }

        public ScopeParameterID ID { get; set; }
        public string Name { get; set; }
        public bool Enabled { get; set; }
        public bool Visibie { get; set; }
        public int ColumnCount { get; set; }
        /// <summary>
        /// Reads SelectionList, which is non-null only for selection parameters.
        /// </summary>
        public int SelectionCount { get { return this.SelectionList.Count; } }

        public AppMngWrapper.AlignTypes Alignment { get; set; }

        public AppMngWrapper.ParameterType ParamType { get; set; }
        public int Round { get; set; }
        public AppMngWrapper.ParamUnits Unit { get; set; }
        public int Increment { get; set; }
        public AppMngWrapper.UnitConversionAndType UnitConversionType { get; set; }

        public string TextFormat { get; set; }
        /// <summary>
        /// Digit is the number of decimal places, and the setter recomputes DigitCoefficient =
        /// 10^Digit. With Digit 2 the coefficient is 100, so a stored 1234 reads back as 12.34.
        /// Stored longs are not rescaled, so set Digit before calling any double setter.
        /// </summary>
        public int Digit
        {
            get { return this.digit; }
            set
            {
                this.digit = value;
                this.DigitCoefficient = (int)Math.Pow(10, this.Digit);
            }
        }

        /// <summary>
        /// Value is reset only if a default was set through one of the SetDefaultValue methods;
        /// otherwise it is left unchanged.
        /// </summary>
        public void Initialize()
        {
            if (this.defaultValueEnable)
            {
                this.value = this.GetDefaultValue();
            }
        }

        public override string ToString()
        {
            return this.ToString(this.TextFormat);
        }

        /// <summary>
        /// A selection returns the label at CurrentIndex. A number with Digit 0 is formatted as a
        /// long, otherwise as the scaled double. An empty format falls back to the default
        /// ToString.
        /// </summary>
        public string ToString(string format)
        {
            if (this.IsSelectionParameter)
            {
                return this.SelectionList[this.CurrentIndex];
            }
            if (this.Digit == 0)
            {
                if (format != "")
                {
                    return this.GetValueLong().ToString(format);
                }
                return this.GetValueLong().ToString();
            }
            else
            {
                if (format != "")
                {
                    return this.GetValueDouble().ToString(format);
                }
                return this.GetValueDouble().ToString();
            }
        }

        /// <summary>
        /// Labels and values are replaced together. Max, ColumnCount and SelectionEnabledList keep
        /// their earlier values.
        /// </summary>
        public void UpdateSelectionList(List<Tuple<string, int>> selections)
        {
            this.SelectionList = CreateSelectionList(selections);
            this.SelectionValueList = CreateSelectionValueList(selections);
        }

        /// <summary>
        /// Returns -1 for any index outside the value list.
        /// </summary>
        public int GetValueFromIndex(int index)
        {
            if (index < 0 || this.SelectionValueList.Count - 1 < index)
            {
                return -1;
            }
            return this.SelectionValueList[index];
        }

        /// <summary>
        /// Narrows the stored long to int.
        /// </summary>
        public int GetValue()
        {
            return (int)this.value;
        }

        /// <summary>
        /// For a selection, an unknown value is replaced by the default. With values [0,5,10],
        /// SetValue(7) stores the default. Numbers are stored as given, with no range check.
        /// </summary>
        public void SetValue(int value)
        {
            if (this.IsSelectionParameter)
            {
                if (Array.IndexOf(this.SelectionValueList.ToArray(), value) == -1)
                {
                    value = (int)this.defaultValue;
                }
            }
            this.value = value;
        }

        public long GetValueLong()
        {
            return this.value;
        }

        /// <summary>
        /// Stores the raw scaled value with no selection or range check.
        /// </summary>
        public void SetValueLong(long value)
        {
            this.value = value;
        }

        public double GetValueDouble()
        {
            return this.GetValueDouble(this.value);
        }

        /// <summary>
        /// Decimal division avoids binary error: 1234 with coefficient 100 gives exactly 12.34
        /// before the conversion to double.
        /// </summary>
        public double GetValueDouble(long value)
        {
            return (double)((decimal)value / (decimal)this.DigitCoefficient);
        }

        /// <summary>
        /// The cast truncates toward zero: with Digit 2, 1.239 becomes 123.9 and is stored as 123.
        /// </summary>
        public void SetValueDouble(double value)
        {
            this.value = (long)((decimal)value * (decimal)this.DigitCoefficient);
        }

        public int GetDefaultValue()
        {
            return (int)this.defaultValue;
        }

        /// <summary>
        /// Also marks the default as set, so Initialize will apply it.
        /// </summary>
        public void SetDefaultValue(int value)
        {
            this.defaultValue = value;
            this.defaultValueEnable = true;
        }

        public long GetDefaultValueLong()
        {
            return this.defaultValue;
        }

        public void SetDefaultValueLong(long value)
        {
            this.defaultValue = value;
            this.defaultValueEnable = true;
        }

        public double GetDefaultValueDouble()
        {
            return (double)((decimal)this.defaultValue / (decimal)this.DigitCoefficient);
        }

        public void SetDefaultValueDouble(double value)
        {
            this.defaultValue = (long)((decimal)value * (decimal)this.DigitCoefficient);
            this.defaultValueEnable = true;
        }

        /// <summary>
        /// The int, long and double accessors for max all share the one max field; the int form
        /// truncates it.
        /// </summary>
        public int GetMax()
        {
            return (int)this.max;
        }

        public void SetMax(int value)
        {
            this.max = value;
        }

        public long GetMaxLong()
        {
            return this.max;
        }

        public void SetMaxLong(long value)
        {
            this.max = value;
        }

        public double GetMaxDouble()
        {
            return (double)((decimal)this.max / (decimal)this.DigitCoefficient);
        }

        public void SetMaxDouble(double value)
        {
            this.max = (long)((decimal)value * (decimal)this.DigitCoefficient);
        }

        /// <summary>
        /// Min, like max, is one scaled field seen through int, long and double accessors.
        /// </summary>
        public int GetMin()
        {
            return (int)this.min;
        }

        public void SetMin(int value)
        {
            this.min = value;
        }

        public long GetMinLong()
        {
            return this.min;
        }

        public void SetMinLong(long value)
        {
            this.min = value;
        }

        public double GetMinDouble()
        {
            return (double)((decimal)this.min / (decimal)this.DigitCoefficient);
        }

        public void SetMinDouble(double value)
        {
            this.min = (long)((decimal)value * (decimal)this.DigitCoefficient);
        }

        /// <summary>
        /// A selection checks membership in the value list; a number checks the inclusive min..max
        /// range on raw scaled values.
        /// </summary>
        public bool IsValidValue(int value)
        {
            if (this.IsSelectionParameter)
            {
                return this.SelectionValueList.Contains(value);
            }
            return this.GetMin() <= value && value <= this.GetMax();
        }

        /// <summary>
        /// Compares in unscaled units and ignores selections.
        /// </summary>
        public bool IsValidValue(double value)
        {
            return this.GetMinDouble() <= value && value <= this.GetMaxDouble();
        }

        /// <summary>
        /// The enabled bytes are packed into an int, with byte k at bits 8k..8k+7. The bit at the
        /// value's index is then tested, and Last takes the final index if values repeat.
        /// IsValidValue runs first, so Last never sees an empty sequence. With {0x05}, index 0 is
        /// enabled and index 1 is not.
        /// </summary>
        public bool IsEnabledValue(int value)
        {
            if (this.IsSelectionParameter)
            {
                return this.IsValidValue(value) &&
                    this.SelectionValueList
                    .Select((e, i) => new { Value = e, Index = i })
                    .Where(e => e.Value == value)
                    .Select(e => (this.SelectionEnabledList.Select((v, i) => new { Value = v, Index = i }).Aggregate(0, (a, x) => a |= (x.Value << (x.Index * 8))) & (1 << e.Index)) != 0)
                    .Last();
            }
            return this.IsValidValue(value);
        }

        public bool IsEnabledValue(double value)
        {
            return this.IsValidValue(value);
        }

        /// <summary>
        /// Rounds to Digit places with halves away from zero: with Digit 0, 2.5 becomes 3 and -2.5
        /// becomes -3. Selection values pass through unchanged.
        /// </summary>
        public double RoundOff(double value)
        {
            if (this.IsSelectionParameter)
            {
                return value;
            }
            return Math.Round(value, this.digit, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// The packLPArray and AEByteArray objects behind the stored pointers are handed to
        /// SelectButtonInfo together with the struct. The current value is sent as an index, but
        /// the default is sent as a raw value.
        /// </summary>
        public SelectButtonInfo CreateSelectButtonInfo()
        {
            AppMngWrapper.AESELECTBTNINFO info = new AppMngWrapper.AESELECTBTNINFO();
            info.dwParamID = 0;
            info.szParamName = this.Name;
            packLPArray selectionList = new packLPArray(this.SelectionList.ToArray());
            info.aSzSelectList = selectionList.arrayPtr;
            info.dwSelectListSize = (uint)this.SelectionList.Count;
            AEByteArray bitfield = new AEByteArray(new byte[this.SelectionEnabledList.Count]);
            for (int i = 0; i < this.SelectionEnabledList.Count; i++)
            {
                bitfield[i] = this.SelectionEnabledList[i];
            }
            info.bitfieldShowSelectList = bitfield.ListPtr;
            info.nDefaultValue = this.GetDefaultValue();
            info.dwCols = (uint)this.ColumnCount;
            // Longest label, used as the caption width.
            info.dwMaxCaptionLength = (uint)this.GetMaxLength();
            info.nCurrentValue = this.CurrentIndex;
            info.dwAlign = (uint)this.Alignment;
            return new SelectButtonInfo(info, selectionList, bitfield);
        }

        /// <summary>
        /// Limits, current value and default are sent as scaled longs, with Digit passed in
        /// dwOffset and this parameter's ID in dwParamID.
        /// </summary>
        public AppMngWrapper.AEEDITBOXINFO CreateEditBoxInfo()
        {
            return new AppMngWrapper.AEEDITBOXINFO
            {
                dwType = (uint)this.ParamType,
                bRound = this.Round,
                nLowerLimit = this.GetMinLong(),
                nUpperLimit = this.GetMaxLong(),
                szParamName = this.Name,
                dwUnit = (uint)this.Unit,
                dwOffset = (uint)this.Digit,
                dwIncrement = (uint)this.Increment,
                bitfieldEnableUnitConversion = (uint)this.UnitConversionType,
                nCurrentValue = this.GetValueLong(),
                nDefaultValue = this.defaultValue,
                pFunction = AppMngWrapper.pParamCallBack,
                dwParamID = (uint)this.ID
            };
        }

        private List<string> SelectionList { get; set; }
        private List<int> SelectionValueList { get; set; }
        public List<byte> SelectionEnabledList { get; private set; }

        public int DigitCoefficient { get; private set; }

        /// <summary>
        /// A null list is what marks a numeric parameter.
        /// </summary>
        private bool IsSelectionParameter { get { return this.SelectionList != null; } }

        /// <summary>
        /// Index of the first entry equal to the current value, or -1 if there is none.
        /// </summary>
        private int CurrentIndex
        {
            get { return Array.IndexOf(this.SelectionValueList.ToArray(), this.GetValue()); }
        }

        /// <summary>
        /// Returns 0 for an empty list.
        /// </summary>
        private int GetMaxLength()
        {
            var max = 0;
            foreach (var list in this.SelectionList)
            {
                if (max < list.Length)
                {
                    max = list.Length;
                }
            }
            return max;
        }

        private static List<string> CreateSelectionList(List<Tuple<string, int>> selections)
        {
            return selections.Select(t => t.Item1).ToList();
        }

        private static List<int> CreateSelectionValueList(List<Tuple<string, int>> selections)
        {
            return selections.Select(t => t.Item2).ToList();
        }

        /// <summary>
        /// Value, default and limits below are scaled by DigitCoefficient.
        /// </summary>
        private long value;
        private long defaultValue;
        private long min;
        private long max;

        private int digit;
        private bool defaultValueEnable = false;
    }

    /// <summary>
    /// Channel bits are ORed into a base ID and recovered by masking, so one base ID covers
    /// channels A to D.
    /// </summary>
    public static class ScopeParameterIDExtension
    {
        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for a channel missing from ChannelID.
        /// </summary>
        public static ScopeParameterID GetChannelID(this ScopeParameterID id, Scope.Channel channel)
        {
            return id | ChannelID[channel];
        }

        public static ScopeParameterID GetBaseID(this ScopeParameterID id)
        {
            return id & ScopeParameterID.BaseMask;
        }

        /// <summary>
        /// Throws unless the channel bits equal exactly one of ChA to ChD.
        /// </summary>
        public static Scope.Channel GetChannel(this ScopeParameterID id)
        {
            switch (id & ScopeParameterID.ChannelMask)
            {
                case ScopeParameterID.ChA:
                    return Scope.Channel.A;
                case ScopeParameterID.ChB:
                    return Scope.Channel.B;
                case ScopeParameterID.ChC:
                    return Scope.Channel.C;
                case ScopeParameterID.ChD:
                    return Scope.Channel.D;
                default:
                    throw new ArgumentException("Target ID has not channel.");
            }
        }

        /// <summary>
        /// Unlike GetChannel, an ID with no channel maps to Advanced instead of throwing.
        /// </summary>
        public static Scope.JitterUpdateTargetType GetJitterUpdateTargetType(this ScopeParameterID id)
        {
            switch (id & ScopeParameterID.ChannelMask)
            {
                case ScopeParameterID.ChA:
                    return Scope.JitterUpdateTargetType.ChannelA;
                case ScopeParameterID.ChB:
                    return Scope.JitterUpdateTargetType.ChannelB;
                case ScopeParameterID.ChC:
                    return Scope.JitterUpdateTargetType.ChannelC;
                case ScopeParameterID.ChD:
                    return Scope.JitterUpdateTargetType.ChannelD;
                default:
                    return Scope.JitterUpdateTargetType.Advanced;
            }
        }

        private static Dictionary<Scope.Channel, ScopeParameterID> ChannelID = new Dictionary<Scope.Channel, ScopeParameterID>
        {
            { Scope.Channel.A, ScopeParameterID.ChA },
            { Scope.Channel.B, ScopeParameterID.ChB },
            { Scope.Channel.C, ScopeParameterID.ChC },
            { Scope.Channel.D, ScopeParameterID.ChD },
        };
    }
}
