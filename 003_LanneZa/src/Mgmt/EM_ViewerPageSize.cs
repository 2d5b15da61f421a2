namespace LanneZa.Mgmt
{
    /// <summary>
    /// The text viewer's sizes: width 1280 or 1024, double (D) or single (S) page; the numbers are kept in pref.xml.
    /// </summary>
    public enum EM_ViewerPageSize
    {
        VPS_1280D = 0,
        VPS_1024D = 1,
        VPS_1280S = 2,
        VPS_1024S = 3
    }
}
