namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    /// <summary>
    /// 스마트 트리에 대한 상태.
    /// </summary>
    public enum SmartTreeState
    {
        /// <summary>
        /// Four states only.
        /// </summary>
        NewEdit,
        BeginEdit,
        EndEdit,
        Select
    }
}
