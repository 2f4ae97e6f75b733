/*
 * Wraps the axKTPCBizX ActiveX control in a user control and turns its login, connect, caller-ID,
 * click-to-call and call-terminate events into calls on four public delegate fields. One shared
 * CallInfo record tracks one call at a time. CID events open or update it by sClSeqno, and CTC
 * events open it by sMiSeqno. The terminate event reports the duration and then clears the record.
 * The delegates are invoked without null checks, so all four must be assigned before the control
 * raises events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using KTPCBizLib;


namespace VelteRel.Prinevik.Common.Device.CID
{
    internal partial class uctrlKTOCX : UserControl
    {
        /// <summary>
        /// Number that EventLogin looks for in the control's phone list, and the key passed with
        /// every log message.
        /// </summary>
        private string _phoneNumber = string.Empty;
        private string _authKey = string.Empty;
        private int _serverType = 0;
        /// <summary>
        /// Set only by EventLogin. It stays false until a login result of 200 arrives and
        /// _phoneNumber is found in the phone list.
        /// </summary>
        private bool _isLogin = false;

        /// <summary>
        /// Single record shared by the CID, CTC and terminate handlers, so a second overlapping
        /// call replaces the first.
        /// </summary>
        private CallInfo _call = new CallInfo();
        /// <summary>
        /// Maps result-code strings to display text. Codes not listed here are passed through
        /// unchanged.
        /// </summary>
        Dictionary<string, string> _resultState = new Dictionary<string, string>();

        public CID_RecvDataDelegate cidDataReceiveEvent;
        public CID_MessageDelegate cidErrorMessageEvent;
        public CID_MessageDelegate cidLogMessageEvent;
        public CID_CallInfoDelgate cidCallInfoEvent;
        public string PhoneNumber 
        {
            get { return _phoneNumber; } 
            set { _phoneNumber = value; }
        }
        public string AuthKey
        {
            get { return _authKey; }
            set { _authKey = value; }
        }
        public int ServerType
        {
            get { return _serverType; }
            set { _serverType = value; }
        }

        public bool IsLogin {
            get
            {
                return _isLogin;
            }
        }

        public uctrlKTOCX()
        {
            InitializeComponent();

            _resultState.Add("200", "호처리성공(200)");
            _resultState.Add("201", "호처리중(201)");
            _resultState.Add("202", "부재중(202)");
            _resultState.Add("203", "부재중(203)");
            _resultState.Add("204", "부재중-통화차단번호(204)");
            _resultState.Add("400", "결번(400)");
            _resultState.Add("404", "통화중(404)");
            _resultState.Add("405", "무응답(405)");
            _resultState.Add("407", "발신자포기(407)");
            _resultState.Add("408", "착신자호포기(408)");
        }

        /// <summary>
        /// Returns true at the first COM element whose Telnum equals recvNumber, even when its Ctc
        /// is not 1; that case is only logged. A null list, an empty list or no match gives false,
        /// and non-COM elements are skipped.
        /// </summary>
        private bool CheckRecvPhone(string recvNumber)
        {
            object obj = this.axKTPCBizX.GetPhoneList();
            if (obj == null) return false;

            System.Array phoneList = (System.Array)obj;

            if (phoneList.Length <= 0) return false;

            IKTDPhone phone = null;
            for (int i = 0; i < phoneList.Length; i++)
            {
                object value = phoneList.GetValue(i);

                if (value.GetType().IsCOMObject)
                {
                    phone = value as IKTDPhone;
                    if (phone != null && (phone.Telnum == recvNumber))
                    {
                        if (phone.Ctc != 1)
                            cidLogMessageEvent(recvNumber, "클릭투콜 사용 불가능.");

                        return true;
                    }
                }
            }

            return false;
        }

        private void EventLogin(object sender, AxKTPCBizLib._IKTPCBizXEvents_EventLoginEvent e)
        {
            // Cleared first, so every result other than 200 (logout, forced logout, unknown codes)
            // leaves the control logged out.
            _isLogin = false;
            switch (e.nResult)
            {
                case 200://로그인 완료 
                    _isLogin = CheckRecvPhone(_phoneNumber);
                    if (!_isLogin)
                    {
                        cidLogMessageEvent(_phoneNumber, _phoneNumber + " 는 등록된 번호가 아닙니다. (로그아웃처리)");
                    }
                    break;
                case 300://로그아웃 
                    cidLogMessageEvent(_phoneNumber, "로그아웃");
                    break;
                case 400://동일 전화번호주소로 다른 클라이언트에서 로그인해서 , 강제 로그아웃됨 
                    cidLogMessageEvent(_phoneNumber, "다른곳에서 로그인함");
                    break;
                case 401://인증키로 로그인해서 , 강제 로그아웃됨 
                    cidLogMessageEvent(_phoneNumber, "인증키 차단으로 인한 강제 로그아웃");
                    break;
                default:
                    break;
            }
        }

        private void EventConnect(object sender, AxKTPCBizLib._IKTPCBizXEvents_EventConnectEvent e)
        {
            // Only 1 counts as connected; any other value is reported as still connecting.
            if (e.nResult == 1)
                cidLogMessageEvent(_phoneNumber, "서버 접속 성공");
            else
                cidLogMessageEvent(_phoneNumber, "서버 접속 중");
        }

        private void EventCID(object sender, AxKTPCBizLib._IKTPCBizXEvents_EventCIDEvent e)
        {
            // When caller equals callee, the existing record is kept and only its result, id and
            // time change, so direction and popup stay as they were. A record opened by EventCTC
            // keeps direction 1 only on this path.
            if (e.sCaller == e.sCallee)
            {
                _call.result = (_resultState.ContainsKey(e.sResult)) ? _resultState[e.sResult] : e.sResult;
                _call.cidId = e.sClSeqno;
                _call.callTime = DateTime.Now;
            }
            else
            {
                // A new sequence number starts a fresh incoming record. After EventCTC, cidId is
                // empty, so the first differing-number CID event replaces that record with
                // direction 0. Repeat events with the same number, e.g. "A" then "A", reset only
                // once.
                if (_call.cidId != e.sClSeqno)
                {
                    _call.Reset();
                    _call.caller = e.sCaller;
                    _call.callee = e.sCallee;
                    _call.cidId = e.sClSeqno;
                    _call.direction = 0;
                    _call.callTime = DateTime.Now;
                }

                // For example, "404" becomes its mapped text, while "999" is stored as "999".
                _call.result = (_resultState.ContainsKey(e.sResult)) ? _resultState[e.sResult] : e.sResult;
            }

            cidLogMessageEvent(_phoneNumber, string.Format("Event CID - sCaller {0} / sCallee{1} / sClSeqno {2} / sMiSeqno {3} / sResult{4}"
                                                                      , e.sCaller, e.sCallee, e.sClSeqno, e.sMiSeqno, e.sResult));

            // The popup flag makes cidDataReceiveEvent fire once per record until Reset. Direction
            // 0 passes callee before caller; direction 1 passes caller first.
            if (!_call.popup)
            {
                if (_call.direction == 0)
                    cidDataReceiveEvent(_call.callTime, _call.callee, _call.caller, true);
                else
                    cidDataReceiveEvent(_call.callTime, _call.caller, _call.callee, true);

                _call.popup = true;
            }
		}
		
        private void EventCTC(object sender, AxKTPCBizLib._IKTPCBizXEvents_EventCTCEvent e)
        {
            // Keyed by sMiSeqno. Reset never clears ctcId, so a later CTC event with the same
            // number is ignored even after the call terminates.
            if (_call.ctcId != e.sMiSeqno)
            {
                _call.Reset();
                _call.caller = e.sCaller;
                _call.callee = e.sCallee;
                _call.direction = 1;
                _call.ctcId = e.sMiSeqno;

                cidLogMessageEvent(_phoneNumber, string.Format("ClickToCall - Caller:{0} / Callee:{1} / CtcId {2} / Result{3}"
                                                          ,e.sCaller,e.sCallee,e.sMiSeqno,e.sResult));
            }
        }    

        private void EventCallTerminate(object sender, AxKTPCBizLib._IKTPCBizXEvents_EventCallTerminateEvent e)
        {
            cidLogMessageEvent(_phoneNumber, string.Format("EventCallTerminate - {0}", e.sDBID));

            // The duration is reported only when sDBID matches the current CID id. nTime is
            // narrowed from long to int.
            if (_call.cidId == e.sDBID)
            {
                _call.time = e.nTime;

                if (_call.direction == 0)
                    cidCallInfoEvent(_call.callTime, _call.caller, _call.direction, (int)_call.time);
                else
                    cidCallInfoEvent(_call.callTime, _call.callee, _call.direction, (int)_call.time);
            }

            // Runs whether or not the id matched, so any terminate event discards the current
            // record.
            _call.Reset();
        }

        /// <summary>
        /// Mutable state for the single tracked call. Direction is 0 for records opened by CID
        /// events and 1 for click-to-call.
        /// </summary>
        class CallInfo
        {
            public string caller = string.Empty;
            public string callee = string.Empty;
            public string cidId = string.Empty;
			public string ctcId = string.Empty;
            public string result = string.Empty;
            public int direction = 0;
            public long time = 0;
            public DateTime callTime = DateTime.Now;
            public bool popup = false;

            /// <summary>
            /// Leaves ctcId and time untouched and restamps callTime with the current time.
            /// </summary>
            public void Reset()
            {
                this.caller = string.Empty;
                this.callee = string.Empty;
                this.cidId = string.Empty;
                this.result = string.Empty;
                this.direction = 0;
                this.callTime = DateTime.Now;
                this.popup = false;                
            }

            /// <summary>
            /// Argument 6, the duration, is shown in parentheses right after the start time.
            /// </summary>
            public override string ToString()
            {
                return string.Format("start={0} / ({6}), caller={1}, callee={2}, result={3}, direction={4}, id={5}"
                                     ,callTime.ToString("yyyy-MM-dd HH:mm:ss"),caller,callee,result,direction,cidId,this.time);
            }
        }
    }
}
