namespace LanneZa.Mgmt
{
    /// <summary>
    /// The modes the reader runs in, one bit each, combined in Manager.mAppType.
    /// </summary>
    [System.Flags]
    public enum EM_AppType
    {
        mAppTypeReleaseMode = 0x01,
        mAppTypeRBCMode = 0x02,
        mAppTypeAXMode = 0x04,
        mAppTypeSVC_Mivalia = 0x08
    }
}
