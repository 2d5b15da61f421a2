namespace LanneZa.Mgmt
{
    /// <summary>
    /// The order of the books on the shelf.
    /// </summary>
    public enum EM_PaperSortType
    {
        PaperSortType_Date
    }
}
