using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Torbebex.Prinevik.Common.WinForms;

namespace Torbebex.Prinevik.Pay
{
    /// <summary>
    /// KSNET 단말기의 승인 대화상자. Type 에 따라 카드 또는 현금영수증 승인/승인취소 한 건을 단말기를 거쳐
    /// SetServerInfo 의 서버로 보내고, 결과를 ResponseMsg 와 DialogResult 로 돌려줌. Another terminal's
    /// dialog overrides SendRequest and PrintReceipt.
    /// </summary>
    public class FrmRequestApproval : Form
    {
        /// <summary>
        /// 영수증을 출력할 KSNET (승인되면 이것으로 출력)
        /// </summary>
        public KSNET _ksnet;

        private PayRequestMsg _msg = new PayRequestMsg();
        private PayResponseMsg _res_msg = new PayResponseMsg();
        private RequestType _type = RequestType.CREDIT_CARD;
        private bool _bRequestBoth = false;
        private string _serverIp = string.Empty;
        private int _serverPort;

        private readonly AxKSNET_DONGLELib.AxKSNet_Dongle axKSNet_Dongle = new AxKSNET_DONGLELib.AxKSNet_Dongle();
        private readonly Label lblTitle = new Label();
        private readonly RoundPanel pnlRequest = new RoundPanel();
        private readonly TextBoxEx txtPrice = new TextBoxEx();
        private readonly TextBoxEx txtMonthly = new TextBoxEx();
        private readonly RadioButton radUser = new RadioButton();
        private readonly RadioButton radCompany = new RadioButton();
        private readonly RadioButton radSelf = new RadioButton();
        private readonly TextBoxEx txtCancelNo = new TextBoxEx();
        private readonly DateTimePicker dtpCancelDate = new DateTimePicker();
        private readonly Label lblMonthly = new Label();
        private readonly Label lblCashType = new Label();
        private readonly Label lblCancelNo = new Label();
        private readonly Label lblCancelDate = new Label();
        private readonly ButtonEx btnOK = new ButtonEx();
        private readonly ButtonEx btnClose = new ButtonEx();

        #region Properties
        /// <summary>
        /// 승인/승인취소 요청 전문. 카드 승인이 IsRequestBoth 이면 그 영수증 부분이 ReceiptMsgContent 에 덧붙음
        /// </summary>
        public PayRequestMsg RequestMsg
        {
            set { _msg = value; }
        }

        /// <summary>
        /// 승인/승인취소 수신 응답 (대화상자를 열 때마다 새로 만듦)
        /// </summary>
        public PayResponseMsg ResponseMsg
        {
            get { return _res_msg; }
        }

        public RequestType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// 카드+현금 요청: 카드 승인의 영수증을 출력하지 않고 현금영수증에 함께 출력
        /// </summary>
        public bool IsRequestBoth
        {
            get { return _bRequestBoth; }
            set { _bRequestBoth = value; }
        }

        private bool IsCard
        {
            get { return _type == RequestType.CREDIT_CARD || _type == RequestType.CANCEL_CREDIT_CARD; }
        }

        private bool IsCancel
        {
            get { return _type == RequestType.CANCEL_CREDIT_CARD || _type == RequestType.CANCEL_CASR_RECEIPT; }
        }
        #endregion

        public FrmRequestApproval()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 단말기 포트를 열고 단말기 컨트롤을 돌려줌 (실패하면 null)
        /// </summary>
        public AxKSNET_DONGLELib.AxKSNet_Dongle PayCatSettings(SerialInfo settings)
        {
            return axKSNet_Dongle.PortOpen(settings.com_port, settings.baud_rate) == 0 ? axKSNet_Dongle : null;
        }

        /// <summary>
        /// 승인 서버 설정
        /// </summary>
        public void SetServerInfo(string ip, int port)
        {
            _serverIp = ip;
            _serverPort = port;
        }

        private void InitializeComponent()
        {
            Font = new Font("맑은 고딕", 9F);
            ClientSize = new Size(360, 240);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            KeyPreview = true;

            lblTitle.SetBounds(12, 8, 330, 20);
            lblTitle.Font = new Font("맑은 고딕", 9F, FontStyle.Bold);
            pnlRequest.SetBounds(12, 32, 336, 156);

            AddRow("결제금액", new Label(), txtPrice, 10);
            txtPrice.TextBoxType = TextBoxType.NumberComma;
            txtPrice.ReadOnly = true;
            txtPrice.TextAlign = HorizontalAlignment.Right;
            AddRow("할부개월", lblMonthly, txtMonthly, 40);
            txtMonthly.TextBoxType = TextBoxType.Numeric;
            txtMonthly.MaxLength = 2;
            AddRow("발급구분", lblCashType, radUser, 40);
            radUser.Text = "소득공제";
            radCompany.Text = "지출증빙";
            radSelf.Text = "자진발급";
            radUser.Width = radCompany.Width = radSelf.Width = 72;
            radCompany.Location = new Point(radUser.Right + 2, 40);
            radSelf.Location = new Point(radCompany.Right + 2, 40);
            pnlRequest.Controls.Add(radCompany);
            pnlRequest.Controls.Add(radSelf);
            AddRow("원승인번호", lblCancelNo, txtCancelNo, 70);
            txtCancelNo.TextBoxType = TextBoxType.Numeric;
            AddRow("원거래일", lblCancelDate, dtpCancelDate, 100);
            dtpCancelDate.Format = DateTimePickerFormat.Short;

            btnOK.Name = "btnOK";
            btnOK.SetBounds(188, 198, 78, 30);
            btnOK.Type = VelteRel.Prinevik.Common.WinForms.Smart.SmartButton.ButtonType.Green;
            btnOK.Click += btnOK_Click;
            btnClose.Name = "btnClose";
            btnClose.SetBounds(270, 198, 78, 30);
            btnClose.ButtonText = "닫 기";
            btnClose.DialogResult = DialogResult.Cancel;

            axKSNet_Dongle.Visible = false;
            Controls.AddRange(new Control[] { lblTitle, pnlRequest, btnOK, btnClose, axKSNet_Dongle });
            CancelButton = btnClose;
        }

        private void AddRow(string caption, Label label, Control input, int y)
        {
            label.Text = caption;
            label.BackColor = Color.Transparent;
            label.SetBounds(10, y + 4, 80, 20);
            input.SetBounds(96, y, 150, 24);
            pnlRequest.Controls.Add(label);
            pnlRequest.Controls.Add(input);
        }

        /// <summary>
        /// 요청 유형에 맞는 항목만 보이고, 요청 전문의 금액과 원거래 정보를 채움
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            _res_msg = new PayResponseMsg();

            Text = (IsCard ? "신용카드 승인" : "현금영수증 승인") + (IsCancel ? " 취소" : "");
            lblTitle.Text = (IsCard ? "신용카드" : "현금영수증") + (IsCancel ? " 승인취소 정보" : " 승인 정보");
            btnOK.ButtonText = IsCancel ? "승인취소" : "승 인";

            txtPrice.Value = Math.Abs(IsCard ? _msg.CardPrice + _msg.CardVATPrice : _msg.CashPrice + _msg.CashVATPrice);
            txtMonthly.Text = (IsCancel && _msg.Reserved3 != "") ? _msg.Reserved3 : "0";
            txtCancelNo.Text = IsCancel ? _msg.Reserved2 : string.Empty;
            DateTime payDate;
            dtpCancelDate.Value = (IsCancel && DateTime.TryParse(_msg.PayDate, out payDate)) ? payDate : DateTime.Today;
            radUser.Checked = true;

            lblMonthly.Visible = txtMonthly.Visible = IsCard;
            lblCashType.Visible = radUser.Visible = radCompany.Visible = radSelf.Visible = !IsCard;
            lblCancelNo.Visible = txtCancelNo.Visible = lblCancelDate.Visible = dtpCancelDate.Visible = IsCancel;
            _msg.EntryMode = "K"; // Key-In 입력

            base.OnLoad(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)     // 승인/승인취소
                btnOK_Click(btnOK, EventArgs.Empty);
            base.OnKeyDown(e);
        }

        private string CashTypeName
        {
            get { return radUser.Checked ? "소득공제" : radCompany.Checked ? "지출증빙" : "자진발급"; }
        }

        /// <summary>
        /// 승인 요청: 승인되면 영수증을 출력(카드+현금 요청의 카드 승인은 요청 전문에 덧붙임)하고 OK 로,
        /// 거절되면 사유를 보이고 Cancel 로 닫음
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtPrice.Value == 0)
            {
                MessageBox.Show("결제금액을 입력해 주세요.  ", "승인요청확인", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (IsCancel && txtCancelNo.Text.Trim().Length < 8)
            {
                MessageBox.Show("승인번호를 정확히 입력해 주세요.  ", "취소요청확인", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtCancelNo.Focus();
                return;
            }

            int monthly;
            int.TryParse(txtMonthly.Text, out monthly);
            string tranType = (IsCard ? "CARD" : "CASH") + (IsCancel ? "_CANCEL" : "");
            string orgDate = dtpCancelDate.Value.ToString("yyyyMMdd");
            // 카드+현금 요청의 카드 승인은 출력하지 않고 현금영수증에 함께 출력
            bool print = !(IsCard && !IsCancel && _bRequestBoth);
            string approvalNo, info;
            if (SendRequest(tranType, txtPrice.Value, IsCard ? monthly : 0, txtCancelNo.Text.Trim(), orgDate, print, out approvalNo, out info) != 0)
            {
                MessageBox.Show(info, Text + " 실패", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _res_msg = new PayResponseMsg();
                DialogResult = DialogResult.Cancel;
                return;
            }

            StringBuilder sb = new StringBuilder();
            string receiptHeader;
            if (IsCard)
            {
                receiptHeader = IsCancel ? "             신용카드 취소정보              " : "             신용카드 결제정보              ";
                sb.AppendLine("카 드 명 : " + info);
                sb.AppendLine("할부개월 : " + (monthly < 2 ? "일시불" : monthly + "개월"));
            }
            else
            {
                receiptHeader = "            현금영수증(" + CashTypeName + ")" + (IsCancel ? " 취소" : "") + "             ";
            }
            sb.AppendLine("승인번호 : " + approvalNo);
            sb.AppendLine("결제금액 : " + txtPrice.Text);
            if (IsCancel)
                sb.AppendLine("원거래일 : " + dtpCancelDate.Value.ToString("yyyy-MM-dd") + "(" + txtCancelNo.Text.Trim() + ")");
            receiptHeader += Environment.NewLine + "--------------------------------------------" + Environment.NewLine;
            sb.AppendLine("============================================");

            string confirmMsg = _msg.ReceiptMsgContent + receiptHeader + sb.ToString() + _msg.ReceiptMsgBottom;
            if (print)
                PrintReceipt(confirmMsg);
            else
                _msg.ReceiptMsgContent += receiptHeader + sb.ToString();

            _res_msg = new PayResponseMsg
            {
                IsSuccess = true,
                ApprovalNo = approvalNo,
                ApprovalInfo = IsCard ? txtMonthly.Text : CashTypeName,
                ReceiptPaper = confirmMsg,
            };
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 단말기를 거쳐 서버로 요청 (CARD, CARD_CANCEL, CASH, CASH_CANCEL): 승인되면 0 과 승인번호, 카드사명을,
        /// 거절되면 그 사유를 돌려줌. print: 이 승인의 영수증을 출력할지 여부
        /// </summary>
        protected virtual int SendRequest(string tranType, decimal amount, int installment, string orgApprovalNo, string orgDate, bool print, out string approvalNo, out string info)
        {
            int ret = axKSNet_Dongle.RequestApproval(_serverIp, _serverPort, tranType, amount, installment, orgApprovalNo, orgDate);
            approvalNo = axKSNet_Dongle.ApprovalNo;
            info = ret == 0 ? axKSNet_Dongle.IssuerName : axKSNet_Dongle.ResponseMessage;
            return ret;
        }

        /// <summary>
        /// 승인 영수증 출력: Reserved1 은 출력 매수 (비어 있으면 1장)
        /// </summary>
        protected virtual void PrintReceipt(string receipt)
        {
            if (_ksnet == null) return;
            int printReceiptCnt = (_msg.Reserved1 != "") ? int.Parse(_msg.Reserved1) : 1;
            for (int i = 0; i < printReceiptCnt; i++)
                _ksnet.PrintReceipt(receipt);
        }
    }
}
