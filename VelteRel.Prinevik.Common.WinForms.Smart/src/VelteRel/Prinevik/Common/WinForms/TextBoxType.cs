/*
 * Text box input kinds, with plain Text as zero and so the default.
 */
namespace VelteRel.Prinevik.Common.WinForms
{
    public enum TextBoxType
    {
        Text = 0,
        Numeric,
        Currency,
        ForeignCurrency,
        Phone,
        BusinessNumber,
        DateType,
    }
}
