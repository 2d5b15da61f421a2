/*
 * Converts 1-based page numbers into 0-based trackbar positions.
 */
namespace LanneZa.Viewer
{
    class NavInfo
    {
        public int TrackIndex { get; set; }
        public int TrackTotalSize { get; set; }

        public void init(int nPageTotalSize, int nPageIndex)
        {
            // Example: 10 pages opened at page 1 gives TrackTotalSize 9, the last index, and
            // TrackIndex 0.
            this.TrackTotalSize = nPageTotalSize - 1;
            this.TrackIndex = nPageIndex - 1;
        }

        public void setPageIndex(int nPageIndex)
        {
            this.TrackIndex = nPageIndex - 1;
        }

        public void setTrackbarIndex(int nTrackbarIndex)
        {
            // Trackbar positions are already 0-based, so the value is stored unchanged.
            this.TrackIndex = nTrackbarIndex;
        }

    }
}
