namespace LanneZa.Mgmt
{
    /// <summary>
    /// The tabs of the lists dialog.
    /// </summary>
    public enum EM_ListsType
    {
        Info,
        BookMark,
        Highlight,
        Memo
    }
}
