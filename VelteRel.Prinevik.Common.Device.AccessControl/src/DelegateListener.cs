using VelteRel.Prinevik.Common.Net;


namespace VelteRel.Prinevik.Common.Device.AccessControl
{
    // Socket 커넥션 상태 이벤트 핸들러   
    public delegate void DelegateConnected( int socketID, CONNECTION_STATE state );

    // 데이터 수신시 데이타 핸들러   
    public delegate void DelegateReceiveData( int socketID, BasePacket dataPacket );
    
}
