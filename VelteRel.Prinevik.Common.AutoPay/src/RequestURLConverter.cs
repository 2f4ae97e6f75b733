/*
 * Resolves each Request value to a fixed HTTPS endpoint address for the payment API.
 * RegAutoInterface and PayAutoInterface share one address, so the two can only differ by their
 * request bodies.
 */
namespace VelteRel.Prinevik.Common.AutoPay
{
    public enum Request
    {
        RegAutoCardBill,
        PayAutoCardBill,
        DelAutoCardBill,
        RegAutoInterface,
        PayAutoInterface,
        CancelApi,
        CardInterface,
        SMSPayAPI,
        PayAPI 
    }

    public static class RequestURLConverter
    {
        /// <summary>
        /// Returns an empty string for any value outside the listed cases, such as a cast integer.
        /// </summary>
        public static string GetUrl(Request req)
        {
            var result = string.Empty;
            switch (req)
            {
                case Request.RegAutoCardBill: result = "https://api.innopay.co.kr/api/regAutoCardBill"; break;
                case Request.PayAutoCardBill: result = "https://api.innopay.co.kr/api/payAutoCardBill"; break;
                case Request.DelAutoCardBill: result = "https://api.innopay.co.kr/api/delAutoCardBill"; break;
                case Request.RegAutoInterface: result = "https://api.innopay.co.kr/api/autoInterface"; break;
                case Request.PayAutoInterface: result = "https://api.innopay.co.kr/api/autoInterface"; break;
                case Request.CancelApi: result = "https://api.innopay.co.kr/api/cancelApi"; break;
                case Request.CardInterface: result = "https://api.innopay.co.kr/api/cardInterface"; break;
                case Request.SMSPayAPI: result = "https://api.innopay.co.kr/api/smsPayApi"; break;
                case Request.PayAPI: result = "https://api.innopay.co.kr/api/payApi"; break;
                default: break;
            }
            return result;
        }
    }
}
