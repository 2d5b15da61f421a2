namespace LanneZa.Mgmt
{
    /// <summary>
    /// What the text viewer is doing, so that the browser's answers go to the step that asked.
    /// </summary>
    public enum EM_UserAction
    {
        Move_NextPage,
        Move_NextToc,
        Move_Page,
        Move_PrevPage,
        Move_PrevToc,
        Open_Done,
        Open_Location,
        Open_TocFragment,
        Prepare_Book,
        Prepare_ResizePageView,
        Set_BookMark,
        Set_Highlight,
        Set_Memo,
        View,
        ViewListsBookmark,
        ViewListsHighlight,
        ViewListsMemo,
        ViewSearch_Start,
        ViewToc,
        ViewTocFragment,
        ViewTocPageFragment
    }
}
