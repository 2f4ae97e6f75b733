/*
 * Runs the SKT IMS caller-ID client: it registers the account, opens it, has IMS_Network_Incoming
 * deliver an incoming call and then an SMS, places a click-to-call, and closes. Between steps,
 * Wait pumps the message loop so that queued work runs. Because Wait goes through Confirming, any
 * modal form shown meanwhile is answered. IsOpen is printed after opening and again after closing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VelteRel.Prinevik.Common.Device.CID;

namespace Prinevik.Example
{
    public static partial class Program
    {
        /// <summary>The IMS stand-in's network side: an incoming call, or an SMS when sms is given.</summary>
        [DllImport("SKB_OpenAPI_IMS.dll")]
        private static extern int IMS_Network_Incoming(string caller, string callee, string sms, int seconds);

        /// <summary>Runs the message loop for a while, answering the message boxes that open.</summary>
        private static void Wait(int milliseconds)
        {
            // The lambda returns 0 only to fit Confirming's Func; what matters is that
            // Confirming's timer answers modal forms while the loop runs.
            Confirming(() =>
            {
                var watch = Stopwatch.StartNew();
                // DoEvents every 10 ms keeps timer ticks and posted callbacks flowing, which a
                // plain Sleep for the whole time would block.
                while (watch.ElapsedMilliseconds < milliseconds)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
                return 0;
            });
        }

        /// <summary>Caller ID over SKT IMS; the stand-in's IMS_Network_Incoming plays the phone network.</summary>
        private static void SKTVerb()
        {
            var cid = new MELMERIO();
            Listen(cid);
            cid.SMSEvent = (caller, callee, message) => Console.WriteLine($"sms: {caller} -> {callee}: {message}");
            // One dictionary serves both the registration call and Open.
            var account = new Dictionary<string, string>
            {
                ["phoneNumber"] = "070-1234-5678", ["authKey"] = "APPKEY", ["id"] = "shop01", ["passwd"] = "secret",
                ["newId"] = "shop01", ["newPass"] = "secret", ["authNo"] = "1234",
            };
            Console.WriteLine("register: " + cid.EtcFunction("사용자등록", account));
            Wait(500);
            cid.Open(account);
            Wait(500);
            Console.WriteLine($"open: {cid.IsOpen}");
            // First comes a call with no SMS and 2 seconds, then an SMS with 0 seconds. Wait(2500)
            // leaves time for both to be handled.
            IMS_Network_Incoming("01099998888", "07012345678", null, 2);
            IMS_Network_Incoming("01099998888", "07012345678", "예약 확인 부탁드립니다", 0);
            Wait(2500);
            cid.ClickToCall("010-1111-2222");
            Wait(1500);
            cid.Close();
            Wait(500);
            Console.WriteLine($"open: {cid.IsOpen}");
        }
    }
}
