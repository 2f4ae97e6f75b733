/*
 * Runs a card approval, a receipt print and a cancel on the Smartro terminal, each request inside
 * Confirming so that its approval dialog is answered. The receipt text carries the approval
 * number. The cancel reuses the request with Reserved2 set to that number; unlike the other
 * terminal examples, no PayDate is set. Close comes before IsConnected, so the printed state is
 * the state after closing.
 */
using System;
using Torbebex.Prinevik.Pay;
using VelteRel.Prinevik.Pay;

namespace Prinevik.Example
{
    public static partial class Program
    {
        /// <summary>The Smartro terminal through its approval dialog; the SMTCommon stand-in plays the terminal and the approval service.</summary>
        private static void SmartroVerb()
        {
            var pay = new Smartro();
            Console.WriteLine("connect: " + pay.PayCatSettings(new SerialInfo { com_port = "COM3", baud_rate = 38400 }, CATType.SMARTRO));
            var msg = new PayRequestMsg { BusinessNo = "1234567890", CardPrice = 30000, CardVATPrice = 3000 };
            var approval = Confirming(() => pay.RequestPayForCard(msg));
            Console.WriteLine($"approval: {approval.IsSuccess} {approval.ApprovalNo}");
            pay.PrintReceipt("상호 : 예제상점" + Environment.NewLine + "승인번호 : " + approval.ApprovalNo);

            msg.Reserved2 = approval.ApprovalNo;
            var cancel = Confirming(() => pay.CancelPayForCard(msg));
            Console.WriteLine($"cancel: {cancel.IsSuccess} {cancel.ApprovalNo}");
            pay.Close();
            Console.WriteLine("connected: " + pay.IsConnected());
        }
    }
}
