/*
 * Parses the NCX table of contents into the EBookChapter tree held by EPubInfo. Each entry point
 * loads the XML differently: straight from a stream, from a stream after text cleanup, or from a
 * file with a cleanup fallback. Each then checks that the root is ncx and hands every navMap child
 * to parseBookChap. parseBookChap turns each navPoint under navMap into a chapter one level deeper
 * than its parent, reading id, playOrder, navLabel text and the decoded content src.
 * parseChildBookChap does the same recursively for nested navPoints, and chapters are appended in
 * document order.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using System.Xml;
using System.Collections.Generic;

namespace VelbeNia
{
	/**
	 * @ingroup EPubReader
	 * @brief EPUB 파일 내부에 있는 toc.ncx 파일을 읽어서 정보를 파싱한다.
	 */
	public class EPubFileNCX : EPubResFile
	{
		public EPubFileNCX()
		{
		}

		/**
		 * @brief - EPUB Res(.ncx)정보를 파싱.
		 * 
		 * @return true, false
		 */
		public override bool parseInfo(EPubInfo bookInfo, Stream isInfo)
		{
			// Load errors and later exceptions such as a missing attribute give false; chapters
			// added before the failure stay in the tree.
			try
			{
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;

				try
				{
					xmlDoc.Load(isInfo);
				}
				catch (Exception e)
				{
					return false;
				}

				XmlElement rootNode = xmlDoc.DocumentElement;
				if( ! rootNode.Name.Equals("ncx") )
				{
					return false;
				}

				XmlNodeList childNodes = rootNode.ChildNodes;
				for( int i = 0; i < childNodes.Count; i++ )
				{
					XmlNode childNode = childNodes.Item(i);
					// Several navMap elements would each add their navPoints under the same root
					// chapter.
					if( childNode.Name.Equals("navMap") )
					{
						parseBookChap( childNode, bookInfo.getBookChap() );
					}
				}
			}
			catch (Exception e)
			{
				return false;
			}

			return true;
		}
		/// <summary>
		/// Reads the whole stream as UTF-8 text, removes the DOCTYPE declaration and the namespace
		/// part of the ncx start tag, and then parses the edited text.
		/// </summary>
		public override bool parseInfoExtractTag(EPubInfo bookInfo, Stream isInfo)
		{
			try
			{
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				string strAllXmlString = "";

				StreamReader streamReader = null;
				try
				{
					streamReader = new StreamReader(isInfo, Encoding.UTF8);

					strAllXmlString = streamReader.ReadToEnd();

					streamReader.Close();
				}
				catch (Exception e)
				{
					if( streamReader != null )
					{
						streamReader.Close();
					}
				}

				// A read failure leaves the text empty and ends here with false.
				if (strAllXmlString.Equals(""))
				{
					return false;
				}

				int nHeaderStartPos = strAllXmlString.IndexOf("<!DOCTYPE");
				int nNPBStartPos = strAllXmlString.IndexOf("<ncx");
				// Removes "<!DOCTYPE" through the first following ">", inclusive; because of the >
				// 0 test, a DOCTYPE at the very start of the text is not removed.
				if (nHeaderStartPos > 0)
				{
					int nHeaderEndPos = strAllXmlString.IndexOf(">", nHeaderStartPos);
					strAllXmlString = strAllXmlString.Remove(nHeaderStartPos, nHeaderEndPos - nHeaderStartPos + 1);
				}

				nNPBStartPos = strAllXmlString.IndexOf("<ncx");
				// Removes from the first "xmlns" after "<ncx" up to, but not including, the next
				// ">", so every attribute from xmlns onward goes too: "<ncx xmlns="a"
				// version="2005-1">" becomes "<ncx >". With no "<ncx", IndexOf gets -1 as a start,
				// throws, and the method returns false.
				int nNameSpacePos = strAllXmlString.IndexOf("xmlns", nNPBStartPos);
				if (nNameSpacePos >= 0)
				{
					int nNameSpaceEnd = strAllXmlString.IndexOf(">", nNameSpacePos);
					strAllXmlString = strAllXmlString.Remove(nNameSpacePos, nNameSpaceEnd - nNameSpacePos);
				}

				xmlDoc.LoadXml(strAllXmlString);
				XmlElement rootNode = xmlDoc.DocumentElement;
				if (!rootNode.Name.Equals("ncx"))
				{
					return false;
				}

				XmlNodeList childNodes = rootNode.ChildNodes;
				for (int i = 0; i < childNodes.Count; i++)
				{
					XmlNode childNode = childNodes.Item(i);
					if (childNode.Name.Equals("navMap"))
					{
						parseBookChap(childNode, bookInfo.getBookChap());
					}
				}
			}
			catch (Exception e)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Builds one chapter per navPoint directly under the navMap, each attached to the given
		/// parent.
		/// </summary>
		private void parseBookChap(XmlNode rootChildNode, EBookChapter parentBookChap)
		{
			XmlNodeList rootChildNodeList = rootChildNode.ChildNodes;
			if (rootChildNodeList == null)
			{
				return;
			}

			// depth
			Int32 nLevel = parentBookChap.getDepth() + 1;

			for (int i = 0; i < rootChildNodeList.Count; i++)
			{
				XmlNode navMapChildNode = rootChildNodeList.Item(i);
				if (navMapChildNode.Name.Equals("navPoint"))
				{
					EBookChapter pSubBookChap = new EBookChapter(parentBookChap, nLevel);

					XmlAttributeCollection attrs = navMapChildNode.Attributes;
					if (attrs != null)
					{
						// A navPoint without id or playOrder, or with a non-numeric playOrder,
						// throws here and the caller reports a failed parse; setId trims the id.
						pSubBookChap.setId(attrs.GetNamedItem("id").Value);
						pSubBookChap.setPlayOrder(System.Int32.Parse(attrs.GetNamedItem("playOrder").Value));
					}

					XmlNodeList navPointChildNodes = navMapChildNode.ChildNodes;
					if (navPointChildNodes != null)
					{
						for (int j = 0; j < navPointChildNodes.Count; j++)
						{
							XmlNode navPointChildNode = navPointChildNodes.Item(j);
							String strName = navPointChildNode.Name;

							if (strName.Equals("navLabel"))
							{
								XmlNodeList navLabelChildNodes = navPointChildNode.ChildNodes;
								if (navLabelChildNodes != null)
								{
									for (int k = 0; k < navLabelChildNodes.Count; k++)
									{
										XmlNode navLabelChildNode = navLabelChildNodes.Item(k);
										if( navLabelChildNode.Name.Equals("text") )
										{
											string strTitle = "";
											try
											{
												// Takes InnerText of the text element's first child;
												// an empty text element has no child, and the catch
												// turns that into an empty title. With several text
												// elements, the last one wins.
												strTitle = navLabelChildNodes.Item(k).FirstChild.InnerText;
											}
											catch( Exception e )
											{
												strTitle = "";
											}
											
											pSubBookChap.setTitle(strTitle);
										}
									}
								}
							}
							else if (strName.Equals("content"))
							{
								XmlAttributeCollection contentAttrs = navPointChildNode.Attributes;
								if (contentAttrs != null)
								{
									// The src is passed through MivaLiaUtility.urlDecode before it
									// is stored; a content element without src throws.
									pSubBookChap.setSrc(MivaLiaUtility.urlDecode(contentAttrs.GetNamedItem("src").Value));
								}
							}
							else if (strName.Equals("navPoint"))
							{
								// Nested navPoints go to parseChildBookChap with this chapter as
								// parent, so the whole subtree is built before this chapter is
								// attached.
								parseChildBookChap(navPointChildNode, pSubBookChap);
							}
						}
					}

					// Attached only after its children are read, so each parent's list gets its
					// siblings in document order.
					parentBookChap.insertChild(pSubBookChap);
				}
			}
		}
		/// <summary>
		/// Builds a single navPoint and its subtree. It differs from parseBookChap in reading the
		/// title from FirstChild.Value; an empty text element gives "".
		/// </summary>
		private void parseChildBookChap(XmlNode navMapChildNode, EBookChapter parentBookChap)
		{
			// Depth is one more than the parent's, matching parseBookChap.
			Int32 nLevel = parentBookChap.getDepth() + 1;

			if (navMapChildNode.Name.Equals("navPoint"))
			{
				EBookChapter pSubBookChap = new EBookChapter(parentBookChap, nLevel);

				XmlAttributeCollection attrs = navMapChildNode.Attributes;
				if (attrs != null)
				{
					pSubBookChap.setId(attrs.GetNamedItem("id").Value);
					pSubBookChap.setPlayOrder(System.Int32.Parse(attrs.GetNamedItem("playOrder").Value));
				}

				XmlNodeList navPointChildNodes = navMapChildNode.ChildNodes;
				if (navPointChildNodes != null)
				{
					for (int j = 0; j < navPointChildNodes.Count; j++)
					{
						XmlNode navPointChildNode = navPointChildNodes.Item(j);
						String strName = navPointChildNode.Name;

						if (strName.Equals("navLabel"))
						{
							XmlNodeList navLabelChildNodes = navPointChildNode.ChildNodes;
							if (navLabelChildNodes != null)
							{
								for (int k = 0; k < navLabelChildNodes.Count; k++)
								{
									XmlNode navLabelChildNode = navLabelChildNodes.Item(k);
									if( navLabelChildNode.Name.Equals("text") )
									{
										XmlNode textChild = navLabelChildNodes.Item(k).FirstChild;
										pSubBookChap.setTitle(textChild != null ? textChild.Value : "");
									}
								}
							}
						}
						else if (strName.Equals("content"))
						{
							XmlAttributeCollection contentAttrs = navPointChildNode.Attributes;
							if (contentAttrs != null)
							{
								pSubBookChap.setSrc(MivaLiaUtility.urlDecode(contentAttrs.GetNamedItem("src").Value));
							}
						}
						else if (strName.Equals("navPoint"))
						{
							parseChildBookChap(navPointChildNode, pSubBookChap);
						}
					}
				}

				parentBookChap.insertChild(pSubBookChap);
			}
		}

		/// <summary>
		/// Tries a normal load of the file first. If that throws, it rereads the file as UTF-8
		/// text, applies the same DOCTYPE and namespace edits as parseInfoExtractTag, and parses
		/// again. A first load that succeeds but fails _parsing returns false without trying the
		/// fallback.
		/// </summary>
		public bool parseInfo02(EPubInfo bookInfo, String strFilePath, out String outResultMessage)
		{
			outResultMessage = "";

			/** ------------------------------------------------------
			 * xml 읽기.
			 * 
			 * 
			 * 
			 *  ------------------------------------------------------*/
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			XmlElement rootNode;
			try
			{
				xmlDoc.Load(strFilePath);
				rootNode = xmlDoc.DocumentElement;
				return _parsing(bookInfo, rootNode);
			}
			catch (Exception e)
			{
				
			}



			/** ------------------------------------------------------
			 * 파일에서 쌩으로 읽어서 xml 읽기.
			 * 
			 * 
			 *  ------------------------------------------------------*/
			String strAllXmlString = "";
			try
			{
				strAllXmlString = "";

				StreamReader streamReader = null;
				try
				{
					streamReader = new StreamReader(strFilePath, Encoding.UTF8);

					strAllXmlString = streamReader.ReadToEnd();

					streamReader.Close();
				}
				catch (Exception e)
				{
					// A file that cannot be read ends the fallback with false.
					return false;
				}

				if (strAllXmlString.Equals(""))
				{
					return false;
				}

				int nHeaderStartPos   = strAllXmlString.IndexOf("<!DOCTYPE");
				int nHeaderEndPos     = strAllXmlString.IndexOf("<ncx");
				if (nHeaderStartPos > 0)
				{
					int nProcessedHeaderEndPos = strAllXmlString.IndexOf(">", nHeaderStartPos);
					strAllXmlString = strAllXmlString.Remove(nHeaderStartPos, nProcessedHeaderEndPos - nHeaderStartPos + 1);
				}

				// The text edits here match parseInfoExtractTag; a missing "<ncx" makes IndexOf
				// throw and the method return false.
				nHeaderEndPos = strAllXmlString.IndexOf("<ncx");
				int nNameSpacePos = strAllXmlString.IndexOf("xmlns", nHeaderEndPos);
				if (nNameSpacePos >= 0)
				{
					int nNameSpaceEnd = strAllXmlString.IndexOf(">", nNameSpacePos);
					strAllXmlString = strAllXmlString.Remove(nNameSpacePos, nNameSpaceEnd - nNameSpacePos);
				}

				xmlDoc.LoadXml(strAllXmlString);
				rootNode = xmlDoc.DocumentElement;
				return _parsing(bookInfo, rootNode);
			}
			catch (Exception e)
			{
				
			}

			return false;
		}

		/// <summary>
		/// Shared by both paths of parseInfo02: checks the ncx root, then builds chapters from each
		/// navMap child as parseInfo does.
		/// </summary>
		private bool _parsing(EPubInfo bookInfo, XmlElement rootNode)
		{
			try
			{
				if (!rootNode.Name.Equals("ncx"))
				{
					return false;
				}

				XmlNodeList childNodes = rootNode.ChildNodes;
				for (int i = 0; i < childNodes.Count; i++)
				{
					XmlNode childNode = childNodes.Item(i);
					if (childNode.Name.Equals("navMap"))
					{
						parseBookChap(childNode, bookInfo.getBookChap());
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
