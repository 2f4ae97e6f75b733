/*
 * Translates a numeric failure-cause code into its symbolic name for display or logging. Codes are
 * built as a family base from ERR_BASE plus a small offset. The switch covers three families: the
 * DBF codes at 0x7000, the client-interface IMS codes at 0x4200 and the API codes at 0x8000. Zero
 * is matched on its own as success. Any value the switch does not list, including codes near the
 * CL and CLIF_PAS bases, comes back as "Unknown". No state is kept, so the lookup gives the same
 * answer from any instance.
 */
namespace IxbeTro
{
	/// <summary>
	/// Holds the starting value of each code family; a code is its family base plus an offset. The
	/// three bases at 0x4000, 0x4100 and 0x4200 are 0x100 apart, so their ranges stay separate only
	/// while offsets stay below 0x100. The IMS family here reaches offset 0x23.
	/// </summary>
	internal class ERR_BASE
	{				
		public const int CL_ERR_BASE = 0x4000;
		public const int DBF_ERR_BASE = 0x7000;
		public const int API_ERR_BASE = 0x8000;
		public const int CLIF_PAS_ERR_BASE = 0x4100;
		public const int CLIF_IMS_ERR_BASE = 0x4200;
	}
	/// <summary>
	/// Has no fields, so StrFCause depends only on its argument.
	/// </summary>
	internal class SKTErrorCode
	{
		/// <summary>
		/// Because every case label is a constant sum such as 0x4200 + 0x5, two labels that resolve
		/// to the same value would fail to compile. That keeps each code tied to exactly one name.
		/// Example: 0x4205 matches CLIF_IMS_ERR_BASE + 0x5 and returns "CLIF_FC_IMS_CALLER_NOANS".
		/// </summary>
		public string StrFCause(int nFCause)
		{
			switch (nFCause)
			{
				// Zero sits outside every family base, so success can never be confused with a
				// failure code.
				case 0: // SUCCESS
					return "SUCCESS";
				// The DBF family uses the base itself and then jumps to offset 0x10. Values 0x7001
				// through 0x700F therefore fall through to "Unknown".
				case ERR_BASE.DBF_ERR_BASE: // 0x7000: 
					return "DBF_FC_INTERNAL";
				case ERR_BASE.DBF_ERR_BASE + 0x10: // 0x7010: 
					return "DBF_FC_APPKEY_NOT_FOUND";
				case ERR_BASE.DBF_ERR_BASE + 0x11: // 0x7011:
					return "DBF_FC_APPKEY_EXPIRE";
				case ERR_BASE.DBF_ERR_BASE + 0x12: // 0x7012:
					return "DBF_FC_INVALID_CONDITION";
				case ERR_BASE.DBF_ERR_BASE + 0x13: // 0x7013:
					return "DBF_FC_NOT_FOUND_DATA";
				// The IMS entries run without gaps from 0x4200 to 0x4223. Offsets 0x1 to 0xB
				// describe the caller side and 0xC to 0x13 the callee side.
				case ERR_BASE.CLIF_IMS_ERR_BASE:	// 0x4200:
					return "CLIF_FC_IMS_INVALID_MSG";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x1:	// 0x4201:
					return "CLIF_FC_IMS_USER_STOP";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x2:	// 0x4202:
					return "CLIF_FC_IMS_ALREADY_EXIST";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x3:	// 0x4203: 
					return "CLIF_FC_IMS_CALLER_UNALLOC";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x4: // 0x4204:
					return "CLIF_FC_IMS_CALLER_BUSY";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x5: // 0x4205: 
					return "CLIF_FC_IMS_CALLER_NOANS";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x6: // 0x4206: 
					return "CLIF_FC_IMS_CALLER_DISCONNECT";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x7: // 0x4207: 
					return "CLIF_FC_IMS_CALLER_NOTREACHABLE";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x8: // 0x4208: 
					return "CLIF_FC_IMS_CALLER_NOTAVAILABLE";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x9: // 0x4209: 
					return "CLIF_FC_IMS_CALLER_SVCRELEASE";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0xA: // 0x420A: 
					return "CLIF_FC_IMS_CALLER_SVCCANCEL";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0xB: // 0x420B: 
					return "CLIF_FC_IMS_CALLER_ABANDON";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0xC: // 0x420C: 
					return "CLIF_FC_IMS_CALLEE_UNALLOC";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0xD: // 0x420D: 
					return "CLIF_FC_IMS_CALLEE_BUSY";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0xE: // 0x420E: 
					return "CLIF_FC_IMS_CALLEE_NOANS";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0xF: // 0x420F: 
					return "CLIF_FC_IMS_CALLEE_DISCONNECT";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x10: // 0x4210: 
					return "CLIF_FC_IMS_CALLEE_NOTREACHABLE";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x11: // 0x4211: 
					return "CLIF_FC_IMS_CALLEE_NOTAVAILABLE";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x12: // 0x4212: 
					return "CLIF_FC_IMS_CALLEE_SVCRELEASE";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x13: // 0x4213: 
					return "CLIF_FC_IMS_CALLEE_SVCCANCEL";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x14: // 0x4214: 
					return "CLIF_FC_IMS_CALL_FAULT";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x15: // 0x4215: 
					return "CLIF_FC_IMS_INVALID_USERID";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x16: // 0x4216: 
					return "CLIF_FC_IMS_INVALID_PASSWD";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x17: // 0x4217: 
					return "CLIF_FC_IMS_INVALID_AUTH_NO";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x18: // 0x4218: 
					return "CLIF_FC_IMS_RSRC_BUSY";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x19: // 0x4219: 
					return "CLIF_FC_IMS_ASIFP_SESS_END";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x1A: // 0x421A: 
					return "CLIF_FC_IMS_SYS_FAULT";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x1B: // 0x421B: 
					return "CLIF_FC_IMS_INVALID_APPKEY";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x1C: // 0x421C: 
					return "CLIF_FC_IMS_INVALID_SPID";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x1D: // 0x421D: 
					return "CLIF_FC_IMS_INVALID_DN";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x1E: // 0x421E: 
					return "CLIF_FC_IMS_NOT_ALLOWED_SERVICE";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x1F: // 0x421F: 
					return "CLIF_FC_IMS_USER_DISCONNECTED";
				// These two names lack the IMS_ part but still belong to the 0x4200 range. Their
				// API counterparts with the same names are at 0x8071 and 0x8072.
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x20: // 0x4220: 
					return "CLIF_FC_MAX_REG_USER_EXCEED";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x21: // 0x4221: 
					return "CLIF_FC_MAX_REF_DN_EXCEED";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x22: // 0x4222: 
					return "CLIF_FC_IMS_INVALID_PASSWD_EXPIRED";
				case ERR_BASE.CLIF_IMS_ERR_BASE + 0x23: // 0x4223: 
					return "CLIF_FC_IMS_INVALID_PASSWD_REUSE_TERM";

				// The API family begins at the base itself, so 0x8000 is a named code and not
				// success.
				case ERR_BASE.API_ERR_BASE:	// 0x8000: 
					return "API_FC_ETC_FAIL";
				case ERR_BASE.API_ERR_BASE + 0x1:	// 0x8001: 
					return "API_FC_INIT_FAIL";
				case ERR_BASE.API_ERR_BASE + 0x2:	// 0x8002: 
					return "API_FC_HB_TIMEOUT";
				case ERR_BASE.API_ERR_BASE + 0x3:	// 0x8003: 
					return "API_FC_INVALID_MSG";
				case ERR_BASE.API_ERR_BASE + 0x4:	// 0x8004: 
					return "API_FC_IN_SERVICE";
				case ERR_BASE.API_ERR_BASE + 0x5:	// 0x8005: 
					return "API_FC_NOT_IN_SERVICE";
				case ERR_BASE.API_ERR_BASE + 0x6:	// 0x8006: 
					return "API_FC_INVALID_SERVICE_STS";
				case ERR_BASE.API_ERR_BASE + 0x7:	// 0x8007: 
					return "API_FC_ALREADY_LOGIN";
				case ERR_BASE.API_ERR_BASE + 0x8:	// 0x8008: 
					return "API_FC_USER_ALREADY_ADDED";
				case ERR_BASE.API_ERR_BASE + 0x9:	// 0x8009: 
					return "API_FC_USER_NOT_ADDED";
				case ERR_BASE.API_ERR_BASE + 0xA:	// 0x800A: 
					return "API_FC_MAX_USER_EXCEEDED";
				case ERR_BASE.API_ERR_BASE + 0xB:	// 0x800B: 
					return "API_FC_USER_NOT_LOGIN";
				case ERR_BASE.API_ERR_BASE + 0xC:	// 0x800C: 
					return "API_FC_PARTIAL_FAIL";
				case ERR_BASE.API_ERR_BASE + 0xD:	// 0x800D: 
					return "API_FC_NOT_READY";
				case ERR_BASE.API_ERR_BASE + 0xE:	// 0x800E: 
					return "API_FC_INVALID_CALL_STATUS";

				// The API entries run without gaps from 0x800F through 0x802C.
				case ERR_BASE.API_ERR_BASE + 0xF:	// 0x800F: 
					return "API_FC_FAIL";
				case ERR_BASE.API_ERR_BASE + 0x10: // 0x8010: 
					return "API_FC_DISP_CONNECT_FAIL";
				case ERR_BASE.API_ERR_BASE + 0x11: // 0x8011: 
					return "API_FC_HOST_CONNECT_FAIL";
				case ERR_BASE.API_ERR_BASE + 0x12: // 0x8012: 
					return "API_FC_MAX_CONN_EXCEEDED";
				case ERR_BASE.API_ERR_BASE + 0x13: // 0x8013: 
					return "API_FC_ALREADY_INIT";
				case ERR_BASE.API_ERR_BASE + 0x14: // 0x8014: 
					return "API_FC_HOST_NOT_CONNECTED";
				case ERR_BASE.API_ERR_BASE + 0x15: // 0x8015: 
					return "API_FC_SEND_FAIL";
				case ERR_BASE.API_ERR_BASE + 0x16: // 0x8016: 
					return "API_FC_INVALID_RECV_DATA";
				case ERR_BASE.API_ERR_BASE + 0x17: // 0x8017: 
					return "API_FC_INVALID_ID";
				case ERR_BASE.API_ERR_BASE + 0x18: // 0x8018: 
					return "API_FC_INVALID_DN";
				case ERR_BASE.API_ERR_BASE + 0x19: // 0x8019: 
					return "API_FC_INVALID_PASSWD";
				case ERR_BASE.API_ERR_BASE + 0x1A: // 0x801A: 
					return "API_FC_INVALID_COMMAND_TYPE";
				case ERR_BASE.API_ERR_BASE + 0x1B: // 0x801B: 
					return "API_FC_INVALID_APPKEY";
				case ERR_BASE.API_ERR_BASE + 0x1C: // 0x801C: 
					return "API_FC_INVALID_AUTHNO";
				case ERR_BASE.API_ERR_BASE + 0x1D: // 0x801D: 
					return "API_FC_BUSY";
				case ERR_BASE.API_ERR_BASE + 0x1E: // 0x801E: 
					return "API_FC_NO_ANSWER";
				case ERR_BASE.API_ERR_BASE + 0x1F: // 0x801F: 
					return "API_FC_NOT_REACHABLE";
				case ERR_BASE.API_ERR_BASE + 0x20: // 0x8020: 
					return "API_FC_ABANDON";
				case ERR_BASE.API_ERR_BASE + 0x21: // 0x8021: 
					return "API_FC_NOT_RECORDING";
				case ERR_BASE.API_ERR_BASE + 0x22: // 0x8022: 
					return "API_FC_ALREADY_RECORDING";
				case ERR_BASE.API_ERR_BASE + 0x23: // 0x8023: 
					return "API_FC_RECORDING_STOPED";
				case ERR_BASE.API_ERR_BASE + 0x24: // 0x8024: 
					return "API_FC_NOT_AVAILABLE_RECORDING";
				case ERR_BASE.API_ERR_BASE + 0x25: // 0x8025: 
					return "API_FC_NOT_AVAILABLE_SERVICE";
				case ERR_BASE.API_ERR_BASE + 0x26: // 0x8026: 
					return "API_FC_UNALLOC";
				case ERR_BASE.API_ERR_BASE + 0x27: // 0x8027: 
					return "API_FC_RECORD_FAIL";
				case ERR_BASE.API_ERR_BASE + 0x28: // 0x8028: 
					return "API_FC_RECORD_TIME_EXPIRED";
				case ERR_BASE.API_ERR_BASE + 0x29: // 0x8029: 
					return "API_FC_INVALID_PASSWD_LENGTH";
				case ERR_BASE.API_ERR_BASE + 0x2A: // 0x802A: 
					return "API_FC_INVALID_PASSWD_CHARACTOR";
				case ERR_BASE.API_ERR_BASE + 0x2B: // 0x802B: 
					return "API_FC_INVALID_PASSWD_EXPIRED";
				case ERR_BASE.API_ERR_BASE + 0x2C: // 0x802C: 
					return "API_FC_INVALID_PASSWD_REUSE_TERM";

				// The table jumps from offset 0x2C to 0x70. Values 0x802D through 0x806F return
				// "Unknown".
				case ERR_BASE.API_ERR_BASE + 0x70: // 0x8070: 
					return "API_FC_LOG_FAIL";
				case ERR_BASE.API_ERR_BASE + 0x71: // 0x8071: 
					return "API_FC_MAX_REG_USER_EXCEED";
				case ERR_BASE.API_ERR_BASE + 0x72: // 0x8072: 
					return "API_FC_MAX_REF_DN_EXCEED";
				case ERR_BASE.API_ERR_BASE + 0x73: // 0x8073: 
					return "API_FC_LIMIT_EXCEED";
				case ERR_BASE.API_ERR_BASE + 0x74: // 0x8074: 
					return "API_FC_OVER_LENGTH";
				case ERR_BASE.API_ERR_BASE + 0x75: // 0x8075: 
					return "API_FC_NOT_ALLOWED_SERVICE";
			}
			// This is reached for negative numbers, gaps inside a family and values beyond any
			// listed offset. Example: 0x4100 matches no label and ends here.
			return "Unknown";
		}
	}
}
