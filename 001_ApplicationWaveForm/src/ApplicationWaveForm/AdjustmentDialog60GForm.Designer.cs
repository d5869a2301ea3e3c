using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace ApplicationWaveForm
{
    internal partial class AdjustmentDialog60GForm : System.Windows.Forms.Form
    {

        #region "Designer generated code"

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdjustmentDialog60GForm));
            this.buttonADCDebugMode = new System.Windows.Forms.Button();
            this.buttonBiasDebugMode = new System.Windows.Forms.Button();
            this.buttonUpdateHardware = new System.Windows.Forms.Button();
            this.textBoxVG2M = new System.Windows.Forms.TextBox();
            this.textBoxVG2P = new System.Windows.Forms.TextBox();
            this.textBoxVG1M = new System.Windows.Forms.TextBox();
            this.textBoxVG1P = new System.Windows.Forms.TextBox();
            this.labelVG2M = new System.Windows.Forms.Label();
            this.labelVG2P = new System.Windows.Forms.Label();
            this.labelVG1M = new System.Windows.Forms.Label();
            this.labelVG1P = new System.Windows.Forms.Label();
            this.trackBarVG2M = new System.Windows.Forms.TrackBar();
            this.trackBarVG2P = new System.Windows.Forms.TrackBar();
            this.trackBarVG1M = new System.Windows.Forms.TrackBar();
            this.trackBarVG1P = new System.Windows.Forms.TrackBar();
            this.buttonADCPortSelectMode = new System.Windows.Forms.Button();
            this.buttonADCPortChB = new System.Windows.Forms.Button();
            this.buttonADCPortChA = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelBias = new System.Windows.Forms.Label();
            this.labelBiasDebugMode = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel9 = new System.Windows.Forms.TableLayoutPanel();
            this.trackBarNLTL = new System.Windows.Forms.TrackBar();
            this.textBoxNLTL = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.trackBarSRDI = new System.Windows.Forms.TrackBar();
            this.textBoxSRDI = new System.Windows.Forms.TextBox();
            this.labelSRDI = new System.Windows.Forms.Label();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.labelPortChB = new System.Windows.Forms.Label();
            this.labelPortChA = new System.Windows.Forms.Label();
            this.labelDebugMode = new System.Windows.Forms.Label();
            this.labelADC = new System.Windows.Forms.Label();
            this.labelPortSelect = new System.Windows.Forms.Label();
            this.trackBarSlewRateChB = new System.Windows.Forms.TrackBar();
            this.trackBarSlewRateChA = new System.Windows.Forms.TrackBar();
            this.textBoxSlewRateChB = new System.Windows.Forms.TextBox();
            this.textBoxSlewRateChA = new System.Windows.Forms.TextBox();
            this.groupBoxSlewRate = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.labelSlewRateChA = new System.Windows.Forms.Label();
            this.labelSlewRateChB = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonSetRAMValue = new System.Windows.Forms.Button();
            this.textBoxRAMValue = new System.Windows.Forms.TextBox();
            this.buttonGetRAMValue = new System.Windows.Forms.Button();
            this.buttonClearRAMValue = new System.Windows.Forms.Button();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.labelCorrectionStatus = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.labelTimestampValue = new System.Windows.Forms.Label();
            this.buttonTimestamp = new System.Windows.Forms.Button();
            this.buttonReadROM = new System.Windows.Forms.Button();
            this.buttonWriteROM = new System.Windows.Forms.Button();
            this.buttonFileOpen = new System.Windows.Forms.Button();
            this.buttonFileSave = new System.Windows.Forms.Button();
            this.checkBoxOpenWithCALTable = new System.Windows.Forms.CheckBox();
            this.buttonInitialize = new System.Windows.Forms.Button();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.comboBoxCorrectionWavelength = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBoxBoard = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxCorrectionFilter = new System.Windows.Forms.ComboBox();
            this.comboBoxCorrectionPort = new System.Windows.Forms.ComboBox();
            this.labelPort = new System.Windows.Forms.Label();
            this.comboBoxCorrectionChannel = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxCorrectionType = new System.Windows.Forms.ComboBox();
            this.labelFiberType = new System.Windows.Forms.Label();
            this.comboBoxCorrectionFiber = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.comboBoxCorrectionRange = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.comboBoxCorrectionRate = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.comboBoxSamplingRate = new System.Windows.Forms.ComboBox();
            this.labelBoardName = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.comboBoxMonitorADCPort = new System.Windows.Forms.ComboBox();
            this.labelMonitorADCValue = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.buttonMonitorADC = new System.Windows.Forms.Button();
            this.buttonReadOpticalCorrections = new System.Windows.Forms.Button();
            this.buttonReadSamplerCorrections = new System.Windows.Forms.Button();
            this.buttonOutputFilterCorrections = new System.Windows.Forms.Button();
            this.labelVersionA51 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.labelVersionA52O2 = new System.Windows.Forms.Label();
            this.labelVersionA52O1 = new System.Windows.Forms.Label();
            this.labelVersionA52S2 = new System.Windows.Forms.Label();
            this.labelVersionA52S1 = new System.Windows.Forms.Label();
            this.labelTimestampMismatch = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVG2M)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVG2P)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVG1M)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVG1P)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarNLTL)).BeginInit();
            this.tableLayoutPanel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSRDI)).BeginInit();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSlewRateChB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSlewRateChA)).BeginInit();
            this.groupBoxSlewRate.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonADCDebugMode
            // 
            this.buttonADCDebugMode.Location = new System.Drawing.Point(95, 20);
            this.buttonADCDebugMode.Name = "buttonADCDebugMode";
            this.buttonADCDebugMode.Size = new System.Drawing.Size(86, 25);
            this.buttonADCDebugMode.TabIndex = 31;
            this.buttonADCDebugMode.UseVisualStyleBackColor = true;
            this.buttonADCDebugMode.Click += new System.EventHandler(this.buttonADCDebugMode_Click);
            // 
            // buttonBiasDebugMode
            // 
            this.buttonBiasDebugMode.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.buttonBiasDebugMode.Location = new System.Drawing.Point(95, 4);
            this.buttonBiasDebugMode.Name = "buttonBiasDebugMode";
            this.buttonBiasDebugMode.Size = new System.Drawing.Size(86, 26);
            this.buttonBiasDebugMode.TabIndex = 32;
            this.buttonBiasDebugMode.UseVisualStyleBackColor = true;
            this.buttonBiasDebugMode.Click += new System.EventHandler(this.buttonBiasDebugMode_Click);
            // 
            // buttonUpdateHardware
            // 
            this.buttonUpdateHardware.Location = new System.Drawing.Point(825, 12);
            this.buttonUpdateHardware.Name = "buttonUpdateHardware";
            this.buttonUpdateHardware.Size = new System.Drawing.Size(98, 41);
            this.buttonUpdateHardware.TabIndex = 33;
            this.buttonUpdateHardware.Text = "Update Hardware";
            this.buttonUpdateHardware.UseVisualStyleBackColor = true;
            this.buttonUpdateHardware.Click += new System.EventHandler(this.buttonUpdateHardware_Click);
            // 
            // textBoxVG2M
            // 
            this.textBoxVG2M.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.textBoxVG2M.Location = new System.Drawing.Point(279, 168);
            this.textBoxVG2M.Name = "textBoxVG2M";
            this.textBoxVG2M.Size = new System.Drawing.Size(89, 19);
            this.textBoxVG2M.TabIndex = 45;
            this.textBoxVG2M.TextChanged += new System.EventHandler(this.textBoxVG2M_TextChanged);
            // 
            // textBoxVG2P
            // 
            this.textBoxVG2P.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.textBoxVG2P.Location = new System.Drawing.Point(279, 132);
            this.textBoxVG2P.Name = "textBoxVG2P";
            this.textBoxVG2P.Size = new System.Drawing.Size(89, 19);
            this.textBoxVG2P.TabIndex = 44;
            this.textBoxVG2P.TextChanged += new System.EventHandler(this.textBoxVG2P_TextChanged);
            // 
            // textBoxVG1M
            // 
            this.textBoxVG1M.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.textBoxVG1M.Location = new System.Drawing.Point(279, 97);
            this.textBoxVG1M.Name = "textBoxVG1M";
            this.textBoxVG1M.Size = new System.Drawing.Size(89, 19);
            this.textBoxVG1M.TabIndex = 43;
            this.textBoxVG1M.TextChanged += new System.EventHandler(this.textBoxVG1M_TextChanged);
            // 
            // textBoxVG1P
            // 
            this.textBoxVG1P.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.textBoxVG1P.Location = new System.Drawing.Point(279, 62);
            this.textBoxVG1P.Name = "textBoxVG1P";
            this.textBoxVG1P.Size = new System.Drawing.Size(89, 19);
            this.textBoxVG1P.TabIndex = 42;
            this.textBoxVG1P.TextChanged += new System.EventHandler(this.textBoxVG1P_TextChanged);
            // 
            // labelVG2M
            // 
            this.labelVG2M.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.labelVG2M.AutoSize = true;
            this.labelVG2M.Location = new System.Drawing.Point(53, 171);
            this.labelVG2M.Name = "labelVG2M";
            this.labelVG2M.Size = new System.Drawing.Size(36, 12);
            this.labelVG2M.TabIndex = 41;
            this.labelVG2M.Text = "VG2M";
            // 
            // labelVG2P
            // 
            this.labelVG2P.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.labelVG2P.AutoSize = true;
            this.labelVG2P.Location = new System.Drawing.Point(55, 135);
            this.labelVG2P.Name = "labelVG2P";
            this.labelVG2P.Size = new System.Drawing.Size(34, 12);
            this.labelVG2P.TabIndex = 40;
            this.labelVG2P.Text = "VG2P";
            // 
            // labelVG1M
            // 
            this.labelVG1M.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.labelVG1M.AutoSize = true;
            this.labelVG1M.Location = new System.Drawing.Point(53, 100);
            this.labelVG1M.Name = "labelVG1M";
            this.labelVG1M.Size = new System.Drawing.Size(36, 12);
            this.labelVG1M.TabIndex = 39;
            this.labelVG1M.Text = "VG1M";
            // 
            // labelVG1P
            // 
            this.labelVG1P.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.labelVG1P.AutoSize = true;
            this.labelVG1P.Location = new System.Drawing.Point(55, 65);
            this.labelVG1P.Name = "labelVG1P";
            this.labelVG1P.Size = new System.Drawing.Size(34, 12);
            this.labelVG1P.TabIndex = 38;
            this.labelVG1P.Text = "VG1P";
            // 
            // trackBarVG2M
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.trackBarVG2M, 2);
            this.trackBarVG2M.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trackBarVG2M.Location = new System.Drawing.Point(95, 162);
            this.trackBarVG2M.Maximum = 32767;
            this.trackBarVG2M.Name = "trackBarVG2M";
            this.trackBarVG2M.Size = new System.Drawing.Size(178, 31);
            this.trackBarVG2M.TabIndex = 37;
            this.trackBarVG2M.TickFrequency = 4096;
            this.trackBarVG2M.Scroll += new System.EventHandler(this.trackBarVG2M_Scroll);
            // 
            // trackBarVG2P
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.trackBarVG2P, 2);
            this.trackBarVG2P.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trackBarVG2P.Location = new System.Drawing.Point(95, 127);
            this.trackBarVG2P.Maximum = 32767;
            this.trackBarVG2P.Name = "trackBarVG2P";
            this.trackBarVG2P.Size = new System.Drawing.Size(178, 29);
            this.trackBarVG2P.TabIndex = 36;
            this.trackBarVG2P.TickFrequency = 4096;
            this.trackBarVG2P.Scroll += new System.EventHandler(this.trackBarVG2P_Scroll);
            // 
            // trackBarVG1M
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.trackBarVG1M, 2);
            this.trackBarVG1M.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trackBarVG1M.Location = new System.Drawing.Point(95, 92);
            this.trackBarVG1M.Maximum = 32767;
            this.trackBarVG1M.Name = "trackBarVG1M";
            this.trackBarVG1M.Size = new System.Drawing.Size(178, 29);
            this.trackBarVG1M.TabIndex = 35;
            this.trackBarVG1M.TickFrequency = 4096;
            this.trackBarVG1M.Scroll += new System.EventHandler(this.trackBarVG1M_Scroll);
            // 
            // trackBarVG1P
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.trackBarVG1P, 2);
            this.trackBarVG1P.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trackBarVG1P.Location = new System.Drawing.Point(95, 57);
            this.trackBarVG1P.Maximum = 32767;
            this.trackBarVG1P.Name = "trackBarVG1P";
            this.trackBarVG1P.Size = new System.Drawing.Size(178, 29);
            this.trackBarVG1P.TabIndex = 34;
            this.trackBarVG1P.TickFrequency = 4096;
            this.trackBarVG1P.Scroll += new System.EventHandler(this.trackBarVG1P_Scroll);
            // 
            // buttonADCPortSelectMode
            // 
            this.buttonADCPortSelectMode.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.buttonADCPortSelectMode.Location = new System.Drawing.Point(95, 51);
            this.buttonADCPortSelectMode.Name = "buttonADCPortSelectMode";
            this.buttonADCPortSelectMode.Size = new System.Drawing.Size(86, 25);
            this.buttonADCPortSelectMode.TabIndex = 72;
            this.buttonADCPortSelectMode.UseVisualStyleBackColor = true;
            this.buttonADCPortSelectMode.Click += new System.EventHandler(this.buttonADCPortSelectMode_Click);
            // 
            // buttonADCPortChB
            // 
            this.buttonADCPortChB.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.buttonADCPortChB.Location = new System.Drawing.Point(95, 114);
            this.buttonADCPortChB.Name = "buttonADCPortChB";
            this.buttonADCPortChB.Size = new System.Drawing.Size(86, 26);
            this.buttonADCPortChB.TabIndex = 71;
            this.buttonADCPortChB.UseVisualStyleBackColor = true;
            this.buttonADCPortChB.Click += new System.EventHandler(this.buttonADCPortChB_Click);
            // 
            // buttonADCPortChA
            // 
            this.buttonADCPortChA.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.buttonADCPortChA.Location = new System.Drawing.Point(95, 82);
            this.buttonADCPortChA.Name = "buttonADCPortChA";
            this.buttonADCPortChA.Size = new System.Drawing.Size(86, 25);
            this.buttonADCPortChA.TabIndex = 70;
            this.buttonADCPortChA.UseVisualStyleBackColor = true;
            this.buttonADCPortChA.Click += new System.EventHandler(this.buttonADCPortChA_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Controls.Add(this.labelVG2M, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.textBoxVG2M, 3, 5);
            this.tableLayoutPanel1.Controls.Add(this.textBoxVG2P, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.textBoxVG1M, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.textBoxVG1P, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelVG2P, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.labelVG1M, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.labelVG1P, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.trackBarVG1P, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.trackBarVG1M, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.trackBarVG2P, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.trackBarVG2M, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.labelBias, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelBiasDebugMode, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonBiasDebugMode, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(6, 170);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 18F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(371, 196);
            this.tableLayoutPanel1.TabIndex = 76;
            // 
            // labelBias
            // 
            this.labelBias.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelBias.AutoSize = true;
            this.labelBias.Location = new System.Drawing.Point(3, 38);
            this.labelBias.Name = "labelBias";
            this.labelBias.Size = new System.Drawing.Size(30, 12);
            this.labelBias.TabIndex = 79;
            this.labelBias.Text = "Bias:";
            // 
            // labelBiasDebugMode
            // 
            this.labelBiasDebugMode.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelBiasDebugMode.AutoSize = true;
            this.labelBiasDebugMode.Location = new System.Drawing.Point(3, 11);
            this.labelBiasDebugMode.Name = "labelBiasDebugMode";
            this.labelBiasDebugMode.Size = new System.Drawing.Size(68, 12);
            this.labelBiasDebugMode.TabIndex = 78;
            this.labelBiasDebugMode.Text = "Debug Mode";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tableLayoutPanel9);
            this.groupBox2.Controls.Add(this.tableLayoutPanel7);
            this.groupBox2.Controls.Add(this.tableLayoutPanel3);
            this.groupBox2.Controls.Add(this.tableLayoutPanel1);
            this.groupBox2.Location = new System.Drawing.Point(12, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(383, 444);
            this.groupBox2.TabIndex = 76;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Sampler";
            // 
            // tableLayoutPanel9
            // 
            this.tableLayoutPanel9.ColumnCount = 4;
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel9.Controls.Add(this.trackBarNLTL, 1, 0);
            this.tableLayoutPanel9.Controls.Add(this.textBoxNLTL, 3, 0);
            this.tableLayoutPanel9.Controls.Add(this.label14, 0, 0);
            this.tableLayoutPanel9.Location = new System.Drawing.Point(6, 400);
            this.tableLayoutPanel9.Name = "tableLayoutPanel9";
            this.tableLayoutPanel9.RowCount = 1;
            this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39F));
            this.tableLayoutPanel9.Size = new System.Drawing.Size(371, 39);
            this.tableLayoutPanel9.TabIndex = 86;
            // 
            // trackBarNLTL
            // 
            this.trackBarNLTL.AutoSize = false;
            this.tableLayoutPanel9.SetColumnSpan(this.trackBarNLTL, 2);
            this.trackBarNLTL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trackBarNLTL.LargeChange = 1;
            this.trackBarNLTL.Location = new System.Drawing.Point(95, 3);
            this.trackBarNLTL.Maximum = 65535;
            this.trackBarNLTL.Name = "trackBarNLTL";
            this.trackBarNLTL.Size = new System.Drawing.Size(178, 33);
            this.trackBarNLTL.TabIndex = 85;
            this.trackBarNLTL.TickFrequency = 8192;
            this.trackBarNLTL.Value = 1;
            this.trackBarNLTL.Scroll += new System.EventHandler(this.trackBarNLTL_Scroll);
            // 
            // textBoxNLTL
            // 
            this.textBoxNLTL.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.textBoxNLTL.Enabled = false;
            this.textBoxNLTL.Location = new System.Drawing.Point(279, 10);
            this.textBoxNLTL.Name = "textBoxNLTL";
            this.textBoxNLTL.Size = new System.Drawing.Size(89, 19);
            this.textBoxNLTL.TabIndex = 79;
            this.textBoxNLTL.TextChanged += new System.EventHandler(this.textBoxNLTL_TextChanged);
            // 
            // label14
            // 
            this.label14.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(57, 13);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(32, 12);
            this.label14.TabIndex = 86;
            this.label14.Text = "NLTL";
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.ColumnCount = 4;
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel7.Controls.Add(this.trackBarSRDI, 1, 0);
            this.tableLayoutPanel7.Controls.Add(this.textBoxSRDI, 3, 0);
            this.tableLayoutPanel7.Controls.Add(this.labelSRDI, 0, 0);
            this.tableLayoutPanel7.Location = new System.Drawing.Point(6, 365);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 1;
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39F));
            this.tableLayoutPanel7.Size = new System.Drawing.Size(371, 39);
            this.tableLayoutPanel7.TabIndex = 85;
            // 
            // trackBarSRDI
            // 
            this.trackBarSRDI.AutoSize = false;
            this.tableLayoutPanel7.SetColumnSpan(this.trackBarSRDI, 2);
            this.trackBarSRDI.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trackBarSRDI.LargeChange = 1;
            this.trackBarSRDI.Location = new System.Drawing.Point(95, 3);
            this.trackBarSRDI.Maximum = 65535;
            this.trackBarSRDI.Name = "trackBarSRDI";
            this.trackBarSRDI.Size = new System.Drawing.Size(178, 33);
            this.trackBarSRDI.TabIndex = 85;
            this.trackBarSRDI.TickFrequency = 8192;
            this.trackBarSRDI.Value = 1;
            this.trackBarSRDI.Scroll += new System.EventHandler(this.trackBarSRDI_Scroll);
            // 
            // textBoxSRDI
            // 
            this.textBoxSRDI.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.textBoxSRDI.Location = new System.Drawing.Point(279, 10);
            this.textBoxSRDI.Name = "textBoxSRDI";
            this.textBoxSRDI.Size = new System.Drawing.Size(89, 19);
            this.textBoxSRDI.TabIndex = 79;
            this.textBoxSRDI.TextChanged += new System.EventHandler(this.textBoxSRDI_TextChanged);
            // 
            // labelSRDI
            // 
            this.labelSRDI.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.labelSRDI.AutoSize = true;
            this.labelSRDI.Location = new System.Drawing.Point(58, 13);
            this.labelSRDI.Name = "labelSRDI";
            this.labelSRDI.Size = new System.Drawing.Size(31, 12);
            this.labelSRDI.TabIndex = 86;
            this.labelSRDI.Text = "SRDI";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 4;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.Controls.Add(this.buttonADCPortChA, 1, 3);
            this.tableLayoutPanel3.Controls.Add(this.buttonADCPortChB, 1, 4);
            this.tableLayoutPanel3.Controls.Add(this.labelPortChB, 0, 4);
            this.tableLayoutPanel3.Controls.Add(this.labelPortChA, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.labelDebugMode, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.labelADC, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.buttonADCPortSelectMode, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.buttonADCDebugMode, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.labelPortSelect, 0, 2);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(6, 18);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 5;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 22F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 22F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 22F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 22F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(371, 145);
            this.tableLayoutPanel3.TabIndex = 80;
            // 
            // labelPortChB
            // 
            this.labelPortChB.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelPortChB.AutoSize = true;
            this.labelPortChB.Location = new System.Drawing.Point(3, 121);
            this.labelPortChB.Name = "labelPortChB";
            this.labelPortChB.Size = new System.Drawing.Size(17, 12);
            this.labelPortChB.TabIndex = 81;
            this.labelPortChB.Text = "#2";
            // 
            // labelPortChA
            // 
            this.labelPortChA.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelPortChA.AutoSize = true;
            this.labelPortChA.Location = new System.Drawing.Point(3, 88);
            this.labelPortChA.Name = "labelPortChA";
            this.labelPortChA.Size = new System.Drawing.Size(17, 12);
            this.labelPortChA.TabIndex = 80;
            this.labelPortChA.Text = "#1";
            // 
            // labelDebugMode
            // 
            this.labelDebugMode.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelDebugMode.AutoSize = true;
            this.labelDebugMode.Location = new System.Drawing.Point(3, 26);
            this.labelDebugMode.Name = "labelDebugMode";
            this.labelDebugMode.Size = new System.Drawing.Size(68, 12);
            this.labelDebugMode.TabIndex = 81;
            this.labelDebugMode.Text = "Debug Mode";
            // 
            // labelADC
            // 
            this.labelADC.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelADC.AutoSize = true;
            this.labelADC.Location = new System.Drawing.Point(3, 2);
            this.labelADC.Name = "labelADC";
            this.labelADC.Size = new System.Drawing.Size(29, 12);
            this.labelADC.TabIndex = 79;
            this.labelADC.Text = "ADC";
            // 
            // labelPortSelect
            // 
            this.labelPortSelect.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelPortSelect.AutoSize = true;
            this.labelPortSelect.Location = new System.Drawing.Point(3, 57);
            this.labelPortSelect.Name = "labelPortSelect";
            this.labelPortSelect.Size = new System.Drawing.Size(62, 12);
            this.labelPortSelect.TabIndex = 79;
            this.labelPortSelect.Text = "Port Select";
            // 
            // trackBarSlewRateChB
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.trackBarSlewRateChB, 2);
            this.trackBarSlewRateChB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trackBarSlewRateChB.LargeChange = 1;
            this.trackBarSlewRateChB.Location = new System.Drawing.Point(95, 38);
            this.trackBarSlewRateChB.Maximum = 1000;
            this.trackBarSlewRateChB.Minimum = 1;
            this.trackBarSlewRateChB.Name = "trackBarSlewRateChB";
            this.trackBarSlewRateChB.Size = new System.Drawing.Size(178, 30);
            this.trackBarSlewRateChB.TabIndex = 78;
            this.trackBarSlewRateChB.TickFrequency = 100;
            this.trackBarSlewRateChB.Value = 1;
            this.trackBarSlewRateChB.Scroll += new System.EventHandler(this.trackBarSlewRateChB_Scroll);
            // 
            // trackBarSlewRateChA
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.trackBarSlewRateChA, 2);
            this.trackBarSlewRateChA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trackBarSlewRateChA.LargeChange = 1;
            this.trackBarSlewRateChA.Location = new System.Drawing.Point(95, 3);
            this.trackBarSlewRateChA.Maximum = 1000;
            this.trackBarSlewRateChA.Minimum = 1;
            this.trackBarSlewRateChA.Name = "trackBarSlewRateChA";
            this.trackBarSlewRateChA.Size = new System.Drawing.Size(178, 29);
            this.trackBarSlewRateChA.TabIndex = 77;
            this.trackBarSlewRateChA.TickFrequency = 100;
            this.trackBarSlewRateChA.Value = 1;
            this.trackBarSlewRateChA.Scroll += new System.EventHandler(this.trackBarSlewRateChA_Scroll);
            // 
            // textBoxSlewRateChB
            // 
            this.textBoxSlewRateChB.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.textBoxSlewRateChB.Location = new System.Drawing.Point(279, 43);
            this.textBoxSlewRateChB.Name = "textBoxSlewRateChB";
            this.textBoxSlewRateChB.Size = new System.Drawing.Size(89, 19);
            this.textBoxSlewRateChB.TabIndex = 80;
            this.textBoxSlewRateChB.TextChanged += new System.EventHandler(this.textBoxSlewRateChB_TextChanged);
            // 
            // textBoxSlewRateChA
            // 
            this.textBoxSlewRateChA.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.textBoxSlewRateChA.Location = new System.Drawing.Point(279, 8);
            this.textBoxSlewRateChA.Name = "textBoxSlewRateChA";
            this.textBoxSlewRateChA.Size = new System.Drawing.Size(89, 19);
            this.textBoxSlewRateChA.TabIndex = 79;
            this.textBoxSlewRateChA.TextChanged += new System.EventHandler(this.textBoxSlewRateChA_TextChanged);
            // 
            // groupBoxSlewRate
            // 
            this.groupBoxSlewRate.Controls.Add(this.tableLayoutPanel2);
            this.groupBoxSlewRate.Location = new System.Drawing.Point(12, 457);
            this.groupBoxSlewRate.Name = "groupBoxSlewRate";
            this.groupBoxSlewRate.Size = new System.Drawing.Size(383, 95);
            this.groupBoxSlewRate.TabIndex = 81;
            this.groupBoxSlewRate.TabStop = false;
            this.groupBoxSlewRate.Text = "SlewRate";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 4;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.Controls.Add(this.labelSlewRateChA, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelSlewRateChB, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.textBoxSlewRateChB, 3, 1);
            this.tableLayoutPanel2.Controls.Add(this.trackBarSlewRateChA, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.trackBarSlewRateChB, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.textBoxSlewRateChA, 3, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(6, 18);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(371, 71);
            this.tableLayoutPanel2.TabIndex = 84;
            // 
            // labelSlewRateChA
            // 
            this.labelSlewRateChA.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.labelSlewRateChA.AutoSize = true;
            this.labelSlewRateChA.Location = new System.Drawing.Point(62, 11);
            this.labelSlewRateChA.Name = "labelSlewRateChA";
            this.labelSlewRateChA.Size = new System.Drawing.Size(27, 12);
            this.labelSlewRateChA.TabIndex = 82;
            this.labelSlewRateChA.Text = "ChA";
            // 
            // labelSlewRateChB
            // 
            this.labelSlewRateChB.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.labelSlewRateChB.AutoSize = true;
            this.labelSlewRateChB.Location = new System.Drawing.Point(62, 47);
            this.labelSlewRateChB.Name = "labelSlewRateChB";
            this.labelSlewRateChB.Size = new System.Drawing.Size(27, 12);
            this.labelSlewRateChB.TabIndex = 83;
            this.labelSlewRateChB.Text = "ChB";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel6);
            this.groupBox1.Controls.Add(this.tableLayoutPanel5);
            this.groupBox1.Controls.Add(this.tableLayoutPanel4);
            this.groupBox1.Location = new System.Drawing.Point(401, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(418, 461);
            this.groupBox1.TabIndex = 82;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Correction";
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 4;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel6.Controls.Add(this.label4, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.buttonSetRAMValue, 2, 3);
            this.tableLayoutPanel6.Controls.Add(this.textBoxRAMValue, 1, 0);
            this.tableLayoutPanel6.Controls.Add(this.buttonGetRAMValue, 1, 3);
            this.tableLayoutPanel6.Controls.Add(this.buttonClearRAMValue, 3, 3);
            this.tableLayoutPanel6.Location = new System.Drawing.Point(6, 208);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 4;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(406, 118);
            this.tableLayoutPanel6.TabIndex = 86;
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(63, 12);
            this.label4.TabIndex = 84;
            this.label4.Text = "RAM Value";
            // 
            // buttonSetRAMValue
            // 
            this.buttonSetRAMValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.buttonSetRAMValue.Location = new System.Drawing.Point(205, 91);
            this.buttonSetRAMValue.Name = "buttonSetRAMValue";
            this.buttonSetRAMValue.Size = new System.Drawing.Size(86, 23);
            this.buttonSetRAMValue.TabIndex = 84;
            this.buttonSetRAMValue.UseVisualStyleBackColor = true;
            this.buttonSetRAMValue.Click += new System.EventHandler(this.buttonSetRAMValue_Click);
            // 
            // textBoxRAMValue
            // 
            this.textBoxRAMValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tableLayoutPanel6.SetColumnSpan(this.textBoxRAMValue, 3);
            this.textBoxRAMValue.Location = new System.Drawing.Point(104, 3);
            this.textBoxRAMValue.Multiline = true;
            this.textBoxRAMValue.Name = "textBoxRAMValue";
            this.tableLayoutPanel6.SetRowSpan(this.textBoxRAMValue, 3);
            this.textBoxRAMValue.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxRAMValue.Size = new System.Drawing.Size(288, 81);
            this.textBoxRAMValue.TabIndex = 83;
            // 
            // buttonGetRAMValue
            // 
            this.buttonGetRAMValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.buttonGetRAMValue.Location = new System.Drawing.Point(104, 91);
            this.buttonGetRAMValue.Name = "buttonGetRAMValue";
            this.buttonGetRAMValue.Size = new System.Drawing.Size(86, 23);
            this.buttonGetRAMValue.TabIndex = 83;
            this.buttonGetRAMValue.UseVisualStyleBackColor = true;
            this.buttonGetRAMValue.Click += new System.EventHandler(this.buttonGetRAMValue_Click);
            // 
            // buttonClearRAMValue
            // 
            this.buttonClearRAMValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.buttonClearRAMValue.Location = new System.Drawing.Point(306, 91);
            this.buttonClearRAMValue.Name = "buttonClearRAMValue";
            this.buttonClearRAMValue.Size = new System.Drawing.Size(86, 23);
            this.buttonClearRAMValue.TabIndex = 85;
            this.buttonClearRAMValue.UseVisualStyleBackColor = true;
            this.buttonClearRAMValue.Click += new System.EventHandler(this.buttonClearRAMValue_Click);
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 4;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel5.Controls.Add(this.labelCorrectionStatus, 1, 3);
            this.tableLayoutPanel5.Controls.Add(this.label5, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.label7, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.label11, 0, 3);
            this.tableLayoutPanel5.Controls.Add(this.label8, 0, 2);
            this.tableLayoutPanel5.Controls.Add(this.labelTimestampValue, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.buttonTimestamp, 2, 0);
            this.tableLayoutPanel5.Controls.Add(this.buttonReadROM, 1, 1);
            this.tableLayoutPanel5.Controls.Add(this.buttonWriteROM, 2, 1);
            this.tableLayoutPanel5.Controls.Add(this.buttonFileOpen, 1, 2);
            this.tableLayoutPanel5.Controls.Add(this.buttonFileSave, 2, 2);
            this.tableLayoutPanel5.Controls.Add(this.checkBoxOpenWithCALTable, 3, 2);
            this.tableLayoutPanel5.Controls.Add(this.buttonInitialize, 3, 1);
            this.tableLayoutPanel5.Location = new System.Drawing.Point(6, 332);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 4;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(406, 115);
            this.tableLayoutPanel5.TabIndex = 85;
            // 
            // labelCorrectionStatus
            // 
            this.labelCorrectionStatus.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tableLayoutPanel5.SetColumnSpan(this.labelCorrectionStatus, 3);
            this.labelCorrectionStatus.Location = new System.Drawing.Point(104, 93);
            this.labelCorrectionStatus.Name = "labelCorrectionStatus";
            this.labelCorrectionStatus.Size = new System.Drawing.Size(273, 12);
            this.labelCorrectionStatus.TabIndex = 91;
            this.labelCorrectionStatus.Text = "--";
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 8);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(61, 12);
            this.label5.TabIndex = 86;
            this.label5.Text = "Timestamp";
            // 
            // label7
            // 
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(3, 36);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(30, 12);
            this.label7.TabIndex = 88;
            this.label7.Text = "ROM";
            // 
            // label11
            // 
            this.label11.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(3, 93);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(38, 12);
            this.label11.TabIndex = 90;
            this.label11.Text = "Status";
            // 
            // label8
            // 
            this.label8.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(3, 64);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(24, 12);
            this.label8.TabIndex = 89;
            this.label8.Text = "File";
            // 
            // labelTimestampValue
            // 
            this.labelTimestampValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelTimestampValue.AutoSize = true;
            this.labelTimestampValue.Location = new System.Drawing.Point(104, 8);
            this.labelTimestampValue.Name = "labelTimestampValue";
            this.labelTimestampValue.Size = new System.Drawing.Size(45, 12);
            this.labelTimestampValue.TabIndex = 87;
            this.labelTimestampValue.Text = "--:--:--";
            // 
            // buttonTimestamp
            // 
            this.buttonTimestamp.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.buttonTimestamp.Location = new System.Drawing.Point(205, 3);
            this.buttonTimestamp.Name = "buttonTimestamp";
            this.buttonTimestamp.Size = new System.Drawing.Size(86, 22);
            this.buttonTimestamp.TabIndex = 85;
            this.buttonTimestamp.UseVisualStyleBackColor = true;
            this.buttonTimestamp.Click += new System.EventHandler(this.buttonTimestamp_Click);
            // 
            // buttonReadROM
            // 
            this.buttonReadROM.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.buttonReadROM.Location = new System.Drawing.Point(104, 31);
            this.buttonReadROM.Name = "buttonReadROM";
            this.buttonReadROM.Size = new System.Drawing.Size(86, 22);
            this.buttonReadROM.TabIndex = 86;
            this.buttonReadROM.UseVisualStyleBackColor = true;
            this.buttonReadROM.Click += new System.EventHandler(this.buttonReadROM_Click);
            // 
            // buttonWriteROM
            // 
            this.buttonWriteROM.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.buttonWriteROM.Location = new System.Drawing.Point(205, 31);
            this.buttonWriteROM.Name = "buttonWriteROM";
            this.buttonWriteROM.Size = new System.Drawing.Size(86, 22);
            this.buttonWriteROM.TabIndex = 86;
            this.buttonWriteROM.UseVisualStyleBackColor = true;
            this.buttonWriteROM.Click += new System.EventHandler(this.buttonWriteROM_Click);
            // 
            // buttonFileOpen
            // 
            this.buttonFileOpen.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.buttonFileOpen.Location = new System.Drawing.Point(104, 59);
            this.buttonFileOpen.Name = "buttonFileOpen";
            this.buttonFileOpen.Size = new System.Drawing.Size(86, 22);
            this.buttonFileOpen.TabIndex = 86;
            this.buttonFileOpen.UseVisualStyleBackColor = true;
            this.buttonFileOpen.Click += new System.EventHandler(this.buttonFileOpen_Click);
            // 
            // buttonFileSave
            // 
            this.buttonFileSave.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.buttonFileSave.Location = new System.Drawing.Point(205, 59);
            this.buttonFileSave.Name = "buttonFileSave";
            this.buttonFileSave.Size = new System.Drawing.Size(86, 22);
            this.buttonFileSave.TabIndex = 87;
            this.buttonFileSave.UseVisualStyleBackColor = true;
            this.buttonFileSave.Click += new System.EventHandler(this.buttonFileSave_Click);
            // 
            // checkBoxOpenWithCALTable
            // 
            this.checkBoxOpenWithCALTable.AutoSize = true;
            this.checkBoxOpenWithCALTable.Location = new System.Drawing.Point(306, 59);
            this.checkBoxOpenWithCALTable.Name = "checkBoxOpenWithCALTable";
            this.checkBoxOpenWithCALTable.Size = new System.Drawing.Size(78, 16);
            this.checkBoxOpenWithCALTable.TabIndex = 92;
            this.checkBoxOpenWithCALTable.Text = "CAL Table";
            this.checkBoxOpenWithCALTable.UseVisualStyleBackColor = true;
            // 
            // buttonInitialize
            // 
            this.buttonInitialize.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.buttonInitialize.Location = new System.Drawing.Point(333, 31);
            this.buttonInitialize.Name = "buttonInitialize";
            this.buttonInitialize.Size = new System.Drawing.Size(70, 22);
            this.buttonInitialize.TabIndex = 87;
            this.buttonInitialize.UseVisualStyleBackColor = true;
            this.buttonInitialize.Click += new System.EventHandler(this.buttonInitialize_Click);
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 4;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel4.Controls.Add(this.comboBoxCorrectionWavelength, 3, 4);
            this.tableLayoutPanel4.Controls.Add(this.label9, 2, 4);
            this.tableLayoutPanel4.Controls.Add(this.comboBoxBoard, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.label6, 0, 3);
            this.tableLayoutPanel4.Controls.Add(this.comboBoxCorrectionFilter, 1, 3);
            this.tableLayoutPanel4.Controls.Add(this.comboBoxCorrectionPort, 3, 2);
            this.tableLayoutPanel4.Controls.Add(this.labelPort, 2, 2);
            this.tableLayoutPanel4.Controls.Add(this.comboBoxCorrectionChannel, 1, 2);
            this.tableLayoutPanel4.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.label3, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.comboBoxCorrectionType, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.labelFiberType, 2, 3);
            this.tableLayoutPanel4.Controls.Add(this.comboBoxCorrectionFiber, 3, 3);
            this.tableLayoutPanel4.Controls.Add(this.label10, 0, 4);
            this.tableLayoutPanel4.Controls.Add(this.comboBoxCorrectionRange, 1, 4);
            this.tableLayoutPanel4.Controls.Add(this.label15, 2, 5);
            this.tableLayoutPanel4.Controls.Add(this.comboBoxCorrectionRate, 1, 5);
            this.tableLayoutPanel4.Controls.Add(this.label13, 0, 5);
            this.tableLayoutPanel4.Controls.Add(this.comboBoxSamplingRate, 3, 5);
            this.tableLayoutPanel4.Controls.Add(this.labelBoardName, 2, 0);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(6, 18);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 6;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(406, 183);
            this.tableLayoutPanel4.TabIndex = 84;
            // 
            // comboBoxCorrectionWavelength
            // 
            this.comboBoxCorrectionWavelength.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.comboBoxCorrectionWavelength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCorrectionWavelength.FormattingEnabled = true;
            this.comboBoxCorrectionWavelength.Location = new System.Drawing.Point(306, 129);
            this.comboBoxCorrectionWavelength.Name = "comboBoxCorrectionWavelength";
            this.comboBoxCorrectionWavelength.Size = new System.Drawing.Size(86, 20);
            this.comboBoxCorrectionWavelength.TabIndex = 95;
            this.comboBoxCorrectionWavelength.SelectedIndexChanged += new System.EventHandler(this.comboBoxCorrectionWavelength_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(205, 133);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(63, 12);
            this.label9.TabIndex = 86;
            this.label9.Text = "Wavelength";
            // 
            // comboBoxBoard
            // 
            this.comboBoxBoard.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.comboBoxBoard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBoard.FormattingEnabled = true;
            this.comboBoxBoard.Location = new System.Drawing.Point(104, 5);
            this.comboBoxBoard.Name = "comboBoxBoard";
            this.comboBoxBoard.Size = new System.Drawing.Size(95, 20);
            this.comboBoxBoard.TabIndex = 0;
            this.comboBoxBoard.SelectedIndexChanged += new System.EventHandler(this.comboBoxBoard_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 12);
            this.label1.TabIndex = 82;
            this.label1.Text = "Board";
            // 
            // label6
            // 
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 102);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(32, 12);
            this.label6.TabIndex = 83;
            this.label6.Text = "Filter";
            // 
            // comboBoxCorrectionFilter
            // 
            this.comboBoxCorrectionFilter.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.comboBoxCorrectionFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCorrectionFilter.FormattingEnabled = true;
            this.comboBoxCorrectionFilter.Location = new System.Drawing.Point(104, 98);
            this.comboBoxCorrectionFilter.Name = "comboBoxCorrectionFilter";
            this.comboBoxCorrectionFilter.Size = new System.Drawing.Size(95, 20);
            this.comboBoxCorrectionFilter.TabIndex = 83;
            this.comboBoxCorrectionFilter.SelectedIndexChanged += new System.EventHandler(this.comboBoxCorrectionFilter_SelectedIndexChanged);
            // 
            // comboBoxCorrectionPort
            // 
            this.comboBoxCorrectionPort.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.comboBoxCorrectionPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCorrectionPort.FormattingEnabled = true;
            this.comboBoxCorrectionPort.Location = new System.Drawing.Point(306, 67);
            this.comboBoxCorrectionPort.Name = "comboBoxCorrectionPort";
            this.comboBoxCorrectionPort.Size = new System.Drawing.Size(86, 20);
            this.comboBoxCorrectionPort.TabIndex = 94;
            this.comboBoxCorrectionPort.SelectedIndexChanged += new System.EventHandler(this.comboBoxCorrectionPort_SelectedIndexChanged);
            // 
            // labelPort
            // 
            this.labelPort.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(205, 71);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(26, 12);
            this.labelPort.TabIndex = 84;
            this.labelPort.Text = "Port";
            // 
            // comboBoxCorrectionChannel
            // 
            this.comboBoxCorrectionChannel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.comboBoxCorrectionChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCorrectionChannel.FormattingEnabled = true;
            this.comboBoxCorrectionChannel.Location = new System.Drawing.Point(104, 67);
            this.comboBoxCorrectionChannel.Name = "comboBoxCorrectionChannel";
            this.comboBoxCorrectionChannel.Size = new System.Drawing.Size(86, 20);
            this.comboBoxCorrectionChannel.TabIndex = 84;
            this.comboBoxCorrectionChannel.SelectedIndexChanged += new System.EventHandler(this.comboBoxCorrectionChannel_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 71);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(46, 12);
            this.label2.TabIndex = 83;
            this.label2.Text = "Channel";
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(30, 12);
            this.label3.TabIndex = 83;
            this.label3.Text = "Type";
            // 
            // comboBoxCorrectionType
            // 
            this.comboBoxCorrectionType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tableLayoutPanel4.SetColumnSpan(this.comboBoxCorrectionType, 3);
            this.comboBoxCorrectionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCorrectionType.FormattingEnabled = true;
            this.comboBoxCorrectionType.Location = new System.Drawing.Point(104, 36);
            this.comboBoxCorrectionType.Name = "comboBoxCorrectionType";
            this.comboBoxCorrectionType.Size = new System.Drawing.Size(240, 20);
            this.comboBoxCorrectionType.TabIndex = 85;
            this.comboBoxCorrectionType.SelectedIndexChanged += new System.EventHandler(this.comboBoxCorrectionType_SelectedIndexChanged);
            // 
            // labelFiberType
            // 
            this.labelFiberType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelFiberType.AutoSize = true;
            this.labelFiberType.Location = new System.Drawing.Point(205, 102);
            this.labelFiberType.Name = "labelFiberType";
            this.labelFiberType.Size = new System.Drawing.Size(31, 12);
            this.labelFiberType.TabIndex = 91;
            this.labelFiberType.Text = "Fiber";
            // 
            // comboBoxCorrectionFiber
            // 
            this.comboBoxCorrectionFiber.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.comboBoxCorrectionFiber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCorrectionFiber.FormattingEnabled = true;
            this.comboBoxCorrectionFiber.Location = new System.Drawing.Point(306, 98);
            this.comboBoxCorrectionFiber.Name = "comboBoxCorrectionFiber";
            this.comboBoxCorrectionFiber.Size = new System.Drawing.Size(86, 20);
            this.comboBoxCorrectionFiber.TabIndex = 93;
            this.comboBoxCorrectionFiber.SelectedIndexChanged += new System.EventHandler(this.comboBoxCorrectionFiber_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(3, 133);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(37, 12);
            this.label10.TabIndex = 85;
            this.label10.Text = "Range";
            // 
            // comboBoxCorrectionRange
            // 
            this.comboBoxCorrectionRange.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.comboBoxCorrectionRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCorrectionRange.FormattingEnabled = true;
            this.comboBoxCorrectionRange.Location = new System.Drawing.Point(104, 129);
            this.comboBoxCorrectionRange.Name = "comboBoxCorrectionRange";
            this.comboBoxCorrectionRange.Size = new System.Drawing.Size(86, 20);
            this.comboBoxCorrectionRange.TabIndex = 95;
            this.comboBoxCorrectionRange.SelectedIndexChanged += new System.EventHandler(this.comboBoxCorrectionRange_SelectedIndexChanged);
            // 
            // label15
            // 
            this.label15.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(205, 163);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(79, 12);
            this.label15.TabIndex = 99;
            this.label15.Text = "Sampling Rate";
            // 
            // comboBoxCorrectionRate
            // 
            this.comboBoxCorrectionRate.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.comboBoxCorrectionRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCorrectionRate.FormattingEnabled = true;
            this.comboBoxCorrectionRate.Location = new System.Drawing.Point(104, 159);
            this.comboBoxCorrectionRate.Name = "comboBoxCorrectionRate";
            this.comboBoxCorrectionRate.Size = new System.Drawing.Size(86, 20);
            this.comboBoxCorrectionRate.TabIndex = 97;
            this.comboBoxCorrectionRate.SelectedIndexChanged += new System.EventHandler(this.comboBoxCorrectionRate_SelectedIndexChanged);
            // 
            // label13
            // 
            this.label13.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(3, 163);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(29, 12);
            this.label13.TabIndex = 98;
            this.label13.Text = "Rate";
            // 
            // comboBoxSamplingRate
            // 
            this.comboBoxSamplingRate.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.comboBoxSamplingRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSamplingRate.Enabled = false;
            this.comboBoxSamplingRate.FormattingEnabled = true;
            this.comboBoxSamplingRate.Items.AddRange(new object[] {
            "150kHz",
            "300kHz",
            "600kHz"});
            this.comboBoxSamplingRate.Location = new System.Drawing.Point(306, 159);
            this.comboBoxSamplingRate.Name = "comboBoxSamplingRate";
            this.comboBoxSamplingRate.Size = new System.Drawing.Size(86, 20);
            this.comboBoxSamplingRate.TabIndex = 100;
            this.comboBoxSamplingRate.SelectedIndexChanged += new System.EventHandler(this.comboBoxSamplingRate_SelectedIndexChanged);
            // 
            // labelBoardName
            // 
            this.labelBoardName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelBoardName.AutoSize = true;
            this.labelBoardName.Location = new System.Drawing.Point(205, 9);
            this.labelBoardName.Name = "labelBoardName";
            this.labelBoardName.Size = new System.Drawing.Size(33, 12);
            this.labelBoardName.TabIndex = 101;
            this.labelBoardName.Text = "(A51)";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tableLayoutPanel8);
            this.groupBox3.Location = new System.Drawing.Point(401, 479);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(418, 58);
            this.groupBox3.TabIndex = 83;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Monitor ADC";
            // 
            // tableLayoutPanel8
            // 
            this.tableLayoutPanel8.ColumnCount = 4;
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel8.Controls.Add(this.comboBoxMonitorADCPort, 2, 0);
            this.tableLayoutPanel8.Controls.Add(this.labelMonitorADCValue, 1, 0);
            this.tableLayoutPanel8.Controls.Add(this.label12, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.buttonMonitorADC, 3, 0);
            this.tableLayoutPanel8.Location = new System.Drawing.Point(6, 18);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            this.tableLayoutPanel8.RowCount = 1;
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel8.Size = new System.Drawing.Size(371, 34);
            this.tableLayoutPanel8.TabIndex = 84;
            // 
            // comboBoxMonitorADCPort
            // 
            this.comboBoxMonitorADCPort.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.comboBoxMonitorADCPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMonitorADCPort.FormattingEnabled = true;
            this.comboBoxMonitorADCPort.Location = new System.Drawing.Point(187, 7);
            this.comboBoxMonitorADCPort.Name = "comboBoxMonitorADCPort";
            this.comboBoxMonitorADCPort.Size = new System.Drawing.Size(86, 20);
            this.comboBoxMonitorADCPort.TabIndex = 96;
            this.comboBoxMonitorADCPort.SelectedIndexChanged += new System.EventHandler(this.comboBoxMonitorADCPort_SelectedIndexChanged);
            // 
            // labelMonitorADCValue
            // 
            this.labelMonitorADCValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelMonitorADCValue.AutoSize = true;
            this.labelMonitorADCValue.Location = new System.Drawing.Point(95, 11);
            this.labelMonitorADCValue.Name = "labelMonitorADCValue";
            this.labelMonitorADCValue.Size = new System.Drawing.Size(25, 12);
            this.labelMonitorADCValue.TabIndex = 88;
            this.labelMonitorADCValue.Text = "--V";
            // 
            // label12
            // 
            this.label12.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(3, 11);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(34, 12);
            this.label12.TabIndex = 82;
            this.label12.Text = "Value";
            // 
            // buttonMonitorADC
            // 
            this.buttonMonitorADC.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.buttonMonitorADC.Location = new System.Drawing.Point(279, 6);
            this.buttonMonitorADC.Name = "buttonMonitorADC";
            this.buttonMonitorADC.Size = new System.Drawing.Size(86, 22);
            this.buttonMonitorADC.TabIndex = 86;
            this.buttonMonitorADC.UseVisualStyleBackColor = true;
            this.buttonMonitorADC.Click += new System.EventHandler(this.buttonMonitorADC_Click);
            // 
            // buttonReadOpticalCorrections
            // 
            this.buttonReadOpticalCorrections.Location = new System.Drawing.Point(825, 118);
            this.buttonReadOpticalCorrections.Name = "buttonReadOpticalCorrections";
            this.buttonReadOpticalCorrections.Size = new System.Drawing.Size(98, 41);
            this.buttonReadOpticalCorrections.TabIndex = 84;
            this.buttonReadOpticalCorrections.Text = "Read Optical Corrections";
            this.buttonReadOpticalCorrections.UseVisualStyleBackColor = true;
            this.buttonReadOpticalCorrections.Click += new System.EventHandler(this.buttonReadOpticalCorrections_Click);
            // 
            // buttonReadSamplerCorrections
            // 
            this.buttonReadSamplerCorrections.Location = new System.Drawing.Point(825, 65);
            this.buttonReadSamplerCorrections.Name = "buttonReadSamplerCorrections";
            this.buttonReadSamplerCorrections.Size = new System.Drawing.Size(98, 41);
            this.buttonReadSamplerCorrections.TabIndex = 85;
            this.buttonReadSamplerCorrections.Text = "Read Sampler Corrections";
            this.buttonReadSamplerCorrections.UseVisualStyleBackColor = true;
            this.buttonReadSamplerCorrections.Click += new System.EventHandler(this.buttonReadSamplerCorrections_Click);
            // 
            // buttonOutputFilterCorrections
            // 
            this.buttonOutputFilterCorrections.Location = new System.Drawing.Point(825, 172);
            this.buttonOutputFilterCorrections.Name = "buttonOutputFilterCorrections";
            this.buttonOutputFilterCorrections.Size = new System.Drawing.Size(98, 41);
            this.buttonOutputFilterCorrections.TabIndex = 87;
            this.buttonOutputFilterCorrections.Text = "Output Filter Corrections";
            this.buttonOutputFilterCorrections.UseVisualStyleBackColor = true;
            this.buttonOutputFilterCorrections.Click += new System.EventHandler(this.buttonOutputFilterCorrections_Click);
            // 
            // labelVersionA51
            // 
            this.labelVersionA51.Location = new System.Drawing.Point(6, 27);
            this.labelVersionA51.Name = "labelVersionA51";
            this.labelVersionA51.Size = new System.Drawing.Size(87, 12);
            this.labelVersionA51.TabIndex = 93;
            this.labelVersionA51.Text = "A51: 0.0";
            this.labelVersionA51.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.labelVersionA52O2);
            this.groupBox4.Controls.Add(this.labelVersionA52O1);
            this.groupBox4.Controls.Add(this.labelVersionA52S2);
            this.groupBox4.Controls.Add(this.labelVersionA52S1);
            this.groupBox4.Controls.Add(this.labelVersionA51);
            this.groupBox4.Location = new System.Drawing.Point(825, 220);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(98, 144);
            this.groupBox4.TabIndex = 94;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Correction Version";
            // 
            // labelVersionA52O2
            // 
            this.labelVersionA52O2.Location = new System.Drawing.Point(6, 99);
            this.labelVersionA52O2.Name = "labelVersionA52O2";
            this.labelVersionA52O2.Size = new System.Drawing.Size(87, 12);
            this.labelVersionA52O2.TabIndex = 98;
            this.labelVersionA52O2.Text = "A52-#1(O): 0.0";
            this.labelVersionA52O2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelVersionA52O1
            // 
            this.labelVersionA52O1.Location = new System.Drawing.Point(6, 81);
            this.labelVersionA52O1.Name = "labelVersionA52O1";
            this.labelVersionA52O1.Size = new System.Drawing.Size(87, 12);
            this.labelVersionA52O1.TabIndex = 97;
            this.labelVersionA52O1.Text = "A52-#1(O): 0.0";
            this.labelVersionA52O1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelVersionA52S2
            // 
            this.labelVersionA52S2.Location = new System.Drawing.Point(6, 63);
            this.labelVersionA52S2.Name = "labelVersionA52S2";
            this.labelVersionA52S2.Size = new System.Drawing.Size(87, 12);
            this.labelVersionA52S2.TabIndex = 95;
            this.labelVersionA52S2.Text = "A52-#2(S): 0.0";
            this.labelVersionA52S2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelVersionA52S1
            // 
            this.labelVersionA52S1.Location = new System.Drawing.Point(6, 45);
            this.labelVersionA52S1.Name = "labelVersionA52S1";
            this.labelVersionA52S1.Size = new System.Drawing.Size(87, 12);
            this.labelVersionA52S1.TabIndex = 94;
            this.labelVersionA52S1.Text = "A52-#1(S): 0.0";
            this.labelVersionA52S1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelTimestampMismatch
            // 
            this.labelTimestampMismatch.AutoSize = true;
            this.labelTimestampMismatch.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTimestampMismatch.ForeColor = System.Drawing.Color.Red;
            this.labelTimestampMismatch.Location = new System.Drawing.Point(830, 367);
            this.labelTimestampMismatch.Name = "labelTimestampMismatch";
            this.labelTimestampMismatch.Size = new System.Drawing.Size(71, 30);
            this.labelTimestampMismatch.TabIndex = 95;
            this.labelTimestampMismatch.Text = "Timestamp\r\n Mismatch";
            // 
            // AdjustmentDialog60GForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(934, 554);
            this.Controls.Add(this.labelTimestampMismatch);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.buttonOutputFilterCorrections);
            this.Controls.Add(this.buttonReadSamplerCorrections);
            this.Controls.Add(this.buttonReadOpticalCorrections);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxSlewRate);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.buttonUpdateHardware);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "AdjustmentDialog60GForm";
            this.Text = "Adjustment (60GHz Scope)";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AdjustmentDialog60GForm_FormClosing);
            this.Load += new System.EventHandler(this.AdjustmentDialog60GForm_Load);
            this.Shown += new System.EventHandler(this.AdjustmentDialog60GForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVG2M)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVG2P)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVG1M)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVG1P)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.tableLayoutPanel9.ResumeLayout(false);
            this.tableLayoutPanel9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarNLTL)).EndInit();
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSRDI)).EndInit();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSlewRateChB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSlewRateChA)).EndInit();
            this.groupBoxSlewRate.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tableLayoutPanel8.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
