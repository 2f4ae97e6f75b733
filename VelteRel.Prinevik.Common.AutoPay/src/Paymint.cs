/*
 * Calls a remote billing service with JSON POSTs to issue, read, resend, cancel or destroy bills,
 * issue and cancel cash receipts, and read a remaining send count. Each public Request method
 * builds a JObject carrying apikey, member and merchant plus call-specific fields, often with a
 * hash from Common.SHA256Hash over comma-joined values, and passes it to RequestURL. RequestURL
 * resolves the address through the nested URL class, whose base depends on the TestAPI flag, posts
 * the body and returns the parsed reply as a loose object. Callers turn that object back into text
 * and deserialize it into a typed result class, whose IsSuccess checks code "0000".
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VelteRel.Prinevik.Common.AutoPay
{
    public static class Paymint
    {
        //baseURL
        private static class URL
        {
            //BaseURL
            private static string _base = System.Configuration.ConfigurationManager.AppSettings["Paymint.BaseUrl"] ?? @"https://erp-api.payssam.kr";

            //To Test
            private static string _test = @"http://stg.paymint.co.kr:10200";

            //URL
            private static string _send = @"/if/bill/send";
            private static string _cancel = @"/if/bill/cancel";
            private static string _destory = @"/if/bill/destroy";
            private static string _read = @"/if/bill/read";
            private static string _open = @"/if/read/open";
            private static string _remain = @"/if/read/remain_count";
            private static string _merchant = @"/if/read/merchant";
            private static string _resend = @"/if/bill/resend";
            private static string _cashissue = @"/if/cash-receipt/issue";
            private static string _cashcancel = @"/if/cash-receipt/cancel";
            private static string _cashread = @"/if/cash-receipt/read";

            //call back url
            public static string Callback = @"http://www.billnoti.example/Paymint/PaymintNoti.php";

            /// <summary>
            /// Maps the action to its path and prefixes either the test base or the configured
            /// base, taken from the "Paymint.BaseUrl" app setting when the URL class is first used.
            /// TestAPI is read on every call, so changing it redirects every later request.
            /// Example: API.Read with TestAPI false yields the configured base followed by
            /// "/if/bill/read". API.None matches no case and comes back empty.
            /// </summary>
            public static string GetUrl(API action)
            {
                string url = string.Empty;
                switch (action)
                {
                    case API.Send : url = _send; break;
                    case API.Cancel : url = _cancel; break;
                    case API.Destory : url = _destory; break;
                    case API.Read : url = _read; break;                    
                    case API.Open : url = _open; break;
                    case API.Remain : url = _remain; break;
                    case API.Merchant : url = _merchant; break;
                    case API.Resend : url = _resend; break;
                    case API.Cash_Issue: url = _cashissue; break;
                    case API.Cash_Cancel: url = _cashcancel; break;
                    case API.Cash_Read: url = _cashread; break;
                }

                return (!string.IsNullOrEmpty(url)) ? string.Format("{0}{1}", TestAPI ? _test : _base, url) : string.Empty;
            }
        }

        /// <summary>
        /// Shared by every caller and thread in the process; set it before sending, because GetUrl
        /// checks it per request.
        /// </summary>
        public static bool TestAPI = false;

        /// <summary>
        /// Returns the deserialized reply, or null when the status is not OK; an exception is traced
        /// and thrown on to the caller.
        /// </summary>
        private static object RequestURL(API action, JObject data)
        {
            object jsonResult = null;

            try
            {
                // The body is encoded to UTF-8 bytes up front so ContentLength can be the byte
                // count, which differs from the character count for non-ASCII text such as Korean
                // names.
                string jsonReqData = JsonConvert.SerializeObject(data);
                byte[] stream = System.Text.Encoding.UTF8.GetBytes(jsonReqData);

                string reqURL = URL.GetUrl(action);

                HttpWebRequest wReq = (HttpWebRequest)WebRequest.Create(reqURL);
                wReq.ContentType = "application/json; charset=UTF-8";
                wReq.Method = "POST";
                wReq.ContentLength = stream.Length;

                // Traces a deep copy with apikey removed, so the key stays out of the log while
                // the original data still sends it; null data logs as an empty object.
                var logData = (data != null) ? (JObject)data.DeepClone() : new JObject();
                logData.Remove("apikey");
                Trace.TraceInformation(string.Format("Request.{0}::{1}", action.ToString(), JsonConvert.SerializeObject(logData)));

                // The body has to be written in full and the request stream closed before
                // GetResponse is called.
                using (var reqStream = wReq.GetRequestStream())
                {
                    reqStream.Write(stream, 0, stream.Length);
                }

                using (HttpWebResponse wRes = (HttpWebResponse)wReq.GetResponse())
                {
                    // HttpWebRequest raises WebException for 4xx and 5xx statuses, which reaches
                    // the catch below, so this null branch only sees other statuses such as 204.
                    if (wRes.StatusCode != HttpStatusCode.OK)
                        return null;
                    
                    using (StreamReader stRd = new StreamReader(wRes.GetResponseStream()))
                    using (var textReader = new JsonTextReader(stRd))
                    {
                        var serializer = new JsonSerializer();
                        // Without a target type Json.NET returns a token (a JObject for an object
                        // reply); callers call ToString on it and parse the text again into their
                        // typed result.
                        jsonResult = serializer.Deserialize(textReader);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is traced; throw keeps the original stack, so callers receive
                // the same WebException or parse error.
                System.Diagnostics.Trace.TraceError(ex.Message);
                throw;
            }

            return jsonResult;
        }

        /// <summary>
        /// Turns a service code into a Korean message; "0000" and any unlisted code both give an
        /// empty string, so an empty message cannot be read as success.
        /// </summary>
        public static string GetResultMessage(string code)
        {
            string message = string.Empty;

            switch (code)
            {
                case "0000": break;
                case "9999": message = "특정되지 않은 실패. (입력값 오류)"; break;
                case "9800": message = "이미 사용된 Bill ID"; break;
                case "9980": message = "Bill ID에 해당하는 청구서 없음"; break;
                case "9870": message = "동기화 대상 없음 (Call Back URL오류)"; break;
                case "5000": message = "시스템 오류"; break;
                case "1003": message = "DB 에 정보 없음. (APIKey, Member 등)"; break;
                case "1201": message = "잔여 발송톡이 없음. (충전필요)"; break;
                case "1205": message = "청구금액은 100원 이상이어야 함."; break;
            }
            return message;
        }

        /// <summary>
        /// 청구서 발행 API
        /// </summary>
        /// <param name="apikey"></param>
        /// <param name="member"></param>
        /// <param name="merchant"></param>
        /// <param name="bill"></param>
        /// <returns></returns>
        public static SendResult RequestSend(string apikey, string member, string merchant, Bill bill)
        {
            // Mutates the caller's bill before it is serialized below. The hash covers bill_id,
            // phone and price joined by commas: bill_id "B1", phone "0100" and price "1000" hash
            // "B1,0100,1000". callbackURL is overwritten with URL.Callback.
            bill.hash = Common.SHA256Hash(string.Format("{0},{1},{2}", bill.bill_id, bill.phone, bill.price));
            bill.callbackURL = URL.Callback;

            var param = new JObject();
            param.Add("apikey", apikey);
            param.Add("member", member);
            param.Add("merchant", merchant);
            // The bill is nested under "bill" with Bill's field names as keys; unset fields
            // serialize as JSON null.
            param.Add("bill", JObject.Parse(JsonConvert.SerializeObject(bill)));

            object result = RequestURL(API.Send, param);

            // Throws NullReferenceException when RequestURL returned null, on a status other than OK.
            return JsonConvert.DeserializeObject<SendResult>(result.ToString());
        }

        /// <summary>
        /// Typed Send reply; Json.NET fills fields whose names match the reply keys and leaves the
        /// rest null.
        /// </summary>
        public class SendResult
        {
            public string apikey;
            public string member;
            public string merchant;
            public string bill_id;
            public string hash;
            public string shortURL;
            public string code;
            public string msg;

            public bool IsSuccess()
            { return (code != null && code == "0000"); }

            public string GetMessage()
            { return Paymint.GetResultMessage(code); }
        }

        /// <summary>
        /// 청구서 취소 요청 (결제대기는 파기, 결제완료는 취소)
        /// </summary>
        /// <param name="apikey"></param>
        /// <param name="member"></param>
        /// <param name="merchant"></param>
        /// <param name="bill"></param>
        /// <returns></returns>
        public static CancelResult RequestCancel(string apikey, string member, string merchant, Bill bill)
        {
            var param = new JObject();
            param.Add("apikey", apikey);
            param.Add("member", member);
            param.Add("merchant", merchant);
            param.Add("bill_id", bill.bill_id);
            param.Add("price", bill.price);
            // This hash covers only bill_id and price, e.g. "B1,1000", unlike Send, which also
            // includes phone.
            param.Add("hash", Common.SHA256Hash(string.Format("{0},{1}", bill.bill_id, bill.price)));

            // Reads the bill first, which costs an extra round trip; if that read fails, it
            // throws before any cancel request is sent.
            var readObj = RequestRead(apikey, member, merchant, bill.bill_id);

            //상태에 따라서 취소와 파기를 구별하여 보낸다.
            API action = API.Destory;
            // "W" keeps the destroy endpoint and "F" selects cancel; any other state, including
            // null, "C" or "D", keeps the destroy default. The same param is posted either way.
            switch(readObj.appr_state)
            {
                case "W": action = API.Destory; break;
                case "F": action = API.Cancel; break;
            }

            object result = RequestURL(action, param);

            return JsonConvert.DeserializeObject<CancelResult>(result.ToString());
        }

        /// <summary>
        /// 청구서 파기 요청
        /// </summary>
        /// <param name="apikey"></param>
        /// <param name="member"></param>
        /// <param name="merchant"></param>
        /// <param name="bill"></param>
        /// <returns></returns>
        public static CancelResult RequestDestory(string apikey, string member, string merchant, Bill bill)
        {
            // Same payload and hash as RequestCancel, but it always posts to the destroy endpoint
            // and skips the state read.
            var param = new JObject();
            param.Add("apikey", apikey);
            param.Add("member", member);
            param.Add("merchant", merchant);
            param.Add("bill_id", bill.bill_id);
            param.Add("price", bill.price);
            param.Add("hash", Common.SHA256Hash(string.Format("{0},{1}", bill.bill_id, bill.price)));

            object result = RequestURL(API.Destory, param);

            return JsonConvert.DeserializeObject<CancelResult>(result.ToString());
        }

        /// <summary>
        /// Shared reply type for both the cancel and destroy endpoints.
        /// </summary>
        public class CancelResult
        {
            public string apikey;
            public string member;
            public string merchant;
            public string bill_id;
            public string hash;
            public string appr_num;
            public string appr_origin_num;
            public string appr_cancel_dt;
            public string code;
            public string msg;

            public bool IsSuccess()
            { return (code != null && code == "0000"); }

            public string GetMessage()
            { return Paymint.GetResultMessage(code); }
        }

        /// <summary>
        /// 청구서 정보 조회
        /// </summary>
        /// <param name="apikey"></param>
        /// <param name="member"></param>
        /// <param name="merchant"></param>
        /// <param name="bill_id"></param>
        /// <returns></returns>
        public static ReadResult RequestRead(string apikey, string member, string merchant, string bill_id)
        {
            var param = new JObject();
            param.Add("apikey", apikey);
            param.Add("member", member);
            param.Add("merchant", merchant);
            param.Add("bill_id", bill_id);

            object result = RequestURL(API.Read, param);

            // The reply's appr_state is what RequestCancel uses to choose between cancel and
            // destroy.
            return JsonConvert.DeserializeObject<ReadResult>(result.ToString());
        }

        public class ReadResult
        {
            public string apikey;
            public string bill_id;
            public string appr_pay_type;
            public string appr_dt;
            public string appr_origin_dt;
            public string appr_price;
            public string appr_issuer;
            public string appr_issuer_cd;
            public string appr_issuer_num;
            public string appr_acquirer_cd;
            public string appr_acquirer_nm;
            public string appr_num;
            public string appr_origin_num;
            public string appr_monthly;
            public string appr_state;

            /// <summary>
            /// Maps the four known state letters to Korean labels; any other value or null gives an
            /// empty string.
            /// </summary>
            public string GetState()
            {
                string state = string.Empty;
                switch (appr_state)
                {
                    case "F" : state = "결제완료"; break;
                    case "W" : state = "결제대기"; break;
                    case "C" : state = "취소"; break;
                    case "D" : state = "파기"; break;
                }

                return state;
            }
        }

        /// <summary>
        /// 결제대기 내역 재발송
        /// </summary>
        /// <param name="apikey"></param>
        /// <param name="member"></param>
        /// <param name="merchant"></param>
        /// <param name="bill_id"></param>
        public static void RequestResend(string apikey, string member, string merchant, string bill_id)
        {
            var param = new JObject();
            param.Add("apikey", apikey);
            param.Add("member", member);
            param.Add("merchant", merchant);
            param.Add("bill_id", bill_id);

            // The parsed reply is discarded; only an exception from RequestURL tells the caller
            // the resend failed.
            RequestURL(API.Resend, param);
        }

        /// <summary>
        /// Reply shape for a resend, with the same code and message helpers as the other results.
        /// </summary>
        public class ResendResult
        {
            public string code;
            public string msg;

            public bool IsSuccess()
            { return (code != null && code == "0000"); }

            public string GetMessage()
            { return Paymint.GetResultMessage(code); }
        }

        
        /// <summary>
        /// 남은 건수 조회
        /// </summary>
        /// <param name="apikey"></param>
        /// <returns></returns>
        public static int RequestRemainCount(string apikey)
        {
            int count = 0;

            try
            {
                var param = new JObject();
                param.Add("apikey", apikey);

                object result = RequestURL(API.Remain, param);

                JObject joResult = JObject.Parse(result.ToString());

                // Expects a reply like {"info":{"remain_count":"12"}}, which gives 12.
                count = Convert.ToInt32(joResult["info"]["remain_count"].ToString());
            }
            catch (Exception ex)
            {
                // Every failure is traced and reported as 0: a transport error, a null result on a
                // non-OK status, a missing "info" key or a non-numeric count. Callers cannot tell
                // an empty balance from a failed call.
                System.Diagnostics.Trace.TraceInformation(string.Format("Paymint.RequestRemainCount::{0}", ex.Message));
                count = 0;
            }

            return count;
        }
        
        /// <summary>
        /// Serialized with these exact field names under "bill"; RequestSend fills hash and
        /// callbackURL, so values set there by the caller are replaced.
        /// </summary>
        public class Bill
        {
            public string bill_id;
            public string product_nm;
            public string message;
            public string member_nm;
            public string phone;
            public string price;
            public string expire_dt;
            public string callbackURL;
            public string hash;
        }

        /// <summary>
        /// RequestCashReceipt sends every field, hash included; CancelCashReceipt reads only
        /// bill_id, price and trader.
        /// </summary>
        public class CashBill
        {
            public string bill_id;
            public string price;
            public string supply_price;
            public string tax;
            public string hash;
            public string trader;
            public string issuance_number;   
        }


        public class CashReceiptIssueResult
        {
            public string apikey;
            public string member;
            public string merchant;
            public string bill_id;
            public string hash;
            public string trader;
            public string appr_cash_num;
            public string issuance_number; 
            public string code;
            public string msg;

            public bool IsSuccess()
            { return (code != null && code == "0000"); }

            public string GetMessage()
            { return Paymint.GetResultMessage(code); }
        }


        /// <summary>
        /// 현금영수증 승인 요청
        /// </summary>
        /// <param name="apikey"></param>
        /// <param name="member"></param>
        /// <param name="merchant"></param>
        /// <param name="bill"></param>
        /// <returns></returns>
        public static CashReceiptIssueResult RequestCashReceipt(string apikey, string member, string merchant, CashBill bill)
        {
            // Overwrites the caller's hash with one over bill_id and price, e.g. "B1,1000", before
            // the bill is serialized.
            bill.hash = Common.SHA256Hash(string.Format("{0},{1}", bill.bill_id, bill.price));
           
            var param = new JObject();
            param.Add("apikey", apikey);
            param.Add("member", member);
            param.Add("merchant", merchant);
            param.Add("bill", JObject.Parse(JsonConvert.SerializeObject(bill)));

            object result = RequestURL(API.Cash_Issue, param);

            return JsonConvert.DeserializeObject<CashReceiptIssueResult>(result.ToString());
        }

        public class CashReceiptCancelResult
        {
            public string apikey;
            public string member;
            public string merchant;
            public string bill_id;
            public string hash;
            public string appr_cash_num;           
            public string code;
            public string msg;

            public bool IsSuccess()
            { return (code != null && code == "0000"); }

            public string GetMessage()
            { return Paymint.GetResultMessage(code); }
        }


        /// <summary>
        /// 승인 현금영수증 승인 취소 요청
        /// </summary>
        /// <param name="apikey"></param>
        /// <param name="member"></param>
        /// <param name="merchant"></param>
        /// <param name="bill"></param>
        /// <returns></returns>
        public static CashReceiptCancelResult CancelCashReceipt(string apikey, string member, string merchant, CashBill bill)
        {
            var param = new JObject();
            param.Add("apikey", apikey);
            param.Add("member", member);
            param.Add("merchant", merchant);
            param.Add("bill_id", bill.bill_id);
            param.Add("price", bill.price);
            param.Add("trader", bill.trader);
            // Sends flat fields rather than a nested bill and computes the hash locally, leaving
            // bill.hash untouched.
            param.Add("hash", Common.SHA256Hash(string.Format("{0},{1}", bill.bill_id, bill.price)));

            object result = RequestURL(API.Cash_Cancel, param);

            return JsonConvert.DeserializeObject<CashReceiptCancelResult>(result.ToString());
        }


        /// <summary>
        /// None has no path in GetUrl; the other members each select one endpoint there.
        /// </summary>
        private enum API
        {
            None,
            Send,
            Cancel,
            Destory,
            Read,
            Open,
            Remain,
            Merchant,
            Resend,
            Cash_Issue,
            Cash_Cancel,
            Cash_Read
        }
    }
}
