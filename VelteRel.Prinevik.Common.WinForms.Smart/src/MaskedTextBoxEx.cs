/*
 * Turns the masked text box into a phone-number or date/time entry box whose background follows
 * its state. Assigning TextBoxType picks the mask. For dates it also makes the base class check
 * the input as a DateTime and passes the result to ValidateDateType. That method clamps
 * out-of-range parts, replaces values that still cannot form a date, and returns focus to the box.
 * The date mask is taken from the DateType held when TextBoxType is assigned, so DateType should
 * be set first. SetBackColor and the focus handlers keep the background in step with Enabled,
 * ReadOnly and focus.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    public class MaskedTextBoxEx : MaskedTextBox
    {
        private TextBoxType _type;
        private DateType _dateType = DateType.년월일;
        /// <summary>
        /// Background used while focused. OnCreateControl resets it to white, so a value assigned
        /// before the control is created does not last.
        /// </summary>
        private Color _clrFocusBack = Color.FromArgb(255, 200, 200);
        /// <summary>
        /// When false, an entry that fails to parse is replaced with the current date/time instead
        /// of having its parts corrected.
        /// </summary>
        private bool _allowDateSpace = true;

        [DllImport("User32.dll")]
        public static extern short GetKeyState(int nVirtualKey);

        public override string Text
        {
            get
            {
                // A phone box reads as empty until every required position is filled, so a middle
                // group of three digits is kept; a date box reads as empty until its mask is full.
                if (_type == TextBoxType.Phone)
                    return base.MaskCompleted ? base.Text : String.Empty;
                if (_type == TextBoxType.DateType && (_dateType == DateType.년 || _dateType == DateType.년월 || _dateType == DateType.년월일 ||
                    _dateType == DateType.년월일시분 || _dateType == DateType.시분))
                {
                    // MaskFull also counts optional positions, so the 년월일시분 and 시분 layouts need
                    // both hour digits before they report text. ValidateDateType reads this value
                    // at fixed positions that assume the mask's '-' and ':' are included.
                    if (!base.MaskFull)
                        return String.Empty;
                    else
                        return base.Text;
                }
                else
                    return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }
        public TextBoxType TextBoxType
        {
            get { return _type; }
            set
            {
                _type = value;
                if (_type == TextBoxType.Phone)
                {
                    // A 9 position is optional, so the middle group takes three or four digits
                    // while every other position is required.
                    this.Mask = "000-9000-0000";
                }
                else if (_type == TextBoxType.DateType)
                {
                    // Makes the base class try to parse the text as a DateTime on validation and
                    // raise TypeValidationCompleted with the outcome.
                    this.ValidatingType = typeof(System.DateTime);
                    // Removing the handler before adding it keeps a single subscription when
                    // DateType is assigned more than once.
                    this.TypeValidationCompleted -= new TypeValidationEventHandler(ValidateDateType);
                    this.TypeValidationCompleted += new TypeValidationEventHandler(ValidateDateType);

                    if (_dateType == DateType.년) this.Mask = "0000";
                    else if (_dateType == DateType.년월) this.Mask = "0000-00";
                    else if (_dateType == DateType.년월일) this.Mask = "0000-00-00";
                    else if (_dateType == DateType.년월일시분) this.Mask = "0000-00-00 90:00";
                    else if (_dateType == DateType.시분) this.Mask = "90:00";
                }
            }
        }
        public DateType DateType
        {
            get { return _dateType; }
            set
            {
                _dateType = value;
                // Only a date box reacts. MaxLength matches the width of the layout's mask, for
                // example 10 for 0000-00-00, and the text is cleared so nothing from the previous
                // layout remains. The mask itself is not changed here.
                if (_type == TextBoxType.DateType)
                {
                    if (_dateType == DateType.년)
                    {
                        this.MaxLength = 4;
                        Text = string.Empty;
                    } else
                    if (_dateType == DateType.년월)
                    {
                        this.MaxLength = 7;
                        Text = string.Empty;
                    }
                    else
                    if (_dateType == DateType.년월일)
                    {
                        this.MaxLength = 10;
                        Text = String.Empty;
                    }
                    else if (_dateType == DateType.년월일시분)
                    {
                        this.MaxLength = 16;
                        Text = string.Empty;
                    }
                    else if (_dateType == DateType.시분)
                    {
                        this.MaxLength = 5;
                        Text = string.Empty;
                    }
                }
            }
        }
        public System.Drawing.Color FocusBackColor
        {
            get { return _clrFocusBack; }
            set { _clrFocusBack = value; }
        }
        public bool AllowDateSpace
        {
            get { return _allowDateSpace; }
            set { _allowDateSpace = value; }
        }
        public MaskedTextBoxEx()
        {
        }

        /// <summary>
        /// Handles only a failed parse; a text that parses as a DateTime is left untouched. Each
        /// correction rewrites Text in the same layout as the mask.
        /// </summary>
        private void ValidateDateType(object sender, TypeValidationEventArgs e)
        {
            if (!e.IsValidInput)
            {
                // With blanks disallowed, a failed parse is not corrected part by part. The whole
                // value becomes the current date/time in the active layout.
                if (!_allowDateSpace && e.ReturnValue == null)
                {
                    if (_dateType == DateType.년)
                        Text = string.Format("{0}", DateTime.Now.Year);
                    else if (_dateType == DateType.년월)
                        Text = string.Format("{0:D4}-{1:D2}", DateTime.Now.Year, DateTime.Now.Month);
                    else if (_dateType == DateType.년월일)
                        Text = string.Format("{0:D4}-{1:D2}-{2:D2}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                    else if (_dateType == DateType.년월일시분)
                        Text = string.Format("{0:D4}-{1:D2}-{2:D2} {3:D2}:{4:D2}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute);
                    else if (_dateType == DateType.시분)
                        Text = string.Format("{0:D2}:{1:D2}", DateTime.Now.Hour, DateTime.Now.Minute);
                    // Puts focus back in the box so the user sees the substituted value.
                    Focus();
                    return;
                }
                // Removes spaces and mask literals. Text reads empty until the mask is full, so an
                // empty result means the entry is blank or incomplete, and it is left as typed.
                string strCompare = Regex.Replace(Regex.Replace(Regex.Replace(Text, " ", ""), "-", ""), ":", "");

                if (strCompare == string.Empty)
                {
                    return;
                }

                if (_dateType == DateType.년)
                {
                    // A four-digit year never parses as a DateTime alone, so it is kept unless no
                    // date can have it (0000).
                    try
                    {
                        DateTime dt = new DateTime(Convert.ToInt32(Text), 1, 1);
                    }
                    catch
                    {
                        Text = DateTime.Now.ToString("yyyy");
                    }
                }
                else
                if (_dateType == DateType.년월)
                {
                    // Positions follow "0000-00": a month past 12 becomes 12 of the typed year.
                    int _year = Convert.ToInt32(Text.Substring(0, 4));
                    int _month = Convert.ToInt32(Text.Substring(5, 2));
                    if (_month > 12) _month = 12;
                    try
                    {
                        DateTime dt = new DateTime(_year, _month, 1);
                        Text = string.Format("{0:D4}-{1:D2}", _year, _month);
                    }
                    catch
                    {
                        // A month of 00 or a year of 0000 makes the constructor throw. The custom
                        // format keeps "12" as literal characters, giving December of the current
                        // year.
                        Text = DateTime.Now.ToString("yyyy-12");
                    }
                }
                else
                if (_dateType == DateType.년월일)
                {
                    // Positions follow "0000-00-00": year at 0–3, month at 5–6, day at 8–9.
                    int _year = Convert.ToInt32(Text.Substring(0, 4));
                    int _month = Convert.ToInt32(Text.Substring(5, 2));
                    int _day = Convert.ToInt32(Text.Substring(8, 2));
                    if (_month > 12) _month = 12;
                    if (_day > 31) _day = 31;
                    try
                    {
                        // Example: 2024-13-40 clamps to 2024-12-31 and is kept. 2023-02-30 passes
                        // the clamps but throws here, so the catch writes December 31 of the
                        // current year.
                        DateTime dt = new DateTime(_year, _month, _day);
                        Text = string.Format("{0:D4}-{1:D2}-{2:D2}", _year, _month, _day);
                    }
                    catch
                    {
                        Text = string.Format("{0:D4}-{1:D2}-{2:D2}", DateTime.Now.Year, 12, 31);
                    }
                }
                else if (_dateType == DateType.년월일시분)
                {
                    int _year = Convert.ToInt32(Text.Substring(0, 4));
                    int _month = Convert.ToInt32(Text.Substring(5, 2));
                    int _day = Convert.ToInt32(Text.Substring(8, 2));
                    int _hour = 0, _minute
                        = 0;
                    try
                    {
                        // Positions follow "0000-00-00 90:00": hour at 11–12, minute at 14–15. A
                        // part that cannot be converted falls back to 0.
                        _hour = Convert.ToInt32(Text.Substring(11, 2));
                    }
                    catch
                    {
                        _hour = 0;
                    }
                    try
                    {
                        _minute = Convert.ToInt32(Text.Substring(14, 2));
                    }
                    catch
                    {
                        _minute = 0;
                    }
                    // Each part is clamped to its upper bound, so 2024-12-31 25:75 becomes
                    // 2024-12-31 23:59. Values already at 12, 31, 23 or 59 are unchanged.
                    if (_month >= 12) _month = 12;
                    if (_day >= 31) _day = 31;
                    if (_hour >= 23) _hour = 23;
                    if (_minute >= 59) _minute = 59;
                    try
                    {
                        DateTime dt = new DateTime(_year, _month, _day, _hour, _minute, 0);
                        Text = string.Format("{0:D4}-{1:D2}-{2:D2} {3:D2}:{4:D2}", _year, _month, _day, _hour, _minute);
                    }
                    catch
                    {
                        // An impossible date such as 04-31, or a zero month or day, lands here and
                        // becomes December 31 23:59 of the current year.
                        Text = string.Format("{0:D4}-{1:D2}-{2:D2} {3:D2}:{4:D2}", DateTime.Now.Year, 12, 31, 23, 59);
                    }
                }
                else if (_dateType == DateType.시분)
                {
                    int _hour, _min;
                    // Positions follow "90:00": hour at 0–1, minute at 3–4.
                    _hour = Convert.ToInt32(Text.Substring(0, 2));
                    _min = Convert.ToInt32(Text.Substring(3, 2));

                    if (_hour >= 23) _hour = 23;
                    if (_min >= 59) _min = 59;
                    try
                    {
                        DateTime dt = DateTime.Now;
                        // Today's date serves only to check the time parts; only the time is
                        // written back. For example, 27:88 becomes 23:59.
                        DateTime tt = new DateTime(dt.Year, dt.Month, dt.Day, _hour, _min, 0);
                        Text = string.Format("{0:D2}:{1:D2}", _hour, _min);
                    }
                    catch
                    {
                        Text = string.Format("{0:D2}:{1:D2}", 23, 59);
                    }
                }
                // After any correction, focus returns to the box so the new value can be edited.
                Focus();
            }
        }
        protected override void OnCreateControl()
        {
            // Runs once when the control is created. It gives a flat border and dark gray text
            // unless a non-default ForeColor was chosen. It also sets a white focus color and a
            // background that matches the current state.
            this.BorderStyle = BorderStyle.None;
            if (this.ForeColor == System.Drawing.SystemColors.WindowText)
                this.ForeColor = Color.FromArgb(80, 80, 80);
            _clrFocusBack = Color.White;
            SetBackColor();
            base.OnCreateControl();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
        }
        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            // The key is consumed before the base class sees it, so no mask can receive a typed
            // space.
            if (e.KeyCode == Keys.Space)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else
            {
                base.OnKeyDown(e);
            }
        }
        protected override void OnLostFocus(EventArgs e)
        {
            // Disabled or read-only boxes keep the WhiteSmoke background set by SetBackColor.
            if (this.Enabled && !this.ReadOnly)
            {
                this.BackColor = System.Drawing.SystemColors.Window;
            }
            base.OnLostFocus(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            if (this.Enabled && !this.ReadOnly)
                this.BackColor = _clrFocusBack;
            // Selecting the whole value on entry lets new typing overwrite it.
            this.SelectAll();
            base.OnGotFocus(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // Enabled and ReadOnly changes both re-pick the background through SetBackColor.
            SetBackColor();
            base.OnEnabledChanged(e);
        }
        protected override void OnReadOnlyChanged(EventArgs e)
        {
            SetBackColor();
            base.OnReadOnlyChanged(e);
        }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);

        }
        /// <summary>
        /// Picks the background by priority: disabled or read-only first, then focused, otherwise
        /// the window color.
        /// </summary>
        private void SetBackColor()
        {
            if (!this.Enabled || this.ReadOnly)
                this.BackColor = Color.WhiteSmoke;
            else if (this.Focused)
                this.BackColor = _clrFocusBack;
            else
                this.BackColor = System.Drawing.SystemColors.Window;
        }
    }
}
