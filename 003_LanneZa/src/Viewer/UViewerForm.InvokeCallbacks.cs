/*
 * Private delegate types nested in the form, one per call shape, for updates such as track-bar
 * setup, adding search results, and showing menus, memos or bookmarks. Such delegates can be
 * handed to Control.Invoke so that a call runs on the thread that owns the controls.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Security.Cryptography;
using System.Security.Principal;

using LanneZa.Mgmt;
using LanneZa.Viewer;
 
namespace LanneZa.Viewer {
    public partial class UViewerForm : System.Windows.Forms.Form {
        private delegate void setTrackBarInitCallback(int nPageTotalSize, int nCurPageIndex);
        private delegate void doAddingSearchResultCallback(int nResult, int nStartIndex, int nEndIndex, int nPageIndex, string strSentence);
        private delegate void showMenu_HighlightCallback(int x, int y);
        private delegate void showMenu_SelectionCallback(Control control, int x, int y);
        private delegate void showMenu_SelectionEndCallback(Control control);
        private delegate void showMemoFormCallback(bool isWriteMemo);
        private delegate void showBookMarkCallback(bool isDoublePageView);
        private delegate void hideTocViewCallback();        
    }
}
