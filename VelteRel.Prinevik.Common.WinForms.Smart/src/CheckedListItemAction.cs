/*
 * Defines checked-list item actions and a callback that passes the action, an item name and a
 * value.
 */
namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    public enum CheckedListItemAction
    {
        Add,
        Edit,
        Delete,
        Check,
        Uncheck,
        Position,
        Close
    }
    public delegate void CheckedListItemActionDelegate(object sender, CheckedListItemAction action, string name, object value);
}
