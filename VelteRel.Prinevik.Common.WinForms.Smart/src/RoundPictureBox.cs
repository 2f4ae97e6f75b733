/*
 * A PictureBox clipped to a rounded rectangle: each resize builds a GraphicsPath of four edges and
 * four quarter-circle corners from the current size and sets it as the control's Region.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    public class RoundPictureBox : System.Windows.Forms.PictureBox
    {
        private IContainer components;

        public RoundPictureBox()
        {
            BackColor = Color.DarkGray; 
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            using (GraphicsPath gp=new GraphicsPath())
            {
                int x = 0;
                int y = 0;
                int width = Width;
                int height = Height;
                // Each arc's bounding box is 16 pixels square (diameter * 2), so every corner has
                // an 8-pixel radius.
                int diameter = 8;

                gp.AddLine(x + diameter, y, x + width - diameter * 2, y);
                // Angles run clockwise from the positive x axis, so 270 plus 90 sweeps the
                // top-right corner; consecutive segments are joined into one figure.
                gp.AddArc(x + width - diameter * 2, y, diameter * 2, diameter * 2, 270, 90);
                gp.AddLine(x + width, y + diameter, x + width, y + height - diameter * 2);
                gp.AddArc(x + width - diameter * 2, y + height - diameter * 2, diameter * 2, diameter * 2, 0, 90);
                gp.AddLine(x + width - diameter * 2, y + height, x + diameter, y + height);
                gp.AddArc(x, y + height - diameter * 2, diameter * 2, diameter * 2, 90, 90);
                gp.AddLine(x, y + height - diameter * 2, x, y + diameter);
                gp.AddArc(x, y, diameter * 2, diameter * 2, 180, 90);
                gp.CloseFigure();
                // The Region limits both painting and mouse hit-testing to the path; it is rebuilt
                // on each resize because its coordinates come from Width and Height.
                this.Region = new Region(gp);
                
            }
            
        }

        protected override void Dispose(bool disposing)
        {
            // The constructor never calls InitializeComponent, so components can be null here.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
