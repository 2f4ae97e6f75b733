/*
 * Exercises the Smartro terminal driver through its connect, card payment, cancel, cash receipt,
 * combined card and cash, and print calls. Each test except the failed-connect one first connects
 * through PayCatSettings, then wraps a call in PayDialogs.Run and asserts on its result, dialog
 * captions, messages and printed text. Cancels depend on an earlier approval: its ApprovalNo is
 * passed back in Reserved2.
 */
using System;
using System.Linq;
using Torbebex.Prinevik.Pay;
using VelteRel.Prinevik.Pay;
using Xunit;

namespace Prinevik.Tests
{
    public class SmartroTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance per test, so every test starts with its own
        /// unconnected Smartro.
        /// </summary>
        private readonly Smartro _smartro = new Smartro();

        /// <summary>
        /// Runs after every test, including ones that already called Close themselves.
        /// </summary>
        public void Dispose() => _smartro.Close();

        /// <summary>
        /// Asserting here makes a test stop at the connect step when COM3 cannot be set up, rather
        /// than failing later on a request.
        /// </summary>
        private Smartro Connected()
        {
            Assert.True(_smartro.PayCatSettings(new SerialInfo { com_port = "COM3", baud_rate = 38400 }, CATType.SMARTRO));
            return _smartro;
        }

        /// <summary>
        /// Returns a new message on each call, so a test can set Reserved2 or CashPrice without
        /// changing any other request.
        /// </summary>
        private static PayRequestMsg Card() =>
            new PayRequestMsg { BusinessNo = "1234567890", CardPrice = 30000, CardVATPrice = 3000, ReceiptMsgContent = "상호 : 테스트상점\r\n" };

        [Fact]
        public void PayCatSettingsConnectsAndCloseDisconnects()
        {
            Connected();
            Assert.True(_smartro.IsConnected());
            _smartro.Close();
            Assert.False(_smartro.IsConnected());
            // Once closed, a print attempt produces no slips.
            Assert.Equal(0, PayDialogs.Run(() => _smartro.PrintReceipt("연결 끊김")).Printed.Slips());
        }

        [Fact]
        public void AFailedConnectIsReported()
        {
            // An invalid port name must fail, show one dialog captioned 결제오류 and leave the driver
            // disconnected.
            var run = PayDialogs.Run(() => _smartro.PayCatSettings(new SerialInfo { com_port = "USB", baud_rate = 38400 }, CATType.SMARTRO));
            Assert.False(run.Result);
            Assert.Equal(new[] { "결제오류" }, run.Shown);
            Assert.False(_smartro.IsConnected());
        }

        [Fact]
        public void ACardApprovalIsPrintedByTheTerminalAndCancelled()
        {
            Connected();
            var approval = PayDialogs.Run(() => _smartro.RequestPayForCard(Card()));
            Assert.True(approval.Result.IsSuccess);
            Assert.Equal(new[] { "신용카드 승인" }, approval.Shown);
            Assert.Equal(1, approval.Printed.Slips());
            Assert.Contains("승인번호 : " + approval.Result.ApprovalNo, approval.Printed);
            Assert.Contains("카 드 명 : 스마트로테스트카드", approval.Result.ReceiptPaper);

            var msg = Card();
            // The cancel finds the original sale by the approval number carried in Reserved2.
            msg.Reserved2 = approval.Result.ApprovalNo;
            var cancel = PayDialogs.Run(() => _smartro.CancelPayForCard(msg));
            Assert.True(cancel.Result.IsSuccess);
            Assert.Contains("SMARTRO 신용 취소", cancel.Printed);
        }

        [Fact]
        public void ACancelOfANumberNeverIssuedIsRefused()
        {
            Connected();
            var msg = Card();
            // A number this session never issued; the refusal message quotes it back in
            // parentheses.
            msg.Reserved2 = "00000001";
            var cancel = PayDialogs.Run(() => _smartro.CancelPayForCard(msg));
            Assert.False(cancel.Result.IsSuccess);
            Assert.Equal("원거래 없음 (00000001)", cancel.Messages.Single());
        }

        [Fact]
        public void ACashReceiptAndItsCancel()
        {
            Connected();
            var cash = new PayRequestMsg { CashPrice = 7000, CashVATPrice = 700 };
            var receipt = PayDialogs.Run(() => _smartro.RequestCashReceipt(cash));
            Assert.True(receipt.Result.IsSuccess);
            Assert.Contains("SMARTRO 현금영수증 승인", receipt.Printed);
            cash.Reserved2 = receipt.Result.ApprovalNo;
            Assert.True(PayDialogs.Run(() => _smartro.CancelCashReceipt(cash)).Result.IsSuccess);
        }

        [Fact]
        public void CardAndCashGiveTwoResultsWithOneReceiptAndLaterCardsPrint()
        {
            Connected();
            var msg = Card();
            // With both prices set, RequestCardCash returns two results, card first, sharing one
            // receipt text, and prints two slips.
            msg.CashPrice = 1000;
            var both = PayDialogs.Run(() => _smartro.RequestCardCash(msg));
            Assert.True(both.Result.All(r => r.IsSuccess));
            Assert.Equal(2, both.Printed.Slips());
            Assert.Contains("승인번호 : " + both.Result[0].ApprovalNo, both.Printed);
            Assert.Equal(both.Result[1].ReceiptPaper, both.Result[0].ReceiptPaper);
            Assert.Contains("신용카드 결제정보", both.Result[0].ReceiptPaper);
            Assert.Contains("현금영수증(소득공제)", both.Result[0].ReceiptPaper);

            // A later card-only request prints one slip again, so the combined mode does not carry
            // over.
            Assert.Equal(1, PayDialogs.Run(() => _smartro.RequestPayForCard(Card())).Printed.Slips());
        }

        [Fact]
        public void PrintReceiptSendsEachLineAndFeedsBeforeTheCut()
        {
            Connected();
            var run = PayDialogs.Run(() => _smartro.PrintReceipt("첫째 줄\r\nA1"));
            Assert.True(run.Result);
            // The CRLF input becomes two lines each ending in LF, then eight line feeds, then the
            // cut marker.
            Assert.Equal("첫째 줄\nA1\n" + new string('\n', 8) + "----- cut -----\n", run.Printed);
        }
    }
}
