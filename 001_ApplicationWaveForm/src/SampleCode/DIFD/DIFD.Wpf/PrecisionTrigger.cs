/*
 * Tracks whether precision triggering is requested, installed and effective for a scope board, and
 * pushes the resulting state to the board interface. Setting Value records the request and calls
 * UpdateEnabled, which combines it with the isEnabled callback and writes to the board only when
 * the board's state differs. When the new state is enabled, per-channel slew rates are reread from
 * the board. Any such change also raises ResetPhaseUnlockRequired and clears PhaseUnlock.
 */
using System;

namespace ApplicationWaveForm
{
    class PrecisionTrigger
    {
        public PrecisionTrigger(ScopeBoardInterface scopeBoardInterface, bool isInstalled, Func<bool> isEnabled)
        {
            ScopeBoardInterface = scopeBoardInterface;
            Installed = isInstalled;
            state = Scope.PrecisionTriggerState.Off;
            this.isEnabled = isEnabled;
            // One entry per channel, indexed by the channel's integer value; ResetSlewRate
            // replaces these defaults with board readings.
            SlewRate = new double[4] { DefaultSlewRate, DefaultSlewRate, DefaultSlewRate, DefaultSlewRate };
        }

        public bool Installed { get; private set; }

        public bool Value
        {
            get
            {
                return state.HasFlag(Scope.PrecisionTriggerState.On) && Installed;
            }
            set
            {
                // Turning on ORs the On flag into the current state; turning off sets the state to
                // zero, which also drops any Invalid flag.
                state = value ? (state | Scope.PrecisionTriggerState.On) : 0;
                UpdateEnabled();
            }
        }

        public bool Enabled
        {
            get
            {
                // Exact equality: a state carrying On together with another flag does not count as
                // enabled, unlike Value, which only tests the On flag.
                return (state == Scope.PrecisionTriggerState.On) && Installed;
            }
        }

        public bool Invalid
        {
            get
            {
                return state.HasFlag(Scope.PrecisionTriggerState.Invalid) && Installed;
            }
        }

        public bool PhaseUnlock { get; set; }
        public bool ResetPhaseUnlockRequired { get; set; }
        public double[] SlewRate { get; private set; }


        public bool UpdateEnabled()
        {
            bool result = false;
            // The new state is compared with the board's own state rather than the local field, so
            // the board is rewritten whenever the two disagree.
            Scope.PrecisionTriggerState newState = Value ? (isEnabled() ? Scope.PrecisionTriggerState.On : Scope.PrecisionTriggerState.NotEffective) : 0;
            if (newState != ScopeBoardInterface.PrecisionTriggerState)
            {
                state = newState;
                ScopeBoardInterface.PrecisionTriggerState = state;
                if (Enabled)
                {
                    ResetSlewRate();
                    result = true;
                }
                ResetPhaseUnlockRequired = true;
                PhaseUnlock = false;
            }
            return result;
        }

        public void ResetSlewRate()
        {
            // The reference clock phase is calibrated before the slew rates are read back.
            ScopeBoardInterface.CalibrateRefClockPhase();
            foreach (Scope.Channel channel in Scope.ChannelArray)
            {
                SlewRate[(int)channel] = ScopeBoardInterface.GetSlewRateParameter((int)channel);
            }
            ResetPhaseUnlockRequired = true;
            PhaseUnlock = false;
        }

        private Scope.PrecisionTriggerState state;

        private ScopeBoardInterface ScopeBoardInterface { get; set; }

        private Func<bool> isEnabled; // Has to evaluate to true to get the state to On

        private static readonly double DefaultSlewRate = 6;
    }
}
