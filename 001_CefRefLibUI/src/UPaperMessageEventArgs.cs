using System;
using UData9Lib;

namespace CefRefLib.UI
{
    /// <summary>
    /// Values count up from Type_None = 0 in declaration order, so inserting a member shifts every
    /// later number.
    /// </summary>
    public enum EM_UPaperMessageType
    {
        Type_None = 0,
        Type_onTotalPageChanged,
        Type_onGetLocation,
        Type_onGetPage,         //localtion -> Page
        Type_onGetTotalPage,    
        Type_onGetPages,
        Type_onFoundText,
        Type_onGetText,

        Type_onAddUserData,
        Type_onRemoveUserData,
        Type_onUserDataTouchStart,
        Type_onLinkTouchStart,

        Type_onVideoTouchStart,
        Type_onAudioTouchStart,

        Type_onConfigChanged,
        Type_onGetPageByFragment,
        Type_onImgTouchStart,

        Type_onReqPageMove,
        Type_onSelectionStart,
        Type_onSelectionEnd,

        // Names the viewer panels test for. The next two have no callback and are sent by nothing.
        SearchWord_END,
        INIT_SELECTION_LISTENER_COMPLETED,

        // UContentPanel's names for the messages above.
        GetTotalPagesResult = Type_onTotalPageChanged,
        GetTotalPages = Type_onGetTotalPage,
        GetPageFromFragment = Type_onGetPage,
        GetLocationinfo = Type_onGetPageByFragment,
        GetTextfromRange = Type_onGetPages,
        GetUserDataInfo = Type_onGetLocation,
        SearchWord = Type_onFoundText,
        URL_CLICK = Type_onLinkTouchStart,
        KeyEvent_END = Type_onReqPageMove,
        SetSelectionRange = Type_onSelectionStart,
        SetSelectionRange_Unknown = Type_onSelectionEnd,
        Highlight_Memo_Click = Type_onUserDataTouchStart,

        // ImgContentPanel's names for the same messages.
        INIT_PAGE_COMPLETED = Type_onTotalPageChanged,
        REFRESH_PAGING = Type_onGetTotalPage,
        GET_LOCATION_COMPLETED = Type_onGetPage,
        SEARCH_PAGE_BY_FRAGMENT = Type_onGetPageByFragment,
        MSG_FROM_FORM = Type_onGetPages,
        MSG_FROM_FORM2 = Type_onGetLocation,
        SEARCH_TEXT = Type_onFoundText,
        EXECUTE_ANCHOR = Type_onLinkTouchStart,
        INIT_BOOK_COMPLETED = Type_onReqPageMove,
        RETURN_SELECTION = Type_onSelectionStart,
        RETURN_MSG_CLEARSELECTION = Type_onSelectionEnd,
        RETURN_TOUCHSTART_INFO = Type_onUserDataTouchStart,
    }
    /// <summary>
    /// One message shape for every callback: meaning of each IntData and StrData slot depends on
    /// MsgType.
    /// </summary>
    public class UPaperMessageEventArgs : System.EventArgs
    {
        /// <summary>
        /// 200 is the default code when none is given; slots not set stay 0 or null.
        /// </summary>
        public UPaperMessageEventArgs()
        {
            errorCode = 200;
        }
        
        public UPaperMessageEventArgs(EM_UPaperMessageType msgType)
        {
            this.msgType = msgType;
            errorCode = 200;
        }
        public UPaperMessageEventArgs(EM_UPaperMessageType msgType, int errorCode, string strData1)
        {
            this.msgType = msgType;
            this.strData1 = strData1;
            this.errorCode = errorCode;
        }
        public UPaperMessageEventArgs(EM_UPaperMessageType msgType, int errorCode, int nData1)
        {
            this.msgType = msgType;
            this.nData1 = nData1;
            this.errorCode = errorCode;
        }
        public UPaperMessageEventArgs(EM_UPaperMessageType msgType, int errorCode)
        {
            this.msgType = msgType;
            this.errorCode = errorCode;
        }
        /// <summary>
        /// This overload and the int-first one differ only in argument order, so the order of
        /// strings and ints picks which fields get filled.
        /// </summary>
        public UPaperMessageEventArgs(EM_UPaperMessageType msgType, int errorCode, string strData1,string strData2, int nData1,int nData2)
        {
            this.msgType = msgType;
            this.strData1 = strData1;
            this.strData2 = strData2;
            this.nData1 = nData1;
            this.nData2 = nData2;
            this.errorCode = errorCode;
        }
        public UPaperMessageEventArgs(EM_UPaperMessageType msgType, int errorCode, int nData1, int nData2, string strData1, string strData2)
        {
            this.msgType = msgType;
            this.nData1 = nData1;
            this.nData2 = nData2;
            this.strData1 = strData1;
            this.strData2 = strData2;
            this.errorCode = errorCode;
        }
        /// <summary>
        /// The trailing int goes to nData3, not nData2, and strData2 stays null.
        /// </summary>
        public UPaperMessageEventArgs(EM_UPaperMessageType msgType, int errorCode, int nData1, int nData2, string strData1, int nData3)
        {
            this.msgType = msgType;
            this.nData1 = nData1;
            this.nData2 = nData2;
            this.nData3 = nData3;
            this.strData1 = strData1;
            this.errorCode = errorCode;
        }
        public UPaperMessageEventArgs(EM_UPaperMessageType msgType, int errorCode, int nData1, int nData2, int nData3, int nData4, string strData1)
        {
            this.msgType = msgType;
            this.nData1 = nData1;
            this.nData2 = nData2;
            this.nData3 = nData3;
            this.nData4 = nData4;
            this.strData1 = strData1;
            this.errorCode = errorCode;
        }

        /// <summary>
        /// Only this constructor fills Message; msgType stays Type_None.
        /// </summary>
        public UPaperMessageEventArgs(string message, int nData1, int errorCode)
        {
            this.message = message;
            this.nData1 = nData1;
            this.errorCode = errorCode;
        }
        public EM_UPaperMessageType MsgType
        {
            get
            {
                return msgType;
            }
        }
        public string Message
        {
            get
            {
                return message;
            }
        }
        public string StrData1
        {
            get
            {
                return strData1;
            }
        }
        public string StrData2
        {
            get
            {
                return strData2;
            }
        }
        public int IntData1
        {
            get
            {
                return nData1;
            }
        }
        public int IntData2
        {
            get
            {
                return nData2;
            }
        }
        public int IntData3
        {
            get
            {
                return nData3;
            }
        }
        public int IntData4
        {
            get
            {
                return nData4;
            }
        }
        public int ErrorCode
        {
            get
            {
                return errorCode;
            }
        }


        /// <summary>
        /// All fields are readonly, so a message cannot change after it is built.
        /// </summary>
        protected readonly string message;

        protected readonly string strData1;
        protected readonly string strData2;

        protected readonly int nData1;
        protected readonly int nData2;
        protected readonly int nData3;
        protected readonly int nData4;
        


        protected readonly int errorCode;

        protected readonly EM_UPaperMessageType msgType;
    }

    /// <summary>
    /// A selection message with two more int slots, always typed Type_onSelectionStart with code
    /// 200.
    /// </summary>
    public class UPaperSelectionMessageEventArgs : UPaperMessageEventArgs
    {
        /// <summary>
        /// With no base arguments this keeps the base default code of 200 and Type_None.
        /// </summary>
        public UPaperSelectionMessageEventArgs()
        {
        }
        public UPaperSelectionMessageEventArgs(int nData1, int nData2, int nData3, int nData4, int nData5, int nData6, string strData1) :
            base(EM_UPaperMessageType.Type_onSelectionStart, 200, nData1, nData2, nData3, nData4,strData1)
        {
            this.nData5 = nData5;
            this.nData6 = nData6;
        }
        public int IntData5
        {
            get
            {
                return nData5;
            }
        }
        public int IntData6
        {
            get
            {
                return nData6;
            }
        }
        protected readonly int nData5;
        protected readonly int nData6;
    }
}
