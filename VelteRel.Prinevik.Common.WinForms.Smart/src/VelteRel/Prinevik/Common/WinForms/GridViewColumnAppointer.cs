/*
 * Keeps a DataGridView column layout (order, visibility, width) for each form and grid pair in the
 * executable's appSettings. A constructor renames the generic field1, field2… columns from the
 * user field definitions and takes the result as the original columns, either snapshotted from a
 * grid or given as a list. It then merges the stored layout string into a current column list and
 * writes that list straight back to the config file; the grid-taking constructor also applies it
 * to the grid. DataToSettingGrid and DataFromSettingGrid move the current list into and out of an
 * editing grid, the latter saving it again, and Apply pushes it onto a grid. Stored entries and
 * grid columns are matched to the list by column name, which is the grid's header text.
 */
namespace VelteRel.Prinevik.Common.WinForms
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Diagnostics;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// One column's layout entry; the setting string keeps only Name, Visible and Width, while
    /// DataProperty and Inserted live in memory.
    /// </summary>
    public class ColumnInfo
    {
        public string Name;
        public bool Visible;
        public int Width;
        public string DataProperty;
        public bool Inserted;

        public ColumnInfo()
        {
            Name = string.Empty;
            Visible = true;
            Width = 0;
            DataProperty = string.Empty;
            Inserted = false;
        }

        /// <summary>
        /// Parses one stored entry of form Name:Visible:Width, e.g. "Price:1:80" gives Name Price,
        /// Visible true, Width 80.
        /// </summary>
        public ColumnInfo(string value)
        {
            string[] s = value.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
            // Empty parts are dropped before counting, so "Price::80" yields two parts and returns
            // here with type defaults: null Name and DataProperty, Visible false, Width 0.
            if (s.Length != 3)
            {
                return;
            }

            Name = s[0];
            Visible = s[1] == "1" ? true : false;
            // A non-numeric width makes Convert.ToInt32 throw a FormatException.
            Width = (s[2] == string.Empty) ? 0 : Convert.ToInt32(s[2]);
            DataProperty = string.Empty;
            Inserted = false;
        }

        public ColumnInfo(string name, bool visible, int width, string dataProperty)
        {
            Name = name;
            Visible = visible;
            Width = width;
            DataProperty = dataProperty;
            Inserted = false;
        }

        /// <summary>
        /// Inverse of the parsing constructor plus a trailing ';', e.g. "Price:1:80;"; it hides
        /// rather than overrides object.ToString, so it runs only through a ColumnInfo-typed
        /// reference, as in ToSettingString.
        /// </summary>
        public string ToString()
        {
            return string.Format("{0}:{1}:{2};", Name, Visible ? 1 : 0, Width);
        }
    }

    public class GridViewColumnAppointer
    {
        private string _configField = string.Empty;

        /// <summary>
        /// The original columns after user-field renaming; _currentColumns holds these same
        /// ColumnInfo objects, reordered by the stored layout.
        /// </summary>
        private List<ColumnInfo> _orginColumns = new List<ColumnInfo>();
        private List<ColumnInfo> _currentColumns = new List<ColumnInfo>();

        public List<ColumnInfo> OrginColumns { get { return _orginColumns; } }
        public List<ColumnInfo> CurrentColumns { get { return _currentColumns; } }

        /// <summary>
        /// Reads the stored layout under formName::gridName, adding an empty entry on first use,
        /// then applies it to the grid and saves the merged list at once, so a stale string is
        /// replaced immediately.
        /// </summary>
        public GridViewColumnAppointer(string formName, DataGridView dgv, IUserField[] userFields)
        {
            _configField = formName + "::" + dgv.Name;
            string curColumns = string.Empty;

            System.Configuration.Configuration _config
                    = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            if (_config.AppSettings.Settings[_configField] == null)
            {
                _config.AppSettings.Settings.Add(_configField, curColumns);
            }
            else
            {
                curColumns = _config.AppSettings.Settings[_configField].Value;
            }
            DataToDisplayGrid(curColumns, dgv, userFields);
            _config.AppSettings.Settings[_configField].Value = ToSettingString();
            _config.Save();
            // Makes ConfigurationManager.AppSettings reread the saved file instead of its cached
            // section.
            System.Configuration.ConfigurationManager.RefreshSection("appSettings");
        }

        /// <summary>
        /// Same flow without a grid: the given list is kept by reference, so its ColumnInfo objects
        /// are renamed and get Visible, Width and Inserted overwritten from the stored layout.
        /// </summary>
        public GridViewColumnAppointer(string formName, string gridName, List<ColumnInfo> orginColumns, IUserField[] userFields)
        {
            _configField = formName + "::" + gridName;
            _orginColumns = orginColumns;

            string curColumns = string.Empty;

            System.Configuration.Configuration _config
                    = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            if (_config.AppSettings.Settings[_configField] == null)
            {
                _config.AppSettings.Settings.Add(_configField, curColumns);
            }
            else
            {
                curColumns = _config.AppSettings.Settings[_configField].Value;
            }
            DataToDisplayGrid(curColumns, orginColumns, userFields);
            _config.AppSettings.Settings[_configField].Value = ToSettingString();
            _config.Save();
            System.Configuration.ConfigurationManager.RefreshSection("appSettings");
        }

        /// <summary>
        /// Reapplies the current list to a grid, e.g. after DataFromSettingGrid changed it; columns
        /// are found by header text.
        /// </summary>
        public void Apply(DataGridView dgv)
        {
            this.SetGridColumns(dgv);
        }

        /// <summary>
        /// Appends, without clearing existing rows, one row per current column to an editing grid
        /// with at least three cells per row: visible flag, name, width, with the data property in
        /// the row Tag.
        /// </summary>
        public void DataToSettingGrid(DataGridView dgv)
        {
            int nRow;
            foreach (ColumnInfo c in _currentColumns)
            {
                nRow = dgv.Rows.Add();
                dgv.Rows[nRow].Cells[0].Value = c.Visible;
                dgv.Rows[nRow].Cells[1].Value = c.Name;
                dgv.Rows[nRow].Cells[2].Value = c.Width;
                dgv.Rows[nRow].Tag = c.DataProperty;
            }
        }

        /// <summary>
        /// Rebuilds the current list in row order, so reordering rows reorders the columns, then
        /// saves it under the key the constructor created.
        /// </summary>
        public void DataFromSettingGrid(DataGridView dgv)
        {
            if (_currentColumns.Count > 0)
            {
                _currentColumns.Clear();
            }

            ColumnInfo col;
            foreach (DataGridViewRow r in dgv.Rows)
            {
                col = new ColumnInfo();
                col.Visible = Convert.ToBoolean(r.Cells[0].FormattedValue);    //true false check
                col.Name = r.Cells[1].Value.ToString();
                // Every row needs a Tag here, as rows made by DataToSettingGrid carry one.
                col.DataProperty = r.Tag.ToString();
                // A width that does not parse leaves Width at 0, since TryParse sets its out value
                // to 0 on failure.
                int.TryParse(r.Cells[2].Value.ToString(), out col.Width);
                _currentColumns.Add(col);
            }

            System.Configuration.Configuration _config
                    = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            _config.AppSettings.Settings[_configField].Value = ToSettingString();
            _config.Save();
            System.Configuration.ConfigurationManager.RefreshSection("appSettings");
        }

        public void Save(DataGridView dgv)
        {
        }

        /// <summary>
        /// Order matters: SetOrginColumns skips columns that SetUserFields marked with MinimumWidth
        /// 2, and all later matching uses the renamed header text.
        /// </summary>
        private void DataToDisplayGrid(string curColumns, DataGridView dgv, IUserField[] userFields)
        {
            SetUserFields(dgv, userFields);
            SetOrginColumns(dgv);
            SetCurrentColumns(curColumns);
            SetGridColumns(dgv);
        }

        /// <summary>
        /// Unused user fields stay in the list, only marked hidden, and no grid is touched.
        /// </summary>
        private void DataToDisplayGrid(string curColumns, List<ColumnInfo> orgColumns, IUserField[] userFields)
        {
            SetUserFields(orgColumns, userFields);
            SetCurrentColumns(curColumns);
        }

        /// <summary>
        /// Maps userFields[i] to the grid column whose DataPropertyName is "field" + (i + 1), e.g.
        /// index 0 to "field1"; only the first such column is changed.
        /// </summary>
        private void SetUserFields(DataGridView dgv, IUserField[] userFields)
        {
            if (userFields == null)
            {
                return;
            }

            for (int i = 0; i < userFields.Length; i++)
            {
                string s = "field" + (i + 1);

                foreach (DataGridViewColumn col in dgv.Columns)
                {
                    if (col.DataPropertyName == s)
                    {
                        col.HeaderText = userFields[i].FieldName;
                        // An empty FieldName falls back to the placeholder, e.g. "field1", so the
                        // column keeps a matchable header.
                        if (col.HeaderText == string.Empty)
                        {
                            col.HeaderText = s;
                        }

                        if (!userFields[i].Used)
                        {
                            col.Visible = false;
                            // MinimumWidth 2 marks the column for SetOrginColumns to leave out of
                            // the layout; used fields get 5 so they are kept.
                            col.MinimumWidth = 2;
                            break;
                        }

                        col.MinimumWidth = 5;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// List counterpart of the grid version: renames by DataProperty and hides unused fields
        /// instead of marking them.
        /// </summary>
        private void SetUserFields(List<ColumnInfo> columns, IUserField[] userFields)
        {
            if (userFields == null)
            {
                return;
            }

            for (int i = 0; i < userFields.Length; i++)
            {
                string s = "field" + (i + 1);

                foreach (ColumnInfo col in columns)
                {
                    if (col.DataProperty == s)
                    {
                        col.Name = userFields[i].FieldName;
                        if (col.Name == string.Empty)
                        {
                            col.Name = s;
                        }

                        if (!userFields[i].Used)
                        {
                            col.Visible = false;
                            break;
                        }
                        break;
                    
                    }
                }
            }
        }

        /// <summary>
        /// Snapshots the grid's columns in collection order, leaving out unused user fields and
        /// checkbox columns, which therefore never reach the stored layout.
        /// </summary>
        private void SetOrginColumns(DataGridView dgv)
        {
            if (_orginColumns.Count > 0)
            {
                _orginColumns.Clear();
            }

            ColumnInfo col;
            foreach (DataGridViewColumn c in dgv.Columns)
            {
                if (c.MinimumWidth == 2)
                {
                    continue;
                }

                if (c.CellType.Name == "DataGridViewCheckBoxCell")
                {
                    continue;
                }

                col = new ColumnInfo();
                col.Visible = c.Visible;
                col.Name = c.HeaderText;
                col.DataProperty = c.DataPropertyName;

                // In Fill mode the stored width is the fill weight truncated to int, e.g. 33.7
                // becomes 33; otherwise it is the pixel width.
                if (dgv.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill)
                {
                    col.Width = (int)c.FillWeight;
                }
                else
                {
                    col.Width = c.Width;
                }

                _orginColumns.Add(col);
            }
        }

        private void SetOrginColumns(string columns)
        {
            if (_orginColumns.Count > 0)
            {
                _orginColumns.Clear();
            }

            string[] c = columns.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            ColumnInfo col;
            foreach (string s in c)
            {
                col = new ColumnInfo(s);
                _orginColumns.Add(col);
            }
        }

        /// <summary>
        /// Builds the current list by reusing the original objects; with no originals it stays
        /// empty.
        /// </summary>
        private void SetCurrentColumns(string columns)
        {
            if (_currentColumns.Count > 0)
            {
                _currentColumns.Clear();
            }

            if (_orginColumns.Count == 0)
            {
                return;
            }

            bool bApply = false;
            // A non-empty stored layout is discarded when any original column is absent from it,
            // e.g. one added to the grid after the layout was saved.
            if (columns != string.Empty)
            {
                foreach (ColumnInfo col in _orginColumns)
                {
                    // The first entry has no leading ';', so a name is also accepted when the
                    // string begins with it; the length test keeps that IndexOf range inside the
                    // string.
                    if (!columns.Contains(string.Format(";{0}:", col.Name)))
                    {
                        if (columns.Length > col.Name.Length)
                        {
                            if (columns.IndexOf(col.Name, 0, col.Name.Length) >= 0)
                            {
                                continue;
                            }
                        }
                        bApply = true;
                        break;
                    }
                }
            }

            // Discarded layout: the originals in their own order, visibility and widths.
            if (bApply)
            {
                foreach (ColumnInfo col in _orginColumns)
                {
                    _currentColumns.Add(col);
                }
            }
            else
            {
                foreach (ColumnInfo col in _orginColumns)
                {
                    col.Inserted = false;
                }
                // Names already placed, so a repeated stored entry counts only once.
                List<string> insertedColumns = new List<string>();

                // E.g. originals A, B, C with "C:1:50;A:0:80;B:1:60;" give C, A, B with A hidden.
                if (columns != string.Empty)
                {
                    string[] c = columns.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string s in c)
                    {
                        ColumnInfo col = new ColumnInfo(s);
                        if (!insertedColumns.Contains(col.Name))
                        {
                            foreach (ColumnInfo originCol in _orginColumns)
                            {
                                // The stored Visible and Width are copied into the original
                                // object, and that same object is added, so both lists see the
                                // change; stored names with no original are dropped.
                                if (col.Name == originCol.Name)
                                {
                                    originCol.Visible = col.Visible;
                                    originCol.Width = col.Width;
                                    originCol.Inserted = true;
                                    _currentColumns.Add(originCol);
                                    insertedColumns.Add(col.Name);
                                    break;
                                }
                            }
                        }
                    }
                }

                // Originals not placed from the string go last in grid order; with an empty stored
                // string that is every original.
                foreach (ColumnInfo col in _orginColumns)
                {
                    if (!col.Inserted && !insertedColumns.Contains(col.Name))
                    {
                        _currentColumns.Add(col);
                    }
                }
            }
        }

        /// <summary>
        /// Display order follows the current list after unlabeled visible checkbox and image
        /// columns; any exception is traced and swallowed, keeping changes already made.
        /// </summary>
        private void SetGridColumns(DataGridView dgv)
        {
            try
            {
                int nDisplayIndex = 0;

                foreach (DataGridViewColumn col in dgv.Columns)
                {
                    if (col.CellType.Name == "DataGridViewCheckBoxCell" || col.CellType.Name == "DataGridViewImageCell")
                    {
                        if (col.HeaderText == string.Empty && col.Visible)
                        {
                            col.Visible = true;
                            col.DisplayIndex = nDisplayIndex++;
                        }
                    }
                    col.Tag = null;
                }

                for (int i = 0; i < _currentColumns.Count; i++)
                {
                    foreach (DataGridViewColumn col in dgv.Columns)
                    {
                        // Empty headers are never matched, which keeps those unlabeled columns out
                        // of this loop.
                        if (col.HeaderText == string.Empty)
                        {
                            continue;
                        }

                        if (col.HeaderText != _currentColumns[i].Name)
                        {
                            continue;
                        }

                        col.Visible = _currentColumns[i].Visible;
                        // E.g. one unlabeled checkbox column takes index 0, then C, A (hidden), B
                        // give C index 1 and B index 2; hidden columns keep their old index.
                        if (col.Visible)
                        {
                            col.DisplayIndex = nDisplayIndex++;
                        }

                        // Widths are set only in None and Fill modes; other auto-size modes keep
                        // the grid's own sizing.
                        if (dgv.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.None)
                        {
                            col.Width = _currentColumns[i].Width;
                        }
                        else if (dgv.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill && _currentColumns[i].Width > 0)
                        {
                            // A stored width of 0 is no weight, so the column keeps its own.
                            col.FillWeight = _currentColumns[i].Width;
                        }
                        break;
                    }
                }
                dgv.Refresh();
            }
            catch (Exception ex)
            {
                Trace.TraceError("DataGridViewBar::GridViewColumnAppointer::SetGridColumns()-{0}", ex.Message);
            }
        }

        /// <summary>
        /// Concatenates each current entry, e.g. "C:1:50;A:0:80;"; an empty list gives an empty
        /// string, which SetCurrentColumns treats as no saved layout.
        /// </summary>
        private string ToSettingString()
        {
            StringBuilder columnsKeyString = new StringBuilder();
            foreach (ColumnInfo col in _currentColumns)
            {
                columnsKeyString.Append(col.ToString());
            }
            return columnsKeyString.ToString();
        }
    }
}
