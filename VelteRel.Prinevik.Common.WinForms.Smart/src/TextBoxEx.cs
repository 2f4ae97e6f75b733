/*
 * Turns a WinForms TextBox into a typed input field that reformats its own text as the user types:
 * grouped currency, two-decimal foreign currency, plain numbers, dash-separated phone and business
 * numbers, and dates or times shaped by DateType. OnKeyDown filters keys for the chosen
 * TextBoxType and sets the per-kind deletion flags (_phoneCheck, _businessCheck, _dateCheck).
 * OnTextChanged reads those flags, rewrites Text through the Set* and ChangeTextToCurrency
 * helpers, and then places the caret. _changed stops OnTextChanged from reformatting its own
 * rewrite, and _preText holds the last accepted text, which is restored when parsing fails. The
 * background color follows focus, Enabled and ReadOnly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Globalization;

namespace VelteRel.Prinevik.Common.WinForms.Smart
{
	/// <summary>
	/// TextBox 에 숫자 스타일을 적용하고 백그라운드를 원하는 색상으로 표현.
	/// </summary>
	public class TextBoxEx : TextBox
	{
        /// <summary>
        /// Win32 GetKeyState from User32, which Mono lacks; OnKeyDown reads the NumLock state through
        /// Control.IsKeyLocked to tell numpad digits from numpad navigation keys.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern short GetKeyState(int nVirtualKey);

        /// <summary>
        /// Text is the unformatted default: OnTextChanged skips all formatting for it and OnKeyDown
        /// lets every key through.
        /// </summary>
        private TextBoxType _type = TextBoxType.Text;
        /// <summary>
        /// Read by the TextBoxType and DateType setters to choose MaxLength, and by OnTextChanged
        /// to choose SetDate, SetDateWithTime or SetTime. OnLeave checks it even when _type is not
        /// DateType.
        /// </summary>
        private DateType _dateType = DateType.년월일;
        /// <summary>
        /// Used by the Value and DValue setters for Currency and by OnTextChanged to regroup the
        /// integer part of foreign currency. The trailing 0 placeholder makes 0 format as "0" and
        /// 1234567 as "1,234,567".
        /// </summary>
        private string _format = "###,##0";
        /// <summary>
        /// Used by the Value and DValue setters for ForeignCurrency. It has only '#' placeholders,
        /// so 0 formats as an empty string, which the Text override then turns into "0". A value of
        /// 1234.5 formats as "1,234.5".
        /// </summary>
        private string _foreignFormat = "###,###.##";
        /// <summary>
        /// OnCreateControl overwrites this with White, so a FocusBackColor assigned before the
        /// control is created does not survive. Only a value set afterwards is used by OnGotFocus
        /// and SetBackColor.
        /// </summary>
        private Color _clrFocusBack = System.Drawing.Color.FromArgb(255, 200, 200);
        /// <summary>
        /// Last text the formatter accepted. OnTextChanged compares against it to skip events whose
        /// text has not moved, and restores it when any parse throws. SetDate and SetDateWithTime
        /// fall back to it when a seven-digit entry has a month above 12. OnCreateControl seeds it
        /// with "0" for currency types.
        /// </summary>
        private string _preText = string.Empty;
        /// <summary>
        /// Only affects Numeric: it decides whether the minus keys pass OnKeyDown and whether the
        /// Text override strips "-". Currency and ForeignCurrency accept a minus regardless.
        /// </summary>
        private bool _allowNegativeNumber;

        /// <summary>
        /// One-shot re-entry guard. OnTextChanged sets it just before a rewrite of Text so that the
        /// nested TextChanged event clears it and skips formatting. That nested call still records
        /// _preText and raises the base event.
        /// </summary>
        private bool _changed;
        /// <summary>
        /// Set by OnKeyDown when Backspace is pressed on a phone field shorter than 6 characters.
        /// While it is set, OnTextChanged leaves the text unformatted, so a dash the user deletes
        /// is not immediately re-inserted.
        /// </summary>
        private bool _phoneCheck;
        /// <summary>
        /// Same rule as _phoneCheck for BusinessNumber: true only after Backspace on text shorter
        /// than 6 characters.
        /// </summary>
        private bool _businessCheck;
        /// <summary>
        /// True after Delete or Backspace on a date field. SetDate and SetDateWithTime then stop
        /// appending the dash after four digits, and OnTextChanged stops shifting the caret past an
        /// inserted dash.
        /// </summary>
        private bool _dateCheck;

        public TextBoxEx()
            : base()
        {
        }

        /// <summary>
        /// Setting the kind adjusts MaxLength. For Currency/ForeignCurrency, Phone and
        /// BusinessNumber it only lowers an existing larger limit to 20, 14 or 12, so a smaller
        /// limit is kept. For DateType it sets MaxLength exactly from the current _dateType and
        /// clears Text.
        /// </summary>
        public TextBoxType TextBoxType
        {
            get { return _type; }
            set
            {
                _type = value;
                if (_type == TextBoxType.Currency || _type == TextBoxType.ForeignCurrency)
                {
                    if (this.MaxLength > 20)
                    {
                        this.MaxLength = 20;
                    }
                }
                else if (_type == TextBoxType.Phone)
                {
                    if (this.MaxLength > 14)
                    {
                        this.MaxLength = 14;
                    }
                }
                else if (_type == TextBoxType.BusinessNumber)
                {
                    if (this.MaxLength > 12)
                    {
                        this.MaxLength = 12;
                    }
                }
                else if (_type == TextBoxType.DateType)
                {
                    // Each limit equals the width of the fully formatted text. For example, 년월
                    // gives 7 (four digits, a dash, two digits), 년월일 gives 10 (4+1+2+1+2) and
                    // 년월일시분 gives 16 (10 plus a space, two hour digits, a colon and two minute
                    // digits). Clearing Text passes through the Text override and OnTextChanged.
                    if (_dateType == DateType.년)
                    {
                        this.MaxLength = 4;
                        this.Text = string.Empty;
                    }
                    else if (_dateType == DateType.년월)
                    {
                        this.MaxLength = 7;
                        this.Text = string.Empty;
                    }
                    else if (_dateType == DateType.년월일)
                    {
                        this.MaxLength = 10;
                        this.Text = string.Empty;
                    }
                    else if (_dateType == DateType.년월일시분)
                    {
                        this.MaxLength = 16;
                        this.Text = string.Empty;
                    }
                    else if (_dateType == DateType.시분)
                    {
                        this.MaxLength = 5;
                        this.Text = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Applies MaxLength and clears Text only when _type is already DateType. The TextBoxType
        /// setter also reads _dateType, so setting the two properties in either order ends with the
        /// same MaxLength. Whichever is set second clears any text entered before it.
        /// </summary>
        public DateType DateType
        {
            get { return _dateType; }
            set 
            { 
                _dateType = value;

                if (_type == TextBoxType.DateType)
                {
                    if (_dateType == DateType.년)
                    {
                        this.MaxLength = 4;
                        this.Text = string.Empty;
                    }
                    else if (_dateType == DateType.년월)
                    {
                        this.MaxLength = 7;
                        this.Text = string.Empty;
                    }
                    else if (_dateType == DateType.년월일)
                    {
                        this.MaxLength = 10;
                        this.Text = string.Empty;
                    }
                    else if (_dateType == DateType.년월일시분)
                    {
                        this.MaxLength = 16;
                        this.Text = string.Empty;
                    }
                    else if (_dateType == DateType.시분)
                    {
                        this.MaxLength = 5;
                        this.Text = string.Empty;
                    }
                }
            }
        }

        public Color FocusBackColor
        {
            get { return _clrFocusBack; }
            set { _clrFocusBack = value; }
        }

        /// <summary>
        /// Getter strips grouping commas and parses with decimal.Parse for the three numeric kinds.
        /// It returns 0 for empty text, a lone "-" and every other kind. Text that still fails to
        /// parse, such as "1.2.3", throws out of the getter.
        /// </summary>
        public decimal Value
        {
            get 
            {
                if (_type == TextBoxType.Currency || _type == TextBoxType.ForeignCurrency || _type == TextBoxType.Numeric)
                {
                    if (this.Text != string.Empty)
                    {
                        if (this.Text.Equals("-"))
                        {
                            return 0;
                        }
                        // For example "-1,234.5" becomes "-1234.5" and parses to -1234.5.
                        return decimal.Parse(this.Text.Replace(",", ""));
                    }
                }
                return 0;
            }
            // Setter formats per kind and assigns through the Text override. Phone,
            // BusinessNumber, DateType and Text ignore the value entirely.
            set
            {
                if (_type == TextBoxType.Currency)
                {
                    this.Text = value.ToString(_format);
                }
                else if (_type == TextBoxType.ForeignCurrency)
                {
                    this.Text = value.ToString(_foreignFormat);
                }
                else if (_type == TextBoxType.Numeric)
                {
                    if (_allowNegativeNumber)
                    {
                        this.Text = value.ToString();
                    }
                    else
                    {
                        // Without negatives the absolute value is stored, so -5 is written as "5";
                        // the Text override would strip the "-" anyway.
                        this.Text = string.Format("{0}", Math.Abs(value));
                    }
                }
            }
        }

        /// <summary>
        /// Double counterpart of Value, using double.Parse after removing commas. Unlike Value, a
        /// lone "-" is not special-cased and reaches double.Parse.
        /// </summary>
        public double DValue
        {
            get
            {
                if (_type == TextBoxType.ForeignCurrency || _type == TextBoxType.Currency || _type == TextBoxType.Numeric)
                {
                    if (this.Text != string.Empty)
                    {
                        return double.Parse(this.Text.Replace(",", ""));
                    }
                }
                return 0;
            }
            // Mirrors the Value setter with the same patterns, applied to a double.
            set
            {
                if (_type == TextBoxType.Currency)
                {
                    this.Text = value.ToString(_format);
                }
                else if (_type == TextBoxType.ForeignCurrency)
                {
                    this.Text = value.ToString(_foreignFormat);
                }
                else if (_type == TextBoxType.Numeric)
                {
                    if (_allowNegativeNumber)
                    {
                        this.Text = value.ToString();
                    }
                    else
                    {
                        this.Text = string.Format("{0}", Math.Abs(value));
                    }
                }
            }
        }

        /// <summary>
        /// Every assignment passes through here, including the rewrites made by OnTextChanged and
        /// its helpers. An empty string on a currency kind is stored as "0", so those fields never
        /// show blank after an assignment. Numeric without negatives drops every "-", so "-12" is
        /// stored as "12". All other values go to the base unchanged.
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                if (value == string.Empty)
                {
                    if (_type == TextBoxType.Currency || _type == TextBoxType.ForeignCurrency)
                    {
                        base.Text = "0";
                        return;
                    }
                }

                if (_type == TextBoxType.Numeric && ((_allowNegativeNumber == false) && (value.IndexOf("-") >= 0)))
                {
                    base.Text = value.Replace("-", string.Empty);
                    return;
                }
                base.Text = value;
            }
        }

        public bool AllowNegativeNumber { get { return _allowNegativeNumber; } set { _allowNegativeNumber = value; } }

        #region Events --------------------------------------------------------

        /// <summary>
        /// Runs once when the control is first created and applies the visual style: no border, and
        /// a grey foreground only if ForeColor is still the system default. It also resets the
        /// focus color, seeds currency fields with "0", and sets the initial background through
        /// SetBackColor.
        /// </summary>
        protected override void OnCreateControl()
        {
            this.BorderStyle = BorderStyle.None;

            if (this.ForeColor == System.Drawing.SystemColors.WindowText)
            {
                this.ForeColor = Color.FromArgb(80, 80, 80);
            }
            // Replaces any FocusBackColor assigned before creation.
            _clrFocusBack = Color.White;

            if (_type == TextBoxType.Currency || _type == TextBoxType.ForeignCurrency)
            {
                if (this.Text == string.Empty)
                {
                    // This assignment already raises OnTextChanged, while _preText is still empty,
                    // so the "0" is accepted through ChangeTextToCurrency.
                    this.Text = "0";
                }

                if (_type == TextBoxType.Currency || _type == TextBoxType.ForeignCurrency)
                {
                    // Right alignment also controls caret handling: OnTextChanged moves the caret
                    // to the end after every edit for right-aligned boxes.
                    this.TextAlign = HorizontalAlignment.Right;
                    _preText = "0";
                }
            }

            SetBackColor();
            base.OnCreateControl();
        }

        /// <summary>
        /// Core formatting loop for every kind except Text. If _changed is set, the event is only
        /// consumed. Otherwise, when the text differs from _preText, the kind-specific formatter
        /// rewrites Text, and each rewrite re-enters this method. The caret is placed afterwards,
        /// and the final text becomes the new _preText. Any exception raised by a formatter
        /// restores _preText.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            // Caret position captured before a date or time rewrite and restored after it. It
            // stays 0 for other kinds, and 0 means "do not restore" in the caret block below.
            int _selectStartIndex = 0;

            if (_type == Common.WinForms.TextBoxType.Currency || _type == Common.WinForms.TextBoxType.ForeignCurrency ||
                _type == Common.WinForms.TextBoxType.Numeric || _type == Common.WinForms.TextBoxType.Phone ||
                _type == Common.WinForms.TextBoxType.BusinessNumber || _type == TextBoxType.DateType)
            {
                if (_changed)
                {
                    _changed = false;
                }
                else
                {
                    // Equal text means this event was raised by a rewrite that produced what was
                    // already accepted, so no formatting runs.
                    if (_preText != this.Text)
                    {
                        // Catches every parse failure from decimal.Parse, Convert.ToInt32 or
                        // DateTime.Parse inside the helpers. For example, a lone "." in a
                        // foreign-currency field leaves the Split result empty, indexing it
                        // throws, and the text reverts to _preText.
                        try
                        {
                            if (this.Text != string.Empty)
                            {
                                if (_type == TextBoxType.Currency)
                                {
                                    ChangeTextToCurrency(this);
                                }
                                else if (_type == TextBoxType.ForeignCurrency)
                                {
                                    // RemoveEmptyEntries makes "1,234." split into one part, so a
                                    // freshly typed trailing dot survives. More than two fraction
                                    // digits, or a minus inside the fraction, removes the last
                                    // character: "1.234" becomes "1.23" with the caret at the end.
                                    string[] splitTexts = this.Text.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

                                    if ((splitTexts.Length > 1) && (splitTexts[1].Length > 2) || ((splitTexts.Length > 1) && splitTexts[1].Contains("-")))
                                    {
                                        this.Text = this.Text.Remove(this.Text.Length - 1);
                                        this.SelectionStart = this.Text.Length;
                                        base.OnTextChanged(e);
                                        return;
                                    }

                                    if (!this.Text.Equals("-"))
                                    {
                                        // Regroups only the integer part. If it is already
                                        // grouped, the method returns at once and leaves the text
                                        // as typed; this early return is what keeps a just-typed
                                        // "." after "1,234". Otherwise _changed is set, the
                                        // fraction is re-attached (e.g. "1234.5" becomes
                                        // "1,234.5"), and ChangeTextToCurrency re-parses the whole
                                        // value.
                                        decimal value = decimal.Parse(splitTexts[0].Replace(",", ""));
                                        string newText = value.ToString(_format);

                                        if (splitTexts[0] == newText)
                                        {
                                            base.OnTextChanged(e);
                                            return;
                                        }
                                        else
                                        {
                                            int idx = this.SelectionStart;
                                            _changed = true;

                                            if (splitTexts.Length > 1)
                                            {
                                                this.Text = string.Format("{0}.{1}", newText, splitTexts[1]);
                                            }
                                        }
                                    }

                                    ChangeTextToCurrency(this);
                                }
                                else if (_type == TextBoxType.Numeric)
                                {
                                    // Fraction limited to 10 digits, the same count as the
                                    // "0.##########" pattern ChangeTextToCurrency uses for
                                    // Numeric.
                                    string[] splitTexts = this.Text.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

                                    if ((splitTexts.Length > 1) && (splitTexts[1].Length > 10))
                                    {
                                        this.Text = this.Text.Remove(this.Text.Length - 1);
                                        this.SelectionStart = this.Text.Length;
                                        base.OnTextChanged(e);
                                        return;
                                    }

                                    // With no '.', the integer part equals the whole text, so
                                    // plain digits return unchanged. With a decimal point, e.g.
                                    // "12.5" splits to "12" and "5", "12" differs from "12.5", and
                                    // ChangeTextToCurrency validates the value by parsing it.
                                    if (!this.Text.Equals("-"))
                                    {
                                        string newText = this.Text;

                                        if (splitTexts[0] == newText)
                                        {
                                            base.OnTextChanged(e);
                                            return;
                                        }

                                        _changed = true;
                                    }
                                    ChangeTextToCurrency(this);
                                }
                                else if (_type == TextBoxType.Phone)
                                {
                                    // Phone text is reformatted on every edit except right after a
                                    // short Backspace, as set by OnKeyDown.
                                    if (_phoneCheck == false)
                                    {
                                        this.Text = SetPhoneNumber(this.Text);
                                    }
                                }
                                else if (_type == TextBoxType.BusinessNumber)
                                {
                                    if (_businessCheck == false)
                                    {
                                        this.Text = SetBusinessNumber(this.Text);
                                    }
                                }
                                else if (_type == TextBoxType.DateType)
                                {
                                    // Date kinds other than 시분 go through SetDate or
                                    // SetDateWithTime unless the last key deleted. After a
                                    // deletion the text is accepted as it is and the method
                                    // returns without touching the caret or _preText.
                                    if (this._dateType == DateType.년 || this._dateType == DateType.년월 ||
                                        this._dateType == DateType.년월일 || this._dateType == DateType.년월일시분)
                                    {
                                        if (_dateCheck == false)
                                        {
                                            _selectStartIndex = this.SelectionStart;
                                            if (this._dateType == DateType.년월일시분)
                                            {
                                                this.Text = SetDateWithTime(this.Text);
                                            }
                                            else
                                            {
                                                this.Text = SetDate(this.Text);
                                            }
                                        }
                                        else
                                        {
                                            base.OnTextChanged(e);
                                            return;
                                        }
                                    }
                                    else if (this._dateType == DateType.시분)
                                    {
                                        // For 시분 the text is reformatted after a deletion too
                                        // whenever no ":" is left, so clearing the colon rebuilds
                                        // the time.
                                        if (_dateCheck == false || !this.Text.Contains(":"))
                                        {
                                            _selectStartIndex = this.SelectionStart;
                                            this.Text = SetTime(this.Text);
                                        }
                                        else
                                        {
                                            base.OnTextChanged(e);
                                            return;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Emptied text becomes "0" for currency kinds and stays empty
                                // otherwise.
                                if (_type == TextBoxType.ForeignCurrency || _type == TextBoxType.Currency)
                                {
                                    this.Text = "0";
                                }
                                else
                                {
                                    this.Text = "";
                                }
                            }
                        }
                        catch
                        {
                            // Reverts to the last accepted text; the assignment raises a nested
                            // event that finds the text equal to _preText.
                            this.Text = _preText;
                        }
                    }
                    else
                    {
                        // Even unchanged date text records the caret, so the caret block below can
                        // put it back.
                        if (_type == TextBoxType.DateType) _selectStartIndex = this.SelectionStart;
                    }
                    
                    // Right-aligned boxes always get the caret at the end. Otherwise date kinds
                    // restore the captured position and the remaining kinds go to the end.
                    if (TextAlign == HorizontalAlignment.Right)
                    {
                        this.SelectionStart = this.Text.Length;
                    }
                    else
                    {
                            if (_type == TextBoxType.DateType && _dateType != DateType.시분)
                            {
                                if (_selectStartIndex != 0)
                                {
                                    // Steps the caret past a separator the formatter inserted, but
                                    // only while typing forward. The step is skipped for
                                    // eight-character results, the shape SetDate gives seven
                                    // digits ("1234-567"). TextBox clamps a position beyond the
                                    // text to its end.
                                    if (this.Text.Contains("-") && (_dateCheck == false && this.Text.Length != 8))
                                    {
                                        _selectStartIndex += 1;
                                    }

                                    this.SelectionStart = _selectStartIndex;
                                }
                            }
                            else if (_type == TextBoxType.DateType && _dateType == DateType.시분)
                            {
                                if (_selectStartIndex != 0)
                                {
                                    // Same caret step for 시분: one position further when a colon is
                                    // present and the last key was not a deletion.
                                    if (this.Text.Contains(":") && _dateCheck == false)
                                    {
                                        _selectStartIndex += 1;
                                    }

                                    this.SelectionStart = _selectStartIndex;
                                }
                            }
                            else
                            {
                                this.SelectionStart = this.Text.Length;
                            }

                            // Clears any selection left over from the rewrite so the next
                            // keystroke inserts rather than replaces.
                            this.SelectionLength = 0;
                    }
                }
                // Recorded on every path that reaches here, including the _changed skip, so the
                // next event compares against the final text.
                _preText = this.Text;
            }
            base.OnTextChanged(e);
        }


        /// <summary>
        /// Decides per kind which keys may insert characters, and records the deletion flags that
        /// OnTextChanged reads. Ctrl+C, Ctrl+V and Ctrl+X return before the filter and before
        /// base.OnKeyDown, so clipboard shortcuts are never suppressed. Ctrl+A selects all and
        /// likewise skips the base handler.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.C || e.KeyCode == Keys.V || e.KeyCode == Keys.X)
            {
                if (e.Control == true)
                {
                    return;
                }
            }
            else if (e.KeyCode == Keys.A)
            {
                if (e.Control == true)
                {
                    SelectAll();
                    return;
                }
            }

            if (_type != TextBoxType.Text)
            {
                bool isSuppressKey = false;

                // Top-row digit keys have KeyValue 48 to 57, which cast to the characters '0' to
                // '9'. Numpad digits (96 to 105) cast to non-digit characters, so they are allowed
                // separately below, only while NumLock is on.
                if (!Char.IsDigit((char)e.KeyValue))
                {
                    // These empty branches let keys through unchanged: 35 to 40 are End, Home and
                    // the arrow keys, then Delete, Backspace, Enter and Tab, then the numpad
                    // digits. KeyData includes modifiers, so only the unmodified Delete,
                    // Backspace, Enter or Tab matches.
                    if (e.KeyValue >= 35 && e.KeyValue <= 40) ;
                    else if (e.KeyData == Keys.Delete ||
                            e.KeyData == Keys.Back ||
                            e.KeyData == Keys.Return ||
                            e.KeyData == Keys.Tab) ;
                    else if (Control.IsKeyLocked(Keys.NumLock) && (e.KeyValue >= 96 && e.KeyValue <= 105)) ;
                    else
                    {
                        // Every other key is blocked unless the kind-specific exceptions below
                        // re-allow it. 110 and 190 are the numpad and main-keyboard period keys,
                        // and 109 and 189 are the numpad and main-keyboard minus keys.
                        isSuppressKey = true;

                        if (_type == TextBoxType.Numeric)
                        {
                            if (e.KeyValue == 110 || // 190 Value,
                                e.KeyValue == 190) // 110 Keypad 소숫접.
                            {
                                isSuppressKey = false;
                            }
                            else if (_allowNegativeNumber == true)
                            {
                                if (e.KeyValue == 109 || e.KeyValue == 189 || e.KeyValue == 109)
                                {
                                    isSuppressKey = false;
                                }
                            }
                        }
                        else if (_type == TextBoxType.Currency)
                        {
                            if (e.KeyValue == 189 || e.KeyValue == 109)
                            {
                                isSuppressKey = false;
                            }
                        }
                        else if (_type == TextBoxType.ForeignCurrency)
                        {
                            if (e.KeyValue == 110 || e.KeyValue == 190 || e.KeyValue == 189 || e.KeyValue == 109)
                            {
                                isSuppressKey = false;
                            }
                        }
                    }
                }
                
                // Runs for every key, digits included, so any key other than Backspace clears
                // _phoneCheck and formatting resumes.
                if (_type == TextBoxType.Phone)
                {
                    if (e.KeyData == Keys.Back)
                    {
                        if (Text.Length < 6)
                        {
                            _phoneCheck = true;
                        }
                        else
                        {
                            _phoneCheck = false;
                        }
                    }
                    else
                    {
                        _phoneCheck = false;
                    }
                }
                else if (_type == TextBoxType.BusinessNumber)
                {
                    if (e.KeyData == Keys.Back)
                    {
                        if (Text.Length < 6)
                        {
                            _businessCheck = true;
                        }
                        else
                        {
                            _businessCheck = false;
                        }
                    }
                    else
                    {
                        _businessCheck = false;
                    }
                }
                else if (_type == TextBoxType.DateType)
                {
                    // Both Delete and Backspace set _dateCheck, whatever the text length.
                    if (e.KeyData == Keys.Delete || e.KeyData == Keys.Back)
                    {
                        _dateCheck = true;
                    }
                    else
                    {
                        _dateCheck = false;
                    }
                }

                if (isSuppressKey)
                {
                    // SuppressKeyPress stops the character from reaching the box. The KeyDown
                    // event itself still goes to base.OnKeyDown.
                    e.SuppressKeyPress = true;
                }
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// A disabled or read-only box keeps the WhiteSmoke set by SetBackColor; otherwise the
        /// normal window color returns.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            if (this.Enabled && !this.ReadOnly)
            {
                this.BackColor = SystemColors.Window;
            }

            base.OnLostFocus(e);
        }

        /// <summary>
        /// Everything is selected on focus, so the first keystroke replaces the whole value.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            if (this.Enabled && !this.ReadOnly)
            {
                this.BackColor = _clrFocusBack;
            }
            this.SelectAll();

            base.OnGotFocus(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            SetBackColor();
            base.OnEnabledChanged(e);
        }

        protected override void OnReadOnlyChanged(EventArgs e)
        {
            SetBackColor();
            base.OnReadOnlyChanged(e);
        }

        /// <summary>
        /// A click would otherwise place the caret inside the grouped digits; selecting all makes
        /// typing replace the amount.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (_type == TextBoxType.Currency || _type == TextBoxType.ForeignCurrency)
            {
                this.SelectAll();
            }
            base.OnClick(e);
        }

        /// <summary>
        /// For 년월일시분, the date and time are normalised with DateWithTimeCheck when focus leaves.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            if (_dateType == DateType.년월일시분)
            {
                DateWithTimeCheck();
            }

            base.OnLeave(e);
        }
        #endregion

        #region Private Methods -----------------------------------------------
        /// <summary>
        /// Priority order: a disabled or read-only box is WhiteSmoke whether or not it has focus,
        /// then a focused box gets the focus color, otherwise the window color. Called at creation
        /// and whenever Enabled or ReadOnly changes.
        /// </summary>
        private void SetBackColor()
        {
            // ReadOnly 또는 Disabled 상태.
            if (!this.Enabled || this.ReadOnly)
            {
                this.BackColor = System.Drawing.Color.WhiteSmoke;
            }
            else if (this.Focused)
            {
                this.BackColor = _clrFocusBack;
            }
            else
            {
                this.BackColor = SystemColors.Window;
            }
        }

        /// <summary>
        /// Parses and regroups the text of the box passed in, but reads this control's _type and
        /// Text. It is only called with this control. The final text is stored in _preText, and the
        /// caret is left at the end with no selection.
        /// </summary>
        private void ChangeTextToCurrency(TextBox textbox)
        {
            // Empty or "0" becomes "0" with the caret after it.
            if ((textbox.Text == "0") || (textbox.Text == System.String.Empty))
            {
                textbox.Text = "0";
                textbox.SelectionStart = textbox.Text.Length;
            }
            else if (textbox.Text.IndexOf("-") == textbox.Text.Length - 1)
            {
                textbox.Text = "-";
            }
            else
            {
                if (textbox.Text == "-")
                {
                    return;
                }
                else if (textbox.Text != string.Empty)
                {
                    string str = textbox.Text.Replace(",", "");

                    decimal number = decimal.Parse(str);

                    if (_type == TextBoxType.Currency)
                    {
                        // All-'#' grouping pattern in the current culture, so "1234567" becomes
                        // "1,234,567". A value of 0 never gets here because it is handled above.
                        textbox.Text = String.Format("{0:###,###,###,###,###,###,###}", number);
                    }
                    else if (_type == TextBoxType.ForeignCurrency)
                    {
                        // Same grouping with up to two decimals: "1234.5" becomes "1,234.5" and
                        // "1234.50" becomes "1,234.5".
                        textbox.Text = String.Format("{0:###,###,###,###,###,###,###.##}", number);
                        
                    }
                    else if (_type == TextBoxType.Numeric)
                    {
                        // Numeric text is only validated by the parse above and written back
                        // unchanged.
                        textbox.Text = this.Text;
                    }
                    textbox.SelectionStart = textbox.Text.Length;
                }
            }

            // Keeps at most one minus and only in front: a text that had a leading minus keeps
            // one, otherwise all are removed. The value is then re-printed with invariant-culture
            // patterns for the kind.
            if (textbox.Text.Trim().Length > 0 && textbox.Text.Contains("-"))
            {
                if (textbox.Text.Substring(0,1) != "-" || textbox.Text.Split(new char[]{'-'}).Length > 2)
                {
                    bool _isMinus = false;
                    if (textbox.Text.Substring(0, 1) == "-")
                    {
                        _isMinus = true;
                    }

                    textbox.Text = textbox.Text.Replace("-", "");
                    
                    if (_isMinus)
                    {
                        textbox.Text = "-" + textbox.Text;
                    }

                    double dText = Convert.ToDouble(textbox.Text);

                    if (_type == TextBoxType.Currency)
                    {
                        textbox.Text = dText.ToString("#,#", CultureInfo.InvariantCulture);
                    }
                    else if (_type == TextBoxType.ForeignCurrency)
                    {
                        textbox.Text = dText.ToString("#,##.##", CultureInfo.InvariantCulture);
                    }
                    else if (_type == TextBoxType.Numeric)
                    {
                        textbox.Text = dText.ToString("0.##########", CultureInfo.InvariantCulture);
                    }
                }
            }

            _preText = textbox.Text;
            textbox.Select(textbox.Text.Length, 0);
        }

        /// <summary>
        /// Strips dashes, then re-inserts them from the digit count and prefix. "02" takes a
        /// two-digit first group; 0503 to 0507 take a four-digit first group; a leading "1" gets a
        /// single dash after four digits; everything else starts with three. Text that does not
        /// parse as a number clears the box and returns empty.
        /// </summary>
        private string SetPhoneNumber(string number)
        {
            string _ReturnValue = string.Empty;

            _ReturnValue = number.Replace("-", "").Trim();

            double d;

            if (!double.TryParse(_ReturnValue, out d))
            {
                this.Text = string.Empty;
                return string.Empty;
            }

            // Two or three digits get a trailing dash at once, so "010" becomes "010-" before the
            // fourth digit is typed.
            if (_ReturnValue.Length == 2)         // 02
            {
                _ReturnValue = _ReturnValue + "-";      // 02-
            }
            else if (_ReturnValue.Length == 3)    // 010
            {
                _ReturnValue = _ReturnValue + "-";      // 010-
            }
            else if (_ReturnValue.Length == 4 || _ReturnValue.Length == 5 || _ReturnValue.Length == 6)     // 02(12), 0234  // 0505 0503 0504 0506 0507
            {
                if (_ReturnValue.Substring(0, 2) == "02")
                {
                    if (_ReturnValue.Length == 6)
                    {
                        _ReturnValue = _ReturnValue.Insert(2, "-"); 
                        _ReturnValue = _ReturnValue.Insert(6, "-"); 
                    }
                    else
                    {
                        _ReturnValue = _ReturnValue.Insert(2, "-"); 
                    }
                }
                else if (_ReturnValue.Substring(0, 4) == "0505" || _ReturnValue.Substring(0, 4) == "0503" || _ReturnValue.Substring(0, 4) == "0504"
                         || _ReturnValue.Substring(0, 4) == "0506" || _ReturnValue.Substring(0, 4) == "0507")
                {
                    _ReturnValue = _ReturnValue.Insert(4, "-");
                }
                else
                {
                    _ReturnValue = _ReturnValue.Insert(3, "-");
                }
            }
            else if (_ReturnValue.Length == 7 || _ReturnValue.Length == 8)    // 0505 0503 0504 0506 0507
            {
                if (_ReturnValue.Substring(0, 2) == "02")
                {
                    _ReturnValue = _ReturnValue.Insert(2, "-");
                    _ReturnValue = _ReturnValue.Insert(6, "-");
                }
                else if (_ReturnValue.Substring(0, 4) == "0505" || _ReturnValue.Substring(0, 4) == "0503" || _ReturnValue.Substring(0, 4) == "0504" ||
                         _ReturnValue.Substring(0, 4) == "0506" || _ReturnValue.Substring(0, 4) == "0507")
                {
                    if (_ReturnValue.Length == 7)
                    {
                        _ReturnValue = _ReturnValue.Insert(4, "-");
                    }
                    else
                    {
                        _ReturnValue = _ReturnValue.Insert(4, "-");
                        _ReturnValue = _ReturnValue.Insert(8, "-");
                    }
                }
                else
                {
                    if (_ReturnValue.Length == 7)
                    {
                        _ReturnValue = _ReturnValue.Insert(3, "-");
                        _ReturnValue = _ReturnValue.Insert(7, "-");
                    }
                    else
                    {
                        if (_ReturnValue.Substring(0, 1) == "1")
                        {
                            _ReturnValue = _ReturnValue.Insert(4, "-");
                        }
                        else
                        {
                            _ReturnValue = _ReturnValue.Insert(3, "-");
                            _ReturnValue = _ReturnValue.Insert(7, "-");
                        }
                    }
                }
            }
            else if (_ReturnValue.Length == 9)
            {
                if (_ReturnValue.Substring(0, 1) == "1")
                {
                    _ReturnValue = _ReturnValue.Insert(4, "-");
                }
                else if (_ReturnValue.Substring(0, 2) == "02")
                {
                    _ReturnValue = _ReturnValue.Insert(2, "-");
                    _ReturnValue = _ReturnValue.Insert(6, "-");
                }
                else if (_ReturnValue.Substring(0, 4) == "0505" || _ReturnValue.Substring(0, 4) == "0503" || _ReturnValue.Substring(0, 4) == "0504"
                         || _ReturnValue.Substring(0, 4) == "0506" || _ReturnValue.Substring(0, 4) == "0507")
                {
                    _ReturnValue = _ReturnValue.Insert(4, "-");
                    _ReturnValue = _ReturnValue.Insert(8, "-");
                }
                else
                {
                    _ReturnValue = _ReturnValue.Insert(3, "-");
                    _ReturnValue = _ReturnValue.Insert(7, "-");
                }
            }
            else if (_ReturnValue.Length == 10)
            {
                if (_ReturnValue.Substring(0, 1) == "1")
                {
                    _ReturnValue = _ReturnValue.Insert(4, "-");
                }
                else if (_ReturnValue.Substring(0, 2) == "02")
                {
                    _ReturnValue = _ReturnValue.Insert(2, "-");
                    _ReturnValue = _ReturnValue.Insert(7, "-");
                }
                else if (_ReturnValue.Substring(0, 4) == "0505" || _ReturnValue.Substring(0, 4) == "0503" || _ReturnValue.Substring(0, 4) == "0504"
                         || _ReturnValue.Substring(0, 4) == "0506" || _ReturnValue.Substring(0, 4) == "0507")
                {
                    _ReturnValue = _ReturnValue.Insert(4, "-");
                    _ReturnValue = _ReturnValue.Insert(8, "-");
                }
                else
                {
                    _ReturnValue = _ReturnValue.Insert(3, "-");
                    _ReturnValue = _ReturnValue.Insert(7, "-");
                }
            }
            else if (_ReturnValue.Length == 11 || _ReturnValue.Length == 12 || _ReturnValue.Length == 13 || _ReturnValue.Length == 14)
            {
                if (_ReturnValue.Substring(0, 1) == "1")
                {
                    _ReturnValue = _ReturnValue.Insert(4, "-");
                }
                else if (_ReturnValue.Substring(0, 2) == "02")
                {
                    _ReturnValue = _ReturnValue.Insert(2, "-");
                    _ReturnValue = _ReturnValue.Insert(7, "-");
                }
                else if (_ReturnValue.Substring(0, 4) == "0505" || _ReturnValue.Substring(0, 4) == "0503" || _ReturnValue.Substring(0, 4) == "0504"
                         || _ReturnValue.Substring(0, 4) == "0506" || _ReturnValue.Substring(0, 4) == "0507")
                {
                    if (_ReturnValue.Length == 11)
                    {
                        _ReturnValue = _ReturnValue.Insert(4, "-");
                        _ReturnValue = _ReturnValue.Insert(8, "-");
                    }
                    else
                    {
                        _ReturnValue = _ReturnValue.Insert(4, "-");
                        _ReturnValue = _ReturnValue.Insert(9, "-");
                    }
                }
                else
                {
                    _ReturnValue = _ReturnValue.Insert(3, "-");
                    _ReturnValue = _ReturnValue.Insert(8, "-");
                }
            }
            return _ReturnValue;
        }

        /// <summary>
        /// Groups digits 3-2-rest: "1234567890" becomes "123-45-67890", which fits the 12-character
        /// MaxLength. Three digits get a trailing dash. Non-numeric text clears the box and returns
        /// empty.
        /// </summary>
        private string SetBusinessNumber(string number)
        {
            string _ReturnValue = string.Empty;

            _ReturnValue = number.Replace("-", "").Trim();

            double d;

            if (!double.TryParse(_ReturnValue, out d))
            {
                this.Text = string.Empty;
                return string.Empty;
            }

            if (_ReturnValue.Length == 3)
            {
                _ReturnValue = _ReturnValue + "-";
            }
            else if (_ReturnValue.Length > 3  && _ReturnValue.Length < 6)
            {
                _ReturnValue = _ReturnValue.Insert(3, "-");
            }
            else if (_ReturnValue.Length == 6)
            {
                _ReturnValue = _ReturnValue.Insert(3, "-");
                _ReturnValue = _ReturnValue.Insert(6, "-");
            }
            else if (_ReturnValue.Length > 6)
            {
                _ReturnValue = _ReturnValue.Insert(3, "-");
                _ReturnValue = _ReturnValue.Insert(6, "-");
            }

            return _ReturnValue;
        }

        /// <summary>
        /// Builds a year-month-day text one digit at a time and rejects a digit that cannot start
        /// or finish a valid month or day. For example, a fifth digit above 1 is dropped, and a
        /// sixth digit forming a month above 12 is dropped. Year-only fields never get a dash.
        /// </summary>
        private string SetDate(string number)
        {
            string _ReturnValue = string.Empty;

            _ReturnValue = number.Replace("-", "").Trim();

            double d;

            if (!double.TryParse(_ReturnValue, out d))
            {
                this.Text = string.Empty;
                return string.Empty;
            }

            if (_ReturnValue.Length == 4)
            {
                if ((!this._dateCheck) && this._dateType != DateType.년)
                {
                    _ReturnValue = _ReturnValue + "-";
                }
            }
            else if (_ReturnValue.Length > 4 && _ReturnValue.Length < 8)
            {
                if (_ReturnValue.Length == 5)
                {
                    // Month tens digit: "12343" has a 3 there, so it is cut back to "1234".
                    int MM = Convert.ToInt32(_ReturnValue.Substring(_ReturnValue.Length - 1, 1));

                    if (MM > 1)
                    {
                        _ReturnValue = _ReturnValue.Substring(0, _ReturnValue.Length - 1);
                    }
                    else
                    {
                        _ReturnValue = _ReturnValue.Insert(4, "-");
                    }
                }
                else if (_ReturnValue.Length == 6)
                {
                    int MM = Convert.ToInt32(_ReturnValue.Substring(_ReturnValue.Length - 2, 2));

                    // "123413" gives month 13, so the last digit is dropped and the result is
                    // "1234-1".
                    if (MM > 12)
                    {
                        string temp = _ReturnValue.Substring(0, _ReturnValue.Length - 1);
                        _ReturnValue = temp.Insert(4, "-");
                    }
                    else
                    {
                        _ReturnValue = _ReturnValue.Insert(4, "-");
                    }
                }
                else if (_ReturnValue.Length == 7)
                {
                    int YYYY = Convert.ToInt32(_ReturnValue.Substring(0, 4));
                    int MM = Convert.ToInt32(_ReturnValue.Substring(4, 2));
                    // Day tens digit. In February a tens digit above 2 is dropped, and in any
                    // month one above 3 is: "1234015" becomes "1234-01".
                    int DD = Convert.ToInt32(_ReturnValue.Substring(_ReturnValue.Length - 1, 1));

                    if (DD > 2 && MM == 2)
                    {
                        string temp = _ReturnValue.Substring(0, _ReturnValue.Length - 1);
                        _ReturnValue = temp.Insert(4, "-");
                    }

                    if (MM > 12)
                    {
                        string temp = _preText;
                        _ReturnValue = temp.Insert(4, "-");
                    }
                    else if (DD > 3)
                    {
                        string temp = _ReturnValue.Substring(0, _ReturnValue.Length - 1);
                        _ReturnValue = temp.Insert(4, "-");
                    }
                    else
                    {
                        _ReturnValue = _ReturnValue.Insert(4, "-");
                    }
                }
                else
                {
                    _ReturnValue = _ReturnValue.Insert(4, "-");
                }
            }
            else if (_ReturnValue.Length == 8)
            {
                // Eight digits: a day above 31 loses its last digit, and day "00" keeps only the
                // year and month. Otherwise the day is checked against the real month length.
                int DD = Convert.ToInt32(_ReturnValue.Substring(_ReturnValue.Length - 2, 2));

                if (DD > 31)
                {
                    string temp = _ReturnValue.Substring(0, _ReturnValue.Length - 1);
                    _ReturnValue = temp.Insert(4, "-");
                    _ReturnValue = _ReturnValue.Insert(7, "-");
                }
                else if (DD == 0)
                {
                    string temp = _ReturnValue.Substring(0, 6);
                    _ReturnValue = temp.Insert(4, "-");
                }
                else
                {
                    int YYYY = Convert.ToInt32(_ReturnValue.Substring(0, 4));
                    int MM = Convert.ToInt32(_ReturnValue.Substring(4, 2));
                    int DAY = Convert.ToInt32(_ReturnValue.Substring(6, 2));
                    int LTD;

                    // Last day of the month: the first of the month plus one month minus one day.
                    // For "12340230", February 1234 has 28 days, so 30 fails and the text becomes
                    // "1234-02-3". A month of 00 makes DateTime.Parse throw, and OnTextChanged
                    // then restores _preText.
                    LTD = DateTime.Parse(string.Format("{0}-{1}-01", YYYY, MM)).AddMonths(1).AddDays(-1).Day;

                    if (LTD < DAY)
                    {
                        
                        string temp = _ReturnValue.Substring(0, _ReturnValue.Length - 1);
                        _ReturnValue = temp.Insert(4, "-");
                        _ReturnValue = _ReturnValue.Insert(7, "-");
                    }
                    else
                    {

                        _ReturnValue = _ReturnValue.Insert(4, "-");
                        _ReturnValue = _ReturnValue.Insert(7, "-");
                    }
                }
            }
            else if (_ReturnValue.Length > 8)
            {
                // Past eight digits, dashes are inserted without validation; MaxLength 10 limits
                // what can be typed.
                _ReturnValue = _ReturnValue.Insert(4, "-");
                _ReturnValue = _ReturnValue.Insert(7, "-");
            }
            
            return _ReturnValue;
        }
        
        /// <summary>
        /// Same digit checks as SetDate for the date part, then appends the time. Spaces and colons
        /// are also stripped, so the text can be re-parsed each time. Hour and minute are not
        /// validated here; DateWithTimeCheck corrects them on leave. More than 12 digits match no
        /// branch and come back without separators.
        /// </summary>
        private string SetDateWithTime(string number)
        {
            string _ReturnValue = string.Empty;

            _ReturnValue = number.Replace("-", "").Replace(":", "").Replace(" ","").Trim();

            double d;

            if (!double.TryParse(_ReturnValue, out d))
            {
                this.Text = string.Empty;
                return string.Empty;
            }
            // Unlike SetDate there is no year-only case, so four digits always get a dash unless
            // the last key deleted.
            if (_ReturnValue.Length == 4)
            {
                 if (!this._dateCheck)
                {
                    _ReturnValue = _ReturnValue + "-";
                }
            }
            else if (_ReturnValue.Length > 4 && _ReturnValue.Length < 8)
            {
                if (_ReturnValue.Length == 5)
                {
                    int MM = Convert.ToInt32(_ReturnValue.Substring(_ReturnValue.Length - 1, 1));

                    if (MM > 1)
                    {
                        _ReturnValue = _ReturnValue.Substring(0, _ReturnValue.Length - 1);
                    }
                    else
                    {
                        _ReturnValue = _ReturnValue.Insert(4, "-");
                    }
                }
                else if (_ReturnValue.Length == 6)
                {
                    int MM = Convert.ToInt32(_ReturnValue.Substring(_ReturnValue.Length - 2, 2));

                    if (MM > 12)
                    {
                        string temp = _ReturnValue.Substring(0, _ReturnValue.Length - 1);
                        _ReturnValue = temp.Insert(4, "-");
                    }
                    else
                    {
                        _ReturnValue = _ReturnValue.Insert(4, "-");
                    }
                }
                else if (_ReturnValue.Length == 7)
                {
                    int YYYY = Convert.ToInt32(_ReturnValue.Substring(0, 4));
                    int MM = Convert.ToInt32(_ReturnValue.Substring(4, 2));
                    int DD = Convert.ToInt32(_ReturnValue.Substring(_ReturnValue.Length - 1, 1));

                    if (DD > 2 && MM == 2)
                    {
                        string temp = _ReturnValue.Substring(0, _ReturnValue.Length - 1);
                        _ReturnValue = temp.Insert(4, "-");
                    }

                    if (MM > 12)
                    {
                        string temp = _preText;
                        _ReturnValue = temp.Insert(4, "-");
                    }
                    else if (DD > 3)
                    {
                        string temp = _ReturnValue.Substring(0, _ReturnValue.Length - 1);
                        _ReturnValue = temp.Insert(4, "-");
                    }
                    else
                    {
                        _ReturnValue = _ReturnValue.Insert(4, "-");
                    }
                }
                else
                {
                    _ReturnValue = _ReturnValue.Insert(4, "-");
                }
            }
            else if (_ReturnValue.Length == 8)
            {
                int DD = Convert.ToInt32(_ReturnValue.Substring(_ReturnValue.Length - 2, 2));

                if (DD > 31)
                {
                    string temp = _ReturnValue.Substring(0, _ReturnValue.Length - 1);
                    _ReturnValue = temp.Insert(4, "-");
                    _ReturnValue = _ReturnValue.Insert(7, "-");
                }
                else if (DD == 0)
                {
                    string temp = _ReturnValue.Substring(0, 6);
                    _ReturnValue = temp.Insert(4, "-");
                }
                else
                {
                    int YYYY = Convert.ToInt32(_ReturnValue.Substring(0, 4));
                    int MM = Convert.ToInt32(_ReturnValue.Substring(4, 2));
                    int DAY = Convert.ToInt32(_ReturnValue.Substring(6, 2));
                    int LTD;

                    LTD = DateTime.Parse(string.Format("{0}-{1}-01", YYYY, MM)).AddMonths(1).AddDays(-1).Day;

                    if (LTD < DAY)
                    {
                        string temp = _ReturnValue.Substring(0, _ReturnValue.Length - 1);
                        _ReturnValue = temp.Insert(4, "-");
                        _ReturnValue = _ReturnValue.Insert(7, "-");
                    }
                    else
                    {
                        _ReturnValue = _ReturnValue.Insert(4, "-");
                        _ReturnValue = _ReturnValue.Insert(7, "-");
                    }
                }
            }
            else if (_ReturnValue.Length > 8 && _ReturnValue.Length < 10)
            {
                _ReturnValue = _ReturnValue.Insert(4, "-");
                _ReturnValue = _ReturnValue.Insert(7, "-");
                // Nine digits: "123401021" becomes "1234-01-02 1", with the space after the day.
                _ReturnValue = _ReturnValue.Insert(10, " ");
            }
            else if (_ReturnValue.Length > 9 && _ReturnValue.Length < 13)
            {
                _ReturnValue = _ReturnValue.Insert(4, "-");
                _ReturnValue = _ReturnValue.Insert(7, "-");
                _ReturnValue = _ReturnValue.Insert(10, " ");
                // Twelve digits trace as "123401021530" to "1234-01-021530" to "1234-01-02 1530"
                // to "1234-01-02 15:30".
                _ReturnValue = _ReturnValue.Insert(13, ":");
            }

            return _ReturnValue;
        }

        /// <summary>
        /// Corrects a complete date-time when focus leaves. Removing the space gives 15 characters,
        /// laid out as year at 0, month at 5, day at 8, hour at 10 and minute at 13. Out-of-range
        /// fields are replaced and the text is re-printed zero-padded. The result is always true.
        /// Any other length is left untouched. A non-numeric field makes Convert.ToInt32 throw out
        /// of OnLeave, as nothing here catches it.
        /// </summary>
        private bool DateWithTimeCheck()
        {
            string text = this.Text.Replace(" ","");
            int YYYY = 0;
            int MM = 0;
            int DD = 0;
            int HH = 0;
            int mm = 0;
            int LTD = 0;

            if (text.Length == 15)
            {
                YYYY = Convert.ToInt32(text.Substring(0, 4));
                MM = Convert.ToInt32(text.Substring(5, 2));
                DD = Convert.ToInt32(text.Substring(8, 2));
                HH = Convert.ToInt32(text.Substring(10, 2));
                mm = Convert.ToInt32(text.Substring(13, 2));
                // A month of 0 or above 12 takes the current month, and the day is then clamped to
                // that month's last day.
                if (MM > 12 || MM == 0)
                {
                    MM = System.DateTime.Now.Month;
                }
                LTD = DateTime.Parse(string.Format("{0}-{1}-01", YYYY, MM)).AddMonths(1).AddDays(-1).Day;

                // Day 0 or a day past the month end becomes the last day, so a February day 30 in
                // 1234 becomes 28.
                if (DD > LTD || DD == 0)
                {
                    DD = LTD;
                }

                // An hour above 23 or a minute above 59 is replaced by the current clock value,
                // not clamped.
                if (HH > 23)
                {
                    HH = System.DateTime.Now.Hour;
                }
                if (mm > 59)
                {
                    mm = System.DateTime.Now.Minute;
                }

                this.Text = string.Format("{0}-{1:D2}-{2:D2} {3:D2}:{4:D2}", YYYY, MM, DD, HH, mm);
            }

            return true;
        }

        /// <summary>
        /// Builds a time as the digits arrive. The first digit must be 0 to 2, a two-digit hour may
        /// be up to 24, and from three digits a colon is inserted after the hour. A hour above 24
        /// is then set to 23 and a minute above 59 to 59. The result is cut to five characters.
        /// </summary>
        private string SetTime(string number)
        {
            string _ReturnValue = string.Empty;

            _ReturnValue = number.Replace("-", "").Replace(":", "").Replace(" ","").Trim();

            double d;

            if (!double.TryParse(_ReturnValue, out d))
            {
                this.Text = string.Empty;
                return string.Empty;
            }

            if (_ReturnValue.Length == 1)
            {
                if (Convert.ToInt32(_ReturnValue) > 2)
                {
                    _ReturnValue = string.Empty;
                }
            }
            else if(_ReturnValue.Length == 2)
            {
                // "25" drops its last digit and becomes "2"; "24" is accepted at this stage.
                if (Convert.ToInt32(_ReturnValue) > 24)
                {
                    _ReturnValue = _ReturnValue.Substring(0, 1);
                }
            }
            else if (_ReturnValue.Length > 2)
            {
                _ReturnValue = _ReturnValue.Insert(2, ":");
                string[] temp = _ReturnValue.Split(new char[] { ':' });
                if (Convert.ToInt32(temp[0]) > 24)
                {
                    temp[0] = "23";
                    _ReturnValue = string.Format("{0}:{1}", temp[0], temp[1]);
                }
                // For example "1575" becomes "15:75", the minutes are clamped, and the result is
                // "15:59"; "153" becomes "15:3".
                if (Convert.ToInt32(temp[1]) > 59)
                {
                    temp[1] = "59";
                    _ReturnValue = string.Format("{0}:{1}", temp[0], temp[1]);
                }
                if (_ReturnValue.Length > 5)
                {
                    _ReturnValue = _ReturnValue.Substring(0, 5);
                }
            }

            return _ReturnValue;
        }
        #endregion
    }
}
