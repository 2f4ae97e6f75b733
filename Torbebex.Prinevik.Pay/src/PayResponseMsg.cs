namespace Torbebex.Prinevik.Pay
{
    /// <summary>
    /// 승인/승인취소 수신 응답
    /// </summary>
    public class PayResponseMsg
    {
        public bool IsSuccess;
        /// <summary> 승인번호 </summary>
        public string ApprovalNo = "";
        /// <summary> 카드: 할부개월, 현금영수증: 확인번호 </summary>
        public string ApprovalInfo = "";
        /// <summary> 출력한 영수증 </summary>
        public string ReceiptPaper = "";
    }
}
