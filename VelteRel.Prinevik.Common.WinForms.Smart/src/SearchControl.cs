/*
 * Combines a text box, a section dropdown button and plus/minus buttons into one search input.
 * Setting DataSource builds a checked-list dropdown from rows with FIELD and FIELD_NAME columns,
 * mapping each display name to its field. Checking items updates the list of selected field names
 * and shows the chosen names as the text box's background text. Plus and minus clicks raise
 * OnSearchCtrlAddOrDelete with this control, so a host can add or remove sibling controls.
 * GetFilter turns the selected fields and the entered text into an OR'd "like" expression.
 */
#region System
using System;
using System.Data;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
#endregion

namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    public partial class SearchControl : UserControl
    {
        #region Member Variable
        public delegate void OnCheckedChangedDelegate(bool itemChecked, string item);
        public delegate void OnControlAddOrDeleteDelegate(bool add, SearchControl ctrl);

        /// <summary>
        /// Private backing event for the public accessor below; it is raised at the end of
        /// OnCheckedChangedItem, after the section list and background text are updated.
        /// </summary>
        private event OnCheckedChangedDelegate _searchCtrlCheckedChanged;
        public event OnCheckedChangedDelegate OnSearchCtrlCheckedChanged
        {
            add { _searchCtrlCheckedChanged += value; }
            remove { _searchCtrlCheckedChanged -= value; }
        }

        private event OnControlAddOrDeleteDelegate _searchCtrlAddOrDelete;
        public event OnControlAddOrDeleteDelegate OnSearchCtrlAddOrDelete
        {
            add { _searchCtrlAddOrDelete += value; }
            remove { _searchCtrlAddOrDelete -= value; }
        }

        private event KeyEventHandler _keyDown;
        /// <summary>
        /// Hides the inherited member name; it is raised from the inner text box's KeyDown with
        /// this control, not the text box, as sender.
        /// </summary>
        public new event KeyEventHandler OnKeyDown
        {
            add { _keyDown += value; }
            remove { _keyDown -= value; }
        }

        private event EventHandler _textChanged;
        public new event EventHandler OnTextChanged
        {
            add { _textChanged += value; }
            remove { _textChanged -= value; }
        }

        private DataTable _dtSection;
        /// <summary>
        /// Assigning null is stored, but Initailize returns at once, so the previous dropdown and
        /// sections stay in use.
        /// </summary>
        public DataTable DataSource { get { return _dtSection; } set { _dtSection = value; Initailize(_dtSection); } }

        private CheckedListDropDown _checkedListDropDown;

        /// <summary>
        /// Trims on both get and set, so surrounding spaces never reach the text box or GetFilter.
        /// </summary>
        public new string Text { get { return txtValue.Text.Trim(); } set { txtValue.Text = value.Trim(); } }
        /// <summary>
        /// Returns a copy of the selected field names, in _section order, so callers cannot change
        /// the internal list.
        /// </summary>
        public string[] Section { get { string[] section = new string[_section.Count]; for (int i = 0; i < _section.Count; ++i) { section[i] = _section[i]; } return section; } }
        /// <summary>
        /// Reads the dropdown that DataSource creates, so it needs DataSource set first.
        /// </summary>
        public string[] SectionName { get { return _checkedListDropDown.SelectedItems; } }

        public bool ShowPlus { get { return btnPlus.Visible; } set { btnPlus.Visible = value; } }
        public bool ShowMinus { get { return btnMinus.Visible; } set { btnMinus.Visible = value; } }

        #region SectionInfo.
        /// <summary>
        /// name holds the FIELD_NAME text shown in the dropdown; field holds the FIELD value used
        /// in filters.
        /// </summary>
        public struct SectionInfo { public string name; public string field; }
        private Dictionary<string, SectionInfo> _sectionInfo = new Dictionary<string, SectionInfo>();
        /// <summary>
        /// Field names of the checked items; GetFilter reads them through Section.
        /// </summary>
        private List<string> _section = new List<string>();
        #endregion
        #endregion

        #region Constructor
        public SearchControl()
        {
            InitializeComponent();

            // The shared style color replaces the designer's border color only once StyleManager
            // is initialized.
            if (StyleManager.IsInitialize)
            {
                txtValue.SelectedBorderColor = StyleManager.DefaultStyle.Color;
            }

            // Flickkering 방지.
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
        }
        #endregion

        #region Events
        protected override void OnSizeChanged(EventArgs e)
        {
            txtValue.Invalidate();
            base.OnSizeChanged(e);
        }
        private void btnSection_Click(object sender, EventArgs e)
        {
            if (_checkedListDropDown != null)
            {
                // Converts the button's bottom-left corner from parent to screen coordinates so
                // the dropdown opens just below it; before DataSource is set nothing opens.
                _checkedListDropDown.Show(btnSection.Parent.PointToScreen(new Point(btnSection.Location.X, btnSection.Location.Y + btnSection.Height)));
            }
        }
        private void btnPlus_Click(object sender, EventArgs e)
        {
            if (_searchCtrlAddOrDelete != null)
            {
                _searchCtrlAddOrDelete(true, this);
            }
        }
        private void btnMinus_Click(object sender, EventArgs e)
        {
            if (_searchCtrlAddOrDelete != null)
            {
                _searchCtrlAddOrDelete(false, this);
            }
        }
        private void txtValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (_keyDown != null)
            {
                _keyDown(this, e);
            }
        }
        private void txtValue_TextChanged(object sender, EventArgs e)
        {
            if (_textChanged != null)
            {
                _textChanged(this, e);
            }
        }
        #endregion

        #region Field Info.
        /// <summary>
        /// Rebuilds the dropdown and mappings from the table. A repeated FIELD_NAME keeps its first
        /// FIELD: rows (A, "Name") and (B, "Name") give one item "Name" mapped to A.
        /// </summary>
        private void Initailize(DataTable dtSection)
        {
            if (dtSection == null) return;

            if (_checkedListDropDown != null)
            {
                _checkedListDropDown = null;
            }

            if (_section != null)
            {
                this._section.Clear();
            }

            if (_sectionInfo != null)
            {
                this._sectionInfo.Clear();
            }
            txtValue.BackgroundText = string.Empty;

            _checkedListDropDown = new CheckedListDropDown();
            _checkedListDropDown.OnCheckedChanged += new CheckedListDropDown.OnCheckedChangedDelegate(OnCheckedChangedItem);

            // SectionInfo is a struct, so each Add stores a copy and reusing one variable across
            // rows is harmless.
            SectionInfo info = new SectionInfo();
            for (int i = 0; i < dtSection.Rows.Count; i++)
            {
                info.field = dtSection.Rows[i]["FIELD"].ToString();
                info.name = dtSection.Rows[i]["FIELD_NAME"].ToString();

                if (!this._sectionInfo.ContainsKey(dtSection.Rows[i]["FIELD_NAME"].ToString()))
                {
                    this._sectionInfo.Add(dtSection.Rows[i]["FIELD_NAME"].ToString(), info);
                    this._checkedListDropDown.AddItem(dtSection.Rows[i]["FIELD_NAME"].ToString());
                }
            }
        }
        /// <summary>
        /// Sets the checked items and shows them as "A, B" background text; this method itself does
        /// not touch _section.
        /// </summary>
        public void SelectItems(string[] items)
        {
            _checkedListDropDown.SelectedItems = items;

            string text = string.Empty;
            for (int i = 0; i < _checkedListDropDown.SelectedItems.Length; ++i)
            {
                text += _checkedListDropDown.SelectedItems[i];
                if (i < _checkedListDropDown.SelectedItems.Length - 1)
                {
                    text += ", ";
                }
            }
            txtValue.BackgroundText = text;
        }
        /// <summary>
        /// Checking rebuilds _section from all selected items in dropdown order; unchecking removes
        /// only that item's field. With "Name"→A and "Code"→B checked, _section is [A, B];
        /// unchecking "Name" leaves [B].
        /// </summary>
        public void OnCheckedChangedItem(bool itemChecked, string item)
        {
            // The indexer throws if item is not a name added by Initailize.
            SectionInfo info = _sectionInfo[item];
            SectionInfo tmp = new SectionInfo();

            if (itemChecked) // _section.Add.
            {
                _section.Clear();

                foreach (string value in _checkedListDropDown.SelectedItems)
                {
                    tmp = _sectionInfo[value];
                    _section.Add(tmp.field);
                }
            }
            else // _section.Remove.
            {
                if (_section.Contains(info.field))
                {
                    _section.Remove(info.field);
                }
            }

            #region backgroundText.
            string text = string.Empty;
            for (int i = 0; i < _checkedListDropDown.SelectedItems.Length; ++i)
            {
                text += _checkedListDropDown.SelectedItems[i];
                if (i < _checkedListDropDown.SelectedItems.Length - 1)
                {
                    text += ", ";
                }
            }
            txtValue.BackgroundText = text;
            // Forces a repaint so the new background text appears at once.
            txtValue.Invalidate();

            if (_searchCtrlCheckedChanged != null) _searchCtrlCheckedChanged(itemChecked, item);
            #endregion
        }
        #endregion

        #region Method
        public void SetFocus() { this.txtValue.SelectAll(); this.txtValue.Focus(); }
        public static string GetFilter(SearchControl ctrl) { return GetFilter(ctrl, true); }
        /// <summary>
        /// Returns empty when no field is selected or the text is blank. With fields NAME and CODE
        /// and text "ab", the result is "(NAME like N'%ab%' or CODE like N'%ab%' )"; prefix false
        /// drops the N before each literal.
        /// </summary>
        public static string GetFilter(SearchControl ctrl, bool prefix)
        {
            if (ctrl.Section.Length == 0 || string.IsNullOrEmpty(ctrl.Text)) return string.Empty;

            // Each single quote is doubled so the text stays inside one quoted literal.
            string value = ctrl.Text.Replace("'", "''");
            StringBuilder strb = new StringBuilder();
            bool firstFilter = true;
            foreach (string field in ctrl.Section)
            {
                if (firstFilter)
                {
                    strb.Append(string.Format(prefix ? "({0} like N'%{1}%'" : "({0} like '%{1}%'", field, value));
                    firstFilter = false;
                }
                else
                {
                    strb.Append(string.Format(prefix? " or {0} like N'%{1}%' " : " or {0} like '%{1}%' ", field, value));
                }
            }
            strb.Append(")");

            return strb.ToString();
        }
        #endregion
    }
}
