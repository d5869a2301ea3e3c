using System.Windows.Forms;

namespace ApplicationWaveForm
{
	//!\ingroup ApplicationWaveFormApp
	//// <summary>
	/// Display different Mask Test measurements for - All detected sources
	/// </summary>
	class MeasurementMaskTestAll : MeasurementViewBase, IMeasurementMaskTestAll, IMeasurementMaskTestSettingLabels
	{
		private System.ComponentModel.IContainer components;

		internal System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Label labelCurrentMask;
		internal System.Windows.Forms.Label labelHitType;
		private System.Windows.Forms.Label labelMaskMargin;
		private System.Windows.Forms.Label labelTotalWaveforms;
		private System.Windows.Forms.Label labelTotalSamples;
		private System.Windows.Forms.Label labelTotalFaildSamples;

		public System.Windows.Forms.Label valueMaskMarginChA;
		public System.Windows.Forms.Label valueTotalWaveformsChA;
		public System.Windows.Forms.Label valueTotalSamplesChA;
		public System.Windows.Forms.Label valueTotalFailedSamplesChA;
		internal System.Windows.Forms.Label labelChA;

		public System.Windows.Forms.Label valueTotalSamplesChB;
		public System.Windows.Forms.Label valueTotalFailedSamplesChB;
		public System.Windows.Forms.Label valueMaskMarginChB;
		public System.Windows.Forms.Label valueTotalWaveformsChB;

		public System.Windows.Forms.Label valueTotalSamplesChC;
		public System.Windows.Forms.Label valueTotalFailedSamplesChC;
		public System.Windows.Forms.Label valueMaskMarginChC;
		public System.Windows.Forms.Label valueTotalWaveformsChC;

		public System.Windows.Forms.Label valueTotalSamplesChD;
		public System.Windows.Forms.Label valueTotalFailedSamplesChD;
		public System.Windows.Forms.Label valueMaskMarginChD;
		public System.Windows.Forms.Label valueTotalWaveformsChD;
		internal System.Windows.Forms.Label labelChB;
		internal System.Windows.Forms.Label labelChC;
		internal System.Windows.Forms.Label labelChD;
		public System.Windows.Forms.Label labelCurrentMaskName;
		public System.Windows.Forms.Label valueHitThreshold;
		internal Label labelRestrictionEnabled;

		public MeasurementMaskTestAll()
		{
			InitializeComponent();
			labelTitle.BackColor = BackColor;
			labelChA.BackColor = BackColor;
			labelChB.BackColor = BackColor;
			labelChC.BackColor = BackColor;
			labelChD.BackColor = BackColor;
			maskTestChannelLabels = new MeasurementMaskTestChannelLabels[Scope.ChannelArray.Length];
			maskTestChannelLabels[(int)Scope.Channel.A] = new MeasurementMaskTestChannelLabels()
			{
				valueTotalSamples = valueTotalSamplesChA,
				valueTotalWaveforms = valueTotalWaveformsChA,
				valueMaskMargin = valueMaskMarginChA,
				valueTotalFailedSamples = valueTotalFailedSamplesChA
			};
			maskTestChannelLabels[(int)Scope.Channel.B] = new MeasurementMaskTestChannelLabels()
			{
				valueTotalSamples = valueTotalSamplesChB,
				valueTotalWaveforms = valueTotalWaveformsChB,
				valueMaskMargin = valueMaskMarginChB,
				valueTotalFailedSamples = valueTotalFailedSamplesChB
			};
			maskTestChannelLabels[(int)Scope.Channel.C] = new MeasurementMaskTestChannelLabels()
			{
				valueTotalSamples = valueTotalSamplesChC,
				valueTotalWaveforms = valueTotalWaveformsChC,
				valueMaskMargin = valueMaskMarginChC,
				valueTotalFailedSamples = valueTotalFailedSamplesChC
			};
			maskTestChannelLabels[(int)Scope.Channel.D] = new MeasurementMaskTestChannelLabels()
			{
				valueTotalSamples = valueTotalSamplesChD,
				valueTotalWaveforms = valueTotalWaveformsChD,
				valueMaskMargin = valueMaskMarginChD,
				valueTotalFailedSamples = valueTotalFailedSamplesChD
			};
		}

		public void HideChannelLabels(ScopeData data)
		{
			Label[] channelLabels = {labelChA, labelChB, labelChC, labelChD};
			foreach (Scope.Channel c in Scope.ChannelArray)
			{
				if (!data[c].Exist)
				{
					channelLabels[(int)c].Hide();
					maskTestChannelLabels[(int)c].TotalSamples.Hide();
					maskTestChannelLabels[(int)c].TotalWaveforms.Hide();
					maskTestChannelLabels[(int)c].MaskMargin.Hide();
					maskTestChannelLabels[(int)c].TotalFailedSamples.Hide();
				}
			}
		}

		public override Scope.MeasurementType GetResultType()
		{
			return Scope.MeasurementType.MaskTestAll;
		}

		private MeasurementMaskTestChannelLabels[] maskTestChannelLabels { get; set; }

		public IMeasurementMaskTestResultLabels this[Scope.Channel channel]
		{
			get { return maskTestChannelLabels[(int)channel]; }
		}

		public Label HitType
		{
			get { return labelHitType; }
		}

		public Label HitThreshold
		{
			get { return valueHitThreshold; }
		}

		public Label MaskName
		{
			get { return labelCurrentMaskName; }
		}

		public Label RestrictionEnabled
		{
			get { return labelRestrictionEnabled; }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			labelTitle = new System.Windows.Forms.Label();
			labelCurrentMask = new System.Windows.Forms.Label();
			labelHitType = new System.Windows.Forms.Label();
			labelMaskMargin = new System.Windows.Forms.Label();
			labelTotalWaveforms = new System.Windows.Forms.Label();
			labelTotalSamples = new System.Windows.Forms.Label();
			labelTotalFaildSamples = new System.Windows.Forms.Label();
			valueMaskMarginChA = new System.Windows.Forms.Label();
			valueTotalWaveformsChA = new System.Windows.Forms.Label();
			valueTotalSamplesChA = new System.Windows.Forms.Label();
			valueTotalFailedSamplesChA = new System.Windows.Forms.Label();
			labelChA = new System.Windows.Forms.Label();
			valueTotalSamplesChB = new System.Windows.Forms.Label();
			valueTotalFailedSamplesChB = new System.Windows.Forms.Label();
			valueMaskMarginChB = new System.Windows.Forms.Label();
			valueTotalWaveformsChB = new System.Windows.Forms.Label();
			valueTotalSamplesChC = new System.Windows.Forms.Label();
			valueTotalFailedSamplesChC = new System.Windows.Forms.Label();
			valueMaskMarginChC = new System.Windows.Forms.Label();
			valueTotalWaveformsChC = new System.Windows.Forms.Label();
			valueTotalSamplesChD = new System.Windows.Forms.Label();
			valueTotalFailedSamplesChD = new System.Windows.Forms.Label();
			valueMaskMarginChD = new System.Windows.Forms.Label();
			valueTotalWaveformsChD = new System.Windows.Forms.Label();
			labelChB = new System.Windows.Forms.Label();
			labelChC = new System.Windows.Forms.Label();
			labelChD = new System.Windows.Forms.Label();
			labelCurrentMaskName = new System.Windows.Forms.Label();
			valueHitThreshold = new System.Windows.Forms.Label();
			labelRestrictionEnabled = new System.Windows.Forms.Label();
			SuspendLayout();
			// 
			// labelTitle
			// 
			labelTitle.BackColor = System.Drawing.Color.Transparent;
			labelTitle.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			labelTitle.Location = new System.Drawing.Point(8, 2);
			labelTitle.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
			labelTitle.Name = "labelTitle";
			labelTitle.Size = new System.Drawing.Size(110, 15);
			labelTitle.TabIndex = 40;
			labelTitle.Text = "Mask Test - All";
			labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelCurrentMask
			// 
			labelCurrentMask.BackColor = System.Drawing.Color.Transparent;
			labelCurrentMask.Font = new System.Drawing.Font("Arial", 12.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			labelCurrentMask.Location = new System.Drawing.Point(8, 95);
			labelCurrentMask.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
			labelCurrentMask.Name = "labelCurrentMask";
			labelCurrentMask.Size = new System.Drawing.Size(97, 16);
			labelCurrentMask.TabIndex = 44;
			labelCurrentMask.Text = "Current Mask";
			labelCurrentMask.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelHitType
			// 
			labelHitType.BackColor = System.Drawing.Color.Transparent;
			labelHitType.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			labelHitType.Location = new System.Drawing.Point(8, 80);
			labelHitType.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
			labelHitType.Name = "labelHitType";
			labelHitType.Size = new System.Drawing.Size(143, 16);
			labelHitType.TabIndex = 45;
			labelHitType.Text = "Hit Count";
			labelHitType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelMaskMargin
			// 
			labelMaskMargin.BackColor = System.Drawing.Color.Transparent;
			labelMaskMargin.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			labelMaskMargin.Location = new System.Drawing.Point(8, 48);
			labelMaskMargin.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
			labelMaskMargin.Name = "labelMaskMargin";
			labelMaskMargin.Size = new System.Drawing.Size(143, 16);
			labelMaskMargin.TabIndex = 43;
			labelMaskMargin.Text = "Mask Margin (%)";
			labelMaskMargin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelTotalWaveforms
			// 
			labelTotalWaveforms.BackColor = System.Drawing.Color.Transparent;
			labelTotalWaveforms.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			labelTotalWaveforms.Location = new System.Drawing.Point(8, 32);
			labelTotalWaveforms.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			labelTotalWaveforms.Name = "labelTotalWaveforms";
			labelTotalWaveforms.Size = new System.Drawing.Size(143, 16);
			labelTotalWaveforms.TabIndex = 41;
			labelTotalWaveforms.Text = "Total Waveforms"; 
			labelTotalWaveforms.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelTotalSamples
			// 
			labelTotalSamples.BackColor = System.Drawing.Color.Transparent;
			labelTotalSamples.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			labelTotalSamples.Location = new System.Drawing.Point(8, 16);
			labelTotalSamples.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			labelTotalSamples.Name = "labelTotalSamples";
			labelTotalSamples.Size = new System.Drawing.Size(98, 16);
			labelTotalSamples.TabIndex = 42;
			labelTotalSamples.Text = "Total Samples";
			labelTotalSamples.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelTotalFaildSamples
			// 
			labelTotalFaildSamples.BackColor = System.Drawing.Color.Transparent;
			labelTotalFaildSamples.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			labelTotalFaildSamples.Location = new System.Drawing.Point(8, 64);
			labelTotalFaildSamples.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
			labelTotalFaildSamples.Name = "labelTotalFaildSamples";
			labelTotalFaildSamples.Size = new System.Drawing.Size(143, 16);
			labelTotalFaildSamples.TabIndex = 46;
			labelTotalFaildSamples.Text = "Total Failed Samples";
			labelTotalFaildSamples.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// valueMaskMarginChA
			// 
			valueMaskMarginChA.BackColor = System.Drawing.Color.Transparent;
			valueMaskMarginChA.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			valueMaskMarginChA.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			valueMaskMarginChA.Location = new System.Drawing.Point(161, 48);
			valueMaskMarginChA.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
			valueMaskMarginChA.Name = "valueMaskMarginChA";
			valueMaskMarginChA.Size = new System.Drawing.Size(90, 16);
			valueMaskMarginChA.TabIndex = 47;
			valueMaskMarginChA.Text = "N/A";
			valueMaskMarginChA.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// valueTotalWaveformsChA
			// 
			valueTotalWaveformsChA.BackColor = System.Drawing.Color.Transparent;
			valueTotalWaveformsChA.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			valueTotalWaveformsChA.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			valueTotalWaveformsChA.Location = new System.Drawing.Point(161, 32);
			valueTotalWaveformsChA.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
			valueTotalWaveformsChA.Name = "valueTotalWaveformsChA";
			valueTotalWaveformsChA.Size = new System.Drawing.Size(90, 16);
			valueTotalWaveformsChA.TabIndex = 49;
			valueTotalWaveformsChA.Text = "N/A";
			valueTotalWaveformsChA.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// valueTotalSamplesChA
			// 
			valueTotalSamplesChA.BackColor = System.Drawing.Color.Transparent;
			valueTotalSamplesChA.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			valueTotalSamplesChA.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			valueTotalSamplesChA.Location = new System.Drawing.Point(161, 16);
			valueTotalSamplesChA.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
			valueTotalSamplesChA.Name = "valueTotalSamplesChA";
			valueTotalSamplesChA.Size = new System.Drawing.Size(90, 16);
			valueTotalSamplesChA.TabIndex = 48;
			valueTotalSamplesChA.Text = "N/A";
			valueTotalSamplesChA.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// valueTotalFailedSamplesChA
			// 
			valueTotalFailedSamplesChA.BackColor = System.Drawing.Color.Transparent;
			valueTotalFailedSamplesChA.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			valueTotalFailedSamplesChA.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			valueTotalFailedSamplesChA.Location = new System.Drawing.Point(161, 64);
			valueTotalFailedSamplesChA.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
			valueTotalFailedSamplesChA.Name = "valueTotalFailedSamplesChA";
			valueTotalFailedSamplesChA.Size = new System.Drawing.Size(90, 16);
			valueTotalFailedSamplesChA.TabIndex = 50;
			valueTotalFailedSamplesChA.Text = "N/A";
			valueTotalFailedSamplesChA.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelChA
			// 
			labelChA.BackColor = System.Drawing.Color.Transparent;
			labelChA.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			labelChA.Location = new System.Drawing.Point(187, 1);
			labelChA.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
			labelChA.Name = "labelChA";
			labelChA.Size = new System.Drawing.Size(38, 14);
			labelChA.TabIndex = 51;
			labelChA.Text = "Ch A";
			labelChA.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// valueTotalSamplesChB
			// 
			valueTotalSamplesChB.BackColor = System.Drawing.Color.Transparent;
			valueTotalSamplesChB.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			valueTotalSamplesChB.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			valueTotalSamplesChB.Location = new System.Drawing.Point(256, 16);
			valueTotalSamplesChB.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
			valueTotalSamplesChB.Name = "valueTotalSamplesChB";
			valueTotalSamplesChB.Size = new System.Drawing.Size(90, 16);
			valueTotalSamplesChB.TabIndex = 53;
			valueTotalSamplesChB.Text = "N/A";
			valueTotalSamplesChB.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// valueTotalFailedSamplesChB
			// 
			valueTotalFailedSamplesChB.BackColor = System.Drawing.Color.Transparent;
			valueTotalFailedSamplesChB.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			valueTotalFailedSamplesChB.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			valueTotalFailedSamplesChB.Location = new System.Drawing.Point(256, 64);
			valueTotalFailedSamplesChB.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
			valueTotalFailedSamplesChB.Name = "valueTotalFailedSamplesChB";
			valueTotalFailedSamplesChB.Size = new System.Drawing.Size(90, 16);
			valueTotalFailedSamplesChB.TabIndex = 55;
			valueTotalFailedSamplesChB.Text = "N/A";
			valueTotalFailedSamplesChB.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// valueMaskMarginChB
			// 
			valueMaskMarginChB.BackColor = System.Drawing.Color.Transparent;
			valueMaskMarginChB.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			valueMaskMarginChB.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			valueMaskMarginChB.Location = new System.Drawing.Point(256, 48);
			valueMaskMarginChB.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
			valueMaskMarginChB.Name = "valueMaskMarginChB";
			valueMaskMarginChB.Size = new System.Drawing.Size(90, 16);
			valueMaskMarginChB.TabIndex = 52;
			valueMaskMarginChB.Text = "N/A";
			valueMaskMarginChB.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// valueTotalWaveformsChB
			// 
			valueTotalWaveformsChB.BackColor = System.Drawing.Color.Transparent;
			valueTotalWaveformsChB.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			valueTotalWaveformsChB.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			valueTotalWaveformsChB.Location = new System.Drawing.Point(256, 32);
			valueTotalWaveformsChB.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
			valueTotalWaveformsChB.Name = "valueTotalWaveformsChB";
			valueTotalWaveformsChB.Size = new System.Drawing.Size(90, 16);
			valueTotalWaveformsChB.TabIndex = 54;
			valueTotalWaveformsChB.Text = "N/A";
			valueTotalWaveformsChB.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// valueTotalSamplesChC
			// 
			valueTotalSamplesChC.BackColor = System.Drawing.Color.Transparent;
			valueTotalSamplesChC.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			valueTotalSamplesChC.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			valueTotalSamplesChC.Location = new System.Drawing.Point(351, 16);
			valueTotalSamplesChC.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
			valueTotalSamplesChC.Name = "valueTotalSamplesChC";
			valueTotalSamplesChC.Size = new System.Drawing.Size(90, 16);
			valueTotalSamplesChC.TabIndex = 57;
			valueTotalSamplesChC.Text = "N/A";
			valueTotalSamplesChC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// valueTotalFailedSamplesChC
			// 
			valueTotalFailedSamplesChC.BackColor = System.Drawing.Color.Transparent;
			valueTotalFailedSamplesChC.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			valueTotalFailedSamplesChC.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			valueTotalFailedSamplesChC.Location = new System.Drawing.Point(351, 64);
			valueTotalFailedSamplesChC.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
			valueTotalFailedSamplesChC.Name = "valueTotalFailedSamplesChC";
			valueTotalFailedSamplesChC.Size = new System.Drawing.Size(90, 16);
			valueTotalFailedSamplesChC.TabIndex = 59;
			valueTotalFailedSamplesChC.Text = "N/A";
			valueTotalFailedSamplesChC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// valueMaskMarginChC
			// 
			valueMaskMarginChC.BackColor = System.Drawing.Color.Transparent;
			valueMaskMarginChC.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			valueMaskMarginChC.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			valueMaskMarginChC.Location = new System.Drawing.Point(351, 48);
			valueMaskMarginChC.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
			valueMaskMarginChC.Name = "valueMaskMarginChC";
			valueMaskMarginChC.Size = new System.Drawing.Size(90, 16);
			valueMaskMarginChC.TabIndex = 56;
			valueMaskMarginChC.Text = "N/A";
			valueMaskMarginChC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// valueTotalWaveformsChC
			// 
			valueTotalWaveformsChC.BackColor = System.Drawing.Color.Transparent;
			valueTotalWaveformsChC.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			valueTotalWaveformsChC.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			valueTotalWaveformsChC.Location = new System.Drawing.Point(351, 32);
			valueTotalWaveformsChC.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
			valueTotalWaveformsChC.Name = "valueTotalWaveformsChC";
			valueTotalWaveformsChC.Size = new System.Drawing.Size(90, 16);
			valueTotalWaveformsChC.TabIndex = 58;
			valueTotalWaveformsChC.Text = "N/A";
			valueTotalWaveformsChC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// valueTotalSamplesChD
			// 
			valueTotalSamplesChD.BackColor = System.Drawing.Color.Transparent;
			valueTotalSamplesChD.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			valueTotalSamplesChD.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			valueTotalSamplesChD.Location = new System.Drawing.Point(446, 16);
			valueTotalSamplesChD.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
			valueTotalSamplesChD.Name = "valueTotalSamplesChD";
			valueTotalSamplesChD.Size = new System.Drawing.Size(90, 16);
			valueTotalSamplesChD.TabIndex = 61;
			valueTotalSamplesChD.Text = "N/A";
			valueTotalSamplesChD.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// valueTotalFailedSamplesChD
			// 
			valueTotalFailedSamplesChD.BackColor = System.Drawing.Color.Transparent;
			valueTotalFailedSamplesChD.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			valueTotalFailedSamplesChD.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			valueTotalFailedSamplesChD.Location = new System.Drawing.Point(446, 64);
			valueTotalFailedSamplesChD.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
			valueTotalFailedSamplesChD.Name = "valueTotalFailedSamplesChD";
			valueTotalFailedSamplesChD.Size = new System.Drawing.Size(90, 16);
			valueTotalFailedSamplesChD.TabIndex = 63;
			valueTotalFailedSamplesChD.Text = "N/A";
			valueTotalFailedSamplesChD.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// valueMaskMarginChD
			// 
			valueMaskMarginChD.BackColor = System.Drawing.Color.Transparent;
			valueMaskMarginChD.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			valueMaskMarginChD.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			valueMaskMarginChD.Location = new System.Drawing.Point(446, 48);
			valueMaskMarginChD.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
			valueMaskMarginChD.Name = "valueMaskMarginChD";
			valueMaskMarginChD.Size = new System.Drawing.Size(90, 16);
			valueMaskMarginChD.TabIndex = 60;
			valueMaskMarginChD.Text = "N/A";
			valueMaskMarginChD.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// valueTotalWaveformsChD
			// 
			valueTotalWaveformsChD.BackColor = System.Drawing.Color.Transparent;
			valueTotalWaveformsChD.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			valueTotalWaveformsChD.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			valueTotalWaveformsChD.Location = new System.Drawing.Point(446, 32);
			valueTotalWaveformsChD.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
			valueTotalWaveformsChD.Name = "valueTotalWaveformsChD";
			valueTotalWaveformsChD.Size = new System.Drawing.Size(90, 16);
			valueTotalWaveformsChD.TabIndex = 62;
			valueTotalWaveformsChD.Text = "N/A";
			valueTotalWaveformsChD.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelChB
			// 
			labelChB.BackColor = System.Drawing.Color.Transparent;
			labelChB.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			labelChB.Location = new System.Drawing.Point(282, 1);
			labelChB.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
			labelChB.Name = "labelChB";
			labelChB.Size = new System.Drawing.Size(38, 14);
			labelChB.TabIndex = 64;
			labelChB.Text = "Ch B";
			labelChB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelChC
			// 
			labelChC.BackColor = System.Drawing.Color.Transparent;
			labelChC.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			labelChC.Location = new System.Drawing.Point(377, 1);
			labelChC.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
			labelChC.Name = "labelChC";
			labelChC.Size = new System.Drawing.Size(38, 14);
			labelChC.TabIndex = 65;
			labelChC.Text = "Ch C";
			labelChC.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelChD
			// 
			labelChD.BackColor = System.Drawing.Color.Transparent;
			labelChD.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			labelChD.Location = new System.Drawing.Point(472, 1);
			labelChD.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
			labelChD.Name = "labelChD";
			labelChD.Size = new System.Drawing.Size(38, 14);
			labelChD.TabIndex = 66;
			labelChD.Text = "Ch D";
			labelChD.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelCurrentMaskName
			// 
			labelCurrentMaskName.AutoEllipsis = true;
			labelCurrentMaskName.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			labelCurrentMaskName.Location = new System.Drawing.Point(158, 95);
			labelCurrentMaskName.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
			labelCurrentMaskName.Name = "labelCurrentMaskName";
			labelCurrentMaskName.Size = new System.Drawing.Size(470, 15);
			labelCurrentMaskName.TabIndex = 67;
			labelCurrentMaskName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// valueHitThreshold
			// 
			valueHitThreshold.BackColor = System.Drawing.Color.Transparent;
			valueHitThreshold.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			valueHitThreshold.Location = new System.Drawing.Point(158, 80);
			valueHitThreshold.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
			valueHitThreshold.Name = "valueHitThreshold";
			valueHitThreshold.Size = new System.Drawing.Size(90, 16);
			valueHitThreshold.TabIndex = 68;
			valueHitThreshold.Text = "N/A";
			valueHitThreshold.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelRestrictionEnabled
			// 
			labelRestrictionEnabled.AutoSize = true;
			labelRestrictionEnabled.BackColor = System.Drawing.Color.Transparent;
			labelRestrictionEnabled.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
			labelRestrictionEnabled.ForeColor = System.Drawing.Color.Red;
			labelRestrictionEnabled.Location = new System.Drawing.Point(548, 13);
			labelRestrictionEnabled.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
			labelRestrictionEnabled.Name = "labelRestrictionEnabled";
			labelRestrictionEnabled.Size = new System.Drawing.Size(80, 32);
			labelRestrictionEnabled.TabIndex = 69;
			labelRestrictionEnabled.Text = "*Restriction\r\n Enabled";
			labelRestrictionEnabled.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			labelRestrictionEnabled.Visible = false;
			// 
			// MeasurementMaskTestAll
			// 
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			Controls.Add(labelRestrictionEnabled);
			Controls.Add(valueHitThreshold);
			Controls.Add(labelCurrentMaskName);
			Controls.Add(valueTotalSamplesChD);
			Controls.Add(valueTotalFailedSamplesChD);
			Controls.Add(valueMaskMarginChD);
			Controls.Add(valueTotalWaveformsChD);
			Controls.Add(valueTotalSamplesChC);
			Controls.Add(valueTotalFailedSamplesChC);
			Controls.Add(valueMaskMarginChC);
			Controls.Add(valueTotalWaveformsChC);
			Controls.Add(valueTotalSamplesChB);
			Controls.Add(valueTotalFailedSamplesChB);
			Controls.Add(valueMaskMarginChB);
			Controls.Add(valueTotalWaveformsChB);
			Controls.Add(valueTotalSamplesChA);
			Controls.Add(labelChA);
			Controls.Add(valueTotalFailedSamplesChA);
			Controls.Add(valueMaskMarginChA);
			Controls.Add(valueTotalWaveformsChA);
			Controls.Add(labelTotalFaildSamples);
			Controls.Add(labelCurrentMask);
			Controls.Add(labelHitType);
			Controls.Add(labelMaskMargin);
			Controls.Add(labelTotalWaveforms);
			Controls.Add(labelTotalSamples);
			Controls.Add(labelTitle);
			Controls.Add(labelChD);
			Controls.Add(labelChC);
			Controls.Add(labelChB);
			Margin = new System.Windows.Forms.Padding(0);
			Name = "MeasurementMaskTestAll";
			Size = new System.Drawing.Size(633, 112);
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion
	}
}
