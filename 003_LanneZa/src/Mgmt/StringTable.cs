namespace LanneZa.Mgmt
{
    /// <summary>
    /// String-table ids of the shelf's dialogs and help screens (ULocales/StringTable_*.xml).
    /// </summary>
    static class StringTable
    {
        public const int SK_Msg_IDS_CATCH_BOOKINFO = 9901;
        public const int SK_IDS_BRIEF_INFOR_CANT_GET = 9902;
        public const int SK_MsgCaption = 9903;
        public const int SK_DontOpenWindow = 9904;
        public const int SK_Close = 9905;
        public const int SK_MovebookViewControl_hlp1 = 9906;
        public const int SK_MovebookViewControl_hlp2 = 9907;
        public const int SK_MovebookViewControl_hlp3 = 9908;
        public const int SK_MovebookViewControl_hlp4 = 9909;
        public const int SK_MovebookViewControl_hlp5 = 9910;
    }
}
