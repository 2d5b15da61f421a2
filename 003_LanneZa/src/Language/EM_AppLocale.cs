namespace LanneZa.Language
{
    /// <summary>
    /// The languages the reader's string tables come in.
    /// </summary>
    public enum EM_AppLocale
    {
        AppLocale_Ko,
        AppLocale_En
    }
}
