/*
 * Drives the Paymint and Alltalkpay clients and the card-billing item types against the in-memory
 * Gateway on port 18181, which one GatewayFixture shares across the whole class. Because state
 * persists in that gateway, bills and pos numbers get fresh GUIDs, and counts are compared with
 * earlier reads rather than fixed values. Nothing gets paid unless a test calls MarkPaid or
 * ApproveAlltalk. The one test that disposes the gateway restarts it in finally.
 */
using System;
using PayGateway;
using VelteRel.Prinevik.Common.AutoPay;
using Xunit;

namespace Prinevik.Tests
{
    /// <summary>
    /// xUnit creates one fixture for the class and hands it to each test. Restart builds a new
    /// gateway because a closed HttpListener cannot be started again; the new gateway begins with
    /// no bills and RemainCount 100.
    /// </summary>
    public sealed class GatewayFixture : IDisposable
    {
        public Gateway Gateway;
        public GatewayFixture() { Restart(); }
        public void Restart() { Gateway = new Gateway(18181); Gateway.Start(); }
        public void Dispose() { Gateway.Dispose(); }
    }

    public class AutoPayTests : IClassFixture<GatewayFixture>
    {
        private readonly GatewayFixture _fixture;
        /// <summary>
        /// Reads through the fixture each time, so a test sees whichever gateway Restart last put
        /// there.
        /// </summary>
        private Gateway _gateway => _fixture.Gateway;
        public AutoPayTests(GatewayFixture fixture) { _fixture = fixture; }

        /// <summary>
        /// Each bill gets a new 32-digit hex id, because the shared gateway answers 9800 to a
        /// bill_id it has already seen. A price under 100 makes it answer 1205.
        /// </summary>
        private static Paymint.Bill NewBill(string price = "15000") =>
            new Paymint.Bill { bill_id = Guid.NewGuid().ToString("N"), phone = "01012345678", price = price, product_nm = "회원권" };

        /// <summary>
        /// The gateway echoes apikey, member and merchant back without checking them.
        /// </summary>
        private static Paymint.SendResult Send(Paymint.Bill bill) => Paymint.RequestSend("key", "m", "s", bill);

        [Fact]
        public void PaymintSendReadResendAndDestroy()
        {
            var bill = NewBill();
            var sent = Send(bill);
            Assert.True(sent.IsSuccess());
            // The gateway builds shortURL by appending the bill id.
            Assert.EndsWith(bill.bill_id, sent.shortURL);

            var read = Paymint.RequestRead("key", "m", "s", bill.bill_id);
            // A new bill is in state W, which GetState is expected to show as "결제대기".
            Assert.Equal("결제대기", read.GetState());
            Assert.Equal("15000", read.appr_price);

            // Resend only has to not throw, since the gateway answers 0000 for a known bill.
            // Destroy sets the state to D.
            Paymint.RequestResend("key", "m", "s", bill.bill_id);
            Assert.True(Paymint.RequestDestory("key", "m", "s", bill).IsSuccess());
            Assert.Equal("D", Paymint.RequestRead("key", "m", "s", bill.bill_id).appr_state);
        }

        [Fact]
        public void PaymintRefusedSendsAnswerTheirCodeAndMessage()
        {
            var bill = NewBill();
            Send(bill);
            // Sending the same bill again answers 9800, and GetMessage is expected to give the
            // matching text.
            var again = Send(bill);
            Assert.False(again.IsSuccess());
            Assert.Equal("9800", again.code);
            Assert.Equal("이미 사용된 Bill ID", again.GetMessage());
            Assert.Equal("1205", Send(NewBill("50")).code);
        }

        [Fact]
        public void PaymintCancelDestroysAWaitingBillAndCancelsAPaidOne()
        {
            var waiting = NewBill();
            Send(waiting);
            // The gateway's cancel path always sets state C, so reading "파기" here means the test
            // expects RequestCancel to destroy a still-waiting bill. A bill that MarkPaid has set
            // to F is cancelled instead, which gives a cancel time and the state "취소".
            Assert.True(Paymint.RequestCancel("key", "m", "s", waiting).IsSuccess());
            Assert.Equal("파기", Paymint.RequestRead("key", "m", "s", waiting.bill_id).GetState());

            var paid = NewBill();
            Send(paid);
            _gateway.MarkPaid(paid.bill_id);
            var cancel = Paymint.RequestCancel("key", "m", "s", paid);
            Assert.True(cancel.IsSuccess());
            Assert.False(string.IsNullOrEmpty(cancel.appr_cancel_dt));
            Assert.Equal("취소", Paymint.RequestRead("key", "m", "s", paid.bill_id).GetState());
        }

        [Fact]
        public void PaymintRemainCountFallsWithEachSend()
        {
            // Other tests share this gateway's count, so the check compares with the count read
            // first rather than with 100.
            var before = Paymint.RequestRemainCount("key");
            Send(NewBill());
            Assert.Equal(before - 1, Paymint.RequestRemainCount("key"));
        }

        [Fact]
        public void WhenTheServiceFailsPaymintThrowsItsCauseRemainCountIsZeroAndAlltalkpayAnswersNull()
        {
            // Disposing closes the listener, so every call fails. Paymint sends are expected to
            // throw WebException, the count to read 0, and each Alltalkpay call to return null.
            // The finally block restores a live gateway for the rest of the class.
            _gateway.Dispose();
            try
            {
                Assert.Throws<System.Net.WebException>(() => Send(NewBill()));
                Assert.Equal(0, Paymint.RequestRemainCount("key"));
                Assert.Null(Alltalkpay.RequestSend("key", new Alltalkpay.BillData()));
                Assert.Null(Alltalkpay.RequestCancel("key", new Alltalkpay.CancelData()));
                Assert.Null(Alltalkpay.RequestPayData("key", "CVS", "20261213"));
            }
            finally { _fixture.Restart(); }
        }

        [Fact]
        public void PaymintCashReceiptIssueAndCancel()
        {
            // Issue and cancel share one gateway path. It checks the hash over id and price and
            // answers with a nine-digit appr_cash_num.
            var cash = new Paymint.CashBill { bill_id = Guid.NewGuid().ToString("N"), price = "11000", supply_price = "10000", tax = "1000", trader = "1", issuance_number = "01012345678" };
            var issued = Paymint.RequestCashReceipt("key", "m", "s", cash);
            Assert.True(issued.IsSuccess());
            Assert.False(string.IsNullOrEmpty(issued.appr_cash_num));
            Assert.True(Paymint.CancelCashReceipt("key", "m", "s", cash).IsSuccess());
        }
    
        /// <summary>
        /// The gateway finds an unpaid Alltalkpay bill by req_posNo, so each test gives its bill
        /// its own pos number.
        /// </summary>
        private static Alltalkpay.BillData AlltalkBill(string posNo) =>
            new Alltalkpay.BillData { req_posNo = posNo, req_busiNo = "1234567890", req_trmlId = "T1", req_productNm = "회원권", req_tranAmt = "15000", req_receiveNo = "01012345678" };

        [Fact]
        public void AlltalkpaySendApprovalLookupAndCancel()
        {
            var pos = Guid.NewGuid().ToString("N");
            var sent = Alltalkpay.RequestSend("key", AlltalkBill(pos));
            Assert.True(sent.IsSuccess());
            var today = DateTime.Now.ToString("yyyyMMdd");
            // Before ApproveAlltalk no approval exists for this pos, so the lookup counts "0".
            Assert.Equal("0", Alltalkpay.RequestPayData("key", pos, today).DATA_CNT);

            // ApproveAlltalk pays the oldest unpaid bill of the pos, dates the approval today with
            // the bill's 15000 amount, and returns the approval number that the lookup must then
            // show.
            var approveNo = _gateway.ApproveAlltalk(pos);
            var data = Alltalkpay.RequestPayData("key", pos, today);
            Assert.True(data.IsSuccess());
            Assert.Equal(approveNo, Assert.Single(data.DATA).res_approveNo);
            Assert.Equal("15000", data.DATA[0].res_tranAmt);

            var cancel = Alltalkpay.RequestCancel("key", new Alltalkpay.CancelData { req_posNo = pos, req_approveNo = approveNo, req_approveDate = today });
            Assert.True(cancel.IsSuccess());
            // The first cancel marks the approval CANCEL. A second cancel therefore finds no
            // approval still at 0000, and the gateway answers 9001.
            Assert.False(Alltalkpay.RequestCancel("key", new Alltalkpay.CancelData { req_posNo = pos, req_approveNo = approveNo }).IsSuccess());
        }

        [Fact]
        public void AlltalkpayWithoutAKeyIsRefused()
        {
            // With an empty key the request is expected to be refused. The gateway refuses an
            // Authorization header that is missing or has nothing after "Bearer ", and GetMessage
            // is expected to give the asserted text.
            var sent = Alltalkpay.RequestSend("", AlltalkBill("CVS"));
            Assert.False(sent.IsSuccess());
            Assert.Equal("인증키 값이 유효하지 않습니다. (헤더 인증값 불일치)", sent.GetMessage());
        }

        [Fact]
        public void InnopayItemsSerializeWithoutNullsAndTellSuccessAndArs()
        {
            // ToString(true, false) must give compact JSON without the unset fields, while
            // ToString(false, true) must give indented JSON that keeps them as null.
            var item = new DelAutoCardBillItem { mid = "M1", billKey = "B1" };
            Assert.Equal("{\"mid\":\"M1\",\"billKey\":\"B1\"}", item.ToString(true, false));
            Assert.Contains("\"userId\": null", item.ToString(false, true));

            // Success follows resultCode 0000. An arsNo alone does not make IsARS true; setting
            // arsOrderKey does.
            var result = Newtonsoft.Json.JsonConvert.DeserializeObject<RegAutoCardBillResult>("{\"resultCode\":\"0000\",\"arsNo\":\"1588\"}");
            Assert.True(result.IsSuccess());
            Assert.False(result.IsARS());
            result.arsOrderKey = "K1";
            Assert.True(result.IsARS());

            Assert.Equal("https://api.innopay.co.kr/api/autoInterface", RequestURLConverter.GetUrl(Request.PayAutoInterface));
            // An undefined Request value gives an empty URL rather than throwing.
            Assert.Equal(string.Empty, RequestURLConverter.GetUrl((Request)99));
        }
    }
}
