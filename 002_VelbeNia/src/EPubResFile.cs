/*
 * Base for resource-file parsers: EPubFileOPF overrides both parseInfo overloads, and calls left
 * unoverridden return false for streams and true otherwise.
 */
namespace VelbeNia
{
    public class EPubResFile
    {
        public EPubResFile() { }

        public virtual bool parseInfo(EPubInfo bookInfo, System.IO.Stream isInfo)
        {
            return false;
        }
        public virtual bool parseInfo(EPubInfo bookInfo, string strFilePath)
        {
            return true;
        }
        public virtual bool parseInfoExtractTag(EPubInfo bookInfo, System.IO.Stream isInfo)
        {
            return true;
        }
        
    }
}
