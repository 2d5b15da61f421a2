using System;
using System.Collections.Generic;

namespace VelbeNia
{
	/**
	 * @ingroup EPubReader
	 * @brief TOC(Table Of Contents) 정보는 ncx 파일에서 제공된다. 이 객체는 목차 정보를
	 */
	public class EBookChapter
	{
		/*
		 * 책 목차의 순서.
		 */
		private Int32 m_nPlayOrder = 0;
		/*
		 * 부모 목차.
		 */
		private EBookChapter m_pParent = null;

		/*
		 * 현재 목차의 깊이.
		 */
		private Int32 m_nDepth;

		/*
		 * EPUB 버젼 2
		 */
		/*
		 * 목차 ID.
		 */
		private String m_strId = "";
		/*
		 * 목차 리소스 상대 경로.
		 */
		private String m_strSrc = "";
		/*
		 * 목차 제목.
		 */
		private String m_strTitle = "";

		/**
		 * @brief - 현재 목차의 하위 목차들.
		 */
		private List<EBookChapter> m_listBookChap = new List<EBookChapter>();

		/**
		 * @brief - Constructor
		 */
		public EBookChapter(EBookChapter pParent, Int32 nDepth)
		{
			m_pParent = pParent;
			m_nDepth = nDepth;
		}
		/** 
		 * @brief - 부모 목차를 반환. - EPUB VER2
		 * @return EBookChapter - 부모 목차 반환.
		 */
		public EBookChapter getParent()
		{
			return m_pParent;
		}
		/** 
		 * @brief - 현재 목차의 깊이를 반환.
		 * @return int - 깊이 반환.
		 */
		public Int32 getDepth()
		{
			return m_nDepth;
		}
		/** 
		 * @brief - 현재 목차의 Play Order(번호)를 반환. - EPUB VER2
		 * @return int - 현재 목차의 Play Order.
		 */
		public Int32 getPlayOrder()
		{
			return m_nPlayOrder;
		}
		/** 
		 * @brief - 현재 목차의 ID 반환. - EPUB VER2
		 * @return String - 현재 목차의 ID 반환.
		 */
		public String getId()
		{
			return m_strId;
		}
		/** 
		 * @brief -  텍스트 파일 위치 반환.
		 * @return String - 텍스트 파일 위치 반환.
		 */
		public String getSrc()
		{
			return m_strSrc;
		}
		/** 
		 * @brief - 현재 목차의 제목 반환.
		 * @return String - 제목 반환.
		 */
		public String getTitle()
		{
			return m_strTitle;
		}
		/** 
		 * @brief - 하위 목차가 존재하는지 여부 반환.
		 * @return bool - 하위 목차 존재 여부.
		 */
		public bool isHasChild()
		{
			if (m_listBookChap.Count == 0)
			{
				return false;
			}

			return true;
		}
		/** 
		 * @brief - 하위 항목을 반환.
		 * @param index - 하위 목차 인덱스.
		 * @return EBookChapter - 번호로 찾은 목차.
		 */
		public EBookChapter getChild(Int32 nIndex)
		{
			// An index out of range yields null instead of an exception.
			EBookChapter child = null;
			try
			{
				child = m_listBookChap[nIndex];
			}
			catch (Exception e)
			{
				child = null;
			}

			return child;
		}
		/** 
		 * @brief - 하위 목차를 리스트 형태로 반환.
		 * @return List<EBookChapter> - 하위 목차.
		 */
		public List<EBookChapter> getChildList()
		{
			// This is the live list, not a copy, so changes made by callers affect the tree.
			return m_listBookChap;
		}
		/** 
		 * @brief - Play Order 설정.
		 */
		public void setPlayOrder(Int32 nPlayOrder)
		{
			this.m_nPlayOrder = nPlayOrder;
		}
		/** 
		 * @brief -  목차 ID 설정.
		**/
		public void setId(String strId)
		{
			// The id is trimmed. A null id throws here.
			this.m_strId = strId.Trim();
		}
		/** 
		 * @brief - 텍스트 파일 위치 설정.
		 */
		public void setSrc(String strSrc)
		{
			this.m_strSrc = strSrc;
		}
		/**
		 * @brief - 목차 제목 설정.
		 */
		public void setTitle(String strTitle)
		{
			this.m_strTitle = strTitle;
		}
		/**
		 * @brief - 하위 목차 입력. (재귀 개념)
		 */
		public void insertChild(EBookChapter childBookChap)
		{
			// Children keep their document order. Duplicates are not checked.
			m_listBookChap.Add(childBookChap);
		}
	}
}
