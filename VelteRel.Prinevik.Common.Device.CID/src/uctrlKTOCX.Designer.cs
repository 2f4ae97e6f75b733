namespace VelteRel.Prinevik.Common.Device.CID
{
    partial class uctrlKTOCX
    {
        private System.ComponentModel.IContainer components = null;

        public AxKTPCBizLib.AxKTPCBizX axKTPCBizX;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctrlKTOCX));
            this.axKTPCBizX = new AxKTPCBizLib.AxKTPCBizX();
            ((System.ComponentModel.ISupportInitialize)(this.axKTPCBizX)).BeginInit();
            this.SuspendLayout();
            // 
            // axKTPCBizX
            // 
            this.axKTPCBizX.Enabled = true;
            this.axKTPCBizX.Location = new System.Drawing.Point(11, 14);
            this.axKTPCBizX.Name = "axKTPCBizX";
            this.axKTPCBizX.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axKTPCBizX.OcxState")));
            this.axKTPCBizX.Size = new System.Drawing.Size(192, 192);
            this.axKTPCBizX.TabIndex = 0;
            this.axKTPCBizX.EventCallTerminate += new AxKTPCBizLib._IKTPCBizXEvents_EventCallTerminateEventHandler(this.EventCallTerminate);
            this.axKTPCBizX.EventCTC += new AxKTPCBizLib._IKTPCBizXEvents_EventCTCEventHandler(this.EventCTC);
            this.axKTPCBizX.EventConnect += new AxKTPCBizLib._IKTPCBizXEvents_EventConnectEventHandler(this.EventConnect);
            this.axKTPCBizX.EventLogin += new AxKTPCBizLib._IKTPCBizXEvents_EventLoginEventHandler(this.EventLogin);
            this.axKTPCBizX.EventCID += new AxKTPCBizLib._IKTPCBizXEvents_EventCIDEventHandler(this.EventCID);
            // 
            // uctrlKTOCX
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.axKTPCBizX);
            this.Name = "uctrlKTOCX";
            this.Size = new System.Drawing.Size(51, 36);
            ((System.ComponentModel.ISupportInitialize)(this.axKTPCBizX)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
