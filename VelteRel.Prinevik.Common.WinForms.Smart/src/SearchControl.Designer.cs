#region System
using System;
using System.Drawing;
using System.Windows.Forms;
#endregion

namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    partial class SearchControl
    {
        private System.ComponentModel.IContainer components = null;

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
            this.txtValue = new VelteRel.Prinevik.Common.WinForms.Smart.SmartTextBox();
            this.btnSection = new VelteRel.Prinevik.Common.WinForms.Smart.SmartButton();
            this.btnPlus = new VelteRel.Prinevik.Common.WinForms.Smart.SmartButton();
            this.btnMinus = new VelteRel.Prinevik.Common.WinForms.Smart.SmartButton();
            this.SuspendLayout();
            // 
            // txtValue
            // 
            this.txtValue.AllowNegativeNumber = false;
            this.txtValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtValue.BackColor = System.Drawing.Color.White;
            this.txtValue.BackgroundText = "";
            this.txtValue.DateType = DateType.년월일;
            this.txtValue.DValue = 0D;
            this.txtValue.FocusBackColor = System.Drawing.Color.White;
            this.txtValue.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtValue.ForeColor = System.Drawing.Color.FromArgb(80, 80, 80);
            this.txtValue.Location = new System.Drawing.Point(24, 0);
            this.txtValue.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.txtValue.MaxLength = 32767;
            this.txtValue.Multiline = false;
            this.txtValue.Name = "txtValue";
            this.txtValue.ReadOnly = false;
            this.txtValue.SelectedBorderColor = System.Drawing.Color.FromArgb(26, 179, 148);
            this.txtValue.Size = new System.Drawing.Size(166, 26);
            this.txtValue.TabIndex = 5;
            this.txtValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtValue.TextBoxType = TextBoxType.Text;
            this.txtValue.UseSystemPasswordChar = false;
            this.txtValue.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.txtValue.TextChanged += new System.EventHandler(this.txtValue_TextChanged);
            this.txtValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtValue_KeyDown);
            // 
            // btnSection
            // 
            this.btnSection.BackColor = System.Drawing.Color.Transparent;
            this.btnSection.ClickBottomColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnSection.ClickBoundColor = System.Drawing.Color.FromArgb(210, 210, 210);
            this.btnSection.Clicked = false;
            this.btnSection.ClickTextColor = System.Drawing.Color.FromArgb(103, 106, 108);
            this.btnSection.ClickTopColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnSection.CornerRadius = 0;
            this.btnSection.DisableBottomColor = System.Drawing.Color.FromArgb(220, 220, 220);
            this.btnSection.DisableBoundColor = System.Drawing.Color.FromArgb(208, 208, 208);
            this.btnSection.DisableTextColor = System.Drawing.Color.FromArgb(169, 169, 169);
            this.btnSection.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSection.Image = VelteRel.Prinevik.Common.WinForms.Resource.seach_dropdown;
            this.btnSection.ImageGap = 8;
            this.btnSection.ImageSize = new System.Drawing.Size(8, 4);
            this.btnSection.Location = new System.Drawing.Point(0, 0);
            this.btnSection.Margin = new System.Windows.Forms.Padding(0);
            this.btnSection.Name = "btnSection";
            this.btnSection.NormalBottomColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnSection.NormalBoundColor = System.Drawing.Color.FromArgb(231, 234, 236);
            this.btnSection.NormalTopColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnSection.OverBottomColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnSection.OverBoundColor = System.Drawing.Color.FromArgb(210, 210, 210);
            this.btnSection.OverTextColor = System.Drawing.Color.FromArgb(103, 106, 108);
            this.btnSection.OverTopColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnSection.ShortCut = "";
            this.btnSection.ShortcutTextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnSection.Size = new System.Drawing.Size(25, 26);
            this.btnSection.TabIndex = 6;
            this.btnSection.Text = "";
            this.btnSection.TextColor = System.Drawing.Color.FromArgb(103, 106, 108);
            this.btnSection.Type = SmartButton.ButtonType.Arrow;
            this.btnSection.Click += new System.EventHandler(this.btnSection_Click);
            // 
            // btnPlus
            // 
            this.btnPlus.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnPlus.BackColor = System.Drawing.Color.Transparent;
            this.btnPlus.ClickBottomColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnPlus.ClickBoundColor = System.Drawing.Color.FromArgb(210, 210, 210);
            this.btnPlus.Clicked = false;
            this.btnPlus.ClickTextColor = System.Drawing.Color.FromArgb(103, 106, 108);
            this.btnPlus.ClickTopColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnPlus.CornerRadius = 0;
            this.btnPlus.DisableBottomColor = System.Drawing.Color.FromArgb(220, 220, 220);
            this.btnPlus.DisableBoundColor = System.Drawing.Color.FromArgb(208, 208, 208);
            this.btnPlus.DisableTextColor = System.Drawing.Color.FromArgb(169, 169, 169);
            this.btnPlus.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPlus.Image = VelteRel.Prinevik.Common.WinForms.Resource.plus1;
            this.btnPlus.ImageGap = 6;
            this.btnPlus.ImageSize = new System.Drawing.Size(12, 12);
            this.btnPlus.Location = new System.Drawing.Point(189, 0);
            this.btnPlus.Margin = new System.Windows.Forms.Padding(0);
            this.btnPlus.Name = "btnPlus";
            this.btnPlus.NormalBottomColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnPlus.NormalBoundColor = System.Drawing.Color.FromArgb(231, 234, 236);
            this.btnPlus.NormalTopColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnPlus.OverBottomColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnPlus.OverBoundColor = System.Drawing.Color.FromArgb(210, 210, 210);
            this.btnPlus.OverTextColor = System.Drawing.Color.FromArgb(103, 106, 108);
            this.btnPlus.OverTopColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnPlus.ShortCut = "";
            this.btnPlus.ShortcutTextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnPlus.Size = new System.Drawing.Size(25, 26);
            this.btnPlus.TabIndex = 7;
            this.btnPlus.Text = "";
            this.btnPlus.TextColor = System.Drawing.Color.FromArgb(103, 106, 108);
            this.btnPlus.Type = SmartButton.ButtonType.Arrow;
            this.btnPlus.Click += new System.EventHandler(this.btnPlus_Click);
            // 
            // btnMinus
            // 
            this.btnMinus.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnMinus.BackColor = System.Drawing.Color.Transparent;
            this.btnMinus.ClickBottomColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnMinus.ClickBoundColor = System.Drawing.Color.FromArgb(210, 210, 210);
            this.btnMinus.Clicked = false;
            this.btnMinus.ClickTextColor = System.Drawing.Color.FromArgb(103, 106, 108);
            this.btnMinus.ClickTopColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnMinus.CornerRadius = 0;
            this.btnMinus.DisableBottomColor = System.Drawing.Color.FromArgb(220, 220, 220);
            this.btnMinus.DisableBoundColor = System.Drawing.Color.FromArgb(208, 208, 208);
            this.btnMinus.DisableTextColor = System.Drawing.Color.FromArgb(169, 169, 169);
            this.btnMinus.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMinus.Image = VelteRel.Prinevik.Common.WinForms.Resource.minus;
            this.btnMinus.ImageGap = 6;
            this.btnMinus.ImageSize = new System.Drawing.Size(12, 12);
            this.btnMinus.Location = new System.Drawing.Point(189, 0);
            this.btnMinus.Margin = new System.Windows.Forms.Padding(0);
            this.btnMinus.Name = "btnMinus";
            this.btnMinus.NormalBottomColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnMinus.NormalBoundColor = System.Drawing.Color.FromArgb(231, 234, 236);
            this.btnMinus.NormalTopColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnMinus.OverBottomColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnMinus.OverBoundColor = System.Drawing.Color.FromArgb(210, 210, 210);
            this.btnMinus.OverTextColor = System.Drawing.Color.FromArgb(103, 106, 108);
            this.btnMinus.OverTopColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnMinus.ShortCut = "";
            this.btnMinus.ShortcutTextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnMinus.Size = new System.Drawing.Size(25, 26);
            this.btnMinus.TabIndex = 8;
            this.btnMinus.Text = "";
            this.btnMinus.TextColor = System.Drawing.Color.FromArgb(103, 106, 108);
            this.btnMinus.Type = SmartButton.ButtonType.Arrow;
            this.btnMinus.Click += new System.EventHandler(this.btnMinus_Click);
            // 
            // SearchControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.txtValue);
            this.Controls.Add(this.btnPlus);
            this.Controls.Add(this.btnSection);
            this.Controls.Add(this.btnMinus);
            this.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.FromArgb(80, 80, 80);
            this.Name = "SearchControl";
            this.Size = new System.Drawing.Size(214, 26);
            this.ResumeLayout(false);

        }

        #region Designer
        private SmartTextBox txtValue;
        private SmartButton btnSection;
        private SmartButton btnPlus;
        private SmartButton btnMinus;
        #endregion
    }
}
