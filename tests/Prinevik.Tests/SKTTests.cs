/*
 * Tests the MELMERIO caller-ID control end to end against the IMS network library: registration,
 * login on Open, logout on Close, click-to-call, incoming calls, received SMS, verification codes,
 * password change and refusals. CIDEvents records the control's log messages, received calls and
 * call info, and the SMSEvent delegate collects incoming SMS into _sms. Results arrive
 * asynchronously, so each test pumps the message loop with UI.Pump until an expected log line or
 * count appears. Every instance registers a fresh random id, and login follows registration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VelteRel.Prinevik.Common.Device.CID;
using Xunit;

namespace Prinevik.Tests
{
    public class SKTTests : IDisposable
    {
        /// <summary>The IMS stand-in's network side: an incoming call, or an SMS when sms is given.</summary>
        [DllImport("SKB_OpenAPI_IMS.dll")]
        private static extern int IMS_Network_Incoming(string caller, string callee, string sms, int seconds);

        private readonly MELMERIO _skt = new MELMERIO();
        private readonly CIDEvents _events;
        private readonly List<string> _sms = new List<string>();
        /// <summary>
        /// The id is u followed by 12 hex digits of a new GUID, so registrations made by separate
        /// tests don't clash.
        /// </summary>
        private readonly string _id = "u" + Guid.NewGuid().ToString("N").Substring(0, 12);

        public SKTTests()
        {
            _events = new CIDEvents(_skt);
            // Formats each SMS as caller->callee: message, the form that the SMS test compares
            // against.
            _skt.SMSEvent = (caller, callee, message) => _sms.Add($"{caller}->{callee}: {message}");
        }

        /// <summary>The control polls the process-wide event queue on its timer: dispose it, so that no later test's events go to it.</summary>
        public void Dispose() => ((Control)typeof(MELMERIO).GetField("_skt", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_skt)).Dispose();

        /// <summary>
        /// One set of parameters serves registration, login and password change. passwd varies so
        /// that a test can log in with a changed or a wrong password, and newPass stays pw1 unless
        /// a test overrides it.
        /// </summary>
        private Dictionary<string, string> Parameters(string passwd = "pw1") => new Dictionary<string, string>
        {
            ["phoneNumber"] = "070-1234-5678", ["authKey"] = "APPKEY", ["id"] = _id, ["passwd"] = passwd,
            ["newId"] = _id, ["newPass"] = "pw1", ["authNo"] = "1234",
        };

        /// <summary>
        /// Pumps messages until the log contains the exact message, which also labels the wait.
        /// </summary>
        private void Logged(string message) => UI.Pump(() => _events.Log.Contains(message), message);

        private void Register()
        {
            // Registration shows one message box, which is answered inside this block, and
            // EtcFunction answers true.
            var boxes = UI.Answering(() =>
            {
                Assert.Equal(true, _skt.EtcFunction("사용자등록", Parameters()));
                Logged("사용자 등록 완료");
            });
            Assert.Equal(new[] { "사용자 등록" }, boxes);
        }

        private void OpenLoggedIn()
        {
            // Registers first, then opens with the same credentials and waits for the login log
            // line before checking IsOpen.
            Register();
            _skt.Open(Parameters());
            Logged("로그인 성공");
            Assert.True(_skt.IsOpen);
        }

        [Fact]
        public void OpenLogsInOnceConnectedAndCloseLogsOut()
        {
            OpenLoggedIn();
            // ReciverNumber is the phoneNumber parameter without hyphens: 070-1234-5678 becomes
            // 07012345678.
            Assert.Equal("07012345678", _skt.ReciverNumber);
            Assert.Contains("호스트 연결", _events.Log);
            _skt.Close();
            Logged("로그아웃 성공");
            Assert.False(_skt.IsOpen);
        }

        [Fact]
        public void TheInitKeyInitializesOnly()
        {
            var parameters = Parameters();
            // An init key, whatever its value, makes Open connect to the host without logging in.
            parameters["init"] = "";
            _skt.Open(parameters);
            Logged("호스트 연결");
            // One more pump lets any queued login attempt show up before the checks.
            UI.Pump(() => true);
            Assert.False(_skt.IsOpen);
            Assert.DoesNotContain(_events.Log, m => m.StartsWith("로그인"));
        }

        /// <summary>The length a call info reports; the control counts whole seconds.</summary>
        private static int Seconds(string callInfo) => int.Parse(callInfo.Split(' ').Last());

        [Fact]
        public void ClickToCallReportsTheCallLength()
        {
            OpenLoggedIn();
            _skt.ClickToCall("010-1111-2222");
            UI.Pump(() => _events.CallInfo.Count == 1, "call info");
            // Call info gives the number, then 1 for this outgoing call (an incoming call gives
            // 0), then the whole seconds, which must be 1 or 2.
            Assert.StartsWith("01011112222 1 ", _events.CallInfo[0]);
            Assert.InRange(Seconds(_events.CallInfo[0]), 1, 2);
            Assert.Contains("ClickToCall : 07012345678 -> 01011112222", _events.Log);
        }

        [Fact]
        public void AnIncomingCallPopsUpAndReportsItsLength()
        {
            OpenLoggedIn();
            // An incoming call from 01099998888 held for 2 seconds. Its reported length may be 1
            // to 3 whole seconds.
            IMS_Network_Incoming("01099998888", "07012345678", null, 2);
            UI.Pump(() => _events.CallInfo.Count == 1, "call info");
            Assert.Equal(new[] { "07012345678<-01099998888 True" }, _events.Received);
            Assert.StartsWith("01099998888 0 ", _events.CallInfo[0]);
            Assert.InRange(Seconds(_events.CallInfo[0]), 1, 3);
        }

        [Fact]
        public void AReceivedSmsIsRaisedThroughSMSEvent()
        {
            OpenLoggedIn();
            // A call with SMS text and 0 seconds arrives through SMSEvent, not as a call.
            IMS_Network_Incoming("01099998888", "07012345678", "예약 확인 부탁드립니다", 0);
            UI.Pump(() => _sms.Count == 1, "sms");
            Assert.Equal("01099998888->07012345678: 예약 확인 부탁드립니다", _sms[0]);
        }

        [Fact]
        public void EtcFunctionRequestsTheCodeAndChangesThePassword()
        {
            Register();
            // A known function name answers true. The code request is given null parameters.
            Assert.Equal(true, _skt.EtcFunction("인증번호요청", null));
            Logged("TTS 인증번호 전송 성공");
            var parameters = Parameters();
            parameters["newPass"] = "pw2";
            var boxes = UI.Answering(() =>
            {
                Assert.Equal(true, _skt.EtcFunction("비밀번호변경", parameters));
                Logged("사용자 비밀번호 변경 완료");
            });
            // The password change shows one message box, and afterwards the new password pw2 logs
            // in.
            Assert.Single(boxes);
            _skt.Open(Parameters("pw2"));
            Logged("로그인 성공");
        }

        [Fact]
        public void RefusedRegistrationsAndLoginsAreShownAndLeaveItClosed()
        {
            Register();
            var boxes = UI.Answering(() =>
            {
                // A repeated registration and a wrong password each log a failure carrying the
                // server's code. Each also shows one message box, titled for registration and for
                // login.
                _skt.EtcFunction("사용자등록", Parameters());
                Logged("사용자 등록 실패 : CLIF_FC_IMS_ALREADY_EXIST");
                _skt.Open(Parameters("wrong"));
                Logged("로그인 실패 : CLIF_FC_IMS_INVALID_PASSWD");
            });
            Assert.Equal(new[] { "사용자 등록", "로그인" }, boxes);
            Assert.False(_skt.IsOpen);
            // An unknown function name answers false.
            Assert.Equal(false, _skt.EtcFunction("없는기능", null));
        }

        [Fact]
        public void OpenWithoutNumberOrKeyAndASecondOpenOnlyLog()
        {
            var parameters = Parameters();
            parameters.Remove("authKey");
            // Without authKey, Open only logs the initialisation failure. EtcFunction then logs
            // the same line again instead of acting, which gives two entries.
            _skt.Open(parameters);
            Assert.Contains("CID 모듈을 초기화 할 수 없습니다. (phoneNumber, authKey)", _events.Log);
            Assert.False(_skt.IsOpen);
            _skt.EtcFunction("인증번호요청", null);
            Assert.Equal(2, _events.Log.Count(m => m == "CID 모듈을 초기화 할 수 없습니다. (phoneNumber, authKey)"));

            OpenLoggedIn();
            // A second Open while logged in only logs that the user is already logged in.
            _skt.Open(Parameters());
            Assert.Equal("이미 로그인되어있습니다.", _events.Log.Last());
        }
    }
}
