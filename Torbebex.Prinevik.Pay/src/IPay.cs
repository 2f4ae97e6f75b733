namespace Torbebex.Prinevik.Pay
{
    /// <summary>
    /// 신용결제 단말기 종류
    /// </summary>
    public enum CATType
    {
        KSNET,
        SMARTRO,
        FIRSTDATA,
    }

    /// <summary>
    /// 서명패드 입력 방식 (서명, 비밀번호)
    /// </summary>
    public enum InputType
    {
        SIGNPAD,
        KEYPAD,
    }

    /// <summary>
    /// 승인/승인취소 요청 유형. The driver-specific names are aliases of the four requests.
    /// </summary>
    public enum RequestType
    {
        RequestCardMsg,
        CancelCardMsg,
        RequestCashMsg,
        CancelCashMsg,

        CREDIT_CARD = RequestCardMsg,
        CANCEL_CREDIT_CARD = CancelCardMsg,
        CASH_RECEIPT = RequestCashMsg,
        CANCEL_CASR_RECEIPT = CancelCashMsg,

        Request_CardPay = RequestCardMsg,
        CancelPay = CancelCardMsg,
        Request_CashReceipt = RequestCashMsg,
        Cancel_CashReceipt = CancelCashMsg,
    }

    /// <summary>
    /// 시리얼 포트 설정 (예: "COM3", 38400)
    /// </summary>
    public struct SerialInfo
    {
        public string com_port;
        public int baud_rate;
    }

    /// <summary>
    /// 신용결제 단말기 드라이버
    /// </summary>
    public interface IPay
    {
        bool IsConnected();
        bool IsConnectedSignPad();

        PayResponseMsg RequestPayForCard(PayRequestMsg msg);
        PayResponseMsg RequestCashReceipt(PayRequestMsg msg);
        PayResponseMsg[] RequestCardCash(PayRequestMsg msg);
        PayResponseMsg CancelPayForCard(PayRequestMsg msg);
        PayResponseMsg CancelCashReceipt(PayRequestMsg msg);

        bool SignPadSettings(SerialInfo settings);
        bool PayCatSettings();
        bool PayCatSettings(SerialInfo settings, CATType type);
        void PayServerSetting(string server_ip, int server_port);
        void SetPayCatType(CATType type);

        bool PrintReceipt(string content);
        void Close();
        void CloseSignPad();
    }
}
