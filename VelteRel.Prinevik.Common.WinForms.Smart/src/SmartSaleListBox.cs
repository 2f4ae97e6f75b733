/*
 * Draws a list box of sale lines, each showing a name, an optional grey sub line, a rounded count
 * badge and a total of price times count, all inside a rounded border. Items come from AddItem or
 * from assigning a DataTable to DataSource once the Field* column names are set. Because UserPaint
 * is on, OnPaint walks the visible items and calls OnDrawItem itself, and DrawRow lays out each
 * row's columns. OnMeasureItem widens the shared count column as wider counts appear, and OnResize
 * clips the control to a rounded region and drops the cached border path so DrawBounds rebuilds it
 * at the new size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Drawing.Drawing2D;

namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    public class SmartSaleListBox : ListBox
    {
        /// <summary>
        /// Only released in Dispose; nothing is added to it here.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Outline path for the border, built lazily by DrawBounds and reused on every paint until
        /// OnResize disposes it and sets it to null.
        /// </summary>
        GraphicsPath _gpBounds = null;
        /// <summary>
        /// Shared by the outer border and by the divider lines DrawRow draws around each row.
        /// </summary>
        Color _clrBounds = Color.FromArgb(229, 230, 235);
        [DefaultValue("229, 230, 235")]
        [Category("모양")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public Color BouondsColor
        {
            get
            {
                return _clrBounds;
            }
            set
            {
                _clrBounds = value;
                // Invalidate is skipped before the handle exists, so setting the colour during
                // construction or from the designer does not force a repaint; the next paint picks
                // the value up anyway.
                if (this.IsHandleCreated)
                {
                    this.Invalidate();
                }
            }
        }

        #region "가격 표시 컬럼 정보"
        /// <summary>
        /// Column widths and gap in pixels used by DrawRow; _cntWidth starts at 30 and only ever
        /// grows, through OnMeasureItem.
        /// </summary>
        float _cntWidth = 30;
        float _priceWidth = 62;
        float _margin = 8;
        #endregion

        /// <summary>
        /// Column names read by the DataSource setter. An empty name makes that value fall back to
        /// 0 or an empty string, except FieldName and FieldCount, which must both be set or the
        /// setter adds nothing.
        /// </summary>
        string _fieldType = string.Empty;
        string _fieldName = string.Empty;
        string _fieldSubText1 = string.Empty;
        string _fieldSubText2 = string.Empty;
        string _fieldCount = string.Empty;
        string _fieldPrice = string.Empty;

        /// <summary>
        /// Owned by this control and disposed in Dispose; _fontCnt is also the font OnMeasureItem
        /// measures counts with, so the badge text fits the width it computes.
        /// </summary>
        Font _fontCnt = new Font("맑은 고딕", 8F, FontStyle.Bold);
        Font _fontSubText = new Font("맑은 고딕", 8F);

        // Used for field name.
        public string FieldType
        {
            get { return _fieldType; }
            set { _fieldType = value; }
        }

        // Used for field name.
        public string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; }
        }

        // Used for field name.
        public string FieldSubText1
        {
            get { return _fieldSubText1; }
            set { _fieldSubText1 = value; }
        }

        // Used for field name.
        public string FieldSubText2
        {
            get { return _fieldSubText2; }
            set { _fieldSubText2 = value; }
        }

        // Used for field name.
        public string FieldCount
        {
            get { return _fieldCount; }
            set { _fieldCount = value; }
        }

        // Used for field name.
        public string FieldPrice
        {
            get { return _fieldPrice; }
            set { _fieldPrice = value; }
        }

        /// <summary>
        /// Write-only: a DataTable adds one item per row through AddItem, and any other value is
        /// ignored. Existing items are not cleared, so assigning twice appends the rows again. Set
        /// the Field* names first. A DBNull in the type, count or price column makes Convert throw
        /// InvalidCastException. Each item keeps its source DataRow.
        /// </summary>
        public object DataSource
        {
            set
            {
                if (value is DataTable)
                {
                    if (!string.IsNullOrEmpty(_fieldName)
                        && !string.IsNullOrEmpty(_fieldCount))
                    {
                        DataTable dataTable = value as DataTable;
                        foreach (DataRow dataRow in dataTable.Rows)
                        {
                            AddItem(
                                string.IsNullOrEmpty(_fieldType) ? 0 : Convert.ToInt32(dataRow[_fieldType]),
                                string.IsNullOrEmpty(_fieldName) ? string.Empty : dataRow[_fieldName].ToString(),
                                string.IsNullOrEmpty(_fieldSubText1) ? string.Empty : dataRow[_fieldSubText1].ToString(),
                                string.IsNullOrEmpty(_fieldSubText2) ? string.Empty : dataRow[_fieldSubText2].ToString(),
                                string.IsNullOrEmpty(_fieldCount) ? 0 : Convert.ToInt32(dataRow[_fieldCount]),
                                string.IsNullOrEmpty(_fieldPrice) ? 0F : (float)Convert.ToDouble(dataRow[_fieldPrice]),
                                dataRow
                            );
                        }
                    }
                }
            }
        }

        #region "SmartSaleListBox"
        public SmartSaleListBox()
            : base()
        {
            InitializeComponent();
            
            // Prevent flickering.
            this.DoubleBuffered = true;
            // UserPaint hands all drawing to OnPaint, so the items are painted by the override
            // below rather than by the native list box.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
        }

        protected override void OnCreateControl()
        {
            // OwnerDrawVariable makes the list box call OnMeasureItem for each item, which is
            // where the count column width is grown; 52 is the row height DrawRow's fixed offsets
            // are laid out for.
            this.DrawMode = DrawMode.OwnerDrawVariable;
            this.ItemHeight = 52;

            base.OnCreateControl();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Builds a rounded rectangle with corner radius 6 over the full control size and makes
            // it the window Region, so the corners outside the arcs are neither painted nor
            // hit-tested.
            using (GraphicsPath gPath = new GraphicsPath())
            {
                Int32 x = 0;
                Int32 y = 0;
                Int32 w = this.Width;
                Int32 h = this.Height;

                Int32 radius = 6;

                gPath.AddLine(x + radius, y, x + w - radius * 2, y);
                gPath.AddArc(x + w - radius * 2, y, radius * 2, radius * 2, 270.0f, 90.0f);

                gPath.AddLine(x + w, y + radius, x + w, y + h - radius * 2);
                gPath.AddArc(x + w - radius * 2, y + h - radius * 2, radius * 2, radius * 2, 0.0f, 90.0f);

                gPath.AddLine(x + w - radius * 2, y + h, x + radius, y + h);
                gPath.AddArc(x, y + h - radius * 2, radius * 2, radius * 2, 90.0f, 90.0f);

                gPath.AddLine(x, y + h - radius * 2, x, y + radius);
                gPath.AddArc(x, y, radius * 2, radius * 2, 180.0f, 90.0f);

                gPath.CloseFigure();

                this.Region = new Region(gPath);

                // The cached border path was built for the old size; clearing it makes the next
                // DrawBounds call rebuild it from the new Width and Height.
                if (_gpBounds != null)
                {
                    _gpBounds.Dispose();
                    _gpBounds = null;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.Items.Count > 0)
            {
                // Fills the invalidated area with BackColor first, since UserPaint leaves nothing
                // painted underneath.
                Region itemsRegion = new Region(e.ClipRectangle);
                using (SolidBrush backBrush = new SolidBrush(this.BackColor))
                    e.Graphics.FillRegion(backBrush, itemsRegion);
                if (this.Items.Count > 0)
                {
                    // Only items whose rectangle meets the clip area are drawn. Selection is read
                    // according to SelectionMode, so with SelectionMode.None every item is drawn
                    // in its default state.
                    for (Int32 index = 0; index < this.Items.Count; index++)
                    {
                        Rectangle itemRect = GetItemRectangle(index);
                        if (e.ClipRectangle.IntersectsWith(itemRect))
                        {
                            if ((this.SelectionMode == SelectionMode.One && this.SelectedIndex == index)
                                || (this.SelectionMode == SelectionMode.MultiSimple && this.SelectedIndices.Contains(index))
                                || (this.SelectionMode == SelectionMode.MultiExtended && this.SelectedIndices.Contains(index))
                                )
                            {
                                this.OnDrawItem(new DrawItemEventArgs(e.Graphics, this.Font, itemRect, index, DrawItemState.Selected, this.ForeColor, this.BackColor));
                            }
                            else
                            {
                                this.OnDrawItem(new DrawItemEventArgs(e.Graphics, this.Font, itemRect, index, DrawItemState.Default, this.ForeColor, this.BackColor));
                            }
                            itemsRegion.Complement(itemRect);
                        }
                    }
                }
                itemsRegion.Dispose();
            }

            // The border is drawn last over the items so rows cannot cover it.
            DrawBounds(e.Graphics);

            // Raises the Paint event for subscribers after the custom drawing is done.
            base.OnPaint(e);
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            // Returns without calling the base, so an out-of-range index leaves the measured
            // height unchanged.
            if (Items.Count <= e.Index)
            {
                return;
            }

            SmartSaleListBox.SALE_ITEM item = (SmartSaleListBox.SALE_ITEM)Items[e.Index];
            // N0 formats with group separators and no decimals, so a count of 12345 becomes a
            // string like "12,345". Its measured width plus 10 pixels of padding replaces
            // _cntWidth only when it is larger, so one wide count widens the badge column for
            // every row.
            string strCount = string.Format("{0:N0}", item.Count);
            SizeF sizeFcnt = e.Graphics.MeasureString(strCount, _fontCnt);
            _cntWidth = Math.Max(_cntWidth, sizeFcnt.Width + 10);
            base.OnMeasureItem(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Guards the empty list only; e.Index is otherwise taken as valid.
            if (Items.Count == 0)
            {
                return;
            }

            SmartSaleListBox.SALE_ITEM item = (SmartSaleListBox.SALE_ITEM)Items[e.Index];

            // For a selected row the event args are rebuilt with the Selected bit removed (XOR is
            // safe because the bit is known to be set) and a light background colour.
            // DrawBackground then fills that colour rather than the system highlight, and DrawRow
            // gets selected = true to switch the badge colours.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                e = new DrawItemEventArgs(
                    e.Graphics,
                    e.Font,
                    e.Bounds,
                    e.Index,
                    e.State ^ DrawItemState.Selected,
                    e.ForeColor,
                    Color.FromArgb(245, 246, 250)
                );
                e.DrawBackground();
                using (SolidBrush sb = new SolidBrush(Color.FromArgb(76, 132, 255)))
                {
                    DrawRow(e.Graphics, this.Font, sb, e.Bounds, item, true);
                }
            }
            else
            {
                e.DrawBackground();
                using (SolidBrush sb = new SolidBrush(e.ForeColor))
                    DrawRow(e.Graphics, this.Font, sb, e.Bounds, item, false);
            }

            // Redrawn after each row because the row fill can paint over the part of the border it
            // shares.
            DrawBounds(e.Graphics);
        }

        /// <summary>
        /// Adds an item with no source DataRow, so its Row property stays null.
        /// </summary>
        public int AddItem(int type, string name, string subText1, string subText2, int count, float price)
        {
            return AddItem(type, name, subText1, subText2, count, price, null);
        }

        public int AddItem(int type, string name, string subText1, string subText2, int count, float price, DataRow row)
        {
            // Returns the index the new item received from Items.Add.
            return this.Items.Add(new SmartSaleListBox.SALE_ITEM(type, name, subText1, subText2, count, price, row));
        }

        private void DrawRow(Graphics g, Font font, Brush brush, Rectangle rect, SmartSaleListBox.SALE_ITEM item, Boolean selected)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // With either sub text present the name takes the top 38 pixels; otherwise it is
            // centred over the full row height.
            Single titleHeight = !string.IsNullOrEmpty(item.SubText1) || !string.IsNullOrEmpty(item.SubText2) ? 38 : rect.Height;
            Single subTitleHeight = 33;
            Single cntHeight = 15;

            // Columns from left to right are 12 pixels of padding, the title, a margin, the count
            // badge, a margin and the price. For a 300 pixel row with default widths: titleWidth =
            // 300 - 12 - (30 + 62 + 16) = 180, the badge starts at 12 + 180 + 8 = 200, and the
            // price column runs from 238 to 300.
            Single titleWidth = rect.Width - 12 - (_cntWidth + _priceWidth + _margin * 2);
            // The badge sits 18 pixels below the row top and is 15 pixels high, which centres it
            // in a 52 pixel row.
            RectangleF countRect = new RectangleF(rect.Left + 12 + titleWidth + _margin, rect.Top + 18, _cntWidth, cntHeight);

            // 개수 박스 영역 표시.
            using (GraphicsPath gPath = new GraphicsPath())
            {
                Single x = countRect.Left;
                Single y = countRect.Top;
                Single w = countRect.Width;
                Single h = countRect.Height;
                Single radius = 6;

                // Same rounded rectangle as in OnResize, radius 6, traced around the badge
                // rectangle.
                gPath.AddLine(x + radius, y, x + w - radius * 2, y);
                gPath.AddArc(x + w - radius * 2, y, radius * 2, radius * 2, 270.0f, 90.0f);

                gPath.AddLine(x + w, y + radius, x + w, y + h - radius * 2);
                gPath.AddArc(x + w - radius * 2, y + h - radius * 2, radius * 2, radius * 2, 0.0f, 90.0f);

                gPath.AddLine(x + w - radius * 2, y + h, x + radius, y + h);
                gPath.AddArc(x, y + h - radius * 2, radius * 2, radius * 2, 90.0f, 90.0f);

                gPath.AddLine(x, y + h - radius * 2, x, y + radius);
                gPath.AddArc(x, y, radius * 2, radius * 2, 180.0f, 90.0f);

                gPath.CloseFigure();

                using (Brush cbrush = new SolidBrush(selected
                                    ? Color.FromArgb(212, 223, 251)
                                    : Color.FromArgb(222, 225, 232)))
                {
                    g.FillPath(cbrush, gPath);
                }
            }

            using (StringFormat sf = new StringFormat())
            {
                sf.Alignment = StringAlignment.Near;
                sf.LineAlignment = StringAlignment.Center;
                sf.FormatFlags = StringFormatFlags.NoWrap;
                sf.Trimming = StringTrimming.EllipsisCharacter;

                // NoWrap with ellipsis trimming keeps a long name on one line, cut off with "..."
                // at the title width.
                RectangleF rectText = new RectangleF(rect.Left + 12, rect.Top, titleWidth, titleHeight);
                using (Brush blackBrush = new SolidBrush(Color.FromArgb(26, 29, 61)))
                {
                    g.DrawString(item.Name, this.Font, blackBrush, rectText, sf);
                }

                // Joins the sub texts as "A, B" when both are set, or uses whichever one is not
                // empty.
                if (!string.IsNullOrEmpty(item.SubText1) || !string.IsNullOrEmpty(item.SubText2))
                { 
                    String strSubTitle = item.SubText1;
                    if (!string.IsNullOrEmpty(item.SubText2))
                    {
                        if (!string.IsNullOrEmpty(strSubTitle))
                        {
                            strSubTitle += ", " + item.SubText2;
                        }
                        else
                        {
                            strSubTitle = item.SubText2;
                        }
                    }
                    // The sub line fills the bottom 33 pixels, from rect.Top + 19 in a 52 pixel
                    // row, so it overlaps the lower part of the 38 pixel title band.
                    rectText = new RectangleF(rect.Left + 12, rect.Top + (rect.Height - subTitleHeight), titleWidth, subTitleHeight);
                    g.DrawString(strSubTitle, _fontSubText, Brushes.DarkGray, rectText, sf);
                }

                // Switching to centre alignment applies to both the count and the price strings
                // below.
                sf.Alignment = StringAlignment.Center;
                using (Brush brushCnt = new SolidBrush(selected
                        ? Color.FromArgb(84, 137, 255)
                        : Color.FromArgb(138, 146, 165)))
                {
                    g.DrawString(string.Format("{0:N0}", item.Count),
                                 _fontCnt,
                                 brushCnt,
                                 countRect,
                                 sf);
                }

                rectText = new RectangleF(countRect.Right + _margin, rect.Top, _priceWidth, rect.Height);
                // Shows the line total, price times count, rounded to a whole number by N0; for
                // price 1500.5 and count 3 it shows a value like "4,502".
                g.DrawString(string.Format("{0:N0}", item.Price * item.Count), this.Font, Brushes.Black, rectText, sf);
            }

            // Draw divider.
            using (Pen pen = new Pen(_clrBounds))
            {
                // 상단 선 그리기.
                g.DrawLine(pen, rect.Left, rect.Top, this.Width, rect.Top);

                // 하단 선 그리기.
                g.DrawLine(pen, rect.Left, rect.Bottom, this.Width, rect.Bottom);

                // 좌측 선 그리기.
                g.DrawLine(pen, rect.Left, rect.Top, rect.Left, rect.Bottom);

                // 우측 선 그리기.
                g.DrawLine(pen, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom);
            }
        }

        private void DrawBounds(Graphics g)
        {
            using (Pen penBounds = new Pen(_clrBounds))
            {
                if (_gpBounds == null)
                {
                    _gpBounds = new GraphicsPath();

                    Int32 x = 0;
                    Int32 y = 0;
                    // Width and height are reduced by one so the pen stroke on the right and
                    // bottom edges falls inside the control. The radius of 8 is larger than the
                    // Region's 6, which keeps the drawn corners inside the clipped area.
                    Int32 w = this.Width - 1;
                    Int32 h = this.Height - 1;
                    Int32 radius = 8;

                    _gpBounds.AddLine(x + radius, y, x + w - radius * 2, y);
                    _gpBounds.AddArc(x + w - radius * 2, y, radius * 2, radius * 2, 270.0f, 90.0f);

                    _gpBounds.AddLine(x + w, y + radius, x + w, y + h - radius * 2);
                    _gpBounds.AddArc(x + w - radius * 2, y + h - radius * 2, radius * 2, radius * 2, 0.0f, 90.0f);

                    _gpBounds.AddLine(x + w - radius * 2, y + h, x + radius, y + h);
                    _gpBounds.AddArc(x, y + h - radius * 2, radius * 2, radius * 2, 90.0f, 90.0f);

                    _gpBounds.AddLine(x, y + h - radius * 2, x, y + radius);
                    _gpBounds.AddArc(x, y, radius * 2, radius * 2, 180.0f, 90.0f);

                    _gpBounds.CloseFigure();
                }

                g.DrawPath(penBounds, _gpBounds);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Fonts and the cached path are released only on explicit disposal; the path may
            // already be null after a resize.
            if (disposing)
            {
                _fontCnt.Dispose();
                _fontSubText.Dispose();
                if (_gpBounds != null)
                {
                    _gpBounds.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // listBox1
            //
            this.BorderStyle = BorderStyle.None;
            this.DrawMode = DrawMode.OwnerDrawVariable;
            this.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.ItemHeight = 52;
            this.Size = new Size(120, 90);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Holds the values of one row as stored in Items. Row is read-only and keeps the DataRow
        /// the item came from, or null when it was added without one.
        /// </summary>
        public class SALE_ITEM
        {
            int _type;
            string _name;
            string _subText1;
            string _subText2;
            int _count;
            float _price;
            DataRow _row;

            public Int32 Type
            {
                get { return _type; }
                set { _type = value; }
            }
            public String Name
            {
                get { return _name; }
                set { _name = value; }
            }

            public String SubText1
            {
                get { return _subText1; }
                set { _subText1 = value; }
            }

            public String SubText2
            {
                get { return _subText2; }
                set { _subText2 = value; }
            }

            public Int32 Count
            {
                get { return _count; }
                set { _count = value; }
            }
            public Single Price
            {
                get { return _price; }
                set { _price = value; }
            }
            public DataRow Row
            {
                get { return _row; }
            }

            public SALE_ITEM(int type, string name, string subText1, string subText2, int count, float price, DataRow row)
            {
                _type = type;
                _name = name;
                _subText1 = subText1;
                _subText2 = subText2;
                _count = count;
                _price = price;
                _row = row;
            }
        }
    }
}
