/*
 * Checks two caller-ID drivers. CIDSpeedBurumiComm is fed raw serial bytes through its private
 * parser by reflection. KTCID is driven through the AxKTPCBizX control, whose static
 * RegisterNumber, IncomingCall and MenuCalls the tests use. CIDEvents records what a driver raises
 * as strings in order, so assertions compare plain lists. KTCID tests log in under fresh
 * GUID-based ids because registrations and menu calls remain in the control's static state across
 * tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AxKTPCBizLib;
using VelteRel.Prinevik.Common.Device.CID;
using Xunit;

namespace Prinevik.Tests
{
    /// <summary>What a CID driver raised, in order.</summary>
    class CIDEvents
    {
        /// <summary>
        /// Each event is stored as one formatted string, so a test can compare whole ordered lists.
        /// </summary>
        public readonly List<string> Received = new List<string>();
        public readonly List<string> CallInfo = new List<string>();
        public readonly List<string> Log = new List<string>();

        /// <summary>
        /// With all set to false, only LogEvent is set, which leaves the driver without its data
        /// handlers.
        /// </summary>
        public CIDEvents(ICID cid, bool all = true)
        {
            cid.LogEvent = (number, message) => Log.Add(message);
            if (!all) return;
            cid.RecvDataEvent = (time, receiver, caller, popup) => Received.Add($"{receiver}<-{caller} {popup}");
            cid.CallInfoEvent = (time, number, direction, seconds) => CallInfo.Add($"{number} {direction} {seconds}");
        }
    }

    public class CIDSerialTests
    {
        /// <summary>
        /// Calls the private OnDataParsing(bytes, length) by reflection, so frames can be fed
        /// without a serial port. If that method is renamed, GetMethod returns null and Invoke
        /// throws NullReferenceException; if its parameters change, Invoke throws.
        /// </summary>
        private static void Feed(CIDSpeedBurumiComm cid, params byte[] bytes) =>
            typeof(CIDSpeedBurumiComm).GetMethod("OnDataParsing", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cid, new object[] { bytes, bytes.Length });

        [Fact]
        public void ANumberOnEachLineIsRaisedWithItsChannel()
        {
            // Two events come from three feeds, so the driver must carry unfinished bytes from one
            // call into the next. Direction and seconds come out 0 here, and the log keeps a hex
            // dump of each feed with lowercase digits.
            var cid = new CIDSpeedBurumiComm { ReciverNumber = "021234567" };
            var events = new CIDEvents(cid);
            Feed(cid, 0x50, 0x70, 0x71, 0x70, 0x5F);
            Feed(cid, 0xD0, 0xF5, 0xF5);
            Feed(cid, 0xF9, 0xDF);
            Assert.Equal(new[] { "채널2<-010 True", "채널4<-559 True" }, events.Received);
            Assert.Equal(new[] { "010 0 0", "559 0 0" }, events.CallInfo);
            Assert.Contains("CID DataReceive = 채널2, 수신010", events.Log);
            Assert.Contains("CID DataReceive(Hexcode) = 0x50 0x70 0x71 0x70 0x5f ", events.Log);
        }

        [Fact]
        public void ADigitAboveNineIsKeptAsAQuestionMark()
        {
            // A digit above nine is expected to appear as '?' in the caller number, rather than
            // being dropped or ending the number.
            var cid = new CIDSpeedBurumiComm();
            var events = new CIDEvents(cid);
            Feed(cid, 0x10, 0x31, 0x3A, 0x32, 0x1F);
            Assert.Equal(new[] { "채널1<-1?2 True" }, events.Received);
        }

        [Fact]
        public void NothingIsRaisedWithoutBothHandlers()
        {
            // Only RecvDataEvent is set, not CallInfoEvent. The driver is expected to raise
            // nothing and log nothing.
            var cid = new CIDSpeedBurumiComm();
            var events = new CIDEvents(cid, false);
            cid.RecvDataEvent = (time, receiver, caller, popup) => events.Received.Add(caller);
            Feed(cid, 0x10, 0x31, 0x1F);
            Assert.Empty(events.Received);
            Assert.Empty(events.Log);
        }

        [Fact]
        public void OpeningAMissingPortThrowsAndCloseStaysQuiet()
        {
            // Open on a path with no device must throw. Close afterwards must not throw, and
            // IsOpen stays false.
            var cid = new CIDSpeedBurumiComm();
            Assert.ThrowsAny<Exception>(() => cid.Open("/dev/ttyPRINEVIK_NONE"));
            cid.Close();
            Assert.False(cid.IsOpen);
        }
    }

    public class KTCIDTests
    {
        /// <summary>
        /// Carries the five keys the driver requires, the same keys its log message lists.
        /// </summary>
        private static Dictionary<string, string> Login(string id, string phone) => new Dictionary<string, string>
        {
            ["phoneNumber"] = phone, ["type"] = "1", ["authKey"] = "AUTH", ["id"] = id, ["passwd"] = "pw",
        };

        /// <summary>
        /// Registers a fresh id with a phone built from "070" and eight hex digits of the same
        /// GUID, so tests sharing the control's static registry don't clash. It then logs in and
        /// asserts the driver opened.
        /// </summary>
        private static (KTCID, CIDEvents, string) LoggedIn()
        {
            var id = Guid.NewGuid().ToString("N");
            var phone = "070" + id.Substring(0, 8);
            AxKTPCBizX.RegisterNumber(id, phone);
            var kt = new KTCID();
            var events = new CIDEvents(kt);
            kt.Open(Login(id, phone));
            Assert.True(kt.IsOpen);
            return (kt, events, phone);
        }

        [Fact]
        public void AnIncomingCallPopsUpAndReportsItsLength()
        {
            var (kt, events, phone) = LoggedIn();
            // The call pops up with the registered phone as receiver, and its call info reports
            // direction 0 and the 42 seconds given.
            AxKTPCBizX.IncomingCall(phone, "01099998888", 42);
            Assert.Equal(new[] { $"{phone}<-01099998888 True" }, events.Received);
            Assert.Equal(new[] { "01099998888 0 42" }, events.CallInfo);
            Assert.Contains("서버 접속 성공", events.Log);
        }

        [Fact]
        public void ClickToCallAndCloseGoThroughTheControl()
        {
            var (kt, events, phone) = LoggedIn();
            // ClickToCall is expected to log the logged-in phone as caller. Close logs the logout
            // line and leaves the driver closed.
            kt.ClickToCall("01011112222");
            Assert.Contains(events.Log, m => m.StartsWith($"ClickToCall - Caller:{phone} / Callee:01011112222"));
            kt.Close();
            Assert.False(kt.IsOpen);
            Assert.Contains("로그아웃", events.Log);
        }

        [Fact]
        public void EtcFunctionRunsTheMenuActionsOnlyWhileLoggedIn()
        {
            var (kt, events, phone) = LoggedIn();
            // Each menu action answers null while logged in. MenuCalls is static and keeps the
            // calls from every test, so only its last four entries are compared.
            foreach (var name in new[] { "환경설정", "회선청약", "비밀번호찾기", "도움말" })
                Assert.Null(kt.EtcFunction(name, null));
            Assert.Equal(new[] { "SetMyInfo", "LineJoin AUTH", "FindPasswdEx 1", "HelpEx 1" }, AxKTPCBizX.MenuCalls.Skip(AxKTPCBizX.MenuCalls.Count - 4));

            kt.Close();
            // After Close, the same action answers with the not-logged-in message instead of
            // running.
            Assert.Equal("현재 로그인상태가 아닙니다.", kt.EtcFunction("도움말", null));
        }

        [Fact]
        public void ADuplicateLoginIsRetriedAfterTheKickOut()
        {
            // first is logged in under a different id and must stay open. second logging in with
            // kt's id kicks kt out, which logs the kick-out line, and second ends up open.
            var (first, firstEvents, phone) = LoggedIn();
            var id = Guid.NewGuid().ToString("N");
            AxKTPCBizX.RegisterNumber(id, "0311112222");
            var kt = new KTCID();
            var events = new CIDEvents(kt);
            kt.Open(Login(id, "0311112222"));
            var second = new KTCID();
            new CIDEvents(second);
            second.Open(Login(id, "0311112222"));
            Assert.True(second.IsOpen);
            Assert.False(kt.IsOpen);
            Assert.Contains("다른곳에서 로그인함", events.Log);
            Assert.True(first.IsOpen);
        }

        [Fact]
        public void ANumberMissingFromThePhoneListLeavesItClosed()
        {
            var kt = new KTCID();
            var events = new CIDEvents(kt);
            // A phone never passed to RegisterNumber leaves the driver closed and logs the reason.
            kt.Open(Login(Guid.NewGuid().ToString("N"), "0299990000"));
            Assert.False(kt.IsOpen);
            Assert.Contains("0299990000 는 등록된 번호가 아닙니다. (로그아웃처리)", events.Log);
        }

        [Fact]
        public void AMissingLoginKeyOnlyLogs()
        {
            var kt = new KTCID();
            var events = new CIDEvents(kt);
            var parameters = Login("x", "021");
            // Without passwd, the driver logs exactly one line naming the required keys and does
            // not open.
            parameters.Remove("passwd");
            kt.Open(parameters);
            Assert.False(kt.IsOpen);
            Assert.Equal(new[] { "로그인 시 필요한 데이터가 정의되지 않았습니다. (phoneNumber, type, authKey, id, passwd)" }, events.Log);
        }
    }
}
