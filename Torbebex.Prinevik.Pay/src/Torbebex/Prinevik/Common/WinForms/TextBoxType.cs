namespace Torbebex.Prinevik.Common.WinForms
{
    /// <summary>
    /// TextBoxEx 의 입력 형식: 일반, 숫자, 천 단위 구분 숫자
    /// </summary>
    public enum TextBoxType
    {
        None,
        Numeric,
        NumberComma,
    }
}
