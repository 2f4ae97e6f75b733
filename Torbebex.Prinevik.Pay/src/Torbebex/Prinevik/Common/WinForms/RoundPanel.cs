namespace Torbebex.Prinevik.Common.WinForms
{
    /// <summary>
    /// 둥근 테두리 패널 (the Smart controls' SmartRoundBox)
    /// </summary>
    public class RoundPanel : VelteRel.Prinevik.Common.WinForms.Smart.SmartRoundBox
    {
    }
}
