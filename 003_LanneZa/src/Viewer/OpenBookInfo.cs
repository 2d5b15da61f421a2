/*
 * Holds the reader's current position in an open book: the table-of-contents entry, page, node and
 * text selection. TocIndex and TocTitle can only be changed through setTocIndex and setTocTitle,
 * while the other values are plain settable properties. init resets indexes to -1 and text to
 * empty strings, and initSelection clears only the selection.
 */
namespace LanneZa.Viewer
{
    using CefRefLib;

    public class OpenBookInfo
    {
        public int TocIndex { get; private set; }
        public int TocTotalSize { get; set; }
        public int PageIndex { get; set; }
        public int PageTotalSize { get; set; }
        public int NodeType { get; set; }
        public int NodePosition { get; set; }
        public string NodeData { get; set; }
        public string TocTitle { get; private set; }
        public string TocFragment { get; set; }
        public string TocUrl { get; set; }
        public string TocEPubPath { get; set; }
        public int ListsIndex { get; set; }
        public int SelectionStartIndex { get; set; }
        public int SelectionEndIndex { get; set; }
        public string SelectionId { get; set; }
        public string SelectionText { get; set; }

        ////인덱스 및 타이틀 
        public void setTocIndex(int nTocIndex)
        {
            this.TocIndex = nTocIndex;
        }

        public void setTocTitle(string strTocTitle)
        {
            this.TocTitle = strTocTitle;
        }

        /// <summary>
        /// init leaves TocTotalSize and ListsIndex unchanged, so they keep their previous values
        /// across a reset.
        /// </summary>
        public void init()
        {
            this.TocIndex = -1;

            this.PageIndex = -1;
            this.PageTotalSize = -1;

            this.NodeType = -1;
            this.NodePosition = -1;
            this.NodeData = "";

            this.TocTitle = "";
            this.TocFragment = "";
            this.TocUrl = "";
            this.TocEPubPath = "";

            this.SelectionStartIndex = -1;
            this.SelectionEndIndex = -1;
            this.SelectionId = "";
            this.SelectionText = "";
        }

        /// <summary>
        /// Clears only the four selection values and keeps the position and table-of-contents
        /// state.
        /// </summary>
        public void initSelection()
        {
            this.SelectionStartIndex = -1;
            this.SelectionEndIndex = -1;
            this.SelectionId = "";
            this.SelectionText = "";
        }
    }
}
