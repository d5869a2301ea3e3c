/*
 * Supplies the jitter graphs with the active measure edge type, read from the presenter's model,
 * and with label text carrying SI prefixes. The five-label builder chooses UI or seconds from the
 * model's TimeUnit parameter and formats each label through the two-argument MakeUnitsText. That
 * overload hands bases of magnitude 1000 or more to the integer overload. The conversion helpers
 * scale seconds and UI into parameter units.
 */
using System;

namespace ApplicationWaveForm
{
    public class JitterParamControl
    {
        ScopePresenter Presenter;

        internal JitterParamControl(ScopePresenter presenter)
        {
            Presenter = presenter;
        }

        /// <summary>
        /// Returns the AdvancedJitterMeasureEdgeType parameter only while pattern search is
        /// enabled, and 0 otherwise; callers use the result directly as an array index, so it must
        /// stay within their array bounds.
        /// </summary>
        public int GetCurrentMeasureEdgeType()
        {
            int nCurrentMeasureEdgeType;
            if (Presenter.Model.Data.PatternSearchEnable)
            {
                nCurrentMeasureEdgeType = Presenter.Model.Data.GetParameter(ScopeParameterID.AdvancedJitterMeasureEdgeType).GetValue();
            }
            else
            {
                nCurrentMeasureEdgeType = 0;
            }
            return nCurrentMeasureEdgeType;
        }

        /// <summary>
        /// Fills five labels at the minimum, quarter, middle, three-quarter and maximum points, all
        /// formatted against a base taken from dMax so they share one prefix; psLabels must hold at
        /// least five entries.
        /// </summary>
        public void MakeLabelsUiTime(String[] psLabels, double dMin, double dMax)
        {
            double dMid = (dMin + dMax) / 2;
            double dTransition = (dMax - dMin) / 4;

            //If TimeUnit is UI
            if ((long)Presenter.Model.Data.GetParameter(ScopeParameterID.TimeUnit).GetValue() == 0)
            {
                // Example in UI: dMin 0 and dMax 0.5 give 0.00 mUI, 125.00 mUI, 250.00 mUI, 375.00
                // mUI and 500.00 mUI.
                double dBaseValue = dMax;

                psLabels[0] = MakeUnitsText(dMin, dBaseValue) + "UI";
                psLabels[1] = MakeUnitsText(dMid - dTransition, dBaseValue) + "UI";
                psLabels[2] = MakeUnitsText(dMid, dBaseValue) + "UI";
                psLabels[3] = MakeUnitsText(dMid + dTransition, dBaseValue) + "UI";
                psLabels[4] = MakeUnitsText(dMax, dBaseValue) + "UI";
            }
            //If TimeUnit is Sec
            else
            {
                // These two lines reduce to ClockFrequency times ClockFrequencyMultiplier times
                // 10, so a ClockFrequency of 100 with multiplier 1 gives 1000; each label value is
                // divided by this figure before formatting.
                double dClockFrequency = (Presenter.Model.Data.Firmware.ClockFrequency / 1000.0 / 100.0) * Presenter.Model.Data.Firmware.ClockFrequencyMultiplier * 1000.0;
                dClockFrequency *= 1000.0;
                double dBaseValue = dMax / dClockFrequency;

                psLabels[0] = MakeUnitsText(dMin / dClockFrequency, dBaseValue) + "s";
                psLabels[1] = MakeUnitsText((dMid - dTransition) / dClockFrequency, dBaseValue) + "s";
                psLabels[2] = MakeUnitsText(dMid / dClockFrequency, dBaseValue) + "s";
                psLabels[3] = MakeUnitsText((dMid + dTransition) / dClockFrequency, dBaseValue) + "s";
                psLabels[4] = MakeUnitsText(dMax / dClockFrequency, dBaseValue) + "s";
            }
        }

        /// <summary>
        /// Return the value with a unit prefix.
        /// </summary>
        /// <param name="llValue">llValue</param>
        /// <returns>return the unit strings(ex: 0.00 k)</returns>
        public string MakeUnitsText(long llValue)
        {
            // The sign is stripped first and restored as a leading " -", so the prefix depends
            // only on the magnitude; -2500 becomes " -2.50 k".
            bool bResult = false;
            if (llValue < 0L)
            {
                bResult = true;
                llValue *= -1L;
            }
            string sResult;

            // Thresholds are checked from the largest down, and the division is done in double, so
            // 1234567 prints as 1.23 M rather than a truncated whole number.
            if (llValue >= (long)1E+12)
            {
                sResult = (llValue / 1E+12).ToString("#0.00") + " T";
            }
            else if (llValue >= (long)1E+9)
            {
                sResult = (llValue / 1E+9).ToString("#0.00") + " G";
            }
            else if (llValue >= (long)1E+6)
            {
                sResult = (llValue / 1E+6).ToString("#0.00") + " M";
            }
            else if (llValue >= (long)1E+3)
            {
                sResult = (llValue / 1E+3).ToString("#0.00") + " k";
            }
            else
            {
                // Below 1000 no prefix is added, so 7 prints as 7.00.
                sResult = llValue.ToString("#0.00");
            }

            if (bResult)
            {
                sResult = " -" + sResult;
            }

            return sResult;
        }

        /// <summary>
        /// Return the unit according to the dBaseValue.
        /// dValue and dBaseValue must be same unit.
        /// </summary>
        /// <param name="dValue">dValue</param>
        /// <returns>return the unit strings(ex: 0.00 p)</returns>
        public string MakeUnitsText(double dValue)
        {
            // Uses the value as its own base, so the prefix follows the value's own magnitude.
            return MakeUnitsText(dValue, dValue);
        }

        /// <summary>
        /// Return the unit according to the dBaseValue.
        /// dValue and dBaseValue must be same unit.
        /// </summary>
        /// <param name="dValue">dValue</param>
        /// <param name="dBaseValue">dBaseValue</param>
        /// <returns>return the unit strings(ex: 0.00 p)</returns>
        public string MakeUnitsText(double dValue, double dBaseValue)
        {
            // A base of magnitude 1000 or more hands off to the integer overload, which truncates
            // dValue and chooses the prefix from dValue rather than from the base.
            if (dBaseValue >= (double)1E+3 /*K*/ || dBaseValue <= (double) -1E+3 /*-K*/)
            {
                return MakeUnitsText((long)dValue);
            }
            bool bResult = false;
            if (dValue < 0.0)
            {
                bResult = true;
                dValue *= -1.0;
            }
            if (dBaseValue < 0.0)
            {
                dBaseValue *= -1.0;
            }
            string sResult;
            // The prefix comes from the base's magnitude, not the value's: dValue 3.2E-9 with base
            // 5E-9 prints 3.20 n, and a base from 1 up to just under 1000 prints the bare value.
            if (dBaseValue >= (double)1E+0)
            {
                sResult = dValue.ToString("#0.00");
            }
            else if (dBaseValue >= (double)1E-03 /*m*/)
            {
                sResult = (dValue * (double)1E+3).ToString("#0.00") + " m";
            }
            else if (dBaseValue >= (double)1E-06 /*u*/)
            {
                sResult = (dValue * (double)1E+6).ToString("#0.00") + " u";
            }
            else if (dBaseValue >= (double)1E-09 /*n*/)
            {
                sResult = (dValue * (double)1E+9).ToString("#0.00") + " n";
            }
            else if (dBaseValue >= (double)1E-12 /*p*/)
            {
                sResult = (dValue * (double)1E+12).ToString("#0.00") + " p";
            }
            else if (dBaseValue >= (double)1E-15/*f*/)
            {
                sResult = (dValue * (double)1E+15).ToString("#0.00") + " f";
            }
            else if (dBaseValue >= (double)1E-18/*a*/)
            {
                sResult = (dValue * (double)1E+18).ToString("#0.00") + " a";
            }
            else if (dBaseValue >= (double)1E-21/*z*/)
            {
                sResult = (dValue * (double)1E+21).ToString("#0.00") + " z";
            }
            else if (dBaseValue >= (double)1E-24/*y*/)
            {
                sResult = (dValue * (double)1E+24).ToString("#0.00") + " y";
            }
            else
            {
                // Bases below 1E-24, including 0, print the unscaled value followed by a single
                // space.
                sResult = dValue.ToString("#0.00") + " ";
            }

            if(bResult) 
            {
                sResult = " -" + sResult;
            }
            return sResult;
        }

        /// <summary>
        /// convert second to parameter.(*1E+12)
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>result</returns>
        public double ConvertTimeToParam(double value)
        {
            // For example, 2E-12 seconds becomes 2.
            return value * 1E+12;
        }

        /// <summary>
        /// convert ui to parameter.(*1E+3)
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>result</returns>
        public double ConvertUiToParam(double value)
        {
            // For example, 0.25 UI becomes 250.
            return value * 1E+3; 
        }
    }
}
