using System;
using System.Collections.Generic;
using VelteRel.Prinevik.Common.Device.CID;

namespace Prinevik.Example
{
    public static partial class Program
    {
        private static void Listen(ICID cid)
        {
            // The handlers are assigned rather than added, so each call replaces any handler set
            // before.
            cid.LogEvent = (number, message) => Console.WriteLine($"log [{number}]: {message}");
            cid.RecvDataEvent = (time, receiver, caller, popup) => Console.WriteLine($"popup: {caller} -> {receiver} ({popup})");
            cid.CallInfoEvent = (time, number, direction, seconds) => Console.WriteLine($"call: {number} direction {direction}, {seconds}s");
        }

        /// <summary>The KT internet phone; the stand-in's static calls play the phone network.</summary>
        private static void KTVerb()
        {
            // Registers the same id and number that the Open settings below use.
            AxKTPCBizLib.AxKTPCBizX.RegisterNumber("shop01", "0212345678");
            var cid = new KTCID();
            Listen(cid);
            cid.Open(new Dictionary<string, string> { ["phoneNumber"] = "0212345678", ["type"] = "1", ["authKey"] = "AUTHKEY", ["id"] = "shop01", ["passwd"] = "secret" });
            Console.WriteLine($"open: {cid.IsOpen}");
            // The call is raised after Listen and Open, so the handlers print it.
            AxKTPCBizLib.AxKTPCBizX.IncomingCall("0212345678", "01099998888", 37);
            cid.ClickToCall("01011112222");
            cid.EtcFunction("환경설정", null);
            // Prints the menu calls recorded so far.
            Console.WriteLine("menu: " + string.Join(", ", AxKTPCBizLib.AxKTPCBizX.MenuCalls));
            cid.Close();
            Console.WriteLine($"open: {cid.IsOpen}");
        }

        /// <summary>The serial caller-ID box on the given port.</summary>
        private static void SerialVerb(string[] args)
        {
            var cid = new CIDSpeedBurumiComm();
            Listen(cid);
            try
            {
                // The port comes from args[1] when given. Any exception from Open, the wait or
                // Close prints one line, and Close is skipped when Open throws.
                cid.Open(args.Length > 1 ? args[1] : "/dev/ttyS0");
                Console.WriteLine("port open; calls print as they come (Enter stops)");
                Console.ReadLine();
                cid.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("port: " + ex.Message);
            }
        }
    }
}
