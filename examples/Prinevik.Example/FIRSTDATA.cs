/*
 * Runs a card approval, its cancel and a cash receipt on the FIRSTDATA module. Each call runs
 * inside Confirming, so the dialog it opens is confirmed. The cancel reuses the approval's
 * request, with Reserved2 and Reserved3 set to the approval number and approval info and PayDate
 * set to today. Close releases the module at the end.
 */
using System;
using Torbebex.Prinevik.Pay;
using VelteRel.Prinevik.Pay.FIRSTDATA;

namespace Prinevik.Example
{
    public static partial class Program
    {
        /// <summary>The FIRSTDATA terminal through its approval dialog; the FDK stand-in plays the terminal and the approval service.</summary>
        private static void FIRSTDATAVerb()
        {
            var pay = new FDK_MODULE();
            pay.PayCatSettings(new SerialInfo { com_port = "COM5", baud_rate = 38400 }, CATType.FIRSTDATA);
            var msg = new PayRequestMsg { BusinessNo = "1234567890", CardPrice = 20000, CardVATPrice = 2000, ReceiptMsgContent = "상호 : 예제상점" + Environment.NewLine };
            var approval = Confirming(() => pay.RequestPayForCard(msg));
            Console.WriteLine($"approval: {approval.IsSuccess} {approval.ApprovalNo}");

            msg.Reserved2 = approval.ApprovalNo;
            msg.Reserved3 = approval.ApprovalInfo;
            // PayDate takes the current culture's short date format here, unlike the fixed
            // yyyy-MM-dd used by the KSNET example.
            msg.PayDate = DateTime.Today.ToShortDateString();
            var cancel = Confirming(() => pay.CancelPayForCard(msg));
            Console.WriteLine($"cancel: {cancel.IsSuccess} {cancel.ApprovalNo}");

            var cash = Confirming(() => pay.RequestCashReceipt(new PayRequestMsg { BusinessNo = "1234567890", CashPrice = 9000, CashVATPrice = 900 }));
            Console.WriteLine($"cash receipt: {cash.IsSuccess} {cash.ApprovalNo} {cash.ApprovalInfo}");
            pay.Close();
        }
    }
}
