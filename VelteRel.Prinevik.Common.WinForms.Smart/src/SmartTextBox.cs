/*
 * Wraps a TextBoxEx in a bordered UserControl that paints its own frame, a grey placeholder while
 * the inner box is hidden, and a clickable icon at the right edge. The inner box stays hidden
 * while it is empty and unfocused, so the placeholder drawn by SmartTextBox_Paint shows through.
 * Clicks, focus and Text assignments make it visible again. Focus, key, mouse and text events of
 * the inner box are re-raised as this control's own events, with this control as sender. When
 * TextBoxType is DateType, the icon opens a drop-down month calendar whose picked day is written
 * back into Text. ValueChanged fires on Enter, on a changed calendar pick, and on focus loss with
 * changed text.
 */
namespace VelteRel.Prinevik.Common.WinForms.Smart {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using Torbebex.Prinevik.Common.WinForms;

    /// <summary>
    /// SmartTextBox Control.
    /// </summary>
    public class SmartTextBox : UserControl {
        /// <summary>
        /// Inset of the inner box from the control's edges. The box gets Width - 6 by Height - 8,
        /// so at the designer size of 160x26 it is 154x18.
        /// </summary>
        private const int TextBoxLeft = 3;
        private const int TextBoxRight = 3;
        private const int TextBoxTop = 5;
        private const int TextBoxBottom = 3;
        /// <summary>
        /// Column kept free for the icon. While the icon applies, the inner box width drops to
        /// Width - 25 - 3 (132 for a 160-wide control), and the placeholder is clipped 25 pixels
        /// short of the right edge.
        /// </summary>
        private const int RemoveWidth = 25;
        private TextBoxEx txt = new TextBoxEx();
        /// <summary>
        /// Hit and draw rectangle of the 9x9 right-edge icon. Its X and Y are recomputed in
        /// OnCreateControl, and its X again on Resize.
        /// </summary>
        private Rectangle _rcRemove = new Rectangle(0, 8, 9, 9);

        /// <summary>
        /// Created the first time TextBoxType is set to DateType and released in Dispose.
        /// OnMouseClick uses it only in the DateType branch.
        /// </summary>
        private ToolStripDropDown _monthDropdown;

        private Torbebex.Prinevik.Common.WinForms.MonthCalendar _monthCalendar;

        /// <summary>
        /// Set by the paint handler when the icon condition held on the last paint. txt_TextChanged
        /// compares it with the text length to decide whether a repaint is needed to show or hide
        /// the icon.
        /// </summary>
        private bool _showRemoveBox;

        private string _backgroundText = string.Empty;

        private Color _clrSelectedBorder = Color.FromArgb(26, 179, 148);

        /// <summary>
        /// While true and StyleManager is initialized, the SelectedBorderColor setter stores
        /// StyleManager's default color instead of the assigned value.
        /// </summary>
        private bool _allowStyle = true;

        private IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="SmartTextBox"/> class.
        /// </summary>
        public SmartTextBox() {
            this.InitializeComponent();

            // Inner-box events are routed to handlers that re-raise them under this control's
            // events, and the box is then added as a child.
            this.Paint += new PaintEventHandler(SmartTextBox_Paint);
            this.Resize += new EventHandler(SmartTextBox_Resize);
            this.txt.TextChanged += new EventHandler(txt_TextChanged);
            this.txt.GotFocus += new EventHandler(txt_GotFocus);
            this.txt.LostFocus += new EventHandler(txt_LostFocus);
            this.txt.KeyDown += new KeyEventHandler(txt_KeyDown);
            this.txt.KeyUp += new KeyEventHandler(txt_KeyUp);
            this.txt.MouseClick += new MouseEventHandler(txt_MouseClick);
            this.Controls.Add(this.txt);
        }

        /// <summary>Occurs when the control receives focus.</summary>
        public event EventHandler GotFocus;

        /// <summary>Occurs when the control loses focus.</summary>
        public event EventHandler LostFocus;

        /// <summary>Occurs when the Text property value changes.</summary>
        [Browsable(true)]
        public event EventHandler TextChanged;

        /// <summary>Occurs when the control is value changes.</summary>
        public event EventHandler ValueChanged;

        /// <summary>Occurs when the mouse pointer is over the control and a mouse button is pressed.</summary>
        public event MouseEventHandler MouseClick;

        /// <summary>Occurs when a key is pressed while the control has focus.</summary>
        [Browsable(true)]
        public event KeyEventHandler KeyDown;

        /// <summary>Occurs when a key is released while the control has focus.</summary>
        [Browsable(true)]
        public event KeyEventHandler KeyUp;

        /// <summary>
        /// Gets or sets the current text in the TextBox.
        /// </summary>
        [Browsable(true)]
        public new string Text {
            get { return this.txt.Text; }
            set {
                this.txt.Text = value;

                // Assigning non-empty text un-hides a box that was hidden as empty, so the value
                // shows instead of the placeholder. Empty text leaves visibility unchanged.
                if (!this.txt.Visible) {
                    if (this.txt.Text != string.Empty) {
                        this.txt.Visible = true;
                    }
                }

                // Invalidate is only called once a window handle exists.
                if (this.IsHandleCreated) {
                    this.Invalidate();
                }
            }
        }

        [Browsable(true)]
        public string BackgroundText {
            get { return this._backgroundText; }
            set {
                this._backgroundText = value;

                if (this.IsHandleCreated) {
                    this.Invalidate();
                }
            }
        }

        [Browsable(true)]
        public TextBoxType TextBoxType {
            get { return this.txt.TextBoxType; }
            set {
                this.txt.TextBoxType = value;

                // Switching to DateType builds the drop-down on first use and the calendar once.
                // Each time, a new host is wrapped around the same calendar, and Items.Clear keeps
                // the drop-down at one host. Switching away from DateType leaves both objects in
                // place.
                if (this.txt.TextBoxType == TextBoxType.DateType) {
                    if (this._monthDropdown == null) {
                        this._monthDropdown = new ToolStripDropDown();
                    }

                    this._monthDropdown.Items.Clear();

                    if (this._monthCalendar == null) {
                        this._monthCalendar = new Torbebex.Prinevik.Common.WinForms.MonthCalendar();
                        this._monthCalendar.Width = 210;
                        this._monthCalendar.Height = 200;

                        this._monthCalendar.SelectionMode = mcSelectionMode.Day;
                        this._monthCalendar.SelectTrailingDates = false;

                        this._monthCalendar.BorderColor = Color.FromArgb(0xBC, 0xBC, 0xBC);
                        this._monthCalendar.BorderStyle = ButtonBorderStyle.None;
                        this._monthCalendar.ShowFooter = false;

                        this._monthCalendar.Header.Font = new Font("맑은 고딕", 9F, FontStyle.Bold);
                        this._monthCalendar.Header.BackColor1 = Color.White;
                        this._monthCalendar.Month.DateFont = new Font("맑은 고딕", 8.25F, FontStyle.Bold);
                        this._monthCalendar.Month.TextFont = new Font("맑은 고딕", 8.25F);
                        this._monthCalendar.Month.BorderStyles.Normal = ButtonBorderStyle.Solid;
                        this._monthCalendar.Month.Colors.Days.Border = Color.White;
                        this._monthCalendar.Weekdays.Font = new Font("맑은 고딕", 8.25F, FontStyle.Bold);
                        this._monthCalendar.Weekdays.BackColor1 = Color.WhiteSmoke;
                        this._monthCalendar.Weekdays.BorderColor = Color.Transparent;
                        this._monthCalendar.Weekdays.TextColor = Color.DimGray;
                        // DaySelected is the path by which a calendar pick reaches Text.
                        this._monthCalendar.DaySelected += new DaySelectedEventHandler(this.monthCalendar_DaySelected);
                    }

                    // With padding, margin and AutoSize off, the host keeps the calendar's 210x200
                    // size with no extra space around it.
                    var dth = new ToolStripControlHost(this._monthCalendar);
                    dth.Padding = Padding.Empty;
                    dth.Margin = Padding.Empty;
                    dth.AutoSize = false;
                    this._monthDropdown.Items.Add(dth);
                }
            }
        }

        [Browsable(true)]
        public Color FocusBackColor {
            get { return this.txt.FocusBackColor; }
            set { this.txt.FocusBackColor = value; }
        }
        /// <summary>
        /// Gets or sets the foreground color of the control.
        /// </summary>
        [Browsable(true), DefaultValue("80, 80, 80")]
        public new Color ForeColor {
            get { return this.txt.ForeColor; }
            set { this.txt.ForeColor = value; }
        }

        [Browsable(true)]
        public Color SelectedBorderColor {
            get { return this._clrSelectedBorder; }
            // The assigned value is discarded while styling applies. With
            // StyleManager.IsInitialize and _allowStyle both true, the border takes
            // StyleManager.DefaultStyle.Color, so call SetAllowStyle(false) before setting a
            // custom color.
            set { this._clrSelectedBorder = StyleManager.IsInitialize && this._allowStyle ? StyleManager.DefaultStyle.Color : value; }
        }

        [Browsable(true)]
        public decimal Value {
            get { return this.txt.Value; }
            set { this.txt.Value = value; }
        }

        [Browsable(true)]
        public double DValue {
            get { return this.txt.DValue; }
            set { this.txt.DValue = value; }
        }

        [Browsable(true)]
        public bool AllowNegativeNumber {
            get { return this.txt.AllowNegativeNumber;  }
            set { this.txt.AllowNegativeNumber = value; }
        }

        [Browsable(true)]
        public bool ReadOnly {
            get { return this.txt.ReadOnly; }
            set { this.txt.ReadOnly = value; }
        }

        [Browsable(true)]
        public int MaxLength {
            get { return this.txt.MaxLength; }
            set { this.txt.MaxLength = value; }
        }

        [Browsable(true)]
        public bool Multiline {
            get { return this.txt.Multiline; }
            set { 
                this.txt.Multiline = value;

                // Multiline boxes get both scroll bars and single-line boxes none. txt_TextChanged
                // skips its icon and resize logic for multiline boxes.
                if (this.txt.Multiline) {
                    this.txt.ScrollBars = ScrollBars.Both;
                }
                else {
                    this.txt.ScrollBars = ScrollBars.None;
                }
            }
        }

        [Browsable(true)]
        public bool UseSystemPasswordChar {
            get { return this.txt.UseSystemPasswordChar; }
            set { this.txt.UseSystemPasswordChar = value; }
        }

        [Browsable(true)]
        public HorizontalAlignment TextAlign {
            get { return this.txt.TextAlign; }
            set { this.txt.TextAlign = value; }
        }

        [Browsable(true)]
        public DateType DateType {
            get { return this.txt.DateType; }
            set { this.txt.DateType = value; }
        }

        /// <summary>
        /// PasswordChar
        /// </summary>
        /// <param name="pw">사용자 비밀번호</param>
        public void PasswordChar(char pw) {
            this.txt.PasswordChar = pw;
        }

        public void SetAllowStyle(bool allow) {
            this._allowStyle = allow;
        }

        /// <summary>
        /// 포커스를 받았을 경우 이벤트
        /// </summary>
        /// <param name="e">이벤트 파라미터
        /// </param>
        protected override void OnGotFocus(EventArgs e) {
            // Focus given to the wrapper is passed to the inner box, which is made visible first
            // because a hidden control cannot take focus.
            this.SetFocus();
            base.OnGotFocus(e);
        }

        protected override void OnCreateControl() {
            // Places the icon one icon-width in from the right edge and centres it vertically. For
            // 160x26 this gives X = 160 - 18 = 142 and Y = (26 - 9) / 2 = 8.
            this._rcRemove.X = this.Width - (this._rcRemove.Width * 2);
            this._rcRemove.Y = (this.Height - this._rcRemove.Height) / 2;

            // Here the inner box is centred vertically, whereas SmartTextBox_Resize pins it at
            // TextBoxTop. OnMouseClick detects that difference and re-runs the resize layout.
            this.txt.Location = new Point(TextBoxLeft, (this.Height - this.txt.Height) / 2);
            this.txt.Size = new Size(this.Width - TextBoxLeft - TextBoxRight, this.Height - TextBoxTop - TextBoxBottom);

            // An empty box starts hidden so that the paint handler draws the placeholder.
            if (this.txt.Text == string.Empty) {
                this.txt.Visible = false;
            }

            this.BackColor = Color.White;
            this.txt.ForeColor = this.ForeColor;
            this.txt.Font = this.Font;
            base.OnCreateControl();
        }

        protected override void OnMouseClick(MouseEventArgs e) {
            // The hit area is the icon rectangle grown by 3 pixels on each side, making it 15x15.
            // For DateType the click opens the calendar; otherwise it clears the text, which
            // triggers txt_TextChanged.
            if (Rectangle.Inflate(this._rcRemove, 3, 3).Contains(e.Location)) {
                if (this.txt.TextBoxType == TextBoxType.DateType) {
                    // Only text of exactly ten characters is parsed with DateTime.Parse and
                    // preselected in the calendar. Other lengths open the calendar on its current
                    // selection.
                    if (this.txt.Text.Length == 10) {
                        this._monthCalendar.SelectDate(DateTime.Parse(this.txt.Text));
                    }

                    // Requires a Parent, because the screen position is this control's bottom-left
                    // corner converted from the parent's coordinates.
                    this._monthDropdown.Show(this.Parent.PointToScreen(new Point(Location.X, this.Location.Y + this.Height)));
                }
                else {
                    this.txt.Text = string.Empty;
                }
            }
            else if (!this.txt.Visible) {
                // A click outside the icon while the box is hidden reveals and focuses it. If its
                // position differs from the resize layout, as it does after OnCreateControl's
                // vertical centring, the resize handler re-places it first.
                Point textLocation = this.txt.Location;

                if (textLocation.X != TextBoxLeft || this.txt.Location.Y != TextBoxTop) {
                    this.SmartTextBox_Resize(null, null);
                }

                this.txt.Visible = true;
                this.txt.Focus();

                // MouseClick is raised here for wrapper clicks outside the icon. Clicks on the
                // inner box itself are forwarded by txt_MouseClick, and icon clicks raise nothing.
                if (this.MouseClick != null) {
                    this.MouseClick(this, e);
                }
            }
            else {
                if (this.MouseClick != null) {
                    this.MouseClick(this, e);
                }
            }
            
            base.OnMouseClick(e);
        }

        protected override void OnClick(EventArgs e) {
            base.OnClick(e);
        }

        private void SetFocus() {
            this.txt.Visible = true;
            this.txt.Focus();
        }

        /// <summary>
        /// Selects a range of text in the control.
        /// </summary>
        public void SelectAll() {
            // The whole-text selection also comes from txt_GotFocus's deferred timer once focus
            // actually changes.
            this.txt.Visible = true;
            this.txt.Focus();
            this.txt.SelectAll();
        }

        #region "txt Event"
        private void txt_TextChanged(object sender, EventArgs e) {
            if (!this.Multiline) {
                // Repaints only when the icon state is about to flip: text appearing while no icon
                // was drawn, or text emptied while one was. The paint handler then recomputes
                // _showRemoveBox.
                if (!this._showRemoveBox && this.txt.TextLength > 0) {
                    this.Invalidate();
                }

                if (this._showRemoveBox && this.txt.TextLength == 0) {
                    this.Invalidate();
                }

                // The box narrows to leave the icon column for DateType, or when the icon is due
                // (text present, focused, editable, enabled). Otherwise it spans the full inner
                // width.
                if (this.txt.TextBoxType == TextBoxType.DateType || 
                    (this.txt.Text.Length > 0 && this.txt.Focused && !this.txt.ReadOnly && this.txt.Enabled)) {
                    this.txt.Size = new Size(this.Width - RemoveWidth - TextBoxRight, this.Height - TextBoxTop - TextBoxBottom);
                }
                else {
                    this.txt.Size = new Size(this.Width - TextBoxLeft - TextBoxRight, this.Height - TextBoxTop - TextBoxBottom);
                }
            }

            // TextChanged is raised on every change, multiline included.
            if (this.TextChanged != null) {
                this.TextChanged(this, e);
            }
        }

        private void txt_KeyDown(object sender, KeyEventArgs e) {
            // Enter in a date box raises ValueChanged before KeyDown, without comparing against
            // the earlier text.
            if (this.txt.TextBoxType == TextBoxType.DateType && e.KeyCode == Keys.Return) {
                if (this.ValueChanged != null) {
                    this.ValueChanged(this, e);
                }
            }

            if (this.KeyDown != null) {
                this.KeyDown(this, e);
            }
        }

        private void txt_KeyUp(object sender, KeyEventArgs e) {
            if (this.KeyUp != null) {
                this.KeyUp(this, e);
            }
        }

        private void txt_MouseClick(object sender, MouseEventArgs e) {
            if (this.MouseClick != null) {
                this.MouseClick(this, e);
            }
        }

        private void txt_LostFocus(object sender, EventArgs e) {
            // An emptied box is hidden again so the placeholder shows. The box also widens back to
            // full width, since the icon is not drawn without focus.
            if (this.txt.TextLength == 0) {
                this.txt.Visible = false;
            }

            this.txt.Size = new Size(this.Width - TextBoxLeft - TextBoxRight, this.Height - TextBoxTop - TextBoxBottom);
            this.Invalidate();

            // Tag holds the text captured in txt_GotFocus, and ValueChanged is raised only if the
            // text now differs. For example, focusing on "12", typing "123" and leaving raises it
            // once. Tag is then updated, so a further loss without edits raises nothing.
            if (this.txt.Tag is null || this.txt.Tag.ToString() != this.txt.Text) {
                this.txt.Tag = this.txt.Text;
                if (this.ValueChanged != null) {
                    this.ValueChanged(this, e);
                }
            }

            if (this.LostFocus != null) {
                this.LostFocus(this, e);
            }
        }

        private void txt_GotFocus(object sender, EventArgs e) {
            this.Invalidate();
            // Snapshot of the text at focus time, which txt_LostFocus compares against.
            this.txt.Tag = this.txt.Text;

            // Same sizing rule as txt_TextChanged, with the multiline check folded into the
            // condition.
            if (this.txt.TextBoxType == TextBoxType.DateType || 
                (this.txt.Text.Length > 0 && this.txt.Focused && !this.txt.ReadOnly && this.txt.Enabled && !this.txt.Multiline)) {
                this.txt.Size = new Size(this.Width - RemoveWidth - TextBoxRight, this.Height - TextBoxTop - TextBoxBottom);
            }
            else {
                this.txt.Size = new Size(this.Width - TextBoxLeft - TextBoxRight, this.Height - TextBoxTop - TextBoxBottom);
            }

            if (this.GotFocus != null) {
                this.GotFocus(this, e);
            }

            // SelectAll is deferred by a 50 ms timer that disposes itself on its first tick, so it
            // runs after the current focus message has been handled.
            Timer timer = new Timer {
                Interval = 50,
                Enabled = true
            };

            timer.Tick += new EventHandler((obj, args) => {
                this.txt.SelectAll();
                timer.Dispose();
            });
        }
        #endregion

        void SmartTextBox_Resize(object sender, EventArgs e) {
            // Pins the inner box at (3, 5) with the full inner width, undoing any narrowing for
            // the icon until the next focus or text change. The icon's X follows the new width,
            // while its Y keeps the value set at creation.
            this.txt.Location = new Point(TextBoxLeft, TextBoxTop);
            this.txt.Size = new Size(this.Width - TextBoxLeft - TextBoxRight, this.Height - TextBoxTop - TextBoxBottom);

            this._rcRemove.X = this.Width - (this._rcRemove.Width * 2);
        }

        void SmartTextBox_Paint(object sender, PaintEventArgs e) {
            // Disabled or read-only boxes are filled WhiteSmoke over the white BackColor.
            if (!this.txt.Enabled || this.txt.ReadOnly) {
                e.Graphics.FillRectangle(Brushes.WhiteSmoke, this.ClientRectangle);
            }

            // Reset on every paint and set only while the icon condition holds, so it mirrors the
            // most recent paint.
            this._showRemoveBox = false;

            if (this.txt.Focused && !this.txt.ReadOnly && this.txt.Enabled && this.txt.Text.Length > 0) {
                // Date boxes skip the remove image here because the calendar image is drawn in the
                // same rectangle below.
                if (this.txt.TextBoxType != TextBoxType.DateType) {
                    e.Graphics.DrawImage(Resource.txt_remove, this._rcRemove);
                }

                this._showRemoveBox = true;
            }
            else {
                // The placeholder is drawn only while the inner box is hidden. It is grey,
                // single-line, vertically centred, and cut with an ellipsis 25 pixels before the
                // right edge.
                if (!this.txt.Visible) {
                    var rc = this.ClientRectangle;

                    rc.Width -= RemoveWidth;

                    TextRenderer.DrawText(e.Graphics, 
                            this._backgroundText, 
                            this.Font,
                            rc,
                            Color.FromArgb(0x99, 0x99, 0x99),
                            TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter | TextFormatFlags.WordEllipsis);
                }
            }

            if (this.txt.TextBoxType == TextBoxType.DateType) {
                e.Graphics.DrawImage(Resource.txt_month, this._rcRemove);
            }

            // The frame uses SelectedBorderColor while the inner box is focused and editable, and
            // a light grey otherwise.
            if (this.txt.Focused && !this.txt.ReadOnly && this.txt.Enabled) {
                ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, this._clrSelectedBorder, ButtonBorderStyle.Solid);
            }
            else {
                ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, Color.FromArgb(0xE5, 0xE6, 0xE7), ButtonBorderStyle.Solid);
            }
        }

        private void monthCalendar_DaySelected(object sender, DaySelectedEventArgs e) {
            bool isChanged = false;

            // The comparison runs before the assignment so that ValueChanged fires only for a
            // different date. The Text setter also un-hides the box and repaints it.
            if (this.Text != e.Days[0]) {
                isChanged = true;
            }

            this.Text = e.Days[0];
            this._monthDropdown.Hide();

            if (isChanged && this.ValueChanged != null) {
                this.ValueChanged(this, e);
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            // The drop-down disposes the calendar it hosts.
            if (disposing && this._monthDropdown != null) {
                this._monthDropdown.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // SmartTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "SmartTextBox";
            this.Size = new System.Drawing.Size(160, 26);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
