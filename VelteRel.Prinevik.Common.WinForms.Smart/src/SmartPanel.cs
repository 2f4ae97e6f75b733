/*
 * Panel that draws a one-pixel border in a configurable color, where each of the four sides can be
 * hidden on its own. Setting the color or a side flag stores the value and asks for a repaint once
 * the window handle exists, so the next paint draws the border with the new state. Resizing also
 * forces a repaint so the border follows the new edges. The constructor applies the default look
 * and then turns on double-buffered user painting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    public class SmartPanel : Panel
    {
        #region FIELD
        private IContainer components = null;
        /// <summary>
        /// Matches the DefaultValue attribute, so the designer writes no value for this property
        /// while it stays unchanged.
        /// </summary>
        private Color _clrBounds = Color.FromArgb(221, 221, 221);
        /// <summary>
        /// All four side flags start true, which draws a closed rectangle.
        /// </summary>
        private bool _showTopLine = true;
        private bool _showBottomLine = true;
        private bool _showLeftLine = true;
        private bool _showRightLine = true;
        #endregion

        #region PROPERTY
        #region BouondsColor
        [Category("모양")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "221, 221, 221")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color BouondsColor
        {
            get { return _clrBounds; }
            set
            {
                _clrBounds = value;
                // Before the handle exists nothing is on screen yet, so the value is only stored
                // and the first paint picks it up.
                if (this.IsHandleCreated)
                    this.Invalidate();
            }
        }
        #endregion

        #region ShowTopLine
        [Category("모양")]
        [Browsable(true)]
        public bool ShowTopLine
        {
            get { return _showTopLine; }
            set
            {
                _showTopLine = value;
                if (this.IsHandleCreated)
                    this.Invalidate();
            }
        }
        #endregion

        #region ShowBottomLine
        [Category("모양")]
        [Browsable(true)]
        public bool ShowBottomLine
        {
            get { return _showBottomLine; }
            set
            {
                _showBottomLine = value;
                if (this.IsHandleCreated)
                    this.Invalidate();
            }
        }
        #endregion

        #region ShowLeftLine
        [Category("모양")]
        [Browsable(true)]
        public bool ShowLeftLine
        {
            get { return _showLeftLine; }
            set
            {
                _showLeftLine = value;
                if (this.IsHandleCreated)
                    this.Invalidate();
            }
        }
        #endregion

        #region ShowRightLine
        [Category("모양")]
        [Browsable(true)]
        public bool ShowRightLine
        {
            get { return _showRightLine; }
            set
            {
                _showRightLine = value;
                if (this.IsHandleCreated)
                    this.Invalidate();
            }
        }
        #endregion
        #endregion

        #region OnPaint
        protected override void OnPaint(PaintEventArgs e)
        {
            // The border is drawn before base.OnPaint, so Paint event handlers draw on top of it.
            DrawBounds(e.Graphics);

            base.OnPaint(e);
        }
        #endregion

        #region DrawBounds
        private void DrawBounds(Graphics g)
        {
            Rectangle rect = this.ClientRectangle;
            // Right and Bottom are one past the last pixel. For example, a width of 349 gives
            // Right = 349, outside the control; after this step Right = 348, the last visible
            // column.
            rect.Width -= 1;
            rect.Height -= 1;
            // The pen is created for each paint and disposed after the four lines are drawn.
            using (Pen p = new Pen(_clrBounds))
            {
                // Each side is drawn on its own; neighboring sides share their corner pixel.
                if (_showTopLine)
                    g.DrawLine(p, rect.X, rect.Y, rect.Right, rect.Y);
                if (_showBottomLine)
                    g.DrawLine(p, rect.X, rect.Bottom, rect.Right, rect.Bottom);
                if (_showLeftLine)
                    g.DrawLine(p, rect.X, rect.Y, rect.X, rect.Bottom);
                if (_showRightLine)
                    g.DrawLine(p, rect.Right, rect.Y, rect.Right, rect.Bottom);
            }
        }
        #endregion

        #region GetGraphicsPath
        private GraphicsPath GetGraphicsPath(Rectangle rect)
        {
            float x = rect.X;
            float y = rect.Y;
            float width = rect.Width;
            float height = rect.Height;
            // Traces top, right, bottom and left edges in turn over the full width and height,
            // without the one-pixel shrink; the caller owns the returned path and must dispose it.
            GraphicsPath path = new GraphicsPath();
            path.AddLine(x, y, x + width, y);
            path.AddLine(x + width, y, x + width, y + height);
            path.AddLine(x + width, y + height, x, y + height);
            path.AddLine(x, y + height, x, y);

            return path;
        }
        #endregion

        #region OnSizeChanged
        protected override void OnSizeChanged(EventArgs e)
        {
            // Without this repaint the right and bottom lines are not redrawn at the new edges.
            this.Invalidate();

            base.OnSizeChanged(e);
        }
        #endregion

        #region CTOR
        public SmartPanel()
            : base()
        {
            InitializeComponent();

            // 더블버퍼링 설정
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            // Painting everything in WM_PAINT, together with double buffering, avoids a separate
            // background erase and reduces flicker. UserPaint makes the control paint itself.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
        }

        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // Components are released only on explicit disposal, not from the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// These defaults are set in the constructor, so property values a form assigns after
        /// construction replace them.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.BackColor = Color.FromArgb(243, 243, 244);
            this.Font = new Font("맑은 고딕", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            this.Size = new System.Drawing.Size(349, 35);

            this.ResumeLayout(false);
        }
        #endregion
    }
}
