/*
 * Chooses how search tags combine, And or Or, with None as the zero default.
 */
namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    public enum TagSearchType
    {
        None, // 사용 안함
        And,
        Or
    }
}
