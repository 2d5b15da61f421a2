/*
 * Base class for EPUB access. It stores the file location for subclasses and defines the load,
 * stream lookup and close calls, whose defaults report failure, null and success.
 */
using System;
using System.IO;

namespace VelbeNia
{
	/**
	 * @ingroup EPubReader
	 */
	public class EPubFileHandler
	{
		/**
		 * @brief EPUB 파일 경로.
		 */
		protected String m_strFileLocation = "";

		public EPubFileHandler(String strFileLocation)
		{
			m_strFileLocation = strFileLocation;
		}
		/**
		 * @brief - 핸들링 유효성 체크.
		 */
		public virtual bool isValidation()
		{
			return false;
		}
		public virtual bool load()
		{
			return false;
		}
		/// <summary>
		/// Public entry that forwards to the overridable getInputStreamX, so subclasses only
		/// replace that method.
		/// </summary>
		public System.IO.Stream getInputStream(String strXPath)
		{
			return this.getInputStreamX(strXPath);
		}
		public virtual Stream getInputStreamX(String strXPath)
		{
			return null;
		}
		public virtual bool close()
		{
			return true;
		}
	}
}
