using System;
using System.Collections.Generic;
using VelteRel.Prinevik.Common.Net;

namespace VelteRel.Prinevik.Common.Device.AccessControl
{
    public enum ReadType : int
    {
        None = 0,

        NUMBER,  // 입력받은 사용자 정보로 사용자가 맞는지를 확인한다(지문, 비밀번호, 카드 입력 인식). 
        CARD, // 자료실을 출입하는 사용자가 등록되어 있는 카드 리더기에 출입 카드를 태그하여 인식
        BARCODE, // 출입자가 등록된 바코드를 바코드 리더기에 태그하여 인식
    }

    // 카드 출입기
    public interface IAccessControl
    {
        #region Socket 제어

        /// <summary>
        /// 소켓접속
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        void Connect(String ip, int port, int tid );
        /// <summary>
        /// 소켓 접속 해제
        /// </summary>
        void Close();
        /// <summary>
        /// 소켓이 접속 유지되고 있는지 
        /// </summary>
        /// <returns></returns>
        bool IsConnect();
        #endregion

        #region 자물통 제어
        /// <summary>
        /// 자상통을 잠깐 열어줌
        /// </summary>
        void OpenDoor();
        /// <summary>
        /// 자물통을 계속 열어둠
        /// </summary>
        void AlwaysOpenDoor();
        /// <summary>
        ///  자물통을 계속 잠금
        /// </summary>
        void AlwaysCloseDoor();
        /// <summary>
        ///  자물통 컨트롤 정상 상태
        /// </summary>
        void NomalDoor();
        #endregion

        #region 사용자 추가/삭제

        /// <summary>
        /// 사용자 추가
        /// </summary>
        /// <param name="number"></param>
        void AddUser(String number);
        /// <summary>
        /// 사용자 삭제
        /// </summary>
        /// <param name="number"></param>
        void DeleteUser(String number);
        /// <summary>
        /// 사용자 모두 삭제
        /// </summary>
        void DeleteAllUser();
        /// <summary>
        /// Its only stated purpose is refusing a request.
        /// </summary>
        void Reject(); // 요청 거절
        #endregion
        #region 인식 정보
        /// <summary>
        /// 사용자 이미 번호 읽기
        /// </summary>
        /// <returns></returns>
        List<String> GetUserList();
        /// <summary>
        /// 사용 중인 사용자 수
        /// </summary>
        /// <returns></returns>
        int GetUserCount();
        #endregion
        /// <summary>
        /// Sends a caller-built packet as is, for commands that have no dedicated method here.
        /// </summary>
        void SendCommand(BasePacket command);
        #region 이벤트 핸들러 분야
        /// <summary>
        /// 데이터 송수신 핸들러
        /// </summary>
        event DelegateReceiveData OnReceiveData;
        /// <summary>
        /// 연결 상태 핸들러
        /// </summary>
        event DelegateConnected OnConnected;
        #endregion

        #region 체크 값 프로퍼티
        /// <summary>
        /// Socket IP
        /// </summary>
        String IP { get; }
        /// <summary>
        /// 연결 소켓 Port
        /// </summary>
        int Port { get; }
        /// <summary>
        /// 소켓 ID
        /// </summary>
        int SocketID { get; }
        /// <summary>
        /// 자동 처리 핸들러 하트 비트 시간
        /// </summary>
        int HeartbeatTime { set; }
        /// <summary>
        /// 재접속 지원
        /// </summary>
        bool Reconnect { set;}
        /// <summary>
        /// 문제 생겼을 때 재 접속 시간 
        /// </summary>
        int ReconnectTime { set;}
        #endregion
    }
}
