/*
 * Exercises the FDK_MODULE payment driver end to end: card approvals and cancels, cash receipts
 * and their cancels, combined card-and-cash payments, copy counts, and dialogs that refuse bad
 * input. Each test builds a PayRequestMsg, either with Card or by hand, and runs the driver call
 * through PayDialogs.Run. That confirms every dialog and captures every printed slip, and the test
 * then checks the PayResponseMsg, the dialog titles shown and the printed text. A cancel reuses
 * the ApprovalNo of an earlier approval through Reserved2, so the approval has to run first in the
 * same test.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Torbebex.Prinevik.Pay;
using VelteRel.Prinevik.Pay.FIRSTDATA;
using Xunit;

namespace Prinevik.Tests
{
    public class FIRSTDATATests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of this class for each test, so each test drives its own
        /// FDK_MODULE, and Dispose closes it even when an assertion fails.
        /// </summary>
        private readonly FDK_MODULE _fdk = new FDK_MODULE();

        public void Dispose() => _fdk.Close();

        /// <summary>
        /// The default card request is 20000 with 2000 VAT, plus a business-name header line ending
        /// in CRLF. Tests change the price, VAT, CashPrice or Reserved1 on the object it returns.
        /// </summary>
        private static PayRequestMsg Card(decimal price = 20000, decimal vat = 2000) =>
            new PayRequestMsg { BusinessNo = "1234567890", CardPrice = price, CardVATPrice = vat, ReceiptMsgContent = "상호 : 테스트상점\r\n" };

        /// <summary>
        /// Runs one approval of the default card request with every dialog confirmed. The cancel
        /// tests take the ApprovalNo from its Result.
        /// </summary>
        private PayDialogs.Outcome<PayResponseMsg> Approve() => PayDialogs.Run(() => _fdk.RequestPayForCard(Card()));

        /// <summary>A cancel of that approval, dated today in the running culture's short date, as the picker reads it.</summary>
        private static PayRequestMsg CancelOf(PayResponseMsg approval, string installment = "0")
        {
            var msg = Card();
            // Reserved2 carries the number of the approval being cancelled. The refused-cancel and
            // short-number tests pass numbers that were never issued.
            msg.Reserved2 = approval.ApprovalNo;
            // Reserved3 carries the instalment months. An empty string comes back as 0 and prints
            // as a lump sum.
            msg.Reserved3 = installment;
            msg.PayDate = DateTime.Today.ToShortDateString();
            return msg;
        }

        [Fact]
        public void TheDriverConnectsAndCloses()
        {
            // Opens the terminal on COM5 at 38400 baud as a FIRSTDATA terminal. The sign pad is
            // then set up with a default SerialInfo and still reports itself connected.
            Assert.True(_fdk.PayCatSettings(new SerialInfo { com_port = "COM5", baud_rate = 38400 }, CATType.FIRSTDATA));
            Assert.True(_fdk.IsConnected());
            Assert.True(_fdk.SignPadSettings(new SerialInfo()));
            Assert.True(_fdk.IsConnectedSignPad());
            // One Close disconnects both the terminal and the sign pad.
            _fdk.Close();
            Assert.False(_fdk.IsConnected());
            Assert.False(_fdk.IsConnectedSignPad());
        }

        [Fact]
        public void ACardApprovalShowsItsSummaryAndPrintsTheReceipt()
        {
            var approval = Approve();
            Assert.True(approval.Result.IsSuccess);
            Assert.Matches("^[0-9]{8}$", approval.Result.ApprovalNo);
            // For a card approval ApprovalInfo holds the instalment months, and the default
            // request has none, so it reads 0.
            Assert.Equal("0", approval.Result.ApprovalInfo);
            // Exactly two dialogs appear, in this order: the approval dialog, then the success
            // dialog.
            Assert.Equal(new[] { "신용카드 승인", "카드 승인 성공" }, approval.Shown);
            // Messages holds the text of the message boxes. There is exactly one, and it opens
            // with the success banner.
            Assert.StartsWith("------ [카드 승인 성공!!] ------", approval.Messages.Single());
            // Slips counts the cut markers in the captured output, so by default one receipt is
            // printed.
            Assert.Equal(1, approval.Printed.Slips());
            // The card name is looked for in the printed output, not only in ReceiptPaper.
            Assert.Contains("카 드 명 : 퍼스트데이터카드", approval.Printed);
            Assert.Contains("승인번호 : " + approval.Result.ApprovalNo, approval.Result.ReceiptPaper);
        }

        [Fact]
        public void ACardCancelSendsTheInstalmentItWasGiven()
        {
            var approval = Approve().Result;
            // The cancel is given 3 instalment months. The response echoes it in ApprovalInfo and
            // the printed slip shows 3 months.
            var cancel = PayDialogs.Run(() => _fdk.CancelPayForCard(CancelOf(approval, "3")));
            Assert.True(cancel.Result.IsSuccess);
            Assert.Equal("3", cancel.Result.ApprovalInfo);
            Assert.Contains("할부개월 : 3개월", cancel.Printed);
            // The cancel receipt shows the original approval number in parentheses.
            Assert.Contains("(" + approval.ApprovalNo + ")", cancel.Result.ReceiptPaper);
        }

        [Fact]
        public void ACardCancelGivenNoInstalmentIsALumpSum()
        {
            // An empty instalment is answered as 0, and the slip prints the lump-sum wording
            // instead of a month count.
            var cancel = PayDialogs.Run(() => _fdk.CancelPayForCard(CancelOf(Approve().Result, "")));
            Assert.True(cancel.Result.IsSuccess);
            Assert.Equal("0", cancel.Result.ApprovalInfo);
            Assert.Contains("할부개월 : 일시불", cancel.Printed);
        }

        [Fact]
        public void ACashReceiptAndItsCancel()
        {
            // A cash-only request. The same object is reused for the cancel once Reserved2 and
            // PayDate are set.
            var cash = new PayRequestMsg { BusinessNo = "1234567890", CashPrice = 9000, CashVATPrice = 900 };
            var receipt = PayDialogs.Run(() => _fdk.RequestCashReceipt(cash));
            Assert.True(receipt.Result.IsSuccess);
            // For a cash receipt, ApprovalInfo holds a masked number instead of instalment months.
            Assert.Equal("010****5678", receipt.Result.ApprovalInfo);
            Assert.Contains("현금영수증(소득공제)", receipt.Printed);

            // As with a card cancel, the receipt's ApprovalNo and today's date identify what to
            // cancel.
            cash.Reserved2 = receipt.Result.ApprovalNo;
            cash.PayDate = DateTime.Today.ToShortDateString();
            var cancel = PayDialogs.Run(() => _fdk.CancelCashReceipt(cash));
            Assert.True(cancel.Result.IsSuccess);
            Assert.Contains("현금영수증(소득공제) 취소", cancel.Printed);
        }

        [Fact]
        public void ARefusedCancelAnswersFailure()
        {
            // An approval number that was never issued: the driver answers failure, shows the
            // failure dialog and prints no slip.
            var cancel = PayDialogs.Run(() => _fdk.CancelPayForCard(CancelOf(new PayResponseMsg { ApprovalNo = "99999999" })));
            Assert.False(cancel.Result.IsSuccess);
            Assert.Contains("카드 승인취소 실패", cancel.Shown);
            Assert.Equal(0, cancel.Printed.Slips());
        }

        /// <summary>Presses OK once; the dialog still open afterwards is closed.</summary>
        private static System.Collections.Generic.List<string> OkOnce(Func<PayResponseMsg> request, out PayResponseMsg result)
        {
            // Only the first form that has a btnOK gets its OK pressed. Every later form,
            // including the same dialog shown again, is closed instead. So a dialog that stays
            // open after OK shows up as a repeated title in the list that is returned.
            var pressed = false;
            PayResponseMsg response = null;
            // Unlike PayDialogs.Run, this captures no printed output and collects no message-box
            // text.
            var shown = UI.Answering(() => response = request(), form =>
            {
                if (!pressed && form.Controls.Find("btnOK", true).FirstOrDefault() is IButtonControl ok)
                {
                    pressed = true;
                    ok.PerformClick();
                }
                else
                    form.Close();
            });
            result = response;
            return shown;
        }

        [Fact]
        public void AZeroAmountOrAShortCancelNumberKeepsTheDialogOpen()
        {
            // With a zero amount, pressing OK brings up a confirmation box. The approval dialog is
            // then still open and gets closed, so the result is failure.
            Assert.Equal(new[] { "신용카드 승인", "승인요청확인", "신용카드 승인" }, OkOnce(() => _fdk.RequestPayForCard(Card(0, 0)), out var zero));
            Assert.False(zero.IsSuccess);
            // A seven-digit number is one digit short of the eight that an issued approval has.
            // The cancel dialog likewise stays open and the cancel fails.
            var shortNo = CancelOf(new PayResponseMsg { ApprovalNo = "1234567" });
            Assert.Equal(new[] { "신용카드 승인 취소", "취소요청확인", "신용카드 승인 취소" }, OkOnce(() => _fdk.CancelPayForCard(shortNo), out var cancel));
            Assert.False(cancel.IsSuccess);
        }

        [Fact]
        public void Reserved1IsTheNumberOfCopies()
        {
            var twice = Card();
            // Reserved1 is read as the copy count: 2 prints two slips, and 0 prints none while the
            // approval still succeeds.
            twice.Reserved1 = "2";
            Assert.Equal(2, PayDialogs.Run(() => _fdk.RequestPayForCard(twice)).Printed.Slips());
            var none = Card();
            none.Reserved1 = "0";
            var run = PayDialogs.Run(() => _fdk.RequestPayForCard(none));
            Assert.True(run.Result.IsSuccess);
            Assert.Equal(0, run.Printed.Slips());
        }

        [Fact]
        public void CardAndCashPrintTheCardPartOnTheCashReceipt()
        {
            var msg = Card();
            // A CashPrice on a card request makes RequestCardCash answer two responses, and both
            // carry the same combined receipt text.
            msg.CashPrice = 5000;
            var both = PayDialogs.Run(() => _fdk.RequestCardCash(msg));
            Assert.True(both.Result.All(r => r.IsSuccess));
            // Only one slip is cut for both parts together.
            Assert.Equal(1, both.Printed.Slips());
            Assert.Contains("신용카드 결제정보", both.Result[1].ReceiptPaper);
            Assert.Contains("현금영수증(소득공제)", both.Result[1].ReceiptPaper);
            Assert.Equal(both.Result[1].ReceiptPaper, both.Result[0].ReceiptPaper);
            // A plain approval afterwards still prints its own single slip, so the combined run
            // does not stop later printing.
            Assert.Equal(1, Approve().Printed.Slips());
        }
    }
}
