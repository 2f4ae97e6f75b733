// Stand-in for the Paymint and Alltalkpay web services, hosts that can't be had here.
// An HttpListener on 127.0.0.1 answers both from what it is sent, with its state in memory.
// It is a billing service: a bill stays unpaid unless a test's own call (MarkPaid, ApproveAlltalk) pays it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PayGateway
{
    public class Gateway : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, JObject> _bills = new Dictionary<string, JObject>();
        private readonly List<JObject> _alltalkBills = new List<JObject>();
        private readonly List<JObject> _approvals = new List<JObject>();
        private int _serial = 1000;

        public int RemainCount = 100;

        public Gateway(int port)
        {
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        public static void Main(string[] args)
        {
            using (var gateway = new Gateway(args.Length > 0 ? int.Parse(args[0]) : 18080))
            {
                gateway.Start();
                Console.WriteLine("PayGateway listening; Ctrl+C stops it.");
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
        }

        public void Start()
        {
            _listener.Start();
            _listener.BeginGetContext(OnContext, null);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        /// <summary>Paymint: the customer pays a waiting bill.</summary>
        public void MarkPaid(string billId)
        {
            lock (_bills)
            {
                _bills[billId]["appr_state"] = "F";
                _bills[billId]["appr_num"] = (++_serial).ToString("D8");
            }
        }

        /// <summary>Alltalkpay: the customer pays the oldest unpaid bill of the pos number; answers its approval number.</summary>
        public string ApproveAlltalk(string posNo)
        {
            lock (_bills)
            {
                var bill = _alltalkBills.First(b => (string)b["req_posNo"] == posNo && b["paid"] == null);
                bill["paid"] = true;
                var approve = new JObject
                {
                    ["res_retCode"] = "0000",
                    ["res_approveDate"] = DateTime.Now.ToString("yyyyMMdd"),
                    ["res_approveTime"] = DateTime.Now.ToString("HHmmss"),
                    ["res_approveNo"] = (++_serial).ToString("D8"),
                    ["res_tranAmt"] = bill["req_tranAmt"],
                    ["res_posNo"] = posNo,
                    ["res_busiNo"] = bill["req_busiNo"],
                    ["res_trmlId"] = bill["req_trmlId"],
                    ["res_alltalkNo"] = "AT" + _serial,
                };
                _approvals.Add(approve);
                return (string)approve["res_approveNo"];
            }
        }

        private void OnContext(IAsyncResult ar)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(ar);
                _listener.BeginGetContext(OnContext, null);
            }
            catch (Exception) { return; }

            JObject answer;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                var body = JObject.Parse(reader.ReadToEnd());
                var path = context.Request.Url.AbsolutePath;
                lock (_bills)
                    answer = path.StartsWith("/alltalkpay/v2/") ? Alltalkpay(path, context.Request.Headers["Authorization"], body) : Paymint(path, body);
            }
            var bytes = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
            context.Response.ContentType = "application/json; charset=UTF-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static string Hash(string data)
        {
            using (var sha = SHA256.Create())
                return string.Concat(sha.ComputeHash(Encoding.ASCII.GetBytes(data)).Select(b => b.ToString("x2")));
        }

        private JObject Paymint(string path, JObject req)
        {
            var answer = new JObject { ["apikey"] = req["apikey"], ["member"] = req["member"], ["merchant"] = req["merchant"] };
            var flat = req["bill"] as JObject ?? req;
            var id = (string)flat["bill_id"];
            answer["bill_id"] = id;
            _bills.TryGetValue(id ?? "", out var bill);
            string code = "0000";
            switch (path)
            {
                case "/if/bill/send":
                    int.TryParse((string)flat["price"], out var price);
                    if ((string)flat["hash"] != Hash($"{id},{flat["phone"]},{flat["price"]}")) code = "9999";
                    else if (bill != null) code = "9800";
                    else if (price < 100) code = "1205";
                    else if (RemainCount <= 0) code = "1201";
                    else
                    {
                        RemainCount--;
                        flat["appr_state"] = "W";
                        _bills[id] = flat;
                        answer["shortURL"] = "http://127.0.0.1/b/" + id;
                    }
                    break;
                case "/if/read/remain_count":
                    answer["info"] = new JObject { ["remain_count"] = RemainCount.ToString() };
                    break;
                case "/if/cash-receipt/issue":
                case "/if/cash-receipt/cancel":
                    if ((string)flat["hash"] != Hash($"{id},{flat["price"]}")) code = "9999";
                    else { answer["appr_cash_num"] = (++_serial).ToString("D9"); answer["trader"] = flat["trader"]; }
                    break;
                default:
                    if (bill == null) code = "9980";
                    else if (path == "/if/bill/read")
                    {
                        answer["appr_state"] = bill["appr_state"];
                        answer["appr_price"] = bill["price"];
                        if (bill["appr_num"] != null) answer["appr_num"] = bill["appr_num"];
                    }
                    else if (path == "/if/bill/cancel") { bill["appr_state"] = "C"; answer["appr_cancel_dt"] = DateTime.Now.ToString("yyyyMMddHHmmss"); }
                    else if (path == "/if/bill/destroy") bill["appr_state"] = "D";
                    else if (path != "/if/bill/resend") code = "9999";
                    break;
            }
            answer["code"] = code;
            answer["msg"] = code == "0000" ? "success" : "fail";
            return answer;
        }

        private JObject Alltalkpay(string path, string authorization, JObject req)
        {
            if (authorization == null || !authorization.StartsWith("Bearer ") || authorization.Length <= 7)
                return new JObject { ["RET_CODE"] = "1000", ["RET_MSG"] = "unauthorized" };
            JObject data;
            try { data = JObject.Parse(Decrypt((string)req["enc_data"], (string)req["enc_key"])); }
            catch (Exception) { return new JObject { ["RET_CODE"] = "1001", ["RET_MSG"] = "key mismatch" }; }

            var answer = new JObject { ["RET_CODE"] = "0000", ["RET_MSG"] = "success" };
            switch (path)
            {
                case "/alltalkpay/v2/putPaySms.do":
                    _alltalkBills.Add(data);
                    break;
                case "/alltalkpay/v2/approve.do":
                    var found = _approvals.Where(a => (string)a["res_posNo"] == (string)data["req_posNo"] && (string)a["res_approveDate"] == (string)data["req_approveDate"]).ToList();
                    answer["DATA_CNT"] = found.Count.ToString();
                    answer["DATA"] = new JArray(found);
                    break;
                case "/alltalkpay/v2/payCancel.do":
                    var approve = _approvals.FirstOrDefault(a => (string)a["res_approveNo"] == (string)data["req_approveNo"] && (string)a["res_retCode"] == "0000");
                    if (approve == null) return new JObject { ["RET_CODE"] = "9001", ["RET_MSG"] = "no approval" };
                    approve["res_retCode"] = "CANCEL";
                    answer["res_busiNo"] = approve["res_busiNo"];
                    answer["res_alltalkNo"] = approve["res_alltalkNo"];
                    answer["res_cancelDate"] = DateTime.Now.ToString("yyyyMMdd");
                    answer["res_cancelTime"] = DateTime.Now.ToString("HHmmss");
                    answer["res_cancelApprNo"] = (++_serial).ToString("D8");
                    break;
                default:
                    return new JObject { ["RET_CODE"] = "9000", ["RET_MSG"] = "unknown" };
            }
            return answer;
        }

        private static string Decrypt(string encData, string encKey)
        {
            var hex = Encoding.UTF8.GetString(Convert.FromBase64String(encKey));
            var key = Enumerable.Range(0, 32).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
            using (var aes = Aes.Create())
            {
                aes.Key = key;
                aes.IV = key.Take(16).ToArray();
                var cipher = Convert.FromBase64String(encData);
                return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }
    }
}
