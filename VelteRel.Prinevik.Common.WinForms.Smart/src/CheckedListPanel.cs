/*
 * Shows the rows of a DataTable as a scrolling list of CheckedListPanelItem controls, under a
 * header with a title, an add button and a search toggle. InitControls builds one item per row of
 * the table's default view. SetPositionControls then shows only the rows that fit, starting at
 * _displayItemIndex. The wheel, the scrollbar and ScrollTop/ScrollBottom all change that index,
 * and UpdateVScroll keeps the scrollbar range matched to it. Search sets each item's Hide flag,
 * while Visible only marks rows inside the shown window. Dragging an item whose Modified flag is
 * set reorders _items, and add and reorder are reported through CheckedListItemActionEvent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Data;


namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    /// <summary>
    /// Docking, the header drawing, the hover-only scrollbar and the item layout are all handled
    /// here; items are positioned by hand rather than by a layout engine.
    /// </summary>
    public class CheckedListPanel : UserControl
    {
        string _title = string.Empty;
        Image _titleImage = null;
        /// <summary>
        /// Rows in display order; drag and drop reorders this list, so index i is not always row i
        /// of the table.
        /// </summary>
        List<CheckedListPanelItem> _items = new List<CheckedListPanelItem>();

        DataTable _dtData = null;
        string _displayMember = string.Empty;
        string _valueMember = string.Empty;
        string _colorMember = string.Empty;

        bool _multiSelect = false;

        #region Item 컨트롤 설정
        /// <summary>
        /// Pixel pitch between rows; both layout and the drop-position maths divide by it.
        /// </summary>
        int _itemHeight = 25;
        /// <summary>
        /// How many whole rows fit in pnlBody, recomputed by SetPositionControls and used as the
        /// scrollbar's LargeChange.
        /// </summary>
        int _displayCount = 0;
        /// <summary>
        /// Index into the filter-matching items of the first row shown; kept equal to
        /// vScrollBar.Value.
        /// </summary>
        int _displayItemIndex = 0;

        /// <summary>
        /// Index into _items of the item being dragged, or -1 when no drag is pending.
        /// </summary>
        int _dragItemIndex = -1;
        bool _dragging = false;
        /// <summary>
        /// Mouse point inside the item at press time, used to keep the grab point under the cursor
        /// while dragging.
        /// </summary>
        Point _dragOffset;
        #endregion

        #region Add 버튼 설정
        /// <summary>
        /// 0 when idle, 1 while the mouse hovers the button; chooses the normal or highlighted
        /// icon.
        /// </summary>
        int _addButtonState = 0;
        /// <summary>
        /// Only Y is fixed; X is recomputed on every header paint from the control width, so hit
        /// tests use the last painted position.
        /// </summary>
        Rectangle _rcAddButton = new Rectangle(new Point(0, 9), new Size(12, 12));
        #endregion

        #region Search 버튼 설정
        int _searchButtonState = 0;
        Rectangle _rcSearchButton = new Rectangle(new Point(0, 9), new Size(12, 12));
        bool _showSearchPanel = false;
        #endregion

        /// <summary>
        /// Copied into each item when InitControls creates it, so a delegate set later reaches only
        /// items built afterwards.
        /// </summary>
        CheckedListItemActionDelegate OnCheckedListItemAction = null;
        private bool _additional = true;
        private bool _allowSearch = true;
        public event EventHandler SearchVisibleChanged;

        private System.ComponentModel.IContainer components = null;
        private Panel pnlTop;
        private Panel pnlBody;
        private VScrollBar vScrollBar;
        private SmartTextBox txtSearch;

        public CheckedListPanel()
        {
            InitializeComponent();

            // Double buffering with all painting in WM_PAINT keeps the custom-drawn header from
            // flickering.
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);

            txtSearch.SetAllowStyle(false);
            txtSearch.SelectedBorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
        }

        #region Properties
        public CheckedListPanelItem[] Items
        {
            // Returns a new array each call; the items inside are the live controls.
            get { return _items.ToArray(); }
        }

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
            }
        }

        public Image TitleImage
        {
            get
            {
                return _titleImage;
            }
            set
            {
                _titleImage = value;
            }
        }

        /// <summary>
        /// A DataView only contributes its underlying table, and rows are later read from that
        /// table's DefaultView. Any other value keeps the previous table but still rebuilds.
        /// </summary>
        public object DataSource
        {
            set
            {
                if (value is DataTable)
                {
                    _dtData = (DataTable)value;
                }
                else if (value is DataView)
                {
                    _dtData = ((DataView)value).Table;
                }

                // Before the handle exists OnLoad does the build, so setting DataSource early
                // costs nothing.
                if (IsHandleCreated)
                {
                    InitControls();
                }
            }
        }

        public string SearchText
        {
            get { return this.txtSearch.Text; }
            set { this.txtSearch.Text = value; }
        }

        /// <summary>
        /// Read only in InitControls, so it must be set before DataSource or load; when empty,
        /// column 0 is shown.
        /// </summary>
        public string DisplayMember
        {
            set
            {
                _displayMember = value;
            }
        }

        /// <summary>
        /// When empty, each item's Value is the whole DataRow instead of one column.
        /// </summary>
        public string ValueMember
        {
            set
            {
                _valueMember = value;
            }
        }

        /// <summary>
        /// The column is read as a 32-bit ARGB integer, DBNull gives black, and when no column is
        /// named the item color is left alone.
        /// </summary>
        public string ColorMember
        {
            set
            {
                _colorMember = value;
            }
        }

        public bool MultiSelect
        {
            set
            {
                _multiSelect = value;
            }
        }

        /// <summary>
        /// Names of checked items in current list order, which reflects any drag reordering.
        /// </summary>
        public string[] SelectedText
        {
            get
            {
                List<string> s_text = new List<string>();
                foreach (CheckedListPanelItem item in _items)
                {
                    if (item.Checked)
                        s_text.Add(item.Name);
                }
                return s_text.ToArray();
            }
        }

        /// <summary>
        /// Values of checked items, either the ValueMember column or the DataRow, in list order.
        /// </summary>
        public object[] SelectedItem
        {
            get
            {
                List<object> s_obj = new List<object>();

                foreach (CheckedListPanelItem item in _items)
                {
                    if (item.Checked)
                        s_obj.Add(item.Value);
                }
                return s_obj.ToArray();
            }
        }

        /// <summary>
        /// Items inside the current scroll window, not every item that matches the search.
        /// </summary>
        public CheckedListPanelItem[] DisplayItems
        {
            get
            {
                return _items.Where(t => t.Visible).ToArray();
            }
        }

        public CheckedListItemActionDelegate CheckedListItemActionEvent
        {
            get { return OnCheckedListItemAction; }
            set { OnCheckedListItemAction = value; }
        }

        /// <summary>
        /// Read by the header paint and click handler, so a change shows after the next repaint of
        /// the header.
        /// </summary>
        public bool Additional
        {
            get { return _additional; }
            set { _additional = value; }
        }

        public bool AllowSearch
        {
            get { return _allowSearch; }
            set { _allowSearch = value; }
        }

        public bool SearchVisible
        {
            get { return _showSearchPanel; }
        }

        #endregion

        #region Event
        /// <summary>
        /// The first build of the items happens here unless DataSource already ran after the handle
        /// was created.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            InitControls();
            base.OnLoad(e);
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            UpdateSizeChanged();
            base.OnSizeChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The control's one-pixel Padding leaves this border strip uncovered by the docked
            // panels.
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Color.FromArgb(221, 221, 221), ButtonBorderStyle.Solid);

            base.OnPaint(e);
        }
        private void pnlTop_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Title starts 5 px from the left, or 3 px past a vertically centred title image.
            int x = 5;
            if (_titleImage != null)
            {
                int y = (pnlTop.Height - _titleImage.Height) / 2;
                e.Graphics.DrawImage(_titleImage, new RectangleF(x, y, _titleImage.Width, _titleImage.Height));
                x += _titleImage.Width + 3;
            }

            TextRenderer.DrawText(e.Graphics, _title, pnlTop.Font, new Point(x, 8), pnlTop.ForeColor);

            if (_additional)
            {
                // The add icon sits 15 px from the right edge; for a width of 245 that is X = 245
                // - 12 - 15 = 218.
                _rcAddButton.X = this.Width - _rcAddButton.Width - 15;
                if (_addButtonState == 0)
                {
                    e.Graphics.DrawImage(Resource.cki_plus, _rcAddButton);
                }
                else
                {
                    e.Graphics.DrawImage(Resource.cki_plus_on, _rcAddButton);
                }
            }

            if (_allowSearch)
            {
                // Placed 10 px left of the add icon, e.g. 218 - 12 - 10 = 196; the icon becomes a
                // close mark while the search box is open.
                _rcSearchButton.X = _rcAddButton.X - _rcSearchButton.Width - 10;
                if (_searchButtonState == 0)
                {
                    e.Graphics.DrawImage((_showSearchPanel) ? Resource.cki_close : Resource.cki_scope, _rcSearchButton);
                }
                else
                {
                    e.Graphics.DrawImage((_showSearchPanel) ? Resource.cki_close_on : Resource.cki_scope_on, _rcSearchButton);
                }
            }
        }

        private void pnlBody_Paint(object sender, PaintEventArgs e)
        {
            // Draws a one-pixel separator along the top edge of the body, under the header.
            Rectangle rc = pnlBody.Bounds;

            using (Pen pen = new Pen(Color.FromArgb(221, 221, 221)))
            {
                e.Graphics.DrawLine(pen, 0, 0, rc.Width, 0);
            }
        }

        private void pnlBody_SizeChanged(object sender, EventArgs e)
        {
            if (_items == null) return;

            foreach (CheckedListPanelItem item in _items)
            {
                // Every item is stretched, hidden ones too, so a filter change needs no width
                // fix-up.
                item.Width = pnlBody.Width;
            }
        }
        //컨트롤 툴 버튼 이용
        private void pnlTop_MouseClick(object sender, MouseEventArgs e)
        {
            // Hit area is the 12x12 icon grown by 3 px on each side to 18x18; add is tested before
            // search.
            Rectangle rcAdd = Rectangle.Inflate(_rcAddButton, 3, 3);
            if (_additional && rcAdd.Contains(e.Location))
            {
                btnAdd_Click(null, null);
                return;
            }

            Rectangle rcSearch = Rectangle.Inflate(_rcSearchButton, 3, 3);
            if (_allowSearch && rcSearch.Contains(e.Location))
            {
                btnSearch_Click(null, null);
                return;
            }
        }

        private void pnlTop_MouseMove(object sender, MouseEventArgs e)
        {
            // Only one button is highlighted at a time, and repaint happens only when a state
            // actually changes, not on every move.
            Rectangle rcAdd = Rectangle.Inflate(_rcAddButton, 3, 3);
            if (rcAdd.Contains(e.Location))
            {
                if (_addButtonState == 0)
                {
                    _addButtonState = 1;
                    _searchButtonState = 0;
                    pnlTop.Invalidate(_rcAddButton);
                    pnlTop.Invalidate(_rcSearchButton);
                }

                return;
            }

            Rectangle rcSearch = Rectangle.Inflate(_rcSearchButton, 3, 3);
            if (rcSearch.Contains(e.Location))
            {
                if (_searchButtonState == 0)
                {
                    _addButtonState = 0;
                    _searchButtonState = 1;
                    pnlTop.Invalidate(_rcAddButton);
                    pnlTop.Invalidate(_rcSearchButton);
                }

                return;
            }

            // Pointer is over neither button, so any highlight is cleared.
            if (_addButtonState == 1 || _searchButtonState == 1)
            {
                _addButtonState = 0;
                _searchButtonState = 0;
                pnlTop.Invalidate(_rcAddButton);
                pnlTop.Invalidate(_rcSearchButton);
            }
        }

        private void pnlTop_MouseLeave(object sender, EventArgs e)
        {
            if (_addButtonState == 1)
            {
                _addButtonState = 0;
                pnlTop.Invalidate(_rcAddButton);
            }

            if (_searchButtonState == 1)
            {
                _searchButtonState = 0;
                pnlTop.Invalidate(_rcSearchButton);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Add carries an empty name and no item array; the handler decides what adding means.
            if (this.OnCheckedListItemAction != null)
            {
                this.OnCheckedListItemAction(this, CheckedListItemAction.Add, string.Empty, null);
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // The text is cleared while the handler is still attached, so that TextChanged runs
            // and un-hides every item before the box closes.
            if (_showSearchPanel)
            {
                this.txtSearch.Text = string.Empty;
                this.txtSearch.TextChanged -= new EventHandler(txtSearch_TextChanged);
                this.txtSearch.Visible = _showSearchPanel = false;
            }
            else
            {
                // Each open attaches the handler once and each close detaches it, so at most one
                // subscription exists.
                this.txtSearch.TextChanged += new EventHandler(txtSearch_TextChanged);
                // The box stretches from the left edge to 5 px short of the search icon.
                this.txtSearch.Width = _rcSearchButton.X - 5;
                this.txtSearch.Visible = _showSearchPanel = true;
                this.txtSearch.Select();
            }

            this.pnlTop.Invalidate(_rcSearchButton);

            if (this.SearchVisibleChanged != null)
                this.SearchVisibleChanged(this, new EventArgs());
        }

        void txtSearch_TextChanged(object sender, EventArgs e)
        {
            // string.Contains is ordinal and case-sensitive: "ab" hides "Abc" but keeps "cab", and
            // empty text matches all.
            string searchText = (sender as SmartTextBox).Text;

            // The filtered length changes, so the view and the scrollbar restart at the top.
            _displayItemIndex = 0;
            vScrollBar.Value = 0;
            _items.ForEach(t =>
            {
                t.Hide = !t.Name.Contains(searchText);
            });

            this.UpdateSizeChanged();
        }
        #endregion

        #region Item 설정
        private void vScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // EndScroll repeats the final value, so it is skipped.
            if (e.Type == ScrollEventType.EndScroll) return;

            // With the value unchanged, only a small-increment request still re-lays the rows.
            if (e.OldValue == e.NewValue)
            {
                if (e.Type == ScrollEventType.SmallIncrement)
                {
                    SetPositionControls();
                }
            }
            else if (_displayItemIndex != e.NewValue)
            {
                _displayItemIndex = e.NewValue;
                SetPositionControls();
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Moves one row per wheel message whatever the delta, and only when more items match
            // than fit.
            int itemCount = _items.FindAll(t => !t.Hide).Count;
            if (e.Button == MouseButtons.None && e.Clicks == 0 && _displayCount < itemCount)
            {
                // Clamped to the last full page: with 10 matches and 7 shown, index 3 plus one is
                // 4, 4 + 7 > 10 gives 3, so nothing moves.
                int index = _displayItemIndex + (e.Delta < 0 ? 1 : -1);
                if (index < 0)
                    index = 0;
                if (index + _displayCount > itemCount)
                    index = itemCount - _displayCount;

                if (_displayItemIndex != index)
                {
                    _displayItemIndex = index;
                    vScrollBar.Value = _displayItemIndex;
                    SetPositionControls();
                }
            }
            base.OnMouseWheel(e);
        }

        private void control_MouseEnter(object sender, EventArgs e)
        {
            // The scrollbar appears only while the mouse is over the control and the matching rows
            // overflow the body height.
            if (vScrollBar.Visible == false)
            {
                int visibleCount = _items.FindAll(t => !t.Hide).Count;
                if (visibleCount * _itemHeight > pnlBody.Height)
                {
                    vScrollBar.Visible = true;
                    // Bringing pnlBody to the front makes it dock last, so its Fill takes the
                    // space left of the right-docked scrollbar.
                    vScrollBar.BringToFront();
                    pnlBody.BringToFront();
                }
            }
        }

        private void control_MouseLeave(object sender, EventArgs e)
        {
            if (vScrollBar.Visible == false) return;

            // Leaving one child fires this while the pointer is still inside, so the scrollbar
            // hides only once the pointer is outside the client area shrunk by 5 px.
            Rectangle rc = new Rectangle(this.ClientRectangle.X,
                                         this.ClientRectangle.Y,
                                         this.ClientRectangle.Width,
                                         this.ClientRectangle.Height);
            // For a 245x222 control the kept area is 5,5 to 240,217.
            rc.Inflate(-5, -5);
            if (rc.Contains(this.PointToClient(Control.MousePosition)) == false)
            {
                vScrollBar.Visible = false;
            }
        }
        #endregion

        #region item drag & drop
        private void pnlItem_MouseDown(object sender, MouseEventArgs e)
        {
            CheckedListPanelItem item = (CheckedListPanelItem)sender;

            // Drags start only from the item's drag area and only for items whose Modified flag is
            // set.
            if (item.CheckDragArea(e.Location) == false) return;
            if (((CheckedListPanelItem)sender).Modified == false) return;

            _dragging = true;
            _dragOffset = new Point(e.X, e.Y);

            // Index is taken in the full _items list, not in the filtered list.
            for (int i = 0; i < _items.Count; i++)
            {
                if (_items[i].Equals(sender))
                {
                    _dragItemIndex = i;
                    break;
                }
            }
        }

        private void pnlItem_MouseMove(object sender, MouseEventArgs e)
        {
            if (_dragging == false) return;

            // Movement under 5 px on both axes is ignored so a plain click does not nudge the
            // item.
            if (Math.Abs(e.X - _dragOffset.X) < 5 && Math.Abs(e.Y - _dragOffset.Y) < 5) return;

            CheckedListPanelItem item = (CheckedListPanelItem)sender;

            // Mouse coordinates are item-relative, so the offset difference is the distance moved
            // and the grab point stays under the cursor.
            item.Left = e.X + item.Left - _dragOffset.X;
            item.Top = e.Y + item.Top - _dragOffset.Y;
        }

        private void pnlItem_MouseUp(object sender, MouseEventArgs e)
        {
            // No drag pending, as after a press outside the drag area.
            if (_items.Count <= _dragItemIndex || _dragItemIndex < 0) return;

            _dragging = false;

            CheckedListPanelItem item = _items[_dragItemIndex];

            Point pt = item.Location;
            if (pt.X < 0) pt.X = 0;
            if (pt.Y < 0) pt.Y = 0;

            List<CheckedListPanelItem> list = _items.FindAll(s => s.Hide == false);
            // Target row in the filtered list: with index 2 and the item top at Y 60, 60 / 25 = 2
            // gives pos 4.
            int pos = _displayItemIndex + pt.Y / _itemHeight;
            if (pos >= list.Count)
                pos = list.Count - 1;

            int movePos = _items.FindIndex(t => t.Equals(list[pos]));
            // Moving up, the rows between target and source are searched for an item whose
            // Modified flag is clear; the drop is then re-aimed just below it.
            if (movePos < _dragItemIndex)
            {
                for (int k = _dragItemIndex; k >= movePos; k--)
                {
                    if (_items[k].Modified == false)
                    {
                        pos = k + 1 + pt.Y / _itemHeight;
                        if (pos >= list.Count)
                            pos = list.Count - 1;
                        movePos = _items.FindIndex(t => t.Equals(list[pos]));
                        break;
                    }
                }

                // A partly covered row rounds down: dragged index 5 dropped at Y 40 gives pos 1,
                // and 40 % 25 = 15 moves both targets to 2.
                movePos += pt.Y % _itemHeight > 0 ? 1 : 0;
                pos += pt.Y % _itemHeight > 0 ? 1 : 0;
                // Past the last row (dropped above a fixed item from the bottom) the item stays
                // in the last slot.
                if (pos >= list.Count)
                    pos = list.Count - 1;
                if (movePos >= _items.Count)
                    movePos = _items.Count - 1;
            }

            // Moves only if the item left its old slot by more than two thirds of a row (16 px
            // with 25) and the target differs; in the example |40 - 125| = 85 moves it.
            if (Math.Abs(pt.Y - ((_dragItemIndex - _displayItemIndex) * _itemHeight)) > (_itemHeight * 2 / 3) &&
                _dragItemIndex != movePos)
            {
                // After RemoveAt, Insert at movePos leaves the item at that index of the shortened
                // list.
                _items.RemoveAt(_dragItemIndex);
                _items.Insert(movePos, item);

                if (OnCheckedListItemAction != null)
                {
                    OnCheckedListItemAction(this, CheckedListItemAction.Position, item.Name, _items.ToArray());
                }
                SetPositionControls();
            }
            else
            {
                // Otherwise the item snaps back into the row grid, which starts at y = 1 like
                // SetPositionControls.
                item.Location = new Point(0, (((pos - _displayItemIndex) * _itemHeight) + 1));
            }

            _dragItemIndex = -1;
        }
        #endregion

        #region Private method
        void InitControls()
        {
            // Old items are disposed before the list and panel are cleared, so a rebuild leaves no
            // controls behind.
            foreach (CheckedListPanelItem oldItem in _items)
                oldItem.Dispose();
            _items.Clear();
            pnlBody.Controls.Clear();

            if (_dtData == null) return;

            CheckedListPanelItem cklvitem;
            // Rows come from the table's DefaultView, so its sort and row filter decide order and
            // membership.
            foreach (DataRowView drv in _dtData.DefaultView)
            {
                cklvitem = new CheckedListPanelItem();
                cklvitem.OnActionEvent = this.OnCheckedListItemAction;
                cklvitem.MouseDown += new MouseEventHandler(pnlItem_MouseDown);
                cklvitem.MouseMove += new MouseEventHandler(pnlItem_MouseMove);
                cklvitem.MouseUp += new MouseEventHandler(pnlItem_MouseUp);

                if (_displayMember == string.Empty)
                {
                    cklvitem.Name = drv[0].ToString();
                }
                else
                {
                    cklvitem.Name = drv[_displayMember].ToString();
                }

                if (_valueMember == string.Empty)
                {
                    cklvitem.Value = drv.Row;
                }
                else
                {
                    cklvitem.Value = drv[_valueMember];
                }

                if (_colorMember != string.Empty)
                {
                    if (drv[_colorMember] != DBNull.Value)
                    {
                        // The integer keeps its top byte as alpha, so a value of 0 gives a fully
                        // transparent color.
                        cklvitem.Color = Color.FromArgb(Convert.ToInt32(drv[_colorMember]));
                    }
                    else
                    {
                        cklvitem.Color = Color.Black;
                    }
                }

                _items.Add(cklvitem);
                this.pnlBody.Controls.Add(cklvitem);
            }

            // Runs after the items are added so every new item also reports hover for the
            // scrollbar.
            SetControlMouseEvent(this);

            SetPositionControls();

            UpdateVScroll();
        }

        /// <summary>
        /// Walks the whole control tree; a control with children is handled by the recursive call,
        /// a leaf directly.
        /// </summary>
        void SetControlMouseEvent(Control ctrl)
        {
            // Detached first, so a control subscribed by an earlier call holds one handler.
            ctrl.MouseEnter -= new EventHandler(control_MouseEnter);
            ctrl.MouseLeave -= new EventHandler(control_MouseLeave);
            ctrl.MouseEnter += new EventHandler(control_MouseEnter);
            ctrl.MouseLeave += new EventHandler(control_MouseLeave);

            foreach (Control childCtrl in ctrl.Controls)
            {
                if (childCtrl.Controls.Count > 0)
                {
                    SetControlMouseEvent(childCtrl);
                }
                else
                {
                    childCtrl.MouseEnter -= new EventHandler(control_MouseEnter);
                    childCtrl.MouseLeave -= new EventHandler(control_MouseLeave);
                    childCtrl.MouseEnter += new EventHandler(control_MouseEnter);
                    childCtrl.MouseLeave += new EventHandler(control_MouseLeave);
                }
            }
        }

        /// <summary>
        /// Item 컨트롤들의 위치 설정
        /// </summary>
        void SetPositionControls()
        {
            // Body 190 px high gives 190 / 25 = 7 rows; the loop places one extra row at y = 176
            // so a partial row fills the bottom edge.
            if (_dtData == null) return;

            _displayCount = pnlBody.Height / _itemHeight;
            // The cap uses the view's row count and resets the window to the top.
            if (_displayCount > _dtData.DefaultView.Count)
            {
                _displayCount = _dtData.DefaultView.Count;
                _displayItemIndex = 0;
            }

            foreach (CheckedListPanelItem item in _items)
            {
                // Everything is hidden first, then only the window's rows are shown, which is what
                // DisplayItems reports.
                item.Visible = false;
            }

            List<CheckedListPanelItem> list = _items.FindAll(t => t.Hide == false);
            int y = 1;
            for (int i = _displayItemIndex; i < _displayItemIndex + _displayCount + 1; i++)
            {
                if (i >= list.Count) break;

                list[i].Location = new Point(0, y);
                // Each row is one pixel taller than the pitch, so neighbours overlap by one pixel.
                list[i].Height = _itemHeight + 1;
                list[i].Width = pnlBody.Width;
                list[i].Visible = true;
                y += _itemHeight;
            }
        }

        void UpdateVScroll()
        {
            if (pnlBody.Controls.Count == 0) return;

            int totalCount = _items.FindAll(t => t.Hide == false).Count;
            // A scrollbar's largest reachable Value is Maximum - LargeChange + 1; 20 matches with
            // 7 shown gives 19 - 7 + 1 = 13, the last full page.
            if (totalCount > _displayCount)
            {
                vScrollBar.Maximum = totalCount - 1;
                vScrollBar.Minimum = 0;
                vScrollBar.LargeChange = _displayCount;
                vScrollBar.SmallChange = 1;
            }
            else
            {
                // Everything fits, so one large step covers all rows and the value is pinned at 0.
                vScrollBar.Maximum = totalCount - 1;
                vScrollBar.Minimum = 0;
                vScrollBar.LargeChange = totalCount;
                vScrollBar.SmallChange = 0;
                vScrollBar.Value = 0;
            }
        }

        #endregion

        #region Set Method
        /// <summary>
        /// Control의 Modified 값 설정
        /// </summary>
        /// <param name="name"></param>
        /// <param name="modified"></param>
        public void SetModified(string name, bool modified)
        {
            // Only the first item with that name changes, and an unknown name is silently ignored;
            // Modified decides whether the item can be dragged.
            foreach (CheckedListPanelItem item in _items)
            {
                if (item.Name.ToString() == name)
                {
                    item.Modified = modified;
                    break;
                }
            }
        }
        /// <summary>
        /// Control의 Checked 값 설정
        /// </summary>
        /// <param name="name"></param>
        /// <param name="itemChecked"></param>
        public void SetCheckItem(string name, bool itemChecked)
        {
            // Same lookup as SetModified: first matching name only, no effect when none matches.
            foreach (CheckedListPanelItem item in _items)
            {
                if (item.Name.ToString() == name)
                {
                    item.Checked = itemChecked;
                    break;
                }
            }
        }
        

        public void UpdateSizeChanged()
        {
            // Layout must run first because it computes _displayCount, which UpdateVScroll uses as
            // LargeChange.
            SetPositionControls();

            UpdateVScroll();

            pnlBody.Invalidate();
        }

        #endregion

        #region Scroll 이동
        public void ScrollTop()
        {
            // The scrollbar value is set alongside the index so the two stay in sync.
            _displayItemIndex = 0;
            vScrollBar.Value = _displayItemIndex;
            SetPositionControls();
        }

        public void ScrollBottom()
        {
            // Counts only the items that match the current search.
            int count = _items.FindAll(t => t.Hide == false).Count;

            // The clamp below decides the result, the last full page. For example, 20 matches with
            // 7 shown give 13; when the matches fit on one page it is the top, 0.
            int index = _displayItemIndex + vScrollBar.Maximum;
            if (index + _displayCount > count)
                index = count - _displayCount;
            if (index < 0)
                index = 0;

            // Re-lays the rows only when the index really changes.
            if (_displayItemIndex != index)
            {
                _displayItemIndex = index;
                vScrollBar.Value = _displayItemIndex;
                SetPositionControls();
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Child controls, items included, are disposed by the base class with their parents.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Controls are added body, scrollbar, header; docking runs from the back, so the header
        /// takes the top, the scrollbar the right and the body fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlTop = new System.Windows.Forms.Panel();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.txtSearch = new SmartTextBox();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlTop.Controls.Add(this.txtSearch);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.pnlTop.ForeColor = System.Drawing.Color.FromArgb(80, 80, 80);
            this.pnlTop.Location = new System.Drawing.Point(1, 1);
            this.pnlTop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(243, 30);
            this.pnlTop.TabIndex = 0;
            this.pnlTop.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlTop_Paint);
            this.pnlTop.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlTop_MouseClick);
            this.pnlTop.MouseLeave += new System.EventHandler(this.pnlTop_MouseLeave);
            this.pnlTop.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlTop_MouseMove);
            // 
            // pnlBody
            // 
            this.pnlBody.BackColor = System.Drawing.Color.White;
            this.pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBody.Location = new System.Drawing.Point(1, 31);
            this.pnlBody.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(228, 190);
            this.pnlBody.TabIndex = 2;
            this.pnlBody.SizeChanged += new System.EventHandler(this.pnlBody_SizeChanged);
            this.pnlBody.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlBody_Paint);
            // 
            // vScrollBar
            // 
            this.vScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBar.Location = new System.Drawing.Point(229, 31);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(15, 190);
            this.vScrollBar.TabIndex = 0;
            this.vScrollBar.Visible = false;
            this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
            // 
            // txtSearch
            // 
            this.txtSearch.AllowNegativeNumber = false;
            this.txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSearch.BackColor = System.Drawing.Color.White;
            this.txtSearch.BackgroundText = "검색어를 입력하세요.";
            this.txtSearch.DateType = DateType.년월일;
            this.txtSearch.DValue = 0D;
            this.txtSearch.FocusBackColor = System.Drawing.Color.White;
            this.txtSearch.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSearch.ForeColor = System.Drawing.Color.FromArgb(80, 80, 80);
            this.txtSearch.Location = new System.Drawing.Point(0, -1);
            this.txtSearch.MaxLength = 32767;
            this.txtSearch.Multiline = false;
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.ReadOnly = false;
            this.txtSearch.SelectedBorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.txtSearch.Size = new System.Drawing.Size(160, 32);
            this.txtSearch.TabIndex = 0;
            this.txtSearch.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtSearch.TextBoxType = TextBoxType.Text;
            this.txtSearch.UseSystemPasswordChar = false;
            this.txtSearch.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.txtSearch.Visible = false;
            // 
            // CheckedListPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.Controls.Add(this.pnlBody);
            this.Controls.Add(this.vScrollBar);
            this.Controls.Add(this.pnlTop);
            this.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "CheckedListPanel";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(245, 222);
            this.pnlTop.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
