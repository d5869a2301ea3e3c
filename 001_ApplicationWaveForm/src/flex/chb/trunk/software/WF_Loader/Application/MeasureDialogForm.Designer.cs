namespace ApplicationWaveForm
{
    partial class MeasureDialogForm
    {
        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MeasureDialogForm));
            this.buttonMaskTestTab = new BertWaveTabButton();
            this.buttonEqualizerTab = new BertWaveTabButton();
            this.buttonAmplitudeTimeTab = new BertWaveTabButton();
            this.label1 = new System.Windows.Forms.Label();
            this.panelEqualizerTop = new NoClipChildrentPanel();
            this.labelEqualizerNoGuide = new System.Windows.Forms.Label();
            this.buttonReferenceEqualizerEnabled = new BertWaveToggleButton();
            this.labelEqualizerTypeCTLE = new System.Windows.Forms.Label();
            this.pictEqualizerType = new System.Windows.Forms.PictureBox();
            this.labelEqualizerTypeDeEmbedding = new System.Windows.Forms.Label();
            this.buttonEqualizerType = new BertWaveButton();
            this.buttonDeEmbeddingEnabled = new BertWaveToggleButton();
            this.buttonCTLEEnabled = new BertWaveToggleButton();
            this.buttonRadioEqualizerSelect3 = new BertWaveRadioLineButton(this.components);
            this.buttonRadioEqualizerSelect2 = new BertWaveRadioLineButton(this.components);
            this.buttonRadioEqualizerSelect1 = new BertWaveRadioLineButton(this.components);
            this.labelEqualizerEnable = new System.Windows.Forms.Label();
            this.labelEqualizerType = new System.Windows.Forms.Label();
            this.labelEqualizerSelect = new System.Windows.Forms.Label();
            this.labelEqualizerSetup = new System.Windows.Forms.Label();
            this.labelMessage = new System.Windows.Forms.Label();
            this.pictDisplayEqualizerWaveform = new System.Windows.Forms.PictureBox();
            this.buttonTDECQActiveChannel = new BertWaveButton();
            this.buttonToggleDisplayEqualizedWaveform = new BertWavePanelToggleButton();
            this.labelDisplayEqualizerWaveform = new System.Windows.Forms.Label();
            this.panelCTLEEqualizer = new NoClipChildrentPanel();
            this.labelCTLEEqualizer = new System.Windows.Forms.Label();
            this.buttonLoadCTLEFile = new BertWaveSelectButton();
            this.labelFile = new System.Windows.Forms.Label();
            this.panelDeEmbeddingEqualizer = new NoClipChildrentPanel();
            this.panelDeEmbeddingSelect = new NoClipChildrentPanel();
            this.pictureBoxPortImage = new System.Windows.Forms.PictureBox();
            this.labelPortImage = new System.Windows.Forms.Label();
            this.buttonFlipSParameter = new BertWavePanelToggleButton();
            this.labelFlipSParameter = new System.Windows.Forms.Label();
            this.buttonPortNumbering = new BertWavePanelToggleButton();
            this.labelPortNumbering = new System.Windows.Forms.Label();
            this.buttonLoadDeEmbeddingFile = new BertWaveSelectButton();
            this.buttonDeEmbeddingMode = new BertWaveSelectButton();
            this.labelDeEmbeddingMode = new System.Windows.Forms.Label();
            this.labelDeEmbeddingFile = new System.Windows.Forms.Label();
            this.buttonAntialiasingFilter = new BertWavePanelToggleButton();
            this.labelAntialiasingFilter = new System.Windows.Forms.Label();
            this.buttonDeEmbeddingNo1_1Tab = new BertWaveTabButton();
            this.buttonDeEmbeddingNo1_3Tab = new BertWaveTabButton();
            this.labelDeEmbeddingEqualizer = new System.Windows.Forms.Label();
            this.buttonDeEmbeddingNo1_2Tab = new BertWaveTabButton();
            this.panelReferenceEqualizer = new NoClipChildrentPanel();
            this.labelFiberEmulationFilterRate = new System.Windows.Forms.Label();
            this.buttonFiberEmulation = new BertWavePanelToggleButton();
            this.labelFiberEmulationFilter = new System.Windows.Forms.Label();
            this.pictFiberEmulationFilter = new System.Windows.Forms.PictureBox();
            this.textBoxFiberEmulationFilter = new BertWaveTextBox();
            this.labelReferenceEqualizer = new System.Windows.Forms.Label();
            this.labelTaps = new System.Windows.Forms.Label();
            this.textBoxTapEdit = new TapEditTextBox();
            this.buttonEqualizerTapCalculate = new BertWavePanelButton();
            this.labelEqualizerTap = new System.Windows.Forms.Label();
            this.textBoxTapCount = new BertWaveTextBox();
            this.labelStatus = new System.Windows.Forms.Label();
            this.labelEqualizerTapStatus = new System.Windows.Forms.Label();
            this.labelEqualizerCalculateSetting = new System.Windows.Forms.Label();
            this.buttonEqualizerTapCalculateSetting = new BertWaveSelectButton();
            this.labelTapCount = new System.Windows.Forms.Label();
            this.textBoxPrecursors = new BertWaveTextBox();
            this.pictPrecursors = new System.Windows.Forms.PictureBox();
            this.labelPrecursors = new System.Windows.Forms.Label();
            this.pictTapCount = new System.Windows.Forms.PictureBox();
            this.pictOptimization = new System.Windows.Forms.PictureBox();
            this.pictEqualizerTap = new System.Windows.Forms.PictureBox();
            this.panelMaskTest = new NoClipChildrentPanel();
            this.panelMaskAlignScaling = new NoClipChildrentPanel();
            this.buttonMaskAlignMarkerCenter = new BertWavePanelButton();
            this.buttonMaskAlignMarkersOnOff = new BertWavePanelToggleButton();
            this.textBoxMaskScalingX1 = new BertWaveTextBox();
            this.textBoxMaskScalingXDelta = new BertWaveTextBox();
            this.textBoxMaskScalingY1 = new BertWaveTextBox();
            this.textBoxMaskScalingYDelta = new BertWaveTextBox();
            this.labeldY = new dXYLabel();
            this.labeldX = new dXYLabel();
            this.label26 = new System.Windows.Forms.Label();
            this.labelY1 = new System.Windows.Forms.Label();
            this.labelX1 = new System.Windows.Forms.Label();
            this.labelMaskScalingY2Unit = new System.Windows.Forms.Label();
            this.labelMaskScalingY1Unit = new System.Windows.Forms.Label();
            this.labelMaskScalingX2Unit = new System.Windows.Forms.Label();
            this.labelMaskScalingX1Unit = new System.Windows.Forms.Label();
            this.panelMaskHitCount = new NoClipChildrentPanel();
            this.label33 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.textBoxHitCount = new BertWaveTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.pictMaskMarginTestRun = new System.Windows.Forms.PictureBox();
            this.panelMaskHitRatio = new NoClipChildrentPanel();
            this.buttonHitRatio = new BertWavePanelButton();
            this.labelHitRatio = new System.Windows.Forms.Label();
            this.labelHitRatioX = new System.Windows.Forms.Label();
            this.textBoxHitRatio = new BertWaveTextBox();
            this.pictMaskMargin = new System.Windows.Forms.PictureBox();
            this.pictMaskTestOnOff = new System.Windows.Forms.PictureBox();
            this.buttonMaskTestActiveChannel = new BertWaveButton();
            this.labelMaskChannel = new System.Windows.Forms.Label();
            this.buttonMaskAreaRestriction = new BertWavePanelToggleButton();
            this.textBoxMaskAreaRestrictionAngle = new BertWaveTextBox();
            this.textBoxMaskAreaRestrictionWidth = new BertWaveTextBox();
            this.labelMaskAreaRestrictionAngleUnits = new System.Windows.Forms.Label();
            this.labelMaskAreaRestrictionWidthUnits = new System.Windows.Forms.Label();
            this.labelMaskAreaRestrictionWidth = new System.Windows.Forms.Label();
            this.labelMaskAreaRestrictionAngle = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.buttonMaskMarginTestType = new BertWaveSelectButton();
            this.label31 = new System.Windows.Forms.Label();
            this.buttonEyeMaskSelect = new BertWaveSelectButton();
            this.buttonMaskMarginTest = new BertWavePanelButton();
            this.buttonMaskTestMethod = new BertWaveSelectButton();
            this.textBoxMaskMargin = new BertWaveTextBox();
            this.buttonMaskAlignMethod = new BertWaveSelectButton();
            this.buttonMaskUpdate = new BertWavePanelButton();
            this.label10 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.buttonToggleMaskChannel = new BertWavePanelToggleButton();
            this.panelItemSelection = new NoClipChildrentPanel();
            this.buttonPage = new BertWavePanelButton();
            this.labelEQ = new System.Windows.Forms.Label();
            this.labelBase = new System.Windows.Forms.Label();
            this.listViewEqualized = new System.Windows.Forms.ListView();
            this.labelItem = new System.Windows.Forms.Label();
            this.buttonAllAddSelectItems = new BertWavePanelButton();
            this.buttonAmpTimeActiveChannel = new BertWaveButton();
            this.buttonAllDeleteChannelItem = new BertWavePanelButton();
            this.buttonSignalType = new BertWavePanelButton();
            this.buttonSetupJitter = new BertWaveSelectButton();
            this.buttonSetupAmpTimePAM4 = new BertWaveSelectButton();
            this.buttonToggleAmpTimeDisplayResult = new BertWavePanelToggleButton();
            this.labelAmpTimeDisplayResult = new System.Windows.Forms.Label();
            this.buttonSetupAmpTimeNRZ = new BertWaveSelectButton();
            this.labelSetup = new System.Windows.Forms.Label();
            this.buttonPresetItem = new BertWavePanelButton();
            this.buttonDelteItem = new BertWavePanelButton();
            this.buttonAddItem = new BertWavePanelButton();
            this.buttonAllDelteItem = new BertWavePanelButton();
            this.listViewBase = new System.Windows.Forms.ListView();
            this.listViewHeadline = new System.Windows.Forms.ListView();
            this.labelItemSelection = new System.Windows.Forms.Label();
            this.panelEqualizerTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictEqualizerType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictDisplayEqualizerWaveform)).BeginInit();
            this.panelCTLEEqualizer.SuspendLayout();
            this.panelDeEmbeddingEqualizer.SuspendLayout();
            this.panelDeEmbeddingSelect.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPortImage)).BeginInit();
            this.panelReferenceEqualizer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictFiberEmulationFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictPrecursors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictTapCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictOptimization)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictEqualizerTap)).BeginInit();
            this.panelMaskTest.SuspendLayout();
            this.panelMaskAlignScaling.SuspendLayout();
            this.panelMaskHitCount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictMaskMarginTestRun)).BeginInit();
            this.panelMaskHitRatio.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictMaskMargin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictMaskTestOnOff)).BeginInit();
            this.panelItemSelection.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonMaskTestTab
            // 
            this.buttonMaskTestTab.BackColor = System.Drawing.Color.Transparent;
            this.buttonMaskTestTab.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonMaskTestTab.FlatAppearance.BorderSize = 0;
            this.buttonMaskTestTab.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonMaskTestTab.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonMaskTestTab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMaskTestTab.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonMaskTestTab.Location = new System.Drawing.Point(256, 1);
            this.buttonMaskTestTab.Margin = new System.Windows.Forms.Padding(0);
            this.buttonMaskTestTab.Name = "buttonMaskTestTab";
            this.buttonMaskTestTab.Size = new System.Drawing.Size(115, 35);
            this.buttonMaskTestTab.TabIndex = 50;
            this.buttonMaskTestTab.Text = "Mask Test";
            this.buttonMaskTestTab.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonMaskTestTab.UseVisualStyleBackColor = false;
            this.buttonMaskTestTab.Click += new System.EventHandler(this.OpenTab);
            // 
            // buttonEqualizerTab
            // 
            this.buttonEqualizerTab.BackColor = System.Drawing.Color.Transparent;
            this.buttonEqualizerTab.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonEqualizerTab.FlatAppearance.BorderSize = 0;
            this.buttonEqualizerTab.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonEqualizerTab.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonEqualizerTab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonEqualizerTab.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonEqualizerTab.Location = new System.Drawing.Point(137, 1);
            this.buttonEqualizerTab.Margin = new System.Windows.Forms.Padding(0);
            this.buttonEqualizerTab.Name = "buttonEqualizerTab";
            this.buttonEqualizerTab.Size = new System.Drawing.Size(120, 35);
            this.buttonEqualizerTab.TabIndex = 49;
            this.buttonEqualizerTab.Text = "Equalizer";
            this.buttonEqualizerTab.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonEqualizerTab.UseVisualStyleBackColor = false;
            this.buttonEqualizerTab.Click += new System.EventHandler(this.OpenTab);
            // 
            // buttonAmplitudeTimeTab
            // 
            this.buttonAmplitudeTimeTab.BackColor = System.Drawing.Color.Transparent;
            this.buttonAmplitudeTimeTab.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonAmplitudeTimeTab.FlatAppearance.BorderSize = 0;
            this.buttonAmplitudeTimeTab.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonAmplitudeTimeTab.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonAmplitudeTimeTab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAmplitudeTimeTab.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonAmplitudeTimeTab.Location = new System.Drawing.Point(1, 1);
            this.buttonAmplitudeTimeTab.Margin = new System.Windows.Forms.Padding(0);
            this.buttonAmplitudeTimeTab.Name = "buttonAmplitudeTimeTab";
            this.buttonAmplitudeTimeTab.Size = new System.Drawing.Size(137, 35);
            this.buttonAmplitudeTimeTab.TabIndex = 48;
            this.buttonAmplitudeTimeTab.Text = "Amplitude/Time";
            this.buttonAmplitudeTimeTab.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonAmplitudeTimeTab.UseVisualStyleBackColor = false;
            this.buttonAmplitudeTimeTab.Click += new System.EventHandler(this.OpenTab);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(168, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Active Channel Selection";
            // 
            // panelEqualizerTop
            // 
            this.panelEqualizerTop.BackColor = System.Drawing.Color.Transparent;
            this.panelEqualizerTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelEqualizerTop.Controls.Add(this.labelEqualizerNoGuide);
            this.panelEqualizerTop.Controls.Add(this.buttonReferenceEqualizerEnabled);
            this.panelEqualizerTop.Controls.Add(this.labelEqualizerTypeCTLE);
            this.panelEqualizerTop.Controls.Add(this.pictEqualizerType);
            this.panelEqualizerTop.Controls.Add(this.labelEqualizerTypeDeEmbedding);
            this.panelEqualizerTop.Controls.Add(this.buttonEqualizerType);
            this.panelEqualizerTop.Controls.Add(this.buttonDeEmbeddingEnabled);
            this.panelEqualizerTop.Controls.Add(this.buttonCTLEEnabled);
            this.panelEqualizerTop.Controls.Add(this.buttonRadioEqualizerSelect3);
            this.panelEqualizerTop.Controls.Add(this.buttonRadioEqualizerSelect2);
            this.panelEqualizerTop.Controls.Add(this.buttonRadioEqualizerSelect1);
            this.panelEqualizerTop.Controls.Add(this.labelEqualizerEnable);
            this.panelEqualizerTop.Controls.Add(this.labelEqualizerType);
            this.panelEqualizerTop.Controls.Add(this.labelEqualizerSelect);
            this.panelEqualizerTop.Controls.Add(this.labelEqualizerSetup);
            this.panelEqualizerTop.Controls.Add(this.labelMessage);
            this.panelEqualizerTop.Controls.Add(this.pictDisplayEqualizerWaveform);
            this.panelEqualizerTop.Controls.Add(this.buttonTDECQActiveChannel);
            this.panelEqualizerTop.Controls.Add(this.buttonToggleDisplayEqualizedWaveform);
            this.panelEqualizerTop.Controls.Add(this.labelDisplayEqualizerWaveform);
            this.panelEqualizerTop.Controls.Add(this.panelReferenceEqualizer);
            this.panelEqualizerTop.Controls.Add(this.panelCTLEEqualizer);
            this.panelEqualizerTop.Controls.Add(this.panelDeEmbeddingEqualizer);
            this.panelEqualizerTop.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.panelEqualizerTop.Location = new System.Drawing.Point(1, 35);
            this.panelEqualizerTop.Name = "panelEqualizerTop";
            this.panelEqualizerTop.Size = new System.Drawing.Size(372, 618);
            this.panelEqualizerTop.TabIndex = 144;
            // 
            // labelEqualizerNoGuide
            // 
            this.labelEqualizerNoGuide.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelEqualizerNoGuide.Location = new System.Drawing.Point(87, 128);
            this.labelEqualizerNoGuide.Name = "labelEqualizerNoGuide";
            this.labelEqualizerNoGuide.Size = new System.Drawing.Size(21, 83);
            this.labelEqualizerNoGuide.TabIndex = 216;
            this.labelEqualizerNoGuide.Paint += new System.Windows.Forms.PaintEventHandler(this.labelEqualizerNoGuide_Paint);
            // 
            // buttonReferenceEqualizerEnabled
            // 
            this.buttonReferenceEqualizerEnabled.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonReferenceEqualizerEnabled.AutoCheck = false;
            this.buttonReferenceEqualizerEnabled.ButtonDownImage = null;
            this.buttonReferenceEqualizerEnabled.ButtonUpImage = null;
            this.buttonReferenceEqualizerEnabled.DisabledButtonDownImage = null;
            this.buttonReferenceEqualizerEnabled.DisabledButtonUpImage = null;
            this.buttonReferenceEqualizerEnabled.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonReferenceEqualizerEnabled.LEDButtonDownImage = null;
            this.buttonReferenceEqualizerEnabled.LEDButtonUpImage = null;
            this.buttonReferenceEqualizerEnabled.Location = new System.Drawing.Point(297, 187);
            this.buttonReferenceEqualizerEnabled.Name = "buttonReferenceEqualizerEnabled";
            this.buttonReferenceEqualizerEnabled.Size = new System.Drawing.Size(56, 26);
            this.buttonReferenceEqualizerEnabled.TabIndex = 215;
            this.buttonReferenceEqualizerEnabled.Text = "Off";
            this.buttonReferenceEqualizerEnabled.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonReferenceEqualizerEnabled.TextLine2 = null;
            this.buttonReferenceEqualizerEnabled.UseVisualStyleBackColor = false;
            this.buttonReferenceEqualizerEnabled.Click += new System.EventHandler(this.buttonReferenceEqualizerEnabled_Click);
            // 
            // labelEqualizerTypeCTLE
            // 
            this.labelEqualizerTypeCTLE.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelEqualizerTypeCTLE.Location = new System.Drawing.Point(186, 157);
            this.labelEqualizerTypeCTLE.Name = "labelEqualizerTypeCTLE";
            this.labelEqualizerTypeCTLE.Size = new System.Drawing.Size(102, 26);
            this.labelEqualizerTypeCTLE.TabIndex = 208;
            this.labelEqualizerTypeCTLE.Text = "CTLE";
            this.labelEqualizerTypeCTLE.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictEqualizerType
            // 
            this.pictEqualizerType.Location = new System.Drawing.Point(5, 107);
            this.pictEqualizerType.Name = "pictEqualizerType";
            this.pictEqualizerType.Size = new System.Drawing.Size(15, 15);
            this.pictEqualizerType.TabIndex = 192;
            this.pictEqualizerType.TabStop = false;
            // 
            // labelEqualizerTypeDeEmbedding
            // 
            this.labelEqualizerTypeDeEmbedding.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelEqualizerTypeDeEmbedding.Location = new System.Drawing.Point(186, 127);
            this.labelEqualizerTypeDeEmbedding.Name = "labelEqualizerTypeDeEmbedding";
            this.labelEqualizerTypeDeEmbedding.Size = new System.Drawing.Size(102, 26);
            this.labelEqualizerTypeDeEmbedding.TabIndex = 207;
            this.labelEqualizerTypeDeEmbedding.Text = "De-embedding";
            this.labelEqualizerTypeDeEmbedding.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonEqualizerType
            // 
            this.buttonEqualizerType.DisabledButtonUpImage = null;
            this.buttonEqualizerType.EnabledButtonDownImage = null;
            this.buttonEqualizerType.EnabledButtonUpImage = null;
            this.buttonEqualizerType.FlatAppearance.BorderSize = 0;
            this.buttonEqualizerType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonEqualizerType.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonEqualizerType.ForeColor = System.Drawing.Color.Black;
            this.buttonEqualizerType.Location = new System.Drawing.Point(186, 187);
            this.buttonEqualizerType.Name = "buttonEqualizerType";
            this.buttonEqualizerType.Size = new System.Drawing.Size(102, 26);
            this.buttonEqualizerType.TabIndex = 190;
            this.buttonEqualizerType.Text = "TDECQ";
            this.buttonEqualizerType.UseVisualStyleBackColor = true;
            this.buttonEqualizerType.Click += new System.EventHandler(this.buttonEqualizerType_Click);
            // 
            // buttonDeEmbeddingEnabled
            // 
            this.buttonDeEmbeddingEnabled.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonDeEmbeddingEnabled.AutoCheck = false;
            this.buttonDeEmbeddingEnabled.ButtonDownImage = null;
            this.buttonDeEmbeddingEnabled.ButtonUpImage = null;
            this.buttonDeEmbeddingEnabled.DisabledButtonDownImage = null;
            this.buttonDeEmbeddingEnabled.DisabledButtonUpImage = null;
            this.buttonDeEmbeddingEnabled.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonDeEmbeddingEnabled.LEDButtonDownImage = null;
            this.buttonDeEmbeddingEnabled.LEDButtonUpImage = null;
            this.buttonDeEmbeddingEnabled.Location = new System.Drawing.Point(297, 127);
            this.buttonDeEmbeddingEnabled.Name = "buttonDeEmbeddingEnabled";
            this.buttonDeEmbeddingEnabled.Size = new System.Drawing.Size(56, 26);
            this.buttonDeEmbeddingEnabled.TabIndex = 214;
            this.buttonDeEmbeddingEnabled.Text = "Off";
            this.buttonDeEmbeddingEnabled.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonDeEmbeddingEnabled.TextLine2 = null;
            this.buttonDeEmbeddingEnabled.UseVisualStyleBackColor = false;
            this.buttonDeEmbeddingEnabled.Click += new System.EventHandler(this.buttonDeEmbeddingEnabled_Click);
            // 
            // buttonCTLEEnabled
            // 
            this.buttonCTLEEnabled.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonCTLEEnabled.AutoCheck = false;
            this.buttonCTLEEnabled.ButtonDownImage = null;
            this.buttonCTLEEnabled.ButtonUpImage = null;
            this.buttonCTLEEnabled.DisabledButtonDownImage = null;
            this.buttonCTLEEnabled.DisabledButtonUpImage = null;
            this.buttonCTLEEnabled.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonCTLEEnabled.LEDButtonDownImage = null;
            this.buttonCTLEEnabled.LEDButtonUpImage = null;
            this.buttonCTLEEnabled.Location = new System.Drawing.Point(297, 157);
            this.buttonCTLEEnabled.Name = "buttonCTLEEnabled";
            this.buttonCTLEEnabled.Size = new System.Drawing.Size(56, 26);
            this.buttonCTLEEnabled.TabIndex = 194;
            this.buttonCTLEEnabled.Text = "Off";
            this.buttonCTLEEnabled.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonCTLEEnabled.TextLine2 = null;
            this.buttonCTLEEnabled.UseVisualStyleBackColor = false;
            this.buttonCTLEEnabled.Click += new System.EventHandler(this.buttonCTLEEnabled_Click);
            // 
            // buttonRadioEqualizerSelect3
            // 
            this.buttonRadioEqualizerSelect3.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonRadioEqualizerSelect3.DisabledButtonUpImage = null;
            this.buttonRadioEqualizerSelect3.EnabledButtonDownImage = null;
            this.buttonRadioEqualizerSelect3.EnabledButtonUpImage = null;
            this.buttonRadioEqualizerSelect3.FlatAppearance.BorderSize = 0;
            this.buttonRadioEqualizerSelect3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRadioEqualizerSelect3.LineColor = System.Drawing.Color.LightGreen;
            this.buttonRadioEqualizerSelect3.Location = new System.Drawing.Point(115, 187);
            this.buttonRadioEqualizerSelect3.Name = "buttonRadioEqualizerSelect3";
            this.buttonRadioEqualizerSelect3.Size = new System.Drawing.Size(56, 26);
            this.buttonRadioEqualizerSelect3.TabIndex = 206;
            this.buttonRadioEqualizerSelect3.TabStop = true;
            this.buttonRadioEqualizerSelect3.Text = "No.3";
            this.buttonRadioEqualizerSelect3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonRadioEqualizerSelect3.UseVisualStyleBackColor = true;
            this.buttonRadioEqualizerSelect3.CheckedChanged += new System.EventHandler(this.buttonRadioEqualizerSelectX_CheckedChanged);
            // 
            // buttonRadioEqualizerSelect2
            // 
            this.buttonRadioEqualizerSelect2.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonRadioEqualizerSelect2.DisabledButtonUpImage = null;
            this.buttonRadioEqualizerSelect2.EnabledButtonDownImage = null;
            this.buttonRadioEqualizerSelect2.EnabledButtonUpImage = null;
            this.buttonRadioEqualizerSelect2.FlatAppearance.BorderSize = 0;
            this.buttonRadioEqualizerSelect2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRadioEqualizerSelect2.LineColor = System.Drawing.Color.LightGreen;
            this.buttonRadioEqualizerSelect2.Location = new System.Drawing.Point(115, 157);
            this.buttonRadioEqualizerSelect2.Name = "buttonRadioEqualizerSelect2";
            this.buttonRadioEqualizerSelect2.Size = new System.Drawing.Size(56, 26);
            this.buttonRadioEqualizerSelect2.TabIndex = 205;
            this.buttonRadioEqualizerSelect2.TabStop = true;
            this.buttonRadioEqualizerSelect2.Text = "No.2";
            this.buttonRadioEqualizerSelect2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonRadioEqualizerSelect2.UseVisualStyleBackColor = true;
            this.buttonRadioEqualizerSelect2.CheckedChanged += new System.EventHandler(this.buttonRadioEqualizerSelectX_CheckedChanged);
            // 
            // buttonRadioEqualizerSelect1
            // 
            this.buttonRadioEqualizerSelect1.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonRadioEqualizerSelect1.DisabledButtonUpImage = null;
            this.buttonRadioEqualizerSelect1.EnabledButtonDownImage = null;
            this.buttonRadioEqualizerSelect1.EnabledButtonUpImage = null;
            this.buttonRadioEqualizerSelect1.FlatAppearance.BorderSize = 0;
            this.buttonRadioEqualizerSelect1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRadioEqualizerSelect1.LineColor = System.Drawing.Color.LightGreen;
            this.buttonRadioEqualizerSelect1.Location = new System.Drawing.Point(115, 127);
            this.buttonRadioEqualizerSelect1.Name = "buttonRadioEqualizerSelect1";
            this.buttonRadioEqualizerSelect1.Size = new System.Drawing.Size(56, 26);
            this.buttonRadioEqualizerSelect1.TabIndex = 204;
            this.buttonRadioEqualizerSelect1.TabStop = true;
            this.buttonRadioEqualizerSelect1.Text = "No.1";
            this.buttonRadioEqualizerSelect1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonRadioEqualizerSelect1.UseVisualStyleBackColor = true;
            this.buttonRadioEqualizerSelect1.CheckedChanged += new System.EventHandler(this.buttonRadioEqualizerSelectX_CheckedChanged);
            // 
            // labelEqualizerEnable
            // 
            this.labelEqualizerEnable.AutoSize = true;
            this.labelEqualizerEnable.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelEqualizerEnable.Location = new System.Drawing.Point(299, 106);
            this.labelEqualizerEnable.Name = "labelEqualizerEnable";
            this.labelEqualizerEnable.Size = new System.Drawing.Size(52, 16);
            this.labelEqualizerEnable.TabIndex = 203;
            this.labelEqualizerEnable.Text = "Enable";
            // 
            // labelEqualizerType
            // 
            this.labelEqualizerType.AutoSize = true;
            this.labelEqualizerType.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelEqualizerType.Location = new System.Drawing.Point(186, 106);
            this.labelEqualizerType.Name = "labelEqualizerType";
            this.labelEqualizerType.Size = new System.Drawing.Size(102, 16);
            this.labelEqualizerType.TabIndex = 202;
            this.labelEqualizerType.Text = "Equalizer Type";
            // 
            // labelEqualizerSelect
            // 
            this.labelEqualizerSelect.AutoSize = true;
            this.labelEqualizerSelect.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelEqualizerSelect.Location = new System.Drawing.Point(111, 106);
            this.labelEqualizerSelect.Name = "labelEqualizerSelect";
            this.labelEqualizerSelect.Size = new System.Drawing.Size(68, 16);
            this.labelEqualizerSelect.TabIndex = 201;
            this.labelEqualizerSelect.Text = "Equalizer";
            // 
            // labelEqualizerSetup
            // 
            this.labelEqualizerSetup.AutoSize = true;
            this.labelEqualizerSetup.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelEqualizerSetup.Location = new System.Drawing.Point(20, 106);
            this.labelEqualizerSetup.Name = "labelEqualizerSetup";
            this.labelEqualizerSetup.Size = new System.Drawing.Size(45, 16);
            this.labelEqualizerSetup.TabIndex = 200;
            this.labelEqualizerSetup.Text = "Setup";
            // 
            // labelMessage
            // 
            this.labelMessage.AutoEllipsis = true;
            this.labelMessage.BackColor = System.Drawing.Color.Transparent;
            this.labelMessage.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMessage.ForeColor = System.Drawing.Color.Blue;
            this.labelMessage.Location = new System.Drawing.Point(82, 5);
            this.labelMessage.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(281, 41);
            this.labelMessage.TabIndex = 178;
            this.labelMessage.Text = "Equalizer settings can be selected only when set PAM4, Coherent Eye and Pattern.";
            this.labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictDisplayEqualizerWaveform
            // 
            this.pictDisplayEqualizerWaveform.Location = new System.Drawing.Point(5, 67);
            this.pictDisplayEqualizerWaveform.Name = "pictDisplayEqualizerWaveform";
            this.pictDisplayEqualizerWaveform.Size = new System.Drawing.Size(15, 15);
            this.pictDisplayEqualizerWaveform.TabIndex = 174;
            this.pictDisplayEqualizerWaveform.TabStop = false;
            // 
            // buttonTDECQActiveChannel
            // 
            this.buttonTDECQActiveChannel.BackColor = System.Drawing.Color.Transparent;
            this.buttonTDECQActiveChannel.DisabledButtonUpImage = null;
            this.buttonTDECQActiveChannel.EnabledButtonDownImage = null;
            this.buttonTDECQActiveChannel.EnabledButtonUpImage = null;
            this.buttonTDECQActiveChannel.FlatAppearance.BorderSize = 0;
            this.buttonTDECQActiveChannel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonTDECQActiveChannel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.buttonTDECQActiveChannel.Location = new System.Drawing.Point(5, 5);
            this.buttonTDECQActiveChannel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonTDECQActiveChannel.Name = "buttonTDECQActiveChannel";
            this.buttonTDECQActiveChannel.Size = new System.Drawing.Size(64, 36);
            this.buttonTDECQActiveChannel.TabIndex = 172;
            this.buttonTDECQActiveChannel.Text = "Ch A";
            this.buttonTDECQActiveChannel.UseVisualStyleBackColor = false;
            this.buttonTDECQActiveChannel.Click += new System.EventHandler(this.buttonActiveChannel_Click);
            // 
            // buttonToggleDisplayEqualizedWaveform
            // 
            this.buttonToggleDisplayEqualizedWaveform.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonToggleDisplayEqualizedWaveform.AutoCheck = false;
            this.buttonToggleDisplayEqualizedWaveform.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonToggleDisplayEqualizedWaveform.ButtonDownImage")));
            this.buttonToggleDisplayEqualizedWaveform.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonToggleDisplayEqualizedWaveform.ButtonUpImage")));
            this.buttonToggleDisplayEqualizedWaveform.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonToggleDisplayEqualizedWaveform.DisabledButtonDownImage")));
            this.buttonToggleDisplayEqualizedWaveform.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonToggleDisplayEqualizedWaveform.DisabledButtonUpImage")));
            this.buttonToggleDisplayEqualizedWaveform.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonToggleDisplayEqualizedWaveform.LEDButtonDownImage = null;
            this.buttonToggleDisplayEqualizedWaveform.LEDButtonUpImage = null;
            this.buttonToggleDisplayEqualizedWaveform.Location = new System.Drawing.Point(256, 57);
            this.buttonToggleDisplayEqualizedWaveform.Name = "buttonToggleDisplayEqualizedWaveform";
            this.buttonToggleDisplayEqualizedWaveform.Size = new System.Drawing.Size(107, 35);
            this.buttonToggleDisplayEqualizedWaveform.TabIndex = 146;
            this.buttonToggleDisplayEqualizedWaveform.Text = "Off";
            this.buttonToggleDisplayEqualizedWaveform.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonToggleDisplayEqualizedWaveform.TextLine2 = null;
            this.buttonToggleDisplayEqualizedWaveform.UseVisualStyleBackColor = false;
            this.buttonToggleDisplayEqualizedWaveform.Click += new System.EventHandler(this.buttonToggleDisplayEqualizedWaveform_Click);
            // 
            // labelDisplayEqualizerWaveform
            // 
            this.labelDisplayEqualizerWaveform.AutoSize = true;
            this.labelDisplayEqualizerWaveform.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelDisplayEqualizerWaveform.Location = new System.Drawing.Point(20, 66);
            this.labelDisplayEqualizerWaveform.Name = "labelDisplayEqualizerWaveform";
            this.labelDisplayEqualizerWaveform.Size = new System.Drawing.Size(187, 16);
            this.labelDisplayEqualizerWaveform.TabIndex = 145;
            this.labelDisplayEqualizerWaveform.Text = "Display Equalizer Waveform";
            // 
            // panelCTLEEqualizer
            // 
            this.panelCTLEEqualizer.Controls.Add(this.labelCTLEEqualizer);
            this.panelCTLEEqualizer.Controls.Add(this.buttonLoadCTLEFile);
            this.panelCTLEEqualizer.Controls.Add(this.labelFile);
            this.panelCTLEEqualizer.Location = new System.Drawing.Point(1, 230);
            this.panelCTLEEqualizer.Name = "panelCTLEEqualizer";
            this.panelCTLEEqualizer.Size = new System.Drawing.Size(367, 186);
            this.panelCTLEEqualizer.TabIndex = 198;
            // 
            // labelCTLEEqualizer
            // 
            this.labelCTLEEqualizer.AutoSize = true;
            this.labelCTLEEqualizer.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelCTLEEqualizer.Location = new System.Drawing.Point(3, 3);
            this.labelCTLEEqualizer.Name = "labelCTLEEqualizer";
            this.labelCTLEEqualizer.Size = new System.Drawing.Size(149, 18);
            this.labelCTLEEqualizer.TabIndex = 221;
            this.labelCTLEEqualizer.Text = "No.2 Setting (CTLE)";
            // 
            // buttonLoadCTLEFile
            // 
            this.buttonLoadCTLEFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonLoadCTLEFile.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonLoadCTLEFile.DisabledButtonUpImage")));
            this.buttonLoadCTLEFile.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonLoadCTLEFile.EnabledButtonDownImage")));
            this.buttonLoadCTLEFile.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonLoadCTLEFile.EnabledButtonUpImage")));
            this.buttonLoadCTLEFile.FlatAppearance.BorderSize = 0;
            this.buttonLoadCTLEFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonLoadCTLEFile.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonLoadCTLEFile.ForeColor = System.Drawing.Color.Black;
            this.buttonLoadCTLEFile.Location = new System.Drawing.Point(139, 26);
            this.buttonLoadCTLEFile.Name = "buttonLoadCTLEFile";
            this.buttonLoadCTLEFile.Size = new System.Drawing.Size(224, 35);
            this.buttonLoadCTLEFile.TabIndex = 197;
            this.buttonLoadCTLEFile.Text = "N/A";
            this.buttonLoadCTLEFile.UseVisualStyleBackColor = true;
            this.buttonLoadCTLEFile.Click += new System.EventHandler(this.buttonLoadCTLEFile_Click);
            // 
            // labelFile
            // 
            this.labelFile.AutoSize = true;
            this.labelFile.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelFile.Location = new System.Drawing.Point(19, 34);
            this.labelFile.Name = "labelFile";
            this.labelFile.Size = new System.Drawing.Size(32, 16);
            this.labelFile.TabIndex = 194;
            this.labelFile.Text = "File";
            // 
            // panelDeEmbeddingEqualizer
            // 
            this.panelDeEmbeddingEqualizer.Controls.Add(this.panelDeEmbeddingSelect);
            this.panelDeEmbeddingEqualizer.Controls.Add(this.buttonDeEmbeddingNo1_1Tab);
            this.panelDeEmbeddingEqualizer.Controls.Add(this.buttonDeEmbeddingNo1_3Tab);
            this.panelDeEmbeddingEqualizer.Controls.Add(this.labelDeEmbeddingEqualizer);
            this.panelDeEmbeddingEqualizer.Controls.Add(this.buttonDeEmbeddingNo1_2Tab);
            this.panelDeEmbeddingEqualizer.Location = new System.Drawing.Point(1, 230);
            this.panelDeEmbeddingEqualizer.Name = "panelDeEmbeddingEqualizer";
            this.panelDeEmbeddingEqualizer.Size = new System.Drawing.Size(367, 393);
            this.panelDeEmbeddingEqualizer.TabIndex = 194;
            // 
            // panelDeEmbeddingSelect
            // 
            this.panelDeEmbeddingSelect.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDeEmbeddingSelect.Controls.Add(this.pictureBoxPortImage);
            this.panelDeEmbeddingSelect.Controls.Add(this.labelPortImage);
            this.panelDeEmbeddingSelect.Controls.Add(this.buttonFlipSParameter);
            this.panelDeEmbeddingSelect.Controls.Add(this.labelFlipSParameter);
            this.panelDeEmbeddingSelect.Controls.Add(this.buttonPortNumbering);
            this.panelDeEmbeddingSelect.Controls.Add(this.labelPortNumbering);
            this.panelDeEmbeddingSelect.Controls.Add(this.buttonLoadDeEmbeddingFile);
            this.panelDeEmbeddingSelect.Controls.Add(this.buttonDeEmbeddingMode);
            this.panelDeEmbeddingSelect.Controls.Add(this.labelDeEmbeddingMode);
            this.panelDeEmbeddingSelect.Controls.Add(this.labelDeEmbeddingFile);
            this.panelDeEmbeddingSelect.Controls.Add(this.buttonAntialiasingFilter);
            this.panelDeEmbeddingSelect.Controls.Add(this.labelAntialiasingFilter);
            this.panelDeEmbeddingSelect.Location = new System.Drawing.Point(0, 62);
            this.panelDeEmbeddingSelect.Name = "panelDeEmbeddingSelect";
            this.panelDeEmbeddingSelect.Size = new System.Drawing.Size(366, 321);
            this.panelDeEmbeddingSelect.TabIndex = 264;
            // 
            // pictureBoxPortImage
            // 
            this.pictureBoxPortImage.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxPortImage.Image")));
            this.pictureBoxPortImage.Location = new System.Drawing.Point(97, 177);
            this.pictureBoxPortImage.Name = "pictureBoxPortImage";
            this.pictureBoxPortImage.Size = new System.Drawing.Size(199, 95);
            this.pictureBoxPortImage.TabIndex = 222;
            this.pictureBoxPortImage.TabStop = false;
            // 
            // labelPortImage
            // 
            this.labelPortImage.AutoSize = true;
            this.labelPortImage.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelPortImage.Location = new System.Drawing.Point(15, 169);
            this.labelPortImage.Name = "labelPortImage";
            this.labelPortImage.Size = new System.Drawing.Size(78, 16);
            this.labelPortImage.TabIndex = 221;
            this.labelPortImage.Text = "Port Image";
            // 
            // buttonFlipSParameter
            // 
            this.buttonFlipSParameter.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonFlipSParameter.AutoCheck = false;
            this.buttonFlipSParameter.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonFlipSParameter.ButtonDownImage")));
            this.buttonFlipSParameter.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonFlipSParameter.ButtonUpImage")));
            this.buttonFlipSParameter.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonFlipSParameter.DisabledButtonDownImage")));
            this.buttonFlipSParameter.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonFlipSParameter.DisabledButtonUpImage")));
            this.buttonFlipSParameter.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonFlipSParameter.LEDButtonDownImage = null;
            this.buttonFlipSParameter.LEDButtonUpImage = null;
            this.buttonFlipSParameter.Location = new System.Drawing.Point(255, 86);
            this.buttonFlipSParameter.Name = "buttonFlipSParameter";
            this.buttonFlipSParameter.Size = new System.Drawing.Size(107, 35);
            this.buttonFlipSParameter.TabIndex = 212;
            this.buttonFlipSParameter.Text = "Off";
            this.buttonFlipSParameter.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonFlipSParameter.TextLine2 = null;
            this.buttonFlipSParameter.UseVisualStyleBackColor = false;
            this.buttonFlipSParameter.Click += new System.EventHandler(this.buttonFlipSParameter_Click);
            // 
            // labelFlipSParameter
            // 
            this.labelFlipSParameter.AutoSize = true;
            this.labelFlipSParameter.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelFlipSParameter.Location = new System.Drawing.Point(15, 95);
            this.labelFlipSParameter.Name = "labelFlipSParameter";
            this.labelFlipSParameter.Size = new System.Drawing.Size(116, 16);
            this.labelFlipSParameter.TabIndex = 211;
            this.labelFlipSParameter.Text = "Flip S-Parameter";
            // 
            // buttonPortNumbering
            // 
            this.buttonPortNumbering.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonPortNumbering.AutoCheck = false;
            this.buttonPortNumbering.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonPortNumbering.ButtonDownImage")));
            this.buttonPortNumbering.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonPortNumbering.ButtonUpImage")));
            this.buttonPortNumbering.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonPortNumbering.DisabledButtonDownImage")));
            this.buttonPortNumbering.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonPortNumbering.DisabledButtonUpImage")));
            this.buttonPortNumbering.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonPortNumbering.LEDButtonDownImage = null;
            this.buttonPortNumbering.LEDButtonUpImage = null;
            this.buttonPortNumbering.Location = new System.Drawing.Point(255, 126);
            this.buttonPortNumbering.Name = "buttonPortNumbering";
            this.buttonPortNumbering.Size = new System.Drawing.Size(107, 35);
            this.buttonPortNumbering.TabIndex = 219;
            this.buttonPortNumbering.Text = "1234";
            this.buttonPortNumbering.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonPortNumbering.TextLine2 = null;
            this.buttonPortNumbering.UseVisualStyleBackColor = false;
            this.buttonPortNumbering.Click += new System.EventHandler(this.buttonPortNumbering_Click);
            // 
            // labelPortNumbering
            // 
            this.labelPortNumbering.AutoSize = true;
            this.labelPortNumbering.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelPortNumbering.Location = new System.Drawing.Point(15, 135);
            this.labelPortNumbering.Name = "labelPortNumbering";
            this.labelPortNumbering.Size = new System.Drawing.Size(115, 16);
            this.labelPortNumbering.TabIndex = 218;
            this.labelPortNumbering.Text = "4Port Numbering";
            // 
            // buttonLoadDeEmbeddingFile
            // 
            this.buttonLoadDeEmbeddingFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonLoadDeEmbeddingFile.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonLoadDeEmbeddingFile.DisabledButtonUpImage")));
            this.buttonLoadDeEmbeddingFile.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonLoadDeEmbeddingFile.EnabledButtonDownImage")));
            this.buttonLoadDeEmbeddingFile.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonLoadDeEmbeddingFile.EnabledButtonUpImage")));
            this.buttonLoadDeEmbeddingFile.FlatAppearance.BorderSize = 0;
            this.buttonLoadDeEmbeddingFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonLoadDeEmbeddingFile.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonLoadDeEmbeddingFile.ForeColor = System.Drawing.Color.Black;
            this.buttonLoadDeEmbeddingFile.Location = new System.Drawing.Point(138, 6);
            this.buttonLoadDeEmbeddingFile.Name = "buttonLoadDeEmbeddingFile";
            this.buttonLoadDeEmbeddingFile.Size = new System.Drawing.Size(224, 35);
            this.buttonLoadDeEmbeddingFile.TabIndex = 216;
            this.buttonLoadDeEmbeddingFile.Text = "N/A";
            this.buttonLoadDeEmbeddingFile.UseVisualStyleBackColor = true;
            this.buttonLoadDeEmbeddingFile.Click += new System.EventHandler(this.buttonLoadDeEmbeddingFile_Click);
            // 
            // buttonDeEmbeddingMode
            // 
            this.buttonDeEmbeddingMode.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDeEmbeddingMode.DisabledButtonUpImage")));
            this.buttonDeEmbeddingMode.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDeEmbeddingMode.EnabledButtonDownImage")));
            this.buttonDeEmbeddingMode.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDeEmbeddingMode.EnabledButtonUpImage")));
            this.buttonDeEmbeddingMode.FlatAppearance.BorderSize = 0;
            this.buttonDeEmbeddingMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDeEmbeddingMode.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonDeEmbeddingMode.ForeColor = System.Drawing.Color.Black;
            this.buttonDeEmbeddingMode.Location = new System.Drawing.Point(255, 46);
            this.buttonDeEmbeddingMode.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.buttonDeEmbeddingMode.Name = "buttonDeEmbeddingMode";
            this.buttonDeEmbeddingMode.Size = new System.Drawing.Size(107, 35);
            this.buttonDeEmbeddingMode.TabIndex = 215;
            this.buttonDeEmbeddingMode.Text = "De-embedding";
            this.buttonDeEmbeddingMode.UseVisualStyleBackColor = true;
            this.buttonDeEmbeddingMode.Click += new System.EventHandler(this.buttonDeEmbeddingMode_Click);
            // 
            // labelDeEmbeddingMode
            // 
            this.labelDeEmbeddingMode.AutoSize = true;
            this.labelDeEmbeddingMode.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelDeEmbeddingMode.Location = new System.Drawing.Point(15, 55);
            this.labelDeEmbeddingMode.Name = "labelDeEmbeddingMode";
            this.labelDeEmbeddingMode.Size = new System.Drawing.Size(43, 16);
            this.labelDeEmbeddingMode.TabIndex = 213;
            this.labelDeEmbeddingMode.Text = "Mode";
            // 
            // labelDeEmbeddingFile
            // 
            this.labelDeEmbeddingFile.AutoSize = true;
            this.labelDeEmbeddingFile.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelDeEmbeddingFile.Location = new System.Drawing.Point(17, 15);
            this.labelDeEmbeddingFile.Name = "labelDeEmbeddingFile";
            this.labelDeEmbeddingFile.Size = new System.Drawing.Size(32, 16);
            this.labelDeEmbeddingFile.TabIndex = 211;
            this.labelDeEmbeddingFile.Text = "File";
            // 
            // buttonAntialiasingFilter
            // 
            this.buttonAntialiasingFilter.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonAntialiasingFilter.AutoCheck = false;
            this.buttonAntialiasingFilter.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonAntialiasingFilter.ButtonDownImage")));
            this.buttonAntialiasingFilter.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonAntialiasingFilter.ButtonUpImage")));
            this.buttonAntialiasingFilter.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonAntialiasingFilter.DisabledButtonDownImage")));
            this.buttonAntialiasingFilter.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonAntialiasingFilter.DisabledButtonUpImage")));
            this.buttonAntialiasingFilter.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonAntialiasingFilter.LEDButtonDownImage = null;
            this.buttonAntialiasingFilter.LEDButtonUpImage = null;
            this.buttonAntialiasingFilter.Location = new System.Drawing.Point(255, 280);
            this.buttonAntialiasingFilter.Name = "buttonAntialiasingFilter";
            this.buttonAntialiasingFilter.Size = new System.Drawing.Size(107, 35);
            this.buttonAntialiasingFilter.TabIndex = 260;
            this.buttonAntialiasingFilter.Text = "Off";
            this.buttonAntialiasingFilter.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonAntialiasingFilter.TextLine2 = null;
            this.buttonAntialiasingFilter.UseVisualStyleBackColor = false;
            this.buttonAntialiasingFilter.Click += new System.EventHandler(this.buttonAntialiasingFilter_Click);
            // 
            // labelAntialiasingFilter
            // 
            this.labelAntialiasingFilter.AutoSize = true;
            this.labelAntialiasingFilter.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelAntialiasingFilter.Location = new System.Drawing.Point(15, 289);
            this.labelAntialiasingFilter.Name = "labelAntialiasingFilter";
            this.labelAntialiasingFilter.Size = new System.Drawing.Size(120, 16);
            this.labelAntialiasingFilter.TabIndex = 259;
            this.labelAntialiasingFilter.Text = "Antialiasing Filter";
            // 
            // buttonDeEmbeddingNo1_1Tab
            // 
            this.buttonDeEmbeddingNo1_1Tab.BackColor = System.Drawing.Color.Transparent;
            this.buttonDeEmbeddingNo1_1Tab.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonDeEmbeddingNo1_1Tab.FlatAppearance.BorderSize = 0;
            this.buttonDeEmbeddingNo1_1Tab.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonDeEmbeddingNo1_1Tab.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonDeEmbeddingNo1_1Tab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDeEmbeddingNo1_1Tab.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonDeEmbeddingNo1_1Tab.Location = new System.Drawing.Point(10, 28);
            this.buttonDeEmbeddingNo1_1Tab.Margin = new System.Windows.Forms.Padding(0);
            this.buttonDeEmbeddingNo1_1Tab.Name = "buttonDeEmbeddingNo1_1Tab";
            this.buttonDeEmbeddingNo1_1Tab.Size = new System.Drawing.Size(115, 35);
            this.buttonDeEmbeddingNo1_1Tab.TabIndex = 265;
            this.buttonDeEmbeddingNo1_1Tab.Text = "No.1-1";
            this.buttonDeEmbeddingNo1_1Tab.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDeEmbeddingNo1_1Tab.UseVisualStyleBackColor = false;
            this.buttonDeEmbeddingNo1_1Tab.Click += new System.EventHandler(this.OpenTabDeEmbedding);
            // 
            // buttonDeEmbeddingNo1_3Tab
            // 
            this.buttonDeEmbeddingNo1_3Tab.BackColor = System.Drawing.Color.Transparent;
            this.buttonDeEmbeddingNo1_3Tab.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonDeEmbeddingNo1_3Tab.FlatAppearance.BorderSize = 0;
            this.buttonDeEmbeddingNo1_3Tab.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonDeEmbeddingNo1_3Tab.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonDeEmbeddingNo1_3Tab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDeEmbeddingNo1_3Tab.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonDeEmbeddingNo1_3Tab.Location = new System.Drawing.Point(238, 28);
            this.buttonDeEmbeddingNo1_3Tab.Margin = new System.Windows.Forms.Padding(0);
            this.buttonDeEmbeddingNo1_3Tab.Name = "buttonDeEmbeddingNo1_3Tab";
            this.buttonDeEmbeddingNo1_3Tab.Size = new System.Drawing.Size(115, 35);
            this.buttonDeEmbeddingNo1_3Tab.TabIndex = 263;
            this.buttonDeEmbeddingNo1_3Tab.Text = "No.1-3";
            this.buttonDeEmbeddingNo1_3Tab.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDeEmbeddingNo1_3Tab.UseVisualStyleBackColor = false;
            this.buttonDeEmbeddingNo1_3Tab.Click += new System.EventHandler(this.OpenTabDeEmbedding);
            // 
            // labelDeEmbeddingEqualizer
            // 
            this.labelDeEmbeddingEqualizer.AutoSize = true;
            this.labelDeEmbeddingEqualizer.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelDeEmbeddingEqualizer.Location = new System.Drawing.Point(1, 3);
            this.labelDeEmbeddingEqualizer.Name = "labelDeEmbeddingEqualizer";
            this.labelDeEmbeddingEqualizer.Size = new System.Drawing.Size(213, 18);
            this.labelDeEmbeddingEqualizer.TabIndex = 220;
            this.labelDeEmbeddingEqualizer.Text = "No.1 Setting (De-embedding)";
            // 
            // buttonDeEmbeddingNo1_2Tab
            // 
            this.buttonDeEmbeddingNo1_2Tab.BackColor = System.Drawing.Color.Transparent;
            this.buttonDeEmbeddingNo1_2Tab.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonDeEmbeddingNo1_2Tab.FlatAppearance.BorderSize = 0;
            this.buttonDeEmbeddingNo1_2Tab.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonDeEmbeddingNo1_2Tab.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonDeEmbeddingNo1_2Tab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDeEmbeddingNo1_2Tab.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonDeEmbeddingNo1_2Tab.Location = new System.Drawing.Point(124, 28);
            this.buttonDeEmbeddingNo1_2Tab.Margin = new System.Windows.Forms.Padding(0);
            this.buttonDeEmbeddingNo1_2Tab.Name = "buttonDeEmbeddingNo1_2Tab";
            this.buttonDeEmbeddingNo1_2Tab.Size = new System.Drawing.Size(115, 35);
            this.buttonDeEmbeddingNo1_2Tab.TabIndex = 262;
            this.buttonDeEmbeddingNo1_2Tab.Text = "No.1-2";
            this.buttonDeEmbeddingNo1_2Tab.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDeEmbeddingNo1_2Tab.UseVisualStyleBackColor = false;
            this.buttonDeEmbeddingNo1_2Tab.Click += new System.EventHandler(this.OpenTabDeEmbedding);
            // 
            // panelReferenceEqualizer
            // 
            this.panelReferenceEqualizer.BackColor = System.Drawing.Color.Transparent;
            this.panelReferenceEqualizer.Controls.Add(this.labelFiberEmulationFilterRate);
            this.panelReferenceEqualizer.Controls.Add(this.buttonFiberEmulation);
            this.panelReferenceEqualizer.Controls.Add(this.labelFiberEmulationFilter);
            this.panelReferenceEqualizer.Controls.Add(this.pictFiberEmulationFilter);
            this.panelReferenceEqualizer.Controls.Add(this.textBoxFiberEmulationFilter);
            this.panelReferenceEqualizer.Controls.Add(this.labelReferenceEqualizer);
            this.panelReferenceEqualizer.Controls.Add(this.labelTaps);
            this.panelReferenceEqualizer.Controls.Add(this.textBoxTapEdit);
            this.panelReferenceEqualizer.Controls.Add(this.buttonEqualizerTapCalculate);
            this.panelReferenceEqualizer.Controls.Add(this.labelEqualizerTap);
            this.panelReferenceEqualizer.Controls.Add(this.textBoxTapCount);
            this.panelReferenceEqualizer.Controls.Add(this.labelStatus);
            this.panelReferenceEqualizer.Controls.Add(this.labelEqualizerTapStatus);
            this.panelReferenceEqualizer.Controls.Add(this.labelEqualizerCalculateSetting);
            this.panelReferenceEqualizer.Controls.Add(this.buttonEqualizerTapCalculateSetting);
            this.panelReferenceEqualizer.Controls.Add(this.labelTapCount);
            this.panelReferenceEqualizer.Controls.Add(this.textBoxPrecursors);
            this.panelReferenceEqualizer.Controls.Add(this.pictPrecursors);
            this.panelReferenceEqualizer.Controls.Add(this.labelPrecursors);
            this.panelReferenceEqualizer.Controls.Add(this.pictTapCount);
            this.panelReferenceEqualizer.Controls.Add(this.pictOptimization);
            this.panelReferenceEqualizer.Controls.Add(this.pictEqualizerTap);
            this.panelReferenceEqualizer.Font = new System.Drawing.Font("MS UI Gothic", 9.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.panelReferenceEqualizer.Location = new System.Drawing.Point(1, 230);
            this.panelReferenceEqualizer.Name = "panelReferenceEqualizer";
            this.panelReferenceEqualizer.Size = new System.Drawing.Size(367, 393);
            this.panelReferenceEqualizer.TabIndex = 199;
            this.panelReferenceEqualizer.Paint += new System.Windows.Forms.PaintEventHandler(this.panelReferenceEqualizer_Paint);
            // 
            // labelFiberEmulationFilterRate
            // 
            this.labelFiberEmulationFilterRate.AutoSize = true;
            this.labelFiberEmulationFilterRate.BackColor = System.Drawing.Color.Transparent;
            this.labelFiberEmulationFilterRate.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelFiberEmulationFilterRate.Location = new System.Drawing.Point(63, 250);
            this.labelFiberEmulationFilterRate.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelFiberEmulationFilterRate.Name = "labelFiberEmulationFilterRate";
            this.labelFiberEmulationFilterRate.Size = new System.Drawing.Size(151, 16);
            this.labelFiberEmulationFilterRate.TabIndex = 199;
            this.labelFiberEmulationFilterRate.Text = "Filter Bandwidth [GHz]";
            // 
            // buttonFiberEmulation
            // 
            this.buttonFiberEmulation.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonFiberEmulation.AutoCheck = false;
            this.buttonFiberEmulation.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonFiberEmulation.ButtonDownImage")));
            this.buttonFiberEmulation.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonFiberEmulation.ButtonUpImage")));
            this.buttonFiberEmulation.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonFiberEmulation.DisabledButtonDownImage")));
            this.buttonFiberEmulation.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonFiberEmulation.DisabledButtonUpImage")));
            this.buttonFiberEmulation.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonFiberEmulation.LEDButtonDownImage = null;
            this.buttonFiberEmulation.LEDButtonUpImage = null;
            this.buttonFiberEmulation.Location = new System.Drawing.Point(256, 199);
            this.buttonFiberEmulation.Name = "buttonFiberEmulation";
            this.buttonFiberEmulation.Size = new System.Drawing.Size(107, 35);
            this.buttonFiberEmulation.TabIndex = 198;
            this.buttonFiberEmulation.Text = "Off";
            this.buttonFiberEmulation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonFiberEmulation.TextLine2 = null;
            this.buttonFiberEmulation.UseVisualStyleBackColor = false;
            this.buttonFiberEmulation.Click += new System.EventHandler(this.buttonFiberEmulation_Click);
            // 
            // labelFiberEmulationFilter
            // 
            this.labelFiberEmulationFilter.AutoSize = true;
            this.labelFiberEmulationFilter.BackColor = System.Drawing.Color.Transparent;
            this.labelFiberEmulationFilter.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelFiberEmulationFilter.Location = new System.Drawing.Point(19, 205);
            this.labelFiberEmulationFilter.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelFiberEmulationFilter.Name = "labelFiberEmulationFilter";
            this.labelFiberEmulationFilter.Size = new System.Drawing.Size(180, 16);
            this.labelFiberEmulationFilter.TabIndex = 196;
            this.labelFiberEmulationFilter.Text = "Multimode Fiber Emulation";
            // 
            // pictFiberEmulationFilter
            // 
            this.pictFiberEmulationFilter.Location = new System.Drawing.Point(4, 206);
            this.pictFiberEmulationFilter.Name = "pictFiberEmulationFilter";
            this.pictFiberEmulationFilter.Size = new System.Drawing.Size(15, 15);
            this.pictFiberEmulationFilter.TabIndex = 197;
            this.pictFiberEmulationFilter.TabStop = false;
            // 
            // textBoxFiberEmulationFilter
            // 
            this.textBoxFiberEmulationFilter.BackColor = System.Drawing.Color.White;
            this.textBoxFiberEmulationFilter.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxFiberEmulationFilter.Highlight = false;
            this.textBoxFiberEmulationFilter.Location = new System.Drawing.Point(256, 238);
            this.textBoxFiberEmulationFilter.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.textBoxFiberEmulationFilter.Name = "textBoxFiberEmulationFilter";
            this.textBoxFiberEmulationFilter.Size = new System.Drawing.Size(107, 35);
            this.textBoxFiberEmulationFilter.TabIndex = 195;
            this.textBoxFiberEmulationFilter.Text = "18.0";
            this.textBoxFiberEmulationFilter.Click += new System.EventHandler(this.textBoxFiberEmulationFilter_Click);
            // 
            // labelReferenceEqualizer
            // 
            this.labelReferenceEqualizer.AutoSize = true;
            this.labelReferenceEqualizer.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelReferenceEqualizer.Location = new System.Drawing.Point(3, 3);
            this.labelReferenceEqualizer.Name = "labelReferenceEqualizer";
            this.labelReferenceEqualizer.Size = new System.Drawing.Size(163, 18);
            this.labelReferenceEqualizer.TabIndex = 194;
            this.labelReferenceEqualizer.Text = "No.3 Setting (TDECQ)";
            // 
            // labelTaps
            // 
            this.labelTaps.AutoSize = true;
            this.labelTaps.BackColor = System.Drawing.Color.Transparent;
            this.labelTaps.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelTaps.Location = new System.Drawing.Point(19, 273);
            this.labelTaps.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelTaps.Name = "labelTaps";
            this.labelTaps.Size = new System.Drawing.Size(37, 16);
            this.labelTaps.TabIndex = 193;
            this.labelTaps.Text = "Taps";
            // 
            // textBoxTapEdit
            // 
            this.textBoxTapEdit.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxTapEdit.DetectUrls = false;
            this.textBoxTapEdit.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxTapEdit.HideSelection = false;
            this.textBoxTapEdit.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.textBoxTapEdit.Location = new System.Drawing.Point(12, 291);
            this.textBoxTapEdit.Name = "textBoxTapEdit";
            this.textBoxTapEdit.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.textBoxTapEdit.ShortcutsEnabled = false;
            this.textBoxTapEdit.Size = new System.Drawing.Size(351, 90);
            this.textBoxTapEdit.TabIndex = 15;
            this.textBoxTapEdit.Text = "-0.000000,-0.000000,-0.000000,-0.000000,-0.000000";
            this.textBoxTapEdit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxTapEdit_KeyPress);
            this.textBoxTapEdit.Leave += new System.EventHandler(this.textBoxTapEdit_Leave);
            // 
            // buttonEqualizerTapCalculate
            // 
            this.buttonEqualizerTapCalculate.CanRepeatingClick = false;
            this.buttonEqualizerTapCalculate.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonEqualizerTapCalculate.DisabledButtonUpImage")));
            this.buttonEqualizerTapCalculate.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonEqualizerTapCalculate.EnabledButtonDownImage")));
            this.buttonEqualizerTapCalculate.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonEqualizerTapCalculate.EnabledButtonUpImage")));
            this.buttonEqualizerTapCalculate.FlatAppearance.BorderSize = 0;
            this.buttonEqualizerTapCalculate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonEqualizerTapCalculate.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonEqualizerTapCalculate.ForeColor = System.Drawing.Color.Black;
            this.buttonEqualizerTapCalculate.Location = new System.Drawing.Point(256, 25);
            this.buttonEqualizerTapCalculate.Name = "buttonEqualizerTapCalculate";
            this.buttonEqualizerTapCalculate.Size = new System.Drawing.Size(107, 35);
            this.buttonEqualizerTapCalculate.TabIndex = 134;
            this.buttonEqualizerTapCalculate.Text = "Calculate";
            this.buttonEqualizerTapCalculate.UseVisualStyleBackColor = true;
            this.buttonEqualizerTapCalculate.Click += new System.EventHandler(this.buttonEqualizerTapCalculate_Click);
            // 
            // labelEqualizerTap
            // 
            this.labelEqualizerTap.AutoSize = true;
            this.labelEqualizerTap.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelEqualizerTap.Location = new System.Drawing.Point(19, 34);
            this.labelEqualizerTap.Name = "labelEqualizerTap";
            this.labelEqualizerTap.Size = new System.Drawing.Size(95, 16);
            this.labelEqualizerTap.TabIndex = 147;
            this.labelEqualizerTap.Text = "Equalizer Tap";
            // 
            // textBoxTapCount
            // 
            this.textBoxTapCount.BackColor = System.Drawing.Color.White;
            this.textBoxTapCount.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxTapCount.Highlight = false;
            this.textBoxTapCount.Location = new System.Drawing.Point(256, 159);
            this.textBoxTapCount.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.textBoxTapCount.Name = "textBoxTapCount";
            this.textBoxTapCount.Size = new System.Drawing.Size(107, 35);
            this.textBoxTapCount.TabIndex = 189;
            this.textBoxTapCount.Text = "5";
            this.textBoxTapCount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxTapCount_KeyPress);
            this.textBoxTapCount.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxTapCount_MouseClick);
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelStatus.Location = new System.Drawing.Point(239, 61);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(51, 16);
            this.labelStatus.TabIndex = 148;
            this.labelStatus.Text = "Status:";
            // 
            // labelEqualizerTapStatus
            // 
            this.labelEqualizerTapStatus.AutoSize = true;
            this.labelEqualizerTapStatus.BackColor = System.Drawing.Color.Transparent;
            this.labelEqualizerTapStatus.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelEqualizerTapStatus.Location = new System.Drawing.Point(293, 62);
            this.labelEqualizerTapStatus.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelEqualizerTapStatus.Name = "labelEqualizerTapStatus";
            this.labelEqualizerTapStatus.Size = new System.Drawing.Size(68, 15);
            this.labelEqualizerTapStatus.TabIndex = 149;
            this.labelEqualizerTapStatus.Text = "Fail(OMA?)";
            // 
            // labelEqualizerCalculateSetting
            // 
            this.labelEqualizerCalculateSetting.AutoSize = true;
            this.labelEqualizerCalculateSetting.BackColor = System.Drawing.Color.Transparent;
            this.labelEqualizerCalculateSetting.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelEqualizerCalculateSetting.Location = new System.Drawing.Point(19, 88);
            this.labelEqualizerCalculateSetting.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelEqualizerCalculateSetting.Name = "labelEqualizerCalculateSetting";
            this.labelEqualizerCalculateSetting.Size = new System.Drawing.Size(89, 16);
            this.labelEqualizerCalculateSetting.TabIndex = 150;
            this.labelEqualizerCalculateSetting.Text = "Optimization";
            // 
            // buttonEqualizerTapCalculateSetting
            // 
            this.buttonEqualizerTapCalculateSetting.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonEqualizerTapCalculateSetting.DisabledButtonUpImage")));
            this.buttonEqualizerTapCalculateSetting.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonEqualizerTapCalculateSetting.EnabledButtonDownImage")));
            this.buttonEqualizerTapCalculateSetting.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonEqualizerTapCalculateSetting.EnabledButtonUpImage")));
            this.buttonEqualizerTapCalculateSetting.FlatAppearance.BorderSize = 0;
            this.buttonEqualizerTapCalculateSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonEqualizerTapCalculateSetting.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonEqualizerTapCalculateSetting.ForeColor = System.Drawing.Color.Black;
            this.buttonEqualizerTapCalculateSetting.Location = new System.Drawing.Point(256, 81);
            this.buttonEqualizerTapCalculateSetting.Name = "buttonEqualizerTapCalculateSetting";
            this.buttonEqualizerTapCalculateSetting.Size = new System.Drawing.Size(107, 35);
            this.buttonEqualizerTapCalculateSetting.TabIndex = 151;
            this.buttonEqualizerTapCalculateSetting.Text = "Coarse";
            this.buttonEqualizerTapCalculateSetting.UseVisualStyleBackColor = true;
            this.buttonEqualizerTapCalculateSetting.Click += new System.EventHandler(this.buttonEqualizerTapCalculateSetting_Click);
            // 
            // labelTapCount
            // 
            this.labelTapCount.AutoSize = true;
            this.labelTapCount.BackColor = System.Drawing.Color.Transparent;
            this.labelTapCount.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelTapCount.Location = new System.Drawing.Point(19, 167);
            this.labelTapCount.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelTapCount.Name = "labelTapCount";
            this.labelTapCount.Size = new System.Drawing.Size(72, 16);
            this.labelTapCount.TabIndex = 152;
            this.labelTapCount.Text = "Tap Count";
            // 
            // textBoxPrecursors
            // 
            this.textBoxPrecursors.BackColor = System.Drawing.Color.White;
            this.textBoxPrecursors.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxPrecursors.Highlight = false;
            this.textBoxPrecursors.Location = new System.Drawing.Point(256, 120);
            this.textBoxPrecursors.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.textBoxPrecursors.Name = "textBoxPrecursors";
            this.textBoxPrecursors.Size = new System.Drawing.Size(107, 35);
            this.textBoxPrecursors.TabIndex = 152;
            this.textBoxPrecursors.Text = "2";
            this.textBoxPrecursors.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxPrecursors_KeyPress);
            this.textBoxPrecursors.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxPrecursors_MouseClick);
            // 
            // pictPrecursors
            // 
            this.pictPrecursors.Location = new System.Drawing.Point(4, 129);
            this.pictPrecursors.Name = "pictPrecursors";
            this.pictPrecursors.Size = new System.Drawing.Size(15, 15);
            this.pictPrecursors.TabIndex = 180;
            this.pictPrecursors.TabStop = false;
            // 
            // labelPrecursors
            // 
            this.labelPrecursors.AutoSize = true;
            this.labelPrecursors.BackColor = System.Drawing.Color.Transparent;
            this.labelPrecursors.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelPrecursors.Location = new System.Drawing.Point(19, 128);
            this.labelPrecursors.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelPrecursors.Name = "labelPrecursors";
            this.labelPrecursors.Size = new System.Drawing.Size(145, 16);
            this.labelPrecursors.TabIndex = 179;
            this.labelPrecursors.Text = "Number of Precursors";
            // 
            // pictTapCount
            // 
            this.pictTapCount.Location = new System.Drawing.Point(4, 168);
            this.pictTapCount.Name = "pictTapCount";
            this.pictTapCount.Size = new System.Drawing.Size(15, 15);
            this.pictTapCount.TabIndex = 177;
            this.pictTapCount.TabStop = false;
            // 
            // pictOptimization
            // 
            this.pictOptimization.Location = new System.Drawing.Point(4, 89);
            this.pictOptimization.Name = "pictOptimization";
            this.pictOptimization.Size = new System.Drawing.Size(15, 15);
            this.pictOptimization.TabIndex = 176;
            this.pictOptimization.TabStop = false;
            // 
            // pictEqualizerTap
            // 
            this.pictEqualizerTap.Location = new System.Drawing.Point(4, 35);
            this.pictEqualizerTap.Name = "pictEqualizerTap";
            this.pictEqualizerTap.Size = new System.Drawing.Size(15, 15);
            this.pictEqualizerTap.TabIndex = 175;
            this.pictEqualizerTap.TabStop = false;
            // 
            // panelMaskTest
            // 
            this.panelMaskTest.BackColor = System.Drawing.Color.Transparent;
            this.panelMaskTest.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelMaskTest.Controls.Add(this.panelMaskAlignScaling);
            this.panelMaskTest.Controls.Add(this.panelMaskHitCount);
            this.panelMaskTest.Controls.Add(this.label2);
            this.panelMaskTest.Controls.Add(this.pictMaskMarginTestRun);
            this.panelMaskTest.Controls.Add(this.panelMaskHitRatio);
            this.panelMaskTest.Controls.Add(this.pictMaskMargin);
            this.panelMaskTest.Controls.Add(this.pictMaskTestOnOff);
            this.panelMaskTest.Controls.Add(this.buttonMaskTestActiveChannel);
            this.panelMaskTest.Controls.Add(this.labelMaskChannel);
            this.panelMaskTest.Controls.Add(this.buttonMaskAreaRestriction);
            this.panelMaskTest.Controls.Add(this.textBoxMaskAreaRestrictionAngle);
            this.panelMaskTest.Controls.Add(this.textBoxMaskAreaRestrictionWidth);
            this.panelMaskTest.Controls.Add(this.labelMaskAreaRestrictionAngleUnits);
            this.panelMaskTest.Controls.Add(this.labelMaskAreaRestrictionWidthUnits);
            this.panelMaskTest.Controls.Add(this.labelMaskAreaRestrictionWidth);
            this.panelMaskTest.Controls.Add(this.labelMaskAreaRestrictionAngle);
            this.panelMaskTest.Controls.Add(this.label11);
            this.panelMaskTest.Controls.Add(this.buttonMaskMarginTestType);
            this.panelMaskTest.Controls.Add(this.label31);
            this.panelMaskTest.Controls.Add(this.buttonEyeMaskSelect);
            this.panelMaskTest.Controls.Add(this.buttonMaskMarginTest);
            this.panelMaskTest.Controls.Add(this.buttonMaskTestMethod);
            this.panelMaskTest.Controls.Add(this.textBoxMaskMargin);
            this.panelMaskTest.Controls.Add(this.buttonMaskAlignMethod);
            this.panelMaskTest.Controls.Add(this.buttonMaskUpdate);
            this.panelMaskTest.Controls.Add(this.label10);
            this.panelMaskTest.Controls.Add(this.label17);
            this.panelMaskTest.Controls.Add(this.label15);
            this.panelMaskTest.Controls.Add(this.label14);
            this.panelMaskTest.Controls.Add(this.label12);
            this.panelMaskTest.Controls.Add(this.label5);
            this.panelMaskTest.Controls.Add(this.buttonToggleMaskChannel);
            this.panelMaskTest.Location = new System.Drawing.Point(1, 35);
            this.panelMaskTest.Name = "panelMaskTest";
            this.panelMaskTest.Size = new System.Drawing.Size(372, 618);
            this.panelMaskTest.TabIndex = 8;
            this.panelMaskTest.Paint += new System.Windows.Forms.PaintEventHandler(this.panelMaskTest_Paint);
            // 
            // panelMaskAlignScaling
            // 
            this.panelMaskAlignScaling.Controls.Add(this.buttonMaskAlignMarkerCenter);
            this.panelMaskAlignScaling.Controls.Add(this.buttonMaskAlignMarkersOnOff);
            this.panelMaskAlignScaling.Controls.Add(this.textBoxMaskScalingX1);
            this.panelMaskAlignScaling.Controls.Add(this.textBoxMaskScalingXDelta);
            this.panelMaskAlignScaling.Controls.Add(this.textBoxMaskScalingY1);
            this.panelMaskAlignScaling.Controls.Add(this.textBoxMaskScalingYDelta);
            this.panelMaskAlignScaling.Controls.Add(this.labeldY);
            this.panelMaskAlignScaling.Controls.Add(this.labeldX);
            this.panelMaskAlignScaling.Controls.Add(this.label26);
            this.panelMaskAlignScaling.Controls.Add(this.labelY1);
            this.panelMaskAlignScaling.Controls.Add(this.labelX1);
            this.panelMaskAlignScaling.Controls.Add(this.labelMaskScalingY2Unit);
            this.panelMaskAlignScaling.Controls.Add(this.labelMaskScalingY1Unit);
            this.panelMaskAlignScaling.Controls.Add(this.labelMaskScalingX2Unit);
            this.panelMaskAlignScaling.Controls.Add(this.labelMaskScalingX1Unit);
            this.panelMaskAlignScaling.Location = new System.Drawing.Point(0, 365);
            this.panelMaskAlignScaling.Name = "panelMaskAlignScaling";
            this.panelMaskAlignScaling.Size = new System.Drawing.Size(384, 144);
            this.panelMaskAlignScaling.TabIndex = 14;
            this.panelMaskAlignScaling.Visible = false;
            // 
            // buttonMaskAlignMarkerCenter
            // 
            this.buttonMaskAlignMarkerCenter.CanRepeatingClick = false;
            this.buttonMaskAlignMarkerCenter.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMaskAlignMarkerCenter.DisabledButtonUpImage")));
            this.buttonMaskAlignMarkerCenter.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMaskAlignMarkerCenter.EnabledButtonDownImage")));
            this.buttonMaskAlignMarkerCenter.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMaskAlignMarkerCenter.EnabledButtonUpImage")));
            this.buttonMaskAlignMarkerCenter.FlatAppearance.BorderSize = 0;
            this.buttonMaskAlignMarkerCenter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMaskAlignMarkerCenter.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonMaskAlignMarkerCenter.ForeColor = System.Drawing.Color.Black;
            this.buttonMaskAlignMarkerCenter.Location = new System.Drawing.Point(255, 5);
            this.buttonMaskAlignMarkerCenter.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.buttonMaskAlignMarkerCenter.Name = "buttonMaskAlignMarkerCenter";
            this.buttonMaskAlignMarkerCenter.Size = new System.Drawing.Size(109, 35);
            this.buttonMaskAlignMarkerCenter.TabIndex = 35;
            this.buttonMaskAlignMarkerCenter.Text = "Center";
            this.buttonMaskAlignMarkerCenter.UseVisualStyleBackColor = true;
            this.buttonMaskAlignMarkerCenter.Click += new System.EventHandler(this.buttonMaskAlignMarkerCenter_Click);
            // 
            // buttonMaskAlignMarkersOnOff
            // 
            this.buttonMaskAlignMarkersOnOff.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonMaskAlignMarkersOnOff.AutoCheck = false;
            this.buttonMaskAlignMarkersOnOff.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonMaskAlignMarkersOnOff.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMaskAlignMarkersOnOff.ButtonDownImage")));
            this.buttonMaskAlignMarkersOnOff.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMaskAlignMarkersOnOff.ButtonUpImage")));
            this.buttonMaskAlignMarkersOnOff.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMaskAlignMarkersOnOff.DisabledButtonDownImage")));
            this.buttonMaskAlignMarkersOnOff.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMaskAlignMarkersOnOff.DisabledButtonUpImage")));
            this.buttonMaskAlignMarkersOnOff.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonMaskAlignMarkersOnOff.LEDButtonDownImage = null;
            this.buttonMaskAlignMarkersOnOff.LEDButtonUpImage = null;
            this.buttonMaskAlignMarkersOnOff.Location = new System.Drawing.Point(140, 5);
            this.buttonMaskAlignMarkersOnOff.Name = "buttonMaskAlignMarkersOnOff";
            this.buttonMaskAlignMarkersOnOff.Size = new System.Drawing.Size(109, 35);
            this.buttonMaskAlignMarkersOnOff.TabIndex = 15;
            this.buttonMaskAlignMarkersOnOff.Text = "Display Off";
            this.buttonMaskAlignMarkersOnOff.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonMaskAlignMarkersOnOff.TextLine2 = null;
            this.buttonMaskAlignMarkersOnOff.UseVisualStyleBackColor = false;
            this.buttonMaskAlignMarkersOnOff.Click += new System.EventHandler(this.buttonMaskAlignMarkersOnOff_Click);
            // 
            // textBoxMaskScalingX1
            // 
            this.textBoxMaskScalingX1.BackColor = System.Drawing.Color.White;
            this.textBoxMaskScalingX1.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxMaskScalingX1.Highlight = false;
            this.textBoxMaskScalingX1.Location = new System.Drawing.Point(51, 49);
            this.textBoxMaskScalingX1.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.textBoxMaskScalingX1.Name = "textBoxMaskScalingX1";
            this.textBoxMaskScalingX1.Size = new System.Drawing.Size(102, 35);
            this.textBoxMaskScalingX1.TabIndex = 10;
            this.textBoxMaskScalingX1.Text = "1,000,000";
            this.textBoxMaskScalingX1.TextChanged += new System.EventHandler(this.textBoxMaskScalingX1_TextChanged);
            this.textBoxMaskScalingX1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxMaskScalingX1_KeyPress);
            this.textBoxMaskScalingX1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxMaskScalingX1_MouseClick);
            // 
            // textBoxMaskScalingXDelta
            // 
            this.textBoxMaskScalingXDelta.BackColor = System.Drawing.Color.White;
            this.textBoxMaskScalingXDelta.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxMaskScalingXDelta.Highlight = false;
            this.textBoxMaskScalingXDelta.Location = new System.Drawing.Point(237, 49);
            this.textBoxMaskScalingXDelta.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.textBoxMaskScalingXDelta.Name = "textBoxMaskScalingXDelta";
            this.textBoxMaskScalingXDelta.Size = new System.Drawing.Size(102, 35);
            this.textBoxMaskScalingXDelta.TabIndex = 10;
            this.textBoxMaskScalingXDelta.Text = "1,000,000";
            this.textBoxMaskScalingXDelta.TextChanged += new System.EventHandler(this.textBoxMaskScalingXDelta_TextChanged);
            this.textBoxMaskScalingXDelta.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxMaskScalingXDelta_KeyPress);
            this.textBoxMaskScalingXDelta.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxMaskScalingXDelta_MouseClick);
            // 
            // textBoxMaskScalingY1
            // 
            this.textBoxMaskScalingY1.BackColor = System.Drawing.Color.White;
            this.textBoxMaskScalingY1.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxMaskScalingY1.Highlight = false;
            this.textBoxMaskScalingY1.Location = new System.Drawing.Point(51, 92);
            this.textBoxMaskScalingY1.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.textBoxMaskScalingY1.Name = "textBoxMaskScalingY1";
            this.textBoxMaskScalingY1.Size = new System.Drawing.Size(102, 35);
            this.textBoxMaskScalingY1.TabIndex = 10;
            this.textBoxMaskScalingY1.Text = "1,000,000";
            this.textBoxMaskScalingY1.TextChanged += new System.EventHandler(this.textBoxMaskScalingY1_TextChanged);
            this.textBoxMaskScalingY1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxMaskScalingY1_KeyPress);
            this.textBoxMaskScalingY1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxMaskScalingY1_MouseClick);
            // 
            // textBoxMaskScalingYDelta
            // 
            this.textBoxMaskScalingYDelta.BackColor = System.Drawing.Color.White;
            this.textBoxMaskScalingYDelta.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxMaskScalingYDelta.Highlight = false;
            this.textBoxMaskScalingYDelta.Location = new System.Drawing.Point(237, 92);
            this.textBoxMaskScalingYDelta.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.textBoxMaskScalingYDelta.Name = "textBoxMaskScalingYDelta";
            this.textBoxMaskScalingYDelta.Size = new System.Drawing.Size(102, 35);
            this.textBoxMaskScalingYDelta.TabIndex = 10;
            this.textBoxMaskScalingYDelta.Text = "1,000,000";
            this.textBoxMaskScalingYDelta.TextChanged += new System.EventHandler(this.textBoxMaskScalingYDelta_TextChanged);
            this.textBoxMaskScalingYDelta.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxMaskScalingYDelta_KeyPress);
            this.textBoxMaskScalingYDelta.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxMaskScalingYDelta_MouseClick);
            // 
            // labeldY
            // 
            this.labeldY.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labeldY.Location = new System.Drawing.Point(183, 91);
            this.labeldY.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labeldY.Name = "labeldY";
            this.labeldY.Size = new System.Drawing.Size(57, 35);
            this.labeldY.TabIndex = 17;
            this.labeldY.Text = "dY";
            this.labeldY.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labeldX
            // 
            this.labeldX.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labeldX.Location = new System.Drawing.Point(185, 49);
            this.labeldX.Margin = new System.Windows.Forms.Padding(15, 10, 3, 0);
            this.labeldX.Name = "labeldX";
            this.labeldX.Size = new System.Drawing.Size(53, 35);
            this.labeldX.TabIndex = 16;
            this.labeldX.Text = "dX";
            this.labeldX.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label26
            // 
            this.label26.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label26.Location = new System.Drawing.Point(22, 5);
            this.label26.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(111, 35);
            this.label26.TabIndex = 13;
            this.label26.Text = "Alignment Marker";
            // 
            // labelY1
            // 
            this.labelY1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelY1.Location = new System.Drawing.Point(-4, 91);
            this.labelY1.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelY1.Name = "labelY1";
            this.labelY1.Size = new System.Drawing.Size(57, 35);
            this.labelY1.TabIndex = 4;
            this.labelY1.Text = "Y1";
            this.labelY1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelX1
            // 
            this.labelX1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelX1.Location = new System.Drawing.Point(-2, 49);
            this.labelX1.Margin = new System.Windows.Forms.Padding(15, 10, 3, 0);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(53, 35);
            this.labelX1.TabIndex = 4;
            this.labelX1.Text = "X1";
            this.labelX1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelMaskScalingY2Unit
            // 
            this.labelMaskScalingY2Unit.AutoSize = true;
            this.labelMaskScalingY2Unit.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMaskScalingY2Unit.Location = new System.Drawing.Point(341, 101);
            this.labelMaskScalingY2Unit.Margin = new System.Windows.Forms.Padding(0, 3, 3, 0);
            this.labelMaskScalingY2Unit.Name = "labelMaskScalingY2Unit";
            this.labelMaskScalingY2Unit.Size = new System.Drawing.Size(29, 16);
            this.labelMaskScalingY2Unit.TabIndex = 7;
            this.labelMaskScalingY2Unit.Text = "mV";
            // 
            // labelMaskScalingY1Unit
            // 
            this.labelMaskScalingY1Unit.AutoSize = true;
            this.labelMaskScalingY1Unit.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMaskScalingY1Unit.Location = new System.Drawing.Point(156, 101);
            this.labelMaskScalingY1Unit.Margin = new System.Windows.Forms.Padding(0, 3, 3, 0);
            this.labelMaskScalingY1Unit.Name = "labelMaskScalingY1Unit";
            this.labelMaskScalingY1Unit.Size = new System.Drawing.Size(29, 16);
            this.labelMaskScalingY1Unit.TabIndex = 7;
            this.labelMaskScalingY1Unit.Text = "mV";
            // 
            // labelMaskScalingX2Unit
            // 
            this.labelMaskScalingX2Unit.AutoSize = true;
            this.labelMaskScalingX2Unit.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMaskScalingX2Unit.Location = new System.Drawing.Point(342, 58);
            this.labelMaskScalingX2Unit.Margin = new System.Windows.Forms.Padding(0, 3, 3, 0);
            this.labelMaskScalingX2Unit.Name = "labelMaskScalingX2Unit";
            this.labelMaskScalingX2Unit.Size = new System.Drawing.Size(21, 16);
            this.labelMaskScalingX2Unit.TabIndex = 7;
            this.labelMaskScalingX2Unit.Text = "UI";
            // 
            // labelMaskScalingX1Unit
            // 
            this.labelMaskScalingX1Unit.AutoSize = true;
            this.labelMaskScalingX1Unit.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMaskScalingX1Unit.Location = new System.Drawing.Point(156, 58);
            this.labelMaskScalingX1Unit.Margin = new System.Windows.Forms.Padding(0, 3, 3, 0);
            this.labelMaskScalingX1Unit.Name = "labelMaskScalingX1Unit";
            this.labelMaskScalingX1Unit.Size = new System.Drawing.Size(21, 16);
            this.labelMaskScalingX1Unit.TabIndex = 7;
            this.labelMaskScalingX1Unit.Text = "UI";
            // 
            // panelMaskHitCount
            // 
            this.panelMaskHitCount.Controls.Add(this.label33);
            this.panelMaskHitCount.Controls.Add(this.label32);
            this.panelMaskHitCount.Controls.Add(this.textBoxHitCount);
            this.panelMaskHitCount.Location = new System.Drawing.Point(0, 241);
            this.panelMaskHitCount.Name = "panelMaskHitCount";
            this.panelMaskHitCount.Size = new System.Drawing.Size(379, 43);
            this.panelMaskHitCount.TabIndex = 50;
            this.panelMaskHitCount.Visible = false;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label33.Location = new System.Drawing.Point(293, 12);
            this.label33.Margin = new System.Windows.Forms.Padding(0, 3, 3, 0);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(60, 16);
            this.label33.TabIndex = 7;
            this.label33.Text = "samples";
            // 
            // label32
            // 
            this.label32.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label32.Location = new System.Drawing.Point(25, 3);
            this.label32.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(93, 35);
            this.label32.TabIndex = 4;
            this.label32.Text = "Hit Count";
            this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxHitCount
            // 
            this.textBoxHitCount.BackColor = System.Drawing.Color.White;
            this.textBoxHitCount.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxHitCount.Highlight = false;
            this.textBoxHitCount.Location = new System.Drawing.Point(140, 2);
            this.textBoxHitCount.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.textBoxHitCount.Name = "textBoxHitCount";
            this.textBoxHitCount.Size = new System.Drawing.Size(144, 35);
            this.textBoxHitCount.TabIndex = 10;
            this.textBoxHitCount.Text = "1,000,000";
            this.textBoxHitCount.TextChanged += new System.EventHandler(this.textBoxHitCount_TextChanged);
            this.textBoxHitCount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxHitCount_KeyPress);
            this.textBoxHitCount.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxHitCount_MouseClick);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(22, 172);
            this.label2.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(84, 16);
            this.label2.TabIndex = 178;
            this.label2.Text = "Test Method";
            // 
            // pictMaskMarginTestRun
            // 
            this.pictMaskMarginTestRun.Location = new System.Drawing.Point(5, 132);
            this.pictMaskMarginTestRun.Name = "pictMaskMarginTestRun";
            this.pictMaskMarginTestRun.Size = new System.Drawing.Size(15, 15);
            this.pictMaskMarginTestRun.TabIndex = 177;
            this.pictMaskMarginTestRun.TabStop = false;
            // 
            // panelMaskHitRatio
            // 
            this.panelMaskHitRatio.Controls.Add(this.buttonHitRatio);
            this.panelMaskHitRatio.Controls.Add(this.labelHitRatio);
            this.panelMaskHitRatio.Controls.Add(this.labelHitRatioX);
            this.panelMaskHitRatio.Controls.Add(this.textBoxHitRatio);
            this.panelMaskHitRatio.Location = new System.Drawing.Point(0, 241);
            this.panelMaskHitRatio.Name = "panelMaskHitRatio";
            this.panelMaskHitRatio.Size = new System.Drawing.Size(379, 43);
            this.panelMaskHitRatio.TabIndex = 49;
            this.panelMaskHitRatio.Visible = false;
            // 
            // buttonHitRatio
            // 
            this.buttonHitRatio.CanRepeatingClick = false;
            this.buttonHitRatio.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonHitRatio.DisabledButtonUpImage")));
            this.buttonHitRatio.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonHitRatio.EnabledButtonDownImage")));
            this.buttonHitRatio.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonHitRatio.EnabledButtonUpImage")));
            this.buttonHitRatio.FlatAppearance.BorderSize = 0;
            this.buttonHitRatio.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonHitRatio.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonHitRatio.ForeColor = System.Drawing.Color.Black;
            this.buttonHitRatio.Location = new System.Drawing.Point(249, 3);
            this.buttonHitRatio.Name = "buttonHitRatio";
            this.buttonHitRatio.Size = new System.Drawing.Size(115, 35);
            this.buttonHitRatio.TabIndex = 17;
            this.buttonHitRatio.Text = "E-05";
            this.buttonHitRatio.UseVisualStyleBackColor = true;
            this.buttonHitRatio.Click += new System.EventHandler(this.buttonHitRatio_Click);
            // 
            // labelHitRatio
            // 
            this.labelHitRatio.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHitRatio.Location = new System.Drawing.Point(22, 3);
            this.labelHitRatio.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelHitRatio.Name = "labelHitRatio";
            this.labelHitRatio.Size = new System.Drawing.Size(93, 35);
            this.labelHitRatio.TabIndex = 4;
            this.labelHitRatio.Text = "Hit Ratio";
            this.labelHitRatio.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelHitRatioX
            // 
            this.labelHitRatioX.AutoSize = true;
            this.labelHitRatioX.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHitRatioX.Location = new System.Drawing.Point(226, 12);
            this.labelHitRatioX.Margin = new System.Windows.Forms.Padding(0, 3, 3, 0);
            this.labelHitRatioX.Name = "labelHitRatioX";
            this.labelHitRatioX.Size = new System.Drawing.Size(16, 16);
            this.labelHitRatioX.TabIndex = 7;
            this.labelHitRatioX.Text = "x";
            // 
            // textBoxHitRatio
            // 
            this.textBoxHitRatio.BackColor = System.Drawing.Color.White;
            this.textBoxHitRatio.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxHitRatio.Highlight = false;
            this.textBoxHitRatio.Location = new System.Drawing.Point(140, 3);
            this.textBoxHitRatio.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.textBoxHitRatio.Name = "textBoxHitRatio";
            this.textBoxHitRatio.Size = new System.Drawing.Size(69, 35);
            this.textBoxHitRatio.TabIndex = 10;
            this.textBoxHitRatio.Text = "5";
            this.textBoxHitRatio.TextChanged += new System.EventHandler(this.textBoxHitRatio_TextChanged);
            this.textBoxHitRatio.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxHitRatio_KeyPress);
            this.textBoxHitRatio.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxHitRatio_MouseClick);
            // 
            // pictMaskMargin
            // 
            this.pictMaskMargin.Location = new System.Drawing.Point(5, 297);
            this.pictMaskMargin.Name = "pictMaskMargin";
            this.pictMaskMargin.Size = new System.Drawing.Size(15, 15);
            this.pictMaskMargin.TabIndex = 176;
            this.pictMaskMargin.TabStop = false;
            // 
            // pictMaskTestOnOff
            // 
            this.pictMaskTestOnOff.Location = new System.Drawing.Point(5, 50);
            this.pictMaskTestOnOff.Name = "pictMaskTestOnOff";
            this.pictMaskTestOnOff.Size = new System.Drawing.Size(15, 15);
            this.pictMaskTestOnOff.TabIndex = 175;
            this.pictMaskTestOnOff.TabStop = false;
            // 
            // buttonMaskTestActiveChannel
            // 
            this.buttonMaskTestActiveChannel.BackColor = System.Drawing.Color.Transparent;
            this.buttonMaskTestActiveChannel.DisabledButtonUpImage = null;
            this.buttonMaskTestActiveChannel.EnabledButtonDownImage = null;
            this.buttonMaskTestActiveChannel.EnabledButtonUpImage = null;
            this.buttonMaskTestActiveChannel.FlatAppearance.BorderSize = 0;
            this.buttonMaskTestActiveChannel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMaskTestActiveChannel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.buttonMaskTestActiveChannel.Location = new System.Drawing.Point(5, 5);
            this.buttonMaskTestActiveChannel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonMaskTestActiveChannel.Name = "buttonMaskTestActiveChannel";
            this.buttonMaskTestActiveChannel.Size = new System.Drawing.Size(64, 36);
            this.buttonMaskTestActiveChannel.TabIndex = 174;
            this.buttonMaskTestActiveChannel.Text = "Ch A";
            this.buttonMaskTestActiveChannel.UseVisualStyleBackColor = false;
            this.buttonMaskTestActiveChannel.Click += new System.EventHandler(this.buttonActiveChannel_Click);
            // 
            // labelMaskChannel
            // 
            this.labelMaskChannel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMaskChannel.Location = new System.Drawing.Point(22, 41);
            this.labelMaskChannel.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelMaskChannel.Name = "labelMaskChannel";
            this.labelMaskChannel.Size = new System.Drawing.Size(87, 35);
            this.labelMaskChannel.TabIndex = 59;
            this.labelMaskChannel.Text = "Mask Test";
            this.labelMaskChannel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonMaskAreaRestriction
            // 
            this.buttonMaskAreaRestriction.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonMaskAreaRestriction.AutoCheck = false;
            this.buttonMaskAreaRestriction.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonMaskAreaRestriction.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMaskAreaRestriction.ButtonDownImage")));
            this.buttonMaskAreaRestriction.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMaskAreaRestriction.ButtonUpImage")));
            this.buttonMaskAreaRestriction.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMaskAreaRestriction.DisabledButtonDownImage")));
            this.buttonMaskAreaRestriction.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMaskAreaRestriction.DisabledButtonUpImage")));
            this.buttonMaskAreaRestriction.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonMaskAreaRestriction.LEDButtonDownImage = null;
            this.buttonMaskAreaRestriction.LEDButtonUpImage = null;
            this.buttonMaskAreaRestriction.Location = new System.Drawing.Point(202, 517);
            this.buttonMaskAreaRestriction.Name = "buttonMaskAreaRestriction";
            this.buttonMaskAreaRestriction.Size = new System.Drawing.Size(86, 35);
            this.buttonMaskAreaRestriction.TabIndex = 54;
            this.buttonMaskAreaRestriction.Text = "Off";
            this.buttonMaskAreaRestriction.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonMaskAreaRestriction.TextLine2 = null;
            this.buttonMaskAreaRestriction.UseVisualStyleBackColor = false;
            this.buttonMaskAreaRestriction.Click += new System.EventHandler(this.buttonMaskAreaRestriction_Click);
            // 
            // textBoxMaskAreaRestrictionAngle
            // 
            this.textBoxMaskAreaRestrictionAngle.BackColor = System.Drawing.Color.White;
            this.textBoxMaskAreaRestrictionAngle.Enabled = false;
            this.textBoxMaskAreaRestrictionAngle.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxMaskAreaRestrictionAngle.Highlight = false;
            this.textBoxMaskAreaRestrictionAngle.Location = new System.Drawing.Point(88, 562);
            this.textBoxMaskAreaRestrictionAngle.Name = "textBoxMaskAreaRestrictionAngle";
            this.textBoxMaskAreaRestrictionAngle.Size = new System.Drawing.Size(63, 35);
            this.textBoxMaskAreaRestrictionAngle.TabIndex = 57;
            this.textBoxMaskAreaRestrictionAngle.Text = "0";
            this.textBoxMaskAreaRestrictionAngle.TextChanged += new System.EventHandler(this.textBoxMaskAreaRestrictionAngle_TextChanged);
            this.textBoxMaskAreaRestrictionAngle.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxMaskAreaRestrictionAngle_MouseClick);
            // 
            // textBoxMaskAreaRestrictionWidth
            // 
            this.textBoxMaskAreaRestrictionWidth.BackColor = System.Drawing.Color.White;
            this.textBoxMaskAreaRestrictionWidth.Enabled = false;
            this.textBoxMaskAreaRestrictionWidth.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxMaskAreaRestrictionWidth.Highlight = false;
            this.textBoxMaskAreaRestrictionWidth.Location = new System.Drawing.Point(284, 562);
            this.textBoxMaskAreaRestrictionWidth.Name = "textBoxMaskAreaRestrictionWidth";
            this.textBoxMaskAreaRestrictionWidth.Size = new System.Drawing.Size(63, 35);
            this.textBoxMaskAreaRestrictionWidth.TabIndex = 58;
            this.textBoxMaskAreaRestrictionWidth.Text = "1.00";
            this.textBoxMaskAreaRestrictionWidth.TextChanged += new System.EventHandler(this.textBoxMaskAreaRestrictionWidth_TextChanged);
            this.textBoxMaskAreaRestrictionWidth.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxMaskAreaRestrictionWidth_MouseClick);
            // 
            // labelMaskAreaRestrictionAngleUnits
            // 
            this.labelMaskAreaRestrictionAngleUnits.BackColor = System.Drawing.Color.Transparent;
            this.labelMaskAreaRestrictionAngleUnits.Enabled = false;
            this.labelMaskAreaRestrictionAngleUnits.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMaskAreaRestrictionAngleUnits.Location = new System.Drawing.Point(154, 562);
            this.labelMaskAreaRestrictionAngleUnits.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelMaskAreaRestrictionAngleUnits.Name = "labelMaskAreaRestrictionAngleUnits";
            this.labelMaskAreaRestrictionAngleUnits.Size = new System.Drawing.Size(63, 35);
            this.labelMaskAreaRestrictionAngleUnits.TabIndex = 55;
            this.labelMaskAreaRestrictionAngleUnits.Text = "degrees";
            this.labelMaskAreaRestrictionAngleUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelMaskAreaRestrictionWidthUnits
            // 
            this.labelMaskAreaRestrictionWidthUnits.BackColor = System.Drawing.Color.Transparent;
            this.labelMaskAreaRestrictionWidthUnits.Enabled = false;
            this.labelMaskAreaRestrictionWidthUnits.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMaskAreaRestrictionWidthUnits.Location = new System.Drawing.Point(350, 562);
            this.labelMaskAreaRestrictionWidthUnits.Margin = new System.Windows.Forms.Padding(0, 20, 3, 0);
            this.labelMaskAreaRestrictionWidthUnits.Name = "labelMaskAreaRestrictionWidthUnits";
            this.labelMaskAreaRestrictionWidthUnits.Size = new System.Drawing.Size(32, 35);
            this.labelMaskAreaRestrictionWidthUnits.TabIndex = 56;
            this.labelMaskAreaRestrictionWidthUnits.Text = "UI";
            this.labelMaskAreaRestrictionWidthUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelMaskAreaRestrictionWidth
            // 
            this.labelMaskAreaRestrictionWidth.AutoSize = true;
            this.labelMaskAreaRestrictionWidth.Enabled = false;
            this.labelMaskAreaRestrictionWidth.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMaskAreaRestrictionWidth.Location = new System.Drawing.Point(237, 571);
            this.labelMaskAreaRestrictionWidth.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelMaskAreaRestrictionWidth.Name = "labelMaskAreaRestrictionWidth";
            this.labelMaskAreaRestrictionWidth.Size = new System.Drawing.Size(45, 16);
            this.labelMaskAreaRestrictionWidth.TabIndex = 51;
            this.labelMaskAreaRestrictionWidth.Text = "Width";
            // 
            // labelMaskAreaRestrictionAngle
            // 
            this.labelMaskAreaRestrictionAngle.AutoSize = true;
            this.labelMaskAreaRestrictionAngle.Enabled = false;
            this.labelMaskAreaRestrictionAngle.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMaskAreaRestrictionAngle.Location = new System.Drawing.Point(39, 571);
            this.labelMaskAreaRestrictionAngle.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelMaskAreaRestrictionAngle.Name = "labelMaskAreaRestrictionAngle";
            this.labelMaskAreaRestrictionAngle.Size = new System.Drawing.Size(45, 16);
            this.labelMaskAreaRestrictionAngle.TabIndex = 52;
            this.labelMaskAreaRestrictionAngle.Text = "Angle";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(22, 526);
            this.label11.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(145, 16);
            this.label11.TabIndex = 53;
            this.label11.Text = "Mask Area Restriction";
            // 
            // buttonMaskMarginTestType
            // 
            this.buttonMaskMarginTestType.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonMaskMarginTestType.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMaskMarginTestType.DisabledButtonUpImage")));
            this.buttonMaskMarginTestType.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMaskMarginTestType.EnabledButtonDownImage")));
            this.buttonMaskMarginTestType.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMaskMarginTestType.EnabledButtonUpImage")));
            this.buttonMaskMarginTestType.FlatAppearance.BorderSize = 0;
            this.buttonMaskMarginTestType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMaskMarginTestType.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonMaskMarginTestType.ForeColor = System.Drawing.Color.Black;
            this.buttonMaskMarginTestType.Location = new System.Drawing.Point(140, 204);
            this.buttonMaskMarginTestType.Name = "buttonMaskMarginTestType";
            this.buttonMaskMarginTestType.Size = new System.Drawing.Size(144, 35);
            this.buttonMaskMarginTestType.TabIndex = 17;
            this.buttonMaskMarginTestType.Text = "Hit Count";
            this.buttonMaskMarginTestType.UseVisualStyleBackColor = true;
            this.buttonMaskMarginTestType.Click += new System.EventHandler(this.buttonMaskMarginTestType_Click);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label31.Location = new System.Drawing.Point(22, 213);
            this.label31.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(86, 16);
            this.label31.TabIndex = 16;
            this.label31.Text = "Margin Type";
            // 
            // buttonEyeMaskSelect
            // 
            this.buttonEyeMaskSelect.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonEyeMaskSelect.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonEyeMaskSelect.DisabledButtonUpImage")));
            this.buttonEyeMaskSelect.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonEyeMaskSelect.EnabledButtonDownImage")));
            this.buttonEyeMaskSelect.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonEyeMaskSelect.EnabledButtonUpImage")));
            this.buttonEyeMaskSelect.FlatAppearance.BorderSize = 0;
            this.buttonEyeMaskSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonEyeMaskSelect.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonEyeMaskSelect.ForeColor = System.Drawing.Color.Black;
            this.buttonEyeMaskSelect.Location = new System.Drawing.Point(140, 81);
            this.buttonEyeMaskSelect.Name = "buttonEyeMaskSelect";
            this.buttonEyeMaskSelect.Size = new System.Drawing.Size(224, 35);
            this.buttonEyeMaskSelect.TabIndex = 8;
            this.buttonEyeMaskSelect.Text = "1GFC";
            this.buttonEyeMaskSelect.UseVisualStyleBackColor = true;
            this.buttonEyeMaskSelect.Click += new System.EventHandler(this.buttonEyeMaskSelect_Click);
            // 
            // buttonMaskMarginTest
            // 
            this.buttonMaskMarginTest.CanRepeatingClick = false;
            this.buttonMaskMarginTest.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMaskMarginTest.DisabledButtonUpImage")));
            this.buttonMaskMarginTest.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMaskMarginTest.EnabledButtonDownImage")));
            this.buttonMaskMarginTest.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMaskMarginTest.EnabledButtonUpImage")));
            this.buttonMaskMarginTest.FlatAppearance.BorderSize = 0;
            this.buttonMaskMarginTest.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMaskMarginTest.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonMaskMarginTest.ForeColor = System.Drawing.Color.Black;
            this.buttonMaskMarginTest.Location = new System.Drawing.Point(140, 122);
            this.buttonMaskMarginTest.Name = "buttonMaskMarginTest";
            this.buttonMaskMarginTest.Size = new System.Drawing.Size(144, 35);
            this.buttonMaskMarginTest.TabIndex = 9;
            this.buttonMaskMarginTest.Text = "Run";
            this.buttonMaskMarginTest.UseVisualStyleBackColor = true;
            this.buttonMaskMarginTest.Click += new System.EventHandler(this.buttonMaskMarginTest_Click);
            // 
            // buttonMaskTestMethod
            // 
            this.buttonMaskTestMethod.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMaskTestMethod.DisabledButtonUpImage")));
            this.buttonMaskTestMethod.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMaskTestMethod.EnabledButtonDownImage")));
            this.buttonMaskTestMethod.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMaskTestMethod.EnabledButtonUpImage")));
            this.buttonMaskTestMethod.FlatAppearance.BorderSize = 0;
            this.buttonMaskTestMethod.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMaskTestMethod.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonMaskTestMethod.ForeColor = System.Drawing.Color.Black;
            this.buttonMaskTestMethod.Location = new System.Drawing.Point(140, 163);
            this.buttonMaskTestMethod.Name = "buttonMaskTestMethod";
            this.buttonMaskTestMethod.Size = new System.Drawing.Size(144, 35);
            this.buttonMaskTestMethod.TabIndex = 9;
            this.buttonMaskTestMethod.Text = "One Shot";
            this.buttonMaskTestMethod.UseVisualStyleBackColor = true;
            this.buttonMaskTestMethod.Click += new System.EventHandler(this.buttonMaskTestMethod_Click);
            // 
            // textBoxMaskMargin
            // 
            this.textBoxMaskMargin.BackColor = System.Drawing.Color.White;
            this.textBoxMaskMargin.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxMaskMargin.Highlight = false;
            this.textBoxMaskMargin.Location = new System.Drawing.Point(140, 287);
            this.textBoxMaskMargin.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.textBoxMaskMargin.Name = "textBoxMaskMargin";
            this.textBoxMaskMargin.Size = new System.Drawing.Size(144, 35);
            this.textBoxMaskMargin.TabIndex = 11;
            this.textBoxMaskMargin.Text = "0";
            this.textBoxMaskMargin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxMaskMargin_KeyPress);
            this.textBoxMaskMargin.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxMaskMargin_MouseClick);
            // 
            // buttonMaskAlignMethod
            // 
            this.buttonMaskAlignMethod.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonMaskAlignMethod.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMaskAlignMethod.DisabledButtonUpImage")));
            this.buttonMaskAlignMethod.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMaskAlignMethod.EnabledButtonDownImage")));
            this.buttonMaskAlignMethod.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMaskAlignMethod.EnabledButtonUpImage")));
            this.buttonMaskAlignMethod.FlatAppearance.BorderSize = 0;
            this.buttonMaskAlignMethod.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMaskAlignMethod.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonMaskAlignMethod.ForeColor = System.Drawing.Color.Black;
            this.buttonMaskAlignMethod.Location = new System.Drawing.Point(140, 328);
            this.buttonMaskAlignMethod.Name = "buttonMaskAlignMethod";
            this.buttonMaskAlignMethod.Size = new System.Drawing.Size(224, 35);
            this.buttonMaskAlignMethod.TabIndex = 8;
            this.buttonMaskAlignMethod.Text = "Zero / One / Crossing";
            this.buttonMaskAlignMethod.UseVisualStyleBackColor = true;
            this.buttonMaskAlignMethod.Click += new System.EventHandler(this.buttonMaskAlignMethod_Click);
            // 
            // buttonMaskUpdate
            // 
            this.buttonMaskUpdate.CanRepeatingClick = false;
            this.buttonMaskUpdate.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMaskUpdate.DisabledButtonUpImage")));
            this.buttonMaskUpdate.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMaskUpdate.EnabledButtonDownImage")));
            this.buttonMaskUpdate.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMaskUpdate.EnabledButtonUpImage")));
            this.buttonMaskUpdate.FlatAppearance.BorderSize = 0;
            this.buttonMaskUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMaskUpdate.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonMaskUpdate.ForeColor = System.Drawing.Color.Black;
            this.buttonMaskUpdate.Location = new System.Drawing.Point(140, 369);
            this.buttonMaskUpdate.Name = "buttonMaskUpdate";
            this.buttonMaskUpdate.Size = new System.Drawing.Size(99, 35);
            this.buttonMaskUpdate.TabIndex = 13;
            this.buttonMaskUpdate.Text = "Update";
            this.buttonMaskUpdate.UseVisualStyleBackColor = true;
            this.buttonMaskUpdate.Click += new System.EventHandler(this.buttonMaskUpdate_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(22, 337);
            this.label10.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(92, 16);
            this.label10.TabIndex = 12;
            this.label10.Text = "Align Method";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(24, 378);
            this.label17.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(109, 16);
            this.label17.TabIndex = 12;
            this.label17.Text = "Mask Alignment";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(287, 296);
            this.label15.Margin = new System.Windows.Forms.Padding(0, 3, 3, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(18, 16);
            this.label15.TabIndex = 7;
            this.label15.Text = "%";
            // 
            // label14
            // 
            this.label14.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(22, 287);
            this.label14.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(88, 35);
            this.label14.TabIndex = 4;
            this.label14.Text = "Mask Margin";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(22, 131);
            this.label12.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(117, 16);
            this.label12.TabIndex = 4;
            this.label12.Text = "Mask Margin Test";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(22, 81);
            this.label5.Margin = new System.Windows.Forms.Padding(15, 10, 3, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(111, 35);
            this.label5.TabIndex = 4;
            this.label5.Text = "Eye Mask Select";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonToggleMaskChannel
            // 
            this.buttonToggleMaskChannel.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonToggleMaskChannel.AutoCheck = false;
            this.buttonToggleMaskChannel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonToggleMaskChannel.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonToggleMaskChannel.ButtonDownImage")));
            this.buttonToggleMaskChannel.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonToggleMaskChannel.ButtonUpImage")));
            this.buttonToggleMaskChannel.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonToggleMaskChannel.DisabledButtonDownImage")));
            this.buttonToggleMaskChannel.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonToggleMaskChannel.DisabledButtonUpImage")));
            this.buttonToggleMaskChannel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonToggleMaskChannel.LEDButtonDownImage = null;
            this.buttonToggleMaskChannel.LEDButtonUpImage = null;
            this.buttonToggleMaskChannel.Location = new System.Drawing.Point(140, 38);
            this.buttonToggleMaskChannel.Name = "buttonToggleMaskChannel";
            this.buttonToggleMaskChannel.Size = new System.Drawing.Size(86, 35);
            this.buttonToggleMaskChannel.TabIndex = 60;
            this.buttonToggleMaskChannel.Text = "Off";
            this.buttonToggleMaskChannel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonToggleMaskChannel.TextLine2 = null;
            this.buttonToggleMaskChannel.UseVisualStyleBackColor = false;
            this.buttonToggleMaskChannel.Click += new System.EventHandler(this.buttonToggleMaskChannel_Click);
            // 
            // panelItemSelection
            // 
            this.panelItemSelection.BackColor = System.Drawing.Color.Transparent;
            this.panelItemSelection.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelItemSelection.Controls.Add(this.buttonPage);
            this.panelItemSelection.Controls.Add(this.labelEQ);
            this.panelItemSelection.Controls.Add(this.labelBase);
            this.panelItemSelection.Controls.Add(this.listViewEqualized);
            this.panelItemSelection.Controls.Add(this.labelItem);
            this.panelItemSelection.Controls.Add(this.buttonAllAddSelectItems);
            this.panelItemSelection.Controls.Add(this.buttonAmpTimeActiveChannel);
            this.panelItemSelection.Controls.Add(this.buttonAllDeleteChannelItem);
            this.panelItemSelection.Controls.Add(this.buttonSignalType);
            this.panelItemSelection.Controls.Add(this.buttonSetupJitter);
            this.panelItemSelection.Controls.Add(this.buttonSetupAmpTimePAM4);
            this.panelItemSelection.Controls.Add(this.buttonToggleAmpTimeDisplayResult);
            this.panelItemSelection.Controls.Add(this.labelAmpTimeDisplayResult);
            this.panelItemSelection.Controls.Add(this.buttonSetupAmpTimeNRZ);
            this.panelItemSelection.Controls.Add(this.labelSetup);
            this.panelItemSelection.Controls.Add(this.buttonPresetItem);
            this.panelItemSelection.Controls.Add(this.buttonDelteItem);
            this.panelItemSelection.Controls.Add(this.buttonAddItem);
            this.panelItemSelection.Controls.Add(this.buttonAllDelteItem);
            this.panelItemSelection.Controls.Add(this.listViewBase);
            this.panelItemSelection.Controls.Add(this.listViewHeadline);
            this.panelItemSelection.Controls.Add(this.labelItemSelection);
            this.panelItemSelection.Font = new System.Drawing.Font("MS UI Gothic", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.panelItemSelection.Location = new System.Drawing.Point(1, 35);
            this.panelItemSelection.Name = "panelItemSelection";
            this.panelItemSelection.Size = new System.Drawing.Size(372, 618);
            this.panelItemSelection.TabIndex = 47;
            // 
            // buttonPage
            // 
            this.buttonPage.CanRepeatingClick = false;
            this.buttonPage.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonPage.DisabledButtonUpImage")));
            this.buttonPage.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonPage.EnabledButtonDownImage")));
            this.buttonPage.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonPage.EnabledButtonUpImage")));
            this.buttonPage.FlatAppearance.BorderSize = 0;
            this.buttonPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPage.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonPage.ForeColor = System.Drawing.Color.Black;
            this.buttonPage.Location = new System.Drawing.Point(121, 80);
            this.buttonPage.Name = "buttonPage";
            this.buttonPage.Size = new System.Drawing.Size(135, 22);
            this.buttonPage.TabIndex = 180;
            this.buttonPage.Text = "Page: 1";
            this.buttonPage.UseVisualStyleBackColor = true;
            this.buttonPage.Click += new System.EventHandler(this.buttonPage_Click);
            // 
            // labelEQ
            // 
            this.labelEQ.BackColor = System.Drawing.Color.Transparent;
            this.labelEQ.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelEQ.Location = new System.Drawing.Point(317, 81);
            this.labelEQ.Margin = new System.Windows.Forms.Padding(15, 10, 3, 0);
            this.labelEQ.Name = "labelEQ";
            this.labelEQ.Size = new System.Drawing.Size(60, 22);
            this.labelEQ.TabIndex = 178;
            this.labelEQ.Text = "EQ";
            this.labelEQ.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelBase
            // 
            this.labelBase.BackColor = System.Drawing.Color.Transparent;
            this.labelBase.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelBase.Location = new System.Drawing.Point(256, 81);
            this.labelBase.Margin = new System.Windows.Forms.Padding(15, 10, 3, 0);
            this.labelBase.Name = "labelBase";
            this.labelBase.Size = new System.Drawing.Size(60, 22);
            this.labelBase.TabIndex = 177;
            this.labelBase.Text = "Base";
            this.labelBase.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // listViewEqualized
            // 
            this.listViewEqualized.Font = new System.Drawing.Font("MS UI Gothic", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.listViewEqualized.FullRowSelect = true;
            this.listViewEqualized.GridLines = true;
            this.listViewEqualized.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewEqualized.HideSelection = false;
            this.listViewEqualized.Location = new System.Drawing.Point(248, 103);
            this.listViewEqualized.MultiSelect = false;
            this.listViewEqualized.Name = "listViewEqualized";
            this.listViewEqualized.OwnerDraw = true;
            this.listViewEqualized.Scrollable = false;
            this.listViewEqualized.Size = new System.Drawing.Size(58, 379);
            this.listViewEqualized.TabIndex = 176;
            this.listViewEqualized.UseCompatibleStateImageBehavior = false;
            this.listViewEqualized.View = System.Windows.Forms.View.Details;
            this.listViewEqualized.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listViewCh_DrawItem);
            this.listViewEqualized.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewCh_ItemChecked);
            this.listViewEqualized.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewItem_ItemSelectionChanged);
            this.listViewEqualized.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewCh_MouseDown);
            this.listViewEqualized.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listViewCh_MouseMove);
            this.listViewEqualized.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listViewCh_MouseUp);
            // 
            // labelItem
            // 
            this.labelItem.BackColor = System.Drawing.Color.Transparent;
            this.labelItem.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelItem.Location = new System.Drawing.Point(8, 81);
            this.labelItem.Margin = new System.Windows.Forms.Padding(15, 10, 3, 0);
            this.labelItem.Name = "labelItem";
            this.labelItem.Size = new System.Drawing.Size(37, 22);
            this.labelItem.TabIndex = 175;
            this.labelItem.Text = "Item";
            this.labelItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonAllAddSelectItems
            // 
            this.buttonAllAddSelectItems.CanRepeatingClick = false;
            this.buttonAllAddSelectItems.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonAllAddSelectItems.DisabledButtonUpImage")));
            this.buttonAllAddSelectItems.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonAllAddSelectItems.EnabledButtonDownImage")));
            this.buttonAllAddSelectItems.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonAllAddSelectItems.EnabledButtonUpImage")));
            this.buttonAllAddSelectItems.FlatAppearance.BorderSize = 0;
            this.buttonAllAddSelectItems.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAllAddSelectItems.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonAllAddSelectItems.ForeColor = System.Drawing.Color.Black;
            this.buttonAllAddSelectItems.Location = new System.Drawing.Point(167, 523);
            this.buttonAllAddSelectItems.Name = "buttonAllAddSelectItems";
            this.buttonAllAddSelectItems.Size = new System.Drawing.Size(93, 35);
            this.buttonAllAddSelectItems.TabIndex = 174;
            this.buttonAllAddSelectItems.Text = "All Add Select Items";
            this.buttonAllAddSelectItems.UseVisualStyleBackColor = true;
            this.buttonAllAddSelectItems.Click += new System.EventHandler(this.buttonAllAddSelectItems_Click);
            // 
            // buttonAmpTimeActiveChannel
            // 
            this.buttonAmpTimeActiveChannel.BackColor = System.Drawing.Color.Transparent;
            this.buttonAmpTimeActiveChannel.DisabledButtonUpImage = null;
            this.buttonAmpTimeActiveChannel.EnabledButtonDownImage = null;
            this.buttonAmpTimeActiveChannel.EnabledButtonUpImage = null;
            this.buttonAmpTimeActiveChannel.FlatAppearance.BorderSize = 0;
            this.buttonAmpTimeActiveChannel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAmpTimeActiveChannel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.buttonAmpTimeActiveChannel.Location = new System.Drawing.Point(307, 44);
            this.buttonAmpTimeActiveChannel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonAmpTimeActiveChannel.Name = "buttonAmpTimeActiveChannel";
            this.buttonAmpTimeActiveChannel.Size = new System.Drawing.Size(59, 35);
            this.buttonAmpTimeActiveChannel.TabIndex = 173;
            this.buttonAmpTimeActiveChannel.Text = "Ch A";
            this.buttonAmpTimeActiveChannel.UseVisualStyleBackColor = false;
            this.buttonAmpTimeActiveChannel.Click += new System.EventHandler(this.buttonActiveChannel_Click);
            // 
            // buttonAllDeleteChannelItem
            // 
            this.buttonAllDeleteChannelItem.CanRepeatingClick = false;
            this.buttonAllDeleteChannelItem.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonAllDeleteChannelItem.DisabledButtonUpImage")));
            this.buttonAllDeleteChannelItem.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonAllDeleteChannelItem.EnabledButtonDownImage")));
            this.buttonAllDeleteChannelItem.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonAllDeleteChannelItem.EnabledButtonUpImage")));
            this.buttonAllDeleteChannelItem.FlatAppearance.BorderSize = 0;
            this.buttonAllDeleteChannelItem.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAllDeleteChannelItem.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonAllDeleteChannelItem.ForeColor = System.Drawing.Color.Black;
            this.buttonAllDeleteChannelItem.Location = new System.Drawing.Point(13, 523);
            this.buttonAllDeleteChannelItem.Name = "buttonAllDeleteChannelItem";
            this.buttonAllDeleteChannelItem.Size = new System.Drawing.Size(106, 35);
            this.buttonAllDeleteChannelItem.TabIndex = 143;
            this.buttonAllDeleteChannelItem.Text = "All Delete\r\nChannel Item";
            this.buttonAllDeleteChannelItem.UseVisualStyleBackColor = true;
            this.buttonAllDeleteChannelItem.Click += new System.EventHandler(this.buttonAllDeleteChannelItem_Click);
            // 
            // buttonSignalType
            // 
            this.buttonSignalType.CanRepeatingClick = false;
            this.buttonSignalType.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonSignalType.DisabledButtonUpImage")));
            this.buttonSignalType.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonSignalType.EnabledButtonDownImage")));
            this.buttonSignalType.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonSignalType.EnabledButtonUpImage")));
            this.buttonSignalType.FlatAppearance.BorderSize = 0;
            this.buttonSignalType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSignalType.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonSignalType.ForeColor = System.Drawing.Color.Black;
            this.buttonSignalType.Location = new System.Drawing.Point(121, 44);
            this.buttonSignalType.Name = "buttonSignalType";
            this.buttonSignalType.Size = new System.Drawing.Size(182, 35);
            this.buttonSignalType.TabIndex = 65;
            this.buttonSignalType.Text = "Item Type: NRZ";
            this.buttonSignalType.UseVisualStyleBackColor = true;
            this.buttonSignalType.Click += new System.EventHandler(this.buttonItemType_Click);
            // 
            // buttonSetupJitter
            // 
            this.buttonSetupJitter.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonSetupJitter.DisabledButtonUpImage")));
            this.buttonSetupJitter.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonSetupJitter.EnabledButtonDownImage")));
            this.buttonSetupJitter.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonSetupJitter.EnabledButtonUpImage")));
            this.buttonSetupJitter.FlatAppearance.BorderSize = 0;
            this.buttonSetupJitter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSetupJitter.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonSetupJitter.ForeColor = System.Drawing.Color.Black;
            this.buttonSetupJitter.Location = new System.Drawing.Point(254, 578);
            this.buttonSetupJitter.Name = "buttonSetupJitter";
            this.buttonSetupJitter.Size = new System.Drawing.Size(114, 35);
            this.buttonSetupJitter.TabIndex = 142;
            this.buttonSetupJitter.Tag = "4";
            this.buttonSetupJitter.Text = "Jitter";
            this.buttonSetupJitter.UseVisualStyleBackColor = true;
            this.buttonSetupJitter.Click += new System.EventHandler(this.buttonSetupJitter_Click);
            // 
            // buttonSetupAmpTimePAM4
            // 
            this.buttonSetupAmpTimePAM4.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonSetupAmpTimePAM4.DisabledButtonUpImage")));
            this.buttonSetupAmpTimePAM4.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonSetupAmpTimePAM4.EnabledButtonDownImage")));
            this.buttonSetupAmpTimePAM4.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonSetupAmpTimePAM4.EnabledButtonUpImage")));
            this.buttonSetupAmpTimePAM4.FlatAppearance.BorderSize = 0;
            this.buttonSetupAmpTimePAM4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSetupAmpTimePAM4.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonSetupAmpTimePAM4.ForeColor = System.Drawing.Color.Black;
            this.buttonSetupAmpTimePAM4.Location = new System.Drawing.Point(134, 578);
            this.buttonSetupAmpTimePAM4.Name = "buttonSetupAmpTimePAM4";
            this.buttonSetupAmpTimePAM4.Size = new System.Drawing.Size(114, 35);
            this.buttonSetupAmpTimePAM4.TabIndex = 141;
            this.buttonSetupAmpTimePAM4.Tag = "4";
            this.buttonSetupAmpTimePAM4.Text = "PAM4";
            this.buttonSetupAmpTimePAM4.UseVisualStyleBackColor = true;
            this.buttonSetupAmpTimePAM4.Click += new System.EventHandler(this.buttonSetupAmpTimePAM4_Click);
            // 
            // buttonToggleAmpTimeDisplayResult
            // 
            this.buttonToggleAmpTimeDisplayResult.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonToggleAmpTimeDisplayResult.AutoCheck = false;
            this.buttonToggleAmpTimeDisplayResult.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonToggleAmpTimeDisplayResult.ButtonDownImage")));
            this.buttonToggleAmpTimeDisplayResult.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonToggleAmpTimeDisplayResult.ButtonUpImage")));
            this.buttonToggleAmpTimeDisplayResult.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonToggleAmpTimeDisplayResult.DisabledButtonDownImage")));
            this.buttonToggleAmpTimeDisplayResult.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonToggleAmpTimeDisplayResult.DisabledButtonUpImage")));
            this.buttonToggleAmpTimeDisplayResult.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonToggleAmpTimeDisplayResult.LEDButtonDownImage = null;
            this.buttonToggleAmpTimeDisplayResult.LEDButtonUpImage = null;
            this.buttonToggleAmpTimeDisplayResult.Location = new System.Drawing.Point(121, 5);
            this.buttonToggleAmpTimeDisplayResult.Name = "buttonToggleAmpTimeDisplayResult";
            this.buttonToggleAmpTimeDisplayResult.Size = new System.Drawing.Size(102, 35);
            this.buttonToggleAmpTimeDisplayResult.TabIndex = 140;
            this.buttonToggleAmpTimeDisplayResult.Text = "Off";
            this.buttonToggleAmpTimeDisplayResult.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonToggleAmpTimeDisplayResult.TextLine2 = null;
            this.buttonToggleAmpTimeDisplayResult.UseVisualStyleBackColor = false;
            this.buttonToggleAmpTimeDisplayResult.Click += new System.EventHandler(this.buttonToggleAmpTimeDisplayResult_Click);
            // 
            // labelAmpTimeDisplayResult
            // 
            this.labelAmpTimeDisplayResult.AutoSize = true;
            this.labelAmpTimeDisplayResult.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelAmpTimeDisplayResult.Location = new System.Drawing.Point(8, 13);
            this.labelAmpTimeDisplayResult.Name = "labelAmpTimeDisplayResult";
            this.labelAmpTimeDisplayResult.Size = new System.Drawing.Size(59, 18);
            this.labelAmpTimeDisplayResult.TabIndex = 139;
            this.labelAmpTimeDisplayResult.Text = "Display";
            // 
            // buttonSetupAmpTimeNRZ
            // 
            this.buttonSetupAmpTimeNRZ.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonSetupAmpTimeNRZ.DisabledButtonUpImage")));
            this.buttonSetupAmpTimeNRZ.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonSetupAmpTimeNRZ.EnabledButtonDownImage")));
            this.buttonSetupAmpTimeNRZ.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonSetupAmpTimeNRZ.EnabledButtonUpImage")));
            this.buttonSetupAmpTimeNRZ.FlatAppearance.BorderSize = 0;
            this.buttonSetupAmpTimeNRZ.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSetupAmpTimeNRZ.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonSetupAmpTimeNRZ.ForeColor = System.Drawing.Color.Black;
            this.buttonSetupAmpTimeNRZ.Location = new System.Drawing.Point(13, 578);
            this.buttonSetupAmpTimeNRZ.Name = "buttonSetupAmpTimeNRZ";
            this.buttonSetupAmpTimeNRZ.Size = new System.Drawing.Size(114, 35);
            this.buttonSetupAmpTimeNRZ.TabIndex = 138;
            this.buttonSetupAmpTimeNRZ.Tag = "4";
            this.buttonSetupAmpTimeNRZ.Text = "NRZ";
            this.buttonSetupAmpTimeNRZ.UseVisualStyleBackColor = true;
            this.buttonSetupAmpTimeNRZ.Click += new System.EventHandler(this.buttonSetupAmpTimeNRZ_Click);
            // 
            // labelSetup
            // 
            this.labelSetup.AutoSize = true;
            this.labelSetup.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelSetup.Location = new System.Drawing.Point(8, 561);
            this.labelSetup.Name = "labelSetup";
            this.labelSetup.Size = new System.Drawing.Size(116, 18);
            this.labelSetup.TabIndex = 137;
            this.labelSetup.Text = "Measure Setup";
            // 
            // buttonPresetItem
            // 
            this.buttonPresetItem.CanRepeatingClick = false;
            this.buttonPresetItem.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonPresetItem.DisabledButtonUpImage")));
            this.buttonPresetItem.Enabled = false;
            this.buttonPresetItem.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonPresetItem.EnabledButtonDownImage")));
            this.buttonPresetItem.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonPresetItem.EnabledButtonUpImage")));
            this.buttonPresetItem.FlatAppearance.BorderSize = 0;
            this.buttonPresetItem.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPresetItem.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonPresetItem.ForeColor = System.Drawing.Color.Black;
            this.buttonPresetItem.Location = new System.Drawing.Point(274, 523);
            this.buttonPresetItem.Name = "buttonPresetItem";
            this.buttonPresetItem.Size = new System.Drawing.Size(93, 35);
            this.buttonPresetItem.TabIndex = 136;
            this.buttonPresetItem.Text = "Preset";
            this.buttonPresetItem.UseVisualStyleBackColor = true;
            this.buttonPresetItem.Visible = false;
            // 
            // buttonDelteItem
            // 
            this.buttonDelteItem.CanRepeatingClick = false;
            this.buttonDelteItem.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDelteItem.DisabledButtonUpImage")));
            this.buttonDelteItem.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDelteItem.EnabledButtonDownImage")));
            this.buttonDelteItem.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDelteItem.EnabledButtonUpImage")));
            this.buttonDelteItem.FlatAppearance.BorderSize = 0;
            this.buttonDelteItem.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDelteItem.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonDelteItem.ForeColor = System.Drawing.Color.Black;
            this.buttonDelteItem.Location = new System.Drawing.Point(273, 484);
            this.buttonDelteItem.Name = "buttonDelteItem";
            this.buttonDelteItem.Size = new System.Drawing.Size(93, 35);
            this.buttonDelteItem.TabIndex = 135;
            this.buttonDelteItem.Text = "Delete";
            this.buttonDelteItem.UseVisualStyleBackColor = true;
            this.buttonDelteItem.Click += new System.EventHandler(this.buttonDeleteItem_Click);
            // 
            // buttonAddItem
            // 
            this.buttonAddItem.CanRepeatingClick = false;
            this.buttonAddItem.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonAddItem.DisabledButtonUpImage")));
            this.buttonAddItem.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonAddItem.EnabledButtonDownImage")));
            this.buttonAddItem.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonAddItem.EnabledButtonUpImage")));
            this.buttonAddItem.FlatAppearance.BorderSize = 0;
            this.buttonAddItem.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAddItem.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonAddItem.ForeColor = System.Drawing.Color.Black;
            this.buttonAddItem.Location = new System.Drawing.Point(167, 484);
            this.buttonAddItem.Name = "buttonAddItem";
            this.buttonAddItem.Size = new System.Drawing.Size(93, 35);
            this.buttonAddItem.TabIndex = 134;
            this.buttonAddItem.Text = "Add";
            this.buttonAddItem.UseVisualStyleBackColor = true;
            this.buttonAddItem.Click += new System.EventHandler(this.buttonAddItem_Click);
            // 
            // buttonAllDelteItem
            // 
            this.buttonAllDelteItem.CanRepeatingClick = false;
            this.buttonAllDelteItem.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonAllDelteItem.DisabledButtonUpImage")));
            this.buttonAllDelteItem.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonAllDelteItem.EnabledButtonDownImage")));
            this.buttonAllDelteItem.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonAllDelteItem.EnabledButtonUpImage")));
            this.buttonAllDelteItem.FlatAppearance.BorderSize = 0;
            this.buttonAllDelteItem.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAllDelteItem.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonAllDelteItem.ForeColor = System.Drawing.Color.Black;
            this.buttonAllDelteItem.Location = new System.Drawing.Point(13, 484);
            this.buttonAllDelteItem.Name = "buttonAllDelteItem";
            this.buttonAllDelteItem.Size = new System.Drawing.Size(106, 35);
            this.buttonAllDelteItem.TabIndex = 133;
            this.buttonAllDelteItem.Text = "All Delete";
            this.buttonAllDelteItem.UseVisualStyleBackColor = true;
            this.buttonAllDelteItem.Click += new System.EventHandler(this.buttonAllDeleteItem_Click);
            // 
            // listViewBase
            // 
            this.listViewBase.Font = new System.Drawing.Font("MS UI Gothic", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.listViewBase.FullRowSelect = true;
            this.listViewBase.GridLines = true;
            this.listViewBase.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewBase.HideSelection = false;
            this.listViewBase.Location = new System.Drawing.Point(309, 103);
            this.listViewBase.MultiSelect = false;
            this.listViewBase.Name = "listViewBase";
            this.listViewBase.OwnerDraw = true;
            this.listViewBase.Scrollable = false;
            this.listViewBase.Size = new System.Drawing.Size(50, 379);
            this.listViewBase.TabIndex = 131;
            this.listViewBase.UseCompatibleStateImageBehavior = false;
            this.listViewBase.View = System.Windows.Forms.View.Details;
            this.listViewBase.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listViewCh_DrawItem);
            this.listViewBase.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewCh_ItemChecked);
            this.listViewBase.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewItem_ItemSelectionChanged);
            this.listViewBase.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewCh_MouseDown);
            this.listViewBase.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listViewCh_MouseMove);
            this.listViewBase.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listViewCh_MouseUp);
            // 
            // listViewHeadline
            // 
            this.listViewHeadline.Font = new System.Drawing.Font("MS UI Gothic", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.listViewHeadline.FullRowSelect = true;
            this.listViewHeadline.GridLines = true;
            this.listViewHeadline.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewHeadline.HideSelection = false;
            this.listViewHeadline.Location = new System.Drawing.Point(8, 103);
            this.listViewHeadline.MultiSelect = false;
            this.listViewHeadline.Name = "listViewHeadline";
            this.listViewHeadline.Scrollable = false;
            this.listViewHeadline.Size = new System.Drawing.Size(308, 379);
            this.listViewHeadline.TabIndex = 129;
            this.listViewHeadline.UseCompatibleStateImageBehavior = false;
            this.listViewHeadline.View = System.Windows.Forms.View.Details;
            this.listViewHeadline.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewItem_ItemSelectionChanged);
            // 
            // labelItemSelection
            // 
            this.labelItemSelection.AutoSize = true;
            this.labelItemSelection.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelItemSelection.Location = new System.Drawing.Point(8, 52);
            this.labelItemSelection.Name = "labelItemSelection";
            this.labelItemSelection.Size = new System.Drawing.Size(109, 18);
            this.labelItemSelection.TabIndex = 1;
            this.labelItemSelection.Text = "Item Selection";
            // 
            // MeasureDialogForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(374, 654);
            this.Controls.Add(this.buttonMaskTestTab);
            this.Controls.Add(this.buttonEqualizerTab);
            this.Controls.Add(this.buttonAmplitudeTimeTab);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panelItemSelection);
            this.Controls.Add(this.panelEqualizerTop);
            this.Controls.Add(this.panelMaskTest);
            this.Name = "MeasureDialogForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Scope Measure";
            this.Load += new System.EventHandler(this.MeasureDialogForm_Load);
            this.panelEqualizerTop.ResumeLayout(false);
            this.panelEqualizerTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictEqualizerType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictDisplayEqualizerWaveform)).EndInit();
            this.panelCTLEEqualizer.ResumeLayout(false);
            this.panelCTLEEqualizer.PerformLayout();
            this.panelDeEmbeddingEqualizer.ResumeLayout(false);
            this.panelDeEmbeddingEqualizer.PerformLayout();
            this.panelDeEmbeddingSelect.ResumeLayout(false);
            this.panelDeEmbeddingSelect.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPortImage)).EndInit();
            this.panelReferenceEqualizer.ResumeLayout(false);
            this.panelReferenceEqualizer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictFiberEmulationFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictPrecursors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictTapCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictOptimization)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictEqualizerTap)).EndInit();
            this.panelMaskTest.ResumeLayout(false);
            this.panelMaskTest.PerformLayout();
            this.panelMaskAlignScaling.ResumeLayout(false);
            this.panelMaskAlignScaling.PerformLayout();
            this.panelMaskHitCount.ResumeLayout(false);
            this.panelMaskHitCount.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictMaskMarginTestRun)).EndInit();
            this.panelMaskHitRatio.ResumeLayout(false);
            this.panelMaskHitRatio.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictMaskMargin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictMaskTestOnOff)).EndInit();
            this.panelItemSelection.ResumeLayout(false);
            this.panelItemSelection.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
