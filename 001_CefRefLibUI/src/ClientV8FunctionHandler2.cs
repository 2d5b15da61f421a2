using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using CefRefLib;
using System.Security.Cryptography;

namespace CefRefLib.UI
{
    #region ClientV8FunctionHandler
    /// <summary>
    /// Routes named script callbacks from the page to the viewer as UPaperMessageEventArgs, with
    /// each callback's arguments mapped to fixed int and string slots.
    /// </summary>
    public class ClientV8FunctionHandler2 : CefV8Handler
    {
        private CefWebBrowser browser;
        public ClientV8FunctionHandler2()
        {

        }
        /// <summary>
        /// The handler keeps no null check on browser, so every dispatched callback assumes this
        /// constructor was used rather than the empty one.
        /// </summary>
        public ClientV8FunctionHandler2(CefWebBrowser browser)
	    {
            this.browser = browser;
	    }

        /// <summary>
        /// Arguments are read by fixed index with no count or type check, so the page must pass at
        /// least as many values as each branch reads.
        /// </summary>
        protected override bool Execute(string name, CefV8Value obj, CefV8Value[] arguments, out CefV8Value returnValue, out string exception)
        {
            // returnValue stays null on every path, so the script side never receives a value from
            // these calls.
            returnValue = null;
            exception = null;

            // The first three values are read but discarded; only the first is forwarded, as
            // nData1 with an error code of 0.
            if (name.Equals("onTotalPageChanged"))
            {
                arguments[0].GetIntValue();
                arguments[1].GetIntValue();
                arguments[2].GetIntValue();
                string strResonChange = arguments[3].GetStringValue();
                // A page-count change caused by a window resize is not reported, so the viewer
                // only hears of changes with some other reason.
                if (!strResonChange.Equals("windowResize"))
                {
                    browser.setUPaperMessage(new UPaperMessageEventArgs(EM_UPaperMessageType.Type_onTotalPageChanged, 0, arguments[0].GetIntValue()));
                }
                
            }
            else if (name.Equals("onGetLocation"))
            {
                // Location messages carry three ints and two strings, all in the order the page
                // passed them.
                browser.setUPaperMessage(new UPaperMessageEventArgs(EM_UPaperMessageType.Type_onGetLocation, arguments[0].GetIntValue(), arguments[1].GetIntValue(),
                    arguments[2].GetIntValue(), arguments[3].GetStringValue(), arguments[4].GetStringValue()));
            }
            else if (name.Equals("onGetPage"))
            {
                browser.setUPaperMessage(new UPaperMessageEventArgs(EM_UPaperMessageType.Type_onGetPage, arguments[0].GetIntValue(), arguments[1].GetIntValue(), 0, "", ""));
            }
            else if (name.Equals("onGetTotalPage"))
            {
                browser.setUPaperMessage(new UPaperMessageEventArgs(EM_UPaperMessageType.Type_onGetTotalPage, arguments[0].GetIntValue(), arguments[1].GetIntValue(), 0, "", ""));
            }
            else if (name.Equals("onGetPages"))
            {
                // Here the string is the second script argument while only the first int is kept.
                browser.setUPaperMessage(new UPaperMessageEventArgs(EM_UPaperMessageType.Type_onGetPages, arguments[0].GetIntValue(), 0, 0, arguments[1].GetStringValue(), ""));
            }
            else if (name.Equals("onFoundText"))
            {
                // The fifth argument lands in nData3 through the int-last overload, and strData2
                // is left unset.
                browser.setUPaperMessage(new UPaperMessageEventArgs(EM_UPaperMessageType.Type_onFoundText, arguments[0].GetIntValue(),
                    arguments[1].GetIntValue(), arguments[2].GetIntValue(), arguments[3].GetStringValue(), arguments[4].GetIntValue()));
            }
            else if (name.Equals("onGetText"))
            {
                browser.setUPaperMessage(new UPaperMessageEventArgs(EM_UPaperMessageType.Type_onGetText, arguments[0].GetIntValue(),
                    arguments[1].GetIntValue(), 0, arguments[2].GetStringValue(), ""));
            }
            else if (name.Equals("onAddUserData"))
            {
                // The script passes the strings before the ints, so arguments 1 and 2 become
                // strData1 and strData2 while 3 and 4 become nData2 and nData3.
                browser.setUPaperMessage(new UPaperMessageEventArgs(EM_UPaperMessageType.Type_onAddUserData, arguments[0].GetIntValue(), 
                    arguments[3].GetIntValue(), arguments[4].GetIntValue(),
                    arguments[1].GetStringValue(), arguments[2].GetStringValue()));
            }
            else if (name.Equals("onRemoveUserData"))
            {
                browser.setUPaperMessage(new UPaperMessageEventArgs(EM_UPaperMessageType.Type_onRemoveUserData, 
                    arguments[0].GetIntValue(), 0, 0,
                    arguments[1].GetStringValue(), arguments[2].GetIntValue()));
            }
            else if (name.Equals("onUserDataTouchStart"))
            {
                // Touch, media, move and selection messages use 200 as their code, while the page
                // and text replies use the first script argument.
                browser.setUPaperMessage(new UPaperMessageEventArgs(EM_UPaperMessageType.Type_onUserDataTouchStart, 200,
                     arguments[0].GetStringValue(),arguments[1].GetStringValue(),
                    arguments[2].GetIntValue(), arguments[3].GetIntValue()));
            }
            else if (name.Equals("onLinkTouchStart"))
            {
                browser.setUPaperMessage(new UPaperMessageEventArgs(EM_UPaperMessageType.Type_onLinkTouchStart, 200,0,0,
                    arguments[0].GetStringValue(),""));
            }
            else if (name.Equals("onVideoTouchStart"))
            {
                // The string comes first from the script but is stored last, after four ints taken
                // from arguments 1 to 4.
                browser.setUPaperMessage(new UPaperMessageEventArgs(EM_UPaperMessageType.Type_onVideoTouchStart, 200,
                     arguments[1].GetIntValue(), arguments[2].GetIntValue(),
                    arguments[3].GetIntValue(), arguments[4].GetIntValue(), arguments[0].GetStringValue()));
            }
            else if (name.Equals("onAudioTouchStart"))
            {
                browser.setUPaperMessage(new UPaperMessageEventArgs(EM_UPaperMessageType.Type_onAudioTouchStart, 200,
                    arguments[1].GetIntValue(), arguments[2].GetIntValue(),
                    arguments[3].GetIntValue(), arguments[4].GetIntValue(), 
                    arguments[0].GetStringValue()));
            }
            else if (name.Equals("onConfigChanged"))
            {
                browser.setUPaperMessage(new UPaperMessageEventArgs(EM_UPaperMessageType.Type_onConfigChanged,
                    arguments[0].GetIntValue()));
            }
            else if (name.Equals("onGetPageByFragment"))
            {
                browser.setUPaperMessage(new UPaperMessageEventArgs(EM_UPaperMessageType.Type_onGetPageByFragment,
                    arguments[0].GetIntValue(), arguments[1].GetIntValue()));
            }
            else if (name.Equals("onImgTouchStart"))
            {
                // Image taps are the one touch message sent with an error code of 0 instead of
                // 200.
                browser.setUPaperMessage(new UPaperMessageEventArgs(EM_UPaperMessageType.Type_onImgTouchStart,
                    0, arguments[0].GetStringValue()));
            }
            else if (name.Equals("onReqPageMove"))
            {
                browser.setUPaperMessage(new UPaperMessageEventArgs(EM_UPaperMessageType.Type_onReqPageMove,
                    200, arguments[0].GetStringValue()));
            }
            else if (name.Equals("onSelectionStart"))
            {
                // A selection start carries four ints and a string; it is built as the base type,
                // so IntData5 and IntData6 are not filled here.
                browser.setUPaperMessage(new UPaperMessageEventArgs(EM_UPaperMessageType.Type_onSelectionStart,
                    200, arguments[0].GetIntValue(), arguments[1].GetIntValue(), arguments[2].GetIntValue(), arguments[3].GetIntValue(),
                    arguments[4].GetStringValue()));
            }
            else if (name.Equals("onSelectionEnd"))
            {
                browser.setUPaperMessage(new UPaperMessageEventArgs(EM_UPaperMessageType.Type_onSelectionEnd));
            }
            else
            {
                // Any unknown callback name is still reported, as Type_None with code 200, so the
                // viewer hears of every call.
                browser.setUPaperMessage(new UPaperMessageEventArgs(EM_UPaperMessageType.Type_None,
                    200));
            }

            // Returning false even after a message is raised; what the caller does with that is up
            // to CefV8Handler.
            return false;
        }
    }

    #endregion
}
