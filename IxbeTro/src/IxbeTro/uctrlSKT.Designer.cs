namespace IxbeTro
{
    partial class uctrlSKT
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tmrEvent = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // tmrEvent
            // 
            this.tmrEvent.Tick += new System.EventHandler(this.tmrEvent_Tick);
            // 
            // uctrlSKT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "uctrlSKT";
            this.Size = new System.Drawing.Size(25, 20);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Timer tmrEvent;
    }
}
