/*
 * Shows rows of a name plus a rounded count badge in an owner-drawn list box. Items are CNT_ITEM
 * objects, added one at a time through AddItem or in bulk by assigning a DataTable to DataSource
 * once FieldName and FieldCount are set. OnMeasureItem widens a shared badge width as counts are
 * measured, and OnDrawItem hands each row to DrawRow, which paints the badge at that width so the
 * badges line up. OnPaint paints the client area itself, calls OnDrawItem for each row in the clip
 * area, and finally draws the optional outer border lines.
 */
namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    public class SmartCntListBox : System.Windows.Forms.ListBox
    {
        #region # Data Set Part -----------------------------------------------------------------

        /// <summary>
        /// Holds one row's label, its count and the DataRow it came from; the values are fixed at
        /// construction, and Row is null for items added through AddItem(name, count).
        /// </summary>
        public class CNT_ITEM
        {
            private string _name;
            private int _count;
            private System.Data.DataRow _row;

            public string Name
            {
                get { return _name; }
            }

            public int Count
            {
                get { return _count; }
            }

            public System.Data.DataRow Row
            {
                get { return _row; }
            }

            public CNT_ITEM(string name, int count, System.Data.DataRow row)
            {
                _name = name;
                _count = count;
                _row = row;
            }
        }

        #endregion -----------------------------------------------------------------------------

        #region # Declaration Part ----------------------------------------------------------------

        /// <summary>
        /// Badge width in pixels; it starts at 30 and is only ever raised by OnMeasureItem, so one
        /// wide count widens the badge on every row. _cntMargin is the gap between the badge and
        /// the row's right edge.
        /// </summary>
        private float _cntWidth = 30;
        private float _cntMargin = 8;

        /// <summary>
        /// Font for the badge number, shared by measuring and drawing so both see the same text
        /// width; it is disposed in Dispose.
        /// </summary>
        private System.Drawing.Font _fontCnt = new System.Drawing.Font("맑은 고딕", 8F, System.Drawing.FontStyle.Bold);

        private string _fieldName = string.Empty;

        public string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; }
        }

        private string _fieldCount = string.Empty;

        public string FieldCount
        {
            get { return _fieldCount; }
            set { _fieldCount = value; }
        }

        /// <summary>
        /// Write-only. A value that is not a DataTable, or one set while FieldName or FieldCount is
        /// empty, is ignored and the current items stay. Otherwise the list is cleared and refilled
        /// with one item per row, the name taken with ToString and the count with Convert.ToInt32,
        /// which throws on DBNull or non-numeric values.
        /// </summary>
        public object DataSource
        {
            set
            {
                if (value is System.Data.DataTable
                    && string.IsNullOrEmpty(_fieldName) == false
                    && string.IsNullOrEmpty(_fieldCount) == false)
                {
                    this.Items.Clear();

                    System.Data.DataTable dt = (value as System.Data.DataTable);

                    foreach (System.Data.DataRow dr in dt.Rows)
                    {
                        AddItem(dr[_fieldName].ToString(), System.Convert.ToInt32(dr[_fieldCount]), dr);
                    }
                }
            }
        }

        private System.Drawing.Color _clrBounds = System.Drawing.Color.FromArgb(221, 221, 221);

        /// <summary>
        /// Color of the outer border lines and of each row's grid lines; the setter repaints only
        /// once the window handle exists.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue("221, 221, 221")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Category("모양")]
        public System.Drawing.Color BouondsColor
        {
            get { return _clrBounds; }
            set
            {
                _clrBounds = value;
                if (IsHandleCreated == true)
                    this.Invalidate();
            }
        }

        /// <summary>
        /// This flag and the three below each switch one side of the outer border drawn by
        /// DrawBounds, and each repaints once the handle exists.
        /// </summary>
        private bool _showTopLine = true;

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("모양")]
        public bool ShowTopLine
        {
            get { return _showTopLine; }
            set
            {
                _showTopLine = value;
                if (IsHandleCreated == true)
                    this.Invalidate();
            }
        }

        private bool _showBottomLine = true;

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("모양")]
        public bool ShowBottomLine
        {
            get { return _showBottomLine; }
            set
            {
                _showBottomLine = value;
                if (IsHandleCreated == true)
                    this.Invalidate();
            }
        }

        private bool _showLeftLine = true;

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("모양")]
        public bool ShowLeftLine
        {
            get { return _showLeftLine; }
            set
            {
                _showLeftLine = value;
                if (IsHandleCreated == true)
                    this.Invalidate();
            }
        }

        private bool _showRightLine = true;

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("모양")]
        public bool ShowRightLine
        {
            get { return _showRightLine; }
            set
            {
                _showRightLine = value;
                if (IsHandleCreated == true)
                    this.Invalidate();
            }
        }
	
	    private System.ComponentModel.IContainer components;

        #endregion ------------------------------------------------------------------------------

        #region # Constructor Part ---------------------------------------------------------------

        public SmartCntListBox()
        {
            // InitializeComponent runs first so its BorderStyle, Font and Size are in place; the
            // styles below then make the control double-buffered and painted through OnPaint.
            InitializeComponent();
            DoubleBuffered = true;
            SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
        }

        #endregion ------------------------------------------------------------------------------
        
        #region # Event Part -----------------------------------------------------------------

        protected override void OnCreateControl()
        {
            // Owner-draw variable mode makes the list box call OnMeasureItem per item. The
            // 45-pixel ItemHeight set here replaces the 15 from InitializeComponent and is the row
            // height DrawRow lays out for, with the badge from top + 14 to top + 32.
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.ItemHeight = 45;

            base.OnCreateControl();
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            if (this.Items.Count != 0)
            {
                // The whole clip rectangle is filled with BackColor first, so any space below the
                // last row shows plain background.
                System.Drawing.Region remainingRegion = new System.Drawing.Region(e.ClipRectangle);

                using (System.Drawing.SolidBrush backBrush = new System.Drawing.SolidBrush(this.BackColor))
                    e.Graphics.FillRegion(backBrush, remainingRegion);

                if (this.Items.Count > 0)
                {
                    for (int i = 0; i < this.Items.Count; i++)
                    {
                        System.Drawing.Rectangle bounds = this.GetItemRectangle(i);

                        // Rows outside the clip rectangle are skipped, so a partial repaint only
                        // redraws the rows it touches.
                        if (e.ClipRectangle.IntersectsWith(bounds))
                        {
                            // A row counts as selected by SelectedIndex in One mode and by
                            // SelectedIndices in both multi modes; with SelectionMode.None every
                            // row is drawn with the Default state.
                            if ((this.SelectionMode == System.Windows.Forms.SelectionMode.One && this.SelectedIndex == i)
                            || (this.SelectionMode == System.Windows.Forms.SelectionMode.MultiSimple && this.SelectedIndices.Contains(i))
                            || (this.SelectionMode == System.Windows.Forms.SelectionMode.MultiExtended && this.SelectedIndices.Contains(i)))
                            {
                                this.OnDrawItem(new System.Windows.Forms.DrawItemEventArgs(e.Graphics, this.Font,
                                 bounds, i,
                                 System.Windows.Forms.DrawItemState.Selected, this.ForeColor,
                                 this.BackColor));
                            }
                            else
                            {
                                this.OnDrawItem(new System.Windows.Forms.DrawItemEventArgs(e.Graphics, this.Font,
                                 bounds, i,
                                 System.Windows.Forms.DrawItemState.Default, this.ForeColor,
                                 this.BackColor));
                            }
                            remainingRegion.Complement(bounds);
                        }
                    }
                }
                remainingRegion.Dispose();
            }

            // The outer border is drawn after the rows so it sits over them, and it is drawn even
            // when the list is empty.
            DrawBounds(e.Graphics);

            base.OnPaint(e);
        }

        private void DrawBounds(System.Drawing.Graphics g)
        {
            System.Drawing.Rectangle rect = this.ClientRectangle;

            // Shrinking by one pixel keeps the right and bottom lines inside the client area,
            // since a line at Right or Bottom would fall just outside it.
            rect.Width -= 1;
            rect.Height -= 1;

            using (System.Drawing.Pen p = new System.Drawing.Pen(_clrBounds))
            {
                if (_showTopLine == true)
                    g.DrawLine(p, rect.X, rect.Y, rect.Right, rect.Y);
                if (_showBottomLine == true)
                    g.DrawLine(p, rect.X, rect.Bottom, rect.Right, rect.Bottom);
                if (_showLeftLine == true)
                    g.DrawLine(p, rect.X, rect.Y, rect.X, rect.Bottom);
                if (_showRightLine == true)
                    g.DrawLine(p, rect.Right, rect.Y, rect.Right, rect.Bottom);
            }
        }

        protected override void OnMeasureItem(System.Windows.Forms.MeasureItemEventArgs e)
        {
            // Guards against an index past the list; otherwise the item is measured without
            // changing e.ItemHeight.
            if (Items.Count <= e.Index)
                return;

            CNT_ITEM item = (CNT_ITEM)Items[e.Index];

            // N0 formats the count with group separators and no decimals in the current culture,
            // for example 12345 as "12,345" under an English culture.
            string cnt = string.Format("{0:N0}", item.Count);

            System.Drawing.SizeF sizef = e.Graphics.MeasureString(cnt, _fontCnt);

            // The 10 pixels add padding around the number. Example: if "12,345" measures 35.2 px,
            // the width goes from 30 to max(30, 45.2) = 45.2.
            _cntWidth = System.Math.Max(_cntWidth, sizef.Width + 10);

            base.OnMeasureItem(e);
        }

        protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
        {
            if (Items.Count == 0)
                return;

            if (e.Index < 0)
                return;

            CNT_ITEM item = (CNT_ITEM)Items[e.Index];

            // A selected row is redrawn with the Selected bit cleared and a pale back color, so
            // DrawBackground paints that color instead of the system highlight; the selection then
            // shows through DrawRow's blue badge and left bar.
            if ((e.State & System.Windows.Forms.DrawItemState.Selected) == System.Windows.Forms.DrawItemState.Selected)
            {
                e = new System.Windows.Forms.DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index,
                e.State ^ System.Windows.Forms.DrawItemState.Selected, e.ForeColor,
                System.Drawing.Color.FromArgb(245, 246, 250));

                e.DrawBackground();

                using (System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(76, 132, 255)))
                {
                    DrawRow(e.Graphics, Font, b, e.Bounds, item, true);
                }
            }
            else
            {
                e.DrawBackground();

                // DrawRow does not use the brush it is given.
                using (System.Drawing.SolidBrush foreBrush = new System.Drawing.SolidBrush(e.ForeColor))
                    DrawRow(e.Graphics, Font, foreBrush,
                        e.Bounds, item, false);
            }
        }

        /// <summary>
        /// Returns the index that Items.Add gives the new item; the item carries no DataRow.
        /// </summary>
        public int AddItem(string name, int count)
        {
            return AddItem(name, count, null);
        }

        public int AddItem(string name, int count, System.Data.DataRow row)
        {
            return this.Items.Add(new CNT_ITEM(name, count, row));
        }

        #endregion -----------------------------------------------------------------------------

        private void DrawRow(System.Drawing.Graphics g, System.Drawing.Font font,
            System.Drawing.Brush brush, System.Drawing.Rectangle rect, 
            CNT_ITEM item, bool selected)
        {
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // x comes from the row width, so the badge's right edge lands _cntMargin pixels from
            // the right. Example: width 200, _cntWidth 30 and margin 8 give x = 162, so the badge
            // spans 162 to 192 and runs from top + 14 to top + 32.
            int x = (int)(rect.Width - (_cntWidth + _cntMargin));
            int y = rect.Top + 14;
            int w = (int)_cntWidth;
            int h = 18;
            int r = 8;

            // The badge outline is four straight edges joined by quarter arcs of a 16-pixel circle
            // (r = 8), which on an 18-pixel height makes the ends almost fully round.
            using (System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath())
            {
                path.AddLine(x + r, y, x + w - (r * 2), y);
                path.AddArc(x + w - (r * 2), y, r * 2, r * 2, 270, 90);

                path.AddLine(x + w, y + r, x + w, y + h - (r * 2));
                path.AddArc(x + w - (r * 2), y + h - (r * 2), r * 2, r * 2, 0, 90);

                path.AddLine(x + w - (r * 2), y + h, x + r, y + h);
                path.AddArc(x, y + h - (r * 2), r * 2, r * 2, 90, 90);

                path.AddLine(x, y + h - (r * 2), x, y + r);
                path.AddArc(x, y, r * 2, r * 2, 180, 90);

                path.CloseFigure();

                using (System.Drawing.Brush b = new System.Drawing.SolidBrush(selected == true ? System.Drawing.Color.FromArgb(212, 223, 251) : System.Drawing.Color.FromArgb(222, 225, 232)))
                {
                    g.FillPath(b, path);
                }
            }

            using (System.Drawing.StringFormat sf = new System.Drawing.StringFormat())
            {
                sf.Alignment = System.Drawing.StringAlignment.Near;
                sf.LineAlignment = System.Drawing.StringAlignment.Center;
                sf.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
                sf.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
                // The name starts 30 pixels in from the row's left edge, is vertically centered,
                // stays on one line and is cut with an ellipsis when too long; it is always drawn
                // in black.
                g.DrawString(item.Name, Font,
                    System.Drawing.Brushes.Black, 
                    new System.Drawing.Rectangle(rect.Left + 30, rect.Top, rect.Width - 30, rect.Height), sf);

                // The same format is reused, now centered, for the count, which is drawn in the
                // badge rectangle so it lines up with the filled path.
                sf.Alignment = System.Drawing.StringAlignment.Center;
                using (System.Drawing.Brush b = new System.Drawing.SolidBrush(selected == true ? System.Drawing.Color.FromArgb(84, 137, 255) : System.Drawing.Color.FromArgb(138, 146, 165)))
                {
                    g.DrawString(string.Format("{0:N0}", item.Count), 
                        _fontCnt, b,
                        new System.Drawing.RectangleF(x, y, w, h), sf); 
                }
            }

            // The top and bottom lines run to the control's Width rather than to rect.Right; the
            // right line sits one pixel inside rect.Right so it stays within the row.
            using (System.Drawing.Pen p = new System.Drawing.Pen(_clrBounds))
            {
                //border line
                g.DrawLine(p, rect.Left, rect.Top, this.Width, rect.Top);
                g.DrawLine(p, rect.Left, rect.Bottom, this.Width, rect.Bottom);

                g.DrawLine(p, rect.Left, rect.Top, rect.Left, rect.Bottom);
                g.DrawLine(p, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom);
            }

            if (selected == true)
            {
                // A 3-pixel blue bar just inside the left edge marks the selected row.
                using (System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.FromArgb(76, 132, 255), 3))
                {
                    g.DrawLine(p, rect.Left + 1, rect.Top + 1, rect.Left + 1, rect.Bottom - 1);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // The badge font belongs to this control and is released here along with the
                // designer components.
                _fontCnt.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SmartCntListBox
            // 
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold);
            this.ItemHeight = 15;
            this.Size = new System.Drawing.Size(120, 90);
            this.ResumeLayout(false);
        }
    }
}
