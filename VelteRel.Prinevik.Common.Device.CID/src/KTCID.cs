/*
 * Adapts one hidden KT control to the ICID interface so callers can log in, place click-to-call
 * requests and receive call data through a single object. Most properties simply read or write
 * fields on the wrapped control, and the three event setters hand delegates straight to it. Open
 * with a dictionary is the only overload that logs in, and it must run before EtcFunction does any
 * work, since EtcFunction checks the login flag first. Set LogEvent before calling Open, or the
 * messages Open reports are skipped because it checks for a null delegate.
 */
using System;
using System.Collections.Generic;

namespace VelteRel.Prinevik.Common.Device.CID
{
    public class KTCID : ICID
    {
        /// <summary>
        /// Created together with this object, one per instance; it holds the phone number, auth
        /// key, server type, login flag and delegates that every member here reads.
        /// </summary>
        private uctrlKTOCX _ktOcx = new uctrlKTOCX();

        #region ModuleType 발신자 전화번호 구현
        public bool IsOpen
        {
            get
            {
                // Comes straight from the control's login flag, the same flag that Open and
                // EtcFunction check.
                return _ktOcx.IsLogin;
            }
        }

        /// <summary>
        /// 유무선 구분자
        /// false : 유선
        /// true : 인터넷 전화
        /// </summary>
        public bool InternetPhone
        {
            get
            {
                // Fixed at true, which fits the port-based Open overload doing nothing.
                return true;
            }
        }

        /// <summary>
        /// 자동녹취 기능
        /// </summary>
        public bool AutoRecord
        {
            get
            {
                // Fixed at false, and the setter discards any value, so assigning this property
                // has no effect.
                return false;
            }
            set
            {
                // nothing to do
            }
        }

        /// <summary>
        /// Call 이벤트 발생시 팝업 수행
        /// </summary>
        public bool PickupPopup
        {
            get
            {
                // Same pattern as AutoRecord: always false, and writes are ignored.
                return false;
            }
            set
            {
                // nothing to do
            }
        }

        /// <summary>
        /// Reads and writes the control's PhoneNumber. Open overwrites it with the phoneNumber
        /// parameter, and ClickToCall sends it as the calling side.
        /// </summary>
        public string ReciverNumber
        {
            get
            {
                if (_ktOcx != null)
                {
                    return _ktOcx.PhoneNumber;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                if (_ktOcx != null)
                {
                    _ktOcx.PhoneNumber = value;
                }
            }
        }

        /// <summary>
        /// 데이터 수신 이벤트
        /// </summary>
        public CID_RecvDataDelegate RecvDataEvent
        {
            // These delegate properties are write-only, and each one replaces whatever delegate
            // the control held before.
            set
            {
                if (_ktOcx != null)
                {
                    _ktOcx.cidDataReceiveEvent = value;
                }
            }
        }

        /// <summary>
        /// 로그 메시지 이벤트
        /// </summary>
        public CID_MessageDelegate LogEvent
        {
            set
            {
                if (_ktOcx != null)
                {
                    _ktOcx.cidLogMessageEvent = value;
                }
            }
        }

        /// <summary>
        /// 콜정보 메시지 이벤트
        /// </summary>
        public CID_CallInfoDelgate CallInfoEvent
        {
            set
            {
                if (_ktOcx != null)
                {
                    _ktOcx.cidCallInfoEvent = value;
                }
            }
        }
        #endregion

        #region ICID 연결 지향 Open(x4), Close, ClickToCall, EtcFunction
        public void Open(string portName)
        {
            // nothing to do : 유선이 아니므로
            // do method(x4) parameters (전화번호, 비밀번호, 인증키, 기타정보)
        }

        /// <summary>
        /// Like the other non-dictionary overloads, this ignores its arguments and does not change
        /// IsOpen.
        /// </summary>
        public void Open(string phoneNumber, string passwd)
        {
            // nothing to do
        }

        public void Open(string phoneNumber, string passwd, string authKey)
        {
            // nothing to do
        }

        public void Open(Dictionary<string, string> parameters)
        {
            // A second Open while logged in only logs a message, so it cannot change the phone
            // number, auth key or server type.
            if (_ktOcx.IsLogin == true)
            {
                if (_ktOcx.cidLogMessageEvent != null)
                {
                    _ktOcx.cidLogMessageEvent(_ktOcx.PhoneNumber, "이미 로그인되어있습니다.");
                }
                return;
            }


            // All five keys are required before any field is touched. A null dictionary throws
            // here, and extra keys are ignored.
            if (parameters.ContainsKey("phoneNumber") == false ||
                parameters.ContainsKey("type") == false ||
                parameters.ContainsKey("authKey") == false ||
                parameters.ContainsKey("id") == false ||
                parameters.ContainsKey("passwd") == false)
            {
                if (_ktOcx.cidLogMessageEvent != null)
                {
                    _ktOcx.cidLogMessageEvent(_ktOcx.PhoneNumber, "로그인 시 필요한 데이터가 정의되지 않았습니다. (phoneNumber, type, authKey, id, passwd)");
                }

                return;
            }

            // The control's fields are filled and the control is created before Login is called on
            // its axKTPCBizX member.
            _ktOcx.Visible = false;
            _ktOcx.PhoneNumber = parameters["phoneNumber"];
            _ktOcx.AuthKey = parameters["authKey"];
            // "type" must parse as an int, so a value like "abc" throws FormatException here.
            _ktOcx.ServerType = Convert.ToInt32(parameters["type"]);
            _ktOcx.CreateControl();

            // The raw return code is only logged and never turned into an exception or return
            // value, so callers learn the outcome through IsOpen.
            int ret = _ktOcx.axKTPCBizX.Login(_ktOcx.ServerType, parameters["authKey"], parameters["id"], parameters["passwd"]);
            if (_ktOcx.cidLogMessageEvent != null)
            {
                _ktOcx.cidLogMessageEvent(_ktOcx.PhoneNumber, "Login() :: retrun value = " + ret);
            }
            if (ret == 301) // 중복로그인일때
            {
                // On code 301, the other session is kicked out and Login is retried exactly once.
                // The second result is logged but not checked again.
                _ktOcx.axKTPCBizX.LoginKickOut();
                ret = _ktOcx.axKTPCBizX.Login(_ktOcx.ServerType, parameters["authKey"], parameters["id"], parameters["passwd"]);
                if (_ktOcx.cidLogMessageEvent != null)
                {
                    _ktOcx.cidLogMessageEvent(_ktOcx.PhoneNumber, "Login() :: retrun value = " + ret);
                }
            }
        }

        public void Close()
        {
            if (_ktOcx == null)
            {
                return;
            }

            // Close keeps no state of its own. It only asks the control to log out.
            _ktOcx.axKTPCBizX.Logout();
        }

        /// <summary>
        /// 클릭투콜 (발신 요청)
        /// </summary>
        public void ClickToCall(string phoneNumber)
        {
            if (_ktOcx == null)
            {
                return;
            }

            // The dialed number goes to SendCTC with the control's own PhoneNumber as the
            // originating line.
            _ktOcx.axKTPCBizX.SendCTC(_ktOcx.PhoneNumber, phoneNumber);
        }

        /// <summary>
        /// 기타 기능 처리
        /// </summary>
        /// <param name="funcName"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public object EtcFunction(string funcName, object param)
        {
            // When not logged in, the return is this message string. Recognised names and unknown
            // names both return null, so callers can treat a non-null result as this message.
            if (_ktOcx.IsLogin == false)
            {
                return "현재 로그인상태가 아닙니다.";
            }

            if (funcName == "환경설정")
            {
                // Four literal names each pick one control call with no argument checks, and any
                // other name does nothing.
                _ktOcx.axKTPCBizX.SetMyInfo();
            }
            else if (funcName == "회선청약")
            {
                _ktOcx.axKTPCBizX.LineJoin(_ktOcx.AuthKey);
            }
            else if (funcName == "비밀번호찾기")
            {
                _ktOcx.axKTPCBizX.FindPasswdEx(_ktOcx.ServerType);
            }
            else if (funcName == "도움말")
            {
                _ktOcx.axKTPCBizX.HelpEx(1);
            }

            return null;
        }
        #endregion

        #region ICID method(x8) Answer, Pickup, Transfer, HangUp, ...
        /// <summary>
        /// 전화 받기
        /// </summary>
        public void Answer()
        {
            //nothing to do
        }

        /// <summary>
        ///  당겨받기
        /// </summary>
        public void Pickup(string number)
        {
            //nothing to do
        }

        /// <summary>
        /// 상담원->상담원, 당겨받은사람->바깥번호 전화연결
        /// </summary>
        public void Transfer(string number)
        {
            //nothing to do
        }

        /// <summary>
        /// 전화 홀드
        /// </summary>
        public void Hold()
        {
            //nothing to do
        }

        /// <summary>
        /// 홀드 끊기
        /// </summary>
        public void UnHold()
        {
            //nothing to do
        }

        /// <summary>
        /// 전화 끊기
        /// </summary>
        public void HangUp()
        {
            //nothing to do
        }

        /// <summary>
        /// 녹취 시작
        /// </summary>
        public void StartRecord()
        {
            // nothing to do
        }

        /// <summary>
        /// 녹취 중지
        /// </summary>
        public void StopRecord()
        {
            // nothing to do
        }
        #endregion
    }
}
