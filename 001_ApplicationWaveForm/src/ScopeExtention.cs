/*
 * Extension methods that translate the scope's channel, wavelength, measurement item, error,
 * update, sampling mode and display enums into the values other code needs: channel flags, fixed
 * integer indices for the TJ histogram and bathtub views, display labels, remote reply strings and
 * group sizes. Apart from GetItemName, which reads settings from a ScopeData, each method is a
 * stateless switch or comparison on its receiver, with a fixed fallback for values it does not
 * list. ToItemName supplies the base labels, and GetItemName decorates some of them with the BER,
 * the peak power hit ratio, the linearity definition or the eye-opening definition. ToChannels
 * turns one channel into its flag, and ToChannelList uses it to expand a flag set back into
 * channels in the order of Scope.ChannelArray.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ApplicationWaveForm
{
    public static class ScopeExtension
    {
        /// <summary>
        /// Maps one Channels flag to its Channel; a value equal to none of the four single flags,
        /// such as None or a combination like A|B, reaches no case and falls back to A.
        /// </summary>
        public static Scope.Channel ToChannel(this Scope.Channels Channels)
        {
            switch (Channels)
            {
                case Scope.Channels.A: return Scope.Channel.A;
                case Scope.Channels.B: return Scope.Channel.B;
                case Scope.Channels.C: return Scope.Channel.C;
                case Scope.Channels.D: return Scope.Channel.D;
            }

            // This fallback means a bad flag value cannot be told apart from a real A by the
            // result alone.
            return Scope.Channel.A;
        }

        /// <summary>
        /// Expands a flag set into an array by testing each entry of Scope.ChannelArray against its
        /// own flag, so the result follows ChannelArray order; with ChannelArray listing A, B, C,
        /// D, the value C|A yields { A, C }, and a value with no channel bits yields an empty
        /// array.
        /// </summary>
        public static Scope.Channel[] ToChannelList(this Scope.Channels Channels)
        {
            // Capacity is ChannelArray's length because no more channels than that can match.
            var channels = new List<Scope.Channel>(Scope.ChannelArray.Length);

            foreach (var ch in Scope.ChannelArray)
            {
                // HasFlag is true only when every bit of the channel's flag is set in Channels, so
                // extra bits in Channels do not stop a match.
                if (Channels.HasFlag(ch.ToChannels()))
                {
                    channels.Add(ch);
                }
            }

            return channels.ToArray();
        }

        /// <summary>
        /// Inverse of ToChannel(Channels) for A to D; any other Channel value gives None rather
        /// than a default channel.
        /// </summary>
        public static Scope.Channels ToChannels(this Scope.Channel Channel)
        {
            switch (Channel)
            {
                case Scope.Channel.A: return Scope.Channels.A;
                case Scope.Channel.B: return Scope.Channels.B;
                case Scope.Channel.C: return Scope.Channels.C;
                case Scope.Channel.D: return Scope.Channels.D;
            }

            return Scope.Channels.None;
        }

        /// <summary>
        /// Maps CHA to CHD onto A to D; NOUSE and any other ChannelType fall back to B, unlike the
        /// Channels overload above, which falls back to A.
        /// </summary>
        public static Scope.Channel ToChannel(this Scope.ChannelType type)
        {
            switch (type)
            {
                case Scope.ChannelType.CHA: return Scope.Channel.A;
                case Scope.ChannelType.CHB: return Scope.Channel.B;
                case Scope.ChannelType.CHC: return Scope.Channel.C;
                case Scope.ChannelType.CHD: return Scope.Channel.D;
            }

            return Scope.Channel.B;
        }

        /// <summary>
        /// Any Channel outside A to D gives NOUSE, so a round trip ChannelType to Channel to
        /// ChannelType keeps CHA to CHD but turns NOUSE into CHB.
        /// </summary>
        public static Scope.ChannelType ToChannelType(this Scope.Channel value)
        {
            switch (value)
            {
                case Scope.Channel.A: return Scope.ChannelType.CHA;
                case Scope.Channel.B: return Scope.ChannelType.CHB;
                case Scope.Channel.C: return Scope.ChannelType.CHC;
                case Scope.Channel.D: return Scope.ChannelType.CHD;
            }

            return Scope.ChannelType.NOUSE;
        }

        /// <summary>
        /// Returns a fixed integer per channel for the TJ histogram; the values 2, 3, 12 and 13 are
        /// not consecutive, so they cannot be derived from the channel's position and must be kept
        /// in this table.
        /// </summary>
        public static int ToTjHistogramChannel(this Scope.Channel channel)
        {
            switch (channel)
            {
                case Scope.Channel.A:
                    return 2;
                case Scope.Channel.B:
                    return 3;
                case Scope.Channel.C:
                    return 12;
                case Scope.Channel.D:
                    return 13;
            }

            // An unlisted channel gets 3, the same value as B.
            return 3;
        }

        /// <summary>
        /// Returns a fixed integer per channel for the bathtub view, 9, 10, 14 and 15 for A to D;
        /// like the TJ table, these values are not consecutive and live only here.
        /// </summary>
        public static int ToBathtubChannel(this Scope.Channel channel)
        {
            switch (channel)
            {
                case Scope.Channel.A:
                    return 9;
                case Scope.Channel.B:
                    return 10;
                case Scope.Channel.C:
                    return 14;
                case Scope.Channel.D:
                    return 15;
            }

            // An unlisted channel gets 10, the same value as B.
            return 10;
        }



        /// <summary>
        /// True for the eight wavelengths listed first, which include the SMF 850 nm and SMF 850 nm
        /// VCSEL entries; 850 nm and MMF user 4 are listed as false, and every other value,
        /// including the MMF user 1 to 3 entries and numbers with no enum member, also reaches the
        /// default false.
        /// </summary>
        public static bool IsSMF(this Scope.Wavelength wavelength)
        {
            switch (wavelength)
            {
                case Scope.Wavelength.Wavelength1310nm:
                case Scope.Wavelength.Wavelength1550nm:
                case Scope.Wavelength.WavelengthSMFUser:
                case Scope.Wavelength.WavelengthSMF850nm:
                case Scope.Wavelength.WavelengthSMF850nmVCSEL:
                case Scope.Wavelength.WavelengthSMFUser2:
                case Scope.Wavelength.WavelengthSMFUser3:
                case Scope.Wavelength.WavelengthSMFUser4:
                    return true;
                case Scope.Wavelength.Wavelength850nm:
                case Scope.Wavelength.WavelengthMMFUser4:
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Exact negation of IsSMF, so any wavelength outside IsSMF's true list counts as MMF,
        /// including values cast from numbers with no enum member.
        /// </summary>
        public static bool IsMMF(this Scope.Wavelength wavelength)
        {
            return IsSMF(wavelength) == false;
        }

        /// <summary>
        /// Narrower than IsSMF: only the two fixed SMF wavelengths pass, and the SMF user and SMF
        /// 850 nm entries give false even though IsSMF accepts them.
        /// </summary>
        public static bool IsSMF1310nm1550nm(this Scope.Wavelength wavelength)
        {
            switch (wavelength)
            {
                case Scope.Wavelength.Wavelength1310nm:
                case Scope.Wavelength.Wavelength1550nm:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// True for the four SMF and four MMF user entries; this test does not depend on IsSMF, so
        /// an SMF user wavelength is both user-defined and SMF.
        /// </summary>
        public static bool IsUserDefine(this Scope.Wavelength wavelength)
        {
            switch (wavelength)
            {
                case Scope.Wavelength.WavelengthSMFUser:
                case Scope.Wavelength.WavelengthMMFUser:

                case Scope.Wavelength.WavelengthSMFUser2:
                case Scope.Wavelength.WavelengthSMFUser3:
                case Scope.Wavelength.WavelengthSMFUser4:
                case Scope.Wavelength.WavelengthMMFUser2:
                case Scope.Wavelength.WavelengthMMFUser3:
                case Scope.Wavelength.WavelengthMMFUser4:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// True for 850 nm and SMF 850 nm only; SMF 850 nm VCSEL is excluded here and has its own
        /// test below.
        /// </summary>
        public static bool IsSWDMOptionWavelength(this Scope.Wavelength wavelength)
        {
            switch (wavelength)
            {
                case Scope.Wavelength.Wavelength850nm:
                case Scope.Wavelength.WavelengthSMF850nm:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsSWDMOptionSMFVCSELWavelength(this Scope.Wavelength wavelength)
        {
            // A single equality test, separate from IsSWDMOptionWavelength, so callers that want
            // either 850 nm option must check both.
            return Scope.Wavelength.WavelengthSMF850nmVCSEL == wavelength;
        }

        /// <summary>
        /// Converts a remote-interface wavelength: SMFUser and SMFUser1 both collapse to
        /// WavelengthSMFUser, and MMFUser and MMFUser1 both collapse to WavelengthMMFUser, so the
        /// two remote names cannot be told apart after conversion.
        /// </summary>
        public static Scope.Wavelength ToWavelength(this Scope.RemoteInterfaceWavelength wavelength)
        {
            switch (wavelength)
            {
                case Scope.RemoteInterfaceWavelength.SMFUser:
                case Scope.RemoteInterfaceWavelength.SMFUser1:
                    return Scope.Wavelength.WavelengthSMFUser;
                case Scope.RemoteInterfaceWavelength.MMFUser:
                case Scope.RemoteInterfaceWavelength.MMFUser1:
                    return Scope.Wavelength.WavelengthMMFUser;
                case Scope.RemoteInterfaceWavelength.EndOfOriginalWavelength:
                default:
                    // Every other value, EndOfOriginalWavelength included, is cast by its number,
                    // so these results depend on the matching members of both enums sharing the
                    // same numbers; a number with no Wavelength member passes through unchanged,
                    // and IsSMF then gives false for it.
                    return (Scope.Wavelength)wavelength;
            }
        }

        /// <summary>
        /// Builds the label shown for an item from ToItemName plus settings read from data; data is
        /// read for the TJ, linearity, transmitter, OMA and eye height and width items, while
        /// channel is used only for the three OMA items.
        /// </summary>
        internal static string GetItemName(this Scope.MeasurementItemType itemType, ScopeData data, Scope.Channel channel)
        {
            switch (itemType)
            {                
                case Scope.MeasurementItemType.TJ:
                case Scope.MeasurementItemType.psTJ:
                    // Appends the ToString text of the TJMeasurementBER parameter in parentheses,
                    // giving for example "TJ(" followed by that text and ")", for both TJ and
                    // psTJ, which share the base label.
                    return ToItemName(itemType) + "(" + data.GetParameter(ScopeParameterID.TJMeasurementBER).ToString() + ")";
                case Scope.MeasurementItemType.Linearity:
                    // RLMC94 gives "Linearity(CL_94)"; every other definition, including unlisted
                    // ones, gives "Linearity(A_120D)".
                    return ToItemName(itemType) + (data.LinearityDefinition == Scope.LinearityDefinitinoType.RLMC94 ? "(CL_94)" : "(A_120D)");
                case Scope.MeasurementItemType.TransmitterUndershoot:
                case Scope.MeasurementItemType.TransmitterOvershoot:
                case Scope.MeasurementItemType.TransmitterPPeak:
                case Scope.MeasurementItemType.TransmitterPowerExcursion:
                    // Formats the hit ratio to two decimals with the current culture, so a ratio
                    // of 0.5 gives "Overshoot(0.50%)"; the ratio is shown as stored, without
                    // scaling by 100.
                    return ToItemName(itemType) + string.Format("({0}%)", data.PeakPowerHitRatio.ToString("0.00"));
                case Scope.MeasurementItemType.OMAmW:
                    // Returns a whole label instead of decorating ToItemName's "OMA/VMA", choosing
                    // the electrical or optical wording by the IsElectrical flag of the given
                    // channel in data.
                    return data[channel].IsElectrical ? "VMA" : "OMA (mW)";
                case Scope.MeasurementItemType.OMAXp:
                    // Same choice as above, but for the value at the crossing point.
                    return data[channel].IsElectrical ? "VMA at Crossing" : "OMA at Crossing";
                case Scope.MeasurementItemType.OuterOMAuW:
                    // Same choice for the outer OMA item.
                    return data[channel].IsElectrical ? "Outer VMA" : "Outer OMA (uW)";
                case Scope.MeasurementItemType.EyeHeightLower:
                case Scope.MeasurementItemType.EyeHeightMiddle:
                case Scope.MeasurementItemType.EyeHeightUpper:
                case Scope.MeasurementItemType.EyeWidthLower:
                case Scope.MeasurementItemType.EyeWidthMiddle:
                case Scope.MeasurementItemType.EyeWidthUpper:

                    // Appends the eye-opening definition with a leading space, unlike the other
                    // suffixes; for example, EyeHeightMiddle with Err_1E_03 gives "Eye(Middle)
                    // Height (1E-03)".
                    switch (data.EyeOpeningDefinition)
                    {
                        case Scope.EyeOpeningDefinitionType.Err_1E_01:
                            return ToItemName(itemType) + " (1E-01)";
                        case Scope.EyeOpeningDefinitionType.Err_1E_02:
                            return ToItemName(itemType) + " (1E-02)";
                        case Scope.EyeOpeningDefinitionType.Err_1E_03:
                            return ToItemName(itemType) + " (1E-03)";
                        case Scope.EyeOpeningDefinitionType.Err_1E_04:
                            return ToItemName(itemType) + " (1E-04)";
                        case Scope.EyeOpeningDefinitionType.Err_1E_05:
                            return ToItemName(itemType) + " (1E-05)";
                        case Scope.EyeOpeningDefinitionType.Err_1E_06:
                            return ToItemName(itemType) + " (1E-06)";
                        case Scope.EyeOpeningDefinitionType.ZeroHits:
                        default:
                            // ZeroHits and any definition not listed above both give "(0 Hits)".
                            return ToItemName(itemType) + " (0 Hits)";
                    }
                default:
                    // Every other item uses its plain ToItemName label.
                    return ToItemName(itemType);
            }
        }

        /// <summary>
        /// Gives the string sent back over the remote interface for a color; only LightBlue and
        /// LightGreen have abbreviated forms, "LBLUE" and "LGREEN" rather than "LIGHTBLUE" and
        /// "LIGHTGREEN".
        /// </summary>
        public static string ToRemoteResponse(this Scope.ColorID color)
        {
            if (Scope.ColorID.LightBlue == color) return "LBLUE";

            if (Scope.ColorID.LightGreen == color) return "LGREEN";

            // Every other color replies with its enum member name in upper case, so renaming a
            // ColorID member changes what remote clients receive.
            return color.ToString().ToUpper();
        }

        /// <summary>
        /// True only for None; NoChange counts as not a success here.
        /// </summary>
        public static bool IsSuccess(this ScopeError error)
        {
            return error == ScopeError.None;
        }

        /// <summary>
        /// The looser test: NoChange is accepted along with None.
        /// </summary>
        public static bool IsSuccessOrNoChange(this ScopeError error)
        {
            return error == ScopeError.None || error == ScopeError.NoChange; 
        }

        /// <summary>
        /// Negation of IsSuccess, so NoChange counts as a failure here even though
        /// IsSuccessOrNoChange accepts it.
        /// </summary>
        public static bool IsFailure(this ScopeError error)
        {
            return error != ScopeError.None;
        }

        /// <summary>
        /// True only for Normal; every other update type skips the condition check.
        /// </summary>
        public static bool IsCheckCondition(this UpdateType updateType)
        {
            return updateType == UpdateType.Normal;
        }

        /// <summary>
        /// True for every update type except ForceUpdate, so an update type that is neither Normal
        /// nor ForceUpdate still checks for a change but skips the condition check.
        /// </summary>
        public static bool IsCheckChange(this UpdateType updateType)
        {
            return updateType != UpdateType.ForceUpdate;
        }

        public static bool IsEyeMode(this Scope.SamplingMode mode)
        {
            // True only for the plain Eye mode; CoherentEye is a separate mode and gives false.
            return Scope.SamplingMode.Eye == mode;
        }

        public static bool IsPulseMode(this Scope.SamplingMode mode)
        {
            return Scope.SamplingMode.Pulse == mode;
        }

        public static bool IsCoherentEyeMode(this Scope.SamplingMode mode)
        {
            return Scope.SamplingMode.CoherentEye == mode;
        }

        public static bool IsPatternLockMode(this Scope.SamplingMode mode)
        {
            // Pattern lock covers Pulse and CoherentEye; plain Eye mode gives false.
            return IsPulseMode(mode) || IsCoherentEyeMode(mode);
        }

        public static bool IsFastPatternLockMode(this Scope.TestPattern type)
        {
            // Every test pattern except Variable counts as fast pattern lock.
            return type != Scope.TestPattern.Variable;
        }

        public static bool IsNRZ(this Scope.SignalType type)
        {
            return Scope.SignalType.NRZ == type;
        }

        public static bool IsPAM4(this Scope.SignalType type)
        {
            return Scope.SignalType.PAM4 == type;
        }

        /// <summary>
        /// Disp8 gives the middle limit and Disp32 the large one; Disp4 and any unlisted size give
        /// the normal limit.
        /// </summary>
        public static int ToMaxNumberOfResultDisp(this Scope.ResultAreaSizeType itemSizeType)
        {
            switch (itemSizeType)
            {
                case Scope.ResultAreaSizeType.Disp8:
                    return Scope.MaxNumberOfResultDispMiddle;
                case Scope.ResultAreaSizeType.Disp32:
                    return Scope.MaxNumberOfResultDispLarge;
                case Scope.ResultAreaSizeType.Disp4:
                default:
                    return Scope.MaxNumberOfResultDispNormal;
            }
        }

        /// <summary>
        /// Gives how many entries the item's group holds; a base item and its members return the
        /// same count, so both LevelsBase and Level2 give 4.
        /// </summary>
        public static int GetMeasurementItemCount(this Scope.MeasurementItemType itemType)
        {
            switch (itemType)
            {
                case Scope.MeasurementItemType.LevelsBase:
                case Scope.MeasurementItemType.Level0:
                case Scope.MeasurementItemType.Level1:
                case Scope.MeasurementItemType.Level2:
                case Scope.MeasurementItemType.Level3:
                case Scope.MeasurementItemType.LevelsRMSBase:
                case Scope.MeasurementItemType.LevelRMS0:
                case Scope.MeasurementItemType.LevelRMS1:
                case Scope.MeasurementItemType.LevelRMS2:
                case Scope.MeasurementItemType.LevelRMS3:
                case Scope.MeasurementItemType.LevelsPPBase:
                case Scope.MeasurementItemType.LevelPP0:
                case Scope.MeasurementItemType.LevelPP1:
                case Scope.MeasurementItemType.LevelPP2:
                case Scope.MeasurementItemType.LevelPP3:
                case Scope.MeasurementItemType.LevelSkewsBase:
                case Scope.MeasurementItemType.LevelSkew0:
                case Scope.MeasurementItemType.LevelSkew1:
                case Scope.MeasurementItemType.LevelSkew2:
                case Scope.MeasurementItemType.LevelSkew3:
                case Scope.MeasurementItemType.CorrectLevelsBase:
                case Scope.MeasurementItemType.CorrectLevel0:
                case Scope.MeasurementItemType.CorrectLevel1:
                case Scope.MeasurementItemType.CorrectLevel2:
                case Scope.MeasurementItemType.CorrectLevel3:
                    // Levels 0 to 3, four per group.
                    return 4;
                case Scope.MeasurementItemType.EyeLevelsBase:
                case Scope.MeasurementItemType.EyeLevelLower:
                case Scope.MeasurementItemType.EyeLevelMiddle:
                case Scope.MeasurementItemType.EyeLevelUpper:
                case Scope.MeasurementItemType.EyeSkewsBase:
                case Scope.MeasurementItemType.EyeSkewLower:
                case Scope.MeasurementItemType.EyeSkewMiddle:
                case Scope.MeasurementItemType.EyeSkewUpper:
                case Scope.MeasurementItemType.EyeHeightsBase:
                case Scope.MeasurementItemType.EyeHeightLower:
                case Scope.MeasurementItemType.EyeHeightMiddle:
                case Scope.MeasurementItemType.EyeHeightUpper:
                case Scope.MeasurementItemType.EyeWidthsBase:
                case Scope.MeasurementItemType.EyeWidthLower:
                case Scope.MeasurementItemType.EyeWidthMiddle:
                case Scope.MeasurementItemType.EyeWidthUpper:
                    // Lower, middle and upper eyes, three per group.
                    return 3;
                case Scope.MeasurementItemType.PartialTDECQBase:
                case Scope.MeasurementItemType.PartialTDECQ_LowerRight:
                case Scope.MeasurementItemType.PartialTDECQ_LowerLeft:
                case Scope.MeasurementItemType.PartialTDECQ_MiddleRight:
                case Scope.MeasurementItemType.PartialTDECQ_MiddleLeft:
                case Scope.MeasurementItemType.PartialTDECQ_UpperRight:
                case Scope.MeasurementItemType.PartialTDECQ_UpperLeft:
                case Scope.MeasurementItemType.PartialNoiseMarginBase:
                case Scope.MeasurementItemType.PartialNoiseMargin_LowerRight:
                case Scope.MeasurementItemType.PartialNoiseMargin_LowerLeft:
                case Scope.MeasurementItemType.PartialNoiseMargin_MiddleRight:
                case Scope.MeasurementItemType.PartialNoiseMargin_MiddleLeft:
                case Scope.MeasurementItemType.PartialNoiseMargin_UpperRight:
                case Scope.MeasurementItemType.PartialNoiseMargin_UpperLeft:
                    // Three eyes, each with a left and right part, six per group.
                    return 6;
                case Scope.MeasurementItemType.TransitionTimeBase:
                case Scope.MeasurementItemType.TransmitterBase:
                    // Only these two base items return 2; their member items, such as
                    // TransitionTime_Rise or TransmitterOvershoot, fall to the default of 1.
                    return 2;
                default:
                    // Every other item, including NoiseMargin and all NRZ items, counts as a
                    // single entry.
                    return 1;
            }            
        }

        /// <summary>
        /// Gives which PAM4 eye an item belongs to, from its Lower, Middle or Upper name part,
        /// ignoring the left or right half.
        /// </summary>
        public static Scope.PAM4EyePosition GetPAM4EyePosition(this Scope.MeasurementItemType itemType)
        {
            switch (itemType)
            {
                case Scope.MeasurementItemType.EyeLevelLower:
                case Scope.MeasurementItemType.EyeSkewLower:
                case Scope.MeasurementItemType.EyeHeightLower:
                case Scope.MeasurementItemType.EyeWidthLower:
                case Scope.MeasurementItemType.PartialTDECQ_LowerRight:
                case Scope.MeasurementItemType.PartialTDECQ_LowerLeft:
                case Scope.MeasurementItemType.PartialNoiseMargin_LowerRight:
                case Scope.MeasurementItemType.PartialNoiseMargin_LowerLeft:
                    return Scope.PAM4EyePosition.Lower;
                case Scope.MeasurementItemType.EyeLevelMiddle:
                case Scope.MeasurementItemType.EyeSkewMiddle:
                case Scope.MeasurementItemType.EyeHeightMiddle:
                case Scope.MeasurementItemType.EyeWidthMiddle:
                case Scope.MeasurementItemType.PartialTDECQ_MiddleRight:
                case Scope.MeasurementItemType.PartialTDECQ_MiddleLeft:
                case Scope.MeasurementItemType.PartialNoiseMargin_MiddleRight:
                case Scope.MeasurementItemType.PartialNoiseMargin_MiddleLeft:
                    return Scope.PAM4EyePosition.Middle;
                case Scope.MeasurementItemType.EyeLevelUpper:
                case Scope.MeasurementItemType.EyeSkewUpper:
                case Scope.MeasurementItemType.EyeHeightUpper:
                case Scope.MeasurementItemType.EyeWidthUpper:
                case Scope.MeasurementItemType.PartialTDECQ_UpperRight:
                case Scope.MeasurementItemType.PartialTDECQ_UpperLeft:
                case Scope.MeasurementItemType.PartialNoiseMargin_UpperRight:
                case Scope.MeasurementItemType.PartialNoiseMargin_UpperLeft:
                    return Scope.PAM4EyePosition.Upper;
                default:
                    // Items with no eye, such as Level0 or any base item, also return Lower, so
                    // this result alone cannot show whether an item has an eye at all.
                    return Scope.PAM4EyePosition.Lower;
            }
        }

        /// <summary>
        /// Gives the PAM4 level 0 to 3 that an item measures, grouping plain, RMS, P-P, skew and
        /// corrected levels by their digit.
        /// </summary>
        public static int GetPAM4Level(this Scope.MeasurementItemType itemType)
        {
            switch (itemType)
            {
                case Scope.MeasurementItemType.Level0:
                case Scope.MeasurementItemType.LevelRMS0:
                case Scope.MeasurementItemType.LevelPP0:
                case Scope.MeasurementItemType.LevelSkew0:
                case Scope.MeasurementItemType.CorrectLevel0:
                    return 0;
                case Scope.MeasurementItemType.Level1:
                case Scope.MeasurementItemType.LevelRMS1:
                case Scope.MeasurementItemType.LevelPP1:
                case Scope.MeasurementItemType.LevelSkew1:
                case Scope.MeasurementItemType.CorrectLevel1:
                    return 1;
                case Scope.MeasurementItemType.Level2:
                case Scope.MeasurementItemType.LevelRMS2:
                case Scope.MeasurementItemType.LevelPP2:
                case Scope.MeasurementItemType.LevelSkew2:
                case Scope.MeasurementItemType.CorrectLevel2:
                    return 2;
                case Scope.MeasurementItemType.Level3:
                case Scope.MeasurementItemType.LevelRMS3:
                case Scope.MeasurementItemType.LevelPP3:
                case Scope.MeasurementItemType.LevelSkew3:
                case Scope.MeasurementItemType.CorrectLevel3:
                    return 3;
                default:
                    // Base items such as LevelsBase and every non-level item return -1, a sentinel
                    // that GetPAM4EyePosition does not have.
                    return -1;
            }
        }

        public static bool IsGraphFull(this Scope.DisplayType value)
        {
            // Any display type other than Tile counts as full graph, so new display types are
            // treated as full by default.
            return value != Scope.DisplayType.Tile;
        }




        /// <summary>
        /// Gives the fixed English label for an item; several items share a label, such as TJ and
        /// psTJ both giving "TJ", or LevelN and CorrectLevelN both giving "Level(N)", so a label
        /// cannot be mapped back to a unique item.
        /// </summary>
        public static string ToItemName(this Scope.MeasurementItemType itemType)
        {
            switch (itemType)
            {
                case Scope.MeasurementItemType.OneLevel:
                    return "One Level";
                case Scope.MeasurementItemType.ZeroLevel:
                    return "Zero Level";
                case Scope.MeasurementItemType.EyeAmplitude:
                    return "Eye Amplitude";
                case Scope.MeasurementItemType.EyeHeight:
                    return "Eye Height";
                case Scope.MeasurementItemType.EyeHeightRatio:
                    return "Eye Height (Ratio)";
                case Scope.MeasurementItemType.Crossing:
                    return "Crossing";
                case Scope.MeasurementItemType.CrossingTime:
                    return "Crossing Time";
                case Scope.MeasurementItemType.SNR:
                    return "SNR";
                case Scope.MeasurementItemType.AveragePowerdBm:
                    return "Average Power (dBm)";
                case Scope.MeasurementItemType.AveragePowermW:
                    return "Average Power (mW)";
                case Scope.MeasurementItemType.ExtinctionRatio:
                    return "Extinction Ratio";
                case Scope.MeasurementItemType.AmplitudePP:
                    return "Amplitude P-P";
                case Scope.MeasurementItemType.JitterPP:
                    return "Jitter P-P";
                case Scope.MeasurementItemType.JitterRMS:
                    return "Jitter RMS";
                case Scope.MeasurementItemType.RiseTime:
                    return "Rise Time";
                case Scope.MeasurementItemType.FallTime:
                    return "Fall Time";
                case Scope.MeasurementItemType.EyeWidth:
                    return "Eye Width";
                case Scope.MeasurementItemType.DCD:
                    return "DCD";
                case Scope.MeasurementItemType.OMAmW:
                    // Generic label covering both cases; GetItemName replaces it with "VMA" or
                    // "OMA (mW)" once it knows the channel.
                    return "OMA/VMA";
                case Scope.MeasurementItemType.OMAdBm:
                    return "OMA (dBm)";
                case Scope.MeasurementItemType.OMAXp:
                    return "OMA/VMA at Crossing";
                case Scope.MeasurementItemType.VECP:
                    return "VECP";
                case Scope.MeasurementItemType.TDEC:
                    return "TDEC";
                case Scope.MeasurementItemType.TJ:
                    return "TJ";
                case Scope.MeasurementItemType.DJ:
                    return "DJ(d-d)";
                case Scope.MeasurementItemType.RJ:
                    return "RJ(d-d)";
                case Scope.MeasurementItemType.J2:
                    return "J2 Jitter";
                case Scope.MeasurementItemType.J4:
                    return "J4 Jitter";
                case Scope.MeasurementItemType.J9:
                    return "J9 Jitter";                
                case Scope.MeasurementItemType.EyeOpening:
                    return "EYE Opening";
                case Scope.MeasurementItemType.psTJ:
                    return "TJ";
                case Scope.MeasurementItemType.psDJdd:
                    return "DJ(d-d)";
                case Scope.MeasurementItemType.psRJdd:
                    return "RJ(d-d)";
                case Scope.MeasurementItemType.psJ2:
                    return "J2 Jitter";
                case Scope.MeasurementItemType.psJ4:
                    return "J4 Jitter";
                case Scope.MeasurementItemType.psJ9:
                    return "J9 Jitter";
                case Scope.MeasurementItemType.psEyeOpening:
                    return "EYE Opening";
                case Scope.MeasurementItemType.psDDPWS:
                    return "DDPWS";
                case Scope.MeasurementItemType.psRJrms:
                    return "RJ(rms)";
                case Scope.MeasurementItemType.psPJpp:
                    return "PJ(p-p)";
                case Scope.MeasurementItemType.psDDJpp:
                    return "DDJ(p-p)";
                case Scope.MeasurementItemType.psDCD:
                    return "DCD";
                case Scope.MeasurementItemType.psISIpp:
                    return "ISI(p-p)";
                case Scope.MeasurementItemType.psPJFrequency:
                    return "PJ Frequency";
                case Scope.MeasurementItemType.TDECQ:
                    return "TDECQ";
                case Scope.MeasurementItemType.OuterOMAdBm:
                    return "Outer OMA(dBm)";
                case Scope.MeasurementItemType.OuterOMAuW:
                    return "Outer OMA/VMA";
                case Scope.MeasurementItemType.OuterExtinctionRatio:
                    return "Outer ExR";
                case Scope.MeasurementItemType.TuningOER:
                    return "Outer ExR(Hist)";
                case Scope.MeasurementItemType.RINOMA:
                    return "RIN OMA";
                case Scope.MeasurementItemType.Linearity:
                    return "Linearity";
                case Scope.MeasurementItemType.Ceq:
                    return "Ceq";

                //-----------------------------
                // PAM4
                //-----------------------------
                case Scope.MeasurementItemType.LevelsBase:
                    // The PAM4 base items carry the group title and their members carry the
                    // per-level or per-eye names.
                    return "Levels";
                case Scope.MeasurementItemType.Level0:
                    return "Level(0)";
                case Scope.MeasurementItemType.Level1:
                    return "Level(1)";
                case Scope.MeasurementItemType.Level2:
                    return "Level(2)";
                case Scope.MeasurementItemType.Level3:
                    return "Level(3)";
                case Scope.MeasurementItemType.CorrectLevelsBase:
                    return "Levels";
                case Scope.MeasurementItemType.CorrectLevel0:
                    return "Level(0)";
                case Scope.MeasurementItemType.CorrectLevel1:
                    return "Level(1)";
                case Scope.MeasurementItemType.CorrectLevel2:
                    return "Level(2)";
                case Scope.MeasurementItemType.CorrectLevel3:
                    return "Level(3)";                
                case Scope.MeasurementItemType.LevelsRMSBase:
                    return "Levels RMS";
                case Scope.MeasurementItemType.LevelRMS0:
                    return "Level(0) RMS";
                case Scope.MeasurementItemType.LevelRMS1:
                    return "Level(1) RMS";
                case Scope.MeasurementItemType.LevelRMS2:
                    return "Level(2) RMS";
                case Scope.MeasurementItemType.LevelRMS3:
                    return "Level(3) RMS";
                case Scope.MeasurementItemType.LevelsPPBase:
                    return "Levels P-P";
                case Scope.MeasurementItemType.LevelPP0:
                    return "Level(0) P-P";
                case Scope.MeasurementItemType.LevelPP1:
                    return "Level(1) P-P";
                case Scope.MeasurementItemType.LevelPP2:
                    return "Level(2) P-P";
                case Scope.MeasurementItemType.LevelPP3:
                    return "Level(3) P-P";                
                case Scope.MeasurementItemType.LevelSkewsBase:
                    return "Level Skews";
                case Scope.MeasurementItemType.LevelSkew0:
                    return "Level(0) Skew";
                case Scope.MeasurementItemType.LevelSkew1:
                    return "Level(1) Skew";
                case Scope.MeasurementItemType.LevelSkew2:
                    return "Level(2) Skew";
                case Scope.MeasurementItemType.LevelSkew3:
                    return "Level(3) Skew";
                case Scope.MeasurementItemType.EyeLevelsBase:
                    return "Eye Levels";
                case Scope.MeasurementItemType.EyeLevelLower:
                    // The extra space after Lower and Upper makes these labels the same length as
                    // the Middle ones, 12 characters before the measured quantity.
                    return "Eye(Lower)  Level";
                case Scope.MeasurementItemType.EyeLevelMiddle:
                    return "Eye(Middle) Level";
                case Scope.MeasurementItemType.EyeLevelUpper:
                    return "Eye(Upper)  Level";
                case Scope.MeasurementItemType.EyeSkewsBase:
                    return "Eye Skews";
                case Scope.MeasurementItemType.EyeSkewLower:
                    return "Eye(Lower)  Skew";
                case Scope.MeasurementItemType.EyeSkewMiddle:
                    return "Eye(Middle) Skew";
                case Scope.MeasurementItemType.EyeSkewUpper:
                    return "Eye(Upper)  Skew";
                case Scope.MeasurementItemType.EyeHeightsBase:
                    return "Eye Heights";
                case Scope.MeasurementItemType.EyeHeightLower:
                    return "Eye(Lower)  Height";
                case Scope.MeasurementItemType.EyeHeightMiddle:
                    return "Eye(Middle) Height";
                case Scope.MeasurementItemType.EyeHeightUpper:
                    return "Eye(Upper)  Height";
                case Scope.MeasurementItemType.EyeWidthsBase:
                    return "Eye Widths";
                case Scope.MeasurementItemType.EyeWidthLower:
                    return "Eye(Lower)  Width";
                case Scope.MeasurementItemType.EyeWidthMiddle:
                    return "Eye(Middle) Width";
                case Scope.MeasurementItemType.EyeWidthUpper:
                    return "Eye(Upper)  Width";
                case Scope.MeasurementItemType.PartialTDECQBase:
                    return "Partial TDECQ";
                case Scope.MeasurementItemType.PartialTDECQ_LowerLeft:
                    // Left and right parts are listed out of enum order here, which does not
                    // matter for a switch.
                    return "TDECQ (Lower/Left)";
                case Scope.MeasurementItemType.PartialTDECQ_MiddleLeft:
                    return "TDECQ (Middle/Left)";
                case Scope.MeasurementItemType.PartialTDECQ_UpperLeft:
                    return "TDECQ (Upper/Left)";
                case Scope.MeasurementItemType.PartialTDECQ_LowerRight:
                    return "TDECQ (Lower/Right)";
                case Scope.MeasurementItemType.PartialTDECQ_MiddleRight:
                    return "TDECQ (Middle/Right)";
                case Scope.MeasurementItemType.PartialTDECQ_UpperRight:
                    return "TDECQ (Upper/Right)";
                case Scope.MeasurementItemType.TransitionTimeBase:
                    return "Transition Time (Rise/Fall)";
                case Scope.MeasurementItemType.TransitionTime_Rise:
                    return "Transition Time (Rise)";
                case Scope.MeasurementItemType.TransitionTime_Fall:
                    return "Transition Time (Fall)";
                case Scope.MeasurementItemType.TransitionTime_Slowest:
                    return "Transition Time (Slow)";
                case Scope.MeasurementItemType.TransmitterPPeak:
                    return "P-P Power";
                case Scope.MeasurementItemType.TransmitterBase:
                    return "Over/Under-shoot";
                case Scope.MeasurementItemType.TransmitterUndershoot:
                    return "Undershoot";
                case Scope.MeasurementItemType.TransmitterOvershoot:
                    return "Overshoot";
                case Scope.MeasurementItemType.TransmitterPowerExcursion:
                    return "Power Excursion";
                case Scope.MeasurementItemType.PartialNoiseMarginBase:
                    return "Partial Noise Margin";
                case Scope.MeasurementItemType.NoiseMargin:
                    return "Noise Margin";
                case Scope.MeasurementItemType.PartialNoiseMargin_LowerLeft:
                    return "Noise Margin (Lower/Left)";
                case Scope.MeasurementItemType.PartialNoiseMargin_MiddleLeft:
                    return "Noise Margin (Middle/Left)";
                case Scope.MeasurementItemType.PartialNoiseMargin_UpperLeft:
                    return "Noise Margin (Upper/Left)";
                case Scope.MeasurementItemType.PartialNoiseMargin_LowerRight:
                    return "Noise Margin (Lower/Right)";
                case Scope.MeasurementItemType.PartialNoiseMargin_MiddleRight:
                    return "Noise Margin (Middle/Right)";
                case Scope.MeasurementItemType.PartialNoiseMargin_UpperRight:
                    return "Noise Margin (Upper/Right)";
                case Scope.MeasurementItemType.None:
                default:
                    // None and any item without a case give "None", so a new enum member shows as
                    // "None" until it gets its own case here.
                    return "None";
            }
        }

        /// <summary>
        /// True when the item is in Scope.PAM4AmplitudeTimeItems and is neither of the two average
        /// power items; those two give false even if the collection contains them.
        /// </summary>
        public static bool IsPAM4Item(this Scope.MeasurementItemType itemType)
        {
            if ((Scope.MeasurementItemType.AveragePowerdBm != itemType) && (Scope.MeasurementItemType.AveragePowermW != itemType) && (Scope.PAM4AmplitudeTimeItems.Contains(itemType)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// TDECQ とともに算出されるパーシャル TDECQ の項目か
        /// </summary>
        public static bool IsTDECQItem(this Scope.MeasurementItemType itemType)
        {
            // Inclusive range test on the enum's numeric values, so it counts every member
            // numbered from PartialTDECQBase through PartialTDECQ_UpperLeft; inserting or
            // reordering members inside that span changes which items pass.
            return (Scope.MeasurementItemType.PartialTDECQBase <= itemType) && (itemType <= Scope.MeasurementItemType.PartialTDECQ_UpperLeft);
        }

        /// <summary>
        /// TDECQ とともに算出されるノイズマージン (受信感度) の項目か
        /// </summary>
        public static bool IsReceiverSensitivityItem(this Scope.MeasurementItemType itemType)
        {
            // Also a numeric range, starting at NoiseMargin rather than PartialNoiseMarginBase, so
            // the whole item and every member numbered up to PartialNoiseMargin_UpperLeft pass;
            // changing the enum order changes the result.
            return (Scope.MeasurementItemType.NoiseMargin <= itemType) && (itemType <= Scope.MeasurementItemType.PartialNoiseMargin_UpperLeft);
        }
    }
}
