/*
 * Shows a begin and an end date box with a calendar icon painted to their right, and raises
 * PeriodChanged with the pair of box texts. Clicking near the icon creates a PeriodPanel inside a
 * ToolStripDropDown on first use. It then loads the panel with the current texts and opens it
 * below the control. A pick from the panel is written back into both boxes. Both that path and
 * typed edits (via ValueChanged) compare the pair with _preBegin/_preEnd, so the event is raised
 * only when the pair differs from the last one reported. ValidateDate checks the texts separately
 * and is never called by the event path.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    /// <summary>
    /// 기간 선택 컨트롤
    /// </summary>
    public class SmartPeriodCtrl : UserControl
    {
        #region Event
        /// <summary>
        /// 기간 변경 이벤트 처리 Delegate
        /// </summary>
        /// <param name="sender">송신자</param>
        /// <param name="e">이벤트 파라메터</param>
        public delegate void OnPeriodChangedDelegate(object sender, PeriodCtrlEventArgs e);
        /// <summary>
        /// 기간 변경 이벤트
        /// </summary>
        public event OnPeriodChangedDelegate PeriodChanged;
        #endregion

        #region Private Members
        private Color _backColor = Color.Transparent;
        /// <summary>
        /// Hit area of the painted calendar icon, shared by OnPaint and OnMouseClick. It lies right
        /// of the end box (114 + 100 = 214) and inside the hidden button's 216–241 span.
        /// </summary>
        private Rectangle _rcMonth = new Rectangle(219, 5, 16, 16);

        private ToolStripDropDown _monthDropdown;
        private PeriodPanel _periodPanel;

        /// <summary>
        /// Last pair reported through PeriodChanged. Starting empty means the first non-empty pair
        /// is always reported.
        /// </summary>
        private string _preBegin = string.Empty;
        private string _preEnd = String.Empty;

        private IContainer components;
        private SmartTextBox txtBegin;
        private SmartTextBox txtEnd;
        private SmartButton btnMonth;
        #endregion

        #region Public Properties
        /// <summary>
        /// 시작날짜. 프로퍼티를 통해 값을 변경할 경우 Change 이벤트는 발생하지 않음
        /// </summary>
        public String BeginDate
        {
            get { return txtBegin.Text; }
            set
            {
                txtBegin.Tag = value;
                txtBegin.Text = value;
            }
        }

        /// <summary>
        /// 종료날짜. 프로퍼티를 통해 값을 변경할 경우 Change 이벤트는 발생하지 않음
        /// </summary>
        public String EndDate
        {
            get { return txtEnd.Text; }
            set
            {
                txtEnd.Tag = value;
                txtEnd.Text = value;
            }
        }
        #endregion

        #region Constructor
        public SmartPeriodCtrl()
        {
            this.InitializeComponent();

            // One handler serves both boxes and always reports the whole pair, whichever box
            // changed.
            this.txtBegin.ValueChanged += new EventHandler(txtDate_ValueChanged);
            this.txtEnd.ValueChanged += new EventHandler(txtDate_ValueChanged);

            // The border color follows the shared style only if StyleManager was initialized
            // before this constructor runs.
            if (StyleManager.IsInitialize == true)
            {
                this.txtBegin.SelectedBorderColor = this.txtEnd.SelectedBorderColor = StyleManager.DefaultStyle.Color;
            }
        }
        #endregion

        #region Override Method
        protected override void OnPaint(PaintEventArgs e)
        {
            using (Pen pen = new Pen(Color.FromArgb(103, 106, 108)))
            {
                // Dash between the boxes: x 104–110 sits in the gap between the begin box (ends at
                // 101) and the end box (starts at 114), at mid-height of the 28-pixel control.
                e.Graphics.DrawLine(pen, 104, 14, 110, 14);
            }

            e.Graphics.DrawImage(Resource.period_month, _rcMonth);

            base.OnPaint(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // The static Inflate returns a new 22×22 rectangle from (216,2) to (238,24), leaving
            // _rcMonth at 16×16, so clicks slightly off the icon still open the dropdown.
            if (Rectangle.Inflate(_rcMonth, 3, 3).Contains(e.Location) == true)
            {
                // Null arguments are fine because btnMonth_Click never reads sender or e.
                btnMonth_Click(null, null);
            }

            base.OnMouseClick(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The dropdown disposes the period panel it hosts.
            if (disposing && (_monthDropdown != null))
            {
                _monthDropdown.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Panel and dropdown are built once and reused. Each open reloads the panel with the
        /// current texts and places the dropdown at the control's bottom-left in screen
        /// coordinates, computed through Parent, so the control must be parented before it is
        /// clicked.
        /// </summary>
        private void btnMonth_Click(object sender, EventArgs e)
        {
            if (_periodPanel == null)
            {
                _periodPanel = new PeriodPanel();
                _periodPanel.PeriodSelectedEvent = OnPeriodSelectedEvent;
            }
            if (_monthDropdown == null)
            {
                _monthDropdown = new ToolStripDropDown();

                ToolStripControlHost tch = new ToolStripControlHost(_periodPanel);
                tch.Padding = Padding.Empty;
                tch.Margin = Padding.Empty;
                tch.AutoSize = false;

                _monthDropdown.Items.Add(tch);
            }

            _periodPanel.SetPeriod(this.txtBegin.Text, this.txtEnd.Text);
            _monthDropdown.Show(this.Parent.PointToScreen(new Point(this.Location.X, this.Location.Y + this.Height)));
        }

        private void OnPeriodSelectedEvent(string begin, string end)
        {
            // The dropdown closes on every selection, but an empty begin or end leaves the boxes
            // and the stored pair untouched.
            _monthDropdown.Hide();

            if (begin != string.Empty && end != string.Empty)
            {
                // The boxes are written before the duplicate check, so they show the picked pair
                // even when no event follows.
                this.txtBegin.Text = begin;
                this.txtEnd.Text = end;

                if (_preBegin == begin && _preEnd == end) return;

                _preBegin = begin;
                _preEnd = end;

                if (PeriodChanged != null)
                {
                    this.PeriodChanged(this, new PeriodCtrlEventArgs(begin, end));
                };
            }
        }

        private void txtDate_ValueChanged(object sender, EventArgs e)
        {
            // No parsing happens here; a half-typed or invalid pair is still reported, and callers
            // use ValidateDate to check it.
            if (this._preBegin == this.txtBegin.Text && this._preEnd == this.txtEnd.Text) return;

            this._preBegin = this.txtBegin.Text;
            this._preEnd = this.txtEnd.Text;

            if (PeriodChanged != null)
            {
                this.PeriodChanged(this, new PeriodCtrlEventArgs(this.txtBegin.Text, this.txtEnd.Text));
            };
        }

        /// <summary>
        /// 날짜의 유효성 검사
        /// </summary>
        /// <returns>유효한 날짜인지 여부</returns>
        public bool ValidateDate()
        {
            // Same checks as the overload, with the message discarded.
            string msg = string.Empty;
            return ValidateDate(out msg);
        }

        /// <summary>
        /// 날짜의 유효성 검사
        /// </summary>
        /// <param name="message">실패 메세지</param>
        /// <returns>유효한 날짜인지 여부</returns>
        public bool ValidateDate(out string message)
        {
            // These values exist only to satisfy the out parameters; TryParse overwrites them.
            DateTime beginDate = DateTime.Now;
            DateTime endDate = DateTime.Now;
            message = string.Empty;

            // Parsing uses the current culture. The begin text is checked first, so when both are
            // bad only the begin message is returned.
            if (DateTime.TryParse(this.BeginDate, out beginDate) == false)
            {
                message = "시작날짜가 올바르지 않습니다.";
                return false;
            }

            if (DateTime.TryParse(this.EndDate, out endDate) == false)
            {
                message = "종료날짜가 올바르지 않습니다.";
                return false;
            }

            // Equal dates pass; only an end earlier than the begin, even by one day, fails.
            if (endDate.CompareTo(beginDate) < 0)
            {
                message = "기간이 올바르지 않습니다.";
                return false;
            }

            return true;
        }

        #region Component Designer generated code
        /// <summary>
        /// The begin box is at x 1 and the end box at x 114, each 100 wide and limited to 10
        /// characters. The month button is not visible, so the painted icon and OnMouseClick are
        /// the only way to open the dropdown.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SmartPeriodCtrl));
            this.btnMonth = new SmartButton();
            this.txtEnd = new SmartTextBox();
            this.txtBegin = new SmartTextBox();
            this.SuspendLayout();
            // 
            // btnMonth
            // 
            this.btnMonth.BackColor = Color.Transparent;
            this.btnMonth.ClickBottomColor = Color.White;
            this.btnMonth.ClickBoundColor = Color.FromArgb(229, 230, 231);
            this.btnMonth.ClickTextColor = Color.FromArgb(63, 94, 130);
            this.btnMonth.ClickTopColor = Color.White;
            this.btnMonth.DisableBottomColor = Color.FromArgb(220, 220, 220);
            this.btnMonth.DisableBoundColor = Color.FromArgb(208, 208, 208);
            this.btnMonth.DisableTextColor = Color.FromArgb(169, 169, 169);
            this.btnMonth.Font = new Font("맑은 고딕", 9F);
            this.btnMonth.Image = ((Image)(resources.GetObject("btnMonth.Image")));
            this.btnMonth.ImageGap = 4;
            this.btnMonth.ImageSize = new Size(16, 16);
            this.btnMonth.Location = new Point(216, 1);
            this.btnMonth.Margin = new Padding(0);
            this.btnMonth.Name = "btnMonth";
            this.btnMonth.NormalBottomColor = Color.FromArgb(255, 255, 255);
            this.btnMonth.NormalBoundColor = Color.White;
            this.btnMonth.NormalTopColor = Color.FromArgb(255, 255, 255);
            this.btnMonth.OverBottomColor = Color.White;
            this.btnMonth.OverBoundColor = Color.FromArgb(229, 230, 231);
            this.btnMonth.OverTextColor = Color.White;
            this.btnMonth.OverTopColor = Color.FromArgb(243, 248, 253);
            this.btnMonth.ShortCut = "";
            this.btnMonth.Size = new Size(25, 25);
            this.btnMonth.TabIndex = 4;
            this.btnMonth.Text = "";
            this.btnMonth.TextColor = Color.FromArgb(51, 51, 51);
            this.btnMonth.Visible = false;
            this.btnMonth.Click += new EventHandler(this.btnMonth_Click);
            // 
            // txtEnd
            // 
            this.txtEnd.AllowNegativeNumber = false;
            this.txtEnd.BackColor = Color.White;
            this.txtEnd.BackgroundText = "";
            this.txtEnd.DValue = 0D;
            this.txtEnd.FocusBackColor = Color.White;
            this.txtEnd.Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtEnd.Location = new Point(114, 1);
            this.txtEnd.MaxLength = 10;
            this.txtEnd.Multiline = false;
            this.txtEnd.Name = "txtEnd";
            this.txtEnd.ReadOnly = false;
            this.txtEnd.Size = new Size(100, 26);
            this.txtEnd.TabIndex = 2;
            this.txtEnd.TextAlign = HorizontalAlignment.Left;
            this.txtEnd.TextBoxType = TextBoxType.DateType;
            this.txtEnd.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // txtBegin
            // 
            this.txtBegin.AllowNegativeNumber = false;
            this.txtBegin.BackColor = Color.White;
            this.txtBegin.BackgroundText = "";
            this.txtBegin.DValue = 0D;
            this.txtBegin.FocusBackColor = Color.White;
            this.txtBegin.Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtBegin.Location = new Point(1, 1);
            this.txtBegin.MaxLength = 10;
            this.txtBegin.Multiline = false;
            this.txtBegin.Name = "txtBegin";
            this.txtBegin.ReadOnly = false;
            this.txtBegin.Size = new Size(100, 26);
            this.txtBegin.TabIndex = 0;
            this.txtBegin.TextAlign = HorizontalAlignment.Left;
            this.txtBegin.TextBoxType = TextBoxType.DateType;
            this.txtBegin.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // SmartPeriodCtrl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.btnMonth);
            this.Controls.Add(this.txtEnd);
            this.Controls.Add(this.txtBegin);
            this.Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            this.Name = "CrmPeriodCtrl";
            this.Size = new Size(246, 28);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
