namespace ApplicationWaveForm
{
    partial class ExternalCRUControl
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 구성 요소 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExternalCRUControl));
            this.labelThrough = new System.Windows.Forms.Label();
            this.labelCRUMode = new System.Windows.Forms.Label();
            this.buttonCRUMode = new ApplicationWaveForm.BertWaveSelectButton();
            this.panelRecoveryMode = new ApplicationWaveForm.NoClipChildrentPanel();
            this.buttonAutoRelock = new ApplicationWaveForm.BertWavePanelToggleButton();
            this.labelAutoRelock = new System.Windows.Forms.Label();
            this.buttonRelock = new ApplicationWaveForm.BertWavePanelButton();
            this.buttonCRULoopBandwidth = new ApplicationWaveForm.BertWaveSelectButton();
            this.buttonCRURate = new ApplicationWaveForm.BertWaveSelectButton();
            this.labelLockStatusData = new System.Windows.Forms.Label();
            this.labelLockStatus = new System.Windows.Forms.Label();
            this.labelCRULoopBandwidth = new System.Windows.Forms.Label();
            this.labelCRULock = new System.Windows.Forms.Label();
            this.textCRURate = new ApplicationWaveForm.BertWaveTextBox();
            this.labelCRURateUnit = new System.Windows.Forms.Label();
            this.labelCRURate = new System.Windows.Forms.Label();
            this.labelClockRecovery = new System.Windows.Forms.Label();
            this.panelThroughMode = new ApplicationWaveForm.NoClipChildrentPanel();
            this.labelOutputClkRateData = new System.Windows.Forms.Label();
            this.labelOutputClkRateUnit = new System.Windows.Forms.Label();
            this.labelOutputClkRate = new System.Windows.Forms.Label();
            this.buttonLogOutput = new ApplicationWaveForm.BertWavePanelButton();
            this.labelLogOutput = new System.Windows.Forms.Label();
            this.panelRecoveryMode.SuspendLayout();
            this.panelThroughMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelThrough
            // 
            this.labelThrough.BackColor = System.Drawing.Color.Transparent;
            this.labelThrough.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelThrough.ForeColor = System.Drawing.Color.Blue;
            this.labelThrough.Location = new System.Drawing.Point(161, 55);
            this.labelThrough.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelThrough.Name = "labelThrough";
            this.labelThrough.Size = new System.Drawing.Size(206, 41);
            this.labelThrough.TabIndex = 72;
            this.labelThrough.Text = "Please input clock signal (0.1 GHz - 3.625 GHz)";
            this.labelThrough.Visible = false;
            // 
            // labelCRUMode
            // 
            this.labelCRUMode.BackColor = System.Drawing.Color.Transparent;
            this.labelCRUMode.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelCRUMode.Location = new System.Drawing.Point(20, 19);
            this.labelCRUMode.Margin = new System.Windows.Forms.Padding(15, 10, 3, 0);
            this.labelCRUMode.Name = "labelCRUMode";
            this.labelCRUMode.Size = new System.Drawing.Size(130, 35);
            this.labelCRUMode.TabIndex = 70;
            this.labelCRUMode.Text = "Operation Mode";
            this.labelCRUMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonCRUMode
            // 
            this.buttonCRUMode.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonCRUMode.DisabledButtonUpImage")));
            this.buttonCRUMode.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonCRUMode.EnabledButtonDownImage")));
            this.buttonCRUMode.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonCRUMode.EnabledButtonUpImage")));
            this.buttonCRUMode.FlatAppearance.BorderSize = 0;
            this.buttonCRUMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCRUMode.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonCRUMode.ForeColor = System.Drawing.Color.Black;
            this.buttonCRUMode.Location = new System.Drawing.Point(171, 18);
            this.buttonCRUMode.Name = "buttonCRUMode";
            this.buttonCRUMode.Size = new System.Drawing.Size(120, 35);
            this.buttonCRUMode.TabIndex = 73;
            this.buttonCRUMode.Tag = "0";
            this.buttonCRUMode.Text = "Off";
            this.buttonCRUMode.UseVisualStyleBackColor = true;
            this.buttonCRUMode.Click += new System.EventHandler(this.buttonCRUMode_Click);
            this.buttonCRUMode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.buttonCRUMode_Click);
            // 
            // panelRecoveryMode
            // 
            this.panelRecoveryMode.Controls.Add(this.buttonAutoRelock);
            this.panelRecoveryMode.Controls.Add(this.labelAutoRelock);
            this.panelRecoveryMode.Controls.Add(this.buttonRelock);
            this.panelRecoveryMode.Controls.Add(this.buttonCRULoopBandwidth);
            this.panelRecoveryMode.Controls.Add(this.buttonCRURate);
            this.panelRecoveryMode.Controls.Add(this.labelLockStatusData);
            this.panelRecoveryMode.Controls.Add(this.labelLockStatus);
            this.panelRecoveryMode.Controls.Add(this.labelCRULoopBandwidth);
            this.panelRecoveryMode.Controls.Add(this.labelCRULock);
            this.panelRecoveryMode.Controls.Add(this.textCRURate);
            this.panelRecoveryMode.Controls.Add(this.labelCRURateUnit);
            this.panelRecoveryMode.Controls.Add(this.labelCRURate);
            this.panelRecoveryMode.Controls.Add(this.labelClockRecovery);
            this.panelRecoveryMode.Location = new System.Drawing.Point(-2, 89);
            this.panelRecoveryMode.Name = "panelRecoveryMode";
            this.panelRecoveryMode.Size = new System.Drawing.Size(384, 339);
            this.panelRecoveryMode.TabIndex = 71;
            // 
            // buttonAutoRelock
            // 
            this.buttonAutoRelock.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonAutoRelock.AutoCheck = false;
            this.buttonAutoRelock.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonAutoRelock.ButtonDownImage")));
            this.buttonAutoRelock.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonAutoRelock.ButtonUpImage")));
            this.buttonAutoRelock.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonAutoRelock.DisabledButtonDownImage")));
            this.buttonAutoRelock.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonAutoRelock.DisabledButtonUpImage")));
            this.buttonAutoRelock.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonAutoRelock.LEDButtonDownImage = null;
            this.buttonAutoRelock.LEDButtonUpImage = null;
            this.buttonAutoRelock.Location = new System.Drawing.Point(171, 290);
            this.buttonAutoRelock.Name = "buttonAutoRelock";
            this.buttonAutoRelock.Size = new System.Drawing.Size(120, 35);
            this.buttonAutoRelock.TabIndex = 144;
            this.buttonAutoRelock.Text = "Off";
            this.buttonAutoRelock.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonAutoRelock.TextLine2 = null;
            this.buttonAutoRelock.UseVisualStyleBackColor = false;
            this.buttonAutoRelock.Click += new System.EventHandler(this.buttonAutoRelock_Click);
            // 
            // labelAutoRelock
            // 
            this.labelAutoRelock.BackColor = System.Drawing.Color.Transparent;
            this.labelAutoRelock.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelAutoRelock.Location = new System.Drawing.Point(50, 290);
            this.labelAutoRelock.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelAutoRelock.Name = "labelAutoRelock";
            this.labelAutoRelock.Size = new System.Drawing.Size(130, 35);
            this.labelAutoRelock.TabIndex = 73;
            this.labelAutoRelock.Text = "Auto Relock";
            this.labelAutoRelock.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonRelock
            // 
            this.buttonRelock.CanRepeatingClick = false;
            this.buttonRelock.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonRelock.DisabledButtonUpImage")));
            this.buttonRelock.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonRelock.EnabledButtonDownImage")));
            this.buttonRelock.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonRelock.EnabledButtonUpImage")));
            this.buttonRelock.FlatAppearance.BorderSize = 0;
            this.buttonRelock.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRelock.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonRelock.ForeColor = System.Drawing.Color.Black;
            this.buttonRelock.Location = new System.Drawing.Point(171, 240);
            this.buttonRelock.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.buttonRelock.Name = "buttonRelock";
            this.buttonRelock.Size = new System.Drawing.Size(120, 35);
            this.buttonRelock.TabIndex = 72;
            this.buttonRelock.Text = "Relock";
            this.buttonRelock.UseVisualStyleBackColor = true;
            this.buttonRelock.Click += new System.EventHandler(this.buttonRelock_Click);
            // 
            // buttonCRULoopBandwidth
            // 
            this.buttonCRULoopBandwidth.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonCRULoopBandwidth.DisabledButtonUpImage")));
            this.buttonCRULoopBandwidth.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonCRULoopBandwidth.EnabledButtonDownImage")));
            this.buttonCRULoopBandwidth.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonCRULoopBandwidth.EnabledButtonUpImage")));
            this.buttonCRULoopBandwidth.FlatAppearance.BorderSize = 0;
            this.buttonCRULoopBandwidth.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCRULoopBandwidth.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonCRULoopBandwidth.ForeColor = System.Drawing.Color.Black;
            this.buttonCRULoopBandwidth.Location = new System.Drawing.Point(171, 190);
            this.buttonCRULoopBandwidth.Name = "buttonCRULoopBandwidth";
            this.buttonCRULoopBandwidth.Size = new System.Drawing.Size(120, 35);
            this.buttonCRULoopBandwidth.TabIndex = 71;
            this.buttonCRULoopBandwidth.Tag = "0";
            this.buttonCRULoopBandwidth.Text = "4 MHz";
            this.buttonCRULoopBandwidth.UseVisualStyleBackColor = true;
            this.buttonCRULoopBandwidth.Click += new System.EventHandler(this.buttonCRULoopBandwidth_Click);
            this.buttonCRULoopBandwidth.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonCRULoopBandwidth_MouseClick);
            // 
            // buttonCRURate
            // 
            this.buttonCRURate.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonCRURate.DisabledButtonUpImage")));
            this.buttonCRURate.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonCRURate.EnabledButtonDownImage")));
            this.buttonCRURate.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonCRURate.EnabledButtonUpImage")));
            this.buttonCRURate.FlatAppearance.BorderSize = 0;
            this.buttonCRURate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCRURate.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonCRURate.ForeColor = System.Drawing.Color.Black;
            this.buttonCRURate.Location = new System.Drawing.Point(171, 80);
            this.buttonCRURate.Name = "buttonCRURate";
            this.buttonCRURate.Size = new System.Drawing.Size(160, 35);
            this.buttonCRURate.TabIndex = 70;
            this.buttonCRURate.Tag = "0";
            this.buttonCRURate.Text = "Variale-26G";
            this.buttonCRURate.UseVisualStyleBackColor = true;
            this.buttonCRURate.Click += new System.EventHandler(this.buttonCRURate_Click);
            // 
            // labelLockStatusData
            // 
            this.labelLockStatusData.BackColor = System.Drawing.Color.Transparent;
            this.labelLockStatusData.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelLockStatusData.Location = new System.Drawing.Point(207, 40);
            this.labelLockStatusData.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelLockStatusData.Name = "labelLockStatusData";
            this.labelLockStatusData.Size = new System.Drawing.Size(126, 35);
            this.labelLockStatusData.TabIndex = 69;
            this.labelLockStatusData.Text = "Unlock";
            this.labelLockStatusData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLockStatus
            // 
            this.labelLockStatus.BackColor = System.Drawing.Color.Transparent;
            this.labelLockStatus.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelLockStatus.Location = new System.Drawing.Point(50, 40);
            this.labelLockStatus.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelLockStatus.Name = "labelLockStatus";
            this.labelLockStatus.Size = new System.Drawing.Size(130, 35);
            this.labelLockStatus.TabIndex = 68;
            this.labelLockStatus.Text = "Lock Status";
            this.labelLockStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCRULoopBandwidth
            // 
            this.labelCRULoopBandwidth.BackColor = System.Drawing.Color.Transparent;
            this.labelCRULoopBandwidth.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelCRULoopBandwidth.Location = new System.Drawing.Point(50, 190);
            this.labelCRULoopBandwidth.Margin = new System.Windows.Forms.Padding(15, 3, 3, 0);
            this.labelCRULoopBandwidth.Name = "labelCRULoopBandwidth";
            this.labelCRULoopBandwidth.Size = new System.Drawing.Size(130, 35);
            this.labelCRULoopBandwidth.TabIndex = 65;
            this.labelCRULoopBandwidth.Text = "CRU Loop BW";
            this.labelCRULoopBandwidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCRULock
            // 
            this.labelCRULock.BackColor = System.Drawing.Color.Transparent;
            this.labelCRULock.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelCRULock.Location = new System.Drawing.Point(50, 240);
            this.labelCRULock.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelCRULock.Name = "labelCRULock";
            this.labelCRULock.Size = new System.Drawing.Size(130, 35);
            this.labelCRULock.TabIndex = 64;
            this.labelCRULock.Text = "CRU Lock";
            this.labelCRULock.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textCRURate
            // 
            this.textCRURate.BackColor = System.Drawing.Color.White;
            this.textCRURate.Cursor = System.Windows.Forms.Cursors.Default;
            this.textCRURate.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textCRURate.Highlight = false;
            this.textCRURate.Location = new System.Drawing.Point(194, 130);
            this.textCRURate.Name = "textCRURate";
            this.textCRURate.Size = new System.Drawing.Size(120, 35);
            this.textCRURate.TabIndex = 57;
            this.textCRURate.Text = "25000000";
            this.textCRURate.Click += new System.EventHandler(this.textCRURate_Click);
            // 
            // labelCRURateUnit
            // 
            this.labelCRURateUnit.BackColor = System.Drawing.Color.Transparent;
            this.labelCRURateUnit.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelCRURateUnit.Location = new System.Drawing.Point(317, 130);
            this.labelCRURateUnit.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelCRURateUnit.Name = "labelCRURateUnit";
            this.labelCRURateUnit.Size = new System.Drawing.Size(47, 35);
            this.labelCRURateUnit.TabIndex = 56;
            this.labelCRURateUnit.Text = "kbaud";
            this.labelCRURateUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCRURate
            // 
            this.labelCRURate.BackColor = System.Drawing.Color.Transparent;
            this.labelCRURate.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelCRURate.Location = new System.Drawing.Point(50, 80);
            this.labelCRURate.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelCRURate.Name = "labelCRURate";
            this.labelCRURate.Size = new System.Drawing.Size(130, 35);
            this.labelCRURate.TabIndex = 55;
            this.labelCRURate.Text = "Operation Rate";
            this.labelCRURate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelClockRecovery
            // 
            this.labelClockRecovery.AutoSize = true;
            this.labelClockRecovery.BackColor = System.Drawing.Color.Transparent;
            this.labelClockRecovery.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelClockRecovery.Location = new System.Drawing.Point(21, 13);
            this.labelClockRecovery.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.labelClockRecovery.Name = "labelClockRecovery";
            this.labelClockRecovery.Size = new System.Drawing.Size(120, 18);
            this.labelClockRecovery.TabIndex = 46;
            this.labelClockRecovery.Text = "Clock Recovery";
            // 
            // panelThroughMode
            // 
            this.panelThroughMode.Controls.Add(this.labelOutputClkRateData);
            this.panelThroughMode.Controls.Add(this.labelOutputClkRateUnit);
            this.panelThroughMode.Controls.Add(this.labelOutputClkRate);
            this.panelThroughMode.Location = new System.Drawing.Point(0, 453);
            this.panelThroughMode.Name = "panelThroughMode";
            this.panelThroughMode.Size = new System.Drawing.Size(384, 68);
            this.panelThroughMode.TabIndex = 74;
            // 
            // labelOutputClkRateData
            // 
            this.labelOutputClkRateData.BackColor = System.Drawing.Color.Transparent;
            this.labelOutputClkRateData.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelOutputClkRateData.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelOutputClkRateData.Location = new System.Drawing.Point(171, 11);
            this.labelOutputClkRateData.Margin = new System.Windows.Forms.Padding(8);
            this.labelOutputClkRateData.Name = "labelOutputClkRateData";
            this.labelOutputClkRateData.Size = new System.Drawing.Size(120, 35);
            this.labelOutputClkRateData.TabIndex = 56;
            this.labelOutputClkRateData.Text = "-----";
            this.labelOutputClkRateData.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelOutputClkRateUnit
            // 
            this.labelOutputClkRateUnit.BackColor = System.Drawing.Color.Transparent;
            this.labelOutputClkRateUnit.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelOutputClkRateUnit.Location = new System.Drawing.Point(292, 11);
            this.labelOutputClkRateUnit.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelOutputClkRateUnit.Name = "labelOutputClkRateUnit";
            this.labelOutputClkRateUnit.Size = new System.Drawing.Size(41, 35);
            this.labelOutputClkRateUnit.TabIndex = 55;
            this.labelOutputClkRateUnit.Text = "kHz";
            this.labelOutputClkRateUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelOutputClkRate
            // 
            this.labelOutputClkRate.BackColor = System.Drawing.Color.Transparent;
            this.labelOutputClkRate.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelOutputClkRate.Location = new System.Drawing.Point(20, 9);
            this.labelOutputClkRate.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelOutputClkRate.Name = "labelOutputClkRate";
            this.labelOutputClkRate.Size = new System.Drawing.Size(129, 35);
            this.labelOutputClkRate.TabIndex = 54;
            this.labelOutputClkRate.Text = "Output Clk Rate";
            this.labelOutputClkRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonLogOutput
            // 
            this.buttonLogOutput.CanRepeatingClick = false;
            this.buttonLogOutput.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonLogOutput.DisabledButtonUpImage")));
            this.buttonLogOutput.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonLogOutput.EnabledButtonDownImage")));
            this.buttonLogOutput.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonLogOutput.EnabledButtonUpImage")));
            this.buttonLogOutput.FlatAppearance.BorderSize = 0;
            this.buttonLogOutput.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonLogOutput.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonLogOutput.ForeColor = System.Drawing.Color.Black;
            this.buttonLogOutput.Location = new System.Drawing.Point(262, 562);
            this.buttonLogOutput.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.buttonLogOutput.Name = "buttonLogOutput";
            this.buttonLogOutput.Size = new System.Drawing.Size(120, 35);
            this.buttonLogOutput.TabIndex = 75;
            this.buttonLogOutput.Text = "Output";
            this.buttonLogOutput.UseVisualStyleBackColor = true;
            this.buttonLogOutput.Click += new System.EventHandler(this.buttonLogOutput_Click);
            // 
            // labelLogOutput
            // 
            this.labelLogOutput.BackColor = System.Drawing.Color.Transparent;
            this.labelLogOutput.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelLogOutput.Location = new System.Drawing.Point(127, 562);
            this.labelLogOutput.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelLogOutput.Name = "labelLogOutput";
            this.labelLogOutput.Size = new System.Drawing.Size(129, 35);
            this.labelLogOutput.TabIndex = 57;
            this.labelLogOutput.Text = "Debug Log";
            this.labelLogOutput.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ExternalCRUControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.CausesValidation = false;
            this.Controls.Add(this.labelLogOutput);
            this.Controls.Add(this.buttonLogOutput);
            this.Controls.Add(this.panelThroughMode);
            this.Controls.Add(this.buttonCRUMode);
            this.Controls.Add(this.labelThrough);
            this.Controls.Add(this.panelRecoveryMode);
            this.Controls.Add(this.labelCRUMode);
            this.DoubleBuffered = true;
            this.Name = "ExternalCRUControl";
            this.Size = new System.Drawing.Size(382, 611);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.userControlCRU_Paint);
            this.panelRecoveryMode.ResumeLayout(false);
            this.panelRecoveryMode.PerformLayout();
            this.panelThroughMode.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private BertWaveSelectButton buttonCRUMode;
        public System.Windows.Forms.Label labelThrough;
        private NoClipChildrentPanel panelRecoveryMode;
        internal BertWavePanelButton buttonRelock;
        private BertWaveSelectButton buttonCRULoopBandwidth;
        private BertWaveSelectButton buttonCRURate;
        private System.Windows.Forms.Label labelLockStatusData;
        private System.Windows.Forms.Label labelLockStatus;
        private System.Windows.Forms.Label labelCRULoopBandwidth;
        private System.Windows.Forms.Label labelCRULock;
        private BertWaveTextBox textCRURate;
        private System.Windows.Forms.Label labelCRURateUnit;
        private System.Windows.Forms.Label labelCRURate;
        private System.Windows.Forms.Label labelClockRecovery;
        private System.Windows.Forms.Label labelCRUMode;
        private NoClipChildrentPanel panelThroughMode;
        private System.Windows.Forms.Label labelOutputClkRateData;
        private System.Windows.Forms.Label labelOutputClkRateUnit;
        private System.Windows.Forms.Label labelOutputClkRate;
        internal BertWavePanelButton buttonLogOutput;
        private System.Windows.Forms.Label labelLogOutput;
        private System.Windows.Forms.Label labelAutoRelock;
        private BertWavePanelToggleButton buttonAutoRelock;
    }
}
