/*
 * Values count up implicitly from None at 0 (SUCCESS is 1, FAIL 2, USER_TIME_ERROR 10), so
 * inserting a member shifts every later code.
 */
namespace VelteRel.Prinevik.Common.Device.AccessControl
{
    // 카드 출입기에서 응답되는 결과
    public enum CommandResult : int
    {
        None = 0,
        SUCCESS,
        FAIL,
        DATA_FORMAT_ERROR,
        NOT_FOUND_ID_LOG,
        CHECK_SUM_ERROR,
        EXIST_ID,
        USER_ID_MEMORY_FULL,
        NOT_FOUND_FINGER_PRINT,
        UNKNOWN_COMMANT,
        USER_TIME_ERROR,
    };
}
