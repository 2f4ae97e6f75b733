using System.Runtime.InteropServices;

namespace IxbeTro
{
	/// <summary>
	/// Declarations for the native IMS API. The DLL is loaded on the first call into any of these;
	/// if the file is not found that call throws DllNotFoundException, and a missing export throws
	/// EntryPointNotFoundException.
	/// </summary>
	internal class SKTFunction
	{
        //API 초기화
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_Init(string strAppKey);

        //API 종료
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_Close();

        //서비스 로그인
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_Login(string strUserId, string strPasswd);

        //서비스 로그아웃
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_Logout();

        //사용자 등록
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_CreateUser(string strUserId, string strPasswd, string strTelNum, string strAuthNo);

        //비밀번호 변경
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_ChgPasswd(string strUserId, string strPasswd, string strTelNum, string strAuthNo);

		//이벤트 메시지 획득
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_GetEvent(ref _EVTMSG stEvtMsg);

		//이석상태 변경   
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_SetRest(int nFlag);

		//IMS 서비스 프로파일 획득   
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_GetProfile(string strServiceName, string strProfileName);

		//서비스가입인증(SMS) 요청   
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_AuthSms(string strTelNum);

		//서비스가입인증(TTS) 요청    
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_AuthTts(string strTelNum);

		//이석정보 조회    
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_GetRest(ref _STREST stRest);

		//API버전 획득    
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_GetVersion(ref _STVERSION stVersion);

		//Click-To-Call 서비스 시작   
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_ClickCall_Start(string strDestDn, int nRecordF, int nEventF, int nAutoAnswerF);

		//Click-To-Call 서비스 종료    
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_ClickCall_Stop();

		//Click-To-Call 서비스 음성녹취 시작   
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_ClickCall_StartRecord();

		//Click-To-Call 서비스 음성녹취 종료   
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_ClickCall_StopRecord();

		//Click-To-Call 서비스 시 통화상태 질의   
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_ClickCall_CallStatus();

		//Click-To-Conf 서비스 시작    
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_Cnfr_Start(string strCallee, int nEventF);

		//Click-To-Conf 서비스 종료
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_Cnfr_Stop();

		//Click-To-Conf 서비스 시 통화상태 질의
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_Cnfr_CallStatus();

		//Click-To-Conf 서비스 시 회의참석자 추가
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_Cnfr_Add(string strCallee);

		//Click-To-Conf 서비스 시 회의참석자 삭제
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_Cnfr_Del(string strCallee);

		//SMS 메시지 전송 요청
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_SendSms(string strCallee, string strMessage);

		//응답형 TTS 메시지 전송 요청
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_TtsRs(string strUserName, string strCallee, string strDtmf, int nEventF, string strMessage);

		//단순형 TTS 메시지 전송 요청
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_TtsMsg(string strUserName, string strCallee, int nEventF, string strMessage);

		//인증 TTS 메시지 전송 요청
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_TtsAuth(string strCallee, string strAuthNo);

		//착신전환 정보 요청
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_CallForward_Get();

		//착신전환 번호 등록
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_CallForward_Reg(string strCfType, string strCfDn);

		//착신전환 번호 해제
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_CallForward_Rel(string strCfType);

		//전화기 녹취 서비스 시작
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_TermRec_Start();

		//전화기 녹취 서비스 종료   
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_TermRec_Stop();

		//전화기 녹취 서비스 시 통화상태 질의    
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_TermRec_CallStatus();

		//전화기 녹취 서비스 강제종료   
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_TermRec_StopService();

		//서브계정 번호 목록 조회   
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_QrySubDnList();

		//서브계정 모니터링 번호 목록 조회    
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_QryMonDnList();

		//서브계정 모니터링 번호 등록
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_AddMonDn(string strDn);

		//서브계정 모니터링 번호 삭제
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_DelMonDn(string strDn);

		//Call Transfer 서비스 시작    
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_CallTransfer_Start(string strDn, int nDisplayType);

		//Call Pickup 서비스 시작    
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_CallPickup_Start(int nAutoAnswerF, int nDisplayType);

		//MMS 메시지 전송 요청   
		[DllImport("SKB_OpenAPI_IMS.dll")]
		public static extern int IMS_SendMms(string strCallee, string strMessage);
	}
}
