namespace LanneZa.Mgmt
{
    /// <summary>
    /// String-table ids of the service's result messages (ULocales/StringTable_*.xml).
    /// </summary>
    static class ST
    {
        public const int login_decodefailed = 9801;
        public const int msg_contentDn_noInMypaper = 9802;
        public const int msg_contentDn_unknownDevice = 9803;
        public const int msg_contentDn_unkonwnUser = 9804;
        public const int serverErr_occur = 9805;
        public const int msg_deviceReg_failed = 9806;
        public const int msg_change_device_over = 9807;
        public const int msg_sum_subs_soon = 9808;
        public const int msg_devicereg_soon = 9809;
        public const int msg_devicereg_wait = 9810;
        public const int msg_serverTime_unknown = 9811;
        public const int msg_boughtList__unknown = 9812;
        public const int msg_RO_pastPeriod = 9813;
        public const int msg_RO_noRight = 9814;
    }
}
