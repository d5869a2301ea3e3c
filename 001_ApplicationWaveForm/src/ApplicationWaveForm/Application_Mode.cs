namespace ApplicationWaveForm
{
    /// <summary>
    /// ウインドウ連動のロック状態 (AmIfSetIntegratedLockState に渡す値)。
    /// オートスケールの間は連動をロックし、終われば初期状態 (ロックなし) に戻します。
    /// </summary>
    internal static class Application_Mode
    {
        /// <summary>初期状態 (ロックなし)</summary>
        public const int Initialize = Scope.IntegratedLockStateFalse;

        /// <summary>オートスケール中 (ロック)</summary>
        public const int AutoScale = Scope.IntegratedLockStateTrue;
    }
}
