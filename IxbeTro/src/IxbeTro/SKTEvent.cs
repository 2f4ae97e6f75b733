namespace IxbeTro
{
	/// <summary>
	/// IMS 이벤트 종류 코드 (이벤트 메시지의 nEvtType).
	/// </summary>
	internal class SKTEvent
	{
		/// <summary>
		/// Codes run from 1 to 52 without a gap. 0 has no constant, so a zero nEvtType is logged as
		/// "Unknown".
		/// </summary>
		public const int EVTTYPE_TIMEOUT = 1;
		public const int CONNECTING = 2;
		public const int CONNECTED = 3;
		public const int DISCONNECTED = 4;
		public const int CONNECTIONFAIL = 5;
		/// <summary>
		/// Codes 1 to 17 are acted on only when nService is COMM_SVC. Proc looks at the service
		/// before the event type.
		/// </summary>
		public const int LOGIN = 6;
		public const int LOGOUT = 7;
		public const int SET_REST = 8;
		public const int SUBSDN_QRY = 9;
		public const int MONDN_QRY = 10;
		public const int MONDN_ADD = 11;
		public const int MONDN_DEL = 12;
		public const int AUTH_SMS = 13;
		public const int AUTH_TTS = 14;
		public const int CREATE_USER = 15;
		public const int CHG_PASSWD = 16;
		public const int SVC_INFO = 17;
		/// <summary>
		/// 18 to 25 are handled under CLICKCALL_SVC and 26 to 35 under CONFERENCE_SVC. 36 to 44 go
		/// in threes to TTSRS_SVC, TTSMSG_SVC and TTSAUTH_SVC.
		/// </summary>
		public const int EVT_CLICKCALL_START = 18;
		public const int EVT_CLICKCALL_STARTRTP = 19;
		public const int EVT_OUTCALL_ERR = 20;
		public const int EVT_CLICKCALL_START_NOTI = 21;
		public const int EVT_CLICKCALL_END_NOTI = 22;
		public const int EVT_CLICKCALL_END = 23;
		public const int EVT_CLICKCALL_CIDN = 24;
		public const int EVT_CLICKCALL_STARTTALK = 25;
		public const int EVT_CONFERENCE = 26;
		public const int EVT_CALLSETUP = 27;
		public const int EVT_CALLANSWER = 28;
		public const int EVT_CALLRELEASE = 29;
		public const int EVT_CALLPARK = 30;
		public const int EVT_CALLRETURN = 31;
		public const int EVT_CALLHOLD = 32;
		public const int EVT_CALLBARGE = 33;
		public const int EVT_CALLDTMF = 34;
		public const int EVT_CALLDIGIT = 35;
		public const int EVT_CLICKCALL_TTSRS_CALL = 36;
		public const int EVT_CLICKCALL_TTSRS = 37;
		public const int EVT_CLICKCALL_TTSRS_TALK = 38;
		public const int EVT_CLICKCALL_TTSMSG_CALL = 39;
		public const int EVT_CLICKCALL_TTSMSG = 40;
		public const int EVT_CLICKCALL_TTSMSG_TALK = 41;
		public const int EVT_CLICKCALL_TTSAUTH_CALL = 42;
		public const int EVT_CLICKCALL_TTSAUTH = 43;
		public const int EVT_CLICKCALL_TTSAUTH_TALK = 44;
		/// <summary>
		/// 45 to 47 belong to TERMREC_SVC, 48 to 51 to CALLTRANSFER_SVC and 52 to CALLPICKUP_SVC.
		/// </summary>
		public const int EVT_CLICKCALL_TERMREC = 45;
		public const int EVT_CLICKCALL_TERMREC_START = 46;
		public const int EVT_CLICKCALL_TERMREC_STOP = 47;
		public const int EVT_CALLTRANSFER_BLIND = 48;
		public const int EVT_CALLTRANSFER_ATTENDED = 49;
		public const int EVT_CALLTRANSFER_SUCCESSNOTI = 50;
		public const int EVT_CALLTRANSFER_CANCEL = 51;
		/// <summary>
		/// 52 is the highest code. A new event type goes after it, so the numbers Proc compares
		/// nEvtType against stay put.
		/// </summary>
		public const int EVT_CALLPICKUP_REQ = 52;

		/// <summary>
		/// Turns a code into its constant name as text; an unlisted code gives "Unknown".
		/// </summary>
		public string StrEvtType(int nEvtType)
		{
			// Each case returns the exact name of its constant. A constant added above without a
			// case here is logged as "Unknown". Case labels must be constants, so these fields
			// must stay const.
			switch (nEvtType)
			{
				case EVTTYPE_TIMEOUT:
					return "EVTTYPE_TIMEOUT";
				case CONNECTING:
					return "CONNECTING";
				case CONNECTED:
					return "CONNECTED";
				case DISCONNECTED:
					return "DISCONNECTED";
				case CONNECTIONFAIL:
					return "CONNECTIONFAIL";
				case LOGIN:
					return "LOGIN";
				case LOGOUT:
					return "LOGOUT";
				case SET_REST:
					return "SET_REST";
				case SUBSDN_QRY:
					return "SUBSDN_QRY";
				case MONDN_QRY:
					return "MONDN_QRY";
				case MONDN_ADD:
					return "MONDN_ADD";
				case MONDN_DEL:
					return "MONDN_DEL";
				case AUTH_SMS:
					return "AUTH_SMS";
				case AUTH_TTS:
					return "AUTH_TTS";
				case CREATE_USER:
					return "CREATE_USER";
				case CHG_PASSWD:
					return "CHG_PASSWD";
				case SVC_INFO:
					return "SVC_INFO";
				case EVT_CLICKCALL_START:
					return "EVT_CLICKCALL_START";
				case EVT_CLICKCALL_STARTRTP:
					return "EVT_CLICKCALL_STARTRTP";
				case EVT_OUTCALL_ERR:
					return "EVT_OUTCALL_ERR";
				case EVT_CLICKCALL_START_NOTI:
					return "EVT_CLICKCALL_START_NOTI";
				case EVT_CLICKCALL_END_NOTI:
					return "EVT_CLICKCALL_END_NOTI";
				case EVT_CLICKCALL_END:
					return "EVT_CLICKCALL_END";
				case EVT_CLICKCALL_CIDN:
					return "EVT_CLICKCALL_CIDN";
				case EVT_CLICKCALL_STARTTALK:
					return "EVT_CLICKCALL_STARTTALK";
				case EVT_CONFERENCE:
					return "EVT_CONFERENCE";
				case EVT_CALLSETUP:
					return "EVT_CALLSETUP";
				case EVT_CALLANSWER:
					return "EVT_CALLANSWER";
				case EVT_CALLRELEASE:
					return "EVT_CALLRELEASE";
				case EVT_CALLPARK:
					return "EVT_CALLPARK";
				case EVT_CALLRETURN:
					return "EVT_CALLRETURN";
				case EVT_CALLHOLD:
					return "EVT_CALLHOLD";
				case EVT_CALLBARGE:
					return "EVT_CALLBARGE";
				case EVT_CALLDTMF:
					return "EVT_CALLDTMF";
				case EVT_CALLDIGIT:
					return "EVT_CALLDIGIT";
				case EVT_CLICKCALL_TTSRS_CALL:
					return "EVT_CLICKCALL_TTSRS_CALL";
				case EVT_CLICKCALL_TTSRS:
					return "EVT_CLICKCALL_TTSRS";
				case EVT_CLICKCALL_TTSRS_TALK:
					return "EVT_CLICKCALL_TTSRS_TALK";
				case EVT_CLICKCALL_TTSMSG_CALL:
					return "EVT_CLICKCALL_TTSMSG_CALL";
				case EVT_CLICKCALL_TTSMSG:
					return "EVT_CLICKCALL_TTSMSG";
				case EVT_CLICKCALL_TTSMSG_TALK:
					return "EVT_CLICKCALL_TTSMSG_TALK";
				case EVT_CLICKCALL_TTSAUTH_CALL:
					return "EVT_CLICKCALL_TTSAUTH_CALL";
				case EVT_CLICKCALL_TTSAUTH:
					return "EVT_CLICKCALL_TTSAUTH";
				case EVT_CLICKCALL_TTSAUTH_TALK:
					return "EVT_CLICKCALL_TTSAUTH_TALK";
				case EVT_CLICKCALL_TERMREC:
					return "EVT_CLICKCALL_TERMREC";
				case EVT_CLICKCALL_TERMREC_START:
					return "EVT_CLICKCALL_TERMREC_START";
				case EVT_CLICKCALL_TERMREC_STOP:
					return "EVT_CLICKCALL_TERMREC_STOP";
				case EVT_CALLTRANSFER_BLIND:
					return "EVT_CALLTRANSFER_BLIND";
				case EVT_CALLTRANSFER_ATTENDED:
					return "EVT_CALLTRANSFER_ATTENDED";
				case EVT_CALLTRANSFER_SUCCESSNOTI:
					return "EVT_CALLTRANSFER_SUCCESSNOTI";
				case EVT_CALLTRANSFER_CANCEL:
					return "EVT_CALLTRANSFER_CANCEL";
				case EVT_CALLPICKUP_REQ:
					return "EVT_CALLPICKUP_REQ";
			}
			// Reached for 0, for negatives and for anything above 52.
			return "Unknown";
		}
	}
}
