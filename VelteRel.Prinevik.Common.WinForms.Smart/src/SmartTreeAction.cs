/*
 * Matches the tag actions, adding DoubleSelect and a BeginInclude and EndInclude pair; add, edit,
 * position and include come as begin and end pairs.
 */
namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    /// <summary>
    /// 스마트 트리에 대한 상태.
    /// </summary>
    public enum SmartTreeAction
    {
        BeginAdd,
        EndAdd,
        BeginEdit,
        EndEdit,
        Delete,
        Select,
        DoubleSelect,
        Check,
        BeginPosition,
        EndPosition,
        BeginInclude,
        EndInclude
    }
}
