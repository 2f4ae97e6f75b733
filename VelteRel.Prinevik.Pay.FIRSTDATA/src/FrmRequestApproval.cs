/*
 * Runs a modal dialog that takes a card payment or a cash-receipt approval, or the cancellation of
 * either, through the static FDK_MODULE work functions and returns the outcome in a
 * PayResponseMsg. The caller sets RequestMsg, Type, IsRequestBoth and _fdkModule before showing
 * the form. OnLoad then shows only the panel that Type selects and prefills it from the request
 * message. The request button or F3 goes through btnOK_Click to one of four validating methods,
 * which set _wait and call the matching Send method. Each Send method creates a work handle, feeds
 * it inputs, executes one terminal command, logs the output fields, and on success builds and
 * prints receipt text and fills the response. It then destroys the handle and closes with OK or
 * Cancel; _wait is shared by all of these and must be cleared before DialogResult is set, or
 * OnClosing blocks the close.
 */
using System;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using Torbebex.Prinevik.Pay;
using Torbebex.Prinevik.Common.WinForms;

namespace VelteRel.Prinevik.Pay.FIRSTDATA
{
	/// <summary>
	/// The designer places a card panel and a cash-receipt panel side by side, but each run shows
	/// only one of them, chosen from _type, and narrows the form so the other one is out of view.
	/// </summary>
	public class FrmRequestApproval : System.Windows.Forms.Form
	{
		/// <summary>
		/// This designer container stays null, because InitializeComponent never adds anything to
		/// it; Dispose checks for null before disposing it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The designer gives this button DialogResult.Cancel, so a click closes the modal form
        /// with Cancel, and OnClosing then clears IsSuccess.
        /// </summary>
        protected Torbebex.Prinevik.Common.WinForms.ButtonEx btnClose;
        /// <summary>
        /// Holds the cash-receipt inputs. It is shown for RequestCashMsg and CancelCashMsg, and
        /// OnLoad moves it from x=431 to (12, 30) so it sits where the card panel would be.
        /// </summary>
        private Torbebex.Prinevik.Common.WinForms.RoundPanel pnlCashRequest;
        /// <summary>
        /// Shown only for CancelCashMsg; the original approval number and date entered here go to
        /// the terminal as the original transaction to cancel.
        /// </summary>
        private System.Windows.Forms.Panel pnlCashCancel;
        /// <summary>
        /// OnLoad prefills this from _msg.Reserved2. CancelCashReceipt rejects text shorter than 8
        /// characters, and SendCancelCashMessage sends it trimmed.
        /// </summary>
        private Torbebex.Prinevik.Common.WinForms.TextBoxEx txtCashCancelNo;
        /// <summary>
        /// Its Value is sent as an eight-digit year-month-day string, and its Text is printed on
        /// the cancellation receipt; OnLoad sets it from _msg.PayDate when that is not empty.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dtpCashCancelDate;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label21;
        /// <summary>
        /// Hint label; OnLoad moves it to one of two heights depending on whether this is a request
        /// or a cancellation.
        /// </summary>
        private System.Windows.Forms.Label lblCashInfo;
        /// <summary>
        /// When checked, both cash Send methods send Transaction Type "01" and pick the matching
        /// receipt header.
        /// </summary>
        private System.Windows.Forms.RadioButton radCompany;
        /// <summary>
        /// This is the default choice, and ResetControls checks it again; it maps to Transaction
        /// Type "00".
        /// </summary>
        private System.Windows.Forms.RadioButton radUser;
        private System.Windows.Forms.Label label16;
        /// <summary>
        /// Displays CashPrice plus CashVATPrice from _msg. The cash methods only test it for zero,
        /// because the amounts actually sent come from the message fields.
        /// </summary>
        private Torbebex.Prinevik.Common.WinForms.TextBoxEx txtCashPrice;
        private System.Windows.Forms.Label label19;
        /// <summary>
        /// OnLoad sets its caption per request type; F3 reaches the same click handler through
        /// OnKeyDown.
        /// </summary>
        protected Torbebex.Prinevik.Common.WinForms.ButtonEx btnOK;
        /// <summary>
        /// OnLoad rebuilds this text from a card or cash prefix plus an approval or cancellation
        /// suffix.
        /// </summary>
        private System.Windows.Forms.Label lblTitle;
        /// <summary>
        /// Holds the card inputs; it is shown for RequestCardMsg and CancelCardMsg.
        /// </summary>
        private RoundPanel pnlCardRequest;
        private Label label1;
        /// <summary>
        /// Shown only for CancelCardMsg; holds the original approval number and date used by
        /// SendCancelCardMessage.
        /// </summary>
        private System.Windows.Forms.Panel pnlCardCancel;
        /// <summary>
        /// OnLoad prefills this from _msg.Reserved2. CancelPayForCard requires at least 8
        /// characters, and the value is sent trimmed as the Original Authorization Number.
        /// </summary>
        private Torbebex.Prinevik.Common.WinForms.TextBoxEx txtCancelNo;
        /// <summary>
        /// Its Value is sent as an eight-digit year-month-day string, and its Text appears on the
        /// cancellation receipt; OnLoad sets it from _msg.PayDate when that is not empty.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dtpCancelDate;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label13;
        /// <summary>
        /// Installment months. The Send methods parse this text as an integer, and only a value
        /// above 1 is passed to the terminal, so 0 and 1 both mean lump sum. Non-numeric text
        /// throws inside the Send method's try block and ends in the failure path.
        /// </summary>
        private Torbebex.Prinevik.Common.WinForms.TextBoxEx txtMonthly;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Displays CardPrice plus CardVATPrice from _msg. The card methods only test it for zero,
        /// while the amounts sent come from the message, and its Text is printed on the receipt.
        /// </summary>
        private Torbebex.Prinevik.Common.WinForms.TextBoxEx txtPrice;
        /// <summary>
        /// Third cash option; when neither radUser nor radCompany is checked, the cash methods send
        /// Transaction Type "99" and use the matching header.
        /// </summary>
        private RadioButton radioButton1;
        /// <summary>
        /// Starts hidden, and nothing in this form makes it visible; its txtRetMsg still serves as
        /// a text holder for result messages.
        /// </summary>
        private Panel pnlMsg;
        private Label label7;
        /// <summary>
        /// Three of the four Send methods use this as the place where the final dialog text is
        /// built; its contents are then shown in a MessageBox.
        /// </summary>
        private TextBoxEx txtRetMsg;

        /// <summary>
        /// Registered in the constructor with txtPrice, txtMonthly and txtCancelNo; ResetControls
        /// calls its ResetControl before refilling the card amount.
        /// </summary>
        private ControlKeyHandler    _khCard          = new ControlKeyHandler();
        /// <summary>
        /// Registered in the constructor with txtCashPrice and txtCashCancelNo only; ResetControls
        /// resets it before refilling the cash amount.
        /// </summary>
        private ControlKeyHandler    _khCash    	  = new ControlKeyHandler();
		/// <summary>
		/// The request message. The RequestMsg setter replaces it; the code reads amounts,
		/// BusinessNo, Reserved1 to Reserved3, PayDate and receipt text from it. It also writes
		/// EntryMode, absolute amounts on cancellation, and ReceiptMsgContent in both-mode.
		/// </summary>
		private Torbebex.Prinevik.Pay.PayRequestMsg  _msg           = new PayRequestMsg();
        /// <summary>
        /// Starts with IsSuccess false and only becomes true inside a Send method's success branch;
        /// any cancel or failure path sets it back to false.
        /// </summary>
        private Torbebex.Prinevik.Pay.PayResponseMsg _res_msg       = new PayResponseMsg();

        /// <summary>
        /// Only its PrintReceipt method is used; the work functions are called statically on
        /// FDK_MODULE. If it is still null when a receipt is printed, the NullReferenceException is
        /// caught and the method takes its failure path.
        /// </summary>
        public FDK_MODULE _fdkModule;   // 전자결제 기기

        /// <summary>
        /// Set true by a validating method once its input checks pass, and set false by the Send
        /// method just before it sets DialogResult. While it is true, btnOK_Click returns at once
        /// and OnClosing cancels any close.
        /// </summary>
        private bool                      _wait           = false;
        /// <summary>
        /// Defaults to a card approval. It selects the panel and captions in OnLoad, the focus in
        /// OnShown and the method that btnOK_Click calls.
        /// </summary>
        private Torbebex.Prinevik.Pay.RequestType   _type           = RequestType.RequestCardMsg;
        /// <summary>
        /// Used only by SendRequestCardMessage: when true, that method skips printing and appends
        /// the card section to _msg.ReceiptMsgContent instead.
        /// </summary>
        private bool _bRequestBoth = false;
        #region " 컴포넌트 디자이너에서 생성한 코드 "

		/// <summary>
		/// Disposes the designer container only on an explicit dispose and then lets the base form
		/// release its controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout: the card panel sits at x=12 and the cash panel at x=431 in a 770-pixel
		/// client area, with the tall request button and the close button between them. KeyPreview
		/// is on, so OnKeyDown sees F3 and Alt+C even while a text box has focus.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmRequestApproval));
            this.btnClose = new Torbebex.Prinevik.Common.WinForms.ButtonEx();
            this.pnlCashRequest = new Torbebex.Prinevik.Common.WinForms.RoundPanel();
            this.pnlCashCancel = new System.Windows.Forms.Panel();
            this.txtCashCancelNo = new Torbebex.Prinevik.Common.WinForms.TextBoxEx();
            this.dtpCashCancelDate = new System.Windows.Forms.DateTimePicker();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.lblCashInfo = new System.Windows.Forms.Label();
            this.radCompany = new System.Windows.Forms.RadioButton();
            this.radUser = new System.Windows.Forms.RadioButton();
            this.label16 = new System.Windows.Forms.Label();
            this.txtCashPrice = new Torbebex.Prinevik.Common.WinForms.TextBoxEx();
            this.label19 = new System.Windows.Forms.Label();
            this.btnOK = new Torbebex.Prinevik.Common.WinForms.ButtonEx();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pnlCardRequest = new Torbebex.Prinevik.Common.WinForms.RoundPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlCardCancel = new System.Windows.Forms.Panel();
            this.txtCancelNo = new Torbebex.Prinevik.Common.WinForms.TextBoxEx();
            this.dtpCancelDate = new System.Windows.Forms.DateTimePicker();
            this.label8 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.txtMonthly = new Torbebex.Prinevik.Common.WinForms.TextBoxEx();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtPrice = new Torbebex.Prinevik.Common.WinForms.TextBoxEx();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.pnlMsg = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.txtRetMsg = new Torbebex.Prinevik.Common.WinForms.TextBoxEx();
            this.pnlCashRequest.SuspendLayout();
            this.pnlCashCancel.SuspendLayout();
            this.pnlCardRequest.SuspendLayout();
            this.pnlCardCancel.SuspendLayout();
            this.pnlMsg.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.ButtonText = "닫기";
            this.btnClose.CornerRadius = 2;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Font = new System.Drawing.Font("굴림체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btnClose.Image = ((System.Drawing.Image)(resources.GetObject("btnClose.Image")));
            this.btnClose.ImageSize = new System.Drawing.Size(18, 22);
            this.btnClose.Location = new System.Drawing.Point(345, 173);
            this.btnClose.Name = "btnClose";
            this.btnClose.ShortCut = "&C";
            this.btnClose.Size = new System.Drawing.Size(81, 29);
            this.btnClose.TabIndex = 1;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pnlCashRequest
            // 
            this.pnlCashRequest.Controls.Add(this.radioButton1);
            this.pnlCashRequest.Controls.Add(this.pnlCashCancel);
            this.pnlCashRequest.Controls.Add(this.lblCashInfo);
            this.pnlCashRequest.Controls.Add(this.radCompany);
            this.pnlCashRequest.Controls.Add(this.radUser);
            this.pnlCashRequest.Controls.Add(this.label16);
            this.pnlCashRequest.Controls.Add(this.txtCashPrice);
            this.pnlCashRequest.Controls.Add(this.label19);
            this.pnlCashRequest.Location = new System.Drawing.Point(431, 30);
            this.pnlCashRequest.Name = "pnlCashRequest";
            this.pnlCashRequest.Size = new System.Drawing.Size(327, 172);
            this.pnlCashRequest.TabIndex = 219;
            // 
            // pnlCashCancel
            // 
            this.pnlCashCancel.BackColor = System.Drawing.Color.White;
            this.pnlCashCancel.Controls.Add(this.txtCashCancelNo);
            this.pnlCashCancel.Controls.Add(this.dtpCashCancelDate);
            this.pnlCashCancel.Controls.Add(this.label22);
            this.pnlCashCancel.Controls.Add(this.label21);
            this.pnlCashCancel.Location = new System.Drawing.Point(11, 67);
            this.pnlCashCancel.Name = "pnlCashCancel";
            this.pnlCashCancel.Size = new System.Drawing.Size(264, 55);
            this.pnlCashCancel.TabIndex = 219;
            // 
            // txtCashCancelNo
            // 
            this.txtCashCancelNo.AllowNegativeNumber = false;
            this.txtCashCancelNo.BackColor = System.Drawing.SystemColors.Window;
            this.txtCashCancelNo.FocusBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.txtCashCancelNo.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCashCancelNo.ForeColor = System.Drawing.Color.Black;
            this.txtCashCancelNo.Location = new System.Drawing.Point(87, 3);
            this.txtCashCancelNo.MaxLength = 2048;
            this.txtCashCancelNo.Name = "txtCashCancelNo";
            this.txtCashCancelNo.Size = new System.Drawing.Size(92, 26);
            this.txtCashCancelNo.TabIndex = 216;
            this.txtCashCancelNo.TextBoxType = Torbebex.Prinevik.Common.WinForms.TextBoxType.Numeric;
            this.txtCashCancelNo.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // dtpCashCancelDate
            // 
            this.dtpCashCancelDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpCashCancelDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpCashCancelDate.Location = new System.Drawing.Point(87, 32);
            this.dtpCashCancelDate.Name = "dtpCashCancelDate";
            this.dtpCashCancelDate.Size = new System.Drawing.Size(92, 22);
            this.dtpCashCancelDate.TabIndex = 218;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.BackColor = System.Drawing.Color.White;
            this.label22.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label22.Image = ((System.Drawing.Image)(resources.GetObject("label22.Image")));
            this.label22.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label22.Location = new System.Drawing.Point(4, 9);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(72, 12);
            this.label22.TabIndex = 215;
            this.label22.Text = "   승인번호";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.BackColor = System.Drawing.Color.White;
            this.label21.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label21.Image = ((System.Drawing.Image)(resources.GetObject("label21.Image")));
            this.label21.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label21.Location = new System.Drawing.Point(4, 37);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(72, 12);
            this.label21.TabIndex = 217;
            this.label21.Text = "   승인일자";
            // 
            // lblCashInfo
            // 
            this.lblCashInfo.BackColor = System.Drawing.Color.White;
            this.lblCashInfo.Location = new System.Drawing.Point(8, 131);
            this.lblCashInfo.Name = "lblCashInfo";
            this.lblCashInfo.Size = new System.Drawing.Size(293, 30);
            this.lblCashInfo.TabIndex = 215;
            this.lblCashInfo.Text = "※ 신분확인번호 : 주민번호, 휴대폰번호, 사업자번호, 현금영수증카드번호 중 입력하세요. ('-' 없이 입력)";
            // 
            // radCompany
            // 
            this.radCompany.AutoSize = true;
            this.radCompany.BackColor = System.Drawing.Color.White;
            this.radCompany.Location = new System.Drawing.Point(177, 12);
            this.radCompany.Name = "radCompany";
            this.radCompany.Size = new System.Drawing.Size(71, 16);
            this.radCompany.TabIndex = 214;
            this.radCompany.Text = "지출증빙";
            this.radCompany.UseVisualStyleBackColor = false;
            // 
            // radUser
            // 
            this.radUser.AutoSize = true;
            this.radUser.BackColor = System.Drawing.Color.White;
            this.radUser.Checked = true;
            this.radUser.Location = new System.Drawing.Point(98, 12);
            this.radUser.Name = "radUser";
            this.radUser.Size = new System.Drawing.Size(71, 16);
            this.radUser.TabIndex = 213;
            this.radUser.TabStop = true;
            this.radUser.Text = "소득공제";
            this.radUser.UseVisualStyleBackColor = false;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.BackColor = System.Drawing.Color.White;
            this.label16.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label16.Image = ((System.Drawing.Image)(resources.GetObject("label16.Image")));
            this.label16.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label16.Location = new System.Drawing.Point(15, 47);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(72, 12);
            this.label16.TabIndex = 209;
            this.label16.Text = "   결제금액";
            // 
            // txtCashPrice
            // 
            this.txtCashPrice.AllowNegativeNumber = false;
            this.txtCashPrice.BackColor = System.Drawing.SystemColors.Window;
            this.txtCashPrice.FocusBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.txtCashPrice.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCashPrice.ForeColor = System.Drawing.Color.Blue;
            this.txtCashPrice.Location = new System.Drawing.Point(98, 40);
            this.txtCashPrice.MaxLength = 20;
            this.txtCashPrice.Name = "txtCashPrice";
            this.txtCashPrice.Size = new System.Drawing.Size(92, 26);
            this.txtCashPrice.TabIndex = 208;
            this.txtCashPrice.Text = "0";
            this.txtCashPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCashPrice.TextBoxType = TextBoxType.NumberComma;
            this.txtCashPrice.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.BackColor = System.Drawing.Color.White;
            this.label19.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label19.Image = ((System.Drawing.Image)(resources.GetObject("label19.Image")));
            this.label19.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label19.Location = new System.Drawing.Point(15, 14);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(72, 12);
            this.label19.TabIndex = 203;
            this.label19.Text = "   인증종류";
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.ButtonText = "요 청";
            this.btnOK.CornerRadius = 2;
            this.btnOK.Font = new System.Drawing.Font("굴림체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btnOK.ImageSize = new System.Drawing.Size(18, 18);
            this.btnOK.Location = new System.Drawing.Point(345, 30);
            this.btnOK.Name = "btnOK";
            this.btnOK.ShortCut = "F3";
            this.btnOK.Size = new System.Drawing.Size(81, 137);
            this.btnOK.TabIndex = 221;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(16)))), ((int)(((byte)(100)))));
            this.lblTitle.Image = ((System.Drawing.Image)(resources.GetObject("lblTitle.Image")));
            this.lblTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTitle.Location = new System.Drawing.Point(10, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lblTitle.Size = new System.Drawing.Size(203, 18);
            this.lblTitle.TabIndex = 220;
            this.lblTitle.Text = "    신용카드 승인요청 정보";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlCardRequest
            // 
            this.pnlCardRequest.Controls.Add(this.label1);
            this.pnlCardRequest.Controls.Add(this.pnlCardCancel);
            this.pnlCardRequest.Controls.Add(this.txtMonthly);
            this.pnlCardRequest.Controls.Add(this.label6);
            this.pnlCardRequest.Controls.Add(this.label5);
            this.pnlCardRequest.Controls.Add(this.txtPrice);
            this.pnlCardRequest.Location = new System.Drawing.Point(12, 30);
            this.pnlCardRequest.Name = "pnlCardRequest";
            this.pnlCardRequest.Size = new System.Drawing.Size(327, 172);
            this.pnlCardRequest.TabIndex = 218;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(158, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(93, 12);
            this.label1.TabIndex = 216;
            this.label1.Text = "개월 (0: 일시불)";
            // 
            // pnlCardCancel
            // 
            this.pnlCardCancel.BackColor = System.Drawing.Color.White;
            this.pnlCardCancel.Controls.Add(this.txtCancelNo);
            this.pnlCardCancel.Controls.Add(this.dtpCancelDate);
            this.pnlCardCancel.Controls.Add(this.label8);
            this.pnlCardCancel.Controls.Add(this.label13);
            this.pnlCardCancel.Location = new System.Drawing.Point(10, 68);
            this.pnlCardCancel.Name = "pnlCardCancel";
            this.pnlCardCancel.Size = new System.Drawing.Size(265, 58);
            this.pnlCardCancel.TabIndex = 215;
            // 
            // txtCancelNo
            // 
            this.txtCancelNo.AllowNegativeNumber = false;
            this.txtCancelNo.BackColor = System.Drawing.SystemColors.Window;
            this.txtCancelNo.FocusBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.txtCancelNo.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCancelNo.ForeColor = System.Drawing.Color.Black;
            this.txtCancelNo.Location = new System.Drawing.Point(88, 2);
            this.txtCancelNo.MaxLength = 2048;
            this.txtCancelNo.Name = "txtCancelNo";
            this.txtCancelNo.Size = new System.Drawing.Size(103, 26);
            this.txtCancelNo.TabIndex = 211;
            this.txtCancelNo.TextBoxType = Torbebex.Prinevik.Common.WinForms.TextBoxType.Numeric;
            this.txtCancelNo.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // dtpCancelDate
            // 
            this.dtpCancelDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpCancelDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpCancelDate.Location = new System.Drawing.Point(88, 32);
            this.dtpCancelDate.Name = "dtpCancelDate";
            this.dtpCancelDate.Size = new System.Drawing.Size(103, 22);
            this.dtpCancelDate.TabIndex = 214;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.White;
            this.label8.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label8.Image = ((System.Drawing.Image)(resources.GetObject("label8.Image")));
            this.label8.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label8.Location = new System.Drawing.Point(5, 9);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(72, 12);
            this.label8.TabIndex = 210;
            this.label8.Text = "   승인번호";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = System.Drawing.Color.White;
            this.label13.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label13.Image = ((System.Drawing.Image)(resources.GetObject("label13.Image")));
            this.label13.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label13.Location = new System.Drawing.Point(5, 38);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(72, 12);
            this.label13.TabIndex = 213;
            this.label13.Text = "   승인일자";
            // 
            // txtMonthly
            // 
            this.txtMonthly.AllowNegativeNumber = false;
            this.txtMonthly.BackColor = System.Drawing.SystemColors.Window;
            this.txtMonthly.FocusBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.txtMonthly.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMonthly.ForeColor = System.Drawing.Color.Black;
            this.txtMonthly.Location = new System.Drawing.Point(98, 40);
            this.txtMonthly.MaxLength = 2048;
            this.txtMonthly.Name = "txtMonthly";
            this.txtMonthly.Size = new System.Drawing.Size(57, 26);
            this.txtMonthly.TabIndex = 211;
            this.txtMonthly.Text = "0";
            this.txtMonthly.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtMonthly.TextBoxType = Torbebex.Prinevik.Common.WinForms.TextBoxType.Numeric;
            this.txtMonthly.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.White;
            this.label6.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label6.Image = ((System.Drawing.Image)(resources.GetObject("label6.Image")));
            this.label6.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label6.Location = new System.Drawing.Point(15, 47);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 12);
            this.label6.TabIndex = 210;
            this.label6.Text = "   할부개월";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.White;
            this.label5.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label5.Image = ((System.Drawing.Image)(resources.GetObject("label5.Image")));
            this.label5.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label5.Location = new System.Drawing.Point(15, 17);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(72, 12);
            this.label5.TabIndex = 209;
            this.label5.Text = "   결제금액";
            // 
            // txtPrice
            // 
            this.txtPrice.AllowNegativeNumber = false;
            this.txtPrice.BackColor = System.Drawing.SystemColors.Window;
            this.txtPrice.FocusBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.txtPrice.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPrice.ForeColor = System.Drawing.Color.Blue;
            this.txtPrice.Location = new System.Drawing.Point(98, 10);
            this.txtPrice.MaxLength = 20;
            this.txtPrice.Name = "txtPrice";
            this.txtPrice.Size = new System.Drawing.Size(104, 26);
            this.txtPrice.TabIndex = 208;
            this.txtPrice.Text = "0";
            this.txtPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtPrice.TextBoxType = TextBoxType.NumberComma;
            this.txtPrice.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.BackColor = System.Drawing.Color.White;
            this.radioButton1.Location = new System.Drawing.Point(253, 12);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(71, 16);
            this.radioButton1.TabIndex = 220;
            this.radioButton1.Text = "자진발급";
            this.radioButton1.UseVisualStyleBackColor = false;
            // 
            // pnlMsg
            // 
            this.pnlMsg.Controls.Add(this.label7);
            this.pnlMsg.Controls.Add(this.txtRetMsg);
            this.pnlMsg.Location = new System.Drawing.Point(12, 218);
            this.pnlMsg.Name = "pnlMsg";
            this.pnlMsg.Size = new System.Drawing.Size(417, 145);
            this.pnlMsg.TabIndex = 222;
            this.pnlMsg.Visible = false;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(16)))), ((int)(((byte)(100)))));
            this.label7.Image = ((System.Drawing.Image)(resources.GetObject("label7.Image")));
            this.label7.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label7.Location = new System.Drawing.Point(-1, -3);
            this.label7.Name = "label7";
            this.label7.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.label7.Size = new System.Drawing.Size(186, 18);
            this.label7.TabIndex = 203;
            this.label7.Text = "    요청 결과";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtRetMsg
            // 
            this.txtRetMsg.AllowNegativeNumber = false;
            this.txtRetMsg.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(251)))));
            this.txtRetMsg.FocusBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.txtRetMsg.Font = new System.Drawing.Font("굴림체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.txtRetMsg.Location = new System.Drawing.Point(1, 18);
            this.txtRetMsg.MaxLength = 2048;
            this.txtRetMsg.Multiline = true;
            this.txtRetMsg.Name = "txtRetMsg";
            this.txtRetMsg.ReadOnly = true;
            this.txtRetMsg.Size = new System.Drawing.Size(413, 93);
            this.txtRetMsg.TabIndex = 214;
            this.txtRetMsg.TextBoxType = Torbebex.Prinevik.Common.WinForms.TextBoxType.None;
            this.txtRetMsg.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // FrmRequestApproval
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(233)))), ((int)(((byte)(241)))));
            this.ClientSize = new System.Drawing.Size(770, 215);
            this.Controls.Add(this.pnlMsg);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.pnlCashRequest);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.pnlCardRequest);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmRequestApproval";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "신용카드 승인";
            this.pnlCashRequest.ResumeLayout(false);
            this.pnlCashRequest.PerformLayout();
            this.pnlCashCancel.ResumeLayout(false);
            this.pnlCashCancel.PerformLayout();
            this.pnlCardRequest.ResumeLayout(false);
            this.pnlCardRequest.PerformLayout();
            this.pnlCardCancel.ResumeLayout(false);
            this.pnlCardCancel.PerformLayout();
            this.pnlMsg.ResumeLayout(false);
            this.pnlMsg.PerformLayout();
            this.ResumeLayout(false);

		}

		#endregion
        /// <summary>
        /// 승인/승인취소 요청 전문
        /// </summary>
        public Torbebex.Prinevik.Pay.PayRequestMsg RequestMsg
        {
            // This replaces the whole message reference. Set it before the form loads, because
            // OnLoad and ResetControls read the prefill values and amounts from it.
            set { _msg = value; }
        }
        /// <summary>
        /// 승인/승인취소 수신 응답
        /// </summary>
        public Torbebex.Prinevik.Pay.PayResponseMsg ResponseMsg
        {
            // Read this after the dialog closes: IsSuccess is true only if a Send method reached
            // its success branch, and ApprovalNo, ApprovalInfo and ReceiptPaper are filled only
            // then.
            get { return _res_msg; }
            // Replacing this object discards the IsSuccess false that the constructor set, so a
            // replacement should start in a failed state.
            set { _res_msg = value; }
        }
        /// <summary>
        /// 승인/승일취소 요청 유형
        /// </summary>
        public Torbebex.Prinevik.Pay.RequestType Type
        {
            // One of four RequestType values drives the dialog; any other value shows the cash
            // panel and makes the request button do nothing.
            get { return _type; }
            // Set this before ShowDialog, because OnLoad reads it once to build the layout.
            set { _type = value; }
        }
        /// <summary>
        /// True makes a successful card approval keep its receipt section in the request message
        /// instead of printing it; no other request type reads it.
        /// </summary>
        public bool IsRequestBoth
        {
            // Returns the flag exactly as set; no code here changes it.
            get { return _bRequestBoth; }
            set { _bRequestBoth = value; }
        }
        #region " Constructors "

        /// <summary>
        /// Default Constructor
        /// </summary>
        public FrmRequestApproval()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
            // 화면엔디오 시 키 처리방식 결정
            _khCard.AddControl(txtPrice);
            // Each handler gets only the text boxes of its own panel, so the card and cash inputs
            // are reset separately in ResetControls.
            _khCard.AddControl(txtMonthly);
            _khCard.AddControl(txtCancelNo);
            _khCash.AddControl(txtCashPrice);
            _khCash.AddControl(txtCashCancelNo);

            // The result starts as a failure, so closing the dialog before any successful request
            // reports no success.
            _res_msg.IsSuccess = false;
        }

        /// <summary>
        /// 폼 Load 이벤트
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // 444 pixels cuts the 770-pixel designer width down to the left panel plus the buttons
            // at x=345 to 426, which hides whatever sits at x=431.
            this.Width = 444;
            // Runs before the type branches, so the displayed amounts come from _msg, the cash
            // option falls back to radUser and EntryMode becomes "K".
            ResetControls();
            if (_type == RequestType.RequestCardMsg ||
                _type == RequestType.CancelCardMsg )
            {   // 카드 승인요청/승인취소

                this.Text = "신용카드 승인";
                lblTitle.Text = "    신용카드";
                pnlCardRequest.Visible = true;
                pnlCashRequest.Visible = false;
                // The card panel is already here in the designer; setting it again keeps both
                // branches symmetric.
                pnlCardRequest.Location = new Point(12, 30);

                if (_type == RequestType.CancelCardMsg)
                {
                    pnlCardCancel.Visible = true;
                    // For a card cancellation, Reserved2 carries the original approval number into
                    // the cancel panel.
                    txtCancelNo.Text = _msg.Reserved2;
                    // Reserved3 holds the installment months of the original sale; an empty string
                    // becomes "0", meaning lump sum, while "3" is shown as 3.
                    txtMonthly.Text = (_msg.Reserved3 != "") ? _msg.Reserved3 : "0";   // 할부 개월
                }
                else
                {
                    pnlCardCancel.Visible = false;
                    // A new card approval always starts at 0 months, which the Send method treats
                    // as lump sum.
                    txtMonthly.Text = "0";
                }
            }
            else
            {
                // 현금영수증 승인요청/승인취소
                this.Text = "현금영수증 승인";
                lblTitle.Text = "    현금영수증";
                pnlCashRequest.Visible = true;
                pnlCardRequest.Visible = false;
                // Moves the cash panel from x=431 into the narrowed 444-pixel form.
                pnlCashRequest.Location = new Point(12, 30);

                if (_type == RequestType.CancelCashMsg)
                {
                    pnlCashCancel.Visible = true;
                    // For a cash cancellation, Reserved2 carries the original approval number; the
                    // cash path has no installment field to prefill.
                    txtCashCancelNo.Text = _msg.Reserved2;
                }
                else
                {
                    pnlCashCancel.Visible = false;
                }
            }

            // Cancellation types append a cancel suffix to the captions that the branch above set,
            // so this step must come after that branch.
            if (_type == RequestType.CancelCardMsg ||
                _type == RequestType.CancelCashMsg  )
            {
                this.Text += " 취소";
                lblTitle.Text += " 승인취소 정보";
                btnOK.ButtonText = "승인취소";
                // Moves the hint to y=178, beyond the 172-pixel height the designer gives
                // pnlCashRequest; a request puts it at y=120, below the amount row.
                lblCashInfo.Location = new Point(8, 178);

                if (_type == RequestType.CancelCardMsg &&
                    _msg.PayDate != "")
                {
                    // Assigning PayDate to the picker's Text makes the picker parse it, so PayDate
                    // must be in a date form the picker accepts; an empty PayDate leaves the
                    // picker at its default.
                    dtpCancelDate.Text = _msg.PayDate;
                }
                else if (_type == RequestType.CancelCashMsg &&
                    _msg.PayDate != "")
                {
                    // Same prefill for the cash picker; only the branch that matches the
                    // cancellation type runs.
                    dtpCashCancelDate.Text = _msg.PayDate;
                }
            }
            else
            {
                // For approvals there is no cancel panel, so the hint sits directly under the
                // amount at y=120.
                lblTitle.Text += " 승인 정보";
                btnOK.ButtonText = "승 인";
                lblCashInfo.Location = new Point(8, 120);
            }
            // The base call comes last, so Load event subscribers see the fully configured layout.
            base.OnLoad(e);
        }
        /// <summary>
        /// 폼이 화면에 Show 이벤트
        /// </summary>
        /// <param name="e"></param>
        protected override void OnShown(EventArgs e)
        {
            // For card types, focus lands on the installment box; for cash types only the panel
            // receives focus.
            if (_type == RequestType.RequestCardMsg ||
                _type == RequestType.CancelCardMsg)
            {
                pnlCardRequest.Focus();
                // The panel is focused first and then txtMonthly, so the months field ends up with
                // the focus.
                txtMonthly.Focus();
            }
            else
            {
                // No text box is focused for cash requests; focus moves to whatever the panel
                // itself passes it to.
                pnlCashRequest.Focus();
            }
            base.OnShown(e);
        }
        /// <summary>
        /// 폼 종료 처리 이벤트
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // FDK 처리중 종료 차단
            if( _wait )
            {
                // A close during a terminal call, for example Alt+F4 while a MessageBox from a
                // Send method is open, is refused until _wait is cleared.
                e.Cancel = true;
            }
            // 종료 버튼/Alt-F4
            if (this.DialogResult == DialogResult.Cancel)
            {
                // Any close that ends with Cancel, whether from the close button, Alt+C or a Send
                // failure, reports failure to the caller. A successful Send sets OK, so its
                // IsSuccess survives.
                _res_msg.IsSuccess = false;
            }
            base.OnClosing(e);
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // F3 calls the click handler directly with null EventArgs, which is harmless because
            // btnOK_Click never reads them.
            if (e.KeyCode == Keys.F3)     // 승인/승인취소
            {
                this.btnOK_Click(btnOK, null);
            }
            else if (e.Alt && e.KeyCode == Keys.C)    // 닫  기
            {
                // On a modal form, setting DialogResult starts the close, which still passes
                // through OnClosing and its _wait check.
                this.DialogResult = DialogResult.Cancel;
            }
            base.OnKeyDown(e);
        }

        #endregion
        #region " Event Handler "
        /// <summary>
        /// 요청 버튼 클릭 이벤트
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Guards against a second click or F3 while a terminal call is running, because each
            // request would otherwise create its own work handle.
            if (_wait) return;  // FDK 수행대기 (취소 요청 차단)

            // Each case calls a validating method whose bool result is ignored here; the Send
            // method it reaches sets DialogResult itself.
            switch (_type)
            {
                case RequestType.RequestCardMsg:  // 요청
                    this.RequestPayForCard();
                    break;
                case RequestType.RequestCashMsg:  // 요청
                    this.RequestCashReceipt();
                    break;
                case RequestType.CancelCardMsg:   // 취소
                    this.CancelPayForCard();
                    break;
                case RequestType.CancelCashMsg:   // 취소
                    this.CancelCashReceipt();
                    break;
            }
        }
        /// <summary>
        /// 닫기 버튼 클릭 이벤트
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            // Same effect as the designer's DialogResult on btnClose; the close then goes through
            // OnClosing.
            this.DialogResult = DialogResult.Cancel;
        }

        #endregion


        #region " 컨트롤 제어 "

        /// <summary>
        /// 입력값을 초기화합니다.
        /// </summary>
        private void ResetControls()
        {
            // The key handler is reset before the price is refilled, so the value set below is not
            // cleared by the reset.
            _khCard.ResetControl();

            // The shown total is net plus VAT, for example 10000 + 1000 = 11000. Because
            // ResetControls runs again after every failure, this also undoes any edit the user
            // made.
            txtPrice.Value = _msg.CardPrice + _msg.CardVATPrice;

            _khCash.ResetControl();

            // Restores the default cash option, which maps to Transaction Type "00".
            radUser.Checked = true;
            txtCashPrice.Value = _msg.CashPrice + _msg.CashVATPrice;
            // Each reset marks the request as keyed in; the validating methods also fill "K" when
            // EntryMode is empty.
            _msg.EntryMode = "K"; // Key-In 입력
        }

        #endregion



        #region " Public "
        /// <summary>
        /// 신용카드 승인요청
        /// </summary>
        /// <returns></returns>
        public bool RequestPayForCard()
        {
            // Only the displayed total is tested for zero; SendRequestCardMessage sends CardPrice
            // and CardVATPrice from the message.
            if (txtPrice.Value == 0)
            {
                MessageBox.Show("결제금액을 입력해 주세요.  ", "승인요청확인", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                txtPrice.Focus();
                return false;
            }
            // An empty months box is rejected here, because SendRequestCardMessage later parses
            // this text to decide lump sum or installment.
            if (txtMonthly.Text == "")
            {
                MessageBox.Show("할부개월을 입력해 주세요.  ", "승인요청확인", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                txtMonthly.Focus();
                return false;
            }

            // Unlike the cash methods, this check compares only with the empty string.
            if (_msg.EntryMode == "") _msg.EntryMode = "K";  // Key-In 입력
            // _wait is raised only after all checks pass, so a rejected input leaves the form
            // usable; the Send method lowers it on both of its outcomes.
            _wait = true;   // FDK 수행대기
            return SendRequestCardMessage(_msg);
        }
        /// <summary>
        /// 신용카드 승인취소요청
        /// </summary>
        /// <returns></returns>
        public bool CancelPayForCard()
        {
            if (txtPrice.Value == 0)
            {
                MessageBox.Show("결제금액을 입력해 주세요.  ", "취소요청확인", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                txtPrice.Focus();
                return false;
            }
            // Only the length is checked: "1234567" is refused, while any eight or more characters
            // are accepted and later sent trimmed.
            if (txtCancelNo.Text.Length < 8)
            {
                MessageBox.Show("승인번호를 정확히 입력해 주세요.  ", "취소요청확인", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                txtCancelNo.Focus();
                return false;
            }
            // The amounts are not checked for sign here, because SendCancelCardMessage makes them
            // absolute before sending.
            _wait = true;   // FDK 수행대기
            return SendCancelCardMessage(_msg);
        }
        /// <summary>
        /// 현금영수증 승인요청
        /// </summary>
        /// <returns></returns>
        public bool RequestCashReceipt()
        {
            // The same zero check as the card request, made against the cash total shown in
            // txtCashPrice.
            if (txtCashPrice.Value == 0)
            {
                MessageBox.Show("결제금액을 입력해 주세요.  ", "승인요청확인", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                txtCashPrice.Focus();
                return false;
            }
            // EntryMode falls back to "K" when it is null or empty.
            if (_msg.EntryMode == null || _msg.EntryMode == "") _msg.EntryMode = "K";  // Key-In 입력

            // Raised after validation and lowered by SendRequestCashMessage before it sets
            // DialogResult.
            _wait = true;   // FDK 수행대기
            return SendRequestCashMessage(_msg);
        }
        /// <summary>
        /// 현금영수증 승인취소요청
        /// </summary>
        /// <returns></returns>
        public bool CancelCashReceipt()
        {
            if (txtCashPrice.Value == 0)
            {
                MessageBox.Show("결제금액을 입력해 주세요.  ", "취소요청확인", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                txtCashPrice.Focus();
                return false;
            }
            // The original cash approval number must have at least 8 characters; the receipt later
            // prints it untrimmed.
            if (txtCashCancelNo.Text.Length < 8)
            {
                MessageBox.Show("승인번호를 정확히 입력해 주세요.  ", "취소요청확인", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                txtCashCancelNo.Focus();
                return false;
            }
            // The same EntryMode fallback as the cash request.
            if (_msg.EntryMode == null || _msg.EntryMode == "") _msg.EntryMode = "K";  // Key-In 입력

            // As in the other validating methods, the Send method is responsible for clearing this
            // flag.
            _wait = true;   // FDK 수행대기
            return SendCancelCashMessage(_msg);
        }

        #endregion

        #region " 전자결제 메시지 요청 "
        /// <summary>
        /// Sends a card approval. Its installment and receipt months come from txtMonthly, while
        /// the amounts and business number come from msg; the success branch writes to the shared
        /// _msg and _res_msg fields. It returns true only when FDK_Execute returns 0 and all of the
        /// post-processing completes without throwing.
        /// </summary>
        public bool SendRequestCardMessage(PayRequestMsg msg)
        {
            string msgText = "";
            
            int h = 0;
            bool success = true;

            // The handle is created outside the try, and both the normal path and the catch path
            // destroy it.
            int fdkWork = FDK_MODULE.FDK_Creat();  // FDK Work 생성

            try
            {
                // Inputs are set by field name on the handle before FDK_Execute; the business
                // number comes straight from the message.
                FDK_MODULE.FDK_Input(fdkWork, "Business Number", msg.BusinessNo); // 사업자번호

                // 할부개월 0 또는 1은 일시불에 해당가 됨. Input에 세팅하지 않음.
                if (!string.IsNullOrEmpty(txtMonthly.Text) && Convert.ToInt32(txtMonthly.Text) > 1)
                {
                    // The months are re-formatted as a plain integer, so " 03" would be sent as
                    // "3"; "0" and "1" skip this input entirely.
                    FDK_MODULE.FDK_Input(fdkWork, "Installment Period", string.Format("{0}", Convert.ToInt32(txtMonthly.Text)));
                }

                // Nine-digit zero padding: 10000 + 1000 is sent as "000011000". A larger value
                // keeps all its digits, because the custom format sets only a minimum width.
                FDK_MODULE.FDK_Input(fdkWork, "Transaction Amount", string.Format("{0:000000000}", msg.CardPrice + msg.CardVATPrice)); // 결제금액
                // Tax and taxable amounts are sent separately, so the three fields add up:
                // Transaction Amount = Taxable Amount + Tax Amount.
                FDK_MODULE.FDK_Input(fdkWork, "Tax Amount", string.Format("{0:000000000}", msg.CardVATPrice)); // 부가세금액
                FDK_MODULE.FDK_Input(fdkWork, "Taxable Amount", string.Format("{0:000000000}", msg.CardPrice));	  // 과세품목금액

                // Runs the card-approval command on the terminal and returns a status code, which
                // the branches below sort into three cases.
                h = FDK_MODULE.FDK_Execute(fdkWork, "PaymentTerminal/SecuritySafe_Tell/CreditAuth_D6");

                // A return of 0 means approval; msgText holds the response code only until the
                // output listing below replaces it.
                if (h == 0)
                {
                    msgText = string.Format("성공[{0}]\r\nResponse Code:\r\n{1}", h, FDK_MODULE.FDK_OutputCS(fdkWork, "Response Code"));
                }
                else if (-1000 == h)
                {
                    // A return of -1000 means the terminal answered but did not approve; the
                    // response code is shown now, and the method later follows the failure path.
                    msgText = string.Format("실패[{0}]\r\nResponse Code:\r\n{1}", h, FDK_MODULE.FDK_OutputCS(fdkWork, "Response Code"));
                    MessageBox.Show(msgText, "카드 승인 실패", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    success = false;
                }
                else
                {
                    // Any other code is an execution error, so ErrorInfo is read instead of a
                    // response code.
                    msgText = string.Format("에러[{0}]\r\nError:\r\n{1}", h, FDK_MODULE.FDK_OutputCS(fdkWork, "ErrorInfo"));
                    MessageBox.Show(msgText, "카드 승인 에러", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    success = false;
                }
                // 응답 결과
                Trace.TraceInformation("FrmRequestApproval::SendRequestCardMessage()-전문:{0}", msgText);
                
                // The full output listing is read only for 0 and -1000, the two cases where the
                // terminal returned response fields.
                if ( h == 0 || -1000 == h)
                {
                    // 결과 전문 메시지 바인딩
                    msgText = "Output List :\r\n";                    
                    // The fields are read in frame order, with separator entries between them.
                    // This listing goes only to the trace log, and the success branch below
                    // replaces msgText.
                    msgText += "STX : " + FDK_MODULE.FDK_OutputCS(fdkWork, "STX") + "\r\n";
                    msgText += "Work Type : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Work Type") + "\r\n";
                    msgText += "FS1 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS1") + "\r\n";
                    msgText += "Business Number : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Business Number") + "\r\n";
                    msgText += "FS2 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS2") + "\r\n";
                    msgText += "Response Code : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Response Code") + "\r\n";
                    msgText += "FS3 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS3") + "\r\n";
                    msgText += "Card Data : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Card Data") + "\r\n";
                    msgText += "FS4 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS4") + "\r\n";
                    msgText += "Installment Period : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Installment Period") + "\r\n";
                    msgText += "FS5 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS5") + "\r\n";
                    msgText += "Authorization Date : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Authorization Date") + "\r\n";
                    msgText += "FS6 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS6") + "\r\n";
                    msgText += "Original Authorization Date : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Original Authorization Date") + "\r\n";
                    msgText += "FS7 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS7") + "\r\n";
                    msgText += "Transaction Amount : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Transaction Amount") + "\r\n";
                    msgText += "FS8 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS8") + "\r\n";
                    msgText += "Authorization Number : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Authorization Number") + "\r\n";
                    msgText += "FS9 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS9") + "\r\n";
                    msgText += "Issuer Code : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Issuer Code") + "\r\n";
                    msgText += "FS10 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS10") + "\r\n";
                    msgText += "Merchant Number : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Merchant Number") + "\r\n";
                    msgText += "FS11 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS11") + "\r\n";
                    msgText += "DDC Flag : " + FDK_MODULE.FDK_OutputCS(fdkWork, "DDC Flag") + "\r\n";
                    msgText += "FS12 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS12") + "\r\n";
                    msgText += "Notice : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Notice") + "\r\n";
                    msgText += "FS13 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS13") + "\r\n";
                    msgText += "Acquirer Code : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Acquirer Code") + "\r\n";
                    msgText += "FS14 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS14") + "\r\n";
                    msgText += "Display : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Display") + "\r\n";
                    msgText += "FS15 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS15") + "\r\n";
                    msgText += "Point Customer Name : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Point Customer Name") + "\r\n";
                    msgText += "FS16 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS16") + "\r\n";
                    msgText += "Point Title Type : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Point Title Type") + "\r\n";
                    msgText += "FS17 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS17") + "\r\n";
                    msgText += "Point Add : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Point Add") + "\r\n";
                    msgText += "FS18 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS18") + "\r\n";
                    msgText += "Point Usable : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Point Usable") + "\r\n";
                    msgText += "FS19 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS19") + "\r\n";
                    msgText += "Point Save : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Point Save") + "\r\n";
                    msgText += "FS20 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS20") + "\r\n";
                    msgText += "Point Merchant : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Point Merchant") + "\r\n";
                    msgText += "FS21 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS21") + "\r\n";
                    msgText += "Notification : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Notification") + "\r\n";
                    msgText += "FS22 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS22") + "\r\n";
                    msgText += "Cash Receipt Authorization Number : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Cash Receipt Authorization Number") + "\r\n";
                    msgText += "FS23 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS23") + "\r\n";
                    msgText += "Cash Receipt Notice : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Cash Receipt Notice") + "\r\n";
                    msgText += "FS24 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS24") + "\r\n";
                    msgText += "CAT ID : " + FDK_MODULE.FDK_OutputCS(fdkWork, "CAT ID") + "\r\n";
                    msgText += "FS25 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS25") + "\r\n";
                    msgText += "Issuer Name : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Issuer Name") + "\r\n";
                    msgText += "FS26 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS26") + "\r\n";
                    msgText += "Acquirer Name : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Acquirer Name") + "\r\n";
                    msgText += "FS27 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS27") + "\r\n";
                    msgText += "Sign Compress Method : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Sign Compress Method") + "\r\n";
                    msgText += "FS28 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS28") + "\r\n";
                    msgText += "Sign MAC Value : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Sign MAC Value") + "\r\n";
                    msgText += "FS29 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS29") + "\r\n";
                    msgText += "Sign Data : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Sign Data") + "\r\n";
                    msgText += "FS30 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS30") + "\r\n";
                    msgText += "Sign Image Create Key : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Sign Image Create Key") + "\r\n";
                    msgText += "FS31 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS31") + "\r\n";
                    msgText += "ETX : " + FDK_MODULE.FDK_OutputCS(fdkWork, "ETX") + "\r\n";
                    msgText += "LRC : " + FDK_MODULE.FDK_OutputCS(fdkWork, "LRC") + "\r\n";

                    Trace.TraceInformation("FrmRequestApproval::SendRequestCardMessage()\r\n:{0}", msgText);
                }

                // success is still true only when FDK_Execute returned 0; the receipt is built
                // from this handle's output fields.
                if (success)
                {
                    // The approval number is read once and used for the receipt, ApprovalNo and
                    // the dialog text.
                    string wAuthCode = FDK_MODULE.FDK_OutputCS(fdkWork, "Authorization Number");
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("카 드 명 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Issuer Name"));
                    // Months below 2 print as lump sum: "0" or "1" give 일시불, while "6" gives
                    // "6개월". The text is parsed again here, so the rule matches the input step.
                    sb.AppendLine("할부개월 : " + ((Convert.ToInt32(txtMonthly.Text) < 2) ? "일시불" : txtMonthly.Text + "개월"));
                    sb.AppendLine("승인번호 : " + wAuthCode);
                    sb.AppendLine("결제금액 : " + txtPrice.Text);

                    // The dialog text is taken before the separator line is appended below, so the
                    // separator appears only on the printed receipt.
                    msgText = "------ [카드 승인 성공!!] ------\r\n" + sb.ToString();

                    String receiptHeader = "             신용카드 결제정보              " + Environment.NewLine 
                                   + "--------------------------------------------" + Environment.NewLine;
                  
                    sb.AppendLine("============================================");
                    // Receipt order: the caller's leading content, the card header, the body with
                    // its separator, then the caller's bottom text.
                    string confirmMsg = _msg.ReceiptMsgContent + receiptHeader + sb.ToString() + _msg.ReceiptMsgBottom;
                    // In both-mode nothing is printed, but confirmMsg is still stored in
                    // ReceiptPaper below.
                    if (_bRequestBoth == false)
                    {
                        // 영수증 출력
                        int printReceiptCnt = 1;
                        // Reserved1 gives the copy count: an empty string prints 1 copy and "2"
                        // prints 2; "0" prints none.
                        if (_msg.Reserved1 != "") printReceiptCnt = int.Parse(_msg.Reserved1);
                        for (int i = 0; i < printReceiptCnt; i++)
                            _fdkModule.PrintReceipt(confirmMsg);
                    }
                    else
                    {
                        // Keeps the header and body in the request message's content in place of
                        // printing, so text later built from _msg.ReceiptMsgContent includes this
                        // card section.
                        _msg.ReceiptMsgContent += receiptHeader + sb.ToString();
                    }

                    // The response gets the approval number, the months text as ApprovalInfo and
                    // the full receipt text.
                    _res_msg.IsSuccess = true;
                    _res_msg.ApprovalNo = wAuthCode;
                    _res_msg.ApprovalInfo = txtMonthly.Text;
                    _res_msg.ReceiptPaper = confirmMsg;
                }

                // This destroy is reached only if nothing above threw; otherwise the catch
                // performs it.
                FDK_MODULE.FDK_Destroy(fdkWork); // FDK Work 제거
            }
            catch (Exception ex)
            {
                // Any exception from input, execution, parsing or printing ends here and makes the
                // outcome a failure.
                Trace.TraceError(ex.Message);
                FDK_MODULE.FDK_Destroy(fdkWork); // FDK Work 제거

                msgText = "------ [카드승인 실패!!] ------\r\n" + ex.Message;
                // The exception text is shown at once, before the final failure message below.
                MessageBox.Show(msgText, "카드 승인 실패", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                success = false;
            }
            
            // _wait is cleared before DialogResult is set, because a DialogResult assignment
            // closes the form through OnClosing, which would cancel the close while _wait is true.
            if (success)
            {
                MessageBox.Show(msgText, "카드 승인 성공", MessageBoxButtons.OK, MessageBoxIcon.Information);

                _wait = false;
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show("", "카드 승인 실패", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // The inputs are restored from _msg before the dialog closes with Cancel;
                // IsSuccess is reset so a partly filled response is not reported as success.
                ResetControls();
                pnlCardRequest.Focus();

                _res_msg.IsSuccess = false;
                _wait = false;
                this.DialogResult = DialogResult.Cancel;
            }
            // The same value that chose DialogResult above.
            return success;
        }
        /// <summary>
        /// Sends a card cancellation for the original approval number and date from the cancel
        /// panel. It always prints the receipt, because it has no both-mode branch, and it builds
        /// its dialog text in txtRetMsg.
        /// </summary>
        public bool SendCancelCardMessage(PayRequestMsg msg)
        {
            string msgText = "";

            int h = 0;
            bool success =  true;

            int fdkWork = FDK_MODULE.FDK_Creat();  // FDK Work 생성

            // Takes absolute values of the amounts in the passed message itself, so a refund
            // stored as -11000 is sent as 11000 and the caller's message keeps the positive value.
            msg.CardPrice = Math.Abs(msg.CardPrice);
            msg.CardVATPrice = Math.Abs(msg.CardVATPrice);
            try
            {
                FDK_MODULE.FDK_Input(fdkWork, "Business Number", msg.BusinessNo); // 사업자번호

                // 할부개월 0 또는 1은 일시불에 해당가 됨. Input에 세팅하지 않음.
                if (!string.IsNullOrEmpty(txtMonthly.Text) && Convert.ToInt32(txtMonthly.Text) > 1)
                {
                    // The same installment rule as the approval: months are sent only when above
                    // 1.
                    FDK_MODULE.FDK_Input(fdkWork, "Installment Period", string.Format("{0}", Convert.ToInt32(txtMonthly.Text)));
                }

                FDK_MODULE.FDK_Input(fdkWork, "Transaction Amount", string.Format("{0:000000000}", msg.CardPrice + msg.CardVATPrice)); // 결제금액
                FDK_MODULE.FDK_Input(fdkWork, "Tax Amount", string.Format("{0:000000000}", msg.CardVATPrice)); // 부가세금액
                FDK_MODULE.FDK_Input(fdkWork, "Taxable Amount", string.Format("{0:000000000}", msg.CardPrice));	  // 과세품목금액

                // Surrounding spaces are trimmed before sending; the validation counted the
                // untrimmed length.
                FDK_MODULE.FDK_Input(fdkWork, "Original Authorization Number", this.txtCancelNo.Text.Trim()); // 원거래승인번호
                // The picker's Value, not its text, is sent as an eight-digit year-month-day
                // string.
                FDK_MODULE.FDK_Input(fdkWork, "Original Authorization Date", dtpCancelDate.Value.ToString("yyyyMMdd"));

                // Runs the card-cancellation command on the terminal; the status codes have the
                // same meaning as for approvals.
                h = FDK_MODULE.FDK_Execute(fdkWork, "PaymentTerminal/SecuritySafe_Tell/CreditCancel_D7");

                if (h == 0)
                {
                    msgText = string.Format("성공[{0}]\r\nResponse Code:\r\n{1}", h, FDK_MODULE.FDK_OutputCS(fdkWork, "Response Code"));
                }
                else if (-1000 == h)
                {
                    msgText = string.Format("실패[{0}]\r\nResponse Code:\r\n{1}", h, FDK_MODULE.FDK_OutputCS(fdkWork, "Response Code"));
                    MessageBox.Show(msgText, "카드 승인취소 실패", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    success = false;
                }
                else
                {
                    msgText = string.Format("에러[{0}]\r\nError:\r\n{1}", h, FDK_MODULE.FDK_OutputCS(fdkWork, "ErrorInfo"));
                    MessageBox.Show(msgText, "카드 승인취소 에러", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    success = false;
                }
                // 응답 결과
                Trace.TraceInformation("FrmRequestApproval::SendCancelCardMessage()-전문:{0}", msgText);

                // As in the approval path, the output fields are logged only when the terminal
                // returned a response.
                if (h == 0 || -1000 == h)
                {
                    // 결과 전문 메시지 바인딩
                    msgText = "Output List :\r\n";
                    msgText += "STX : " + FDK_MODULE.FDK_OutputCS(fdkWork, "STX") + "\r\n";
                    msgText += "Work Type : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Work Type") + "\r\n";
                    msgText += "FS1 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS1") + "\r\n";
                    msgText += "Business Number : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Business Number") + "\r\n";
                    msgText += "FS2 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS2") + "\r\n";
                    msgText += "Response Code : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Response Code") + "\r\n";
                    msgText += "FS3 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS3") + "\r\n";
                    msgText += "Card Data : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Card Data") + "\r\n";
                    msgText += "FS4 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS4") + "\r\n";
                    msgText += "Installment Period : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Installment Period") + "\r\n";
                    msgText += "FS5 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS5") + "\r\n";
                    msgText += "Authorization Date : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Authorization Date") + "\r\n";
                    msgText += "FS6 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS6") + "\r\n";
                    msgText += "Original Authorization Date : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Original Authorization Date") + "\r\n";
                    msgText += "FS7 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS7") + "\r\n";
                    msgText += "Transaction Amount : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Transaction Amount") + "\r\n";
                    msgText += "FS8 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS8") + "\r\n";
                    msgText += "Authorization Number : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Authorization Number") + "\r\n";
                    msgText += "FS9 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS9") + "\r\n";
                    msgText += "Issuer Code : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Issuer Code") + "\r\n";
                    msgText += "FS10 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS10") + "\r\n";
                    msgText += "Merchant Number : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Merchant Number") + "\r\n";
                    msgText += "FS11 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS11") + "\r\n";
                    msgText += "DDC Flag : " + FDK_MODULE.FDK_OutputCS(fdkWork, "DDC Flag") + "\r\n";
                    msgText += "FS12 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS12") + "\r\n";
                    msgText += "Notice : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Notice") + "\r\n";
                    msgText += "FS13 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS13") + "\r\n";
                    msgText += "Acquirer Code : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Acquirer Code") + "\r\n";
                    msgText += "FS14 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS14") + "\r\n";
                    msgText += "Display : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Display") + "\r\n";
                    msgText += "FS15 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS15") + "\r\n";
                    msgText += "Point Customer Name : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Point Customer Name") + "\r\n";
                    msgText += "FS16 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS16") + "\r\n";
                    msgText += "Point Title Type : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Point Title Type") + "\r\n";
                    msgText += "FS17 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS17") + "\r\n";
                    msgText += "Point Add : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Point Add") + "\r\n";
                    msgText += "FS18 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS18") + "\r\n";
                    msgText += "Point Usable : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Point Usable") + "\r\n";
                    msgText += "FS19 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS19") + "\r\n";
                    msgText += "Point Save : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Point Save") + "\r\n";
                    msgText += "FS20 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS20") + "\r\n";
                    msgText += "Point Merchant : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Point Merchant") + "\r\n";
                    msgText += "FS21 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS21") + "\r\n";
                    msgText += "Notification : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Notification") + "\r\n";
                    msgText += "FS22 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS22") + "\r\n";
                    msgText += "Cash Receipt Authorization Number : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Cash Receipt Authorization Number") + "\r\n";
                    msgText += "FS23 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS23") + "\r\n";
                    msgText += "Cash Receipt Notice : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Cash Receipt Notice") + "\r\n";
                    msgText += "FS24 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS24") + "\r\n";
                    msgText += "CAT ID : " + FDK_MODULE.FDK_OutputCS(fdkWork, "CAT ID") + "\r\n";
                    msgText += "FS25 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS25") + "\r\n";
                    msgText += "Issuer Name : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Issuer Name") + "\r\n";
                    msgText += "FS26 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS26") + "\r\n";
                    msgText += "Acquirer Name : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Acquirer Name") + "\r\n";
                    msgText += "FS27 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS27") + "\r\n";
                    msgText += "Sign Compress Method : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Sign Compress Method") + "\r\n";
                    msgText += "FS28 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS28") + "\r\n";
                    msgText += "Sign MAC Value : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Sign MAC Value") + "\r\n";
                    msgText += "FS29 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS29") + "\r\n";
                    msgText += "Sign Data : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Sign Data") + "\r\n";
                    msgText += "FS30 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS30") + "\r\n";
                    msgText += "Sign Image Create Key : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Sign Image Create Key") + "\r\n";
                    msgText += "FS31 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS31") + "\r\n";
                    msgText += "ETX : " + FDK_MODULE.FDK_OutputCS(fdkWork, "ETX") + "\r\n";
                    msgText += "LRC : " + FDK_MODULE.FDK_OutputCS(fdkWork, "LRC") + "\r\n";

                    Trace.TraceInformation("FrmRequestApproval::SendRequestCardMessage()\r\n:{0}", msgText);
                }

                if (success)
                {
                    // On a cancellation, the Authorization Number output is what goes into
                    // ApprovalNo.
                    string wAuthCode = FDK_MODULE.FDK_OutputCS(fdkWork, "Authorization Number");
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("카 드 명 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Issuer Name"));
                    sb.AppendLine("할부개월 : " + ((int.Parse(txtMonthly.Text) < 2) ? "일시불" : txtMonthly.Text + "개월"));
                    sb.AppendLine("승인번호 : " + wAuthCode);
                    sb.AppendLine("결제금액 : " + txtPrice.Text);
                    // The receipt shows the original date as the picker displays it, followed by
                    // the trimmed original approval number in parentheses.
                    sb.AppendLine("원거래일 : " + dtpCancelDate.Text + "(" + txtCancelNo.Text.Trim() + ")");
                    // The success text is built in txtRetMsg before the separator is appended, and
                    // it is shown after the handle is destroyed.
                    txtRetMsg.Text = "------ [카드 승인취소 성공!!] ------\r\n" + sb.ToString();

                    String receiptHeader = "             신용카드 취소정보              " + Environment.NewLine
                                   + "--------------------------------------------" + Environment.NewLine;

                    sb.AppendLine("============================================");

                    // 영수증 출력
                    int printReceiptCnt = 1;
                    // The same Reserved1 copy count as approvals; an empty string means one copy.
                    if (_msg.Reserved1 != "") printReceiptCnt = int.Parse(_msg.Reserved1);

                    // The cancellation receipt is always printed and returned; IsRequestBoth is
                    // not consulted here.
                    string confirmMsg = _msg.ReceiptMsgContent + receiptHeader + sb.ToString() + _msg.ReceiptMsgBottom;
                    for (int i = 0; i < printReceiptCnt; i++)
                        _fdkModule.PrintReceipt(confirmMsg);

                    _res_msg.IsSuccess = true;
                    _res_msg.ApprovalNo = wAuthCode;
                    // As in the approval path, ApprovalInfo carries the months text.
                    _res_msg.ApprovalInfo = txtMonthly.Text;
                    _res_msg.ReceiptPaper = confirmMsg;
                }

                FDK_MODULE.FDK_Destroy(fdkWork); // FDK Work 제거
            }
            catch (Exception ex)
            {
                // Exceptions are logged, the handle is destroyed, and the exception text is shown
                // immediately.
                Trace.TraceError(ex.Message);
                FDK_MODULE.FDK_Destroy(fdkWork); // FDK Work 제거

                msgText = "------ [카드 승인취소 실패!!] ------\r\n" + ex.Message;
                MessageBox.Show(msgText, "카드 승인취소 실패", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                success = false;
            }

            // As in every Send method, _wait is lowered before DialogResult so that OnClosing
            // allows the close.
            if (success)
            {
                MessageBox.Show(txtRetMsg.Text, "카드 승인취소 성공", MessageBoxButtons.OK, MessageBoxIcon.Information);

                _wait = false;
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                // The failure dialog shows whatever txtRetMsg holds at this point.
                MessageBox.Show(txtRetMsg.Text, "카드 승인취소 실패", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                ResetControls();
                pnlCardRequest.Focus();

                _wait = false;
                _res_msg.IsSuccess = false;
                this.DialogResult = DialogResult.Cancel;
            }

            return success;
        }
        /// <summary>
        /// Sends a cash-receipt approval using the Transaction Type selected by the radio buttons.
        /// It always prints on success, and the Card Data output becomes the identification number
        /// in both the receipt and ApprovalInfo.
        /// </summary>
        public bool SendRequestCashMessage(PayRequestMsg msg)
        {
            string msgText = "";
            bool success = true;

            int h = 0;
            int fdkWork = FDK_MODULE.FDK_Creat();  // FDK Work 생성

            try
            {
                FDK_MODULE.FDK_Input(fdkWork, "Business Number", msg.BusinessNo); // 사업자번호

                // Exactly one code is sent: radUser gives "00", radCompany "01", and otherwise,
                // which means radioButton1, "99".
                if      (radUser.Checked) FDK_MODULE.FDK_Input(fdkWork, "Transaction Type", "00"); // 소득공제
                else if (radCompany.Checked) FDK_MODULE.FDK_Input(fdkWork, "Transaction Type", "01"); // 지출증빙
                else FDK_MODULE.FDK_Input(fdkWork, "Transaction Type", "99"); // 자진발급

                // The same nine-digit zero padding as cards, using the cash amount fields: 20000 +
                // 2000 is sent as "000022000".
                FDK_MODULE.FDK_Input(fdkWork, "Transaction Amount", string.Format("{0:000000000}", msg.CashPrice + msg.CashVATPrice)); // 결제금액
                FDK_MODULE.FDK_Input(fdkWork, "Tax Amount", string.Format("{0:000000000}", msg.CashVATPrice)); // 부가세금액
                FDK_MODULE.FDK_Input(fdkWork, "Taxable Amount", string.Format("{0:000000000}", msg.CashPrice));	  // 과세품목금액

                // Runs the cash-receipt approval command on the terminal; 0, -1000 and other codes
                // are handled as in the card methods.
                h = FDK_MODULE.FDK_Execute(fdkWork, "PaymentTerminal/SecuritySafe_Tell/CashReceiptAuth_K6");

                if (h == 0)
                {
                    msgText = string.Format("성공[{0}]\r\nResponse Code:\r\n{1}", h, FDK_MODULE.FDK_OutputCS(fdkWork, "Response Code"));
                }
                else if (-1000 == h)
                {
                    msgText = string.Format("실패[{0}]\r\nResponse Code:\r\n{1}", h, FDK_MODULE.FDK_OutputCS(fdkWork, "Response Code"));
                    MessageBox.Show(msgText, "현금영수증 승인 실패", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    success = false;
                }
                else
                {
                    msgText = string.Format("에러[{0}]\r\nError:\r\n{1}", h, FDK_MODULE.FDK_OutputCS(fdkWork, "ErrorInfo"));
                    MessageBox.Show(msgText, "현금영수증 승인 에러", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    success = false;
                }
                // 응답 결과
                Trace.TraceInformation("FrmRequestApproval::SendRequestCashMessage()-전문:{0}", msgText);

                // The cash listing has Transaction Type where the card listing has Installment
                // Period, and it ends after FS27 without the signature fields.
                if ( h == 0 || -1000 == h)
                {
                    // 결과 전문 메시지 바인딩
                    msgText = "Output List :\r\n";                    
                    msgText += "STX : " + FDK_MODULE.FDK_OutputCS(fdkWork, "STX") + "\r\n";
                    msgText += "Work Type : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Work Type") + "\r\n";
                    msgText += "FS1 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS1") + "\r\n";
                    msgText += "Business Number : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Business Number") + "\r\n";
                    msgText += "FS2 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS2") + "\r\n";
                    msgText += "Response Code : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Response Code") + "\r\n";
                    msgText += "FS3 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS3") + "\r\n";
                    msgText += "Card Data : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Card Data") + "\r\n";
                    msgText += "FS4 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS4") + "\r\n";
                    msgText += "Transaction Type : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Transaction Type") + "\r\n";
                    msgText += "FS5 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS5") + "\r\n";
                    msgText += "Authorization Date : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Authorization Date") + "\r\n";
                    msgText += "FS6 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS6") + "\r\n";
                    msgText += "Original Authorization Date : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Original Authorization Date") + "\r\n";
                    msgText += "FS7 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS7") + "\r\n";
                    msgText += "Transaction Amount : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Transaction Amount") + "\r\n";
                    msgText += "FS8 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS8") + "\r\n";
                    msgText += "Authorization Number : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Authorization Number") + "\r\n";
                    msgText += "FS9 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS9") + "\r\n";
                    msgText += "Issuer Code : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Issuer Code") + "\r\n";
                    msgText += "FS10 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS10") + "\r\n";
                    msgText += "Merchant Number : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Merchant Number") + "\r\n";
                    msgText += "FS11 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS11") + "\r\n";
                    msgText += "DDC Flag : " + FDK_MODULE.FDK_OutputCS(fdkWork, "DDC Flag") + "\r\n";
                    msgText += "FS12 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS12") + "\r\n";
                    msgText += "Notice : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Notice") + "\r\n";
                    msgText += "FS13 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS13") + "\r\n";
                    msgText += "Acquirer Code : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Acquirer Code") + "\r\n";
                    msgText += "FS14 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS14") + "\r\n";
                    msgText += "Display : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Display") + "\r\n";
                    msgText += "FS15 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS15") + "\r\n";
                    msgText += "Point Customer Name : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Point Customer Name") + "\r\n";
                    msgText += "FS16 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS16") + "\r\n";
                    msgText += "Point Title Type : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Point Title Type") + "\r\n";
                    msgText += "FS17 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS17") + "\r\n";
                    msgText += "Point Add : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Point Add") + "\r\n";
                    msgText += "FS18 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS18") + "\r\n";
                    msgText += "Point Usable : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Point Usable") + "\r\n";
                    msgText += "FS19 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS19") + "\r\n";
                    msgText += "Point Save : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Point Save") + "\r\n";
                    msgText += "FS20 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS20") + "\r\n";
                    msgText += "Point Merchant : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Point Merchant") + "\r\n";
                    msgText += "FS21 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS21") + "\r\n";
                    msgText += "Notification : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Notification") + "\r\n";
                    msgText += "FS22 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS22") + "\r\n";
                    msgText += "Cash Receipt Authorization Number : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Cash Receipt Authorization Number") + "\r\n";
                    msgText += "FS23 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS23") + "\r\n";
                    msgText += "Cash Receipt Notice : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Cash Receipt Notice") + "\r\n";
                    msgText += "FS24 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS24") + "\r\n";
                    msgText += "CAT ID : " + FDK_MODULE.FDK_OutputCS(fdkWork, "CAT ID") + "\r\n";
                    msgText += "FS25 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS25") + "\r\n";
                    msgText += "Issuer Name : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Issuer Name") + "\r\n";
                    msgText += "FS26 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS26") + "\r\n";
                    msgText += "Acquirer Name : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Acquirer Name") + "\r\n";
                    msgText += "FS27 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS27") + "\r\n";
                    msgText += "ETX : " + FDK_MODULE.FDK_OutputCS(fdkWork, "ETX") + "\r\n";
                    msgText += "LRC : " + FDK_MODULE.FDK_OutputCS(fdkWork, "LRC") + "\r\n";

                    Trace.TraceInformation("FrmRequestApproval::SendRequestCashMessage()\r\n:{0}", msgText);
                }
                if (success)
                {
                    string wAuthCode = FDK_MODULE.FDK_OutputCS(fdkWork, "Authorization Number");
                    StringBuilder sb = new StringBuilder();
                    // The Card Data output is printed as the identification number and is also
                    // returned as ApprovalInfo.
                    sb.AppendLine("확인번호 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Card Data"));
                    sb.AppendLine("승인번호 : " + wAuthCode);
                    sb.AppendLine("결제금액 : " + txtCashPrice.Text);
                    // The tax-office notice text comes from the Cash Receipt Notice output.
                    sb.AppendLine("* 국세청알림 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Cash Receipt Notice"));
                    txtRetMsg.Text = "------ [현금영수증 승인 성공!!] ------\r\n" + sb.ToString();

                    String receiptHeader = "";
                    // The receipt header follows the same radio choice that chose the Transaction
                    // Type code.
                    if (radUser.Checked)
                        receiptHeader = "            현금영수증(소득공제)             ";
                    else if (radCompany.Checked) 
                        receiptHeader = "            현금영수증(지출증빙)             ";
                    else 
                        receiptHeader = "            현금영수증(자진발급)             ";
                    receiptHeader += Environment.NewLine + "--------------------------------------------" + Environment.NewLine;

                    sb.AppendLine("============================================");

                    // 영수증 출력
                    int printReceiptCnt = 1;
                    // The same copy-count rule: an empty Reserved1 prints once.
                    if (_msg.Reserved1 != "") printReceiptCnt = int.Parse(_msg.Reserved1);

                    string confirmMsg = _msg.ReceiptMsgContent + receiptHeader + sb.ToString() + _msg.ReceiptMsgBottom;
                    for (int i = 0; i < printReceiptCnt; i++)
                        _fdkModule.PrintReceipt(confirmMsg);

                    _res_msg.IsSuccess = true;
                    _res_msg.ApprovalNo = wAuthCode;
                    // Unlike the card paths, ApprovalInfo here is the identification value
                    // returned by the terminal, not the months text.
                    _res_msg.ApprovalInfo = FDK_MODULE.FDK_OutputCS(fdkWork, "Card Data");
                    _res_msg.ReceiptPaper = confirmMsg;
                }

                FDK_MODULE.FDK_Destroy(fdkWork); // FDK Work 제거
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
                FDK_MODULE.FDK_Destroy(fdkWork); // FDK Work 제거

                // This catch shows no MessageBox of its own; the exception text reaches the user
                // through the final failure dialog.
                txtRetMsg.Text = "------ [현금영수증 승인 실패!!] ------\r\n" + ex.Message;
                success = false;
            }

            // Same closing order as the other Send methods: lower _wait first, then set
            // DialogResult.
            if (success)
            {
                MessageBox.Show(txtRetMsg.Text, "현금영수증 승인 성공", MessageBoxButtons.OK, MessageBoxIcon.Information);

                _wait = false;
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(txtRetMsg.Text, "현금영수증 승인 실패", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                ResetControls();
                pnlCashRequest.Focus();

                _wait = false;
                _res_msg.IsSuccess = false;
                this.DialogResult = DialogResult.Cancel;
            }

            return success;
         }
        /// <summary>
        /// Sends a cash-receipt cancellation with the original approval number and date from the
        /// cash cancel panel and a fixed cancel reason. It mirrors SendRequestCashMessage for
        /// receipts and response fields.
        /// </summary>
        public bool SendCancelCashMessage(PayRequestMsg msg)
        {
            string msgText = "";
            
            int h = 0;
            bool success = true;

            int fdkWork = FDK_MODULE.FDK_Creat();  // FDK Work 생성

            // As in the card cancellation, the amounts in the message are made absolute before
            // sending, so -22000 goes out as 22000.
            msg.CashPrice = Math.Abs(msg.CashPrice);
            msg.CashVATPrice = Math.Abs(msg.CashVATPrice);
            try
            {
                FDK_MODULE.FDK_Input(fdkWork, "Business Number", msg.BusinessNo); // 사업자번호

                // The cancellation resends the type code of the current radio choice, which
                // ResetControls set back to radUser.
                if (radUser.Checked) FDK_MODULE.FDK_Input(fdkWork, "Transaction Type", "00"); // 소득공제
                else if (radCompany.Checked) FDK_MODULE.FDK_Input(fdkWork, "Transaction Type", "01"); // 지출증빙
                else FDK_MODULE.FDK_Input(fdkWork, "Transaction Type", "99"); // 자진발급

                FDK_MODULE.FDK_Input(fdkWork, "Transaction Amount", string.Format("{0:000000000}", msg.CashPrice + msg.CashVATPrice)); // 결제금액
                FDK_MODULE.FDK_Input(fdkWork, "Tax Amount", string.Format("{0:000000000}", msg.CashVATPrice)); // 부가세금액
                FDK_MODULE.FDK_Input(fdkWork, "Taxable Amount", string.Format("{0:000000000}", msg.CashPrice));	  // 과세품목금액

                // Trimmed before sending, while the receipt line below prints the text untrimmed.
                FDK_MODULE.FDK_Input(fdkWork, "Original Authorization Number", this.txtCashCancelNo.Text.Trim()); // 원거래승인번호
                FDK_MODULE.FDK_Input(fdkWork, "Original Authorization Date", dtpCashCancelDate.Value.ToString("yyyyMMdd"));
                // The reason is always "1"; no control on the form offers another value.
                FDK_MODULE.FDK_Input(fdkWork, "Cancel Reason", "1"); // 취소사유 1: 거래취소(디폴트)  2: 오류발급   3:기타  

                // Runs the cash-receipt cancellation command on the terminal; status handling
                // matches the other Send methods.
                h = FDK_MODULE.FDK_Execute(fdkWork, "PaymentTerminal/SecuritySafe_Tell/CashReceiptCancel_K7");

                if (h == 0)
                {
                    msgText = string.Format("성공[{0}]\r\nResponse Code:\r\n{1}", h, FDK_MODULE.FDK_OutputCS(fdkWork, "Response Code"));
                }
                else if (-1000 == h)
                {
                    msgText = string.Format("실패[{0}]\r\nResponse Code:\r\n{1}", h, FDK_MODULE.FDK_OutputCS(fdkWork, "Response Code"));
                    MessageBox.Show(msgText, "현금영수증 승인취소 실패", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    success = false;
                }
                else
                {
                    msgText = string.Format("에러[{0}]\r\nError:\r\n{1}", h, FDK_MODULE.FDK_OutputCS(fdkWork, "ErrorInfo"));
                    MessageBox.Show(msgText, "현금영수증 승인 취소에러", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    success = false;
                }
                // 응답 결과
                Trace.TraceInformation("FrmRequestApproval::SendCancelCashMessage()-전문:{0}", msgText);

                if ( h == 0 || -1000 == h)
                {
                    // 결과 전문 메시지 바인딩
                    msgText = "Output List :\r\n";                    
                    msgText += "STX : " + FDK_MODULE.FDK_OutputCS(fdkWork, "STX") + "\r\n";
                    msgText += "Work Type : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Work Type") + "\r\n";
                    msgText += "FS1 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS1") + "\r\n";
                    msgText += "Business Number : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Business Number") + "\r\n";
                    msgText += "FS2 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS2") + "\r\n";
                    msgText += "Response Code : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Response Code") + "\r\n";
                    msgText += "FS3 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS3") + "\r\n";
                    msgText += "Card Data : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Card Data") + "\r\n";
                    msgText += "FS4 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS4") + "\r\n";
                    msgText += "Transaction Type : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Transaction Type") + "\r\n";
                    msgText += "FS5 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS5") + "\r\n";
                    msgText += "Authorization Date : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Authorization Date") + "\r\n";
                    msgText += "FS6 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS6") + "\r\n";
                    msgText += "Original Authorization Date : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Original Authorization Date") + "\r\n";
                    msgText += "FS7 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS7") + "\r\n";
                    msgText += "Transaction Amount : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Transaction Amount") + "\r\n";
                    msgText += "FS8 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS8") + "\r\n";
                    msgText += "Authorization Number : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Authorization Number") + "\r\n";
                    msgText += "FS9 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS9") + "\r\n";
                    msgText += "Issuer Code : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Issuer Code") + "\r\n";
                    msgText += "FS10 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS10") + "\r\n";
                    msgText += "Merchant Number : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Merchant Number") + "\r\n";
                    msgText += "FS11 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS11") + "\r\n";
                    msgText += "DDC Flag : " + FDK_MODULE.FDK_OutputCS(fdkWork, "DDC Flag") + "\r\n";
                    msgText += "FS12 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS12") + "\r\n";
                    msgText += "Notice : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Notice") + "\r\n";
                    msgText += "FS13 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS13") + "\r\n";
                    msgText += "Acquirer Code : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Acquirer Code") + "\r\n";
                    msgText += "FS14 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS14") + "\r\n";
                    msgText += "Display : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Display") + "\r\n";
                    msgText += "FS15 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS15") + "\r\n";
                    msgText += "Point Customer Name : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Point Customer Name") + "\r\n";
                    msgText += "FS16 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS16") + "\r\n";
                    msgText += "Point Title Type : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Point Title Type") + "\r\n";
                    msgText += "FS17 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS17") + "\r\n";
                    msgText += "Point Add : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Point Add") + "\r\n";
                    msgText += "FS18 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS18") + "\r\n";
                    msgText += "Point Usable : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Point Usable") + "\r\n";
                    msgText += "FS19 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS19") + "\r\n";
                    msgText += "Point Save : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Point Save") + "\r\n";
                    msgText += "FS20 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS20") + "\r\n";
                    msgText += "Point Merchant : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Point Merchant") + "\r\n";
                    msgText += "FS21 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS21") + "\r\n";
                    msgText += "Notification : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Notification") + "\r\n";
                    msgText += "FS22 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS22") + "\r\n";
                    msgText += "Cash Receipt Authorization Number : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Cash Receipt Authorization Number") + "\r\n";
                    msgText += "FS23 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS23") + "\r\n";
                    msgText += "Cash Receipt Notice : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Cash Receipt Notice") + "\r\n";
                    msgText += "FS24 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS24") + "\r\n";
                    msgText += "CAT ID : " + FDK_MODULE.FDK_OutputCS(fdkWork, "CAT ID") + "\r\n";
                    msgText += "FS25 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS25") + "\r\n";
                    msgText += "Issuer Name : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Issuer Name") + "\r\n";
                    msgText += "FS26 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS26") + "\r\n";
                    msgText += "Acquirer Name : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Acquirer Name") + "\r\n";
                    msgText += "FS27 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "FS27") + "\r\n";
                    msgText += "ETX : " + FDK_MODULE.FDK_OutputCS(fdkWork, "ETX") + "\r\n";
                    msgText += "LRC : " + FDK_MODULE.FDK_OutputCS(fdkWork, "LRC") + "\r\n";

                    Trace.TraceInformation("FrmRequestApproval::SendCancelCashMessage()\r\n:{0}", msgText);
                }
                if (success)
                {
                    string wAuthCode = FDK_MODULE.FDK_OutputCS(fdkWork, "Authorization Number");
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("확인번호 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Card Data"));
                    sb.AppendLine("승인번호 : " + wAuthCode);
                    sb.AppendLine("결제금액 : " + txtCashPrice.Text);
                    // The original date is printed in the picker's display format, followed by the
                    // cancel number as typed.
                    sb.AppendLine("원거래일 : " + dtpCashCancelDate.Text + "(" + txtCashCancelNo.Text + ")");
                    sb.AppendLine("* 국세청알림 : " + FDK_MODULE.FDK_OutputCS(fdkWork, "Cash Receipt Notice"));
                    txtRetMsg.Text = "------ [현금영수증 승인취소 성공!!] ------\r\n" + sb.ToString();

                    String receiptHeader = "";
                    if (radUser.Checked) 
                        receiptHeader = "          현금영수증(소득공제) 취소          ";
                    else if(radCompany.Checked)
                        receiptHeader = "          현금영수증(지출증빙) 취소          ";
                    else 
                        receiptHeader = "          현금영수증(자진발급) 취소          ";
                    receiptHeader += Environment.NewLine + "--------------------------------------------" + Environment.NewLine;

                    sb.AppendLine("============================================");

                    // 영수증 출력
                    int printReceiptCnt = 1;
                    if (_msg.Reserved1 != "") printReceiptCnt = int.Parse(_msg.Reserved1);

                    // Cancellation receipts are printed Reserved1 times and returned through
                    // ReceiptPaper.
                    string confirmMsg = _msg.ReceiptMsgContent + receiptHeader + sb.ToString() + _msg.ReceiptMsgBottom;
                    for (int i = 0; i < printReceiptCnt; i++)
                        _fdkModule.PrintReceipt(confirmMsg);

                    _res_msg.IsSuccess = true;
                    _res_msg.ApprovalNo = wAuthCode;
                    // As in the cash approval, ApprovalInfo is the Card Data output.
                    _res_msg.ApprovalInfo = FDK_MODULE.FDK_OutputCS(fdkWork, "Card Data");
                    _res_msg.ReceiptPaper = confirmMsg;
                }

                FDK_MODULE.FDK_Destroy(fdkWork); // FDK Work 제거
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
                FDK_MODULE.FDK_Destroy(fdkWork); // FDK Work 제거

                // The exception text goes into txtRetMsg, so the final failure dialog shows it.
                txtRetMsg.Text = "------ [현금영수증 승인취소 실패!!] ------\r\n" + ex.Message;
                success = false;
            }

            // _wait is cleared before DialogResult is set, for the same closing reason as in the
            // other three Send methods.
            if (success)
            {
                MessageBox.Show(txtRetMsg.Text, "현금영수증 승인취소 성공", MessageBoxButtons.OK, MessageBoxIcon.Information);

                _wait = false;
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(txtRetMsg.Text, "현금영수증 승인취소 실패", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                ResetControls();
                pnlCashRequest.Focus();

                _wait = false;
                _res_msg.IsSuccess = false;
                this.DialogResult = DialogResult.Cancel;
            }

           return success;
        }
        #endregion
    }
}
