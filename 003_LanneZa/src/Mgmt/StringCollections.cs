using System;
using System.Collections.Generic;

namespace LanneZa.Mgmt
{
    /// <summary>
    /// 문자열의 한페이지 내용을 담고 있으며 여러건의 문자열이 리스트로 담겨있으며 또한 이 리스트에 들어있는 문자열들의 전체 범위
    /// X축의 길이와 Y축의 길이를 저장하며 이 전제 범위안에 하나의 문자열이 차지하는 높이를 담고있다.
    /// </summary>
    /// 
    public class StringCollections
    {
        /// <summary>
        /// X축 길이
        /// </summary>
        /// 
        public float mWidth;
        /// <summary>
        /// Y축 길이
        /// </summary>
        /// 
        public float mHeight;
        /// <summary>
        /// 문자열 한줄의 높이
        /// </summary>
        /// 
        public float mLineHeight;

        /// <summary>
        /// 문자열 리스트
        /// </summary>
        /// 
        public List<String> mStringList = new List<String>();

        /// <summary>
        /// Widths start at zero and the list starts empty. Callers fill the fields directly.
        /// </summary>
        public StringCollections() { }
    }
}
