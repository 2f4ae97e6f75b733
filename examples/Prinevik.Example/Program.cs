/*
 * Dispatches the first command-line argument to one example verb. Every verb ignores its arguments
 * except cid-serial, which receives the whole array. Confirming lets the payment and caller-ID
 * examples run without a person at the screen: while the blocking call runs, a Windows Forms timer
 * polls the open modal forms and either clicks OK or closes each one. The Paymint and Alltalkpay
 * verbs call those services' static request methods with fixed sample values and print the
 * answers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VelteRel.Prinevik.Common.AutoPay;

namespace Prinevik.Example
{
    /// <summary>The libraries' host in a few lines: one verb a library.</summary>
    public static partial class Program
    {
        /// <summary>
        /// Keys use the default string comparer, so a verb must match exactly, including case.
        /// </summary>
        private static readonly Dictionary<string, Action<string[]>> Verbs = new Dictionary<string, Action<string[]>>
        {
            ["paymint"] = _ => PaymintVerb(),
            ["alltalkpay"] = _ => AlltalkpayVerb(),
            ["door"] = _ => DoorVerb(),
            ["cid-kt"] = _ => KTVerb(),
            ["cid-serial"] = SerialVerb,
            ["cid-skt"] = _ => SKTVerb(),
            ["controls"] = _ => ControlsVerb(),
            ["ksnet"] = _ => KSNETVerb(),
            ["firstdata"] = _ => FIRSTDATAVerb(),
            ["smartro"] = _ => SmartroVerb(),
        };

        /// <summary>
        /// Windows Forms dialogs and ActiveX controls need a single-threaded apartment on the main
        /// thread.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // With no argument or an unknown verb, the program prints the usage line with the verb
            // list and returns 1. Otherwise it returns 0 once the verb finishes, unless the verb
            // throws.
            if (args.Length == 0 || !Verbs.ContainsKey(args[0]))
            {
                Console.WriteLine("usage: Prinevik.Example.exe VERB [ARG]\nverbs: " + string.Join(", ", Verbs.Keys));
                return 1;
            }
            Verbs[args[0]](args);
            return 0;
        }

        /// <summary>
        /// Runs the call as a cashier would: each dialog that opens is confirmed with its OK button
        /// (after atDialog, what happens at the terminal meanwhile), each message box read and closed.
        /// </summary>
        private static T Confirming<T>(Func<T> call, Action atDialog = null)
        {
            // answering holds the forms already queued for an answer, so a dialog still open at
            // the next tick is not answered twice. The Add call inside Where both tests a form and
            // marks it.
            var answering = new HashSet<Form>();
            // A Windows Forms timer ticks on this thread only while messages are pumped, which
            // happens inside the modal dialogs that call opens or inside Wait's DoEvents loop.
            // Disposing the timer at the end of the using stops the polling.
            using (var timer = new Timer { Interval = 300, Enabled = true })
            {
                timer.Tick += (s, e) =>
                {
                    // ToList runs the Where, and with it each Add, before any answer is posted.
                    foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && answering.Add(f)).ToList())
                    {
                        form.BeginInvoke((Action)(() =>
                        {
                            // A form with a control named btnOK anywhere inside it is confirmed.
                            // Any other modal form is treated as a message and closed.
                            if (form.Controls.Find("btnOK", true).FirstOrDefault() is IButtonControl ok)
                            {
                                Console.WriteLine($"dialog: {form.Text}: OK");
                                // atDialog runs before each OK click, so it runs once per dialog,
                                // not once per call.
                                atDialog?.Invoke();
                                ok.PerformClick();
                            }
                            else
                            {
                                Console.WriteLine($"message box: {form.Text}");
                                form.Close();
                            }
                            // Removing the form lets the same form instance be answered again if
                            // it is shown again later.
                            answering.Remove(form);
                        }));
                    }
                };
                // call runs inside the using, so the timer is disposed whether call returns or
                // throws.
                return call();
            }
        }

        private static void PaymintVerb()
        {
            // bill_id gets a new value on each run from DateTime.Now.Ticks, which keeps the send
            // from reusing an earlier bill.
            var bill = new Paymint.Bill { bill_id = "EX" + DateTime.Now.Ticks, product_nm = "회원권", member_nm = "홍길동", phone = "01012345678", price = "15000" };
            var sent = Paymint.RequestSend("key", "member", "merchant", bill);
            Console.WriteLine($"send: {sent.code} {sent.shortURL}");
            var read = Paymint.RequestRead("key", "member", "merchant", bill.bill_id);
            Console.WriteLine($"read: {read.appr_state} {read.GetState()} {read.appr_price}");
            Console.WriteLine($"remain: {Paymint.RequestRemainCount("key")}");
            var cancel = Paymint.RequestCancel("key", "member", "merchant", bill);
            // The bill is read again after the cancel, so the printed state is the state after
            // cancelling.
            Console.WriteLine($"cancel: {cancel.code} -> {Paymint.RequestRead("key", "member", "merchant", bill.bill_id).GetState()}");
        }

        private static void AlltalkpayVerb()
        {
            var bill = new Alltalkpay.BillData { req_posNo = "CVS", req_busiNo = "1234567890", req_trmlId = "T1", req_productNm = "회원권", req_tranAmt = "15000", req_receiveNo = "01012345678" };
            Console.WriteLine("send: " + Alltalkpay.RequestSend("key", bill));
            Console.WriteLine("approvals: " + Alltalkpay.RequestPayData("key", "CVS", DateTime.Now.ToString("yyyyMMdd")));
            Console.WriteLine("cancel: " + Alltalkpay.RequestCancel("key", new Alltalkpay.CancelData { req_posNo = "CVS", req_approveNo = "00000000" }));
        }
    }
}
