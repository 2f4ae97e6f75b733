using System.Runtime.InteropServices;
using Torbebex.Prinevik.Pay;

namespace VelteRel.Prinevik.Pay.FIRSTDATA
{
    /// <summary>
    /// FIRSTDATA 단말기 드라이버: 승인 대화상자(FrmRequestApproval)로 요청하고, FDK 라이브러리로 단말기와 통신.
    /// The statics are the FDK library's declarations: a work collects named inputs, Execute runs a
    /// job on the terminal, and OutputCS reads the named outputs until the work is destroyed.
    /// </summary>
    public class FDK_MODULE : IPay
    {
        #region FDK 라이브러리
        private const string FDK = "FDK_Module.dll";

        [DllImport(FDK)]
        public static extern int FDK_Creat();

        [DllImport(FDK)]
        public static extern int FDK_Input(int work, string name, string value);

        [DllImport(FDK)]
        public static extern int FDK_Execute(int work, string job);

        [DllImport(FDK)]
        public static extern string FDK_OutputCS(int work, string name);

        [DllImport(FDK)]
        public static extern int FDK_Destroy(int work);

        [DllImport(FDK)]
        private static extern int FDK_Print(string content);
        #endregion

        private readonly FrmRequestApproval _frmRequestApproval = new FrmRequestApproval();
        private bool _bConnected;
        private bool _bConnectedSignPad;

        public FDK_MODULE()
        {
            _frmRequestApproval._fdkModule = this;
        }

        public bool IsConnected()
        {
            return _bConnected;
        }

        public bool IsConnectedSignPad()
        {
            return _bConnectedSignPad;
        }

        private PayResponseMsg Request(PayRequestMsg msg, RequestType type)
        {
            _frmRequestApproval.RequestMsg = msg;
            _frmRequestApproval.Type = type;
            _frmRequestApproval.ResponseMsg = new PayResponseMsg();
            _frmRequestApproval.ShowDialog();
            return _frmRequestApproval.ResponseMsg;
        }

        public PayResponseMsg RequestPayForCard(PayRequestMsg msg)
        {
            return Request(msg, RequestType.RequestCardMsg);
        }

        public PayResponseMsg RequestCashReceipt(PayRequestMsg msg)
        {
            return Request(msg, RequestType.RequestCashMsg);
        }

        /// <summary>
        /// 카드 승인 후 현금영수증: the card part is printed on the cash receipt's slip, and both
        /// results carry that slip.
        /// </summary>
        public PayResponseMsg[] RequestCardCash(PayRequestMsg msg)
        {
            PayResponseMsg[] responses = new PayResponseMsg[2];
            _frmRequestApproval.IsRequestBoth = true;
            responses[0] = Request(msg, RequestType.RequestCardMsg);
            responses[1] = Request(msg, RequestType.RequestCashMsg);
            _frmRequestApproval.IsRequestBoth = false;
            responses[0].ReceiptPaper = responses[1].ReceiptPaper;
            return responses;
        }

        public PayResponseMsg CancelPayForCard(PayRequestMsg msg)
        {
            return Request(msg, RequestType.CancelCardMsg);
        }

        public PayResponseMsg CancelCashReceipt(PayRequestMsg msg)
        {
            return Request(msg, RequestType.CancelCashMsg);
        }

        /// <summary>
        /// 서명은 단말기가 받음
        /// </summary>
        public bool SignPadSettings(SerialInfo settings)
        {
            _bConnectedSignPad = true;
            return _bConnectedSignPad;
        }

        /// <summary>
        /// The FDK library opens the terminal for each job, so settings only mark it ready.
        /// </summary>
        public bool PayCatSettings()
        {
            _bConnected = true;
            return _bConnected;
        }

        public bool PayCatSettings(SerialInfo settings, CATType type)
        {
            return PayCatSettings();
        }

        /// <summary>
        /// 승인 서버는 FDK 라이브러리가 정함
        /// </summary>
        public void PayServerSetting(string server_ip, int server_port)
        {
        }

        /// <summary>
        /// 이 드라이버는 FIRSTDATA 단말기만 다룸
        /// </summary>
        public void SetPayCatType(CATType type)
        {
        }

        /// <summary>
        /// 단말기로 영수증 출력
        /// </summary>
        public bool PrintReceipt(string content)
        {
            return FDK_Print(content) == 0;
        }

        public void Close()
        {
            CloseSignPad();
            _bConnected = false;
        }

        public void CloseSignPad()
        {
            _bConnectedSignPad = false;
        }
    }
}
