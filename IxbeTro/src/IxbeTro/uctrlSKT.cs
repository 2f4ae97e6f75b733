/*
 * Wraps a telephony client API (the SKTFunction calls) in a Windows Forms user control. It sends
 * requests such as initialize, login, logout, click-to-call, TTS authentication, user creation and
 * password change, and their outcomes come back later as polled events. A timer fetches one event
 * per tick, and Proc logs each event and routes it by service and event type to an EvtProc
 * handler. Results reach the host through public delegate fields. The host sets AuthKey, Id and
 * Password, then calls Initialize; the CONNECTED event triggers Login unless Initialize was called
 * without login. One CallInfo record follows the current call from its start until an end
 * notification reports its duration.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace IxbeTro
{
    partial class uctrlSKT : UserControl
    {
        /// <summary>
        /// Record of the single call in progress. ClickToCall fills it as outgoing and EvtProc_CIDN
        /// fills it as incoming. The start notifications only log it, and the end notifications
        /// report it and then clear it.
        /// </summary>
        private class CallInfo
        {
            public string caller = string.Empty;
            public string callee = string.Empty;
            /// <summary>
            /// The duration of a call is measured from this value. It is set again when a call
            /// begins, so the value from construction matters only before the first call.
            /// </summary>
            public DateTime callTime = DateTime.Now;
            public int direction = 0; // 0: 수신, 1: 발신
            /// <summary>
            /// Duration in whole seconds, written only by the end-notification handlers. Reset
            /// leaves it unchanged, so ToString for a new call shows the previous call's duration
            /// until the next end notification overwrites it.
            /// </summary>
            public long time = 0;
            /// <summary>
            /// ClickToCall and EvtProc_CIDN set this to true when a call begins, and Reset sets it
            /// back to false.
            /// </summary>
            public bool popup = false;

            /// <summary>
            /// Puts the record back to its idle state: both parties empty, direction 0, callTime
            /// restarted at now and popup false. The end handlers call it after reporting, and the
            /// call-start paths call it before filling in new values.
            /// </summary>
            public void Reset()
            {
                caller = string.Empty;
                callee = string.Empty;
                direction = 0;
                callTime = DateTime.Now;
                popup = false;
            }

            public override string ToString()
            {
                // The placeholders are not in argument order. {0} is the start time and {4} is the
                // duration, so an outgoing call that lasted 65 seconds prints as "start=<time> /
                // (65), caller=..., callee=..., direction=1".
                return string.Format("start={0} / ({4}), caller={1}, callee={2}, direction={3}",
                                      callTime.ToString("yyyy-MM-dd HH:mm:ss"), caller, callee, direction, time);
            }
        }

        /// <summary>
        /// Changed only by the LOGIN and LOGOUT response events. Sending a login or logout request
        /// does not change it.
        /// </summary>
        private bool _isLogin;
        public bool IsLogin { get { return _isLogin; } }
        /// <summary>
        /// Set to true only when the CONNECTED event arrives. Timeout, disconnect and
        /// connection-failure events set it to false, so Initialize alone never makes IsInitialize
        /// true.
        /// </summary>
        private bool _isInitialize;
        /// <summary>
        /// Holds the opposite of Initialize's login argument. EvtProc_Connected reads it to decide
        /// whether to send the login request automatically.
        /// </summary>
        private bool _isOnlyInitialize;
        public bool IsInitialize { get { return _isInitialize; } }

        /// <summary>
        /// Used as the first argument of every log callback, as the caller in ClickToCall and as
        /// the target number for IMS_AuthTts.
        /// </summary>
        private string _phoneNumber = string.Empty;
        public string PhoneNumber { get { return _phoneNumber; } set { _phoneNumber = value; } }

        /// <summary>
        /// Write-only. IMS_Init reads it, so it must be set before Initialize is called.
        /// </summary>
        private string _authKey = string.Empty;
        public string AuthKey { set { _authKey = value; } }

        private string _id = string.Empty;
        /// <summary>
        /// Id and Password are write-only. Login reads them only after the CONNECTED event, so they
        /// must be set before that event is processed.
        /// </summary>
        public string Id { set { _id = value; } }
        private string _passwd = string.Empty;
        public string Password { set { _passwd = value; } }

        /// <summary>
        /// Shared by ClickToCall, EvtProc_CIDN and the start and end notification handlers. Only
        /// one call is tracked, so a new call overwrites whatever call was recorded before it.
        /// </summary>
        private CallInfo _call = new CallInfo();

        private Dictionary<string, string> _resultState = new Dictionary<string, string>();
        /// <summary>
        /// These instances turn numeric result, event and service codes into text for log messages.
        /// The switch statements use the class constants directly.
        /// </summary>
        SKTErrorCode Error = new SKTErrorCode();
        SKTEvent Event = new SKTEvent();
        SKTService Service = new SKTService();
        /// <summary>
        /// One buffer reused on every poll. IMS_GetEvent fills it by reference, and its fields are
        /// read right away before the next tick can overwrite them.
        /// </summary>
        _EVTMSG EventMessage = new _EVTMSG();

        /// <summary>
        /// Callbacks assigned by the host. Every log line goes through cidLogMessageEvent with the
        /// phone number first. Incoming calls go to cidDataReceiveEvent, finished calls to
        /// cidCallInfoEvent and received SMS to smsEvent. Only smsEvent is checked for null before
        /// it is invoked, so the others must be assigned before the events that use them can
        /// arrive.
        /// </summary>
        public VelteRel.Prinevik.Common.Device.CID.CID_RecvDataDelegate cidDataReceiveEvent;
        public VelteRel.Prinevik.Common.Device.CID.CID_MessageDelegate cidErrorMessageEvent;
        public VelteRel.Prinevik.Common.Device.CID.CID_MessageDelegate cidLogMessageEvent;
        public VelteRel.Prinevik.Common.Device.CID.CID_CallInfoDelgate cidCallInfoEvent;
        public VelteRel.Prinevik.Common.Device.CID.CID_SMSDelgate smsEvent;

        #region Constructor
        /// <summary>
        /// SKT CID 연동 클래스
        /// </summary>
        public uctrlSKT()
        {
            InitializeComponent();
            // Polling starts as soon as the control is built, even before Initialize. The designer
            // sets no interval, so the Windows Forms timer default is used.
            tmrEvent.Enabled = true;
        }
        #endregion

        #region Public Method
        /// <summary>
        /// 타이머에서 처리 할 수 없는 경우 사용
        /// </summary>
        public void TimerTick()
        {
            // Runs one poll on demand, using the same code as a timer tick. The null sender and
            // null arguments are ignored, and at most one event is fetched per call.
            tmrEvent_Tick(null, null);
        }

        /// <summary>
        /// 이벤트 조회 및 처리
        /// </summary>
        private void tmrEvent_Tick(object sender, EventArgs e)
        {
            // The timer is turned off while an event is handled because some handlers open a modal
            // MessageBox. A MessageBox keeps pumping messages, so a tick could otherwise start a
            // second poll inside the first one.
            tmrEvent.Enabled = false;
            // A return value of 0 means an event was placed in EventMessage. Any other value skips
            // processing for this tick, so a queue of events drains at one event per tick.
            int ret = SKTFunction.IMS_GetEvent(ref EventMessage);
            if (ret == 0)
                Proc(EventMessage.nService, EventMessage.nEvtType, EventMessage.nResult, EventMessage.strDn1, EventMessage.strDn2, EventMessage.strExtInfo);
            tmrEvent.Enabled = true;
        }

        /// <summary>
        /// API 초기화
        /// </summary>
        public void Initialize(bool login = false)
        {
            // Calling Initialize() with no argument means only initialize. With login true,
            // EvtProc_Connected sends Login once the host connects.
            _isOnlyInitialize = !login;
            // This call only starts the process. A success here does not mark the control as
            // initialized; the outcome arrives later as a COMM_SVC connection event. Only an
            // immediate rejection is logged here.
            int ret = SKTFunction.IMS_Init(_authKey);
            if (ret != 0) cidLogMessageEvent.Invoke(_phoneNumber, "API 초기화 실패 : " + Error.StrFCause(ret));
        }

        /// <summary>
        /// 로그인
        /// </summary>
        private void Login()
        {
            // Called only from EvtProc_Connected. A nonzero return means the request was refused
            // at once and a modal dialog is shown. Otherwise the real result comes later through
            // the LOGIN event to EvtProc_Login.
            int ret = SKTFunction.IMS_Login(_id, _passwd);            // 로그인
            if (ret != 0)
            {
                cidLogMessageEvent.Invoke(_phoneNumber, "로그인 요청 실패 : " + Error.StrFCause(ret));
                MessageBox.Show("로그인 실패 : " + Error.StrFCause(ret), "로그인", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// 닫기
        /// </summary>
        public void Close()
        {
            // Sends the logout request only. IsLogin changes when the LOGOUT event arrives, and
            // the polling timer keeps running.
            int ret = SKTFunction.IMS_Logout();
            if (ret != 0) cidLogMessageEvent.Invoke(_phoneNumber, "로그아웃 요청 실패 : " + Error.StrFCause(ret));
        }

        /// <summary>
        /// 클릭투콜
        /// </summary>
        /// <param name="phoneNumber">발신번호</param>
        public void ClickToCall(string phoneNumber)
        {
            // These three values are passed to IMS_ClickCall_Start unchanged.
            int nSrcType = 0;
            int nClickType = 1;
            int nPab = 0;
            // Only dashes are removed, so "02-123-4567" is dialed as "021234567". Other characters
            // are sent as they are.
            phoneNumber = phoneNumber.Replace("-", "");
            int ret = SKTFunction.IMS_ClickCall_Start(phoneNumber, nSrcType, nClickType, nPab);
            // The outgoing call is recorded as soon as the request is accepted. The ORIGCALL end
            // notification later measures the duration from this callTime, with this control's own
            // number as the caller.
            if (ret == 0)
            {
                _call.Reset();
                _call.caller = _phoneNumber;
                _call.callee = phoneNumber;
                _call.callTime = DateTime.Now;
                _call.direction = 1;
                _call.popup = true;

                cidLogMessageEvent.Invoke(_phoneNumber, string.Format("ClickToCall : {0} -> {1}", _phoneNumber, phoneNumber));
            }
            else
                cidLogMessageEvent.Invoke(_phoneNumber, "ClickToCall : " + Error.StrFCause(ret));
        }

        /// <summary>
        /// TTS 인증번호 전송
        /// </summary>
        public bool TtsAuth()
        {
            // Returns only whether the request was accepted. Delivery of the code is reported
            // later by the AUTH_TTS event, which EvtProc_AuthTts logs.
            int ret = SKTFunction.IMS_AuthTts(_phoneNumber);
            if (ret != 0)
            {
                cidLogMessageEvent.Invoke(_phoneNumber, "TTS 인증번호 전송요청 실패 : " + Error.StrFCause(ret));
                return false;
            }
            return true;
        }

        /// <summary>
        /// 사용자 생성
        /// </summary>
        public bool CreateUser(Dictionary<string, string> param)
        {
            // The dictionary must contain all four keys, or the indexer throws
            // KeyNotFoundException before any request is sent. The id and password given here are
            // separate from the Id and Password used by Login.
            string id = param["newId"];
            string passwd = param["newPass"];
            string authNo = param["authNo"];
            string phoneNumber = param["phoneNumber"];
            int ret = SKTFunction.IMS_CreateUser(id, passwd, phoneNumber, authNo);
            if (ret != 0)
            {
                cidLogMessageEvent.Invoke(_phoneNumber, "사용자 등록 요청 실패 : " + Error.StrFCause(ret));
                return false;
            }
            return true;
        }

        /// <summary>
        /// 비밀번호 변경
        /// </summary>
        public bool ChangePassword(Dictionary<string, string> param)
        {
            // Reads the same four keys as CreateUser, including "newId". The final result arrives
            // through the CHG_PASSWD event, which shows a dialog.
            string id = param["newId"];
            string passwd = param["newPass"];
            string authNo = param["authNo"];
            string phoneNumber = param["phoneNumber"];
            int ret = SKTFunction.IMS_ChgPasswd(id, passwd, phoneNumber, authNo);
            if (ret != 0)
            {
                cidLogMessageEvent.Invoke(_phoneNumber, "비밀번호 변경 요청 실패 : " + Error.StrFCause(ret));
                return false;
            }
            return true;
        }
        #endregion

        #region Private Method
        /// <summary>
        /// SKT::DNS 이벤트 처리 함수
        /// </summary>
        /// <param name="nSvc">서비스(SKTService)</param>
        /// <param name="nEvtType">이벤트종류(SKTEvent)</param>
        /// <param name="nResult">(SKTErrorCode)</param>
        /// <param name="strDn1">strDn1</param>
        /// <param name="strDn2">strDn2</param>
        /// <param name="strExtInfo">strExtInfo</param>
        public void Proc(int nSvc, int nEvtType, int nResult, string strDn1, string strDn2, string strExtInfo)
        {
            // Every event is logged before it is routed, with all three codes converted to text.
            // Events that no handler matches are still recorded.
            string strLog = string.Format("service: {0}, event: {1}, result: {2}, dn1: {3}, dn2: {4}, info: {5}",
                                          Service.StrService(nSvc), Event.StrEvtType(nEvtType), Error.StrFCause(nResult), strDn1, strDn2, strExtInfo);

            cidLogMessageEvent.Invoke(_phoneNumber, strLog);

            // The outer switch chooses by service. Only COMM_SVC uses a second switch on the event
            // type here; other services pass the event type on to their own handler when it needs
            // one. Unknown services and unknown COMM_SVC event types are ignored after logging.
            switch (nSvc)
            {
                // 공통
                case SKTService.COMM_SVC:
                    switch (nEvtType)
                    {
                        // 서버에 응답이 없을 경우 발생
                        case SKTEvent.EVTTYPE_TIMEOUT:
                            EvtProc_Timeout(nResult);
                            break;

                        case SKTEvent.CONNECTING:
                            EvtProc_Connecting();
                            break;

                        case SKTEvent.CONNECTED:
                            EvtProc_Connected();
                            break;

                        case SKTEvent.DISCONNECTED:
                            EvtProc_Disconnected(nResult);
                            break;

                        case SKTEvent.CONNECTIONFAIL:
                            EvtProc_ConnectionFail(nResult);
                            break;

                        // 로그인 응답
                        case SKTEvent.LOGIN:
                            EvtProc_Login(nResult);
                            break;

                        // 강제 로그아웃, 강제 로그아웃 이벤트의 경우 기존 로그인이 되어 있던 단말에 이벤트가 전달된다.
                        case SKTEvent.LOGOUT:
                            EvtProc_Logout(nResult);
                            break;

                        // 근무/휴식 설정요청 응답
                        case SKTEvent.SET_REST:
                            EvtProc_SetRest(nResult);
                            break;

                        // 착신 설정 조회요청 응답
                        case SKTEvent.SUBSDN_QRY:
                            EvtProc_SubsDnQry(strExtInfo);
                            break;

                        // 감시 착신 설정 조회 응답
                        case SKTEvent.MONDN_QRY:
                            EvtProc_MonDnQry(strExtInfo);
                            break;

                        // 감시 착신 설정 추가 응답
                        case SKTEvent.MONDN_ADD:
                            EvtProc_MonDnAdd(nResult, strExtInfo);
                            break;

                        // 감시 착신 설정 삭제 응답
                        case SKTEvent.MONDN_DEL:
                            EvtProc_MonDnDel(nResult, strExtInfo);
                            break;

                        // 문자 인증 성공 이벤트
                        case SKTEvent.AUTH_SMS:
                            EvtProc_AuthSms(nResult);
                            break;

                        // tts 인증 성공 이벤트(사용자 생성, 비밀번호 변경 이전 수행)
                        case SKTEvent.AUTH_TTS:
                            EvtProc_AuthTts(nResult);
                            break;

                        // 사용자 생성 이벤트
                        case SKTEvent.CREATE_USER:
                            EvtProc_CreateUser(nResult);
                            break;

                        // 비밀번호 변경 이벤트
                        case SKTEvent.CHG_PASSWD:
                            EvtProc_ChgPasswd(nResult);
                            break;

                        // IMS 서비스 정보
                        case SKTEvent.SVC_INFO:
                            EvtProc_SvcInfo(strExtInfo);
                            break;

                        default:
                            break;
                    }
                    break;

                // 클릭투콜서비스
                case SKTService.CLICKCALL_SVC:
                    EvtProc_ClickCall(nEvtType, nResult, strDn1, strDn2, strExtInfo);
                    break;

                // 클릭투콜 서비스 전화 수신
                case SKTService.CIDN_SVC:
                    // strDn1 is taken as the calling number and strDn2 as the called number.
                    EvtProc_CIDN(strDn1, strDn2);
                    break;

                // 컨퍼런스서비스 이벤트 처리
                case SKTService.CONFERENCE_SVC:
                    EvtProc_Conference(nEvtType, nResult, strDn1, strDn2, strExtInfo);
                    break;

                // 콜 방치 응답
                case SKTService.ABSNOTI_SVC:
                    EvtProc_AbsNoti(strDn1, strDn2, strExtInfo);
                    break;

                // 문자서비스
                case SKTService.SMS_SVC:
                    EvtProc_SendSms(nResult, strExtInfo);
                    break;

                // 문자 수신
                case SKTService.RECVSMS_SVC:
                    EvtProc_RecvSms(strDn1, strDn2, strExtInfo);
                    break;

                // 단말 간 녹취 요청 응답
                case SKTService.TERMREC_SVC:
                    EvtProc_TermRec(nEvtType, nResult, strDn1, strDn2, strExtInfo);
                    break;

                // TTS(Text-to-Speach) 재생 요청 응답
                case SKTService.TTSRS_SVC:
                    EvtProc_TtsRs(nEvtType, nResult, strDn1, strExtInfo);
                    break;

                // TTS(Text-to-Speach) 재생정보 전송 응답
                case SKTService.TTSMSG_SVC:
                    EvtProc_TtsMsg(nEvtType, nResult, strDn1, strExtInfo);
                    break;

                // TTS(Text-to-Speach) 인증번호 재생정보 전송 응답
                case SKTService.TTSAUTH_SVC:
                    EvtProc_TtsAuth(nEvtType, nResult, strDn1, strExtInfo);
                    break;

                // 통합착신 이벤트
                case SKTService.MONNOTI_SVC:
                    EvtProc_CallForward(nResult, strDn1, strDn2, strExtInfo);
                    break;

                // 걸려온 전화 발신 이벤트
                case SKTService.ORIGCALLSTARTNOTI_SVC:
                    // The ORIGCALL services cover calls this line places, and the TERMCALL
                    // services cover calls it receives. The end handlers of each pair report the
                    // call's duration.
                    EvtProc_OrigcallStartNoti(strDn1, strDn2, strExtInfo);
                    break;

                // 걸려온 전화 발신 이벤트
                case SKTService.ORIGCALLENDNOTI_SVC:
                    EvtProc_OrigcallEndNoti(strDn1, strDn2, strExtInfo);
                    break;

                // 걸려온 전화 수신 이벤트
                case SKTService.TERMCALLSTARTNOTI_SVC:
                    EvtProc_TermcallStartNoti(strDn1, strDn2, strExtInfo);
                    break;

                // 걸려온 전화 수신 이벤트
                case SKTService.TERMCALLENDNOTI_SVC:
                    EvtProc_TermcallEndNoti(strDn1, strDn2, strExtInfo);
                    break;

                // 통화 전환 응답
                case SKTService.CALLTRANSFER_SVC:
                    EvtProc_CallTransfer(nEvtType, nResult, strDn1, strDn2, strExtInfo);
                    break;

                // 당겨받기 요청 응답
                case SKTService.CALLPICKUP_SVC:
                    EvtProc_CallPickup(nEvtType, nResult, strExtInfo);
                    break;

                // 본인에세 전송문자인 객체의 destDn에 송신한 경우에 대한 응답
                case SKTService.SENDMMS_SVC:
                    EvtProc_SendMms(nResult, strExtInfo);
                    break;

                // 본인에세 전송문자인 객체의 srcDn로 수신한 경우의 처리
                case SKTService.RECVMMS_SVC:
                    EvtProc_RecvMms(strDn1, strDn2, strExtInfo);
                    break;

                // 통화 중 알림
                case SKTService.CALLBUSYNOTI_SVC:
                    EvtProc_CallBusyNoti(strDn1, strDn2, strExtInfo);
                    break;

                // 통화연결 상태 알림
                case SKTService.CTRNOTI_SVC:
                    // The arguments are passed in the opposite order from the other handlers:
                    // strDn2 goes into the strCaller parameter and strDn1 into strCallee.
                    EvtProc_CtrNoti(strDn2, strDn1);
                    break;

                // 통화중 상태 알림
                case SKTService.CPUSTATENOTI_SVC:
                    EvtProc_CpuNoti(strDn1, strDn2);
                    break;

                // IMS 서비스 정보 요청 응답
                case SKTService.GETSVCINFO_SVC:
                    EvtProc_GetSvcInfo(nResult);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// 호스트 응답 없음
        /// </summary>
        private void EvtProc_Timeout(int nResult)
        {
            // Setting the flag to false lets a host that polls IsInitialize see that the host did
            // not respond.
            _isInitialize = false;
            cidLogMessageEvent.Invoke(_phoneNumber, "호스트 응답 없음");
        }

        /// <summary>
        /// 호스트 연결 중
        /// </summary>
        private void EvtProc_Connecting()
        {
        }

        /// <summary>
        /// 호스트 연결
        /// </summary>
        private void EvtProc_Connected()
        {
            cidLogMessageEvent.Invoke(_phoneNumber, "호스트 연결");
            // The control is marked as initialized before login is considered, so IsInitialize
            // becomes true even when no login follows.
            _isInitialize = true;
            if (_isOnlyInitialize) return;
            // Login runs from inside the tick that delivered this event, so its failure dialog
            // also blocks polling until it is closed.
            Login();
        }

        /// <summary>
        /// 호스트 연결 종료
        /// </summary>
        private void EvtProc_Disconnected(int nResult)
        {
            _isInitialize = false;
            cidLogMessageEvent.Invoke(_phoneNumber, "호스트 연결 종료 : " + Error.StrFCause(nResult));
        }

        /// <summary>
        /// 호스트 연결 실패
        /// </summary>
        private void EvtProc_ConnectionFail(int nResult)
        {
            _isInitialize = false;
            cidLogMessageEvent.Invoke(_phoneNumber, "호스트 연결 실패 : " + Error.StrFCause(nResult));
        }

        /// <summary>
        /// 로그인 응답
        /// </summary>
        private void EvtProc_Login(int nResult)
        {
            if (nResult == 0)
            {
                // A result of 0 is the only value that counts as logged in. Any other code clears
                // the flag and shows a modal dialog with the translated reason.
                _isLogin = true;
                cidLogMessageEvent.Invoke(_phoneNumber, "로그인 성공");
            }
            else
            {
                _isLogin = false;
                cidLogMessageEvent.Invoke(_phoneNumber, "로그인 실패 : " + Error.StrFCause(nResult));
                MessageBox.Show("로그인 실패 : " + Error.StrFCause(nResult), "로그인", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// 로그아웃 응답
        /// </summary>
        private void EvtProc_Logout(int nResult)
        {
            if (nResult == 0)
            {
                // A result of 0 clears the login whether the logout was requested by Close or
                // forced on this device. Any other result leaves the control marked as logged in.
                _isLogin = false;
                cidLogMessageEvent.Invoke(_phoneNumber, "로그아웃 성공");
            }
            else
            {
                _isLogin = true;
                cidLogMessageEvent.Invoke(_phoneNumber, "로그아웃 실패 : " + Error.StrFCause(nResult));
            }
        }

        /// <summary>
        /// setRest 응답
        /// </summary>
        private void EvtProc_SetRest(int nResult)
        {
        }

        /// <summary>
        /// subsDn_qry 응답
        /// </summary>
        private void EvtProc_SubsDnQry(string strExtInfo)
        {
        }

        /// <summary>
        /// monDn_qry 응답
        /// </summary>
        private void EvtProc_MonDnQry(string strExtInfo)
        {
            // The limit of 1024 caps the number of pieces. If there are more fields, the last
            // piece holds the rest of the string, '^' separators included.
            string[] pExtParams = strExtInfo.Split(new char[] { '^' }, 1024);

            for (int i = 0; i < pExtParams.Length; i++)
            {

            }
        }

        /// <summary>
        /// monDn_add 응답
        /// </summary>
        private void EvtProc_MonDnAdd(int nResult, string strExtInfo)
        {
        }

        /// <summary>
        /// monDn_del 응답
        /// </summary>
        private void EvtProc_MonDnDel(int nResult, string strExtInfo)
        {

        }

        private void EvtProc_AuthSms(int nResult)
        {
        }

        /// <summary>
        /// TTS 인증 요청 응답
        /// </summary>
        private void EvtProc_AuthTts(int nResult)
        {
            // Only logs the outcome. The earlier TtsAuth call returned only whether the request
            // was accepted.
            if (nResult == 0)
                cidLogMessageEvent.Invoke(_phoneNumber, "TTS 인증번호 전송 성공");
            else
                cidLogMessageEvent.Invoke(_phoneNumber, "TTS 인증번호 전송 실패 : " + Error.StrFCause(nResult));
        }

        /// <summary>
        /// 사용자 생성 응답
        /// </summary>
        private void EvtProc_CreateUser(int nResult)
        {
            // Shows a modal dialog in both cases. Because this runs inside a tick, polling pauses
            // until the user closes it.
            if (nResult == 0)
            {
                cidLogMessageEvent.Invoke(_phoneNumber, "사용자 등록 완료");
                MessageBox.Show("사용자 등록 완료", "사용자 등록", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                cidLogMessageEvent.Invoke(_phoneNumber, "사용자 등록 실패 : " + Error.StrFCause(nResult));
                MessageBox.Show("사용자 등록 실패 : " + Error.StrFCause(nResult), "사용자 등록", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// 사용자 비밀번호 변경 응답
        /// </summary>
        private void EvtProc_ChgPasswd(int nResult)
        {
            if (nResult == 0)
            {
                cidLogMessageEvent.Invoke(_phoneNumber, "사용자 비밀번호 변경 완료");
                MessageBox.Show("사용자 비밀번호 변경 완료", "사용자 등록", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                cidLogMessageEvent.Invoke(_phoneNumber, "사용자 비밀번호 변경 실패 : " + Error.StrFCause(nResult));
                MessageBox.Show("사용자 비밀번호 변경 실패 : " + Error.StrFCause(nResult), "사용자 비밀번호 변경", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// 통합 이벤트 서비스
        /// </summary>
        /// <param name="strExtInfo">자세한 정보</param>
        private void EvtProc_SvcInfo(string strExtInfo)
        {
        }

        /// <summary>
        /// 클릭투콜 서비스
        /// </summary>
        private void EvtProc_ClickCall(int nEvtType, int nResult, string strDn1, string strDn2, string strExtInfo)
        {
            // No branch here changes any state. The click-to-call record stays as ClickToCall set
            // it until the ORIGCALL end notification reports and clears it.
            switch (nEvtType)
            {
                // 콜 생성 요청 응답
                case SKTEvent.EVT_CLICKCALL_START:
                    if (nResult == 0)
                    {
                        return;
                    }
                    break;

                case SKTEvent.EVT_CLICKCALL_STARTRTP:
                    if (nResult == 0)
                    {
                        return;
                    }
                    break;

                // 콜 생성 요청 오류
                case SKTEvent.EVT_OUTCALL_ERR:
                    break;

                // 콜 시작 통보
                case SKTEvent.EVT_CLICKCALL_START_NOTI:
                    break;

                // 콜 종료 통보
                case SKTEvent.EVT_CLICKCALL_END_NOTI:
                    break;

                // 콜 종료 요청 응답
                case SKTEvent.EVT_CLICKCALL_END:
                    break;

                // CIDN 서비스 전화수신 알림
                case SKTEvent.EVT_CLICKCALL_CIDN:
                    break;

                // ClickToTalk 시작 응답
                case SKTEvent.EVT_CLICKCALL_STARTTALK:
                    break;

                default:
                    return;
            }
        }

        /// <summary>
        /// 컨퍼런스서비스 이벤트 처리
        /// </summary>
        private void EvtProc_Conference(int nEvtType, int nResult, string strDn1, string strDn2, string strExtInfo)
        {
            switch (nEvtType)
            {
                // 다자간 통화 응답
                case SKTEvent.EVT_CONFERENCE:
                    break;

                // 다자간 통화 요청 응답
                case SKTEvent.EVT_CALLSETUP:
                    break;

                // 다자간 통화 요청 응답
                case SKTEvent.EVT_CALLANSWER:
                    break;

                // 다자간 통화 응답
                case SKTEvent.EVT_CALLRELEASE:
                    break;

                // 다자간 통화 응답
                case SKTEvent.EVT_CALLPARK:
                    break;

                // 다자간 통화 응답
                case SKTEvent.EVT_CALLRETURN:
                    break;

                // 다자간 통화 응답
                case SKTEvent.EVT_CALLHOLD:
                    break;

                // 다자간 통화 응답
                case SKTEvent.EVT_CALLBARGE:
                    break;

                // 다자간 통화 응답
                case SKTEvent.EVT_CALLDTMF:
                    break;

                // 다자간 통화 응답
                case SKTEvent.EVT_CALLDIGIT:
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// 문자서비스 이벤트 처리
        /// </summary>
        private void EvtProc_SendSms(int nResult, string strExtInfo)
        {
        }

        /// <summary>
        /// 콜 방치 응답
        /// </summary>
        private void EvtProc_AbsNoti(string strCaller, string strCallee, string strCalledTime)
        {
        }

        /// <summary>
        /// 단말에서 SMS 수신 이벤트
        /// </summary>
        private void EvtProc_RecvSms(string strCaller, string strCallee, string strMessage)
        {
            // strDn1 is passed as the sender, strDn2 as the receiver and strExtInfo as the message
            // text. This handler invokes its callback only when one is assigned.
            if (smsEvent != null)
                smsEvent.Invoke(strCaller, strCallee, strMessage);
        }

        /// <summary>
        /// TTS(Text-to-Speach) 재생 요청 응답
        /// </summary>
        private void EvtProc_TtsRs(int nEvtType, int nResult, string strSrcDn, string strExtInfo)
        {
            switch (nEvtType)
            {
                // TTS 재생 요청 응답
                case SKTEvent.EVT_CLICKCALL_TTSRS_CALL:
                    if (nResult == 0)
                    {
                        return;
                    }
                    break;

                // TTS 재생 요청 응답
                case SKTEvent.EVT_CLICKCALL_TTSRS:
                    break;

                // TTS 재생 요청 응답
                case SKTEvent.EVT_CLICKCALL_TTSRS_TALK:
                    break;

                default:
                    return;
            }
        }

        /// <summary>
        /// TTS(Text-to-Speach) 재생정보 전송 응답
        /// </summary>
        private void EvtProc_TtsMsg(int nEvtType, int nResult, string strSrcDn, string strExtInfo)
        {
            switch (nEvtType)
            {
                // TTS 재생 요청 응답
                case SKTEvent.EVT_CLICKCALL_TTSMSG_CALL:
                    if (nResult == 0)
                    {
                        return;
                    }
                    break;

                // TTS 재생 요청 응답
                case SKTEvent.EVT_CLICKCALL_TTSMSG:
                    break;

                // TTS 재생 요청 응답
                case SKTEvent.EVT_CLICKCALL_TTSMSG_TALK:
                    break;

                default:
                    return;
            }
        }

        /// <summary>
        /// TTS(Text-to-Speach) 인증번호 재생정보 전송 응답
        /// </summary>
        private void EvtProc_TtsAuth(int nEvtType, int nResult, string strSrcDn, string strExtInfo)
        {
            switch (nEvtType)
            {
                // TTS 인증번호 재생정보 전송 응답
                case SKTEvent.EVT_CLICKCALL_TTSAUTH_CALL:
                    if (nResult == 0)
                    {
                        return;
                    }
                    break;

                // TTS 재생 요청 응답
                case SKTEvent.EVT_CLICKCALL_TTSAUTH:
                    break;

                // TTS 재생 요청 응답
                case SKTEvent.EVT_CLICKCALL_TTSAUTH_TALK:
                    break;

                default:
                    return;
            }
        }

        /// <summary>
        /// 통합 착신 이벤트 처리
        /// </summary>
        private void EvtProc_CallForward(int nResult, string strSrcDn1, string strSrcDn2, string strExtInfo)
        {
        }

        /// <summary>
        /// 단말 간 녹취 요청 처리
        /// </summary>
        private void EvtProc_TermRec(int nEvtType, int nResult, string strSrcDn, string strDestDn, string strExtInfo)
        {
            switch (nEvtType)
            {
                // 단말 간 녹취 요청 응답
                case SKTEvent.EVT_CLICKCALL_TERMREC:
                    if (nResult == 0)
                    {
                        return;
                    }
                    break;

                // 단말 간 녹취 요청 응답
                case SKTEvent.EVT_CLICKCALL_TERMREC_START:
                    break;

                // 단말 간 녹취 요청 응답
                case SKTEvent.EVT_CLICKCALL_TERMREC_STOP:
                    break;

                default:
                    return;
            }
        }

        /// <summary>
        /// 걸려온 전화 발신 이벤트 처리
        /// </summary>
        private void EvtProc_OrigcallStartNoti(string strCaller, string strCallee, string strExtInfo)
        {
            // Start notifications only log the record and leave callTime unchanged. The reported
            // duration therefore counts from ClickToCall's success or from the CIDN arrival, which
            // includes ringing time.
            cidLogMessageEvent.Invoke(_phoneNumber, "통화시작 : " + _call.ToString());
        }

        /// <summary>
        /// 걸려온 전화 발신 이벤트 처리
        /// </summary>
        private void EvtProc_OrigcallEndNoti(string strCaller, string strCallee, string strExtInfo)
        {
            // Truncates to whole seconds. A callTime of 10:00:00 and an end notification at
            // 10:02:05.7 give 125.7 seconds, stored as 125.
            _call.time = (long)(DateTime.Now - _call.callTime).TotalSeconds;
            // An outgoing call reports the dialed number (callee). The incoming handler reports
            // the caller instead. The record is reset afterwards so the next call starts clean.
            cidCallInfoEvent.Invoke(_call.callTime, _call.callee, _call.direction, (int)_call.time);
            cidLogMessageEvent.Invoke(_phoneNumber, "통화종료 : " + _call.ToString());
            _call.Reset();
        }

        /// <summary>
        /// 걸려온 전화 수신 이벤트 처리
        /// </summary>
        private void EvtProc_TermcallStartNoti(string strCaller, string strCallee, string strExtInfo)
        {
            cidLogMessageEvent.Invoke(_phoneNumber, "통화시작 : " + _call.ToString());
        }

        /// <summary>
        /// 걸려온 전화 수신 이벤트 처리
        /// </summary>
        private void EvtProc_TermcallEndNoti(string strCaller, string strCallee, string strExtInfo)
        {
            _call.time = (long)(DateTime.Now - _call.callTime).TotalSeconds;
            // An incoming call reports the calling number, and the duration is cast down to int
            // for the callback.
            cidCallInfoEvent.Invoke(_call.callTime, _call.caller, _call.direction, (int)_call.time);
            cidLogMessageEvent.Invoke(_phoneNumber, "통화종료 : " + _call.ToString());
            _call.Reset();
        }

        /// <summary>
        /// 걸려온 전화 수신 이벤트 처리
        /// </summary>
        private void EvtProc_CIDN(string strDn1, string strDn2)
        {
            // Each incoming-call notice starts a new incoming record, replacing any call that was
            // being tracked before it.
            _call.Reset();
            _call.caller = strDn1;
            _call.callee = strDn2;
            _call.callTime = DateTime.Now;
            _call.direction = 0;
            _call.popup = true;

            cidLogMessageEvent.Invoke(_phoneNumber, "전화수신 : " + _call.ToString());
            // The callback receives the called number before the calling number, which is the
            // reverse of the order in which the record stores them.
            cidDataReceiveEvent.Invoke(_call.callTime, _call.callee, _call.caller, true);
        }

        /// <summary>
        /// 통화 전환 응답
        /// </summary>
        private void EvtProc_CallTransfer(int nEvtType, int nResult, string strCaller, string strCallee, string strExtInfo)
        {
            switch (nEvtType)
            {
                // 블라인드 전환 요청 응답
                case SKTEvent.EVT_CALLTRANSFER_BLIND:
                    if (nResult == 0)
                    { }
                    break;

                // 상담 전환 요청 응답
                case SKTEvent.EVT_CALLTRANSFER_ATTENDED:
                    if (nResult == 0)
                    { return; }
                    break;

                // 전환 성공 알림
                case SKTEvent.EVT_CALLTRANSFER_SUCCESSNOTI:
                    break;

                // 상담 전환 요청 응답
                case SKTEvent.EVT_CALLTRANSFER_CANCEL:
                    break;

                default:
                    if (nResult == 0)
                    { return; }
                    break;
            }
        }

        /// <summary>
        /// 당겨 받기 요청 이벤트 응답
        /// </summary>
        private void EvtProc_CallPickup(int nEvtType, int nResult, string strExtInfo)
        {
            if (nEvtType == (int)SKTEvent.EVT_CALLPICKUP_REQ)
            { }
        }

        /// <summary>
        /// 문자서비스 이벤트 처리
        /// </summary>
        private void EvtProc_SendMms(int nResult, string strExtInfo)
        {
        }

        /// <summary>
        /// 단말에서 MMS 수신 이벤트 처리
        /// </summary>
        private void EvtProc_RecvMms(string strCaller, string strCallee, string strMessage)
        {
        }

        /// <summary>
        /// 통화 중 알림
        /// </summary>
        private void EvtProc_CallBusyNoti(string strCaller, string strCallee, string strStatus)
        {
        }

        /// <summary>
        /// 통화연결 상태 알림
        /// </summary>
        private void EvtProc_CtrNoti(string strCaller, string strCallee)
        {
        }

        /// <summary>
        /// 통화중 상태 알림
        /// </summary>
        private void EvtProc_CpuNoti(string strCaller, string strCallee)
        {
        }

        /// <summary>
        /// IMS 서비스 정보 요청 응답
        /// </summary>
        private void EvtProc_GetSvcInfo(int nResult)
        {
            if (nResult == 0)
            {
            }
        }
        #endregion
    }
}
