/*
 * Builds a strip that sits above a DataGridView, holding a title, a row-count badge and
 * right-aligned picture-box buttons for column settings, Excel export and a check-mode toggle that
 * opens a batch-function menu. The buttons do no work themselves: clicks are passed to delegates
 * supplied through write-only properties, and a message box appears when a delegate is missing.
 * The show/hide flags for the buttons are only stored by their properties and take effect in
 * OnSizeChanged, which lays the buttons out from right to left. SetDataGridView supplies the grid
 * and a column-settings object. UpdateData then refreshes the count badge, whose Tag records
 * whether more rows exist than are loaded, and a click on the badge in that state raises a
 * LoadMore request.
 */
using System;

using System.Windows.Forms;
using System.Drawing;

namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    /// <summary>
    /// 그리드뷰 상단에 위치하는 컨트롤로 그리드뷰에 대한 설정, 엑셀전송을 담당하는 컨트롤.
    /// </summary>
    public partial class DataGridViewBar : UserControl
    {
        #region ■ 필드변수
        /// <summary>
        /// Grid whose rows UpdateData counts and to which column settings are applied. It is set
        /// only by the SetDataGridView overloads that take a DataGridView, and is null until one of
        /// them runs.
        /// </summary>
        private DataGridView _gridView;
        /// <summary>
        /// Column-settings object built by SetDataGridView, and a later call replaces it. Until
        /// then it is null, so GridViewColumnAppinter returns null and UpdateData skips Apply.
        /// </summary>
        private GridViewColumnAppointer _appointer;

        /// <summary>
        /// These three flags are read by OnSizeChanged and UpdateData. Changing them through their
        /// properties does not lay out the bar again until the next size change.
        /// </summary>
        private bool _showSettings = true;
        private bool _showExcel = true;
        private bool _showCount = true;

        /// <summary>
        /// Each callback slot holds one delegate assigned through a write-only property, so
        /// assigning again replaces the earlier handler rather than adding to it. _funcEvent is
        /// shared by the check toggle, the batch menu items and the load-more click on the count
        /// badge.
        /// </summary>
        private EventHandler _settingEvent;
        private EventHandler _excelEvent;
        private GridBarMultiFuncDelegate _funcEvent;

        /// <summary>
        /// Backing value for BarText, kept apart from lblTitle.Text.
        /// </summary>
        private string _text = string.Empty;
        /// <summary>
        /// Border colour and per-side flags used by OnPaint. Their setters repaint at once when the
        /// window handle exists.
        /// </summary>
        private Color _clrBounds = Color.FromArgb(221, 221, 221);
        private bool _showTopLine = true;
        private bool _showBottomLine = true;
        private bool _showLeftLine = true;
        private bool _showRightLine = true;

        /// <summary>
        /// These flags decide which batch functions appear in the picFunc menu. If any of them is
        /// true, OnSizeChanged shows the check button and places picFunc beside it.
        /// </summary>
        private bool _showFuncSMS = false;
        private bool _showFuncEdit = false;
        private bool _showFuncDelete = false;
        private bool _showFuncEtc1 = false;
        private bool _showFuncEtc2 = false;

        /// <summary>
        /// Normal and hover images for picFunc, and for the check button while check mode is on.
        /// The constructor may swap them for the style named by StyleManager.
        /// </summary>
        private Image _imgFunc =  Resource.btn_all;
        private Image _imgFuncOn = Resource.btn_all_on;
        private Image _imgCheckClose = Resource.check_close;
        private Image _imgCheckCloseOn = Resource.check_close_on;
        #endregion

        #region ■ 속성
        /// <summary>
        /// 배경에 표시될 이미지.
        /// </summary>
        public Image BarImage
        {
            // Sets the picture box's Image, which is drawn over the gridbar image assigned as its
            // BackgroundImage.
            get { return this.picImage.Image; }
            set { this.picImage.Image = value; }
        }

        /// <summary>
        /// 컨트롤의 배경에 표시될 문자열.
        /// </summary>
        public string BarText
        {
            get { return this._text; }
            set
            {
                _text = value;
                this.lblTitle.Text = _text;
                // Only an exact empty string hides the title; null leaves the label visible.
                if (_text == string.Empty)
                {
                    this.lblTitle.Visible = false;
                }
                else
                {
                    this.lblTitle.Visible = true;
                }
            }
        }

        /// <summary>
        /// 항목설정버튼 표시여부를 얻거나 설정합니다.
        /// </summary>
        public bool ShowSettings
        {
            // Stores the flag only; picSetting is shown or hidden at the next OnSizeChanged.
            get { return this._showSettings; }
            set { this._showSettings = value; }
        }

        /// <summary>
        /// 엑셀저장버튼 표시여부를 얻거나 설정합니다.
        /// </summary>
        public bool ShowExcel
        {
            get { return this._showExcel; }
            set { this._showExcel = value; }
        }

        /// <summary>
        /// 행의 갯수표시 여부를 얻거나 설정합니다.
        /// </summary>
        public bool ShowCount
        {
            get { return this._showCount; }
            set { this._showCount = value; }
        }

        /// <summary>
        /// 컨트롤의 경계선 색을 얻거나 설정합니다.
        /// </summary>
        public Color BouondsColor
        {
            get { return this._clrBounds; }
            set
            {
                this._clrBounds = value;
                // Invalidate is skipped before the handle exists because there is no window to
                // repaint yet; the first paint then picks up the new value.
                if (this.IsHandleCreated)
                {
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// 상단 라인 표시여부를 얻거나 설정합니다.
        /// </summary>
        public bool ShowTopLine
        {
            get { return this._showTopLine; }
            set
            {
                this._showTopLine = value;
                if (this.IsHandleCreated)
                {
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// 하단 라인 표시여부를 얻거나 설정합니다.
        /// </summary>
        public bool ShowBottomLine
        {
            get { return this._showBottomLine; }
            set
            {
                this._showBottomLine = value;
                if (this.IsHandleCreated)
                {
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// 왼쪽 라인 표시여부를 얻거나 설정합니다.
        /// </summary>
        public bool ShowLeftLine
        {
            get { return this._showLeftLine; }
            set
            {
                this._showLeftLine = value;
                if (this.IsHandleCreated)
                {
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// 오른쪽 라인 표시여부를 얻거나 설정합니다.
        /// </summary>
        public bool ShowRightLine
        {
            get { return this._showRightLine; }
            set
            {
                this._showRightLine = value;
                if (this.IsHandleCreated)
                {
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// SMS전송 버튼 표시여부를 얻거나 설정합니다.
        /// </summary>
        public bool ShowFuncSMS
        {
            // Read in btnFunc_Click when the menu is built, and by OnSizeChanged to decide whether
            // the check button is shown.
            get { return this._showFuncSMS; }
            set { this._showFuncSMS = value; }
        }

        /// <summary>
        /// 일괄수정 버튼 표시여부를 얻거나 설정합니다.
        /// </summary>
        public bool ShowFuncEdit
        {
            get { return this._showFuncEdit; }
            set { this._showFuncEdit = value; }
        }

        /// <summary>
        /// 일괄삭제 버튼 표시여부를 얻거나 설정합니다.
        /// </summary>
        public bool ShowFuncDelete
        {
            get { return this._showFuncDelete; }
            set { this._showFuncDelete = value; }
        }

        /// <summary>
        /// 추가작업 기능 표시여부를 얻거나 설정합니다.
        /// </summary>
        public bool ShowFuncEtc1
        {
            get { return this._showFuncEtc1; }
            set { this._showFuncEtc1 = value; }
        }

        /// <summary>
        /// 추가작업 기능 표시여부를 얻거나 설정합니다.
        /// </summary>
        public bool ShowFuncEtc2
        {
            get { return this._showFuncEtc2; }
            set { this._showFuncEtc2 = value; }
        }

        /// <summary>
        /// 추가작업1 기능명을 얻거나 설정합니다.
        /// </summary>
        public string FuncEtc1Name 
        {
            // The menu item's own text is the storage, so the name set here is exactly what the
            // batch menu shows.
            get { return this.mnuEtc1.Text; }
            set { this.mnuEtc1.Text = value; }
        }

        /// <summary>
        /// 추가작업2 기능명을 얻거나 설정합니다.
        /// </summary>
        public string FuncEtc2Name
        {
            get { return this.mnuEtc2.Text; }
            set { this.mnuEtc2.Text = value; }
        }

        /// <summary>
        /// 항목설정에 대한 정보를 가져옵니다.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public GridViewColumnAppointer GridViewColumnAppinter
        {
            // Null until SetDataGridView has been called.
            get { return _appointer;}
        }

        /// <summary>
        /// 항목설정 이벤트를 설정합니다.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public EventHandler OnSettingEvent 
        {
            // Write-only: there is no getter, and assigning replaces any earlier handler. The
            // handler is called with null EventArgs, because picSetting_MouseClick forwards nulls.
            set { _settingEvent = value;}
        }

        /// <summary>
        /// 엑셀저장 이벤트를 설정합니다.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public EventHandler OnExcelEvent
        {
            set { _excelEvent = value; }
        }

        /// <summary>
        /// 일괄작업 이벤트를 설정합니다.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public GridBarMultiFuncDelegate OnMutilFuncEvent
        {
            // The handler receives GridBarMultiFuncEventArgs for Checked, Unchecked, each menu
            // function and LoadMore.
            set { _funcEvent = value; }
        }
        #endregion

        /// <summary>
        /// DataGridViewBar클래스의 새 인스턴스를 초기화합니다.
        /// </summary>
        public DataGridViewBar()
        {
            // InitializeComponent must run first, because every line below uses the controls it
            // creates.
            InitializeComponent();

            // User painting with double buffering and all painting in WM_PAINT lets OnPaint draw
            // the border lines without the flicker of a separate erase step.
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);

            // The hover edge images are stacked exactly on the normal ones, so the hover handlers
            // can switch between them just by toggling Visible.
            picLeft_h.Location = picLeft.Location;
            picRight_h.Location = picRight.Location;

            // Style-specific images are chosen only when StyleManager reports it is initialized;
            // otherwise the images from the field initializers stay.
            if (StyleManager.IsInitialize)
            {
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataGridViewBar));

                // "CRM" selects the same images the field initializers already use and "FIT"
                // selects the alternate set. Any other style name leaves the defaults.
                switch (StyleManager.DefaultStyle.Name)
                {
                    case "CRM":
                        picImage.BackgroundImage = Resource.gridbar_back;

                        _imgFunc = Resource.btn_all;
                        _imgFuncOn = Resource.btn_all_on;
                        _imgCheckClose = Resource.check_close;
                        _imgCheckCloseOn = Resource.check_close_on;
                        break;
                    case "FIT":
                        picImage.BackgroundImage = Resource.gridbar_back1;

                        _imgFunc = Resource.btn_all1;
                        _imgFuncOn = Resource.btn_all_on1;
                        _imgCheckClose = Resource.check_close1;
                        _imgCheckCloseOn = Resource.check_close_on1;
                        break;
                }

                // Reapplied because the designer set picFunc's background before the style was
                // known.
                picFunc.BackgroundImage = _imgFunc;
            }
        }

        #region ■ 메서드
        #region -OnPaintBackground(배경을 그립니다.)
        /// <summary>
        /// 배경을 그립니다.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Only passes the call to the base class; the border is drawn separately in OnPaint.
            base.OnPaintBackground(e);
        }
        #endregion

        #region -OnPaint(컨트롤을 그립니다.)
        /// <summary>
        /// 컨트롤을 그립니다.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Width and height are reduced by one so that Right and Bottom name the last visible
            // pixel column and row. For a 597 by 37 bar the lines run from (0,0) to (596,36).
            Rectangle rec = this.ClientRectangle;
            rec.Width -= 1;
            rec.Height -= 1;

            // The pen is disposed at the end of the using block, and each side is drawn only when
            // its flag is set.
            using (Pen pen = new Pen(_clrBounds))
            {
                if (_showTopLine)
                {
                    e.Graphics.DrawLine(pen, rec.X, rec.Y, rec.Right, rec.Y);
                }

                if (_showBottomLine)
                {
                    e.Graphics.DrawLine(pen, rec.X, rec.Bottom, rec.Right, rec.Bottom);
                }

                if (_showLeftLine)
                {
                    e.Graphics.DrawLine(pen, rec.X, rec.Y, rec.X, rec.Bottom);
                }

                if (_showRightLine)
                {
                    e.Graphics.DrawLine(pen, rec.Right, rec.Y, rec.Right, rec.Bottom);
                }
            }
        }
        #endregion

        #region -컨트롤 사이즈 조절 이벤트 처리
        /// <summary>
        /// Buttons are laid out right to left from an 8-pixel right margin. With the designer's
        /// sizes and Width 597, sx starts at 589 and picSetting goes to 571 (sx 566), then picExcel
        /// to 548 (sx 543). With any batch function enabled, picCheck goes to 525 (sx 515) and
        /// picFunc, 80 wide, to 435. A hidden button takes no space, so the buttons to its left
        /// move right.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            int sx = this.Width - 8;

            //----------------------------------
            // 우측에서 부터의 여백.
            //----------------------------------
            this.picSetting.Visible = this._showSettings;
            if (this._showSettings)
            {
                sx -= this.picSetting.Width;
                this.picSetting.Left = sx;
                sx -= 5;
            }

            this.picExcel.Visible = this._showExcel;
            if (this._showExcel)
            {
                sx -= this.picExcel.Width;
                this.picExcel.Left = sx;
                sx -= 5;
            }

            // picFunc is only positioned here; its visibility follows check mode, which
            // btnCheck_Click sets.
            if (this._showFuncDelete || this._showFuncEdit || this._showFuncSMS || this._showFuncEtc1 || this._showFuncEtc2)
            {
                this.picCheck.Visible = true;
                sx -= this.picCheck.Width;
                this.picCheck.Left = sx;
                sx -= 10;

                sx -= this.picFunc.Width;
                this.picFunc.Left = sx;
            }
            else
            {
                this.picCheck.Visible = false;
            }

            // The chained assignment gives the badge and both normal edge images the same
            // visibility.
            this.lblCount.Visible = this.picLeft.Visible = this.picRight.Visible = this._showCount;

            // The border lines depend on the size, so a repaint is requested before the base class
            // raises SizeChanged.
            this.Invalidate();

            base.OnSizeChanged(e);
        }
        #endregion
        #region -항목설정 버튼 처리(btnSetting_Click)
        /// <summary>
        /// 항목설정 버튼 처리.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            // With no handler assigned, the user sees a message box instead of an exception.
            if (_settingEvent == null)
            {
                MessageBox.Show("GridView 항목설정 이벤트가 설정되어있지 않습니다. ", "항목설정");
                return;
            }
            _settingEvent(this, e);
        }
        #endregion

        #region -엑셀저장 버튼 처리(btnExcel_Click)
        /// <summary>
        /// 엑셀저장 버튼 처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExcel_Click(object sender, EventArgs e)
        {
            if (_excelEvent == null)
            {
                MessageBox.Show("GridView 엑셀저장 이벤트가 설정되어있지 않습니다. ", "엑셀저장");
                return;
            }
            _excelEvent(this, e);
        }
        #endregion

        /// <summary>
        /// Toggles check mode, which is recorded in picCheck.Tag: null or empty means off, "1"
        /// means on. Turning it on shows the close image and the picFunc button; turning it off
        /// restores the plain check image and hides picFunc. The handler receives Checked or
        /// Unchecked after the state has changed, and with no handler set the state is left as it
        /// was.
        /// </summary>
        private void btnCheck_Click(object sender, EventArgs e)
        {
            if (_funcEvent == null)
            {
                MessageBox.Show("일괄작업 이벤트가 설정되어있지 않습니다. ", "항목설정");
                return;
            }

            GridBarMultiFuncEventArgs arg = new GridBarMultiFuncEventArgs();
            if (this.picCheck.Tag == null || this.picCheck.Tag.ToString() == string.Empty)
            {
                arg.MultiFunc = GridBarMultiFunc.Checked;
                this.picCheck.Tag = "1";
                this.picCheck.BackgroundImage = _imgCheckClose;
                this.picFunc.Visible = true;
            }
            else 
            {
                arg.MultiFunc = GridBarMultiFunc.Unchecked;
                this.picCheck.Tag = string.Empty;
                this.picCheck.BackgroundImage = Resource.check;
                this.picFunc.Visible = false;
            }
            _funcEvent(this, arg);
        }

        /// <summary>
        /// Builds the batch menu so that only enabled functions are visible. It shows a message
        /// instead when no handler is set or no function is enabled.
        /// </summary>
        private void btnFunc_Click(object sender, EventArgs e)
        {
            if (_funcEvent == null)
            {
                MessageBox.Show("GridView 다중편집 이벤트가 설정되어있지 않습니다. ", "항목설정");
                return;
            }

            if (!_showFuncSMS && !_showFuncEdit && !_showFuncDelete && !_showFuncEtc1 && !_showFuncEtc2)
            {
                MessageBox.Show("활성화된 다중편집 기능이 없습니다.", "항목설정");
                return;
            }

            // The separator starts hidden and is shown at most once, only when Edit or Delete
            // appears together with SMS, Etc1 or Etc2, so it always divides those two groups.
            separator.Visible = false;
            // h adds up the menu height from a 4-pixel base plus each visible item. With 22-pixel
            // items and a 6-pixel separator, SMS plus Delete gives 4 + 22 + 22 + 6 = 54.
            int h = 4;
            // SMS전송
            if (_showFuncSMS)
            {
                mnuSMS.Visible = true;
                h += mnuSMS.Height;
            }
            else
            {
                mnuSMS.Visible = false;
            }

            //추가작업 (1)
            if (_showFuncEtc1)
            {
                mnuEtc1.Visible = true;
                h += mnuEtc1.Height;
            }
            else
            {
                mnuEtc1.Visible = false;
            }

            //추가작업 (2)
            if (_showFuncEtc2)
            {
                mnuEtc2.Visible = true;
                h += mnuEtc2.Height;
            }
            else
            {
                mnuEtc2.Visible = false;
            }

            // 일괄수정. 
            if (_showFuncEdit)
            {
                mnuEdit.Visible = true;
                h += mnuEdit.Height;
                if (_showFuncSMS || _showFuncEtc1 || _showFuncEtc2)
                {
                    separator.Visible = true;
                    h += separator.Height;
                }
            }
            else
            {
                mnuEdit.Visible = false;
            }


            //일괄삭제
            if (_showFuncDelete)
            {
                mnuDelete.Visible = true;
                h += mnuDelete.Height;
                // Testing separator.Visible keeps the separator height from being added a second
                // time when Edit has already shown it.
                if ((_showFuncSMS || _showFuncEtc1 || _showFuncEtc2) && !separator.Visible)
                {
                    separator.Visible = true;
                    h += separator.Height;
                }
            }
            else
            {
                mnuDelete.Visible = false;
            }

            // The height is set from the sum, so the menu fits only the items made visible above.
            mnuFunc.Height = h;
            // picFunc's Left and Bottom are in its parent's coordinates, so the parent converts
            // them to a screen point 2 pixels below the button.
            mnuFunc.Show(picFunc.Parent.PointToScreen(new Point(picFunc.Left, picFunc.Bottom + 2)));
        }

        /// <summary>
        /// Maps the clicked item to its GridBarMultiFunc value and raises the shared handler.
        /// Unless the handler sets Cancel, it then calls btnCheck_Click to leave check mode. The
        /// menu opens only from picFunc, which is visible only while check mode is on, so that call
        /// turns check mode off and raises a second event with Unchecked.
        /// </summary>
        private void mnuFunc_Click(object sender, EventArgs e)
        {
            GridBarMultiFuncEventArgs arg = new GridBarMultiFuncEventArgs();
            if (mnuSMS.Equals(sender))
            {
                arg.MultiFunc = GridBarMultiFunc.SMS;
            }
            else if (mnuEdit.Equals(sender))
            {
                arg.MultiFunc = GridBarMultiFunc.Edit;
            }
            else if (mnuDelete.Equals(sender))
            {
                //------------------------------
                // 삭제
                //------------------------------
                arg.MultiFunc = GridBarMultiFunc.Delete;
            }
            else if (mnuEtc1.Equals(sender))
            {
                //------------------------------
                // 추가기능(1)
                //------------------------------
                arg.MultiFunc = GridBarMultiFunc.Etc1;
            }
            else if (mnuEtc2.Equals(sender))
            {
                //------------------------------
                // 추가기능(2)
                //------------------------------
                arg.MultiFunc = GridBarMultiFunc.Etc2;
            }

            _funcEvent(this, arg);

            // Cancel lets the handler keep check mode on after the menu action.
            if (!arg.Cancel)
            {
                btnCheck_Click(null, null);
            }
        }

        /// <summary>
        /// MouseEnter and MouseHover both set the highlighted image, so the highlight appears on
        /// entry and is set again on hover; MouseLeave restores the plain image.
        /// </summary>
        private void picSetting_MouseHover(object sender, EventArgs e)
        {
            picSetting.BackgroundImage = Resource.setting_on;
        }

        private void picSetting_MouseLeave(object sender, EventArgs e)
        {
            picSetting.BackgroundImage = Resource.setting;
        }

        private void picSetting_MouseEnter(object sender, EventArgs e)
        {
            picSetting.BackgroundImage = Resource.setting_on;
        }

        private void picExcel_MouseEnter(object sender, EventArgs e)
        {
            picExcel.BackgroundImage = Resource.excel_on;
        }

        private void picExcel_MouseHover(object sender, EventArgs e)
        {
            picExcel.BackgroundImage = Resource.excel_on;
        }

        private void picExcel_MouseLeave(object sender, EventArgs e)
        {
            picExcel.BackgroundImage = Resource.excel;
        }

        /// <summary>
        /// The hover image depends on check mode, tested the same way as in btnCheck_Click: off
        /// shows check_on, on shows the style's close-on image.
        /// </summary>
        private void picCheck_MouseEnter(object sender, EventArgs e)
        {
            if (this.picCheck.Tag == null || this.picCheck.Tag.ToString() == string.Empty)
            {
                picCheck.BackgroundImage = Resource.check_on;   
            }
            else
            {
                picCheck.BackgroundImage = _imgCheckCloseOn;
            }
        }

        private void picCheck_MouseHover(object sender, EventArgs e)
        {
            if (this.picCheck.Tag == null || this.picCheck.Tag.ToString() == string.Empty)
            {
                picCheck.BackgroundImage = Resource.check_on;   
            }
            else
            {
                picCheck.BackgroundImage = _imgCheckCloseOn;
            }
        }

        /// <summary>
        /// Leaving restores the image that matches the current mode, so the button does not keep
        /// its hover look after a toggle.
        /// </summary>
        private void picCheck_MouseLeave(object sender, EventArgs e)
        {
            if (this.picCheck.Tag == null || this.picCheck.Tag.ToString() == string.Empty)
            {
                picCheck.BackgroundImage = Resource.check;
            }
            else
            {
                picCheck.BackgroundImage = _imgCheckClose;
            }
        }

        private void picFunc_MouseEnter(object sender, EventArgs e)
        {
            picFunc.BackgroundImage = _imgFuncOn;
        }

        private void picFunc_MouseHover(object sender, EventArgs e)
        {
            picFunc.BackgroundImage = _imgFuncOn;
        }

        private void picFunc_MouseLeave(object sender, EventArgs e)
        {
            picFunc.BackgroundImage = _imgFunc;
        }

        /// <summary>
        /// The click handlers pass a null sender and null args to the btn methods, which do not
        /// read them; the setting and Excel handlers therefore receive null EventArgs.
        /// </summary>
        private void picFunc_MouseClick(object sender, MouseEventArgs e)
        {
            btnFunc_Click(null, null);
        }

        private void picCheck_MouseClick(object sender, MouseEventArgs e)
        {
            btnCheck_Click(null, null);
        }

        private void picExcel_MouseClick(object sender, MouseEventArgs e)
        {
            btnExcel_Click(null, null);
        }

        private void picSetting_MouseClick(object sender, MouseEventArgs e)
        {
            btnSetting_Click(null, null);
        }


        #region -lblCount MouseHover, MouseLeave, MouseMove 이벤트 처리
        /// <summary>
        /// lblCount.Tag holds the int set by UpdateData: 0 for a plain count, 1 when more rows
        /// exist than are loaded. Anything that sets this Tag must store an int, or the cast
        /// throws. With Tag 1 the badge turns darker and the hover edge images replace the normal
        /// ones.
        /// </summary>
        private void lblCount_MouseHover(object sender, EventArgs e)
        {
            if (lblCount.Tag == null || (int)lblCount.Tag == 0)
            {
                lblCount.BackColor = Color.FromArgb(248, 172, 89);

                picLeft.Visible = picRight.Visible = true;
                picLeft_h.Visible = picRight_h.Visible = false;
            }
            else
            {
                lblCount.BackColor = Color.FromArgb(241, 156, 61);
                picLeft_h.Visible = picRight_h.Visible = true;
                picLeft.Visible = picRight.Visible = false;
            }
        }

        /// <summary>
        /// Leaving always restores the normal colour and edge images, whatever the Tag holds.
        /// </summary>
        private void lblCount_MouseLeave(object sender, EventArgs e)
        {
            lblCount.BackColor = Color.FromArgb(248, 172, 89);
            picLeft.Visible = picRight.Visible = true;
            picLeft_h.Visible = picRight_h.Visible = false;
        }

        /// <summary>
        /// MouseMove repeats the hover logic so the look updates while the pointer moves, without
        /// waiting for MouseHover.
        /// </summary>
        private void lblCount_MouseMove(object sender, MouseEventArgs e)
        {
            if (lblCount.Tag == null || (int)lblCount.Tag == 0)
            {
                lblCount.BackColor = Color.FromArgb(248, 172, 89);
                picLeft.Visible = picRight.Visible = true;
                picLeft_h.Visible = picRight_h.Visible = false;
            }
            else
            {
                lblCount.BackColor = Color.FromArgb(241, 156, 61);
                picLeft_h.Visible = picRight_h.Visible = true;
                picLeft.Visible = picRight.Visible = false;
            }
        }
        #endregion

        #region -lblCount SizeChanged 이벤트 처리
        private void lblCount_SizeChanged(object sender, EventArgs e)
        {
            // Keeps both right edge images flush with the badge as its text, and so its auto-sized
            // width, changes.
            picRight_h.Left = picRight.Left = lblCount.Right;
        }
        #endregion

        #region -lblCount MouseClick 이벤트 처리
        /// <summary>
        /// A click is acted on only when the badge shows more rows (Tag 1) and a handler is set. It
        /// then raises LoadMore without changing the Tag, so the next UpdateData call decides the
        /// new state.
        /// </summary>
        private void lblCount_MouseClick(object sender, MouseEventArgs e)
        {
            if (lblCount.Tag != null && (int)lblCount.Tag == 1)
            {
                if (this._funcEvent != null)
                {
                    GridBarMultiFuncEventArgs arg = new GridBarMultiFuncEventArgs();
                    arg.MultiFunc = GridBarMultiFunc.LoadMore;
                    this._funcEvent(this, arg);
                }
            }
        }
        #endregion

        #region -lblTitle SizeChanged 이벤트 처리
        private void lblTitle_SizeChanged(object sender, EventArgs e)
        {
            // The badge is placed 10 pixels right of the title. The 2-pixel-wide left edge images
            // sit just left of it and the right edge images at its right edge, so the three pieces
            // frame the count.
            this.lblCount.Left = this.lblTitle.Right + 10;

            picLeft_h.Left = picLeft.Left = lblCount.Left - 2;
            picRight_h.Left = picRight.Left = lblCount.Right;
        }
        #endregion
        #region -DataGridView 설정(SetDataGridView)
        /// <summary>
        /// 항목설정에 대한 정보를 설정합니다.
        /// </summary>
        /// <param name="formName">폼의 이름</param>
        /// <param name="gridView">그리드뷰</param>
        public void SetDataGridView(string formName, DataGridView gridView)
        {
            // Each overload that takes a DataGridView passes its arguments on to the four-argument
            // overload.
            SetDataGridView(formName, gridView, string.Empty, null);
        }

        /// <summary>
        /// 항목설정에 대한 정보를 설정합니다.
        /// </summary>
        /// <param name="formName">폼의 이름</param>
        /// <param name="gridView">그리드뷰</param>
        /// <param name="userFields">사용자 필드.(중심이 될 그리드뷰의 필드명을 입력합니다.)</param>
        public void SetDataGridView(string formName, DataGridView gridView , IUserField[] userFields)
        {
            SetDataGridView(formName, gridView, string.Empty, userFields);
        }

        /// <summary>
        /// 항목설정에 대한 정보를 설정합니다.
        /// </summary>
        /// <param name="formName">폼의 이름</param>
        /// <param name="gridView">그리드뷰</param>
        /// <param name="checkColumn">그리드뷰의 checkBox 필드명.</param>
        public void SetDataGridView(string formName, DataGridView gridView, string checkColumn)
        {
            SetDataGridView(formName, gridView, checkColumn, null);
        }

        /// <summary>
        /// 항목설정에 대한 정보를 설정합니다.
        /// </summary>
        /// <param name="formName">폼의 이름</param>
        /// <param name="gridView">그리드뷰</param>
        /// <param name="checkColumn">그리드뷰의 checkBox 필드명.</param>
        /// <param name="userFields">사용자 필드.(중심이 될 그리드뷰의 필드명을 입력합니다.)</param>
        public void SetDataGridView(string formName, DataGridView gridView, string checkColumn, IUserField[] userFields)
        {
            // Stored so that UpdateData can count rows and apply column settings.
            _gridView = gridView;
            // Replaces any earlier settings object with one built from the form name, the grid and
            // the optional user fields.
            _appointer = new GridViewColumnAppointer(formName, gridView, userFields);
        }
        /// <summary>
        /// 항목설정에 대한 정보를 설정합니다.(코드를 통한)
        /// </summary>
        /// <param name="formName">폼의 이름</param>
        /// <param name="gridName">lstCols에서 설정한 그리드뷰의 name속성과 일치한 그리드뷰 이름</param>
        /// <param name="lstCols">항목설정화면에 출력되는 그리드뷰의 목록</param>
        /// <param name="userFields">사용자 필드.(중심이 될 그리드뷰의 필드명을 입력합니다.)</param>
        public void SetDataGridView(string formName, string gridName, System.Collections.Generic.List<ColumnInfo> lstCols, IUserField[] userFields)
        {
            // This overload leaves _gridView untouched, so UpdateData applies column settings, and
            // counts rows, only if a grid was set by another overload.
            _appointer = new GridViewColumnAppointer(formName, gridName, lstCols, userFields);
        }
        #endregion
        #region -UpdateData(데이터갓수 갱신)
        /// <summary>
        /// 행의 갯수를 갱신합니다.
        /// </summary>
        public void UpdateData()
        {
            // Counts the grid's rows, or 0 when there is no grid, and clears the more-rows state.
            // Under a culture that groups thousands with commas, 1568 rows show as " 1,568 ".
            if (_showCount)
            {
                lblCount.Text = string.Format(" {0:N0} ", (this._gridView != null) ? this._gridView.Rows.Count : 0);
                lblCount.Tag = 0;
            }

            // Column settings are applied again on every refresh, but only while the settings
            // button is enabled and both the grid and the settings object exist.
            if (_showSettings && _appointer != null && _gridView != null)
            {
                _appointer.Apply(_gridView);
            }
        }
        #endregion

        /// <summary>
        /// 행의 갯수를 갱신합니다.
        /// </summary>
        /// <param name="count"></param>
        public void UpdateData(int count)
        {
            // count is a total that may exceed the loaded rows. With 100 rows loaded, count 250
            // shows " 250 ▼" and sets Tag 1, so a badge click requests LoadMore; count 100 shows "
            // 100 " with Tag 0. Without a grid there is never an arrow.
            if (_showCount)
            {
                if (this._gridView != null && count > this._gridView.Rows.Count)
                {
                    lblCount.Text = string.Format(" {0:N0} ▼" , count);
                    lblCount.Tag = 1;
                }
                else
                {
                    lblCount.Text = string.Format(" {0:N0} ", count);
                    lblCount.Tag = 0;
                }
            }

            if (_showSettings && _appointer != null && _gridView != null)
            {
                _appointer.Apply(_gridView);
            }
        }
        #endregion
    }
}
