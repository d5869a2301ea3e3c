namespace ApplicationWaveForm
{
    /// <summary>
    /// グラフ表示の指定 (ScopeGraphControl.ShowWindow の show)
    /// </summary>
    internal enum SizeType
    {
        HIDE = Scope.Hide,
        SHOW = Scope.Show,
    }
}
