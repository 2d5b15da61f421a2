namespace LanneZa.Mypaper.Menu
{
    /// <summary>
    /// One item of the shelf's category combo: the category code and the name shown. The combo
    /// shows ToString(), so the name is what the user sees.
    /// </summary>
    public class CategoryKeyValue
    {
        public string mKey = "";
        public string mName = "";

        public CategoryKeyValue(string strKey, string strName)
        {
            this.mKey = strKey;
            this.mName = strName;
        }

        public override string ToString()
        {
            return this.mName;
        }
    }
}
