namespace ApplicationWaveForm
{
    /// <summary>
    /// 設定パネル上の画像トグルボタンのクラスです。
    /// </summary>
    public class BertWavePanelToggleButton : BertWaveToggleButton
    {
    }
}
