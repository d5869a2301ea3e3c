using static ApplicationWaveForm.Scope;

namespace ApplicationWaveForm
{
    internal partial class WaveFormResult : ScopeMainFormBase
    {
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaveFormResult));
            this.pictureSamplingStatusChB = new System.Windows.Forms.PictureBox();
            this.pictureBoxMagnify = new System.Windows.Forms.PictureBox();
            this.pictureBoxWaveForm = new System.Windows.Forms.PictureBox();
            this.pictureSamplingStatusChA = new System.Windows.Forms.PictureBox();
            this.pictureSamplingStatusChC = new System.Windows.Forms.PictureBox();
            this.pictureSamplingStatusChD = new System.Windows.Forms.PictureBox();
            this.labelControlTarget = new System.Windows.Forms.Label();
            this.pictureAllSelect = new System.Windows.Forms.PictureBox();
            this.pictureSampling = new System.Windows.Forms.PictureBox();
            this.pictureAutoScale = new System.Windows.Forms.PictureBox();
            this.pictureClear = new System.Windows.Forms.PictureBox();
            this.myMeasurementAmplitudeTimeFor32Items = new ApplicationWaveForm.MeasurementAmplitudeTimeFor32Items();
            this.myMeasurementAmplitudeTimeMaskTestAll = new ApplicationWaveForm.MeasurementAmplitudeTimeMaskTestAll();
            this.myMeasurementMaskTestAllHalf = new ApplicationWaveForm.MeasurementMaskTestAllHalf();
            this.myMeasurementMaskTestAll = new ApplicationWaveForm.MeasurementMaskTestAll();
            this.myInformationView = new ApplicationWaveForm.InformationView();
            this.myMeasurementAmplitudeTimeMask = new ApplicationWaveForm.MeasurementAmplitudeTimeMask();
            this.myMeasurementAmplitudeTimeHistogram = new ApplicationWaveForm.MeasurementAmplitudeTimeHistogram();
            this.myMeasurementMarker = new ApplicationWaveForm.MeasurementMarker();
            this.myMeasurementMaskTest = new ApplicationWaveForm.MeasurementMaskTest();
            this.myMeasurementHistogram = new ApplicationWaveForm.MeasurementHistogram();
            this.myMeasurementAmplitudeTime = new ApplicationWaveForm.MeasurementAmplitudeTime();
            this.myMeasurement = new ApplicationWaveForm.Measurement();
            this.setupTjEstimateHistogramCHD = new ApplicationWaveForm.NoClipChildrentPanel();
            this.labelTjEstimateHistogramCHD = new System.Windows.Forms.Label();
            this.buttonTJEstimateHistogramChDRJPJ = new ApplicationWaveForm.BertWavePanelToggleButton();
            this.setupTjEstimateHistogramCHC = new ApplicationWaveForm.NoClipChildrentPanel();
            this.labelTjEstimateHistogramCHC = new System.Windows.Forms.Label();
            this.buttonTJEstimateHistogramChCRJPJ = new ApplicationWaveForm.BertWavePanelToggleButton();
            this.setupTjEstimateHistogramCHB = new ApplicationWaveForm.NoClipChildrentPanel();
            this.labelTJEstimateHistogramChB = new System.Windows.Forms.Label();
            this.buttonTJEstimateHistogramChBRJPJ = new ApplicationWaveForm.BertWavePanelToggleButton();
            this.setupTjEstimateHistogramCHA = new ApplicationWaveForm.NoClipChildrentPanel();
            this.labelTJEstimateHistogramChA = new System.Windows.Forms.Label();
            this.buttonTJEstimateHistogramChARJPJ = new ApplicationWaveForm.BertWavePanelToggleButton();
            this.buttonToggleTile = new ApplicationWaveForm.BertWaveToggleButton();
            this.buttonToggleSingle = new ApplicationWaveForm.BertWaveToggleButton();
            this.buttonToggleOverlap = new ApplicationWaveForm.BertWaveToggleButton();
            this.buttonAllSelect = new ApplicationWaveForm.BertWaveButton();
            this.buttonChDOnOff = new ApplicationWaveForm.BertWaveChButton();
            this.buttonChCOnOff = new ApplicationWaveForm.BertWaveChButton();
            this.setupBathtubCHD = new ApplicationWaveForm.NoClipChildrentPanel();
            this.buttonBathtubChDTJBer = new ApplicationWaveForm.BertWaveSelectButton();
            this.labelBathtubCHD = new System.Windows.Forms.Label();
            this.setupBathtubCHA = new ApplicationWaveForm.NoClipChildrentPanel();
            this.buttonBathtubChATJBer = new ApplicationWaveForm.BertWaveSelectButton();
            this.labelBathtubChA = new System.Windows.Forms.Label();
            this.setupBathtubCHC = new ApplicationWaveForm.NoClipChildrentPanel();
            this.buttonBathtubChCTJBer = new ApplicationWaveForm.BertWaveSelectButton();
            this.labelBathtubCHC = new System.Windows.Forms.Label();
            this.setupBathtubCHB = new ApplicationWaveForm.NoClipChildrentPanel();
            this.buttonBathtubChBTJBer = new ApplicationWaveForm.BertWaveSelectButton();
            this.labelBathtubChB = new System.Windows.Forms.Label();
            this.graphActiveArea4 = new ApplicationWaveForm.BertWaveButton();
            this.graphActiveArea3 = new ApplicationWaveForm.BertWaveButton();
            this.graphActiveArea2 = new ApplicationWaveForm.BertWaveButton();
            this.graphActiveArea1 = new ApplicationWaveForm.BertWaveButton();
            this.setupPjVsFrequency = new ApplicationWaveForm.NoClipChildrentPanel();
            this.buttonPJCalculate = new ApplicationWaveForm.BertWavePanelToggleButton();
            this.setupRjpjHistogram = new ApplicationWaveForm.NoClipChildrentPanel();
            this.labelRJPJHistogram = new System.Windows.Forms.Label();
            this.buttonRJPJHistogramEstimateRJPJ = new ApplicationWaveForm.BertWavePanelToggleButton();
            this.setupDdjVsBit = new ApplicationWaveForm.NoClipChildrentPanel();
            this.buttonDDJvsBitEarliestEdge = new ApplicationWaveForm.BertWavePanelButton();
            this.buttonDDJvsBitLatestEdge = new ApplicationWaveForm.BertWavePanelButton();
            this.buttonDDJvsBitOffsetRight = new ApplicationWaveForm.BertWavePanelButton();
            this.buttonDDJvsBitCenter = new ApplicationWaveForm.BertWavePanelButton();
            this.buttonDDJvsBitOffsetLeft = new ApplicationWaveForm.BertWavePanelButton();
            this.buttonDDJvsBitZoomOut = new ApplicationWaveForm.BertWavePanelButton();
            this.buttonDDJvsBitZoomIn = new ApplicationWaveForm.BertWavePanelButton();
            this.setupDdjHistogram = new ApplicationWaveForm.NoClipChildrentPanel();
            this.labelDDJHistogramFallEdge = new System.Windows.Forms.Label();
            this.buttonDDJHistogramFallEdge = new ApplicationWaveForm.BertWavePanelToggleButton();
            this.labelDDJHistogramRiseEdge = new System.Windows.Forms.Label();
            this.buttonDDJHistogramRiseEdge = new ApplicationWaveForm.BertWavePanelToggleButton();
            this.labelDDJHistogramAllEdge = new System.Windows.Forms.Label();
            this.buttonDDJHistogramAllEdge = new ApplicationWaveForm.BertWavePanelToggleButton();
            this.setupTjHistogram = new ApplicationWaveForm.NoClipChildrentPanel();
            this.setupBathtubNormal = new ApplicationWaveForm.NoClipChildrentPanel();
            this.buttonBathtubNormalTJBer = new ApplicationWaveForm.BertWaveSelectButton();
            this.labelBathtubNormal = new System.Windows.Forms.Label();
            this.buttonGraph = new ApplicationWaveForm.BertWaveToggleButton();
            this.buttonScaleOffset = new ApplicationWaveForm.BertWaveToggleButton();
            this.buttonHistogram = new ApplicationWaveForm.BertWaveToggleButton();
            this.buttonChAOnOff = new ApplicationWaveForm.BertWaveChButton();
            this.buttonSetup = new ApplicationWaveForm.BertWaveButton();
            this.buttonMeasure = new ApplicationWaveForm.BertWaveButton();
            this.buttonAmplitude = new ApplicationWaveForm.BertWaveButton();
            this.buttonTime = new ApplicationWaveForm.BertWaveButton();
            this.buttonChBOnOff = new ApplicationWaveForm.BertWaveChButton();
            this.buttonSampling = new ApplicationWaveForm.BertWaveToggleButton();
            this.buttonAutoscale = new ApplicationWaveForm.BertWaveButton();
            this.buttonClearDisplay = new ApplicationWaveForm.BertWaveButton();
            this.buttonMarkerDisplay = new ApplicationWaveForm.BertWaveToggleButton();
            this.buttonSwitchResultArea = new ApplicationWaveForm.BertWaveButton();
            this.setupCompositeHistogram = new ApplicationWaveForm.NoClipChildrentPanel();
            this.pictureRunCalculateAutoscale = new System.Windows.Forms.PictureBox();
            this.buttonRunCalculateAutoScale = new ApplicationWaveForm.BertWaveButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSamplingStatusChB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMagnify)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWaveForm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSamplingStatusChA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSamplingStatusChC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSamplingStatusChD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureAllSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSampling)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureAutoScale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureClear)).BeginInit();
            this.setupTjEstimateHistogramCHD.SuspendLayout();
            this.setupTjEstimateHistogramCHC.SuspendLayout();
            this.setupTjEstimateHistogramCHB.SuspendLayout();
            this.setupTjEstimateHistogramCHA.SuspendLayout();
            this.setupBathtubCHD.SuspendLayout();
            this.setupBathtubCHA.SuspendLayout();
            this.setupBathtubCHC.SuspendLayout();
            this.setupBathtubCHB.SuspendLayout();
            this.setupPjVsFrequency.SuspendLayout();
            this.setupRjpjHistogram.SuspendLayout();
            this.setupDdjVsBit.SuspendLayout();
            this.setupDdjHistogram.SuspendLayout();
            this.setupBathtubNormal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureRunCalculateAutoscale)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureSamplingStatusChB
            // 
            this.pictureSamplingStatusChB.Image = global::ApplicationWaveForm.Properties.Resources.Hold;
            this.pictureSamplingStatusChB.Location = new System.Drawing.Point(480, 64);
            this.pictureSamplingStatusChB.Margin = new System.Windows.Forms.Padding(0);
            this.pictureSamplingStatusChB.Name = "pictureSamplingStatusChB";
            this.pictureSamplingStatusChB.Size = new System.Drawing.Size(64, 14);
            this.pictureSamplingStatusChB.TabIndex = 85;
            this.pictureSamplingStatusChB.TabStop = false;
            // 
            // pictureBoxMagnify
            // 
            this.pictureBoxMagnify.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxMagnify.Image = global::ApplicationWaveForm.Properties.Resources.Icon_Magnify_backcolor;
            this.pictureBoxMagnify.Location = new System.Drawing.Point(630, 287);
            this.pictureBoxMagnify.Name = "pictureBoxMagnify";
            this.pictureBoxMagnify.Size = new System.Drawing.Size(37, 37);
            this.pictureBoxMagnify.TabIndex = 64;
            this.pictureBoxMagnify.TabStop = false;
            this.pictureBoxMagnify.Visible = false;
            this.pictureBoxMagnify.Click += new System.EventHandler(this.pictureBoxMagnify_Click);
            // 
            // pictureBoxWaveForm
            // 
            this.pictureBoxWaveForm.BackColor = System.Drawing.Color.Black;
            this.pictureBoxWaveForm.Location = new System.Drawing.Point(9, 82);
            this.pictureBoxWaveForm.Margin = new System.Windows.Forms.Padding(1);
            this.pictureBoxWaveForm.Name = "pictureBoxWaveForm";
            this.pictureBoxWaveForm.Size = new System.Drawing.Size(665, 497);
            this.pictureBoxWaveForm.TabIndex = 0;
            this.pictureBoxWaveForm.TabStop = false;
            this.pictureBoxWaveForm.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxWaveForm_MouseDown);
            this.pictureBoxWaveForm.MouseLeave += new System.EventHandler(this.pictureBoxWaveForm_MouseLeave);
            this.pictureBoxWaveForm.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBoxWaveForm_MouseMove);
            this.pictureBoxWaveForm.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxWaveForm_MouseUp);
            // 
            // pictureSamplingStatusChA
            // 
            this.pictureSamplingStatusChA.Image = global::ApplicationWaveForm.Properties.Resources.Hold;
            this.pictureSamplingStatusChA.Location = new System.Drawing.Point(414, 64);
            this.pictureSamplingStatusChA.Margin = new System.Windows.Forms.Padding(0);
            this.pictureSamplingStatusChA.Name = "pictureSamplingStatusChA";
            this.pictureSamplingStatusChA.Size = new System.Drawing.Size(64, 14);
            this.pictureSamplingStatusChA.TabIndex = 86;
            this.pictureSamplingStatusChA.TabStop = false;
            // 
            // pictureSamplingStatusChC
            // 
            this.pictureSamplingStatusChC.Image = global::ApplicationWaveForm.Properties.Resources.Hold;
            this.pictureSamplingStatusChC.Location = new System.Drawing.Point(546, 64);
            this.pictureSamplingStatusChC.Margin = new System.Windows.Forms.Padding(0);
            this.pictureSamplingStatusChC.Name = "pictureSamplingStatusChC";
            this.pictureSamplingStatusChC.Size = new System.Drawing.Size(64, 14);
            this.pictureSamplingStatusChC.TabIndex = 87;
            this.pictureSamplingStatusChC.TabStop = false;
            // 
            // pictureSamplingStatusChD
            // 
            this.pictureSamplingStatusChD.Image = global::ApplicationWaveForm.Properties.Resources.Hold;
            this.pictureSamplingStatusChD.Location = new System.Drawing.Point(612, 64);
            this.pictureSamplingStatusChD.Margin = new System.Windows.Forms.Padding(0);
            this.pictureSamplingStatusChD.Name = "pictureSamplingStatusChD";
            this.pictureSamplingStatusChD.Size = new System.Drawing.Size(64, 14);
            this.pictureSamplingStatusChD.TabIndex = 88;
            this.pictureSamplingStatusChD.TabStop = false;
            // 
            // labelControlTarget
            // 
            this.labelControlTarget.BackColor = System.Drawing.Color.Transparent;
            this.labelControlTarget.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelControlTarget.Location = new System.Drawing.Point(341, 27);
            this.labelControlTarget.Margin = new System.Windows.Forms.Padding(0);
            this.labelControlTarget.Name = "labelControlTarget";
            this.labelControlTarget.Size = new System.Drawing.Size(70, 18);
            this.labelControlTarget.TabIndex = 89;
            this.labelControlTarget.Text = "Control Ch";
            this.labelControlTarget.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureAllSelect
            // 
            this.pictureAllSelect.BackColor = System.Drawing.Color.Transparent;
            this.pictureAllSelect.Enabled = false;
            this.pictureAllSelect.Location = new System.Drawing.Point(344, 55);
            this.pictureAllSelect.Name = "pictureAllSelect";
            this.pictureAllSelect.Size = new System.Drawing.Size(13, 13);
            this.pictureAllSelect.TabIndex = 90;
            this.pictureAllSelect.TabStop = false;
            // 
            // pictureSampling
            // 
            this.pictureSampling.BackColor = System.Drawing.Color.Transparent;
            this.pictureSampling.Enabled = false;
            this.pictureSampling.Location = new System.Drawing.Point(681, 62);
            this.pictureSampling.Name = "pictureSampling";
            this.pictureSampling.Size = new System.Drawing.Size(13, 13);
            this.pictureSampling.TabIndex = 91;
            this.pictureSampling.TabStop = false;
            // 
            // pictureAutoScale
            // 
            this.pictureAutoScale.Enabled = false;
            this.pictureAutoScale.Location = new System.Drawing.Point(681, 133);
            this.pictureAutoScale.Name = "pictureAutoScale";
            this.pictureAutoScale.Size = new System.Drawing.Size(13, 13);
            this.pictureAutoScale.TabIndex = 92;
            this.pictureAutoScale.TabStop = false;
            // 
            // pictureClear
            // 
            this.pictureClear.Enabled = false;
            this.pictureClear.Location = new System.Drawing.Point(681, 275);
            this.pictureClear.Name = "pictureClear";
            this.pictureClear.Size = new System.Drawing.Size(13, 13);
            this.pictureClear.TabIndex = 93;
            this.pictureClear.TabStop = false;
            // 
            // myMeasurementAmplitudeTimeFor32Items
            // 
            this.myMeasurementAmplitudeTimeFor32Items.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myMeasurementAmplitudeTimeFor32Items.DisplayResultColumn = Scope.AmplitudeTimeResultColumn.Average;
            this.myMeasurementAmplitudeTimeFor32Items.Location = new System.Drawing.Point(386, 588);
            this.myMeasurementAmplitudeTimeFor32Items.Margin = new System.Windows.Forms.Padding(0);
            this.myMeasurementAmplitudeTimeFor32Items.Name = "myMeasurementAmplitudeTimeFor32Items";
            this.myMeasurementAmplitudeTimeFor32Items.Size = new System.Drawing.Size(89, 93);
            this.myMeasurementAmplitudeTimeFor32Items.TabIndex = 105;
            this.myMeasurementAmplitudeTimeFor32Items.Visible = false;
            // 
            // myMeasurementAmplitudeTimeMaskTestAll
            // 
            this.myMeasurementAmplitudeTimeMaskTestAll.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myMeasurementAmplitudeTimeMaskTestAll.Location = new System.Drawing.Point(253, 637);
            this.myMeasurementAmplitudeTimeMaskTestAll.Margin = new System.Windows.Forms.Padding(0);
            this.myMeasurementAmplitudeTimeMaskTestAll.Name = "myMeasurementAmplitudeTimeMaskTestAll";
            this.myMeasurementAmplitudeTimeMaskTestAll.Size = new System.Drawing.Size(118, 21);
            this.myMeasurementAmplitudeTimeMaskTestAll.TabIndex = 104;
            this.myMeasurementAmplitudeTimeMaskTestAll.Visible = false;
            // 
            // myMeasurementMaskTestAllHalf
            // 
            this.myMeasurementMaskTestAllHalf.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myMeasurementMaskTestAllHalf.Location = new System.Drawing.Point(253, 612);
            this.myMeasurementMaskTestAllHalf.Margin = new System.Windows.Forms.Padding(0);
            this.myMeasurementMaskTestAllHalf.Name = "myMeasurementMaskTestAllHalf";
            this.myMeasurementMaskTestAllHalf.Size = new System.Drawing.Size(118, 24);
            this.myMeasurementMaskTestAllHalf.TabIndex = 103;
            this.myMeasurementMaskTestAllHalf.Visible = false;
            // 
            // myMeasurementMaskTestAll
            // 
            this.myMeasurementMaskTestAll.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myMeasurementMaskTestAll.Location = new System.Drawing.Point(253, 582);
            this.myMeasurementMaskTestAll.Margin = new System.Windows.Forms.Padding(0);
            this.myMeasurementMaskTestAll.Name = "myMeasurementMaskTestAll";
            this.myMeasurementMaskTestAll.Size = new System.Drawing.Size(118, 30);
            this.myMeasurementMaskTestAll.TabIndex = 102;
            this.myMeasurementMaskTestAll.Visible = false;
            // 
            // myInformationView
            // 
            this.myInformationView.BackColor = System.Drawing.Color.Transparent;
            this.myInformationView.Location = new System.Drawing.Point(112, 664);
            this.myInformationView.Margin = new System.Windows.Forms.Padding(0);
            this.myInformationView.Name = "myInformationView";
            this.myInformationView.Size = new System.Drawing.Size(136, 17);
            this.myInformationView.TabIndex = 101;
            this.myInformationView.Visible = false;
            // 
            // myMeasurementAmplitudeTimeMask
            // 
            this.myMeasurementAmplitudeTimeMask.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myMeasurementAmplitudeTimeMask.ChannelColor = System.Drawing.Color.Empty;
            this.myMeasurementAmplitudeTimeMask.CurrentChannel = Scope.Channel.A;
            this.myMeasurementAmplitudeTimeMask.Location = new System.Drawing.Point(112, 636);
            this.myMeasurementAmplitudeTimeMask.Margin = new System.Windows.Forms.Padding(0);
            this.myMeasurementAmplitudeTimeMask.Name = "myMeasurementAmplitudeTimeMask";
            this.myMeasurementAmplitudeTimeMask.Size = new System.Drawing.Size(136, 22);
            this.myMeasurementAmplitudeTimeMask.TabIndex = 100;
            this.myMeasurementAmplitudeTimeMask.Visible = false;
            // 
            // myMeasurementAmplitudeTimeHistogram
            // 
            this.myMeasurementAmplitudeTimeHistogram.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myMeasurementAmplitudeTimeHistogram.ChannelColor = System.Drawing.Color.Empty;
            this.myMeasurementAmplitudeTimeHistogram.CurrentChannel = Scope.Channel.A;
            this.myMeasurementAmplitudeTimeHistogram.Location = new System.Drawing.Point(112, 612);
            this.myMeasurementAmplitudeTimeHistogram.Margin = new System.Windows.Forms.Padding(0);
            this.myMeasurementAmplitudeTimeHistogram.Name = "myMeasurementAmplitudeTimeHistogram";
            this.myMeasurementAmplitudeTimeHistogram.Size = new System.Drawing.Size(136, 24);
            this.myMeasurementAmplitudeTimeHistogram.TabIndex = 99;
            this.myMeasurementAmplitudeTimeHistogram.Visible = false;
            // 
            // myMeasurementMarker
            // 
            this.myMeasurementMarker.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myMeasurementMarker.Location = new System.Drawing.Point(4, 658);
            this.myMeasurementMarker.Margin = new System.Windows.Forms.Padding(0);
            this.myMeasurementMarker.Name = "myMeasurementMarker";
            this.myMeasurementMarker.Size = new System.Drawing.Size(103, 23);
            this.myMeasurementMarker.TabIndex = 98;
            this.myMeasurementMarker.Visible = false;
            // 
            // myMeasurementMaskTest
            // 
            this.myMeasurementMaskTest.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myMeasurementMaskTest.ChannelColor = System.Drawing.Color.Empty;
            this.myMeasurementMaskTest.CurrentChannel = Scope.Channel.A;
            this.myMeasurementMaskTest.Location = new System.Drawing.Point(4, 636);
            this.myMeasurementMaskTest.Margin = new System.Windows.Forms.Padding(0);
            this.myMeasurementMaskTest.Name = "myMeasurementMaskTest";
            this.myMeasurementMaskTest.Size = new System.Drawing.Size(103, 22);
            this.myMeasurementMaskTest.TabIndex = 97;
            this.myMeasurementMaskTest.Visible = false;
            // 
            // myMeasurementHistogram
            // 
            this.myMeasurementHistogram.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myMeasurementHistogram.ChannelColor = System.Drawing.Color.Empty;
            this.myMeasurementHistogram.CurrentChannel = Scope.Channel.A;
            this.myMeasurementHistogram.Location = new System.Drawing.Point(2, 612);
            this.myMeasurementHistogram.Margin = new System.Windows.Forms.Padding(0);
            this.myMeasurementHistogram.Name = "myMeasurementHistogram";
            this.myMeasurementHistogram.Size = new System.Drawing.Size(105, 24);
            this.myMeasurementHistogram.TabIndex = 96;
            this.myMeasurementHistogram.Visible = false;
            // 
            // myMeasurementAmplitudeTime
            // 
            this.myMeasurementAmplitudeTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myMeasurementAmplitudeTime.Location = new System.Drawing.Point(112, 582);
            this.myMeasurementAmplitudeTime.Margin = new System.Windows.Forms.Padding(0);
            this.myMeasurementAmplitudeTime.Name = "myMeasurementAmplitudeTime";
            this.myMeasurementAmplitudeTime.Size = new System.Drawing.Size(136, 30);
            this.myMeasurementAmplitudeTime.TabIndex = 95;
            this.myMeasurementAmplitudeTime.Visible = false;
            // 
            // myMeasurement
            // 
            this.myMeasurement.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myMeasurement.Location = new System.Drawing.Point(4, 582);
            this.myMeasurement.Margin = new System.Windows.Forms.Padding(0);
            this.myMeasurement.Name = "myMeasurement";
            this.myMeasurement.Size = new System.Drawing.Size(103, 30);
            this.myMeasurement.TabIndex = 94;
            this.myMeasurement.Visible = false;
            // 
            // setupTjEstimateHistogramCHD
            // 
            this.setupTjEstimateHistogramCHD.Controls.Add(this.labelTjEstimateHistogramCHD);
            this.setupTjEstimateHistogramCHD.Controls.Add(this.buttonTJEstimateHistogramChDRJPJ);
            this.setupTjEstimateHistogramCHD.Location = new System.Drawing.Point(9, 82);
            this.setupTjEstimateHistogramCHD.Name = "setupTjEstimateHistogramCHD";
            this.setupTjEstimateHistogramCHD.Size = new System.Drawing.Size(665, 46);
            this.setupTjEstimateHistogramCHD.TabIndex = 74;
            this.setupTjEstimateHistogramCHD.Visible = false;
            // 
            // labelTjEstimateHistogramCHD
            // 
            this.labelTjEstimateHistogramCHD.AutoSize = true;
            this.labelTjEstimateHistogramCHD.BackColor = System.Drawing.Color.Transparent;
            this.labelTjEstimateHistogramCHD.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelTjEstimateHistogramCHD.Location = new System.Drawing.Point(7, 14);
            this.labelTjEstimateHistogramCHD.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelTjEstimateHistogramCHD.Name = "labelTjEstimateHistogramCHD";
            this.labelTjEstimateHistogramCHD.Size = new System.Drawing.Size(178, 16);
            this.labelTjEstimateHistogramCHD.TabIndex = 22;
            this.labelTjEstimateHistogramCHD.Text = "Estimated RJ/DJ Histogram";
            // 
            // buttonTJEstimateHistogramChDRJPJ
            // 
            this.buttonTJEstimateHistogramChDRJPJ.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonTJEstimateHistogramChDRJPJ.AutoCheck = false;
            this.buttonTJEstimateHistogramChDRJPJ.BackColor = System.Drawing.Color.Transparent;
            this.buttonTJEstimateHistogramChDRJPJ.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTJEstimateHistogramChDRJPJ.ButtonDownImage")));
            this.buttonTJEstimateHistogramChDRJPJ.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTJEstimateHistogramChDRJPJ.ButtonUpImage")));
            this.buttonTJEstimateHistogramChDRJPJ.Checked = true;
            this.buttonTJEstimateHistogramChDRJPJ.CheckState = System.Windows.Forms.CheckState.Checked;
            this.buttonTJEstimateHistogramChDRJPJ.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTJEstimateHistogramChDRJPJ.DisabledButtonDownImage")));
            this.buttonTJEstimateHistogramChDRJPJ.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTJEstimateHistogramChDRJPJ.DisabledButtonUpImage")));
            this.buttonTJEstimateHistogramChDRJPJ.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonTJEstimateHistogramChDRJPJ.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.buttonTJEstimateHistogramChDRJPJ.ForeColor = System.Drawing.Color.Black;
            this.buttonTJEstimateHistogramChDRJPJ.LEDButtonDownImage = null;
            this.buttonTJEstimateHistogramChDRJPJ.LEDButtonUpImage = null;
            this.buttonTJEstimateHistogramChDRJPJ.Location = new System.Drawing.Point(191, 5);
            this.buttonTJEstimateHistogramChDRJPJ.Name = "buttonTJEstimateHistogramChDRJPJ";
            this.buttonTJEstimateHistogramChDRJPJ.Size = new System.Drawing.Size(79, 35);
            this.buttonTJEstimateHistogramChDRJPJ.TabIndex = 0;
            this.buttonTJEstimateHistogramChDRJPJ.Text = "ON";
            this.buttonTJEstimateHistogramChDRJPJ.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonTJEstimateHistogramChDRJPJ.TextLine2 = null;
            this.buttonTJEstimateHistogramChDRJPJ.UseVisualStyleBackColor = true;
            this.buttonTJEstimateHistogramChDRJPJ.Click += new System.EventHandler(this.buttonEstimatedRJPJHistogram_Click);
            // 
            // setupTjEstimateHistogramCHC
            // 
            this.setupTjEstimateHistogramCHC.Controls.Add(this.labelTjEstimateHistogramCHC);
            this.setupTjEstimateHistogramCHC.Controls.Add(this.buttonTJEstimateHistogramChCRJPJ);
            this.setupTjEstimateHistogramCHC.Location = new System.Drawing.Point(9, 82);
            this.setupTjEstimateHistogramCHC.Name = "setupTjEstimateHistogramCHC";
            this.setupTjEstimateHistogramCHC.Size = new System.Drawing.Size(665, 46);
            this.setupTjEstimateHistogramCHC.TabIndex = 73;
            this.setupTjEstimateHistogramCHC.Visible = false;
            // 
            // labelTjEstimateHistogramCHC
            // 
            this.labelTjEstimateHistogramCHC.AutoSize = true;
            this.labelTjEstimateHistogramCHC.BackColor = System.Drawing.Color.Transparent;
            this.labelTjEstimateHistogramCHC.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelTjEstimateHistogramCHC.Location = new System.Drawing.Point(7, 14);
            this.labelTjEstimateHistogramCHC.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelTjEstimateHistogramCHC.Name = "labelTjEstimateHistogramCHC";
            this.labelTjEstimateHistogramCHC.Size = new System.Drawing.Size(178, 16);
            this.labelTjEstimateHistogramCHC.TabIndex = 22;
            this.labelTjEstimateHistogramCHC.Text = "Estimated RJ/DJ Histogram";
            // 
            // buttonTJEstimateHistogramChCRJPJ
            // 
            this.buttonTJEstimateHistogramChCRJPJ.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonTJEstimateHistogramChCRJPJ.AutoCheck = false;
            this.buttonTJEstimateHistogramChCRJPJ.BackColor = System.Drawing.Color.Transparent;
            this.buttonTJEstimateHistogramChCRJPJ.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTJEstimateHistogramChCRJPJ.ButtonDownImage")));
            this.buttonTJEstimateHistogramChCRJPJ.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTJEstimateHistogramChCRJPJ.ButtonUpImage")));
            this.buttonTJEstimateHistogramChCRJPJ.Checked = true;
            this.buttonTJEstimateHistogramChCRJPJ.CheckState = System.Windows.Forms.CheckState.Checked;
            this.buttonTJEstimateHistogramChCRJPJ.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTJEstimateHistogramChCRJPJ.DisabledButtonDownImage")));
            this.buttonTJEstimateHistogramChCRJPJ.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTJEstimateHistogramChCRJPJ.DisabledButtonUpImage")));
            this.buttonTJEstimateHistogramChCRJPJ.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonTJEstimateHistogramChCRJPJ.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.buttonTJEstimateHistogramChCRJPJ.ForeColor = System.Drawing.Color.Black;
            this.buttonTJEstimateHistogramChCRJPJ.LEDButtonDownImage = null;
            this.buttonTJEstimateHistogramChCRJPJ.LEDButtonUpImage = null;
            this.buttonTJEstimateHistogramChCRJPJ.Location = new System.Drawing.Point(191, 5);
            this.buttonTJEstimateHistogramChCRJPJ.Name = "buttonTJEstimateHistogramChCRJPJ";
            this.buttonTJEstimateHistogramChCRJPJ.Size = new System.Drawing.Size(79, 35);
            this.buttonTJEstimateHistogramChCRJPJ.TabIndex = 0;
            this.buttonTJEstimateHistogramChCRJPJ.Text = "ON";
            this.buttonTJEstimateHistogramChCRJPJ.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonTJEstimateHistogramChCRJPJ.TextLine2 = null;
            this.buttonTJEstimateHistogramChCRJPJ.UseVisualStyleBackColor = true;
            this.buttonTJEstimateHistogramChCRJPJ.Click += new System.EventHandler(this.buttonEstimatedRJPJHistogram_Click);
            // 
            // setupTjEstimateHistogramCHB
            // 
            this.setupTjEstimateHistogramCHB.Controls.Add(this.labelTJEstimateHistogramChB);
            this.setupTjEstimateHistogramCHB.Controls.Add(this.buttonTJEstimateHistogramChBRJPJ);
            this.setupTjEstimateHistogramCHB.Location = new System.Drawing.Point(9, 82);
            this.setupTjEstimateHistogramCHB.Name = "setupTjEstimateHistogramCHB";
            this.setupTjEstimateHistogramCHB.Size = new System.Drawing.Size(665, 46);
            this.setupTjEstimateHistogramCHB.TabIndex = 40;
            this.setupTjEstimateHistogramCHB.Visible = false;
            // 
            // labelTJEstimateHistogramChB
            // 
            this.labelTJEstimateHistogramChB.AutoSize = true;
            this.labelTJEstimateHistogramChB.BackColor = System.Drawing.Color.Transparent;
            this.labelTJEstimateHistogramChB.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelTJEstimateHistogramChB.Location = new System.Drawing.Point(7, 14);
            this.labelTJEstimateHistogramChB.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelTJEstimateHistogramChB.Name = "labelTJEstimateHistogramChB";
            this.labelTJEstimateHistogramChB.Size = new System.Drawing.Size(178, 16);
            this.labelTJEstimateHistogramChB.TabIndex = 22;
            this.labelTJEstimateHistogramChB.Text = "Estimated RJ/DJ Histogram";
            // 
            // buttonTJEstimateHistogramChBRJPJ
            // 
            this.buttonTJEstimateHistogramChBRJPJ.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonTJEstimateHistogramChBRJPJ.AutoCheck = false;
            this.buttonTJEstimateHistogramChBRJPJ.BackColor = System.Drawing.Color.Transparent;
            this.buttonTJEstimateHistogramChBRJPJ.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTJEstimateHistogramChBRJPJ.ButtonDownImage")));
            this.buttonTJEstimateHistogramChBRJPJ.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTJEstimateHistogramChBRJPJ.ButtonUpImage")));
            this.buttonTJEstimateHistogramChBRJPJ.Checked = true;
            this.buttonTJEstimateHistogramChBRJPJ.CheckState = System.Windows.Forms.CheckState.Checked;
            this.buttonTJEstimateHistogramChBRJPJ.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTJEstimateHistogramChBRJPJ.DisabledButtonDownImage")));
            this.buttonTJEstimateHistogramChBRJPJ.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTJEstimateHistogramChBRJPJ.DisabledButtonUpImage")));
            this.buttonTJEstimateHistogramChBRJPJ.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonTJEstimateHistogramChBRJPJ.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.buttonTJEstimateHistogramChBRJPJ.ForeColor = System.Drawing.Color.Black;
            this.buttonTJEstimateHistogramChBRJPJ.LEDButtonDownImage = null;
            this.buttonTJEstimateHistogramChBRJPJ.LEDButtonUpImage = null;
            this.buttonTJEstimateHistogramChBRJPJ.Location = new System.Drawing.Point(191, 5);
            this.buttonTJEstimateHistogramChBRJPJ.Name = "buttonTJEstimateHistogramChBRJPJ";
            this.buttonTJEstimateHistogramChBRJPJ.Size = new System.Drawing.Size(79, 35);
            this.buttonTJEstimateHistogramChBRJPJ.TabIndex = 0;
            this.buttonTJEstimateHistogramChBRJPJ.Text = "ON";
            this.buttonTJEstimateHistogramChBRJPJ.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonTJEstimateHistogramChBRJPJ.TextLine2 = null;
            this.buttonTJEstimateHistogramChBRJPJ.UseVisualStyleBackColor = true;
            this.buttonTJEstimateHistogramChBRJPJ.Click += new System.EventHandler(this.buttonEstimatedRJPJHistogram_Click);
            // 
            // setupTjEstimateHistogramCHA
            // 
            this.setupTjEstimateHistogramCHA.Controls.Add(this.labelTJEstimateHistogramChA);
            this.setupTjEstimateHistogramCHA.Controls.Add(this.buttonTJEstimateHistogramChARJPJ);
            this.setupTjEstimateHistogramCHA.Location = new System.Drawing.Point(9, 82);
            this.setupTjEstimateHistogramCHA.Name = "setupTjEstimateHistogramCHA";
            this.setupTjEstimateHistogramCHA.Size = new System.Drawing.Size(665, 46);
            this.setupTjEstimateHistogramCHA.TabIndex = 39;
            this.setupTjEstimateHistogramCHA.Visible = false;
            // 
            // labelTJEstimateHistogramChA
            // 
            this.labelTJEstimateHistogramChA.AutoSize = true;
            this.labelTJEstimateHistogramChA.BackColor = System.Drawing.Color.Transparent;
            this.labelTJEstimateHistogramChA.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelTJEstimateHistogramChA.Location = new System.Drawing.Point(7, 14);
            this.labelTJEstimateHistogramChA.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelTJEstimateHistogramChA.Name = "labelTJEstimateHistogramChA";
            this.labelTJEstimateHistogramChA.Size = new System.Drawing.Size(178, 16);
            this.labelTJEstimateHistogramChA.TabIndex = 22;
            this.labelTJEstimateHistogramChA.Text = "Estimated RJ/DJ Histogram";
            // 
            // buttonTJEstimateHistogramChARJPJ
            // 
            this.buttonTJEstimateHistogramChARJPJ.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonTJEstimateHistogramChARJPJ.AutoCheck = false;
            this.buttonTJEstimateHistogramChARJPJ.BackColor = System.Drawing.Color.Transparent;
            this.buttonTJEstimateHistogramChARJPJ.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTJEstimateHistogramChARJPJ.ButtonDownImage")));
            this.buttonTJEstimateHistogramChARJPJ.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTJEstimateHistogramChARJPJ.ButtonUpImage")));
            this.buttonTJEstimateHistogramChARJPJ.Checked = true;
            this.buttonTJEstimateHistogramChARJPJ.CheckState = System.Windows.Forms.CheckState.Checked;
            this.buttonTJEstimateHistogramChARJPJ.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTJEstimateHistogramChARJPJ.DisabledButtonDownImage")));
            this.buttonTJEstimateHistogramChARJPJ.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTJEstimateHistogramChARJPJ.DisabledButtonUpImage")));
            this.buttonTJEstimateHistogramChARJPJ.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonTJEstimateHistogramChARJPJ.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.buttonTJEstimateHistogramChARJPJ.ForeColor = System.Drawing.Color.Black;
            this.buttonTJEstimateHistogramChARJPJ.LEDButtonDownImage = null;
            this.buttonTJEstimateHistogramChARJPJ.LEDButtonUpImage = null;
            this.buttonTJEstimateHistogramChARJPJ.Location = new System.Drawing.Point(191, 5);
            this.buttonTJEstimateHistogramChARJPJ.Name = "buttonTJEstimateHistogramChARJPJ";
            this.buttonTJEstimateHistogramChARJPJ.Size = new System.Drawing.Size(79, 35);
            this.buttonTJEstimateHistogramChARJPJ.TabIndex = 0;
            this.buttonTJEstimateHistogramChARJPJ.Text = "ON";
            this.buttonTJEstimateHistogramChARJPJ.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonTJEstimateHistogramChARJPJ.TextLine2 = null;
            this.buttonTJEstimateHistogramChARJPJ.UseVisualStyleBackColor = true;
            this.buttonTJEstimateHistogramChARJPJ.Click += new System.EventHandler(this.buttonEstimatedRJPJHistogram_Click);
            // 
            // buttonToggleTile
            // 
            this.buttonToggleTile.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonToggleTile.AutoCheck = false;
            this.buttonToggleTile.ButtonDownImage = global::ApplicationWaveForm.Properties.Resources.Quad_ButtonDown;
            this.buttonToggleTile.ButtonUpImage = global::ApplicationWaveForm.Properties.Resources.Quad_ButtonUp;
            this.buttonToggleTile.DisabledButtonDownImage = global::ApplicationWaveForm.Properties.Resources.Quad_Disable;
            this.buttonToggleTile.DisabledButtonUpImage = global::ApplicationWaveForm.Properties.Resources.Quad_Disable;
            this.buttonToggleTile.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.buttonToggleTile.LEDButtonDownImage = null;
            this.buttonToggleTile.LEDButtonUpImage = null;
            this.buttonToggleTile.Location = new System.Drawing.Point(678, 518);
            this.buttonToggleTile.Name = "buttonToggleTile";
            this.buttonToggleTile.Size = new System.Drawing.Size(98, 35);
            this.buttonToggleTile.TabIndex = 83;
            this.buttonToggleTile.Text = "Tile";
            this.buttonToggleTile.TextLine2 = null;
            this.buttonToggleTile.UseVisualStyleBackColor = false;
            this.buttonToggleTile.Click += new System.EventHandler(this.buttonToggleTile_Click);
            // 
            // buttonToggleSingle
            // 
            this.buttonToggleSingle.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonToggleSingle.AutoCheck = false;
            this.buttonToggleSingle.ButtonDownImage = global::ApplicationWaveForm.Properties.Resources.Single_ButtonDown;
            this.buttonToggleSingle.ButtonUpImage = global::ApplicationWaveForm.Properties.Resources.Single_ButtonUp;
            this.buttonToggleSingle.DisabledButtonDownImage = global::ApplicationWaveForm.Properties.Resources.Single_Disable;
            this.buttonToggleSingle.DisabledButtonUpImage = global::ApplicationWaveForm.Properties.Resources.Single_Disable;
            this.buttonToggleSingle.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.buttonToggleSingle.LEDButtonDownImage = null;
            this.buttonToggleSingle.LEDButtonUpImage = null;
            this.buttonToggleSingle.Location = new System.Drawing.Point(678, 481);
            this.buttonToggleSingle.Name = "buttonToggleSingle";
            this.buttonToggleSingle.Size = new System.Drawing.Size(98, 35);
            this.buttonToggleSingle.TabIndex = 82;
            this.buttonToggleSingle.Text = "Single";
            this.buttonToggleSingle.TextLine2 = null;
            this.buttonToggleSingle.UseVisualStyleBackColor = false;
            this.buttonToggleSingle.Click += new System.EventHandler(this.buttonToggleSingle_Click);
            // 
            // buttonToggleOverlap
            // 
            this.buttonToggleOverlap.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonToggleOverlap.AutoCheck = false;
            this.buttonToggleOverlap.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonToggleOverlap.ButtonDownImage")));
            this.buttonToggleOverlap.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonToggleOverlap.ButtonUpImage")));
            this.buttonToggleOverlap.DisabledButtonDownImage = global::ApplicationWaveForm.Properties.Resources.Overlap_Disable;
            this.buttonToggleOverlap.DisabledButtonUpImage = global::ApplicationWaveForm.Properties.Resources.Overlap_Disable;
            this.buttonToggleOverlap.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.buttonToggleOverlap.LEDButtonDownImage = null;
            this.buttonToggleOverlap.LEDButtonUpImage = null;
            this.buttonToggleOverlap.Location = new System.Drawing.Point(678, 444);
            this.buttonToggleOverlap.Name = "buttonToggleOverlap";
            this.buttonToggleOverlap.Size = new System.Drawing.Size(98, 35);
            this.buttonToggleOverlap.TabIndex = 81;
            this.buttonToggleOverlap.Text = "Overlap";
            this.buttonToggleOverlap.TextLine2 = null;
            this.buttonToggleOverlap.UseVisualStyleBackColor = false;
            this.buttonToggleOverlap.Click += new System.EventHandler(this.buttonToggleOverlap_Click);
            // 
            // buttonAllSelect
            // 
            this.buttonAllSelect.DisabledButtonUpImage = null;
            this.buttonAllSelect.EnabledButtonDownImage = null;
            this.buttonAllSelect.EnabledButtonUpImage = null;
            this.buttonAllSelect.FlatAppearance.BorderSize = 0;
            this.buttonAllSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAllSelect.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonAllSelect.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonAllSelect.Location = new System.Drawing.Point(341, 45);
            this.buttonAllSelect.Margin = new System.Windows.Forms.Padding(0);
            this.buttonAllSelect.Name = "buttonAllSelect";
            this.buttonAllSelect.Size = new System.Drawing.Size(70, 33);
            this.buttonAllSelect.TabIndex = 80;
            this.buttonAllSelect.Text = "Single";
            this.buttonAllSelect.UseVisualStyleBackColor = true;
            this.buttonAllSelect.Click += new System.EventHandler(this.buttonAllSelect_Click);
            // 
            // buttonChDOnOff
            // 
            this.buttonChDOnOff.BackColor = System.Drawing.Color.Transparent;
            this.buttonChDOnOff.DisabledButtonUpImage = null;
            this.buttonChDOnOff.EnabledButtonDownImage = null;
            this.buttonChDOnOff.EnabledButtonUpImage = null;
            this.buttonChDOnOff.FlatAppearance.BorderSize = 0;
            this.buttonChDOnOff.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonChDOnOff.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonChDOnOff.LineColor = System.Drawing.Color.Magenta;
            this.buttonChDOnOff.Location = new System.Drawing.Point(612, 27);
            this.buttonChDOnOff.Margin = new System.Windows.Forms.Padding(0, 1, 1, 1);
            this.buttonChDOnOff.Name = "buttonChDOnOff";
            this.buttonChDOnOff.Size = new System.Drawing.Size(64, 36);
            this.buttonChDOnOff.TabIndex = 78;
            this.buttonChDOnOff.Text = "Ch D\r\n(            )";
            this.buttonChDOnOff.UseVisualStyleBackColor = false;
            this.buttonChDOnOff.Click += new System.EventHandler(this.buttonChDOnOff_Click);
            // 
            // buttonChCOnOff
            // 
            this.buttonChCOnOff.BackColor = System.Drawing.Color.Transparent;
            this.buttonChCOnOff.DisabledButtonUpImage = null;
            this.buttonChCOnOff.EnabledButtonDownImage = null;
            this.buttonChCOnOff.EnabledButtonUpImage = null;
            this.buttonChCOnOff.FlatAppearance.BorderSize = 0;
            this.buttonChCOnOff.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonChCOnOff.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonChCOnOff.LineColor = System.Drawing.Color.Lime;
            this.buttonChCOnOff.Location = new System.Drawing.Point(546, 27);
            this.buttonChCOnOff.Margin = new System.Windows.Forms.Padding(0, 1, 1, 1);
            this.buttonChCOnOff.Name = "buttonChCOnOff";
            this.buttonChCOnOff.Size = new System.Drawing.Size(64, 36);
            this.buttonChCOnOff.TabIndex = 77;
            this.buttonChCOnOff.Text = "Ch C\r\n(            )";
            this.buttonChCOnOff.UseVisualStyleBackColor = false;
            this.buttonChCOnOff.Click += new System.EventHandler(this.buttonChCOnOff_Click);
            // 
            // setupBathtubCHD
            // 
            this.setupBathtubCHD.Controls.Add(this.buttonBathtubChDTJBer);
            this.setupBathtubCHD.Controls.Add(this.labelBathtubCHD);
            this.setupBathtubCHD.Location = new System.Drawing.Point(9, 82);
            this.setupBathtubCHD.Name = "setupBathtubCHD";
            this.setupBathtubCHD.Size = new System.Drawing.Size(665, 46);
            this.setupBathtubCHD.TabIndex = 70;
            this.setupBathtubCHD.Visible = false;
            // 
            // buttonBathtubChDTJBer
            // 
            this.buttonBathtubChDTJBer.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonBathtubChDTJBer.DisabledButtonUpImage")));
            this.buttonBathtubChDTJBer.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonBathtubChDTJBer.EnabledButtonDownImage")));
            this.buttonBathtubChDTJBer.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonBathtubChDTJBer.EnabledButtonUpImage")));
            this.buttonBathtubChDTJBer.FlatAppearance.BorderSize = 0;
            this.buttonBathtubChDTJBer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBathtubChDTJBer.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonBathtubChDTJBer.ForeColor = System.Drawing.Color.Black;
            this.buttonBathtubChDTJBer.Location = new System.Drawing.Point(156, 6);
            this.buttonBathtubChDTJBer.Margin = new System.Windows.Forms.Padding(3, 35, 3, 0);
            this.buttonBathtubChDTJBer.Name = "buttonBathtubChDTJBer";
            this.buttonBathtubChDTJBer.Size = new System.Drawing.Size(109, 35);
            this.buttonBathtubChDTJBer.TabIndex = 24;
            this.buttonBathtubChDTJBer.Tag = "0";
            this.buttonBathtubChDTJBer.Text = "1.00E-012";
            this.buttonBathtubChDTJBer.UseVisualStyleBackColor = true;
            this.buttonBathtubChDTJBer.Click += new System.EventHandler(this.buttonTJMeasurementBER_Click);
            // 
            // labelBathtubCHD
            // 
            this.labelBathtubCHD.AutoSize = true;
            this.labelBathtubCHD.BackColor = System.Drawing.Color.Transparent;
            this.labelBathtubCHD.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelBathtubCHD.Location = new System.Drawing.Point(7, 14);
            this.labelBathtubCHD.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelBathtubCHD.Name = "labelBathtubCHD";
            this.labelBathtubCHD.Size = new System.Drawing.Size(143, 16);
            this.labelBathtubCHD.TabIndex = 22;
            this.labelBathtubCHD.Text = "TJ Measurement BER";
            // 
            // setupBathtubCHA
            // 
            this.setupBathtubCHA.Controls.Add(this.buttonBathtubChATJBer);
            this.setupBathtubCHA.Controls.Add(this.labelBathtubChA);
            this.setupBathtubCHA.Location = new System.Drawing.Point(9, 82);
            this.setupBathtubCHA.Name = "setupBathtubCHA";
            this.setupBathtubCHA.Size = new System.Drawing.Size(665, 46);
            this.setupBathtubCHA.TabIndex = 41;
            this.setupBathtubCHA.Visible = false;
            // 
            // buttonBathtubChATJBer
            // 
            this.buttonBathtubChATJBer.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonBathtubChATJBer.DisabledButtonUpImage")));
            this.buttonBathtubChATJBer.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonBathtubChATJBer.EnabledButtonDownImage")));
            this.buttonBathtubChATJBer.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonBathtubChATJBer.EnabledButtonUpImage")));
            this.buttonBathtubChATJBer.FlatAppearance.BorderSize = 0;
            this.buttonBathtubChATJBer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBathtubChATJBer.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonBathtubChATJBer.ForeColor = System.Drawing.Color.Black;
            this.buttonBathtubChATJBer.Location = new System.Drawing.Point(156, 6);
            this.buttonBathtubChATJBer.Margin = new System.Windows.Forms.Padding(3, 35, 3, 0);
            this.buttonBathtubChATJBer.Name = "buttonBathtubChATJBer";
            this.buttonBathtubChATJBer.Size = new System.Drawing.Size(109, 35);
            this.buttonBathtubChATJBer.TabIndex = 24;
            this.buttonBathtubChATJBer.Tag = "0";
            this.buttonBathtubChATJBer.Text = "1.00E-012";
            this.buttonBathtubChATJBer.UseVisualStyleBackColor = true;
            this.buttonBathtubChATJBer.Click += new System.EventHandler(this.buttonTJMeasurementBER_Click);
            // 
            // labelBathtubChA
            // 
            this.labelBathtubChA.AutoSize = true;
            this.labelBathtubChA.BackColor = System.Drawing.Color.Transparent;
            this.labelBathtubChA.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelBathtubChA.Location = new System.Drawing.Point(7, 14);
            this.labelBathtubChA.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelBathtubChA.Name = "labelBathtubChA";
            this.labelBathtubChA.Size = new System.Drawing.Size(143, 16);
            this.labelBathtubChA.TabIndex = 22;
            this.labelBathtubChA.Text = "TJ Measurement BER";
            // 
            // setupBathtubCHC
            // 
            this.setupBathtubCHC.Controls.Add(this.buttonBathtubChCTJBer);
            this.setupBathtubCHC.Controls.Add(this.labelBathtubCHC);
            this.setupBathtubCHC.Location = new System.Drawing.Point(9, 82);
            this.setupBathtubCHC.Name = "setupBathtubCHC";
            this.setupBathtubCHC.Size = new System.Drawing.Size(665, 46);
            this.setupBathtubCHC.TabIndex = 69;
            this.setupBathtubCHC.Visible = false;
            // 
            // buttonBathtubChCTJBer
            // 
            this.buttonBathtubChCTJBer.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonBathtubChCTJBer.DisabledButtonUpImage")));
            this.buttonBathtubChCTJBer.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonBathtubChCTJBer.EnabledButtonDownImage")));
            this.buttonBathtubChCTJBer.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonBathtubChCTJBer.EnabledButtonUpImage")));
            this.buttonBathtubChCTJBer.FlatAppearance.BorderSize = 0;
            this.buttonBathtubChCTJBer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBathtubChCTJBer.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonBathtubChCTJBer.ForeColor = System.Drawing.Color.Black;
            this.buttonBathtubChCTJBer.Location = new System.Drawing.Point(156, 6);
            this.buttonBathtubChCTJBer.Margin = new System.Windows.Forms.Padding(3, 35, 3, 0);
            this.buttonBathtubChCTJBer.Name = "buttonBathtubChCTJBer";
            this.buttonBathtubChCTJBer.Size = new System.Drawing.Size(109, 35);
            this.buttonBathtubChCTJBer.TabIndex = 24;
            this.buttonBathtubChCTJBer.Tag = "0";
            this.buttonBathtubChCTJBer.Text = "1.00E-012";
            this.buttonBathtubChCTJBer.UseVisualStyleBackColor = true;
            this.buttonBathtubChCTJBer.Click += new System.EventHandler(this.buttonTJMeasurementBER_Click);
            // 
            // labelBathtubCHC
            // 
            this.labelBathtubCHC.AutoSize = true;
            this.labelBathtubCHC.BackColor = System.Drawing.Color.Transparent;
            this.labelBathtubCHC.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelBathtubCHC.Location = new System.Drawing.Point(7, 14);
            this.labelBathtubCHC.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelBathtubCHC.Name = "labelBathtubCHC";
            this.labelBathtubCHC.Size = new System.Drawing.Size(143, 16);
            this.labelBathtubCHC.TabIndex = 22;
            this.labelBathtubCHC.Text = "TJ Measurement BER";
            // 
            // setupBathtubCHB
            // 
            this.setupBathtubCHB.Controls.Add(this.buttonBathtubChBTJBer);
            this.setupBathtubCHB.Controls.Add(this.labelBathtubChB);
            this.setupBathtubCHB.Location = new System.Drawing.Point(9, 82);
            this.setupBathtubCHB.Name = "setupBathtubCHB";
            this.setupBathtubCHB.Size = new System.Drawing.Size(665, 46);
            this.setupBathtubCHB.TabIndex = 42;
            this.setupBathtubCHB.Visible = false;
            // 
            // buttonBathtubChBTJBer
            // 
            this.buttonBathtubChBTJBer.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonBathtubChBTJBer.DisabledButtonUpImage")));
            this.buttonBathtubChBTJBer.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonBathtubChBTJBer.EnabledButtonDownImage")));
            this.buttonBathtubChBTJBer.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonBathtubChBTJBer.EnabledButtonUpImage")));
            this.buttonBathtubChBTJBer.FlatAppearance.BorderSize = 0;
            this.buttonBathtubChBTJBer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBathtubChBTJBer.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonBathtubChBTJBer.ForeColor = System.Drawing.Color.Black;
            this.buttonBathtubChBTJBer.Location = new System.Drawing.Point(156, 6);
            this.buttonBathtubChBTJBer.Margin = new System.Windows.Forms.Padding(3, 35, 3, 0);
            this.buttonBathtubChBTJBer.Name = "buttonBathtubChBTJBer";
            this.buttonBathtubChBTJBer.Size = new System.Drawing.Size(109, 35);
            this.buttonBathtubChBTJBer.TabIndex = 24;
            this.buttonBathtubChBTJBer.Tag = "0";
            this.buttonBathtubChBTJBer.Text = "1.00E-012";
            this.buttonBathtubChBTJBer.UseVisualStyleBackColor = true;
            this.buttonBathtubChBTJBer.Click += new System.EventHandler(this.buttonTJMeasurementBER_Click);
            // 
            // labelBathtubChB
            // 
            this.labelBathtubChB.AutoSize = true;
            this.labelBathtubChB.BackColor = System.Drawing.Color.Transparent;
            this.labelBathtubChB.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelBathtubChB.Location = new System.Drawing.Point(7, 14);
            this.labelBathtubChB.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelBathtubChB.Name = "labelBathtubChB";
            this.labelBathtubChB.Size = new System.Drawing.Size(143, 16);
            this.labelBathtubChB.TabIndex = 22;
            this.labelBathtubChB.Text = "TJ Measurement BER";
            // 
            // graphActiveArea4
            // 
            this.graphActiveArea4.BackColor = System.Drawing.Color.Black;
            this.graphActiveArea4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.graphActiveArea4.DisabledButtonUpImage = null;
            this.graphActiveArea4.EnabledButtonDownImage = null;
            this.graphActiveArea4.EnabledButtonUpImage = null;
            this.graphActiveArea4.FlatAppearance.BorderSize = 0;
            this.graphActiveArea4.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Black;
            this.graphActiveArea4.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Black;
            this.graphActiveArea4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.graphActiveArea4.ForeColor = System.Drawing.Color.White;
            this.graphActiveArea4.Location = new System.Drawing.Point(277, 264);
            this.graphActiveArea4.Name = "graphActiveArea4";
            this.graphActiveArea4.Size = new System.Drawing.Size(282, 210);
            this.graphActiveArea4.TabIndex = 68;
            this.graphActiveArea4.UseVisualStyleBackColor = false;
            this.graphActiveArea4.Visible = false;
            this.graphActiveArea4.Click += new System.EventHandler(this.GraphJitterClick);
            // 
            // graphActiveArea3
            // 
            this.graphActiveArea3.BackColor = System.Drawing.Color.Black;
            this.graphActiveArea3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.graphActiveArea3.DisabledButtonUpImage = null;
            this.graphActiveArea3.EnabledButtonDownImage = null;
            this.graphActiveArea3.EnabledButtonUpImage = null;
            this.graphActiveArea3.FlatAppearance.BorderSize = 0;
            this.graphActiveArea3.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Black;
            this.graphActiveArea3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Black;
            this.graphActiveArea3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.graphActiveArea3.ForeColor = System.Drawing.Color.White;
            this.graphActiveArea3.Location = new System.Drawing.Point(269, 256);
            this.graphActiveArea3.Name = "graphActiveArea3";
            this.graphActiveArea3.Size = new System.Drawing.Size(282, 210);
            this.graphActiveArea3.TabIndex = 67;
            this.graphActiveArea3.UseVisualStyleBackColor = false;
            this.graphActiveArea3.Visible = false;
            this.graphActiveArea3.Click += new System.EventHandler(this.GraphJitterClick);
            // 
            // graphActiveArea2
            // 
            this.graphActiveArea2.BackColor = System.Drawing.Color.Black;
            this.graphActiveArea2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.graphActiveArea2.DisabledButtonUpImage = null;
            this.graphActiveArea2.EnabledButtonDownImage = null;
            this.graphActiveArea2.EnabledButtonUpImage = null;
            this.graphActiveArea2.FlatAppearance.BorderSize = 0;
            this.graphActiveArea2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Black;
            this.graphActiveArea2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Black;
            this.graphActiveArea2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.graphActiveArea2.ForeColor = System.Drawing.Color.White;
            this.graphActiveArea2.Location = new System.Drawing.Point(261, 248);
            this.graphActiveArea2.Name = "graphActiveArea2";
            this.graphActiveArea2.Size = new System.Drawing.Size(282, 210);
            this.graphActiveArea2.TabIndex = 66;
            this.graphActiveArea2.UseVisualStyleBackColor = false;
            this.graphActiveArea2.Visible = false;
            this.graphActiveArea2.Click += new System.EventHandler(this.GraphJitterClick);
            // 
            // graphActiveArea1
            // 
            this.graphActiveArea1.BackColor = System.Drawing.Color.Black;
            this.graphActiveArea1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.graphActiveArea1.DisabledButtonUpImage = null;
            this.graphActiveArea1.EnabledButtonDownImage = null;
            this.graphActiveArea1.EnabledButtonUpImage = null;
            this.graphActiveArea1.FlatAppearance.BorderSize = 0;
            this.graphActiveArea1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Black;
            this.graphActiveArea1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Black;
            this.graphActiveArea1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.graphActiveArea1.ForeColor = System.Drawing.Color.White;
            this.graphActiveArea1.Location = new System.Drawing.Point(253, 240);
            this.graphActiveArea1.Name = "graphActiveArea1";
            this.graphActiveArea1.Size = new System.Drawing.Size(282, 210);
            this.graphActiveArea1.TabIndex = 65;
            this.graphActiveArea1.UseVisualStyleBackColor = false;
            this.graphActiveArea1.Visible = false;
            this.graphActiveArea1.Click += new System.EventHandler(this.GraphJitterClick);
            // 
            // setupPjVsFrequency
            // 
            this.setupPjVsFrequency.Controls.Add(this.buttonPJCalculate);
            this.setupPjVsFrequency.Location = new System.Drawing.Point(9, 82);
            this.setupPjVsFrequency.Name = "setupPjVsFrequency";
            this.setupPjVsFrequency.Size = new System.Drawing.Size(665, 46);
            this.setupPjVsFrequency.TabIndex = 46;
            this.setupPjVsFrequency.Visible = false;
            // 
            // buttonPJCalculate
            // 
            this.buttonPJCalculate.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonPJCalculate.AutoCheck = false;
            this.buttonPJCalculate.BackColor = System.Drawing.Color.Transparent;
            this.buttonPJCalculate.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonPJCalculate.ButtonDownImage")));
            this.buttonPJCalculate.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonPJCalculate.ButtonUpImage")));
            this.buttonPJCalculate.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonPJCalculate.DisabledButtonDownImage")));
            this.buttonPJCalculate.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonPJCalculate.DisabledButtonUpImage")));
            this.buttonPJCalculate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPJCalculate.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.buttonPJCalculate.ForeColor = System.Drawing.Color.Black;
            this.buttonPJCalculate.LEDButtonDownImage = null;
            this.buttonPJCalculate.LEDButtonUpImage = null;
            this.buttonPJCalculate.Location = new System.Drawing.Point(7, 6);
            this.buttonPJCalculate.Name = "buttonPJCalculate";
            this.buttonPJCalculate.Size = new System.Drawing.Size(79, 35);
            this.buttonPJCalculate.TabIndex = 3;
            this.buttonPJCalculate.Text = "PJ\r\nCalculate";
            this.buttonPJCalculate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonPJCalculate.TextLine2 = null;
            this.buttonPJCalculate.UseVisualStyleBackColor = true;
            this.buttonPJCalculate.Click += new System.EventHandler(this.buttonPJCalculation_Click);
            // 
            // setupRjpjHistogram
            // 
            this.setupRjpjHistogram.Controls.Add(this.labelRJPJHistogram);
            this.setupRjpjHistogram.Controls.Add(this.buttonRJPJHistogramEstimateRJPJ);
            this.setupRjpjHistogram.Location = new System.Drawing.Point(9, 82);
            this.setupRjpjHistogram.Name = "setupRjpjHistogram";
            this.setupRjpjHistogram.Size = new System.Drawing.Size(665, 46);
            this.setupRjpjHistogram.TabIndex = 47;
            this.setupRjpjHistogram.Visible = false;
            // 
            // labelRJPJHistogram
            // 
            this.labelRJPJHistogram.AutoSize = true;
            this.labelRJPJHistogram.BackColor = System.Drawing.Color.Transparent;
            this.labelRJPJHistogram.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelRJPJHistogram.Location = new System.Drawing.Point(7, 14);
            this.labelRJPJHistogram.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelRJPJHistogram.Name = "labelRJPJHistogram";
            this.labelRJPJHistogram.Size = new System.Drawing.Size(178, 16);
            this.labelRJPJHistogram.TabIndex = 22;
            this.labelRJPJHistogram.Text = "Estimated RJ/PJ Histogram";
            // 
            // buttonRJPJHistogramEstimateRJPJ
            // 
            this.buttonRJPJHistogramEstimateRJPJ.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonRJPJHistogramEstimateRJPJ.AutoCheck = false;
            this.buttonRJPJHistogramEstimateRJPJ.BackColor = System.Drawing.Color.Transparent;
            this.buttonRJPJHistogramEstimateRJPJ.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonRJPJHistogramEstimateRJPJ.ButtonDownImage")));
            this.buttonRJPJHistogramEstimateRJPJ.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonRJPJHistogramEstimateRJPJ.ButtonUpImage")));
            this.buttonRJPJHistogramEstimateRJPJ.Checked = true;
            this.buttonRJPJHistogramEstimateRJPJ.CheckState = System.Windows.Forms.CheckState.Checked;
            this.buttonRJPJHistogramEstimateRJPJ.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonRJPJHistogramEstimateRJPJ.DisabledButtonDownImage")));
            this.buttonRJPJHistogramEstimateRJPJ.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonRJPJHistogramEstimateRJPJ.DisabledButtonUpImage")));
            this.buttonRJPJHistogramEstimateRJPJ.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRJPJHistogramEstimateRJPJ.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.buttonRJPJHistogramEstimateRJPJ.ForeColor = System.Drawing.Color.Black;
            this.buttonRJPJHistogramEstimateRJPJ.LEDButtonDownImage = null;
            this.buttonRJPJHistogramEstimateRJPJ.LEDButtonUpImage = null;
            this.buttonRJPJHistogramEstimateRJPJ.Location = new System.Drawing.Point(191, 5);
            this.buttonRJPJHistogramEstimateRJPJ.Name = "buttonRJPJHistogramEstimateRJPJ";
            this.buttonRJPJHistogramEstimateRJPJ.Size = new System.Drawing.Size(79, 35);
            this.buttonRJPJHistogramEstimateRJPJ.TabIndex = 0;
            this.buttonRJPJHistogramEstimateRJPJ.Text = "ON";
            this.buttonRJPJHistogramEstimateRJPJ.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonRJPJHistogramEstimateRJPJ.TextLine2 = null;
            this.buttonRJPJHistogramEstimateRJPJ.UseVisualStyleBackColor = true;
            this.buttonRJPJHistogramEstimateRJPJ.Click += new System.EventHandler(this.buttonEstimatedRJPJHistogram_Click);
            // 
            // setupDdjVsBit
            // 
            this.setupDdjVsBit.Controls.Add(this.buttonDDJvsBitEarliestEdge);
            this.setupDdjVsBit.Controls.Add(this.buttonDDJvsBitLatestEdge);
            this.setupDdjVsBit.Controls.Add(this.buttonDDJvsBitOffsetRight);
            this.setupDdjVsBit.Controls.Add(this.buttonDDJvsBitCenter);
            this.setupDdjVsBit.Controls.Add(this.buttonDDJvsBitOffsetLeft);
            this.setupDdjVsBit.Controls.Add(this.buttonDDJvsBitZoomOut);
            this.setupDdjVsBit.Controls.Add(this.buttonDDJvsBitZoomIn);
            this.setupDdjVsBit.Location = new System.Drawing.Point(9, 82);
            this.setupDdjVsBit.Name = "setupDdjVsBit";
            this.setupDdjVsBit.Size = new System.Drawing.Size(665, 46);
            this.setupDdjVsBit.TabIndex = 45;
            this.setupDdjVsBit.Visible = false;
            // 
            // buttonDDJvsBitEarliestEdge
            // 
            this.buttonDDJvsBitEarliestEdge.CanRepeatingClick = false;
            this.buttonDDJvsBitEarliestEdge.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJvsBitEarliestEdge.DisabledButtonUpImage")));
            this.buttonDDJvsBitEarliestEdge.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJvsBitEarliestEdge.EnabledButtonDownImage")));
            this.buttonDDJvsBitEarliestEdge.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJvsBitEarliestEdge.EnabledButtonUpImage")));
            this.buttonDDJvsBitEarliestEdge.FlatAppearance.BorderSize = 0;
            this.buttonDDJvsBitEarliestEdge.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDDJvsBitEarliestEdge.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonDDJvsBitEarliestEdge.ForeColor = System.Drawing.Color.Black;
            this.buttonDDJvsBitEarliestEdge.Location = new System.Drawing.Point(566, 6);
            this.buttonDDJvsBitEarliestEdge.Margin = new System.Windows.Forms.Padding(3, 10, 13, 0);
            this.buttonDDJvsBitEarliestEdge.Name = "buttonDDJvsBitEarliestEdge";
            this.buttonDDJvsBitEarliestEdge.Size = new System.Drawing.Size(84, 34);
            this.buttonDDJvsBitEarliestEdge.TabIndex = 31;
            this.buttonDDJvsBitEarliestEdge.Text = "Earliest Edge";
            this.buttonDDJvsBitEarliestEdge.UseVisualStyleBackColor = true;
            this.buttonDDJvsBitEarliestEdge.Click += new System.EventHandler(this.buttonDDJvsBitEarliestEdge_Click);
            // 
            // buttonDDJvsBitLatestEdge
            // 
            this.buttonDDJvsBitLatestEdge.CanRepeatingClick = false;
            this.buttonDDJvsBitLatestEdge.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJvsBitLatestEdge.DisabledButtonUpImage")));
            this.buttonDDJvsBitLatestEdge.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJvsBitLatestEdge.EnabledButtonDownImage")));
            this.buttonDDJvsBitLatestEdge.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJvsBitLatestEdge.EnabledButtonUpImage")));
            this.buttonDDJvsBitLatestEdge.FlatAppearance.BorderSize = 0;
            this.buttonDDJvsBitLatestEdge.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDDJvsBitLatestEdge.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonDDJvsBitLatestEdge.ForeColor = System.Drawing.Color.Black;
            this.buttonDDJvsBitLatestEdge.Location = new System.Drawing.Point(474, 6);
            this.buttonDDJvsBitLatestEdge.Margin = new System.Windows.Forms.Padding(3, 10, 13, 0);
            this.buttonDDJvsBitLatestEdge.Name = "buttonDDJvsBitLatestEdge";
            this.buttonDDJvsBitLatestEdge.Size = new System.Drawing.Size(84, 34);
            this.buttonDDJvsBitLatestEdge.TabIndex = 31;
            this.buttonDDJvsBitLatestEdge.Text = "Latest   Edge";
            this.buttonDDJvsBitLatestEdge.UseVisualStyleBackColor = true;
            this.buttonDDJvsBitLatestEdge.Click += new System.EventHandler(this.buttonDDJvsBitLatestEdge_Click);
            // 
            // buttonDDJvsBitOffsetRight
            // 
            this.buttonDDJvsBitOffsetRight.CanRepeatingClick = false;
            this.buttonDDJvsBitOffsetRight.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJvsBitOffsetRight.DisabledButtonUpImage")));
            this.buttonDDJvsBitOffsetRight.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJvsBitOffsetRight.EnabledButtonDownImage")));
            this.buttonDDJvsBitOffsetRight.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJvsBitOffsetRight.EnabledButtonUpImage")));
            this.buttonDDJvsBitOffsetRight.FlatAppearance.BorderSize = 0;
            this.buttonDDJvsBitOffsetRight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDDJvsBitOffsetRight.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonDDJvsBitOffsetRight.ForeColor = System.Drawing.Color.Black;
            this.buttonDDJvsBitOffsetRight.Location = new System.Drawing.Point(382, 6);
            this.buttonDDJvsBitOffsetRight.Margin = new System.Windows.Forms.Padding(3, 10, 13, 0);
            this.buttonDDJvsBitOffsetRight.Name = "buttonDDJvsBitOffsetRight";
            this.buttonDDJvsBitOffsetRight.Size = new System.Drawing.Size(84, 34);
            this.buttonDDJvsBitOffsetRight.TabIndex = 30;
            this.buttonDDJvsBitOffsetRight.Text = "Offset";
            this.buttonDDJvsBitOffsetRight.UseVisualStyleBackColor = true;
            this.buttonDDJvsBitOffsetRight.Click += new System.EventHandler(this.buttonDDJvsBitRightOffset_Click);
            // 
            // buttonDDJvsBitCenter
            // 
            this.buttonDDJvsBitCenter.CanRepeatingClick = false;
            this.buttonDDJvsBitCenter.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJvsBitCenter.DisabledButtonUpImage")));
            this.buttonDDJvsBitCenter.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJvsBitCenter.EnabledButtonDownImage")));
            this.buttonDDJvsBitCenter.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJvsBitCenter.EnabledButtonUpImage")));
            this.buttonDDJvsBitCenter.FlatAppearance.BorderSize = 0;
            this.buttonDDJvsBitCenter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDDJvsBitCenter.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonDDJvsBitCenter.ForeColor = System.Drawing.Color.Black;
            this.buttonDDJvsBitCenter.Location = new System.Drawing.Point(290, 6);
            this.buttonDDJvsBitCenter.Margin = new System.Windows.Forms.Padding(3, 10, 13, 0);
            this.buttonDDJvsBitCenter.Name = "buttonDDJvsBitCenter";
            this.buttonDDJvsBitCenter.Size = new System.Drawing.Size(84, 34);
            this.buttonDDJvsBitCenter.TabIndex = 29;
            this.buttonDDJvsBitCenter.Text = "Center";
            this.buttonDDJvsBitCenter.UseVisualStyleBackColor = true;
            this.buttonDDJvsBitCenter.Click += new System.EventHandler(this.buttonDDJvsBitFullSpan_Click);
            // 
            // buttonDDJvsBitOffsetLeft
            // 
            this.buttonDDJvsBitOffsetLeft.CanRepeatingClick = false;
            this.buttonDDJvsBitOffsetLeft.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJvsBitOffsetLeft.DisabledButtonUpImage")));
            this.buttonDDJvsBitOffsetLeft.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJvsBitOffsetLeft.EnabledButtonDownImage")));
            this.buttonDDJvsBitOffsetLeft.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJvsBitOffsetLeft.EnabledButtonUpImage")));
            this.buttonDDJvsBitOffsetLeft.FlatAppearance.BorderSize = 0;
            this.buttonDDJvsBitOffsetLeft.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDDJvsBitOffsetLeft.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonDDJvsBitOffsetLeft.ForeColor = System.Drawing.Color.Black;
            this.buttonDDJvsBitOffsetLeft.Location = new System.Drawing.Point(198, 6);
            this.buttonDDJvsBitOffsetLeft.Margin = new System.Windows.Forms.Padding(3, 10, 13, 0);
            this.buttonDDJvsBitOffsetLeft.Name = "buttonDDJvsBitOffsetLeft";
            this.buttonDDJvsBitOffsetLeft.Size = new System.Drawing.Size(84, 34);
            this.buttonDDJvsBitOffsetLeft.TabIndex = 28;
            this.buttonDDJvsBitOffsetLeft.Text = "Offset";
            this.buttonDDJvsBitOffsetLeft.UseVisualStyleBackColor = true;
            this.buttonDDJvsBitOffsetLeft.Click += new System.EventHandler(this.buttonDDJvsBitLeftOffset_Click);
            // 
            // buttonDDJvsBitZoomOut
            // 
            this.buttonDDJvsBitZoomOut.CanRepeatingClick = false;
            this.buttonDDJvsBitZoomOut.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJvsBitZoomOut.DisabledButtonUpImage")));
            this.buttonDDJvsBitZoomOut.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJvsBitZoomOut.EnabledButtonDownImage")));
            this.buttonDDJvsBitZoomOut.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJvsBitZoomOut.EnabledButtonUpImage")));
            this.buttonDDJvsBitZoomOut.FlatAppearance.BorderSize = 0;
            this.buttonDDJvsBitZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDDJvsBitZoomOut.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonDDJvsBitZoomOut.ForeColor = System.Drawing.Color.Black;
            this.buttonDDJvsBitZoomOut.Location = new System.Drawing.Point(106, 6);
            this.buttonDDJvsBitZoomOut.Margin = new System.Windows.Forms.Padding(3, 10, 13, 0);
            this.buttonDDJvsBitZoomOut.Name = "buttonDDJvsBitZoomOut";
            this.buttonDDJvsBitZoomOut.Size = new System.Drawing.Size(84, 34);
            this.buttonDDJvsBitZoomOut.TabIndex = 27;
            this.buttonDDJvsBitZoomOut.Text = "Zoom           Out";
            this.buttonDDJvsBitZoomOut.UseVisualStyleBackColor = true;
            this.buttonDDJvsBitZoomOut.Click += new System.EventHandler(this.buttonDDJvsBitZoomOut_Click);
            // 
            // buttonDDJvsBitZoomIn
            // 
            this.buttonDDJvsBitZoomIn.CanRepeatingClick = false;
            this.buttonDDJvsBitZoomIn.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJvsBitZoomIn.DisabledButtonUpImage")));
            this.buttonDDJvsBitZoomIn.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJvsBitZoomIn.EnabledButtonDownImage")));
            this.buttonDDJvsBitZoomIn.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJvsBitZoomIn.EnabledButtonUpImage")));
            this.buttonDDJvsBitZoomIn.FlatAppearance.BorderSize = 0;
            this.buttonDDJvsBitZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDDJvsBitZoomIn.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonDDJvsBitZoomIn.ForeColor = System.Drawing.Color.Black;
            this.buttonDDJvsBitZoomIn.Location = new System.Drawing.Point(13, 6);
            this.buttonDDJvsBitZoomIn.Margin = new System.Windows.Forms.Padding(3, 10, 13, 0);
            this.buttonDDJvsBitZoomIn.Name = "buttonDDJvsBitZoomIn";
            this.buttonDDJvsBitZoomIn.Size = new System.Drawing.Size(85, 34);
            this.buttonDDJvsBitZoomIn.TabIndex = 26;
            this.buttonDDJvsBitZoomIn.Text = "Zoom           In";
            this.buttonDDJvsBitZoomIn.UseVisualStyleBackColor = true;
            this.buttonDDJvsBitZoomIn.Click += new System.EventHandler(this.buttonDDJvsBitZoomIn_Click);
            // 
            // setupDdjHistogram
            // 
            this.setupDdjHistogram.Controls.Add(this.labelDDJHistogramFallEdge);
            this.setupDdjHistogram.Controls.Add(this.buttonDDJHistogramFallEdge);
            this.setupDdjHistogram.Controls.Add(this.labelDDJHistogramRiseEdge);
            this.setupDdjHistogram.Controls.Add(this.buttonDDJHistogramRiseEdge);
            this.setupDdjHistogram.Controls.Add(this.labelDDJHistogramAllEdge);
            this.setupDdjHistogram.Controls.Add(this.buttonDDJHistogramAllEdge);
            this.setupDdjHistogram.Location = new System.Drawing.Point(9, 82);
            this.setupDdjHistogram.Name = "setupDdjHistogram";
            this.setupDdjHistogram.Size = new System.Drawing.Size(665, 46);
            this.setupDdjHistogram.TabIndex = 44;
            // 
            // labelDDJHistogramFallEdge
            // 
            this.labelDDJHistogramFallEdge.AutoSize = true;
            this.labelDDJHistogramFallEdge.BackColor = System.Drawing.Color.Transparent;
            this.labelDDJHistogramFallEdge.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelDDJHistogramFallEdge.Location = new System.Drawing.Point(349, 14);
            this.labelDDJHistogramFallEdge.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelDDJHistogramFallEdge.Name = "labelDDJHistogramFallEdge";
            this.labelDDJHistogramFallEdge.Size = new System.Drawing.Size(74, 16);
            this.labelDDJHistogramFallEdge.TabIndex = 26;
            this.labelDDJHistogramFallEdge.Text = "Fall Edges";
            // 
            // buttonDDJHistogramFallEdge
            // 
            this.buttonDDJHistogramFallEdge.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonDDJHistogramFallEdge.AutoCheck = false;
            this.buttonDDJHistogramFallEdge.BackColor = System.Drawing.Color.Transparent;
            this.buttonDDJHistogramFallEdge.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJHistogramFallEdge.ButtonDownImage")));
            this.buttonDDJHistogramFallEdge.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJHistogramFallEdge.ButtonUpImage")));
            this.buttonDDJHistogramFallEdge.Checked = true;
            this.buttonDDJHistogramFallEdge.CheckState = System.Windows.Forms.CheckState.Checked;
            this.buttonDDJHistogramFallEdge.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJHistogramFallEdge.DisabledButtonDownImage")));
            this.buttonDDJHistogramFallEdge.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJHistogramFallEdge.DisabledButtonUpImage")));
            this.buttonDDJHistogramFallEdge.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDDJHistogramFallEdge.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.buttonDDJHistogramFallEdge.ForeColor = System.Drawing.Color.Black;
            this.buttonDDJHistogramFallEdge.LEDButtonDownImage = null;
            this.buttonDDJHistogramFallEdge.LEDButtonUpImage = null;
            this.buttonDDJHistogramFallEdge.Location = new System.Drawing.Point(426, 5);
            this.buttonDDJHistogramFallEdge.Name = "buttonDDJHistogramFallEdge";
            this.buttonDDJHistogramFallEdge.Size = new System.Drawing.Size(79, 35);
            this.buttonDDJHistogramFallEdge.TabIndex = 25;
            this.buttonDDJHistogramFallEdge.Text = "ON";
            this.buttonDDJHistogramFallEdge.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonDDJHistogramFallEdge.TextLine2 = null;
            this.buttonDDJHistogramFallEdge.UseVisualStyleBackColor = true;
            this.buttonDDJHistogramFallEdge.Click += new System.EventHandler(this.buttonDDJHistogramFallEdge_Click);
            // 
            // labelDDJHistogramRiseEdge
            // 
            this.labelDDJHistogramRiseEdge.AutoSize = true;
            this.labelDDJHistogramRiseEdge.BackColor = System.Drawing.Color.Transparent;
            this.labelDDJHistogramRiseEdge.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelDDJHistogramRiseEdge.Location = new System.Drawing.Point(172, 14);
            this.labelDDJHistogramRiseEdge.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelDDJHistogramRiseEdge.Name = "labelDDJHistogramRiseEdge";
            this.labelDDJHistogramRiseEdge.Size = new System.Drawing.Size(77, 16);
            this.labelDDJHistogramRiseEdge.TabIndex = 24;
            this.labelDDJHistogramRiseEdge.Text = "Rise Edges";
            // 
            // buttonDDJHistogramRiseEdge
            // 
            this.buttonDDJHistogramRiseEdge.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonDDJHistogramRiseEdge.AutoCheck = false;
            this.buttonDDJHistogramRiseEdge.BackColor = System.Drawing.Color.Transparent;
            this.buttonDDJHistogramRiseEdge.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJHistogramRiseEdge.ButtonDownImage")));
            this.buttonDDJHistogramRiseEdge.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJHistogramRiseEdge.ButtonUpImage")));
            this.buttonDDJHistogramRiseEdge.Checked = true;
            this.buttonDDJHistogramRiseEdge.CheckState = System.Windows.Forms.CheckState.Checked;
            this.buttonDDJHistogramRiseEdge.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJHistogramRiseEdge.DisabledButtonDownImage")));
            this.buttonDDJHistogramRiseEdge.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJHistogramRiseEdge.DisabledButtonUpImage")));
            this.buttonDDJHistogramRiseEdge.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDDJHistogramRiseEdge.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.buttonDDJHistogramRiseEdge.ForeColor = System.Drawing.Color.Black;
            this.buttonDDJHistogramRiseEdge.LEDButtonDownImage = null;
            this.buttonDDJHistogramRiseEdge.LEDButtonUpImage = null;
            this.buttonDDJHistogramRiseEdge.Location = new System.Drawing.Point(253, 5);
            this.buttonDDJHistogramRiseEdge.Name = "buttonDDJHistogramRiseEdge";
            this.buttonDDJHistogramRiseEdge.Size = new System.Drawing.Size(79, 35);
            this.buttonDDJHistogramRiseEdge.TabIndex = 23;
            this.buttonDDJHistogramRiseEdge.Text = "ON";
            this.buttonDDJHistogramRiseEdge.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonDDJHistogramRiseEdge.TextLine2 = null;
            this.buttonDDJHistogramRiseEdge.UseVisualStyleBackColor = true;
            this.buttonDDJHistogramRiseEdge.Click += new System.EventHandler(this.buttonDDJHistogramRiseEdge_Click);
            // 
            // labelDDJHistogramAllEdge
            // 
            this.labelDDJHistogramAllEdge.AutoSize = true;
            this.labelDDJHistogramAllEdge.BackColor = System.Drawing.Color.Transparent;
            this.labelDDJHistogramAllEdge.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelDDJHistogramAllEdge.Location = new System.Drawing.Point(7, 14);
            this.labelDDJHistogramAllEdge.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelDDJHistogramAllEdge.Name = "labelDDJHistogramAllEdge";
            this.labelDDJHistogramAllEdge.Size = new System.Drawing.Size(67, 16);
            this.labelDDJHistogramAllEdge.TabIndex = 22;
            this.labelDDJHistogramAllEdge.Text = "All Edges";
            // 
            // buttonDDJHistogramAllEdge
            // 
            this.buttonDDJHistogramAllEdge.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonDDJHistogramAllEdge.AutoCheck = false;
            this.buttonDDJHistogramAllEdge.BackColor = System.Drawing.Color.Transparent;
            this.buttonDDJHistogramAllEdge.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJHistogramAllEdge.ButtonDownImage")));
            this.buttonDDJHistogramAllEdge.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJHistogramAllEdge.ButtonUpImage")));
            this.buttonDDJHistogramAllEdge.Checked = true;
            this.buttonDDJHistogramAllEdge.CheckState = System.Windows.Forms.CheckState.Checked;
            this.buttonDDJHistogramAllEdge.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJHistogramAllEdge.DisabledButtonDownImage")));
            this.buttonDDJHistogramAllEdge.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonDDJHistogramAllEdge.DisabledButtonUpImage")));
            this.buttonDDJHistogramAllEdge.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDDJHistogramAllEdge.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.buttonDDJHistogramAllEdge.ForeColor = System.Drawing.Color.Black;
            this.buttonDDJHistogramAllEdge.LEDButtonDownImage = null;
            this.buttonDDJHistogramAllEdge.LEDButtonUpImage = null;
            this.buttonDDJHistogramAllEdge.Location = new System.Drawing.Point(78, 5);
            this.buttonDDJHistogramAllEdge.Name = "buttonDDJHistogramAllEdge";
            this.buttonDDJHistogramAllEdge.Size = new System.Drawing.Size(79, 35);
            this.buttonDDJHistogramAllEdge.TabIndex = 0;
            this.buttonDDJHistogramAllEdge.Text = "ON";
            this.buttonDDJHistogramAllEdge.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonDDJHistogramAllEdge.TextLine2 = null;
            this.buttonDDJHistogramAllEdge.UseVisualStyleBackColor = true;
            this.buttonDDJHistogramAllEdge.Click += new System.EventHandler(this.buttonDDJHistogramAllEdge_Click);
            // 
            // setupTjHistogram
            // 
            this.setupTjHistogram.Location = new System.Drawing.Point(9, 82);
            this.setupTjHistogram.Name = "setupTjHistogram";
            this.setupTjHistogram.Size = new System.Drawing.Size(665, 46);
            this.setupTjHistogram.TabIndex = 43;
            this.setupTjHistogram.Visible = false;
            // 
            // setupBathtubNormal
            // 
            this.setupBathtubNormal.Controls.Add(this.buttonBathtubNormalTJBer);
            this.setupBathtubNormal.Controls.Add(this.labelBathtubNormal);
            this.setupBathtubNormal.Location = new System.Drawing.Point(9, 82);
            this.setupBathtubNormal.Name = "setupBathtubNormal";
            this.setupBathtubNormal.Size = new System.Drawing.Size(665, 46);
            this.setupBathtubNormal.TabIndex = 43;
            // 
            // buttonBathtubNormalTJBer
            // 
            this.buttonBathtubNormalTJBer.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonBathtubNormalTJBer.DisabledButtonUpImage")));
            this.buttonBathtubNormalTJBer.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonBathtubNormalTJBer.EnabledButtonDownImage")));
            this.buttonBathtubNormalTJBer.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonBathtubNormalTJBer.EnabledButtonUpImage")));
            this.buttonBathtubNormalTJBer.FlatAppearance.BorderSize = 0;
            this.buttonBathtubNormalTJBer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBathtubNormalTJBer.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonBathtubNormalTJBer.ForeColor = System.Drawing.Color.Black;
            this.buttonBathtubNormalTJBer.Location = new System.Drawing.Point(156, 6);
            this.buttonBathtubNormalTJBer.Margin = new System.Windows.Forms.Padding(3, 35, 3, 0);
            this.buttonBathtubNormalTJBer.Name = "buttonBathtubNormalTJBer";
            this.buttonBathtubNormalTJBer.Size = new System.Drawing.Size(109, 35);
            this.buttonBathtubNormalTJBer.TabIndex = 24;
            this.buttonBathtubNormalTJBer.Tag = "0";
            this.buttonBathtubNormalTJBer.Text = "1.00E-012";
            this.buttonBathtubNormalTJBer.UseVisualStyleBackColor = true;
            this.buttonBathtubNormalTJBer.Click += new System.EventHandler(this.buttonTJMeasurementBER_Click);
            // 
            // labelBathtubNormal
            // 
            this.labelBathtubNormal.AutoSize = true;
            this.labelBathtubNormal.BackColor = System.Drawing.Color.Transparent;
            this.labelBathtubNormal.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelBathtubNormal.Location = new System.Drawing.Point(7, 14);
            this.labelBathtubNormal.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelBathtubNormal.Name = "labelBathtubNormal";
            this.labelBathtubNormal.Size = new System.Drawing.Size(143, 16);
            this.labelBathtubNormal.TabIndex = 22;
            this.labelBathtubNormal.Text = "TJ Measurement BER";
            // 
            // buttonGraph
            // 
            this.buttonGraph.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonGraph.AutoCheck = false;
            this.buttonGraph.BackColor = System.Drawing.Color.Transparent;
            this.buttonGraph.ButtonDownImage = global::ApplicationWaveForm.Properties.Resources.Sampling_AutoScale_ClearDisplay_Marker_button_Down;
            this.buttonGraph.ButtonUpImage = global::ApplicationWaveForm.Properties.Resources.Sampling_AutoScale_ClearDisplay_Marker_button_Up;
            this.buttonGraph.DisabledButtonDownImage = null;
            this.buttonGraph.DisabledButtonUpImage = global::ApplicationWaveForm.Properties.Resources.Sampling_AutoScale_ClearDisplay_Marker_button_Up_Disabled;
            this.buttonGraph.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonGraph.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonGraph.LEDButtonDownImage = null;
            this.buttonGraph.LEDButtonUpImage = null;
            this.buttonGraph.Location = new System.Drawing.Point(678, 382);
            this.buttonGraph.Margin = new System.Windows.Forms.Padding(1, 13, 1, 5);
            this.buttonGraph.Name = "buttonGraph";
            this.buttonGraph.Size = new System.Drawing.Size(98, 51);
            this.buttonGraph.TabIndex = 10;
            this.buttonGraph.Text = "Graph";
            this.buttonGraph.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonGraph.TextLine2 = null;
            this.buttonGraph.UseVisualStyleBackColor = false;
            this.buttonGraph.Click += new System.EventHandler(this.buttonGraph_Click);
            // 
            // buttonScaleOffset
            // 
            this.buttonScaleOffset.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonScaleOffset.AutoCheck = false;
            this.buttonScaleOffset.BackColor = System.Drawing.Color.Transparent;
            this.buttonScaleOffset.ButtonDownImage = global::ApplicationWaveForm.Properties.Resources.Sampling_AutoScale_ClearDisplay_Marker_button_Down;
            this.buttonScaleOffset.ButtonUpImage = global::ApplicationWaveForm.Properties.Resources.Sampling_AutoScale_ClearDisplay_Marker_button_Up;
            this.buttonScaleOffset.DisabledButtonDownImage = null;
            this.buttonScaleOffset.DisabledButtonUpImage = global::ApplicationWaveForm.Properties.Resources.Sampling_AutoScale_ClearDisplay_Marker_button_Up_Disabled;
            this.buttonScaleOffset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonScaleOffset.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonScaleOffset.LEDButtonDownImage = null;
            this.buttonScaleOffset.LEDButtonUpImage = null;
            this.buttonScaleOffset.Location = new System.Drawing.Point(678, 311);
            this.buttonScaleOffset.Margin = new System.Windows.Forms.Padding(1, 13, 1, 5);
            this.buttonScaleOffset.Name = "buttonScaleOffset";
            this.buttonScaleOffset.Size = new System.Drawing.Size(98, 51);
            this.buttonScaleOffset.TabIndex = 9;
            this.buttonScaleOffset.Text = "Quick Menu";
            this.buttonScaleOffset.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonScaleOffset.TextLine2 = null;
            this.buttonScaleOffset.UseVisualStyleBackColor = false;
            this.buttonScaleOffset.Click += new System.EventHandler(this.buttonScaleOffset_Click);
            // 
            // buttonHistogram
            // 
            this.buttonHistogram.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonHistogram.AutoCheck = false;
            this.buttonHistogram.BackColor = System.Drawing.Color.Transparent;
            this.buttonHistogram.ButtonDownImage = global::ApplicationWaveForm.Properties.Resources.Sampling_AutoScale_ClearDisplay_Marker_button_Down;
            this.buttonHistogram.ButtonUpImage = global::ApplicationWaveForm.Properties.Resources.Sampling_AutoScale_ClearDisplay_Marker_button_Up;
            this.buttonHistogram.DisabledButtonDownImage = null;
            this.buttonHistogram.DisabledButtonUpImage = global::ApplicationWaveForm.Properties.Resources.Sampling_AutoScale_ClearDisplay_Marker_button_Up_Disabled;
            this.buttonHistogram.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonHistogram.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonHistogram.LEDButtonDownImage = null;
            this.buttonHistogram.LEDButtonUpImage = null;
            this.buttonHistogram.Location = new System.Drawing.Point(678, 582);
            this.buttonHistogram.Margin = new System.Windows.Forms.Padding(1, 13, 1, 5);
            this.buttonHistogram.Name = "buttonHistogram";
            this.buttonHistogram.Size = new System.Drawing.Size(98, 51);
            this.buttonHistogram.TabIndex = 23;
            this.buttonHistogram.Text = "Histogram";
            this.buttonHistogram.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonHistogram.TextLine2 = null;
            this.buttonHistogram.UseVisualStyleBackColor = false;
            this.buttonHistogram.Click += new System.EventHandler(this.buttonHistogramDisplay_Click);
            // 
            // buttonChAOnOff
            // 
            this.buttonChAOnOff.BackColor = System.Drawing.Color.Transparent;
            this.buttonChAOnOff.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonChAOnOff.DisabledButtonUpImage = null;
            this.buttonChAOnOff.EnabledButtonDownImage = null;
            this.buttonChAOnOff.EnabledButtonUpImage = null;
            this.buttonChAOnOff.FlatAppearance.BorderSize = 0;
            this.buttonChAOnOff.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonChAOnOff.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonChAOnOff.LineColor = System.Drawing.Color.Yellow;
            this.buttonChAOnOff.Location = new System.Drawing.Point(414, 27);
            this.buttonChAOnOff.Margin = new System.Windows.Forms.Padding(1, 1, 19, 1);
            this.buttonChAOnOff.Name = "buttonChAOnOff";
            this.buttonChAOnOff.Size = new System.Drawing.Size(64, 36);
            this.buttonChAOnOff.TabIndex = 0;
            this.buttonChAOnOff.Text = "Ch A\r\n(            )";
            this.buttonChAOnOff.UseVisualStyleBackColor = false;
            this.buttonChAOnOff.Click += new System.EventHandler(this.buttonChAOnOff_Click);
            // 
            // buttonSetup
            // 
            this.buttonSetup.BackColor = System.Drawing.Color.Gray;
            this.buttonSetup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonSetup.BackgroundImage")));
            this.buttonSetup.DisabledButtonUpImage = null;
            this.buttonSetup.EnabledButtonDownImage = null;
            this.buttonSetup.EnabledButtonUpImage = null;
            this.buttonSetup.FlatAppearance.BorderSize = 0;
            this.buttonSetup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSetup.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonSetup.Location = new System.Drawing.Point(9, 27);
            this.buttonSetup.Margin = new System.Windows.Forms.Padding(0, 5, 3, 5);
            this.buttonSetup.Name = "buttonSetup";
            this.buttonSetup.Size = new System.Drawing.Size(81, 51);
            this.buttonSetup.TabIndex = 1;
            this.buttonSetup.Text = "Setup";
            this.buttonSetup.UseVisualStyleBackColor = false;
            this.buttonSetup.Click += new System.EventHandler(this.buttonSetup_Click);
            // 
            // buttonMeasure
            // 
            this.buttonMeasure.BackColor = System.Drawing.Color.Transparent;
            this.buttonMeasure.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonMeasure.BackgroundImage")));
            this.buttonMeasure.DisabledButtonUpImage = null;
            this.buttonMeasure.EnabledButtonDownImage = null;
            this.buttonMeasure.EnabledButtonUpImage = null;
            this.buttonMeasure.FlatAppearance.BorderSize = 0;
            this.buttonMeasure.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMeasure.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonMeasure.Location = new System.Drawing.Point(92, 27);
            this.buttonMeasure.Margin = new System.Windows.Forms.Padding(0, 5, 3, 5);
            this.buttonMeasure.Name = "buttonMeasure";
            this.buttonMeasure.Size = new System.Drawing.Size(81, 51);
            this.buttonMeasure.TabIndex = 2;
            this.buttonMeasure.Text = "Measure";
            this.buttonMeasure.UseVisualStyleBackColor = false;
            this.buttonMeasure.Click += new System.EventHandler(this.buttonMeasure_Click);
            // 
            // buttonAmplitude
            // 
            this.buttonAmplitude.BackColor = System.Drawing.Color.Transparent;
            this.buttonAmplitude.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonAmplitude.BackgroundImage")));
            this.buttonAmplitude.DisabledButtonUpImage = null;
            this.buttonAmplitude.EnabledButtonDownImage = null;
            this.buttonAmplitude.EnabledButtonUpImage = null;
            this.buttonAmplitude.FlatAppearance.BorderSize = 0;
            this.buttonAmplitude.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAmplitude.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonAmplitude.Location = new System.Drawing.Point(175, 27);
            this.buttonAmplitude.Margin = new System.Windows.Forms.Padding(0, 5, 3, 5);
            this.buttonAmplitude.Name = "buttonAmplitude";
            this.buttonAmplitude.Size = new System.Drawing.Size(81, 51);
            this.buttonAmplitude.TabIndex = 3;
            this.buttonAmplitude.Text = "Amplitude";
            this.buttonAmplitude.UseVisualStyleBackColor = false;
            this.buttonAmplitude.Click += new System.EventHandler(this.buttonAmplitude_Click);
            // 
            // buttonTime
            // 
            this.buttonTime.BackColor = System.Drawing.Color.Transparent;
            this.buttonTime.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonTime.BackgroundImage")));
            this.buttonTime.DisabledButtonUpImage = null;
            this.buttonTime.EnabledButtonDownImage = null;
            this.buttonTime.EnabledButtonUpImage = null;
            this.buttonTime.FlatAppearance.BorderSize = 0;
            this.buttonTime.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonTime.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonTime.Location = new System.Drawing.Point(258, 27);
            this.buttonTime.Margin = new System.Windows.Forms.Padding(0, 5, 19, 5);
            this.buttonTime.Name = "buttonTime";
            this.buttonTime.Size = new System.Drawing.Size(81, 51);
            this.buttonTime.TabIndex = 4;
            this.buttonTime.Text = "Time";
            this.buttonTime.UseVisualStyleBackColor = false;
            this.buttonTime.Click += new System.EventHandler(this.buttonTime_Click);
            // 
            // buttonChBOnOff
            // 
            this.buttonChBOnOff.BackColor = System.Drawing.Color.Transparent;
            this.buttonChBOnOff.DisabledButtonUpImage = null;
            this.buttonChBOnOff.EnabledButtonDownImage = null;
            this.buttonChBOnOff.EnabledButtonUpImage = null;
            this.buttonChBOnOff.FlatAppearance.BorderSize = 0;
            this.buttonChBOnOff.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonChBOnOff.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonChBOnOff.LineColor = System.Drawing.Color.Cyan;
            this.buttonChBOnOff.Location = new System.Drawing.Point(480, 27);
            this.buttonChBOnOff.Margin = new System.Windows.Forms.Padding(0, 1, 1, 1);
            this.buttonChBOnOff.Name = "buttonChBOnOff";
            this.buttonChBOnOff.Size = new System.Drawing.Size(64, 36);
            this.buttonChBOnOff.TabIndex = 5;
            this.buttonChBOnOff.Text = "Ch B\r\n(            )";
            this.buttonChBOnOff.UseVisualStyleBackColor = false;
            this.buttonChBOnOff.Click += new System.EventHandler(this.buttonChBOnOff_Click);
            // 
            // buttonSampling
            // 
            this.buttonSampling.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonSampling.AutoCheck = false;
            this.buttonSampling.BackColor = System.Drawing.Color.Transparent;
            this.buttonSampling.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonSampling.ButtonDownImage = global::ApplicationWaveForm.Properties.Resources.Sampling_AutoScale_ClearDisplay_Marker_button_Down;
            this.buttonSampling.ButtonUpImage = global::ApplicationWaveForm.Properties.Resources.Sampling_AutoScale_ClearDisplay_Marker_button_Up;
            this.buttonSampling.DisabledButtonDownImage = null;
            this.buttonSampling.DisabledButtonUpImage = global::ApplicationWaveForm.Properties.Resources.Sampling_AutoScale_ClearDisplay_Marker_button_Up_Disabled;
            this.buttonSampling.FlatAppearance.BorderSize = 0;
            this.buttonSampling.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSampling.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonSampling.LEDButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonSampling.LEDButtonDownImage")));
            this.buttonSampling.LEDButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonSampling.LEDButtonUpImage")));
            this.buttonSampling.Location = new System.Drawing.Point(678, 27);
            this.buttonSampling.Margin = new System.Windows.Forms.Padding(1, 1, 1, 5);
            this.buttonSampling.Name = "buttonSampling";
            this.buttonSampling.Size = new System.Drawing.Size(98, 51);
            this.buttonSampling.TabIndex = 6;
            this.buttonSampling.Text = "Sampling";
            this.buttonSampling.TextLine2 = "Hold";
            this.buttonSampling.UseVisualStyleBackColor = false;
            this.buttonSampling.Click += new System.EventHandler(this.buttonSampling_Click);
            // 
            // buttonAutoscale
            // 
            this.buttonAutoscale.BackColor = System.Drawing.Color.Transparent;
            this.buttonAutoscale.DisabledButtonUpImage = global::ApplicationWaveForm.Properties.Resources.Sampling_AutoScale_ClearDisplay_Marker_button_Up_Disabled;
            this.buttonAutoscale.EnabledButtonDownImage = global::ApplicationWaveForm.Properties.Resources.Sampling_AutoScale_ClearDisplay_Marker_button_Down;
            this.buttonAutoscale.EnabledButtonUpImage = global::ApplicationWaveForm.Properties.Resources.Sampling_AutoScale_ClearDisplay_Marker_button_Up;
            this.buttonAutoscale.FlatAppearance.BorderSize = 0;
            this.buttonAutoscale.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAutoscale.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonAutoscale.Location = new System.Drawing.Point(678, 98);
            this.buttonAutoscale.Margin = new System.Windows.Forms.Padding(1, 20, 1, 5);
            this.buttonAutoscale.Name = "buttonAutoscale";
            this.buttonAutoscale.Size = new System.Drawing.Size(98, 51);
            this.buttonAutoscale.TabIndex = 7;
            this.buttonAutoscale.Text = "Auto Scale";
            this.buttonAutoscale.UseVisualStyleBackColor = false;
            this.buttonAutoscale.Click += new System.EventHandler(this.buttonAutoscale_Click);
            // 
            // buttonClearDisplay
            // 
            this.buttonClearDisplay.BackColor = System.Drawing.Color.Transparent;
            this.buttonClearDisplay.DisabledButtonUpImage = global::ApplicationWaveForm.Properties.Resources.Sampling_AutoScale_ClearDisplay_Marker_button_Up_Disabled;
            this.buttonClearDisplay.EnabledButtonDownImage = global::ApplicationWaveForm.Properties.Resources.Sampling_AutoScale_ClearDisplay_Marker_button_Down;
            this.buttonClearDisplay.EnabledButtonUpImage = global::ApplicationWaveForm.Properties.Resources.Sampling_AutoScale_ClearDisplay_Marker_button_Up;
            this.buttonClearDisplay.FlatAppearance.BorderSize = 0;
            this.buttonClearDisplay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonClearDisplay.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonClearDisplay.Location = new System.Drawing.Point(678, 240);
            this.buttonClearDisplay.Margin = new System.Windows.Forms.Padding(1, 37, 1, 5);
            this.buttonClearDisplay.Name = "buttonClearDisplay";
            this.buttonClearDisplay.Size = new System.Drawing.Size(98, 51);
            this.buttonClearDisplay.TabIndex = 8;
            this.buttonClearDisplay.Text = "Clear Display";
            this.buttonClearDisplay.UseVisualStyleBackColor = false;
            this.buttonClearDisplay.Click += new System.EventHandler(this.buttonClearDisplay_Click);
            // 
            // buttonMarkerDisplay
            // 
            this.buttonMarkerDisplay.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonMarkerDisplay.AutoCheck = false;
            this.buttonMarkerDisplay.BackColor = System.Drawing.Color.Transparent;
            this.buttonMarkerDisplay.ButtonDownImage = global::ApplicationWaveForm.Properties.Resources.Sampling_AutoScale_ClearDisplay_Marker_button_Down;
            this.buttonMarkerDisplay.ButtonUpImage = global::ApplicationWaveForm.Properties.Resources.Sampling_AutoScale_ClearDisplay_Marker_button_Up;
            this.buttonMarkerDisplay.DisabledButtonDownImage = null;
            this.buttonMarkerDisplay.DisabledButtonUpImage = global::ApplicationWaveForm.Properties.Resources.Sampling_AutoScale_ClearDisplay_Marker_button_Up_Disabled;
            this.buttonMarkerDisplay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMarkerDisplay.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonMarkerDisplay.LEDButtonDownImage = null;
            this.buttonMarkerDisplay.LEDButtonUpImage = null;
            this.buttonMarkerDisplay.Location = new System.Drawing.Point(678, 636);
            this.buttonMarkerDisplay.Margin = new System.Windows.Forms.Padding(1, 13, 1, 5);
            this.buttonMarkerDisplay.Name = "buttonMarkerDisplay";
            this.buttonMarkerDisplay.Size = new System.Drawing.Size(98, 51);
            this.buttonMarkerDisplay.TabIndex = 15;
            this.buttonMarkerDisplay.Text = "Marker";
            this.buttonMarkerDisplay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonMarkerDisplay.TextLine2 = null;
            this.buttonMarkerDisplay.UseVisualStyleBackColor = false;
            this.buttonMarkerDisplay.Click += new System.EventHandler(this.buttonMarkerDisplay_Click);
            // 
            // buttonSwitchResultArea
            // 
            this.buttonSwitchResultArea.BackColor = System.Drawing.Color.Transparent;
            this.buttonSwitchResultArea.DisabledButtonUpImage = null;
            this.buttonSwitchResultArea.Enabled = false;
            this.buttonSwitchResultArea.EnabledButtonDownImage = null;
            this.buttonSwitchResultArea.EnabledButtonUpImage = null;
            this.buttonSwitchResultArea.FlatAppearance.BorderSize = 0;
            this.buttonSwitchResultArea.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSwitchResultArea.Image = ((System.Drawing.Image)(resources.GetObject("buttonSwitchResultArea.Image")));
            this.buttonSwitchResultArea.Location = new System.Drawing.Point(642, 582);
            this.buttonSwitchResultArea.Name = "buttonSwitchResultArea";
            this.buttonSwitchResultArea.Size = new System.Drawing.Size(35, 105);
            this.buttonSwitchResultArea.TabIndex = 17;
            this.buttonSwitchResultArea.UseVisualStyleBackColor = false;
            this.buttonSwitchResultArea.Click += new System.EventHandler(this.buttonSwitchResultArea_Click);
            // 
            // setupCompositeHistogram
            // 
            this.setupCompositeHistogram.Location = new System.Drawing.Point(9, 82);
            this.setupCompositeHistogram.Name = "setupCompositeHistogram";
            this.setupCompositeHistogram.Size = new System.Drawing.Size(665, 46);
            this.setupCompositeHistogram.TabIndex = 44;
            this.setupCompositeHistogram.Visible = false;
            // 
            // pictureRunCalculateAutoscale
            // 
            this.pictureRunCalculateAutoscale.Enabled = false;
            this.pictureRunCalculateAutoscale.Location = new System.Drawing.Point(681, 204);
            this.pictureRunCalculateAutoscale.Name = "pictureRunCalculateAutoscale";
            this.pictureRunCalculateAutoscale.Size = new System.Drawing.Size(13, 13);
            this.pictureRunCalculateAutoscale.TabIndex = 107;
            this.pictureRunCalculateAutoscale.TabStop = false;
            // 
            // buttonRunCalculateAutoScale
            // 
            this.buttonRunCalculateAutoScale.BackColor = System.Drawing.Color.Transparent;
            this.buttonRunCalculateAutoScale.DisabledButtonUpImage = global::ApplicationWaveForm.Properties.Resources.Sampling_AutoScale_ClearDisplay_Marker_button_Up_Disabled;
            this.buttonRunCalculateAutoScale.EnabledButtonDownImage = global::ApplicationWaveForm.Properties.Resources.Sampling_AutoScale_ClearDisplay_Marker_button_Down;
            this.buttonRunCalculateAutoScale.EnabledButtonUpImage = global::ApplicationWaveForm.Properties.Resources.Sampling_AutoScale_ClearDisplay_Marker_button_Up;
            this.buttonRunCalculateAutoScale.FlatAppearance.BorderSize = 0;
            this.buttonRunCalculateAutoScale.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRunCalculateAutoScale.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonRunCalculateAutoScale.Location = new System.Drawing.Point(678, 169);
            this.buttonRunCalculateAutoScale.Margin = new System.Windows.Forms.Padding(1, 20, 1, 5);
            this.buttonRunCalculateAutoScale.Name = "buttonRunCalculateAutoScale";
            this.buttonRunCalculateAutoScale.Size = new System.Drawing.Size(98, 51);
            this.buttonRunCalculateAutoScale.TabIndex = 106;
            this.buttonRunCalculateAutoScale.Text = "Auto Scale +\r\nCalculate +\r\nSampling";
            this.buttonRunCalculateAutoScale.UseVisualStyleBackColor = false;
            this.buttonRunCalculateAutoScale.Click += new System.EventHandler(this.buttonRunCalculateAutoScale_Click);
            // 
            // WaveFormResult
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.ClientSize = new System.Drawing.Size(788, 690);
            this.ControlBox = false;
            this.Controls.Add(this.pictureRunCalculateAutoscale);
            this.Controls.Add(this.buttonRunCalculateAutoScale);
            this.Controls.Add(this.myMeasurementAmplitudeTimeFor32Items);
            this.Controls.Add(this.myMeasurementAmplitudeTimeMaskTestAll);
            this.Controls.Add(this.myMeasurementMaskTestAllHalf);
            this.Controls.Add(this.myMeasurementMaskTestAll);
            this.Controls.Add(this.myInformationView);
            this.Controls.Add(this.myMeasurementAmplitudeTimeMask);
            this.Controls.Add(this.myMeasurementAmplitudeTimeHistogram);
            this.Controls.Add(this.myMeasurementMarker);
            this.Controls.Add(this.myMeasurementMaskTest);
            this.Controls.Add(this.myMeasurementHistogram);
            this.Controls.Add(this.myMeasurementAmplitudeTime);
            this.Controls.Add(this.myMeasurement);
            this.Controls.Add(this.pictureClear);
            this.Controls.Add(this.pictureAutoScale);
            this.Controls.Add(this.pictureSampling);
            this.Controls.Add(this.pictureAllSelect);
            this.Controls.Add(this.labelControlTarget);
            this.Controls.Add(this.pictureSamplingStatusChD);
            this.Controls.Add(this.pictureSamplingStatusChC);
            this.Controls.Add(this.pictureSamplingStatusChA);
            this.Controls.Add(this.pictureSamplingStatusChB);
            this.Controls.Add(this.setupTjEstimateHistogramCHD);
            this.Controls.Add(this.setupTjEstimateHistogramCHC);
            this.Controls.Add(this.setupTjEstimateHistogramCHB);
            this.Controls.Add(this.setupTjEstimateHistogramCHA);
            this.Controls.Add(this.buttonToggleTile);
            this.Controls.Add(this.buttonToggleSingle);
            this.Controls.Add(this.buttonToggleOverlap);
            this.Controls.Add(this.buttonAllSelect);
            this.Controls.Add(this.buttonChDOnOff);
            this.Controls.Add(this.buttonChCOnOff);
            this.Controls.Add(this.setupBathtubCHD);
            this.Controls.Add(this.setupBathtubCHA);
            this.Controls.Add(this.setupBathtubCHC);
            this.Controls.Add(this.setupBathtubCHB);
            this.Controls.Add(this.graphActiveArea4);
            this.Controls.Add(this.graphActiveArea3);
            this.Controls.Add(this.graphActiveArea2);
            this.Controls.Add(this.graphActiveArea1);
            this.Controls.Add(this.setupPjVsFrequency);
            this.Controls.Add(this.setupRjpjHistogram);
            this.Controls.Add(this.setupDdjVsBit);
            this.Controls.Add(this.setupDdjHistogram);
            this.Controls.Add(this.pictureBoxMagnify);
            this.Controls.Add(this.setupTjHistogram);
            this.Controls.Add(this.setupBathtubNormal);
            this.Controls.Add(this.buttonGraph);
            this.Controls.Add(this.buttonScaleOffset);
            this.Controls.Add(this.buttonHistogram);
            this.Controls.Add(this.buttonChAOnOff);
            this.Controls.Add(this.buttonSetup);
            this.Controls.Add(this.buttonMeasure);
            this.Controls.Add(this.buttonAmplitude);
            this.Controls.Add(this.buttonTime);
            this.Controls.Add(this.buttonChBOnOff);
            this.Controls.Add(this.buttonSampling);
            this.Controls.Add(this.buttonAutoscale);
            this.Controls.Add(this.buttonClearDisplay);
            this.Controls.Add(this.buttonMarkerDisplay);
            this.Controls.Add(this.buttonSwitchResultArea);
            this.Controls.Add(this.setupCompositeHistogram);
            this.Controls.Add(this.pictureBoxWaveForm);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(788, 690);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(788, 690);
            this.Name = "WaveFormResult";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Scope";
            this.LocationChanged += new System.EventHandler(this.WaveFormResult_LocationChanged);
            this.VisibleChanged += new System.EventHandler(this.WaveFormResult_VisibleChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WaveFormResult_Key);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.WaveFormResult_Key);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.WaveFormResult_MouseClick);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.WaveFormResult_MouseDoubleClick);
            ((System.ComponentModel.ISupportInitialize)(this.pictureSamplingStatusChB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMagnify)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWaveForm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSamplingStatusChA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSamplingStatusChC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSamplingStatusChD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureAllSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSampling)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureAutoScale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureClear)).EndInit();
            this.setupTjEstimateHistogramCHD.ResumeLayout(false);
            this.setupTjEstimateHistogramCHD.PerformLayout();
            this.setupTjEstimateHistogramCHC.ResumeLayout(false);
            this.setupTjEstimateHistogramCHC.PerformLayout();
            this.setupTjEstimateHistogramCHB.ResumeLayout(false);
            this.setupTjEstimateHistogramCHB.PerformLayout();
            this.setupTjEstimateHistogramCHA.ResumeLayout(false);
            this.setupTjEstimateHistogramCHA.PerformLayout();
            this.setupBathtubCHD.ResumeLayout(false);
            this.setupBathtubCHD.PerformLayout();
            this.setupBathtubCHA.ResumeLayout(false);
            this.setupBathtubCHA.PerformLayout();
            this.setupBathtubCHC.ResumeLayout(false);
            this.setupBathtubCHC.PerformLayout();
            this.setupBathtubCHB.ResumeLayout(false);
            this.setupBathtubCHB.PerformLayout();
            this.setupPjVsFrequency.ResumeLayout(false);
            this.setupRjpjHistogram.ResumeLayout(false);
            this.setupRjpjHistogram.PerformLayout();
            this.setupDdjVsBit.ResumeLayout(false);
            this.setupDdjHistogram.ResumeLayout(false);
            this.setupDdjHistogram.PerformLayout();
            this.setupBathtubNormal.ResumeLayout(false);
            this.setupBathtubNormal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureRunCalculateAutoscale)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
