/*
 * Tests the Smart WinForms controls on a real form: painting, text formatting, date drop-downs,
 * the searchable combo and search control, the grid bar and its column-layout store, period
 * pickers, the checked list panel with dragging, radio buttons and list boxes. Show adds each
 * control to one 800x600 form and pumps messages so that handles and layout exist before the
 * assertions run. User input is simulated by invoking the protected On* handlers through
 * reflection, and private state is read by field name. StyleManager state is shared, and column
 * layouts persist by form and grid name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VelteRel.Prinevik.Common.WinForms;
using VelteRel.Prinevik.Common.WinForms.Smart;
using Xunit;

namespace Prinevik.Tests
{
    public class SmartControlsTests : IDisposable
    {
        /// <summary>
        /// One form per test instance, and disposing it also disposes every control added to it.
        /// </summary>
        private readonly Form _form = new Form { Width = 800, Height = 600 };

        public void Dispose() => _form.Dispose();

        private T Show<T>(T control) where T : Control
        {
            _form.Controls.Add(control);
            // The form is shown on the first call only. Later controls join the form that is
            // already visible.
            if (!_form.Visible) _form.Show();
            // DoEvents lets pending layout and paint messages run, so sizes and handles are
            // settled before the test reads them.
            Application.DoEvents();
            return control;
        }

        /// <summary>
        /// Reads a private instance field declared on the owner's runtime type. A wrong name makes
        /// GetField answer null, and GetValue then throws.
        /// </summary>
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        /// <summary>
        /// Searches nested children too and takes the first match. A name that is not found throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static T Child<T>(Control owner, string name) where T : Control => (T)owner.Controls.Find(name, true)[0];

        /// <summary>What the user's click would raise: the control's own OnMouseClick.</summary>
        private static void Click(Control control, Point at) =>
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0) });

        /// <summary>
        /// Calls a protected Control handler such as OnKeyDown or OnMouseEnter with the given
        /// arguments, as real input would.
        /// </summary>
        private static void Raise(Control control, string method, EventArgs e) =>
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });

        /// <summary>
        /// Columns added by name only are string-typed. Each row's values are added in column
        /// order.
        /// </summary>
        private static DataTable Table(string columns, params object[][] rows)
        {
            var table = new DataTable();
            foreach (var column in columns.Split(','))
                table.Columns.Add(column);
            foreach (var row in rows)
                table.Rows.Add(row);
            return table;
        }

        /// <summary>
        /// Renders the control into a bitmap of its own size and reads one pixel, so the colour
        /// checked is what the control actually paints.
        /// </summary>
        private static Color Pixel(Control control, int x, int y)
        {
            using (var bitmap = new Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
                return bitmap.GetPixel(x, y);
            }
        }

        [Fact]
        public void TheDrawnControlsPaintTheirOwnLook()
        {
            Show(new SmartMaskedTextBox());
            Show(new SmartPeriodMaskedCtrl());
            Show(new SmartCntListBox());
            Show(new SmartCombo());
            var check = Show(new SmartCheckBox { Text = "사용", Checked = true, Width = 80 });
            Show(new SmartPanel());
            Show(new SmartRoundBox());
            Show(new SmartRoundBoxPanel());
            var round = Show(new RoundPictureBox { Size = new Size(60, 40) });
            var button = Show(new SmartButton { Text = "확인", ShortCut = "F5", Image = new Bitmap(16, 16), Type = SmartButton.ButtonType.Green, Size = new Size(80, 30) });
            _form.Refresh();
            // Two points inside the checked box both read the colour 229,230,231.
            Assert.Equal(Color.FromArgb(229, 230, 231).ToArgb(), Pixel(check, 4, 10).ToArgb());
            Assert.Equal(Color.FromArgb(229, 230, 231).ToArgb(), Pixel(check, 10, 18).ToArgb());
            // The round picture box clips its corners through Region: the corner point falls
            // outside it and the centre inside.
            Assert.False(round.Region.IsVisible(0, 0));
            Assert.True(round.Region.IsVisible(30, 20));
            // A Green button paints 1a,b3,94 near its top edge at x 40.
            Assert.Equal(Color.FromArgb(0x1a, 0xb3, 0x94).ToArgb(), Pixel(button, 40, 3).ToArgb());
        }

        [Fact]
        public void StyleManagerThemesAreReadByTheControls()
        {
            // StyleManager.DefaultStyle is shared by all tests, so the finally block sets CRM back
            // whatever happens.
            try
            {
                // Initialising FIT succeeds and makes Blue the default button type. A
                // SearchControl built afterwards takes that theme's focus border colour.
                Assert.True(StyleManager.InitializeStyle("FIT"));
                Assert.Equal(SmartButton.ButtonType.Blue, StyleManager.DefaultStyle.ButtonType);
                var search = new SearchControl();
                Assert.Equal(Color.FromArgb(0x3e, 0x97, 0xdb), Child<SmartTextBox>(search, "txtValue").SelectedBorderColor);

                // An unknown style name answers false and leaves FIT in place.
                Assert.False(StyleManager.InitializeStyle("NONE"));
                Assert.Equal("FIT", StyleManager.DefaultStyle.Name);
            }
            finally { StyleManager.InitializeStyle("CRM"); }
        }

        [Fact]
        public void SmartTextBoxFormatsCurrencyPhoneAndBusinessNumbers()
        {
            var money = Show(new SmartTextBox { TextBoxType = TextBoxType.Currency });
            // The Currency type adds thousands separators and Value reads the number back. Setting
            // Value formats the text the same way.
            money.Text = "1234567";
            Assert.Equal("1,234,567", money.Text);
            Assert.Equal(1234567m, money.Value);
            money.Value = 5000;
            Assert.Equal("5,000", money.Text);

            var phone = Show(new SmartTextBox { TextBoxType = TextBoxType.Phone });
            // Phone numbers are hyphenated by prefix: a 010 mobile number splits 3-4-4 and a 02
            // number splits 2-4-4.
            phone.Text = "01012345678";
            Assert.Equal("010-1234-5678", phone.Text);
            phone.Text = "0212345678";
            Assert.Equal("02-1234-5678", phone.Text);

            // A letter key pressed in the inner TextBox of a phone box is suppressed.
            var letter = new KeyEventArgs(Keys.A);
            Raise(Field<TextBox>(phone, "txt"), "OnKeyDown", letter);
            Assert.True(letter.SuppressKeyPress);

            var business = Show(new SmartTextBox { TextBoxType = TextBoxType.BusinessNumber });
            // Business numbers split 3-2-5: 1234567890 becomes 123-45-67890.
            business.Text = "1234567890";
            Assert.Equal("123-45-67890", business.Text);
        }

        [Fact]
        public void ADayPickedInTheCalendarRaisesValueChanged()
        {
            var date = Show(new SmartTextBox { TextBoxType = TextBoxType.DateType });
            var changed = 0;
            date.ValueChanged += (s, e) => changed++;
            // The calendar sits in a private host control whose first child is the MonthCalendar.
            var calendar = Field<Control>(date, "_monthCalendar");
            var inner = (MonthCalendar)calendar.Controls[0];
            // Selecting a day goes through MonthCalendar's protected OnDateSelected, as a click on
            // a day would.
            var pick = typeof(MonthCalendar).GetMethod("OnDateSelected", BindingFlags.NonPublic | BindingFlags.Instance);
            var day = new DateTime(2026, 12, 25);
            pick.Invoke(inner, new object[] { new DateRangeEventArgs(day, day) });
            Assert.Equal("2026-12-25", date.Text);
            Assert.Equal(1, changed);
            // Picking the same day again leaves the count at 1, so an unchanged date raises no
            // ValueChanged.
            pick.Invoke(inner, new object[] { new DateRangeEventArgs(day, day) });
            Assert.Equal(1, changed);
        }

        [Fact]
        public void TheDateBoxDropDownShowsTheWholeCalendar()
        {
            var date = Show(new SmartTextBox { TextBoxType = TextBoxType.DateType, Text = "2026-12-25" });
            // _rcRemove is the icon's hit rectangle. A click 4 pixels inside it opens the calendar
            // drop-down.
            var icon = Field<Rectangle>(date, "_rcRemove");
            Click(date, new Point(icon.X + 4, icon.Y + 4));
            Application.DoEvents();
            var dropdown = Field<ToolStripDropDown>(date, "_monthDropdown");
            var calendar = (MonthCalendar)Field<Control>(date, "_monthCalendar").Controls[0];
            Assert.True(dropdown.Visible);
            // The drop-down has to be at least the calendar's size, so no part of the calendar is
            // cut off. The assertion message reports both sizes.
            Assert.True(dropdown.Width >= calendar.Width && dropdown.Height >= calendar.Height, calendar.Size + " in " + dropdown.Size);
            // The calendar opens on the date already in the box.
            Assert.Equal(new DateTime(2026, 12, 25), calendar.SelectionStart);
            dropdown.Close();
        }

        /// <summary>The user clicks the search button, then types the text.</summary>
        private static void Type(SearchComboBox combo, string text)
        {
            // Clicking the search button first opens the search entry. The text is then set, and a
            // key-up on the inner TextBox triggers the search.
            Child<SmartButton>(combo, "btnSearch").PerformClickForTest();
            var box = Child<Control>(combo, "txtSearch");
            box.Text = text;
            typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(box.Controls.OfType<TextBox>().First(), new object[] { new KeyEventArgs(Keys.A) });
        }

        [Fact]
        public void SearchComboBoxFiltersItsTableAndReportsTheSelection()
        {
            var combo = Show(new SearchComboBox { DataSource = Table("CODE,NAME", new object[] { "A1", "사과" }, new object[] { "B2", "바나나" }, new object[] { "A3", "사과즙" }), DisplayMember = "NAME", ValueMember = "CODE" });
            string selected = null;
            object value = null;
            combo.OnSelected += (sender, text, item) => { selected = text; value = item; };

            Type(combo, "사과");
            // Filtering works on the table's DefaultView: 2 of the 3 names contain the search
            // text.
            Assert.Equal(2, combo.DataSource.DefaultView.Count);
            var list = Field<ListBox>(combo, "_lstBox");
            Assert.Equal(new object[] { "사과", "사과즙" }, list.Items.Cast<object>());
            // A second click on the search button shows all 3 rows again, so the filter is typed
            // once more below.
            Child<SmartButton>(combo, "btnSearch").PerformClickForTest();
            Assert.Equal(3, list.Items.Count);
            Type(combo, "사과");

            // Widening the combo lays out the search box again, and the inner TextBox must end
            // before the remove icon starts.
            combo.Width += 20;
            var box = Child<Control>(combo, "txtSearch");
            Assert.True(Field<TextBox>(box, "txt").Right <= Field<Rectangle>(box, "_rcRemove").X);

            // Picking the second filtered row and clicking the list raises OnSelected with its
            // name and code, and sets SelectedValue to the code.
            list.SelectedIndex = 1;
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
            Assert.Equal("사과즙", selected);
            Assert.Equal("A3", value);
            Assert.Equal("A3", combo.SelectedValue);
        }

        [Fact]
        public void SearchComboBoxAsksItsOnSearchHandler()
        {
            var combo = Show(new SearchComboBox { DisplayMember = "NAME", ValueMember = "CODE" });
            var asked = new List<string>();
            // Without a DataSource, the combo asks OnSearch for rows matching the typed text, and
            // the table that comes back supplies its items.
            combo.OnSearch += (sender, text) => { asked.Add(text); return Table("CODE,NAME", new object[] { "X", text + "!" }); };
            Type(combo, "키위");
            Assert.Equal("키위", asked.Last());
            combo.SelectedIndex = 0;
            Assert.Equal("X", combo.SelectedValue);
            Assert.Equal("키위!", combo.Text);
        }

        [Fact]
        public void SearchControlBuildsTheFilterOfTheCheckedFields()
        {
            var search = Show(new SearchControl { DataSource = Table("FIELD,FIELD_NAME", new object[] { "NAME", "이름" }, new object[] { "PHONE", "전화" }) });
            var added = new List<bool>();
            search.OnSearchCtrlAddOrDelete += (add, ctrl) => added.Add(add);

            // With no field checked, the filter is empty.
            Assert.Equal(string.Empty, SearchControl.GetFilter(search));
            search.SelectItems(new[] { "이름", "전화" });
            Assert.Equal(new[] { "NAME", "PHONE" }, search.Section);
            // The filter trims the text, doubles single quotes and joins one like clause per
            // checked field with or: ' O'k ' becomes %O''k%. Passing false drops the N prefix.
            search.Text = " O'k ";
            Assert.Equal("(NAME like N'%O''k%' or PHONE like N'%O''k%' )", SearchControl.GetFilter(search));
            Assert.Equal("(NAME like '%O''k%' or PHONE like '%O''k%' )", SearchControl.GetFilter(search, false));

            // SelectItems replaces the checked fields instead of adding to them.
            search.SelectItems(new[] { "전화" });
            Assert.Equal(new[] { "PHONE" }, search.Section);

            // btnPlus raises OnSearchCtrlAddOrDelete with true, and btnMinus with false.
            Child<SmartButton>(search, "btnPlus").PerformClickForTest();
            Child<SmartButton>(search, "btnMinus").PerformClickForTest();
            Assert.Equal(new[] { true, false }, added);
        }

        [Fact]
        public void DataGridViewBarCountsRowsAndAsksForMore()
        {
            var grid = Show(new DataGridView { Name = "grdCount", AllowUserToAddRows = false });
            grid.Columns.Add("NAME", "이름");
            grid.Rows.Add("a");
            grid.Rows.Add("b");
            var bar = Show(new DataGridViewBar { ShowCount = true });
            var events = new List<GridBarMultiFunc>();
            bar.OnMutilFuncEvent = (sender, e) => events.Add(e.MultiFunc);
            // The bar is bound to a form name and the grid itself, and its count label reads the
            // grid's rows.
            bar.SetDataGridView("FrmCount", grid);
            var count = Child<Label>(bar, "lblCount");

            bar.UpdateData();
            // Two rows show as " 2 ". With no total given, clicking the label raises nothing.
            Assert.Equal(" 2 ", count.Text);
            Click(count, Point.Empty);
            Assert.Empty(events);

            // Given a total of 1568, the label shows it with a separator and ▼, and a click raises
            // LoadMore.
            bar.UpdateData(1568);
            Assert.Equal(" 1,568 ▼", count.Text);
            Click(count, Point.Empty);
            Assert.Equal("LoadMore", string.Join(",", events));

            var named = Show(new DataGridViewBar { ShowCount = true });
            // The overload that takes a grid name, given the same name, counts 0 here, not the 2
            // rows of the grid above.
            named.SetDataGridView("FrmCount", "grdCount", new List<ColumnInfo>(), null);
            named.UpdateData();
            Assert.Equal(" 0 ", Child<Label>(named, "lblCount").Text);
        }

        [Fact]
        public void DataGridViewBarCheckModeAndBatchMenu()
        {
            var bar = Show(new DataGridViewBar { ShowFuncDelete = true, ShowFuncSMS = true });
            // Resizing by one pixel lays out the icons again before their visibility is checked.
            bar.Width += 1;
            var events = new List<GridBarMultiFunc>();
            // The handler cancels SMS only, so the bar stays in check mode after SMS and leaves it
            // after Delete.
            bar.OnMutilFuncEvent = (sender, e) => { events.Add(e.MultiFunc); e.Cancel = e.MultiFunc == GridBarMultiFunc.SMS; };
            var check = Child<PictureBox>(bar, "picCheck");
            var func = Child<PictureBox>(bar, "picFunc");
            Assert.True(check.Visible);

            // Clicking the check icon enters check mode and shows the batch-function icon.
            Click(check, Point.Empty);
            Assert.True(func.Visible);
            Raise(check, "OnMouseEnter", EventArgs.Empty);
            Raise(check, "OnMouseLeave", EventArgs.Empty);
            // After hovering in and out, the check icon shows the close image.
            Assert.Same(Field<Image>(bar, "_imgCheckClose"), check.BackgroundImage);
            Field<ToolStripMenuItem>(bar, "mnuSMS").PerformClick();
            Assert.True(func.Visible);
            Field<ToolStripMenuItem>(bar, "mnuDelete").PerformClick();
            Assert.False(func.Visible);
            // Events in order: entering check mode, SMS, Delete, then leaving check mode.
            Assert.Equal("Checked,SMS,Delete,Unchecked", string.Join(",", events));
        }

        [Fact]
        public void DataGridViewBarSettingsAndExcelEventsOrTheirMessage()
        {
            var bar = Show(new DataGridViewBar { ShowSettings = true, ShowExcel = true });
            // With no handlers set, clicking settings and excel each shows a message box.
            var boxes = UI.Answering(() =>
            {
                Click(Child<PictureBox>(bar, "picSetting"), Point.Empty);
                Click(Child<PictureBox>(bar, "picExcel"), Point.Empty);
            });
            Assert.Equal(new[] { "항목설정", "엑셀저장" }, boxes);

            var raised = new List<string>();
            bar.OnSettingEvent = (sender, e) => raised.Add("setting");
            bar.OnExcelEvent = (sender, e) => raised.Add("excel");
            // Once handlers are set, the same clicks raise them in click order.
            Click(Child<PictureBox>(bar, "picSetting"), Point.Empty);
            Click(Child<PictureBox>(bar, "picExcel"), Point.Empty);
            Assert.Equal(new[] { "setting", "excel" }, raised);
        }

        [Fact]
        public void GridViewColumnAppointerKeepsTheColumnLayout()
        {
            // A unique grid name means that no previously saved layout applies to this grid.
            var name = "grd" + Guid.NewGuid().ToString("N");
            var grid = Show(new DataGridView { Name = name });
            grid.Columns.Add("CODE", "코드");
            grid.Columns.Add("NAME", "이름");
            var bar = Show(new DataGridViewBar { ShowSettings = true });
            bar.SetDataGridView("FrmLayout", grid);
            var appointer = bar.GridViewColumnAppinter;
            // The appointer lists the grid's columns by header text.
            Assert.Equal(new[] { "코드", "이름" }, appointer.CurrentColumns.Select(c => c.Name));

            var settings = Show(new DataGridView { AllowUserToAddRows = false });
            // A settings grid with a visibility check box, a name column and a width column.
            // DataToSettingGrid fills it with one row per grid column.
            settings.Columns.Add(new DataGridViewCheckBoxColumn());
            settings.Columns.Add("NAME", "");
            settings.Columns.Add("WIDTH", "");
            appointer.DataToSettingGrid(settings);
            settings.Rows[0].Cells[0].Value = false;
            settings.Rows[1].Cells[2].Value = "150";
            // Reading the edited settings back hides CODE, sets NAME to 150 wide and keeps that
            // layout.
            appointer.DataFromSettingGrid(settings);

            var again = Show(new DataGridView { Name = name });
            again.Columns.Add("CODE", "코드");
            again.Columns.Add("NAME", "이름");
            // A new appointer for the same form and grid name applies the saved layout to a
            // freshly built grid.
            new GridViewColumnAppointer("FrmLayout", again, null);
            Assert.False(again.Columns[0].Visible);
            Assert.Equal(150, again.Columns[1].Width);
        }

        [Fact]
        public void ThePeriodDropdownSetsTheRangeAndRaisesPeriodChanged()
        {
            var period = Show(new SmartPeriodCtrl());
            var changes = new List<string>();
            period.PeriodChanged += (sender, e) => changes.Add(period.BeginDate + "~" + period.EndDate);
            // A click at x 225 opens the period drop-down panel.
            Click(period, new Point(225, 12));
            var panel = Field<PeriodPanel>(period, "_periodPanel");
            panel.Controls.OfType<Button>().First(b => b.Text == "1주일").PerformClick();
            var today = DateTime.Today;
            // One week ends today and starts 6 days earlier, which is 7 days counting both ends.
            Assert.Equal(new[] { today.AddDays(-6).ToString("yyyy-MM-dd") + "~" + today.ToString("yyyy-MM-dd") }, changes);
            panel.Controls.OfType<Button>().First(b => b.Text == "1주일").PerformClick();
            // Pressing the same button again raises no second PeriodChanged.
            Assert.Single(changes);

            var masked = Show(new SmartPeriodMaskedCtrl());
            var maskedChanges = new List<string>();
            masked.PeriodChanged += (sender, e) => maskedChanges.Add(masked.BeginDate + "~" + masked.EndDate);
            Click(masked, new Point(225, 12));
            // On the masked variant, the today button sets both dates to today.
            Field<PeriodPanel>(masked, "_periodPanel").Controls.OfType<Button>().First(b => b.Text == "오늘").PerformClick();
            Assert.Equal(new[] { today.ToString("yyyy-MM-dd") + "~" + today.ToString("yyyy-MM-dd") }, maskedChanges);
        }

        [Fact]
        public void ValidateDateChecksBothDatesAndTheirOrder()
        {
            var period = Show(new SmartPeriodCtrl());
            string message;
            period.BeginDate = "2026-12-01";
            period.EndDate = "2026-12-31";
            Assert.True(period.ValidateDate(out message));
            // An end date before the begin date fails with the period message.
            period.EndDate = "2026-11-30";
            Assert.False(period.ValidateDate(out message));
            Assert.Equal("기간이 올바르지 않습니다.", message);
            // An empty begin date fails with the begin-date message even though the dates are also
            // out of order.
            period.BeginDate = "";
            Assert.False(period.ValidateDate(out message));
            Assert.Equal("시작날짜가 올바르지 않습니다.", message);
        }

        private CheckedListPanel ListPanel(List<string> actions)
        {
            // Items take their name, ID and colour from the table. COLOR is an ARGB integer, and a
            // null colour falls back to black.
            var panel = new CheckedListPanel { Title = "담당자", DisplayMember = "NAME", ValueMember = "ID", ColorMember = "COLOR", Height = 120 };
            // Each action is recorded as the action and the item name.
            panel.CheckedListItemActionEvent = (sender, action, name, value) => actions.Add($"{action} {name}");
            panel.DataSource = Table("ID,NAME,COLOR", new object[] { "1", "김철수", "255" }, new object[] { "2", "이영희", "65280" }, new object[] { "3", "김민수", null });
            return Show(panel);
        }

        [Fact]
        public void CheckedListPanelChecksItemsAndRaisesTheirActions()
        {
            var actions = new List<string>();
            var panel = ListPanel(actions);
            Assert.Equal(new[] { "김철수", "이영희", "김민수" }, panel.Items.Select(i => i.Name));
            Assert.Equal(Color.FromArgb(65280), panel.Items[1].Color);
            Assert.Equal(Color.Black, panel.Items[2].Color);

            // A click near the left edge toggles the check, so two clicks check and then uncheck.
            Click(panel.Items[1], new Point(20, 12));
            Assert.Equal(new[] { "이영희" }, panel.SelectedText);
            Assert.Equal(new object[] { "2" }, panel.SelectedItem);
            Click(panel.Items[1], new Point(20, 12));
            // x = Width-16 hits the rightmost icon, which is Close on a plain item and Delete on a
            // modified one. Width-38 hits Edit on the modified item.
            Click(panel.Items[0], new Point(panel.Items[0].Width - 16, 12));
            panel.SetModified("김민수", true);
            Click(panel.Items[2], new Point(panel.Items[2].Width - 38, 12));
            Click(panel.Items[2], new Point(panel.Items[2].Width - 16, 12));
            // In the header, x = Width-21 is the add button, and Add reports an empty name.
            Click(Child<Panel>(panel, "pnlTop"), new Point(panel.Width - 21, 15));
            Assert.Equal(new[] { "Check 이영희", "Uncheck 이영희", "Close 김철수", "Edit 김민수", "Delete 김민수", "Add " }, actions);
            // With Additional off, the add button raises nothing.
            panel.Additional = false;
            Click(Child<Panel>(panel, "pnlTop"), new Point(panel.Width - 21, 15));
            Assert.Equal(6, actions.Count);
        }

        [Fact]
        public void CheckedListPanelFiltersByTheSearchText()
        {
            var panel = ListPanel(new List<string>());
            // x = Width-43 in the header toggles the search box.
            Click(Child<Panel>(panel, "pnlTop"), new Point(panel.Width - 43, 15));
            Assert.True(panel.SearchVisible);
            // Only names that contain the search text stay displayed.
            panel.SearchText = "김";
            Assert.Equal(new[] { "김철수", "김민수" }, panel.DisplayItems.Select(i => i.Name));
            panel.ScrollBottom();
            panel.ScrollTop();
            panel.SearchText = "";
            Assert.Equal(3, panel.DisplayItems.Length);
        }

        /// <summary>Drags the item by its grip and drops it dy pixels away.</summary>
        private static void Drag(CheckedListPanelItem item, int dy)
        {
            // Presses the grip at y 5, moves by dy and releases there, all through the item's
            // protected mouse handlers.
            foreach (var (name, y) in new[] { ("OnMouseDown", 5), ("OnMouseMove", 5 + dy), ("OnMouseUp", 5 + dy) })
                typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(item, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, y, 0) });
        }

        [Fact]
        public void CheckedListPanelReordersADraggedItem()
        {
            var actions = new List<string>();
            var panel = ListPanel(actions);
            // Every item is marked modified, so each one is free to move.
            foreach (var item in panel.Items)
                panel.SetModified(item.Name, true);
            // Dragging the third item up by 50 pixels puts it second, and only the moved item
            // reports Position.
            Drag(panel.Items[2], -50);
            Assert.Equal(new[] { "김철수", "김민수", "이영희" }, panel.Items.Select(i => i.Name));
            Assert.Equal(new[] { "Position 김민수" }, actions);
            // A 5-pixel drag of the first item leaves it first.
            Drag(panel.Items[0], 5);
            Assert.Equal("김철수", panel.Items[0].Name);
        }

        [Fact]
        public void AnItemDroppedAboveAFixedOneStaysInPlace()
        {
            var actions = new List<string>();
            var panel = ListPanel(actions);
            // Only the last item is modified, so the other two stay fixed.
            panel.SetModified("김민수", true);
            // Dragging a fixed item does nothing.
            Drag(panel.Items[0], -25);
            // The last item, dropped above the fixed ones, returns to its own slot.
            Drag(panel.Items[2], -50);
            Assert.Equal(new[] { "김철수", "이영희", "김민수" }, panel.Items.Select(i => i.Name));
            // Location 0,51 is the third slot, where the dropped item lands back.
            Assert.Equal(new Point(0, 51), panel.Items[2].Location);
            // No Position action is raised when nothing moved.
            Assert.Empty(actions);
        }

        [Fact]
        public void SmartRadioButtonSelectsTheClickedItem()
        {
            var radio = Show(new SmartRadioButton());
            radio.Items.Add(new SmartRadioButtonItem("all", "전체", ""));
            radio.Items.Add(new SmartRadioButtonItem("in", "입고", "I"));
            radio.Items.Add(new SmartRadioButtonItem("out", "출고", "O"));
            var changed = 0;
            radio.SelectedIndexChanged += (s, e) => changed++;
            // Items sit side by side, each ItemWidth wide, so x = ItemWidth+5 hits the second item
            // and x = 2*ItemWidth+5 the third.
            Click(radio, new Point(radio.ItemWidth + 5, 10));
            Assert.Equal("I", radio.SelectedItem.Value);
            Assert.Equal(SmartRadioButton.States.Selected, radio.Items[1].GetStates());
            Click(radio, new Point(radio.ItemWidth * 2 + 5, 10));
            Assert.False(radio.Items[1].Selected);
            Assert.Equal("출고", radio.SelectedItem.Text);
            // Each change of selection raises SelectedIndexChanged once.
            Assert.Equal(2, changed);
            _form.Refresh();
        }

        [Fact]
        public void TheListBoxesLoadTheirRowsFromADataTable()
        {
            var sales = Show(new SmartSaleListBox { FieldName = "NAME", FieldCount = "CNT", FieldPrice = "PRICE", Height = 200 });
            sales.DataSource = Table("NAME,CNT,PRICE", new object[] { "아메리카노", "2", "4500" }, new object[] { "라떼", "1", "5000" });
            var rows = sales.Items.Cast<SmartSaleListBox.SALE_ITEM>().ToList();
            Assert.Equal(new[] { "아메리카노", "라떼" }, rows.Select(r => r.Name));
            // Counts and prices are parsed from string columns: 2*4500 + 1*5000 = 14000.
            Assert.Equal(14000f, rows.Sum(r => r.Count * r.Price));

            var counts = Show(new SmartCntListBox { FieldName = "NAME", FieldCount = "CNT" });
            counts.DataSource = Table("NAME,CNT", new object[] { "대기", "3" });
            // The count list box reads its count column the same way: "3" becomes 3.
            Assert.Equal(3, counts.Items.Cast<SmartCntListBox.CNT_ITEM>().Single().Count);
            _form.Refresh();
        }

        [Fact]
        public void CheckedListDropDownKeepsTheCheckedItems()
        {
            var dropdown = new CheckedListDropDown();
            var changes = new List<string>();
            dropdown.OnCheckedChanged += (isChecked, item) => changes.Add($"{item} {isChecked}");
            dropdown.AddItem("이름");
            dropdown.AddItem("전화");
            // Changes recorded while the items were being added are cleared, so only the
            // SelectedItems assignment is checked.
            changes.Clear();
            // Assigning SelectedItems checks 전화 by name, at index 1, and raises OnCheckedChanged
            // for it.
            dropdown.SelectedItems = new[] { "전화" };
            Assert.Equal(new[] { "전화" }, dropdown.SelectedItems);
            Assert.Equal(new[] { 1 }, dropdown.SelectedItemIndices);
            Assert.Equal("전화 True", changes.Last());
        }

        [Fact]
        public void SmartMaskedTextBoxFormatsItsInput()
        {
            var phone = Show(new SmartMaskedTextBox { TextBoxType = TextBoxType.Phone });
            Assert.Equal("", phone.Text);
            phone.Text = "0104";
            // A partial number such as 0104 doesn't fill the mask, so the text reads empty.
            Assert.Equal("", phone.Text);
            phone.Text = "01012345678";
            Assert.Equal("010-1234-5678", phone.Text);
            phone.Text = "010 1234567";
            // A space keeps its slot: 010 1234567 fills the mask as 010- 123-4567.
            Assert.Equal("010- 123-4567", phone.Text);

            var date = Show(new SmartMaskedTextBox { TextBoxType = TextBoxType.DateType });
            date.Text = "20261225";
            Assert.Equal("2026-12-25", date.Text);
            date.Text = "2026";
            // An incomplete date also reads empty.
            Assert.Equal("", date.Text);
            // With an impossible date in the box, the calendar drop-down still opens and closes
            // without an exception.
            date.Text = "20261345";
            var icon = Field<Rectangle>(date, "_rcRemove");
            Click(date, new Point(icon.X + 4, icon.Y + 4));
            Field<ToolStripDropDown>(date, "_monthDropdown").Close();
        }
    }

    /// <summary>
    /// Control has no public PerformClick, so OnClick is invoked through reflection for any
    /// control.
    /// </summary>
    static class ControlTestExtensions
    {
        /// <summary>Raises Click as a mouse click on the control would.</summary>
        public static void PerformClickForTest(this Control control) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
    }
}
