using System;
using System.Collections.Generic;

namespace ApplicationWaveForm
{
    /// <summary>
    /// Central registry of installed scope hardware options.
    /// </summary>
    internal class ScopeOptionManager
    {
        #region singleton

        /// <summary>
        /// Created once when the type initialises, so every caller shares the same option list and
        /// flags.
        /// </summary>
        private static ScopeOptionManager instance = new ScopeOptionManager();

        private ScopeOptionManager() { }

        /// <summary>
        /// Gets the singleton instance.
        /// </summary>
        public static ScopeOptionManager Instance
        {
            get { return instance; }
        }
        #endregion

        #region properties exposed to external usage and option number

        /// <summary>
        /// CDR option (054 or 058), None if not installed.
        /// </summary>
        public ScopeOption ClockRecovery { get; private set; }
        
        /// <summary>
        /// External CDR option (059), None if not installed.
        /// </summary>
        public ScopeOption ClockRecoveryExt { get; private set; }
        
        /// <summary>
        /// External clock recovery option (055 or 057), None if not installed.
        /// </summary>
        public ScopeOption ExternalClockRecovery { get; private set; }

        /// <summary>
        /// Option 04x (040 to 049), None if not installed.
        /// </summary>
        public ScopeOption Opt04xOE { get; private set; }
        #endregion

        /// <summary>
        /// Catalog of hardware option numbers.
        /// </summary>
        public enum ScopeOption
        {
            /// <summary>
            /// SetOptionProperty stores None in a group property when an option in that group is
            /// removed.
            /// </summary>
            None = 0,
            /// <summary>Precision trigger option (6.25 GHz).</summary>
            PrecisionTrigger = 24,   // 6.25GHz Opt.024
            /// <summary>
            /// Each value must equal its hardware option number, because SetOptionProperty casts
            /// the raw number to this enum to pick a case.
            /// </summary>
            Opt040 = 40,
            Opt042 = 42,
            Opt043 = 43,
            Opt045 = 45,
            Opt046 = 46,
            Opt047 = 47,
            Opt048 = 48,
            Opt049 = 49,
            Opt080 = 80,
            Opt084 = 84,
            Opt085 = 85,
            ClockRecovery = 54,                     // Opt.054 CDR
            ClockRecovery_LowRate = 58,             // Opt.058 CDR
            ClockRecovery_Ext = 59,                 // Opt.059 External CDR
            ExternalClockRecovery = 55,             // Opt.055
            ExternalClockRecovery_Proto = 57,
            SWDM4 = 61,
            OpticalScope60GHz_BasicFunctions = 62,
            OpticalScope60GHz_PAM4Analysis = 63,
            VariableBandwidthDigitalFilter = 64,
            PON50G = 67,
            LowSNR = 68,
            OpticalScope60GHz_FastSamplingMode = 69,
            Opt074 = 74,
            PAM4Analysis = 95,
            JitterAnalysis = 96,
            DigitalFilter10G = 97,
            SignalProcessing = 98
        }

        #region option setter
        /// <summary>
        /// Hardware option 55 present (external clock recovery).
        /// </summary>
        bool Opt55Installed;
        /// <summary>
        /// Hardware option 54 present (CDR installation).
        /// </summary>
        bool Opt54Installed;
        /// <summary>
        /// Hardware option 57 present (external CDR prototype).
        /// </summary>
        bool Opt57Installed;
        /// <summary>
        /// Hardware option 58 present (CDR low-rate variant).
        /// </summary>
        bool Opt58Installed;
        /// <summary>
        /// Hardware option 59 present (external CDR).
        /// </summary>
        bool Opt59Installed;
        /// <summary>
        /// Hardware option 69 present (Fast Sampling Mode).
        /// </summary>
        bool Opt69Installed;
        /// <summary>
        /// Hardware option 61 present (SWDM4).
        /// </summary>
        bool Opt61Installed;
        /// <summary>
        /// Hardware option 62 present (optical scope basic functions).
        /// </summary>
        bool Opt62Installed;
        /// <summary>
        /// Hardware option 63 present (optical scope PAM4 analysis).
        /// </summary>
        bool Opt63Installed;
        /// <summary>
        /// Hardware option 64 present (variable digital filter bandwidth).
        /// </summary>
        bool Opt64Installed;
        /// <summary>
        /// Hardware option 24 present (6.25GHz Precision Trigger).
        /// </summary>
        bool Opt24Installed;
        /// <summary>
        /// 50G PON option present.
        /// </summary>
        bool Opt67Installed;
        /// <summary>
        /// Low-SNR option present.
        /// </summary>
        bool Opt68Installed;
        /// <summary>
        /// Hardware option 95 present (PAM4 analysis).
        /// </summary>
        bool Opt95Installed;
        /// <summary>
        /// Hardware option 96 present (Jitter analysis).
        /// </summary>
        bool Opt96Installed;
        /// <summary>
        /// Hardware option 98 present (Signal processing).
        /// </summary>
        bool Opt98Installed;
        #endregion

        #region Properties exposed to external usage
        /// <summary>
        /// Gets whether the 6.25GHz Precision Trigger option (24) is installed.
        /// </summary>
        public bool IsSettingPrecisionTrigger
        {
            get
            {
                return Opt24Installed;
            }
        }

        /// <summary>
        /// Gets whether the base or low-rate CDR option is installed.
        /// </summary>
        public bool IsCRU26G
        {
            get
            {
                // Like all the Opt..Installed flags, this reads values that only
                // SetOptionCondition refreshes; AddOptionNumber and RemoveOptionNumber do not
                // change them.
                return Opt54Installed|| Opt58Installed;
            }
        }

        /// <summary>
        /// Gets whether an external clock recovery option or its prototype is installed.
        /// </summary>
        public bool IsCRU53G
        {
            get
            {
                return Opt55Installed || Opt57Installed;
            }
        }

        /// <summary>
        /// Returns whether the external CDR prototype option (57) is installed.
        /// </summary>
        public bool IsCRU53GPrototype
        {
            get
            {
                return Opt57Installed;
            }
        }

        /// <summary>
        /// Gets whether the optional external CDR option (59) is installed.
        /// </summary>
        public bool CRUExtInstalled
        {
            get
            {
                return Opt59Installed;
            }
        }

        /// <summary>
        /// Hardware option 95 is 'PAM4 Analysis' so, if installed, it's always possible
        /// </summary>
        public bool IsMeasureElectricalOptical
        {
            get
            {
                // Requires option 95 or option 62.
                return Opt95Installed || Opt62Installed;
            }
        }

        /// <summary>
        /// Returns whether the signal type supports PAM4 output.
        /// </summary>
        public bool IsSettingSignalTypePAM4
        {
            get
            {
                return Opt95Installed || Opt63Installed;
            }
        }


        /// <summary>
        /// Returns whether optical equalization is available (option 95, 98 or 62).
        /// </summary>
        public bool IsMeasureOpticallEqualizer
        {
            get
            {
                return Opt95Installed || Opt98Installed || Opt62Installed;
            }
        }

        /// <summary>
        /// Returns whether the instrument can support variable bandwidth filter option (64)
        /// </summary>
        public bool IsSelectVariableFilter
        {
            get
            {
                // Requires option 95, 98 or 62 (through IsMeasureOpticallEqualizer) and also
                // option 64.
                return IsMeasureOpticallEqualizer && Opt64Installed;
            }
        }

        /// <summary>
        /// Returns whether the instrument can support PON filter option (67)
        /// </summary>
        public bool IsSelect50GPONFilter
        {
            get
            {
                return IsMeasureOpticallEqualizer && Opt67Installed;
            }
        }
        /// <summary>
        /// Low-SNR setting is not available.
        /// </summary>
        public bool IsSettingLowSNR
        {
            get
            {
                return false;
            }
        }
        
        /// <summary>
        /// Gets whether Fast Sampling Mode (69) is installed.
        /// </summary>
        public bool IsSettingFastSampling
        {
            get
            {
                return Opt69Installed;
            }
        }

        /// <summary>
        /// Gets whether the SWDM4 option (61) is installed.
        /// </summary>
        public bool IsMeasureWavelength850nmSMF
        {
            get
            {
                return Opt61Installed;
            }
        }
        /// <summary>
        /// Gets whether optical scope basic functions (62) are installed.
        /// </summary>
        public bool IsSettingBasicFunc
        {
            get
            {
                return Opt62Installed;
            }
        }

        /// <summary>
        /// True only when option 95 (PAM4Analysis) was in the list at the last SetOptionCondition
        /// call.
        /// </summary>
        public bool IsMeasureMMFEmulation
        {
            get
            {
                return Opt95Installed;
            }
        }

        /// <summary>
        /// True only when option 96 (JitterAnalysis) was in the list at the last SetOptionCondition
        /// call.
        /// </summary>
        public bool IsSettingSamplingModeJitter
        {
            get
            {
                return Opt96Installed;
            }
        }

        /// <summary>
        /// True only when option 98 (SignalProcessing) was in the list at the last
        /// SetOptionCondition call.
        /// </summary>
        public bool IsMeasureElectricalEqualizer
        {
            get
            {
                return Opt98Installed;
            }
        }

        /// <summary>
        /// Comes from the caller's argument to SetOptionCondition, not from the option list.
        /// </summary>
        public bool Is60GHzScope
        { 
            get; 
            private set; 
        }

        #endregion

        #region Option Number List

        /// <summary>
        /// All option numbers currently loaded into the manager.
        /// </summary>
        List<int> optionNumbers = new List<int>();
        /// <summary>
        /// Makes the check-then-add in AddOptionNumber and the check-then-remove in
        /// RemoveOptionNumber atomic, so the list never holds a duplicate.
        /// </summary>
        private object lockObject = new object();

        #endregion
        /// <summary>
        /// Adds an option number if it is not already present.
        /// </summary>
        public bool AddOptionNumber(int optionNumber) 
        {
            lock(lockObject)
            {
                // A duplicate number returns false and leaves every property untouched.
                if (!optionNumbers.Contains(optionNumber))
                {
                    optionNumbers.Add(optionNumber);
                    // Updates only the grouped ScopeOption properties; the boolean flags wait for
                    // SetOptionCondition.
                    SetOptionProperty(optionNumber, isEnabled: true);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes an option number if it exists.
        /// </summary>
        public bool RemoveOptionNumber(int optionNumber) 
        {
            lock(lockObject)
            {
                if (optionNumbers.Contains(optionNumber))
                {
                    // The list holds no duplicates, so this removes the only copy.
                    optionNumbers.Remove(optionNumber);
                    // Sets the group property to None even if another member of the same group is
                    // still in the list.
                    SetOptionProperty(optionNumber, isEnabled: false);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns whether the specified option number is currently registered.
        /// </summary>
        public bool ContainsOptionNumber(int optionNumber)
        {
            return optionNumbers.Contains(optionNumber);
        }

        /// <summary>
        /// Joins all registered optionNumbers with "/".
        /// </summary>
        public string GetOptionString()
        {
            // Numbers keep insertion order, e.g. adding 54 then 62 gives "54/62"; an empty list
            // gives an empty string.
            return string.Join("/", optionNumbers);
        }
        /// <summary>
        /// Gets the option numbers array.
        /// </summary>
        public int[] OptionNumbers => optionNumbers.ToArray();
        /// <summary>
        /// Updates cached option properties based on a single option number.
        /// </summary>
        private void SetOptionProperty(int optionNumber, bool isEnabled)
        {
            // Enabled stores the option itself; disabled stores None (0).
            var value = (ScopeOption)(isEnabled ? optionNumber : 0);
            // Any int casts without error; a number that matches no case below reaches default.
            switch ((ScopeOption)optionNumber)
            {
                case ScopeOption.ClockRecovery:
                case ScopeOption.ClockRecovery_LowRate:
                    // The group property holds whichever member changed last: after adding 54 then
                    // 58 it is ClockRecovery_LowRate, and removing either sets it to None.
                    ClockRecovery = value; 
                    break;
                case ScopeOption.ClockRecovery_Ext:
                    ClockRecoveryExt = value;
                    break;
                case ScopeOption.ExternalClockRecovery:
                case ScopeOption.ExternalClockRecovery_Proto:
                    ExternalClockRecovery = value;
                    break;
                case ScopeOption.Opt040:
                case ScopeOption.Opt042:
                case ScopeOption.Opt043:
                case ScopeOption.Opt045:
                case ScopeOption.Opt046:
                case ScopeOption.Opt047:
                case ScopeOption.Opt048:
                case ScopeOption.Opt049:
                    Opt04xOE = value;
                    break;
                // Numbers outside these groups, such as 62 or 95, affect only the boolean flags
                // set in SetOptionCondition.
                default: return; // ignore it
            }
        }

        /// <summary>
        /// Updates cached option condition flags in bulk.
        /// </summary>
        public void SetOptionCondition(bool is60GHzScope)
        {
            // Rebuilds every flag from the current list; call it after adding or removing numbers,
            // or the Is.../CRU... properties keep their old values.
            Opt24Installed = optionNumbers.Contains((int)ScopeOption.PrecisionTrigger);

            // clock recovery options
            Opt54Installed = optionNumbers.Contains((int)ScopeOption.ClockRecovery);
            Opt55Installed = optionNumbers.Contains((int)ScopeOption.ExternalClockRecovery);
            Opt57Installed = optionNumbers.Contains((int)ScopeOption.ExternalClockRecovery_Proto);
            Opt58Installed = optionNumbers.Contains((int)ScopeOption.ClockRecovery_LowRate);
            Opt59Installed = optionNumbers.Contains((int)ScopeOption.ClockRecovery_Ext);

            // 60GHz options - BASIC
            Opt61Installed = optionNumbers.Contains((int)ScopeOption.SWDM4);
            Opt62Installed = optionNumbers.Contains((int)ScopeOption.OpticalScope60GHz_BasicFunctions);

            // 60GHz options - PAM4 Equalization
            Opt63Installed = optionNumbers.Contains((int)ScopeOption.OpticalScope60GHz_PAM4Analysis);
            Opt64Installed = false;
            Opt67Installed = false;
            Opt68Installed = false;
            Opt69Installed = optionNumbers.Contains((int)ScopeOption.OpticalScope60GHz_FastSamplingMode);

            Opt95Installed = optionNumbers.Contains((int)ScopeOption.PAM4Analysis);
            Opt96Installed = optionNumbers.Contains((int)ScopeOption.JitterAnalysis);
            Opt98Installed = optionNumbers.Contains((int)ScopeOption.SignalProcessing);


            // Set last, together with the flags, so one call refreshes the whole condition state.
            this.Is60GHzScope = is60GHzScope;
        }
    }
}
