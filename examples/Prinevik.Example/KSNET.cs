using System;
using AxKSNET_DONGLELib;
using Torbebex.Prinevik.Pay;

namespace Prinevik.Example
{
    public static partial class Program
    {
        /// <summary>The KSNET terminal and sign pad; the dongle stand-in plays the terminal, the approval service and the customer.</summary>
        private static void KSNETVerb()
        {
            AxKSNet_Dongle.Attach("COM3");
            var pay = new KSNET();
            Console.WriteLine("connect: " + pay.PayCatSettings(new SerialInfo { com_port = "COM3", baud_rate = 38400 }, CATType.KSNET));
            pay.PayServerSetting("127.0.0.1", 9562);
            var msg = new PayRequestMsg { BusinessNo = "1234567890", CardPrice = 10000, CardVATPrice = 1000, ReceiptMsgContent = "상호 : 예제상점" + Environment.NewLine };
            var approval = Confirming(() => pay.RequestPayForCard(msg));
            Console.WriteLine($"approval: {approval.IsSuccess} {approval.ApprovalNo}");

            pay.SignPadSettings(new SerialInfo { com_port = "COM4", baud_rate = 38400 });
            // The atDialog action keys a signature on the pad just before the dialog's OK is
            // pressed, so the pad has data when the signature is read.
            var sign = Confirming(() => pay.ShowSignPadDialog(InputType.SIGNPAD, new[] { "결제금액", "11,000원" }), () => AxKSNet_Dongle.PadInput("SIGN:0a1b2c3d"));
            Console.WriteLine("signature: " + sign);

            msg.Reserved2 = approval.ApprovalNo;
            msg.PayDate = DateTime.Today.ToString("yyyy-MM-dd");
            var cancel = Confirming(() => pay.CancelPayForCard(msg));
            Console.WriteLine($"cancel: {cancel.IsSuccess} {cancel.ApprovalNo}");
            pay.Close();
            Console.WriteLine("connected: " + pay.IsConnected());
        }
    }
}
