/*
 * Date formats from year alone up to year-month-day-hour-minute, plus hour-minute alone.
 */
namespace VelteRel.Prinevik.Common.WinForms
{
    public enum DateType
    {
        년 = 0,
        년월,
        년월일,
        년월일시분,
        시분,
    }
}
