/*
 * A searchable combo box built from a text box, a button and a pop-up owner-drawn list over a
 * DataTable. Typing, clicking the text or pressing the button runs Search. Search either asks the
 * OnSearch handler for a new table or filters the held table's DefaultView with a LIKE filter on
 * the display column, then refills the list from that view and opens or resizes the dropdown. The
 * list box and DropdownControl are created on the first search and reused after that. Picking a
 * row by click, Enter or auto-selection goes through Select, which writes the text and value,
 * hides the dropdown, raises OnSelected and may move focus on.
 */
namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Search, drawing and selection read columns by the names set through DisplayMember and
    /// ValueMember, and every index the control keeps is a position in the table's DefaultView, so
    /// it depends on the current filter.
    /// </summary>
    public class SearchComboBox : UserControl
    {
        // Fields
        private IContainer components;
        /// <summary>
        /// Pixel height of every list row; MeasureItem and getPreferDropDownHeight both use it, so
        /// the dropdown height follows the row count.
        /// </summary>
        private const int ITEM_HEIGHT = 26;
        /// <summary>
        /// Null until the first Search creates it around _lstBox; showDropDown and hideDropDown do
        /// nothing while it is null.
        /// </summary>
        private DropdownControl _dropdown;
        /// <summary>
        /// Set through DataSource, or replaced by the OnSearch result on each search that runs;
        /// filtering works on its DefaultView.
        /// </summary>
        private DataTable _dtData;
        private string _displayMember = string.Empty;
        /// <summary>
        /// Optional extra columns drawn in brackets after the display text; an empty name leaves
        /// the column out.
        /// </summary>
        private string _displayMember2 = string.Empty;
        private string _displayMember3 = string.Empty;
        /// <summary>
        /// Raw selected value; the SelectedValue getter may return _defaultNullValue instead when
        /// this is null or prints as an empty string.
        /// </summary>
        private object _selectedItem;
        /// <summary>
        /// -1 means no row is selected, otherwise a position in the DefaultView.
        /// </summary>
        private int _selectedIndex = -1;
        /// <summary>
        /// 0 means the list box takes the control's width when it is created.
        /// </summary>
        private int _dropdownWidth;
        /// <summary>
        /// Read only when _autoDropdownHeight is false; 0 there means 200 pixels.
        /// </summary>
        private int _dropdownHeight;
        private int _maxDropdownHeight = 300;
        private bool _autoDropdownHeight = true;
        private bool _autoMoveTab = true;
        private string _valueMember = string.Empty;
        private ListBox _lstBox;
        /// <summary>
        /// Last trimmed search text, kept so the same non-empty search is not run twice in a row.
        /// </summary>
        private string _lastSearchText = string.Empty;
        private object _defaultNullValue;
        /// <summary>
        /// When true, Enter with no highlighted row selects the result directly if exactly one row
        /// matches.
        /// </summary>
        private bool _autoSelectionByEnter;
        private SmartButton btnSearch;
        private SearchTextBox txtSearch;

        // Events
        public event OnSearchDelegate OnSearch;

        public event OnSelectedDelegate OnSelected;

        // Methods
        public SearchComboBox()
        {
            this.InitializeComponent();
            // When the text box gains focus while its Value is null, a search runs with the
            // current text and opens the list.
            this.txtSearch.GotFocus += new EventHandler(this.txtSearch_GotFocus);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // The dropdown disposes the list box it hosts.
            if (disposing && (this._dropdown != null))
            {
                this._dropdown.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The index is supplied by the caller rather than taken from the current selection; null
        /// comes back for a negative index, a missing table, or an index at or past the filtered
        /// row count.
        /// </summary>
        public DataRowView GetSelectedDataRow(int index)
        {
            if (index < 0)
            {
                return null;
            }
            if ((this._dtData == null) || (this._dtData.DefaultView.Count <= index))
            {
                return null;
            }
            return this._dtData.DefaultView[index];
        }

        public void hideDropDown()
        {
            if (!this.DesignMode && (this._dropdown != null))
            {
                if (this._dropdown.Visible)
                {
                    this._dropdown.Close();
                }
            }
        }

        /// <summary>
        /// Focus is handed to the inner text box so that entering the control lands in the search
        /// field.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            this.txtSearch.Focus();
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Auto mode: 4 rows give 26*4+5 = 109; 20 rows give 525, capped to the default maximum of
        /// 300; no table counts as 3 rows (83); an empty view counts as 1 row (31). Manual mode
        /// uses DropdownHeight, or 200 when it is 0.
        /// </summary>
        private int getPreferDropDownHeight()
        {
            int height = 0;
            if (this._autoDropdownHeight)
            {
                height = ITEM_HEIGHT * ((this._dtData != null) ? Math.Max(this._dtData.DefaultView.Count, 1) : 3) + 5;
                if (height > this._maxDropdownHeight)
                {
                    height = this._maxDropdownHeight;
                }
            }
            else
            {
                height = (this._dropdownHeight == 0) ? 200 : this._dropdownHeight;
            }
            return height;
        }

        private void InitializeComponent()
        {
            this.txtSearch = new SearchTextBox();
            this.btnSearch = new SmartButton();
            base.SuspendLayout();
            this.txtSearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtSearch.BackColor = Color.White;
            this.txtSearch.BackgroundText = "";
            this.txtSearch.FocusBackColor = Color.White;
            this.txtSearch.FocusBorderColor = Color.FromArgb(0x1a, 0xb3, 0x94);
            this.txtSearch.Font = new Font("맑은 고딕", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtSearch.Location = new Point(0, 0);
            this.txtSearch.Margin = new Padding(3, 4, 3, 4);
            this.txtSearch.MaxLength = 0x7fff;
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.ReadOnly = false;
            this.txtSearch.Size = new Size(160, 0x1a);
            this.txtSearch.TabIndex = 0;
            this.txtSearch.TextAlign = HorizontalAlignment.Left;
            this.txtSearch.Value = null;
            this.txtSearch.ValueChanged += new EventHandler(this.txtSearch_ValueChanged);
            this.txtSearch.MouseClick += new MouseEventHandler(this.txtSearch_MouseClick);
            this.txtSearch.PreviewKeyDown += new PreviewKeyDownEventHandler(this.txtSearch_PreviewKeyDown);
            this.txtSearch.KeyDown += new KeyEventHandler(this.txtSearch_KeyDown);
            this.txtSearch.KeyUp += new KeyEventHandler(this.txtSearch_KeyUp);
            this.btnSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSearch.BackColor = Color.Transparent;
            this.btnSearch.ClickBottomColor = Color.FromArgb(0xff, 0xff, 0xff);
            this.btnSearch.ClickBoundColor = Color.FromArgb(0xd2, 0xd2, 0xd2);
            this.btnSearch.ClickTextColor = Color.FromArgb(0x67, 0x6a, 0x6c);
            this.btnSearch.ClickTopColor = Color.FromArgb(0xe0, 0xe0, 0xe0);
            this.btnSearch.CornerRadius = 0;
            this.btnSearch.DisableBottomColor = Color.White;
            this.btnSearch.DisableBoundColor = Color.FromArgb(0xe7, 0xea, 0xec);
            this.btnSearch.DisableImage = Resource.txt_month;
            this.btnSearch.DisableTextColor = Color.FromArgb(0xa9, 0xa9, 0xa9);
            this.btnSearch.DisableTopColor = Color.Empty;
            this.btnSearch.Font = new Font("맑은 고딕", 9f);
            this.btnSearch.Image = Resource.txt_month;
            this.btnSearch.ImageGap = 8;
            this.btnSearch.ImageSize = new Size(9, 9);
            this.btnSearch.Location = new Point(0x9f, 0);
            this.btnSearch.Margin = new Padding(0);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.NormalBottomColor = Color.FromArgb(0xff, 0xff, 0xff);
            this.btnSearch.NormalBoundColor = Color.FromArgb(0xe7, 0xea, 0xec);
            this.btnSearch.NormalTopColor = Color.FromArgb(0xff, 0xff, 0xff);
            this.btnSearch.OverBottomColor = Color.FromArgb(0xff, 0xff, 0xff);
            this.btnSearch.OverBoundColor = Color.FromArgb(0xd2, 0xd2, 0xd2);
            this.btnSearch.OverTextColor = Color.FromArgb(0x67, 0x6a, 0x6c);
            this.btnSearch.OverTopColor = Color.FromArgb(0xff, 0xff, 0xff);
            this.btnSearch.ShortCut = "";
            this.btnSearch.ShortcutTextColor = Color.FromArgb(0xff, 0xff, 0xff);
            this.btnSearch.Size = new Size(0x1a, 0x1a);
            this.btnSearch.TabIndex = 0x11;
            this.btnSearch.Text = "";
            this.btnSearch.TextColor = Color.FromArgb(0x67, 0x6a, 0x6c);
            this.btnSearch.Type = SmartButton.ButtonType.Custom;
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            base.AutoScaleDimensions = new SizeF(7f, 15f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.txtSearch);
            base.Controls.Add(this.btnSearch);
            this.Font = new Font("맑은 고딕", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0x81);
            base.Margin = new Padding(3, 4, 3, 4);
            base.Name = "SearchComboBox";
            base.Size = new Size(0xb9, 0x1a);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// The SelectedValue setter nulls _selectedItem when the value is not in the view, so this
        /// puts the raw value back. For a value of 7 that no row holds, _selectedIndex stays -1,
        /// _selectedItem becomes 7 and the given text is shown.
        /// </summary>
        public void SetDefaultValue(string text, object value)
        {
            this.SelectedValue = value;
            if (this._selectedItem == null)
            {
                this._selectedItem = value;
            }
            if (this._selectedIndex < 0)
            {
                this.Text = text;
            }
        }

        public void showDropDown()
        {
            if (!this.DesignMode && (this._dropdown != null))
            {
                // The dropdown opens one pixel below the text box, positioned relative to this
                // control.
                this._dropdown.Show(this, new Point(0, this.txtSearch.Bottom + 1));
            }
        }

        private void Search(string searchText)
        {
            this.Search(searchText, false);
        }

        private void Search(string searchText, bool autoSelection)
        {
            // Whitespace-only text becomes empty, which clears the filter or hands an empty string
            // to OnSearch.
            searchText = searchText.Trim();
            // This skips a repeat search only when the last non-empty search equals this one.
            // Empty searches and Enter with auto-selection always run again.
            if (!string.IsNullOrEmpty(this._lastSearchText) && (this._lastSearchText == searchText) && !autoSelection)
            {
                return;
            }
            this._lastSearchText = searchText;
            if (this.OnSearch != null)
            {
                // A handler's table replaces _dtData wholesale and no RowFilter is set here; a
                // null return leaves the list empty.
                this._dtData = this.OnSearch(this, searchText);
            }
            else if (this._dtData != null)
            {
                if (searchText == string.Empty)
                {
                    this._dtData.DefaultView.RowFilter = string.Empty;
                }
                else
                {
                    // For display column Name and text "a%b" the filter becomes "Name like
                    // '%a[%]b%'".
                    this._dtData.DefaultView.RowFilter = string.Format("{0} like '%{1}%'", this._displayMember, EscapeLikeValue(searchText));
                }
            }
            if (this._dropdown == null)
            {
                // Built once: its width comes from DropdownWidth or the control's width, then it
                // is wrapped in the DropdownControl that later searches reuse.
                this._lstBox = new ListBox();
                this._lstBox.Font = new Font("맑은 고딕", 9f);
                this._lstBox.Width = (this._dropdownWidth == 0) ? base.Width : this._dropdownWidth;
                this._lstBox.TabStop = false;
                this._lstBox.Dock = DockStyle.Fill;
                this._lstBox.DrawMode = DrawMode.OwnerDrawVariable;
                this._lstBox.Click += new EventHandler(this._lstBox_Click);
                this._lstBox.DrawItem += new DrawItemEventHandler(this._lstBox_DrawItem);
                this._lstBox.MeasureItem += new MeasureItemEventHandler(this._lstBox_MeasureItem);
                this._lstBox.MouseMove += new MouseEventHandler(this._lstBox_MouseMove);
                this._lstBox.Height = this.getPreferDropDownHeight();
                this._dropdown = new DropdownControl(this._lstBox);
            }
            // Items hold only display-column values, while DrawItem reads every text from
            // DefaultView by the same index, so the list and the view stay in one order.
            this._lstBox.Items.Clear();
            if (this._dtData != null)
            {
                foreach (DataRowView row in this._dtData.DefaultView)
                {
                    this._lstBox.Items.Add(row[this._displayMember]);
                }
            }
            // A single match with autoSelection is selected without opening the list; in every
            // other case the dropdown opens if hidden.
            if (autoSelection && (this._dtData != null) && (this._dtData.DefaultView.Count == 1))
            {
                this.Select(0);
            }
            else if (!this._dropdown.Visible)
            {
                this.showDropDown();
            }
            // Recomputed on each search so the dropdown grows or shrinks with the filtered row
            // count.
            this._dropdown.Height = this.getPreferDropDownHeight();
        }

        /// <summary>
        /// Wildcard and bracket characters are wrapped in brackets so they match literally, and
        /// single quotes are doubled so they cannot end the filter's string literal; "O'Neil 50%"
        /// becomes "O''Neil 50[%]".
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            StringBuilder builder = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '*':
                    case '%':
                    case '[':
                    case ']':
                        builder.Append('[').Append(c).Append(']');
                        break;
                    case '\'':
                        builder.Append("''");
                        break;
                    default:
                        builder.Append(c);
                        break;
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// The index is a DefaultView position, which equals the list position because Search fills
        /// the list from that view. Negative indexes are ignored.
        /// </summary>
        private void Select(int index)
        {
            if (index < 0)
            {
                return;
            }
            DataRowView row = this._dtData.DefaultView[index];
            this.txtSearch.Value = row[this._displayMember].ToString();
            // The SelectedValue setter looks the value up again and resets Text and _selectedIndex
            // from the first matching row; the next line then pins the index to the row actually
            // picked.
            this.SelectedValue = row[this._valueMember];
            this._selectedIndex = index;
            this.hideDropDown();
            if (this.OnSelected != null)
            {
                this.OnSelected(this, this.Text, this.SelectedValue);
            }
            if (this._autoMoveTab)
            {
                // Focus goes to the inner button and a Tab keystroke is sent, so focus advances
                // from the button to the next control in tab order.
                this.btnSearch.Focus();
                SendKeys.Send("{TAB}");
            }
        }

        private void txtSearch_KeyUp(object sender, KeyEventArgs e)
        {
            if ((this._dropdown == null) || !this._dropdown.Visible)
            {
                return;
            }
            // While the list is open, every key other than Enter, Escape and the arrows searches
            // again; for non-empty text, keys that leave it unchanged are dropped by the repeat
            // check in Search.
            switch (e.KeyCode)
            {
                case Keys.Return:
                case Keys.Escape:
                case Keys.Up:
                case Keys.Down:
                    return;
                default:
                    this.Search(this.txtSearch.Text);
                    return;
            }
        }

        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if ((this._dropdown == null) || !this._dropdown.Visible)
            {
                return;
            }
            // Down moves from no highlight to the first row and stops at the last; Up moves from
            // no highlight to the last row and stops at the first.
            switch (e.KeyCode)
            {
                case Keys.Down:
                    if (this._lstBox.SelectedIndex < 0)
                    {
                        if (this._lstBox.Items.Count > 0)
                        {
                            this._lstBox.SelectedIndex = 0;
                        }
                    }
                    else if (this._lstBox.SelectedIndex < (this._lstBox.Items.Count - 1))
                    {
                        this._lstBox.SelectedIndex++;
                    }
                    break;
                case Keys.Up:
                    if (this._lstBox.SelectedIndex > 0)
                    {
                        this._lstBox.SelectedIndex--;
                    }
                    else if (this._lstBox.SelectedIndex < 0)
                    {
                        this._lstBox.SelectedIndex = this._lstBox.Items.Count - 1;
                    }
                    break;
                case Keys.Return:
                    // With no highlighted row, Enter reruns the search, forcing it past the repeat
                    // check and selecting a single match when _autoSelectionByEnter is set;
                    // otherwise the highlighted row is picked.
                    if (this._lstBox.SelectedIndex < 0)
                    {
                        this.txtSearch.SelectAll();
                        this.txtSearch.Select();
                        this.Search(this.txtSearch.Text, this._autoSelectionByEnter);
                    }
                    else
                    {
                        this.Select(this._lstBox.SelectedIndex);
                    }
                    break;
                case Keys.Escape:
                    this.hideDropDown();
                    break;
                default:
                    base.OnKeyDown(e);
                    return;
            }
            // Keys handled here are suppressed so the text box does not also act on them; other
            // keys go to base.OnKeyDown instead.
            e.Handled = true;
            e.SuppressKeyPress = true;
        }

        private void txtSearch_ValueChanged(object sender, EventArgs e)
        {
            // The old selection is cleared before searching, so edited text never keeps a value
            // from an earlier pick.
            this.SelectedValue = null;
            this.Search(this.txtSearch.Text);
        }

        private void txtSearch_GotFocus(object sender, EventArgs e)
        {
            if (this.txtSearch.Value == null)
            {
                this.Search(this.txtSearch.Text);
            }
        }

        private void txtSearch_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Tab closes the dropdown before focus leaves the text box.
            if (e.KeyCode == Keys.Tab)
            {
                this.hideDropDown();
            }
        }

        private void txtSearch_MouseClick(object sender, MouseEventArgs e)
        {
            // An empty search is never skipped by the repeat check, so clicking the text or the
            // button lists all rows again.
            this.Search(string.Empty);
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            this.Search(string.Empty);
        }

        private void _lstBox_Click(object sender, EventArgs e)
        {
            this.Select(this._lstBox.SelectedIndex);
        }

        private void _lstBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0)
            {
                return;
            }
            // A focused or selected row gets a filled box, shrunk by one pixel so its border stays
            // inside the item bounds.
            if (((e.State & DrawItemState.Focus) != 0) || ((e.State & DrawItemState.Selected) != 0))
            {
                Rectangle bounds = e.Bounds;
                bounds.Width -= 1;
                bounds.Height -= 1;
                using (Brush brush = new SolidBrush(Color.FromArgb(190, 235, 255)))
                {
                    e.Graphics.FillRectangle(brush, bounds);
                }
                using (Pen pen = new Pen(Color.FromArgb(181, 216, 232)))
                {
                    e.Graphics.DrawRectangle(pen, bounds);
                }
            }
            else
            {
                e.Graphics.FillRectangle(Brushes.White, e.Bounds);
            }
            string text = string.Empty;
            string text2 = (this._displayMember2 == string.Empty) ? string.Empty : this._dtData.DefaultView[e.Index][this._displayMember2].ToString();
            string text3 = (this._displayMember3 == string.Empty) ? string.Empty : this._dtData.DefaultView[e.Index][this._displayMember3].ToString();
            // A secondary column whose value is empty in this row is treated as absent; with
            // display "Apple", second "Fruit" and an empty third, the text is "Apple (Fruit)".
            if ((text2 == string.Empty) && (text3 == string.Empty))
            {
                text = this._dtData.DefaultView[e.Index][this._displayMember].ToString();
            }
            else if (text2 == string.Empty)
            {
                text = string.Format("{0} ({1})", this._dtData.DefaultView[e.Index][this._displayMember], text3);
            }
            else if (text3 == string.Empty)
            {
                text = string.Format("{0} ({1})", this._dtData.DefaultView[e.Index][this._displayMember], text2);
            }
            else
            {
                text = string.Format("{0} ({1} / {2})", this._dtData.DefaultView[e.Index][this._displayMember], text2, text3);
            }
            // NoPrefix keeps an ampersand in the data from being drawn as a mnemonic underline.
            TextRenderer.DrawText(e.Graphics, text, this.Font, e.Bounds, Color.FromArgb(80, 80, 80), TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
        }

        private void _lstBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // getPreferDropDownHeight sizes the dropdown by the same ITEM_HEIGHT per row.
            e.ItemHeight = ITEM_HEIGHT;
        }

        private void _lstBox_MouseMove(object sender, MouseEventArgs e)
        {
            // Hover highlights the row under the pointer, so the following Click selects that row;
            // the count check keeps the index inside the view.
            int index = this._lstBox.IndexFromPoint(e.Location);
            if ((index >= 0) && (index != this._lstBox.SelectedIndex) && (this._dtData != null) && (this._dtData.DefaultView.Count > index))
            {
                this._lstBox.SelectedIndex = index;
            }
        }

        [Browsable(true)]
        public bool AutoDropdownHeight
        {
            get
            {
                return this._autoDropdownHeight;
            }
            set
            {
                this._autoDropdownHeight = value;
            }
        }

        [Browsable(true)]
        public bool AutoMoveTab
        {
            get
            {
                return this._autoMoveTab;
            }
            set
            {
                this._autoMoveTab = value;
            }
        }

        [Browsable(false)]
        public bool AutoSelectionByEnter
        {
            get
            {
                return this._autoSelectionByEnter;
            }
            set
            {
                this._autoSelectionByEnter = value;
            }
        }

        [Browsable(true)]
        public string BackgroundText
        {
            get
            {
                return this.txtSearch.BackgroundText;
            }
            set
            {
                this.txtSearch.BackgroundText = value;
            }
        }

        /// <summary>
        /// Write-only; SelectedValue returns this in place of a null or empty selected value.
        /// </summary>
        [Browsable(false)]
        public object DefaultNullValue
        {
            set
            {
                this._defaultNullValue = value;
            }
        }

        [Browsable(false)]
        public DataTable DataSource
        {
            get
            {
                return this._dtData;
            }
            // Setting the table does not refill the list; the new rows appear on the next search
            // that runs.
            set
            {
                this._dtData = value;
            }
        }

        /// <summary>
        /// Used for the LIKE filter, the list text and the Text shown after a pick.
        /// </summary>
        public string DisplayMember
        {
            set
            {
                this._displayMember = value;
            }
        }

        public string DisplayMember2
        {
            set
            {
                this._displayMember2 = value;
            }
        }

        public string DisplayMember3
        {
            set
            {
                this._displayMember3 = value;
            }
        }

        [Browsable(true)]
        public int DropdownHeight
        {
            get
            {
                return this._dropdownHeight;
            }
            set
            {
                this._dropdownHeight = value;
            }
        }

        [Browsable(true)]
        public int DropdownWidth
        {
            get
            {
                return this._dropdownWidth;
            }
            set
            {
                this._dropdownWidth = value;
            }
        }

        [Browsable(false)]
        public bool IsSelected
        {
            get
            {
                // True only when text is shown and the raw value is non-null and non-empty; it
                // reads _selectedItem, so DefaultNullValue never counts as a selection.
                return ((this.Text != string.Empty) && ((this._selectedItem != null) && (this._selectedItem.ToString() != string.Empty)));
            }
        }

        [Browsable(true)]
        public int MaxDropdownHeight
        {
            get
            {
                return this._maxDropdownHeight;
            }
            set
            {
                this._maxDropdownHeight = value;
            }
        }

        [Browsable(false)]
        public int SelectedIndex
        {
            get
            {
                return this._selectedIndex;
            }
            // A negative value clears through SelectedValue, leaving index -1 and empty text.
            // Otherwise the index is stored before the checks, then an exception is thrown for a
            // missing table or an index at or past the view count; the value is read only when
            // ValueMember is set.
            set
            {
                if (value < 0)
                {
                    this.SelectedValue = null;
                }
                else
                {
                    this._selectedIndex = value;
                    if (this._dtData == null)
                    {
                        throw new Exception("콤보박스에 설정된 데이터가 없습니다.");
                    }
                    if (this._dtData.DefaultView.Count <= this._selectedIndex)
                    {
                        throw new Exception("콤보박스에 설정된 범위를 초과했습니다.");
                    }
                    if (this._valueMember != string.Empty)
                    {
                        this._selectedItem = this._dtData.DefaultView[this._selectedIndex][this._valueMember];
                    }
                    this.Text = this._dtData.DefaultView[this._selectedIndex][this._displayMember].ToString();
                }
            }
        }

        [Browsable(false)]
        public DataRow SelectedRow
        {
            // Returns the underlying DataRow of the view row at _selectedIndex.
            get
            {
                if (this._selectedIndex < 0)
                {
                    return null;
                }
                return this._dtData.DefaultView[this._selectedIndex].Row;
            }
        }

        [Browsable(false)]
        public object SelectedValue
        {
            get
            {
                if (((this._defaultNullValue != null) && ((this._selectedItem == null) || (this._selectedItem.ToString() == string.Empty))))
                {
                    return this._defaultNullValue;
                }
                return this._selectedItem;
            }
            // Matching compares both sides as strings, so an int 5 matches a column value "5".
            // With no match, or with a null value, the text is cleared, the index is -1 and the
            // raw value ends up null; the first matching row wins.
            set
            {
                this._selectedItem = value;
                this.Text = string.Empty;
                this._selectedIndex = -1;
                if ((this._dtData != null) && (value != null))
                {
                    for (int i = 0; i < this._dtData.DefaultView.Count; i++)
                    {
                        if (this._dtData.DefaultView[i][this._valueMember].ToString() == value.ToString())
                        {
                            this.Text = this._dtData.DefaultView[i][this._displayMember].ToString();
                            this._selectedIndex = i;
                            break;
                        }
                    }
                    if (this._selectedIndex < 0)
                    {
                        this._selectedItem = null;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the inner text box's Text and writes through its Value.
        /// </summary>
        public string Text
        {
            get
            {
                return this.txtSearch.Text;
            }
            set
            {
                this.txtSearch.Value = value;
            }
        }

        public string ValueMember
        {
            set
            {
                this._valueMember = value;
            }
        }

        /// <summary>
        /// The returned table becomes the control's data for the list, drawing and selection until
        /// the next search.
        /// </summary>
        public delegate DataTable OnSearchDelegate(SearchComboBox sender, string searchText);

        /// <summary>
        /// Raised after a pick with the shown text and SelectedValue, once the dropdown has been
        /// hidden.
        /// </summary>
        public delegate void OnSelectedDelegate(SearchComboBox sender, string selectedText, object selectedItem);
    }
}
