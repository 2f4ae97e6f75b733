namespace IxbeTro
{
	/// <summary>
	/// IMS 서비스 코드 (이벤트 메시지의 nService).
	/// </summary>
	internal class SKTService
	{
		/// <summary>
		/// Codes run from 0 to 23 without a gap. COMM_SVC is 0, so an event whose nService is zero
		/// goes to Proc's common-event switch.
		/// </summary>
		public const int COMM_SVC = 0;
		public const int CLICKCALL_SVC = 1;
		public const int CIDN_SVC = 2;
		public const int CONFERENCE_SVC = 3;
		public const int ABSNOTI_SVC = 4;
		public const int SMS_SVC = 5;
		public const int RECVSMS_SVC = 6;
		public const int TERMREC_SVC = 7;
		public const int TTSRS_SVC = 8;
		public const int TTSMSG_SVC = 9;
		public const int TTSAUTH_SVC = 10;
		public const int MONNOTI_SVC = 11;
		public const int ORIGCALLSTARTNOTI_SVC = 12;
		public const int ORIGCALLENDNOTI_SVC = 13;
		public const int TERMCALLSTARTNOTI_SVC = 14;
		public const int TERMCALLENDNOTI_SVC = 15;
		public const int CALLTRANSFER_SVC = 16;
		public const int CALLPICKUP_SVC = 17;
		public const int SENDMMS_SVC = 18;
		public const int RECVMMS_SVC = 19;
		public const int CALLBUSYNOTI_SVC = 20;
		public const int CTRNOTI_SVC = 21;
		public const int CPUSTATENOTI_SVC = 22;
		/// <summary>
		/// Proc has a case for every code here. Any other value reaches its default and is only
		/// logged.
		/// </summary>
		public const int GETSVCINFO_SVC = 23;

		/// <summary>
		/// Turns a code into its constant name as text; an unlisted code gives "Unknown".
		/// </summary>
		public string StrService(int nSvc)
		{
			// Mirrors the constants one to one. A service added above without a case here is
			// logged as "Unknown".
			switch (nSvc)
			{
				case COMM_SVC:
					return "COMM_SVC";
				case CLICKCALL_SVC:
					return "CLICKCALL_SVC";
				case CIDN_SVC:
					return "CIDN_SVC";
				case CONFERENCE_SVC:
					return "CONFERENCE_SVC";
				case ABSNOTI_SVC:
					return "ABSNOTI_SVC";
				case SMS_SVC:
					return "SMS_SVC";
				case RECVSMS_SVC:
					return "RECVSMS_SVC";
				case TERMREC_SVC:
					return "TERMREC_SVC";
				case TTSRS_SVC:
					return "TTSRS_SVC";
				case TTSMSG_SVC:
					return "TTSMSG_SVC";
				case TTSAUTH_SVC:
					return "TTSAUTH_SVC";
				case MONNOTI_SVC:
					return "MONNOTI_SVC";
				case ORIGCALLSTARTNOTI_SVC:
					return "ORIGCALLSTARTNOTI_SVC";
				case ORIGCALLENDNOTI_SVC:
					return "ORIGCALLENDNOTI_SVC";
				case TERMCALLSTARTNOTI_SVC:
					return "TERMCALLSTARTNOTI_SVC";
				case TERMCALLENDNOTI_SVC:
					return "TERMCALLENDNOTI_SVC";
				case CALLTRANSFER_SVC:
					return "CALLTRANSFER_SVC";
				case CALLPICKUP_SVC:
					return "CALLPICKUP_SVC";
				case SENDMMS_SVC:
					return "SENDMMS_SVC";
				case RECVMMS_SVC:
					return "RECVMMS_SVC";
				case CALLBUSYNOTI_SVC:
					return "CALLBUSYNOTI_SVC";
				case CTRNOTI_SVC:
					return "CTRNOTI_SVC";
				case CPUSTATENOTI_SVC:
					return "CPUSTATENOTI_SVC";
				case GETSVCINFO_SVC:
					return "GETSVCINFO_SVC";
			}
			// Reached for negatives and anything above 23.
			return "Unknown";
		}
	}
}
