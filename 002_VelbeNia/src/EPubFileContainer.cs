/*
 * Reads META-INF/container.xml to find the package (OPF) document and records its path in
 * EPubInfo. Both parseInfo overloads load the XML with external resolution off and check that the
 * root element is container. They then look through the root's grandchildren for rootfile elements
 * whose media-type is application/oebps-package+xml. Each nonempty full-path goes to
 * setEPubResPath_OPF, which also derives the resource root from it. The stream overload does this
 * inline; the path overload hands the root element to _parsing, which repeats the same walk.
 */
using System;
using System.IO;
using System.Web;
using System.Xml;

namespace VelbeNia
{
	/**
	 * @ingroup EPubReader
	 * @brief EPUB 파일 목록.
	 */
	public class EPubFileContainer : EPubResFile
	{
		public EPubFileContainer()
		{
		}

		/**
		 * @brief - EPUB Res(container.xml)정보를 파싱.
		 * 
		 * @return true, false
		 */
		public override bool parseInfo(EPubInfo bookInfo, Stream isInfo)
		{ 
			try
			{
				XmlDocument xmlDoc = new XmlDocument();
				// A null XmlResolver keeps Load from fetching external DTDs or entities named in
				// the document.
				xmlDoc.XmlResolver = null;
				xmlDoc.Load(isInfo);

				XmlElement rootNode = xmlDoc.DocumentElement;
				if( ! rootNode.Name.Equals("container") )
				{
					return false;
				}

				XmlNodeList childNodes = rootNode.ChildNodes;
				for( int i = 0; i < childNodes.Count; i++ )
				{
					XmlNode childNode = childNodes.Item(i);
					childNode.Name.Equals("rootfiles");
					{
						XmlNodeList rootfilesNodes = childNode.ChildNodes;

						for( int j = 0; j < rootfilesNodes.Count; j++ )
						{
							XmlNode rootfileNode = rootfilesNodes.Item(j);
							if (rootfileNode.Name.Equals("rootfile"))
							{
								XmlAttribute attrMediaType = rootfileNode.Attributes.GetNamedItem("media-type") as XmlAttribute;
								// A rootfile without a media-type or full-path attribute yields a
								// null attribute here; the exception is caught below and the parse
								// returns false.
								if (attrMediaType.Value.Equals("application/oebps-package+xml"))
								{
									XmlAttribute attrFullPath = rootfileNode.Attributes.GetNamedItem("full-path") as XmlAttribute;
									String strPath = attrFullPath.Value;
									// An empty full-path is skipped. When several rootfiles match,
									// each call overwrites the last, so the last match in document
									// order wins.
									if (strPath.Length > 0)
									{
										bookInfo.setEPubResPath_OPF(strPath);
									}
								}
							}
						}
					}
				}

			}
			catch (Exception e)
			{
				// Malformed XML or a missing attribute ends here with false; the loader then
				// closes the archive.
				return false;
			}

			return true;
		}

		/// <summary>
		/// Reads container.xml from a file on disk, used by loadEPubPath for unpacked books; a load
		/// or parse exception is swallowed and gives false.
		/// </summary>
		public override bool parseInfo(EPubInfo bookInfo, String strFilePath)
		{
			/** ------------------------------------------------------
			 * xml 읽기.
			 * 
			 * 
			 * 
			 *  ------------------------------------------------------*/
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			try
			{
				xmlDoc.Load(strFilePath);
				XmlElement rootNode = xmlDoc.DocumentElement;
				return this._parsing(bookInfo, rootNode);
			}
			catch (Exception e)
			{

			}

			return false;
		}

		private bool _parsing(EPubInfo bookInfo, XmlElement rootNode)
		{
			try
			{
				if (!rootNode.Name.Equals("container"))
				{
					return false;
				}

				XmlNodeList childNodes = rootNode.ChildNodes;
				for (int i = 0; i < childNodes.Count; i++)
				{
					XmlNode childNode = childNodes.Item(i);
					childNode.Name.Equals("rootfiles");
					{
						XmlNodeList rootfilesNodes = childNode.ChildNodes;

						for (int j = 0; j < rootfilesNodes.Count; j++)
						{
							XmlNode rootfileNode = rootfilesNodes.Item(j);
							if (rootfileNode.Name.Equals("rootfile"))
							{
								XmlAttribute attrMediaType = rootfileNode.Attributes.GetNamedItem("media-type") as XmlAttribute;
								if (attrMediaType.Value.Equals("application/oebps-package+xml"))
								{
									XmlAttribute attrFullPath = rootfileNode.Attributes.GetNamedItem("full-path") as XmlAttribute;
									String strPath = attrFullPath.Value;
									if (strPath.Length > 0)
									{
										bookInfo.setEPubResPath_OPF(strPath);
									}
								}
							}
						}
					}
				}

			}
			catch (Exception e)
			{
				return false;
			}

			return true;
		}
	}
}
