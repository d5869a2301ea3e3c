using System.Drawing;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// 結果エリアのレイアウト (32項目シリコンフォトニクス専用モード) のデザイナ部分
    /// (32 行: 名前/アイコン/補正/チャンネル/現在値/その他の値/単位)
    /// </summary>
    partial class MeasurementAmplitudeTimeFor32Items
    {
        #region コンポーネント デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelAmplitudeTimeResult = new NoClipChildrentPanel();
            this.buttonResultChange = new ApplicationWaveForm.BertWaveButton();
            this.panelAmplitudeTimeResult.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelTitle, labelQEye1-4, labelCorrectedState, header
            // 
            this.labelTitle = this.NewLabel(this, "labelTitle", 8, 0, 109, 16, "Amplitude/Time", ContentAlignment.MiddleLeft);
            this.labelQEye1 = this.NewLabel(this, "labelQEye1", 8, 15, 80, 13, "CHA PAM4?", ContentAlignment.MiddleLeft);
            this.labelQEye2 = this.NewLabel(this, "labelQEye2", 88, 15, 80, 13, "CHB PAM4?", ContentAlignment.MiddleLeft);
            this.labelQEye3 = this.NewLabel(this, "labelQEye3", 168, 15, 80, 13, "CHC PAM4?", ContentAlignment.MiddleLeft);
            this.labelQEye4 = this.NewLabel(this, "labelQEye4", 248, 15, 80, 13, "CHD PAM4?", ContentAlignment.MiddleLeft);
            this.labelCorrectedState = this.NewLabel(this, "labelCorrectedState", 164, 0, 178, 17, "*1 Corrected *2 Fixed", ContentAlignment.MiddleLeft);
            foreach (Label label in new Label[] { this.labelQEye1, this.labelQEye2, this.labelQEye3, this.labelQEye4 })
            {
                label.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
                label.ForeColor = System.Drawing.Color.Red;
                label.Visible = false;
            }
            this.labelCorrectedState.ForeColor = System.Drawing.Color.Red;
            this.labelHeadChannel = this.NewLabel(this, "labelHeadChannel", 167, 25, 41, 16, "Ch", ContentAlignment.MiddleRight);
            this.labelHeadCurrent = this.NewLabel(this, "labelHeadCurrent", 205, 25, 73, 17, "Current", ContentAlignment.MiddleCenter);
            this.labelHeadOther = this.NewLabel(this, "labelHeadOther", 275, 25, 73, 17, "", ContentAlignment.MiddleCenter);
            // 
            // buttonResultChange (結果ダイアログで「その他の値」の列を切り替える)
            // 
            this.buttonResultChange.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.buttonResultChange.Location = new System.Drawing.Point(278, 20);
            this.buttonResultChange.Name = "buttonResultChange";
            this.buttonResultChange.Size = new System.Drawing.Size(70, 22);
            this.buttonResultChange.TabIndex = 1;
            this.buttonResultChange.Text = "Average";
            this.buttonResultChange.UseVisualStyleBackColor = false;
            this.buttonResultChange.Visible = false;
            this.Controls.Add(this.buttonResultChange);
            this.buttonResultChange.BringToFront();
            // 
            // panelAmplitudeTimeResult (32 行)
            // 
            this.labelMeas1 = this.NewRowLabel("labelMeas1", 8, 0, 182, "Measurement 1", ContentAlignment.MiddleLeft);
            this.labelIcon1 = this.NewRowLabel("labelIcon1", 125, 0, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected1 = this.NewRowLabel("labelCorrected1", 142, 0, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel1 = this.NewRowLabel("labelChannel1", 190, 0, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent1 = this.NewRowLabel("valueCurrent1", 208, 0, 70, "", ContentAlignment.MiddleRight);
            this.valueOther1 = this.NewRowLabel("valueOther1", 278, 0, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit1 = this.NewRowLabel("labelUnit1", 348, 0, 63, "U1", ContentAlignment.MiddleLeft);
            this.labelMeas2 = this.NewRowLabel("labelMeas2", 8, 17, 182, "Measurement 2", ContentAlignment.MiddleLeft);
            this.labelIcon2 = this.NewRowLabel("labelIcon2", 125, 17, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected2 = this.NewRowLabel("labelCorrected2", 142, 17, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel2 = this.NewRowLabel("labelChannel2", 190, 17, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent2 = this.NewRowLabel("valueCurrent2", 208, 17, 70, "", ContentAlignment.MiddleRight);
            this.valueOther2 = this.NewRowLabel("valueOther2", 278, 17, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit2 = this.NewRowLabel("labelUnit2", 348, 17, 63, "U2", ContentAlignment.MiddleLeft);
            this.labelMeas3 = this.NewRowLabel("labelMeas3", 8, 34, 182, "Measurement 3", ContentAlignment.MiddleLeft);
            this.labelIcon3 = this.NewRowLabel("labelIcon3", 125, 34, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected3 = this.NewRowLabel("labelCorrected3", 142, 34, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel3 = this.NewRowLabel("labelChannel3", 190, 34, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent3 = this.NewRowLabel("valueCurrent3", 208, 34, 70, "", ContentAlignment.MiddleRight);
            this.valueOther3 = this.NewRowLabel("valueOther3", 278, 34, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit3 = this.NewRowLabel("labelUnit3", 348, 34, 63, "U3", ContentAlignment.MiddleLeft);
            this.labelMeas4 = this.NewRowLabel("labelMeas4", 8, 51, 182, "Measurement 4", ContentAlignment.MiddleLeft);
            this.labelIcon4 = this.NewRowLabel("labelIcon4", 125, 51, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected4 = this.NewRowLabel("labelCorrected4", 142, 51, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel4 = this.NewRowLabel("labelChannel4", 190, 51, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent4 = this.NewRowLabel("valueCurrent4", 208, 51, 70, "", ContentAlignment.MiddleRight);
            this.valueOther4 = this.NewRowLabel("valueOther4", 278, 51, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit4 = this.NewRowLabel("labelUnit4", 348, 51, 63, "U4", ContentAlignment.MiddleLeft);
            this.labelMeas5 = this.NewRowLabel("labelMeas5", 8, 68, 182, "Measurement 5", ContentAlignment.MiddleLeft);
            this.labelIcon5 = this.NewRowLabel("labelIcon5", 125, 68, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected5 = this.NewRowLabel("labelCorrected5", 142, 68, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel5 = this.NewRowLabel("labelChannel5", 190, 68, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent5 = this.NewRowLabel("valueCurrent5", 208, 68, 70, "", ContentAlignment.MiddleRight);
            this.valueOther5 = this.NewRowLabel("valueOther5", 278, 68, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit5 = this.NewRowLabel("labelUnit5", 348, 68, 63, "U5", ContentAlignment.MiddleLeft);
            this.labelMeas6 = this.NewRowLabel("labelMeas6", 8, 85, 182, "Measurement 6", ContentAlignment.MiddleLeft);
            this.labelIcon6 = this.NewRowLabel("labelIcon6", 125, 85, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected6 = this.NewRowLabel("labelCorrected6", 142, 85, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel6 = this.NewRowLabel("labelChannel6", 190, 85, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent6 = this.NewRowLabel("valueCurrent6", 208, 85, 70, "", ContentAlignment.MiddleRight);
            this.valueOther6 = this.NewRowLabel("valueOther6", 278, 85, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit6 = this.NewRowLabel("labelUnit6", 348, 85, 63, "U6", ContentAlignment.MiddleLeft);
            this.labelMeas7 = this.NewRowLabel("labelMeas7", 8, 102, 182, "Measurement 7", ContentAlignment.MiddleLeft);
            this.labelIcon7 = this.NewRowLabel("labelIcon7", 125, 102, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected7 = this.NewRowLabel("labelCorrected7", 142, 102, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel7 = this.NewRowLabel("labelChannel7", 190, 102, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent7 = this.NewRowLabel("valueCurrent7", 208, 102, 70, "", ContentAlignment.MiddleRight);
            this.valueOther7 = this.NewRowLabel("valueOther7", 278, 102, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit7 = this.NewRowLabel("labelUnit7", 348, 102, 63, "U7", ContentAlignment.MiddleLeft);
            this.labelMeas8 = this.NewRowLabel("labelMeas8", 8, 119, 182, "Measurement 8", ContentAlignment.MiddleLeft);
            this.labelIcon8 = this.NewRowLabel("labelIcon8", 125, 119, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected8 = this.NewRowLabel("labelCorrected8", 142, 119, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel8 = this.NewRowLabel("labelChannel8", 190, 119, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent8 = this.NewRowLabel("valueCurrent8", 208, 119, 70, "", ContentAlignment.MiddleRight);
            this.valueOther8 = this.NewRowLabel("valueOther8", 278, 119, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit8 = this.NewRowLabel("labelUnit8", 348, 119, 63, "U8", ContentAlignment.MiddleLeft);
            this.labelMeas9 = this.NewRowLabel("labelMeas9", 8, 136, 182, "Measurement 9", ContentAlignment.MiddleLeft);
            this.labelIcon9 = this.NewRowLabel("labelIcon9", 125, 136, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected9 = this.NewRowLabel("labelCorrected9", 142, 136, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel9 = this.NewRowLabel("labelChannel9", 190, 136, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent9 = this.NewRowLabel("valueCurrent9", 208, 136, 70, "", ContentAlignment.MiddleRight);
            this.valueOther9 = this.NewRowLabel("valueOther9", 278, 136, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit9 = this.NewRowLabel("labelUnit9", 348, 136, 63, "U9", ContentAlignment.MiddleLeft);
            this.labelMeas10 = this.NewRowLabel("labelMeas10", 8, 153, 182, "Measurement 10", ContentAlignment.MiddleLeft);
            this.labelIcon10 = this.NewRowLabel("labelIcon10", 125, 153, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected10 = this.NewRowLabel("labelCorrected10", 142, 153, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel10 = this.NewRowLabel("labelChannel10", 190, 153, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent10 = this.NewRowLabel("valueCurrent10", 208, 153, 70, "", ContentAlignment.MiddleRight);
            this.valueOther10 = this.NewRowLabel("valueOther10", 278, 153, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit10 = this.NewRowLabel("labelUnit10", 348, 153, 63, "U10", ContentAlignment.MiddleLeft);
            this.labelMeas11 = this.NewRowLabel("labelMeas11", 8, 170, 182, "Measurement 11", ContentAlignment.MiddleLeft);
            this.labelIcon11 = this.NewRowLabel("labelIcon11", 125, 170, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected11 = this.NewRowLabel("labelCorrected11", 142, 170, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel11 = this.NewRowLabel("labelChannel11", 190, 170, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent11 = this.NewRowLabel("valueCurrent11", 208, 170, 70, "", ContentAlignment.MiddleRight);
            this.valueOther11 = this.NewRowLabel("valueOther11", 278, 170, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit11 = this.NewRowLabel("labelUnit11", 348, 170, 63, "U11", ContentAlignment.MiddleLeft);
            this.labelMeas12 = this.NewRowLabel("labelMeas12", 8, 187, 182, "Measurement 12", ContentAlignment.MiddleLeft);
            this.labelIcon12 = this.NewRowLabel("labelIcon12", 125, 187, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected12 = this.NewRowLabel("labelCorrected12", 142, 187, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel12 = this.NewRowLabel("labelChannel12", 190, 187, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent12 = this.NewRowLabel("valueCurrent12", 208, 187, 70, "", ContentAlignment.MiddleRight);
            this.valueOther12 = this.NewRowLabel("valueOther12", 278, 187, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit12 = this.NewRowLabel("labelUnit12", 348, 187, 63, "U12", ContentAlignment.MiddleLeft);
            this.labelMeas13 = this.NewRowLabel("labelMeas13", 8, 204, 182, "Measurement 13", ContentAlignment.MiddleLeft);
            this.labelIcon13 = this.NewRowLabel("labelIcon13", 125, 204, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected13 = this.NewRowLabel("labelCorrected13", 142, 204, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel13 = this.NewRowLabel("labelChannel13", 190, 204, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent13 = this.NewRowLabel("valueCurrent13", 208, 204, 70, "", ContentAlignment.MiddleRight);
            this.valueOther13 = this.NewRowLabel("valueOther13", 278, 204, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit13 = this.NewRowLabel("labelUnit13", 348, 204, 63, "U13", ContentAlignment.MiddleLeft);
            this.labelMeas14 = this.NewRowLabel("labelMeas14", 8, 221, 182, "Measurement 14", ContentAlignment.MiddleLeft);
            this.labelIcon14 = this.NewRowLabel("labelIcon14", 125, 221, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected14 = this.NewRowLabel("labelCorrected14", 142, 221, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel14 = this.NewRowLabel("labelChannel14", 190, 221, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent14 = this.NewRowLabel("valueCurrent14", 208, 221, 70, "", ContentAlignment.MiddleRight);
            this.valueOther14 = this.NewRowLabel("valueOther14", 278, 221, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit14 = this.NewRowLabel("labelUnit14", 348, 221, 63, "U14", ContentAlignment.MiddleLeft);
            this.labelMeas15 = this.NewRowLabel("labelMeas15", 8, 238, 182, "Measurement 15", ContentAlignment.MiddleLeft);
            this.labelIcon15 = this.NewRowLabel("labelIcon15", 125, 238, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected15 = this.NewRowLabel("labelCorrected15", 142, 238, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel15 = this.NewRowLabel("labelChannel15", 190, 238, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent15 = this.NewRowLabel("valueCurrent15", 208, 238, 70, "", ContentAlignment.MiddleRight);
            this.valueOther15 = this.NewRowLabel("valueOther15", 278, 238, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit15 = this.NewRowLabel("labelUnit15", 348, 238, 63, "U15", ContentAlignment.MiddleLeft);
            this.labelMeas16 = this.NewRowLabel("labelMeas16", 8, 255, 182, "Measurement 16", ContentAlignment.MiddleLeft);
            this.labelIcon16 = this.NewRowLabel("labelIcon16", 125, 255, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected16 = this.NewRowLabel("labelCorrected16", 142, 255, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel16 = this.NewRowLabel("labelChannel16", 190, 255, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent16 = this.NewRowLabel("valueCurrent16", 208, 255, 70, "", ContentAlignment.MiddleRight);
            this.valueOther16 = this.NewRowLabel("valueOther16", 278, 255, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit16 = this.NewRowLabel("labelUnit16", 348, 255, 63, "U16", ContentAlignment.MiddleLeft);
            this.labelMeas17 = this.NewRowLabel("labelMeas17", 8, 272, 182, "Measurement 17", ContentAlignment.MiddleLeft);
            this.labelIcon17 = this.NewRowLabel("labelIcon17", 125, 272, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected17 = this.NewRowLabel("labelCorrected17", 142, 272, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel17 = this.NewRowLabel("labelChannel17", 190, 272, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent17 = this.NewRowLabel("valueCurrent17", 208, 272, 70, "", ContentAlignment.MiddleRight);
            this.valueOther17 = this.NewRowLabel("valueOther17", 278, 272, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit17 = this.NewRowLabel("labelUnit17", 348, 272, 63, "U17", ContentAlignment.MiddleLeft);
            this.labelMeas18 = this.NewRowLabel("labelMeas18", 8, 289, 182, "Measurement 18", ContentAlignment.MiddleLeft);
            this.labelIcon18 = this.NewRowLabel("labelIcon18", 125, 289, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected18 = this.NewRowLabel("labelCorrected18", 142, 289, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel18 = this.NewRowLabel("labelChannel18", 190, 289, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent18 = this.NewRowLabel("valueCurrent18", 208, 289, 70, "", ContentAlignment.MiddleRight);
            this.valueOther18 = this.NewRowLabel("valueOther18", 278, 289, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit18 = this.NewRowLabel("labelUnit18", 348, 289, 63, "U18", ContentAlignment.MiddleLeft);
            this.labelMeas19 = this.NewRowLabel("labelMeas19", 8, 306, 182, "Measurement 19", ContentAlignment.MiddleLeft);
            this.labelIcon19 = this.NewRowLabel("labelIcon19", 125, 306, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected19 = this.NewRowLabel("labelCorrected19", 142, 306, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel19 = this.NewRowLabel("labelChannel19", 190, 306, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent19 = this.NewRowLabel("valueCurrent19", 208, 306, 70, "", ContentAlignment.MiddleRight);
            this.valueOther19 = this.NewRowLabel("valueOther19", 278, 306, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit19 = this.NewRowLabel("labelUnit19", 348, 306, 63, "U19", ContentAlignment.MiddleLeft);
            this.labelMeas20 = this.NewRowLabel("labelMeas20", 8, 323, 182, "Measurement 20", ContentAlignment.MiddleLeft);
            this.labelIcon20 = this.NewRowLabel("labelIcon20", 125, 323, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected20 = this.NewRowLabel("labelCorrected20", 142, 323, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel20 = this.NewRowLabel("labelChannel20", 190, 323, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent20 = this.NewRowLabel("valueCurrent20", 208, 323, 70, "", ContentAlignment.MiddleRight);
            this.valueOther20 = this.NewRowLabel("valueOther20", 278, 323, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit20 = this.NewRowLabel("labelUnit20", 348, 323, 63, "U20", ContentAlignment.MiddleLeft);
            this.labelMeas21 = this.NewRowLabel("labelMeas21", 8, 340, 182, "Measurement 21", ContentAlignment.MiddleLeft);
            this.labelIcon21 = this.NewRowLabel("labelIcon21", 125, 340, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected21 = this.NewRowLabel("labelCorrected21", 142, 340, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel21 = this.NewRowLabel("labelChannel21", 190, 340, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent21 = this.NewRowLabel("valueCurrent21", 208, 340, 70, "", ContentAlignment.MiddleRight);
            this.valueOther21 = this.NewRowLabel("valueOther21", 278, 340, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit21 = this.NewRowLabel("labelUnit21", 348, 340, 63, "U21", ContentAlignment.MiddleLeft);
            this.labelMeas22 = this.NewRowLabel("labelMeas22", 8, 357, 182, "Measurement 22", ContentAlignment.MiddleLeft);
            this.labelIcon22 = this.NewRowLabel("labelIcon22", 125, 357, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected22 = this.NewRowLabel("labelCorrected22", 142, 357, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel22 = this.NewRowLabel("labelChannel22", 190, 357, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent22 = this.NewRowLabel("valueCurrent22", 208, 357, 70, "", ContentAlignment.MiddleRight);
            this.valueOther22 = this.NewRowLabel("valueOther22", 278, 357, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit22 = this.NewRowLabel("labelUnit22", 348, 357, 63, "U22", ContentAlignment.MiddleLeft);
            this.labelMeas23 = this.NewRowLabel("labelMeas23", 8, 374, 182, "Measurement 23", ContentAlignment.MiddleLeft);
            this.labelIcon23 = this.NewRowLabel("labelIcon23", 125, 374, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected23 = this.NewRowLabel("labelCorrected23", 142, 374, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel23 = this.NewRowLabel("labelChannel23", 190, 374, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent23 = this.NewRowLabel("valueCurrent23", 208, 374, 70, "", ContentAlignment.MiddleRight);
            this.valueOther23 = this.NewRowLabel("valueOther23", 278, 374, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit23 = this.NewRowLabel("labelUnit23", 348, 374, 63, "U23", ContentAlignment.MiddleLeft);
            this.labelMeas24 = this.NewRowLabel("labelMeas24", 8, 391, 182, "Measurement 24", ContentAlignment.MiddleLeft);
            this.labelIcon24 = this.NewRowLabel("labelIcon24", 125, 391, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected24 = this.NewRowLabel("labelCorrected24", 142, 391, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel24 = this.NewRowLabel("labelChannel24", 190, 391, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent24 = this.NewRowLabel("valueCurrent24", 208, 391, 70, "", ContentAlignment.MiddleRight);
            this.valueOther24 = this.NewRowLabel("valueOther24", 278, 391, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit24 = this.NewRowLabel("labelUnit24", 348, 391, 63, "U24", ContentAlignment.MiddleLeft);
            this.labelMeas25 = this.NewRowLabel("labelMeas25", 8, 408, 182, "Measurement 25", ContentAlignment.MiddleLeft);
            this.labelIcon25 = this.NewRowLabel("labelIcon25", 125, 408, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected25 = this.NewRowLabel("labelCorrected25", 142, 408, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel25 = this.NewRowLabel("labelChannel25", 190, 408, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent25 = this.NewRowLabel("valueCurrent25", 208, 408, 70, "", ContentAlignment.MiddleRight);
            this.valueOther25 = this.NewRowLabel("valueOther25", 278, 408, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit25 = this.NewRowLabel("labelUnit25", 348, 408, 63, "U25", ContentAlignment.MiddleLeft);
            this.labelMeas26 = this.NewRowLabel("labelMeas26", 8, 425, 182, "Measurement 26", ContentAlignment.MiddleLeft);
            this.labelIcon26 = this.NewRowLabel("labelIcon26", 125, 425, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected26 = this.NewRowLabel("labelCorrected26", 142, 425, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel26 = this.NewRowLabel("labelChannel26", 190, 425, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent26 = this.NewRowLabel("valueCurrent26", 208, 425, 70, "", ContentAlignment.MiddleRight);
            this.valueOther26 = this.NewRowLabel("valueOther26", 278, 425, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit26 = this.NewRowLabel("labelUnit26", 348, 425, 63, "U26", ContentAlignment.MiddleLeft);
            this.labelMeas27 = this.NewRowLabel("labelMeas27", 8, 442, 182, "Measurement 27", ContentAlignment.MiddleLeft);
            this.labelIcon27 = this.NewRowLabel("labelIcon27", 125, 442, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected27 = this.NewRowLabel("labelCorrected27", 142, 442, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel27 = this.NewRowLabel("labelChannel27", 190, 442, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent27 = this.NewRowLabel("valueCurrent27", 208, 442, 70, "", ContentAlignment.MiddleRight);
            this.valueOther27 = this.NewRowLabel("valueOther27", 278, 442, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit27 = this.NewRowLabel("labelUnit27", 348, 442, 63, "U27", ContentAlignment.MiddleLeft);
            this.labelMeas28 = this.NewRowLabel("labelMeas28", 8, 459, 182, "Measurement 28", ContentAlignment.MiddleLeft);
            this.labelIcon28 = this.NewRowLabel("labelIcon28", 125, 459, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected28 = this.NewRowLabel("labelCorrected28", 142, 459, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel28 = this.NewRowLabel("labelChannel28", 190, 459, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent28 = this.NewRowLabel("valueCurrent28", 208, 459, 70, "", ContentAlignment.MiddleRight);
            this.valueOther28 = this.NewRowLabel("valueOther28", 278, 459, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit28 = this.NewRowLabel("labelUnit28", 348, 459, 63, "U28", ContentAlignment.MiddleLeft);
            this.labelMeas29 = this.NewRowLabel("labelMeas29", 8, 476, 182, "Measurement 29", ContentAlignment.MiddleLeft);
            this.labelIcon29 = this.NewRowLabel("labelIcon29", 125, 476, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected29 = this.NewRowLabel("labelCorrected29", 142, 476, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel29 = this.NewRowLabel("labelChannel29", 190, 476, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent29 = this.NewRowLabel("valueCurrent29", 208, 476, 70, "", ContentAlignment.MiddleRight);
            this.valueOther29 = this.NewRowLabel("valueOther29", 278, 476, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit29 = this.NewRowLabel("labelUnit29", 348, 476, 63, "U29", ContentAlignment.MiddleLeft);
            this.labelMeas30 = this.NewRowLabel("labelMeas30", 8, 493, 182, "Measurement 30", ContentAlignment.MiddleLeft);
            this.labelIcon30 = this.NewRowLabel("labelIcon30", 125, 493, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected30 = this.NewRowLabel("labelCorrected30", 142, 493, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel30 = this.NewRowLabel("labelChannel30", 190, 493, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent30 = this.NewRowLabel("valueCurrent30", 208, 493, 70, "", ContentAlignment.MiddleRight);
            this.valueOther30 = this.NewRowLabel("valueOther30", 278, 493, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit30 = this.NewRowLabel("labelUnit30", 348, 493, 63, "U30", ContentAlignment.MiddleLeft);
            this.labelMeas31 = this.NewRowLabel("labelMeas31", 8, 510, 182, "Measurement 31", ContentAlignment.MiddleLeft);
            this.labelIcon31 = this.NewRowLabel("labelIcon31", 125, 510, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected31 = this.NewRowLabel("labelCorrected31", 142, 510, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel31 = this.NewRowLabel("labelChannel31", 190, 510, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent31 = this.NewRowLabel("valueCurrent31", 208, 510, 70, "", ContentAlignment.MiddleRight);
            this.valueOther31 = this.NewRowLabel("valueOther31", 278, 510, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit31 = this.NewRowLabel("labelUnit31", 348, 510, 63, "U31", ContentAlignment.MiddleLeft);
            this.labelMeas32 = this.NewRowLabel("labelMeas32", 8, 527, 182, "Measurement 32", ContentAlignment.MiddleLeft);
            this.labelIcon32 = this.NewRowLabel("labelIcon32", 125, 527, 17, "Icon", ContentAlignment.MiddleLeft);
            this.labelCorrected32 = this.NewRowLabel("labelCorrected32", 142, 527, 22, "*1", ContentAlignment.MiddleLeft);
            this.labelChannel32 = this.NewRowLabel("labelChannel32", 190, 527, 17, "A", ContentAlignment.MiddleRight);
            this.valueCurrent32 = this.NewRowLabel("valueCurrent32", 208, 527, 70, "", ContentAlignment.MiddleRight);
            this.valueOther32 = this.NewRowLabel("valueOther32", 278, 527, 70, "", ContentAlignment.MiddleRight);
            this.labelUnit32 = this.NewRowLabel("labelUnit32", 348, 527, 63, "U32", ContentAlignment.MiddleLeft);
            this.panelAmplitudeTimeResult.Location = new System.Drawing.Point(0, 42);
            this.panelAmplitudeTimeResult.Margin = new System.Windows.Forms.Padding(0);
            this.panelAmplitudeTimeResult.Name = "panelAmplitudeTimeResult";
            this.panelAmplitudeTimeResult.Size = new System.Drawing.Size(633, 544);
            this.panelAmplitudeTimeResult.TabIndex = 0;
            this.panelAmplitudeTimeResult.Paint += new System.Windows.Forms.PaintEventHandler(this.panelAmplitudeTimeResult_Paint);
            this.Controls.Add(this.panelAmplitudeTimeResult);
            // 
            // MeasurementAmplitudeTimeFor32Items
            // 
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MeasurementAmplitudeTimeFor32Items";
            this.Size = new System.Drawing.Size(633, 590);
            this.panelAmplitudeTimeResult.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// 結果の 1 行のラベルを作って結果パネルに置きます。
        /// </summary>
        private Label NewRowLabel(string name, int x, int y, int width, string text, ContentAlignment align)
        {
            var label = NewLabel(this.panelAmplitudeTimeResult, name, x, y, width, 17, text, align);
            if (name.StartsWith("value"))
            {
                label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            }
            else if (name.StartsWith("labelCorrected"))
            {
                label.ForeColor = System.Drawing.Color.Red;
            }
            // 行は測定項目が決まってから表示する
            label.Visible = false;
            return label;
        }

        private Label NewLabel(Control parent, string name, int x, int y, int width, int height, string text, ContentAlignment align)
        {
            var label = new Label();
            label.BackColor = System.Drawing.Color.Transparent;
            label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            label.Location = new System.Drawing.Point(x, y);
            label.Margin = new System.Windows.Forms.Padding(0);
            label.Name = name;
            label.Size = new System.Drawing.Size(width, height);
            label.Text = text;
            label.TextAlign = align;
            parent.Controls.Add(label);
            return label;
        }
    }
}
