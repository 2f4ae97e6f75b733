using System;
using System.Collections.Generic;

namespace VelteRel.Prinevik.Common.Device.CID
{
    /// <summary>
    /// 수신 데이터 이벤트 (수신시각, 수신번호, 발신번호, 팝업여부)
    /// </summary>
    public delegate void CID_RecvDataDelegate(DateTime time, string receiver, string caller, bool popup);

    /// <summary>
    /// 로그 메시지 이벤트
    /// </summary>
    public delegate void CID_MessageDelegate(string phoneNumber, string message);

    /// <summary>
    /// 콜정보 이벤트 (통화시각, 상대번호, 방향 0:수신 1:발신, 통화시간(초))
    /// </summary>
    public delegate void CID_CallInfoDelgate(DateTime callTime, string number, int direction, int seconds);

    /// <summary>
    /// SMS 수신 이벤트
    /// </summary>
    public delegate void CID_SMSDelgate(string caller, string callee, string message);

    /// <summary>
    /// 발신자 전화번호 장치
    /// </summary>
    public interface ICID
    {
        #region Properties
        bool IsOpen { get; }
        bool InternetPhone { get; }
        bool AutoRecord { get; set; }
        bool PickupPopup { get; set; }
        string ReciverNumber { get; set; }
        CID_RecvDataDelegate RecvDataEvent { set; }
        CID_MessageDelegate LogEvent { set; }
        CID_CallInfoDelgate CallInfoEvent { set; }
        #endregion

        #region Methods
        void Open(string portName);
        void Open(string phoneNumber, string passwd);
        void Open(string phoneNumber, string passwd, string authKey);
        void Open(Dictionary<string, string> parameters);
        void Close();
        void ClickToCall(string phoneNumber);
        object EtcFunction(string funcName, object param);
        void Answer();
        void Pickup(string number);
        void Transfer(string number);
        void Hold();
        void UnHold();
        void HangUp();
        void StartRecord();
        void StopRecord();
        #endregion
    }
}
