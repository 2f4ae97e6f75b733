// Stand-in for KT's caller-ID ActiveX control (AxKTPCBizLib.AxKTPCBizX and KTPCBizLib.IKTDPhone),
// a host that can't be had here. It is a plain Control with an OcxState property, since an AxHost
// cannot make a handle under Mono. The phone network's side (RegisterNumber, IncomingCall) is a
// public static call that the example and the tests make. Phone-list entries are KTDPhone objects:
// a class deriving from a [ComImport] class, made with FormatterServices.GetUninitializedObject,
// which Mono reports as a COM object, as the real control's entries are.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace KTPCBizLib
{
    public interface IKTDPhone
    {
        string Telnum { get; }
        int Ctc { get; }
    }

    [ComImport, Guid("6E1B4A53-2C5D-4C1E-9A4F-0B7D3E2A9C11")]
    public class KTDPhoneObject { }

    public class KTDPhone : KTDPhoneObject, IKTDPhone
    {
        private string _telnum;
        private int _ctc;
        public string Telnum => _telnum;
        public int Ctc => _ctc;

        public static KTDPhone Create(string telnum, int ctc)
        {
            var phone = (KTDPhone)FormatterServices.GetUninitializedObject(typeof(KTDPhone));
            phone._telnum = telnum;
            phone._ctc = ctc;
            return phone;
        }
    }
}

namespace AxKTPCBizLib
{
    public class _IKTPCBizXEvents_EventLoginEvent { public int nResult; public _IKTPCBizXEvents_EventLoginEvent(int result) { nResult = result; } }
    public class _IKTPCBizXEvents_EventConnectEvent { public int nResult; public _IKTPCBizXEvents_EventConnectEvent(int result) { nResult = result; } }
    public class _IKTPCBizXEvents_EventCIDEvent { public string sCaller, sCallee, sClSeqno, sMiSeqno, sResult; }
    public class _IKTPCBizXEvents_EventCTCEvent { public string sCaller, sCallee, sMiSeqno, sResult; }
    public class _IKTPCBizXEvents_EventCallTerminateEvent { public string sDBID; public int nTime; }

    public delegate void _IKTPCBizXEvents_EventLoginEventHandler(object sender, _IKTPCBizXEvents_EventLoginEvent e);
    public delegate void _IKTPCBizXEvents_EventConnectEventHandler(object sender, _IKTPCBizXEvents_EventConnectEvent e);
    public delegate void _IKTPCBizXEvents_EventCIDEventHandler(object sender, _IKTPCBizXEvents_EventCIDEvent e);
    public delegate void _IKTPCBizXEvents_EventCTCEventHandler(object sender, _IKTPCBizXEvents_EventCTCEvent e);
    public delegate void _IKTPCBizXEvents_EventCallTerminateEventHandler(object sender, _IKTPCBizXEvents_EventCallTerminateEvent e);

    public class AxKTPCBizX : Control, ISupportInitialize
    {
        private static readonly Dictionary<string, List<KTPCBizLib.KTDPhone>> _accounts = new Dictionary<string, List<KTPCBizLib.KTDPhone>>();
        private static readonly Dictionary<string, AxKTPCBizX> _sessions = new Dictionary<string, AxKTPCBizX>();
        private static int _sequence;

        /// <summary>The menu actions called so far, in order.</summary>
        public static readonly List<string> MenuCalls = new List<string>();

        private string _id;
        private string _kickOutId;

        public event _IKTPCBizXEvents_EventLoginEventHandler EventLogin;
        public event _IKTPCBizXEvents_EventConnectEventHandler EventConnect;
        public event _IKTPCBizXEvents_EventCIDEventHandler EventCID;
        public event _IKTPCBizXEvents_EventCTCEventHandler EventCTC;
        public event _IKTPCBizXEvents_EventCallTerminateEventHandler EventCallTerminate;

        public AxHost.State OcxState { get; set; }
        /// <summary>
        /// BeginInit and EndInit are empty in this stub, whereas on a real AxHost they bracket the
        /// initialization of the ActiveX control.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>The network registers a phone number to an account id.</summary>
        public static void RegisterNumber(string id, string telnum, int ctc = 1)
        {
            if (!_accounts.TryGetValue(id, out var phones))
                _accounts[id] = phones = new List<KTPCBizLib.KTDPhone>();
            phones.Add(KTPCBizLib.KTDPhone.Create(telnum, ctc));
        }

        /// <summary>The network rings a registered number: EventCID, then EventCallTerminate with the call's length.</summary>
        public static void IncomingCall(string callee, string caller, int seconds)
        {
            var session = _sessions.Values.FirstOrDefault(s => _accounts[s._id].Any(p => p.Telnum == callee));
            if (session == null)
                return;
            var seq = (++_sequence).ToString();
            session.EventCID?.Invoke(session, new _IKTPCBizXEvents_EventCIDEvent { sCaller = caller, sCallee = callee, sClSeqno = seq, sMiSeqno = seq, sResult = "200" });
            session.EventCallTerminate?.Invoke(session, new _IKTPCBizXEvents_EventCallTerminateEvent { sDBID = seq, nTime = seconds });
        }

        public int Login(int serverType, string authKey, string id, string passwd)
        {
            EventConnect?.Invoke(this, new _IKTPCBizXEvents_EventConnectEvent(1));
            if (_sessions.TryGetValue(id, out var other) && other != this)
            {
                _kickOutId = id;
                return 301;
            }
            _id = id;
            _sessions[id] = this;
            if (!_accounts.ContainsKey(id))
                _accounts[id] = new List<KTPCBizLib.KTDPhone>();
            EventLogin?.Invoke(this, new _IKTPCBizXEvents_EventLoginEvent(200));
            return 200;
        }

        /// <summary>Ends the other session of the id that the last Login found logged in.</summary>
        public void LoginKickOut()
        {
            if (_kickOutId == null || !_sessions.TryGetValue(_kickOutId, out var other))
                return;
            _sessions.Remove(_kickOutId);
            _kickOutId = null;
            other._id = null;
            other.EventLogin?.Invoke(other, new _IKTPCBizXEvents_EventLoginEvent(400));
        }

        public void Logout()
        {
            if (_id != null && _sessions.TryGetValue(_id, out var s) && s == this)
                _sessions.Remove(_id);
            _id = null;
            EventLogin?.Invoke(this, new _IKTPCBizXEvents_EventLoginEvent(300));
        }

        public object GetPhoneList() => _id == null ? null : _accounts[_id].ToArray();

        public void SendCTC(string caller, string callee)
        {
            var seq = (++_sequence).ToString();
            EventCTC?.Invoke(this, new _IKTPCBizXEvents_EventCTCEvent { sCaller = caller, sCallee = callee, sMiSeqno = seq, sResult = "200" });
        }

        public void SetMyInfo() => MenuCalls.Add("SetMyInfo");
        public void LineJoin(string authKey) => MenuCalls.Add("LineJoin " + authKey);
        public void FindPasswdEx(int serverType) => MenuCalls.Add("FindPasswdEx " + serverType);
        public void HelpEx(int page) => MenuCalls.Add("HelpEx " + page);
    }
}
