/*
 * Lets the user view and change the jitter measurement settings of a scope. Every displayed value
 * is read from Presenter.Model.Data, and every change goes through a Presenter.Update… call; the
 * handlers here never write the model themselves. UpdateView chooses between two layouts by
 * PatternSearchEnable. With it on, Algorithm and Advanced tabs are shown; with it off, a single
 * Jitter tab is shown that reuses the advanced panel. Value edits open UICommon select or edit
 * windows, and toggle buttons send the inverse of the current model value. Enabled states are then
 * derived from the toggles and from whether an advanced jitter run holds the integrated lock.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// Jitter設定ダイアログ
    /// </summary>
    class MeasureSetupJitterDialogForm : SettingDialogBase
    {
        /// <summary>
        /// Designer component container; it starts null, and Dispose releases it only when it has
        /// been set.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// アルゴリズムタブボタン
        /// </summary>
        private BertWaveTabButton buttonAlgorithmTab;
        /// <summary>
        /// 詳細タブボタン
        /// </summary>
        private BertWaveTabButton buttonAdvancedTab;

        /// <summary>
        /// 詳細画面
        /// </summary>
        private NoClipChildrentPanel panelAdvanced;
        /// <summary>
        /// Fixed RJの文字
        /// </summary>
        private Label labelFixedRJ;
        /// <summary>
        /// Correction Factorの文字
        /// </summary>
        private Label labelCorrectionFactor;
        /// <summary>
        /// Define Thresholdのボタン
        /// </summary>
        private BertWaveSelectButton buttonDefineThreshold;
        /// <summary>
        /// RJ Valueの文字
        /// </summary>
        private Label labelRJValue;
        /// <summary>
        /// Fixed RJ Headの文字
        /// </summary>
        private Label labelFixedRJHead;
        /// <summary>
        /// RJ Valueのテキストボックス
        /// </summary>
        private BertWaveTextBox textBoxRJValue;
        /// <summary>
        /// RJ Valueのuiの文字
        /// </summary>
        private Label labelRJValueUnit;
        /// <summary>
        /// FixedRJタイトルのボタン
        /// </summary>
        private BertWavePanelToggleButton buttonToggleFixedRJ;
        /// <summary>
        /// Correction Factor Headの文字
        /// </summary>
        private Label labelCorrectionFactorHead;
        /// <summary>
        /// Correction Factorタイトルのボタン
        /// </summary>
        private BertWavePanelToggleButton buttonToggleCorrectionFactor;

        /// <summary>
        /// DJ Scaleのテキストボックス
        /// </summary>
        private BertWaveTextBox textBoxDJScale;
        /// <summary>
        /// DJ Scaleの文字
        /// </summary>
        private Label labelDJScale;
        /// <summary>
        /// RJ Scaleのテキストボックス
        /// </summary>
        private BertWaveTextBox textBoxRJScale;
        /// <summary>
        /// RJ Scaleの文字
        /// </summary>
        private Label labelRJScale;
        /// <summary>
        /// RJ(rms)のuiの文字
        /// </summary>
        private Label labelRJrmsUnit;
        /// <summary>
        /// RJ(rms) の値
        /// </summary>
        private BertWaveTextBox textBoxRJrms;
        /// <summary>
        /// RJ(rms) の文字
        /// </summary>
        private Label labelRJrms;

        /// <summary>
        /// Define Thresholdの文字
        /// </summary>
        private Label labelDefineThreshold;
        /// <summary>
        /// Define Thresholdのタイトル
        /// </summary>
        private Label labelThresholdLevelHead;
        /// <summary>
        /// Manual Crossingの値
        /// </summary>
        private BertWaveTextBox textBoxManualCrossing;
        /// <summary>
        /// Manual Crossingの文字
        /// </summary>
        private Label labelManualCrossing;
        /// <summary>
        /// Manual Crossingのui
        /// </summary>
        private Label labelManualCrossingUnit;

        /// <summary>
        /// 算出画面
        /// </summary>
        private NoClipChildrentPanel panelAlgorithm;

        /// <summary>
        /// PDJ Measurement ボタン
        /// </summary>
        private BertWavePanelToggleButton buttonTogglePDJMeasurement;
        /// <summary>
        /// PDJ MeasurementHeadの文字
        /// </summary>
        private Label labelPDJMeasurementHead;
        /// <summary>
        /// PDJ Measurement の文字
        /// </summary>
        private Label labelPDJMeasurement;
        /// <summary>
        /// Standard の文字
        /// </summary>
        private Label labelPDJStandard;
        /// <summary>
        /// STM-0(51.84M)　ボタン
        /// </summary>
        private BertWaveSelectButton buttonPDJStandard;
        /// <summary>
        /// LP Filter(160Hz)　ボタン
        /// </summary>
        private BertWaveSelectButton buttonPDJFilter;
        /// <summary>
        /// PDJ Filter の文字
        /// </summary>
        private Label labelPDJFilter;
        /// <summary>
        /// Rising/Falling　ボタン
        /// </summary>
        private BertWaveSelectButton buttonMeasureEdgeType;
        /// <summary>
        /// Measure Edge Type 表示の文字
        /// </summary>
        private Label labelMeasureEdgeType;
        /// <summary>
        /// Measurement Edge 表示の文字
        /// </summary>
        private Label labelMeasurementEdgeHead;
        /// <summary>
        /// 1.00E-001　ボタン
        /// </summary>
        private BertWaveSelectButton buttonTJMeasurementBER;
        /// <summary>
        /// TJ Measurement BER 表示の文字
        /// </summary>
        private Label labelTJMeasurementBER;
        /// <summary>
        /// jitter Ch Aボタン
        /// </summary>
        private BertWaveButton buttonJitterActiveChannel;
        /// <summary>
        /// アクティブチャンネル図のPictureBox
        /// </summary>
        private PictureBox pictDJScale;

        /// <summary>
        /// アクティブチャンネル図のPictureBox
        /// </summary>
        private PictureBox pictManualCrossing;

        /// <summary>
        /// Jitterタブボタン
        /// </summary>
        private BertWaveTabButton buttonJitterTab;


        /// <summary> BERTWaveタブ </summary>
        private BERTWaveTabs Tabs { get; set; }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="Parent">親Window</param>
        /// <param name="presenter">Sequencer管理クラスのPresenter</param>
        public MeasureSetupJitterDialogForm(IWin32Window Parent, ScopePresenter presenter) :
            base((WaveFormResult)Parent, presenter)
        {
            // Must run first: every control field below stays null until the designer code creates
            // it.
            InitializeComponent();

            // Pairs each tab button with the panel it brings up; UpdateView later reads
            // Tabs.CurrentSelect to decide which panel to refresh.
            this.Tabs = new BERTWaveTabs();
            this.Tabs.Add(buttonAlgorithmTab, panelAlgorithm);
            this.Tabs.Add(buttonAdvancedTab, panelAdvanced);
            // The Jitter tab is paired with the same panel as the Advanced tab, so the
            // non-pattern-search layout shows the advanced settings under a different heading.
            this.Tabs.Add(buttonJitterTab, panelAdvanced);
            // Starts on the Algorithm tab; the first UpdateView call moves to the Jitter tab if
            // pattern search is off.
            this.Tabs.VisibleUpdate(buttonAlgorithmTab);
        }


        /// <summary>更新ターゲットの設定</summary>
        /// <returns>更新ターゲット</returns>
        private Scope.JitterUpdateTargetType GetUpdateTarget()
        {
            // With pattern search on, settings go to the advanced target whatever the active
            // channel is.
            if (Presenter.Model.Data.PatternSearchEnable)
            {
                return Scope.JitterUpdateTargetType.Advanced;
            }
            else
            {
                // Otherwise the target follows the internally active channel.
                switch (Presenter.Model.Data.InnerActiveChannel)
                {
                    case Scope.Channel.A: return Scope.JitterUpdateTargetType.ChannelA;
                    case Scope.Channel.B: return Scope.JitterUpdateTargetType.ChannelB;
                    case Scope.Channel.C: return Scope.JitterUpdateTargetType.ChannelC;
                    // Any channel other than A, B or C falls through to ChannelD.
                    default:              return Scope.JitterUpdateTargetType.ChannelD;
                }
            }
        }

        /// <summary>タブ切替</summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント パラメータ</param>
        private void OpenTab(object sender, EventArgs e)
        {
            // Tab switching is ignored while the UI is disabled, so the shown tab cannot drift
            // from the model-driven state.
            if (Presenter.Model.Data.UIDisabled)
            {
                return;
            }

            // The sender is cast to Button; only the Algorithm and Advanced tab buttons are wired
            // to this handler, since the Jitter tab has no Click handler.
            Tabs.VisibleUpdate((Button)sender);
            // Repaints the controls of the newly selected panel, because UpdateView fills only the
            // panel that is current.
            UpdateView();
        }

        /// <summary>
        /// 見出しの区切り線を描画
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント パラメータ</param>
        private void panelJitterConfiguration_paint(object sender, PaintEventArgs e)
        {
            // Shared by both panels' Paint events; the pens are disposed when painting ends.
            using (Pen penGray = new Pen(Brushes.DarkGray, 2))
            using (Pen penWhite = new Pen(Brushes.White, 2))
            {
                // Draws a 2-pixel-wide gray line with a white line two pixels below it, giving an
                // etched divider to the right of a heading.
                Action<Label> actionDrawLine = new Action<Label>(label =>
                    {
                        // For example, labelFixedRJHead at designer size (10,83,70×18) gives top =
                        // 83 + 9 = 92, so the gray line is at y 89 and the white line at y 91.
                        int top = label.Top + label.Height / 2;
                        // The x span runs from 25 px past the label to 25 px before the form's
                        // client width; with ClientSize 374 that ends at x = 349.
                        e.Graphics.DrawLine(penGray, label.Right + 25, top - 3, this.ClientRectangle.Width - 25, top - 3);
                        e.Graphics.DrawLine(penWhite, label.Right + 25, top - 1, this.ClientRectangle.Width - 25, top - 1);
                    });

                // Each panel draws only the dividers for its own headings, because the sender
                // tells which panel is painting.
                if (sender == panelAlgorithm)
                {
                    actionDrawLine(labelPDJMeasurementHead);
                    actionDrawLine(labelMeasurementEdgeHead);
                }

                if (sender == panelAdvanced)
                {
                    actionDrawLine(labelFixedRJHead);
                    actionDrawLine(labelCorrectionFactorHead);
                    actionDrawLine(labelThresholdLevelHead);
                }
            }
        }

        /// <summary>
        /// TJ Measurement BERをクリック　ボタンが設定ダイアログを開く
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント パラメータ</param>
        private void buttonTJMeasurementBER_Click(object sender, EventArgs e)
        {
            // The select window is built from the TJMeasurementBER parameter; nothing changes
            // unless the user confirms a choice.
            UICommon.SelectWindowResult result = UICommon.ShowSelectWindow(this, Presenter, ScopeParameterID.TJMeasurementBER);
            if (result.Selected)
            {
                // The selected value is cast through int to the enum, and the target comes from
                // GetUpdateTarget, so the same BER choice is applied to the advanced target or to
                // one channel.
                Presenter.UpdateTJMeasurementBER(GetUpdateTarget(), (Scope.TJMeasurementBERType)(int)result.Value);
            }
        }

        #region fixedRJ
        /// <summary>
        /// ボタンをクリック 固定RJのON/OFF切替
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント パラメータ</param>
        private void buttonToggleFixedRJ_Click(object sender, EventArgs e)
        {
            // The button has AutoCheck off, so a click does not flip Checked; the visible state
            // changes only when UpdateView reads the model again.
            if (!Presenter.Model.Data.UIDisabled)
            {
                // The parameter value is converted to bool (nonzero is true) and inverted, so each
                // click asks for the opposite of the stored state, not the button's.
                bool next = !Convert.ToBoolean(Presenter.Model.Data.GetParameter(ScopeParameterID.FixedRJSelect).GetValue());
                Presenter.UpdateFixedRJSelect(next);
            }
        }

        /// <summary>
        ///  固定RJのテキストボックスをクリック 置換ダイアログを開く
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント パラメータ</param>
        private void textBoxRJValue_MouseClick(object sender, MouseEventArgs e)
        {
            // Opens the edit window on the global FixedRJValue parameter; the edit window is given
            // the text box as well as the parameter.
            UICommon.ShowEditWindow(this, textBoxRJValue, Presenter, ScopeParameterID.FixedRJValue);
        }

        /// <summary>
        ///  固定RJのテキストボックスをKeyPress置換ダイアログを開く
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント パラメータ</param>
        private void textBoxRJValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Any key typed into the box opens the same edit window as a click, so values are
            // entered only through that window.
            UICommon.ShowEditWindow(this, textBoxRJValue, Presenter, ScopeParameterID.FixedRJValue);
            // Marks the key as handled so the character is not also inserted into the text box.
            e.Handled = true;
        }
        #endregion

        #region scaleRJ
        /// <summary>
        /// ボタンをクリック RJ ScaleのON/OFF切替
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント パラメータ</param>
        private void buttonToggleCorrectionFactor_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                // Same inverse-of-model pattern as the Fixed RJ toggle, applied to the correction
                // factor switch that gates the DJ, RJ and RJ(rms) boxes.
                bool next = !Convert.ToBoolean(Presenter.Model.Data.GetParameter(ScopeParameterID.JitterCorrectionFactor).GetValue());
                Presenter.UpdateJitterCorrectionFactor(next);
            }
        }

        /// <summary>
        ///  DJ Scaleのテキストボックスをクリック 置換ダイアログを開く
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント パラメータ</param>
        private void textBoxDJScale_MouseClick(object sender, MouseEventArgs e)
        {
            // DJ Scale is stored per channel, so the parameter ID is resolved for the active
            // channel when the box is clicked, and an edit goes to whichever channel is active at
            // that moment.
            UICommon.ShowEditWindow(this, textBoxDJScale, Presenter, this.Presenter.Model.Data.GetActiveChannelParamID(ScopeParameterID.DJScaleValue));
        }

        /// <summary>
        ///  DJ Scaleのテキストボックスをキー入力 置換ダイアログを開く
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント パラメータ</param>
        private void textBoxDJScale_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Key entry resolves the active-channel ID in the same way as the click handler, then
            // suppresses the typed character.
            UICommon.ShowEditWindow(this, textBoxDJScale, Presenter, this.Presenter.Model.Data.GetActiveChannelParamID(ScopeParameterID.DJScaleValue));
            e.Handled = true;
        }

        /// <summary>
        ///  RJ Scaleのテキストボックスをクリック 置換ダイアログを開く
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント パラメータ</param>
        private void textBoxRJScale_MouseClick(object sender, MouseEventArgs e)
        {
            // RJ Scale uses a single global parameter ID, unlike DJ Scale, so it does not follow
            // the active channel.
            UICommon.ShowEditWindow(this, textBoxRJScale, Presenter, ScopeParameterID.RJScaleValue);
        }

        /// <summary>
        ///  RJ Scaleのテキストボックスをキー入力 置換ダイアログを開く
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント パラメータ</param>
        private void textBoxRJScale_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Opens the editor on key entry and swallows the key, as the click path does.
            UICommon.ShowEditWindow(this, textBoxRJScale, Presenter, ScopeParameterID.RJScaleValue);
            e.Handled = true;
        }

        /// <summary>
        ///  RJ(rms)のテキストボックスをクリック 置換ダイアログを開く
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント パラメータ</param>
        private void textBoxRJrms_MouseClick(object sender, MouseEventArgs e)
        {
            // RJ(rms) is also a single global parameter.
            UICommon.ShowEditWindow(this, textBoxRJrms, Presenter, ScopeParameterID.RJrmsValue);
        }

        /// <summary>
        ///  RJ(rms)のテキストボックスをキー入力 置換ダイアログを開く
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント パラメータ</param>
        private void textBoxRJrms_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Key entry opens the same editor and suppresses the character.
            UICommon.ShowEditWindow(this, textBoxRJrms, Presenter, ScopeParameterID.RJrmsValue);
            e.Handled = true;
        }
        #endregion

        #region defineThreshold
        /// <summary>
        /// Define Thresholdのボタン
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント パラメータ</param>
        private void buttonDefineThreshold_Click(object sender, EventArgs e)
        {
            // Lets the user pick the crossing type; UpdateView then enables the manual crossing
            // box only when this parameter's value is nonzero.
            UICommon.SelectWindowResult result = UICommon.ShowSelectWindow(this, Presenter, ScopeParameterID.JitterCrossingType);
            if (result.Selected)
            {
                // The selected value is cast through int to Scope.CrossingType; this call passes
                // no update target, unlike the TJ BER handler.
                Presenter.UpdateJitterCrossingType((Scope.CrossingType)(int)result.Value);
            }
        }

        /// <summary>
        ///  ManualCrossingのテキストボックスをクリック 置換ダイアログを開く
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント パラメータ</param>
        private void textBoxManualCrossing_MouseClick(object sender, MouseEventArgs e)
        {
            // The manual crossing level is resolved per active channel, like DJ Scale.
            UICommon.ShowEditWindow(this, textBoxManualCrossing, Presenter, this.Presenter.Model.Data.GetActiveChannelParamID(ScopeParameterID.JitterManualCrossing));
        }

        /// <summary>
        ///  ManualCrossingのテキストボックスをキー入力 置換ダイアログを開く
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント パラメータ</param>
        private void textBoxManualCrossing_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Key entry resolves the same per-channel ID and then suppresses the character.
            UICommon.ShowEditWindow(this, textBoxManualCrossing, Presenter, this.Presenter.Model.Data.GetActiveChannelParamID(ScopeParameterID.JitterManualCrossing));
            e.Handled = true;
        }
        #endregion

        #region panelAlgorithm
        /// <summary>
        /// PDJ Measurementのボタン
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント パラメータ</param>
        private void buttonTogglePDJMeasurement_Click(object sender, EventArgs e)
        {
            // UIDisabled blocks the toggle, matching the Fixed RJ and correction factor toggles.
            if (!Presenter.Model.Data.UIDisabled)
            {
                // Reads the current state from the model's AdvancedPDJMeasurement property rather
                // than through GetParameter, and sends its inverse.
                Presenter.UpdateAdvancedPDJMeasurement(!Presenter.Model.Data.AdvancedPDJMeasurement);
            }
        }

        /// <summary>
        /// PDJ Standardのボタン
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント パラメータ</param>
        private void buttonPDJStandard_Click(object sender, EventArgs e)
        {
            // The standard choice is applied only when the user confirms it; the button stays
            // disabled while PDJ measurement is off.
            UICommon.SelectWindowResult result = UICommon.ShowSelectWindow(this, Presenter, ScopeParameterID.AdvancedPDJStandard);
            if (result.Selected)
            {
                // The selected value is cast through int directly to the enum.
                Presenter.UpdateAdvancedPDJStandard((Scope.PDJStandardType)(int)result.Value);
            }
        }

        /// <summary>
        /// PDJ Filterのボタン
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント パラメータ</param>
        private void buttonPDJFilter_Click(object sender, EventArgs e)
        {
            // The PDJ filter select window returns a list position, not the stored value.
            UICommon.SelectWindowResult result = UICommon.ShowSelectWindow(this, Presenter, ScopeParameterID.AdvancedPDJFilter);
            if (result.Selected)
            {
                // The position is turned into the parameter's value with GetValueFromIndex before
                // the cast; a direct cast, as used for the other select buttons, would store the
                // index instead.
                int value = this.Presenter.Model.Data.GetParameter(ScopeParameterID.AdvancedPDJFilter).GetValueFromIndex((int)result.Value);
                Presenter.UpdateAdvancedPDJFilter((Scope.PDJFilterType)value);
            }
        }

        /// <summary>
        /// Measure Edge Typeのボタン
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント パラメータ</param>
        private void buttonMeasureEdgeType_Click(object sender, EventArgs e)
        {
            // The edge type choice is applied only on confirmation.
            UICommon.SelectWindowResult result = UICommon.ShowSelectWindow(this, Presenter, ScopeParameterID.AdvancedJitterMeasureEdgeType);
            if (result.Selected)
            {
                // The selected value is cast through int directly to Scope.MeasureEdgeType.
                Presenter.UpdateAdvancedJitterMeasureEdgeType((Scope.MeasureEdgeType)(int)result.Value);
            }
        }
        #endregion

        /// <summary>
        /// アクティブチャンネル切替
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント パラメータ</param>
        private void buttonActiveChannel_Click(object sender, EventArgs e)
        {
            // Channel switching is left entirely to the presenter; this button's color, and the
            // two channel markers, are refreshed in UpdateView's advanced branch.
            Presenter.UpdateActiveChannel();
        }

        /// <summary>
        /// 描画更新
        /// </summary>
        public override void UpdateView()
        {
            // スレッドが違うなら、更新対象のスレッドで実行する
            if (this.InvokeRequired)
            {
                // Invoke is synchronous, so a caller on another thread waits until the UI thread
                // has finished the refresh.
                this.Invoke(new Action(this.UpdateView));
                // Returns so the off-thread call does not also touch the controls itself.
                return;
            }

            // PatternSearch状態
            if (Presenter.Model.Data.PatternSearchEnable)
            {
                // In pattern search mode the two split tabs are shown and the combined Jitter tab
                // is hidden.
                buttonAlgorithmTab.Show();
                buttonAdvancedTab.Show();
                buttonJitterTab.Hide();

                // The user's current tab is kept if it is one of the two split tabs; otherwise,
                // for example after coming from the Jitter tab, it falls back to Algorithm.
                if ((this.Tabs.CurrentSelect != buttonAlgorithmTab) && (this.Tabs.CurrentSelect != buttonAdvancedTab))
                {
                    this.Tabs.VisibleUpdate(buttonAlgorithmTab);
                }
            }
            else
            {
                // Outside pattern search the split tabs are hidden.
                buttonAlgorithmTab.Hide();
                buttonAdvancedTab.Hide();
                buttonJitterTab.Show();
                // The Jitter tab is re-selected on every refresh, so the advanced panel is always
                // the one shown in this mode.
                this.Tabs.VisibleUpdate(buttonJitterTab);
            }

            // 算出画面
            if (Presenter.Model.Data.PatternSearchEnable && this.Tabs.CurrentSelect == buttonAlgorithmTab)
            {
                // Checked must be set before the enable checks below read it back.
                this.buttonTogglePDJMeasurement.Checked = Presenter.Model.Data.AdvancedPDJMeasurement;
                // Button texts come from each parameter's ToString, so the model formats the
                // displayed value.
                this.buttonTogglePDJMeasurement.Text = this.Presenter.Model.Data.GetParameter(ScopeParameterID.AdvancedPDJMeasurement).ToString();
                this.buttonPDJStandard.Text = this.Presenter.Model.Data.GetParameter(ScopeParameterID.AdvancedPDJStandard).ToString();
                this.buttonPDJFilter.Text = this.Presenter.Model.Data.GetParameter(ScopeParameterID.AdvancedPDJFilter).ToString();
                this.buttonMeasureEdgeType.Text = this.Presenter.Model.Data.GetParameter(ScopeParameterID.AdvancedJitterMeasureEdgeType).ToString();

                // Controls lock only when an advanced jitter run is active and
                // AmIfIsIntegratedLockState also returns true; either alone leaves them editable.
                bool isIntegratedLockState = this.Presenter.Model.Data.AdvancedJitterRunning && AppMngWrapper.AmIfIsIntegratedLockState();

                // The PDJ toggle and the edge type button depend only on the lock.
                this.buttonTogglePDJMeasurement.Enabled = !isIntegratedLockState;
                // Standard and filter need PDJ measurement on as well as no lock; with PDJ off
                // they stay greyed even when nothing is running.
                this.buttonPDJStandard.Enabled = ((this.buttonTogglePDJMeasurement.Checked) && (!isIntegratedLockState));
                this.buttonPDJFilter.Enabled = ((this.buttonTogglePDJMeasurement.Checked) && (!isIntegratedLockState));
                this.buttonMeasureEdgeType.Enabled = !isIntegratedLockState;

            }
            // 設定パラメータ詳細画面
            else
            {
                // Reached for the Advanced tab, and for the Jitter tab that shares its panel; the
                // active-channel colors are refreshed on the channel button and on the two markers
                // next to the per-channel fields.
                this.Presenter.UpdateActiveChannelButtonColor(this.buttonJitterActiveChannel);
                this.Presenter.UpdateActiveChannelPictColor(this.pictDJScale);
                this.Presenter.UpdateActiveChannelPictColor(this.pictManualCrossing);
                // Shows the TJ BER setting read through GetParameter.
                this.buttonTJMeasurementBER.Text = this.Presenter.Model.Data.GetParameter(ScopeParameterID.TJMeasurementBER).ToString();

                // Checked is written here from the model; the toggle handlers never set it, and
                // the enable logic below reads it.
                this.buttonToggleFixedRJ.Checked = Convert.ToBoolean(Presenter.Model.Data.GetParameter(ScopeParameterID.FixedRJSelect).GetValue());
                this.buttonToggleFixedRJ.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.FixedRJSelect).ToString();
                // RJ Value is shown whether or not Fixed RJ is on; only its Enabled state depends
                // on the toggle.
                this.textBoxRJValue.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.FixedRJValue).ToString();

                // The correction factor state, read here, gates three boxes below.
                this.buttonToggleCorrectionFactor.Checked = Convert.ToBoolean(Presenter.Model.Data.GetParameter(ScopeParameterID.JitterCorrectionFactor).GetValue());
                this.buttonToggleCorrectionFactor.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.JitterCorrectionFactor).ToString();
                // DJ Scale text is read for the active channel, so after a channel change it shows
                // that channel's value.
                this.textBoxDJScale.Text = this.Presenter.Model.Data.GetActiveChannelParameter(ScopeParameterID.DJScaleValue).ToString();
                // RJ Scale and RJ(rms) are global values and read the same for every channel.
                this.textBoxRJScale.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.RJScaleValue).ToString();
                this.textBoxRJrms.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.RJrmsValue).ToString();

                // The crossing type text and the per-channel manual level are refreshed together.
                this.buttonDefineThreshold.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.JitterCrossingType).ToString();
                this.textBoxManualCrossing.Text = Presenter.Model.Data.GetActiveChannelParameter(ScopeParameterID.JitterManualCrossing).ToString();

                // The lock condition is recomputed here, the same way as in the Algorithm branch.
                bool isIntegratedLockState = (this.Presenter.Model.Data.AdvancedJitterRunning && AppMngWrapper.AmIfIsIntegratedLockState());

                // The TJ BER button and both toggles are disabled while locked.
                this.buttonTJMeasurementBER.Enabled = !isIntegratedLockState;

                this.buttonToggleFixedRJ.Enabled = !isIntegratedLockState;
                // For example, Fixed RJ on with no lock enables the box; Fixed RJ off greys it out
                // even when nothing is running.
                this.textBoxRJValue.Enabled = ((this.buttonToggleFixedRJ.Checked) && (!isIntegratedLockState));

                this.buttonToggleCorrectionFactor.Enabled = !isIntegratedLockState;
                // The three scale boxes share one rule: correction factor on and no lock.
                this.textBoxDJScale.Enabled = ((this.buttonToggleCorrectionFactor.Checked) && (!isIntegratedLockState));
                this.textBoxRJScale.Enabled = ((this.buttonToggleCorrectionFactor.Checked) && (!isIntegratedLockState));
                this.textBoxRJrms.Enabled = ((this.buttonToggleCorrectionFactor.Checked) && (!isIntegratedLockState));

                // 測定実行中またはアドバンストJitter実行中はボタンを押せない
                if (!this.Presenter.Model.Running && !this.Presenter.Model.Data.AdvancedJitterRunning)
                {
                    // The threshold controls use a different rule from the lock: they are editable
                    // only when neither a measurement nor an advanced jitter run is in progress,
                    // whatever the integrated lock state is.
                    this.buttonDefineThreshold.Enabled = true;
                    // The manual crossing box opens only when the crossing type value is nonzero.
                    this.textBoxManualCrossing.Enabled = this.Presenter.Model.Data.GetParameter(ScopeParameterID.JitterCrossingType).GetValue() != 0;
                }
                else
                {
                    // While either run is active, both threshold controls are disabled.
                    this.buttonDefineThreshold.Enabled = false;
                    this.textBoxManualCrossing.Enabled = false;
                }
            }
            return;
        }

        /// <summary>
        /// 使用中のリソースをクリーンアップする
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true。
        /// アンマネージ リソースだけを破棄する場合は false</param>
        protected override void Dispose(bool disposing)
        {
            // components is released only on an explicit dispose, and only when it exists.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // The base call then disposes the form itself, together with the child controls it
            // owns.
            base.Dispose(disposing);
        }

        #region デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MeasureSetupJitterDialogForm));
            this.panelAdvanced = new ApplicationWaveForm.NoClipChildrentPanel();
            this.pictManualCrossing = new System.Windows.Forms.PictureBox();
            this.pictDJScale = new System.Windows.Forms.PictureBox();
            this.buttonJitterActiveChannel = new ApplicationWaveForm.BertWaveButton();
            this.buttonTJMeasurementBER = new ApplicationWaveForm.BertWaveSelectButton();
            this.labelTJMeasurementBER = new System.Windows.Forms.Label();
            this.labelManualCrossingUnit = new System.Windows.Forms.Label();
            this.textBoxManualCrossing = new ApplicationWaveForm.BertWaveTextBox();
            this.labelManualCrossing = new System.Windows.Forms.Label();
            this.labelDefineThreshold = new System.Windows.Forms.Label();
            this.labelThresholdLevelHead = new System.Windows.Forms.Label();
            this.labelRJrmsUnit = new System.Windows.Forms.Label();
            this.textBoxRJrms = new ApplicationWaveForm.BertWaveTextBox();
            this.labelRJrms = new System.Windows.Forms.Label();
            this.textBoxRJScale = new ApplicationWaveForm.BertWaveTextBox();
            this.labelRJScale = new System.Windows.Forms.Label();
            this.textBoxDJScale = new ApplicationWaveForm.BertWaveTextBox();
            this.labelDJScale = new System.Windows.Forms.Label();
            this.buttonToggleCorrectionFactor = new ApplicationWaveForm.BertWavePanelToggleButton();
            this.labelCorrectionFactorHead = new System.Windows.Forms.Label();
            this.textBoxRJValue = new ApplicationWaveForm.BertWaveTextBox();
            this.labelRJValueUnit = new System.Windows.Forms.Label();
            this.buttonToggleFixedRJ = new ApplicationWaveForm.BertWavePanelToggleButton();
            this.labelFixedRJHead = new System.Windows.Forms.Label();
            this.labelFixedRJ = new System.Windows.Forms.Label();
            this.labelCorrectionFactor = new System.Windows.Forms.Label();
            this.buttonDefineThreshold = new ApplicationWaveForm.BertWaveSelectButton();
            this.labelRJValue = new System.Windows.Forms.Label();
            this.buttonJitterTab = new ApplicationWaveForm.BertWaveTabButton();
            this.buttonAdvancedTab = new ApplicationWaveForm.BertWaveTabButton();
            this.buttonAlgorithmTab = new ApplicationWaveForm.BertWaveTabButton();
            this.panelAlgorithm = new ApplicationWaveForm.NoClipChildrentPanel();
            this.buttonMeasureEdgeType = new ApplicationWaveForm.BertWaveSelectButton();
            this.labelMeasureEdgeType = new System.Windows.Forms.Label();
            this.labelMeasurementEdgeHead = new System.Windows.Forms.Label();
            this.buttonPDJFilter = new ApplicationWaveForm.BertWaveSelectButton();
            this.labelPDJFilter = new System.Windows.Forms.Label();
            this.buttonPDJStandard = new ApplicationWaveForm.BertWaveSelectButton();
            this.buttonTogglePDJMeasurement = new ApplicationWaveForm.BertWavePanelToggleButton();
            this.labelPDJMeasurementHead = new System.Windows.Forms.Label();
            this.labelPDJMeasurement = new System.Windows.Forms.Label();
            this.labelPDJStandard = new System.Windows.Forms.Label();
            this.panelAdvanced.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictManualCrossing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictDJScale)).BeginInit();
            this.panelAlgorithm.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelAdvanced
            // 
            this.panelAdvanced.BackColor = System.Drawing.Color.Transparent;
            this.panelAdvanced.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelAdvanced.Controls.Add(this.pictManualCrossing);
            this.panelAdvanced.Controls.Add(this.pictDJScale);
            this.panelAdvanced.Controls.Add(this.buttonJitterActiveChannel);
            this.panelAdvanced.Controls.Add(this.buttonTJMeasurementBER);
            this.panelAdvanced.Controls.Add(this.labelTJMeasurementBER);
            this.panelAdvanced.Controls.Add(this.labelManualCrossingUnit);
            this.panelAdvanced.Controls.Add(this.textBoxManualCrossing);
            this.panelAdvanced.Controls.Add(this.labelManualCrossing);
            this.panelAdvanced.Controls.Add(this.labelDefineThreshold);
            this.panelAdvanced.Controls.Add(this.labelThresholdLevelHead);
            this.panelAdvanced.Controls.Add(this.labelRJrmsUnit);
            this.panelAdvanced.Controls.Add(this.textBoxRJrms);
            this.panelAdvanced.Controls.Add(this.labelRJrms);
            this.panelAdvanced.Controls.Add(this.textBoxRJScale);
            this.panelAdvanced.Controls.Add(this.labelRJScale);
            this.panelAdvanced.Controls.Add(this.textBoxDJScale);
            this.panelAdvanced.Controls.Add(this.labelDJScale);
            this.panelAdvanced.Controls.Add(this.buttonToggleCorrectionFactor);
            this.panelAdvanced.Controls.Add(this.labelCorrectionFactorHead);
            this.panelAdvanced.Controls.Add(this.textBoxRJValue);
            this.panelAdvanced.Controls.Add(this.labelRJValueUnit);
            this.panelAdvanced.Controls.Add(this.buttonToggleFixedRJ);
            this.panelAdvanced.Controls.Add(this.labelFixedRJHead);
            this.panelAdvanced.Controls.Add(this.labelFixedRJ);
            this.panelAdvanced.Controls.Add(this.labelCorrectionFactor);
            this.panelAdvanced.Controls.Add(this.buttonDefineThreshold);
            this.panelAdvanced.Controls.Add(this.labelRJValue);
            this.panelAdvanced.Location = new System.Drawing.Point(1, 35);
            this.panelAdvanced.Name = "panelAdvanced";
            this.panelAdvanced.Size = new System.Drawing.Size(372, 618);
            this.panelAdvanced.TabIndex = 5;
            this.panelAdvanced.Paint += new System.Windows.Forms.PaintEventHandler(this.panelJitterConfiguration_paint);
            // 
            // pictManualCrossing
            // 
            this.pictManualCrossing.Location = new System.Drawing.Point(10, 483);
            this.pictManualCrossing.Name = "pictManualCrossing";
            this.pictManualCrossing.Size = new System.Drawing.Size(15, 15);
            this.pictManualCrossing.TabIndex = 176;
            this.pictManualCrossing.TabStop = false;
            // 
            // pictDJScale
            // 
            this.pictDJScale.Location = new System.Drawing.Point(10, 286);
            this.pictDJScale.Name = "pictDJScale";
            this.pictDJScale.Size = new System.Drawing.Size(15, 15);
            this.pictDJScale.TabIndex = 175;
            this.pictDJScale.TabStop = false;
            // 
            // buttonJitterActiveChannel
            // 
            this.buttonJitterActiveChannel.BackColor = System.Drawing.Color.Transparent;
            this.buttonJitterActiveChannel.DisabledButtonUpImage = null;
            this.buttonJitterActiveChannel.EnabledButtonDownImage = null;
            this.buttonJitterActiveChannel.EnabledButtonUpImage = null;
            this.buttonJitterActiveChannel.FlatAppearance.BorderSize = 0;
            this.buttonJitterActiveChannel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonJitterActiveChannel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.buttonJitterActiveChannel.Location = new System.Drawing.Point(5, 5);
            this.buttonJitterActiveChannel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonJitterActiveChannel.Name = "buttonJitterActiveChannel";
            this.buttonJitterActiveChannel.Size = new System.Drawing.Size(64, 36);
            this.buttonJitterActiveChannel.TabIndex = 174;
            this.buttonJitterActiveChannel.Text = "Ch A";
            this.buttonJitterActiveChannel.UseVisualStyleBackColor = false;
            this.buttonJitterActiveChannel.Click += new System.EventHandler(this.buttonActiveChannel_Click);
            // 
            // buttonTJMeasurementBER
            // 
            this.buttonTJMeasurementBER.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonTJMeasurementBER.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTJMeasurementBER.DisabledButtonUpImage")));
            this.buttonTJMeasurementBER.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTJMeasurementBER.EnabledButtonDownImage")));
            this.buttonTJMeasurementBER.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTJMeasurementBER.EnabledButtonUpImage")));
            this.buttonTJMeasurementBER.FlatAppearance.BorderSize = 0;
            this.buttonTJMeasurementBER.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonTJMeasurementBER.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonTJMeasurementBER.ForeColor = System.Drawing.Color.Black;
            this.buttonTJMeasurementBER.Location = new System.Drawing.Point(209, 38);
            this.buttonTJMeasurementBER.Name = "buttonTJMeasurementBER";
            this.buttonTJMeasurementBER.Size = new System.Drawing.Size(120, 35);
            this.buttonTJMeasurementBER.TabIndex = 2;
            this.buttonTJMeasurementBER.Text = "1.00E-001";
            this.buttonTJMeasurementBER.UseVisualStyleBackColor = true;
            this.buttonTJMeasurementBER.Click += new System.EventHandler(this.buttonTJMeasurementBER_Click);
            // 
            // labelTJMeasurementBER
            // 
            this.labelTJMeasurementBER.AutoSize = true;
            this.labelTJMeasurementBER.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelTJMeasurementBER.Location = new System.Drawing.Point(25, 47);
            this.labelTJMeasurementBER.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelTJMeasurementBER.Name = "labelTJMeasurementBER";
            this.labelTJMeasurementBER.Size = new System.Drawing.Size(143, 16);
            this.labelTJMeasurementBER.TabIndex = 1;
            this.labelTJMeasurementBER.Text = "TJ Measurement BER";
            // 
            // labelManualCrossingUnit
            // 
            this.labelManualCrossingUnit.AutoSize = true;
            this.labelManualCrossingUnit.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelManualCrossingUnit.Location = new System.Drawing.Point(311, 483);
            this.labelManualCrossingUnit.Margin = new System.Windows.Forms.Padding(0, 3, 3, 0);
            this.labelManualCrossingUnit.Name = "labelManualCrossingUnit";
            this.labelManualCrossingUnit.Size = new System.Drawing.Size(18, 16);
            this.labelManualCrossingUnit.TabIndex = 24;
            this.labelManualCrossingUnit.Text = "%";
            // 
            // textBoxManualCrossing
            // 
            this.textBoxManualCrossing.BackColor = System.Drawing.Color.White;
            this.textBoxManualCrossing.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxManualCrossing.Highlight = false;
            this.textBoxManualCrossing.Location = new System.Drawing.Point(209, 474);
            this.textBoxManualCrossing.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.textBoxManualCrossing.Name = "textBoxManualCrossing";
            this.textBoxManualCrossing.Size = new System.Drawing.Size(102, 35);
            this.textBoxManualCrossing.TabIndex = 23;
            this.textBoxManualCrossing.Text = "50";
            this.textBoxManualCrossing.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxManualCrossing_KeyPress);
            this.textBoxManualCrossing.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxManualCrossing_MouseClick);
            // 
            // labelManualCrossing
            // 
            this.labelManualCrossing.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelManualCrossing.Location = new System.Drawing.Point(25, 483);
            this.labelManualCrossing.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelManualCrossing.Name = "labelManualCrossing";
            this.labelManualCrossing.Size = new System.Drawing.Size(113, 16);
            this.labelManualCrossing.TabIndex = 22;
            this.labelManualCrossing.Text = "Manual Crossing";
            this.labelManualCrossing.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDefineThreshold
            // 
            this.labelDefineThreshold.AutoSize = true;
            this.labelDefineThreshold.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelDefineThreshold.Location = new System.Drawing.Point(25, 442);
            this.labelDefineThreshold.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelDefineThreshold.Name = "labelDefineThreshold";
            this.labelDefineThreshold.Size = new System.Drawing.Size(116, 16);
            this.labelDefineThreshold.TabIndex = 20;
            this.labelDefineThreshold.Text = "Define Threshold";
            this.labelDefineThreshold.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelThresholdLevelHead
            // 
            this.labelThresholdLevelHead.AutoSize = true;
            this.labelThresholdLevelHead.BackColor = System.Drawing.Color.Transparent;
            this.labelThresholdLevelHead.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelThresholdLevelHead.Location = new System.Drawing.Point(10, 404);
            this.labelThresholdLevelHead.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelThresholdLevelHead.Name = "labelThresholdLevelHead";
            this.labelThresholdLevelHead.Size = new System.Drawing.Size(125, 18);
            this.labelThresholdLevelHead.TabIndex = 19;
            this.labelThresholdLevelHead.Text = "Threshold Level";
            // 
            // labelRJrmsUnit
            // 
            this.labelRJrmsUnit.AutoSize = true;
            this.labelRJrmsUnit.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelRJrmsUnit.Location = new System.Drawing.Point(311, 368);
            this.labelRJrmsUnit.Margin = new System.Windows.Forms.Padding(0, 3, 3, 0);
            this.labelRJrmsUnit.Name = "labelRJrmsUnit";
            this.labelRJrmsUnit.Size = new System.Drawing.Size(49, 16);
            this.labelRJrmsUnit.TabIndex = 18;
            this.labelRJrmsUnit.Text = "ps rms";
            // 
            // textBoxRJrms
            // 
            this.textBoxRJrms.BackColor = System.Drawing.Color.White;
            this.textBoxRJrms.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxRJrms.Highlight = false;
            this.textBoxRJrms.Location = new System.Drawing.Point(209, 359);
            this.textBoxRJrms.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.textBoxRJrms.Name = "textBoxRJrms";
            this.textBoxRJrms.Size = new System.Drawing.Size(102, 35);
            this.textBoxRJrms.TabIndex = 17;
            this.textBoxRJrms.Text = "1.00";
            this.textBoxRJrms.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxRJrms_KeyPress);
            this.textBoxRJrms.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxRJrms_MouseClick);
            // 
            // labelRJrms
            // 
            this.labelRJrms.AutoSize = true;
            this.labelRJrms.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelRJrms.Location = new System.Drawing.Point(25, 368);
            this.labelRJrms.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelRJrms.Name = "labelRJrms";
            this.labelRJrms.Size = new System.Drawing.Size(55, 16);
            this.labelRJrms.TabIndex = 16;
            this.labelRJrms.Text = "RJ(rms)";
            this.labelRJrms.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxRJScale
            // 
            this.textBoxRJScale.BackColor = System.Drawing.Color.White;
            this.textBoxRJScale.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxRJScale.Highlight = false;
            this.textBoxRJScale.Location = new System.Drawing.Point(209, 318);
            this.textBoxRJScale.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.textBoxRJScale.Name = "textBoxRJScale";
            this.textBoxRJScale.Size = new System.Drawing.Size(102, 35);
            this.textBoxRJScale.TabIndex = 15;
            this.textBoxRJScale.Text = "1.00";
            this.textBoxRJScale.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxRJScale_KeyPress);
            this.textBoxRJScale.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxRJScale_MouseClick);
            // 
            // labelRJScale
            // 
            this.labelRJScale.AutoSize = true;
            this.labelRJScale.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelRJScale.Location = new System.Drawing.Point(25, 328);
            this.labelRJScale.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelRJScale.Name = "labelRJScale";
            this.labelRJScale.Size = new System.Drawing.Size(68, 16);
            this.labelRJScale.TabIndex = 14;
            this.labelRJScale.Text = "RJ(Scale)";
            this.labelRJScale.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxDJScale
            // 
            this.textBoxDJScale.BackColor = System.Drawing.Color.White;
            this.textBoxDJScale.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxDJScale.Highlight = false;
            this.textBoxDJScale.Location = new System.Drawing.Point(209, 277);
            this.textBoxDJScale.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.textBoxDJScale.Name = "textBoxDJScale";
            this.textBoxDJScale.Size = new System.Drawing.Size(102, 35);
            this.textBoxDJScale.TabIndex = 13;
            this.textBoxDJScale.Text = "1.00";
            this.textBoxDJScale.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxDJScale_KeyPress);
            this.textBoxDJScale.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxDJScale_MouseClick);
            // 
            // labelDJScale
            // 
            this.labelDJScale.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelDJScale.Location = new System.Drawing.Point(25, 286);
            this.labelDJScale.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelDJScale.Name = "labelDJScale";
            this.labelDJScale.Size = new System.Drawing.Size(68, 16);
            this.labelDJScale.TabIndex = 12;
            this.labelDJScale.Text = "DJ(Scale)";
            this.labelDJScale.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonToggleCorrectionFactor
            // 
            this.buttonToggleCorrectionFactor.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonToggleCorrectionFactor.AutoCheck = false;
            this.buttonToggleCorrectionFactor.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonToggleCorrectionFactor.ButtonDownImage")));
            this.buttonToggleCorrectionFactor.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonToggleCorrectionFactor.ButtonUpImage")));
            this.buttonToggleCorrectionFactor.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonToggleCorrectionFactor.DisabledButtonDownImage")));
            this.buttonToggleCorrectionFactor.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonToggleCorrectionFactor.DisabledButtonUpImage")));
            this.buttonToggleCorrectionFactor.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonToggleCorrectionFactor.LEDButtonDownImage = null;
            this.buttonToggleCorrectionFactor.LEDButtonUpImage = null;
            this.buttonToggleCorrectionFactor.Location = new System.Drawing.Point(209, 236);
            this.buttonToggleCorrectionFactor.Name = "buttonToggleCorrectionFactor";
            this.buttonToggleCorrectionFactor.Size = new System.Drawing.Size(102, 35);
            this.buttonToggleCorrectionFactor.TabIndex = 11;
            this.buttonToggleCorrectionFactor.Text = "Off";
            this.buttonToggleCorrectionFactor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonToggleCorrectionFactor.TextLine2 = null;
            this.buttonToggleCorrectionFactor.UseVisualStyleBackColor = false;
            this.buttonToggleCorrectionFactor.Click += new System.EventHandler(this.buttonToggleCorrectionFactor_Click);
            // 
            // labelCorrectionFactorHead
            // 
            this.labelCorrectionFactorHead.AutoSize = true;
            this.labelCorrectionFactorHead.BackColor = System.Drawing.Color.Transparent;
            this.labelCorrectionFactorHead.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelCorrectionFactorHead.Location = new System.Drawing.Point(10, 207);
            this.labelCorrectionFactorHead.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelCorrectionFactorHead.Name = "labelCorrectionFactorHead";
            this.labelCorrectionFactorHead.Size = new System.Drawing.Size(133, 18);
            this.labelCorrectionFactorHead.TabIndex = 9;
            this.labelCorrectionFactorHead.Text = "Correction Factor";
            // 
            // textBoxRJValue
            // 
            this.textBoxRJValue.BackColor = System.Drawing.Color.White;
            this.textBoxRJValue.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxRJValue.Highlight = false;
            this.textBoxRJValue.Location = new System.Drawing.Point(209, 152);
            this.textBoxRJValue.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.textBoxRJValue.Name = "textBoxRJValue";
            this.textBoxRJValue.Size = new System.Drawing.Size(102, 35);
            this.textBoxRJValue.TabIndex = 7;
            this.textBoxRJValue.Text = "1.00";
            this.textBoxRJValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxRJValue_KeyPress);
            this.textBoxRJValue.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxRJValue_MouseClick);
            // 
            // labelRJValueUnit
            // 
            this.labelRJValueUnit.AutoSize = true;
            this.labelRJValueUnit.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelRJValueUnit.Location = new System.Drawing.Point(311, 163);
            this.labelRJValueUnit.Margin = new System.Windows.Forms.Padding(0, 3, 3, 0);
            this.labelRJValueUnit.Name = "labelRJValueUnit";
            this.labelRJValueUnit.Size = new System.Drawing.Size(49, 16);
            this.labelRJValueUnit.TabIndex = 8;
            this.labelRJValueUnit.Text = "ps rms";
            // 
            // buttonToggleFixedRJ
            // 
            this.buttonToggleFixedRJ.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonToggleFixedRJ.AutoCheck = false;
            this.buttonToggleFixedRJ.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonToggleFixedRJ.ButtonDownImage")));
            this.buttonToggleFixedRJ.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonToggleFixedRJ.ButtonUpImage")));
            this.buttonToggleFixedRJ.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonToggleFixedRJ.DisabledButtonDownImage")));
            this.buttonToggleFixedRJ.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonToggleFixedRJ.DisabledButtonUpImage")));
            this.buttonToggleFixedRJ.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonToggleFixedRJ.LEDButtonDownImage = null;
            this.buttonToggleFixedRJ.LEDButtonUpImage = null;
            this.buttonToggleFixedRJ.Location = new System.Drawing.Point(209, 111);
            this.buttonToggleFixedRJ.Name = "buttonToggleFixedRJ";
            this.buttonToggleFixedRJ.Size = new System.Drawing.Size(102, 35);
            this.buttonToggleFixedRJ.TabIndex = 5;
            this.buttonToggleFixedRJ.Text = "Off";
            this.buttonToggleFixedRJ.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonToggleFixedRJ.TextLine2 = null;
            this.buttonToggleFixedRJ.UseVisualStyleBackColor = false;
            this.buttonToggleFixedRJ.Click += new System.EventHandler(this.buttonToggleFixedRJ_Click);
            // 
            // labelFixedRJHead
            // 
            this.labelFixedRJHead.AutoSize = true;
            this.labelFixedRJHead.BackColor = System.Drawing.Color.Transparent;
            this.labelFixedRJHead.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelFixedRJHead.Location = new System.Drawing.Point(10, 83);
            this.labelFixedRJHead.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelFixedRJHead.Name = "labelFixedRJHead";
            this.labelFixedRJHead.Size = new System.Drawing.Size(70, 18);
            this.labelFixedRJHead.TabIndex = 3;
            this.labelFixedRJHead.Text = "Fixed RJ";
            // 
            // labelFixedRJ
            // 
            this.labelFixedRJ.AutoSize = true;
            this.labelFixedRJ.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelFixedRJ.Location = new System.Drawing.Point(25, 120);
            this.labelFixedRJ.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelFixedRJ.Name = "labelFixedRJ";
            this.labelFixedRJ.Size = new System.Drawing.Size(64, 16);
            this.labelFixedRJ.TabIndex = 4;
            this.labelFixedRJ.Text = "Fixed RJ";
            // 
            // labelCorrectionFactor
            // 
            this.labelCorrectionFactor.AutoSize = true;
            this.labelCorrectionFactor.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelCorrectionFactor.Location = new System.Drawing.Point(25, 245);
            this.labelCorrectionFactor.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelCorrectionFactor.Name = "labelCorrectionFactor";
            this.labelCorrectionFactor.Size = new System.Drawing.Size(118, 16);
            this.labelCorrectionFactor.TabIndex = 10;
            this.labelCorrectionFactor.Text = "Correction Factor";
            // 
            // buttonDefineThreshold
            // 
            this.buttonDefineThreshold.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonDefineThreshold.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDefineThreshold.DisabledButtonUpImage")));
            this.buttonDefineThreshold.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDefineThreshold.EnabledButtonDownImage")));
            this.buttonDefineThreshold.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDefineThreshold.EnabledButtonUpImage")));
            this.buttonDefineThreshold.FlatAppearance.BorderSize = 0;
            this.buttonDefineThreshold.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDefineThreshold.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonDefineThreshold.ForeColor = System.Drawing.Color.Black;
            this.buttonDefineThreshold.Location = new System.Drawing.Point(209, 433);
            this.buttonDefineThreshold.Name = "buttonDefineThreshold";
            this.buttonDefineThreshold.Size = new System.Drawing.Size(120, 35);
            this.buttonDefineThreshold.TabIndex = 21;
            this.buttonDefineThreshold.Text = "Manual";
            this.buttonDefineThreshold.UseVisualStyleBackColor = true;
            this.buttonDefineThreshold.Click += new System.EventHandler(this.buttonDefineThreshold_Click);
            // 
            // labelRJValue
            // 
            this.labelRJValue.AutoSize = true;
            this.labelRJValue.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelRJValue.Location = new System.Drawing.Point(25, 163);
            this.labelRJValue.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelRJValue.Name = "labelRJValue";
            this.labelRJValue.Size = new System.Drawing.Size(64, 16);
            this.labelRJValue.TabIndex = 6;
            this.labelRJValue.Text = "RJ Value";
            this.labelRJValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonJitterTab
            // 
            this.buttonJitterTab.BackColor = System.Drawing.Color.Transparent;
            this.buttonJitterTab.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonJitterTab.FlatAppearance.BorderSize = 0;
            this.buttonJitterTab.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonJitterTab.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonJitterTab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonJitterTab.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonJitterTab.Location = new System.Drawing.Point(1, 1);
            this.buttonJitterTab.Margin = new System.Windows.Forms.Padding(0);
            this.buttonJitterTab.Name = "buttonJitterTab";
            this.buttonJitterTab.Size = new System.Drawing.Size(372, 35);
            this.buttonJitterTab.TabIndex = 9;
            this.buttonJitterTab.Text = "Jitter";
            this.buttonJitterTab.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonJitterTab.UseVisualStyleBackColor = false;
            // 
            // buttonAdvancedTab
            // 
            this.buttonAdvancedTab.BackColor = System.Drawing.Color.Transparent;
            this.buttonAdvancedTab.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonAdvancedTab.FlatAppearance.BorderSize = 0;
            this.buttonAdvancedTab.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonAdvancedTab.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonAdvancedTab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAdvancedTab.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonAdvancedTab.Location = new System.Drawing.Point(120, 1);
            this.buttonAdvancedTab.Margin = new System.Windows.Forms.Padding(0);
            this.buttonAdvancedTab.Name = "buttonAdvancedTab";
            this.buttonAdvancedTab.Size = new System.Drawing.Size(120, 35);
            this.buttonAdvancedTab.TabIndex = 2;
            this.buttonAdvancedTab.Text = "Advanced";
            this.buttonAdvancedTab.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonAdvancedTab.UseVisualStyleBackColor = false;
            this.buttonAdvancedTab.Click += new System.EventHandler(this.OpenTab);
            // 
            // buttonAlgorithmTab
            // 
            this.buttonAlgorithmTab.BackColor = System.Drawing.Color.Transparent;
            this.buttonAlgorithmTab.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonAlgorithmTab.FlatAppearance.BorderSize = 0;
            this.buttonAlgorithmTab.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonAlgorithmTab.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonAlgorithmTab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAlgorithmTab.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonAlgorithmTab.Location = new System.Drawing.Point(1, 1);
            this.buttonAlgorithmTab.Margin = new System.Windows.Forms.Padding(0);
            this.buttonAlgorithmTab.Name = "buttonAlgorithmTab";
            this.buttonAlgorithmTab.Size = new System.Drawing.Size(120, 35);
            this.buttonAlgorithmTab.TabIndex = 1;
            this.buttonAlgorithmTab.Text = "Algorithm";
            this.buttonAlgorithmTab.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonAlgorithmTab.UseVisualStyleBackColor = false;
            this.buttonAlgorithmTab.Click += new System.EventHandler(this.OpenTab);
            // 
            // panelAlgorithm
            // 
            this.panelAlgorithm.BackColor = System.Drawing.Color.Transparent;
            this.panelAlgorithm.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelAlgorithm.Controls.Add(this.buttonMeasureEdgeType);
            this.panelAlgorithm.Controls.Add(this.labelMeasureEdgeType);
            this.panelAlgorithm.Controls.Add(this.labelMeasurementEdgeHead);
            this.panelAlgorithm.Controls.Add(this.buttonPDJFilter);
            this.panelAlgorithm.Controls.Add(this.labelPDJFilter);
            this.panelAlgorithm.Controls.Add(this.buttonPDJStandard);
            this.panelAlgorithm.Controls.Add(this.buttonTogglePDJMeasurement);
            this.panelAlgorithm.Controls.Add(this.labelPDJMeasurementHead);
            this.panelAlgorithm.Controls.Add(this.labelPDJMeasurement);
            this.panelAlgorithm.Controls.Add(this.labelPDJStandard);
            this.panelAlgorithm.Location = new System.Drawing.Point(1, 35);
            this.panelAlgorithm.Name = "panelAlgorithm";
            this.panelAlgorithm.Size = new System.Drawing.Size(372, 618);
            this.panelAlgorithm.TabIndex = 6;
            this.panelAlgorithm.Paint += new System.Windows.Forms.PaintEventHandler(this.panelJitterConfiguration_paint);
            // 
            // buttonMeasureEdgeType
            // 
            this.buttonMeasureEdgeType.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonMeasureEdgeType.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMeasureEdgeType.DisabledButtonUpImage")));
            this.buttonMeasureEdgeType.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMeasureEdgeType.EnabledButtonDownImage")));
            this.buttonMeasureEdgeType.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMeasureEdgeType.EnabledButtonUpImage")));
            this.buttonMeasureEdgeType.FlatAppearance.BorderSize = 0;
            this.buttonMeasureEdgeType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMeasureEdgeType.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonMeasureEdgeType.ForeColor = System.Drawing.Color.Black;
            this.buttonMeasureEdgeType.Location = new System.Drawing.Point(219, 204);
            this.buttonMeasureEdgeType.Name = "buttonMeasureEdgeType";
            this.buttonMeasureEdgeType.Size = new System.Drawing.Size(120, 35);
            this.buttonMeasureEdgeType.TabIndex = 10;
            this.buttonMeasureEdgeType.Text = "Falling";
            this.buttonMeasureEdgeType.UseVisualStyleBackColor = true;
            this.buttonMeasureEdgeType.Click += new System.EventHandler(this.buttonMeasureEdgeType_Click);
            // 
            // labelMeasureEdgeType
            // 
            this.labelMeasureEdgeType.AutoSize = true;
            this.labelMeasureEdgeType.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMeasureEdgeType.Location = new System.Drawing.Point(25, 213);
            this.labelMeasureEdgeType.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelMeasureEdgeType.Name = "labelMeasureEdgeType";
            this.labelMeasureEdgeType.Size = new System.Drawing.Size(132, 16);
            this.labelMeasureEdgeType.TabIndex = 9;
            this.labelMeasureEdgeType.Text = "Measure Edge Type";
            // 
            // labelMeasurementEdgeHead
            // 
            this.labelMeasurementEdgeHead.AutoSize = true;
            this.labelMeasurementEdgeHead.BackColor = System.Drawing.Color.Transparent;
            this.labelMeasurementEdgeHead.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMeasurementEdgeHead.Location = new System.Drawing.Point(10, 180);
            this.labelMeasurementEdgeHead.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelMeasurementEdgeHead.Name = "labelMeasurementEdgeHead";
            this.labelMeasurementEdgeHead.Size = new System.Drawing.Size(146, 18);
            this.labelMeasurementEdgeHead.TabIndex = 8;
            this.labelMeasurementEdgeHead.Text = "Measurement Edge";
            // 
            // buttonPDJFilter
            // 
            this.buttonPDJFilter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonPDJFilter.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonPDJFilter.DisabledButtonUpImage")));
            this.buttonPDJFilter.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonPDJFilter.EnabledButtonDownImage")));
            this.buttonPDJFilter.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonPDJFilter.EnabledButtonUpImage")));
            this.buttonPDJFilter.FlatAppearance.BorderSize = 0;
            this.buttonPDJFilter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPDJFilter.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonPDJFilter.ForeColor = System.Drawing.Color.Black;
            this.buttonPDJFilter.Location = new System.Drawing.Point(219, 126);
            this.buttonPDJFilter.Name = "buttonPDJFilter";
            this.buttonPDJFilter.Size = new System.Drawing.Size(120, 35);
            this.buttonPDJFilter.TabIndex = 7;
            this.buttonPDJFilter.Text = "LP\r\n(-1.3M)";
            this.buttonPDJFilter.UseVisualStyleBackColor = true;
            this.buttonPDJFilter.Click += new System.EventHandler(this.buttonPDJFilter_Click);
            // 
            // labelPDJFilter
            // 
            this.labelPDJFilter.AutoSize = true;
            this.labelPDJFilter.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelPDJFilter.Location = new System.Drawing.Point(25, 135);
            this.labelPDJFilter.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelPDJFilter.Name = "labelPDJFilter";
            this.labelPDJFilter.Size = new System.Drawing.Size(70, 16);
            this.labelPDJFilter.TabIndex = 6;
            this.labelPDJFilter.Text = "PDJ Filter";
            this.labelPDJFilter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonPDJStandard
            // 
            this.buttonPDJStandard.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonPDJStandard.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonPDJStandard.DisabledButtonUpImage")));
            this.buttonPDJStandard.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonPDJStandard.EnabledButtonDownImage")));
            this.buttonPDJStandard.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonPDJStandard.EnabledButtonUpImage")));
            this.buttonPDJStandard.FlatAppearance.BorderSize = 0;
            this.buttonPDJStandard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPDJStandard.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonPDJStandard.ForeColor = System.Drawing.Color.Black;
            this.buttonPDJStandard.Location = new System.Drawing.Point(219, 81);
            this.buttonPDJStandard.Name = "buttonPDJStandard";
            this.buttonPDJStandard.Size = new System.Drawing.Size(120, 35);
            this.buttonPDJStandard.TabIndex = 5;
            this.buttonPDJStandard.Text = "STM-0\r\n(51.84M)";
            this.buttonPDJStandard.UseVisualStyleBackColor = true;
            this.buttonPDJStandard.Click += new System.EventHandler(this.buttonPDJStandard_Click);
            // 
            // buttonTogglePDJMeasurement
            // 
            this.buttonTogglePDJMeasurement.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonTogglePDJMeasurement.AutoCheck = false;
            this.buttonTogglePDJMeasurement.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTogglePDJMeasurement.ButtonDownImage")));
            this.buttonTogglePDJMeasurement.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTogglePDJMeasurement.ButtonUpImage")));
            this.buttonTogglePDJMeasurement.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTogglePDJMeasurement.DisabledButtonDownImage")));
            this.buttonTogglePDJMeasurement.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTogglePDJMeasurement.DisabledButtonUpImage")));
            this.buttonTogglePDJMeasurement.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonTogglePDJMeasurement.LEDButtonDownImage = null;
            this.buttonTogglePDJMeasurement.LEDButtonUpImage = null;
            this.buttonTogglePDJMeasurement.Location = new System.Drawing.Point(219, 38);
            this.buttonTogglePDJMeasurement.Name = "buttonTogglePDJMeasurement";
            this.buttonTogglePDJMeasurement.Size = new System.Drawing.Size(120, 35);
            this.buttonTogglePDJMeasurement.TabIndex = 3;
            this.buttonTogglePDJMeasurement.Text = "Off";
            this.buttonTogglePDJMeasurement.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonTogglePDJMeasurement.TextLine2 = null;
            this.buttonTogglePDJMeasurement.UseVisualStyleBackColor = false;
            this.buttonTogglePDJMeasurement.Click += new System.EventHandler(this.buttonTogglePDJMeasurement_Click);
            // 
            // labelPDJMeasurementHead
            // 
            this.labelPDJMeasurementHead.AutoSize = true;
            this.labelPDJMeasurementHead.BackColor = System.Drawing.Color.Transparent;
            this.labelPDJMeasurementHead.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelPDJMeasurementHead.Location = new System.Drawing.Point(10, 10);
            this.labelPDJMeasurementHead.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelPDJMeasurementHead.Name = "labelPDJMeasurementHead";
            this.labelPDJMeasurementHead.Size = new System.Drawing.Size(138, 18);
            this.labelPDJMeasurementHead.TabIndex = 1;
            this.labelPDJMeasurementHead.Text = "PDJ Measurement";
            // 
            // labelPDJMeasurement
            // 
            this.labelPDJMeasurement.AutoSize = true;
            this.labelPDJMeasurement.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelPDJMeasurement.Location = new System.Drawing.Point(25, 47);
            this.labelPDJMeasurement.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelPDJMeasurement.Name = "labelPDJMeasurement";
            this.labelPDJMeasurement.Size = new System.Drawing.Size(123, 16);
            this.labelPDJMeasurement.TabIndex = 2;
            this.labelPDJMeasurement.Text = "PDJ Measurement";
            // 
            // labelPDJStandard
            // 
            this.labelPDJStandard.AutoSize = true;
            this.labelPDJStandard.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelPDJStandard.Location = new System.Drawing.Point(25, 90);
            this.labelPDJStandard.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelPDJStandard.Name = "labelPDJStandard";
            this.labelPDJStandard.Size = new System.Drawing.Size(66, 16);
            this.labelPDJStandard.TabIndex = 4;
            this.labelPDJStandard.Text = "Standard";
            this.labelPDJStandard.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MeasureSetupJitterDialogForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(374, 654);
            this.Controls.Add(this.panelAdvanced);
            this.Controls.Add(this.panelAlgorithm);
            this.Controls.Add(this.buttonJitterTab);
            this.Controls.Add(this.buttonAdvancedTab);
            this.Controls.Add(this.buttonAlgorithmTab);
            this.Name = "MeasureSetupJitterDialogForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Jitter Measure";
            this.panelAdvanced.ResumeLayout(false);
            this.panelAdvanced.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictManualCrossing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictDJScale)).EndInit();
            this.panelAlgorithm.ResumeLayout(false);
            this.panelAlgorithm.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
