/*
 * Add, edit and position come as begin and end pairs, while delete, select and check are single
 * steps.
 */
namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    public enum SmartTagAction
    {
        BeginAdd,
        EndAdd,
        BeginEdit,
        EndEdit,
        Delete,
        Select,
        Check,
        BeginPosition,
        EndPosition
    }
}
