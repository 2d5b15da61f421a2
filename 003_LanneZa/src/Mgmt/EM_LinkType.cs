namespace LanneZa.Mgmt
{
    /// <summary>
    /// Where a clicked file link leads: a fragment of the open chapter, another chapter, or another file.
    /// </summary>
    public enum EM_LinkType
    {
        LinkType_HtmlInner,
        LinkType_HtmlOutter,
        LinkType_Etc
    }
}
