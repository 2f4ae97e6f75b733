using System;
using System.Text;

namespace VelteRel.Prinevik.Pay {
    /// <summary>
    /// Smartro 단말기의 승인 대화상자: the KSNET dialog's form, sending through SMTCommon on the
    /// session PeerName names. The terminal prints each approval's own slip.
    /// </summary>
    public class FrmRequestApproval : Torbebex.Prinevik.Pay.FrmRequestApproval {
        /// <summary>
        /// 단말기 세션 이름
        /// </summary>
        public string PeerName { get; set; } = string.Empty;

        protected override int SendRequest(string tranType, decimal amount, int installment, string orgApprovalNo, string orgDate, bool print, out string approvalNo, out string info) {
            StringBuilder number = new StringBuilder(32);
            StringBuilder message = new StringBuilder(256);
            int ret = SMTCommon.SMTApproval(PeerName, tranType, (long)amount, installment, orgApprovalNo, orgDate, 1, number, message);
            approvalNo = number.ToString();
            info = message.ToString();
            return ret;
        }

        protected override void PrintReceipt(string receipt) {
            // 단말기가 승인할 때 출력함
        }
    }
}
