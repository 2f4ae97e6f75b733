/*
 * Wraps a MaskedTextBoxEx in a user control that paints its own border, a grey hint text and a
 * small icon on the right, and passes the inner box's properties and events through under this
 * control's name. While the box is empty and unfocused, the inner box is hidden so the painted
 * hint shows; a click or focus makes it visible again. The icon rectangle _rcRemove works as a
 * clear button in ordinary mode and as a calendar button in date mode, where a drop-down month
 * calendar writes the chosen day back into Text. Focus entry saves the text into the inner box's
 * Tag, and focus loss raises ValueChanged only if the text differs from that saved value. While
 * the icon area is in use, the inner box is narrowed by RemoveWidth so it does not cover the icon.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    public class SmartMaskedTextBox : UserControl
    {
        /// <summary>
        /// The inner editor holds all of this control's text state; Text, ReadOnly, MaxLength and
        /// the other pass-through properties read and write it directly.
        /// </summary>
        private MaskedTextBoxEx txt = new MaskedTextBoxEx();

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The drop-down and calendar are created only when TextBoxType is set to DateType, so they
        /// stay null in every other mode.
        /// </summary>
        private ToolStripDropDown _monthDropdown;
        private Torbebex.Prinevik.Common.WinForms.MonthCalendar _monthCalendar;
        /// <summary>
        /// Pixel insets around the inner box. At the default 160x26 size, the full-width box is
        /// 160-3-3=154 wide and 26-5-3=18 high; with the icon area reserved it is 160-25-3=132
        /// wide.
        /// </summary>
        private const int TextBoxLeft = 3;
        private const int TextBoxRight = 3;
        private const int TextBoxTop = 5;
        private const int TextBoxBottom = 3;
        private const int RemoveWidth = 25;

        #region 이벤트
        /// <summary>
        /// These events are declared over the inherited ones and are raised only by the txt_*
        /// handlers below, so subscribers receive this control, not the inner box, as sender.
        /// </summary>
        public event EventHandler GotFocus;
        public event EventHandler LostFocus;
        public event EventHandler ValueChanged;
        public new event MouseEventHandler MouseClick;
        #endregion

        #region 프로퍼티
        [System.ComponentModel.Browsable(true)]
        public new string Text
        {
            get
            {
                return txt.Text;
            }
            set
            {
                txt.Text = value;
                // An assigned non-empty value shows the inner box so the text is not left behind
                // the painted hint; an empty value does not hide it.
                if (txt.Visible == false && txt.Text != string.Empty)
                {
                    txt.Visible = true;
                }

                // Repaints only once a window handle exists, so setting Text before creation only
                // stores the value.
                if (IsHandleCreated) Invalidate();
            }

        }

        /// <summary>
        /// A 9x9 icon rectangle. OnCreateControl sets X and Y and Resize updates only X; at 160x26,
        /// X=160-9*2=142 and Y=(26-9)/2=8.
        /// </summary>
        private Rectangle _rcRemove = new Rectangle(0, 8, 9, 9);

        /// <summary>
        /// Border colour painted while the inner box is focused and editable.
        /// </summary>
        private Color _clrSelectedBorder = Color.FromArgb(26, 179, 148);

        /// <summary>
        /// 컨트롤로 보이지 않을 때 보이는 내용
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public string BackgroundText
        {
            set
            {
                _backgroundText = value;
                if (IsHandleCreated) Invalidate();
            }
            get
            {
                return _backgroundText;
            }
        }
        private string _backgroundText = string.Empty;


        /// <summary>
        /// 버튼 형태
        /// </summary>
        /// <remarks>
        /// 버튼 형태 (일반, 찾기, 달력)를 지정할 수 있는 프로퍼티
        /// </remarks>
        [System.ComponentModel.Browsable(true)]
        public TextBoxType TextBoxType
        {
            get { return txt.TextBoxType; }
            set
            {
                txt.TextBoxType = value;

                // Switching away from DateType leaves any drop-down and calendar already created
                // in place.
                if (txt.TextBoxType == TextBoxType.DateType)
                {
                    if (_monthDropdown == null)
                    {
                        _monthDropdown = new ToolStripDropDown();
                    }

                    if (_monthCalendar == null)
                    {
                        _monthCalendar = new Torbebex.Prinevik.Common.WinForms.MonthCalendar();
                        _monthCalendar.Width = 210;
                        _monthCalendar.Height = 200;
                        _monthCalendar.SelectionMode = Torbebex.Prinevik.Common.WinForms.mcSelectionMode.One;
                        _monthCalendar.SelectTrailingDates = false;
                        _monthCalendar.BorderColor = Color.FromArgb(188, 188, 188);
                        _monthCalendar.BorderStyle = ButtonBorderStyle.None;
                        _monthCalendar.ShowFooter = false;

                        // Set the calendar header style
                        _monthCalendar.Header.Font = new Font("맑은 고딕", 9, FontStyle.Bold);
                        _monthCalendar.Header.BackColor1 = Color.White;

                        // Set the calendar day style
                        _monthCalendar.Month.DateFont = new Font("맑은 고딕", 8.25f, FontStyle.Bold);
                        _monthCalendar.Month.TextFont = new Font("맑은 고딕", 8.25f);
                        _monthCalendar.Month.BorderStyles.Normal = ButtonBorderStyle.Solid;
                        _monthCalendar.Month.Colors.Days.Border = Color.White;

                        // Set the calendar weekday style
                        _monthCalendar.Weekdays.Font = new Font("맑은 고딕", 8.25f, FontStyle.Bold);
                        _monthCalendar.Weekdays.BackColor1 = Color.WhiteSmoke;
                        _monthCalendar.Weekdays.BorderColor = Color.Transparent;
                        _monthCalendar.Weekdays.TextColor = Color.DimGray;

                        // The handler is attached only when the calendar is first created, so
                        // assigning DateType again does not subscribe it twice.
                        _monthCalendar.DaySelected += new Torbebex.Prinevik.Common.WinForms.DaySelectedEventHandler(monthCalendar_DaySelected);
                    }

                    // Items are cleared before a new host is added, so repeated assignments keep a
                    // single item.
                    _monthDropdown.Items.Clear();
                    ToolStripControlHost oHost = new ToolStripControlHost(_monthCalendar);
                    oHost.Padding = Padding.Empty;
                    oHost.Margin = Padding.Empty;
                    oHost.AutoSize = false;

                    _monthDropdown.Items.Add(oHost);
                }
            }
        }

        /// <summary>
        /// 텍스트 박스 포커스 시 배경 색상
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public Color FocusBackColor
        {
            get { return txt.FocusBackColor; }
            set { txt.FocusBackColor = value; }
        }

        /// <summary>
        /// 텍스트 박스 포커스 시 보더 색상
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public Color FocusBorderColor
        {
            get { return this._clrSelectedBorder; }
            set
            {
                // While StyleManager.IsInitialize is true, the assigned value is ignored and the
                // shared style colour is stored instead.
                this._clrSelectedBorder = StyleManager.IsInitialize ? StyleManager.DefaultStyle.Color : value;
            }
        }

        /// <summary>        
        /// 텍스트 색상
        /// </summary>
        /// <remarks>        
        /// 텍스트 색상
        /// </remarks>
        [System.ComponentModel.Browsable(true)]
        public new Color ForeColor
        {
            set { txt.ForeColor = value; }
            get { return txt.ForeColor; }
        }

        /// <summary>        
        /// 읽기 전용
        /// </summary>
        /// <remarks>        
        /// 읽기 전용 설정
        /// </remarks>
        [System.ComponentModel.Browsable(true)]
        public bool ReadOnly
        {
            get { return txt.ReadOnly; }
            set { txt.ReadOnly = value; }
        }

        /// <summary>        
        /// 최대 길이
        /// </summary>
        /// <remarks>        
        /// 입력할 수 있는 최대 길이
        /// </remarks>
        [System.ComponentModel.Browsable(true)]
        public int MaxLength
        {
            get { return txt.MaxLength; }
            set { txt.MaxLength = value; }
        }

        /// <summary>        
        /// 여러 줄 여부
        /// </summary>
        /// <remarks>        
        /// 여러 줄 입력 여부
        /// </remarks>
        [System.ComponentModel.Browsable(true)]
        public bool Multiline
        {
            get { return txt.Multiline; }
            set { txt.Multiline = value; }
        }

        /// <summary>        
        /// 시스템에 설정된 패스워드 문자 사용 여부
        /// </summary>
        /// <remarks>        
        /// 시스템에 설정된 패스워드 문자 사용 여부
        /// </remarks>
        [System.ComponentModel.Browsable(true)]
        public bool UseSystemPasswordChar
        {
            get { return txt.UseSystemPasswordChar; }
            set { txt.UseSystemPasswordChar = value; }
        }

        [System.ComponentModel.Browsable(true)]
        public HorizontalAlignment TextAlign
        {
            get { return txt.TextAlign; }
            set { txt.TextAlign = value; }
        }

        [System.ComponentModel.Browsable(true)]
        public DateType DateType
        {
            get { return txt.DateType; }
            set { txt.DateType = value; }
        }

        [System.ComponentModel.Browsable(true)]
        public new event EventHandler TextChanged;
        [System.ComponentModel.Browsable(true)]
        public new event KeyEventHandler KeyDown;
        [System.ComponentModel.Browsable(true)]
        public new event KeyEventHandler KeyUp;

        [System.ComponentModel.Browsable(true)]
        public bool AllowDateSpace
        {
            get { return txt.AllowDateSpace; }
            set { txt.AllowDateSpace = value; }
        }
        #endregion

        public SmartMaskedTextBox()
        {
            // Designer-style setup runs first so that Font and Size exist before the handlers and
            // the inner box are added.
            this.InitializeComponent();

            this.Paint += new PaintEventHandler(SmartTextBox_Paint);
            this.Resize += new System.EventHandler(this.SmartTextBox_Resize);

            this.txt.TextChanged += new System.EventHandler(this.txt_TextChanged);
            this.txt.GotFocus += new EventHandler(txt_GotFocus);
            this.txt.LostFocus += new EventHandler(txt_LostFocus);
            this.txt.KeyDown += new KeyEventHandler(txt_KeyDown);
            this.txt.KeyUp += new KeyEventHandler(txt_KeyUp);
            this.txt.MouseClick += new MouseEventHandler(txt_MouseClick);

            this.Controls.Add(this.txt);
        }

        /// <summary>
        /// 전체 선택 처리
        /// </summary>
        public void SelectAll()
        {
            // The inner box may be hidden while empty, and a hidden control cannot take focus, so
            // it is shown before Focus and SelectAll.
            this.txt.Visible = true;
            this.txt.Focus();
            this.txt.SelectAll();
        }

        /// <summary>
        /// Focus 처리
        /// </summary>
        private void SetFocus()
        {
            txt.Visible = true;
            txt.Focus();
        }

        public void PasswordChar(char pw)
        {
            this.txt.PasswordChar = pw;
        }

        #region Overide Method

        protected override void OnGotFocus(EventArgs e)
        {
            // Focus given to the outer control is passed to the inner box, which raises the
            // forwarded GotFocus through txt_GotFocus.
            SetFocus();
            base.OnGotFocus(e);
        }

        protected override void OnCreateControl()
        {
            // Places the icon two icon-widths from the right edge and centres it vertically;
            // Resize later updates only the X position.
            _rcRemove.X = (this.Width - _rcRemove.Width * 2);
            _rcRemove.Y = (this.Height - _rcRemove.Height) / 2;

            // The box starts centred vertically here, while Resize places it at TextBoxTop;
            // OnMouseClick uses that difference to redo the layout.
            this.txt.Location = new System.Drawing.Point(TextBoxLeft, (this.Height - this.txt.Height) / 2);
            this.txt.Size = new System.Drawing.Size(this.Width - TextBoxLeft - TextBoxRight, this.Height - TextBoxTop - TextBoxBottom);

            // An empty box starts hidden so the BackgroundText hint is painted in its place.
            if (this.txt.Text == string.Empty)
            {
                this.txt.Visible = false;
            }

            this.BackColor = Color.White;
            this.txt.ForeColor = this.ForeColor;
            this.txt.Font = this.Font;

            base.OnCreateControl();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // The hit area is the icon grown by 3 px on each side: the 9x9 icon at (142,8) accepts
            // clicks from (139,5) up to, but not including, (154,20).
            if (Rectangle.Inflate(_rcRemove, 3, 3).Contains(e.Location))
            {
                if (this.txt.TextBoxType == TextBoxType.DateType)
                {
                    // Only 10-character text that reads as a date preselects a day, so a 16-character
                    // "yyyy-MM-dd HH:mm" value opens the calendar with no selection.
                    System.DateTime date;
                    // A 10-character date-like text preselects that day; other text opens the
                    // calendar without a preselection.
                    if (txt.Text.Length == 10 && System.DateTime.TryParse(txt.Text, out date))
                    {
                        _monthCalendar.SelectDate(date);
                    }

                    // Location is relative to Parent, so the point just below the control is
                    // converted through Parent to screen coordinates.
                    _monthDropdown.Show(this.Parent.PointToScreen(new Point(this.Location.X, this.Location.Y + this.Height)));
                }
                else
                {
                    // Clearing goes through the inner box, so txt_TextChanged narrows or widens it
                    // and requests the repaint.
                    this.txt.Text = string.Empty;
                }
            }
            else
            {
                // A click outside the icon on a hidden box first redoes the layout if the box is
                // not at the (3,5) inset, then shows and focuses it.
                if (this.txt.Visible == false)
                {
                    Point pt = txt.Location;
                    if (pt.X != TextBoxLeft || txt.Location.Y != TextBoxTop)
                    {
                        SmartTextBox_Resize(null, null);
                    }

                    this.txt.Visible = true;
                    this.txt.Focus();

                    // MouseClick is raised for clicks outside the icon area whether or not the box
                    // was hidden; icon clicks never raise it.
                    if (MouseClick != null)
                    {
                        MouseClick(this, e);
                    }

                }
                else
                {
                    if (MouseClick != null)
                    {
                        MouseClick(this, e);
                    }
                }
            }

            base.OnMouseClick(e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // The calendar is owned by the drop-down host, so only the drop-down is disposed
                // explicitly below.
                components.Dispose();
            }
            // The drop-down disposes the calendar it hosts.
            if (disposing && (_monthDropdown != null))
            {
                _monthDropdown.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region 이벤트 처리

        private void txt_TextChanged(object sender, EventArgs e)
        {
            // _showRemoveBox holds the state from the last paint; a repaint is requested only when
            // text appears while no icon is shown, or the text empties while the icon is shown.
            if (this._showRemoveBox == false && this.txt.TextLength > 0)
            {
                Invalidate();
            }

            if (this._showRemoveBox && this.txt.TextLength == 0)
            {
                Invalidate();
            }

            // The box is narrowed by RemoveWidth in date mode or while editable and focused with
            // text; at width 160 that gives 132 instead of 154.
            if (this.txt.TextBoxType == TextBoxType.DateType || (this.txt.Text.Length > 0 && txt.Focused && this.txt.ReadOnly == false && this.txt.Enabled == true))
            {
                this.txt.Size = new System.Drawing.Size(this.Width - RemoveWidth - TextBoxRight, this.Height - TextBoxTop - TextBoxBottom);
            }
            else
            {
                this.txt.Size = new System.Drawing.Size(this.Width - TextBoxLeft - TextBoxRight, this.Height - TextBoxTop - TextBoxBottom);
            }

            // Forwarded after the resize so subscribers see the final layout.
            if (this.TextChanged != null)
            {
                this.TextChanged(this, e);
            }
        }

        private void txt_KeyDown(object sender, KeyEventArgs e)
        {
            // In date mode, Enter raises ValueChanged before KeyDown is forwarded, whether or not
            // the text changed; Tag is not updated here, so LostFocus still compares against the
            // text saved at focus entry.
            if (this.txt.TextBoxType == TextBoxType.DateType && e.KeyCode == Keys.Enter && ValueChanged != null)
            {
                ValueChanged(this, e);
            }

            if (KeyDown != null)
            {
                this.KeyDown(this, e);
            }
        }

        private void txt_KeyUp(object sender, KeyEventArgs e)
        {
            if (this.KeyUp != null)
            {
                this.KeyUp(this, e);
            }
        }

        private void txt_MouseClick(object sender, MouseEventArgs e)
        {
            if (this.MouseClick != null)
            {
                this.MouseClick(this, e);
            }
        }

        /// <summary>
        /// Leaving an empty box hides it again so the hint returns, and outside date mode, where the
        /// calendar icon stays, the width goes back to the full inset size.
        /// </summary>
        private void txt_LostFocus(object sender, EventArgs e)
        {
            if (txt.TextLength == 0)
            {
                this.txt.Visible = false;
            }
            // At width 160 this gives 132 in date mode and 154 otherwise, matching the narrow and
            // full widths used elsewhere.
            this.txt.Size = new System.Drawing.Size(this.Width - ((this.txt.TextBoxType == TextBoxType.DateType) ? RemoveWidth : TextBoxLeft) - TextBoxRight, this.Height - TextBoxTop - TextBoxBottom);
            this.Invalidate();

            // Tag holds the text saved by txt_GotFocus. A null Tag counts as a change. Example:
            // focus entry with "abc" and exit with "abd" raises ValueChanged once, and Tag becomes
            // "abd".
            if (txt.Tag == null || txt.Tag.ToString() != txt.Text)
            {
                txt.Tag = txt.Text;
                if (this.ValueChanged != null)
                {
                    this.ValueChanged(this, e);
                }
            }

            if (this.LostFocus != null)
            {
                this.LostFocus(this, e);
            }
        }

        private void txt_GotFocus(object sender, EventArgs e)
        {
            // The repaint switches the border to the focus colour and, if text exists, draws the
            // clear icon.
            Invalidate();
            // Saves the text at focus entry so txt_LostFocus can tell whether it was edited.
            txt.Tag = txt.Text;

            // Uses the same width rule as txt_TextChanged, so the icon area is reserved as soon as
            // an editable box with text gains focus.
            if (this.txt.TextBoxType == TextBoxType.DateType || (this.txt.Text.Length > 0 && txt.Focused && this.txt.ReadOnly == false && this.txt.Enabled == true))
            {
                this.txt.Size = new System.Drawing.Size(this.Width - RemoveWidth - TextBoxRight, this.Height - TextBoxTop - TextBoxBottom);
            }
            else
            {
                this.txt.Size = new System.Drawing.Size(this.Width - TextBoxLeft - TextBoxRight, this.Height - TextBoxTop - TextBoxBottom);
            }

            if (this.GotFocus != null)
            {
                this.GotFocus(this, e);
            }
        }

        private void SmartTextBox_Resize(object sender, System.EventArgs e)
        {
            // Always resets to full width at the (3,5) inset, even in date mode; the narrower
            // width returns on the next focus or text change.
            this.txt.Location = new System.Drawing.Point(TextBoxLeft, TextBoxTop);
            this.txt.Size = new System.Drawing.Size(this.Width - TextBoxLeft - TextBoxRight, this.Height - TextBoxTop - TextBoxBottom);
            _rcRemove.X = (this.Width - _rcRemove.Width * 2);
        }
        #endregion

        /// <summary>
        /// Set on every paint to whether the clear-icon state (focused, editable, non-empty) was
        /// drawn; txt_TextChanged compares against it.
        /// </summary>
        bool _showRemoveBox = false;

        private void SmartTextBox_Paint(object sender, PaintEventArgs e)
        {
            // A disabled or read-only box gets a WhiteSmoke background behind the border.
            if (this.txt.Enabled == false || this.txt.ReadOnly)
            {
                e.Graphics.FillRectangle(Brushes.WhiteSmoke, this.ClientRectangle);
            }
            _showRemoveBox = false;
            if (txt.Focused && this.txt.ReadOnly == false && this.txt.Enabled == true
                && this.txt.Text.Length > 0)
            {
                // In date mode the clear icon is skipped, because the calendar icon drawn below
                // uses the same rectangle.
                if (this.txt.TextBoxType != TextBoxType.DateType)
                {
                    e.Graphics.DrawImage(Resource.txt_remove, _rcRemove);
                }
                _showRemoveBox = true;

            }
            else if (txt.Visible == false)
            {
                // The hint is drawn only while the inner box is hidden, in the client area minus
                // RemoveWidth, on one line with an ellipsis.
                Rectangle rc = this.ClientRectangle;
                rc.Width -= RemoveWidth;
                TextRenderer.DrawText(e.Graphics, _backgroundText, this.Font, rc, Color.FromArgb(153, 153, 153), TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter | TextFormatFlags.WordEllipsis);
            }
            if (this.txt.TextBoxType == TextBoxType.DateType)
            {
                e.Graphics.DrawImage(Resource.txt_month, _rcRemove);
            }
            // Uses the same focused-and-editable test as above, so the focus border and the clear
            // icon appear together.
            if (txt.Focused && this.txt.ReadOnly == false && this.txt.Enabled == true)
            {
                ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, _clrSelectedBorder, ButtonBorderStyle.Solid);
            }
            else
            {
                ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, Color.FromArgb(229, 230, 231), ButtonBorderStyle.Solid);
            }


        }

        private void monthCalendar_DaySelected(object sender, Torbebex.Prinevik.Common.WinForms.DaySelectedEventArgs e)
        {
            bool bChange = false;
            // The change flag compares the old text against the bare selected day string, before
            // any time is appended below.
            if (this.Text != e.Days[0])
            {
                bChange = true;
            }
            // Setting Text goes through the property, so the inner box is shown and TextChanged
            // fires; for the 년월일시분 type it fires again when the time is added.
            this.Text = e.Days[0];

            if ((this.TextBoxType == TextBoxType.DateType) && (this.DateType == DateType.년월일시분))
            {
                // The selected day is parsed back and given the current hour and minute; the
                // seconds in newDate2 are dropped by the "yyyy-MM-dd HH:mm" format.
                DateTime newDate = System.Convert.ToDateTime(e.Days[0]);
                DateTime newDate2 = new DateTime(newDate.Year, newDate.Month, newDate.Day, System.DateTime.Now.Hour, System.DateTime.Now.Minute, System.DateTime.Now.Second);
                this.Text = newDate2.ToString("yyyy-MM-dd HH:mm");
            }
            // The drop-down closes before ValueChanged is raised.
            this._monthDropdown.Hide();

            if (bChange && ValueChanged != null)
            {
                ValueChanged(this, e);
            }
        }

        /// <summary>
        /// Sets the default font, the 160x26 size the layout examples above assume, and the control
        /// name.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "SmartTextBox";
            this.Size = new System.Drawing.Size(160, 26);
            this.ResumeLayout(false);
        }
    }
}
