/*
 * Tests the KSNET payment driver against the AxKSNet_Dongle control: connecting the terminal, card
 * approval and cancel, cash receipts, combined card-and-cash payments, free-text receipt printing
 * and sign-pad input. Before each test the constructor attaches the dongle on COM7 with a sign pad
 * present. Connected then opens the terminal on that port and sets the payment server address, and
 * most tests call it first. Each driver call runs through PayDialogs.Run, which confirms the
 * dialogs, can feed pad input while a dialog is open, and captures the printed text that the tests
 * check.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using AxKSNET_DONGLELib;
using Torbebex.Prinevik.Pay;
using Xunit;

namespace Prinevik.Tests
{
    public class KSNETTests : IDisposable
    {
        private readonly KSNET _ksnet = new KSNET();

        /// <summary>
        /// Runs before every test: the dongle is attached on COM7, the port that Connected opens,
        /// and a sign pad is marked present. The failing-pad test clears that flag itself.
        /// </summary>
        public KSNETTests()
        {
            AxKSNet_Dongle.Attach("COM7");
            AxKSNet_Dongle.SignPadAttached = true;
        }

        public void Dispose() => _ksnet.Close();

        private KSNET Connected()
        {
            // The terminal is opened first, and the server address and port are set afterwards on
            // the connected driver.
            Assert.True(_ksnet.PayCatSettings(new SerialInfo { com_port = "COM7", baud_rate = 38400 }, CATType.KSNET));
            _ksnet.PayServerSetting("127.0.0.1", 9562);
            return _ksnet;
        }

        /// <summary>
        /// The default card request is 10000 plus 1000 VAT, so the receipt total reads 11,000.
        /// </summary>
        private static PayRequestMsg Card(decimal price = 10000, decimal vat = 1000) =>
            new PayRequestMsg { BusinessNo = "1234567890", CardPrice = price, CardVATPrice = vat, ReceiptMsgContent = "상호 : 테스트상점\r\n" };

        [Fact]
        public void PayCatSettingsConnectsTheTerminal()
        {
            // A freshly constructed driver starts disconnected.
            Assert.False(_ksnet.IsConnected());
            Connected();
            Assert.True(_ksnet.IsConnected());
            // The overload without arguments answers true once the terminal is connected.
            Assert.True(_ksnet.PayCatSettings());
            _ksnet.Close();
            Assert.False(_ksnet.IsConnected());
        }

        [Fact]
        public void ATerminalThatFailsToConnectIsReported()
        {
            // COM99 is not the attached port, so connecting fails. The call returns false and
            // exactly one error dialog is shown.
            var run = PayDialogs.Run(() => _ksnet.PayCatSettings(new SerialInfo { com_port = "COM99", baud_rate = 38400 }, CATType.KSNET));
            Assert.False(run.Result);
            Assert.Equal(new[] { "결제오류" }, run.Shown);
            Assert.False(_ksnet.IsConnected());

            // A failed attempt on a driver that was already connected leaves it disconnected too.
            Connected();
            PayDialogs.Run(() => _ksnet.PayCatSettings(new SerialInfo { com_port = "COM99", baud_rate = 38400 }, CATType.KSNET));
            Assert.False(_ksnet.IsConnected());
            _ksnet.Close();
        }

        [Fact]
        public void ACardApprovalPrintsItsReceiptAndACancelUndoesIt()
        {
            Connected();
            var approval = PayDialogs.Run(() => _ksnet.RequestPayForCard(Card()));
            Assert.True(approval.Result.IsSuccess);
            Assert.Matches("^[0-9]{8}$", approval.Result.ApprovalNo);
            Assert.Equal(new[] { "신용카드 승인" }, approval.Shown);
            // The total is price plus VAT, 10000 + 1000 = 11,000, printed with a thousands
            // separator.
            Assert.Contains("결제금액 : 11,000", approval.Result.ReceiptPaper);
            // The receipt begins with the request's ReceiptMsgContent header.
            Assert.StartsWith("상호 : 테스트상점", approval.Result.ReceiptPaper);
            Assert.Equal(1, approval.Printed.Slips());
            Assert.Contains("승인번호 : " + approval.Result.ApprovalNo, approval.Printed);

            var msg = Card();
            msg.Reserved2 = approval.Result.ApprovalNo;
            // This driver's cancel takes PayDate as yyyy-MM-dd, not in the culture's short date
            // format used by the FIRSTDATA tests.
            msg.PayDate = DateTime.Today.ToString("yyyy-MM-dd");
            var cancel = PayDialogs.Run(() => _ksnet.CancelPayForCard(msg));
            Assert.True(cancel.Result.IsSuccess);
            Assert.Contains("신용카드 취소정보", cancel.Printed);
            // The cancel receipt quotes the original approval number in parentheses.
            Assert.Contains("(" + approval.Result.ApprovalNo + ")", cancel.Result.ReceiptPaper);
        }

        [Fact]
        public void ACancelOfANumberNeverIssuedIsRefused()
        {
            Connected();
            var msg = Card();
            // An approval number that was never issued: the cancel dialog is followed by a failure
            // dialog, and nothing prints.
            msg.Reserved2 = "00000001";
            var cancel = PayDialogs.Run(() => _ksnet.CancelPayForCard(msg));
            Assert.False(cancel.Result.IsSuccess);
            Assert.Equal(new[] { "신용카드 승인 취소", "신용카드 승인 취소 실패" }, cancel.Shown);
            Assert.Equal(0, cancel.Printed.Slips());
        }

        [Fact]
        public void ACashReceiptAndItsCancel()
        {
            Connected();
            // Cash only, with no BusinessNo, unlike the card requests.
            var cash = new PayRequestMsg { CashPrice = 5000, CashVATPrice = 500 };
            var receipt = PayDialogs.Run(() => _ksnet.RequestCashReceipt(cash));
            Assert.True(receipt.Result.IsSuccess);
            Assert.Contains("현금영수증(소득공제)", receipt.Printed);

            // Only Reserved2 is set for the cancel. No PayDate is given.
            cash.Reserved2 = receipt.Result.ApprovalNo;
            var cancel = PayDialogs.Run(() => _ksnet.CancelCashReceipt(cash));
            Assert.True(cancel.Result.IsSuccess);
            Assert.Contains("현금영수증(소득공제) 취소", cancel.Printed);
        }

        [Fact]
        public void CardAndCashShareOneSlipAndLaterCardsPrintTheirOwn()
        {
            Connected();
            var msg = Card();
            msg.CashPrice = 3000;
            var both = PayDialogs.Run(() => _ksnet.RequestCardCash(msg));
            Assert.True(both.Result.All(r => r.IsSuccess));
            Assert.Equal(1, both.Printed.Slips());
            // Both responses carry the same combined receipt but different approval numbers.
            Assert.Equal(both.Result[1].ReceiptPaper, both.Result[0].ReceiptPaper);
            Assert.Contains("신용카드 결제정보", both.Result[1].ReceiptPaper);
            Assert.Contains("현금영수증", both.Result[1].ReceiptPaper);
            Assert.NotEqual(both.Result[0].ApprovalNo, both.Result[1].ApprovalNo);

            // A card approval afterwards prints its own slip again.
            var later = PayDialogs.Run(() => _ksnet.RequestPayForCard(Card()));
            Assert.Equal(1, later.Printed.Slips());
        }

        /// <summary>
        /// Receipt text with a header row, a 36-character item line, a rule of dashes and a total
        /// line. PrintReceipt reshapes these lines according to the terminal type.
        /// </summary>
        private const string Receipt = "상호 : 테스트상점\n    상품명       수량      금액\nABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789\n---------------------\n   합    계        11,000";

        [Fact]
        public void PrintReceiptShortensItemLinesAndPrintsTheTotalLarge()
        {
            // On a KSNET terminal each line comes out three characters shorter. Three leading
            // spaces go from the header and from the total, the item line loses IJK, and the rule
            // drops from 21 to 18 dashes. The total line also gets the [x9] prefix.
            var run = PayDialogs.Run(() => _ksnet.PrintReceipt(Receipt));
            Assert.True(run.Result);
            var lines = run.Printed.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Contains(" 상품명       수량      금액", lines);
            Assert.Contains("ABCDEFGHLMNOPQRSTUVWXYZ0123456789", lines);
            Assert.Contains("------------------", lines);
            Assert.Contains("[x9] 합    계        11,000", lines);
        }

        [Fact]
        public void PrintReceiptOnASmartroTerminalPrintsLinesAsTheyAre()
        {
            // With the type switched to SMARTRO, lines keep their full length. The total still
            // gets the [x9] prefix in front of its original spacing.
            _ksnet.SetPayCatType(CATType.SMARTRO);
            var lines = PayDialogs.Run(() => _ksnet.PrintReceipt(Receipt)).Printed.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Contains("ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789", lines);
            Assert.Contains("[x9]    합    계        11,000", lines);
        }

        [Fact]
        public void TheSignPadTakesASignatureOrAPin()
        {
            Assert.True(_ksnet.SignPadSettings(new SerialInfo { com_port = "COM8", baud_rate = 38400 }));
            Assert.True(_ksnet.IsConnectedSignPad());
            // The atDialog action feeds pad input while the sign dialog is open, before OK is
            // pressed, and the dialog answers that input unchanged.
            var sign = PayDialogs.Run(() => _ksnet.ShowSignPadDialog(InputType.SIGNPAD, new[] { "결제금액", "11,000원" }), () => AxKSNet_Dongle.PadInput("SIGN:0a1b2c"));
            Assert.Equal("SIGN:0a1b2c", sign.Result);
            var pin = PayDialogs.Run(() => _ksnet.ShowSignPadDialog(InputType.KEYPAD, new string[0]), () => AxKSNet_Dongle.PadInput("1234"));
            Assert.Equal("1234", pin.Result);
            // Closing the sign pad disconnects only the pad.
            _ksnet.CloseSignPad();
            Assert.False(_ksnet.IsConnectedSignPad());
        }

        [Fact]
        public void APinConfirmedBeforeAnyKeyIsEmptyNotThePreviousCustomers()
        {
            _ksnet.SignPadSettings(new SerialInfo { com_port = "COM8", baud_rate = 38400 });
            // The first customer enters 0077.
            Assert.Equal("0077", PayDialogs.Run(() => _ksnet.ShowSignPadDialog(InputType.KEYPAD, new string[0]), () => AxKSNet_Dongle.PadInput("0077")).Result);
            string shownPin = null;
            // The next keypad dialog is confirmed before any key is pressed. It answers empty, and
            // its PIN box already reads empty while the dialog is open, so no PIN carries over
            // between dialogs.
            Assert.Equal("", PayDialogs.Run(() => _ksnet.ShowSignPadDialog(InputType.KEYPAD, new string[0]),
                () => shownPin = Application.OpenForms.OfType<FrmInputSign>().Single().Controls.Find("txtPinCode", true)[0].Text).Result);
            Assert.Equal("", shownPin);
        }

        [Fact]
        public void ShowSignPadDialogAnswersEmptyWhenThePadRequestFails()
        {
            _ksnet.SignPadSettings(new SerialInfo { com_port = "COM8", baud_rate = 38400 });
            // Marking the pad detached after setup makes the pad request fail. The dialog answers
            // empty and only the signature-error dialog is shown.
            AxKSNet_Dongle.SignPadAttached = false;
            var sign = PayDialogs.Run(() => _ksnet.ShowSignPadDialog(InputType.SIGNPAD, new[] { "서명" }));
            Assert.Equal("", sign.Result);
            Assert.Equal(new[] { "전자서명오류" }, sign.Shown);
        }
    }
}
