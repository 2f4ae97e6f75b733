using System;
using System.Runtime.InteropServices;
using System.Text;

namespace VelteRel.Prinevik.Pay {
    /// <summary>
    /// Smartro 단말기 라이브러리 선언. A session is named by its peer name: SMTConnect opens it,
    /// SMTByPass sends raw printer commands (hex text) through it, SMTApproval a card or cash request.
    /// </summary>
    public static class SMTCommon {
        private const string SMT = "SMTCommon.dll";

        /// <summary>
        /// 단말기 연결 (addr: "포트번호,속도"). 연결되면 0 보다 큼
        /// </summary>
        [DllImport(SMT)]
        public static extern int SMTConnect(string peerName, int commType, string addr, IntPtr hwnd);

        [DllImport(SMT)]
        public static extern int SMTDisconnect(string peerName);

        /// <summary>
        /// 단말기로 명령 전달 (hexData: 바이트마다 16진수 두 글자). 실패하면 0 보다 작음
        /// </summary>
        [DllImport(SMT)]
        public static extern int SMTByPass(string peerName, int type, string hexData, int length, int option, StringBuilder response);

        /// <summary>
        /// 승인/승인취소 요청 (CARD, CARD_CANCEL, CASH, CASH_CANCEL): 승인되면 0 과 승인번호, 카드사명을,
        /// 거절되면 0 이 아닌 값과 사유를 돌려줌. print 이면 단말기가 영수증을 출력
        /// </summary>
        [DllImport(SMT)]
        public static extern int SMTApproval(string peerName, string tranType, long amount, int installment, string orgApprovalNo, string orgDate, int print, StringBuilder approvalNo, StringBuilder message);
    }
}
