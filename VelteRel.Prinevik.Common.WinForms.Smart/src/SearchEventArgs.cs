using System;

namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    /// <summary>
    /// 검색 이벤트 파라메터
    /// </summary>
    public class SearchEventArgs : EventArgs
    {
    }
}
