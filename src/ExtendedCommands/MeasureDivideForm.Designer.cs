using DaldaLia.Properties;
namespace DaldaLia.ExtendedCommands{
	partial class MeasureDivideForm {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent(){
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DaldaLia.ExtendedCommands.MeasureDivideForm));
			this.frmCurveProperties = new System.Windows.Forms.GroupBox();
			this.mtbDistanceEP = new System.Windows.Forms.MaskedTextBox();
			this.btnPickEP = new System.Windows.Forms.Button();
			this.mtbDistanceSP = new System.Windows.Forms.MaskedTextBox();
			this.btnPickSP = new System.Windows.Forms.Button();
			this.mtbLenght = new System.Windows.Forms.MaskedTextBox();
			this.mtbCurveLenght = new System.Windows.Forms.MaskedTextBox();
			this.lblDistanceEP = new System.Windows.Forms.Label();
			this.lblDistanceSP = new System.Windows.Forms.Label();
			this.lblLenght = new System.Windows.Forms.Label();
			this.lblCurveLenght = new System.Windows.Forms.Label();
			this.frmOptions = new System.Windows.Forms.GroupBox();
			this.lblDistanceEndPercent = new System.Windows.Forms.Label();
			this.mtbDistanceEnd = new System.Windows.Forms.MaskedTextBox();
			this.lblDistanceEnd = new System.Windows.Forms.Label();
			this.mtbDistanceEndPercent = new System.Windows.Forms.MaskedTextBox();
			this.btnPickDistanceEnd = new System.Windows.Forms.Button();
			this.lblDistanceStartPercent = new System.Windows.Forms.Label();
			this.mtbDistanceStart = new System.Windows.Forms.MaskedTextBox();
			this.lblDistanceStart = new System.Windows.Forms.Label();
			this.mtbDistanceStartPercent = new System.Windows.Forms.MaskedTextBox();
			this.btnPickDistanceStart = new System.Windows.Forms.Button();
			this.btnCountMinus = new System.Windows.Forms.Button();
			this.btnCountPlus = new System.Windows.Forms.Button();
			this.mtbCount = new System.Windows.Forms.MaskedTextBox();
			this.rbCount = new System.Windows.Forms.RadioButton();
			this.pnlDistance = new System.Windows.Forms.Panel();
			this.rbDistanceExactly = new System.Windows.Forms.RadioButton();
			this.rbDistanceMax = new System.Windows.Forms.RadioButton();
			this.rbDistanceMin = new System.Windows.Forms.RadioButton();
			this.mtbDistance = new System.Windows.Forms.MaskedTextBox();
			this.btnPickDistance = new System.Windows.Forms.Button();
			this.rbDistance = new System.Windows.Forms.RadioButton();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnPreview = new System.Windows.Forms.Button();
			this.frmCurveProperties.SuspendLayout();
			this.frmOptions.SuspendLayout();
			this.pnlDistance.SuspendLayout();
			this.SuspendLayout();
			// 
			// frmCurveProperties
			// 
			this.frmCurveProperties.Controls.Add(this.mtbDistanceEP);
			this.frmCurveProperties.Controls.Add(this.btnPickEP);
			this.frmCurveProperties.Controls.Add(this.mtbDistanceSP);
			this.frmCurveProperties.Controls.Add(this.btnPickSP);
			this.frmCurveProperties.Controls.Add(this.mtbLenght);
			this.frmCurveProperties.Controls.Add(this.mtbCurveLenght);
			this.frmCurveProperties.Controls.Add(this.lblDistanceEP);
			this.frmCurveProperties.Controls.Add(this.lblDistanceSP);
			this.frmCurveProperties.Controls.Add(this.lblLenght);
			this.frmCurveProperties.Controls.Add(this.lblCurveLenght);
			resources.ApplyResources(this.frmCurveProperties, "frmCurveProperties");
			this.frmCurveProperties.Name = "frmCurveProperties";
			this.frmCurveProperties.TabStop = false;
			// 
			// mtbDistanceEP
			// 
			resources.ApplyResources(this.mtbDistanceEP, "mtbDistanceEP");
			this.mtbDistanceEP.Margin = new System.Windows.Forms.Padding(3, 1, 1, 3);
			this.mtbDistanceEP.Name = "mtbDistanceEP";
			// 
			// btnPickEP
			// 
			this.btnPickEP.BackgroundImage = DaldaLia.Properties.Resources.Wahl;
			resources.ApplyResources(this.btnPickEP, "btnPickEP");
			this.btnPickEP.Margin = new System.Windows.Forms.Padding(2, 1, 3, 3);
			this.btnPickEP.Name = "btnPickEP";
			// 
			// mtbDistanceSP
			// 
			resources.ApplyResources(this.mtbDistanceSP, "mtbDistanceSP");
			this.mtbDistanceSP.Margin = new System.Windows.Forms.Padding(3, 1, 1, 1);
			this.mtbDistanceSP.Name = "mtbDistanceSP";
			// 
			// btnPickSP
			// 
			this.btnPickSP.BackgroundImage = DaldaLia.Properties.Resources.Wahl;
			resources.ApplyResources(this.btnPickSP, "btnPickSP");
			this.btnPickSP.Margin = new System.Windows.Forms.Padding(2, 1, 3, 2);
			this.btnPickSP.Name = "btnPickSP";
			// 
			// mtbLenght
			// 
			resources.ApplyResources(this.mtbLenght, "mtbLenght");
			this.mtbLenght.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.mtbLenght.Name = "mtbLenght";
			// 
			// mtbCurveLenght
			// 
			resources.ApplyResources(this.mtbCurveLenght, "mtbCurveLenght");
			this.mtbCurveLenght.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
			this.mtbCurveLenght.MinimumSize = new System.Drawing.Size(100, 20);
			this.mtbCurveLenght.Name = "mtbCurveLenght";
			// 
			// lblDistanceEP
			// 
			resources.ApplyResources(this.lblDistanceEP, "lblDistanceEP");
			this.lblDistanceEP.Name = "lblDistanceEP";
			// 
			// lblDistanceSP
			// 
			resources.ApplyResources(this.lblDistanceSP, "lblDistanceSP");
			this.lblDistanceSP.Name = "lblDistanceSP";
			// 
			// lblLenght
			// 
			resources.ApplyResources(this.lblLenght, "lblLenght");
			this.lblLenght.Name = "lblLenght";
			// 
			// lblCurveLenght
			// 
			resources.ApplyResources(this.lblCurveLenght, "lblCurveLenght");
			this.lblCurveLenght.MinimumSize = new System.Drawing.Size(75, 14);
			this.lblCurveLenght.Name = "lblCurveLenght";
			// 
			// frmOptions
			// 
			this.frmOptions.Controls.Add(this.lblDistanceEndPercent);
			this.frmOptions.Controls.Add(this.mtbDistanceEnd);
			this.frmOptions.Controls.Add(this.lblDistanceEnd);
			this.frmOptions.Controls.Add(this.mtbDistanceEndPercent);
			this.frmOptions.Controls.Add(this.btnPickDistanceEnd);
			this.frmOptions.Controls.Add(this.lblDistanceStartPercent);
			this.frmOptions.Controls.Add(this.mtbDistanceStart);
			this.frmOptions.Controls.Add(this.lblDistanceStart);
			this.frmOptions.Controls.Add(this.mtbDistanceStartPercent);
			this.frmOptions.Controls.Add(this.btnPickDistanceStart);
			this.frmOptions.Controls.Add(this.btnCountMinus);
			this.frmOptions.Controls.Add(this.btnCountPlus);
			this.frmOptions.Controls.Add(this.mtbCount);
			this.frmOptions.Controls.Add(this.rbCount);
			this.frmOptions.Controls.Add(this.pnlDistance);
			this.frmOptions.Controls.Add(this.mtbDistance);
			this.frmOptions.Controls.Add(this.btnPickDistance);
			this.frmOptions.Controls.Add(this.rbDistance);
			resources.ApplyResources(this.frmOptions, "frmOptions");
			this.frmOptions.Name = "frmOptions";
			this.frmOptions.TabStop = false;
			// 
			// lblDistanceEndPercent
			// 
			resources.ApplyResources(this.lblDistanceEndPercent, "lblDistanceEndPercent");
			this.lblDistanceEndPercent.Margin = new System.Windows.Forms.Padding(0, 3, 1, 0);
			this.lblDistanceEndPercent.Name = "lblDistanceEndPercent";
			// 
			// mtbDistanceEnd
			// 
			resources.ApplyResources(this.mtbDistanceEnd, "mtbDistanceEnd");
			this.mtbDistanceEnd.Margin = new System.Windows.Forms.Padding(3, 1, 1, 1);
			this.mtbDistanceEnd.Name = "mtbDistanceEnd";
			// 
			// lblDistanceEnd
			// 
			resources.ApplyResources(this.lblDistanceEnd, "lblDistanceEnd");
			this.lblDistanceEnd.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this.lblDistanceEnd.Name = "lblDistanceEnd";
			// 
			// mtbDistanceEndPercent
			// 
			resources.ApplyResources(this.mtbDistanceEndPercent, "mtbDistanceEndPercent");
			this.mtbDistanceEndPercent.Margin = new System.Windows.Forms.Padding(3, 1, 1, 1);
			this.mtbDistanceEndPercent.Name = "mtbDistanceEndPercent";
			// 
			// btnPickDistanceEnd
			// 
			this.btnPickDistanceEnd.BackgroundImage = DaldaLia.Properties.Resources.Wahl;
			resources.ApplyResources(this.btnPickDistanceEnd, "btnPickDistanceEnd");
			this.btnPickDistanceEnd.Margin = new System.Windows.Forms.Padding(2, 1, 3, 1);
			this.btnPickDistanceEnd.Name = "btnPickDistanceEnd";
			// 
			// lblDistanceStartPercent
			// 
			resources.ApplyResources(this.lblDistanceStartPercent, "lblDistanceStartPercent");
			this.lblDistanceStartPercent.Margin = new System.Windows.Forms.Padding(0, 3, 1, 0);
			this.lblDistanceStartPercent.Name = "lblDistanceStartPercent";
			// 
			// mtbDistanceStart
			// 
			resources.ApplyResources(this.mtbDistanceStart, "mtbDistanceStart");
			this.mtbDistanceStart.Margin = new System.Windows.Forms.Padding(3, 1, 1, 1);
			this.mtbDistanceStart.Name = "mtbDistanceStart";
			// 
			// lblDistanceStart
			// 
			resources.ApplyResources(this.lblDistanceStart, "lblDistanceStart");
			this.lblDistanceStart.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this.lblDistanceStart.Name = "lblDistanceStart";
			// 
			// mtbDistanceStartPercent
			// 
			resources.ApplyResources(this.mtbDistanceStartPercent, "mtbDistanceStartPercent");
			this.mtbDistanceStartPercent.Margin = new System.Windows.Forms.Padding(3, 1, 1, 1);
			this.mtbDistanceStartPercent.Name = "mtbDistanceStartPercent";
			// 
			// btnPickDistanceStart
			// 
			this.btnPickDistanceStart.BackgroundImage = DaldaLia.Properties.Resources.Wahl;
			resources.ApplyResources(this.btnPickDistanceStart, "btnPickDistanceStart");
			this.btnPickDistanceStart.Margin = new System.Windows.Forms.Padding(2, 1, 3, 1);
			this.btnPickDistanceStart.Name = "btnPickDistanceStart";
			// 
			// btnCountMinus
			// 
			this.btnCountMinus.BackgroundImage = DaldaLia.Properties.Resources.Minus;
			resources.ApplyResources(this.btnCountMinus, "btnCountMinus");
			this.btnCountMinus.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
			this.btnCountMinus.Name = "btnCountMinus";
			// 
			// btnCountPlus
			// 
			this.btnCountPlus.BackgroundImage = DaldaLia.Properties.Resources.Plus;
			resources.ApplyResources(this.btnCountPlus, "btnCountPlus");
			this.btnCountPlus.Margin = new System.Windows.Forms.Padding(0);
			this.btnCountPlus.Name = "btnCountPlus";
			// 
			// mtbCount
			// 
			resources.ApplyResources(this.mtbCount, "mtbCount");
			this.mtbCount.Margin = new System.Windows.Forms.Padding(2, 1, 1, 1);
			this.mtbCount.Name = "mtbCount";
			// 
			// rbCount
			// 
			resources.ApplyResources(this.rbCount, "rbCount");
			this.rbCount.Name = "rbCount";
			// 
			// pnlDistance
			// 
			this.pnlDistance.Controls.Add(this.rbDistanceExactly);
			this.pnlDistance.Controls.Add(this.rbDistanceMax);
			this.pnlDistance.Controls.Add(this.rbDistanceMin);
			resources.ApplyResources(this.pnlDistance, "pnlDistance");
			this.pnlDistance.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.pnlDistance.Name = "pnlDistance";
			// 
			// rbDistanceExactly
			// 
			resources.ApplyResources(this.rbDistanceExactly, "rbDistanceExactly");
			this.rbDistanceExactly.Checked = true;
			this.rbDistanceExactly.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			this.rbDistanceExactly.Name = "rbDistanceExactly";
			this.rbDistanceExactly.TabStop = true;
			// 
			// rbDistanceMax
			// 
			resources.ApplyResources(this.rbDistanceMax, "rbDistanceMax");
			this.rbDistanceMax.Margin = new System.Windows.Forms.Padding(0, 3, 1, 3);
			this.rbDistanceMax.Name = "rbDistanceMax";
			// 
			// rbDistanceMin
			// 
			resources.ApplyResources(this.rbDistanceMin, "rbDistanceMin");
			this.rbDistanceMin.Margin = new System.Windows.Forms.Padding(3, 3, 1, 3);
			this.rbDistanceMin.Name = "rbDistanceMin";
			// 
			// mtbDistance
			// 
			resources.ApplyResources(this.mtbDistance, "mtbDistance");
			this.mtbDistance.Margin = new System.Windows.Forms.Padding(3, 1, 1, 1);
			this.mtbDistance.Name = "mtbDistance";
			// 
			// btnPickDistance
			// 
			this.btnPickDistance.BackgroundImage = DaldaLia.Properties.Resources.Wahl;
			resources.ApplyResources(this.btnPickDistance, "btnPickDistance");
			this.btnPickDistance.Margin = new System.Windows.Forms.Padding(2, 1, 3, 1);
			this.btnPickDistance.Name = "btnPickDistance";
			// 
			// rbDistance
			// 
			resources.ApplyResources(this.rbDistance, "rbDistance");
			this.rbDistance.Checked = true;
			this.rbDistance.Name = "rbDistance";
			this.rbDistance.TabStop = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnPreview
			// 
			this.btnPreview.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnPreview.DialogResult = System.Windows.Forms.DialogResult.Retry;
			resources.ApplyResources(this.btnPreview, "btnPreview");
			this.btnPreview.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// MeasureDivideForm
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnPreview);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.frmOptions);
			this.Controls.Add(this.frmCurveProperties);
			this.KeyPreview = true;
			this.Name = "MeasureDivideForm";
			this.frmCurveProperties.ResumeLayout(false);
			this.frmCurveProperties.PerformLayout();
			this.frmOptions.ResumeLayout(false);
			this.frmOptions.PerformLayout();
			this.pnlDistance.ResumeLayout(false);
			this.pnlDistance.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.GroupBox frmCurveProperties;
		private System.Windows.Forms.Label lblCurveLenght;
		private System.Windows.Forms.Label lblLenght;
		private System.Windows.Forms.Label lblDistanceSP;
		private System.Windows.Forms.Label lblDistanceEP;
		private System.Windows.Forms.MaskedTextBox mtbCurveLenght;
		private System.Windows.Forms.MaskedTextBox mtbLenght;
		private System.Windows.Forms.Button btnPickSP;
		private System.Windows.Forms.MaskedTextBox mtbDistanceSP;
		private System.Windows.Forms.MaskedTextBox mtbDistanceEP;
		private System.Windows.Forms.Button btnPickEP;
		private System.Windows.Forms.GroupBox frmOptions;
		private System.Windows.Forms.RadioButton rbDistance;
		private System.Windows.Forms.MaskedTextBox mtbDistance;
		private System.Windows.Forms.Button btnPickDistance;
		private System.Windows.Forms.Panel pnlDistance;
		private System.Windows.Forms.RadioButton rbDistanceMin;
		private System.Windows.Forms.RadioButton rbDistanceMax;
		private System.Windows.Forms.RadioButton rbDistanceExactly;
		private System.Windows.Forms.RadioButton rbCount;
		private System.Windows.Forms.MaskedTextBox mtbCount;
		private System.Windows.Forms.Button btnCountPlus;
		private System.Windows.Forms.Button btnCountMinus;
		private System.Windows.Forms.MaskedTextBox mtbDistanceStartPercent;
		private System.Windows.Forms.Button btnPickDistanceStart;
		private System.Windows.Forms.Label lblDistanceStart;
		private System.Windows.Forms.MaskedTextBox mtbDistanceStart;
		private System.Windows.Forms.Label lblDistanceStartPercent;
		private System.Windows.Forms.Label lblDistanceEndPercent;
		private System.Windows.Forms.MaskedTextBox mtbDistanceEnd;
		private System.Windows.Forms.Label lblDistanceEnd;
		private System.Windows.Forms.MaskedTextBox mtbDistanceEndPercent;
		private System.Windows.Forms.Button btnPickDistanceEnd;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnPreview;
	}
}
