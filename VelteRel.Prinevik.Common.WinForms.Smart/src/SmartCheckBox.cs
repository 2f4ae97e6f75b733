/*
 * Draws a flat checkbox entirely by hand. The base painting runs first, then the whole surface is
 * cleared to BackColor, and the label, the check image and a light gray box outline are painted
 * over it. When StyleManager is initialized, its style name picks which resource image is used for
 * the check.
 */
namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    public class SmartCheckBox : System.Windows.Forms.CheckBox
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The box sits at (4,4) and is 14 pixels square; the label at x = 22 and the check image
        /// at (5,5) are placed relative to it.
        /// </summary>
        private System.Drawing.Rectangle _rectCheck = new System.Drawing.Rectangle(4, 4, 14, 14);

        public SmartCheckBox()
        {
            BackColor = System.Drawing.Color.White;
            ForeColor = System.Drawing.Color.FromArgb(80, 80, 80);
            FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            FlatAppearance.BorderSize = 0;
            AutoSize = false;
            Height = 22;
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pevent)
        {
            base.OnPaint(pevent);

            System.Drawing.Image img = Resource.cki_check;

            if (StyleManager.IsInitialize)
            {
                // Only the names "CRM" and "FIT" pick an image; any other style keeps the default
                // cki_check set above.
                switch (StyleManager.DefaultStyle.Name)
                {
                    case "CRM":
                        img = Resource.cki_check;
                        break;
                    case "FIT":
                        img = Resource.cki_check1;
                        break;
                }
            }

            // Clearing after base.OnPaint wipes whatever the base class drew, so only the drawing
            // below is visible.
            pevent.Graphics.Clear(BackColor);

            if (Enabled == true)
                System.Windows.Forms.TextRenderer.DrawText(pevent.Graphics, Text, Font, new System.Drawing.Point(22, 4), ForeColor);
            else
                System.Windows.Forms.TextRenderer.DrawText(pevent.Graphics, Text, Font, new System.Drawing.Point(22, 4), System.Drawing.Color.FromArgb(120, 120, 120));

            // An unchecked box is filled white instead of showing the image; the outline is drawn
            // afterwards in both cases so it stays on top.
            if (Checked == true)
                pevent.Graphics.DrawImage(img, 5, 5);
            else
                pevent.Graphics.FillRectangle(System.Drawing.Brushes.White, _rectCheck);

            using (System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.FromArgb(229, 230, 231)))
            {
                pevent.Graphics.DrawRectangle(p, _rectCheck);
            }
        }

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
            components = new System.ComponentModel.Container();
        }
    }
}
