/*
 * Sends encrypted payment requests (bill send, cancellation and approval lookup) to a remote JSON
 * HTTP API and maps the replies onto typed result classes. Each public Request method calls
 * Common.SetTLS, draws a fresh random hex key, serializes its payload to JSON and encrypts it with
 * AES256Encrypt under that key. It then wraps the Base64 cipher text and the Base64 of the key as
 * enc_data and enc_key. RequestURL posts that object with a bearer API key to the address
 * URL.GetUrl builds, and the parsed reply is re-read into SendResult, CancelResult or PayData. A
 * null return means the call threw or the status was not OK; otherwise callers judge the outcome
 * with IsSuccess.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VelteRel.Prinevik.Common.AutoPay
{
    /// <summary>
    /// 카웹케이 v2 API
    /// </summary>
    public static class Alltalkpay
    {
        /// <summary>
        /// Selects the path that URL.GetUrl appends to the base address; None has no path, so
        /// GetUrl returns an empty string for it.
        /// </summary>
        private enum API
        {
            None,
            /// <summary>
            /// 결제정보 전송 API
            /// </summary>
            Send,
            /// <summary>
            /// 결제 취소 API
            /// </summary>
            Cancel,
            /// <summary>
            /// 승인 조회 API
            /// </summary>
            PayData
        }

        /// <summary>
        /// Posts data as UTF-8 JSON with a bearer Authorization header and returns the reply
        /// deserialized with no target type (a JToken tree for a JSON object), or null. Every
        /// exception is traced and swallowed, including the WebException that GetResponse throws
        /// for error statuses, so callers only ever see null on failure.
        /// </summary>
        private static object RequestURL(API action, string api_key, JObject data)
        {
            object result = null;

            try
            {
                //파라메터 생성.
                var jsonStr = JsonConvert.SerializeObject(data);
                // ContentLength must be the encoded byte count, not the string length, because a
                // Korean character in the payload takes three UTF-8 bytes.
                var jsonByte = Encoding.UTF8.GetBytes(jsonStr);

                var url = URL.GetUrl(action);

                // All headers and ContentLength are set before GetRequestStream, because
                // HttpWebRequest rejects header changes once the body stream is open.
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.ContentType = "application/json; charset=UTF-8";
                request.Method = "POST";
                request.ContentLength = jsonByte.Length;
                request.Headers.Add("Authorization", $"Bearer {api_key}");

                var sb = new StringBuilder();
                sb.AppendLine($"URL : {url}");
                // The trace copy writes a masked placeholder instead of the real API key.
                sb.AppendLine("Authorization : Bearer ******");
                sb.AppendLine(JsonConvert.SerializeObject(data, Formatting.Indented));

                System.Diagnostics.Trace.TraceInformation($"Request.{action.ToString()}::\r\n{sb}");
                
                using (Stream postStream = request.GetRequestStream())
                    postStream.Write(jsonByte, 0, jsonByte.Length);

                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    // Any status other than 200 returns null, even another 2xx such as 201.
                    if (HttpStatusCode.OK != response.StatusCode) return null;

                    using (var sr = new StreamReader(response.GetResponseStream()))
                    using (var jsonTextReader = new JsonTextReader(sr))
                    {
                        JsonSerializer serializer = new JsonSerializer();
                        result = serializer.Deserialize(jsonTextReader);
                    }
                }
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.Message);
            }
            return result;
        }

        /// <summary>
        /// AESPADDING256 암호화
        /// </summary>
        /// <returns></returns>
        private static string AES256Encrypt(string text, string password)
        {
            UTF8Encoding utf8 = new UTF8Encoding();

            var rijndaelCipher = new RijndaelManaged();
            rijndaelCipher.Padding = PaddingMode.PKCS7;
            rijndaelCipher.Mode = CipherMode.CBC;
            rijndaelCipher.KeySize = 256;

            // The password must be hex text. RequestSend's 64 hex digits become 32 bytes, so key
            // takes all 32 and IV takes the first 16 of those same bytes.
            var keySalt = Common.Hex2Bin(password);
            var key = new byte[256 / 8];
            var IV = new byte[128 / 8];

            var keyLength = keySalt.Length;
            var IVLength = keySalt.Length;

            // A shorter password leaves zero bytes at the end. For example, 20 hex digits give 10
            // bytes, so key is those 10 bytes plus 22 zeros and IV is those 10 plus 6 zeros.
            if (keyLength > key.Length)
                keyLength = key.Length;
            if (IVLength > IV.Length)
                IVLength = IV.Length;

            Array.Copy(keySalt, key, keyLength);
            Array.Copy(keySalt, IV, IVLength);

            rijndaelCipher.Key = key;
            rijndaelCipher.IV = IV;

            byte[] plainText = utf8.GetBytes(text);
            var encryptTransf = rijndaelCipher.CreateEncryptor();
            // PKCS7 pads the input to whole 16-byte blocks. A 40-byte JSON becomes 48 cipher
            // bytes, which is 64 Base64 characters.
            byte[] cipherText = encryptTransf.TransformFinalBlock(plainText, 0, plainText.Length);
            rijndaelCipher.Clear();

            return Convert.ToBase64String(cipherText);
        }
        /// <summary>
        /// 32글자 랜덤 문자열 생성
        /// </summary>
        /// <param name="len"></param>
        /// <returns></returns>
        private static string RandomString(int len)
        {
            // Returns 64 uppercase hex digits built from 32 random alphanumeric characters.
            // Callers use this one string both as the AES256Encrypt password and, Base64-encoded,
            // as enc_key.
            string key = Common.RandomString(32);
            return Common.Str2Hex(key);
        }

        /// <summary>
        /// 처리 코드 확인
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static string GetResultMessage(string code)
        {
            var value = string.Empty;
            // "0000", null and any code not listed all give an empty string, so an empty message
            // alone does not mean success; check IsSuccess instead.
            switch(code)
            {
                case "0000":
                    value = string.Empty;
                    break;
                case "1000": 
                    value = "인증키 값이 유효하지 않습니다. (헤더 인증값 불일치)";
                    break;
                case "1001":
                    value = "암호화 키 매칭 실패.";
                    break;
                case "2000":
                    value = "요청하신 정보로 허가된 가맹점이 존재하지 않습니다.";
                    break;
                case "2001":
                    value = "현재 심사 중인 가맹점/TID 입니다.";
                    break;
                case "2002":
                    value = "현재 심사 보류 중인 가맹점/TID 입니다.";
                    break;
                case "9000":
                    value = "일시적인 오류. 잠시 후 다시 시도해 주세요.";
                    break;
                case "9001":
                    value = "일시적인 오류. 잠시 후 다시 시도해 주세요.";
                    break;
            }
            return value;
        }

        /// <summary>
        /// 결제정보 전송 API
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static SendResult RequestSend(string api_key, BillData bill)
        {
            // Every request method calls SetTLS before any network work.
            Common.SetTLS();

            // The default callback is written into the caller's bill before serialization, so it
            // is sent with the request and stays on bill afterwards.
            if(string.IsNullOrEmpty(bill.req_sendUrl))
            {
                bill.req_sendUrl = URL.Callback;
            }

            var key = RandomString(32);
            // enc_key holds the hex text that AES256Encrypt turns into key bytes, Base64-encoded
            // as UTF-8, not the raw key bytes themselves.
            var enc_key = Convert.ToBase64String(Encoding.UTF8.GetBytes(key));
            var jsonString = JsonConvert.SerializeObject(bill);
            var enc_data = AES256Encrypt(jsonString, key);

            System.Diagnostics.Trace.TraceInformation($"RequestSend.key::{key}");

            // 전송 파라메터 생성.
            var msg = new JObject();
            msg.Add("enc_data", enc_data);
            msg.Add("enc_key", enc_key);

            var req = RequestURL(API.Send, api_key, msg);
            // A null from RequestURL means the request threw or returned a non-200 status; no
            // partial SendResult is built.
            if (req == null) return null;
            
            //결과 해독
            var result = JsonConvert.DeserializeObject<SendResult>(req.ToString());

            return result;
        }

        /// <summary>
        /// 빌 취소
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static CancelResult RequestCancel(string api_key, CancelData cancel_data)
        {
            Common.SetTLS();

            CancelResult result = null;
            var key = RandomString(32);
            var enc_key = Convert.ToBase64String(Encoding.UTF8.GetBytes(key));

            var jsonString = JsonConvert.SerializeObject(cancel_data);
            var enc_data = AES256Encrypt(jsonString, key);
            var msg = new JObject();
            msg.Add("enc_data", enc_data);
            msg.Add("enc_key", enc_key);

            // Cancellation follows the same encrypt, wrap and post steps as RequestSend, only with
            // the Cancel path.
            var req = RequestURL(API.Cancel, api_key, msg);
            if (req != null)
            {
                // req.ToString re-serializes the parsed reply, and Newtonsoft binds it to
                // CancelResult by field name; reply members with no matching field are ignored.
                result = JsonConvert.DeserializeObject<CancelResult>(req.ToString());
            }
            return result;
        }

        /// <summary>
        /// 승인 조회
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static PayData RequestPayData(string api_key, string pos_no, string approve_date, string busi_no = "", string alltalk_no = "")
        {
            Common.SetTLS();

            // All four keys are always sent, even when busi_no and alltalk_no keep their
            // empty-string defaults.
            var data = new Dictionary<string, string>();
            data.Add("req_posNo", pos_no);
            data.Add("req_approveDate", approve_date);
            data.Add("req_busiNo", busi_no);
            data.Add("req_alltalkNo", alltalk_no);

            var key = RandomString(32);
            var enc_key = Convert.ToBase64String(Encoding.UTF8.GetBytes(key));

            var jsonString = JsonConvert.SerializeObject(data);
            var enc_data = AES256Encrypt(jsonString, key);
            var msg = new JObject();
            msg.Add("enc_data", enc_data);
            msg.Add("enc_key", enc_key);

            var req = RequestURL(API.PayData, api_key, msg);
            if (req == null) return null;

            var result = JsonConvert.DeserializeObject<PayData>(req.ToString());
            return result;
        }


        /// <summary>
        /// URL
        /// </summary>
        private static class URL
        {
            /// <summary> 연결 기본 주소 </summary>
            private static string _base = System.Configuration.ConfigurationManager.AppSettings["Alltalkpay.BaseUrl"] ?? "https://pay.allthatpay.kr/alltalkpay/v2";
            /// <summary> 정보 전송 </summary>
            private static string _send = "/putPaySms.do";
            /// <summary> 결제 취소 </summary>
            private static string _cancel = "/payCancel.do";
            /// <summary> 승인 조회 </summary>
            private static string _paydata = "/approve.do";

            /// <summary> 결제 결과를 받아갈 Callback 주소 </summary>
            public static string Callback = "http://www.callback-host.example/alltalkpay/noti.php";

            /// <summary>
            /// Joins the base and the path with no separator, so a configured base ending in "/"
            /// would give a double slash. API.None yields an empty string.
            /// </summary>
            public static string GetUrl(API action)
            {
                string append = string.Empty;
                switch(action)
                {
                    case API.Send:
                        append = _send;
                        break;
                    case API.Cancel:
                        append = _cancel;
                        break;
                    case API.PayData:
                        append = _paydata;
                        break;
                }
                if (!string.IsNullOrEmpty(append))
                {
                    return string.Format("{0}{1}", _base, append);
                }
                return string.Empty;
            }
        }

        #region 데이터 정의 클래스

        /// <summary>
        /// 빌 데이터
        /// </summary>
        public class BillData
        {
            /// <summary>
            /// Newtonsoft serializes these public fields as JSON keys under their exact names, so
            /// renaming one changes what the server receives. Every field defaults to an empty
            /// string, so unset optional fields still go out as "".
            /// </summary>
            public string req_posNo = string.Empty;     //필수 : pos번호 : CVS(편의점) / CMS(은행)
            public string req_busiNo = string.Empty;    //필수 : 가맹점 사업자 번호
            public string req_trmlId = string.Empty;    //필수 : 가맹점 TID
            public string req_productNm = string.Empty; //필수 : 고객이 지불해야할 빌명
            public string req_tranAmt = string.Empty;   //필수 : 청구금액        
            public string req_taxAmt = string.Empty;    //부가세
            public string req_svcAmt = string.Empty;    //봉사료
            public string req_install = string.Empty;   //할부기간
            public string req_usrAddKey = string.Empty; //가맹점에서 결제후 그대로 받을 이용자 키값
            public string req_usrAddKey1 = string.Empty;//가맹점에서 결제후 그대로 받을 이용자 키값1
            public string req_usrAddKey2 = string.Empty;//가맹점에서 결제후 그대로 받을 이용자 키값2
            public string req_usrAddKey3 = string.Empty;//가맹점에서 결제후 그대로 받을 이용자 키값3
            public string req_usrAddKey4 = string.Empty;//가맹점에서 결제후 그대로 받을 이용자 키값4
            public string req_usrAddKey5 = string.Empty;//가맹점에서 결제후 그대로 받을 이용자 키값5
            public string req_usrAddKey6 = string.Empty;//가맹점에서 결제후 그대로 받을 이용자 키값6
            public string req_usrAddKey7 = string.Empty;//가맹점에서 결제후 그대로 받을 이용자 키값7
            public string req_cardList = string.Empty;  //허용 카드 / SAMSUNG, LOTTE, SHINHAN, KUKMIN, HANAMI, WOORI, HYUNDAI, BC, NH / 미설정 시 모든 카드 사용 가능
            public string req_expireDate = string.Empty;//인터넷 결제기간 / 형식 YYYYMMDDHHMMSS 14자리 / 미설정 시 datetime.max 설정
            public string req_receiveNo = string.Empty; //수신자 전화번호
            public string req_receiveName = string.Empty;//수신자명
            public string req_successUrl = string.Empty;//결제성공 연결주소 / 미전송 시 성공 화면 No Mapping
            public string req_failUrl = string.Empty;   //결제실패 연결주소 / 미전송 시 실패 화면 No Mapping
            public string req_sendUrl = string.Empty;   //결제정보 Callback URL / 미전송시 Callback 기본 주소 사용
            public string req_qrCode = string.Empty;
        }

        /// <summary>
        /// 메시지 발송 결과
        /// </summary>
        public class SendResult
        {
            /// <summary>
            /// Filled from the reply members of the same names; a field stays null when the reply
            /// lacks that member.
            /// </summary>
            public string RET_CODE;
            public string RET_MSG;


            /// <summary>
            /// Only the exact code "0000" counts as success; a null or any other code is a failure.
            /// </summary>
            public bool IsSuccess()
            {
                return (null != RET_CODE && RET_CODE == "0000");
            }

            public string GetMessage()
            {
                return GetResultMessage(RET_CODE);
            }

            public override string ToString()
            {
                // Lists every field as "name : value" through reflection, so fields added later
                // appear without changes here.
                return Common.GetFieldInfo(this);
            }
        }
        /// <summary>
        /// 결제 취소 데이터
        /// </summary>
        public class CancelData
        {
            /// <summary>
            /// Serialized by RequestCancel under the same exact-name rule as BillData.
            /// </summary>
            public string req_posNo = string.Empty;         //pos번호 : CVS(편의점) / CMS(은행)
            public string req_busiNo = string.Empty;        //가맹점 사업자 번호
            public string req_alltalkNo = string.Empty;     //알tok 번호
            public string req_approveDate = string.Empty;   //승인일자 / 승인완료시 그대로 call back되는 값 / 형식 yyyyMMdd 8자리
            public string req_approveNo = string.Empty;     //승인번호 / 승인완료시 받은 승인번호 / 승인번호 or 취소금액 / 둘 중 하나는 필수 입력
            public string req_tranAmt = string.Empty;       //취소금액 / 승인번호 / 취소금액 둘 중 하나는 필수 입력
        }
        /// <summary>
        /// 결제 취소 결과
        /// </summary>
        public class CancelResult
        {
            public string RET_CODE;
            public string RET_MSG;
            /// <summary>
            /// These fields have no defaults and stay null when the reply omits them, unlike
            /// PayData and Approve, whose fields start as empty strings.
            /// </summary>
            public string res_busiNo;
            public string res_alltalkNo;
            public string res_cancelDate;
            public string res_cancelTime;
            public string res_cancelApprNo;

            public bool IsSuccess()
            {
                return (null != RET_CODE && RET_CODE == "0000");
            }

            public string GetMessage()
            {
                return GetResultMessage(RET_CODE);
            }

            public override string ToString()
            {
                return Common.GetFieldInfo(this);
            }
        }

        /// <summary>
        /// 승인 조회 승인정보
        /// </summary>
        public class PayData
        {
            public string RET_CODE = string.Empty;      //결과 코드
            public string RET_MSG = string.Empty;       //결과 메시지
            /// <summary>
            /// DATA_CNT is copied as text from the reply and is not derived from DATA.Count.
            /// </summary>
            public string DATA_CNT = string.Empty;      //결과 데이터 건수
            /// <summary>
            /// Stays null when the reply has no DATA member, which is why ToString checks it before
            /// looping.
            /// </summary>
            public List<Approve> DATA;      //결과 데이터

            public bool IsSuccess()
            {
                return (null != RET_CODE && RET_CODE == "0000");
            }

            public string GetMessage()
            {
                return GetResultMessage(RET_CODE);
            }

            public override string ToString()
            {
                // Prints the header fields, then one reflected block per Approve between two
                // separator lines; the separators also appear when DATA is null.
                var sb = new StringBuilder();
                sb.AppendLine($"RET_CODE : {RET_CODE}");
                sb.AppendLine($"RET_MSG : {RET_MSG}");
                sb.AppendLine($"DATA_CNT : {DATA_CNT}");
                sb.AppendLine("======================================================");
                if (DATA != null)
                {
                    foreach (var item in DATA)
                    {
                        sb.AppendLine(item.ToString());
                    }
                }
                sb.AppendLine("======================================================");

                return sb.ToString();
            }
        }
        /// <summary>
        /// 승인 조회 승인정보
        /// </summary>
        public class Approve
        {
            public override string ToString()
            {
                // Reflection dump through Common.GetFieldInfo, so every res_ field appears.
                return Common.GetFieldInfo(this);
                
            }
            /// <summary>
            /// Each element of the reply's DATA array binds to these fields by name; a member the
            /// reply omits keeps its empty-string default.
            /// </summary>
            public string res_retCode = string.Empty;
            public string res_retMsg = string.Empty;
            public string res_vanGubn = string.Empty;
            public string res_approveDate = string.Empty;
            public string res_approveTime = string.Empty;
            public string res_approveNo = string.Empty;
            public string res_tranAmt = string.Empty;
            public string res_tranTax = string.Empty;
            public string res_etcAmt = string.Empty;
            public string res_otcAmt = string.Empty;
            public string res_chainNo = string.Empty;
            public string res_cardNo = string.Empty;
            public string res_cardCode = string.Empty;
            public string res_carName = string.Empty;
            public string res_mcardCode = string.Empty;
            public string res_mcardName = string.Empty;
            public string res_posNo = string.Empty;
            public string res_busiNo = string.Empty;
            public string res_trmlId = string.Empty;
            public string res_alltalkNo = string.Empty;
            public string res_cardType = string.Empty;

            public string res_usrAddKey = string.Empty;
            public string res_usrAddKey1 = string.Empty;
            public string res_usrAddKey2 = string.Empty;
            public string res_usrAddKey3 = string.Empty;
            public string res_usrAddKey4 = string.Empty;
            public string res_usrAddKey5 = string.Empty;
            public string res_usrAddKey6 = string.Empty;
            public string res_usrAddKey7 = string.Empty;
        }
        #endregion 
    }
}
