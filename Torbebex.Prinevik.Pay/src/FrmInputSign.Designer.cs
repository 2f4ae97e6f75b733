namespace Torbebex.Prinevik.Pay
{
    partial class FrmInputSign
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmInputSign));
            this.btnReset = new Torbebex.Prinevik.Common.WinForms.ButtonEx();
            this.btnSignRequest = new Torbebex.Prinevik.Common.WinForms.ButtonEx();
            this.btnOK = new Torbebex.Prinevik.Common.WinForms.ButtonEx();
            this.txtPinCode = new System.Windows.Forms.TextBox();
            this.btnPinRequest = new Torbebex.Prinevik.Common.WinForms.ButtonEx();
            this.axKSNet_Dongle = new AxKSNET_DONGLELib.AxKSNet_Dongle();
            ((System.ComponentModel.ISupportInitialize)(this.axKSNet_Dongle)).BeginInit();
            this.SuspendLayout();
            // 
            // btnReset
            // 
            this.btnReset.BackColor = System.Drawing.Color.Transparent;
            this.btnReset.ButtonText = "싸인패드 초기화";
            this.btnReset.CornerRadius = 2;
            this.btnReset.Font = new System.Drawing.Font("굴림체", 9F);
            this.btnReset.ImageSize = new System.Drawing.Size(18, 18);
            this.btnReset.Location = new System.Drawing.Point(12, 225);
            this.btnReset.Name = "btnReset";
            this.btnReset.ShortCut = "";
            this.btnReset.Size = new System.Drawing.Size(121, 29);
            this.btnReset.TabIndex = 14;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnSignRequest
            // 
            this.btnSignRequest.BackColor = System.Drawing.Color.Transparent;
            this.btnSignRequest.ButtonText = "전자서명 입력요청";
            this.btnSignRequest.CornerRadius = 2;
            this.btnSignRequest.Font = new System.Drawing.Font("굴림체", 9F);
            this.btnSignRequest.ImageSize = new System.Drawing.Size(18, 18);
            this.btnSignRequest.Location = new System.Drawing.Point(139, 225);
            this.btnSignRequest.Name = "btnSignRequest";
            this.btnSignRequest.ShortCut = "";
            this.btnSignRequest.Size = new System.Drawing.Size(121, 29);
            this.btnSignRequest.TabIndex = 16;
            this.btnSignRequest.Click += new System.EventHandler(this.btnSignRequest_Click);
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.ButtonText = "확인";
            this.btnOK.CornerRadius = 2;
            this.btnOK.Font = new System.Drawing.Font("굴림체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btnOK.Image = ((System.Drawing.Image)(resources.GetObject("btnOK.Image")));
            this.btnOK.ImageSize = new System.Drawing.Size(18, 18);
            this.btnOK.Location = new System.Drawing.Point(315, 225);
            this.btnOK.Name = "btnOK";
            this.btnOK.ShortCut = "";
            this.btnOK.Size = new System.Drawing.Size(78, 29);
            this.btnOK.TabIndex = 1;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // txtPinCode
            // 
            this.txtPinCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(251)))));
            this.txtPinCode.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPinCode.Location = new System.Drawing.Point(139, 190);
            this.txtPinCode.Name = "txtPinCode";
            this.txtPinCode.ReadOnly = true;
            this.txtPinCode.Size = new System.Drawing.Size(254, 29);
            this.txtPinCode.TabIndex = 164;
            // 
            // btnPinRequest
            // 
            this.btnPinRequest.BackColor = System.Drawing.Color.Transparent;
            this.btnPinRequest.ButtonText = "키패드 입력요청";
            this.btnPinRequest.CornerRadius = 2;
            this.btnPinRequest.Font = new System.Drawing.Font("굴림체", 9F);
            this.btnPinRequest.ImageSize = new System.Drawing.Size(18, 18);
            this.btnPinRequest.Location = new System.Drawing.Point(12, 190);
            this.btnPinRequest.Name = "btnPinRequest";
            this.btnPinRequest.ShortCut = "";
            this.btnPinRequest.Size = new System.Drawing.Size(121, 29);
            this.btnPinRequest.TabIndex = 165;
            this.btnPinRequest.Click += new System.EventHandler(this.btnPinRequest_Click);
            // 
            // axKSNet_Dongle
            // 
            this.axKSNet_Dongle.Enabled = true;
            this.axKSNet_Dongle.Location = new System.Drawing.Point(12, 12);
            this.axKSNet_Dongle.Name = "axKSNet_Dongle";
            this.axKSNet_Dongle.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axKSNet_Dongle.OcxState")));
            this.axKSNet_Dongle.Size = new System.Drawing.Size(381, 172);
            this.axKSNet_Dongle.TabIndex = 167;
            this.axKSNet_Dongle.OnRecvSignData += new AxKSNET_DONGLELib._DKSNet_DongleEvents_OnRecvSignDataEventHandler(this.axKSNet_Dongle_OnRecvSignData);
            this.axKSNet_Dongle.OnRecvPinData += new AxKSNET_DONGLELib._DKSNet_DongleEvents_OnRecvPinDataEventHandler(this.axKSNet_Dongle_OnRecvPinData);
            // 
            // FrmInputSign
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(233)))), ((int)(((byte)(241)))));
            this.ClientSize = new System.Drawing.Size(405, 268);
            this.Controls.Add(this.axKSNet_Dongle);
            this.Controls.Add(this.btnPinRequest);
            this.Controls.Add(this.txtPinCode);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnSignRequest);
            this.Controls.Add(this.btnReset);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmInputSign";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "싸인패드 입력";
            ((System.ComponentModel.ISupportInitialize)(this.axKSNet_Dongle)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Torbebex.Prinevik.Common.WinForms.ButtonEx btnReset;
        private Torbebex.Prinevik.Common.WinForms.ButtonEx btnSignRequest;
        protected Torbebex.Prinevik.Common.WinForms.ButtonEx btnOK;
        private System.Windows.Forms.TextBox txtPinCode;
        private Torbebex.Prinevik.Common.WinForms.ButtonEx btnPinRequest;
        private AxKSNET_DONGLELib.AxKSNet_Dongle axKSNet_Dongle;
    }
}
