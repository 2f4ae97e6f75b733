/*
 * Builds one Windows Forms window that holds each Smart control, fills the controls from two
 * in-memory tables, and runs it until it is closed. The goods table (code, name, count, price and
 * an ARGB color as an int) feeds the grid, the search combo, the checked list and both list boxes.
 * The fields table feeds the search control. Handlers write each selection, filter, period change
 * or list action to the console. The grid bar is linked to the grid only in the form's Load
 * handler, after every control has been added to the form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using VelteRel.Prinevik.Common.WinForms;
using VelteRel.Prinevik.Common.WinForms.Smart;

namespace Prinevik.Example
{
    public static partial class Program
    {
        /// <summary>One form holding each Smart control with a little sample data, to try each by hand.</summary>
        private static void ControlsVerb()
        {
            StyleManager.InitializeStyle("CRM");
            var goods = new DataTable();
            goods.Columns.Add("CODE");
            goods.Columns.Add("NAME");
            goods.Columns.Add("CNT", typeof(int));
            goods.Columns.Add("PRICE", typeof(int));
            // COLOR keeps each row's color as the int from Color.ToArgb, and the checked list
            // reads it through ColorMember "COLOR".
            goods.Columns.Add("COLOR", typeof(int));
            goods.Rows.Add("A1", "아메리카노", 2, 4500, Color.SteelBlue.ToArgb());
            goods.Rows.Add("A2", "카페라떼", 1, 5000, Color.Orange.ToArgb());
            goods.Rows.Add("B1", "치즈케이크", 3, 6500, Color.SeaGreen.ToArgb());
            // Each FIELD value names a column of goods (NAME, CODE), and FIELD_NAME gives its
            // label. The search control takes this table as its DataSource, and its current filter
            // is printed through SearchControl.GetFilter.
            var fields = new DataTable();
            fields.Columns.Add("FIELD");
            fields.Columns.Add("FIELD_NAME");
            fields.Rows.Add("NAME", "상품명");
            fields.Rows.Add("CODE", "코드");

            var form = new Form { Text = "Smart controls", Width = 900, Height = 560 };
            // The bar ends at 290+37=327, so it sits just above the grid, which starts at 330.
            var grid = new DataGridView { Name = "grdGoods", DataSource = goods, Bounds = new Rectangle(10, 330, 560, 170) };
            var bar = new DataGridViewBar { BarText = "상품", ShowCount = true, ShowSettings = true, ShowExcel = true, ShowFuncDelete = true, Bounds = new Rectangle(10, 290, 560, 37) };
            var radio = new SmartRadioButton { Bounds = new Rectangle(300, 10, 260, 24) };
            radio.Items.Add(new SmartRadioButtonItem("all", "전체", ""));
            radio.Items.Add(new SmartRadioButtonItem("in", "입고", "I"));
            radio.Items.Add(new SmartRadioButtonItem("out", "출고", "O"));
            // DisplayMember NAME is the text shown and ValueMember CODE is the value. The
            // OnSelected handler receives both and prints them.
            var combo = new SearchComboBox { DataSource = goods, DisplayMember = "NAME", ValueMember = "CODE", Bounds = new Rectangle(10, 80, 185, 26) };
            combo.OnSelected += (sender, text, value) => Console.WriteLine($"selected: {text} ({value})");
            var search = new SearchControl { DataSource = fields, Bounds = new Rectangle(300, 80, 214, 26) };
            search.OnTextChanged += (sender, e) => Console.WriteLine("filter: " + SearchControl.GetFilter(search));
            // Both ends of the period start as today's date in yyyy-MM-dd form. PeriodChanged
            // prints the two properties back as they stand after the change.
            var period = new SmartPeriodCtrl { Bounds = new Rectangle(10, 115, 240, 28), BeginDate = DateTime.Today.ToString("yyyy-MM-dd"), EndDate = DateTime.Today.ToString("yyyy-MM-dd") };
            period.PeriodChanged += (sender, e) => Console.WriteLine($"period: {period.BeginDate} ~ {period.EndDate}");
            var list = new CheckedListPanel { Title = "상품", DataSource = goods, DisplayMember = "NAME", ValueMember = "CODE", ColorMember = "COLOR", Bounds = new Rectangle(600, 10, 250, 200) };
            list.CheckedListItemActionEvent = (sender, action, name, value) => Console.WriteLine($"list: {action} {name}");
            // FieldName, FieldCount and FieldPrice are set in the initializer, and DataSource is
            // assigned only on the next statement, after those fields are set.
            var sales = new SmartSaleListBox { FieldName = "NAME", FieldCount = "CNT", FieldPrice = "PRICE", Bounds = new Rectangle(600, 220, 250, 160) };
            sales.DataSource = goods;
            var counts = new SmartCntListBox { FieldName = "NAME", FieldCount = "CNT", Bounds = new Rectangle(600, 390, 250, 110) };
            counts.DataSource = goods;

            // Controls that need no handler and no later call are created inline and placed by
            // absolute Bounds.
            form.Controls.AddRange(new Control[]
            {
                new SmartTextBox { TextBoxType = TextBoxType.Currency, Text = "15000", Bounds = new Rectangle(10, 10, 130, 26) },
                new SmartTextBox { TextBoxType = TextBoxType.Phone, Text = "01012345678", Bounds = new Rectangle(150, 10, 130, 26) },
                new SmartTextBox { TextBoxType = TextBoxType.DateType, Text = DateTime.Today.ToString("yyyy-MM-dd"), Bounds = new Rectangle(10, 45, 130, 26) },
                new SmartMaskedTextBox { TextBoxType = TextBoxType.BusinessNumber, Bounds = new Rectangle(150, 45, 130, 26) },
                radio, combo, search, period, list, sales, counts, bar, grid,
                new SmartPeriodMaskedCtrl { Bounds = new Rectangle(300, 115, 240, 28) },
                new SmartCombo { Bounds = new Rectangle(10, 155, 130, 26) },
                new SmartCheckBox { Text = "사용", Checked = true, Bounds = new Rectangle(150, 155, 80, 20) },
                new SmartButton { Text = "저장", Type = SmartButton.ButtonType.Green, Bounds = new Rectangle(300, 155, 80, 28) },
                new SmartRoundBox { Bounds = new Rectangle(10, 195, 120, 80) },
                new SmartRoundBoxPanel { Bounds = new Rectangle(140, 195, 120, 80) },
                new SmartPanel { Bounds = new Rectangle(270, 195, 120, 80) },
                new RoundPictureBox { Bounds = new Rectangle(400, 195, 80, 80), BackColor = Color.SteelBlue },
            });
            // SetDataGridView ties the bar to the grid under the key FrmExample, and then
            // UpdateData is called. OnMutilFuncEvent is assigned after both calls, so anything
            // those two calls raise does not reach it.
            form.Load += (sender, e) =>
            {
                bar.SetDataGridView("FrmExample", grid);
                bar.UpdateData(10);
                bar.OnMutilFuncEvent = (s, a) => Console.WriteLine($"grid bar: {a.MultiFunc}");
            };
            // Application.Run blocks until the form closes, so the verb returns only then.
            Application.Run(form);
        }
    }
}
