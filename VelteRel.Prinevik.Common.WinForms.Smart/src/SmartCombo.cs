/*
 * Draws a flat combo box by hand. OnPaint paints an arrow image, a border that turns to
 * SelectedBorderColor while focused, a separator line and the current text. The drop-down list is
 * owner-drawn with 26-pixel rows and a light blue highlight. Changing Text and opening the
 * drop-down both trigger a repaint so the painted text stays current.
 */
namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    public class SmartCombo : System.Windows.Forms.ComboBox
    {
        #region # Declaration Part ----------------------------------------------------------------

        /// <summary>
        /// Text is painted by OnPaint rather than by the native control, so setting it invalidates
        /// the control to show the new value.
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }

        [System.ComponentModel.Browsable(true)]
        public System.Drawing.Color SelectedBorderColor
        {
            get { return _clrSelectedBorder; }
            // While StyleManager is initialized the assigned value is ignored and the style's
            // color is stored instead.
            set { _clrSelectedBorder = StyleManager.IsInitialize
                ? StyleManager.DefaultStyle.Color
                : value; }
        }
        private System.Drawing.Color _clrSelectedBorder = System.Drawing.Color.FromArgb(0x1A, 0xB3, 0x94);

        private System.ComponentModel.IContainer components;

        #endregion ------------------------------------------------------------------------------

        #region # Constructor Part ---------------------------------------------------------------

        public SmartCombo()
        {
            InitializeComponent();
            SetStyle(System.Windows.Forms.ControlStyles.UserPaint
                | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint
                | System.Windows.Forms.ControlStyles.DoubleBuffer, true);
        }

        #endregion ------------------------------------------------------------------------------

        #region # Event Part -----------------------------------------------------------------

        protected override void OnCreateControl()
        {
            Font = new System.Drawing.Font("맑은 고딕", 10F);

            base.OnCreateControl();
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // Example: a 121-pixel-wide control gives rect.Width 120, so the arrow is drawn at x =
            // 104, the separator at x = 95, and the text area is 95 pixels wide.
            var rect = ClientRectangle;
            rect.Width -= 1;
            rect.Height -= 1;

            e.Graphics.DrawImage(Resource.arrow, rect.Width - 16, 11);

            // The border is light gray when the control is unfocused; focus switches it to
            // _clrSelectedBorder.
            System.Drawing.Color borderColor = System.Drawing.Color.FromArgb(229, 230, 231);

            if (Focused)
                borderColor = _clrSelectedBorder;

            using (System.Drawing.Pen p = new System.Drawing.Pen(borderColor))
            {
                e.Graphics.DrawRectangle(p, rect);

                e.Graphics.DrawLine(p, rect.Width - 25, rect.Y, rect.Width - 25, rect.Height);
            }

            if (Text != string.Empty)
            {
                using (var font = new System.Drawing.Font("맑은 고딕", 9F))
                {
                    // Narrowing the rectangle by 25 keeps the text left of the separator line.
                    rect.Width -= 25;

                    System.Windows.Forms.TextRenderer.DrawText(e.Graphics, Text, font,
                        rect, System.Drawing.Color.FromArgb(80, 80, 80),
                        System.Windows.Forms.TextFormatFlags.SingleLine
                        | System.Windows.Forms.TextFormatFlags.VerticalCenter);
                }
            }
        }

        protected override void OnDropDown(System.EventArgs e)
        {
            base.OnDropDown(e);

            Invalidate();
        }

        protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
        {
            // A negative index has no item to read, so nothing is drawn.
            if (e.Index < 0)
                return;

            // While the control is unfocused, items are not painted at all.
            if (Focused == false)
                return;

            // The highlight applies when the item has either the Focus or the Selected state; all
            // other items get a plain white fill.
            if ((e.State & System.Windows.Forms.DrawItemState.Focus) != 0
                || (e.State & System.Windows.Forms.DrawItemState.Selected) != 0)
            {
                var rect = e.Bounds;
                rect.Width -= 1;
                rect.Height -= 1;

                using (System.Drawing.Brush b = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(190, 235, 255)))
                {
                    e.Graphics.FillRectangle(b, rect);
                }

                using (System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.FromArgb(181, 216, 232)))
                {
                    e.Graphics.DrawRectangle(p, rect);
                }
            }
            else
            {
                e.Graphics.FillRectangle(System.Drawing.Brushes.White, e.Bounds);
            }

            using (var font = new System.Drawing.Font("맑은 고딕", 9F))
            {
                System.Windows.Forms.TextRenderer.DrawText(
                    e.Graphics, GetItemText(Items[e.Index]), font, e.Bounds,
                    System.Drawing.Color.FromArgb(80, 80, 80),
                    System.Windows.Forms.TextFormatFlags.SingleLine 
                    | System.Windows.Forms.TextFormatFlags.VerticalCenter);
            }

            base.OnDrawItem(e);
        }

        protected override void OnMeasureItem(System.Windows.Forms.MeasureItemEventArgs e)
        {
            // Every item gets the same 26-pixel height; this method is called because
            // InitializeComponent sets DrawMode to OwnerDrawVariable.
            e.ItemHeight = 26;

            base.OnMeasureItem(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion -----------------------------------------------------------------------------

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SmartCombo
            // 
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.ForeColor = System.Drawing.Color.Transparent;
            this.Size = new System.Drawing.Size(121, 23);
            this.ResumeLayout(false);

        }
    }
}
