/*
 * Holds a graph's chart and picture box, and turns the chart into an image through
 * TryChartExportToBmp, which returns null instead of throwing when the export fails.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GraphLib;

namespace ApplicationWaveForm
{
    // 計算用コントロール格納クラス
    public class JitterWorkerList
    {
        internal Chart ChartControl { get; set; }   // WF_GraphLib
        internal PictureBox GraphWorkView { get; set; }

        // WF ChartControlのExportToBmpをTryCatchで囲んでいるクラス
        // DirectX系で、ディスクの空き容量不足や、GPUの障害など極めてまれに発生するよう
        // Accessviolationを撒き散らして、落とされると困るため。
        // Bitmapは、Viewの描画時に、ChartControlが発行するPropertyChangedイベントなどハンドラでトリガし、作成され、
        // 他のViewでに使いまわしたり、作成したBitmapの生成回数と、表示回数などを考慮して
        // Pictureboxに張り付けているため、描画は失敗してもまちがいなく描画が終了していることをここで保証できる
        // 描画が終了していない場合のpictureboxの動作は考慮できないので、
        // 描画が正常に終わっていないBitmapをPictureboxに張れない
        public Image TryChartExportToBmp(int width, int height)
        {
            try
            {
                // A bitmap is returned only when ExportToBmp completes without throwing.
                return ChartControl.ExportToBmp(width, height);
            }
            catch (SharpDX.SharpDXException e)
            {
                // ベースの本実装として、以下の2パターンしかないが。うまく取れない可能性も念のため。
                ScopeLogInterface.GetInstance().OutLog("ChartControl.ExportToBmp throw SharpDXException.", e.StackTrace.ToString());
                return null;
            }
            catch (Exception e)
            {
                // Any other exception type is logged with its type name and also yields null, so
                // callers must treat null as meaning no image.
                ScopeLogInterface.GetInstance().OutLog("ChartControl.ExportToBmp throw " + e.GetType().ToString(), e.StackTrace.ToString());
                return null;
            }
        }
    }
}
