/*
 * Lays out a 32-row results panel for amplitude/time measurements. Each row has a name, a channel,
 * a current value, a unit, an icon, a corrected marker and one extra value column. The constructor
 * collects the designer-made controls into the per-kind lists that the base class works with, and
 * leaves the separate average, max, min and standard-deviation lists empty. The extra column in
 * otherControlList is handed out by GetAverage, GetMax, GetMin or GetStdDev, but only by the
 * getter that matches DisplayResultColumn and only while the width state is ResultDialog. Width
 * changes move the unit labels and show or hide the result-change button, while the height
 * override does nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// 結果エリアのレイアウトを定義する
    /// 32項目シリコンフォトニクス専用モード
    /// </summary>
    partial class MeasurementAmplitudeTimeFor32Items : MeasurementAmplitudeTimeBase
    {
        #region コンストラクター
        /// <summary>
        /// コンストラクター
        /// </summary>
        public MeasurementAmplitudeTimeFor32Items()
        {
            InitializeComponent();

            //このコントロールがフォーカスを取る事が出来ないようにする
            this.SetStyle(ControlStyles.Selectable, false);

            // Sets the height type to the 32-row preset.
            ResultHeightTypeState = Scope.ResultAreaSizeType.Disp32;
            // The extra column starts out showing Average, so at first only the average getter can
            // return a label.
            _displayResultColumn = Scope.AmplitudeTimeResultColumn.Average;

            // Stores the designer position of the first unit label as the full-width baseline for
            // SetResultWidthTypeState. Because this is captured before any width change moves the
            // labels, repeated width calls compute from the same origin and don't drift.
            locationUnit = labelUnit1.Location;

            //参照変換
            controlList = new List<List<Control>>()
            {
                new List<Control>(){labelMeas1,labelChannel1,valueCurrent1,labelUnit1},
                new List<Control>(){labelMeas2,labelChannel2,valueCurrent2,labelUnit2},
                new List<Control>(){labelMeas3,labelChannel3,valueCurrent3,labelUnit3},
                new List<Control>(){labelMeas4,labelChannel4,valueCurrent4,labelUnit4},
                new List<Control>(){labelMeas5,labelChannel5,valueCurrent5,labelUnit5},
                new List<Control>(){labelMeas6,labelChannel6,valueCurrent6,labelUnit6},
                new List<Control>(){labelMeas7,labelChannel7,valueCurrent7,labelUnit7},
                new List<Control>(){labelMeas8,labelChannel8,valueCurrent8,labelUnit8},
                new List<Control>(){labelMeas9,labelChannel9,valueCurrent9,labelUnit9},
                new List<Control>(){labelMeas10,labelChannel10,valueCurrent10,labelUnit10},
                new List<Control>(){labelMeas11,labelChannel11,valueCurrent11,labelUnit11},
                new List<Control>(){labelMeas12,labelChannel12,valueCurrent12,labelUnit12},
                new List<Control>(){labelMeas13,labelChannel13,valueCurrent13,labelUnit13},
                new List<Control>(){labelMeas14,labelChannel14,valueCurrent14,labelUnit14},
                new List<Control>(){labelMeas15,labelChannel15,valueCurrent15,labelUnit15},
                new List<Control>(){labelMeas16,labelChannel16,valueCurrent16,labelUnit16},
                new List<Control>(){labelMeas17,labelChannel17,valueCurrent17,labelUnit17},
                new List<Control>(){labelMeas18,labelChannel18,valueCurrent18,labelUnit18},
                new List<Control>(){labelMeas19,labelChannel19,valueCurrent19,labelUnit19},
                new List<Control>(){labelMeas20,labelChannel20,valueCurrent20,labelUnit20},
                new List<Control>(){labelMeas21,labelChannel21,valueCurrent21,labelUnit21},
                new List<Control>(){labelMeas22,labelChannel22,valueCurrent22,labelUnit22},
                new List<Control>(){labelMeas23,labelChannel23,valueCurrent23,labelUnit23},
                new List<Control>(){labelMeas24,labelChannel24,valueCurrent24,labelUnit24},
                new List<Control>(){labelMeas25,labelChannel25,valueCurrent25,labelUnit25},
                new List<Control>(){labelMeas26,labelChannel26,valueCurrent26,labelUnit26},
                new List<Control>(){labelMeas27,labelChannel27,valueCurrent27,labelUnit27},
                new List<Control>(){labelMeas28,labelChannel28,valueCurrent28,labelUnit28},
                new List<Control>(){labelMeas29,labelChannel29,valueCurrent29,labelUnit29},
                new List<Control>(){labelMeas30,labelChannel30,valueCurrent30,labelUnit30},
                new List<Control>(){labelMeas31,labelChannel31,valueCurrent31,labelUnit31},
                new List<Control>(){labelMeas32,labelChannel32,valueCurrent32,labelUnit32},
            };

            // These lists are all indexed by result number 0 to 31, so they must keep the same row
            // order. The lookups below rely on element i of every list belonging to row i + 1.
            nameControlList = new List<Control>()
            {
                labelMeas1,labelMeas2,labelMeas3,labelMeas4,labelMeas5,labelMeas6,labelMeas7,labelMeas8,
                labelMeas9,labelMeas10,labelMeas11,labelMeas12,labelMeas13,labelMeas14,labelMeas15,labelMeas16,
                labelMeas17,labelMeas18,labelMeas19,labelMeas20,labelMeas21,labelMeas22,labelMeas23,labelMeas24,
                labelMeas25,labelMeas26,labelMeas27,labelMeas28,labelMeas29,labelMeas30,labelMeas31,labelMeas32
            };

            iconControlList = new List<Control>()
            {
                labelIcon1,labelIcon2,labelIcon3,labelIcon4,labelIcon5,labelIcon6,labelIcon7,labelIcon8,
                labelIcon9,labelIcon10,labelIcon11,labelIcon12,labelIcon13,labelIcon14,labelIcon15,labelIcon16,
                labelIcon17,labelIcon18,labelIcon19,labelIcon20,labelIcon21,labelIcon22,labelIcon23,labelIcon24,
                labelIcon25,labelIcon26,labelIcon27,labelIcon28,labelIcon29,labelIcon30,labelIcon31,labelIcon32,
            };

            correctedControlList = new List<Control>()
            {
                labelCorrected1,labelCorrected2,labelCorrected3,labelCorrected4,labelCorrected5,labelCorrected6,labelCorrected7,labelCorrected8,
                labelCorrected9,labelCorrected10,labelCorrected11,labelCorrected12,labelCorrected13,labelCorrected14,labelCorrected15,labelCorrected16,
                labelCorrected17,labelCorrected18,labelCorrected19,labelCorrected20,labelCorrected21,labelCorrected22,labelCorrected23,labelCorrected24,
                labelCorrected25,labelCorrected26,labelCorrected27,labelCorrected28,labelCorrected29,labelCorrected30,labelCorrected31,labelCorrected32,
            };

            channelControlList = new List<Control>()
            {
                labelChannel1,labelChannel2,labelChannel3,labelChannel4,labelChannel5,labelChannel6,labelChannel7,labelChannel8,
                labelChannel9,labelChannel10,labelChannel11,labelChannel12,labelChannel13,labelChannel14,labelChannel15,labelChannel16,
                labelChannel17,labelChannel18,labelChannel19,labelChannel20,labelChannel21,labelChannel22,labelChannel23,labelChannel24,
                labelChannel25,labelChannel26,labelChannel27,labelChannel28,labelChannel29,labelChannel30,labelChannel31,labelChannel32
            };

            unitControlList = new List<Control>()
            {
                labelUnit1,labelUnit2,labelUnit3,labelUnit4,labelUnit5,labelUnit6,labelUnit7,labelUnit8,
                labelUnit9,labelUnit10,labelUnit11,labelUnit12,labelUnit13,labelUnit14,labelUnit15,labelUnit16,
                labelUnit17,labelUnit18,labelUnit19,labelUnit20,labelUnit21,labelUnit22,labelUnit23,labelUnit24,
                labelUnit25,labelUnit26,labelUnit27,labelUnit28,labelUnit29,labelUnit30,labelUnit31,labelUnit32
            };

            // This list is left empty, as are the max, min and standard-deviation lists below.
            // This layout has no dedicated column per statistic and serves each one through
            // otherControlList instead.
            averageControlList = new List<Label>()
            {
            };

            currentControlList = new List<Label>()
            {
                valueCurrent1,valueCurrent2,valueCurrent3,valueCurrent4,valueCurrent5,valueCurrent6,valueCurrent7,valueCurrent8,
                valueCurrent9,valueCurrent10,valueCurrent11,valueCurrent12,valueCurrent13,valueCurrent14,valueCurrent15,valueCurrent16,
                valueCurrent17,valueCurrent18,valueCurrent19,valueCurrent20,valueCurrent21,valueCurrent22,valueCurrent23,valueCurrent24,
                valueCurrent25,valueCurrent26,valueCurrent27,valueCurrent28,valueCurrent29,valueCurrent30,valueCurrent31,valueCurrent32,
            };

            maxControlList = new List<Label>()
            {
            };

            minControlList = new List<Label>()
            {
            };

            stdDevControlList = new List<Label>()
            {
            };

            otherControlList = new List<Label>()
            {
                valueOther1,valueOther2,valueOther3,valueOther4,valueOther5,valueOther6,valueOther7,valueOther8,
                valueOther9,valueOther10,valueOther11,valueOther12,valueOther13,valueOther14,valueOther15,valueOther16,
                valueOther17,valueOther18,valueOther19,valueOther20,valueOther21,valueOther22,valueOther23,valueOther24,
                valueOther25,valueOther26,valueOther27,valueOther28,valueOther29,valueOther30,valueOther31,valueOther32,
            };

            // Points the base-class Q and eye label references, and the corrected header, at this
            // layout's own designer labels.
            labelBaseQEye1 = labelQEye1;
            labelBaseQEye2 = labelQEye2;
            labelBaseQEye3 = labelQEye3;
            labelBaseQEye4 = labelQEye4;
            labelCorrectedHeader = labelCorrectedState;

            // Clears any designer text from all 32 icon labels, so every row starts with a blank
            // icon.
            iconControlList.ForEach(delegate(Control control)
            {
                control.Text = "";
            });

            // Gives the title label the same background colour as the control, so it blends in.
            labelTitle.BackColor = this.BackColor;
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 現状の表示設定でのレイアウトタイプを返す
        /// </summary>
        /// <returns>レイアウトタイプ</returns>
        public override Scope.MeasurementType GetResultType()
        {
            // The type stays AmplitudeTime whichever statistic the extra column is showing.
            return Scope.MeasurementType.AmplitudeTime;
        }

        /// <summary>
        /// 結果エリアの横幅のプリセットを設定する
        /// 結果レイアウト制御クラスからのみ呼び出される
        /// </summary>
        /// <param name="widthType">結果のサイズ</param>
        public override void SetResultWidthTypeState(ResultAreaWidthType widthType)
        {
            base.SetResultWidthTypeState(widthType);

            // Example: if locationUnit.X is 300 and valueOther1.Width is 80, LeftHalf puts every
            // unit label at 220 and any other width puts it back at 300. The value always comes
            // from the remembered baseline, never from the labels' current position.
            int left = locationUnit.X;
            if (widthType == ResultAreaWidthType.LeftHalf)
            {// 半分の時にはNameの横幅を足して、計算
                left -= valueOther1.Width;
            }

            // Only the first unit label is checked, which relies on all 32 being moved together.
            // If it already sits at the target, the loop over the other labels is skipped.
            if (labelUnit1.Left != left)
            {
                foreach (Control labelControl in unitControlList)
                {
                    labelControl.Left = left;
                }
            }
            // The result-change button is shown only in the ResultDialog width.
            buttonResultChange.Visible = (widthType == ResultAreaWidthType.ResultDialog);
        }

        /// <summary>
        /// 結果エリアの縦サイズを設定する
        /// 結果レイアウト制御クラスからのみ呼び出される
        /// </summary>
        /// <param name="heightType">結果のサイズ</param>
        public override void SetResultHeightTypeState(Scope.ResultAreaSizeType heightType)
        {

        }

        /// <summary>
        /// 結果の表示ON/OFF 項目単位で制御
        /// </summary>
        /// <param name="index">対象の結果番号 0～</param>
        /// <param name="visibled">表示設定</param>
        public override void SetItemVisibled(int index, bool visibled)
        {
            // The base class handles the item's own visibility first, and the code below adjusts
            // only the extra column. For an index outside the list, nothing more is done after the
            // base call.
            base.SetItemVisibled(index, visibled);

            // その他の項目の表示タイプを制御　切り替え不要ならそのまま
            if ((index < 0) || (index >= otherControlList.Count))
            {
                return;
            }

            // The extra column is shown only when the item is on and the area is in ResultDialog
            // width. In every other width it stays hidden, even for visible items.
            bool visible = ( visibled && (ResultWidthTypeState == ResultAreaWidthType.ResultDialog));
            otherControlList[index].Visible = visible;
        }

        private Label GetOtherLael(int index)
        {
            // Outside ResultDialog width the extra column is hidden, so no label is offered and
            // every statistic getter returns null.
            if (ResultWidthTypeState != ResultAreaWidthType.ResultDialog)
            {
                return null;
            }

            // An index outside 0 to 31 (the otherControlList count) returns null instead of
            // throwing.
            if ((index < 0) || (index >= otherControlList.Count))
            {
                return null;
            }

            return otherControlList[index];
        }

        /// <summary>
        /// 平均のラベルがあれば返す
        /// 無い場合は、Null
        /// </summary>
        /// <param name="index">対象の結果番号 0～</param>
        /// <returns>Labelのコントロール</returns>
        public override Label GetAverage(int index)
        {
            // Only one statistic can own the extra column at a time. For example, with
            // DisplayResultColumn on Max in ResultDialog width, GetAverage(3) returns null while
            // GetMax(3) returns valueOther4.
            if (DisplayResultColumn != Scope.AmplitudeTimeResultColumn.Average)
            {
                return null;
            }
            return GetOtherLael(index);
        }

        /// <summary>
        /// 最大のラベルがあれば返す
        /// 無い場合は、Null
        /// </summary>
        /// <param name="index">対象の結果番号 0～</param>
        /// <returns>Labelのコントロール</returns>
        public override Label GetMax(int index)
        {
            // Returns the row's extra label only while Max is the selected column; the width and
            // index rules in GetOtherLael still apply.
            if (DisplayResultColumn != Scope.AmplitudeTimeResultColumn.Max)
            {
                return null;
            }
            return GetOtherLael(index);
        }

        /// <summary>
        /// 最小のラベルがあれば返す
        /// 無い場合は、Null
        /// </summary>
        /// <param name="index">対象の結果番号 0～</param>
        /// <returns>Labelのコントロール</returns>
        public override Label GetMin(int index)
        {
            // Returns the row's extra label only while Min is the selected column; otherwise it
            // returns null without checking the width or the index.
            if (DisplayResultColumn != Scope.AmplitudeTimeResultColumn.Min)
            {
                return null;
            }
            return GetOtherLael(index);
        }

        /// <summary>
        /// 標準偏差のラベルがあれば返す
        /// 無い場合は、Null
        /// </summary>
        /// <param name="index">対象の結果番号 0～</param>
        /// <returns>Labelのコントロール</returns>
        public override Label GetStdDev(int index)
        {
            // Returns the row's extra label only while StdDev is the selected column, following
            // the same pattern as the other three getters.
            if (DisplayResultColumn != Scope.AmplitudeTimeResultColumn.StdDev)
            {
                return null;
            }
            return GetOtherLael(index);
        }
        #endregion

        #region インスタンスの破棄
        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を、破棄しない場合は
        /// false を返します。</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created disposables and is released only when
            // disposing is true, before the base class releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        private void panelAmplitudeTimeResult_Paint(object sender, PaintEventArgs e)
        {
            // Hands painting of the result panel to the base class's name-line painter, using the
            // same sender and paint arguments.
            MeasurementAmplitudeTimeBase_NameLine_Paint(sender, e);
        }
    }
}
