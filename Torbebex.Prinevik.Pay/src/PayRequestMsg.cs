namespace Torbebex.Prinevik.Pay
{
    /// <summary>
    /// 승인/승인취소 요청 전문
    /// </summary>
    public class PayRequestMsg
    {
        /// <summary> 사업자번호 </summary>
        public string BusinessNo = "";
        /// <summary> 카드 결제금액, 부가세 </summary>
        public decimal CardPrice;
        public decimal CardVATPrice;
        /// <summary> 현금 결제금액, 부가세 </summary>
        public decimal CashPrice;
        public decimal CashVATPrice;
        /// <summary> 입력방식 ("K": Key-In) </summary>
        public string EntryMode = "";
        /// <summary> 영수증 출력 매수 ("": 1장) </summary>
        public string Reserved1 = "";
        /// <summary> 원거래 승인번호 (취소) </summary>
        public string Reserved2 = "";
        /// <summary> 할부개월 (취소) </summary>
        public string Reserved3 = "";
        /// <summary> 원거래일 (취소) </summary>
        public string PayDate = "";
        /// <summary> 영수증 상단, 하단 문구 </summary>
        public string ReceiptMsgContent = "";
        public string ReceiptMsgBottom = "";
    }
}
