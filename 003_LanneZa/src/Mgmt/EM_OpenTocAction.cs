namespace LanneZa.Mgmt
{
    /// <summary>
    /// What a chapter load is for: paging, a saved location, or the pages of bookmarks, highlights and memos.
    /// </summary>
    public enum EM_OpenTocAction
    {
        Open_Paging,
        Open_PageLocation,
        Open_GetBookMark,
        Open_GetHighlight,
        Open_GetMemo
    }
}
