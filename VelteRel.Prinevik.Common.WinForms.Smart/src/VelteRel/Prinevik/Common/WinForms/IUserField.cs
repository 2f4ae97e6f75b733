/*
 * Gives implementers a read-only field name and a Used flag.
 */
namespace VelteRel.Prinevik.Common.WinForms
{
    public interface IUserField
    {
        string FieldName { get; }
        bool Used { get; }

    }
}
