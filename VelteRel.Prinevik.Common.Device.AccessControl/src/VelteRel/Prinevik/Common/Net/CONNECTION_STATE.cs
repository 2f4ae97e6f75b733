namespace VelteRel.Prinevik.Common.Net
{
    // Socket 커넥션 상태
    public enum CONNECTION_STATE
    {
        CONNECTED,
        CLOSED,
        ABORTED,
    }
}
