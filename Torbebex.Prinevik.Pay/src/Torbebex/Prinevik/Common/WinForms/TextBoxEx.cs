namespace Torbebex.Prinevik.Common.WinForms
{
    using SmartType = VelteRel.Prinevik.Common.WinForms.TextBoxType;

    /// <summary>
    /// 숫자 입력 텍스트박스: the Smart controls' TextBoxEx under this part's TextBoxType
    /// (None is Text, Numeric is Numeric, NumberComma is Currency).
    /// </summary>
    public class TextBoxEx : VelteRel.Prinevik.Common.WinForms.Smart.TextBoxEx
    {
        public new TextBoxType TextBoxType
        {
            get
            {
                switch (base.TextBoxType)
                {
                    case SmartType.Numeric: return TextBoxType.Numeric;
                    case SmartType.Currency: return TextBoxType.NumberComma;
                    default: return TextBoxType.None;
                }
            }
            set
            {
                switch (value)
                {
                    case TextBoxType.Numeric: base.TextBoxType = SmartType.Numeric; break;
                    case TextBoxType.NumberComma: base.TextBoxType = SmartType.Currency; break;
                    default: base.TextBoxType = SmartType.Text; break;
                }
            }
        }
    }
}
