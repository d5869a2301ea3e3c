namespace ApplicationWaveForm
{
    /// <summary>
    /// 設定画面で値を選ぶ (選択画面を開く) 画像ボタンのクラスです。
    /// </summary>
    public class BertWaveSelectButton : BertWaveButton
    {
    }
}
