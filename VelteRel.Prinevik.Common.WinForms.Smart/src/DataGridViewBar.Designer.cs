namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    partial class DataGridViewBar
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataGridViewBar));
            this.lblTitle = new System.Windows.Forms.Label();
            this.mnuFunc = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuSMS = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEtc1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEtc2 = new System.Windows.Forms.ToolStripMenuItem();
            this.separator = new System.Windows.Forms.ToolStripSeparator();
            this.mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.lblCount = new System.Windows.Forms.Label();
            this.picRight_h = new System.Windows.Forms.PictureBox();
            this.picLeft_h = new System.Windows.Forms.PictureBox();
            this.picRight = new System.Windows.Forms.PictureBox();
            this.picLeft = new System.Windows.Forms.PictureBox();
            this.picFunc = new System.Windows.Forms.PictureBox();
            this.picCheck = new System.Windows.Forms.PictureBox();
            this.picExcel = new System.Windows.Forms.PictureBox();
            this.picSetting = new System.Windows.Forms.PictureBox();
            this.picImage = new System.Windows.Forms.PictureBox();
            this.mnuFunc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picRight_h)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLeft_h)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFunc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picExcel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(52, 66, 83);
            this.lblTitle.Location = new System.Drawing.Point(26, 10);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(59, 15);
            this.lblTitle.TabIndex = 11;
            this.lblTitle.Text = "테스트 바";
            this.lblTitle.SizeChanged += new System.EventHandler(this.lblTitle_SizeChanged);
            // 
            // mnuFunc
            // 
            this.mnuFunc.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSMS,
            this.mnuEtc1,
            this.mnuEtc2,
            this.separator,
            this.mnuEdit,
            this.mnuDelete});
            this.mnuFunc.Name = "mnuFunc";
            this.mnuFunc.Size = new System.Drawing.Size(130, 120);
            // 
            // mnuSMS
            // 
            this.mnuSMS.ForeColor = System.Drawing.Color.FromArgb(80, 80, 80);
            this.mnuSMS.Name = "mnuSMS";
            this.mnuSMS.Size = new System.Drawing.Size(129, 22);
            this.mnuSMS.Text = "SMS전송";
            this.mnuSMS.Click += new System.EventHandler(this.mnuFunc_Click);
            // 
            // mnuEtc1
            // 
            this.mnuEtc1.ForeColor = System.Drawing.Color.FromArgb(80, 80, 80);
            this.mnuEtc1.Name = "mnuEtc1";
            this.mnuEtc1.Size = new System.Drawing.Size(129, 22);
            this.mnuEtc1.Text = "추가작업1";
            this.mnuEtc1.Click += new System.EventHandler(this.mnuFunc_Click);
            // 
            // mnuEtc2
            // 
            this.mnuEtc2.ForeColor = System.Drawing.Color.FromArgb(80, 80, 80);
            this.mnuEtc2.Name = "mnuEtc2";
            this.mnuEtc2.Size = new System.Drawing.Size(129, 22);
            this.mnuEtc2.Text = "추가작업2";
            this.mnuEtc2.Click += new System.EventHandler(this.mnuFunc_Click);
            // 
            // separator
            // 
            this.separator.Name = "separator";
            this.separator.Size = new System.Drawing.Size(126, 6);
            // 
            // mnuEdit
            // 
            this.mnuEdit.ForeColor = System.Drawing.Color.FromArgb(80, 80, 80);
            this.mnuEdit.Name = "mnuEdit";
            this.mnuEdit.Size = new System.Drawing.Size(129, 22);
            this.mnuEdit.Text = "일괄수정";
            this.mnuEdit.Click += new System.EventHandler(this.mnuFunc_Click);
            // 
            // mnuDelete
            // 
            this.mnuDelete.ForeColor = System.Drawing.Color.FromArgb(80, 80, 80);
            this.mnuDelete.Name = "mnuDelete";
            this.mnuDelete.Size = new System.Drawing.Size(129, 22);
            this.mnuDelete.Text = "일괄삭제";
            this.mnuDelete.Click += new System.EventHandler(this.mnuFunc_Click);
            // 
            // lblCount
            // 
            this.lblCount.AutoSize = true;
            this.lblCount.BackColor = System.Drawing.Color.FromArgb(248, 172, 89);
            this.lblCount.ForeColor = System.Drawing.Color.White;
            this.lblCount.Location = new System.Drawing.Point(94, 11);
            this.lblCount.Margin = new System.Windows.Forms.Padding(0);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(55, 15);
            this.lblCount.TabIndex = 12;
            this.lblCount.Text = " 1568 ▼";
            this.lblCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCount.SizeChanged += new System.EventHandler(this.lblCount_SizeChanged);
            this.lblCount.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lblCount_MouseClick);
            this.lblCount.MouseLeave += new System.EventHandler(this.lblCount_MouseLeave);
            this.lblCount.MouseHover += new System.EventHandler(this.lblCount_MouseHover);
            this.lblCount.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblCount_MouseMove);
            // 
            // picRight_h
            // 
            this.picRight_h.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picRight_h.BackgroundImage")));
            this.picRight_h.Location = new System.Drawing.Point(173, 11);
            this.picRight_h.Name = "picRight_h";
            this.picRight_h.Size = new System.Drawing.Size(2, 15);
            this.picRight_h.TabIndex = 22;
            this.picRight_h.TabStop = false;
            this.picRight_h.Visible = false;
            // 
            // picLeft_h
            // 
            this.picLeft_h.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picLeft_h.BackgroundImage")));
            this.picLeft_h.Location = new System.Drawing.Point(166, 11);
            this.picLeft_h.Name = "picLeft_h";
            this.picLeft_h.Size = new System.Drawing.Size(2, 15);
            this.picLeft_h.TabIndex = 21;
            this.picLeft_h.TabStop = false;
            this.picLeft_h.Visible = false;
            // 
            // picRight
            // 
            this.picRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picRight.BackgroundImage")));
            this.picRight.Location = new System.Drawing.Point(149, 11);
            this.picRight.Name = "picRight";
            this.picRight.Size = new System.Drawing.Size(2, 15);
            this.picRight.TabIndex = 20;
            this.picRight.TabStop = false;
            // 
            // picLeft
            // 
            this.picLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picLeft.BackgroundImage")));
            this.picLeft.Location = new System.Drawing.Point(92, 11);
            this.picLeft.Name = "picLeft";
            this.picLeft.Size = new System.Drawing.Size(2, 15);
            this.picLeft.TabIndex = 19;
            this.picLeft.TabStop = false;
            // 
            // picFunc
            // 
            this.picFunc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picFunc.BackColor = System.Drawing.Color.Transparent;
            this.picFunc.BackgroundImage = Resource.btn_all;
            this.picFunc.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picFunc.Location = new System.Drawing.Point(437, 7);
            this.picFunc.Name = "picFunc";
            this.picFunc.Size = new System.Drawing.Size(80, 25);
            this.picFunc.TabIndex = 18;
            this.picFunc.TabStop = false;
            this.picFunc.Visible = false;
            this.picFunc.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picFunc_MouseClick);
            this.picFunc.MouseEnter += new System.EventHandler(this.picFunc_MouseEnter);
            this.picFunc.MouseLeave += new System.EventHandler(this.picFunc_MouseLeave);
            this.picFunc.MouseHover += new System.EventHandler(this.picFunc_MouseHover);
            // 
            // picCheck
            // 
            this.picCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picCheck.BackColor = System.Drawing.Color.Transparent;
            this.picCheck.BackgroundImage = Resource.check;
            this.picCheck.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picCheck.Location = new System.Drawing.Point(526, 10);
            this.picCheck.Name = "picCheck";
            this.picCheck.Size = new System.Drawing.Size(18, 18);
            this.picCheck.TabIndex = 17;
            this.picCheck.TabStop = false;
            this.picCheck.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picCheck_MouseClick);
            this.picCheck.MouseEnter += new System.EventHandler(this.picCheck_MouseEnter);
            this.picCheck.MouseLeave += new System.EventHandler(this.picCheck_MouseLeave);
            this.picCheck.MouseHover += new System.EventHandler(this.picCheck_MouseHover);
            // 
            // picExcel
            // 
            this.picExcel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picExcel.BackColor = System.Drawing.Color.Transparent;
            this.picExcel.BackgroundImage = Resource.excel;
            this.picExcel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picExcel.Location = new System.Drawing.Point(550, 10);
            this.picExcel.Name = "picExcel";
            this.picExcel.Size = new System.Drawing.Size(18, 18);
            this.picExcel.TabIndex = 16;
            this.picExcel.TabStop = false;
            this.picExcel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picExcel_MouseClick);
            this.picExcel.MouseEnter += new System.EventHandler(this.picExcel_MouseEnter);
            this.picExcel.MouseLeave += new System.EventHandler(this.picExcel_MouseLeave);
            this.picExcel.MouseHover += new System.EventHandler(this.picExcel_MouseHover);
            // 
            // picSetting
            // 
            this.picSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picSetting.BackColor = System.Drawing.Color.Transparent;
            this.picSetting.BackgroundImage = Resource.setting;
            this.picSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picSetting.Location = new System.Drawing.Point(574, 10);
            this.picSetting.Name = "picSetting";
            this.picSetting.Size = new System.Drawing.Size(18, 18);
            this.picSetting.TabIndex = 15;
            this.picSetting.TabStop = false;
            this.picSetting.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picSetting_MouseClick);
            this.picSetting.MouseEnter += new System.EventHandler(this.picSetting_MouseEnter);
            this.picSetting.MouseLeave += new System.EventHandler(this.picSetting_MouseLeave);
            this.picSetting.MouseHover += new System.EventHandler(this.picSetting_MouseHover);
            // 
            // picImage
            // 
            this.picImage.BackColor = System.Drawing.Color.Transparent;
            this.picImage.BackgroundImage = Resource.gridbar_back;
            this.picImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picImage.Location = new System.Drawing.Point(6, 1);
            this.picImage.Name = "picImage";
            this.picImage.Size = new System.Drawing.Size(18, 35);
            this.picImage.TabIndex = 10;
            this.picImage.TabStop = false;
            // 
            // DataGridViewBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(245, 245, 246);
            this.Controls.Add(this.picRight_h);
            this.Controls.Add(this.picLeft_h);
            this.Controls.Add(this.picRight);
            this.Controls.Add(this.picLeft);
            this.Controls.Add(this.lblCount);
            this.Controls.Add(this.picFunc);
            this.Controls.Add(this.picCheck);
            this.Controls.Add(this.picExcel);
            this.Controls.Add(this.picSetting);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.picImage);
            this.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "DataGridViewBar";
            this.Size = new System.Drawing.Size(597, 37);
            this.mnuFunc.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picRight_h)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLeft_h)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFunc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picExcel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox picImage;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.PictureBox picSetting;
        private System.Windows.Forms.PictureBox picExcel;
        private System.Windows.Forms.PictureBox picCheck;
        private System.Windows.Forms.PictureBox picFunc;
        private System.Windows.Forms.ContextMenuStrip mnuFunc;
        private System.Windows.Forms.ToolStripMenuItem mnuSMS;
        private System.Windows.Forms.ToolStripSeparator separator;
        private System.Windows.Forms.ToolStripMenuItem mnuEdit;
        private System.Windows.Forms.ToolStripMenuItem mnuDelete;
        private System.Windows.Forms.Label lblCount;
        private System.Windows.Forms.PictureBox picLeft;
        private System.Windows.Forms.PictureBox picRight;
        private System.Windows.Forms.PictureBox picLeft_h;
        private System.Windows.Forms.PictureBox picRight_h;
        private System.Windows.Forms.ToolStripMenuItem mnuEtc1;
        private System.Windows.Forms.ToolStripMenuItem mnuEtc2;
    }
}
